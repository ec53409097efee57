// Stand-in for the Facebook Unity SDK (FB, FBResult and its delegates). Nobody signs in and nothing
// is posted: each call is logged and answered at once with the JSON text Facebook would send back.
// Feed answers {"id":"1000_N"}; AppRequest answers {"request":"N","to":[friend ids]}.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult {
	public string Text;
	public string Error;

	public FBResult(string text, string error = null) {
		Text = text;
		Error = error;
	}
}

public static class FB {

	// Friends an app request goes to when it names nobody.
	private static readonly string[] Friends = { "100001", "100002", "100003" };
	private static int _postCount = 0;
	private static int _requestCount = 0;
	private static bool _isInitialized = false;

	public static bool IsInitialized {
		get { return _isInitialized; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		_isInitialized = true;
		Debug.Log("Facebook Init");
		if(onInitComplete != null) {
			onInitComplete();
		}
	}

	public static void Feed(
		string toId = "",
		string link = "",
		string linkName = "",
		string linkCaption = "",
		string linkDescription = "",
		string picture = "",
		string mediaSource = "",
		string actionName = "",
		string actionLink = "",
		string reference = "",
		Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null) {
		_postCount++;
		string id = "1000_" + _postCount;
		Debug.Log("Facebook Feed: " + id + " " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
		if(callback != null) {
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "id", id } })));
		}
	}

	public static void AppRequest(
		string message,
		string[] to = null,
		string filters = "",
		string[] excludeIds = null,
		int? maxRecipients = null,
		string data = "",
		string title = "",
		FacebookDelegate callback = null) {
		_requestCount++;
		string request = (900000 + _requestCount).ToString();
		List<string> recipients = new List<string>(to != null && to.Length > 0 ? to : Friends);
		if(excludeIds != null) {
			recipients.RemoveAll(x => System.Array.IndexOf(excludeIds, x) >= 0);
		}
		if(maxRecipients.HasValue && recipients.Count > maxRecipients.Value) {
			recipients.RemoveRange(maxRecipients.Value, recipients.Count - maxRecipients.Value);
		}
		Debug.Log("Facebook AppRequest: " + request + " " + title + " | " + message + " to " + string.Join(",", recipients));
		if(callback != null) {
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "request", request }, { "to", recipients } })));
		}
	}
}
