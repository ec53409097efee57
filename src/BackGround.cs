/*
 * Picks a background texture by the current level's chapter on Awake, then scrolls it upward each
 * frame unless the player is dead, the game is paused or play is not yet ready.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {
	
	public Texture2D[] backGroundTextures;
	
	public Transform backGround;
	public MeshRenderer mesh;
	private float bgMoveSpeed = 0.28f;
	void Awake() {
		InitBackground();
	}
	
	// Update is called once per frame
	void Update () {
		if ( Global.isDead || Global.isPause || !Global.isReady)
			return;
		
		//the next
		backGround.Translate(Vector3.up * bgMoveSpeed * Time.smoothDeltaTime);
	}
	private void InitBackground() {
		// Ten levels share one texture: levels 1 to 10 give index 0, and level 35 gives (35-1)/10
		// = 3.
		int index = (Global.currentLevelNum - 1) / 10; //0,1,2,3
		mesh.material.mainTexture = backGroundTextures[index];
		mesh.transform.localScale = new Vector3(8.5f, 1, 40);
		mesh.transform.localPosition = new Vector3(0, -13.0f, 0);
	}
}
