/*
 * Applies timed power-ups and obstacle effects to the player when it touches tagged scene objects.
 * SceneCallSkillFunction reads the touched object's tag, adjusts the candy count, and uses
 * AdjustPriority to decide whether the running skill is cancelled before starting the new skill
 * coroutine. The one active skill is recorded as a short code plus a priority in currentSkillName
 * and currentSkillPriority, with the string "null" meaning none. Effect objects are instantiated
 * once, cached in dictObjects by integer key and then reused through SetActive. Most skill
 * coroutines are started by name so that their Cancel methods can stop them with StopCoroutine by
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ControllerSkills : MonoBehaviour {
	/// <summary>
	/// Priority recorded with each skill code. The only comparison the code makes between
	/// priorities is HIGH against LOW, in AdjustPriority and in MiniSkill and FruitSkill.
	/// </summary>
	enum SkillPriority : int
	{
		NONE = -1,
		LOWEST = 0,
		LOW=1, 
		HIGH =2,
		HIGHEST=3	
	}
	
	public Transform cameraTransform;
	public ParticleSystem candyMoonParticle;
	public ParticleSystem sprintParticle;
	public ParticleSystem fruitParticle;
	public ParticleSystem mushroom_poiParticle;
	public ParticleSystem iceParticle;
	
	/// <summary>
	/// Jump speed used while PitayaSkill runs; its absolute value, 20, is also set as the camera
	/// speed.
	/// </summary>
	private const float pitayaSpeed = -20f;
	private const float thornSpeed = -10f;
	
	private GameManager gameMgr;
	private GameAudioManager gameAudioMgr;
	private Player playerScript;
	/// <summary>
	/// Gravity passed to most PlayerMoveController calls; ClipSkill and LevelEndHandler pass 0
	/// instead.
	/// </summary>
	private float gravity = 9.8f;
	/// <summary>
	/// Jump speed restored when a movement-changing skill ends or is cancelled, and used for the
	/// jelly bounce.
	/// </summary>
	private float stepSpeed = 10f;
	
	/// <summary>
	/// Resolved in Start. Gives the height of the magnets and candy attraction points, and becomes
	/// the parent of the level-end mark.
	/// </summary>
	private Transform cameraAnchorBottom;
	/// <summary>
	/// Player scale saved by Mushroom_poiObstaclesSkill before it enlarges the player, and restored
	/// when that skill ends or is cancelled.
	/// </summary>
	private Vector3 originalScale;
	
	private SkillPriority currentSkillPriority;
	private string currentSkillName;
	/// <summary>
	/// Durations in seconds, by index: 0 magnet, 1 windmill, 2 jelly, 3 bubble gum, 5 pitaya, 6
	/// snickers, 7 ice, 8 reverse mushroom, 9 positive mushroom, 10 thorn.
	/// </summary>
	private float[] arraySkillTimes = new float[] {6f, 5f, 6f, 4f, 1.5f, 3f, 3f, 5f, 4f, 4f, 3f}; //skill duration times
	/// <summary>
	/// Keys: 0 jelly, 1 thorn, 2 bubble gum, 3 and 10 snickers, 4 and 5 magnets, 6 windmill, 8 and
	/// 13 pitaya, 9 ice, 11 dizzy, 12 level-end effect.
	/// </summary>
	private Dictionary<int,GameObject> dictObjects = new Dictionary<int, GameObject>();  //all skill objects
	/// <summary>
	/// Counts revives plus one. An egg revive costs as many eggs as this value, and then the value
	/// is incremented.
	/// </summary>
	private int resurrectionTimes = 1;
	private int eatCandySum;
	
	//------------------------------//
	public string CurrentSkillName{get{return currentSkillName;}}
	public int ResurrectionTimes{get{return resurrectionTimes;}}
	public int EatCandySum{get{return eatCandySum;}}
	void Start()
	{
		// Both managers are found by GameObject name, so the scene must contain objects named
		// exactly GameManager and AudioManager.
		gameMgr = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameAudioMgr = GameObject.Find("AudioManager").GetComponent<GameAudioManager>();
		playerScript = GetComponent<Player>();	
		cameraAnchorBottom = cameraTransform.FindChild("CameraAnchor/CameraAnchorBottom");		
		
		// "null" here is a string code, not a null reference; every check in this class compares
		// against this string.
		CurrentSkillState("null",SkillPriority.NONE);	
	}
	
	//the skills state change
	private void CurrentSkillState(string skillname,SkillPriority priority)
	{
		// Overwrites the state without checking it. Callers are expected to cancel the previous
		// skill first, usually through AdjustPriority.
		currentSkillName = skillname;
		currentSkillPriority = priority;
	}
	
	///<summary>
	///moon Candy Skill
	/// </summary>
	private void CircularMoonCandySkill(float factor)
	{
		candyMoonParticle.Play();
		playerScript.SetGravityFactor(factor);
		// The fat factor is the gravity factor times ten, truncated: 0.1 for normal candy gives 1,
		// and 0.2 for other candy gives 2.
		playerScript.SetFatFactor((int)(factor*10));

	}
	
	///<summary>
	///Revive Skill
	/// </summary>
	private IEnumerator ResurrectionSkills(int revive_type)
	{
		// Clears any running skill before the revive, so its movement and state changes do not
		// carry into the revived player.
		if(currentSkillName != "null")
		{
			CancelPlayerSkill(currentSkillName);			
		}	
		GameObject uicamera = GameObject.Find("Camera");
		GameObject particleEffects = Instantiate(Resources.Load("Specialeffects/PassedEffects",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
		particleEffects.transform.parent = this.transform;	
		particleEffects.transform.localPosition = new Vector3(0,-1.6f,-9);
		particleEffects.transform.localScale = Vector3.one;
		// This shield is instantiated separately from the cached pitaya shield under key 13 and is
		// destroyed at the end of the revive.
		GameObject protectCover = Instantiate(Resources.Load("Props/PitayaProtect"),Vector3.one,Quaternion.identity) as GameObject;	
		protectCover.transform.parent = this.transform;	
		protectCover.transform.localPosition = new Vector3(0,0, 0);
		protectCover.transform.localScale = new Vector3(0.4f,0.4f,1f);
		protectCover.transform.Rotate(Vector3.forward*-180);	
		// Type 0 pays with eggs. Example: with 3 eggs, the first revive (count 1) leaves 2 eggs
		// and count 2; the second revive needs at least 2 eggs, leaving 0 and count 3. With count
		// 3, neither branch matches, so nothing is deducted and the count stays the same. Any
		// other type only raises the count.
		if(revive_type == 0){
			if(resurrectionTimes == 1 && GameData.EasterEggsNumber >= 1){
				GameData.EasterEggsNumber -= resurrectionTimes;
				resurrectionTimes ++;
				GameAnalysis.SetEvent("revive_egg", "1");
				}
			else if(resurrectionTimes == 2 && GameData.EasterEggsNumber >= 2){
				GameData.EasterEggsNumber -= resurrectionTimes;
				resurrectionTimes ++;
				GameAnalysis.SetEvent("revive_egg", "2");
				}			
		}else{
			resurrectionTimes ++;
		}
		Global.isPause = false;
		Global.isDead = false;	
		Global.isJumpLock = true;
		// Each revive also removes 10 from the global candy count.
		Global.eatCandyNum -= 10;	
		// The collider stays off for the 1.5 s wait below, so nothing can hit the player while it
		// is revived.
		this.GetComponent<Collider>().enabled = false;
		
		iceParticle.Stop();
		HideAllSkillObjs();
		// A slow, weightless rise of jump speed 6 during the invulnerable phase; after the wait it
		// becomes a normal jump of speed 15.
		PlayerMoveController(6f,gravity,true);
		playerScript.ResetPlayerStatus();
		uicamera.SendMessage("HideContinueGameUI",false);
		gameMgr.SetEggNumber(GameData.EasterEggsNumber);
		
		gameAudioMgr.PlaySkillSound(16);
		yield return new WaitForSeconds(1.5f);
		Global.isCameraPause = false;
		Global.isJumpLock = false;
		this.GetComponent<Collider>().enabled = true;	
		PlayerMoveController(15f,gravity,false);
		Destroy(particleEffects);
		Destroy(protectCover);		
		// Runs after the two revive objects are destroyed, so the assets they loaded can be
		// released.
		Resources.UnloadUnusedAssets();
		
		gameAudioMgr.PlaySkillSound(-1);
		uicamera.SendMessage("continueGameUIInit");
		
		CurrentSkillState("null",SkillPriority.NONE);
	}

	
	///<summary>
	///MagnetCandy Skill
	/// </summary>
	private IEnumerator MagnetCandySkill()
	{
		if(currentSkillName == "MC")
		{
			CancelMagnetCandySkill();			
		}	
		// The magnets are created only on first use and afterwards reactivated. Keys 4 and 5
		// always appear together, so the cleanup below can index both.
		if(dictObjects.ContainsKey(4))
		{
			dictObjects[4].SetActive(true);			
		}
		else
		{
			dictObjects.Add(4,ResourcesLoadInstantiate("Props/LeftMagnet"));			
		}	
		if(dictObjects.ContainsKey(5))
		{
			dictObjects[5].SetActive(true);			
		}
		else
		{
			dictObjects.Add(5,ResourcesLoadInstantiate("Props/RightMagnet"));			
		}			
		gameAudioMgr.PlaySkillSound(0,true);
		CurrentSkillState("MC",SkillPriority.LOW);
		
		// Started by name so that CancelMagnetCandySkill can stop it. It runs for the same 6 s
		// that this coroutine waits.
		StartCoroutine("AttractCandySkill",arraySkillTimes[0]);
		yield return new WaitForSeconds(arraySkillTimes[0]);
		
		gameAudioMgr.PlaySkillSound(-1);	
		// Rotation is reset before the magnets are hidden, so they start upright the next time
		// they are shown.
		dictObjects[4].transform.rotation = Quaternion.identity;
		dictObjects[5].transform.rotation = Quaternion.identity;
		dictObjects[4].SetActive(false);
		dictObjects[5].SetActive(false);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelMagnetCandySkill()
	{
		gameAudioMgr.PlaySkillSound(-1);
		StopCoroutine("AttractCandySkill");	
		StopCoroutine("MagnetCandySkill");
		dictObjects[4].transform.rotation = Quaternion.identity;
		dictObjects[5].transform.rotation = Quaternion.identity;
		dictObjects[4].SetActive(false);
		dictObjects[5].SetActive(false);	
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	///<summary>
	///Attract Skill
	/// </summary>
	private IEnumerator AttractCandySkill(float attracttime)
	{
		// Ends once the clock passes the start time plus the duration. Example: started at t=10
		// with 6 s, it loops until t=16.
		float skilltime = attracttime + Time.time;
		while(Time.time <= skilltime){
			
			// The attraction points sit at x = ±6.5, 4 units above the camera's bottom anchor, and
			// are recomputed each pass so they follow the camera. The magnet sprites are drawn
			// further in, at x = ±3.8.
			Vector3 leftPos = new Vector3(-6.5f,cameraAnchorBottom.position.y + 4f,0);
			Vector3 rightPos = new Vector3(6.5f,cameraAnchorBottom.position.y + 4f,0);
			dictObjects[4].transform.position = new Vector3(-3.8f,leftPos.y,0);
			dictObjects[5].transform.position = new Vector3(3.8f,rightPos.y,0);

			Collider[] colliders = Physics.OverlapSphere(leftPos,6.5f);
			for(int i = 0;i < colliders.Length; ++i)
			{
				// Any tag that contains "Candy", not only one that starts with it, counts as candy
				// here.
				if(colliders[i].gameObject.tag.IndexOf("Candy")!=-1)
				{
					colliders[i].gameObject.SendMessage("StartMoveToTarget",leftPos);
				}
			}	
			colliders = Physics.OverlapSphere(rightPos,6.5f);
			for(int i = 0;i < colliders.Length; ++i)
			{
				if(colliders[i].gameObject.tag.IndexOf("Candy")!=-1)
				{
					colliders[i].gameObject.SendMessage("StartMoveToTarget",rightPos);
				}
			}	
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	///<summary>
	///Blowing Skill
	/// </summary>
	private IEnumerator WindMillSkill()
	{
		if(currentSkillName == "WM")
		{
			CancelWindMillSkill();			
		}	
		// The state is set before the effect is shown, so a pickup during the 0.5 s setup already
		// sees "WM".
		CurrentSkillState("WM",SkillPriority.LOW);
		if(dictObjects.ContainsKey(6))
		{
			dictObjects[6].SetActive(true);	
		}
		else
		{
			dictObjects.Add(6,ResourcesLoadInstantiate("Specialeffects/WindMillEffects"));	
			// Parented once on creation, 2 units below the player and rotated 90° about two axes.
			// Reuse keeps that placement.
			dictObjects[6].transform.parent = this.transform;
			dictObjects[6].transform.localPosition = new Vector3(0, -2, 0);
			dictObjects[6].transform.Rotate(90, 90, 0);
		}
		gameAudioMgr.PlaySkillSound(7);
		// The blow effect and the visual end 0.5 s before the full 5 s. The extra 0.5 s wait keeps
		// the state at "WM" until the full duration is over.
		StartCoroutine("BlowAwayCandySkill",arraySkillTimes[1]-0.5f);
		yield return new WaitForSeconds(arraySkillTimes[1]-0.5f);	
		dictObjects[6].SetActive(false);
		
		gameAudioMgr.PlaySkillSound(-1);
		yield return new WaitForSeconds(0.5f);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private IEnumerator BlowAwayCandySkill(float duration)
	{
		float skilltime = duration + Time.time;
		while(Time.time < skilltime){
			// Every 0.05 s, candies within 5 units of the player are pushed to the side they are
			// already on.
			Collider[] colliders = Physics.OverlapSphere(transform.position,5f);
			for(int i = 0; i < colliders.Length; ++i)
			{
				if(colliders[i].gameObject.tag.IndexOf("Candy")!=-1)
				{
					Vector3 targetPos = new Vector3(0,transform.position.y - 10f,transform.position.z);
					// Example: a candy at x = 1.2 is sent to x = 7, and one at x = -0.3 is sent to
					// x = -7, in both cases 10 units below the player.
					if(colliders[i].transform.position.x > 0)
					{
						targetPos.x = 7f;
					}
					else
					{
						targetPos.x = -7f;
					}
					colliders[i].SendMessage("StartMoveToTarget",targetPos);				
				}
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
		
	private void CancelBlowAwayCandySkill(){
		StopCoroutine("BlowAwayCandySkill");
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelWindMillSkill()
	{
		// Key 6 exists only after WindMillSkill has run once, so cancelling before any windmill
		// pickup does nothing.
		if(dictObjects.ContainsKey(6))
		{
			dictObjects[6].SetActive(false);
			StopCoroutine("WindMillSkill");	
			CancelBlowAwayCandySkill();
			gameAudioMgr.PlaySkillSound(-1);	
			CurrentSkillState("null",SkillPriority.NONE);		
		}		
	}
	
	///<summary>
	///jellyGreenSafe Skills
	/// </summary>
	private IEnumerator InstantiateJellyGreenSafe()
	{
		// Started by reference from SceneCallSkillFunction, so only its timer coroutine can be
		// stopped by name.
		CurrentSkillState("SC",SkillPriority.LOW);
		if(dictObjects.ContainsKey(0))
		{
			dictObjects[0].SetActive(true);	
		}
		else
		{
			dictObjects.Add(0,ResourcesLoadInstantiate("Props/JellyGreenSafe"));	
		}
		// Placed at the player's x, 10 units below the camera, at z -0.5; the sprite is only shown
		// after the 0.5 s wait.
		dictObjects[0].transform.position = new Vector3(transform.position.x,cameraTransform.position.y-10,-0.5f);
		yield return new WaitForSeconds(0.5f);
		tk2dSprite sprite = dictObjects[0].GetComponent<tk2dSprite>();
		sprite.enabled = true;
		
		StartCoroutine("JellyGreenSafeDestroyTime");
	}
	
	private IEnumerator JellyGreenSafeDestroyTime()
	{
		tk2dSprite sprite = dictObjects[0].GetComponent<tk2dSprite>();
		
		// Solid for 6 − 3 = 3 s, then 20 flickers of 0.1 s with a random alpha, so the platform
		// lasts about 5 s after it appears.
		yield return new WaitForSeconds(arraySkillTimes[2]-3);
		for(int i = 1; i <= 20; ++i)
		{
			sprite.color = new Color(1,1,1,Random.Range(0f,1f));	
			yield return new WaitForSeconds(0.1f);
		}
		CurrentSkillState("null",SkillPriority.NONE);
		if(dictObjects.ContainsKey(0))
		{
			// Full opacity is restored before hiding, so the next activation does not start with a
			// leftover random alpha.
			sprite.color = new Color(1,1,1,1);
			dictObjects[0].SetActive(false);		
		}
	}
	
	private IEnumerator JellyGreenSafe()
	{
		// The bounce when the player lands on the jelly uses the normal step speed.
		PlayerMoveController(stepSpeed,gravity,false);
		yield return null;
	}
	
	private void CancelJellyGreenSafe()
	{
		// Also called before every new jelly pickup, so an existing platform and its fade timer
		// are reset rather than duplicated.
		if(dictObjects.ContainsKey(0))
		{
			dictObjects[0].SetActive(false);	
			dictObjects[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			StopCoroutine("JellyGreenSafeDestroyTime");
			CurrentSkillState("null",SkillPriority.NONE);
		}
	}
	
	private void JellyGreenSafeAnimation()
	{
		// Triggered by the "SC" tag when the player touches the platform. The key check skips the
		// bounce if no platform was ever created.
		if(dictObjects.ContainsKey(0))
		{
			 tk2dSpriteAnimator sp = dictObjects[0].GetComponent<tk2dSpriteAnimator>();
			 sp.Play("JellyGreen");
			 StartCoroutine(JellyGreenSafe());
		}
	}
	
	///<summary>
	///JumpPlatform Skills
	/// </summary>
	private void JumpPlatformSkill(GameObject jumpPad)
	{
		// A pad bounce uses jump speed 15. The pad itself is told through SendMessage, which needs
		// a component on the pad with that method.
		PlayerMoveController(15f,gravity,false);
		jumpPad.SendMessage("JumpPlatformSkillMethod");
	}
	
	///<summary>
	///Player Bubble Gum Skill
	/// </summary>
	private IEnumerator BubbleGumSkill()
	{
		if(currentSkillName == "BG")
		{
			CancelBubbleGum();
		}	
		CurrentSkillState("BG",SkillPriority.LOW);
		if(dictObjects.ContainsKey(2))
		{
			dictObjects[2].SetActive(true);	
		}
		else
		{
			// The player's scale is set to one while the child is attached. Assigning a parent
			// keeps world scale, so without this the child's local scale would be divided by the
			// player's scale. Only the x value is saved, so the player's scale is taken as
			// uniform.
			float origScale = transform.localScale.x;
			transform.localScale =Vector3.one;
			dictObjects.Add(2,ResourcesLoadInstantiate("Props/BubbleGumBlow"));
			dictObjects[2].transform.parent = transform;				
			dictObjects[2].transform.localPosition = new Vector3(0f,0.12f,-0.5f);
			transform.localScale = new Vector3(origScale,origScale,origScale);
		}
		playerScript.PlayerHeadUp();
		Animation anima =  dictObjects[2].transform.GetComponentInChildren<Animation>();	
		anima["BlowBubble"].speed = 2;
		// The blow clip is sped up to twice its speed, and the loop clip is queued to start once
		// the blow clip completes.
		anima.CrossFadeQueued("loopBubble",0,QueueMode.CompleteOthers);
		PlayerMoveController(-gameMgr.CameraSpeed + 0.5f,gravity,true);
		// The flag makes SceneCallSkillFunction ignore jump pads while the gum keeps the player
		// weightless.
		Global.isIgnoreJP = true;

		yield return new WaitForSeconds(arraySkillTimes[3]);	
		dictObjects[2].SetActive(false);
		playerScript.PlayerHeadDown();
		
		PlayerMoveController(stepSpeed,gravity,false);
		// Both bubble gum and pitaya set the camera speed back to -1 when they finish or are
		// cancelled.
		gameMgr.CameraSpeed = -1f;
		CurrentSkillState("null",SkillPriority.NONE);
		Global.isIgnoreJP = false;

	}
	
	private void CancelBubbleGum()
	{
		// Key 2 exists once bubble gum has run, so this also runs when the gum is not active. It
		// then hides the object and resets the speed anyway.
		if(dictObjects.ContainsKey(2))
		{
			dictObjects[2].SetActive(false);
			playerScript.PlayerHeadDown();
			StopCoroutine("BubbleGumSkill");		
			CurrentSkillState("null",SkillPriority.NONE);
			PlayerMoveController(stepSpeed,gravity,false);
			Global.isIgnoreJP = false;

		}
	}
	
	///<summary>
	///Flying Skill
	/// </summary>
	private IEnumerator PitayaSkill()
	{
		if(currentSkillName == "PT")
		{
			CancelPitayaSkill();
		}	
		CurrentSkillState("PT",SkillPriority.HIGHEST);
		if(dictObjects.ContainsKey(13))
		{
			dictObjects[13].SetActive(true);	
		}
		else
		{
			// Same temporary scale reset as in BubbleGumSkill, so the shield's local scale is not
			// distorted by the player's scale.
			float origScale = transform.localScale.x;
			transform.localScale =Vector3.one;
			dictObjects.Add(13,ResourcesLoadInstantiate("Props/PitayaProtect"));
			dictObjects[13].transform.parent = transform;				
			dictObjects[13].transform.localPosition = new Vector3(0f,-1.2f,0f);	
			transform.localScale = new Vector3(origScale,origScale,origScale);
		}
		if(dictObjects.ContainsKey(8))
		{
			dictObjects[8].SetActive(true);	
		}
		else
		{
			dictObjects.Add(8,ResourcesLoadInstantiate("Specialeffects/PitayaEffects"));
			dictObjects[8].transform.parent = transform;
			dictObjects[8].transform.localPosition = new Vector3(0f,-1.2f,0.5f);
		}
		gameAudioMgr.PlaySkillSound(6);
		// With the collider off, the player passes through obstacles during the flight; it is
		// re-enabled at the end or on cancel.
		gameObject.GetComponent<Collider>().enabled = false;
		PlayerMoveController(pitayaSpeed,gravity,true);
		gameMgr.CameraSpeed = Mathf.Abs(pitayaSpeed);	
		sprintParticle.Play();
		// Candies near the player are blown aside for 3 − 0.5 = 2.5 s, and the flight lasts the
		// same time.
		StartCoroutine("BlowAwayCandySkill",arraySkillTimes[5]-0.5f);
		yield return new WaitForSeconds(arraySkillTimes[5]-0.5f);
		
		gameObject.GetComponent<Collider>().enabled = true;
		sprintParticle.Stop();
		
		gameAudioMgr.PlaySkillSound(-1);
		dictObjects[8].SetActive(false);
		dictObjects[13].SetActive(false);
		PlayerMoveController(stepSpeed,gravity,false);
		gameMgr.CameraSpeed = -1f;
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelPitayaSkill()
	{
		// Keys 8 and 13 are always added together in PitayaSkill, so checking key 8 also covers
		// key 13.
		if(dictObjects.ContainsKey(8))
		{
			dictObjects[8].SetActive(false);
			dictObjects[13].SetActive(false);
			StopCoroutine("PitayaSkill");	
			CancelBlowAwayCandySkill();
			PlayerMoveController(stepSpeed,gravity,false);
			gameMgr.CameraSpeed = -1f;
			gameObject.GetComponent<Collider>().enabled = true;
			gameAudioMgr.PlaySkillSound(-1);
			CurrentSkillState("null",SkillPriority.NONE);
		}
	}
	
	///<summary>
	///Small mushroom Skill
	/// </summary>
	private IEnumerator MiniSkill()
	{
		// Beside a running LOW skill the state stays that skill's, so it can still be cancelled.
		bool besideLowSkill = currentSkillPriority == SkillPriority.LOW;
		if(!besideLowSkill) CurrentSkillState("MT",SkillPriority.HIGH);
		fruitParticle.Play();
		// Like the other collectible and obstacle effects, this passes fixed gravity and fat
		// factors to the player; mini uses -0.3 and -3, fruit uses -0.2 and -2.
		playerScript.SetGravityFactor(-0.3f);
		playerScript.SetFatFactor(-3);
		yield return new WaitForSeconds(0.01f);//temp for stop unity bug
		
		if(!besideLowSkill) CurrentSkillState("null",SkillPriority.NONE);
	}
	
	
	///<summary>
	///Fruit Skill
	/// </summary>
	private IEnumerator FruitSkill()
	{
		// Beside a running LOW skill the state stays that skill's, so it can still be cancelled.
		bool besideLowSkill = currentSkillPriority == SkillPriority.LOW;
		if(!besideLowSkill) CurrentSkillState("FT",SkillPriority.HIGH);
		fruitParticle.Play();
		playerScript.SetGravityFactor(-0.2f);
		playerScript.SetFatFactor(-2);
		yield return new WaitForSeconds(0.01f);//temp for stop unity bug
	
		if(!besideLowSkill) CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void ReviveSkill()
	{
		fruitParticle.Play();
		// Each "FH" pickup adds one egg, which ResurrectionSkills can later spend on a revive.
		GameData.EasterEggsNumber ++;
		gameMgr.SetEggNumber(GameData.EasterEggsNumber);
	}
	
	private void GoldCoinSkill()
	{
		candyMoonParticle.Play();
		GameData.GoldCoinNumber ++;
		gameMgr.SetGoldCoinNumber(GameData.GoldCoinNumber);
	}
		
	///<summary>
	///snickers Skill
	/// </summary>
	private IEnumerator SnickersObstacleSkill()
	{
		CurrentSkillState("SK",SkillPriority.LOWEST);
		if(dictObjects.ContainsKey(10))
		{
			dictObjects[10].SetActive(true);	
		}
		else
		{
			dictObjects.Add(10,ResourcesLoadInstantiate("Specialeffects/SnickersEffects"));	
			dictObjects[10].transform.parent = transform;	
		}
		if(dictObjects.ContainsKey(3))
		{
			dictObjects[3].SetActive(true);	
		}
		else
		{
			float origScale = transform.localScale.x;
			transform.localScale = Vector3.one;
			dictObjects.Add(3,ResourcesLoadInstantiate("Obstacles/Snickers_slow"));	
			dictObjects[3].transform.parent = transform;		
			transform.localScale = new Vector3(origScale,origScale,origScale);
		}
		// The obstacle slows the player: gravity factor 0.5, fat factor 5 and half the reverse
		// velocity, for 3 s.
		playerScript.SetGravityFactor(0.5f);	
		playerScript.SetFatFactor(5);
		playerScript.ReverseVelocity = 0.5f;
		yield return new WaitForSeconds(arraySkillTimes[6]);		
		playerScript.ReverseVelocity = 1;
		dictObjects[10].SetActive(false);
		dictObjects[3].SetActive(false);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelSnickersObstacleSkill()
	{
		// Each part is guarded separately, and the velocity and state are reset even if neither
		// object exists yet.
		if(dictObjects.ContainsKey(10))
		{
			dictObjects[10].SetActive(false);	
		}
		if(dictObjects.ContainsKey(3))
		{
			dictObjects[3].SetActive(false);	
		}
		StopCoroutine("SnickersObstacleSkill");
		playerScript.ReverseVelocity = 1;
		CurrentSkillState("null",SkillPriority.NONE);
	}
	private IEnumerator IceObstacleSkill()
	{
		CurrentSkillState("IC",SkillPriority.LOWEST);
		if(dictObjects.ContainsKey(9))
		{
			dictObjects[9].SetActive(true);	
		}
		else
		{
			dictObjects.Add(9,ResourcesLoadInstantiate("Specialeffects/IceEffects"));	
			dictObjects[9].transform.parent = transform;
		}
		// The obstacle skills apply a gravity factor on start and its negative on end or cancel:
		// +1 and -1 here, +1.5 and -1.5 for thorn, and +0.8 and -0.8 for the positive mushroom.
		playerScript.SetGravityFactor(1f);
		playerScript.ReverseVelocity = 0.5f;
		iceParticle.Play();
		playerScript.PlayerChangeColor(new Color(0.66f,0.8f,1f));
		
		yield return new WaitForSeconds(arraySkillTimes[7]);	
		dictObjects[9].SetActive(false);	
		iceParticle.Stop();
		playerScript.SetGravityFactor(-1f);
		playerScript.ReverseVelocity = 1;
		SendMessage("PlayerChangeColor",Color.white);
		playerScript.PlayerChangeColor(Color.white);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	
	private void CancelIceObstacleSkill()
	{
		if(dictObjects.ContainsKey(9))
		{
			dictObjects[9].SetActive(false);		
			playerScript.SetGravityFactor(-1f);
			playerScript.ReverseVelocity = 1;
			iceParticle.Stop();
			playerScript.PlayerChangeColor(Color.white);
			StopCoroutine("IceObstacleSkill");
			CurrentSkillState("null",SkillPriority.NONE);
		}
	}
	
	
	///<summary>
	///thorn Skill
	/// </summary>
	private IEnumerator ThornObstaclesSkill()
	{
		
		CurrentSkillState("TH",SkillPriority.LOWEST);
		if(dictObjects.ContainsKey(1))
		{
			dictObjects[1].SetActive(true);	
		}
		else
		{
			// Thorn_down is attached 9.2 units below the player, using the same scale reset as the
			// other child objects.
			float origScale = transform.localScale.x;
			transform.localScale =Vector3.one;

			dictObjects.Add(1, ResourcesLoadInstantiate("Obstacles/Thorn_down"));
			dictObjects[1].transform.parent = transform;	
			dictObjects[1].transform.localPosition = new Vector3(0f,-9.2f,0f);
			transform.localScale = new Vector3(origScale,origScale,origScale);
		}
		playerScript.SetGravityFactor(1.5f);
		yield return new WaitForSeconds(arraySkillTimes[10]);	
		playerScript.SetGravityFactor(-1.5f);
		dictObjects[1].SetActive(false);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelThornObstaclesSkill()
	{
		if(dictObjects.ContainsKey(1))
		{
			dictObjects[1].SetActive(false);	
			StopCoroutine("ThornObstaclesSkill");	
			playerScript.SetGravityFactor(-1.5f);
			CurrentSkillState("null",SkillPriority.NONE);
		}
	}
	
	
	///<summary>
	///Positive Mushroom mushroomsspeed up
	/// </summary>
	private IEnumerator Mushroom_poiObstaclesSkill()
	{
		// The scale is saved only when this skill is not already the current one, so an enlarged
		// scale is never stored as the original.
		if(currentSkillName != "MRP")
		{
			originalScale = transform.localScale;
		}	

		CurrentSkillState("MRP",SkillPriority.LOWEST);
		mushroom_poiParticle.Play();
		// Each start multiplies the current scale by 1.5, and the saved scale is restored at the
		// end.
		transform.localScale *= 1.5f;
		playerScript.SetGravityFactor(0.8f);
		
		mushroom_poiParticle.Play();
		yield return new WaitForSeconds(arraySkillTimes[9]);

		fruitParticle.Play();
		transform.localScale =originalScale;
		playerScript.SetGravityFactor(-0.8f);
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelMushroom_poiObstaclesSkill()
	{
			// No guard is needed here, because CancelPlayerSkill calls this only while the code is
			// "MRP", and originalScale was set when that state began.
			fruitParticle.Play();
			transform.localScale =originalScale;
			playerScript.SetGravityFactor(-0.8f);
			StopCoroutine("Mushroom_poiObstaclesSkill");	
			CurrentSkillState("null",SkillPriority.NONE);
	}
	
	///<summary>
	///Negative Mushroom skill
	/// </summary>
	private IEnumerator Mushroom_revObstaclesSkill()
	{
		CurrentSkillState("MR",SkillPriority.LOWEST);
		if(dictObjects.ContainsKey(11))
		{
			dictObjects[11].SetActive(true);	
		}
		else
		{
			float origScale = transform.localScale.x;
			transform.localScale =Vector3.one;
			dictObjects.Add(11,ResourcesLoadInstantiate("Obstacles/Dizzy"));	
			dictObjects[11].transform.parent = transform;
			transform.localScale = new Vector3(origScale,origScale,origScale);
		}
		// A ReverseVelocity of -1 inverts the player's movement for 4 s; other skills use 0.5 to
		// slow the player.
		playerScript.ReverseVelocity = -1;
		playerScript.PlayerChangeColor(new Color(0.81f,0.38f,1f));
		
		yield return new WaitForSeconds(arraySkillTimes[8]);	
		playerScript.PlayerChangeColor(Color.white);
		dictObjects[11].SetActive(false);
		playerScript.ReverseVelocity = 1;
		CurrentSkillState("null",SkillPriority.NONE);
	}
	
	private void CancelMushroom_revObstaclesSkill()
	{
		if(dictObjects.ContainsKey(11))
		{
			dictObjects[11].SetActive(false);
			playerScript.PlayerChangeColor(Color.white);
			playerScript.ReverseVelocity = 1;		
			StopCoroutine("Mushroom_revObstaclesSkill");	
			CurrentSkillState("null",SkillPriority.NONE);
		}
	}
	
	
	
	///<summary>
	///Clip Skill
	/// </summary>
	private IEnumerator ClipSkill()
	{
		CancelPlayerSkill(currentSkillName);//cancel current skill
		mushroom_poiParticle.Play();//mushroom appear
		PlayerMoveController(stepSpeed,gravity,false);
		yield return new WaitForSeconds(0.2f);
		// The push runs 0.2 s after the bounce. ClipSkill is started by reference and leaves the
		// skill state unchanged, so nothing can stop it by name.
		PlayerMoveController(-gameMgr.CameraSpeed - 10,0,true);//push player out of the screen.
		
	}
	
	
	//For instantiating prefab
	private GameObject ResourcesLoadInstantiate(string gameobjectPath)
	{
		// Instantiated at the player's position with no rotation. Callers set the parent and
		// offsets afterwards.
		return Instantiate(Resources.Load(gameobjectPath,typeof(GameObject)),transform.position,Quaternion.identity) as GameObject;
	}
	
	///<summary>
	///Cancel player skill
	/// </summary>
	private void CancelPlayerSkill(string skillname)
	{
		// Codes with no case, such as "SC", "FT" and "MT", reach the default and cancel nothing;
		// the jelly has its own cancel method.
		if(skillname == "null")return;
		switch(skillname)
		{
			case "SK" : CancelSnickersObstacleSkill();break; 
			case "IC" : CancelIceObstacleSkill();break; 
			case "MR" : CancelMushroom_revObstaclesSkill();break;
			case "MRP" : CancelMushroom_poiObstaclesSkill();break;
			case "TH" : CancelThornObstaclesSkill();break;
			case "WM" : CancelWindMillSkill();break;
			case "PT" : CancelPitayaSkill();break;
			case "MC" : CancelMagnetCandySkill();break;
			case "BG" : CancelBubbleGum();break;
			default:break;
		}
	}
	
	///<summary>
	///Set skill priority
	/// </summary>
	private bool AdjustPriority(SkillPriority futurePriority)
	{
		if(futurePriority == SkillPriority.HIGH && currentSkillPriority == SkillPriority.LOW)
		{
			return true;		
		}
		// A jelly platform is never cancelled here; it is replaced only through
		// CancelJellyGreenSafe in the "JG" pickup.
		if(currentSkillName != "SC")
		{
		CancelPlayerSkill(currentSkillName);	
		}	
		
		return true;		
	}

	///<summary>
	///Level End Handler
	/// </summary>
	public void LevelEnd()
	{
		
		// Requires a TweenPosition on this object. The tween moves the player 50 units straight
		// down from where it stands.
		TweenPosition tp = transform.GetComponent<TweenPosition>();
		Vector3 pos =  transform.position;
		tp.from = pos;
		tp.to = new Vector3(pos.x,pos.y - 50,pos.z);
		tp.PlayForward();
		
		gameMgr.PassLevelHandler();
		// Turning off the sphere collider stops further pickups and hits during the exit.
		transform.GetComponent<SphereCollider>().enabled = false;
		if(dictObjects.ContainsKey(12))
		{
			Destroy(dictObjects[12]);
		}
	}
	
	/// <summary>
	/// Hide all skill objects
	/// </summary>
	private void HideAllSkillObjs()
	{
		// Hides every cached object, including the level-end effect under key 12.
		foreach(GameObject obj in dictObjects.Values)
		{
			obj.SetActive(false);
		}
	}
	
	public void LevelEndHandler()
	{
		if(currentSkillName != "null")
		{

			CancelPlayerSkill(currentSkillName);	
			HideAllSkillObjs();

		}
		string endPath = "Props/";
		// Ten levels per theme: levels 1–10 give EndIce and 11–20 give EndSea. Example: level 25
		// gives (25−1)/10 = 2, so EndStarry; levels 31–40 give EndSweet. Levels past 40 leave the
		// path as "Props/" alone.
		switch((Global.currentLevelNum-1)/10)
		{
			case 0: endPath += "EndIce";break;
			case 1: endPath += "EndSea";break;
			case 2: endPath += "EndStarry";break;
			case 3: endPath += "EndSweet";break;
			default:break;
		}
		GameObject levelEndMark = Instantiate(Resources.Load(endPath),Vector3.one,Quaternion.identity) as GameObject;
		levelEndMark.transform.parent = cameraAnchorBottom;
		levelEndMark.transform.localPosition = new Vector3(0,1,0);
		levelEndMark.transform.localScale = new Vector3(0.37f,0.37f,1);
		// Dictionary.Add throws if key 12 is already present, so this expects to run once per
		// level.
		dictObjects.Add(12,ResourcesLoadInstantiate("Specialeffects/PassedEffects"));
		dictObjects[12].transform.parent = transform;
		dictObjects[12].transform.localPosition = new Vector3(0,-1.5f,-5);
		
		Global.isJumpLock = true;
		Global.isIgnoreJP = true;
		// The player is pushed down at 3 more than the camera speed, with zero gravity, while
		// jumps and jump pads are locked.
		PlayerMoveController(-gameMgr.CameraSpeed - 3,0,true);			
	
	}
	
	
	///<summary>
	///resurrection Skill
	/// </summary>
	public void Revive(int revive_type = 0)
	{
		// Coroutines cannot start on an inactive GameObject, so the player is reactivated before
		// the revive coroutine begins.
		gameObject.SetActive(true);
		StartCoroutine(ResurrectionSkills(revive_type));
	}

	///<summary>
	///Set the effect of Player
	/// </summary>
	public void PlayerMoveController(float jumpspeed, float gravity, bool weightless = false)
	{
		// The parameter gravity hides the field of the same name; the value passed in is the one
		// used.
		playerScript.SetJumpSpeed(jumpspeed);
		playerScript.SetGravity(gravity,weightless);
	}
	
	///<summary>
	///Cancel the current skill
	/// </summary>
	public void CancelCurrentSkill()
	{
		if(currentSkillName != "null")
		{
			// Public entry so other objects can end the running skill; "null" means nothing is
			// running.
			CancelPlayerSkill(currentSkillName);		
		}
	
	}
	
	///<summary>
	///processing the event from scene
	/// </summary>
	public void SceneCallSkillFunction(GameObject gameobj)
	{
		// Stays -1 when the tag matches no case, or when a jump pad is ignored during bubble gum
		// or level end.
		int soundIndex = -1;
		string gameobjTag = gameobj.tag;
		if(gameobjTag.IndexOf("Candy")!=-1)
		{
			soundIndex = 2; 
			// Substring(5) strips the five-letter prefix ("Candy", "Skill" or "Fence"), so these
			// tags must begin with that prefix. Example: "SkillPT" yields "PT", and "FenceICE"
			// yields "ICE".
			if(gameobjTag.Substring(5) == "Normal")
			{
				CircularMoonCandySkill(0.1f);
				// Candy changes the global count by +1 for normal candy and +2 for other candy;
				// the other pickups below adjust it too (gold -1, FT -2, MN -3, SNK +5).
				Global.eatCandyNum ++;
			}
			else {
				CircularMoonCandySkill(0.2f);
				Global.eatCandyNum +=2;
			}
			
			// The first candy ever eaten shows a tutorial tip once; the flag is persisted through
			// GameData.
			if(GameData.IsFirstPlay)
			{
				GameData.IsFirstPlay = false;
				gameMgr.ShowTeachTips("TeachTextures/CP");
			}
		}
		else if(gameobjTag.IndexOf("Gold")!=-1)
		{
			soundIndex = 21;
			GoldCoinSkill();
			Global.eatCandyNum --;
			// The coin object is told it was collected through SendMessage, which needs a receiver
			// on that object.
			gameobj.SendMessage("CollectCoin");
			if(!GameData.IsShowCoinTip)
			{
				GameData.IsShowCoinTip = true;
				gameMgr.ShowTeachTips("TeachTextures/GP");
			}
		}
		else if(gameobjTag.IndexOf("Jump")!=-1)
		{
			if(!Global.isIgnoreJP)
			{
				soundIndex = 17;
				JumpPlatformSkill(gameobj);
			}
		}
		else if(gameobjTag.IndexOf("Skill")!=-1)
		{
			switch(gameobjTag.Substring(5))
			{
				case "FT" :
					soundIndex = 5;				
					Global.eatCandyNum -=2;
					if(AdjustPriority(SkillPriority.HIGH))
					{
						StartCoroutine("FruitSkill");
					}
					break;
				case "MN" :
					soundIndex = 5;					
					Global.eatCandyNum -=3;
					if(AdjustPriority(SkillPriority.HIGH))
					{
						StartCoroutine("MiniSkill");
					}
					break;
				case "WM" :
					soundIndex = 2;				
					if(AdjustPriority(SkillPriority.LOW))
					{
						StartCoroutine("WindMillSkill");
					}
					break;
				case "BG" :
					soundIndex = 2;				
					if(AdjustPriority(SkillPriority.LOW))
					{
						StartCoroutine("BubbleGumSkill");
					}
					break;
				case "JG" :
					soundIndex = 2;				
					if(AdjustPriority(SkillPriority.LOW))
					{
						// Resets any existing platform before a new one is placed, because
						// AdjustPriority never cancels an active "SC".
						CancelJellyGreenSafe();					
						StartCoroutine(InstantiateJellyGreenSafe());
					}
					break;
				case "MC" :
					soundIndex = 2;				
					if(AdjustPriority(SkillPriority.LOW))
					{
						StartCoroutine("MagnetCandySkill");
					}
					break;
				case "SC" :
					soundIndex = 4;					
					// Touching the platform itself only bounces the player and does not change the
					// skill state.
					JellyGreenSafeAnimation();
					break;
				case "PT" : 
					soundIndex = 5;				
					if(AdjustPriority(SkillPriority.HIGHEST))
					{
						StartCoroutine("PitayaSkill");
					}
					break;
				case "FH" :
					soundIndex = 5;	
					ReviveSkill();
					break;
				default:break;
			}			
		}
		else if(gameobjTag.IndexOf("Fence")!=-1)
		{	
			switch(gameobjTag.Substring(5))
			{
				case "ICE" :
					soundIndex = 9;				
					if(AdjustPriority(SkillPriority.LOWEST))
					{
						StartCoroutine("IceObstacleSkill");
					}
					break;
				case "SNK" :
					soundIndex = 10;				
					Global.eatCandyNum +=5;
					if(AdjustPriority(SkillPriority.LOWEST))
					{
						StartCoroutine("SnickersObstacleSkill");
					}
					break;
				case "MRP" :
					soundIndex = 13;				
					if(AdjustPriority(SkillPriority.LOWEST))
					{
						StartCoroutine("Mushroom_poiObstaclesSkill");
					}
					break;
				case "MRR" :
					soundIndex = 14;				
					if(AdjustPriority(SkillPriority.LOWEST))
					{
						StartCoroutine("Mushroom_revObstaclesSkill");
					}
					break;
				case "THO" :
					soundIndex = 11;				
					if(AdjustPriority(SkillPriority.LOWEST))
					{
						StartCoroutine("ThornObstaclesSkill");
					}
					break;
				case "CLP" :
					soundIndex = 24;
					// Started by reference rather than by name, unlike the other obstacles, and
					// with no priority check.
					StartCoroutine(ClipSkill());					
					break;
				default:break;
			}
		}
		gameAudioMgr.PlayOneShot(soundIndex);
	}
}
