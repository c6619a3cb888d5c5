using UnityEngine;

/// <summary>
/// Links a checkpoint to another checkpoint object.
/// </summary>
public class MyCheckPoint : MonoBehaviour {

	public GameObject m_My_Checkpoint ;
	// Use this for initialization
	void Start () {
	
	}
	
}
