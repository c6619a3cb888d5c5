// Stand-in for the GameAnalytics SDK: logs each event it is sent.
using UnityEngine;

namespace GameAnalyticsSDK {
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics {
		public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, string p3) {
			Debug.Log("analytics: progression " + status + " " + p1 + ":" + p2 + ":" + p3);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, string p3, int score) {
			Debug.Log("analytics: progression " + status + " " + p1 + ":" + p2 + ":" + p3 + " score " + score);
		}

		public static void NewDesignEvent(string eventName) { Debug.Log("analytics: design " + eventName); }
	}
}
