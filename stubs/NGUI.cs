// Stand-in for NGUI (Tasharen Entertainment's Unity UI kit), written from what the game's scripts
// call: widgets (UIWidget, UILabel, UISprite, UITexture), UISlider, UISpriteAnimation,
// UIEventListener, the tweeners (UITweener, TweenPosition, TweenScale, TweenRotation),
// EventDelegate and NGUITools.PlaySound. Nothing is drawn; widgets only keep their state, and
// tweeners really move their transforms over time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every NGUI widget. Only the state: depth, tint and size in pixels.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

/// <summary>
/// A text widget. The text is never null.
/// </summary>
public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>
/// A sprite widget that shows the atlas sprite named spriteName.
/// </summary>
public class UISprite : UIWidget
{
	public string spriteName = "";
}

/// <summary>
/// A widget that shows one texture.
/// </summary>
public class UITexture : UIWidget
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
/// Flip-book animation of the UISprite on the same object. There is no atlas here, so the frames
/// come from the optional frames list (sprite names); without frames it does nothing. Frames
/// advance on unscaled time. A non-looping animation stops on its last frame until Reset().
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
	public bool loop = true;
	public string[] frames;

	private UISprite mSprite;
	private int mIndex;
	private float mDelta;
	private bool mActive = true;

	public bool isPlaying
	{
		get { return mActive; }
	}

	public int frameIndex
	{
		get { return mIndex; }
	}

	/// <summary>
	/// Restarts the animation from its first frame.
	/// </summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	void Start()
	{
		mSprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if (!mActive || frames == null || frames.Length == 0 || framesPerSecond <= 0) {
			return;
		}
		float rate = 1f / framesPerSecond;
		mDelta += Time.unscaledDeltaTime;
		while (mActive && mDelta >= rate) {
			mDelta -= rate;
			if (mIndex + 1 < frames.Length) {
				mIndex++;
			} else if (loop) {
				mIndex = 0;
			} else {
				mActive = false;
				mDelta = 0f;
			}
			ShowFrame();
		}
	}

	private void ShowFrame()
	{
		if (frames == null || frames.Length == 0 || mIndex >= frames.Length) {
			return;
		}
		if (mSprite == null) {
			mSprite = GetComponent<UISprite>();
		}
		if (mSprite != null) {
			mSprite.spriteName = frames[mIndex];
		}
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

	public EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	public Callback callback
	{
		get { return mCallback; }
	}

	public bool isValid
	{
		get { return mCallback != null; }
	}

	public void Execute()
	{
		if (mCallback != null) {
			mCallback();
		}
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

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) {
			return false;
		}
		for (int i = 0; i < list.Count; ++i) {
			EventDelegate del = list[i];
			if (del != null && del.mCallback != null && del.mCallback.Equals(callback)) {
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs every entry, over a copy so callbacks may change the list.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0) {
			return;
		}
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; ++i) {
			if (copy[i] != null) {
				copy[i].Execute();
			}
		}
	}
}

/// <summary>
/// Base of the tweeners. A tweener plays while it is enabled, in its current direction (forward
/// at first). Its factor moves from 0 to 1 over duration seconds after delay, eased by method.
/// Once: at the end it samples the end, disables itself and runs onFinished. Loop wraps around;
/// PingPong turns around.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;
	private int mDirection = 1;
	private bool mStarted;
	private float mDelayLeft;

	/// <summary>
	/// Where the tween is, 0 (from) to 1 (to), before easing.
	/// </summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// True while it plays (or would play) toward 1.
	/// </summary>
	public bool isForward
	{
		get { return mDirection > 0; }
	}

	protected virtual void Awake()
	{
		// Each copy gets its own list, as Unity's serialiser gives it.
		onFinished = (onFinished != null) ? new List<EventDelegate>(onFinished) : new List<EventDelegate>();
	}

	protected virtual void OnDisable()
	{
		mStarted = false;
	}

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) {
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f) {
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) {
				return;
			}
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		if (duration <= 0f) {
			if (style == Style.Once) {
				mFactor = (mDirection > 0) ? 1f : 0f;
			} else {
				mFactor += mDirection * 1000f * delta;
			}
		} else {
			mFactor += mDirection * delta / duration;
		}

		if (style == Style.Loop) {
			if (mFactor > 1f || mFactor < 0f) {
				mFactor -= (float)System.Math.Floor(mFactor);
			}
		} else if (style == Style.PingPong) {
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
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			Sample(mFactor, false);
		}
	}

	/// <summary>
	/// Applies the eased value for the given factor.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Ease(method, Mathf.Clamp01(factor));
		OnUpdate(val, isFinished);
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

	/// <summary>
	/// Jumps back to the start of the current direction (0 forward, 1 reverse) and samples it.
	/// </summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (mDirection < 0) ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	private static float Ease(Method m, float t)
	{
		switch (m) {
		case Method.EaseIn:
			return 1f - Mathf.Cos(0.5f * Mathf.PI * t);
		case Method.EaseOut:
			return Mathf.Sin(0.5f * Mathf.PI * t);
		case Method.EaseInOut:
			return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t);
		case Method.BounceIn:
			return 1f - BounceOut(1f - t);
		case Method.BounceOut:
			return BounceOut(t);
		default:
			return t;
		}
	}

	// Rises to 1, then makes three shrinking hops that each touch 1 again.
	private static float BounceOut(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f) {
			return k * t * t;
		}
		if (t < 2f / 2.75f) {
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f) {
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}
}

/// <summary>
/// Tweens transform.localPosition from from to to.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Tweens transform.localScale from from to to.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Tweens transform.localRotation between two sets of Euler angles, lerping each angle.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 angles = from * (1f - factor) + to * factor;
		value = Quaternion.Euler(angles);
	}
}

/// <summary>
/// NGUI helpers the game uses: UI sounds. Nothing is heard; the clip is passed to PlayOneShot of
/// an AudioSource on a kept-alive object named "NGUITools Sound".
/// </summary>
public static class NGUITools
{
	public static float soundVolume = 1f;

	private static AudioSource mSource;

	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f, 1f);
	}

	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		return PlaySound(clip, volume, 1f);
	}

	/// <summary>
	/// Plays the clip once at volume × soundVolume. Returns null for a null clip or a volume of
	/// 0.01 or less, as NGUI does.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null) {
			return null;
		}
		volume *= soundVolume;
		if (volume <= 0.01f) {
			return null;
		}
		if (mSource == null) {
			GameObject go = new GameObject("NGUITools Sound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.pitch = pitch;
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}
}
