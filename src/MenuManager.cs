/*
 * Drives the main menu. Start finds the audio and shop managers by tag, prepares ads, and hides
 * the remove-ad label once ads are removed. Button methods spend or grant coins and update the
 * labels through the static refresh methods. The social success handlers give each one-time reward
 * only while its free-item flag in the shop is 0, then set that flag to 1.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
		private AudioManager audioMgr ;
		private ShopManager shopMgr ;

		public GameObject adLabel ;
		public GameObject eggGoldUI ;
		public UILabel countDownLable ;

		public int coinNumToEgg = 50 ;
		public int inviteRewardCoin = 100 ;
		public int adRewardCoin = 20 ;

		public int facebookRewardFatIndex = 1 ;
		public int twitterRewardWingIndex = 1 ;
		
		void Start ()
		{
				audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager> () ;
				shopMgr = GameObject.FindWithTag ("Shop").GetComponent<ShopManager> () ;
				AdManager.Instance.EnableAd ();
				AdManager.Instance.Request360Banner () ;
				AdManager.Instance.LoadInterstitialAd () ;
				//根据是否购买去除广告来判断
				if (GameData.IsAdRemoved) {
						adLabel.SetActive (false) ;
				} else {
						adLabel.GetComponent<UILabel> ().text = GameString.STR_REMOVE_AD ;
				}
		}

		//Social媒体分享成功处理

		private void TwitterPostSuccessHandler ()
		{
				// Free-item flag 1 marks the Twitter reward as taken. The wing index is 1-based,
				// hence the minus one into the skin names, so index 1 shows the first name.
				if (shopMgr.GetFreeItemStatus (1) == 0) {
						shopMgr.SetWingItemStatus (twitterRewardWingIndex, 1) ;
						shopMgr.SetFreeItemStatus (1, 1) ;
						TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SKIN, GameString.STR_SKIN_NAMES [twitterRewardWingIndex - 1])) ;
				}

				GameAnalysis.SetEvent ("social", "TwitterOK") ;
		}

		private void TwitterPostFailHandler ()
		{
				TooltipUtils.ShowToolTips (GameString.STR_SHARE_FAILED) ;
				GameAnalysis.SetEvent ("social", "TwitterFail") ;
		}

		private void FacebookPostSuccessHandler ()
		{
				// Flag 2 guards the Facebook reward the same way, with the hat index also read
				// 1-based.
				if (shopMgr.GetFreeItemStatus (2) == 0) {
						shopMgr.SetHatItemStatus (facebookRewardFatIndex, 1) ;
						shopMgr.SetFreeItemStatus (2, 1) ;
						TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SKIN, GameString.STR_SKIN_NAMES [facebookRewardFatIndex - 1])) ;
				}
				
				GameAnalysis.SetEvent ("social", "FacebookOK") ;
		}

		private void FacebookPostFailHandler ()
		{
				TooltipUtils.ShowToolTips (GameString.STR_SHARE_FAILED) ;
				GameAnalysis.SetEvent ("social", "FacebookFail") ;
		}

		private void InviteSuccessHandler ()
		{
				// Flag 3 guards the invite reward; the coins are added and the label refreshed
				// before the flag is set.
				if (shopMgr.GetFreeItemStatus (3) == 0) {
						GameData.GoldCoinNumber += inviteRewardCoin ;
						RefreshCoinNum () ;
						shopMgr.SetFreeItemStatus (3, 1) ;
						TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SOME_COIN, inviteRewardCoin.ToString ())) ;
				}
				GameAnalysis.SetEvent ("social", "InviteOK") ;
		}

		private void InviteFailHandler ()
		{
				//邀请失败则提示
				TooltipUtils.ShowToolTips (GameString.STR_SHARE_FAILED) ;
				GameAnalysis.SetEvent ("social", "InviteFail") ;
		}

  
		
		/// <summary>
		/// Invokes the gold coin covert easter egg.
		/// </summary>
		public void GoldCoinCovertEasterEgg ()
		{
				//音效
				audioMgr.BtnSoundPlay (0.2f) ;
				// Needs at least coinNumToEgg coins: with 120 coins and the default 50, 70 remain
				// and the egg count rises by one. Short of that, nothing is spent.
				if (GameData.GoldCoinNumber >= coinNumToEgg) {
						GameData.GoldCoinNumber -= coinNumToEgg ;
						GameData.EasterEggsNumber ++ ;
						//刷新金币数量及蛋的数量
						RefreshEggNum () ;
						RefreshCoinNum () ;

						TooltipUtils.ShowToolTips (GameString.STR_GET_ONE_EGG) ;
						GameAnalysis.SetEvent ("coin_egg", string.Empty) ;
				} else {
						TooltipUtils.ShowToolTips (GameString.STR_COIN_NOT_ENOUGH) ;
				}
		}
		
		/// <summary>
		/// 观看广告获取金币奖励
		/// </summary>
		public void WatchAdRewardCoin ()
		{
				//音效
				audioMgr.BtnSoundPlay (0.2f) ;
				// The reward is gated on the countdown label reading Free, the text CountDown
				// writes when its timer reaches zero. Restarting the countdown afterwards puts the
				// button back behind the 1800-second wait.
				if (string.Equals ("Free", countDownLable.text)) {
						AdManager.Instance.ShowInterstitialAd () ;
						GameData.GoldCoinNumber += adRewardCoin ;
						SetEggGoldUIStatus (true) ;
						RefreshCoinNum () ;
						TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SOME_COIN, adRewardCoin.ToString ())) ;
						CountDown.StartCountTime () ;
				} else {
						TooltipUtils.ShowToolTips (GameString.STR_AD_NOT_READY) ;
				}
		}
		
		/// <summary>
		/// 分享转发到Twitter,完成后奖励皮肤
		/// </summary>
		public void ShareTwitterRewardCoin ()
		{
				//音效
				audioMgr.BtnSoundPlay (0.2f) ;
				GameAnalysis.SetEvent ("social", "Twitter") ;
				// No reward is given here; the skin is granted in the Twitter success handler.
				transform.GetComponent<SocialTwitter> ().PostMessageWithImage () ;
				Debug.Log ("Share Twitter Reward Coin!") ;
		}
		
		/// <summary>
		/// 分享至Facebook,完成后奖励皮肤
		/// </summary>
		public void ShareFacebookRewardSkin ()
		{
				//音效
				audioMgr.BtnSoundPlay (0.2f) ;
				GameAnalysis.SetEvent ("social", "Facebook") ;
				transform.GetComponent<SocialFacebook> ().PostMsgAndImage () ;
				Debug.Log ("Share Facebook Reward Skin!") ;
		}

		/// <summary>
		/// 邀请好友获取金币,邀请完成后奖励100金币
		/// </summary>
		public void InviteFriendsRewardGoin ()
		{
				//音效
				audioMgr.BtnSoundPlay (0.2f) ;
				GameAnalysis.SetEvent ("social", "Invite") ;
				transform.GetComponent<SocialFacebook> ().InviteFriends () ;
				Debug.Log ("Invite Friends Reward Coin") ;
		}
		
		/// <summary>
		/// Sets the egg number and gold number ui status.
		/// </summary>
		public void SetEggGoldUIStatus (bool isShow)
		{
				if (isShow) {
						eggGoldUI.SetActive (true) ;
				} else {
						eggGoldUI.SetActive (false) ;
				}
		}

		/// <summary>
		/// 刷新蛋数量
		/// </summary>
		public static void RefreshEggNum ()
		{
				// The label is looked up by tag on every call, so these static methods can be used
				// from other scripts without a MenuManager reference, as long as an object with
				// that tag exists.
				GameObject.FindWithTag ("EggNum").GetComponent<UILabel> ().text = GameData.EasterEggsNumber.ToString () ;
		}

		/// <summary>
		/// 刷新金币数量
		/// </summary>
		public static void RefreshCoinNum ()
		{
				GameObject.FindWithTag ("CoinNum").GetComponent<UILabel> ().text = GameData.GoldCoinNumber.ToString () ;
		}
}
