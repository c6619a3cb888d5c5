/*
 * Player car controller for how a level ends: it counts hurdle hits, reacts to collectable rings
 * and finish triggers, and sends every outcome (out of time, crash, complete) through one static
 * isLevelFinished latch and a delayed Invoke. Completion updates unlock progress and the health
 * and time bonuses in UserPrefs, then saves them. removePhysics and addPhysics freeze and release
 * the Rigidbody, and Revive, AddTime and Respawn use them to resume play. Much of the state is
 * static and is reset in Awake and Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVP;
using DG.Tweening;
using EZObjectPools;

public class WheelControllerGenericNew : MonoBehaviour
{
    public Transform lookAtCamera;
	private HUDMenuEventListner hud;
	/// <summary>
	/// These counts are static, so they are shared and outlive one scene; Awake zeroes NumberOfHits
	/// and Start sets NumberOfHitsAllowed from the level.
	/// </summary>
	public static int NumberOfHits = 0;
	public static int NumberOfHitsAllowed = 0;
	public static bool islevelCompleted= false;
	public  int HealthRemaining = 0;
    public ParticleSystem sparks;
	public ArrowHandler arrowHandler;
    float[] cameraValues = new float[3];
	public VehicleCameraController VCC;
	public Rigidbody rb;
	public CarAIControl dronAi;
	public SmoothFollow smoothfollow;
	public GameObject emptyBody;
	public GameObject fireworks;



    /// <summary>
    /// Dashboard state kept in the static curStatus; ini_Status resets it together with checking,
    /// isFirstTime, setLane and health.
    /// </summary>
    public struct status
    {
        public int turn;
        public int indi;
        public bool seatbelt;
        public bool engine;
        public bool sportsMode;
        public bool isValid;
        public bool isjunction;
        public bool isHazard;
        public bool isWiper;
        public bool isIndiReq;
        public int lastIndi;
        public bool previsHigh;
        public bool previsUp;
        public bool curisHigh;
        public bool curisUp;
        public int speedLimit;
    }

    public static status curStatus;
    public static bool isFirstTime;
    public static bool isLevelFinished = false;
    public static bool checking;
	bool setLane;
	
	
	void ini_Status()
    {
        curStatus.indi = 0;
        curStatus.turn = 0;
        curStatus.seatbelt = false;
        curStatus.engine = true;
        curStatus.sportsMode = false;
        curStatus.isIndiReq = false;
        curStatus.isWiper = false;
        curStatus.isHazard = false;
        curStatus.speedLimit = 0;
        curStatus.isjunction = false;

        checking = false;
        isFirstTime = true;
        curStatus.lastIndi = 0;
		setLane = true;
		HealthRemaining = 100;
    }

 

	void OnDisable()
	{
	
	}

	void Awake ()
	{
		for (int i = 0; i < cameraValues.Length; i++) {
			cameraValues [i] = 0;
		}
			
		cameraValues [0] = 10f;
		cameraValues [1] = 3.75f;
		cameraValues [2] = 0.5f;
		rb = GetComponent<Rigidbody> ();
		// Hits and UserPrefs.mistakes restart at zero whenever this car awakes.
		NumberOfHits = 0;
		UserPrefs.mistakes = 0;
	}
	
	
    void Start()
	{
		 hud = SingletonGamePlay<GameplayScript>.Instance.HUD;
		Time.timeScale = 1;
		islevelCompleted = false;
		isLevelFinished = false;
		// Levels 1 to 4 of episode 1 allow 20 hits and levels 5 to 7 allow 8; level 8 and up, and
		// every other episode, allow 5.
		if(UserPrefs.currentLevel <= 4 && UserPrefs.currentEpisode == 1){
			NumberOfHitsAllowed = 20;
		}else if(UserPrefs.currentLevel > 4 &&UserPrefs.currentLevel < 8 && UserPrefs.currentEpisode == 1){
			NumberOfHitsAllowed = 8;
		}else{
			NumberOfHitsAllowed = 5;
		}
	}

    void LateUpdate()
    {

    }

	/// <summary>
	/// Ends the level by handing the car to the AI: fireworks play, the camera switches from
	/// VehicleCamera to SmoothFollow on emptyBody, the drone drives toward firstPathTarget with
	/// user control off, and completion follows 3 s later with health 0.
	/// </summary>
	public void LevelCompleteAnimation(){
		levelCompleteFireWorks ();
		Camera.main.GetComponent<VehicleCamera> ().enabled = false;
		SingletonGamePlay<GameplayScript>.Instance.smoothfollow.enabled = true;
		SingletonGamePlay<GameplayScript>.Instance.smoothfollow.target = emptyBody.transform;
        GetComponent<DroneMovementScript>().isIADrone = true;
		dronAi.SetTarget (SingletonGamePlay<GameplayScript>.Instance.firstPathTarget);
		dronAi.enabled = true;
        GetComponent<DroneUserControl>().enabled = false;
		levelCompleted (3f, 0);
	}
   
    
	void OnTriggerEnter(Collider collisionInfo)
	{
		// Triggers are ignored outside the GAMEPLAY state and until Start has fetched hud.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;	
		}
		if (hud != null) {
			// A trigger whose name contains Complete freezes the car after 1 s and finishes the
			// level after 2.5 s with health 0, which later gives a health bonus of 0.
			if (collisionInfo.gameObject.name.Contains("Complete")) {
				Invoke ("removePhysics", 1);
				SingeltonBase<SubMenusManager>.Instance.DisableHud ();
				levelCompleted (2.5f,0);
			} else if (collisionInfo.gameObject.CompareTag ("Collectable")) {
                // Both the parent's and the trigger's instance IDs are passed, so NextHurdle
                // accepts the ring whichever of the two is the hurdle entry.
                FindObjectOfType <HurdlesManager> ().NextHurdle (collisionInfo.transform.parent.gameObject.GetInstanceID (), collisionInfo.gameObject.GetInstanceID (), arrowHandler);
				// The pose at the last collected ring becomes the point Respawn returns to.
				UserPrefs.respawnPosition = transform.position;
				UserPrefs.respawnRotation = transform.rotation;
				SingletonGamePlay<GameplayScript>.Instance.coinsEffect.transform.position = collisionInfo.transform.position;
				SingletonGamePlay<GameplayScript>.Instance.coinsEffect.transform.rotation = collisionInfo.transform.rotation;
                SingletonGamePlay<GameplayScript>.Instance.enableCheckPointEffect();
			}
		}
	}

	/// <summary>
	/// The first finish call wins, and later ones are ignored until Revive or AddTime clears isLevelFinished.
	/// </summary>
	public void levelOutofTime(float time){
		if(!isLevelFinished){
			isLevelFinished = true;
			Invoke ("OutofTime",time);
		}
	}
	public void levelFailed(float time){
		if(!isLevelFinished){
			isLevelFinished = true;
			Invoke ("levelFail",time);
		}
	}

	public void levelCompleted(float time,int health){
		// The arrow is hidden even when the level has already finished.
		arrowHandler.gameObject.SetActive (false);
		if(!isLevelFinished){
			HealthRemaining = health;
			isLevelFinished = true;
			Invoke ("levelComplete",time);
		}
	}

	/// <summary>
	/// OutofTime and levelFail share the same shutdown and differ only in the game state they
	/// report, LEVELOUTOFTIME or CRASHED.
	/// </summary>
	void OutofTime(){
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
		removePhysics();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELOUTOFTIME);
	}

    void levelFail()
    {
		Debug.LogError("in fail");
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();	
		removePhysics ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);
    }

	/// <summary>
	/// Works like Revive but keeps the hit count and restarts the HUD clock at 30 seconds.
	/// </summary>
	public void AddTime()
	{
		isLevelFinished = false;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
		SingletonGamePlay<GameplayScript>.Instance.HUD.time = 30.0f;
		addPhysics ();
		Time.timeScale = 1;
		HUDMenuEventListner.isJoyStickUp = true;
	}
   
	void OnCollisionEnter (Collision collision){
       
        if (collision.gameObject.CompareTag("Hurdle"))
        {
                NumberOfHits++;
            // Every Hurdle hit counts; reaching the limit fails the level 1.5 s later, and
            // levelFailed ignores later calls while isLevelFinished stays set.
            if (NumberOfHits >= NumberOfHitsAllowed)
            {
                levelFailed(1.5f);
            }

            if (collision.contacts.Length > 0)
            {
                foreach (ContactPoint contact in collision.contacts)
                {
                    if (contact.thisCollider.gameObject.layer == LayerMask.NameToLayer("Ignore Wheel Cast"))
                        continue;
                    // Effects play only for contacts whose normal points along the impact
                    // direction (dot above 0.1) at a relative speed above about 0.32, because 0.1
                    // is compared with the squared magnitude; each such contact replays the sparks
                    // and the sound.
                    if (Vector3.Dot(contact.normal, collision.relativeVelocity.normalized) > .1f)
                    {
                        if (collision.relativeVelocity.sqrMagnitude > 0.1f)
                        {
                            if (sparks)
                            {
                                sparks.transform.position = contact.point;
                                sparks.transform.rotation = Quaternion.LookRotation(collision.relativeVelocity.normalized, contact.normal);
                                sparks.Play();
                            }
                            SingeltonBase<SoundManager>.Instance.VehicleCrashSound();
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Runs through Invoke after levelCompleted: it freezes the car, updates unlocks and bonuses,
	/// switches to LEVELCOMPLETE and saves UserPrefs.
	/// </summary>
	void levelComplete(){
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();
		removePhysics ();



		// Progress advances only when the finished level is the episode's highest unlocked one:
		// finishing level 5 with 5 unlocked unlocks 6, and at 12, episode 1 moves on and unlocks
		// episode 2 instead.
		if (UserPrefs.currentLevel == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]) {
			if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] + 1 <= 12){
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
			}
			else if(UserPrefs.currentEpisode < 2){
				UserPrefs.currentEpisode++;
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode - 1] = true;
				UserPrefs.isNewEpisodeUnlocked = true;
				UserPrefs.unlockedEpisodeNumber = UserPrefs.currentEpisode;			
			}
		}

		// For example, health 60 falls to the second branch and gives 70, exactly 70 also gives
		// 70, and 71 gives 100.
		if(HealthRemaining > 70)
		{
			UserPrefs.healthBonus = 100;
		}
		else if(HealthRemaining > 50 )
		{
			UserPrefs.healthBonus = 70;
		}
		else if(HealthRemaining > 40)
		{
			UserPrefs.healthBonus = 40;
		}
		else if(HealthRemaining > 20)
		{
			UserPrefs.healthBonus = 20;
		}
		else{
			UserPrefs.healthBonus = 0;
		}


		// By the seconds left: under 40 gives 40, 40 up to under 60 gives 70, otherwise 100.
		if(hud.time < 40)
		{
			UserPrefs.timeBonus = 40;
		}
		else if(hud.time < 60)
		{
			UserPrefs.timeBonus = 70;
		}
		else
		{
			UserPrefs.timeBonus = 100;
		}
		int score = Mathf.CeilToInt ((float)NumberOfHits / NumberOfHitsAllowed * 100f) + Mathf.CeilToInt (hud.time / Constants.timePerLevel [UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] * 100f);
		UserPrefs.starsAgainstLevel [UserPrefs.currentLevel - 1] = 3;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
		UserPrefs.Save ();
	}

	/// <summary>
	/// Freezing every position and rotation axis holds the car in place; addPhysics clears all
	/// constraints again, and both keep HUDMenuEventListner.freezed in step.
	/// </summary>
	public void removePhysics(){

		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		HUDMenuEventListner.freezed = true;


	}
	public void addPhysics(){
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		HUDMenuEventListner.freezed = false;
	}
	/// <summary>
	/// Clears the finish latch and resumes play; hits are halved with integer division, so 7
	/// becomes 3.
	/// </summary>
	public void Revive(){
		isLevelFinished = false;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
		NumberOfHits = NumberOfHits / 2;
		addPhysics ();
	}

	/// <summary>
	/// The car stays frozen while it is moved to the saved pose; physics returns after a 1 s blink,
	/// or after 0.3 s in driver view.
	/// </summary>
	public void Respawn(){
		removePhysics ();
		transform.position = UserPrefs.respawnPosition;
		transform.rotation = UserPrefs.respawnRotation;
        if (!GetComponent<VehicleVisuals>().isDriverViewCam)
        {
            StartCoroutine(RespawnEffect());
        }
        else
        {
            StartCoroutine(AddPhysicsWithDelay());
        }
    }

    IEnumerator AddPhysicsWithDelay()
    {
        yield return new WaitForSeconds(0.3f);
        addPhysics();
    }

    IEnumerator RespawnEffect(){

		EnableMeshRendererInChildren (false);
		yield return new WaitForSeconds (0.2f);
		EnableMeshRendererInChildren (true);
		yield return new WaitForSeconds (0.2f);
		EnableMeshRendererInChildren (false);
		yield return new WaitForSeconds (0.2f);
		EnableMeshRendererInChildren (true);
		yield return new WaitForSeconds (0.2f);
		EnableMeshRendererInChildren (false);
		yield return new WaitForSeconds (0.2f);
		EnableMeshRendererInChildren (true);
		addPhysics ();
	}
    
    /// <summary>
    /// Toggles both plain and skinned mesh renderers of the car and its children, which is how
    /// RespawnEffect makes the car blink.
    /// </summary>
    void EnableMeshRendererInChildren(bool enable){
		MeshRenderer[] meshrends = transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer mr in meshrends) {
			mr.enabled = enable;
		}
		SkinnedMeshRenderer[] meshrendsSkinned = transform.GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach (SkinnedMeshRenderer mr in meshrendsSkinned) {
			mr.enabled = enable;
		}
	}

	public void levelCompleteFireWorks(){
		fireworks.SetActive (true);
	}

    
  }
