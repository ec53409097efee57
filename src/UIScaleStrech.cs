/*
 * Scales the object once on Awake so a 480 by 800 UI layout fits the screen's aspect ratio.
 */
using UnityEngine;

public class UIScaleStrech : MonoBehaviour
{

		private float cameraWidth ;
		//UI规定的分辨率
		public int manualWidth = 480;
		public int manualHeight = 800;
		public bool runOnlyOnce = true;

		void Awake ()
		{
				ScaleStrechSelf ();
		}

		void ScaleStrechSelf ()
		{
				// Effective width at the design height: 720 by 1280 gives 800·720/1280 = 450, so
				// the scale is multiplied by 450/480 = 0.9375. The 1f makes the division float.
				cameraWidth = manualHeight * Screen.width * 1f / Screen.height;
				transform.localScale *= cameraWidth / manualWidth;

				if (runOnlyOnce) {
						enabled = false;
				}
		}
}
