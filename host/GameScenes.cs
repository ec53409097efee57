/*
 * Builds GameScene: a game manager and an audio manager, the main camera with its anchor points,
 * the background, the spawn platform, the player, and a separate UI camera holding the HUD, pause
 * menu, continue panel, end panel and tutorial tips. Objects are created first and then stored in
 * each other's fields, so that GameManager, ButtonEvent, GameScene and Player hold the pieces they
 * drive. Panels that appear later start hidden, and their buttons call ButtonEvent or GameManager
 * methods through listeners set here. PlayerObject needs the main camera, the bottom anchor and
 * the board to exist before it runs.
 */
using UnityEngine;
using static Build;

/// <summary>GameScene: the camera rig, the player, the HUD and panels, as the game scripts look them up.</summary>
public static class GameScenes
{
	public static void Game()
	{
		GameObject managerObj = Obj("GameManager", null, "GameManager");
		GameManager manager = managerObj.AddComponent<GameManager>();
		managerObj.AddComponent<SocialTwitter>().ImageToShare = Art("ShareImage");

		GameObject audioObj = Obj("AudioManager", null, "AudioManager");
		for (int i = 0; i < 3; i++) audioObj.AddComponent<AudioSource>();
		GameAudioManager audio = audioObj.AddComponent<GameAudioManager>();
		// Four music clips and twenty-six skill clips are made, named GameMusic0..3 and
		// Skill0..25.
		audio.bgMusicClips = Clips("GameMusic", 4);
		audio.skillClips = Clips("Skill", 26);
		audio.btnSoundClip = Clip("ButtonSound");

		// Main camera: anchors at its bottom and top edges (orthographic size 8).
		GameObject main = Obj("Main Camera", null, "MainCamera");
		main.AddComponent<Camera>().orthographicSize = 8f;
		GameObject anchor = Obj("CameraAnchor", main);
		// The orthographic size is half the view height, so y -8 and y +8 are the bottom and top
		// edges; the bottom anchor sits under CameraAnchor rather than directly under the camera.
		GameObject bottom = Obj("CameraAnchorBottom", anchor, "CameraBottom", 0f, -8f);
		GameObject top = Obj("CameraTop", main, "CameraTop", 0f, 8f);
		GameObject anchorTop = Obj("CameraAnchorTop", main, "CameraAnchorTop", 0f, 8f);
		// CoinPos is 3 units right of and half a unit below the top anchor, at half scale.
		Obj("CoinPos", anchorTop, "CoinPos", 3f, -0.5f).transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		// The board sits 1.5 units below the top edge.
		GameObject board = Obj("Board", main, null, 0f, 6.5f);

		GameObject background = Obj("BackGround");
		BackGround bg = background.AddComponent<BackGround>();
		// The background's own transform is stored in its field.
		bg.backGround = background.transform;
		bg.mesh = Obj("BackGroundMesh", background).AddComponent<MeshRenderer>();
		bg.mesh.gameObject.AddComponent<SZUIRenderQueue>().runOnlyOnce = true;
		bg.backGroundTextures = new Texture2D[] { Art("bgIce"), Art("bgSea"), Art("bgStarry"), Art("bgSweet") };
		Obj("Helix", background).AddComponent<HelixAnim>();

		GameObject spawnObj = Obj("SpawnPlatform");
		SpawnPlatform spawn = spawnObj.AddComponent<SpawnPlatform>();
		spawn.cameraBottom = bottom.transform;
		spawn.cameraTop = top.transform;

		// The player is built after the anchors and board because PlayerObject stores their
		// transforms.
		Player player = PlayerObject(main, bottom, board);

		// UI camera with the HUD, pause menu, continue panel and end panel, apart from the play field as its own layer is.
		GameObject ui = Obj("Camera", null, "UICamera", 1000f);
		ui.AddComponent<Camera>();
		ButtonEvent buttons = ui.AddComponent<ButtonEvent>();
		GameScene scene = ui.AddComponent<GameScene>();
		scene.playerTransform = player.transform;
		scene.uiButtonEvent = buttons;
		buttons.mainCamera = main;
		// ControllerSkills is the component that PlayerObject added to the player.
		buttons.playercontroller = player.GetComponent<ControllerSkills>();
		Obj("ToolTips", ui, "ToolTips");

		manager.levelNumLabel = Label("LevelNum", ui, "level");
		manager.distanceLabel = Label("Distance", ui, "0");
		manager.eggLabel = Label("EggNum", ui, "0");
		manager.coinLabel = Label("CoinNum", ui, "0");
		buttons.powerSlider = Obj("PowerBar", ui).AddComponent<UISlider>();
		buttons.pauseButton = Button("PauseButton", ui, () => buttons.ButtonPauseEvent());

		GameObject pause = Hidden(Obj("PauseMenu", ui));
		buttons.pauseMenue = pause;
		Button("ContinueButton", pause, () => buttons.ButtonContinueEvent());
		GameObject pauseHome = Button("PauseHomeButton", pause);
		// The method group is assigned straight to onClick, so the tapped object is passed on to
		// ButtonBackMenuEvent.
		UIEventListener.Get(pauseHome).onClick = buttons.ButtonBackMenuEvent;
		Button("PauseRetryButton", pause, () => buttons.ButtonStartGame());

		// The whole continue panel is a button: tapping it calls ResurrectionPlayerEvent once the
		// panel is shown.
		GameObject cont = Hidden(Button("ContinueGame", ui, () => buttons.ResurrectionPlayerEvent()));
		buttons.continueGame = cont;
		// The egg cost starts with the sprite "One".
		buttons.resetEggsUI = Sprite("EggCost", cont, "One");
		buttons.waitTimeslider = Obj("WaitSlider", cont).AddComponent<UISlider>();
		buttons.freeRevive = Button("FreeRevive", cont, () => buttons.FreeRevive());

		GameObject end = Hidden(Obj("GameEnd", ui));
		buttons.gameEnd = end;
		Sprite("ResultStatus", end, "successful");
		// Next, Home and Close get no handler here; ButtonEvent only receives them in its fields.
		buttons.nextButton = Button("NextButton", end);
		buttons.homeButton = Button("HomeButton", end);
		buttons.retryButton = Button("RetryButton", end, () => buttons.ButtonStartGame());
		buttons.closeButton = Button("CloseButton", end);
		Button("ShareButton", end, () => manager.SocialShare());
		GameEndStarHandler stars = end.AddComponent<GameEndStarHandler>();
		stars.star1 = Sprite("Star1", end, "star");
		stars.star2 = Sprite("Star2", end, "star");
		stars.star3 = Sprite("Star3", end, "star");
		stars.star1Particle = Particle("Star1Particle", end);
		stars.star2Particle = Particle("Star2Particle", end);
		stars.star3Particle = Particle("Star3Particle", end);
		stars.audioClip = Clip("StarSound");

		GameObject teach = Obj("TeachTips", ui, "TeachTips");
		// The tutorial texture starts hidden, with a collider and CloseTeachTips so that a tap
		// reaches that script.
		GameObject teachTex = Hidden(Obj("Teach", teach));
		teachTex.AddComponent<UITexture>();
		teachTex.AddComponent<BoxCollider>();
		teachTex.AddComponent<CloseTeachTips>();
		Hidden(Sprite("Mask", teach, "mask").gameObject);

		Obj("GameQuit", null, "GameQuit").AddComponent<GameQuit>();
	}

