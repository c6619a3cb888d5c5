/*
 * Cycles the UISprite through the frames named dir followed by 1 to 10, one frame every 0.05
 * seconds, forever.
 */
using UnityEngine;
using System.Collections;

public class FlagMovement : MonoBehaviour {

	public string dir = ""; 
	private int count = 0;
	// Use this for initialization
	void Start () {
		StartCoroutine(MovingFlag());
	}

	IEnumerator MovingFlag () {
		while(true){
			if(count < 10){
				count ++;
			}else{
				count = 1;
			}
			gameObject.GetComponent<UISprite>().spriteName = dir+count;
			yield return new WaitForSeconds(0.05f);
		}
	}

}
