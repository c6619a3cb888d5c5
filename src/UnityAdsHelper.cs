/*
 * isRewardedAd must be true when the result arrives for a reward to be given; the handler clears
 * it after every result, so each setting covers one ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads; a finished rewarded ad rewards by GameManager's state (REVIVE or AddTime).
/// </summary>
public static class UnityAdsHelper
{
	public static bool isRewardedAd;

	public static void ShowAd (string zone)
	{
		Advertisement.Show (zone, new ShowOptions { resultCallback = HandleShowResult });
	}

	static void HandleShowResult (ShowResult result)
	{
		if (result == ShowResult.Finished && isRewardedAd) {
			WheelControllerGenericNew player = SingletonGamePlay<GameplayScript>.Instance.playerCar.GetComponent<WheelControllerGenericNew> ();
			// A state other than REVIVE or AddTime gives no reward.
			if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.REVIVE)
				player.Revive ();
			else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.AddTime)
				player.AddTime ();
		}
		isRewardedAd = false;
	}
}
