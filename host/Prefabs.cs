/*
 * Turns a Resources path into a newly built object. Load splits the path into folder and name, and
 * splits the name at its last underscore into a code and a variant number, then switches on the
 * folder to choose a builder; paths it does not match give null. Platform builders add top and
 * bottom marker objects and pickups made by the Candy, Coin, Fence, Prop and JumpPlatform
 * builders, and those builders also serve single-object paths with a null parent. Each call builds
 * a new object, so loading one path twice gives two separate objects.
 */
using System;
using UnityEngine;
using static Build;

/// <summary>
/// The prefabs and art the scripts load by Resources path, built on demand with just what the scripts
/// look up. Numbered variants (CD_n, GD_n, MV_n, CODE_n) differ only in where their pickups sit.
/// Returns null for a path it does not know, as Resources.Load does.
/// </summary>
public static class Prefabs
{
	static readonly string[] propCodes = { "BG", "FH", "FT", "JG", "MC", "MN", "PT", "WM" };
	static readonly string[] fenceCodes = { "CLP", "ICE", "MRP", "MRR", "SNK", "THO" };
	static readonly string[] fruits = { "Cherry", "Kiwi", "Lemon", "Strawberry" };
	static readonly string[] teachTextures = { "TP", "MP", "CP", "GP", "MN", "FT", "MC", "BG", "JG", "WM", "PT", "SD", "ICE", "MRP", "MRR", "SNK", "THO", "CLP" };
	static readonly string[] effects = { "PassedEffects", "WindMillEffects", "PitayaEffects", "IceEffects", "SnickersEffects", "JumpRedParticle" };

	public static UnityEngine.Object Load(string path)
	{
		// For example, "platform_candy/CD_12" gives the folder "platform_candy", the name "CD_12",
		// the code "CD" and n = 12; a path with no slash has an empty folder, which matches no
		// case.
		int slash = path.LastIndexOf('/');
		string dir = slash < 0 ? string.Empty : path.Substring(0, slash), name = path.Substring(slash + 1);
		int under = name.LastIndexOf('_');
		string code = under < 0 ? name : name.Substring(0, under);
		int n = -1;
		// TryParse leaves 0 on failure, so n is reset: "Snickers_slow" keeps n = -1, and a name
		// with no underscore keeps n = -1 with the code equal to the whole name.
		if (under >= 0 && !int.TryParse(name.Substring(under + 1), out n)) n = -1;
		switch (dir) {
		case "Tooltips": return name == "Tooltips" ? Tooltip() : null;
		case "DailyLogin": return name == "DailyBonus" ? DailyBonus() : null;
		case "GameReadySprites":
			if (name == "GameQuit") return QuitDialog();
			return name == "ReadySprite" || name == "GoSprite" ? Tk2d(name, null).gameObject : null;
		case "SpacePlatform": return SpacePlatform(name);
		// The variant must parse to 0 or more, so a path such as "CD_x" gives null.
		case "platform_candy": return code == "CD" && n >= 0 ? Platform(name, n, (p, x, y) => Candy(p, x, y)) : null;
		case "platform_glod": return code == "GD" && n >= 0 ? Platform(name, n, (p, x, y) => Coin(p, x, y)) : null;
		case "platform_move": return code == "MV" && n >= 0 ? MovePlatform(name, n) : null;
		case "platform_fence": return Array.IndexOf(fenceCodes, code) >= 0 && n >= 0 ? Platform(name, n, (p, x, y) => Fence(code, p, x, y)) : null;
		case "platform_props": return Array.IndexOf(propCodes, code) >= 0 && n >= 0 ? Platform(name, n, (p, x, y) => Prop(code, p, x, y)) : null;
		case "CircularMoonCandy":
			// The candy keeps the name from the path, so CircularCandy_1 to CircularCandy_5 and
			// MoonCandy each build one candy.
			if (name == "MoonCandy" || (code == "CircularCandy" && n >= 1 && n <= 5)) return Candy(null, 0f, 0f, name);
			if (name == "GoldCoin") return Coin(null, 0f, 0f);
			return code == "JumpPlatform" && n >= 1 && n <= 3 ? JumpPlatform(null, n, 0f, 0f) : null;
		case "Props": return Props(name);
		case "Obstacles":
			// An obstacle path uses a bare fence code, such as "ICE", with no variant number.
			if (Array.IndexOf(fenceCodes, name) >= 0) return Fence(name, null, 0f, 0f);
			return name == "ObstacleAlarm" || name == "Snickers_slow" || name == "Thorn_down" || name == "Dizzy" ? Tk2d(name, null).gameObject : null;
		case "Specialeffects": return Array.IndexOf(effects, name) >= 0 ? Particle(name, null).gameObject : null;
		case "TeachTextures": return Array.IndexOf(teachTextures, name) >= 0 ? Art(name) : null;
		}
		return null;
	}

