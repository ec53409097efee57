using UnityEngine;

/// <summary>
/// 螺旋滚动
/// </summary>
public class HelixAnim : MonoBehaviour {
	/// <summary>
	/// 旋转速度.
	/// </summary>
	public float speed = 10.0f;

	/// <summary>
	/// 面向.
	/// -1表示逆时针旋转
	/// 1表示顺时针旋转
	/// </summary>
	public float direction = 1;

	void Update () {
		// Degrees per second times direction. For example, speed 10 with direction -1 turns 10
		// degrees per second the other way.
		float angle = (Time.deltaTime * speed * direction);
		transform.Rotate (Vector3.forward * angle, Space.Self);
	}

}
