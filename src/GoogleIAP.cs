/*
 * Wraps an Android in-app billing plugin as a chain of events. Init registers SKUs and listeners
 * and connects the store. A successful connection requests product details, and their successful
 * arrival marks billing as initialized. A successful purchase is consumed at once, and only a
 * successful consume reports the SKU to components on this GameObject through
 * VISAPurchaseSuccessHandler. A failed purchase or consume sends PurchaseFailedHandler instead.
 */
using UnityEngine;

public class GoogleIAP : MonoBehaviour {

	public const string SKU_ITEMCOIN_ONE = "com.ralvinia.nofatnodie.coin300";
	public const string SKU_ITEMCOIN_TWO = "com.ralvinia.nofatnodie.coin1000";
	public const string SKU_ITEMCOIN_THREE = "com.ralvinia.nofatnodie.coin2500";
	public const string SKU_ITEMHAT_ONE = "com.ralvinia.nofatnodie.hat1";
	public const string SKU_ITEMHAT_TWO = "com.ralvinia.nofatnodie.hat2";
	public const string SKU_ITEMHAT_THREE = "com.ralvinia.nofatnodie.hat3";
	public const string SKU_ITEMHAT_FOUR = "com.ralvinia.nofatnodie.hat4";
	public const string SKU_ITEMHAT_FIVE = "com.ralvinia.nofatnodie.hat5";
	public const string SKU_ITEMWING_ONE = "com.ralvinia.nofatnodie.wing1";
	public const string SKU_ITEMWING_TWO = "com.ralvinia.nofatnodie.wing2";
	public const string SKU_ITEMWING_THREE = "com.ralvinia.nofatnodie.wing3";
	public const string SKU_ITEMWING_FOUR = "com.ralvinia.nofatnodie.wing4";
	public const string SKU_ITEMWING_FIVE = "com.ralvinia.nofatnodie.wing5";
	public const string SKU_ITEMSUIT_ONE = "com.ralvinia.nofatnodie.suit1";
	public const string SKU_ITEMSUIT_TWO = "com.ralvinia.nofatnodie.suit2";
	public const string SKU_ITEMSUIT_THREE = "com.ralvinia.nofatnodie.suit3";

	//Google IAP
	//存储安卓端内购公钥
	private const string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	
	/// <summary>
	/// Static, so every instance shares this flag. It becomes true only after product details load
	/// successfully.
	/// </summary>
	private static bool _isInited = false;
	/// 
	/// 初始化
	/// 
	public void Init() {
		//添加可内购的物品SKUS
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_ONE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_TWO);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_THREE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMHAT_THREE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMHAT_FIVE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMWING_FIVE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_ONE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_TWO);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_THREE);
		
		//添加相关SDK的事件
		//购买物品后
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		//消耗物品(使用SKUS时一定要加上这句)
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		//当与服务器连接之后
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		//载入公钥,链接服务器
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
	}
	/// <summary>
	/// Starts a purchase whose outcome arrives later through OnProductPurchased.
	/// </summary>
	public void Purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}
	
	private void Consume(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}
	
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	/// <summary>
	/// Consuming right after the purchase lets the same item be bought again, since Google Play
	/// treats an unconsumed item as still owned.
	/// </summary>
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		
		Consume(purchase.SKU);
	}
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		Debug.Log ("Purchased success.");
		// SendMessage calls the named method on every component of this GameObject that has one,
		// so the success handler is expected to sit beside this script.
		gameObject.SendMessage("VISAPurchaseSuccessHandler", purchase.SKU);
	}
	 
	
	private void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			Debug.Log("Product Purchased :" + result.purchase.SKU);
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			gameObject.SendMessage("PurchaseFailedHandler");
			Debug.Log("Product Purchase Failed" + result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		Debug.Log(result.purchase.originalJson);
	}
	
	/// <summary>
	/// Handles the consume step that follows every successful purchase, with the same success and
	/// failure branches as OnProductPurchased.
	/// </summary>
	private void OnProductConsumed(CEvent e) {
		
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			Debug.Log("Product Consumed" + result.purchase.SKU);
			OnProcessingConsumeProduct(result.purchase);
		} else {
			gameObject.SendMessage("PurchaseFailedHandler");
			Debug.Log("Product Cousume Failed" + result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
		
	}
	
	private void OnBillingConnected(CEvent e) {
		
		BillingResult result = e.data as BillingResult;
		// Removes itself first so the setup result is handled once, and requests product details
		// only when the connection succeeded.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		}
		
		Debug.Log("Connection Responce" + result.response.ToString() + " " + result.message);
	}
	private void OnRetrieveProductsFinished(CEvent e) {
		
		BillingResult result = e.data as BillingResult;
		// Also handled once. Success here is what makes isInited report true.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		
		
		if(result.isSuccess) {
			_isInited = true;
			Debug.Log ("Retrive products SuccessBilling init complete inventory contains: " + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count + " products");
		} else {
			Debug.Log("Connection Responce" + result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}
}
