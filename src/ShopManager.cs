/*
 * Runs the shop: it loads each item group's status string from GameData, shows the O/E markers,
 * wires NGUI click handlers and starts in-app purchasing. A click reads the item's 1-based index
 * from the last character of its GameObject name and looks up its status. It then buys the item
 * (with coins at the label price, or through iap with a SKU), equips it or unequips it. Purchase
 * callbacks cut the SKU down to a keyword plus a number and route to the Obtain* methods, which
 * write the new status through the Set*ItemStatus methods. Those setters update GameData, the
 * marker objects and the cached status string together.
 */
using UnityEngine;

using System;

using UMGLA;

public class ShopManager : MonoBehaviour {
	
	/// <summary>
	/// Coin packs are GameObjects; the other groups are Transforms. Every item in those groups
	/// needs a child named "O", and hats and wings also need one named "E".
	/// </summary>
	public GameObject[] coinItems;
	public Transform[] hatItems;
	public Transform[] freeItems;
	public Transform[] wingItems;
	public Transform[] suitItems;

	/// <summary>
	/// Cached copies of the GameData status strings, one character per item: '0' not bought, '1'
	/// bought but not worn, '2' worn. Suits and free items only use '0' and '1'.
	/// </summary>
	private string allHatStatus;
	private string allWingStatus;
	private string allSuitStatus;
	private string allFreeStatus;

	private GoogleIAP iap;

	private AudioManager audioMgr;

	private string[] hatSKUArray;
	private string[] wingSKUArray;
	private string[] coinSKUArray;
	private string[] suitSKUArray;

	/// <summary>
	/// A click handler sets this just before calling VISAPayHandler, which clears it afterwards, so
	/// each request carries the SKU chosen by the click that started it.
	/// </summary>
	private string currentSKU = string.Empty;

	void Start () {
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		iap = transform.GetComponent<GoogleIAP>();

		allHatStatus = GameData.HatStatus;
		allFreeStatus = GameData.FreeStatus;
		allWingStatus = GameData.WingStatus;
		allSuitStatus = GameData.SuitStatus;

		// Each status string is read position by position against its array, so character i
		// describes item i.
		InitThreeStatusItems (allHatStatus, hatItems);
		InitThreeStatusItems (allWingStatus, wingItems);
		InitTwoStatusItems (allSuitStatus, suitItems);
		InitTwoStatusItems (allFreeStatus, freeItems);

		// Array position is the item index minus 1, so hat 1 sits at position 0; coin SKUs are
		// picked by the same rule from the coin item's name.
		hatSKUArray = new string[]{"com.ralvinia.nofatnodie.hat1",
									"com.ralvinia.nofatnodie.hat2",
									"com.ralvinia.nofatnodie.hat3",
									"com.ralvinia.nofatnodie.hat4",
									"com.ralvinia.nofatnodie.hat5"};
		wingSKUArray = new string[]{"com.ralvinia.nofatnodie.wing1",
									"com.ralvinia.nofatnodie.wing2",
									"com.ralvinia.nofatnodie.wing3",
									"com.ralvinia.nofatnodie.wing4",
									"com.ralvinia.nofatnodie.wing5"};
		coinSKUArray = new string[]{"com.ralvinia.nofatnodie.coin300",
									"com.ralvinia.nofatnodie.coin1000",
									"com.ralvinia.nofatnodie.coin2500"};
		suitSKUArray = new string[]{"com.ralvinia.nofatnodie.suit1",
									"com.ralvinia.nofatnodie.suit2",
									"com.ralvinia.nofatnodie.suit3"};
		
		// 金币点击回调
		for (int i = 0; i < coinItems.Length; i++) {
			// UIEventListener.Get returns the listener on the object, adding one if needed.
			// Assigning onClick replaces any earlier handler rather than adding to it.
			UIEventListener.Get(coinItems[i]).onClick = CoinItemClickHandler;
		}
		
		// 帽子点击回调
		for (int i = 0; i < hatItems.Length; i++) {
			UIEventListener.Get(hatItems[i].gameObject).onClick = HatItemClickHandler;
		}
		
		// 翅膀点击回调
		for (int i = 0; i < wingItems.Length; i++) {
			UIEventListener.Get(wingItems[i].gameObject).onClick = WingItemClickHandler;
		}
		
		// 套装点击回调
		for (int i = 0; i < suitItems.Length; i++) {
			UIEventListener.Get(suitItems[i].gameObject).onClick = SuitItemClickHandler;
		}

		iap.Init();

	}

