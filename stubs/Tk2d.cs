// Stand-in for 2D Toolkit (tk2d, Unikron Software's sprite kit), written from what the game's
// scripts call: the sprite (tk2dSprite) and the sprite animator (tk2dSpriteAnimator). Nothing is
// drawn and there are no sprite collections or clip libraries; the components only keep the state
// the game sets.
using UnityEngine;

/// <summary>
/// A sprite from a sprite collection: which sprite (spriteId), its tint and its scale.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

/// <summary>
/// Plays named clips on the sprite. There is no clip library here, so it only remembers the clip
/// it was told to play.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	private string mClipName;

	/// <summary>
	/// Plays the clip last played again from its start.
	/// </summary>
	public void Play()
	{
		Play(mClipName);
	}

	public void Play(string clipName)
	{
		mClipName = clipName;
	}
}
