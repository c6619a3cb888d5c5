// Stand-in for Unity Ads: Show logs the ad and reports it finished at once.
namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public System.Action<ShowResult> resultCallback; }

	public static class Advertisement {
		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("ad: shown " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
