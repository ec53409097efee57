/*
 * Moves the object along its own up axis at speed units per second, scaled by frame time.
 */
using UnityEngine;

public class ClipMove : MonoBehaviour
{
		public float speed = 2.0f ;

		void Update ()
		{
				transform.Translate (Vector3.up * Time.deltaTime * speed) ;
		}
}
