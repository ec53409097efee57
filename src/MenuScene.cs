/*
 * Drives the main menu's panels (menu, shop, power, sound) by firing Animator triggers, then
 * reading back the current clip name to decide whether a button press opens or closes a panel. The
 * public Button* methods are the entry points. Each checks the clip and calls a private Into/Out
 * helper, which sets the trigger, plays the click sound and toggles the start button after a short
 * delay. The caller also turns the mask sprite on while a panel is open. Start must run first,
 * since it looks up MenuManager and AudioManager and syncs the music and sound sprites with
 * GameData.
 */
using UnityEngine;
using System.Collections;

public class MenuScene : MonoBehaviour {
	
	public Animator menuUIAnimator;
	
	public UISprite musicSprite;
	public UISprite soundSprite;
	
	private MenuManager menuMgr;
	private AudioManager audioMgr;

	public UISprite maskSprite;

	public GameObject startGameButton;

	public TweenPosition moreGame;
	private bool isMoreGameShow = false;
	void Start () {

		// Both lookups happen once here, and every button handler later relies on menuMgr and
		// audioMgr being set. The scene therefore needs an object named "MenuManager" and one
		// tagged "AudioManager".
		menuMgr = GameObject.Find ("MenuManager").GetComponent <MenuManager>();
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		
		InitMusicAndSound();

		menuUIAnimator.SetTrigger("menuInto");
	}

	// 商店按钮
	void ButtonShopInto(){
		menuUIAnimator.SetTrigger("shopInto");

		menuMgr.SetEggGoldUIStatus(true);

		ButtonSoundPlay ();

		// The start button is hidden while the shop is open; the coroutine waits 0.2 s first, so
		// the change lands after the trigger rather than on the same frame.
		StartCoroutine (StartGameButtonEnable(false));

		if (GameData.IsFirstPlay) {
			TooltipUtils.ShowToolTips(GameString.STR_SHOP_TIP);
		}
	}
	void ButtonShopOut(){
		menuUIAnimator.SetTrigger("shopOut");

		menuMgr.SetEggGoldUIStatus(false);
		
		ButtonSoundPlay ();

		StartCoroutine (StartGameButtonEnable(true));
	}

	// 化妆按钮
	void ButtonPowerInto(){
		menuUIAnimator.SetTrigger("powerInto");
		
		ButtonSoundPlay ();

		StartCoroutine (StartGameButtonEnable(false));
	}
	void ButtonPowerOut(){
		menuUIAnimator.SetTrigger("powerOut");
		
		ButtonSoundPlay ();

		StartCoroutine (StartGameButtonEnable(true));
	}
	
	// 声音开关
	void ButtonSoundInto(){
		menuUIAnimator.SetTrigger("soundInto");
		
		ButtonSoundPlay ();
		
		StartCoroutine (StartGameButtonEnable(false));
	}
	void ButtonSoundOut(){
		// Unlike the other Out helpers, this one plays no click sound.
		menuUIAnimator.SetTrigger("soundOut");
		
		StartCoroutine (StartGameButtonEnable(true));
	}
	
	// 菜单按钮
	void ButtonMenuInto(){
		menuUIAnimator.SetTrigger("menuInto");
		
		ButtonSoundPlay ();
	}
	void ButtonMenuOut(){
		menuUIAnimator.SetTrigger("menuOut");
		
		ButtonSoundPlay ();
	}

	/// <summary>
	/// Each call starts a separate coroutine. Opening and closing quickly can leave two pending,
	/// and whichever finishes last decides the button's state.
	/// </summary>
	private IEnumerator StartGameButtonEnable(bool buttonenable){
		yield return new WaitForSeconds(0.2f);
		startGameButton.SetActive (buttonenable);
	}

	private void ButtonSoundPlay(){
		audioMgr.BtnSoundPlay (0.2f);
	}
	
	// 获得Animator正在执行的Clip名称
	string CurrentAnimationClipName(){
		// Only layer 0 is read, and only its first clip counts. With no clip playing the method
		// returns the text "null", which matches none of the names callers compare against, so
		// they then do nothing.
		AnimationInfo[] infos = menuUIAnimator.GetCurrentAnimationClipState(0);
		
		if (infos.Length > 0){
			return infos[0].clip.name;
		} else {
			return "null";
		}
	}
	
	// 初始化背景音乐和音效
	private void InitMusicAndSound(){
		
		// Only exact volumes 1.0 and 0.0 change the sprite; any other stored value leaves the
		// sprite as set in the scene. Volume 1.0 maps to the "music_OFF" sprite name, the same
		// pairing MusicSizeSetUpON uses.
		if (GameData.MusicVolume == 1.0f && musicSprite.spriteName != "music_OFF") {
			musicSprite.spriteName = "music_OFF";
		} else if (GameData.MusicVolume == 0.0f && musicSprite.spriteName != "music_ON") {
			musicSprite.spriteName = "music_ON";
		}
		
		if (GameData.AudioVolume == 1.0f && soundSprite.spriteName != "soundFX_OFF") {
			soundSprite.spriteName = "soundFX_OFF";
		} else if (GameData.AudioVolume == 0.0f && soundSprite.spriteName != "soundFX_ON") {
			soundSprite.spriteName = "soundFX_ON";
		}
	}
	
