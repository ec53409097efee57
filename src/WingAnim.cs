using UnityEngine;

public class WingAnim : MonoBehaviour {
	/// <summary>
	/// 最小角度
	/// </summary>
	public float minAngle = -8.0f;
	/// <summary>
	/// 最大角度
	/// </summary>
	public float maxAngle = 8.0f;
	/// <summary>
	/// 旋转速度
	/// </summary>
	public float speed = 200f;
	/// <summary>
	/// 顺时针为1， 逆时针为-1
	/// </summary>
	/// <value>The angle direction.</value>
	public float angleDirection = -1;
	/// <summary>
	/// 当前旋转角度
	/// </summary>
	public float currentAngle = -10;

	void Update () {
		//得到旋转角度
		float angle = (Time.deltaTime * speed * angleDirection);
		// The angle is tracked here, not read back from the transform. The direction flips only
		// after a bound is passed, so the swing can overshoot by one frame's step. Player sets
		// speed to 800 when flying and 100 otherwise.
		currentAngle += angle;
		
		//判断是否超出范围
		if (currentAngle > maxAngle) {
			angleDirection = -1;
		}
		if (currentAngle < minAngle) {
			angleDirection = 1;
		}
		//旋转
		transform.Rotate (Vector3.forward * angle, Space.Self);
	}
}
