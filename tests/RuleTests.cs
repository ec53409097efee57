/*
 * Checks single game rules through RuleHarness, which seeds GameData before a start and reaches
 * into the game scene. The test classes cover shop status strings, purchases and the ad countdown;
 * chapter and level locks; the level label, distance and star rating; candy row layout; skills
 * from props and fences; and the player's power bar and fat scaling. Play seeds progress, turns
 * off tips and walks from the menu into a level. Hit spawns a prop away from the player and hands
 * it straight to the skill handler, as a trigger would.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers for the rule tests: seeded starts, the game scene's objects, props touched by the player.</summary>
public abstract class RuleHarness : Harness
{
	/// <summary>Stores today's date as the last daily bonus, so no bonus panel opens.</summary>
	protected static void SeedToday()
	{
		DateTime now = DateTime.Now;
		// The fourth entry is left empty, and the daily bonus test expects four entries back after
		// a start.
		GameData.TheLasttimeToReceiveRewards = new[] { now.Year.ToString(), now.Month.ToString(), now.Day.ToString(), string.Empty };
	}

	/// <summary>Starts the menu without the daily bonus.</summary>
	protected void StartToday()
	{
		SeedToday();
		Start();
	}

	protected void OpenShop()
	{
		Do("click MenuButton", "click ShopButton");
		CloseTooltips();
	}

	/// <summary>A score string of that many levels holding that many stars, three a level first.</summary>
	protected static string Score(int levels, int stars)
	{
		// Each level takes up to 3 of the remaining stars, left to right, and levels after the
		// stars run out get '0'. For example, Score(4, 7) gives 3, 3, 1, 0, which is '3310'.
		char[] digits = new char[levels];
		for (int i = 0; i < levels; i++) {
			int d = Math.Min(3, stars);
			digits[i] = (char)('0' + d);
			stars -= d;
		}
		return new string(digits);
	}

	/// <summary>Starts level n from the level select; the levels before it passed with 3 stars, no tutorial tips.</summary>
	protected void Play(int level, int furthest = 0, string score = null)
	{
		// The stored furthest level is never below the one played, so Play(23) stores 23.
		GameData.CurrentLevelNum = Math.Max(level, furthest);
		// By default each earlier level holds '3', so level 3 gets '33'.
		GameData.LevelScore = score ?? new string('3', level - 1);
		GameData.IsFirstPlay = false;
		GameData.IsShowCoinTip = true;
		GameData.TeachPoint = 0;
		StartToday();
		GoToLevelSelect();
		// Level 23 maps to chapter 22/10+1 = 3 and level 22%10+1 = 3. Level 20 maps to chapter 2,
		// level 10.
		StartLevel((level - 1) / 10 + 1, (level - 1) % 10 + 1);
	}

	/// <summary>
	/// These look the object up again on each use, so they follow a reloaded scene.
	/// </summary>
	protected static GameManager Manager { get { return Find("GameManager").GetComponent<GameManager>(); } }
	protected static GameObject PlayerObj { get { return Find("Player"); } }
	protected static ControllerSkills Skills { get { return PlayerObj.GetComponent<ControllerSkills>(); } }
	protected static float Scale { get { return PlayerObj.transform.localScale.x; } }

	/// <summary>A prop or fence prefab placed away from the player and the camera.</summary>
	protected static GameObject Spawn(string path)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), new Vector3(100f, 0f, 0f), Quaternion.identity);
	}

	/// <summary>The player touches a prop (Props/CODE) or fence (Obstacles/CODE), as its trigger reports it.</summary>
	protected static void Hit(string path)
	{
		// The spawned object goes straight to SceneCallSkillFunction without waiting for a
		// collision.
		Skills.SceneCallSkillFunction(Spawn(path));
	}

	protected static bool Shown(string name)
	{
		return Find(name) != null;
	}
}

public class MenuRuleTests : RuleHarness
{
	[Fact]
	public void StatusStringsSetTheShopItemsOwnedAndEquippedMarks()
	{
		// SetXStatus(i, v) writes digit v at index i. The asserted lengths show five hats, five
		// wings, three suits and six free entries.
		GameData.SetHatStatus(0, 1);
		GameData.SetHatStatus(3, 2);
		GameData.SetWingStatus(1, 2);
		GameData.SetSuitStatus(2, 1);
		GameData.SetFreeStatus(0, 1);
		// CurrentEquippedHat counts from 1, so 4 matches hat4 at index 3 with status 2.
		GameData.CurrentEquippedHat = 4;
		Assert.Equal("10020", GameData.HatStatus);
		Assert.Equal("02000", GameData.WingStatus);
		Assert.Equal("001", GameData.SuitStatus);
		Assert.Equal("100000", GameData.FreeStatus);
		StartToday();
		OpenShop();
		Transform hat1 = Find("hat1").transform, hat2 = Find("hat2").transform, hat4 = Find("hat4").transform;
		Assert.True(Owned(hat1) && !Owned(hat1, "E"));
		Assert.True(!Owned(hat2) && !Owned(hat2, "E"));
		Assert.True(!Owned(hat4) && Owned(hat4, "E"));
		Assert.True(Owned(Find("wing2").transform, "E"));
		Assert.True(Owned(Find("suit3").transform) && !Owned(Find("suit1").transform));
		Assert.True(Owned(Find("free1").transform) && !Owned(Find("free2").transform));
		// Equipping hat 1 puts the equipped hat 4 back to owned.
		Do("click hat1");
		Assert.Equal("20010", GameData.HatStatus);
		Assert.Equal(1, GameData.CurrentEquippedHat);
		Assert.True(Owned(hat4) && !Owned(hat4, "E") && Owned(hat1, "E"));
	}

	[Fact]
	public void CoinPricesComeFromTheLabelAndSkusRouteToTheirItem()
	{
		// 1000 coins: hat4 takes 600 and wing3 the remaining 400, priced from their labels.
		GameData.GoldCoinNumber = 1000;
		StartToday();
		OpenShop();
		Do("click hat4");
		Assert.Equal(400, GameData.GoldCoinNumber);
		Do("click wing3");
		Assert.Equal(0, GameData.GoldCoinNumber);
		Assert.Equal("00010", GameData.HatStatus);
		Assert.Equal("00100", GameData.WingStatus);
		Assert.Equal("0", Label("CoinNum"));
		Assert.False(GameData.IsAdRemoved);
		// hat5 and wing5 are paid items. They grant their item and IsAdRemoved without touching
		// coins.
		AndroidInAppPurchaseManager.PurchasesSucceed = true;
		Do("click hat5", "wait 0.2", "click wing5", "wait 0.2");
		Assert.Equal("00011", GameData.HatStatus);
		Assert.Equal("00101", GameData.WingStatus);
		Assert.Equal(0, GameData.GoldCoinNumber);
		Assert.True(GameData.IsAdRemoved);
		Assert.Empty(Engine.Errors);
	}

	// The SKU prefix "com.ralvinia.nofatnodie." is 24 characters.
	[Fact]
	public void PurchasesGrantTheItemNamedAfterTheSkuPrefix()
	{
		// 300 coins buy hat1 exactly. coin2 then adds 1000 to 0, and suit1 grants the suit with
		// hat3 and wing3 alongside.
		GameData.GoldCoinNumber = 300;
		StartToday();
		OpenShop();
		Do("click hat1");
		Assert.Equal("10000", GameData.HatStatus);
		Assert.Equal(0, GameData.GoldCoinNumber);
		Assert.True(Owned(Find("hat1").transform));
		CloseTooltips();
		AndroidInAppPurchaseManager.PurchasesSucceed = true;
		Do("click coin2", "wait 0.2");
		Assert.Equal(1000, GameData.GoldCoinNumber);
		Assert.Equal("1000", Label("CoinNum"));
		Do("click suit1", "wait 0.2");
		Assert.Equal("100", GameData.SuitStatus);
		Assert.Equal("10100", GameData.HatStatus);
		Assert.Equal("00100", GameData.WingStatus);
		Assert.True(Owned(Find("suit1").transform) && Owned(Find("hat3").transform) && Owned(Find("wing3").transform));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CountDownTakesOffTheSecondsAwayAndEndsFree()
	{
		// 600 s left with a stamp 100.5 s old: the start takes off the time away, leaving about
		// 499 (480 to 500 allows for a slow start). One more counted second makes the label show
		// left-1 as minutes : seconds, e.g. 498 gives '8 : 18'.
		GameData.TimeCount = 600;
		GameData.TimeTicks = DateTime.Now.AddSeconds(-100.5).Ticks;
		StartToday();
		// 100 s away and the time the start took; one game second has been counted since.
		int left = GameData.TimeCount;
		Assert.InRange(left, 480, 500);
		Assert.Equal(string.Format("{0} : {1}", (left - 1) / 60, (left - 1) % 60), Label("CountDownLabel"));
		// A start again with no new stamp takes off only the time since the last start.
		Start();
		Assert.InRange(GameData.TimeCount, left - 2, left);

		// A stamp further back than the seconds left ends the countdown: TimeCount and TimeTicks
		// both become 0 and the label reads Free.
		GameData.TimeTicks = DateTime.Now.AddSeconds(-(left + 5)).Ticks;
		Start();
		Assert.Equal("Free", Label("CountDownLabel"));
		Assert.Equal(0, GameData.TimeCount);
		Assert.Equal(0L, GameData.TimeTicks);
	}

	[Theory]
	[InlineData(0, 0, 0, false)]
	[InlineData(0, 0, 1, true)]
	[InlineData(0, 1, 0, true)]
	[InlineData(1, 0, 0, true)]
	public void DailyBonusOpensOnlyWhenTheStoredDateDiffers(int years, int months, int days, bool opens)
	{
		// Each row shifts one date part. Only an unchanged date keeps the panel shut, and every
		// start writes today's year, month and day back.
		DateTime now = DateTime.Now;
		GameData.TheLasttimeToReceiveRewards = new[] { (now.Year - years).ToString(), (now.Month + months).ToString(), (now.Day + days).ToString(), string.Empty };
		Start();
		Assert.Equal(opens, Shown("ButtonOne"));
		string[] stored = GameData.TheLasttimeToReceiveRewards;
		Assert.Equal(4, stored.Length);
		Assert.Equal(now.Day.ToString(), stored[2]);
		Assert.Equal(now.Month.ToString(), stored[1]);
		Assert.Equal(now.Year.ToString(), stored[0]);
	}
}

public class LevelSelectRuleTests : RuleHarness
{
	[Theory]
	[InlineData(1, 0, 1)]
	[InlineData(11, 24, 1)]
	[InlineData(11, 25, 2)]
	[InlineData(31, 59, 3)]
	[InlineData(31, 60, 4)]
	public void ChaptersOpenByProgressAndStars(int furthest, int stars, int open)
	{
		// At furthest 11, 24 stars open one chapter and 25 open two. At furthest 31, 59 open three
		// and 60 open four. Locked chapter buttons show lockN and open ones LevelN.
		GameData.CurrentLevelNum = furthest;
		GameData.LevelScore = Score(furthest - 1, stars);
		StartToday();
		GoToLevelSelect();
		Assert.Equal(stars.ToString(), Label("StarNum"));
		for (int i = 1; i <= 4; i++)
			Assert.Equal(i > open ? "lock" + i : "Level" + i, SpriteName("Level" + i));
	}

	static int Stars(string level)
	{
		// Counts the active Star1 to Star3 children under a level button.
		return Enumerable.Range(1, 3).Count(s => Find(level).transform.Find("Star" + s).gameObject.activeSelf);
	}

	[Fact]
	public void LevelsOfTheCurrentChapterLockPastTheFurthestOnesOfEarlierChaptersAllOpen()
	{
		GameData.CurrentLevelNum = 14;
		// Levels 1 to 13 are scored and 14 is the furthest. In chapter 2, levels 11 to 14 are open
		// with 2, 1, 0 and 0 stars, and the rest are locked with no label. Every level of chapter
		// 1 is open.
		GameData.LevelScore = "3333332221" + "210";
		StartToday();
		GoToLevelSelect();
		Do("click Level2", "wait 0.5");
		Assert.Equal("bg2", SpriteName("bg"));
		int[] expected = { 2, 1, 0, 0 };
		for (int i = 1; i <= 10; i++) {
			Transform level = Find("L" + i).transform;
			Assert.Equal(i > 4 ? "lock" : "pick", SpriteName("L" + i));
			Assert.Equal(i <= 4, level.Find("Label").gameObject.activeSelf);
			Assert.Equal(i <= 4 ? expected[i - 1] : 0, Stars("L" + i));
		}
		Do("click Close", "click Level1", "wait 0.5");
		for (int i = 1; i <= 10; i++) {
			Assert.Equal("pick", SpriteName("L" + i));
			Assert.True(Find("L" + i).transform.Find("Label").gameObject.activeSelf);
			Assert.Equal("3333332221"[i - 1] - '0', Stars("L" + i));
		}
	}
}

public class GameManagerRuleTests : RuleHarness
{
	[Theory]
	[InlineData(20, "level 2 - 10")]
	[InlineData(23, "level 3 - 3")]
	public void LevelLabelAndDistanceCountingDown(int level, string label)
	{
		Play(level);
		Assert.Equal(label, Label("LevelNum"));
		// The distance label starts at the level length. After 5 s of falling it drops by 0.4 per
		// unit the camera has moved down, so camera y -20 takes 8 off.
		int length = GameData.GetLevelLength(level);
		Assert.Equal(length.ToString(), Label("Distance"));
		Do("wait 5");
		float cameraY = Find("Main Camera").transform.position.y;
		Assert.True(cameraY < -5f);
		Assert.Equal((length - (int)((0f - cameraY) * 0.4f)).ToString(), Label("Distance"));
	}

	static int Target(int level)
	{
		// Target candies = speed × 1.5 + length × 0.01 − 1, truncated. Speed 4 and length 1000
		// give 15.
		return (int)(GameData.GetLevelSpeed(level) * 1.5f + GameData.GetLevelLength(level) * 0.01f - 1);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(5, 2)]
	[InlineData(10, 1)]
	[InlineData(11, 0)]
	public void StarsFollowTheCandiesEatenAboveTheTarget(int overTarget, int stars)
	{
		// Level 2 after a level 1 scored '3': eating exactly the target gives 3 stars, 5 over
		// gives 2, 10 over gives 1 and 11 over gives 0. PassLevelHandler appends that digit and
		// moves CurrentLevelNum to 3. Stars counted as shown are those at depth 2.
		Play(2, 2, "3");
		Global.eatCandyNum = Target(2) + overTarget;
		Manager.PassLevelHandler();
		Assert.Equal("3" + stars, GameData.LevelScore);
		Assert.Equal(3, GameData.CurrentLevelNum);
		Do("wait 1.5");
		Assert.Equal("successful", SpriteName("ResultStatus"));
		Assert.Equal(stars, new[] { "Star1", "Star2", "Star3" }.Count(s => Find(s).GetComponent<UISprite>().depth == 2));
	}
}

public class SpacePlatformRuleTests : RuleHarness
{
	[Fact]
	public void ACandyRowPutsItsCandyInOneOfTheSevenSlotsAcrossTheScreen()
	{
		Play(1);
		// Seven slots span the screen. The first sits 0.7 in from the left edge, and the width
		// less 1.4 is split into six gaps, so the last slot sits 0.7 in from the right edge.
		float left = Camera.main.ScreenToWorldPoint(Vector3.zero).x, spacing = (-2f * left - 1.4f) / 6;
		Transform row = Manager.ListGameObjects[0].transform;
		Assert.Equal("SpacePlatform/SPCandy@CAD", Manager.ListAllObjsPath[0]);
		// The row's candy is the single child with a tag starting 'Candy' at local y 0.
		Transform candy = row.Cast<Transform>().Single(t => t.tag.StartsWith("Candy") && t.localPosition.y == 0f);
		Assert.Contains(Enumerable.Range(0, 7), j => Math.Abs(left + 0.7f + spacing * j - candy.localPosition.x) < 0.001f);
	}
}

public class SkillRuleTests : RuleHarness
{
	// CancelPlayerSkill must know the mushroom by the name it runs under, "MRP".
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClipOrLevelEndCancelsTheMushroomAtOnce(bool clip)
	{
		Play(1);
		// Fat 5 gives scale 1.17, and the mushroom multiplies it by 1.5. A clip or level end
		// restores 1.17 at once and clears the skill, and it stays that way after 0.5 s.
		PlayerObj.GetComponent<Player>().SetFatFactor(5);
		float before = Scale;
		Assert.Equal(1.17f, before, 3);
		Hit("Obstacles/MRP");
		Assert.Equal(before * 1.5f, Scale, 3);
		if (clip) Hit("Obstacles/CLP");
		else Skills.LevelEndHandler();
		Assert.Equal(before, Scale, 3);
		Assert.Equal("null", Skills.CurrentSkillName);
		Do("wait 0.5");
		Assert.Equal(before, Scale, 3);
	}

	[Fact]
	public void EachKindShowsItsTipOnceAndClearsOnlyItsBit()
	{
		Play(1);
		// With TeachPoint 0, a spawned prop shows no tip.
		Spawn("Props/BG");
		Do("wait 2.5");
		Assert.False(Shown("Teach"));
		Assert.Equal(0, GameData.TeachPoint);

		// 16383 sets bits 0 to 13. Each kind clears its own bit soon after spawning and shows,
		// within 2 s, the tip named after the code after the slash. Bit 7 belongs to none of these
		// kinds, so 128 remains.
		GameData.TeachPoint = 16383;
		string[] kinds = { "Props/BG", "Props/WM", "Props/FT", "Props/JG", "Props/MC", "Props/MN", "Props/PT",
			"Obstacles/ICE", "Obstacles/MRP", "Obstacles/SNK", "Obstacles/THO", "Obstacles/MRR", "Obstacles/CLP" };
		int[] bits = { 0, 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 12, 13 };
		for (int i = 0; i < kinds.Length; i++) {
			int before = GameData.TeachPoint;
			Spawn(kinds[i]);
			Do("wait 0.1");
			Assert.Equal(before & ~(1 << bits[i]), GameData.TeachPoint);
			Do("wait 2");
			Assert.True(Shown("Teach"), kinds[i]);
			Assert.Equal(kinds[i].Substring(kinds[i].IndexOf('/') + 1), Find("Teach").GetComponent<UITexture>().mainTexture.name);
			Do("click Teach");
		}
		Assert.Equal(128, GameData.TeachPoint);
		// With their bits cleared, spawning every kind again shows no tip and leaves 128.
		foreach (string kind in kinds) Spawn(kind);
		Do("wait 2.5");
		Assert.False(Shown("Teach"));
		Assert.Equal(128, GameData.TeachPoint);
	}

	[Fact]
	public void HighSkillRunsAlongsideALowOne()
	{
		Play(1);
		Hit("Props/MC");
		Assert.Equal("MC", Skills.CurrentSkillName);
		Assert.True(Shown("LeftMagnet(Clone)") && Shown("RightMagnet(Clone)"));
		// FT runs without replacing MC as the current skill, and the magnets stay.
		Hit("Props/FT");
		Do("wait 0.5");
		Assert.True(Shown("LeftMagnet(Clone)") && Shown("RightMagnet(Clone)"));
		// The magnet keeps its name, so the next magnet cancels it and has its full time.
		Assert.Equal("MC", Skills.CurrentSkillName);
		Hit("Props/MC");
		// 5.8 s after the second magnet, its magnets still show, so that magnet's time started
		// anew.
		Do("wait 5.8");
		Assert.True(Shown("LeftMagnet(Clone)") && Shown("RightMagnet(Clone)"));
	}

	[Fact]
	public void ARotatedCandyMovesStraightToWhereASkillSendsIt()
	{
		Play(1);
		GameObject candy = Spawn("CircularMoonCandy/CircularCandy_1");
		// The candy gets a parent row and a 180° turn. It must still head straight for the target:
		// x reaches 100 at once and y falls to between -5 and -2 in 0.2 s.
		candy.transform.parent = new GameObject("Row").transform;
		candy.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		candy.SendMessage("StartMoveToTarget", new Vector3(100f, -10f, 0f));
		Do("wait 0.2");
		Assert.InRange(candy.transform.position.y, -5f, -2f);
		Assert.Equal(100f, candy.transform.position.x, 3);
	}

	[Fact]
	public void FenceCancelsTheCurrentSkillButNotTheJellySafe()
	{
		Play(1);
		Hit("Props/MC");
		// A fence replaces the current skill: ICE runs as IC and the magnets go.
		Hit("Obstacles/ICE");
		Assert.Equal("IC", Skills.CurrentSkillName);
		Assert.False(Shown("LeftMagnet(Clone)") || Shown("RightMagnet(Clone)"));

		// Pitaya sets camera speed 20. The thorn fence cancels it, putting the speed back to 3.6
		// and re-enabling the player's collider.
		Hit("Props/PT");
		Assert.Equal(20f, Manager.CameraSpeed);
		Hit("Obstacles/THO");
		Assert.Equal("TH", Skills.CurrentSkillName);
		Assert.Equal(3.6f, Manager.CameraSpeed);
		Assert.True(PlayerObj.GetComponent<Collider>().enabled);

		// JG runs as SC, and an ICE fence 0.6 s in does not remove the green jelly safe.
		Hit("Props/JG");
		Assert.Equal("SC", Skills.CurrentSkillName);
		Do("wait 0.6");
		Hit("Obstacles/ICE");
		Assert.True(Shown("JellyGreenSafe(Clone)"));
	}

	// The thorn runs by name, so the next skill's cancel stops its timer.
	[Fact]
	public void AThornFollowedByAMagnetLeavesTheMagnetItsFullTime()
	{
		Play(1);
		// A magnet taken 1 s into the thorn ends between 5.8 and 6.1 s later, so the thorn's timer
		// does not cut it short.
		Hit("Obstacles/THO");
		Do("wait 1");
		Hit("Props/MC");
		Do("wait 5.8");
		Assert.Equal("MC", Skills.CurrentSkillName);
		Do("wait 0.3");
		Assert.Equal("null", Skills.CurrentSkillName);
	}

	[Fact]
	public void PitayaEndsAfterItsTimeRestoringCameraAndCollider()
	{
		Play(1);
		// Pitaya lasts between 2.4 and 2.6 s with camera speed 20 and the collider off. It then
		// ends with speed 3.6, the collider on and no skill.
		Hit("Props/PT");
		Collider collider = PlayerObj.GetComponent<Collider>();
		Assert.Equal("PT", Skills.CurrentSkillName);
		Assert.False(collider.enabled);
		Do("wait 2.4");
		Assert.Equal(20f, Manager.CameraSpeed);
		Assert.False(collider.enabled);
		Do("wait 0.2");
		Assert.Equal(3.6f, Manager.CameraSpeed);
		Assert.True(collider.enabled);
		Assert.Equal("null", Skills.CurrentSkillName);
	}
}

public class PlayerRuleTests : RuleHarness
{
	[Fact]
	public void PowerBarDrainsWhileHeldAndRefillsWithinZeroToOne()
	{
		Play(1);
		// Waits up to 10 s, in 0.1 s steps, for the jump lock to lift.
		for (int i = 0; i < 100 && Global.isJumpLock; i++) Do("wait 0.1");
		UISlider power = Find("PowerBar").GetComponent<UISlider>();
		Assert.Equal(1f, power.value, 3);
		// Holding drains about 2 per second: 1 becomes 0.4 in 0.3 s, then the bar stops at 0.
		// Releasing refills at the same rate, up to 1.
		Do("hold 0.3");
		Assert.Equal(0.4f, power.value, 2);
		Do("hold 0.3");
		Assert.Equal(0f, power.value, 3);
		Do("wait 0.3");
		Assert.Equal(0.6f, power.value, 2);
		Do("wait 0.3");
		Assert.Equal(1f, power.value, 3);
	}

	[Fact]
	public void EveryFiveFatPointsScaleByOneSeventeenAndShrinkingBelowOneSnapsBack()
	{
		Play(1);
		Player player = PlayerObj.GetComponent<Player>();
		tk2dSprite head = Find("Head").GetComponent<tk2dSprite>();
		// Fat 4 stays at scale 1 with head 114. One more point reaches 5, giving scale 1.17 and
		// head 120. Each further 5 multiplies by 1.17, and dropping below the first step snaps
		// back to 1.
		player.SetFatFactor(4);
		Assert.Equal(1f, Scale);
		Assert.Equal(114, head.spriteId);
		player.SetFatFactor(1);
		Assert.Equal(1.17f, Scale, 4);
		Assert.Equal(120, head.spriteId);
		player.SetFatFactor(5);
		Assert.Equal(1.17f * 1.17f, Scale, 4);
		player.SetFatFactor(-5);
		Assert.Equal(1.17f, Scale, 4);
		player.SetFatFactor(-5);
		Assert.Equal(1f, Scale, 4);
		Assert.Equal(114, head.spriteId);
		// Fattening under a mushroom that a clip then ends leaves scale 1 with a fat step to lose.
		Hit("Obstacles/MRP");
		player.SetFatFactor(5);
		Hit("Obstacles/CLP");
		Assert.Equal(1f, Scale, 4);
		// Losing that step leaves scale 1 and head 114 rather than a scale below 1.
		player.SetFatFactor(-5);
		Assert.Equal(1f, Scale);
		Assert.Equal(114, head.spriteId);
	}
}
