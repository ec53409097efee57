/*
 * Shows an animated Loading label for about one second (0.3 + 0.3 + 0.4 s), then loads the scene
 * named by Global.loadSceneName. Unused assets are unloaded first, and a random tip appears only
 * when the target is the game scene.
 */
using UnityEngine;
using System.Collections;

public class GameSceneLoading : MonoBehaviour {

	public UILabel lbLoading;
	public UILabel lbTip;
	 string[] tips = new string[] {GameString.STR_LOADING_TIPS1,
		GameString.STR_LOADING_TIPS2,
		GameString.STR_LOADING_TIPS3,
		GameString.STR_LOADING_TIPS4,
		GameString.STR_LOADING_TIPS5,
		GameString.STR_LOADING_TIPS6};
	// Use this for initialization
	void Start () {
		//unload unused assets
		Resources.UnloadUnusedAssets();
		
		StartCoroutine(LoadingScene());
		if (Global.loadSceneName == "GameScene") {

			// Random.Range with int arguments excludes the upper bound, so the index covers all
			// six tips.
			lbTip.text = tips[UnityEngine.Random.Range(0, tips.Length)];
		}
	}
	
	IEnumerator LoadingScene () {
		lbLoading.text = "Loading";
		yield return new WaitForSeconds(0.3f);
		lbLoading.text = "Loading.";
		yield return new WaitForSeconds(0.3f);
		lbLoading.text = "Loading..";
		yield return new WaitForSeconds(0.4f);
		lbLoading.text = "Loading...";
		
		Application.LoadLevel(Global.loadSceneName);
	}
}
