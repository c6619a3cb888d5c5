// Stand-in for Prime31's billing (IAP) and social plug-ins: they log what they are asked; billing answers unpaid.
using UnityEngine;

namespace Prime31 {
	public static class IAP {
		public static bool paidForTests; // only tests set it

		public static void purchaseConsumableProduct(string productId, System.Action<bool, string> completionHandler) {
			Debug.Log("billing: purchase " + productId + " asked");
			completionHandler(paidForTests, paidForTests ? null : "not paid");
		}
	}

	public class SocialManager : MonoBehaviour {
		public void Share(string message) { Debug.Log("share: " + message); }
	}
}
