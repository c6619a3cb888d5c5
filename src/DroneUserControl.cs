using UnityEngine;

/// <summary>
/// Hands the HUD's input flags to the drone each physics step (the wheel's turn from its steer value);
/// disabled while the AI flies.
/// </summary>
public class DroneUserControl : MonoBehaviour
{
	private DroneMovementScript drone;

	void Start ()
	{
		drone = GetComponent<DroneMovementScript> ();
	}

	void FixedUpdate ()
	{
		bool wheel = UserPrefs.accelerometerFactor == 0;
		float steer = HUDMenuEventListner.steerPressedTime;
		drone.Move (HUDMenuEventListner.isUp, HUDMenuEventListner.isDown2, HUDMenuEventListner.isLeft || wheel && steer < 0, HUDMenuEventListner.isRight || wheel && steer > 0,
			HUDMenuEventListner.isJoyStickUp && !HUDMenuEventListner.isBrakePressed, HUDMenuEventListner.isJoyStickDown);
	}
}
