/*
 * Registers its own game object with the SubMenusManager singleton as the canvas, then shows or
 * hides paired up and down image and text objects on request.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using iTS.Main;
using Random = UnityEngine.Random;

public class CanvasListener : MonoBehaviour {
	public GameObject Image_UP;
	public GameObject Image_Down;
	public GameObject Text_UP;
	public GameObject Text_Down;
	public static bool Arrow_Active;

	void Start () {
		SingeltonBase<SubMenusManager>.Instance.SetCanvas (gameObject);
		// The flag is static, so it is shared by all instances and reset whenever any instance
		// starts.
		Arrow_Active = false;
	}

	public void buttonpress()
	{
		Debug.LogError("pressed");
	}
	
	public void buttonreleased()
	{
		Debug.LogError("released");
	}
	
	public void TurnOff()
	{
		Image_UP.SetActive(false);
		Text_UP.SetActive(false);
		Image_Down.SetActive(false);
		Text_Down.SetActive(false);
	}


	/// <summary>
	/// Only 5 shows the up pair and only 6 the down pair; other values change nothing, and neither
	/// hides the other pair.
	/// </summary>
	public void TurnON(int n)
	{
		if(n==5)
		{
			Image_UP.SetActive(true);
			Text_UP.SetActive(true);
		}
		if(n==6)
		{
			Image_Down.SetActive(true);
			Text_Down.SetActive(true);
		}

		}
}
