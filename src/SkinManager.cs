/*
 * Sets up the player's hat, wings and staff from the equipped hat and wing numbers and keeps the
 * hat matched to the player's fat or normal form. Awake fills the position tables and sprite id
 * dictionaries, so it must have run before InitSkin; Player calls InitSkin from its Start. Hat 0
 * means no hat, and every hat method then does nothing. Hats 1 to 5 have a normal and a fat sprite
 * and position; wings 0 to 5 have one sprite and position pair each.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 皮肤管理器 - 管理皮肤相关操作
/// </summary>
public class SkinManager : MonoBehaviour
{
	public Transform hatTrans;
	public Transform leftWingTrans;
	public Transform rightWingTrans;
	public Transform staffTrans;

	private tk2dSprite hatSprite;
	private tk2dSprite leftWingSprite;
	private tk2dSprite rightWingSprite;

	/// <summary>
	/// Positions are indexed by skin number: hats use slots 0 to 4 for normal and 5 to 9 for fat,
	/// wings use their number directly.
	/// </summary>
	private Vector3[] hatPosArray;
	private Vector3[] leftWingPosArray;
	private Vector3[] rightWingPosArray;

	private int hatIndex;
	private int wingIndex;

	private Dictionary<int, int> hatIndexIDDict = new Dictionary<int, int>();  //帽子ID字典
	private Dictionary<int, int> hathatIndexIDDict = new Dictionary<int, int>();  //帽子ID字典

	private Dictionary<int, int> wingIndexIDDict = new Dictionary<int, int>();  //翅膀ID字典

	void Awake()
	{
		hatPosArray = new Vector3[10]{new Vector3(0.055F, 0.03F, -0.02F), 
									new Vector3(0.04F, 0.32F, -0.02F), 
									new Vector3(0.045F, 0.46F, -0.02F),
									new Vector3(0.030F, 0.25F, -0.02F), 
									new Vector3(0.05F, 0.025F, -0.02F),									
									new Vector3(0.025F, 0.048F, -0.02F),
									new Vector3(0.040F, 0.35F, -0.02F ), 
									new Vector3(0.035F, 0.5F, -0.02F),
									new Vector3(0.026F, 0.28F, -0.02F),
									new Vector3(0f, 0.02f, -0.02f)
		
								};
		
		leftWingPosArray = new Vector3[6]{ new Vector3 (-0.58f, 0.14f, 0.1f), 
									new Vector3 (-0.8f, 0.14f, 0.1f), 
								    new Vector3 (-0.95f, 0.3f, 0.1f), 
									new Vector3 (-0.6f, 0.14f, 0.1f),
									new Vector3 (-0.58f, 0.14f, 0.1f), 
									new Vector3 (-0.6f, 0.14f, 0.1f)
											 };
		
		rightWingPosArray = new Vector3[6]{ new Vector3 (0.58f, 0.14f, 0.1f),
								 new Vector3 (0.8f, 0.14f, 0.1f),
								 new Vector3 (1, 0.3f, 0.1f),
								 new Vector3 (0.65f, 0.14f, 0.1f),
								 new Vector3 (0.62f, 0.14f, 0.1f),
								 new Vector3 (0.65f, 0.14f, 0.1f)
						 };
		// Normal-form hat sprite ids for hats 1 to 5.
		hatIndexIDDict.Add (1, 11); 		hatIndexIDDict.Add (2, 18); 	
		hatIndexIDDict.Add (3, 1); 			hatIndexIDDict.Add (4, 5);
		hatIndexIDDict.Add (5, 13);
		
		// Fat-form hat sprite ids for the same hat numbers.
		hathatIndexIDDict.Add(1, 8); hathatIndexIDDict.Add(2, 18);
		hathatIndexIDDict.Add(3, 14); hathatIndexIDDict.Add(4, 16);
		hathatIndexIDDict.Add(5, 17);

		// Wing sprite ids for wings 0 to 5, shared by the left and right wing.
		wingIndexIDDict.Add (0, 22);  		wingIndexIDDict.Add (1, 88);	
		wingIndexIDDict.Add (2, 92);  		wingIndexIDDict.Add (3, 24);
		wingIndexIDDict.Add (4, 93);  		wingIndexIDDict.Add (5, 89);

		hatSprite = hatTrans.GetComponent<tk2dSprite> ();
		leftWingSprite = leftWingTrans.GetComponent<tk2dSprite> ();
		rightWingSprite = rightWingTrans.GetComponent<tk2dSprite> ();

	}

	/// <summary>
	/// 初始化皮肤
	/// </summary>
	public void InitSkin(int hat_index = 0, int wing_index = 0) {
		
		hatIndex = hat_index;
		wingIndex = wing_index;

		// Hat 0 hides the hat object and goes straight on to the wings.
		if (hatIndex == 0) {
			hatTrans.gameObject.SetActive (false);
		} else {
			// A hat number outside 1 to 5 logs an error and returns before any wing setup, leaving
			// the wings as they were.
			if (hatIndexIDDict.ContainsKey (hatIndex)) {
				hatTrans.gameObject.SetActive (true);
				hatSprite.spriteId = hatIndexIDDict [hatIndex];
				hatTrans.localPosition = hatPosArray [hatIndex - 1];
			} else {
				Debug.LogError ("Can't have index fat, wrong index: " + hatIndex);
				return;
			}
		}
		// A wing number outside 0 to 5 logs an error and leaves the wings unchanged.
		if (wingIndexIDDict.ContainsKey (wingIndex)) {
			leftWingSprite.spriteId = wingIndexIDDict [wingIndex];
			rightWingSprite.spriteId = wingIndexIDDict [wingIndex];
			leftWingTrans.localPosition = leftWingPosArray [wingIndex];
			rightWingTrans.localPosition = rightWingPosArray [wingIndex];

			// Only wing 5 shows the staff; every other wing hides it.
			if (wingIndex == 5) {
				staffTrans.gameObject.SetActive (true);
			} else {
				staffTrans.gameObject.SetActive (false);
			}

		} else {
			Debug.LogError ("Can't have index wing, wrong index: " + wingIndex);
			return;
		}
	}

	/// <summary>
	/// 切换皮肤状态
	/// </summary>
	/// <param name="is_fat_status">玩家是否为胖猫状态.</param>
	public void SwitchSkinStatus(bool is_fat_status) {
		// With no hat there is nothing to swap.
		if (hatIndex == 0)
			return;
		if (is_fat_status)
		{
			hatSprite.spriteId = hathatIndexIDDict [hatIndex];
			// Fat positions sit five slots after the normal ones: hat 2 uses slot 6 when fat and
			// slot 1 when normal.
			hatTrans.localPosition = hatPosArray [hatIndex + 4];
		}
		else {
			hatSprite.spriteId = hatIndexIDDict [hatIndex];
			hatTrans.localPosition = hatPosArray [hatIndex - 1];
		}
	}

	/// <summary>
	/// 设置帽子活跃状态
	/// </summary>
	/// <param name="is_active">If set to <c>true</c> is active.</param>
	public void SetSkinActive(bool is_active) {
		if (hatIndex == 0)
			return;

		// Only the hat is hidden or shown; wings and staff stay as they are.
		hatTrans.gameObject.SetActive (is_active);
	}

	/// <summary>
	/// 改变皮肤的颜色
	/// </summary>
	/// <param name="c">Color</param>
	public void ChangeSkinColor(Color c) {
		// The hat is tinted even when hidden; the staff keeps its own colour.
		hatSprite.color = c;
		leftWingSprite.color = c;
		rightWingSprite.color = c;
	}
}
