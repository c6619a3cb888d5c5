/*
 * Gameplay singleton that holds scene references; on start it finds the car tagged Player, picks
 * the level's LevelData and runs a timed intro. Initialize hides the HUD and starts an Invoke
 * chain: TurnOnFans after 0.5 s, MoveUp 0.5 s later and StopUpward 1.2 s after that. StopUpward
 * freezes the car and shows the HUD with a tutorial; GameStartAnim later releases the car through
 * addPhysics.
 */
using UnityEngine;
using DG.Tweening;

public class GameplayScript : SingletonGamePlay<GameplayScript>
{
    public LevelSpawning levelSpawning;
	public GameObject playerCar;
	public HUDMenuEventListner HUD;
	public CanvasListener Canvas;

	public LevelData levelData;
	public DroneMovementScript PlayerDrone;
	public CarAIControl[] AIDrones;
	public GameObject AllHurdles;
	public ArrowHandler Arrow;
	public bool startAnim;
	public SmoothFollow smoothfollow;
	public Transform firstPathTarget;
	public GameObject coinsEffect;
	public VehicleCamera VC;

    // Use this for initialization
    void Start ()
	{
		startAnim = true;
		Initialize();
		VC = Camera.main.GetComponent<VehicleCamera> ();
	}
    
	public void enableCheckPointEffect(){
		coinsEffect.SetActive (true);
		coinsEffect.GetComponentInChildren<ParticleSystem>().Play();
		coinsEffect.GetComponentInChildren<ParticleSystem>().enableEmission = true;
	}

	public void disableCheckPointEffect(){
		coinsEffect.SetActive (false);
	}
	public void SetTarget(){
	}
	public void ChangeDamping(){
		
	}
	void Update(){
		
	}
	public void Initialize ()
	{
		// The lookup runs only when no car was assigned, and Arrow is then taken from the drone's
		// Arrow object.
		if(!playerCar)
		{
			playerCar = GameObject.FindGameObjectWithTag("Player");
			if(playerCar)
			{
				PlayerDrone = playerCar.GetComponent<DroneMovementScript>();
			}
			
			if(PlayerDrone)
			{
				Arrow = PlayerDrone.Arrow.GetComponent<ArrowHandler>();
			}
		}

		// Only episode 1 picks a level object from the current level, so level 3 reads Levels[2];
		// every other episode takes Levels[0].
		if (UserPrefs.currentEpisode == 1) {
			levelData = levelSpawning.Levels [UserPrefs.currentLevel - 1].GetComponent<LevelData>();
		} else {
			levelData = levelSpawning.Levels [0].GetComponent<LevelData>();

		}
		if(playerCar)
		{
			UserPrefs.initialezed = true;
		}

		if(Constants.GameMode == Constants.GAME_MODE.Countdown)
        {
			AllHurdles.SetActive(true);
		}
		DisableHud();
		Invoke ("TurnOnFans",0.5f);
		// This uses PlayerDrone, which Initialize looks up only when playerCar was not already
		// set.
		if (UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel == 1) {
			PlayerDrone.maxForwardSpeed = 1;
			PlayerDrone.forceUpHover = 800;
		}
	}

	public void DisableHud() {
		
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();
	}
	public void StopUpward(){
		HUDMenuEventListner.isUp = false;
		playerCar.GetComponent<WheelControllerGenericNew>().removePhysics ();
		ShowPopup ();
	}

	public void MoveUp(){
		HUDMenuEventListner.isUp = true;
		Invoke ("StopUpward", 1.2f);
	}
	public void TurnOnFans(){
		playerCar.GetComponent<ElisaScript>().enabled = true;
		Invoke ("MoveUp", 0.5f);
	}
	public void ShowPopup(){
		
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
		if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1) {
			HUD.LevelOneTutorial();
		} else {
			HUD.StartTutorial ();
		}
	}
	public void InitialCameraEffect(){
	}
	
}
