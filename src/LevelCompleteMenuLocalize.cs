/*
 * Runs the level-complete screen. Start mutes the player drone, plays applause, chooses which
 * buttons to show, logs a completed progression event, fills the reward labels, credits the coins
 * and saves. The button handlers move the stored level forward and switch GameManager state to
 * show an ad, then load the next level, go home, or reload. OnDestroy undoes Start's HUD and
 * drone-sound changes, so gameplay audio and HUD come back only when this menu is destroyed.
 */
using UnityEngine;
using System;

public class LevelCompleteMenuLocalize : MonoBehaviour
{
	#region Public Data members
	public UILabel levelCompleteCash;
	public UILabel healthBonusCash;
	public UILabel totalCash;
	public UILabel penalties;

	public GameObject nextBtn;
	public GameObject homeBtn1;
	public GameObject homebtn2;
	public GameObject restartbtn1;
	public GameObject restartbtn2;

	public GameObject Star1Filled;
	public GameObject Star2Filled;
	public GameObject Star3Filled;
	#endregion

	#region Private Data members
	/// <summary>
	/// Only read and cleared in OnDestroy, where a true value turns UserPrefs.isSound back on.
	/// </summary>
	private bool isSoundChanged = false;
	#endregion


	#region Unity CallBack
	void OnDestroy()
	{
		SingeltonBase<SubMenusManager>.Instance.EnableHud ();
		// The drone's sound is restored only when both the gameplay singleton and its drone still
		// exist.
		if (SingletonGamePlay<GameplayScript>.Instance && SingletonGamePlay<GameplayScript>.Instance.PlayerDrone)
		{
			SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = true;
		}
		if (isSoundChanged)
		{
			isSoundChanged = false;
			UserPrefs.isSound = true;
		}

	}
	void Start()
	{
		SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = false;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.APPLAUSESOUND);
		// Level 12 is handled as the last level of an episode: the next button and the first
		// home/restart pair are hidden, and the alternate home/restart buttons are shown.
		if (UserPrefs.currentLevel == 12)
			{
				nextBtn.SetActive(false);
				homeBtn1.SetActive(false);
				homebtn2.SetActive (true);
				restartbtn1.SetActive (false);
				restartbtn2.SetActive(true);
		}
		else
		{
			nextBtn.SetActive(true);
			homeBtn1.SetActive(true);
			restartbtn1.SetActive (true);
			restartbtn2.SetActive(false);
			homebtn2.SetActive (false);
		}

		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,
				"LevelComplete","Episode"+UserPrefs.currentEpisode,"Level"+UserPrefs.currentLevel,UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1]);
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();
		// The reward is picked by star count, with currentLevel taken as 1-based. For level 3 with
		// 2 stars, starsAgainstLevel[2] is 2, so LEVELCOMPLETEREWARD[1] is read. A star count of 0
		// would index -1 and throw.
		levelCompleteCash.text = Constants.LEVELCOMPLETEREWARD[UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] - 1].ToString();
		// The displayed penalty is capped at 60, so 75 mistakes shows as 60.
		if (UserPrefs.mistakes < 60)
		{
			penalties.text = UserPrefs.mistakes.ToString();
		}
		else
		{
			penalties.text = "60";
		}

		healthBonusCash.text = UserPrefs.healthBonus.ToString();
		// The total is the star reward plus the health bonus, and the next line credits that same
		// sum, so the label matches what the wallet receives.
		totalCash.text = (Constants.LEVELCOMPLETEREWARD[UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] - 1] + UserPrefs.healthBonus).ToString();
		SingeltonBase<GameManager>.Instance.AddCoins(Constants.LEVELCOMPLETEREWARD[UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] - 1] + UserPrefs.healthBonus);
		UserPrefs.Save ();
	}
	#endregion

	#region Button callbacks
	public void bttnContinueClicked ()
	{
		// After level 12, progress wraps to episode 2, level 1; otherwise the level number goes up
		// by one. bttnHomeClicked repeats the same rule.
		if (UserPrefs.currentLevel != 12) {
			UserPrefs.currentLevel++;
		} else {
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel = 1;
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);

		SingeltonBase<SoundManager>.Instance.StopLevelCompleteSound ();

		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// The coroutine runs on this component, so it stops if this menu object is destroyed
		// first.
		StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));

	}

	public void bttnHomeClicked ()
	{
		if (UserPrefs.currentLevel != 12) {
			UserPrefs.currentLevel++;
		} else {
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel = 1;
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnTweetPressed()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
	}
	#endregion


	#region Private Helper Functions
	private void playAnimationOnLabels()
	{
		// MoveFrom slides each label in from 10 units right of its current x. ignoretimescale lets
		// it play while Time.timeScale is 0, and the two labels take 0.5 s and 0.7 s.
		iTween.MoveFrom(levelCompleteCash.gameObject, iTween.Hash("x", levelCompleteCash.gameObject.transform.position.x + 10, "time", 0.5, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
		iTween.MoveFrom(healthBonusCash.gameObject, iTween.Hash("x", healthBonusCash.gameObject.transform.position.x + 10, "time", 0.7, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
	}

	private void setEpisodeMessage()
	{
		string message = String.Empty;
	}
	#endregion


	
	#region Buttons callbacks
	public void bttnRetry()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		// The time scale is set back to 1 before the reload so the new level starts at normal
		// speed.
		Time.timeScale=1;
		Resources.UnloadUnusedAssets ();
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
	}
	#endregion
}
