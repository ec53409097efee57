/*
 * Replays the start button's sprite animation every spaceTime seconds: a timer counts down by
 * frame time and, on reaching zero, resets the animation and starts over.
 */
using UnityEngine;

public class StartBtnAnim : MonoBehaviour
{
		private UISpriteAnimation blinkAnimation ;
		private float clocker ;
		public float spaceTime = 5f ;
		
		void Start ()
		{
				blinkAnimation = transform.GetComponent<UISpriteAnimation> () ;
				clocker = spaceTime ;
		}

		void Update ()
		{
				if (clocker > 0) {
						clocker -= Time.deltaTime ;
				} else {
						blinkAnimation.Reset () ;
						clocker = spaceTime ;
				}
		}
}
