/*
 * Gives the obstacle a looping sound, picked from the audio manager's skill clips by clipIndex and
 * pitched up slightly, but only when the stored audio volume is exactly 1.
 */
using UnityEngine;

public class ObstacleAudio : MonoBehaviour
{
		public int clipIndex = 25 ;

		void Start ()
		{
				if (GameData.AudioVolume == 1.0f) {
						AudioSource audioSrc = gameObject.AddComponent<AudioSource> () ;
						GameAudioManager audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<GameAudioManager> () ;
						audioSrc.clip = audioMgr.skillClips [clipIndex] ;
						audioSrc.pitch = 1.15f ;
						audioSrc.loop = true ;
						audioSrc.minDistance = 2.0f ;
						audioSrc.Play () ;
				}
		}
}
