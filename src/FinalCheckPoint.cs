using UnityEngine;

/// <summary>
/// Entering this trigger changes the car's lap, by the rules of its MyLapandPosition.ChangeLap.
/// </summary>
public class FinalCheckPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider col)
	{
		MyLapandPosition car = col.transform.root.gameObject.GetComponent<MyLapandPosition>();
		if (car)
			car.ChangeLap();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
