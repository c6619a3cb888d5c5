using UnityEngine;

/// <summary>
/// Holds a reference to a message object for other scripts to show.
/// </summary>
public class Messages : MonoBehaviour {
	
	public GameObject TaficSignalMessage ;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