	static GameObject Tooltip()
	{
		GameObject root = Obj("Tooltips");
		ToolTips tips = root.AddComponent<ToolTips>();
		tips.tipsLabel = Label("TipsLabel", root, string.Empty);
		tips.okButton = Button("OkButton", root);
		return root;
	}

	static GameObject DailyBonus()
	{
		GameObject root = Obj("DailyBonus");
		DailyBonus bonus = root.AddComponent<DailyBonus>();
		Transform[] gifts = new Transform[3];
		string[] names = { "ButtonOne", "ButtonTwo", "ButtonThree" };
		for (int i = 0; i < 3; i++) {
			GameObject gift = Button(names[i], root);
			Sprite("Background", gift, "gift");
			// The gift label exists but starts disabled.
			Label("Label", gift, string.Empty).enabled = false;
			gifts[i] = gift.transform;
		}
		bonus.buttonOne = gifts[0];
		bonus.buttonTwo = gifts[1];
		bonus.buttonThree = gifts[2];
		bonus.buttonClose = Button("ButtonClose", root).transform;
		bonus.dailyParticle = Particle("DailyParticle", root).transform;
		bonus.dailyParticle1 = Particle("DailyParticle1", root).transform;
		bonus.dailyParticle2 = Particle("DailyParticle2", root).transform;
		return root;
	}

	static GameObject QuitDialog()
	{
		GameObject root = Obj("GameQuit");
		Label("QuitLabel", root, "Quit the game?");
		Button("ButtonYes", root);
		Button("ButtonNo", root);
		return root;
	}

	static GameObject Markers(GameObject root, float half)
	{
		// The markers sit half units above and below the root: 6 for space platforms and 4 for
		// level platforms.
		Obj("TheHighestPosition", root, null, 0f, half);
		Obj("TheLowestPosition", root, null, 0f, -half);
		return root;
	}

	static GameObject SpacePlatform(string name)
	{
		string tag;
		switch (name) {
		case "SPCandy": tag = "SpaceCandy"; break;
		case "SPGold": tag = "SpaceGold"; break;
		case "SPProps": tag = "SpaceProps"; break;
		case "SPFence": tag = "SpaceFence"; break;
		default: return null;
		}
		GameObject root = Obj(name, null, tag);
		root.AddComponent<SpacePlatform>();
		return Markers(root, 6f);
	}

	/// <summary>A level platform: two rows of pickups of its kind; the variant number spreads them.</summary>
	static GameObject Platform(string name, int n, Action<GameObject, float, float> pickup)
	{
		GameObject root = Markers(Obj(name), 4f);
		root.AddComponent<PlatformScript>();
		// There are 2 + n % 2 pickups, so even n gives two and odd n gives three; x = ((n*37 +
		// i*53) % 70) / 10 - 3.5 and y = 2.5 - 2.5i. For n = 1 this gives (0.2, 2.5), (-1.5, 0)
		// and (-3.2, -2.5).
		for (int i = 0; i < 2 + n % 2; i++)
			pickup(root, ((n * 37 + i * 53) % 70) / 10f - 3.5f, 2.5f - i * 2.5f);
		return root;
	}

