/*
 * Acts as the game's state hub on a persistent singleton. ChangeState records the old state as
 * previous, sets the new one and then performs its effect: it loads scene 0 for the two menu
 * states, starts a video ad, skips to the next level, or shares a message, and for every other
 * state, apart from a few that do nothing, it lets SubMenusManager switch popups. Sound requests
 * go to SoundManager, and the combined overload plays the sound before switching. The rest edits
 * UserPrefs coins, passes added time to the player's wheel controller and the HUD, and credits
 * purchased coins.
 */
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Kept across scene loads: holds the game state and turns state changes into popups, ads,
/// scene loads and sounds.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState {
		MAINMENU, EPISODEMENU, LOADING, GAMEPLAY, GAMEPLAYEXIT, PAUSED, SHOWAD, REVIVE, AddTime, LEVELSKIP, TWEETDAILOG,
		LEVELCOMPLETE, CRASHED, LEVELOUTOFTIME, NEWVEHICLEUNLOCKED, OUTOFCOINS, UNLOCKMODES, LEVELENJOY, RATEUS,
		LEVELSETTINGS, EPISODEUNLOCK, VEHICLEUNLOCK, STORE, UNLOCKALLLEVELS, LOCKEDLEVELUNLOCK, CONFIRMENGINEUPGRADE,
		CONFIRMSTEERINGUPGRADE, CONFIRMBRAKESUPGRADE, CONFIRMCOLORUPGRADE, CONFIRMWHEELUPGRADE, OUTOFCOINSWHEELUPGRADE,
		UNLOCKALL, MODEUNLOCKED, EPISODELOCKED, NEWEPISODEUNLOCKED, LEVELNOTUNLOCKED, LEVELFAILUPGRADEVEHICLE
	}

	public enum SoundState {
		BUTTONCLICKSOUND, APPLAUSESOUND, LEVELFAILSOUND, LEVELSUCCESSSOUND, PICKaTHING, VEHICLESTARTSOUND, MUTESOUND, UNMUTESOUND
	}

	/// <summary>
	/// Both start at MAINMENU, so before any change previous equals current.
	/// </summary>
	GameState currentGameState = GameState.MAINMENU;
	GameState previousGameState = GameState.MAINMENU;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	public GameState GetCurrentGameState ()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousGameState;
	}

	public void ChangeState (SoundState sound)
	{
		SoundManager.Instance.Play (sound);
	}

	public void ChangeState (SoundState sound, GameState state)
	{
		ChangeState (sound);
		ChangeState (state);
	}

	public void ChangeState (GameState state)
	{
		// Previous is updated even when the new state equals the old one.
		previousGameState = currentGameState;
		currentGameState = state;
		switch (state) {
		// These states only record the change.
		case GameState.LOADING:
		case GameState.REVIVE:
		case GameState.AddTime:
		case GameState.GAMEPLAYEXIT:
			break;
		case GameState.SHOWAD:
			// The ad is flagged as not rewarded before it is shown.
			UnityAdsHelper.isRewardedAd = false;
			UnityAdsHelper.ShowAd ("video");
			break;
		case GameState.MAINMENU:
		case GameState.EPISODEMENU:
			// MenuManager.Start opens the main or the episode menu by this state.
			Application.LoadLevel (0);
			break;
		case GameState.LEVELSKIP:
			SkipLevel ();
			break;
		case GameState.TWEETDAILOG:
			SubMenusManager menus = SubMenusManager.Instance;
			// The social manager is added on first use and kept on the menus object for later
			// shares.
			if (menus.socialManager == null)
				menus.SetSocialManager (menus.gameObject.AddComponent<Prime31.SocialManager> ());
			menus.socialManager.Share ("I completed level " + UserPrefs.currentLevel + " of episode " + UserPrefs.currentEpisode + "!");
			break;
		default:
			// GAMEPLAY closes the open popup; the other states open theirs.
			SubMenusManager.Instance.SwitchMenu (state);
			break;
		}
	}

	void SkipLevel ()
	{
		// Level 12 is the last of an episode: skipping it moves to episode 2 level 1 and unlocks
		// episode 2; otherwise the level goes up by one, e.g. 5 to 6.
		if (UserPrefs.currentLevel != 12) {
			UserPrefs.currentLevel++;
		} else {
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel = 1;
			UserPrefs.episodeUnlockArray [1] = true;
		}
		// The unlock mark only grows: skipping to level 6 when 8 is already unlocked leaves it at
		// 8.
		if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] < UserPrefs.currentLevel)
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] = UserPrefs.currentLevel;
		// Progress is saved before scene 1 reloads.
		UserPrefs.Save ();
		Application.LoadLevel (1);
	}

	public void AddCoins (int coins)
	{
		UserPrefs.totalCoins += coins;
	}

	public void SubtractCoins (int coins)
	{
		UserPrefs.totalCoins -= coins;
	}

	public void AddTime (int seconds)
	{
		// The wheel controller is told first, then the HUD time is set outright to the given
		// seconds rather than added to.
		SingletonGamePlay<GameplayScript>.Instance.playerCar.GetComponent<WheelControllerGenericNew> ().AddTime ();
		GameplayScript.Instance.HUD.time = seconds;
	}

	/// <summary>
	/// Credits the coins named in the id, e.g. "...1000coins", only when paid.
	/// </summary>
	public void PurchasePackage (string id)
	{
		Prime31.IAP.purchaseConsumableProduct (id, (paid, error) => {
			Debug.Log ("purchase " + id + ": " + (paid ? "paid" : error));
			if (paid) {
				// The digits right before "coins" give the amount: an id ending in 500coins adds
				// 500, and the total is saved at once.
				AddCoins (int.Parse (Regex.Match (id, @"(\d+)coins").Groups [1].Value));
				UserPrefs.Save ();
			}
		});
	}
}
