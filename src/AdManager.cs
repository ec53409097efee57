/*
 * Wraps an Android ad SDK behind a persistent singleton, so every ad call does nothing off Android
 * or once GameData.IsAdRemoved is set. Awake runs a static native init through the Java bridge.
 * Start then registers the first instance, keeps it across scene loads and names the object that
 * native callbacks are sent to. The private callback methods at the end only log their argument;
 * Unity reaches such methods by name through messages sent to a GameObject.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	private static AdManager _instance;
	
	/// <summary>
	/// Stays null until the first AdManager's Start has run, so callers in other Awake or Start
	/// methods may see null; later instances leave it unchanged.
	/// </summary>
	public static AdManager Instance {
		get{
			return _instance;
		}
	}

	void Awake(){
		if (Application.platform == RuntimePlatform.Android)
		{
			// The using block releases the Java class reference right after the single static
			// call.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.ralvinia.nofatnodie.jd.JodoUtils"))
			{
				jc.CallStatic("JodoInit");
			}
		}
	}

	// Use this for initialization
	void Start () {
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
			if (Application.platform == RuntimePlatform.Android) {
				AirScript.setGameObject("AirPushHandler");
			} 
		}
	}

	public void LoadInterstitialAd(){
		if(Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved)
		{
			AirScript.cacheAirSmartWallAd();
		}
	}

	public void ShowInterstitialAd(){
		if(Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved)
		{
			AirScript.showCachedAirSmartWallAd();
		}
	}

	public void Request360Banner(){
		if(Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved)
		{
			AirScript.StartAirBanner360Ad();
		}
	}

	/////////// Ad //////////////
	public void ShowSmartWall(){
		if(Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved)
		{
			AirScript.startAirSmartWallAd();
		}
	}

	/// <summary>
	/// EnableAd and DisableAd both pass a status string to the SDK and, like the other ad calls, do
	/// nothing once ads are removed.
	/// </summary>
	public void EnableAd() {
		if (Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved) {
			AirScript.setSDKStatus ("EnableSDK");
		}
	}
	
	public void DisableAd() {
		if (Application.platform == RuntimePlatform.Android && !GameData.IsAdRemoved) {
			AirScript.setSDKStatus ("Disable");
		}
	}

	void noAdAvailableListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdCached(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdError(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onSDKIntegrationError(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}

	void onSmartWallAdClosed(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onSmartWallAdShowing(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdClickListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdExpandedListner(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdLoadedListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	void onAdLoadingListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	void onCloseListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
	void onErrorListener(string arg){
		Debug.Log ("Publisher Call back called:" + arg);
	}
}
