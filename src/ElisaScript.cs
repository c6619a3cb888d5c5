using UnityEngine;

/// <summary>
/// Spins the drone's propellers while enabled.
/// </summary>
public class ElisaScript : MonoBehaviour
{
	public Transform[] propellers = new Transform[0];
	public float spinSpeed = 1440f;

	void Update ()
	{
		foreach (Transform propeller in propellers)
			propeller.Rotate (Vector3.up, spinSpeed * Time.deltaTime);
	}
}
