/*
 * Runs the chapter buttons on the level map. Start locks chapters the player has not reached or
 * earned enough stars for. Clicking an open chapter slides the level panel in from a random side,
 * with that chapter's background and slot status, while clicking a locked chapter shows a tip. The
 * mask and the close button slide the panel back out.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {
	
	public GameObject[] gameObjects;
	public GameObject mask;
	public GameObject close;
	public Transform levelShow;
	
	/// <summary>
	/// Star totals needed to keep chapters 2, 3 and 4 open, indexed by the zero-based chapter minus
	/// one.
	/// </summary>
	private int[] levelStarNumLimit = { 25, 45, 60};
	private AudioManager audioMgr;
	private LevelManager levelMgr;
	private TweenPosition tpLevelShow;
	private UISprite levelShowBG;
	private ChooseLevelHandler chooseLevelHandler;
	// Use this for initialization
	void Start () {
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		levelMgr = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		tpLevelShow = levelShow.GetComponent<TweenPosition>();
		levelShowBG = levelShow.FindChild("bg").GetComponent<UISprite>();
		chooseLevelHandler = levelShow.GetComponent<ChooseLevelHandler>();
		//设置已经过的关卡
		SetLevelStatus();
		//add events
		for(int i = 0, length= gameObjects.Length; i < length; i++) {
			UIEventListener.Get(gameObjects[i]).onClick = LevelClickHandler;
		}
		//设置LevelShow，作为遮罩
		UIEventListener.Get (mask).onClick = MaskClickHandler;
		UIEventListener.Get (close).onClick = MaskClickHandler;
	}
	
	private void LevelClickHandler(GameObject go) {

		if (go.GetComponent<UISprite>().spriteName.IndexOf("lock") == -1) {
			//进入level的选择界面
			//随机进入
			
			audioMgr.BtnSoundPlay(0.2f);
			
			// Range(0,4) yields 0 to 3, one value per side the panel can enter from.
			int ran = UnityEngine.Random.Range(0,4);
			switch (ran) {
			case 0:
				tpLevelShow.from = new Vector3(-1000, 0, 0);
				break;
			case 1:
				tpLevelShow.from = new Vector3(1000, 0, 0);
				break;
			case 2:
				tpLevelShow.from = new Vector3(0, -1000, 0);
				break;
			case 3:
				tpLevelShow.from = new Vector3(0, 1000, 0);
				break;
			}
			//选择背景
			string n = go.name.Substring(5);
			switch (n)
			{
			case "1":
				levelShowBG.spriteName = "bg1";	
				break;

			case "2":
				levelShowBG.spriteName = "bg2";	
				break;

			case "3":
				levelShowBG.spriteName = "bg3";	
				break;

			case "4":
				levelShowBG.spriteName = "bg4";	
				break;
			}

			chooseLevelHandler.SetLittleLevelStatus(GameData.CurrentLevelNum, int.Parse(go.name.Substring(5)));
			mask.SetActive(true);
			tpLevelShow.Play(true);
		} else {
			string tip = string.Empty;
			audioMgr.BtnSoundPlay(0.2f);
			string n = go.name.Substring(5);
			switch (n)
			{
			case "2":
				//pop2
				tip = GameString.STR_LEVEL2_LOCK;
				break;
			case "3":
				//pop3
				tip = GameString.STR_LEVEL3_LOCK;
				break;
			case "4":
				//pop4
				tip = GameString.STR_LEVEL4_LOCK;
				break;
			}
			TooltipUtils.ShowToolTips(tip);
		}
		
	}
	
	private void MaskClickHandler(GameObject go) {
		audioMgr.BtnSoundPlay(0.2f);
		mask.SetActive(false);
		tpLevelShow.Play(false);
	}
	private void SetLevelStatus() {
		int curLevelNum = GameData.CurrentLevelNum;
		//2 算法 11/10 = 1, 29/10 = 2
		int lastOpenChapter = (curLevelNum - 1) / 10;  //0  1 2 3 4 5
		// Example: level 25 gives zero-based chapter 2. With fewer than 45 stars that drops to 1,
		// so only the first two buttons stay open and the others get lock3 and lock4.
		if (lastOpenChapter != 0 && lastOpenChapter != 4)
		{
			if (levelMgr.StarsNum < levelStarNumLimit[lastOpenChapter-1])
			{
				lastOpenChapter = lastOpenChapter - 1;
			}	
		}
		for(int i = 0, length = gameObjects.Length; i < length; i++) {
			if (i > lastOpenChapter) {
				gameObjects[i].GetComponent<UISprite>().spriteName = "lock" + (i+1).ToString();
			}
		}
	}
}
