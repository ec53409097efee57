/*
 * Handles the level slots inside one chapter's panel. Clicking an unlocked slot turns chapter and
 * slot into a level number and loads the game scene. SetLittleLevelStatus locks, labels and fills
 * in stars for each slot from the reached level and from GameData.LevelScore, a string with one
 * star digit per level.
 */
using UnityEngine;

/// <summary>
/// Chooses a level within the chapter shown.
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
			
			// The chapter is parsed from the background sprite name after its first two
			// characters, and the slot from the clicked object's name after its first character. A
			// name such as bg3 with slot 7 gives (3-1)*10+7 = 27.
			int chapter = int.Parse(spriteBG.spriteName.Substring(2));
			int levelInChapter = int.Parse(go.name.Substring(1));
			Global.currentLevelNum = (chapter - 1) * 10 + levelInChapter;
			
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
	/// <param name="chapterNum">Chapter number, 1 to 4.</param>
	public void SetLittleLevelStatus(int currentLevelNum, int chapterNum) {
		// Level 25 gives chapter 3 and slot 5. A multiple of ten leaves slot 0, which is then
		// raised to chapter*10, so level 10 gives 10 and no slot locks.
		int currentChapterNum = (currentLevelNum - 1) / 10 + 1;
		int currentLevelInChapter = currentLevelNum % 10;
		string starStatusStr = GameData.LevelScore;
		int statusIndex = 0;
		
		if (currentLevelInChapter == 0) currentLevelInChapter = currentChapterNum * 10;
		
		if (chapterNum == currentChapterNum) {
			for(int i = 0, length = gameObjects.Length; i < length; i++) {
				// Slots past the reached one are locked: with slot 5 reached, slots 6 onward show
				// the lock sprite and no stars.
				if (i + 1 > currentLevelInChapter) {
					gameObjects[i].GetComponent<UISprite>().spriteName = "lock";
					gameObjects[i].GetComponent<ShowStars>().ResetStars();
					gameObjects[i].transform.FindChild("Label").gameObject.SetActive(false);
				} else {
					if (starStatusStr == string.Empty) {
						gameObjects[i].GetComponent<ShowStars>().ResetStars();
					} else {
						//score info
						statusIndex = (chapterNum - 1) * 10 + i;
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
				statusIndex = (chapterNum - 1) * 10 + i;
				gameObjects[i].GetComponent<UISprite>().spriteName = "pick";
				gameObjects[i].transform.FindChild("Label").gameObject.SetActive(true);
				gameObjects[i].GetComponent<ShowStars>().SetStars(int.Parse(starStatusStr[statusIndex].ToString()));
			}
		}
		
	}
}
