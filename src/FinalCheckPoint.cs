using UnityEngine;

/// <summary>
/// Entering this trigger changes no state.
/// </summary>
public class FinalCheckPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider col)
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
