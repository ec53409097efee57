/*
 * Builds the objects that the scene and prefab builders put together: bare GameObjects placed
 * under a parent, NGUI labels, sprites and tappable buttons, colliders, particle systems and tk2d
 * sprites, plus 1x1 textures and one-second audio clips that carry only a name. Most helpers call
 * Obj first and then add one component, so each object they make has a local z of 0 under its
 * parent and gets a tag only when one is passed.
 */
using System;
using UnityEngine;

/// <summary>Small helpers the scene and prefab builders share: objects, widgets, buttons and blank art.</summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		// SetParent with false keeps the local values, so the position set below is measured in
		// the parent's space.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// Returns the same object so a builder call can be wrapped inline and still be stored.
	/// </summary>
	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text, string tag = null)
	{
		UILabel label = Obj(name, parent, tag).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName, string tag = null)
	{
		UISprite sprite = Obj(name, parent, tag).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A tappable widget: a sprite with NGUI's box collider, calling onClick when tapped.</summary>
	public static GameObject Button(string name, GameObject parent, Action onClick = null)
	{
		// The sprite name is the object's own name, so "PauseButton" shows the sprite
		// "PauseButton".
		GameObject go = Sprite(name, parent, name).gameObject;
		go.AddComponent<BoxCollider>();
		// With no onClick the button gets a collider but no handler, and callers may set the
		// listener themselves.
		if (onClick != null) UIEventListener.Get(go).onClick = g => onClick();
		return go;
	}

	public static SphereCollider Sphere(GameObject go, float radius)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		return c;
	}

	public static BoxCollider Box(GameObject go, float w, float h)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1f);
		return c;
	}

	public static Texture2D Art(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name, length = 1f };
	}

	public static AudioClip[] Clips(string prefix, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		// Clips("Skill", 3) gives Skill0, Skill1 and Skill2, and a count of 0 gives an empty
		// array.
		for (int i = 0; i < count; i++) clips[i] = Clip(prefix + i);
		return clips;
	}

	public static ParticleSystem Particle(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<ParticleSystem>();
	}

	public static tk2dSprite Tk2d(string name, GameObject parent, bool animated = true)
	{
		GameObject go = Obj(name, parent);
		if (animated) go.AddComponent<tk2dSpriteAnimator>();
		return go.AddComponent<tk2dSprite>();
	}
}
