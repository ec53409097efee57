using UnityEngine;

public class PlatformScript : MonoBehaviour {
	
	private Transform myLowestPosition;
	private Transform cameraAnchorTop;

	// Use this for initialization
	void Start () {
		cameraAnchorTop = GameObject.FindWithTag ("CameraAnchorTop").transform;

		myLowestPosition = transform.FindChild ("TheLowestPosition");
	}
	
	// Update is called once per frame
	void Update () {
		if (myLowestPosition.position.y > cameraAnchorTop.position.y)
			gameObject.SetActive(false);
	}
}
