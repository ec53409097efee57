/*
 * Runs the opening sequence of a level: it locks the skill buttons, shows "Ready" and "Go" labels,
 * then starts the player moving. Awake starts one coroutine chain that waits for each step before
 * the next. SetUpSpeed sets Global.isReady, which the player's Update needs before it does
 * anything. It holds Global.isJumpLock for three seconds before handing control to the player.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏场景，用于管理游戏操作.
/// </summary>
public class GameScene : MonoBehaviour
{
	public Transform playerTransform;

	private GameAudioManager gameAudioMgr;         //控制器

	private ControllerSkills controllerSkill;      //角色控制器

	public ButtonEvent uiButtonEvent;
	
	void Awake()
	{
		gameAudioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<GameAudioManager> ();
		controllerSkill = playerTransform.GetComponent<ControllerSkills> ();

		// Runs as a coroutine so each wait below pauses only this sequence, not the frame.
		StartCoroutine (ReadyStartGame ());

	}

	/// <summary>
	/// 准备开始游戏（动画播放...)
	/// </summary>
	/// <returns>The start game.</returns>
	IEnumerator ReadyStartGame() {
		uiButtonEvent.SkillButtonOnEnable (false);

		// A one-second pause before the sound and labels.
		yield return new WaitForSeconds (1);
		gameAudioMgr.PlayOneShot (15, 1);
	
		//Ready GO
		yield return StartCoroutine (LoadReadyGameObjects ("GameReadySprites/ReadySprite"));
		yield return StartCoroutine (LoadReadyGameObjects ("GameReadySprites/GoSprite"));
		yield return StartCoroutine (SetUpSpeed ());
	}
	
	/// <summary>
	/// 加载准备游戏的标签，如Ready GO
	/// </summary>
	/// <returns>The game objects.</returns>
	/// <param name="gameName">Game name.</param>
	IEnumerator LoadReadyGameObjects(string gameName) {
		// Each label is a prefab loaded from Resources; the animation below runs only if the
		// instance is not null.
		GameObject gameobj = Instantiate (Resources.Load(gameName, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;

		if (gameobj) {
			// Placed at z -3 and scaled to 0.001, so it starts almost invisible and grows from
			// there.
			gameobj.transform.position = new Vector3 (0, 0, -3);
			gameobj.transform.localScale = Vector3.one * 0.001f;

			yield return new WaitForSeconds(0.3f);

			// iTween grows it to scale 2 over 0.4 seconds; the fade starts 0.1 seconds later,
			// while it is still growing.
			iTween.ScaleTo(gameobj, Vector3.one * 2, 0.4f);

			yield return new WaitForSeconds(0.1f);
			tk2dSprite sprite = gameobj.GetComponent<tk2dSprite>();

			float alpha = 1;

			// Alpha drops by 0.04 per step from 1 until it is no more than 0.2, about 20 steps of
			// at least 0.01 seconds each, then the label is removed.
			while(alpha > 0.2f)
			{
				sprite.color = new Color (1, 1, 1, alpha);
				alpha -= 0.04f;
				yield return new WaitForSeconds(0.01f);
			}
			Destroy (gameobj);
		}
	}
	
	/// <summary>
	/// 设置速度
	/// </summary>
	/// <returns>The up speed.</returns>
	IEnumerator SetUpSpeed() {
		//加载粒子效果
		GameObject particleEffects = Instantiate (Resources.Load ("Specialeffects/PassedEffects", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		particleEffects.transform.parent = playerTransform;
		particleEffects.transform.localPosition = new Vector3 (0, -1.6f, -9);

		uiButtonEvent.SkillButtonOnEnable (false);
		// Player.Update returns early until this flag is set, so the player is frozen through the
		// countdown.
		Global.isReady = true;
		Global.isJumpLock = true;
		// For three seconds the player moves at the level speed plus 2, sign flipped, while the
		// jump lock stops player flight input.
		controllerSkill.PlayerMoveController (-GameData.GetLevelSpeed(Global.currentLevelNum) - 2.0f, 0, true);
		
		yield return new WaitForSeconds (3);
		
		Global.isJumpLock = false;
		// After the lock is released the player gets the values 3 and 9.8 and the effect attached
		// above is removed.
		controllerSkill.PlayerMoveController (3, 9.8f, false);
		gameAudioMgr.PlaySkillSound (-1, false, 0.5f);
		
		Destroy (particleEffects);
		if (GameData.IsFirstPlay) {
			GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ShowTeachTips("TeachTextures/TP");
		}

		// The skill buttons come back only at the very end, after any first-play tip has been
		// requested.
		uiButtonEvent.SkillButtonOnEnable (true);

	}

}
