/*
 * Runs the pause menu. Start disables VC and drone sound, hides the HUD, and draws the sound and
 * control buttons from UserPrefs; OnDestroy reverses these steps and restarts vehicle sound only
 * when sound is on. The control buttons store a scheme in UserPrefs.accelerometerFactor and redraw
 * the selector sprites through InitializeControls. Restart, resume and exit reset the time scale
 * and change GameManager state. They also turn sound back on if another screen muted it and set
 * UserPrefs.isAudioDisabled.
 */
using UnityEngine;

public class PauseMenuEventListner : MonoBehaviour
{
    public GameObject soundBtn;
    public GameObject touchControl;
    public GameObject steerControl;
    public GameObject tiltControl;

    // Use this for initialization
    void Start()
    {
        SingletonGamePlay<GameplayScript>.Instance.VC.enabled = false;
        SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = false;
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        SetSoundButtonState();
        InitializeControls();
    }

    void OnDestroy()
    {
        SingletonGamePlay<GameplayScript>.Instance.PlayerDrone.PlaySound = true;
        SingletonGamePlay<GameplayScript>.Instance.VC.enabled = true;
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.PlayVehicleSound();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }
        SingeltonBase<SubMenusManager>.Instance.EnableHud();
        // Sets the HUD's static joystick flag back to true as the menu closes.
        HUDMenuEventListner.isJoyStickUp = true;
    }

    #region control changed methods
    public void ChangeControlToSteer()
    {
        // In InitializeControls, values 0, 1 and 2 map to steer, tilt and touch.
        UserPrefs.accelerometerFactor = 0;
        InitializeControls();
    }

    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        InitializeControls();
    }

    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        InitializeControls();
    }

    public void ToggleSound()
    {
        // Muting goes through GameManager before isSound is cleared. The button's UIPlaySound is
        // enabled while muted and disabled while unmuted, and the sprite shows OFF or ON to match.
        if (UserPrefs.isSound)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            soundBtn.GetComponent<UIPlaySound>().enabled = true;
            UserPrefs.isSound = false;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "OFF";
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            soundBtn.GetComponent<UIPlaySound>().enabled = false;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "ON";
        }
        // Saved immediately, so the sound choice persists however the menu is left.
        UserPrefs.Save();
    }
    #endregion

    #region set SoundBtn State
    private void SetSoundButtonState()
    {
        if (UserPrefs.isSound)
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "ON";
        else
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "OFF";
    }
    #endregion

    public void InitializeControls()
    {
        // The chosen scheme gets its selected sprite (steering-p, tilt-deselect or touch-deselect)
        // and the other two get their up sprites. Any value other than 0, 1 or 2 leaves all
        // sprites unchanged.
        if (UserPrefs.accelerometerFactor == 0)
        {
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-p";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-up";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-up";
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-deselect";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-up";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-up";
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-deselect";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-up";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-up";
        }
    }

    //pause menu button
    public void onClickRestart()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1;
        Resources.UnloadUnusedAssets();
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
        }

        // Restart here instantiates the Loading prefab from Resources instead of starting a
        // scene-load coroutine.
        Instantiate(Resources.Load("MenusNew/Loading"));
    }

    public void onClickResume()
    {
        Time.timeScale = 1;
        UserPrefs.Save();
        Time.timeScale = 1;
        // Resume returns to the state GameManager recorded before the pause and plays the click
        // sound.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
        }
    }

    public void onClickExit()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        Time.timeScale = 1;
        // Engine volume is zeroed before gameplay is left; OnDestroy then calls PlayVehicleSound
        // if sound is on.
        SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.volume = 0;
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
        }
    }

}
