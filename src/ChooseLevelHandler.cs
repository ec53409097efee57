using UnityEngine;

/// <summary>
/// Little chose level handler.
/// </summary>
public class ChooseLevelHandler : MonoBehaviour {
	
	public UISprite spriteBG;
	
	public GameObject [] gameObjects;

	private AudioManager audioMgr;
	
	void Start () {
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		
		for(int i = 0, length = gameObjects.Length; i < length; i++) {
			UIEventListener.Get(gameObjects[i]).onClick = LevelClickHandler;
		}
	}
	
	/// <summary>
	/// levels handler.
	/// </summary>
	/// <param name="go">Go.</param>
	private void LevelClickHandler(GameObject go) {
		if (go.GetComponent<UISprite>().spriteName == "pick") {
			//点击关卡
			audioMgr.BtnSoundPlay(0.2f);
			
			int big = int.Parse(spriteBG.spriteName.Substring(2));
			int little = int.Parse(go.name.Substring(1));
			int current_level_num = (big - 1) * 10 + little;
			Global.currentLevelNum = current_level_num;
			
			Global.loadSceneName = "GameScene";
			Application.LoadLevel("LoadingScene");
		} else {
			Debug.Log("LUCK");
		}		
	}
	/// <summary>
	/// Sets the level status.
	/// </summary>
	/// <param name="currentLevelNum">Current level number.</param>
	/// <param name="bLevelNum">B level number.</param>
	public void SetLittleLevelStatus(int currentLevelNum, int bLevelNum) {
		int cLevelNum = (currentLevelNum - 1) / 10 + 1;
		int cLevelNum2 = currentLevelNum % 10;
		string starStatusStr = GameData.LevelScore;
		int statusIndex = 0;
		
		if (cLevelNum2 == 0) cLevelNum2 = cLevelNum * 10;
		
		if (bLevelNum == cLevelNum) {
			for(int i = 0, length = gameObjects.Length; i < length; i++) {
				if (i + 1 > cLevelNum2) {
					gameObjects[i].GetComponent<UISprite>().spriteName = "lock";
					gameObjects[i].GetComponent<ShowStars>().ResetStars();
					gameObjects[i].transform.FindChild("Label").gameObject.SetActive(false);
				} else {
					if (starStatusStr == string.Empty) {
						gameObjects[i].GetComponent<ShowStars>().ResetStars();
					} else {
						//score info
						statusIndex = (bLevelNum - 1) * 10 + i;
						if (statusIndex < starStatusStr.Length) {
							gameObjects[i].GetComponent<ShowStars>().SetStars(int.Parse(starStatusStr[statusIndex].ToString()));
						} else {
							gameObjects[i].GetComponent<ShowStars>().ResetStars();
						}
					}
				}
			}
		} else {
			for(int i = 0, length = gameObjects.Length; i < length; i++) {
				statusIndex = (bLevelNum - 1) * 10 + i;
				gameObjects[i].GetComponent<UISprite>().spriteName = "pick";
				gameObjects[i].transform.FindChild("Label").gameObject.SetActive(true);
				gameObjects[i].GetComponent<ShowStars>().SetStars(int.Parse(starStatusStr[statusIndex].ToString()));
			}
		}
		
	}
}
