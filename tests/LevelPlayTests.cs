/*
 * Plays levels end to end: newline-separated commands (load, wait, send, show, tilt, key, type) go
 * to Play.Run, and the scene is then checked through objects found by name, the HUD listener,
 * static flags and the game state's name. Level starts over with Play.Start(0), stores episode,
 * level and control in UserPrefs and loads; Flying waits eight seconds more. Every wait moves the
 * same scene on, so the times in a test add up across calls and its steps must stay in order.
 * Logged sounds, effects and shown panels are searched for in the text Play.Run returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level play (start, tutorials, controls, timer, rings, hurdles, respawn, race, car, HUD extras) through the
// gameplay scene, loaded from the menus for a chosen level.
public class LevelPlayTests {
	/// <summary>
	/// Matches only objects active in the hierarchy, so a null result also covers an object that is
	/// merely switched off.
	/// </summary>
	static GameObject F(string name) => GameObject.Find(name);
	/// <summary>
	/// Read fresh on each use; a Vector3 taken into a local is a copy, which the tests keep so they
	/// can compare later positions against it.
	/// </summary>
	static Vector3 Drone => F("Drone").transform.position;
	static HUDMenuEventListner Hud => GameplayScript.Instance.HUD;
	static string State => GameManager.Instance.GetCurrentGameState().ToString();

	/// <summary>
	/// The third and fourth arguments are the episode and the control, and the tests rely on the
	/// load seeing the prefs set just before it. Control 2 is the default; the control test expects
	/// buttons for 2, tilt for 1 and the steering wheel for 0.
	/// </summary>
	static string Level(int level, string commands = "", int episode = 1, int control = 2) {
		Play.Start(0);
		UserPrefs.currentEpisode = episode;
		UserPrefs.currentLevel = level;
		UserPrefs.accelerometerFactor = control;
		return Play.Run("load 1\n" + commands);
	}

	// Levels past 4 run the countdown at once; it is over 8 s after the load.
	static string Flying(int level, string commands = "", int control = 2) => Level(level, "wait 8\n" + commands, 1, control);

	[Fact]
	public void LevelStartRaisesTheDroneThenShowsTheIntroForItsLevel() {
		// Checks fall 0.4, 0.6, 1.5 and 2.2 s after the load, and the final 1 s wait shows the
		// height is held while the intro is up.
		Level(1, "wait 0.4");
		Assert.Equal(0, F("HUD").GetComponent<UIPanel>().alpha);
		Assert.False(F("Drone").GetComponent<ElisaScript>().enabled);
		Play.Run("wait 0.2");
		Assert.True(F("Drone").GetComponent<ElisaScript>().enabled);
		Assert.Equal(1, Drone.y, 2);
		Play.Run("wait 0.9");
		Assert.True(Drone.y > 3);
		string screen = Play.Run("wait 0.7\nshow");
		float top = Drone.y;
		Assert.True(HUDMenuEventListner.freezed);
		Assert.Equal(1, F("HUD").GetComponent<UIPanel>().alpha);
		Assert.Contains("TutorialLabel1", screen);
		Assert.DoesNotContain("Tutorial2", screen);
		Assert.NotNull(F("Level1"));
		Assert.Null(F("Arrow"));
		Play.Run("wait 1");
		Assert.Equal(top, Drone.y);

		// Each Level call loads again, which is why Level1 is no longer found next to Level2.
		screen = Level(2, "wait 2.5\nshow");
		Assert.Contains("Tutorial2", screen);
		Assert.Contains("Arrow target Ring1", screen);
		Assert.NotNull(F("Level2"));
		Assert.Null(F("Level1"));
		Assert.NotNull(F("Ring1"));

		// Level 5 skips the tutorial and has already started its countdown sound 2.5 s after the
		// load.
		screen = Level(5, "wait 2.5\nshow");
		Assert.DoesNotContain("Tutorial", screen);
		Assert.Contains("sound: CountdownCamera/Countdown", screen);
		Assert.Contains("Arrow target Ring1", screen);
	}

	[Fact]
	public void ClosingTheSecondPanelCountsDownThenFreesTheDrone() {
		// Times count from the skip: 321 is up at 1 s, GO replaces it by 4.7 s, and GO is gone,
		// with the main camera back, by 5.6 s.
		Level(2, "wait 2.5\nsend HUD OnClickSkipTutorial2\nwait 1");
		Assert.NotNull(F("321"));
		Assert.Null(F("MainCamera"));
		// One second into the countdown the label still reads the full 90 s as minutes and
		// seconds.
		Assert.Equal("1 : 30", Hud.timerLabel.text);
		Play.Run("wait 3.7");
		Assert.Null(F("321"));
		Assert.NotNull(F("GO"));
		Assert.True(HUDMenuEventListner.freezed);
		Play.Run("wait 0.9");
		Assert.Null(F("GO"));
		Assert.NotNull(F("MainCamera"));
		Assert.False(HUDMenuEventListner.freezed);
		float z = Drone.z;
		Play.Run("wait 1");
		Assert.True(Drone.z > z + 5);
		// Hud.time holds the remaining seconds behind that label, so it must have dropped more
		// than half a second from 90.
		Assert.True(Hud.time < 89.5f);
	}

	[Fact]
	public void LevelOneTutorialUnlocksTheButtonsOneByOneAndCompletes() {
		// Two Next clicks step from label 1 to label 3; a third closes the tutorial, and the drone
		// stays frozen until Skip is pressed.
		Level(1, "wait 2.5\nsend HUD OnClickNextTutorial\nsend HUD OnClickNextTutorial");
		Assert.NotNull(F("TutorialLabel3"));
		Assert.Null(F("TutorialLabel1"));
		Assert.NotNull(F("CloseTutorial"));
		Play.Run("send HUD OnClickNextTutorial");
		Assert.Null(F("Tutorial"));
		Assert.True(HUDMenuEventListner.freezed);

		// After Skip, holding down still lets the drone move forward, but its height is unchanged
		// to two decimals; holding up for 0.5 s then lifts it more than 3 units.
		Play.Run("send HUD OnClickSkipTutorial\nsend HUD onPressTurnDown true\nwait 0.5");
		Assert.False(HUDMenuEventListner.freezed);
		Assert.NotNull(F("UpHint"));
		float y = Drone.y;
		Assert.True(Drone.z > 0);
		Assert.Equal(y, Drone.y, 2);
		Play.Run("send HUD onReleaseTurnDown\nsend HUD onPressTurnUp true\nwait 0.5");
		Assert.True(Drone.y > y + 3);

		// Each zone entered removes its hint and shows the next: Up, Down, the ImageUp and TextUp
		// pair, ImageDown, then LeftHint. The up button's collider is disabled once the up step
		// passes.
		Play.Run("send ZoneUp OnTriggerEnter Drone\nsend HUD onReleaseTurnUp");
		Assert.Null(F("UpHint"));
		Assert.NotNull(F("DownHint"));
		Assert.False(Hud.UpButtonCollider.enabled);
		Play.Run("send ZoneDown OnTriggerEnter Drone");
		Assert.Null(F("DownHint"));
		Assert.NotNull(F("ImageUp"));
		Assert.NotNull(F("TextUp"));
		Assert.Equal(1, F("Canvas").GetComponent<CanvasGroup>().alpha);
		Play.Run("send ZoneForward OnTriggerEnter Drone");
		Assert.Null(F("ImageUp"));
		Assert.NotNull(F("ImageDown"));
		Play.Run("send ZoneBackward OnTriggerEnter Drone");
		Assert.Null(F("ImageDown"));
		Assert.NotNull(F("LeftHint"));

		// A 1.1 s right press clears RightHint, and a left press clears LeftHint. RightHint
		// returns 1.1 s after the left press (0.5 + 0.6), and another right press brings up
		// BrakeHint.
		Play.Run("send HUD onPressTurnRight true\nwait 1.1");
		Assert.Null(F("RightHint"));
		Play.Run("send HUD onPressTurnLeft true\nsend HUD onReleaseTurnLeft\nwait 0.5");
		Assert.Null(F("LeftHint"));
		Assert.Null(F("RightHint"));
		Play.Run("wait 0.6");
		Assert.NotNull(F("RightHint"));
		Play.Run("send HUD onPressTurnRight true\nsend HUD onReleaseTurnRight\nwait 1.1");
		Assert.NotNull(F("BrakeHint"));
		// The state is still GAMEPLAY 1.4 s after the brake, when Congratulations is up, and has
		// become LEVELCOMPLETE 0.2 s later.
		Play.Run("send HUD OnBrakePress\nwait 1.4");
		Assert.NotNull(F("Congratulations"));
		Assert.Equal("GAMEPLAY", State);
		Assert.Contains("LevelComplete", Play.Run("wait 0.2\nshow"));
		Assert.Equal("LEVELCOMPLETE", State);
	}

	[Fact]
	public void ButtonsRiseDescendTurnHoldAndReleaseTheDrone() {
		Flying(5, "send HUD onPressTurnUp true\nwait 0.5");
		float y = Drone.y;
		DroneMovementScript drone = F("Drone").GetComponent<DroneMovementScript>();
		// The label is the speed times 2.6, cut to a whole number, so the later reading of "26"
		// means a speed from 10 up to about 10.38.
		Assert.Equal(((int)(drone.currentSpeed * 2.6f)).ToString(), Hud.speedLabel.text);
		Play.Run("send HUD onReleaseTurnUp\nwait 0.5");
		// y was taken after 0.5 s of climbing; after release the height must stay within 0.2 of
		// it.
		Assert.True(y > 7.5f);
		Assert.True(Mathf.Abs(Drone.y - y) < 0.2f);
		Assert.Equal("26", Hud.speedLabel.text);
		Play.Run("send HUD onPressTurnDown true\nwait 0.5\nsend HUD onReleaseTurnDown");
		Assert.True(Drone.y < y - 2);
		Play.Run("send HUD onPressTurnLeft true\nwait 0.5\nsend HUD onReleaseTurnLeft\nwait 0.1");
		// Half a second of left turn ends at 315°, that is -45°, a rate of 90° per second, and the
		// turn value is back to 0 after release.
		Assert.Equal(315, F("Drone").transform.eulerAngles.y, 0);
		Assert.Equal(0, WheelControllerGenericNew.curStatus.turn);
		Play.Run("send HUD onPressTurnRight true\nwait 0.5\nsend HUD onReleaseTurnRight\nwait 0.1");
		// The same half second to the right brings the heading back within 2° of 0; DeltaAngle
		// takes care of the wrap from 359° to 0°.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(F("Drone").transform.eulerAngles.y, 0)) < 2);
		// Braking shows a speed of 0 within 1 s and then holds the drone in place. Releasing the
		// brake lets the drone move more than 3 units forward in 1 s.
		string screen = Play.Run("send HUD OnBrakePress\nwait 1\nshow");
		Vector3 held = Drone;
		Assert.Contains("Speed \"0\"", screen);
		Play.Run("wait 0.5");
		Assert.Equal(held, Drone);
		Play.Run("send HUD OnBrakeRelease\nwait 1");
		Assert.True(Drone.z > held.z + 3);
	}

	[Fact]
	public void ControlChoiceDecidesTheTurnAndTheWidgets() {
		// Control 2 gives left and right buttons and ignores a -0.5 tilt, so the heading stays at
		// 0 to one decimal.
		Flying(5, "", 2);
		Assert.NotNull(F("Left"));
		Assert.NotNull(F("LeftRightBG"));
		Assert.Null(F("SteeringWheel"));
		Play.Run("tilt -0.5\nwait 0.5");
		Assert.Equal(0, F("Drone").transform.eulerAngles.y, 1);

		// With control 1, a -0.15 tilt leaves the heading at 0, while -0.3 turns it left past
		// 320°, that is, by more than 40°.
		Flying(5, "tilt -0.15\nwait 0.5", 1);
		Assert.Null(F("Left"));
		Assert.Null(F("ArrowPad"));
		Assert.Null(F("WheelFrame"));
		Assert.Equal(0, F("Drone").transform.eulerAngles.y, 1);
		Play.Run("tilt -0.3\nwait 0.5");
		Assert.True(F("Drone").transform.eulerAngles.y < 320);

		// With control 0, pressing the steering wheel and dragging it by 100 turns the drone right
		// past 40° in 0.5 s.
		Flying(5, "send SteeringWheel OnPress true\nsend SteeringWheel OnDrag 100\nwait 0.5", 0);
		Assert.Null(F("Left"));
		Assert.NotNull(F("SteeringWheel"));
		Assert.True(F("Drone").transform.eulerAngles.y > 40);
	}

	[Fact]
	public void TimerCountsDownAndOpensOutOfTimeAfterZero() {
		Flying(5);
		// About eight seconds after the load, the clock shows anything from 1 : 30 to 1 : 49.
		Assert.Matches(@"^1 : [34]\d$", Hud.timerLabel.text);
		// Seconds are cut, not rounded: 59.9 shows as 0 : 59 after a single Host.Frame.
		Hud.time = 59.9f;
		Host.Frame();
		Assert.Equal("0 : 59", Hud.timerLabel.text);
		// Set to 1.2 s, the clock reaches zero 1.2 s later. The state is still GAMEPLAY at 2.5 s
		// (1.3 s past zero) and LEVELOUTOFTIME at 2.8 s (1.6 s past zero).
		Hud.time = 1.2f;
		Play.Run("wait 0.1");
		Assert.Equal("0 : 01", Hud.timerLabel.text);
		Play.Run("wait 2.4");
		Assert.Equal("GAMEPLAY", State);
		string log = Play.Run("wait 0.3\nshow");
		Assert.Equal("LEVELOUTOFTIME", State);
		Assert.Contains("sound: Sounds/LEVELFAILSOUND", log);
		Assert.Contains("LevelOutOfTime", log);
		Assert.Equal(0, F("HUD").GetComponent<UIPanel>().alpha);
		Vector3 held = Drone;
		// While out of time the HUD is hidden, and an up press does not move the drone.
		Play.Run("send HUD onPressTurnUp true\nwait 0.5");
		Assert.Equal(held, Drone);

		// Time given back lets the level run out again.
		GameManager.Instance.AddTime(1);
		// One added second resumes play within 0.1 s with the HUD back. It runs out again by 2.7
		// s, which is the second plus a delay like the one above.
		Play.Run("wait 0.1");
		Assert.Equal("GAMEPLAY", State);
		Assert.Equal(1, F("HUD").GetComponent<UIPanel>().alpha);
		Assert.True(Drone.z > held.z);
		Play.Run("wait 2.6");
		Assert.Equal("LEVELOUTOFTIME", State);
	}

	[Fact]
	public void RingsTakenInOrderMoveTheArrowAndTheLastCompletesTheLevel() {
		Flying(5);
		// Only the next ring is active: entering Ring2 out of order leaves Ring2 unfound and the
		// arrow still on Ring1.
		Play.Run("send Drone OnTriggerEnter Ring2");
		Assert.NotNull(F("Ring1"));
		Assert.Null(F("Ring2"));
		Assert.Equal("Ring1", F("Arrow").GetComponent<ArrowHandler>().target.name);

		Vector3 ring1 = F("Ring1").transform.position;
		string log = Play.Run("send Drone OnTriggerEnter Ring1");
		Assert.Contains("sound: Sounds/PICKaTHING", log);
		Assert.Contains("effect: CoinParticles", log);
		Assert.Null(F("Ring1"));
		Assert.NotNull(F("Ring2"));
		Assert.Equal("Ring2", F("Arrow").GetComponent<ArrowHandler>().target.name);
		Assert.Equal(ring1, F("CoinsEffect").transform.position);
		// The respawn point is set from the drone's own position at the moment Ring1 is taken.
		Assert.Equal(Drone, UserPrefs.respawnPosition);

		// Ring2 is taken here through the object named Ring2Trigger. With Ring3 also taken, Ring4
		// is the last ring left, and the arrow is still shown.
		Play.Run("send Drone OnTriggerEnter Ring2Trigger\nsend Drone OnTriggerEnter Ring3");
		Assert.NotNull(F("Ring4"));
		Assert.NotNull(F("Arrow"));
		// The last ring ends steering: user control goes off, the AI drives toward PathTarget and
		// the camera follows EmptyBody. 2.3 s later the drone is more than 20 units closer, and
		// the level completes by 2.8 s.
		Play.Run("send Drone OnTriggerEnter Ring4\nwait 0.5");
		Assert.Null(F("Arrow"));
		Assert.NotNull(F("Fireworks"));
		Assert.False(F("Drone").GetComponent<DroneUserControl>().enabled);
		CarAIControl ai = F("Drone").GetComponent<CarAIControl>();
		Assert.True(ai.enabled);
		Assert.Equal("PathTarget", ai.getTarget().name);
		SmoothFollow follow = F("MainCamera").GetComponent<SmoothFollow>();
		Assert.True(follow.enabled);
		Assert.Equal("EmptyBody", follow.target.name);
		float d = Vector3.Distance(Drone, F("PathTarget").transform.position);
		Play.Run("wait 2.3");
		Assert.True(Vector3.Distance(Drone, F("PathTarget").transform.position) < d - 20);
		Assert.Equal("GAMEPLAY", State);
		Assert.Contains("LevelComplete", Play.Run("wait 0.3\nshow"));
	}

	[Fact]
	public void EpisodeTwoDrawsItsRingsFromTheHurdles() {
		// The third argument is the episode: this is level 9 of episode 2, played with the default
		// control.
		Level(9, "wait 0.1", 2);
		GameObject[] rings = F("Level1").GetComponent<HurdlesManager>().hurdles;
		Assert.Equal(6, rings.Length);
		// There are six distinct objects, all named GateRing..., of which only the first is active
		// and is the arrow's target.
		Assert.Equal(6, rings.Distinct().Count());
		Assert.All(rings, r => Assert.StartsWith("GateRing", r.name));
		Assert.True(rings[0].activeInHierarchy);
		Assert.Single(rings, r => r.activeSelf);
		Assert.Same(rings[0].transform, F("Arrow").GetComponent<ArrowHandler>().target);
	}

	[Fact]
	public void HurdleHitsCountUpToTheLevelsAllowanceThenCrash() {
		// Each row is level, episode and allowed hits: levels 4, 5, 7 and 8 of episode 1 allow 20,
		// 8, 8 and 5, and level 2 of episode 2 allows 5.
		foreach (int[] c in new[] { new[] { 4, 1, 20 }, new[] { 5, 1, 8 }, new[] { 7, 1, 8 }, new[] { 8, 1, 5 }, new[] { 2, 2, 5 } }) {
			Level(c[0], "wait 0.1", c[1]);
			Assert.Equal(c[2], WheelControllerGenericNew.NumberOfHitsAllowed);
		}
		string log = Flying(8, "send Drone OnCollisionEnter Hurdle1\nsend Drone OnCollisionEnter Hurdle2\nsend Drone OnCollisionEnter Ring1\n"
			+ "send Drone OnCollisionEnter Hurdle3\nsend Drone OnCollisionEnter Hurdle1\nwait 2");
		// Of the five collisions, Ring1 is not counted but the second Hurdle1 is, which gives 4 of
		// the 5 hits allowed.
		Assert.Equal(4, WheelControllerGenericNew.NumberOfHits);
		Assert.Equal("GAMEPLAY", State);
		log += Play.Run("send Drone OnCollisionEnter Hurdle2\nwait 1.4");
		// Split returns one more piece than there are matches, so Length - 1 counts them: five
		// effects and five crash sounds, one per counted hit and none for Ring1.
		Assert.Equal(5, log.Split("effect: Sparks").Length - 1);
		Assert.Equal(5, log.Split("sound: Sounds/VehicleCrash").Length - 1);
		// The crash menu appears between 1.4 s and 1.6 s after the fifth hit.
		Assert.Equal("GAMEPLAY", State);
		Assert.Contains("LevelCrashMenuNew", Play.Run("wait 0.2\nshow"));
		Assert.Equal("CRASHED", State);
	}

	[Fact]
	public void RespawnPutsTheDroneBackAtTheLastRingAndBlinks() {
		// Taking Ring1 sets the respawn point, and 1 s of flight then carries the drone more than
		// 5 units past it.
		Flying(5, "send Drone OnTriggerEnter Ring1\nwait 1");
		Vector3 ring = UserPrefs.respawnPosition;
		Assert.True(Drone.z > ring.z + 5);
		// Respawn moves the drone at once and freezes it. The body is hidden at first and shown
		// again 0.3 s later, the drone is still at the ring at 0.9 s, and the freeze ends by 1.1
		// s.
		Play.Run("send HUD onPressRespawn true");
		Assert.Equal(ring, Drone);
		Assert.True(HUDMenuEventListner.freezed);
		Assert.False(F("Body").GetComponent<MeshRenderer>().enabled);
		Play.Run("wait 0.3");
		Assert.True(F("Body").GetComponent<MeshRenderer>().enabled);
		Play.Run("wait 0.6");
		Assert.Equal(ring, Drone);
		Play.Run("wait 0.2");
		Assert.False(HUDMenuEventListner.freezed);
		Assert.True(F("Body").GetComponent<MeshRenderer>().enabled);

		// With the driver view camera, the body is shown 0.2 s in, and the freeze ends between 0.2
		// and 0.4 s.
		F("Drone").GetComponent<EVP.VehicleVisuals>().isDriverViewCam = true;
		Play.Run("send HUD onPressRespawn true\nwait 0.2");
		Assert.True(HUDMenuEventListner.freezed);
		Assert.True(F("Body").GetComponent<MeshRenderer>().enabled);
		Play.Run("wait 0.2");
		Assert.False(HUDMenuEventListner.freezed);
	}

	[Fact]
	public void CheckpointsCountOnlyInOrderAndLapsAfterAll() {
		// At the start the AI car is at checkpoint 1 and the player at 0, so the player is ranked
		// 2.
		Flying(5, "wait 0.1");
		MyLapandPosition player = F("Drone").GetComponent<MyLapandPosition>(), ai = F("AICar").GetComponent<MyLapandPosition>();
		Assert.Equal(1, ai.Current_CheckPoint);
		Assert.Equal("2", Hud.playerPosition.text);
		// Entering checkpoint 2 before checkpoint 1 is not counted.
		Play.Run("send 2 OnTriggerEnter Drone\nwait 0.1");
		Assert.Equal(0, player.Current_CheckPoint);
		// Checkpoints 1 and 2 count, but 4 and Finish do not, because 3 was skipped. That leaves
		// the player at 2 with no lap done, but ahead of the AI's 1.
		Play.Run("send 1 OnTriggerEnter Drone\nsend 2 OnTriggerEnter Drone\nsend 4 OnTriggerEnter Drone\nsend Finish OnTriggerEnter Drone\nwait 0.1");
		Assert.Equal(2, player.Current_CheckPoint);
		Assert.Equal(0, player.Current_Lap);
		Assert.Equal("1", Hud.playerPosition.text);
		// SetTarget 4 moves the AI to checkpoint 3, which ranks it ahead of the player's 2.
		Play.Run("send AICar SetTarget 4\nwait 0.1");
		Assert.Equal(3, ai.Current_CheckPoint);
		Assert.Equal("2", Hud.playerPosition.text);
		// Checkpoints 3, 4 and Finish complete the lap: the checkpoint count starts over at 0, and
		// lap 1 ranks the player first again.
		Play.Run("send 3 OnTriggerEnter Drone\nsend 4 OnTriggerEnter Drone\nsend Finish OnTriggerEnter Drone\nwait 0.1");
		Assert.Equal(1, player.Current_Lap);
		Assert.Equal(0, player.Current_CheckPoint);
		Assert.Equal("1", Hud.playerPosition.text);
		// One frame is enough for SetTarget 1 to bring the AI to checkpoint 4, and it stays there
		// until the AI itself enters Finish.
		Play.Run("send AICar SetTarget 1");
		Host.Frame();
		Assert.Equal(4, ai.Current_CheckPoint);
		Play.Run("wait 0.1");
		Assert.Equal(4, ai.Current_CheckPoint);
		Play.Run("send Finish OnTriggerEnter AICar\nwait 0.1");
		Assert.Equal(1, ai.Current_Lap);
		Assert.Equal(0, ai.Current_CheckPoint);
	}

	[Fact]
	public void CarDrivesFromTheFlagsAndItsCameraFollows() {
		Flying(5);
		GameObject car = F("Car"), cam = F("CarCamera");
		// Acceleration and braking are driven through the HUD's static flags rather than by
		// commands.
		HUDMenuEventListner.isAccel = true;
		Play.Run("wait 1");
		Assert.True(car.transform.position.z > 5);
		// The field of view is 60 plus 0.36 per unit of speed: a speed of 20 gives 67.2, so a view
		// over 65 means a speed above about 13.9. The camera also keeps 5 units behind the car in
		// z.
		Assert.Equal(60 + car.GetComponent<Rigidbody>().velocity.magnitude * 0.36f, cam.GetComponent<Camera>().fieldOfView, 1);
		Assert.True(cam.GetComponent<Camera>().fieldOfView > 65);
		Assert.Equal(car.transform.position.z - 5, cam.transform.position.z, 0);
		Play.Run("send HUD onPressTurnRight true\nwait 0.5\nsend HUD onReleaseTurnRight");
		Assert.True(car.transform.eulerAngles.y > 5);
		HUDMenuEventListner.isAccel = false;
		// Holding the brake for 2 s leaves the car moving backward along its heading at a speed of
		// more than 5.
		HUDMenuEventListner.isBrakePressed = true;
		Play.Run("wait 2");
		HUDMenuEventListner.isBrakePressed = false;
		Assert.True(Vector3.Dot(car.GetComponent<Rigidbody>().velocity, car.transform.forward) < -5);

		// Key c moves the camera to CarView1, then to CarView2, and a third press takes it away
		// from CarView1's position.
		Play.Run("key c\nwait 0.1");
		Assert.Equal(F("CarView1").transform.position, cam.transform.position);
		Play.Run("key c\nwait 0.1");
		Assert.Equal(F("CarView2").transform.position, cam.transform.position);
		Play.Run("key c\nwait 0.1");
		Assert.NotEqual(F("CarView1").transform.position, cam.transform.position);

		// After Drone enters the toggle zone, Toggled1 is not found, while Player2's entry shows
		// both Toggled objects. Key r then puts the car at (30, 0, 0), and Toggled1 is gone again.
		Play.Run("send ToggleZone OnTriggerEnter Drone");
		Assert.Null(F("Toggled1"));
		Play.Run("send ToggleZone OnTriggerEnter Player2");
		Assert.NotNull(F("Toggled1"));
		Assert.NotNull(F("Toggled2"));

		Play.Run("key r\nwait 0.1");
		Assert.Equal(new Vector3(30, 0, 0), F("Car").transform.position);
		Assert.Null(F("Toggled1"));
	}

	[Fact]
	public void HudExtrasToggleTheVehicleAndFadeTheMessage() {
		// curStatus is a static field, cleared before the load so that the toggles below start
		// from its default.
		WheelControllerGenericNew.curStatus = default;
		Flying(5);
		EVP.VehicleVisuals visuals = F("Drone").GetComponent<EVP.VehicleVisuals>();
		// Each button gets one click: the sounds appear in the returned log, and the wiper and
		// hazard flags go on.
		string log = Play.Run("send HUD onClickEngine\nsend HUD onClickWiper\nsend HUD onClickHorn\nsend HUD onClickHazard");
		Assert.Contains("sound: Sounds/VEHICLESTARTSOUND", log);
		Assert.Contains("sound: Sounds/Wiper", log);
		Assert.Contains("sound: Sounds/CarHorn", log);
		Assert.True(visuals.wipers);
		Assert.True(visuals.hazard);
		// A second engine click sets the brake flag, turns the wipers off and keeps the drone
		// still, and a third click lets it move again.
		Play.Run("send HUD onClickEngine\nwait 1");
		Assert.True(HUDMenuEventListner.isBrakePressed);
		Assert.False(visuals.wipers);
		Vector3 held = Drone;
		Play.Run("wait 0.5");
		Assert.Equal(held, Drone);
		Play.Run("send HUD onClickEngine\nwait 0.5");
		Assert.True(Drone.z > held.z);

		Play.Run("send HUD onClickLights");
		Assert.NotNull(F("Light2"));
		Assert.Null(F("Light1"));
		Assert.True(visuals.headLights);
		// Lights run through three settings: one click shows Light2 with the headlights on, and
		// two more return to Light1 with them off.
		Play.Run("send HUD onClickLights\nsend HUD onClickLights");
		Assert.NotNull(F("Light1"));
		Assert.False(visuals.headLights);

		// ChangeVehicle swaps VehicleA for VehicleB.
		Play.Run("send HUD ChangeVehicle");
		Assert.NotNull(F("VehicleB"));
		Assert.Null(F("VehicleA"));

		// The message stays fully shown for 1.9 s, is about half faded at 3 s and is gone by 4.1
		// s.
		Play.Run("send HUD HideLabel\nwait 1.9");
		Assert.Equal(1, Hud.msgPanel.alpha);
		Play.Run("wait 1.1");
		Assert.Equal(0.5f, Hud.msgPanel.alpha, 1);
		Play.Run("wait 1.1");
		Assert.Equal(0, Hud.msgPanel.alpha);
	}

	[Fact]
	public void SmallScriptsAnimateAimAndFollow() {
		// Play.Start(0) alone shows the menu, where 135 characters are left for the name.
		string screen = Play.Start(0, "show");
		Assert.Contains("CharactersLeft \"135\"", screen);
		// The UI root's x scale is 1920 / 1080 / 1.3333334, that is about 1.7778 / 1.3333 =
		// 1.3333, and Constants.XSCALE holds the same value.
		Assert.Equal(1920f / 1080 / 1.3333334f, F("UIRoot").transform.localScale.x, 3);
		Assert.Equal(F("UIRoot").transform.localScale.x, Constants.XSCALE);
		UISprite flag = F("Flag").GetComponent<UISprite>();
		string first = flag.spriteName;
		// The flag sprite changes within 0.1 s and has its first name again 0.5 s in, so it
		// cycles.
		Play.Run("wait 0.1");
		Assert.NotEqual(first, flag.spriteName);
		Play.Run("wait 0.4");
		Assert.Equal(first, flag.spriteName);
		// Typing the pilot name brings the count down to 131 and copies the text into the shadow
		// label.
		Play.Run("type PilotName Ace pilot\nwait 0.1");
		Assert.Equal("131", F("CharactersLeft").GetComponent<UILabel>().text);
		Assert.Equal("Ace pilot", F("PilotNameShadow").GetComponent<UILabel>().text);

		// In level 5 the beacon light is gone between 0.5 and 0.9 s, and the tree texture turns
		// from GreenOff to GreenOn by 1.6 s.
		Level(5, "wait 0.5");
		Assert.NotNull(F("BeaconLight"));
		Material tree = F("XmasTree").GetComponent<Renderer>().material;
		Assert.Equal("GreenOff", tree.mainTexture.name);
		Play.Run("wait 0.4");
		Assert.Null(F("BeaconLight"));
		Play.Run("wait 0.7");
		Assert.Equal("GreenOn", tree.mainTexture.name);
		Transform arrow = F("Arrow").transform;
		// A dot product over 0.999 puts the arrow's forward within about 2.6° of the direction to
		// Ring1.
		Assert.True(Vector3.Dot(arrow.forward, (F("Ring1").transform.position - arrow.position).normalized) > 0.999f);
		Transform marker = F("WorldMarker").transform;
		Vector3 rising = Drone;
		Play.Run("wait 0.1");
		Assert.True(Drone.y > rising.y);
		// The marker sits at the drone's viewport point, checked here while the drone is still
		// rising.
		Assert.Equal(Camera.main.WorldToViewportPoint(Drone), marker.position);
		// The button press is expected to log an error containing "pressed".
		Play.Run("send Canvas buttonpress");
		Assert.Contains("error: pressed", Host.Errors);
	}
}
