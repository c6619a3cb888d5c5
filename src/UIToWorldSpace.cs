/*
 * Every frame moves this object to the target's viewport point from the main camera: x and y run 0
 * to 1 across the view, z is distance.
 */
using UnityEngine;

public class UIToWorldSpace : MonoBehaviour {

  public Transform target;

  void Start () {
	
	}
  void Update() {
    Vector3 vec = Camera.main.WorldToViewportPoint(target.position);
    transform.position =  vec;
  }
}
