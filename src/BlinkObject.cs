/*
 * Toggles the assigned object's active state every 0.8 seconds, beginning when this component
 * starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using iTS.Main;
using Random = UnityEngine.Random;
using System.Collections;

public class BlinkObject : MonoBehaviour {
	
	public GameObject obj;



	void Start () {
		StartCoroutine (Blink ());
	}

	IEnumerator Blink()
	{
		yield return new WaitForSeconds(0.8f);
		if(obj.activeSelf)
			obj.SetActive(false);

		else
			obj.SetActive(true);

		// Each pass starts a new coroutine to schedule the next toggle, so the blinking has no end
		// condition.
		StartCoroutine (Blink ());
	}
}
