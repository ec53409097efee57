/*
 * Plays a blink clip on the player's eye at a fixed interval and swaps the clip and resting sprite
 * between normal and fat forms. Update counts timer down from spaceTime and plays the current clip
 * each time it reaches zero. ChangeEyeAnimByFatStatus only changes which clip the next blink uses.
 */
using UnityEngine;

/// <summary>
/// 眨眼动画
/// </summary>
public class EyeAnim : MonoBehaviour {

	private tk2dSpriteAnimator eyeAnimator; //眼睛精灵动画组件

	private tk2dSprite eyeSprite;           //眼睛的精灵组件

	public float spaceTime = 3f;	//间隔时间
	/// <summary>
	/// Counts down by frame time from spaceTime; at zero or below the clip plays and the countdown
	/// restarts, so with spaceTime 3 the eye blinks about every 3 seconds.
	/// </summary>
	private float timer;			//计时起点

	private string animClipName;	//动画剪辑名称

	void Start () {
		this.eyeSprite = transform.GetComponent<tk2dSprite> ();
		this.eyeAnimator = transform.GetComponent<tk2dSpriteAnimator> ();
		this.timer = spaceTime;
		this.animClipName = "EyeAnimation"; //由精灵动画组件播放动画
		this.eyeSprite.spriteId = 108;
	}

	void Update () {
		if (timer > 0) { 
			timer -= Time.deltaTime;
		} else {
			this.eyeAnimator.Play (animClipName);
			timer = spaceTime;
		}
	}

	/// <summary>
	/// 通过玩家的状态更切换动画
	/// </summary>
	/// <param name="is_fat_status">玩家是否处于肥胖状态.</param>
	public void ChangeEyeAnimByFatStatus(bool is_fat_status)
	{ 
		if (is_fat_status)
		{
			// The sprite is set at once, while the new clip is only picked up at the next blink.
			animClipName = "FatEyeAnimation";
			eyeSprite.spriteId = 105;
		}
		else {
			animClipName = "EyeAnimation";
			eyeSprite.spriteId = 108;
		}
	}
}
