// The game's scenes and popup prefabs, built in code as the Unity scenes and prefabs would hold them.
using System;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes {
	/// <summary>
	/// Shared folder prefix for the in-game popups registered below.
	/// </summary>
	const string SubMenus = "MenusNew/SubMenusNew/";

	/// <summary>
	/// Register itself builds nothing; it hands the host a builder per scene index (0 for the
	/// menus, 1 for gameplay) and one per popup path.
	/// </summary>
	public static void Register() {
		Host.RegisterScene(0, Menus);
		Host.RegisterScene(1, Gameplay);
		Popup(SubMenus + "LevelComplete", LevelComplete);
		Popup(SubMenus + "LevelCrashMenuNew", go => {
			// The crash popup's script gets its penalties label; Buttons adds sprite children
			// named after each entry.
			Add<LevelCrashMenuLocalize>(go).penalties = Label("Penalties", go);
			Buttons(go, "Continue", "Retry", "Revive");
		});
		Popup(SubMenus + "LevelOutOfTime", go => {
			OutOfTimeEventListner m = Add<OutOfTimeEventListner>(go);
			m.Clocks = new GameObject[3];
			// Three clock sprites, clock1 to clock3 in order, all hidden at first.
			for (int i = 0; i < 3; i++)
				m.Clocks[i] = Sprite("Clock" + (i + 1), go, "clock" + (i + 1), false).gameObject;
			// Both timings are half a second.
			m.TimeToChangeClocks = 0.5f;
			m.ClocksStartDelay = 0.5f;
			Buttons(go, "Fuel20", "Fuel50", "Fuel90", "Free", "Skip", "Restart", "Home");
		});
		Popup(SubMenus + "PauseMenu", go => {
			PauseMenuEventListner m = Add<PauseMenuEventListner>(go);
			// Each control is a plain object with an Icon sprite child; the sound control also
			// gets a UIPlaySound.
			m.soundBtn = Control("Sound", go);
			Add<UIPlaySound>(m.soundBtn);
			m.touchControl = Control("Touch", go);
			m.steerControl = Control("Steer", go);
			m.tiltControl = Control("Tilt", go);
			Buttons(go, "Resume", "Restart", "Exit");
		});
		// These two popups are bare roots with no script or children.
		Popup(SubMenus + "UnlockLevelMenuNew", null);
		Popup(SubMenus + "LevelNotUnLocked", null);
		Popup("MenusNew/Loading", go => {
			Add<LoadingScreen>(go);
			Label("LoadingText", go, "Loading...");
		});
	}

	// A popup's root is named after the last part of its path, so commands can reach its script.
	static void Popup(string path, Action<GameObject> fill) {
		Host.RegisterPrefab(path, () => {
			// Takes everything after the last slash, so "MenusNew/Loading" gives Loading; a path
			// without a slash would be used whole, since -1 + 1 is 0.
			GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1));
			// A null filler leaves the root empty.
			fill?.Invoke(go);
			return go;
		});
	}

	/// <summary>
	/// Builds the menu scene: one UI root in which only the main menu starts active, a menu manager
	/// listing the menus, and the garage vehicle with its camera.
	/// </summary>
	static void Menus() {
		GameObject ui = Obj("UIRoot");
		Add<ScreenResolutionHandler>(ui);

		GameObject main = Obj("MainMenu", ui);
		Buttons(main, "Play", "Settings", "Garage");
		UILabel pilot = Label("PilotName", main, "Pilot");
		// The shadow label sits under the pilot label and points back to it.
		Add<ChildLabel>(Label("PilotNameShadow", pilot.gameObject).gameObject).parent = pilot;
		Add<CharacterCounter>(Obj("CharactersLeft", main)).labelToCount = pilot;
		Add<FlagMovement>(Sprite("Flag", main, "flag1").gameObject).dir = "flag";

		// The episode menu starts hidden, and so does its second-episode sprite.
		GameObject episode = Obj("EpisodeMenu", ui, false);
		EpisodeLevelStatus status = Add<EpisodeLevelStatus>(episode);
		status.coinslbl = Label("Coins", episode);
		Buttons(episode, "Episode1", "Back");
		status.secondEpisodeLevel = Sprite("Episode2", episode, "episode2", false).gameObject;

		GameObject levels = Obj("LevelSelectMenu", ui, false);
		// Twelve level buttons named "1" to "12", tagged btnLevel with solid colliders; each shows
		// its lock, hides its selection frame and has three stars.
		for (int i = 1; i <= 12; i++) {
			GameObject b = Sprite(i.ToString(), levels, "level").gameObject;
			b.tag = "btnLevel";
			Box(b, false);
			LevelSelectionMenuListnerNew l = Add<LevelSelectionMenuListnerNew>(b);
			l.lockedSprite = Sprite("Lock", b, "lock").gameObject;
			l.SelectedSprite = Sprite("Selected", b, "selected", false).gameObject;
			for (int s = 0; s < 3; s++)
				l.Stars[s] = Sprite("Star" + (s + 1), b, "star").gameObject;
		}

		GameObject loading = Obj("LoadingMenu", ui, false);
		Add<LoadingScreen>(loading);
		Label("LoadingText", loading, "Loading...");
		// The manager receives the menus in the order main, episode, level select, loading.
		Add<MenuManager>(Obj("MenuManager")).menus = new[] { main, episode, levels, loading };

		// The garage: the vehicle model spun by swipes and the camera tilted by them.
		GameObject vehicle = Obj("Vehicle");
		Add<VehicleStats>(vehicle);
		VehicleColorManager colors = Add<VehicleColorManager>(vehicle);
		colors.bodyPart = Add<MeshRenderer>(Obj("Body", vehicle));
		// The body's shared material, plus three numbered colour materials, one per vehicle index
		// 0 to 2.
		colors.bodyPart.materials = new[] { Asset<Material>("Body") };
		colors.textures = new VehicleMaterial[3];
		for (int i = 0; i < 3; i++)
			colors.textures[i] = new VehicleMaterial { vehicleNo = i, texture = Asset<Material>("Body" + (i + 1)) };
		// The garage camera sits 2 up and 6 back, tilted 3 degrees about x, and is tagged
		// MainCamera.
		GameObject cam = At(Obj("GarageCamera", null, true, "MainCamera"), 0, 2, -6);
		cam.transform.localEulerAngles = new Vector3(3, 0, 0);
		Add<Camera>(cam);
		VehicleSwipeController swipe = Add<VehicleSwipeController>(vehicle);
		swipe.ObjectToMove = vehicle.transform;
		swipe.maincamera = cam.transform;
	}

	/// <summary>
	/// Builds the gameplay scene in this order: camera, drone, countdown, levels and tutorial
	/// zones, race, car, small props, canvas, vehicle manager and HUD, and finally the
	/// GameplayScript wired to them.
	/// </summary>
	static void Gameplay() {
		GameObject cam = At(Obj("MainCamera", null, true, "MainCamera"), 0, 4, -10);
		Add<Camera>(cam);
		VehicleCamera vc = Add<VehicleCamera>(cam);
		SmoothFollow follow = Add<SmoothFollow>(cam);
		// Smooth follow starts off, and it gets the drone as its target once the drone exists.
		follow.enabled = false;
		// The first target the arrow points at, 150 ahead and 10 up.
		GameObject path = At(Obj("PathTarget"), 0, 10, 150);

		// The player's drone.
		GameObject drone = At(Obj("Drone", null, true, "Player"), 0, 1, 0);
		Rigidbody rb = Add<Rigidbody>(drone);
		Box(drone, false);
		Add<AudioSource>(drone).clip = Asset<AudioClip>("DroneEngine");
		Add<MeshRenderer>(Obj("Body", drone)).material = Asset<Material>("DroneBody");
		Transform[] propellers = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Propellers sit at the four corners: i = 0 at (-0.5, 0.2, 0.5), 1 at (0.5, 0.2, 0.5),
			// 2 at (-0.5, 0.2, -0.5), 3 at (0.5, 0.2, -0.5).
			propellers[i] = At(Obj("Propeller" + (i + 1), drone), i % 2 == 0 ? -0.5f : 0.5f, 0.2f, i < 2 ? 0.5f : -0.5f).transform;
			Add<MeshRenderer>(propellers[i].gameObject).material = Asset<Material>("Propeller");
		}
		GameObject arrowGo = At(Obj("Arrow", drone), 0, 1.5f, 0);
		Add<MeshRenderer>(arrowGo).material = Asset<Material>("Arrow");
		ArrowHandler arrow = Add<ArrowHandler>(arrowGo);
		arrow.target = path.transform;
		DroneMovementScript dms = Add<DroneMovementScript>(drone);
		dms.Arrow = arrowGo;
		Add<DroneUserControl>(drone);
		ElisaScript fans = Add<ElisaScript>(drone);
		fans.propellers = propellers;
		// Propeller spin and the autopilot both start disabled on the drone.
		fans.enabled = false;
		CarAIControl autopilot = Add<CarAIControl>(drone);
		autopilot.enabled = false;
		Add<EVP.VehicleVisuals>(drone);
		MyLapandPosition droneLap = Add<MyLapandPosition>(drone);
		droneLap.isPlayer = true;
		// The wheel controller gets the arrow, sparks, autopilot, follow camera, a point 1 behind
		// the drone, the hidden fireworks and the body.
		WheelControllerGenericNew wc = Add<WheelControllerGenericNew>(drone);
		wc.arrowHandler = arrow;
		wc.sparks = Add<ParticleSystem>(Obj("Sparks", drone));
		wc.dronAi = autopilot;
		wc.smoothfollow = follow;
		wc.emptyBody = At(Obj("EmptyBody", drone), 0, 0, -1);
		wc.fireworks = Obj("Fireworks", drone, false);
		Add<ParticleSystem>(wc.fireworks);
		wc.rb = rb;
		follow.target = drone.transform;
		// A world marker under the main camera tracks the drone.
		Add<UIToWorldSpace>(Obj("WorldMarker", cam)).target = drone.transform;

		// The coin effect root starts inactive.
		GameObject coins = Obj("CoinsEffect", null, false);
		Add<ParticleSystem>(Obj("CoinParticles", coins));

		// The countdown: its own camera; the game camera is off while it runs.
		GameObject countdown = At(Obj("CountdownCamera"), 0, 3, -6);
		Add<AudioSource>(countdown).clip = Asset<AudioClip>("Countdown");
		Camera countdownCamera = Add<Camera>(countdown);
		GameStartAnim anim = Add<GameStartAnim>(countdown);
		// The countdown script starts disabled with its 321 and GO sprites hidden, and it is given
		// the main camera.
		anim.enabled = false;
		anim.gameObject321 = Sprite("321", countdown, "321", false).gameObject;
		anim.gameObjectGO = Sprite("GO", countdown, "go", false).gameObject;
		anim.newCamera = cam;

		// Levels: each holds its rings, the finish, obstacles; level 1 also the tutorial zones.
		GameObject all = Obj("AllHurdles", null, false);
		GameObject[] gates = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			// Eight gates alternate x between -8 and 8 at z 25, 50, and so on up to 200; each
			// gate's checkpoint is its own ring, inactive like every ring.
			gates[i] = At(Obj("Gate" + (i + 1), all), i % 2 == 0 ? -8 : 8, 5, 25 * (i + 1));
			Add<MyCheckPoint>(gates[i]).m_My_Checkpoint = Ring("GateRing" + (i + 1), gates[i], 0, 0, 0);
		}
		LevelSpawning spawning = Add<LevelSpawning>(Obj("LevelSpawning"));
		spawning.Levels = new GameObject[12];
		for (int n = 1; n <= 12; n++) {
			// Twelve levels, all inactive, sit under the spawner and are listed in order.
			GameObject level = spawning.Levels[n - 1] = Obj("Level" + n, spawning.gameObject, false);
			HurdlesManager hm = Add<HurdlesManager>(level);
			// Rings per level cycle 3, 4, 5: level 1 gets 3, level 2 gets 4, level 4 gets 3 again.
			// Ring i sits at height 4 + i and z 20(i + 1).
			hm.hurdles = new GameObject[3 + (n - 1) % 3];
			for (int i = 0; i < hm.hurdles.Length; i++)
				hm.hurdles[i] = Ring("Ring" + (i + 1), level, 0, 4 + i, 20 * (i + 1));
			hm.greenRingMaterial = Asset<Material>("GreenRing");
			hm.firstWayPoint = At(Obj("WayPoint", level), 0, 4, 10).transform;
			// The finish trigger sits one ring-spacing past the last ring: level 2, with four
			// rings, puts it at z 100.
			Box(At(Obj("Complete", level), 0, 5, 20 * (hm.hurdles.Length + 1)));
			for (int h = 1; h <= 3; h++)
				Box(At(Obj("Hurdle" + h, level, true, "Hurdle"), h == 2 ? 3 : -3, 4, 20 * h + 10), false);
			LevelData data = Add<LevelData>(level);
			data.cameraPath = Obj("CameraPath", level);
			// Every level shares the same per-level hurdle counts and the same eight gates; the
			// selection array has one slot per gate.
			data.levelProperties = new LevelProperties { HM = hm, HurdlesPerLevel = new[] { 3, 3, 4, 4, 4, 5, 5, 5, 6, 6, 6, 6 }, AllHurdles = gates };
			data.HurdlesSelected = new int[8];
		}
		// Level one's tutorial chain: up hint off and down on, then the canvas up and down prompts, then left.
		GameObject first = spawning.Levels[0];
		// The zones are 6 apart, from z 6 to 24; only the first starts active.
		TutorialButtonHandler zUp = Zone("ZoneUp", first, true, 6), zDown = Zone("ZoneDown", first, false, 12),
			zForward = Zone("ZoneForward", first, false, 18), zBack = Zone("ZoneBackward", first, false, 24);
		zUp.TurnUpOff = zUp.TurnDownON = true;
		zDown.TurnDownOff = zDown.TurnForwardON = true;
		zForward.TurnForwardOff = zForward.TurnBackwardON = true;
		zBack.TurnBackwardOff = zBack.TurnLeftON = true;
		// Each zone names the next; the backward zone ends the chain.
		zUp.Next = zDown.gameObject;
		zDown.Next = zForward.gameObject;
		zForward.Next = zBack.gameObject;

		// The race: checkpoint zones "1".."4", an AI car heading for "2", and the ranking.
		GameObject checkpoints = Obj("Checkpoints");
		Transform[] cps = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Checkpoints "1" to "4" are triggers at z 40, 80, 120 and 160; the finish trigger is
			// at z 0.
			cps[i] = At(Obj((i + 1).ToString(), checkpoints), 0, 5, 40 * (i + 1)).transform;
			Box(cps[i].gameObject);
			Add<UpdateUserCheckPoint>(cps[i].gameObject);
		}
		GameObject finish = At(Obj("Finish", checkpoints), 0, 5, 0);
		Box(finish);
		Add<FinalCheckPoint>(finish);
		GameObject aiCar = At(Obj("AICar"), 5, 1, 0);
		Box(aiCar, false);
		CarAIControl ai = Add<CarAIControl>(aiCar);
		// cps[1] is the checkpoint named "2".
		ai.SetTarget(cps[1]);
		MyLapandPosition aiLap = Add<MyLapandPosition>(aiCar);
		aiLap.MyAi = ai;
		RacePositionManager race = Add<RacePositionManager>(Obj("RaceManager"));
		race.Total_CheckPoints = 4;
		// Both racers are ranked over four checkpoints, with the drone first in the list.
		race.cars = new[] { droneLap, aiLap };

		// The car and its camera, parked aside; the zone that shows objects for "Player2".
		GameObject car = At(Obj("Car"), 30, 0, 0);
		Add<Rigidbody>(car);
		Add<CarController>(car);
		Add<UserControlCar>(car);
		Add<VehicleControl>(car);
		GameObject carCam = Obj("CarCamera");
		Add<Camera>(carCam);
		VehicleCameraOLD oldCam = Add<VehicleCameraOLD>(carCam);
		oldCam.target = car.transform;
		// Two camera views on the car: one 5 behind and 2 up, one 0.5 ahead at 1.2 up.
		oldCam.cameraSwitchView = new[] { At(Obj("CarView1", car), 0, 2, -5).transform, At(Obj("CarView2", car), 0, 1.2f, 0.5f).transform };
		GameObject toggle = At(Obj("ToggleZone"), 30, 0, 20);
		Box(toggle);
		// The zone at z 20 holds two hidden objects for ToggleGO.
		Add<ToggleGO>(toggle).objects = new[] { Obj("Toggled1", toggle, false), Obj("Toggled2", toggle, false) };
		// A solid object tagged Player2 stands at (30, 0, 15).
		Box(At(Obj("Player2", null, true, "Player2"), 30, 0, 15), false);

		// Small scene scripts.
		GameObject beacon = Obj("Beacon");
		Add<BlinkObject>(beacon).obj = Obj("BeaconLight", beacon);
		GameObject tree = At(Obj("XmasTree"), -20, 0, 30);
		Add<MeshRenderer>(tree).material = Asset<Material>("TreeLights");
		XMaxTreeLighting lighting = Add<XMaxTreeLighting>(tree);
		lighting.greenTextureOff = Asset<Texture>("GreenOff");
		lighting.greenTextureOn = Asset<Texture>("GreenOn");
		Add<UITexture>(Obj("SubMenuBackground", null, true, "SubMenuBackground")).enabled = false;

		GameObject canvasGo = Obj("Canvas");
		Add<CanvasGroup>(canvasGo);
		CanvasListener canvas = Add<CanvasListener>(canvasGo);
		// All four up and down prompts start hidden.
		canvas.Image_UP = Obj("ImageUp", canvasGo, false);
		canvas.Image_Down = Obj("ImageDown", canvasGo, false);
		canvas.Text_UP = Obj("TextUp", canvasGo, false);
		canvas.Text_Down = Obj("TextDown", canvasGo, false);

		GameObject vehicles = Obj("VehicleManager");
		EVP.VehicleManager vm = Add<EVP.VehicleManager>(vehicles);
		// Only the first of the two vehicles starts active.
		vm.vehicles = new[] { Obj("VehicleA", vehicles), Obj("VehicleB", vehicles, false) };

		HUDMenuEventListner hud = Hud(dms, drone, vm, anim, countdownCamera);

		// Built last, so the HUD's Start has run when this hides it.
		GameplayScript gs = Add<GameplayScript>(Obj("Gameplay"));
		gs.levelSpawning = spawning;
		gs.playerCar = drone;
		gs.HUD = hud;
		gs.Canvas = canvas;
		// Level 1's data is the starting level data.
		gs.levelData = spawning.Levels[0].GetComponent<LevelData>();
		gs.PlayerDrone = dms;
		gs.AIDrones = new[] { ai };
		gs.AllHurdles = all;
		gs.Arrow = arrow;
		gs.smoothfollow = follow;
		gs.firstPathTarget = path.transform;
		gs.coinsEffect = coins;
		gs.VC = vc;
	}

	/// <summary>
	/// Builds a second UI root for the HUD and returns its listener, wired to the drone, the
	/// vehicle manager and the countdown camera.
	/// </summary>
	static HUDMenuEventListner Hud(DroneMovementScript drone, GameObject droneGo, EVP.VehicleManager vm, GameStartAnim anim, Camera countdownCamera) {
		GameObject ui = Obj("UIRoot");
		Add<ScreenResolutionHandler>(ui);
		GameObject go = Obj("HUD", ui, true, "Hud");
		Add<UIPanel>(go);
		HUDMenuEventListner hud = Add<HUDMenuEventListner>(go);
		// Level one's tutorial opens with up free (its hint shows first); the rest unlock as it goes.
		hud.ButtonStatusPerLevel = new ButtonStatus[12];
		for (int i = 0; i < 12; i++) {
			ButtonStatus b = hud.ButtonStatusPerLevel[i] = new ButtonStatus();
			foreach (ButtonstoLock l in new[] { b.Up, b.Down, b.Left, b.Right, b.Brake })
				l.Status = i == 0 && l != b.Up ? EnumsH.Lock.Lock : EnumsH.Lock.Not_Lock;
		}
		hud.car = droneGo;
		hud.Manager = Add<NewCarManager>(Obj("CarManager", go));
		hud.target = drone;
		hud.vm = vm;
		hud.ThreeTwoOneCamera = anim;
		hud.CameraThreeTwoOne = countdownCamera;

		// Each control button has a solid collider kept by the HUD; the left and right ones also
		// serve as the steer buttons.
		hud.UpButtonCollider = Box(Sprite("Up", go, "up").gameObject, false);
		hud.DownButtonCollider = Box(Sprite("Down", go, "down").gameObject, false);
		hud.LeftButtonCollider = Box(Sprite("Left", go, "left").gameObject, false);
		hud.RightButtonCollider = Box(Sprite("Right", go, "right").gameObject, false);
		hud.HandBrakeButtonCollider = Box(Sprite("Brake", go, "brake").gameObject, false);
		hud.leftSteerBtn = hud.LeftButtonCollider.gameObject;
		hud.rightSteerBtn = hud.RightButtonCollider.gameObject;
		// The hints all start hidden.
		hud.UpButtonTutorial = Sprite("UpHint", go, "hint", false).gameObject;
		hud.DownButtonTutorial = Sprite("DownHint", go, "hint", false).gameObject;
		hud.LeftButtonTutorial = Sprite("LeftHint", go, "hint", false).gameObject;
		hud.RightButtonTutorial = Sprite("RightHint", go, "hint", false).gameObject;
		hud.HandBrakeButtonTutorial = Sprite("BrakeHint", go, "hint", false).gameObject;
		hud.LeftRightBG = Sprite("LeftRightBG", go, "steer-bg").gameObject;
		hud.steeringWheel = Add<SteeringWheel>(Sprite("SteeringWheel", go, "wheel").gameObject);
		hud.NewControls = new[] { Sprite("WheelFrame", go, "wheel-frame").gameObject };
		hud.OldControls = new[] { Sprite("ArrowPad", go, "arrow-pad").gameObject };
		// The engine tween is stored in a static field, so it is shared rather than held per HUD.
		HUDMenuEventListner.engineTween = Add<TweenScale>(Sprite("Engine", go, "engine").gameObject);
		Buttons(go, "Pause", "Respawn", "Horn", "Wiper", "Hazard", "Lights", "ChangeVehicle", "Camera");
		hud.lights = new GameObject[3];
		for (int i = 0; i < 3; i++)
			hud.lights[i] = Sprite("Light" + (i + 1), go, "lights" + (i + 1), i == 0).gameObject;

		hud.msgPanel = Add<UIWidget>(Obj("MsgPanel", go));
		Label("Message", hud.msgPanel.gameObject);
		hud.rpmSprite = Sprite("Rpm", go, "rpm");
		hud.timerLabel = Label("Timer", go);
		hud.speedLabel = Label("Speed", go, "0");
		hud.gearLabel = Label("Gear", go, "1");
		hud.rpmLabel = Label("RpmLabel", go, "0");
		hud.playerPosition = Label("Position", go);
		hud.MinusXPLbl = Label("MinusXP", go);
		hud.PlusXPLbl = Label("PlusXP", go);
		hud.CongratulationsLbl = Label("Congratulations", go, "Congratulations!");

		// Both tutorial containers start hidden. Inside the first, only the first label and the
		// next button show, the close button is hidden, and the skip sprite is not stored.
		hud.TutorialContainer = Add<UIWidget>(Obj("Tutorial", go, false));
		GameObject tutorial = hud.TutorialContainer.gameObject;
		hud.TutorialLabels = new GameObject[3];
		for (int i = 0; i < 3; i++)
			hud.TutorialLabels[i] = Label("TutorialLabel" + (i + 1), tutorial, "Tutorial " + (i + 1), i == 0).gameObject;
		hud.ShowTutorialButtons = Sprite("NextTutorial", tutorial, "next").gameObject;
		hud.CloseTutorialButton = Sprite("CloseTutorial", tutorial, "close", false).gameObject;
		Sprite("SkipTutorial", tutorial, "skip");
		hud.TutorialContainer2 = Add<UIWidget>(Obj("Tutorial2", go, false));
		Label("Tutorial2Text", hud.TutorialContainer2.gameObject, "Fly through the rings");
		return hud;
	}

	/// <summary>
	/// Fills the level-complete popup: three cash labels and penalties, paired home and retry
	/// buttons, next, a Tweet button that nothing references, and three star sprites.
	/// </summary>
	static void LevelComplete(GameObject go) {
		LevelCompleteMenuLocalize m = Add<LevelCompleteMenuLocalize>(go);
		m.levelCompleteCash = Label("LevelCash", go);
		m.healthBonusCash = Label("HealthBonus", go);
		m.totalCash = Label("TotalCash", go);
		m.penalties = Label("Penalties", go);
		m.nextBtn = Button("Next", go);
		m.homeBtn1 = Button("Home", go);
		m.homebtn2 = Button("Home2", go);
		m.restartbtn1 = Button("Retry", go);
		m.restartbtn2 = Button("Retry2", go);
		Button("Tweet", go);
		m.Star1Filled = Sprite("Star1", go, "star").gameObject;
		m.Star2Filled = Sprite("Star2", go, "star").gameObject;
		m.Star3Filled = Sprite("Star3", go, "star").gameObject;
	}

	/// <summary>
	/// Parents first, then tags, then sets the active flag; position is left to At.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.SetParent(parent.transform);
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	static GameObject At(GameObject go, float x, float y, float z) {
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// Missing art: a blank placeholder named after what it stands for.
	static T Asset<T>(string name) where T : UnityEngine.Object, new() {
		// The new() constraint limits this to types with a public parameterless constructor.
		return new T { name = name };
	}

	static UILabel Label(string name, GameObject parent, string text = "", bool active = true) {
		UILabel l = Add<UILabel>(Obj(name, parent, active));
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, GameObject parent, string sprite, bool active = true) {
		UISprite s = Add<UISprite>(Obj(name, parent, active));
		s.spriteName = sprite;
		return s;
	}

	static GameObject Button(string name, GameObject parent) {
		// The sprite is the lower-cased name, so Home2 uses home2.
		return Sprite(name, parent, name.ToLower()).gameObject;
	}

	static void Buttons(GameObject parent, params string[] names) {
		foreach (string n in names)
			Button(n, parent);
	}

	// A button holding a child sprite for its state, as the pause menu's controls.
	static GameObject Control(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		Sprite(name + "Icon", go, name.ToLower());
		return go;
	}

	/// <summary>
	/// Colliders are triggers unless asked otherwise.
	/// </summary>
	static BoxCollider Box(GameObject go, bool trigger = true) {
		BoxCollider c = Add<BoxCollider>(go);
		c.isTrigger = trigger;
		return c;
	}

	// A ring (inactive until its turn) with a trigger child, both tagged Collectable.
	static GameObject Ring(string name, GameObject parent, float x, float y, float z) {
		// The ring starts inactive while its trigger child is active, so the child only takes part
		// once the ring is switched on.
		GameObject ring = At(Obj(name, parent, false, "Collectable"), x, y, z);
		Box(ring);
		Box(Obj(name + "Trigger", ring, true, "Collectable"));
		Add<MeshRenderer>(ring).material = Asset<Material>("Ring");
		return ring;
	}

	static TutorialButtonHandler Zone(string name, GameObject level, bool active, float z) {
		// Tutorial zones are triggers 3 up, at the given z along the level's axis.
		GameObject go = At(Obj(name, level, active), 0, 3, z);
		Box(go);
		return Add<TutorialButtonHandler>(go);
	}
}
