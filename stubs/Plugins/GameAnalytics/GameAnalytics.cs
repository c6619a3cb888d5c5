// Stand-in for the GameAnalytics SDK: logs each event it is sent.
using UnityEngine;

namespace GameAnalyticsSDK {
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics {
		/// <summary>
		/// Only logs, where the real SDK queues the event and sends it to GameAnalytics' servers.
		/// </summary>
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03) {
			Debug.Log("analytics: progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score) {
			Debug.Log("analytics: progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
		}

		public static void NewDesignEvent(string eventName) { Debug.Log("analytics: design " + eventName); }
	}
}
