using UnityEngine;

/// <summary>
/// Hands the HUD's input flags to the drone each physics step; disabled while the AI flies.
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
		drone.Move (HUDMenuEventListner.isUp, HUDMenuEventListner.isDown2, HUDMenuEventListner.isLeft, HUDMenuEventListner.isRight,
			HUDMenuEventListner.isJoyStickUp && !HUDMenuEventListner.isBrakePressed, HUDMenuEventListner.isJoyStickDown);
	}
}
