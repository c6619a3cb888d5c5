/*
 * Runs the in-level driving HUD: UI button handlers set static input flags, and FixedUpdate turns
 * them each physics step into steer, throttle and reverse values and a turn direction in
 * WheelControllerGenericNew.curStatus.turn. Start resets those statics, records the last played
 * level and, for episode 1 level 1, disables the colliders of buttons that ButtonStatusPerLevel
 * marks locked; CheckLock uses the same table to ignore presses. In the level-one tutorial,
 * skipping the intro shows the up-button hint, a left press moves the hint to the right button, a
 * right press moves it to the handbrake, and a handbrake press completes the level. LateUpdate
 * shows speed and gear, and the click handlers toggle engine, wipers, hazards, lights and pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class HUDMenuEventListner : MonoBehaviour {

    /// <summary>
    /// Indexed by UserPrefs.currentLevel - 1; each entry holds a lock status for the Up, Down,
    /// Right, Left and Brake buttons, which CheckLock and the release handlers read.
    /// </summary>
    public ButtonStatus[] ButtonStatusPerLevel;

    public GameObject car;
    public NewCarManager Manager;
    public DroneMovementScript target;
    public EVP.VehicleManager vm;

    /// <summary>
    /// Amount added per FixedUpdate step to the steer, accelerate and reverse press times; holding
    /// accelerate for 40 steps gives accelPressedTime 40 × 0.025 = 1.0.
    /// </summary>
    private float factor = 0.025f;
  
    public static int PlayerPositionInt = 0;
    /// <summary>
    /// Scales target.currentSpeed into the number shown on speedLabel; a speed of 10 is shown as
    /// 26.
    /// </summary>
    public static float SpeedMultiplier = 2.6f;
   
    public static string msg = string.Empty;

    /// <summary>
    /// One-based index into lights; onClickLights treats 1 as headlights off because it passes
    /// lightsposition &gt; 1 to EnableHeadLights.
    /// </summary>
    private int lightsposition = 1;
    private int gearposition = 1;
    /// <summary>
    /// These input flags are static, so they keep their values across scene loads; Start clears
    /// most of them before play begins.
    /// </summary>
    public static bool isTutorialShown = false;
    public static bool isReverse;
    public static bool isAccel;
    public static bool isLeft;
    public static bool isRight;
    public static bool isBrakePressed;

    public static bool isUp;
    public static bool isDown2;
    DeviceOrientation orientation;
    public SteeringWheel steeringWheel;

    public static bool isJoyStickUp;
    public static bool isJoyStickDown;
    public static bool isJoyStickLeft;
    public static bool isJoyStickRight;
    public static bool seatbelt = false;
    public static bool leftindi;
    public static bool rightindi;
    public static bool isReset = false;

    AudioSource soundManagerAudio;
    Vector3 org;
    bool isTutorialPresent;
    bool isBackDrive;
    bool soundChanged;
    public bool SoundMuted;
    /// <summary>
    /// steerPressedTime is negative for left and positive for right, and only its sign reaches
    /// curStatus.turn; the other three grow while their control is held.
    /// </summary>
    public static float steerPressedTime, accelPressedTime, reversePressedTime, brakePressedTime;
    public float time;

    /// <summary>
    /// While true, CheckLock reports every button as locked, so all turn and up/down presses are
    /// ignored.
    /// </summary>
    public static bool freezed;
    public GameStartAnim ThreeTwoOneCamera;
    public Camera CameraThreeTwoOne;

    bool on = false, lefton = false, righton = false, invalidindi = false;

    public UIWidget msgPanel;
    public UISprite rpmSprite;
    public UILabel timerLabel;
    public UILabel speedLabel;
    public UILabel gearLabel;
    public UILabel rpmLabel;
    public UILabel playerPosition;
    public UILabel MinusXPLbl;
    public UILabel PlusXPLbl;
    public UILabel CongratulationsLbl;
    public GameObject LeftRightBG;
    public GameObject leftSteerBtn;
    public GameObject rightSteerBtn;
    public GameObject[] NewControls;
    public GameObject[] OldControls;
    public GameObject[] lights;
    public UIWidget TutorialContainer;
    public UIWidget TutorialContainer2;

    public void OnEnable()
    {
        changecontrols();
    }

    public void OnDisable()
    {
        changecontrols();
    }

    void Start()
    {
        CongratulationsLbl.gameObject.SetActive(false);
        isJoyStickUp = false;
        SoundMuted = false;
        isTutorialShown = false;
        // While brakeAppliedFT is true, FixedUpdate does not force isJoyStickUp;
        // OnClickSkipTutorial clears it and OnBrakePress sets it again.
        brakeAppliedFT = true;
        if (UserPrefs.currentEpisode == 1)
        {
            UserPrefs.LastPlayedLevel1 = UserPrefs.currentLevel;
        }
        if (UserPrefs.currentEpisode == 2)
        {
            UserPrefs.LastPlayedLevel2 = UserPrefs.currentLevel;
        }
        freezed = false;
        // Episode and level are both one-based, so episode 1 level 3 reads timePerLevel[0, 2].
        time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];

        // The countdown camera stays off until OnClickSkipTutorial2 enables it.
        ThreeTwoOneCamera.enabled = false;
        CameraThreeTwoOne.enabled = false;
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = false;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().enabled = true;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Play();
        }
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);                   // change the stat 
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "LevelStart", ("Episode" + UserPrefs.currentEpisode), ("Level" + UserPrefs.currentLevel));

        orientation = Input.deviceOrientation;
        isBrakePressed = false;
        isReverse = false;
        isAccel = false;
        isLeft = false;
        isRight = false;
        steerPressedTime = 0.0f;
        accelPressedTime = 0.0f;
        brakePressedTime = 0.0f;
        isReset = false;
        rpmSprite.fillAmount = 0.0f;

        SingeltonBase<SubMenusManager>.Instance.SetHud(this.gameObject);
        // Only episode 1 level 1 starts with locked buttons; the loop checks every entry of
        // ButtonStatusPerLevel, so a lock in any entry disables that button's collider.
        if (UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel == 1)
        {
            for (int i = 0; i < ButtonStatusPerLevel.Length; i++)
            {
                if (ButtonStatusPerLevel[i].Up.Status == EnumsH.Lock.Lock)
                {
                    TurnOffButtonColliders(1);
                }
                if (ButtonStatusPerLevel[i].Down.Status == EnumsH.Lock.Lock)
                {
                    TurnOffButtonColliders(2);
                }
                if (ButtonStatusPerLevel[i].Right.Status == EnumsH.Lock.Lock)
                {
                    TurnOffButtonColliders(3);
                }
                if (ButtonStatusPerLevel[i].Left.Status == EnumsH.Lock.Lock)
                {
                    TurnOffButtonColliders(4);
                }
                if (ButtonStatusPerLevel[i].Brake.Status == EnumsH.Lock.Lock)
                {
                    TurnOffButtonColliders(5);
                }


            }
        }
    }
    public void CheckForTutorial()
    {
    }
    void OnDestroy()
    {
        if (soundManagerAudio)
        {
            soundManagerAudio.volume *= 2.0f;
        }
    }
    /// <summary>
    /// Button numbers here match TurnOffButtonColliders, TurnOffButtonTutorial and CheckLock: 1 up,
    /// 2 down, 3 right, 4 left, 5 handbrake; any other number does nothing. Showing a hint also
    /// enables its collider and unlocks the current level's status so CheckLock lets the press
    /// through.
    /// </summary>
    public void TurnOnButtonTutorial(int n)
    {
        switch (n)
        {
            case 1:
                {
                    UpButtonTutorial.SetActive(true);
                    UpButtonCollider.enabled = true;
                    UpButtonTutorialActive = true;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Up.Status = EnumsH.Lock.Not_Lock;

                    break;
                }
            case 2:
                {
                    DownButtonTutorial.SetActive(true);
                    DownButtonCollider.enabled = true;
                    DownButtonTutorialActive = true;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Down.Status = EnumsH.Lock.Not_Lock;

                    break;
                }
            case 3:
                {
                    RightButtonTutorial.SetActive(true);
                    RightButtonCollider.enabled = true;
                    RightButtonTutorialActive = true;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Right.Status = EnumsH.Lock.Not_Lock;

                    break;
                }
            case 4:
                {
                    LeftButtonTutorial.SetActive(true);
                    LeftButtonCollider.enabled = true;
                    LeftButtonTutorialActive = true;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Left.Status = EnumsH.Lock.Not_Lock;

                    break;
                }
            case 5:
                {
                    HandBrakeButtonTutorial.SetActive(true);
                    HandBrakeButtonCollider.enabled = true;
                    HandBrakeButtonTutorialActive = true;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Brake.Status = EnumsH.Lock.Not_Lock;

                    break;
                }

        }
    }
    public void TurnOffButtonColliders(int n)
    {
        switch (n)
        {
            case 1:
                {
                    UpButtonCollider.enabled = false;
                    break;
                }
            case 2:
                {
                    DownButtonCollider.enabled = false;
                    break;
                }
            case 3:
                {
                    RightButtonCollider.enabled = false;

                    break;
                }
            case 4:
                {
                    LeftButtonCollider.enabled = false;

                    break;
                }
            case 5:
                {
                    HandBrakeButtonCollider.enabled = false;

                    break;
                }

        }
    }
    /// <summary>
    /// Hides the hint and relocks the status but leaves the collider enabled; the matching release
    /// handler sees the Lock status and disables the collider, so a hinted button works for exactly
    /// one press-and-release.
    /// </summary>
    public void TurnOffButtonTutorial(int n)
    {
        switch (n)
        {
            case 1:
                {
                    UpButtonTutorial.SetActive(false);
                    UpButtonTutorialActive = false;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Up.Status = EnumsH.Lock.Lock;

                    break;
                }
            case 2:
                {
                    DownButtonTutorial.SetActive(false);
                    DownButtonTutorialActive = false;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Down.Status = EnumsH.Lock.Lock;

                    break;
                }
            case 3:
                {
                    RightButtonTutorial.SetActive(false);
                    RightButtonTutorialActive = false;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Right.Status = EnumsH.Lock.Lock;

                    break;
                }
            case 4:
                {
                    LeftButtonTutorial.SetActive(false);
                    LeftButtonTutorialActive = false;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Left.Status = EnumsH.Lock.Lock;

                    break;
                }
            case 5:
                {
                    HandBrakeButtonTutorial.SetActive(false);
                    HandBrakeButtonTutorialActive = false;
                    ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Brake.Status = EnumsH.Lock.Lock;

                    break;
                }

        }
    }


    void FixedUpdate()
    {
        // Updated before the target check, so the position label refreshes even when no drone
        // target is assigned.
        playerPosition.text = PlayerPositionInt.ToString();
        if (target == null)
        {
            return;
        }
        // The countdown runs only after OnClickSkipTutorial sets isTutorialShown; onClickEngine
        // clears it while the engine tween is active, pausing the timer.
        if (isTutorialShown)
        {
            time -= Time.deltaTime;
        }
        if (time >= 0.0f)
        {
            // Minutes and zero-padded seconds: 125.4 seconds left is shown as "2 : 05".
            timerLabel.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));
        }
        else
        {
            // Once time drops below zero this call repeats on every physics step, because time
            // keeps decreasing and is never reset here.
            target.gameObject.GetComponent<WheelControllerGenericNew>().levelOutofTime(1.5f);
        }

        // accelerometerFactor selects steering: 0 wheel, 1 tilt, 2 buttons. With buttons, a held
        // side moves the steer value 0.025 per step, and it goes back to 0 on release.
        if (UserPrefs.accelerometerFactor == 2)
        {

            if (isLeft)
            {
                steerPressedTime -= factor;
            }
            else if (isRight)
            {
                steerPressedTime += factor;
            }
            else
            {
                steerPressedTime = 0.0f;
            }
        }

        if (UserPrefs.accelerometerFactor == 0)
        {
            Debug.Log("SteerControl");
            steerPressedTime = steeringWheel.GetInput();

        }
        if (UserPrefs.accelerometerFactor == 1)
        {
            // Tilt dead zone: doubling x and testing against ±0.4 means tilt only steers when |x|
            // exceeds 0.2; x = 0.3 gives steerPressedTime 0.3 and sets isRight.
            if ((Input.acceleration.x * 2) < -0.4f || (Input.acceleration.x * 2) > 0.4f)
            {
                steerPressedTime = Input.acceleration.x;
                if (steerPressedTime < 0)
                {
                    isLeft = true;
                }
                else
                {
                    isRight = true;
                }
            }
            else
            {
                steerPressedTime = 0.0F;
                isLeft = isRight = false;
            }
        }
        // Only the sign of the steer value is passed on, as -1, 0 or 1, so steering magnitude is
        // not used here.
        if (steerPressedTime > 0.0f)
        {


            WheelControllerGenericNew.curStatus.turn = 1;
        }
        else if (steerPressedTime < 0.0f)
        {

            WheelControllerGenericNew.curStatus.turn = -1;
        }
        else
        {

            WheelControllerGenericNew.curStatus.turn = 0;
        }

        // Accelerate takes precedence when both accelerate and reverse are held; each timer
        // restarts from zero whenever its control is released or the other one is used.
        if (isAccel)
        {
            accelPressedTime = factor + accelPressedTime;

            reversePressedTime = 0.0f;
        }
        else if (isReverse)
        {
            reversePressedTime = factor + reversePressedTime;

            accelPressedTime = 0.0f;
        }
        else
        {
            accelPressedTime = 0.0f;
            reversePressedTime = 0.0f;
        }

        // Runs after the throttle step, so a held brake zeroes both timers even while accelerate
        // or reverse is held.
        if (isBrakePressed)
        {
            accelPressedTime = 0.0f;
            reversePressedTime = 0.0f;
        }
        // After the tutorial is skipped, isJoyStickUp is forced true on every step until the first
        // brake press sets brakeAppliedFT.
        if (!brakeAppliedFT)
        {
            isJoyStickUp = true;
        }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        // Both branches show the absolute speed; a currentSpeed of -5 is shown as (int)(5 × 2.6) =
        // 13.
        if (target.currentSpeed > 0)
        {
            speedLabel.text = ((int)(target.currentSpeed * SpeedMultiplier)).ToString();
        }
        else
        {
            speedLabel.text = ((int)(target.currentSpeed * -SpeedMultiplier)).ToString();
        }

        // The gear text is written elsewhere; this only swaps the reverse gear value "-1" for "R"
        // after it has been set.
        if (gearLabel.text.Equals("-1"))
        {
            gearLabel.text = "R";
        }


    }

    public void onClickEngine()
    {
        // The first engine press during the tutorial stops the engine hint tween and clears
        // isTutorialShown.
        if (isTutorialShown && engineTween.enabled)
        {
            engineTween.enabled = false;

            isTutorialShown = false;
        }
        WheelControllerGenericNew.curStatus.engine = !WheelControllerGenericNew.curStatus.engine;
        if (WheelControllerGenericNew.curStatus.engine == true)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLESTARTSOUND);
        }
        // Switching the engine off holds the brake flag and turns wipers off if they were running;
        // switching it on releases the brake flag.
        if (WheelControllerGenericNew.curStatus.engine == false)
        {
            isBrakePressed = true;
            if (WheelControllerGenericNew.curStatus.isWiper)
            {
                WheelControllerGenericNew.curStatus.isWiper = !WheelControllerGenericNew.curStatus.isWiper;
                target.GetComponent<EVP.VehicleVisuals>().EnableWipers(WheelControllerGenericNew.curStatus.isWiper);
            }
        }
        else
        {
            isBrakePressed = false;
        }
    }

    public void onClickHorn()
    {
        SingeltonBase<SoundManager>.Instance.CarHorn();

    }

    public void onClickWiper()
    {
        WheelControllerGenericNew.curStatus.isWiper = !WheelControllerGenericNew.curStatus.isWiper;
        target.GetComponent<EVP.VehicleVisuals>().EnableWipers(WheelControllerGenericNew.curStatus.isWiper);
        SingeltonBase<SoundManager>.Instance.Wiper();
    }

    public void onClickHazard()
    {
        WheelControllerGenericNew.curStatus.isHazard = !WheelControllerGenericNew.curStatus.isHazard;
        target.GetComponent<EVP.VehicleVisuals>().SetHazardIndicators(WheelControllerGenericNew.curStatus.isHazard);
    }

    /// <summary>
    /// Cycles through the lights objects; with three entries the index goes 1 → 2 → 3 → 1, showing
    /// only the current one.
    /// </summary>
    public void onClickLights()
    {
        lights[lightsposition - 1].SetActive(false);
        lightsposition += 1;
        if (lightsposition > lights.Length)
            lightsposition = 1;
        lights[lightsposition - 1].SetActive(true);
        target.GetComponent<EVP.VehicleVisuals>().EnableHeadLights(lightsposition > 1, lightsposition);
    }


    /// <summary>
    /// Time is frozen only from the GAMEPLAY state, so repeated presses while paused do nothing.
    /// </summary>
    public void onClickPauseButton()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        
        Time.timeScale = 0;

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);

    }


    public void onClickCameraButton()
    {

        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
    }

    /// <summary>
    /// brakeAppliedFT is read by FixedUpdate; the tween fields are static and only engineTween is
    /// used in this class.
    /// </summary>
    public static bool brakeAppliedFT;
    public static TweenScale seatbeltTween, leftindiTween, rightindiTween, engineTween;
    public void JoystickDown()
    {
        isJoyStickDown = false;
    }
    /// <summary>
    /// Gives a brief down pulse on the joystick flags: isJoyStickDown is cleared 0.5 seconds later
    /// by JoystickDown, which Invoke finds by its name string, so renaming that method breaks the
    /// pulse.
    /// </summary>
    public void OnBrakePress()
    {
        brakeAppliedFT = true;
        isJoyStickUp = false;
        isJoyStickDown = true;

        Invoke("JoystickDown", 0.5f);
        // Pressing the handbrake while its hint is active is the last tutorial step: it hides the
        // hint and completes the level after 1.5 seconds.
        if (HandBrakeButtonTutorialActive)
        {
            TurnOffButtonTutorial(5);
            CongratulationsLbl.gameObject.SetActive(true);
            target.GetComponent<WheelControllerGenericNew>().levelCompleted(1.5f, 0);
        }
    }

    public void OnBrakeRelease()
    {
        isJoyStickUp = true;
        isJoyStickDown = false;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Brake.Status == EnumsH.Lock.Lock)
            {
                TurnOffButtonColliders(5);
            }
        }


    }



    public void dragstart()
    {
    }

    public void dragover()
    {
    }

    public void dragout()
    {
    }

    public void dragend()
    {
    }

    public void select()
    {
    }

    public void deselect()
    {
    }

    /// <summary>
    /// Presses are ignored outside GAMEPLAY and while CheckLock reports the left button locked; a
    /// hinted left press hands the hint on to the right button after one second.
    /// </summary>
    public void onPressTurnLeft(bool isDown)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (CheckLock(4))
            return;
        if (LeftButtonTutorialActive)
        {
            TurnOffButtonTutorial(4);
            StartCoroutine(show_next_tutorial(3));
        }
        isLeft = true;
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the next hint does not appear while Time.timeScale is 0.
    /// </summary>
    IEnumerator show_next_tutorial(int n)
    {
        yield return new WaitForSeconds(1);
        TurnOnButtonTutorial(n);
    }

    public void onReleaseTurnLeft()
    {
        isLeft = false;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Left.Status == EnumsH.Lock.Lock)
            {
                TurnOffButtonColliders(4);
            }
        }

    }

    public void onPressTurnUp(bool isDown)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (CheckLock(1))
            return;
        isUp = true;
    }

    public void onReleaseTurnUp()
    {
        isUp = false;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Up.Status == EnumsH.Lock.Lock)
            {
                TurnOffButtonColliders(1);
            }
        }
    }

    public void onPressTurnDown(bool isDown)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (CheckLock(2))
            return;
        isDown2 = true;
    }

    public void onReleaseTurnDown()
    {
        isDown2 = false;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Down.Status == EnumsH.Lock.Lock)
            {
                TurnOffButtonColliders(2);
            }
        }
    }

    /// <summary>
    /// isRight is set before the tutorial check; a hinted right press hands the hint on to the
    /// handbrake after one second.
    /// </summary>
    public void onPressTurnRight(bool isDown)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (CheckLock(3))
            return;
        isRight = true;
        if (RightButtonTutorialActive)
        {
            TurnOffButtonTutorial(3);
            StartCoroutine(show_next_tutorial(5));
        }

    }
    public void onReleaseTurnRight()
    {
        isRight = false;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Right.Status == EnumsH.Lock.Lock)
            {
                TurnOffButtonColliders(3);
            }
        }

    }

    public void onPressRespawn(bool isDown)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        target.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();
    }

    /// <summary>
    /// Returns true when the press must be ignored. Episode 2 never locks, and outside level 1
    /// nothing is locked; button 5 and unknown numbers fall through to false, so the handbrake is
    /// not gated here.
    /// </summary>
    public bool CheckLock(int n)
    {
        if (freezed == true)
        {
            return true;
        }
        if (UserPrefs.currentEpisode == 2)
        {
          
            return false;
        }
        if (UserPrefs.currentLevel == 1)
        {
                switch (n)
            {
                case 1:
                    {
                        if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Up.Status == EnumsH.Lock.Lock)
                        {
                            return true;
                        }

                        break;
                    }
                case 2:
                    {
                        if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Down.Status == EnumsH.Lock.Lock)
                        {
                            return true;
                        }

                        break;
                    }
                case 3:
                    {
                        if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Right.Status == EnumsH.Lock.Lock)
                        {
                            return true;
                        }

                        break;
                    }
                case 4:
                    {
                        if (ButtonStatusPerLevel[UserPrefs.currentLevel - 1].Left.Status == EnumsH.Lock.Lock)
                        {
                            return true;
                        }
                        break;
                    }
            }


        }
        return false;
    }
    /// <summary>
    /// Sound is muted only when enabled in UserPrefs, and SoundMuted records that so the skip
    /// handlers restore volume 1 only in that case.
    /// </summary>
    public void LevelOneTutorial()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = true;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0;
            target.PlaySound = false;
            SoundMuted = true;
        }
        TutorialContainer.gameObject.SetActive(true);
    }

    public void StartTutorial()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = true;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0;
            target.PlaySound = false;
            SoundMuted = true;
        }
        // Levels 1 to 4 show the second tutorial panel; higher levels go straight to the countdown
        // through OnClickSkipTutorial2.
        if (UserPrefs.currentLevel <= 4)
        {
            TutorialContainer2.gameObject.SetActive(true);
        }
        else
            OnClickSkipTutorial2();
    }


    /// <summary>
    /// Ends the level-one intro: restores sound, marks the tutorial as seen, gives the vehicle
    /// physics and makes its rigidbody non-kinematic, shows the up-button hint, and starts the
    /// level timer through isTutorialShown.
    /// </summary>
    public void OnClickSkipTutorial()
    {
        if (SoundMuted)
        {
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = false;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 1;
            target.PlaySound = true;
            SoundMuted = false;
        }
        TutorialContainer.gameObject.SetActive(false);
        UserPrefs.isTutorialShown = true;
        brakeAppliedFT = false;
        isJoyStickUp = true;
        target.GetComponent<WheelControllerGenericNew>().addPhysics();
        target.GetComponent<Rigidbody>().isKinematic = false;
        UpButtonTutorial.SetActive(true);
        UpButtonTutorialActive = true;
        UpButtonCollider.enabled = true;
        isTutorialShown = true;
    }

    /// <summary>
    /// Hides the panel and starts the countdown camera that Start disabled.
    /// </summary>
    public void OnClickSkipTutorial2()
    {
        if (SoundMuted)
        {
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = false;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 1;
            SoundMuted = false;
            target.PlaySound = true;
        }
        TutorialContainer2.gameObject.SetActive(false);
        CameraThreeTwoOne.enabled = true;
        ThreeTwoOneCamera.enabled = true;
    }

    /// <summary>
    /// Tutorials Numbers Labels
    /// </summary>
    private UILabel currentTutorialLabel;
    public GameObject[] TutorialLabels;
    public GameObject ShowTutorialButtons;
    public GameObject CloseTutorialButton;
    public GameObject UpButtonTutorial;
    public GameObject DownButtonTutorial;
    public GameObject LeftButtonTutorial;
    public GameObject RightButtonTutorial;
    public GameObject HandBrakeButtonTutorial;
    public BoxCollider UpButtonCollider;
    public BoxCollider DownButtonCollider;
    public BoxCollider LeftButtonCollider;
    public BoxCollider RightButtonCollider;
    public BoxCollider HandBrakeButtonCollider;
    public bool UpButtonTutorialActive;
    public bool DownButtonTutorialActive;
    public bool LeftButtonTutorialActive;
    public bool RightButtonTutorialActive;
    public bool HandBrakeButtonTutorialActive;
    /// <summary>
    /// One-based count of labels shown so far; label index currentTutorialLabelNo - 1 is the
    /// visible one.
    /// </summary>
    private int currentTutorialLabelNo = 1;
    /// <summary>
    /// With four labels, presses go 1 → 2 → 3 → 4; the press at 3 also swaps in the close button
    /// because 3 + 1 equals the length, and the press at 4 hides the whole tutorial container.
    /// </summary>
    public void OnClickNextTutorial()
    {
        if (currentTutorialLabelNo + 1 == TutorialLabels.Length)
        {
            ShowTutorialButtons.SetActive(false);
            CloseTutorialButton.SetActive(true);
        }
        if (currentTutorialLabelNo >= TutorialLabels.Length)
        {
            TutorialContainer.gameObject.SetActive(false);
            UserPrefs.isTutorialShown = true;
        }
        else
        {
            if (TutorialLabels[currentTutorialLabelNo - 1])
            {
                TutorialLabels[currentTutorialLabelNo - 1].SetActive(false);
            }
            TutorialLabels[currentTutorialLabelNo].SetActive(true);
            currentTutorialLabelNo++;
        }
    }

    private void updateLabelAlpha(float alpha)
    {
        msgPanel.alpha = alpha;
    }

    /// <summary>
    /// Fades the message panel from alpha 1 to 0 over 2 seconds after a 2-second delay, calling
    /// updateLabelAlpha on this object on each update.
    /// </summary>
    public void HideLabel()
    {
        iTween.ValueTo(msgPanel.gameObject, iTween.Hash("from", 1, "to", 0, "delay", 2, "time", 2, "onupdate", "updateLabelAlpha", "easeType", "easeOutCubic", "OnFinished", "destroyobject", "onupdatetarget", gameObject));
    }

    void MoveLabel()
    {
        HideLabel();
    }

    /// <summary>
    /// Saves the panel's start position, clears both indicator flags, and leaves the panel active
    /// but fully transparent, ready for a fade.
    /// </summary>
    void ini_Status()
    {
        org = msgPanel.transform.localPosition;
        leftindi = false;
        rightindi = false;
        if (!msgPanel.gameObject.activeSelf)
        {
            msgPanel.gameObject.SetActive(true);
        }
        msgPanel.alpha = 0.0f;
    }



    public void ChangeVehicle()
    {
        vm.SelectNextVehicle();
    }

    /// <summary>
    /// Runs on both enable and disable. Factor 0 shows the steering wheel, 1 (tilt) hides all
    /// steering controls, and 2 shows the left and right buttons; an exception from any missing
    /// reference is caught and ignored, so the rest of that branch is skipped.
    /// </summary>
    public void changecontrols()
    {
        try
        {
            if (UserPrefs.accelerometerFactor == 0)
            {
                LeftRightBG.SetActive(false);
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(true);
            }
            else if (UserPrefs.accelerometerFactor == 1)
            {
                LeftRightBG.SetActive(false);
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                foreach (GameObject go in OldControls)
                {
                    go.SetActive(false);
                }
                foreach (GameObject go in NewControls)
                {
                    go.SetActive(false);
                }
                steeringWheel.gameObject.SetActive(false);
            }
            else if (UserPrefs.accelerometerFactor == 2)
            {
                leftSteerBtn.SetActive(true);
                rightSteerBtn.SetActive(true);
                LeftRightBG.SetActive(true);
                foreach (GameObject go in NewControls)
                {
                    go.SetActive(false);
                }
                steeringWheel.gameObject.SetActive(false);

            }
        }
        catch (Exception)
        {
        }
    }

    public void OnParkingComplete()
    {
    }
}