	// 退出时使按钮回位（各个按钮的弹出动画）
	public void AllButtonAnimatorOut(){
		
		// The clip name tells which panel is open: "MenuIntoLoop" for the expanded menu, or
		// "SoundInto", "PowerInto" or "ShopInto" for the three panels. Any other clip fires no
		// trigger.
		string curstr = CurrentAnimationClipName();
		Debug.Log(curstr);
		switch (curstr) {
			
		case "MenuIntoLoop":
			ButtonMenuOut();
			break;
			
		case "SoundInto":
			ButtonSoundOut();
			break;
			
		case "PowerInto":
			ButtonPowerOut();
			break;
			
		case "ShopInto":
			ButtonShopOut();
			break;
			
		default:
			break;
		}
	}
	
	// 按钮：菜单
	public void ButtonMenu(){
		
		string curstr = CurrentAnimationClipName ();
		// "MenuLoop" is the collapsed state and "MenuIntoLoop" the expanded one. Presses during
		// any other clip, such as while a panel is open, are ignored.
		if (curstr == "MenuLoop") { // 菜单进入
			ButtonMenuInto();
		} else if (curstr == "MenuIntoLoop") { // 菜单退出
			ButtonMenuOut();
		}
	}
	
	// 按钮：商店
	public void ButtonShop(){
		
		string curstr = CurrentAnimationClipName ();
		if (curstr == "MenuIntoLoop") { // 商店进入
			ButtonShopInto();
			maskSprite.enabled = true;

			// Counts are refreshed as the shop opens, so the egg and coin labels shown with it
			// match GameData.
			MenuManager.RefreshEggNum();
			MenuManager.RefreshCoinNum();

		} else if (curstr == "ShopInto") { // 商店退出
			ButtonShopOut();
			maskSprite.enabled = false;
		}
	}

	// 按钮：更多游戏
	public void ButtonMoreGame(){
		ButtonSoundPlay ();
		// The flag tracks the tween's direction itself instead of asking the tween, so it must
		// stay in step with every PlayForward/PlayReverse call.
		if (isMoreGameShow == false) {
			moreGame.PlayForward();
			isMoreGameShow = true;
			maskSprite.enabled = true;
		} else {
			moreGame.PlayReverse();
			isMoreGameShow = false;
			maskSprite.enabled = false;
		}
	}

	// 按钮：看广告送金币按钮
	public void WatchAdRewardCoin(){

		Debug.Log("Watch Ads.....");

	}
	
	// 按钮：化妆间
	public void ButtonPower(){
		
		string curstr = CurrentAnimationClipName ();
		if (curstr == "MenuIntoLoop") { // 化妆进入
			ButtonPowerInto();
			maskSprite.enabled = true;
		} else if (curstr == "PowerInto") { // 化妆退出
			ButtonPowerOut();
			maskSprite.enabled = false;
		}
	}
	
	// 按钮：声音开关菜单
	public void ButtonSound(){
		
		string curstr = CurrentAnimationClipName ();
		if (curstr == "MenuIntoLoop") { // 声音开关菜单进入
			ButtonSoundInto();
			maskSprite.enabled = true;
		} else if (curstr == "SoundInto") { // 声音开关菜单退出
			ButtonSoundOut();
			maskSprite.enabled = false;
		}
	}
	
	// 声音开关菜单退出，切换到菜单的退出
	public void MenuAndSoundAnimationQuit(){
		
		string curstr = CurrentAnimationClipName ();
		switch (curstr) {
			
		case "MenuIntoLoop": // 菜单退出
			ButtonMenuOut ();
			break;
			
		case "SoundInto": // 声音开关菜单退出
			ButtonSoundOut();
			maskSprite.enabled = false;
			break;
			
		default:
			break;
		}
	}
	
	// 开关背景音乐
	public void MusicSizeSetUpON(){
		// The sprite name doubles as the on/off state. If it already reads "music_OFF" the call
		// does nothing, so repeated presses neither reapply the volume nor replay the click.
		if (musicSprite.spriteName != "music_OFF") {
			musicSprite.spriteName = "music_OFF";
			
			audioMgr.SetBGMusic(1.0f);
			
			ButtonSoundPlay ();
		}
	}
	public void MusicSizeSetUpOFF(){
		if (musicSprite.spriteName != "music_ON") {
			musicSprite.spriteName = "music_ON";
			
			audioMgr.SetBGMusic(0.0f);

			ButtonSoundPlay ();
		}
	}

	// 开关音效
	public void SoundSizeSetUpON(){
		if (soundSprite.spriteName != "soundFX_OFF") {
			soundSprite.spriteName = "soundFX_OFF";
			
			audioMgr.SetBtnSound(1.0f);
			
			ButtonSoundPlay ();
		}
	}
	public void SoundSizeSetUpOFF(){
		if (soundSprite.spriteName != "soundFX_ON") {
			soundSprite.spriteName = "soundFX_ON";

			audioMgr.SetBtnSound(0.0f);
			
			ButtonSoundPlay ();
		}
	}
	
	// 加载LevelScene场景
	public void LoadingScene(){
		
		ButtonSoundPlay ();
		
		// The target scene name goes into Global.loadSceneName before Application.LoadLevel
		// switches to the intermediate "LoadingScene".
		CountDown.RecordCurrentTime ();

		Global.loadSceneName = "LevelScene";
		Application.LoadLevel ("LoadingScene");
	}

	public void StartGameBtnPress(){
		// The sprite animation is disabled first; while enabled it keeps changing the child sprite
		// and would overwrite the "starON" name set next.
		startGameButton.transform.GetComponentInChildren<UISpriteAnimation>().enabled = false;

		startGameButton.transform.GetComponentInChildren <UISprite>().spriteName = "starON";
	}
}
