/*
 * Controls the player: tilt or keys steer, holding the mouse button flies against gravity while
 * power lasts, and triggers hand objects to ControllerSkills. Update does nothing while paused or
 * before the start sequence sets Global.isReady; otherwise it wraps the player across screen
 * edges, moves it, checks for death, then picks the rise or fall animation. Eating changes
 * fatFactor through SetFatFactor; every five points swap the body size, sprites, eye clip and hat
 * between normal and fat forms. Other skills change gravity, drop speed and horizontal direction
 * through the public setters.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 玩家脚本.
/// </summary>
public class Player : MonoBehaviour {

	private float gravity = 9.8f;					//重力加速度
	private float gravityFactor = 2;				//加速系数
	private float stepDistance = 25;				//步长，用于攀台阶

	/// <summary>
	/// The vertical speed last set by MoveUpdate or SetJumpSpeed; its sign picks the rise or fall
	/// animation in Update.
	/// </summary>
	private float animFlag;

	public Transform board;

	public Transform cameraAnchorBottom;    //相机定位下方点

	public WingAnim leftWing;
	public WingAnim rightWing;

	public GameObject playerBody;
	public GameObject playerHead;
	public GameObject playerHand;
	public GameObject playerWag;
	public GameObject playerMouth;
	public GameObject playerEye;

	private tk2dSprite bodySprite;
	private tk2dSprite headSprite;
	private tk2dSprite wagSprite; //玩家尾巴精灵

	private tk2dSprite handSprite;   //玩家手的精灵

	private tk2dSpriteAnimator bodyAnimator;  //玩家身体上的精灵动画组件
	private tk2dSpriteAnimator mouthAnimator; //玩家嘴巴上的精灵动画组件
	private tk2dSpriteAnimator handAnimator;  //玩家手的精灵动画组件
	private tk2dSpriteAnimator wagAnimator;   //玩家尾巴的精灵动画组件

	private EyeAnim eyeAnim;	//眼睛的动画脚本

	private int jumpClipIndex = 18; 			//跳的音乐片段索引
	private int fatFactor = 0;					//肥胖系数
	private int fatIndex = 0;     				//胖帽索引

	/// <summary>
	/// Multiplies horizontal input, so a negative value mirrors steering.
	/// </summary>
	private float reverseVelocity = 1;		//反重力 <  0 反向
	/// <summary>
	/// Flight power in the range 0 to 1; it drains and refills at 2 per second, so full power lasts
	/// half a second of flight.
	/// </summary>
	private float powerValue = 1;		    //开关 0时关闭，能量为1时打开

	/// <summary>
	/// True while the fall animation is current; it makes each of the two animations start once per
	/// direction change instead of every frame.
	/// </summary>
	private bool isPlaying;                 //正在播放的动画
	private bool isWeightless = false;		//是否开启了失重状态
	private bool isFatStatus;               //是否为肥胖状态

	/// <summary>
	/// The lowest (most negative) vertical speed allowed; SetGravityFactor makes it more negative
	/// but never above minDropSpeed.
	/// </summary>
	private float DropSpeed = -7;                    //初始下落速度
	private float dropFactor = 5;                    //下落系数
	private float minDropSpeed = -7;                 //最小下落速度

	public float horizontalSpeed = 25f;       //水平方向移动速度
	public float maxUpSpeed = 5;          //向上移动的最大速度
	public float UpSpeedRate = 100;        //飞飞手指按为速率
	public float scaleFactor = 1.17f;		//当摄入营养过后，身体的缩放系数

	private Vector3 moveDirection;  //移动方向

	private GameManager gameMgr;                //游戏管理器
	private GameAudioManager gameAudioMgr;      //音乐播放器
	private SkinManager skinMgr;                //皮肤管理器
	private ControllerSkills controller;        //技控制器

	/// <summary>
	/// Write-only; skills set it to reverse or restore steering.
	/// </summary>
	public float ReverseVelocity{
		set { reverseVelocity = value; }
	}

	void Start () {

		moveDirection = Vector3.zero;

		gameMgr = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		gameAudioMgr = GameObject.Find ("AudioManager").GetComponent<GameAudioManager> ();

		skinMgr = transform.GetComponent<SkinManager> ();           //皮肤管理器
		controller = transform.GetComponent<ControllerSkills> ();   //动作控制器

		this.bodySprite = playerBody.GetComponent<tk2dSprite> ();   //身体精灵
		this.headSprite = playerHead.GetComponent<tk2dSprite> ();   //头部精灵	
		this.handSprite = playerHand.GetComponent<tk2dSprite> (); 	//手的精灵
		this.wagSprite = playerWag.GetComponent<tk2dSprite> ();     //尾巴的精灵

		this.bodyAnimator = playerBody.GetComponent <tk2dSpriteAnimator>();     //身体精灵动画组件
		this.eyeAnim = playerEye.GetComponent<EyeAnim> ();						//眼睛动画脚本

		this.mouthAnimator = playerMouth.GetComponent <tk2dSpriteAnimator>();   //嘴巴精灵动画组件
		this.handAnimator = playerHand.GetComponent<tk2dSpriteAnimator> ();     //手精灵动画组件
		this.wagAnimator = playerWag.GetComponent<tk2dSpriteAnimator> ();       //尾巴精灵动画组件

		this.headSprite.spriteId = 114; 			//头部初始化精灵ID

		// For example a camera speed of 5 gives -6, so a player at full fall still drops a little
		// faster than the view scrolls.
		this.minDropSpeed = -gameMgr.CameraSpeed - 1; //最小下落速度与游戏速度一样
		this.DropSpeed = minDropSpeed;
		this.skinMgr.InitSkin (GameData.CurrentEquippedHat, GameData.CurrentEquippedWing);
	}
	
	void Update () {
		// Frozen while paused and through the Ready/Go sequence in GameScene.
		if (Global.isPause || !Global.isReady)
			return;
		PreventBeyondScreen ();  //防止超出屏幕


		MoveUpdate (); 			//移动
		PlayerStatus ();  		//判断玩家状态


		//动画播放
		if (animFlag < 0 && !isPlaying) {
			// Fall animation on the first frame with negative speed, rise animation on the first
			// frame with positive speed; zero changes nothing.
			DropAnimation ();
		} else if (animFlag > 0 && isPlaying) {
			UpAnimation ();
		}
	}

	/// <summary>
	/// 触发碰撞监测
	/// </summary>
	/// <param name="other">碰撞体.</param>
	void OnTriggerEnter (Collider other) {
		if (!Global.isLevelEnd) {
			//一般情风
			controller.SceneCallSkillFunction (other.gameObject); 	//执行技能
			EatAnimation ();										//播放进食动画	

			// Skill pickups, any tag containing "Jump", boards and gold coins stay active after a
			// touch; everything else is consumed and hidden.
			if (!other.CompareTag ("SkillSC") &&  other.tag.IndexOf("Jump") == -1 && !other.CompareTag("Board") && !other.CompareTag("GoldCoin"))
				other.gameObject.SetActive (false);					//隐藏
		} else {
			//最后关情风
			if (other.gameObject.CompareTag ("LevelEnd")) {
				// After the level end flag, only the LevelEnd object ends the level; every other
				// touch just plays the candy effect and hides the object.
				controller.LevelEnd ();
			} else {
			    controller.candyMoonParticle.Play ();
				other.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 移动更新
	/// </summary>
	void MoveUpdate() {

		//判断平台
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// On phones the tilt of the device steers; on other platforms A or D must be held, and
			// with neither the player stops sideways.
			moveDirection.x = Input.acceleration.x * horizontalSpeed * reverseVelocity;
		} else if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.D)) {
			moveDirection.x = Input.GetAxis ("Horizontal") * horizontalSpeed * reverseVelocity;
		} else {
			moveDirection.x = 0;
		}

		//失重情风
		if (!isWeightless) {
			// None of the vertical handling runs while weightless, so moveDirection.y keeps its
			// last value and the player drifts at that speed.
			if (Input.GetMouseButton (0)) {	

				//能量大于0
				if (powerValue > 0 && !Global.isJumpLock) {

					leftWing.speed = 800;
					rightWing.speed = 800;
					gameAudioMgr.PlayFlyClip (jumpClipIndex, 0.2f);

					// Holding the button adds UpSpeedRate per second to the rise speed, capped
					// below at maxUpSpeed, while power drains.
					moveDirection.y += Time.deltaTime * UpSpeedRate;
					powerValue -= Time.deltaTime * 2;
					if (powerValue < 0)
						powerValue = 0;
				} else {
					leftWing.speed = 100;
					rightWing.speed = 100;
					gameAudioMgr.PlayFlyClip (-1, 0.2f);
				}
			} else {
				leftWing.speed = 100;
				rightWing.speed = 100;
				gameAudioMgr.PlayFlyClip (-1, 0.2f);

				// Letting go refills power, so short taps can keep flight going.
				powerValue += Time.deltaTime * 2;
				if (powerValue > 1)
					powerValue = 1;
			}

			gameMgr.SetPowerProcess (powerValue);

			//检测速度
			if (moveDirection.y > maxUpSpeed) {
				moveDirection.y = maxUpSpeed;
			}

			//不能超过顶部板，防止落单
			//站在木板上面
			// Above the board the player moves down with it, at the camera's speed.
			if (transform.position.y > board.position.y) {
				moveDirection.y = -gameMgr.CameraSpeed;
			}

			//限制下降速度
			moveDirection.y -= (gravity * Time.smoothDeltaTime * gravityFactor);
			if (moveDirection.y < DropSpeed) {
				moveDirection.y = DropSpeed;
			}

			// Only the weightless-free path updates animFlag.
			animFlag = moveDirection.y;
		}

		// Translate works in local space here, and the speed is in units per second scaled by the
		// smoothed frame time.
		transform.Translate (moveDirection * Time.smoothDeltaTime);
	}

	/// <summary>
	/// 切换玩家状态
	/// </summary>
	/// <param name="is_fat_status">If set to <c>true</c> is fat status.</param>
	private void SwitchPlayerStatus(bool is_fat_status) {
		// The fat form uses a different head sprite and a lower body offset; the eye and hat are
		// switched to match so all parts agree.
		if (is_fat_status)
		{
			headSprite.spriteId = 120;
			playerBody.transform.localPosition = new Vector3(0, -2.72f, 0);
		}
		else {
			headSprite.spriteId = 114;
			playerBody.transform.localPosition = new Vector3(0, -2.00f, 0);
		}

		eyeAnim.ChangeEyeAnimByFatStatus (is_fat_status);

		skinMgr.SwitchSkinStatus (is_fat_status);
	}

	/// <summary>
	/// 防止超出屏幕
	/// </summary>
	void PreventBeyondScreen() {
		Vector3 role_pos_world = this.transform.position;
		Vector3 role_pos_screen = Camera.main.WorldToScreenPoint (role_pos_world);

		// Wraps with a 20 pixel margin: past the left edge the player appears 20 pixels beyond the
		// right edge and the other way round; only x changes.
		if (role_pos_screen.x < -20.000f) {
			role_pos_screen.x = Screen.width + 20;
			transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (role_pos_screen).x, role_pos_world.y, role_pos_world.z);
		} else if (role_pos_screen.x > (Screen.width + 20)) {
			role_pos_screen.x = -20.000f;
			transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (role_pos_screen).x, role_pos_world.y, role_pos_world.z);
		}
	}

	/// <summary>
	/// 玩家状态判定
	/// </summary>
	void PlayerStatus(){
		//玩家比相机低一定的距离，执行死亡
		if (transform.position.y < cameraAnchorBottom.position.y - 1 && !Global.isCameraPause) {
			// Falling more than one unit below the camera's bottom anchor ends the run; the camera
			// pause flag keeps this from running twice.
			Global.isCameraPause = true;    //相机暂停
			Global.isPause = true;
			Global.isDead = true;
			gameMgr.EndStatus = 0;
			gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// 播放进食动画
	/// </summary>
	void EatAnimation() {

		if (isFatStatus) {
			handAnimator.Play ("FatHandEatAnimation");
			bodySprite.spriteId = 104;
		} else {
			handAnimator.Play ("HandEatAnimation");
			bodySprite.spriteId = 12;
		}

		// The mouth plays its eat clip and after 0.5 seconds the fall animation takes over, which
		// also sets isPlaying.
		StartCoroutine (EatHeadAnimation ());
		wagAnimator.Play ("WagAnimation");
	}

	IEnumerator EatHeadAnimation() {
		mouthAnimator.Play ("HeadMouthEatAnimation");
		yield return new WaitForSeconds (0.5f);
		DropAnimation ();
	}

	/// <summary>
	/// 下落动画
	/// </summary>
	void DropAnimation() {
		// Marking the fall animation as current lets the next upward speed trigger UpAnimation.
		isPlaying = true;

		if (isFatStatus) {
			handAnimator.Play ("FatHandDownAnimation");
			bodyAnimator.Play ("FatBodyDownAnimation");
		} else {
			handAnimator.Play ("HandDownAnimation");
			bodyAnimator.Play ("BodyDownAnimation");
		}
			
		mouthAnimator.Play ("HeadMouthDownAnimation");
		wagAnimator.Play ("WagAnimation");
	}

	/// <summary>
	/// 上升动画
	/// </summary>
	void UpAnimation() {
		// Clearing the flag lets the next negative speed trigger DropAnimation again.
		isPlaying = false;

		if (isFatStatus) {
			handAnimator.Play ("FatHandEatAnimation");
			bodyAnimator.Play ("FatBodyUpAnimation");
		} else {
			handAnimator.Play ("HandEatAnimation");
			bodyAnimator.Play ("BodyUpAnimation");
		}
			
		mouthAnimator.Play ("HeadMouthDownAnimation");
		wagAnimator.Play ("WagAnimation");
	}

	/// <summary>
	/// 玩家颜色更改
	/// </summary>
	public void PlayerChangeColor(Color c) {
		headSprite.color = c;
		bodySprite.color = c;
		wagSprite.color = c;
		handSprite.color = c;

		skinMgr.ChangeSkinColor (c);
	}

	/// <summary>
	/// Hides the mouth, eyes and hat while the head uses a separate sprite; PlayerHeadDown undoes
	/// this with the same head sprites SwitchPlayerStatus uses.
	/// </summary>
	public void PlayerHeadUp() {
		if (isFatStatus) {
			headSprite.spriteId = 0;
		} else {
			headSprite.spriteId = 20;
		}

		playerMouth.SetActive (false);
		playerEye.SetActive (false);

		skinMgr.SetSkinActive (false);
	}

	public void PlayerHeadDown() {
		if (isFatStatus) {
			headSprite.spriteId = 120;
		} else {
			headSprite.spriteId = 114;
		}

		playerMouth.SetActive (true);
		playerEye.SetActive (true);

		skinMgr.SetSkinActive (true);
	}

	/// <summary>
	/// 玩家状态重置（重新开始）
	/// </summary>
	public void ResetPlayerStatus() {
		gravityFactor = 2;
		fatFactor = 0;
		fatIndex = 0;

		this.stepDistance = 25;  //步长
		this.jumpClipIndex = 18; //飞行音乐索引
		this.powerValue = 1;	//能量设状态为（初始)
		this.reverseVelocity = 1;
		// Fat status is cleared before the SwitchPlayerStatus call below, so head, body offset,
		// eye and hat all return to the normal form.
		this.isFatStatus = false;
		this.DropSpeed = minDropSpeed;
		this.headSprite.spriteId = 114;

		this.transform.localScale = Vector3.one;

		// 满带能量显示
		gameMgr.SetPowerProcess (1);
		PlayerChangeColor (Color.white);
		SwitchPlayerStatus (isFatStatus);
	}

	/// <summary>
	/// 改变游戏重力加速度
	/// </summary>
	/// <param name="gravity">重力加速度.</param>
	/// <param name="weightless">是否开启失重状态.</param>
	public void SetGravity(float gravity, bool weightless = false) {
		// Passing weightless true makes MoveUpdate skip power, wings, gravity and speed limits
		// until this is called again with false.
		this.gravity = gravity;
		isWeightless = weightless;
	}

	/// <summary>
	/// 让角色跳一跳
	/// </summary>
	public void SetJumpSpeed(float jumpVelocity) {
		if (Global.isDead) {
			return;
		}

		// Ignored once dead; otherwise it replaces the vertical speed outright, so a positive
		// value starts the rise animation on the next frame.
		animFlag = jumpVelocity;

		moveDirection.y = animFlag;
	}

	public void SetGravityFactor(float factor) {


		// gravityFactor never drops below 2, so negative factors can only undo earlier increases.
		gravityFactor += factor;
		if (gravityFactor < 2) {
			gravityFactor = 2;
		}

		//下落速度
		if (dropFactor < 3)
			dropFactor = 3;
		// dropFactor is floored at 3 before use, then drops by 0.5 each call; with minDropSpeed -8
		// and factor 1, DropSpeed goes -8 to -13 to -17.5 on two calls.
		DropSpeed -= factor * dropFactor;
		dropFactor -= 0.5f;

		//限制为基础速度
		if (DropSpeed > minDropSpeed) {
			DropSpeed = minDropSpeed;
		}

		//步长
		stepDistance = stepDistance - factor * 5;
		// stepDistance shrinks by 5 per unit of factor and is capped at 25 above.
		if (stepDistance > 25) {
			stepDistance = 25;
		}
	}

	//胖猫限制
	public void SetFatFactor(int factor) {
		int index = 0;

		//限制
		fatFactor += factor;
		if (fatFactor < 0) {
			fatFactor = 0;
		}

		//计算索引 5 帽子更换
		index = fatFactor / 5;
		// index is fatFactor divided by 5, rounded down; from fatFactor 4 a gain of 3 makes 7,
		// index 1 above fatIndex 0, so the player grows by scaleFactor and turns fat.
		if (factor > 0) { 		//增加
			if (index > fatIndex) {
				fatIndex = index;
				transform.localScale *= scaleFactor;

				//玩家状态发生切换
				if (!isFatStatus) {
					isFatStatus = true;
					SwitchPlayerStatus (isFatStatus);
				}
			}
		} else { 				//减小
			if (index < fatIndex) {
				fatIndex = index;
				transform.localScale /= scaleFactor;

				// Shrinking below scale 1 snaps back to one; back at fat level 0 fat status ends.
				if (transform.localScale.x < 1) {
					transform.localScale = Vector3.one;
				}

				//玩家状态发生切换
				if (fatIndex == 0 && isFatStatus) {
					isFatStatus = false;
					SwitchPlayerStatus (isFatStatus);
				}
			}
		}

		// Each fat level moves the flight sound up one clip, stopping at 20.
		jumpClipIndex = 18 + fatIndex;
		if (jumpClipIndex > 20) {
			jumpClipIndex = 20;
		}
	}
}
