/*
 * Shows the level map's total star count and a back button to the menu. The total is the sum of
 * the star digits in GameData.LevelScore (321 gives 6) and is exposed as StarsNum for
 * LevelHandler's chapter locks.
 */
using UnityEngine;

/// <summary>
/// Level manager.
/// </summary>
public class LevelManager : MonoBehaviour {
	
	public GameObject backButton;
	public UILabel starNum; //获得的Star数量
	
	private AudioManager audioMgr;
	
	/// <summary>
	/// Summed once in Start, so StarsNum returns 0 until then.
	/// </summary>
	private int starsNum = 0;  //游戏中获得的星星数量
	public int StarsNum
	{
		get {return starsNum;}
	}
	
	// Use this for initialization
	void Start () {
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		UIEventListener.Get (backButton).onClick = BackBtnClick;
		
		SetStarsNumber(); //设置获得的星星的数量
	}
	
	private void BackBtnClick(GameObject go) {
		audioMgr.BtnSoundPlay(0.2f);
		Global.loadSceneName = "MenuScene";
		Application.LoadLevel("LoadingScene");
	}
	
	/// <summary>
	/// Sets the stars number.
	/// </summary>
	private void SetStarsNumber() {
		string starNumStr = GameData.LevelScore;
		for (int i = 0, length = starNumStr.Length; i < length; i++) {
			starsNum += int.Parse(starNumStr[i].ToString());
		}
		
		starNum.text = starsNum.ToString();
	}
}
