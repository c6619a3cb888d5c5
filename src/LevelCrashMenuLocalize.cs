/*
 * Runs the crash screen. Start mutes the drone, hides the HUD, logs a failed progression event,
 * shows the capped penalty count and saves. OnDestroy restores drone sound and the HUD. The
 * buttons leave for the main menu, reload the level, or revive through a rewarded ad.
 */
using UnityEngine;

public class LevelCrashMenuLocalize : MonoBehaviour
{
	#region private Data memebers
	
	private UIPanel hudPanel;
	public UILabel penalties;

	#endregion
	#region Unity Callbacks
	void OnDestroy()
	{
		SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = true;
		SingeltonBase<SubMenusManager>.Instance.EnableHud ();
	}

	// Use this for initialization
	void Start () 
	{
		SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = false;
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,
            				"LevelFail","Episode"+UserPrefs.currentEpisode,"Level"+UserPrefs.currentLevel,UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1]);
		// The displayed penalty count is capped at 60.
		if (UserPrefs.mistakes < 60)
		{
			penalties.text = UserPrefs.mistakes.ToString();
		}
		else
		{
			penalties.text = "60";
		}
        UserPrefs.Save ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
    #endregion
    #region Buttons callbacks
	public void bttnContinue()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		// This exit is counted in the ad counter, and the engine is silenced before gameplay is
		// left.
		UserPrefs.adCounter++;
		SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}
	
	public void bttnRetry()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save();
		Time.timeScale = 1;
		Resources.UnloadUnusedAssets ();
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// The coroutine runs on this component, so it stops if this menu is destroyed first.
		StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
	}

	public void btnRevive()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);

		// The ad is flagged as rewarded before it is shown. The menu is then destroyed so that
		// OnDestroy restores drone sound and the HUD while the REVIVE state is active.
		UnityAdsHelper.isRewardedAd = true;
		UnityAdsHelper.ShowAd ("rewardedVideo");
		Object.Destroy (this.gameObject);
	}

	#endregion

}
