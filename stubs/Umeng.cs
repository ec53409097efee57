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

		public enum PaySource {
			Source1 = 1, Source2, Source3, Source4, Source5, Source6, Source7, Source8, Source9, Source10,
			Source11, Source12, Source13, Source14, Source15, Source16, Source17, Source18, Source19, Source20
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
