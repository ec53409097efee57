/*
 * Shows buttons for other games; each click opens a store page and, the first time only, gives a
 * coin reward. Ownership flags live in GameData.FreeStatus as one digit per game, starting at
 * character 3. Start shows or hides each button's O child from those digits. The reward coroutine
 * sets the digit and the marker together.
 */
using UnityEngine;
using System.Collections;

public class MoreGame : MonoBehaviour
{
		public GameObject[] moreGames ;
		private AudioManager audioMgr ;
		private MenuManager menuMgr ;

		public int rewardCoinNum = 20 ;

		void Start ()
		{
				audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager> () ;
				for (int i = 0; i < moreGames.Length; i ++) {
						UIEventListener.Get (moreGames [i]).onClick = GameClickHandler ;
				}
				InitMoreGameOwnedStatus (GameData.FreeStatus.Substring (3)) ;
		}

		private void GameClickHandler (GameObject go)
		{
				audioMgr.BtnSoundPlay (0.2f) ;
				// The game number is the digits after the first four characters of the button's
				// name; a name without a number there makes int.Parse throw.
				int index = int.Parse (go.name.Substring (4)) ;
				switch (index) {
				case 1:
						GameAnalysis.SetEvent ("more_game", "1") ;
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ralvinia.zergshunterjd") ;
						break ;
				case 2:
						GameAnalysis.SetEvent ("more_game", "2") ;
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ralvinia.candymonsterlegend") ;
						break ;
				case 3:
						GameAnalysis.SetEvent ("more_game", "3") ;
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ralvinia.angelsrevenge") ;
						break ;
				}

				//点击后获取金币奖励
				if (GetMoreGameOwnedStatus (index) == 0) {
						// Coins are granted on the first click per game only; the flag is set after
						// the one-second delay and read again there, so a second click grants nothing.
						StartCoroutine (RewardCoins (index)) ;
				}
		}

		private IEnumerator RewardCoins (int game_index)
		{
				yield return new WaitForSeconds (1f) ;
				if (GetMoreGameOwnedStatus (game_index) != 0) {
						yield break ;
				}
				Debug.Log ("Reward Coin ........") ;
				GameData.GoldCoinNumber += rewardCoinNum ;
				GameObject.FindWithTag ("MenuManager").GetComponent<MenuManager> ().SetEggGoldUIStatus (true) ;
				MenuManager.RefreshCoinNum () ;
				TooltipUtils.ShowToolTips (string.Format (GameString.STR_GET_SOME_COIN, rewardCoinNum.ToString ())) ;
				SetMoreGameOwnedStatus (game_index, 1) ;
		}

		private int GetMoreGameOwnedStatus (int game_index)
		{
				// Game numbers are 1-based and flags begin at character 3, so game 1 reads
				// character 3 and game 3 reads character 5.
				int index = game_index + 2 ;

				return int.Parse (GameData.FreeStatus [index].ToString ()) ;
		}

		private void SetMoreGameOwnedStatus (int game_index, int status)
		{
				// The same mapping seen from the array: game 2 uses moreGames[1] and writes flag
				// position 4.
				int index = game_index - 1 ;
				GameObject o = moreGames [index].transform.FindChild ("O").gameObject ;

				if (status == 0) {
						o.SetActive (false) ;
				} else {
						o.SetActive (true) ;
				}
				GameData.SetFreeStatus (index + 3, status) ;
		}

		private void InitMoreGameOwnedStatus (string status)
		{
				// Walks every digit of the passed substring, so moreGames must hold at least as
				// many entries as there are flag characters. A '0' hides the marker and any other
				// digit shows it.
				for (int i = 0; i < status.Length; i ++) {
						GameObject o = moreGames [i].transform.FindChild ("O").gameObject ;
						char c = status [i] ;

						if (c == '0') {
								o.SetActive (false) ;
						} else {
								o.SetActive (true) ;
						}
				}
		}
}
