/*
 * Drives two kinds of special platform, picked by the object's tag. A "SkillSC" object is kept
 * following the player's x position and held in view below the camera each frame. Any other tag
 * marks a jump platform: JumpPlatformSkillMethod plays its animation and then runs the blue or red
 * effect. Both effects count hits in hitCount: blue squashes then removes the platform, red spawns
 * candy and then replaces itself with one.
 */
using UnityEngine;

/// <summary>
/// 跳转平台的特殊技能
/// 1：蓝色图标技能
/// 2：红色图标技能
/// </summary>
public class JellyGreen : MonoBehaviour
{	
	private Transform cameraobject;
	private Transform playerobject;
	private Vector3 jellyGreenPosition;
	private Collider boxCollider;
	private tk2dSpriteAnimator animator;
	private tk2dSprite sprite;
	private int hitCount = 0;
	private string platformTag;
	/// <summary>
	/// True only for "SkillSC" objects; Update does its per-frame repositioning only while this is
	/// true.
	/// </summary>
	private bool isjellyGreen = true;
	private string[] circularCandy;
	private ParticleSystem particleBlue;

	void Start(){
		platformTag = this.tag;
		cameraobject = GameObject.FindWithTag("MainCamera").transform;
		playerobject = GameObject.FindWithTag ("Player").transform;
		// Only jump platforms fetch the animator, sprite, collider and candy names, so the skill
		// methods below depend on a tag other than "SkillSC".
		if (platformTag == "SkillSC") {
			//修改出现位置
			jellyGreenPosition=new Vector3(0,0,-0.5f);
		} else {
			//修改技能
            isjellyGreen = false;
			animator = this.GetComponent<tk2dSpriteAnimator>();
			sprite = this.GetComponent<tk2dSprite>();
			boxCollider = this.collider;

			// Prefab names under Resources/CircularMoonCandy; Random.Range(0,5) on ints returns 0
			// to 4, so each name can be picked.
			circularCandy = new string[] {"CircularCandy_1","CircularCandy_2","CircularCandy_3","CircularCandy_4","CircularCandy_5"};
			if(platformTag == "JumpPlatformBlue")
				particleBlue = this.GetComponentInChildren<ParticleSystem>();
		}
	}

    void Update()
    {
		if (isjellyGreen) {
			//保证果冻在画面中
			KeepInView ();
		}
    }

	/// <summary>
	///保证果冻在画面中
	/// </summary>
	void KeepInView(){
		// The x always follows the player; the y keeps its last value until the check below
		// changes it.
		if (jellyGreenPosition.x != playerobject.position.x) {
			jellyGreenPosition.x = playerobject.position.x;
		}
		// Once the object is more than 2 units below the camera it is held at 5 below the camera,
		// and since that keeps the check true it then tracks the camera's height.
		if((this.transform.position.y+2) < cameraobject.position.y){
			jellyGreenPosition.y = cameraobject.position.y-5;
		}
		if(this.transform.position != jellyGreenPosition){
			this.transform.position=jellyGreenPosition;
		}
	}
    /// <summary>
    /// 跳台技能
    /// </summary>
    void JumpPlatformSkillMethod()
    {
        // The animation plays for any jump platform, even one whose tag matches neither colour.
        PlayAnimation();

        //蓝色技能
        if (platformTag == "JumpPlatformBlue")
            BlueSkill();
        //红色技能
        else if (platformTag == "JumpPlatformRed")
            RedSkill();
    }

    private void BlueSkill()
    {
		// Needs the child ParticleSystem that Start only looks up for "JumpPlatformBlue".
		particleBlue.Play ();

		// First hit halves the sprite's height; second hit flattens it to zero height and turns
		// off its collider and this script.
		if (hitCount == 0) {
			sprite.scale = new Vector3(1, 0.5f, 1);
			hitCount++;
		} else if (hitCount == 1) {
			sprite.scale = new Vector3(1, 0.0f, 1);
			boxCollider.enabled = false;
			this.enabled = false;
		} 
    }

    private void RedSkill()
    {
		GameObject go = null;
		GameObject particle = null;
		// First hit drops a random candy 3 local units toward x = 0, on the opposite side from the
		// platform's sign, so it lands toward the middle.
		if (hitCount == 0) {
			go = Instantiate (Resources.Load ("CircularMoonCandy/" + circularCandy[Random.Range(0,5)])) as GameObject;
			go.transform.parent = this.transform.parent;
			if(this.transform.localPosition.x < 0){
				go.transform.localPosition = new Vector3(this.transform.localPosition.x+3,this.transform.localPosition.y,this.transform.localPosition.z);
			}else{
				go.transform.localPosition = new Vector3(this.transform.localPosition.x-3,this.transform.localPosition.y,this.transform.localPosition.z);
			}
			hitCount++;
		} else {
			// Any later hit puts a candy where the platform was and hides the platform.
			go = Instantiate (Resources.Load ("CircularMoonCandy/" + circularCandy[Random.Range(0,5)])) as GameObject;
			go.transform.parent = this.transform.parent;
			go.transform.localPosition = this.transform.localPosition;
			this.gameObject.SetActive(false);
		}

		// In both cases a red particle effect is placed on the new candy and parented to it, so it
		// moves and goes away with it.
		particle = Instantiate (Resources.Load ("Specialeffects/JumpRedParticle"), go.transform.position, Quaternion.identity) as GameObject;
		particle.transform.parent = go.transform;

    }



	/// <summary>
	/// 播放动画
	/// </summary>
	void PlayAnimation(){
		animator.Play();
	}
}
