/*
 * Forwards game events to Umeng analytics through static helpers, after Start has opened the
 * session with a key and channel. Level events are keyed by Global.currentLevelNum as text.
 * Purchases are reported as fixed-price money payments or as coin buys, and purchase flows as
 * start and end events whose id is chosen by scanning a product id.
 */
using UnityEngine;

public class GameAnalysis : MonoBehaviour {

	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", "Fortumo");
	}

	public static void StartLevel()
	{
		Umeng.GA.StartLevel (Global.currentLevelNum.ToString ());
	}

	public static void FinishLevel()
	{
		Umeng.GA.FinishLevel (Global.currentLevelNum.ToString ());
	}

	public static void FailLevel()
	{
		Umeng.GA.FailLevel (Global.currentLevelNum.ToString ());
	}

	public static void SetEvent(string eventId, string label = "")
	{
		// The default empty label sends the event without one, so SetEvent(id) and SetEvent(id,
		// "") do the same thing.
		if(string.Equals(string.Empty, label))
		{
			Umeng.Analytics.Event(eventId);
		}else{
			Umeng.Analytics.Event(eventId, label);
		}
	}

	public static void PayCoin(int coin_num)
	{
		// Only 300, 1000 and 2500 coins are reported; any other count sends nothing, as do
		// unlisted indices in the Pay methods below.
		switch(coin_num)
		{
		case 300:
			Umeng.GA.Pay (0.99, Umeng.GA.PaySource.Source9, "Coin300", 1, 0.99);
			break;
		case 1000:
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Coin1000", 1, 2.99);
			break;
		case 2500:
			Umeng.GA.Pay (5.99, Umeng.GA.PaySource.Source9, "Coin2500", 1, 5.99);
			break;
		}
	}

	public static void PayHat(int hat_index)
	{
		if(hat_index == 3){
			Umeng.GA.Pay (1.99, Umeng.GA.PaySource.Source9, "Hat3", 1, 1.99);
		}else if(hat_index == 5){
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Hat5", 1, 2.99);
		}
	}

	public static void PayWing(int wing_index)
	{
		if(wing_index == 5){
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Wing5", 1, 2.99);
		}
	}

	public static void PaySuit(int suit_index)
	{
		switch(suit_index)
		{
		case 1:
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Suit1", 1, 2.99);
			break;
		case 2:
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Suit2", 1, 2.99);
			break;
		case 3:
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.Source9, "Suit3", 1, 4.99);
			break;
		}
	}

	/// <summary>
	/// Coin purchases pass the item name, quantity 1 and the coin price, for example Wing2 at 500;
	/// indices not listed send nothing.
	/// </summary>
	public static void PayHatByCoin(int hat_index)
	{
		switch(hat_index)
		{
		case 1:
			Umeng.GA.Buy ("Hat1", 1, 300);
			break;
		case 2:
			Umeng.GA.Buy ("Hat2", 1, 300);
			break;
		case 4:
			Umeng.GA.Buy ("Hat4", 1, 600);
			break;
		}
	}

	public static void PayWingByCoin(int wing_index)
	{
		switch(wing_index)
		{
		case 1:
			Umeng.GA.Buy ("Wing1", 1, 300);
			break;
		case 2:
			Umeng.GA.Buy ("Wing2", 1, 500);
			break;
		case 3:
			Umeng.GA.Buy ("Wing3", 1, 400);
			break;
		case 4:
			Umeng.GA.Buy ("Wing4", 1, 500);
			break;
		}
	}

	public static void PurchaseStart(string id, int type)
	{
		string idTemp = string.Empty;
		string eventId = string.Empty;
		string label = "start";

		// Type 0 skips the first 11 characters and looks for uppercase keywords; any other type
		// skips 23 and looks for lowercase ones, so id needs at least that many characters. The
		// first match wins in coin, hat, wing, suit order; with no match eventId stays empty.
		if(type == 0)
		{
			idTemp = id.Substring(11);
			if(idTemp.IndexOf("COIN") != -1)
			{
				eventId = "bug_coin";
			}else if(idTemp.IndexOf("HAT") != -1){
				eventId = "bug_hat";
			}else if(idTemp.IndexOf("WING") != -1){
				eventId = "bug_wing";
			}else if(idTemp.IndexOf("SUIT") != -1){
				eventId = "bug_suit";
			}
		}else{
			idTemp = id.Substring(23);
			if(idTemp.IndexOf("coin") != -1)
			{
				eventId = "buycoin_visa";
			}else if(idTemp.IndexOf("hat") != -1){
				eventId = "buyhat_visa";
			}else if(idTemp.IndexOf("wing") != -1){
				eventId = "buywing_visa";
			}else if(idTemp.IndexOf("suit") != -1){
				eventId = "buysuit_visa";
			}
		}

		SetEvent (eventId, label);
	}

	public static void PurchaseEnd(string id, int type)
	{
		string eventId = string.Empty;
		string label = "end";

		// Same mapping as PurchaseStart, but over the whole id with no prefix skipped, and sent
		// with the end label.
		if(type == 0)
		{
			if(id.IndexOf("COIN") != -1)
			{
				eventId = "bug_coin";
			}else if(id.IndexOf("HAT") != -1){
				eventId = "bug_hat";
			}else if(id.IndexOf("WING") != -1){
				eventId = "bug_wing";
			}else if(id.IndexOf("SUIT") != -1){
				eventId = "bug_suit";
			}
		}else{
			if(id.IndexOf("coin") != -1)
			{
				eventId = "buycoin_visa";
			}else if(id.IndexOf("hat") != -1){
				eventId = "buyhat_visa";
			}else if(id.IndexOf("wing") != -1){
				eventId = "buywing_visa";
			}else if(id.IndexOf("suit") != -1){
				eventId = "buysuit_visa";
			}
		}
		
		SetEvent (eventId, label);
	}
}
