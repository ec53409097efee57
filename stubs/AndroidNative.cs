// Stand-in for the Android Native plugin: its event dispatcher, singleton helper, Google Play
// billing manager, Twitter manager and share intent. Nothing leaves the process. Billing answers
// come one frame later (from Update), as the store's would. Purchases are unpaid unless a test sets
// AndroidInAppPurchaseManager.PurchasesSucceed.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace UnionAssets.FLE {

	public class EventDispatcher : MonoBehaviour {

		private readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string eventName, Action handler) {
			Add(eventName, handler);
		}

		public void addEventListener(string eventName, Action<CEvent> handler) {
			Add(eventName, handler);
		}

		public void removeEventListener(string eventName, Action<CEvent> handler) {
			List<Delegate> list;
			if(_listeners.TryGetValue(eventName, out list)) {
				list.Remove(handler);
			}
		}

		// Listeners whose target is a destroyed UnityEngine.Object (a script of an old scene) are dropped.
		protected void dispatch(string eventName, object data = null) {
			List<Delegate> list;
			if(!_listeners.TryGetValue(eventName, out list)) {
				return;
			}
			CEvent e = new CEvent { data = data };
			foreach(Delegate d in list.ToArray()) {
				UnityEngine.Object target = d.Target as UnityEngine.Object;
				if(d.Target is UnityEngine.Object && target == null) {
					list.Remove(d);
					continue;
				}
				Action plain = d as Action;
				if(plain != null) {
					plain();
				} else {
					((Action<CEvent>)d)(e);
				}
			}
		}

		private void Add(string eventName, Delegate handler) {
			List<Delegate> list;
			if(!_listeners.TryGetValue(eventName, out list)) {
				list = new List<Delegate>();
				_listeners[eventName] = list;
			}
			list.Add(handler);
		}
	}
}

public class CEvent {
	public object data;
}

public class SA_Singleton<T> where T : MonoBehaviour {

	private static T _instance;

	// Made on first use, kept across scene loads, and made again if it was destroyed.
	public static T instance {
		get {
			if(_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}
}

public class GooglePurchaseTemplate {
	public string SKU;
	public string originalJson;
}

public class BillingResult {
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	internal BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	// Google Play's response code 0 is BILLING_RESPONSE_RESULT_OK.
	public bool isSuccess {
		get { return response == 0; }
	}
}

public class AndroidInventory {
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class AndroidInAppPurchaseManager : UnionAssets.FLE.EventDispatcher {

	// Set only by tests: true makes purchase() pay; otherwise the buyer cancels.
	public static bool PurchasesSucceed = false;

	private static int _orderCount = 0;
	private readonly List<string> _products = new List<string>();
	private readonly AndroidInventory _inventory = new AndroidInventory();
	private List<KeyValuePair<string, BillingResult>> _queue = new List<KeyValuePair<string, BillingResult>>();

	public AndroidInventory inventory {
		get { return _inventory; }
	}

	public void addProduct(string SKU) {
		_products.Add(SKU);
	}

	public void loadStore(string base64EncodedPublicKey) {
		Debug.Log("Google billing: connecting, " + _products.Count + " products");
		Answer("on_billing_setup_finished", new BillingResult(0, "Setup successful."));
	}

	public void retrieveProducDetails() {
		Answer("on_retrieve_produc_finished", new BillingResult(0, "Inventory refresh done."));
	}

	public void purchase(string SKU) {
		GooglePurchaseTemplate p = new GooglePurchaseTemplate();
		p.SKU = SKU;
		if(PurchasesSucceed) {
			_orderCount++;
			p.originalJson = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", "GPA.0000-" + _orderCount }, { "packageName", "com.ralvinia.nofatnodie" },
				{ "productId", SKU }, { "purchaseState", 0 }, { "purchaseToken", "token-" + _orderCount } });
			_inventory.purchases.Add(p);
			Debug.Log("Google billing: paid " + SKU);
			Answer("on_product_purchased", new BillingResult(0, "Purchase successful.", p));
		} else {
			p.originalJson = string.Empty;
			Debug.Log("Google billing: not paid " + SKU);
			Answer("on_product_purchased", new BillingResult(1, "User cancelled.", p));
		}
	}

	// A purchase not in the inventory answers response 8, item not owned.
	public void consume(string SKU) {
		GooglePurchaseTemplate p = _inventory.purchases.Find(x => x.SKU == SKU);
		if(p != null) {
			_inventory.purchases.Remove(p);
			Debug.Log("Google billing: consumed " + SKU);
			Answer("on_product_consumed", new BillingResult(0, "Consume successful.", p));
		} else {
			p = new GooglePurchaseTemplate();
			p.SKU = SKU;
			p.originalJson = string.Empty;
			Answer("on_product_consumed", new BillingResult(8, "Item not owned.", p));
		}
	}

	private void Answer(string eventName, BillingResult result) {
		_queue.Add(new KeyValuePair<string, BillingResult>(eventName, result));
	}

	// Answers queued before this frame go out now; those queued while dispatching wait for the next.
	private void Update() {
		if(_queue.Count == 0) {
			return;
		}
		List<KeyValuePair<string, BillingResult>> due = _queue;
		_queue = new List<KeyValuePair<string, BillingResult>>();
		foreach(KeyValuePair<string, BillingResult> answer in due) {
			dispatch(answer.Key, answer.Value);
		}
	}
}

public class AndroidTwitterManager : UnionAssets.FLE.EventDispatcher {

	private bool _isAuthed = false;

	public bool IsAuthed {
		get { return _isAuthed; }
	}

	/// <summary>
	/// The keys are ignored and nothing connects; "twitter_inited" fires during this call, unlike
	/// the real plugin, which uses the keys to reach Twitter before it reports.
	/// </summary>
	public void Init(string consumerKey, string consumerSecret) {
		dispatch("twitter_inited");
	}

	/// <summary>
	/// The first call counts as a successful sign-in with no user step and no chance of failure,
	/// unlike the real Twitter login.
	/// </summary>
	public void PostWithAuthCheck(string status, Texture2D texture) {
		if(!_isAuthed) {
			_isAuthed = true;
			dispatch("authentication_succeeded");
		}
		Post(status, texture);
	}

	public void Post(string status, Texture2D texture) {
		Debug.Log("Twitter post: " + status + (texture != null ? " [image " + texture.name + "]" : string.Empty));
		dispatch("post_succeeded");
	}
}

public static class AndroidSocialGate {

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) {
		Debug.Log("Share intent: " + caption + " | " + message
			+ (texture != null ? " [image " + texture.name + "]" : string.Empty)
			+ (string.IsNullOrEmpty(packageNamePattern) ? string.Empty : " to " + packageNamePattern));
	}
}
