/*
 * Pages through tutorial pictures with two arrows. Each click plays a sound, moves the page index
 * by one within the 17 names, loads the matching texture from TeachTextures, and updates which
 * arrows show. Paging starts at index 0 with the left arrow hidden.
 */
using UnityEngine;

public class TeachTipsControl : MonoBehaviour
{

		public GameObject leftArrow ;
		public GameObject rightArrow ;

		private UITexture texTeachTips ;
		private AudioManager audioMgr ;
		private int index ;

		private string[] teachTipsNames = new string[] {
		        "TP", "MP", "CP", "GP", "MN", "FT", "MC", "BG", "JG", "WM", "PT", "ICE", "MRP", "MRR", "SNK", "THO", "CLP"
		} ;

		void Start ()
		{
				audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager> () ;
				texTeachTips = transform.GetComponent<UITexture> () ;
				UIEventListener.Get (leftArrow).onClick = LeftClickHandler ;
				UIEventListener.Get (rightArrow).onClick = RightClickHandler ;
				leftArrow.SetActive (false) ;
		}

		#region Left Right Arrow Click Handler
		/// <summary>
		/// 点击向左箭头
		/// </summary>
		/// <param name="go">Go.</param>
		private void LeftClickHandler (GameObject go)
		{
				audioMgr.BtnSoundPlay (0.2f) ;
				string path = "TeachTextures/" ;

				// At the first page the index stays put and no texture is loaded.
				if (index > 0) {
						index -- ;
						texTeachTips.mainTexture = Resources.Load (path + teachTipsNames [index]) as Texture ;
				}
				SettingArrowStatus () ;
		}
		
		/// <summary>
		/// 点击向右箭头
		/// </summary>
		/// <param name="go">Go.</param>
		private void RightClickHandler (GameObject go)
		{
				audioMgr.BtnSoundPlay (0.2f) ;
				string path = "TeachTextures/" ;

				if (index < teachTipsNames.Length - 1) {
						index ++ ;
						texTeachTips.mainTexture = Resources.Load (path + teachTipsNames [index]) as Texture ;
			
				}
				SettingArrowStatus () ;
		}

		/// <summary>
		/// 设置箭头出现与否
		/// </summary>
		private void SettingArrowStatus ()
		{
				// At either end only the arrow that would leave the range is hidden. Stepping back
				// into the middle shows both again, so an arrow hidden at one end returns.
				if (index == 0) {
						leftArrow.SetActive (false) ;
				} else if (index == teachTipsNames.Length - 1) {
						rightArrow.SetActive (false) ;
				} else {
						leftArrow.SetActive (true) ;
						rightArrow.SetActive (true) ;
				}
		}
		#endregion
}
