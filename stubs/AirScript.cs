// Stand-in for the AirPush ads plugin's AirScript. No ads are fetched: each call is logged, and a
// smart wall that is shown calls back the object named by setGameObject with onSmartWallAdShowing
// and then onSmartWallAdClosed, as the plugin does when the user closes the wall.
using UnityEngine;

public static class AirScript {

	private static string _gameObjectName;

	public static void setGameObject(string name) {
		_gameObjectName = name;
		Debug.Log("AirPush setGameObject: " + name);
	}

	public static void cacheAirSmartWallAd() {
		Debug.Log("AirPush cacheAirSmartWallAd");
	}

	public static void showCachedAirSmartWallAd() {
		Debug.Log("AirPush showCachedAirSmartWallAd");
		ShowSmartWall();
	}

	public static void StartAirBanner360Ad() {
		Debug.Log("AirPush StartAirBanner360Ad");
	}

	public static void startAirSmartWallAd() {
		Debug.Log("AirPush startAirSmartWallAd");
		ShowSmartWall();
	}

	public static void setSDKStatus(string status) {
		Debug.Log("AirPush setSDKStatus: " + status);
	}

	private static void ShowSmartWall() {
		GameObject handler = string.IsNullOrEmpty(_gameObjectName) ? null : GameObject.Find(_gameObjectName);
		if(handler == null) {
			return;
		}
		handler.SendMessage("onSmartWallAdShowing", "SmartWall showing", SendMessageOptions.DontRequireReceiver);
		handler.SendMessage("onSmartWallAdClosed", "SmartWall closed", SendMessageOptions.DontRequireReceiver);
	}
}
