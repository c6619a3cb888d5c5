// Stand-in for Unity Standard Assets' CarController, CarAIControl and SmoothFollow: plain kinematic driving and following.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car {
	public class CarController : MonoBehaviour {
		public float maxSteerAngle = 25, topSpeed = 20;

		// footbrake < 0 brakes, as accel < 0 does; held on, braking reverses.
		public void Move(float steering, float accel, float footbrake, float handbrake) {
			Rigidbody rb = GetComponent<Rigidbody>();
			float speed = Vector3.Dot(rb.velocity, transform.forward);
			if (Mathf.Abs(speed) > 0.1f) transform.Rotate(Vector3.up, Mathf.Clamp(steering, -1, 1) * maxSteerAngle * Time.deltaTime * Mathf.Sign(speed));
			// Sets the Rigidbody velocity directly; Standard Assets' CarController instead drives
			// WheelColliders with torque.
			float target = handbrake > 0 ? 0 : Mathf.Clamp(accel + Mathf.Min(footbrake, 0), -1, 1) * topSpeed;
			rb.velocity = transform.forward * Mathf.MoveTowards(speed, target, topSpeed * Time.deltaTime);
		}
	}
}

public class CarAIControl : MonoBehaviour {
	public float speed = 10;
	Transform target;

	public void SetTarget(Transform t) { target = t; }

	public Transform getTarget() { return target; }

	void FixedUpdate() {
		if (target == null || Vector3.Distance(transform.position, target.position) < 0.01f) return;
		transform.LookAt(target);
		// Moves the transform itself, where Standard Assets' CarAIControl steers through a
		// CarController.
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10, height = 5, damping = 3;

	void LateUpdate() {
		if (target == null) return;
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
