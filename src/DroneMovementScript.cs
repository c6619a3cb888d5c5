/*
 * Move stores the six input flags, and each physics step FixedUpdate turns them into velocities;
 * Update starts or stops the engine sound only when its wanted state changes.
 */
using UnityEngine;

/// <summary>
/// Flies the drone through its Rigidbody: forward/back along its facing up to maxForwardSpeed,
/// up/down at forceUpHover / 100 per second, turns about Y. Input is ignored while the AI flies.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DroneMovementScript : MonoBehaviour
{
	public GameObject Arrow;
	public float maxForwardSpeed = 10f;
	public float forceUpHover = 450f;
	// Degrees per second.
	public float turnSpeed = 90f;
	public bool PlaySound;
	public float currentSpeed;
	public bool isIADrone;

	private Rigidbody rb;
	private AudioSource engineSound;
	private bool soundOn;
	private bool up, down, left, right, forward, back;

	void Awake ()
	{
		rb = GetComponent<Rigidbody> ();
		engineSound = GetComponent<AudioSource> ();
	}

	public void Move (bool up, bool down, bool left, bool right, bool forward, bool back)
	{
		this.up = up;
		this.down = down;
		this.left = left;
		this.right = right;
		this.forward = forward;
		this.back = back;
	}

	void FixedUpdate ()
	{
		if (!isIADrone) {
			// Only the speed along the facing is kept, so sideways drift is dropped when the
			// velocity is overwritten below.
			float speed = Vector3.Dot (rb.velocity, transform.forward);
			float target = forward ? maxForwardSpeed : (back ? -maxForwardSpeed : 0f);
			// With maxForwardSpeed 10 and a 0.02 s step, speed changes by 0.2 per step, so
			// reaching full speed takes one second.
			speed = Mathf.MoveTowards (speed, target, maxForwardSpeed * Time.deltaTime);
			// A forceUpHover of 450 gives a climb of 4.5 units per second.
			float climb = up ? forceUpHover * 0.01f : (down ? -forceUpHover * 0.01f : 0f);
			rb.velocity = transform.forward * speed + Vector3.up * climb;
			// Left wins when both turn flags are set, as forward wins over back above.
			float turn = left ? -1f : (right ? 1f : 0f);
			rb.angularVelocity = new Vector3 (0, turn * turnSpeed * Mathf.Deg2Rad, 0);
		} else {
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
		}
		currentSpeed = rb.velocity.magnitude;
	}

	void Update ()
	{
		bool on = PlaySound && UserPrefs.isSound;
		// soundOn remembers the last applied state, so Play is not restarted every frame.
		if (engineSound && on != soundOn) {
			soundOn = on;
			if (on)
				engineSound.Play ();
			else
				engineSound.Stop ();
		}
	}
}