	// 初始化三种状态装饰项
	private void InitThreeStatusItems(string status, Transform[] array){
		
		for (int i = 0, len = status.Length; i < len; i++) {
			
			GameObject O = array[i].FindChild("O").gameObject;
			GameObject E = array[i].FindChild("E").gameObject;			
			
			char charStatus = status[i];
			
			// Any character other than '0' or '1' falls to the equipped branch.
			if (charStatus == '0') { // 购买状态
				O.SetActive(false);
				E.SetActive(false);
			} else if (charStatus == '1') { // 未装备状态
				O.SetActive(true);
				E.SetActive(false);
			} else { // '2', 装备状态
				O.SetActive(false);
				E.SetActive(true);
			}
		}
	}

	// 初始化两种状态装饰项
	private void InitTwoStatusItems(string status, Transform[] array){
		
		for (int i = 0, len = status.Length; i < len; i++) {
			if (i < freeItems.Length) { // 遍历装饰先中的每项 ，i为当前索引
				
				Transform itemTrans = array[i];
				
				GameObject O = itemTrans.FindChild("O").gameObject;
				
				char charStatus = status[i]; // 获取已存储的 每个装饰（i）的状态
				
				// Any character other than '0' counts as bought.
				if (charStatus == '0') { // 购买状态（0,1,2分别代表：未购买，已购买未装备，已装备）
					O.SetActive(false);
				} else { // 已购买状态
					O.SetActive(true);
				}
				
				
			} else {
				break;
			}
			
		}
	}

	/// 更新状态
	private void RefreshHatStatus(){
		allHatStatus = GameData.HatStatus; // 得到一个存储胖子状态的字符串
	}
	
	private void RefreshWingStatus(){
		allWingStatus = GameData.WingStatus;
	}
	
	private void RefreshSuitStatus(){
		allSuitStatus = GameData.SuitStatus;
	}

	private void RefreshFreeStatus(){
		allFreeStatus = GameData.FreeStatus;
	}

	/// 切换装备皇冠至新的皇冠项
	private void SwitchEquippedHat(int newIndex){
		// 0 means no hat is worn, so stored hat indexes start at 1.
		int curIndex = GameData.CurrentEquippedHat;
		
		if (curIndex == newIndex) { // 当前点击的皇冠项已装备，则不需要切换
			return;
		}
		
		// The old hat goes back to '1' before the new one becomes '2', which keeps one hat marked
		// worn. Example: with hat 2 worn, clicking hat 4 sets hat 2 to 1 and hat 4 to 2, and
		// stores CurrentEquippedHat = 4.
		if (curIndex != 0) { // 0：表示没有装备上的皇冠可取消装备
			SetHatItemStatus (curIndex, 1); // 将当前已装备的皇冠项置为未装备状态
		}
		
		SetHatItemStatus(newIndex, 2); // 将新点击的皇冠设置为已装备的状态
		GameData.CurrentEquippedHat = newIndex; // 将新点击的皇冠项置为已装备的状态
	}
	
	// 切换翅膀
	private void SwitchEquippedWing(int newIndex){
		int curIndex = GameData.CurrentEquippedWing;
		
		if (curIndex == newIndex) {
			return;
		}
		
		if (curIndex != 0) {
			SetWingItemStatus (curIndex, 1);
		}
		
		SetWingItemStatus (newIndex, 2);
		GameData.CurrentEquippedWing = newIndex;
	}
	
