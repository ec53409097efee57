using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from the host as a player would and reads what the player sees.</summary>
public abstract class Harness : IDisposable
{
	protected readonly List<string> log = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "fatflyer-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected Harness()
	{
		Environment.SetEnvironmentVariable("FATFLYER_PREFS", prefs);
		AndroidInAppPurchaseManager.PurchasesSucceed = false;
		Host.Out = log.Add;
	}

	/// <summary>Launches the game (again): MenuScene from a fresh engine, the saved data kept.</summary>
	protected void Start(int seed = 1)
	{
		Host.Boot();
		UnityEngine.Random.seed = seed;
		Do("wait 0.5");
	}

	/// <summary>Launches and closes the daily bonus that a first start of the day opens.</summary>
	protected void StartPastBonus()
	{
		Start();
		if (Find("ButtonOne") != null) Do("click ButtonOne", "wait 1.5", "click ButtonClose");
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Host.Run(c), c);
	}

	protected static GameObject Find(string name)
	{
		return Engine.AllObjects.LastOrDefault(go => go.activeInHierarchy && go.name == name);
	}

	protected static string Label(string name)
	{
		GameObject go = Find(name);
		Assert.True(go != null, "no active label " + name);
		return go.GetComponent<UILabel>().text;
	}

	protected static string SpriteName(string name)
	{
		return Find(name).GetComponent<UISprite>().spriteName;
	}

	/// <summary>The text of the newest tooltip on screen, or null.</summary>
	protected static string Tooltip()
	{
		GameObject go = Find("TipsLabel");
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>Closes every tooltip on screen.</summary>
	protected void CloseTooltips()
	{
		while (Find("OkButton") != null) Do("click OkButton");
	}

	protected static bool Owned(Transform shopItem, string mark = "O")
	{
		return shopItem.Find(mark).gameObject.activeSelf;
	}

	/// <summary>Opens the level select from the menu through the loading screen.</summary>
	protected void GoToLevelSelect()
	{
		Do("click StartButton", "wait 1.5");
		Assert.Equal("LevelScene", Engine.LoadedScene);
	}

	/// <summary>Starts level n of its chapter from the level select and waits past Ready-Go.</summary>
	protected void StartLevel(int chapter, int level)
	{
		Do("click Level" + chapter, "wait 0.5", "click L" + level, "wait 1.5");
		Assert.Equal("GameScene", Engine.LoadedScene);
	}

	/// <summary>Taps the in-game tutorial tip away while one is shown.</summary>
	protected void CloseTeachTips()
	{
		for (int i = 0; i < 3 && Find("Teach") != null; i++) Do("click Teach");
	}

	/// <summary>Keeps the flyer up with short taps until the level ends or it dies, closing tips as they come.</summary>
	protected void FlyUntilEnd(float maxSeconds = 120f)
	{
		for (float t = 0; t < maxSeconds && !Global.isLevelEnd && !Global.isDead; t += 0.65f) {
			CloseTeachTips();
			Do("hold 0.15", "wait 0.5");
		}
	}

	public void Dispose()
	{
		Host.Out = Console.WriteLine;
		Environment.SetEnvironmentVariable("FATFLYER_PREFS", null);
		if (File.Exists(prefs)) File.Delete(prefs);
	}
}
