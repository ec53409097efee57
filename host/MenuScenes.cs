/*
 * Builds the three menu-side scenes. Menu makes the managers, a UI root whose camera carries an
 * Animator that follows the transition table, the menu and start buttons, the egg and coin counts,
 * the ad countdown, the sound panel, the shop, the tutorial pages, the more-games slide and the
 * daily login. Shop and Items fill the shop with priced item buttons. Loading makes only the two
 * loading labels, and Level makes four level buttons and a slide-down picker of ten levels with
 * stars. AudioObject is shared by Menu and Level, and TimeUrl must be set before Menu runs because
 * Menu copies it into AccessNetworkTime.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>MenuScene, LoadingScene and LevelScene: just the objects, names, tags and fields the scripts look up.</summary>
public static class MenuScenes
{
	/// <summary>Where AccessNetworkTime asks for the date: the time server stand-in.</summary>
	public static string TimeUrl;

	/// <summary>
	/// Each key is "state|trigger" and each value is the next state; for example, from MenuIntoLoop
	/// the trigger shopInto leads to ShopInto, and shopOut leads back to MenuIntoLoop.
	/// </summary>
	static readonly Dictionary<string, string> menuAnimator = new Dictionary<string, string> {
		{ "Entry|menuInto", "MenuLoop" },
		{ "MenuLoop|menuInto", "MenuIntoLoop" },
		{ "MenuIntoLoop|menuOut", "MenuLoop" },
		{ "MenuIntoLoop|shopInto", "ShopInto" },
		{ "ShopInto|shopOut", "MenuIntoLoop" },
		{ "MenuIntoLoop|powerInto", "PowerInto" },
		{ "PowerInto|powerOut", "MenuIntoLoop" },
		{ "MenuIntoLoop|soundInto", "SoundInto" },
		{ "SoundInto|soundOut", "MenuIntoLoop" },
	};

	public static void Menu()
	{
		Obj("AirPushHandler").AddComponent<AdManager>();
		Obj("GameQuit", null, "GameQuit").AddComponent<GameQuit>();
		Obj("DataLoad").AddComponent<DataLoad>();
		Obj("GameAnalysis").AddComponent<GameAnalysis>();
		AudioObject("AudioManager");

		GameObject root = Obj("UI Root");
		root.AddComponent<UIScaleStrech>();
		GameObject cam = Obj("Camera", root);
		cam.AddComponent<Camera>();
		Animator animator = cam.AddComponent<Animator>();
		// Entry is left only by menuInto, which goes to MenuLoop.
		animator.state = "Entry";
		animator.transitions = menuAnimator;
		MenuScene menu = cam.AddComponent<MenuScene>();
		menu.menuUIAnimator = animator;
		Obj("ToolTips", cam, "ToolTips");

		// Menu bar, start button and the free-ad countdown.
		Button("MenuButton", cam, () => menu.ButtonMenu());
		Button("ShopButton", cam, () => menu.ButtonShop());
		Button("PowerButton", cam, () => menu.ButtonPower());
		Button("SoundButton", cam, () => menu.ButtonSound());
		Button("MoreGameButton", cam, () => menu.ButtonMoreGame());
		// The mask keeps its collider but its sprite starts disabled.
		menu.maskSprite = Button("Mask", cam, () => menu.MenuAndSoundAnimationQuit()).GetComponent<UISprite>();
		menu.maskSprite.enabled = false;
		// The collider is on the button and its only sprite is the animated child, as StartGameBtnPress expects.
		GameObject start = Obj("StartButton", cam);
		start.AddComponent<BoxCollider>();
		// The tap runs StartGameBtnPress and then LoadingScene, in that order.
		UIEventListener.Get(start).onClick = g => { menu.StartGameBtnPress(); menu.LoadingScene(); };
		menu.startGameButton = start;
		UISprite startSprite = Sprite("StartSprite", start, "starOFF");
		startSprite.gameObject.AddComponent<UISpriteAnimation>();
		startSprite.gameObject.AddComponent<StartBtnAnim>();

		// The egg and coin counts, shown by the shop and by rewards.
		GameObject eggGold = Hidden(Obj("EggGold", cam));
		Label("EggNum", eggGold, "0", "EggNum");
		Label("CoinNum", eggGold, "0", "CoinNum");

		GameObject managerObj = Obj("MenuManager", cam, "MenuManager");
		MenuManager manager = managerObj.AddComponent<MenuManager>();
		managerObj.AddComponent<SocialTwitter>().ImageToShare = Art("ShareImage");
		managerObj.AddComponent<SocialFacebook>();
		manager.eggGoldUI = eggGold;
		manager.adLabel = Label("AdLabel", cam, string.Empty).gameObject;
		GameObject adButton = Button("AdButton", cam, () => manager.WatchAdRewardCoin());
		CountDown countDown = adButton.AddComponent<CountDown>();
		// CountDown and MenuManager share one label, which starts as "Free".
		countDown.timeLabel = manager.countDownLable = Label("CountDownLabel", adButton, "Free");

		// Sound panel.
		GameObject soundPanel = Obj("SoundPanel", cam);
		menu.musicSprite = Sprite("Music", soundPanel, "music_OFF");
		menu.soundSprite = Sprite("SoundFX", soundPanel, "soundFX_OFF");
		Button("MusicOn", soundPanel, () => menu.MusicSizeSetUpON());
		Button("MusicOff", soundPanel, () => menu.MusicSizeSetUpOFF());
		Button("SoundOn", soundPanel, () => menu.SoundSizeSetUpON());
		Button("SoundOff", soundPanel, () => menu.SoundSizeSetUpOFF());

		Shop(cam, manager, menu);

		// Dressing room with the tutorial pages.
		GameObject power = Obj("PowerPanel", cam);
		// The back button calls the same ButtonPower method as PowerButton.
		Button("PowerBack", power, () => menu.ButtonPower());
		GameObject teach = Obj("TeachPages", power);
		teach.AddComponent<UITexture>().mainTexture = Art("TP");
		TeachTipsControl pages = teach.AddComponent<TeachTipsControl>();
		pages.leftArrow = Button("LeftArrow", power);
		pages.rightArrow = Button("RightArrow", power);

		// More games slide in from the side.
		GameObject more = Obj("MoreGame", cam, null, 600f);
		TweenPosition slide = more.AddComponent<TweenPosition>();
		slide.from = new Vector3(600f, 0f, 0f);
		slide.to = Vector3.zero;
		slide.duration = 0.3f;
		slide.enabled = false;
		menu.moreGame = slide;
		MoreGame moreGame = more.AddComponent<MoreGame>();
		moreGame.moreGames = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			moreGame.moreGames[i] = Button("game" + (i + 1), more);
			// Unlike the shop items, each game's "owned" sprite is left visible.
			Sprite("O", moreGame.moreGames[i], "owned");
		}

		GameObject daily = Obj("DailyLogin", cam);
		daily.AddComponent<AccessNetworkTime>().timeURL = TimeUrl;
	}

	static void Shop(GameObject cam, MenuManager manager, MenuScene menu)
	{
		GameObject shop = Obj("Shop", cam, "Shop");
		ShopManager shopMgr = shop.AddComponent<ShopManager>();
		shop.AddComponent<GoogleIAP>();
		Button("ShopBack", shop, () => menu.ButtonShop());
		Button("TwitterButton", shop, () => manager.ShareTwitterRewardCoin());
		Button("FacebookButton", shop, () => manager.ShareFacebookRewardSkin());
		Button("InviteButton", shop, () => manager.InviteFriendsRewardGoin());
		Button("EggButton", shop, () => manager.GoldCoinCovertEasterEgg());

		shopMgr.coinItems = new GameObject[3];
		for (int i = 0; i < 3; i++) shopMgr.coinItems[i] = Button("coin" + (i + 1), shop);
		// The lengths of the price lists set the item counts: five hats, five wings, three suits
		// and three free items; for example, hat3 is priced "$1.99".
		string[] hatPrices = { "300 coin", "300 coin", "$1.99", "600 coin", "$2.99" };
		string[] wingPrices = { "300 coin", "500 coin", "400 coin", "500 coin", "$2.99" };
		shopMgr.hatItems = Items(shop, "hat", hatPrices, true);
		shopMgr.wingItems = Items(shop, "wing", wingPrices, true);
		shopMgr.suitItems = Items(shop, "suit", new[] { "$2.99", "$2.99", "$4.99" }, false);
		shopMgr.freeItems = Items(shop, "free", new[] { "Twitter", "Facebook", "Invite" }, false);
	}

	/// <summary>
	/// Each item is a button named by the prefix and a 1-based index, holding a Price label, a
	/// hidden O sprite and, when equippable, a hidden E sprite; the transforms come back in price
	/// order, and an empty price list gives an empty array.
	/// </summary>
	static Transform[] Items(GameObject shop, string prefix, string[] prices, bool equippable)
	{
		Transform[] items = new Transform[prices.Length];
		for (int i = 0; i < prices.Length; i++) {
			GameObject item = Button(prefix + (i + 1), shop);
			Label("Price", item, prices[i]);
			Hidden(Sprite("O", item, "owned").gameObject);
			if (equippable) Hidden(Sprite("E", item, "equipped").gameObject);
			items[i] = item.transform;
		}
		return items;
	}

	public static AudioManager AudioObject(string name)
	{
		GameObject go = Obj(name, null, "AudioManager");
		// Two AudioSources sit on the same object as AudioManager.
		go.AddComponent<AudioSource>();
		go.AddComponent<AudioSource>();
		AudioManager audio = go.AddComponent<AudioManager>();
		audio.bgMusicClip = Clip("MenuMusic");
		audio.btnSoundClip = Clip("ButtonSound");
		return audio;
	}

	public static void Loading()
	{
		GameObject cam = Obj("Camera");
		GameSceneLoading loading = cam.AddComponent<GameSceneLoading>();
		loading.lbLoading = Label("LoadingLabel", cam, "Loading");
		loading.lbTip = Label("TipLabel", cam, string.Empty);
	}

	public static void Level()
	{
		AudioObject("AudioManager");
		GameObject cam = Obj("Camera");
		Obj("ToolTips", cam, "ToolTips");
		Obj("GameQuit", null, "GameQuit").AddComponent<GameQuit>();

		GameObject managerObj = Obj("LevelManager", cam);
		LevelManager manager = managerObj.AddComponent<LevelManager>();
		manager.backButton = Button("BackButton", cam);
		manager.starNum = Label("StarNum", cam, "0");

		GameObject handlerObj = Obj("LevelHandler", cam);
		LevelHandler handler = handlerObj.AddComponent<LevelHandler>();
		handler.gameObjects = new GameObject[4];
		// The buttons are named Level1 to Level4 and placed under the handler object.
		for (int i = 0; i < 4; i++) handler.gameObjects[i] = Button("Level" + (i + 1), handlerObj);
		handler.mask = Hidden(Button("Mask", cam));

		// The picker starts 1000 units up, at the tween's from point, and slides to 0 over 0.3 s
		// once the tween is enabled.
		GameObject show = Obj("LevelShow", cam, null, 0f, 1000f);
		handler.levelShow = show.transform;
		TweenPosition tween = show.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, 1000f, 0f);
		tween.to = Vector3.zero;
		tween.duration = 0.3f;
		tween.enabled = false;
		ChooseLevelHandler choose = show.AddComponent<ChooseLevelHandler>();
		choose.spriteBG = Sprite("bg", show, "bg1");
		handler.close = Button("Close", show);
		choose.gameObjects = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			GameObject level = Button("L" + (i + 1), show);
			// Button set the sprite name to "L1" and so on; it is replaced here by "pick".
			level.GetComponent<UISprite>().spriteName = "pick";
			Label("Label", level, (i + 1).ToString());
			ShowStars stars = level.AddComponent<ShowStars>();
			stars.starObjs = new GameObject[3];
			// Each level has three star sprites that start hidden.
			for (int s = 0; s < 3; s++) stars.starObjs[s] = Hidden(Sprite("Star" + (s + 1), level, "star").gameObject);
			choose.gameObjects[i] = level;
		}
	}
}