	// 金币购买装饰项(即，胖子装饰项的购买)
	private void PurchaseItemByCoin(int price, string sku){
		// Coins are deducted before the item is granted. When the balance is short nothing changes
		// except a tooltip.
		if (GameData.GoldCoinNumber >= price) {
			GameData.GoldCoinNumber -= price;
			
			MenuManager.RefreshCoinNum ();
			
			CoinPurchaseSuccessHandler(sku); // 金币购买装饰项成功的回调
		} else {
			TooltipUtils.ShowToolTips(GameString.STR_COIN_NOT_ENOUGH);
		}
	}
	
	// 增加金币的数量
	private void ObtainCoin(int coinNum){
		GameData.GoldCoinNumber += coinNum;
		MenuManager.RefreshCoinNum ();
		
		TooltipUtils.ShowToolTips(string.Format(GameString.STR_GET_SOME_COIN, coinNum));
	}
	
	// 获得皇冠项
	private void ObtainHat(int hatIndex){
		// The index is 1-based here and in the name lookup, so hat 1 uses STR_SKIN_NAMES[0]; hats
		// and wings share one name list.
		SetHatItemStatus (hatIndex, 1);
		
		TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SKIN, GameString.STR_SKIN_NAMES[hatIndex - 1]));
	}
	
	// 获得翅膀
	private void ObtainWing(int wingIndex){
		SetWingItemStatus (wingIndex, 1);
		
		TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SKIN, GameString.STR_SKIN_NAMES[wingIndex - 1]));
	}
	
	// 获得套装
	private void ObtainSuit(int suitIndex){
		
		// Suits map onto skins offset by two: suit 1 unlocks hat 3 and wing 3, and suit 3 unlocks
		// hat 5 and wing 5. The tooltip uses STR_SKIN_NAMES[skinIndex - 1].
		int skinIndex = suitIndex + 2;
		SetSuitItemStatus (suitIndex, 1);
		SetHatItemStatus (skinIndex, 1);
		SetWingItemStatus (skinIndex, 1);
		
		TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SUIT, GameString.STR_SKIN_NAMES[skinIndex - 1]));
	}
	
	// 金币点击回调
	private void CoinItemClickHandler(GameObject go){
		
		Debug.Log ("Purchase gold coins -------Purchase  " + go.name);
		
		audioMgr.BtnSoundPlay (0.2f); // 按钮声音
		
		// Only the last character of the name is used. For example, a coin item whose name ends in
		// "2" gives coinindex 1 and the second coin SKU.
		int coinindex = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
		currentSKU = coinSKUArray[coinindex];

		VISAPayHandler();
	}
	
	// 胖子装饰项点击回调
	private void HatItemClickHandler(GameObject go){
		
		Debug.Log ("Purchase fat   ------Purchase  " + go.name);
		
		audioMgr.BtnSoundPlay (0.2f); // 按钮声音
		
		// The index is a single digit taken from the end of the name, e.g. an item named "...4" is
		// hat 4.
		int hatIndex = int.Parse(go.name.Substring (go.name.Length - 1)); // 选择胖子项（2,3,4,5）
		int status = GetHatItemStatus (hatIndex); // 装饰项对应得状态（0,1,2）
		
		if (status != -1) {
			
			if (status == 0) { // 未购买状态
				
				string str = go.GetComponentInChildren<UILabel>().text;
				// The price comes from the label text, not from data, and its first three
				// characters are parsed; a label "150 coin" gives 150. A label without "coin"
				// sends the hat down the paid route.
				if (str.LastIndexOf("coin") != -1){ // 金币购买项
					int price = int.Parse(str.Substring(0, 3));
					PurchaseItemByCoin(price, hatSKUArray[hatIndex - 1]);
					
				} else { // 非金币购买项，则按照VISA卡购买流程
					// Only hats 3 and 5 get a SKU here. For any other hat currentSKU stays as it
					// was, normally empty, so VISAPayHandler takes its error branch.
					if (hatIndex == 3)
						currentSKU = "com.ralvinia.nofatnodie.hat3";
					else if (hatIndex == 5)
						currentSKU = "com.ralvinia.nofatnodie.hat5";
					VISAPayHandler();
				}
			} else 	if (status == 1) { // 已购买未装备状态
				
				// Status 2 is set here and again inside SwitchEquippedHat. The switch call still
				// matters, because it resets the previously worn hat and stores the new index.
				SetHatItemStatus (hatIndex, 2);
				SwitchEquippedHat (hatIndex);
				
				TooltipUtils.ShowToolTips(GameString.STR_SKIN_EQUIP_OK);
				
			} else { // 已装备状态（点击后，会卸载该装饰）
				
				// The worn index is cleared before the item goes back to '1', so afterwards no hat
				// is marked worn.
				GameData.CurrentEquippedHat = 0;
				SetHatItemStatus(hatIndex, 1);
				
				TooltipUtils.ShowToolTips(GameString.STR_SKIN_UNLOADED);
			}
		} else {
			Debug.LogError ("purchase error, can't find hat with the index!  --SkinItemClickHandler");
		}
	}
	
	// 翅膀点击回调
	private void WingItemClickHandler(GameObject go){
		
		Debug.Log ("Purchase wing   ------Purchase" + go.name);
		
		audioMgr.BtnSoundPlay (0.2f); // 按钮声音
		
		int wingIndex = int.Parse(go.name.Substring (go.name.Length - 1));
		int status = GetWingItemStatus (wingIndex);
		
		if (status != -1) {
			if (status == 0) { // 购买状态
				
				string str = go.GetComponentInChildren<UILabel>().text;
				if (str.LastIndexOf("coin") != -1){
					int price = int.Parse(str.Substring(0, 3));
					PurchaseItemByCoin(price, wingSKUArray[wingIndex - 1]);
				} else {
					// Only wing 5 has a paid route; clicking any other non-coin wing does nothing.
					if (wingIndex == 5){
						currentSKU = "com.ralvinia.nofatnodie.wing5";
						VISAPayHandler();
					}
				}
			} else 	if (status == 1) { // 未装备状态
				SetWingItemStatus(wingIndex, 2);
				SwitchEquippedWing(wingIndex);
				TooltipUtils.ShowToolTips(GameString.STR_SKIN_EQUIP_OK);
			} else {
				GameData.CurrentEquippedWing = 0;
				SetWingItemStatus(wingIndex, 1);
				TooltipUtils.ShowToolTips(GameString.STR_SKIN_UNLOADED);
			}
		} else {
			Debug.LogError ("purchase error, can't find wing with the index!  --SkinItemClickHandler");
		}
	}
	
	// 套装点击回调
	private void SuitItemClickHandler(GameObject go){
		
		Debug.Log ("Purchase suit  -------Purchase " + go.name);
		
		audioMgr.BtnSoundPlay (0.2f);
		
		int suitIndex = int.Parse(go.name.Substring (go.name.Length - 1));
		int status = GetSuitItemStatus(suitIndex);
		if (status != -1) {
			// Suits are only bought through the paid route; any owned status shows STR_SUIT_AGAIN
			// instead.
			if (status == 0) {
				currentSKU = suitSKUArray[suitIndex - 1];
				VISAPayHandler();
			} else {
				TooltipUtils.ShowToolTips(GameString.STR_SUIT_AGAIN);
			}
		} else {
			Debug.LogError ("purchase error, can't find suit with the index!  --SkinItemClickHandler");
		}
	}
	
	// 金币购买成功回调
	private void CoinPurchaseSuccessHandler(string SKU){
		
		// Drops the 24-char prefix "com.ralvinia.nofatnodie." and routes on the keyword left in the SKU.
		string productSKU = SKU.Substring(24);
		Debug.Log("SKU: " + productSKU);
		
		// Routes on the keyword and parses the rest as the index: "hat3" gives 3. Coin packs never
		// arrive here, since they are not bought with coins.
		if (productSKU.IndexOf("hat") != -1) { // 胖子项
			
			int hatIndex = int.Parse(productSKU.Substring(3)); // 获取帽子的index
			GameAnalysis.PayHatByCoin(hatIndex); // 获取帽子并统计--这里是通过金币购买的
			ObtainHat(hatIndex);
			
		} else if (productSKU.IndexOf("wing") != -1) { // 翅膀项
			
			int wingIndex = int.Parse(productSKU.Substring(4));
			GameAnalysis.PayWingByCoin(wingIndex);
			ObtainWing(wingIndex);
		}
		
	}
	
	// VISA购买成功回调
	private void VISAPurchaseSuccessHandler(string SKU){
		
		// Same prefix cut as the coin route. "coin2500" gives 2500 coins, and "suit2" gives suit
		// 2.
		string productSKU = SKU.Substring(24);
		Debug.Log("SKU: " + productSKU);
		
		if (productSKU.IndexOf("coin") != -1) {// 金币购买项（coin）
			int coinNum = int.Parse(productSKU.Substring(4));
			GameAnalysis.PayCoin(coinNum);
			ObtainCoin(coinNum);
			
		} else if (productSKU.IndexOf("hat") != -1) { // 胖子购买项（hat）
			
			int hatIndex = int.Parse(productSKU.Substring(3));
			GameAnalysis.PayHat(hatIndex);
			ObtainHat(hatIndex);
			
		} else if (productSKU.IndexOf("wing") != -1) { // 翅膀购买项（wing）
			
			int wingIndex = int.Parse(productSKU.Substring(4));
			GameAnalysis.PayWing(wingIndex);
			ObtainWing(wingIndex);
			
		} else if (productSKU.IndexOf("suit") != -1) { // 套装（suit）
			
			int suitIndex = int.Parse(productSKU.Substring(4));
			GameAnalysis.PaySuit(suitIndex);
			ObtainSuit(suitIndex);
		}
		
		// Every successful paid purchase sets IsAdRemoved, whatever the item. The 1 passed to
		// PurchaseEnd marks this route; the SMS route passes 0.
		GameData.IsAdRemoved = true;
		GameAnalysis.PurchaseEnd(productSKU, 1);
	}
	
	// SMS购买成功回调
	private void SMSPurchaseSuccessHandler(string SPN){
		
		Debug.Log("Product Name: " + SPN);
		// Only the text from index 11 on is kept, and it is matched on upper-case keywords; a
		// remainder "COIN300" gives 300 coins.
		string productSKU = SPN.Substring(11);
		
		if (productSKU.IndexOf("COIN") != -1) {
			int coinNum = int.Parse(productSKU.Substring(4));
			GameAnalysis.PayCoin(coinNum);
			ObtainCoin(coinNum);
			
		} else if (productSKU.IndexOf("HAT") != -1) {
			
			int hatIndex = int.Parse(productSKU.Substring(3));
			GameAnalysis.PayHat(hatIndex);
			ObtainHat(hatIndex);
			
		} else if (productSKU.IndexOf("WING") != -1) {
			
			int wingIndex = int.Parse(productSKU.Substring(4));
			GameAnalysis.PayWing(wingIndex);
			ObtainWing(wingIndex);
			
		} else if (productSKU.IndexOf("SUIT") != -1) {
			
			int suitIndex = int.Parse(productSKU.Substring(4));
			GameAnalysis.PaySuit(suitIndex);
			ObtainSuit(suitIndex);
		}
		
		GameData.IsAdRemoved = true;
		GameAnalysis.PurchaseEnd(productSKU, 0);

	}
	
	private void PurchaseFailedHandler(){
		
		GameAnalysis.SetEvent("bug_failed", string.Empty);
	}
	
	// VISA支付
	private void VISAPayHandler(){
		// PurchaseStart is logged and currentSKU cleared whether or not a request was sent.
		if (currentSKU != string.Empty) {
			iap.Purchase(currentSKU);
		} else {
			Debug.LogError("Somethint is wrong  --- VISAPayHandler");
		}
		
		GameAnalysis.PurchaseStart(currentSKU, 1);
		currentSKU = string.Empty;
	}
	
	// 将装饰胖子项改变为对应得状态（status）
	public void SetHatItemStatus(int hat_index, int status){
		
		// Callers pass 1-based indexes, while GameData and the arrays use 0-based positions.
		int temp_index = hat_index - 1;
		GameObject O = hatItems[temp_index].FindChild("O").gameObject;
		GameObject E = hatItems[temp_index].FindChild("E").gameObject;
		
		// GameData is written before RefreshHatStatus reloads the cache, so the cached string
		// includes this change. Status values other than 1 or 2 hide both markers.
		GameData.SetHatStatus(temp_index, status); // 修改本地皇冠状态
		if (status == 1) {
			O.SetActive(true);
			E.SetActive(false);
		} else if (status == 2) {
			O.SetActive(false);
			E.SetActive(true);
		} else {
			O.SetActive(false);
			E.SetActive(false);
		}
		
		RefreshHatStatus(); // 刷新到皇冠当前状态
	}
	
	// 将装饰翅膀改变为对应得状态（status）
	public void SetWingItemStatus(int wing_index, int status){
		
		int temp_index = wing_index - 1;
		GameObject O = wingItems[temp_index].FindChild("O").gameObject;
		GameObject E = wingItems[temp_index].FindChild("E").gameObject;
		
		GameData.SetWingStatus(temp_index, status);
		if (status == 1) {
			O.SetActive(true);
			E.SetActive(false);
		} else if (status == 2) {
			O.SetActive(false);
			E.SetActive(true);
		} else {
			O.SetActive(false);
			E.SetActive(false);
		}
		
		RefreshWingStatus();
	}
	
	// 设置套装状态，status 0:未购买 1:已购买
	public void SetSuitItemStatus(int suit_index, int status){
		
		int temp_index = suit_index - 1;
		GameObject O = suitItems[temp_index].FindChild("O").gameObject;
		
		GameData.SetSuitStatus(temp_index, status);
		if (status == 1) {
			O.SetActive(true);
		} else {
			O.SetActive(false);
		}
		
		RefreshSuitStatus();
	}
	
	// 返回装饰皇冠项（Hat）的状态
	public int GetHatItemStatus(int hat_index){
		int temp_index = hat_index - 1;
		// Only the upper bound is checked; an index past the end of the string returns -1, which
		// the click handlers report as an error. Parsing the single character yields its digit.
		if (temp_index < allHatStatus.Length) {
			return int.Parse(allHatStatus[temp_index].ToString());
		} else {
			Debug.LogError("fat index error!  -- GetHatItemStatus");
			return -1;
		}
	}
	// 返回装饰翅膀项（Wing）的状态
	public int GetWingItemStatus(int wing_index){
		int temp_index = wing_index - 1;
		if (temp_index < allWingStatus.Length) {
			return int.Parse(allWingStatus[temp_index].ToString());
		} else {
			Debug.LogError("wing index error!  -- GetWingItemStatus");
			return -1;
		}
	}
	// 返回装饰套装项（suit）的状态
	public int GetSuitItemStatus(int suit_index){
		int temp_index = suit_index - 1;
		if (temp_index < allSuitStatus.Length) {
			return int.Parse(allSuitStatus[temp_index].ToString());
		} else {
			Debug.LogError("suit index error!  -- GetWingItemStatus");
			return -1;
		}
	}
	
	// 设置自由装饰类目
	public void SetFreeItemStatus(int free_index, int status){
		
		// Free items get no click handler here; this setter is the only place in the class that
		// changes their status.
		int temp_index = free_index - 1;
		GameObject O = freeItems[temp_index].FindChild("O").gameObject;
		
		GameData.SetFreeStatus(temp_index, status);
		if (status == 1) {
			O.SetActive(true);
		} else {
			O.SetActive(false);
		}
		
		RefreshFreeStatus();
	}
	// 得到当前自由装饰的状态，0未拥有 1已拥有
	public int GetFreeItemStatus(int free_index){
		int temp_index = free_index - 1;
		if (temp_index < allFreeStatus.Length) {
			return int.Parse(allFreeStatus[temp_index].ToString());
		} else {
			Debug.LogError("free index error!   --GetFreeItemStatus");
			return -1;
		}
	}
}
