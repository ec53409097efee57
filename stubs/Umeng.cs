// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA). Nothing is sent: each call
// writes one Debug.Log line, such as "Umeng event: revive_egg 1", so the events can be seen.
using System.Globalization;
using UnityEngine;

namespace Umeng {

	public class Analytics {

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
			Debug.Log("Umeng start: " + appKey + " " + channelId);
		}

		public static void Event(string eventId) {
			Debug.Log("Umeng event: " + eventId);
		}

		public static void Event(string eventId, string label) {
			Debug.Log("Umeng event: " + eventId + " " + label);
		}
	}

	public class GA {

		// Only the source the game pays through; Umeng numbers them from Source1 = 1.
		public enum PaySource {
			Source9 = 9
		}

		public static void StartLevel(string level) {
			Debug.Log("Umeng level start: " + level);
		}

		public static void FinishLevel(string level) {
			Debug.Log("Umeng level finish: " + level);
		}

		public static void FailLevel(string level) {
			Debug.Log("Umeng level fail: " + level);
		}

		public static void Pay(double cash, PaySource source, string item, int amount, double price) {
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "Umeng pay: {0} {1} {2} {3} {4}", cash, source, item, amount, price));
		}

		public static void Buy(string item, int amount, double price) {
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "Umeng buy: {0} {1} {2}", item, amount, price));
		}
	}
}