	static GameObject MovePlatform(string name, int n)
	{
		GameObject root = Markers(Obj(name), 4f);
		root.AddComponent<PlatformScript>();
		GameObject row = Obj("Row", root);
		TweenPosition move = row.AddComponent<TweenPosition>();
		move.from = new Vector3(-2f, 0f, 0f);
		move.to = new Vector3(2f, 0f, 0f);
		move.duration = 2f;
		// The candy and the jump platform both sit under Row, so they ping-pong together between x
		// -2 and x 2 over 2 s.
		move.style = UITweener.Style.PingPong;
		Candy(row, -1.5f, 2f);
		// The jump kind is 1 + n % 3; for example, n = 5 gives kind 3, the red one.
		JumpPlatform(row, 1 + n % 3, 1f, -2f);
		return root;
	}

	static GameObject Candy(GameObject parent, float x, float y, string name = "CircularCandy_1")
	{
		// Only the name MoonCandy is tagged CandyMoon; every other candy is tagged CandyNormal.
		GameObject go = Obj(name, parent, name == "MoonCandy" ? "CandyMoon" : "CandyNormal", x, y);
		Sphere(go, 0.45f);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<CandyMoveTo>();
		return go;
	}

	static GameObject Coin(GameObject parent, float x, float y)
	{
		GameObject go = Obj("GoldCoin", parent, "GoldCoin", x, y);
		Sphere(go, 0.45f);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<TweenPosition>().enabled = false;
		go.AddComponent<TweenScale>().enabled = false;
		go.AddComponent<CoinCollect>();
		return go;
	}

	static GameObject JumpPlatform(GameObject parent, int n, float x, float y)
	{
		// Kind 3 is tagged red and has no particle; other kinds are tagged blue and get
		// BlueParticle.
		GameObject go = Obj("JumpPlatform_" + n, parent, n == 3 ? "JumpPlatformRed" : "JumpPlatformBlue", x, y);
		Box(go, 2f, 0.5f);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<tk2dSprite>();
		if (n != 3) Particle("BlueParticle", go);
		go.AddComponent<JellyGreen>();
		return go;
	}

	static GameObject Prop(string code, GameObject parent, float x, float y, string name = null)
	{
		// The tag comes from the code, so a fruit such as Kiwi is built with code FT, named Kiwi
		// and tagged SkillFT.
		GameObject go = Obj(name ?? code, parent, "Skill" + code, x, y);
		Sphere(go, 0.5f);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<TeachingTips>();
		return go;
	}

	static GameObject Fence(string code, GameObject parent, float x, float y)
	{
		GameObject go = Obj(code, parent, "Fence" + code, x, y);
		Sphere(go, 0.6f);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<TeachingTips>();
		go.AddComponent<ObstaclesAlarm>();
		go.AddComponent<ObstacleAudio>();
		// Only the CLP fence gets ClipMove.
		if (code == "CLP") go.AddComponent<ClipMove>();
		return go;
	}

	static GameObject Props(string name)
	{
		if (Array.IndexOf(propCodes, name) >= 0) return Prop(name, null, 0f, 0f);
		if (Array.IndexOf(fruits, name) >= 0) return Prop("FT", null, 0f, 0f, name);
		switch (name) {
		case "JellyGreenSafe":
			GameObject jelly = Obj(name, null, "SkillSC");
			Box(jelly, 6f, 1f);
			jelly.AddComponent<tk2dSpriteAnimator>();
			// The jelly's sprite starts disabled.
			jelly.AddComponent<tk2dSprite>().enabled = false;
			jelly.AddComponent<JellyGreen>();
			return jelly;
		case "PitayaProtect":
		case "LeftMagnet":
		case "RightMagnet":
			return Tk2d(name, null).gameObject;
		case "BubbleGumBlow":
			GameObject gum = Obj(name);
			Obj("Bubble", gum).AddComponent<Animation>();
			return gum;
		case "EndIce":
		case "EndSea":
		case "EndStarry":
		case "EndSweet":
			GameObject end = Obj(name, null, "LevelEnd");
			// Each level-end object is 40 by 3 units and tagged LevelEnd.
			Box(end, 40f, 3f);
			end.AddComponent<tk2dSprite>();
			return end;
		}
		return null;
	}
}
