/*
 * Drives the in-game UI around death, pause and level end. Update watches the global dead flag
 * and, once per death, either offers a revive with a five-second countdown or opens the end panel
 * directly; an expired countdown also ends in the end panel. The panel's buttons go back to the
 * menu or on to the next level through the loading scene. GameQuit reaches some of these methods
 * by name through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class ButtonEvent : MonoBehaviour {
	
	public GameObject mainCamera;
	public GameObject pauseMenue;
	public GameObject pauseButton;
	
	public GameObject continueGame;//是否继续游戏
	public GameObject freeRevive;//免费次数复活
		
	private GameManager gameMgr;
	private GameAudioManager gameAudioMgr;

	public GameObject gameEnd;
	public GameObject homeButton;
	public GameObject nextButton;
	public GameObject retryButton;
	public GameObject closeButton;
	
	public UISlider waitTimeslider;
	public UISprite resetEggsUI;
	/// <summary>
	/// Makes ContinueGameUI run once per death instead of every frame while Global.isDead stays
	/// true.
	/// </summary>
	private bool resurrectionReady = true;
	public ControllerSkills playercontroller;
	public UISlider powerSlider;

	// Use this for initialization
	void Start () {
		gameMgr = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameAudioMgr = GameObject.Find("AudioManager").GetComponent<GameAudioManager>();
	}
	
	// Update is called once per frame
	void Update () {
		//player Dead
		if (Global.isDead && resurrectionReady) {
			ContinueGameUI();
		}
	}
	private void PlayButtonAudio() {
		gameAudioMgr.BtnSoundPlay();
	}
	
	private void SetGameEndUI(bool is_enable) {
		if (is_enable) {
			homeButton.collider.enabled = true;
			nextButton.collider.enabled = true;
			retryButton.collider.enabled = true;
			closeButton.collider.enabled = true;
		}  else {
			homeButton.collider.enabled = false;
			nextButton.collider.enabled = false;
			retryButton.collider.enabled = false;
			closeButton.collider.enabled = false;
		}
	}
	/// <summary>
	/// With no eggs left and the free revive already used, the game ends at once. Otherwise a
	/// ResurrectionTimes of 1 or 2 picks the matching sprite and starts the countdown, and any
	/// other count ends the game.
	/// </summary>
	private void ContinueGameUI() {
		resurrectionReady = false;
		gameAudioMgr.PlayOneShot(12, 0.2f);
		if (GameData.EasterEggsNumber == 0 && Global.isFreeReviveUsed) {
			GameEndUIEnable();
			return;
		}
		if (playercontroller.ResurrectionTimes == 1) {
            resetEggsUI.spriteName = "One";
		} else if (playercontroller.ResurrectionTimes == 2) {
			resetEggsUI.spriteName = "Two";
		} else { 
			GameEndUIEnable();
			return; 
		}
		ShowContinueGameUI();
		StartCoroutine("ResurrectionTimeCountdown");
	}
	/// <summary>
	/// Refreshes the slider every 0.05 s with the fraction of five seconds left, so after 2 s it
	/// shows (5-2)/5 = 0.6. Jumping and the pause button stay locked meanwhile, and on expiry the
	/// offer is hidden and the end panel opens.
	/// </summary>
	IEnumerator ResurrectionTimeCountdown() {
		SkillButtonOnEnable(false);
		Global.isJumpLock = true;
		float endTime = Time.time + 5f;  //时间计数器
		while(Time.time <= endTime) {
			waitTimeslider.value = (endTime - Time.time)/5;
			yield return new WaitForSeconds(0.05f);			
		}
		waitTimeslider.value = 0;
		Global.isJumpLock = false;
		HideContinueGameUI();
		GameEndUIEnable();	
	}
	private void ShowContinueGameUI() {
		continueGame.SetActive(true);
		// The continue button stays visible but is clickable only when the egg count covers this
		// revive: 1 egg against a ResurrectionTimes of 2 disables its collider.
		if (GameData.EasterEggsNumber >= playercontroller.ResurrectionTimes) {
			continueGame.collider.enabled=true;
		} else {
			continueGame.collider.enabled=false;
		}
		if (!Global.isFreeReviveUsed && playercontroller.ResurrectionTimes == 1) {
			freeRevive.SetActive(false);
		} else {
			freeRevive.SetActive(false);
		}
	}
	/// <summary>
	/// Hides the continue game UI.
	/// </summary>
	private void HideContinueGameUI() {
		continueGame.SetActive(false);
		StopCoroutine("ResurrectionTimeCountdown");
	}
	
	private bool gameEndHiddenByQuit = false;
	/// <summary>
	/// Quits the game end active.
	/// </summary>
	private void QuitGameEndActive() {
		// GameQuit calls this by name when its quit dialog opens and again when it closes. The
		// first call hides an open end panel and records that, so the second call shows the panel
		// again.
		if (gameEnd.activeSelf) {
			gameEnd.SetActive(false);
			gameEndHiddenByQuit = true;
		}
		else if (gameEndHiddenByQuit) {
			gameEnd.SetActive(true);
		}
	}
	
	void continueGameUIInit() {
		SkillButtonOnEnable(true);
		
		resurrectionReady = true;
		waitTimeslider.value = 1;

	}
	/// <summary>
	/// Shows the ad.
	/// </summary>
	/// <returns>The ad.</returns>
	IEnumerator ShowAd() {
		yield return new WaitForSeconds(1f);
		SetGameEndUI(true);
		
		//ad
		AdManager.Instance.EnableAd();
		AdManager.Instance.ShowSmartWall();	
	}
	
		public void ResurrectionPlayerEvent () {
		PlayButtonAudio (); //playing the audio of the  button
		playercontroller.Revive (0);	
	}
	public void GameEndUIEnable(int starNum = 0) {
		gameEnd.SetActive(true);
		// Next and Home are looked up by child name under gameEnd on every call, and these locals
		// shadow the inspector fields of the same names.
		UISprite resultSprite = gameEnd.transform.FindChild("ResultStatus").GetComponent<UISprite>();
		GameObject nextButton = gameEnd.transform.FindChild("NextButton").gameObject;
		GameObject homeButton = gameEnd.transform.FindChild("HomeButton").gameObject;
		// An EndStatus of 0 counts as failure: failure sound, failed sprite and a hidden Next
		// button. Any other value counts as success.
		if (gameMgr.EndStatus == 0) {
			gameAudioMgr.PlayOneShot(22, 1f);
			resultSprite.spriteName = "failed";
			nextButton.SetActive(false);
			GameAnalysis.FailLevel();
		} else {
			gameAudioMgr.PlayOneShot(23, 1f);
			resultSprite.spriteName = "successful";
			nextButton.SetActive(true);
			GameAnalysis.FinishLevel();
		}
		// Levels that are multiples of ten send Next back to the level menu: level 20 goes to the
		// menu, while level 21 goes on to level 22.
		if (Global.currentLevelNum%10 == 0) {
			UIEventListener.Get(nextButton).onClick = ButtonBackMenuEvent;
		} else {
			UIEventListener.Get(nextButton).onClick = ButtonNextLevel;
		}
		UIEventListener.Get(homeButton).onClick = ButtonBackMenuEvent;

		Global.isJumpLock = true;
		SkillButtonOnEnable(false);
		gameEnd.GetComponent<GameEndStarHandler>().SetStars(starNum);
	}
	public void SkillButtonOnEnable(bool isenable) {
		pauseButton.collider.enabled = isenable;
	}
	
	public void ButtonPauseEvent() {
		// Ignored while the end panel is up. GameQuit also sends this by name when the application
		// is paused.
		if (gameEnd.activeSelf) {
			return;
		}
		gameMgr.GamePause();
		pauseMenue.SetActive(true);
	}
	
	public void ButtonContinueEvent() {//游戏继续按钮
		PlayButtonAudio();
		gameMgr.GamePlay();
		pauseMenue.SetActive(false);
	}
	/// <summary>
	/// Buttons the start game.
	/// </summary>
	public void ButtonStartGame() {
		Time.timeScale = 1;
		
		PlayButtonAudio();
		//ad
		AdManager.Instance.EnableAd();
		AdManager.Instance.ShowSmartWall();	
		
		Application.LoadLevel("GameScene");
	}
		public void ButtonBackMenuEvent(GameObject go) {
		Time.timeScale = 1;
			PlayButtonAudio();
		//ad
		AdManager.Instance.EnableAd();
		AdManager.Instance.ShowSmartWall();	
		Global.isJumpLock=false;
		Global.loadSceneName = "LevelScene";
		Application.LoadLevel("loadingScene");
	}
	/// <summary>
	/// Buttons the next level.
	/// </summary>
	public void ButtonNextLevel(GameObject go) {
		Debug.Log("Next Level.........");
		PlayButtonAudio();	
		//ad
		AdManager.Instance.EnableAd();
		AdManager.Instance.ShowSmartWall();	
		// The level number is raised before loading, so the new game scene sets itself up for the
		// following level; for example, BackGround picks the new chapter's texture.
		Global.currentLevelNum++;
		Global.loadSceneName = "GameScene";
		Application.LoadLevel("loadingScene");
	}
	
	public void FreeRevive() {
	}
	
	public void HandlePowerProgressBar(float factor) {
		// Negative factors are clamped to 0: -0.3 empties the bar, and 0.4 fills it to 40 percent.
		if (factor < 0) {
			powerSlider.value = 0;
		} else {
			powerSlider.value = factor;
		}
			
	}	
}
