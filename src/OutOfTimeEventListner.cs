/*
 * Runs the out-of-time screen. Start logs a failed progression event, hides the HUD, shows a
 * background, mutes sound and starts a repeating clock animation. Sound muted here is marked with
 * UserPrefs.isAudioDisabled. Each button turns sound back on only when that flag is set, so a
 * player who already had sound off stays muted. The buttons buy extra time with coins, play a
 * rewarded ad, skip the level, go home or restart, and purchaseFuel falls back to buying a coin
 * package when the balance is too low.
 */
using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour 
{
    #region public Data members
	public GameObject[] Clocks;

	public	float TimeToChangeClocks;
	public float ClocksStartDelay;
	#endregion

	#region private Data members
	/// <summary>
	/// Position of the next clock to show; ChangeClocks wraps it into the range of Clocks.
	/// </summary>
	private int index;
	#endregion


	#region Unity Callbacks
	void OnDestroy()
	{
		SingeltonBase<SubMenusManager>.Instance.EnableHud ();
	}

	// Use this for initialization
	void Start () 
	{
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,
				"LevelFail","Episode"+UserPrefs.currentEpisode,"Level"+UserPrefs.currentLevel,UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1]);

		SingeltonBase<SubMenusManager>.Instance.DisableHud ();
		// From level 12 onward, this panel's own GameObject is deactivated.
		if ((UserPrefs.currentLevel+1) > 12) 
		{
			NGUITools.SetActive(this.gameObject,false);
		}
	
		SingeltonBase<SubMenusManager>.Instance.EnableBackground ();
		if (UserPrefs.isSound)
		{
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
		// ChangeClocks first runs after ClocksStartDelay seconds and then repeats every
		// TimeToChangeClocks seconds.
		InvokeRepeating ("ChangeClocks" , ClocksStartDelay , TimeToChangeClocks);
	}

    public void ChangeClocks()
	{
       // Shows one clock at a time in a loop and hides the one shown before it. With 3 clocks, the
       // calls show 0 (hiding 2), then 1 (hiding 0), then 2 (hiding 1), then wrap back to 0. An
       // empty Clocks array makes the modulo throw.
       index = index % Clocks.Length;
       Clocks[index].SetActive(true);
       if(index == 0)
       {
		Clocks[Clocks.Length-1].SetActive(false);
       }else
        {
            Clocks[index-1].SetActive(false);
        } 
        index++;
        
	}
	#endregion

	#region Button callbacks
	public void btnFuel25Clicked()
	{
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Each fuel button passes a coin price and the time to add: 150/20, 300/50 and 500/90.
		purchaseFuel(150,20);
	}

	public void btnFuel50Clicked()
	{
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		purchaseFuel(300,50);
	}

	public void btnFuel75Clicked()
	{
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		purchaseFuel(500,90);

	}
	public void btnHomeClicked()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnRestartClicked()
	{
		Time.timeScale=1;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void FreeCoins()
	{
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.AddTime);
		UnityAdsHelper.isRewardedAd = true;
		UnityAdsHelper.ShowAd("rewardedVideo");
	}

	public void btnSkipClicked()
	{
		if(UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
	}

    #endregion

    #region Helper functions
	public void purchaseFuel(int price,int fuel)
	{
		// The balance must be strictly greater than the price. With exactly 150 coins, a 150-coin
		// boost goes to the package purchase instead.
		if(UserPrefs.totalCoins > price)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb"+price+":Lvl#"+UserPrefs.currentLevel);
			SingeltonBase<GameManager>.Instance.SubtractCoins (price);
			SingeltonBase<GameManager>.Instance.AddTime (fuel);
			UserPrefs.Save ();
			Resources.UnloadUnusedAssets ();
			// Gameplay resumes only after the coins are taken, the time is added and the prefs are
			// saved.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.snowmobile.crashderby.1000coins");
		}
	}
	#endregion
}
