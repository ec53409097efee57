/*
 * Warns of an obstacle that is still below view. Start spawns the alarm prefab under the bottom
 * camera's parent at the obstacle's x, and plays a quiet sound on it when audio volume is 1.
 * Update destroys the alarm once the obstacle climbs near the camera.
 */
using UnityEngine;

public class ObstaclesAlarm : MonoBehaviour
{
		private Transform cameraBottom ;
		private Transform myTransform ;
		private Transform cameraBottomParent ;
		private GameObject obstacleAlarm ;
		
		void Start ()
		{
				myTransform = transform ;
				cameraBottom = GameObject.FindWithTag ("CameraBottom").transform ;
				cameraBottomParent = cameraBottom.parent ;
				obstacleAlarm = Instantiate (Resources.Load ("Obstacles/ObstacleAlarm")) as GameObject ;
				obstacleAlarm.transform.parent = cameraBottomParent ;
				// A local y of 1 under the camera's parent keeps the alarm at a fixed height on
				// screen, while the obstacle's world x places it horizontally.
				obstacleAlarm.transform.localPosition = new Vector3 (myTransform.position.x, 1, 0) ;

				if (GameData.AudioVolume == 1.0f) {
						GameAudioManager audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<GameAudioManager> () ;
						AudioSource audioSrc = obstacleAlarm.AddComponent<AudioSource> () ;
						audioSrc.clip = audioMgr.skillClips [1] ;
						audioSrc.volume = 0.2f ;
						audioSrc.Play () ;
				}
		}

		void Update ()
		{
				//障碍物高度高于cameraBottom父节点的y-5时销毁告示
				if (obstacleAlarm && (myTransform.position.y > cameraBottomParent.position.y - 5)) {
						// With the parent at y 100, the alarm is removed once the obstacle passes
						// y 95; the check on obstacleAlarm stops Destroy from being called again
						// after it is gone.
						Destroy (obstacleAlarm) ;
				}
		}
}
