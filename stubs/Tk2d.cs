// Stand-in for 2D Toolkit (tk2d, Unikron Software's sprite kit), written from what the game's
// scripts call: sprites (tk2dBaseSprite, tk2dSprite) and the sprite animator
// (tk2dSpriteAnimator). Nothing is drawn and there are no sprite collections or clip libraries;
// the components only keep the state the game sets.
using UnityEngine;

/// <summary>
/// A sprite from a sprite collection: which sprite (spriteId), its tint and its scale.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

/// <summary>
/// The ordinary tk2d sprite.
/// </summary>
public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>
/// Plays named clips on the sprite. There is no clip library here, so it only remembers the clip
/// it was told to play and whether it is playing; a clip keeps playing until Stop().
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	// The clip Play() uses when none has been played yet.
	public string defaultClipName = "";

	private string mCurrentClipName;
	private bool mPlaying;

	/// <summary>
	/// Name of the clip last played, or null if none has been.
	/// </summary>
	public string CurrentClipName
	{
		get { return mCurrentClipName; }
	}

	public bool Playing
	{
		get { return mPlaying; }
	}

	/// <summary>
	/// Plays the current clip again from its start, or the default clip if none has played yet.
	/// </summary>
	public void Play()
	{
		if (string.IsNullOrEmpty(mCurrentClipName)) {
			Play(defaultClipName);
		} else {
			Play(mCurrentClipName);
		}
	}

	public void Play(string clipName)
	{
		mCurrentClipName = clipName;
		mPlaying = true;
	}

	public void Stop()
	{
		mPlaying = false;
	}
}
