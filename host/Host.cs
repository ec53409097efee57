using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (registers the scenes and prefabs, loads MenuScene, runs the frames)
/// and reads typed commands. It adds no game logic.
/// </summary>
public static class Host
{
	public static Action<string> Out = Console.WriteLine;
	static List<KeyValuePair<FieldInfo, object>> statics;

	public static void Main()
	{
		Boot();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Starts the game as a fresh launch does: a new engine, the game's static state as loaded, MenuScene.</summary>
	public static void Boot()
	{
		Engine.Reset();
		// The game's static state as a new process has it: values read at the first start, put back at every later one.
		if (statics == null) {
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GameData).Assembly.GetTypes())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
		Engine.Log = s => Out(s);
		Engine.SceneLoaded = s => Out("scene " + s);
		Engine.Scenes["MenuScene"] = MenuScenes.Menu;
		Engine.Scenes["LoadingScene"] = MenuScenes.Loading;
		Engine.Scenes["LevelScene"] = MenuScenes.Level;
		Engine.Scenes["GameScene"] = GameScenes.Game;
		Engine.AssetBuilder = Prefabs.Load;
		MenuScenes.TimeUrl = TimeServer.Start();
		Engine.LoadScene("MenuScene");
	}

	/// <summary>Runs one command line; false when it is not a command.</summary>
	public static bool Run(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		float number;
		float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (parts[0]) {
		case "click": Click(arg); break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, true, out key)) { Out("unknown key " + arg); return false; }
			Input.PressKey(key);
			Engine.Step();
			break;
		case "hold":
			Input.SetTouch(true);
			Engine.Run(number);
			Input.SetTouch(false);
			break;
		case "tilt": Input.SetTilt(number); break;
		case "wait": Engine.Run(number); break;
		case "pause":
			Engine.ApplicationPause(true);
			Engine.Step();
			break;
		case "show": Out(Show()); break;
		default:
			Out("unknown command " + parts[0] + " (click NAME, key NAME, hold S, tilt X, wait S, pause, show)");
			return false;
		}
		return true;
	}

	/// <summary>Taps the newest active object with that name or path, as NGUI's OnClick: inside a frame, after its
	/// pending Starts. A disabled collider or a widget off the screen ignores it.</summary>
	public static bool Click(string name)
	{
		bool tapped = false;
		Engine.Step(() => tapped = Tap(name));
		return tapped;
	}

	static bool Tap(string name)
	{
		GameObject target = Engine.AllObjects.LastOrDefault(go => go.activeInHierarchy && Engine.Named(go, name));
		if (target == null) {
			Out("no active object " + name);
			return false;
		}
		Collider c = target.GetComponent<Collider>();
		if (c != null && !c.enabled) {
			Out(name + " does not respond");
			return false;
		}
		// The screen is Screen.width x Screen.height pixels around the UI root.
		Vector3 p = target.transform.root.InverseTransformPoint(target.transform.position);
		if (Math.Abs(p.x) > Screen.width / 2f || Math.Abs(p.y) > Screen.height / 2f) {
			Out(name + " is off screen");
			return false;
		}
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>The screen: the scene, the menu Animator's state, every active label, sprite (with its depth and tint
	/// when set), texture and slider, and in GameScene the flyer against the main camera.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("screen " + Engine.LoadedScene);
		foreach (GameObject go in Engine.AllObjects) {
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.GetComponents<Component>()) {
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled) continue;
				if (c is Animator) sb.Append("\n  animator " + ((Animator)c).state);
				else if (c is UILabel) sb.Append("\n  label " + go.name + ": " + ((UILabel)c).text);
				else if (c is UISprite) {
					UISprite sprite = (UISprite)c;
					Color k = sprite.color;
					sb.Append("\n  sprite " + go.name + ": " + sprite.spriteName);
					if (sprite.depth != 0) sb.Append(" depth " + sprite.depth);
					if (k.r != 1f || k.g != 1f || k.b != 1f) sb.Append(" color " + Num(k.r) + "," + Num(k.g) + "," + Num(k.b));
				}
				else if (c is UITexture && ((UITexture)c).mainTexture != null) sb.Append("\n  texture " + go.name + ": " + ((UITexture)c).mainTexture.name);
				else if (c is UISlider) sb.Append("\n  slider " + go.name + ": " + Num(((UISlider)c).value));
			}
		}
		GameObject flyer = GameObject.FindWithTag("Player");
		if (flyer != null && Camera.main != null) {
			Vector3 p = flyer.transform.position - Camera.main.transform.position;
			sb.Append("\n  flyer x " + Num(p.x) + " y " + Num(p.y) + " scale " + Num(flyer.transform.localScale.x));
		}
		return sb.ToString();
	}

	static string Num(float v)
	{
		return v.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
