/*
 * Holds inspector-set vehicle values (name, top speed, acceleration, control, price) with no
 * behaviour of its own.
 */
using UnityEngine;

public class VehicleStats : MonoBehaviour {
  public string name;
  public float topspeed;
  public float accel;
  public float control;
  public int price;
  static public bool temp;

  void Start () {
	

  }

	void Update () {
	
	}
}
