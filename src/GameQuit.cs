/*
 * Keeps one object alive across scenes that opens a quit dialog under the UI camera when back,
 * home or menu is pressed. It talks to scripts on that camera only through named SendMessage
 * calls. Yes records the time and quits, while No destroys the dialog and resumes.
 * OnApplicationPause sends a pause request unless Global.isPauseByVideoAd is set.
 */
using UnityEngine;

public class GameQuit : MonoBehaviour {
	
	GameObject uiCamera;
	
	GameObject quitGame;
	GameObject buttonYes;
	GameObject buttonNo;	
	// Use this for initialization
	void Awake()
	{
		// The first instance survives scene loads. A later copy that finds more than one
		// GameQuit-tagged object destroys itself, so one handler remains.
		if(!Global.isQuitObjLoaded)
		{
			DontDestroyOnLoad(gameObject);
			Global.isQuitObjLoaded = true;
		}
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag("GameQuit");
		if (objs.Length > 1) {//有重复物体，销毁最后进入的一个物体
			Destroy(gameObject);
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//find camera
		uiCamera = GameObject.Find("Camera");
	}
	
	// Update is called once per frame
	void Update () {	
		//if click back key
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			// At most one dialog is open at a time, and none opens while jumping is locked, as
			// during ButtonEvent's revive countdown or end panel.
			if(!quitGame && !Global.isJumpLock)
			{
				if (uiCamera == null) {
					uiCamera = GameObject.Find("Camera");
				}
				
				quitGame = Instantiate(Resources.Load("GameReadySprites/GameQuit"),
				                       Vector3.zero, Quaternion.identity) as GameObject;
				
				quitGame.transform.parent = uiCamera.transform;
				quitGame.transform.localPosition = Vector3.zero;
				quitGame.transform.localScale = new Vector3(0.7F, 0.7F, 1);
				
				buttonYes = quitGame.transform.FindChild("ButtonYes").gameObject;
				buttonNo = quitGame.transform.FindChild("ButtonNo").gameObject;
				
				UIEventListener.Get(buttonYes).onClick += QuitGameYes;
				UIEventListener.Get(buttonNo).onClick += QuitGameNo;
				// DontRequireReceiver lets these messages go out without error when nothing on the
				// camera has a matching method.
				uiCamera.SendMessage("ApplacitonPause", true, SendMessageOptions.DontRequireReceiver);
				
				uiCamera.SendMessage("AllButtonAnimatorOut", true, SendMessageOptions.DontRequireReceiver);
				uiCamera.SendMessage("QuitGameEndActive", false, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	//quit game
	void QuitGameYes(GameObject go)
	{
		CountDown.RecordCurrentTime();
		Application.Quit();
	}
	//hide
	void QuitGameNo(GameObject go)
	{
		Destroy(quitGame);
		quitGame = null;
		uiCamera.SendMessage("ApplacitonPause", false, SendMessageOptions.DontRequireReceiver);
		uiCamera.SendMessage("QuitGameEndActive", false, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnApplicationPause()  {//这个方法是为了当应用程序暂停时(相当于应用程序失去焦点)，暂停游戏
		if (!Global.isPauseByVideoAd) {
			if (uiCamera == null) {
				uiCamera = GameObject.Find("Camera");
			}	
			uiCamera.SendMessage("ButtonPauseEvent",false,SendMessageOptions.DontRequireReceiver);
		}
	}
}
