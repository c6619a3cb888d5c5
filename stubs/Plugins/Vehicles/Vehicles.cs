// Stand-in for the vehicle asset's VehicleCamera (type only), VehicleControl (speed in km/h from its Rigidbody) and the HUD's SteeringWheel.
using UnityEngine;

public class VehicleCamera : MonoBehaviour { }

public class VehicleControl : MonoBehaviour {
	public float speed;

	void FixedUpdate() { speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f; }
}

// NGUI sends OnPress/OnDrag; the angle follows the drag and returns to 0 once released.
public class SteeringWheel : MonoBehaviour {
	public float maximumSteeringAngle = 200, returnSpeed = 500;
	float angle;
	bool pressed;

	void OnPress(bool isPressed) { pressed = isPressed; }

	void OnDrag(Vector2 delta) {
		if (pressed) angle = Mathf.Clamp(angle + delta.x, -maximumSteeringAngle, maximumSteeringAngle);
	}

	void Update() {
		if (!pressed) angle = Mathf.MoveTowards(angle, 0, returnSpeed * Time.deltaTime);
		transform.localEulerAngles = new Vector3(0, 0, -angle);
	}

	public float GetInput() { return angle / maximumSteeringAngle; }
}
