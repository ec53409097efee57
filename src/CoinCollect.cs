/*
 * Flies a collected coin to the coin counter spot. Start finds the counter and the top camera
 * anchor by tag and caches the tweens. CollectCoin reparents the coin under the anchor, aims the
 * position and scale tweens from the coin's current values to the counter's, plays them, and
 * destroys the coin when the position tween finishes.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
		private TweenPosition tweenPos ;
		private TweenScale tweenScale ;
		private TweenRotation tweenRot ;
		private Transform tranCoin ;
		private Transform cameraTopAnchor ;
		
		void Start ()
		{
				tranCoin = GameObject.FindWithTag ("CoinPos").transform ;
				cameraTopAnchor = GameObject.FindWithTag ("CameraAnchorTop").transform ;

				tweenPos = transform.GetComponent<TweenPosition> () ;
				tweenScale = transform.GetComponent<TweenScale> () ;
				tweenRot = transform.GetComponent<TweenRotation> () ;
		}

		#region 金币的分配
		/// <summary>
		/// 收集金币
		/// </summary>
		private void CollectCoin ()
		{
				// The collider is turned off first so the coin no longer receives collisions while
				// it flies.
				collider.enabled = false ;
				// Reparenting keeps the world position, so the localPosition read next is already
				// relative to the anchor and the flight moves along with the camera.
				transform.parent = cameraTopAnchor ;
				//偏移参数配置
				tweenPos.from = transform.localPosition ;
				tweenPos.to = tranCoin.localPosition ;
				tweenPos.duration = 0.5f ;
				tweenPos.style = UITweener.Style.Once;
				tweenPos.method = UITweener.Method.EaseOut ;

				//缩放
				tweenScale.from = transform.localScale ;
				tweenScale.to = tranCoin.localScale ;
				tweenScale.duration = 0.5f ;

				//如果有自旋Tween旋转则取消
				if (tweenRot != null) {
						tweenRot.enabled = false ;
				}

				EventDelegate.Add (tweenPos.onFinished, () => {
						//飞翔动画播放完毕后销毁金币
						Destroy (gameObject) ;
				}) ;
				//播放金币收集动画
				tweenPos.PlayForward () ;
				tweenScale.PlayForward () ;
		}
		#endregion
}
