/*
 * Runs the race start: it plays the audio, spins the 321 object for 3 s, flies the GO object away
 * for 1 s, then destroys itself and hands control to the player by enabling the new camera,
 * resetting HUD flags and adding physics to the car.
 */
using UnityEngine;
using System.Collections;

public class GameStartAnim : MonoBehaviour {

	public GameObject gameObject321, gameObjectGO, newCamera;

	void Start () {
		newCamera.SetActive (false);
		Start321Animation ();
	}
	public void Start321Animation () {
		StartCoroutine (StartAnimation ());
	}
	IEnumerator StartAnimation () {
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		float t = 0;
		gameObject321.SetActive (true);
		while (t < 3) {
			gameObject321.transform.localEulerAngles = new Vector3 (0, -t * 120, 0);
			yield return null;
			t += Time.deltaTime;
		}
		Destroy (gameObject321);
		yield return new WaitForSeconds (1);
		t = 1;
		gameObjectGO.SetActive (true);
		while (t > 0) {
			// The z value is 6 / t, so it grows from 6 as t falls toward 0; the loop stops before
			// t reaches 0.
			gameObjectGO.transform.localPosition = new Vector3 (0, 0, 6 / t);
			yield return null;
			t -= Time.deltaTime;
		}
		Destroy (gameObjectGO);

		newCamera.SetActive (true);
		Destroy (gameObject);
		HUDMenuEventListner.brakeAppliedFT = false;
		HUDMenuEventListner.isJoyStickUp = true;
		SingletonGamePlay<GameplayScript>.Instance.playerCar.GetComponent<WheelControllerGenericNew>().addPhysics();
		HUDMenuEventListner.isTutorialShown = true;
		yield return null;
	}
}
