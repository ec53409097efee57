// Stand-in for iTween (Bob Berkebile's tweening library), written from what the game's scripts
// call: only iTween.ScaleTo(GameObject, Vector3, float). The tween really runs: it scales the
// target on scaled game time with iTween's default easing (ease-out exponential), then removes
// itself.
using UnityEngine;

/// <summary>
/// One running tween on a GameObject. Made by the static helpers, not added by hand.
/// </summary>
public class iTween : MonoBehaviour
{
	private Vector3 mStartScale;
	private Vector3 mEndScale;
	private float mTime;
	private float mElapsed;
	private bool mStarted;
	private bool mDone;

	/// <summary>
	/// Scales target's localScale from its current value to scale over time seconds, replacing
	/// any tween already running on it.
	/// </summary>
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		if (target == null) {
			return;
		}
		iTween[] running = target.GetComponents<iTween>();
		for (int i = 0; i < running.Length; ++i) {
			running[i].mDone = true;
			Destroy(running[i]);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.mEndScale = scale;
		tween.mTime = time;
	}

	void Update()
	{
		if (mDone) {
			return;
		}
		if (!mStarted) {
			// The start value is read when the tween begins, as iTween does.
			mStarted = true;
			mStartScale = transform.localScale;
			mElapsed = 0f;
		}
		mElapsed += Time.deltaTime;
		if (mTime <= 0f || mElapsed >= mTime) {
			transform.localScale = mEndScale;
			mDone = true;
			Destroy(this);
			return;
		}
		float t = EaseOutExpo(mElapsed / mTime);
		transform.localScale = mStartScale + (mEndScale - mStartScale) * t;
	}

	private static float EaseOutExpo(float t)
	{
		return 1f - Mathf.Pow(2f, -10f * t);
	}
}
