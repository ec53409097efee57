// Stand-in for the Facebook Unity SDK (FB, FBResult and its delegates). Nobody signs in and nothing
// is posted: each call is logged and answered at once with the JSON text Facebook would send back.
// Feed answers {"id":"1000_N"}; AppRequest answers {"request":"N"}. Only the
// parameters the game passes are kept.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult result);

// Error stays null: no call fails.
public class FBResult {
	public string Text;
	public string Error;

	internal FBResult(string text) {
		Text = text;
	}
}

public static class FB {

	private static int _postCount = 0;
	private static int _requestCount = 0;

	public static void Init(InitDelegate onInitComplete) {
		Debug.Log("Facebook Init");
		if(onInitComplete != null) {
			onInitComplete();
		}
	}

	public static void Feed(string link, string linkName, string picture, FacebookDelegate callback) {
		_postCount++;
		string id = "1000_" + _postCount;
		Debug.Log("Facebook Feed: " + id + " " + linkName + " | " + link + " | " + picture);
		if(callback != null) {
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "id", id } })));
		}
	}

	public static void AppRequest(string message, string title, FacebookDelegate callback) {
		_requestCount++;
		string request = (900000 + _requestCount).ToString();
		Debug.Log("Facebook AppRequest: " + request + " " + title + " | " + message);
		if(callback != null) {
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "request", request } })));
		}
	}
}