	static Player PlayerObject(GameObject main, GameObject bottom, GameObject board)
	{
		GameObject go = Obj("Player", null, "Player");
		Sphere(go, 0.8f);
		// The tween is disabled so it does not run until something enables it.
		go.AddComponent<TweenPosition>().enabled = false;
		Player player = go.AddComponent<Player>();
		ControllerSkills skills = go.AddComponent<ControllerSkills>();
		SkinManager skin = go.AddComponent<SkinManager>();
		player.board = board.transform;
		player.cameraAnchorBottom = bottom.transform;
		skills.cameraTransform = main.transform;

		player.playerBody = Tk2d("Body", go).gameObject;
		player.playerHead = Tk2d("Head", go).gameObject;
		player.playerHand = Tk2d("Hand", go).gameObject;
		player.playerWag = Tk2d("Tail", go).gameObject;
		player.playerMouth = Tk2d("Mouth", go).gameObject;
		player.playerEye = Tk2d("Eye", go).gameObject;
		player.playerEye.AddComponent<EyeAnim>();

		// The wings, hat and staff get no tk2dSpriteAnimator; the wings take WingAnim, and
		// SkinManager gets all four transforms.
		tk2dSprite left = Tk2d("LeftWing", go, false), right = Tk2d("RightWing", go, false);
		player.leftWing = left.gameObject.AddComponent<WingAnim>();
		player.rightWing = right.gameObject.AddComponent<WingAnim>();
		skin.leftWingTrans = left.transform;
		skin.rightWingTrans = right.transform;
		skin.hatTrans = Tk2d("Hat", go, false).transform;
		skin.staffTrans = Tk2d("Staff", go, false).transform;

		skills.candyMoonParticle = Particle("CandyMoonParticle", go);
		skills.sprintParticle = Particle("SprintParticle", go);
		skills.fruitParticle = Particle("FruitParticle", go);
		skills.mushroom_poiParticle = Particle("MushroomParticle", go);
		skills.iceParticle = Particle("IceParticle", go);
		return player;
	}
}
