/*
 * End-to-end tests that play the game through the Harness command strings (click, wait, hold,
 * tilt, pause) and check what shows on screen, along with the static Global and GameData fields. A
 * test sets GameData before launching, because Start boots the engine on the saved data. Play then
 * carries the game from the menu into GameScene. The helpers below change the live scene directly,
 * so they only work after Play: EmptyLevel clears the platforms, Meet drops pickups on the flyer,
 * and SkipToEnd moves the camera and flyer. Player, MainCamera and Manager look their objects up
 * again on every read, so they follow scene reloads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Harness
{
	/// <summary>No tutorial tips in the game: the first candy, the first coin and every prop already seen.</summary>
	static void TipsSeen()
	{
		GameData.IsFirstPlay = false;
		GameData.IsShowCoinTip = true;
		// With TeachPoint at 0, no tutorial tip is left to show. The tutorial test checks the
		// value this field reaches after tips have been shown.
		GameData.TeachPoint = 0;
	}

	/// <summary>From the menu to level n, 0.5 s into GameScene: Ready-Go and the 3 s start dive end about 5.7 s later.</summary>
	void Play(int level = 1)
	{
		StartPastBonus();
		GoToLevelSelect();
		// Maps a running level number to a chapter and a button. Level 10 gives chapter (9/10)+1 =
		// 1 and button L10, while level 11 gives chapter 2 and button L1.
		StartLevel((level - 1) / 10 + 1, (level - 1) % 10 + 1);
	}

	static bool Active(string parent, string child)
	{
		// Throws if either object is missing. It reads activeSelf, so a child counts as on even
		// when its parent is hidden.
		return Find(parent).transform.Find(child).gameObject.activeSelf;
	}

	static int Stars(string level)
	{
		// Counts how many of the children Star1 to Star3 under a level button are switched on.
		return Enumerable.Range(1, 3).Count(s => Active(level, "Star" + s));
	}

	/// <summary>Takes the platforms out of the level, now and later, so the flyer meets only what a test puts in its way.</summary>
	static void EmptyLevel()
	{
		// The spawner goes off first, so no new platform appears while the existing ones are being
		// switched off.
		Find("SpawnPlatform").SetActive(false);
		// Only objects active right now are matched. Rows switched off by the level, which the
		// game turns on later, are left alone.
		foreach (GameObject go in Engine.AllObjects.Where(g => g.activeInHierarchy && (g.GetComponent<SpacePlatform>() != null || g.GetComponent<PlatformScript>() != null)))
			go.SetActive(false);
	}

	/// <summary>Puts a pickup from its prefab where the flyer is, as if it flew into it, and lets a frame pass.</summary>
	void Meet(string path, int count = 1)
	{
		// Each copy appears on top of the flyer. The 0.1 s wait gives the game frames to register
		// the contact.
		for (int i = 0; i < count; i++) Object.Instantiate(Resources.Load(path), Player.position, Quaternion.identity);
		Do("wait 0.1");
	}

	/// <summary>Shortcut past the level: camera and flyer jump down together to distance 0, then the end marker is met.</summary>
	void SkipToEnd()
	{
		// The drop scales with the distance left, plus one more unit. A CurrentDistance of 60
		// moves both objects down by 151 units.
		Vector3 down = Vector3.down * (Manager.CurrentDistance / 0.4f + 1);
		// Camera and flyer move by the same amount, so their gap stays the same and the flyer does
		// not fall out of view.
		MainCamera.position += down;
		Player.position += down;
		Do("wait 3");
		Assert.True(Find("GameEnd") != null);
	}

	/// <summary>Lets the flyer fall without a touch until it drops below the camera.</summary>
	void FallToDeath()
	{
		// Waits at most 60 half seconds, which is 30 s of game time, and stops as soon as the
		// flyer dies.
		for (int i = 0; i < 60 && !Global.isDead; i++) Do("wait 0.5");
		Assert.True(Global.isDead);
		Do("wait 0.1");
	}

	/// <summary>How far the flyer sinks against the camera in 0.3 s once it falls at full speed.</summary>
	float Sink()
	{
		// The first wait lets the fall reach full speed. The result is positive when the flyer
		// ends lower against the camera.
		Do("wait 0.8");
		float y = Player.position.y - MainCamera.position.y;
		Do("wait 0.3");
		return y - (Player.position.y - MainCamera.position.y);
	}

	static int StarsShown()
	{
		// A star counts as shown when its sprite depth is 2, not by whether it is active.
		return new[] { "Star1", "Star2", "Star3" }.Count(s => Find(s).GetComponent<UISprite>().depth == 2);
	}

	static string TeachTexture()
	{
		GameObject teach = Find("Teach");
		// Gives null when no active Teach object exists.
		return teach == null ? null : teach.GetComponent<UITexture>().mainTexture.name;
	}

	static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }
	static Transform MainCamera { get { return GameObject.FindWithTag("MainCamera").transform; } }
	static GameManager Manager { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }

	[Fact]
	public void LevelSelectShowsStarsLocksAndChapters()
	{
		// One digit per level is the best star count for that level: 3+3+2+1 = 9, which is the
		// StarNum label.
		GameData.LevelScore = "3321";
		GameData.CurrentLevelNum = 5;
		StartPastBonus();
		GoToLevelSelect();
		Assert.Equal("9", Label("StarNum"));
		Assert.Equal("Level1", SpriteName("Level1"));
		Assert.Equal("lock2", SpriteName("Level2"));
		Assert.Equal("lock4", SpriteName("Level4"));
		// The level buttons lie off the screen until a chapter slides in.
		Do("click L5");
		Assert.Equal("LevelScene", Engine.LoadedScene);
		Do("click Level2");
		Assert.Equal(GameString.STR_LEVEL2_LOCK, Tooltip());
		CloseTooltips();
		Do("click Level1", "wait 0.5");
		Assert.Equal("bg1", SpriteName("bg"));
		// Level 5 is current but not yet played, so it has 0 stars.
		Assert.Equal(new[] { 3, 3, 2, 1, 0 }, new[] { "L1", "L2", "L3", "L4", "L5" }.Select(Stars));
		Assert.Equal("pick", SpriteName("L5"));
		Assert.Equal("lock", SpriteName("L6"));
		Assert.False(Active("L6", "Label"));
		Do("click Close", "click BackButton", "wait 0.1");
		Assert.Equal("LoadingScene", Engine.LoadedScene);
		// The loading screen goes back to the menu after a further 1.2 s.
		Do("wait 1.2");
		Assert.Equal("MenuScene", Engine.LoadedScene);
	}

	[Fact]
	public void UnlockedLevelStartsTheGameThroughTheLoadingScreen()
	{
		GameData.CurrentLevelNum = 3;
		GameData.LevelScore = "33";
		StartPastBonus();
		GoToLevelSelect();
		// Level 4 is past CurrentLevelNum 3 and is locked, so the click leaves the scene
		// unchanged.
		Do("click Level1", "wait 0.5", "click L4");
		Assert.Equal("LevelScene", Engine.LoadedScene);
		Do("click L3", "wait 0.1");
		Assert.Equal("LoadingScene", Engine.LoadedScene);
		Do("wait 1");
		Assert.Equal("GameScene", Engine.LoadedScene);
		Assert.Equal(3, Global.currentLevelNum);
		Assert.Equal("level 1 - 3", Label("LevelNum"));
	}

	[Fact]
	public void ReadyGoThenTheCameraScrollsWithHudAndOutfitShown()
	{
		TipsSeen();
		GameData.CurrentEquippedHat = 2;
		GameData.CurrentEquippedWing = 5;
		GameData.GoldCoinNumber = 321;
		GameData.EasterEggsNumber = 4;
		Play();
		Assert.Equal("level 1 - 1", Label("LevelNum"));
		Assert.Equal("60", Label("Distance"));
		Assert.Equal("4", Label("EggNum"));
		Assert.Equal(GameData.GoldCoinNumber.ToString(), Label("CoinNum"));
		Assert.Equal(18, Find("Hat").GetComponent<tk2dSprite>().spriteId);
		Assert.True(Find("Staff") != null);
		float y = MainCamera.position.y;
		Do("wait 0.6");
		Assert.True(Find("ReadySprite(Clone)") != null);
		Do("wait 1.1");
		Assert.True(Find("GoSprite(Clone)") != null);
		Assert.Null(Find("ReadySprite(Clone)"));
		// The camera holds still through Ready-Go.
		Assert.Equal(y, MainCamera.position.y);
		Do("wait 1.1");
		Assert.Null(Find("GoSprite(Clone)"));
		y = MainCamera.position.y;
		Do("wait 2");
		// Over 2 s the camera scrolls about 3.6 units per second, give or take 0.2 units in total.
		// The distance label drops from 60 to 54–58.
		Assert.InRange(y - MainCamera.position.y, 2 * 3.6f - 0.2f, 2 * 3.6f + 0.2f);
		Assert.InRange(int.Parse(Label("Distance")), 54, 58);
	}

	[Fact]
	public void TouchLiftsAndDrainsPowerTiltSteersAndWrapsFallingIsDeath()
	{
		TipsSeen();
		Play();
		Do("wait 5.7");
		Transform player = Player;
		UISlider power = Find("PowerBar").GetComponent<UISlider>();
		float low = player.position.y - MainCamera.position.y;
		Do("hold 0.3");
		// Holding drains the power bar, and 0.6 s without a touch fills it again.
		Assert.True(power.value < 1, "power " + power.value);
		Assert.True(player.position.y - MainCamera.position.y > low, low + " -> " + (player.position.y - MainCamera.position.y));
		Do("wait 0.6");
		Assert.Equal(1f, power.value);
		float x = player.position.x;
		Do("tilt 0.5", "wait 0.1");
		Assert.True(player.position.x > x + 0.5f, x + " -> " + player.position.x);
		Do("wait 0.4");
		// Steering past the right edge brings the flyer back in on the left.
		Assert.True(player.position.x < -3f, "wrapped to " + player.position.x);
		// With no tilt and no touch, 6.5 s is enough to fall below the camera and die.
		Do("tilt 0", "wait 6.5");
		Assert.True(Global.isDead);
		Assert.False(player.gameObject.activeSelf);
		Assert.True(Find("ContinueGame") != null);
	}

	[Fact]
	public void PlatformsComeFromTheLevelDataInOrderThenRandomOnesAndSwitchOffAboveTheCamera()
	{
		TipsSeen();
		// Level 10 must be unlocked for Play(10) to reach it.
		GameData.CurrentLevelNum = 10;
		Play(10);
		var rows = Manager.ListGameObjects;
		string[] level10 = { "SpacePlatform/SPCandy@DP", "platform_props/FT_", "platform_candy/CD_", "SpacePlatform/SPProps@WM",
			"platform_move/MV_", "platform_props/JG_", "SpacePlatform/SPGold@GD", "platform_props/BG_", "platform_candy/CD_" };
		Assert.Equal(level10.Length, rows.Count);
		// Pairs each expected prefix with the loaded path in order and checks that the path starts
		// with that prefix.
		Assert.All(level10.Zip(Manager.ListAllObjsPath), p => Assert.StartsWith(p.First, p.Second));
		Assert.All(rows, r => Assert.False(r.activeSelf));
		Assert.Contains(rows[0].transform.Cast<Transform>(), t => t.tag.StartsWith("JumpPlatform"));
		Assert.Contains(rows[3].transform.Cast<Transform>(), t => t.CompareTag("SkillWM"));
		Do("wait 5.7");
		// Flies about 4 s. The loop steps 0.65 s at a time, so it runs 7 rounds of a 0.15 s hold
		// and a 0.5 s wait.
		FlyUntilEnd(4);
		Assert.True(rows[0].activeSelf);
		Assert.True(rows[0].transform.position.y < MainCamera.position.y);
		Assert.Equal(2, rows[0].transform.Cast<Transform>().Count(t => t.CompareTag("CandyNormal") || t.CompareTag("CandyMoon")));
		Assert.False(rows[1].activeSelf);
		FlyUntilEnd(6);
		Assert.False(Global.isDead);
		Assert.False(rows[0].activeSelf);
		// A row that has risen more than 14 units above the camera is switched off again.
		Assert.True(rows[0].transform.position.y - 6 > MainCamera.position.y + 8);
		Assert.True(rows[2].activeSelf);
		Assert.False(rows[3].activeSelf);
		for (int i = 0; i < 7; i++) {
			// Seven jumps of 17 units make 119 units in all, taking the flyer past the last data
			// row.
			MainCamera.position += Vector3.down * 17;
			Player.position += Vector3.down * 17;
			Do("wait 0.1");
		}
		Assert.True(rows[8].activeSelf);
		// A platform below the last data row that is not one of the rows can only come from random
		// spawning.
		Assert.Contains(Engine.AllObjects, go => go.activeSelf && !rows.Contains(go) && go.transform.position.y < rows[8].transform.position.y
			&& (go.GetComponent<PlatformScript>() != null || go.GetComponent<SpacePlatform>() != null));
	}

	[Fact]
	public void CandyFattensCoinCountsAndFliesToTheHudPropGivesItsSkillForItsTime()
	{
		TipsSeen();
		Play();
		EmptyLevel();
		Do("wait 5.7", "hold 0.3");
		Transform player = Player;
		float thinSink = Sink();
		for (int i = 0; i < 4; i++) Meet("CircularMoonCandy/CircularCandy_1");
		Assert.Equal(4, Global.eatCandyNum);
		// Four small candies leave the flyer's scale at 1. The fifth one below sets it to 1.17.
		Assert.Equal(1f, player.localScale.x);
		Meet("CircularMoonCandy/CircularCandy_2");
		Assert.Equal(5, Global.eatCandyNum);
		Assert.Equal(1.17f, player.localScale.x, 3);
		Do("hold 0.3");
		Assert.True(Sink() > thinSink * 2, "heavier");
		int coins = GameData.GoldCoinNumber;
		Meet("CircularMoonCandy/GoldCoin");
		Assert.Equal(coins + 1, GameData.GoldCoinNumber);
		Assert.Equal((coins + 1).ToString(), Label("CoinNum"));
		// The candy count drops from 5 to 4 after the coin.
		Assert.Equal(4, Global.eatCandyNum);
		GameObject coin = Find("GoldCoin(Clone)");
		// The collected coin is reparented to the top camera anchor and is gone within 0.6 s.
		Assert.Equal("CameraAnchorTop", coin.transform.parent.name);
		Do("wait 0.6");
		Assert.True(coin == null);
		ControllerSkills skills = player.GetComponent<ControllerSkills>();
		Meet("Props/PT");
		Assert.Equal("PT", skills.CurrentSkillName);
		Do("wait 2.5");
		// The skill's name goes back to the string "null" once it has run out.
		Assert.Equal("null", skills.CurrentSkillName);
	}

	[Fact]
	public void TutorialTipsPauseUntilTappedAndEachPropTipShowsOnce()
	{
		// No TipsSeen here, so the tutorial runs on fresh saved data.
		Play();
		Do("wait 5.8");
		Assert.Equal("TP", TeachTexture());
		// A tip stops time until it is tapped away.
		Assert.Equal(0f, Time.timeScale);
		Do("click Teach");
		Assert.Equal("MP", TeachTexture());
		Do("click Teach");
		Assert.Null(TeachTexture());
		Assert.Equal(1f, Time.timeScale);
		Do("hold 0.3");
		Meet("CircularMoonCandy/CircularCandy_1");
		Assert.Equal("CP", TeachTexture());
		Assert.True(Global.isPause);
		Assert.Equal(0f, Time.timeScale);
		Do("click Teach");
		Assert.Null(TeachTexture());
		Assert.False(Global.isPause);
		Meet("CircularMoonCandy/GoldCoin");
		Assert.Equal("GP", TeachTexture());
		Do("click Teach");
		string[] kinds = { "Props/PT", "Obstacles/ICE", "Props/PT" }, tips = { "PT", "ICE", null };
		for (int i = 0; i < 3; i++) {
			// The pickup is placed 40 units below the flyer, which reaches it during the hold and
			// the wait.
			Object.Instantiate(Resources.Load(kinds[i]), Player.position + Vector3.down * 40, Quaternion.identity);
			Do("hold 0.3", "wait 1.8");
			// The second PT shows no tip, because each prop's tip appears only once.
			Assert.Equal(tips[i], TeachTexture());
			CloseTeachTips();
		}
		Assert.Equal(16383 & ~64 & ~256, GameData.TeachPoint);
	}

	[Fact]
	public void FlyingLevelOneToItsEndScoresUnlocksAndOffersNextLevel()
	{
		TipsSeen();
		Play();
		FlyUntilEnd();
		Assert.True(Global.isLevelEnd, "died at " + Label("Distance"));
		Do("wait 3");
		Assert.True(int.Parse(Label("Distance")) <= 0);
		Assert.Equal("successful", SpriteName("ResultStatus"));
		// Level 1 is the only level played, so the score string is just its star digit.
		Assert.Equal(StarsShown().ToString(), GameData.LevelScore);
		Assert.Equal(2, GameData.CurrentLevelNum);
		Do("click NextButton", "wait 1.1");
		Assert.Equal("GameScene", Engine.LoadedScene);
		Assert.Equal(2, Global.currentLevelNum);
		Assert.Equal("level 1 - 2", Label("LevelNum"));
	}

	[Fact]
	public void EndPanelStarsFollowCandiesBestIsKeptRetryAndHomeAndChapterEndGoesHome()
	{
		TipsSeen();
		GameData.CurrentLevelNum = 10;
		// The ninth digit is level 9. Level 10's score is appended as a tenth digit.
		GameData.LevelScore = "333333333";
		Play(10);
		EmptyLevel();
		Do("wait 5.7");
		Meet("CircularMoonCandy/CircularCandy_1", 16);
		SkipToEnd();
		// With 16 candies, one star is shown; with 10, two stars.
		Assert.Equal(1, StarsShown());
		Assert.Equal("3333333331", GameData.LevelScore);
		Assert.Equal(11, GameData.CurrentLevelNum);
		Do("click RetryButton", "wait 0.1");
		Assert.Equal("GameScene", Engine.LoadedScene);
		EmptyLevel();
		Do("wait 5.7");
		Meet("CircularMoonCandy/CircularCandy_1", 10);
		SkipToEnd();
		Assert.Equal(2, StarsShown());
		Assert.Equal("3333333332", GameData.LevelScore);
		Do("click HomeButton", "wait 1.1");
		Assert.Equal("LevelScene", Engine.LoadedScene);
		StartLevel(1, 10);
		Do("wait 5.2");
		Meet("CircularMoonCandy/CircularCandy_1", 30);
		SkipToEnd();
		Assert.Equal(0, StarsShown());
		// A 0-star run does not lower the best score of 2 that was stored.
		Assert.Equal("3333333332", GameData.LevelScore);
		Assert.Equal(11, GameData.CurrentLevelNum);
		Do("click NextButton", "wait 1.1");
		// After a chapter's tenth level, Next leads back to the level select, not to GameScene.
		Assert.Equal("LevelScene", Engine.LoadedScene);
	}

	[Fact]
	public void DeathOffersRevivalForOneThenTwoEggsThenFails()
	{
		TipsSeen();
		// Three eggs pay for one revival at One and one at Two, which uses them all. The third
		// death then offers no revival.
		GameData.EasterEggsNumber = 3;
		Play();
		Transform player = Player;
		Do("wait 5.7");
		FallToDeath();
		Assert.Equal("One", SpriteName("EggCost"));
		Do("wait 1");
		float left = Find("WaitSlider").GetComponent<UISlider>().value;
		// The countdown has drained to between 0.7 and 0.9 after 1 s.
		Assert.InRange(left, 0.7f, 0.9f);
		Do("click ContinueGame");
		Assert.Equal(2, GameData.EasterEggsNumber);
		Assert.Equal("2", Label("EggNum"));
		Assert.True(player.gameObject.activeSelf);
		Assert.Null(Find("ContinueGame"));
		Assert.False(Global.isDead);
		Do("wait 2");
		FallToDeath();
		Assert.Equal("Two", SpriteName("EggCost"));
		Do("click ContinueGame");
		Assert.Equal(0, GameData.EasterEggsNumber);
		Assert.True(player.gameObject.activeSelf);
		Do("wait 2");
		FallToDeath();
		// With no eggs left, the failed panel comes straight away and has no Next button.
		Assert.Null(Find("ContinueGame"));
		Assert.Equal("failed", SpriteName("ResultStatus"));
		Assert.Null(Find("NextButton"));
	}

	[Fact]
	public void WithoutEggsTheContinuePanelTimesOutToTheFailedPanel()
	{
		TipsSeen();
		GameData.EasterEggsNumber = 0;
		Play();
		Do("wait 5.7");
		FallToDeath();
		// The click does nothing without eggs, so the flyer stays dead.
		Do("click ContinueGame");
		Assert.True(Global.isDead);
		Do("wait 4.5");
		Assert.Null(Find("GameEnd"));
		// The failed panel shows up between 4.5 s and 5.1 s after the click.
		Do("wait 0.6");
		Assert.Null(Find("ContinueGame"));
		Assert.Equal("failed", SpriteName("ResultStatus"));
		// The analytics line for the failure is read from the host output log.
		Assert.Contains("Umeng level fail: 1", log);
	}

	[Fact]
	public void PauseButtonAndLeavingTheAppPauseTheGameContinueResumes()
	{
		TipsSeen();
		Play();
		Do("click PauseButton");
		// The pause button has no effect during Ready-Go.
		Assert.Null(Find("PauseMenu"));
		// The flyer at its start point does not touch the pause menu's buttons.
		Do("wait 1", "pause");
		Assert.True(Find("ContinueButton") != null);
		Do("click ContinueButton");
		Assert.Null(Find("PauseMenu"));
		Do("wait 4.7", "click PauseButton");
		Assert.True(Find("PauseMenu") != null);
		Assert.Equal(0f, Time.timeScale);
		float y = MainCamera.position.y;
		Do("wait 1");
		// While paused, the camera does not move.
		Assert.Equal(y, MainCamera.position.y);
		Do("click ContinueButton", "hold 0.3");
		Assert.Null(Find("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(MainCamera.position.y < y);
		Do("pause");
		Assert.True(Find("PauseMenu") != null);
		Assert.True(Global.isPause);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void RetryOrHomeFromThePauseMenuLeaveWithTimeRunning()
	{
		TipsSeen();
		Play();
		Do("wait 6", "click PauseButton", "click PauseRetryButton", "wait 0.1");
		Assert.Equal("GameScene", Engine.LoadedScene);
		// Retrying from the pause menu sets timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);
		Do("wait 6");
		float y = MainCamera.position.y;
		Do("hold 0.3");
		Assert.True(MainCamera.position.y < y);
		Do("click PauseButton", "click PauseHomeButton", "wait 1.1");
		Assert.Equal("LevelScene", Engine.LoadedScene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShareOnTheEndPanelOpensTheNativeShareSheet()
	{
		TipsSeen();
		Play();
		Do("wait 5.7");
		SkipToEnd();
		Do("click ShareButton");
		Assert.Contains(log, l => l.StartsWith("Share intent: Share your happiness"));
	}

	[Fact]
	public void AdsShowOnMenuAndSceneChangesOffInPlayNoneOnceRemovedAnalyticsFollowTheLevel()
	{
		TipsSeen();
		// The first run keeps ads on. The second sets IsAdRemoved and compares its log, which is
		// cleared at the start of each run.
		for (int run = 0; run < 2; run++) {
			log.Clear();
			GameData.IsAdRemoved = run == 1;
			Play();
			Do("wait 5.7");
			SkipToEnd();
			Do("click HomeButton", "wait 1.1");
			Assert.Contains("Umeng level start: 1", log);
			Assert.Contains("Umeng level finish: 1", log);
			if (run == 1) {
				// With ads removed, the only ad call allowed is setGameObject.
				Assert.DoesNotContain(log, l => l.StartsWith("AirPush") && !l.StartsWith("AirPush setGameObject"));
				break;
			}
			int game = log.IndexOf("scene GameScene"), off = log.IndexOf("AirPush setSDKStatus: Disable");
			// The banner call must come before GameScene loads.
			Assert.InRange(log.IndexOf("AirPush StartAirBanner360Ad"), 0, game);
			// The ad SDK is switched off only after entering GameScene. Enable and the smart-wall
			// ad must both follow that switch-off.
			Assert.True(off > game);
			Assert.True(log.IndexOf("AirPush setSDKStatus: EnableSDK", off) > off);
			Assert.True(log.IndexOf("AirPush startAirSmartWallAd", off) > off);
		}
	}
}
