using UnityEngine;

/// <summary>
/// Counts down the seconds until a free ad video, showing minutes : seconds, and survives restarts
/// through GameData.
/// </summary>
public class CountDown : MonoBehaviour
{
		public UILabel timeLabel ;
		private static int timeCount = 1800 ;
		private float nextSecond ;
		private float spaceTime = 1f ;
		
		void Start ()
		{
				timeCount = GameData.TimeCount ;
				// A saved stamp lets the time that passed while the game was closed be taken off.
				if (timeCount != 0 && GameData.TimeTicks != 0) {
						RefreshTime () ;
				}
		}

		void Update ()
		{
				if (timeCount != 0) {
						if (Time.time > nextSecond) {
								nextSecond = Time.time + spaceTime ;
								timeCount -- ;
								if (timeCount == 0) {
										FreePlayAdVideo () ;
								} else {
										RefreshTimeLabel () ;
								}
						}
				}
		}

		private void RefreshTimeLabel ()
		{
				// Seconds are not zero-padded: 65 shows "1 : 5".
				timeLabel.text = string.Format ("{0} : {1}", timeCount / 60, timeCount % 60) ;
		}

		private void FreePlayAdVideo ()
		{
				GameData.TimeCount = 0 ;
				GameData.TimeTicks = 0 ;
				timeLabel.text = "Free" ;
		}

		private void RefreshTime ()
		{
				// Wall-clock difference; if the device clock is set back, elapsed time is negative
				// and the count goes up.
				long elapsedTicks = System.DateTime.Now.Ticks - GameData.TimeTicks ;
				System.TimeSpan elapsedSpan = new System.TimeSpan (elapsedTicks) ;
				int elapsedSeconds = (int)elapsedSpan.TotalSeconds ;
				Debug.Log ("Elapsed Seconds: " + elapsedSeconds) ;
				
				timeCount = GameData.TimeCount - elapsedSeconds ;
				if (timeCount <= 0) {
						timeCount = 0 ;
						FreePlayAdVideo () ;
				} else {
						// The stamp moves on by the seconds taken off, so the next start takes off only
						// the time after them.
						GameData.TimeCount = timeCount ;
						GameData.TimeTicks += elapsedSeconds * System.TimeSpan.TicksPerSecond ;
						RefreshTimeLabel () ;
				}
		}
		
		/// <summary>
		/// Starts the countdown again from 30 minutes, after the ad reward.
		/// </summary>
		public static void StartCountTime ()
		{
				timeCount = 1800 ;
				GameData.TimeCount = timeCount ;
		}
		
		/// <summary>
		/// Stamps the time now, when the menu is left or the game quits.
		/// </summary>
		public static void RecordCurrentTime ()
		{
				GameData.TimeTicks = System.DateTime.Now.Ticks ;
				// Saves the remaining count together with the stamp so RefreshTime can subtract
				// the gap later.
				GameData.TimeCount = timeCount ;
		}
}
