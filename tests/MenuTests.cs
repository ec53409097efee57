/*
 * Drives the menu through simulated clicks, keys and waits, then checks the GameData values,
 * labels, sprites and animator states each action leaves. Most tests begin from StartPastBonus,
 * while the daily bonus test begins from Start and finds its gift buttons there. OpenShop and
 * ShareTwice bundle shared shop steps. The paid-purchase test sets
 * AndroidInAppPurchaseManager.PurchasesSucceed to switch the billing result. Several tests call
 * Start again partway through to check which values survive a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void MenuPanelsOpenAndCloseThroughTheAnimatorStates()
	{
		StartPastBonus();
		Animator menu = Find("Camera").GetComponent<Animator>();
		// The camera Animator's state names the panel that is showing, and each click is checked
		// against the state it should lead to. Clicking Mask returns from the sound panel to
		// MenuIntoLoop, as the back buttons do for the shop and power panels.
		Assert.Equal("MenuLoop", menu.state);
		Do("click MenuButton");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click ShopButton");
		Assert.Equal("ShopInto", menu.state);
		Assert.True(Find("EggGold") != null);
		// Closes the shop's first-visit tip before leaving, as OpenShop does.
		CloseTooltips();
		Do("click ShopBack");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click PowerButton");
		Assert.Equal("PowerInto", menu.state);
		Do("click PowerBack", "click SoundButton");
		Assert.Equal("SoundInto", menu.state);
		Do("click Mask");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click MenuButton");
		Assert.Equal("MenuLoop", menu.state);
	}

	/// <summary>Opens the shop from the menu and closes the first-visit tip.</summary>
	void OpenShop()
	{
		Do("click MenuButton", "click ShopButton");
		CloseTooltips();
	}

	/// <summary>
	/// Gives the transform of a named shop item, in the form Owned takes.
	/// </summary>
	static Transform Shop(string item)
	{
		return Find(item).transform;
	}

	[Fact]
	public void MusicAndSoundSwitchesAreKeptForTheNextStart()
	{
		StartPastBonus();
		// Both switches off set the stored volumes to 0. The Start that follows rebuilds the menu
		// from those stored values.
		Do("click MenuButton", "click SoundButton", "click MusicOff", "click SoundOff");
		Assert.Equal(0f, GameData.MusicVolume);
		Assert.Equal(0f, GameData.AudioVolume);
		Start();
		// After the restart the sprites read music_ON and soundFX_ON while the volume is 0, and
		// after MusicOn the sprite reads music_OFF with volume 1. So each sprite shows the action
		// its button offers, not the current setting.
		Assert.Equal("music_ON", SpriteName("Music"));
		Assert.Equal("soundFX_ON", SpriteName("SoundFX"));
		Assert.Equal(0f, Find("AudioManager").GetComponents<AudioSource>()[0].volume);
		Do("click MenuButton", "click SoundButton", "click MusicOn");
		Assert.Equal("music_OFF", SpriteName("Music"));
		Assert.Equal(1f, GameData.MusicVolume);
	}

	[Fact]
	public void CoinsBuyEquipAndUnequipAHatAndTooFewCoinsTakeNothing()
	{
		StartPastBonus();
		// 350 coins: buying hat1 leaves 50, so hat1 costs 300. Those 50 then fall short of wing2's
		// price, and the failed buy takes nothing.
		GameData.GoldCoinNumber = 350;
		OpenShop();
		Do("click hat1");
		Assert.Equal(50, GameData.GoldCoinNumber);
		Assert.Equal("50", Label("CoinNum"));
		// Status strings hold one digit per item: '0' not owned, '1' owned, '2' equipped.
		Assert.Equal('1', GameData.HatStatus[0]);
		Assert.True(Owned(Shop("hat1")));
		// Clicking an owned hat equips it. A second click unequips it and sets CurrentEquippedHat
		// back to 0.
		Do("click hat1");
		Assert.Equal('2', GameData.HatStatus[0]);
		Assert.Equal(1, GameData.CurrentEquippedHat);
		Assert.True(Owned(Shop("hat1"), "E"));
		Assert.Equal(GameString.STR_SKIN_EQUIP_OK, Tooltip());
		Do("click hat1");
		Assert.Equal('1', GameData.HatStatus[0]);
		Assert.Equal(0, GameData.CurrentEquippedHat);
		Assert.Equal(GameString.STR_SKIN_UNLOADED, Tooltip());
		Do("click wing2");
		Assert.Equal(GameString.STR_COIN_NOT_ENOUGH, Tooltip());
		Assert.Equal(50, GameData.GoldCoinNumber);
		Assert.Equal('0', GameData.WingStatus[1]);
		Assert.False(Owned(Shop("wing2")));
	}

	[Fact]
	public void MoneyPurchasesAreGrantedOnlyWhenBillingPays()
	{
		StartPastBonus();
		int coins = GameData.GoldCoinNumber;
		OpenShop();
		// Billing fails by default, so coin1 and hat3 grant nothing and a failure event is logged.
		Do("click coin1", "click hat3", "wait 0.2");
		Assert.Equal(coins, GameData.GoldCoinNumber);
		Assert.Equal('0', GameData.HatStatus[2]);
		Assert.False(GameData.IsAdRemoved);
		Assert.Contains("Umeng event: bug_failed", log);
		// Once billing succeeds, coin1 adds 300 coins and also sets IsAdRemoved.
		AndroidInAppPurchaseManager.PurchasesSucceed = true;
		Do("click coin1", "wait 0.2");
		Assert.Equal(coins + 300, GameData.GoldCoinNumber);
		Assert.Equal((coins + 300).ToString(), Label("CoinNum"));
		Assert.True(GameData.IsAdRemoved);
		Do("click wing5", "wait 0.2");
		Assert.Equal('1', GameData.WingStatus[4]);
		// suit1 grants the suit and also marks hat3 and wing3 owned, even though the hat3 purchase
		// was refused earlier.
		Do("click suit1", "wait 0.2");
		Assert.Equal('1', GameData.SuitStatus[0]);
		Assert.True(Owned(Shop("hat3")) && Owned(Shop("wing3")));
		CloseTooltips();
		// A second purchase of suit1 is refused with the STR_SUIT_AGAIN tip.
		Do("click suit1", "wait 0.2");
		Assert.Equal(GameString.STR_SUIT_AGAIN, Tooltip());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FiftyCoinsBecomeOneEgg()
	{
		StartPastBonus();
		// With exactly 50 coins, one egg uses all of them. The second click then finds 0 coins and
		// changes neither count.
		GameData.GoldCoinNumber = 50;
		int eggs = GameData.EasterEggsNumber;
		OpenShop();
		Do("click EggButton");
		Assert.Equal(GameString.STR_GET_ONE_EGG, Tooltip());
		Assert.Equal(0, GameData.GoldCoinNumber);
		Assert.Equal((eggs + 1).ToString(), Label("EggNum"));
		Do("click EggButton");
		Assert.Equal(GameString.STR_COIN_NOT_ENOUGH, Tooltip());
		Assert.Equal(0, GameData.GoldCoinNumber);
		Assert.Equal(eggs + 1, GameData.EasterEggsNumber);
	}

	/// <summary>Shares from the shop once (reward tooltip), then again (no tooltip): the reward is given once.</summary>
	string ShareTwice(string button)
	{
		OpenShop();
		Do("click " + button, "wait 0.2");
		string tip = Tooltip();
		CloseTooltips();
		Do("click " + button, "wait 0.2");
		Assert.Null(Tooltip());
		return tip;
	}

	[Fact]
	public void TwitterShareGivesWingOneOnce()
	{
		StartPastBonus();
		string tip = ShareTwice("TwitterButton");
		Assert.Contains("Batman", tip);
		// '10000' shows that only the first wing was granted and the repeated share added nothing.
		Assert.Equal("10000", GameData.WingStatus);
		Assert.True(Owned(Shop("wing1")));
	}

	[Fact]
	public void FacebookShareGivesHatOneOnce()
	{
		StartPastBonus();
		string tip = ShareTwice("FacebookButton");
		Assert.Contains("Batman", tip);
		Assert.Equal("10000", GameData.HatStatus);
		Assert.True(Owned(Shop("hat1")));
	}

	[Fact]
	public void InviteGivesOneHundredCoinsOnce()
	{
		StartPastBonus();
		int coins = GameData.GoldCoinNumber;
		string tip = ShareTwice("InviteButton");
		// The invite tip is STR_GET_SOME_COIN filled with 100.
		Assert.Equal(string.Format(GameString.STR_GET_SOME_COIN, 100), tip);
		Assert.Equal(coins + 100, GameData.GoldCoinNumber);
	}

	[Fact]
	public void MoreGamesOpenTheStoreAndRewardTheFirstVisitOnly()
	{
		StartPastBonus();
		int coins = GameData.GoldCoinNumber;
		// During the half-second wait the MoreGame panel slides in to local x 0. Clicking the
		// button again sends it back to 600.
		Do("click MoreGameButton", "wait 0.5");
		Assert.Equal(0f, Find("MoreGame").transform.localPosition.x);
		Do("click game1");
		Assert.Contains(log, l => l.StartsWith("OpenURL: https://play.google.com/") && l.EndsWith("zergshunterjd"));
		// The 20-coin reward is not paid on the click but about a second later, and only on the
		// first visit, which is recorded as '1' at FreeStatus[3].
		Assert.Equal(coins, GameData.GoldCoinNumber);
		Do("wait 1.1");
		Assert.Equal(coins + 20, GameData.GoldCoinNumber);
		Assert.Equal('1', GameData.FreeStatus[3]);
		Assert.True(Owned(Find("game1").transform));
		CloseTooltips();
		Do("click game1", "wait 1.1");
		Assert.Equal(coins + 20, GameData.GoldCoinNumber);
		Assert.Null(Tooltip());
		Do("click MoreGameButton", "wait 0.5");
		Assert.Equal(600f, Find("MoreGame").transform.localPosition.x);
	}

	[Fact]
	public void FreeAdCountdownRewardsRestartsAndSurvivesARestart()
	{
		StartPastBonus();
		int coins = GameData.GoldCoinNumber;
		// 'Free' means no countdown is running. Watching the ad pays 20 coins and starts a
		// countdown of about 1800 s, shown as minutes : seconds, so it reads 29 : 5x one second
		// later.
		Assert.Equal("Free", Label("CountDownLabel"));
		Do("click AdButton", "wait 1");
		Assert.Equal(coins + 20, GameData.GoldCoinNumber);
		Assert.Equal(string.Format(GameString.STR_GET_SOME_COIN, 20), Tooltip());
		Assert.Matches(@"^29 : 5\d$", Label("CountDownLabel"));
		CloseTooltips();
		// While the countdown runs, the button answers STR_AD_NOT_READY and pays nothing.
		Do("click AdButton");
		Assert.Equal(GameString.STR_AD_NOT_READY, Tooltip());
		Assert.Equal(coins + 20, GameData.GoldCoinNumber);
		// Quitting through Escape then ButtonYes stores the seconds left in TimeCount and the
		// current time in TimeTicks.
		Do("key Escape", "click ButtonYes");
		int left = GameData.TimeCount;
		Assert.InRange(left, 1790, 1799);
		// Moving the stored stamp back 60 s stands for a minute away. The next Start takes those
		// seconds off, so 1795 left becomes 1734 or 1735 and the label reads 28 : something.
		GameData.TimeTicks -= System.TimeSpan.FromSeconds(60).Ticks;
		Start();
		Assert.InRange(GameData.TimeCount, left - 61, left - 60);
		Assert.Matches(@"^28 : \d+$", Label("CountDownLabel"));
		// With 2 seconds left and a fresh stamp, 3 s of game time ends the countdown at 0 and the
		// label returns to Free.
		GameData.TimeCount = 2;
		GameData.TimeTicks = System.DateTime.Now.Ticks;
		Start();
		Do("wait 3");
		Assert.Equal("Free", Label("CountDownLabel"));
		Assert.Equal(0, GameData.TimeCount);
	}

	[Fact]
	public void DailyBonusCreditsOnlyThePickedGiftOncePerDay()
	{
		Start();
		int coins = GameData.GoldCoinNumber, eggs = GameData.EasterEggsNumber;
		// ButtonOne exists because the daily bonus panel opened on this plain Start.
		Assert.True(Find("ButtonOne") != null);
		Do("click ButtonTwo");
		Transform picked = Find("ButtonTwo").transform;
		// The picked gift's label gives the amount, and a 'fuhuo' background marks the gift as
		// eggs rather than coins. For example, a coin gift labelled 30 adds 30 coins and no eggs.
		int amount = int.Parse(picked.Find("Label").GetComponent<UILabel>().text);
		bool egg = picked.Find("Background").GetComponent<UISprite>().spriteName == "fuhuo";
		Assert.Equal(eggs + (egg ? amount : 0), GameData.EasterEggsNumber);
		Assert.Equal(coins + (egg ? 0 : amount), GameData.GoldCoinNumber);
		// After the reveal, the picked background keeps red at 1 while the other two dim to 0.5.
		// The totals still show that only one gift was credited.
		Do("wait 1.1");
		foreach (string b in new[] { "ButtonOne", "ButtonTwo", "ButtonThree" })
			Assert.Equal(b == "ButtonTwo" ? 1f : 0.5f, Find(b).transform.Find("Background").GetComponent<UISprite>().color.r);
		Assert.Equal(eggs + (egg ? amount : 0), GameData.EasterEggsNumber);
		Assert.Equal(coins + (egg ? 0 : amount), GameData.GoldCoinNumber);
		Do("click ButtonClose");
		Assert.Null(Find("ButtonOne"));
		// A second Start on the same day must not reopen the panel.
		Start();
		Do("wait 1");
		Assert.Null(Find("ButtonOne"));
	}

	[Fact]
	public void TutorialPagesBrowseLeftAndRight()
	{
		StartPastBonus();
		Do("click MenuButton", "click PowerButton");
		// The pages run TP, MP, CP from left to right, and the first page has no LeftArrow.
		Texture page = Find("TeachPages").GetComponent<UITexture>().mainTexture;
		Assert.Equal("TP", page.name);
		Assert.Null(Find("LeftArrow"));
		Do("click RightArrow", "click RightArrow");
		Assert.Equal("CP", Find("TeachPages").GetComponent<UITexture>().mainTexture.name);
		Do("click LeftArrow");
		Assert.Equal("MP", Find("TeachPages").GetComponent<UITexture>().mainTexture.name);
		Do("click LeftArrow");
		Assert.Equal("TP", Find("TeachPages").GetComponent<UITexture>().mainTexture.name);
		Assert.Null(Find("LeftArrow"));
	}

	[Fact]
	public void BackKeyAsksToQuitNoStaysYesRecordsTheCountdownAndQuits()
	{
		StartPastBonus();
		// Escape with the menu open returns the animator to MenuLoop and raises the quit dialog.
		// ButtonNo closes the dialog without quitting.
		Do("click MenuButton", "key Escape");
		Assert.Equal("MenuLoop", Find("Camera").GetComponent<Animator>().state);
		Assert.True(Find("ButtonYes") != null);
		Do("click ButtonNo");
		Assert.Null(Find("ButtonNo"));
		Assert.False(Engine.QuitRequested);
		// AdButton starts the countdown first, so quitting stores 1798 to 1799 seconds and a stamp
		// from the last ten seconds.
		Do("click AdButton", "key Escape", "click ButtonYes");
		Assert.True(Engine.QuitRequested);
		Assert.InRange(GameData.TimeCount, 1798, 1799);
		Assert.InRange(GameData.TimeTicks, System.DateTime.Now.AddSeconds(-10).Ticks, System.DateTime.Now.Ticks);
	}

	[Fact]
	public void StartButtonLoadsLevelSelectThroughTheLoadingScreen()
	{
		StartPastBonus();
		UISprite start = Find("StartSprite").GetComponent<UISprite>();
		Do("click StartButton");
		// The start sprite switches to starON on the click, and the loading scene follows about
		// 0.1 s later.
		Assert.Equal("starON", start.spriteName);
		Do("wait 0.1");
		Assert.Equal("LoadingScene", Engine.LoadedScene);
		UILabel dots = Find("LoadingLabel").GetComponent<UILabel>();
		// The loading label gains a dot per step: 'Loading' first, 'Loading..' after 0.7 s,
		// 'Loading...' 0.5 s later, by which time LevelScene has loaded. The tip label stays empty
		// on this load.
		Assert.Equal("Loading", dots.text);
		Assert.Equal(string.Empty, Label("TipLabel"));
		Do("wait 0.7");
		Assert.Equal("Loading..", dots.text);
		Do("wait 0.5");
		Assert.Equal("Loading...", dots.text);
		Assert.Equal("LevelScene", Engine.LoadedScene);
		// Starting level 1-1 passes through the loading scene again, this time showing one of the
		// GameString fields named STR_LOADING_TIPS….
		Do("click Level1", "wait 0.5", "click L1", "wait 0.1");
		Assert.Equal("LoadingScene", Engine.LoadedScene);
		Assert.Contains(Label("TipLabel"), typeof(GameString).GetFields()
			.Where(f => f.Name.StartsWith("STR_LOADING_TIPS")).Select(f => (string)f.GetValue(null)));
	}

	// A tap comes inside a frame, after the Starts of the scene that just loaded.
	[Fact]
	public void StartButtonAsTheFirstTapReachesTheStartedMenu()
	{
		// The first tap after Host.Boot must reach a menu whose Starts have run, with no engine
		// errors and the level select loaded.
		Host.Boot();
		Do("click StartButton", "wait 1.5");
		Assert.Empty(Engine.Errors);
		Assert.Equal("LevelScene", Engine.LoadedScene);
	}

	[Fact]
	public void YdmmBillingGoesToTheWinBillingSubscriber()
	{
		Start();
		// With no subscriber, Billing logs 'WinBilling is null!'. With one attached, the
		// subscriber receives the code and number passed in.
		YDMM.Instance.Billing("code", 1);
		Assert.Contains("WinBilling is null!", log);
		string code = null;
		int number = 0;
		System.Action<string, int> subscriber = (c, n) => { code = c; number = n; };
		YDMM.WinBilling += subscriber;
		// The finally detaches the subscriber even if Billing throws, so the static event does not
		// carry it into later tests.
		try {
			YDMM.Instance.Billing("30000001", 2);
		} finally {
			YDMM.WinBilling -= subscriber;
		}
		Assert.Equal("30000001", code);
		Assert.Equal(2, number);
	}
}
