/*
 * Shows one popup at a time for the current game state and shows or hides the in-game HUD.
 * SwitchMenu destroys the previous popup, loads the prefab for the new state from Resources and
 * instantiates it; some states also mute sound first. The HUD is a UIPanel plus a CanvasGroup,
 * handed in through SetHud and SetCanvas or looked up in DisableHud, and is hidden or shown only
 * by setting their alpha. The object survives scene loads, so the cached references may outlive
 * the objects they point to.
 */
using UnityEngine;
using Prime31;

public class SubMenusManager : SingeltonBase<SubMenusManager>
{
	#region vairables
	/// <summary>
	/// The only popup tracked; SwitchMenu replaces it each time it is called.
	/// </summary>
	GameObject currentPopup;

	UIPanel hudPanel;
	
	CanvasGroup canvasPanel;
	GameObject steer;
	GameObject hud;
	/// <summary>
	/// Set only by SetHud; while it is null, EnableHud skips refreshing the listener.
	/// </summary>
	HUDMenuEventListner hudScript;

	public SocialManager socialManager;
	#endregion

	void Start ()
	{
		// Keeps this manager, and the references it caches, alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}

	void Update ()
	{
		
	}

	public void SwitchMenu (GameManager.GameState currentGameState)
	{
		// The old popup is removed before the switch, so a state with no case of its own, or with
		// no prefab, leaves no popup showing.
		Destroy(currentPopup);

		switch (currentGameState)
		{

		// LEVELCOMPLETE, CRASHED, LEVELENJOY, RATEUS and PAUSED mute sound before their popup
		// appears; the other states leave sound unchanged.
		case (GameManager.GameState.LEVELCOMPLETE):
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelComplete")) as GameObject;
			break;
			
		case (GameManager.GameState.CRASHED):
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelCrashMenuNew")) as GameObject;
			break;
		
		case (GameManager.GameState.NEWVEHICLEUNLOCKED):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/NewVehicleUnlocked")) as GameObject;
			break;
		
		case (GameManager.GameState.OUTOFCOINS):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/OutOfCoins")) as GameObject;
			break;		

		case (GameManager.GameState.LEVELOUTOFTIME):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelOutOfTime")) as GameObject;
			break;
		
		case (GameManager.GameState.UNLOCKMODES):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/UnlockModes")) as GameObject;
			break;
		
		case (GameManager.GameState.LEVELENJOY):
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);

			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelEnjoy")) as GameObject;
			break;
		
		case (GameManager.GameState.RATEUS):
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);

			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelRateUs")) as GameObject;
			break;
		
		case (GameManager.GameState.LEVELSETTINGS):
			currentPopup = Instantiate (Resources.Load ("MenusNew/LevelSettings")) as GameObject;
			break;
		
		case (GameManager.GameState.EPISODEUNLOCK):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/UnlockLevelMenuNew")) as GameObject;
			break;
		
		// VEHICLEUNLOCK and all five CONFIRM…UPGRADE states load this same confirmation prefab.
		case (GameManager.GameState.VEHICLEUNLOCK):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.STORE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/StoreMenu")) as GameObject;
			break;
		
		case (GameManager.GameState.UNLOCKALLLEVELS):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/UnlockAllLevelsPopup")) as GameObject;
			break;
		
		// Loads the same prefab as EPISODEUNLOCK.
		case (GameManager.GameState.LOCKEDLEVELUNLOCK):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/UnlockLevelMenuNew")) as GameObject;
			break;
		
		case (GameManager.GameState.PAUSED):
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			
			// Pausing also stops the vehicle sound, on top of the mute every muted state gets.
			SoundManager.Instance.StopVehicleSound();
			
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/PauseMenu")) as GameObject;
			break;
		
		case (GameManager.GameState.CONFIRMENGINEUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.CONFIRMSTEERINGUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.CONFIRMBRAKESUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.CONFIRMCOLORUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.CONFIRMWHEELUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
			break;
		
		case (GameManager.GameState.OUTOFCOINSWHEELUPGRADE):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelBuyCoin")) as GameObject;
			break;
		
		case (GameManager.GameState.UNLOCKALL):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/UnlockAllPopup")) as GameObject;
			break;
			
		// Loads nothing, so after this state currentPopup still refers to the popup that was just
		// destroyed.
		case (GameManager.GameState.TWEETDAILOG):
			break;
		
		case (GameManager.GameState.MODEUNLOCKED):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/ModeUnlocked")) as GameObject;
			break;
		
		case (GameManager.GameState.EPISODELOCKED):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/EpisodeLocked")) as GameObject;
			break;
		
		case (GameManager.GameState.NEWEPISODEUNLOCKED):
			currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/NewEpisodeUnlocked")) as GameObject;
			break;
			
						case (GameManager.GameState.LEVELNOTUNLOCKED):
				currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelNotUnLocked")) as GameObject;
				break;
			
			case (GameManager.GameState.LEVELFAILUPGRADEVEHICLE):
				currentPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/LevelFailUpgradeVehicle")) as GameObject;
				break;
		}
	}


	public void SetSocialManager(SocialManager scMan)
	{
		this.socialManager = scMan;
	}

	public void DisableHud ()
	{
		// A destroyed UIPanel also compares equal to null in Unity, so after a scene load the
		// panel is found again by its "Hud" tag.
		if (hudPanel == null){
			hudPanel = GameObject.FindGameObjectWithTag ("Hud").GetComponent<UIPanel> ();
		}
	
		if (canvasPanel == null){
			canvasPanel = GameplayScript.Instance.Canvas.GetComponent<CanvasGroup> ();
		}
	

		// Only alpha changes; the HUD objects stay active, and EnableHud brings them back by
		// setting alpha to 1.
		hudPanel.alpha = 0;
		canvasPanel.alpha = 0;
	}

	public void SetHud (GameObject hudObject)
	{
		hud = hudObject;
		
		// Replaces any panel found earlier by DisableHud with the one on this HUD object.
		hudPanel = hud.GetComponent<UIPanel> ();
		hudScript = hud.GetComponent<HUDMenuEventListner> ();
	}
	
	public void SetCanvas (GameObject canvas)
	{
		canvasPanel = canvas.GetComponent<CanvasGroup> ();
	}
	
	public void DestroyHud ()
	{
		// Only the HUD object is destroyed; hudPanel and hudScript keep their references until
		// SetHud is called again or DisableHud looks the panel up anew.
		if (hud) {
			Destroy(hud);
		}
	}	

	/// <summary>
	/// The panels' alpha is restored only during gameplay, but the listener is refreshed in any state;
	/// hudPanel and canvasPanel must already be set.
	/// </summary>
	public void EnableHud ()
	{
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			hudPanel.alpha = 1;
			canvasPanel.alpha = 1;
		}
		if (hudScript != null) {
			// DisableHud never deactivates the HUD, so Unity does not raise OnEnable again on its
			// own; calling it here refreshes the listener.
			hudScript.OnEnable ();
		}
	}

	public void EnableBackground ()
	{
		GameObject backgroundMenu = GameObject.FindGameObjectWithTag ("SubMenuBackground");
		if (backgroundMenu != null) {
			backgroundMenu.GetComponent<UITexture> ().enabled = true;
			// Keeps x and y and moves the background onto z = 0. If no object has the tag, nothing
			// happens.
			backgroundMenu.transform.position = new Vector3 (backgroundMenu.transform.position.x, backgroundMenu.transform.position.y, 0);
		}
	}
}
