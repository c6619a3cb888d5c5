/*
 * Turns this object to face the target transform on each physics step.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using iTS.Main;
using Random = UnityEngine.Random;

public class ArrowHandler : MonoBehaviour {

	public Transform target;

	void Start () {

	}
	
	void FixedUpdate () {
		transform.LookAt (target);
	}
}
