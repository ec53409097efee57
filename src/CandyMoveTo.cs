/*
 * Flies the object in a straight line toward a stored world position once StartMoveToTarget has
 * run. That method stores the target, sets the moving flag and turns off position and rotation
 * tweens on the object and its parent. Update then steps the object each frame until it is more
 * than 0.5 below the target's height.
 */
using UnityEngine;

public class CandyMoveTo : MonoBehaviour
{
		private bool ismoveto ;
		private Vector3 targetPos ;

		void Update ()
		{
				if (ismoveto) {
						MoveToTarget () ;
				}
		}

		private void StartMoveToTarget (Vector3 target_pos)
		{
				ismoveto = true ;
				targetPos = target_pos ;
				// A running tween would keep rewriting the transform and fight the manual steps,
				// so each one found is switched off and a missing one is skipped; transform.parent
				// has to exist for the first lookup.
				TweenRotation tweenRotParent = transform.parent.GetComponent<TweenRotation> () ;
				TweenPosition tweenPos = transform.GetComponent<TweenPosition> () ;
				TweenRotation tweenRot = transform.GetComponent<TweenRotation> () ;
				if (tweenPos != null) {
						tweenPos.enabled = false ;
				}
				if (tweenRot != null) {
						tweenRot.enabled = false ;
				}
				if (tweenRotParent != null) {
						tweenRotParent.enabled = false ;
				}
		}

		private void MoveToTarget ()
		{
				//结束条件为比目标高度低0.5
				if (ismoveto) {
						//移动结束条件
						if (transform.position.y + 0.5f < targetPos.y) {
								ismoveto = false ;
								return ;
						}
				}
				Vector3 normal = (targetPos - transform.position).normalized * Time.smoothDeltaTime ;
				// Moves about 20 units per second toward the target, in world space, so a rotated
				// object keeps to the direct line.
				transform.Translate (normal * 20, Space.World) ;
		}
}
