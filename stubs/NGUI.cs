// Stand-in for NGUI (Tasharen Entertainment's Unity UI kit), written from what the game's scripts
// call: widgets (UILabel, UISprite, UITexture), UISlider, UISpriteAnimation, UIEventListener, the
// tweeners (UITweener, TweenPosition, TweenScale, TweenRotation), EventDelegate.Add and
// NGUITools.PlaySound. Nothing is drawn; widgets only keep their state, and TweenPosition and
// TweenScale really move their transforms over time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text widget. The text is never null.
/// </summary>
public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>
/// A sprite widget that shows the atlas sprite named spriteName, with its depth and tint.
/// </summary>
public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public int depth;
	public Color color = Color.white;

	// Nothing is drawn, so the size is not kept.
	public void SetDimensions(int w, int h)
	{
	}
}

/// <summary>
/// A widget that shows one texture.
/// </summary>
public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

/// <summary>
/// A slider or progress bar; value runs from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour
{
	public float value = 1f;
}

/// <summary>
/// Flip-book animation of the UISprite on the same object. There is no atlas here, so there are no
/// frames: it only keeps enabled, and Reset() (restart from the first frame) changes nothing.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public void Reset()
	{
	}
}

/// <summary>
/// Receives the messages NGUI sends to a touched object and forwards them to delegates. The host
/// sends "OnClick" to a tapped object.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	// Delegates are not serialised by Unity, so copies made by Instantiate start without one.
	[System.NonSerialized]
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) {
			onClick(gameObject);
		}
	}

	/// <summary>
	/// The object's listener, added if it has none yet.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

/// <summary>
/// A callback kept in a list, such as a tweener's onFinished.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;

	private EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	/// <summary>
	/// Adds the callback to the list unless an equal one is already there; returns the entry.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) {
			return null;
		}
		for (int i = 0; i < list.Count; ++i) {
			EventDelegate del = list[i];
			if (del != null && del.mCallback != null && del.mCallback.Equals(callback)) {
				return del;
			}
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	/// <summary>
	/// Runs every entry, over a copy so callbacks may change the list.
	/// </summary>
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0) {
			return;
		}
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; ++i) {
			if (copy[i] != null && copy[i].mCallback != null) {
				copy[i].mCallback();
			}
		}
	}
}

/// <summary>
/// Base of the tweeners. A tweener plays while it is enabled, in its current direction (forward
/// at first), on unscaled time. Its factor moves from 0 to 1 over duration seconds, eased by
/// method. Once: at the end it samples the end, disables itself and runs onFinished. PingPong
/// turns around.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		PingPong,
	}

	public enum Method
	{
		Linear,
		EaseOut,
	}

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;
	private int mDirection = 1;

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		if (duration <= 0f) {
			if (style == Style.Once) {
				mFactor = (mDirection > 0) ? 1f : 0f;
			} else {
				mFactor += mDirection * 1000f * delta;
			}
		} else {
			mFactor += mDirection * delta / duration;
		}

		if (style == Style.PingPong) {
			if (mFactor > 1f) {
				float over = mFactor - (float)System.Math.Floor(mFactor);
				mFactor = 1f - over;
				mDirection = -mDirection;
			} else if (mFactor < 0f) {
				float under = -mFactor;
				mFactor = under - (float)System.Math.Floor(under);
				mDirection = -mDirection;
			}
		}

		bool finished = style == Style.Once && ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f));
		if (finished) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			Sample(mFactor);
		}
	}

	// Applies the eased value for the given factor; EaseOut is a quarter sine.
	private void Sample(float factor)
	{
		float t = Mathf.Clamp01(factor);
		OnUpdate(method == Method.EaseOut ? Mathf.Sin(0.5f * Mathf.PI * t) : t);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>
	/// Sets the direction and enables the tweener; it plays from its current factor.
	/// </summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>
/// Tweens transform.localPosition from from to to.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Tweens transform.localScale from from to to.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// A rotation tweener. The game only looks one up to disable it and none is made here, so it
/// keeps no angles and turns nothing.
/// </summary>
public class TweenRotation : UITweener
{
	protected override void OnUpdate(float factor)
	{
	}
}

/// <summary>
/// NGUI helpers the game uses: UI sounds. Nothing is heard; the clip is passed to PlayOneShot of
/// an AudioSource on a kept-alive object named "NGUITools Sound".
/// </summary>
public static class NGUITools
{
	private static AudioSource mSource;

	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f);
	}

	/// <summary>
	/// Plays the clip once at volume. Returns null for a null clip or a volume of 0.01 or less, as
	/// NGUI does.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume <= 0.01f) {
			return null;
		}
		if (mSource == null) {
			GameObject go = new GameObject("NGUITools Sound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}
}
