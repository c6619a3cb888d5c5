/*
 * Each physics step builds steering and throttle from HUD buttons or device tilt, chosen by
 * UserPrefs.accelerometerFactor, and hands them to the CarController.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class UserControlCar : MonoBehaviour {



  private CarController carcontroller;
  private Rigidbody rb;
  private void Start() {
    carcontroller = GetComponent<CarController>();
    rb = GetComponent<Rigidbody>();
  }

  private void FixedUpdate() {
    float accel = 0;
    float steer = 0;
    float deAccel = 0;



    if (UserPrefs.accelerometerFactor == 2) {
      if (HUDMenuEventListner.isLeft) {

        // Starting from 0 with a step of 0.5, button steering is always exactly ±0.5.
        steer = Mathf.MoveTowards(steer, -1f, 0.5f);
      } else if (HUDMenuEventListner.isRight) {
        steer = Mathf.MoveTowards(steer, 1f, 0.5f);
      }
    } else if (UserPrefs.accelerometerFactor == 1) {
      // Tilt has a dead zone: |x| must exceed 0.2, then steer is 1.5x, so a tilt of 0.4 gives 0.6.
      if (Input.acceleration.x * 2 < -0.4f || Input.acceleration.x * 2 > 0.4f) {
        steer = Input.acceleration.x * 1.5f;
      }
    }


    if (HUDMenuEventListner.isAccel) {
      accel = 1f;
    } else if (HUDMenuEventListner.isBrakePressed) {
      accel = -1f;
    }

    // accel fills both the throttle and footbrake arguments; deAccel stays 0.
    carcontroller.Move(steer, accel, accel, deAccel);

  }
}
