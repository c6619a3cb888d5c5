/*
 * Activates only the menu at currentMenu and deactivates the rest; an index outside the array
 * hides every menu. Start opens menu 1 when GameManager's state is EPISODEMENU, else 0. LoadScene
 * requests scene 1 after waiting delay seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Menus of scene 0: 0 main, 1 episode, 2 level select, 3 loading.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public GameObject[] menus = new GameObject[0];
	public int currentMenu;

	void Start ()
	{
		currentMenu = GameManager.Instance.GetCurrentGameState () == GameManager.GameState.EPISODEMENU ? 1 : 0;
		ShowMenu ();
	}

	public void SwitchNextMenu ()
	{
		currentMenu++;
		ShowMenu ();
	}

	public void SwitchPreviousMenu ()
	{
		currentMenu--;
		ShowMenu ();
	}

	void ShowMenu ()
	{
		for (int i = 0; i < menus.Length; i++)
			menus [i].SetActive (i == currentMenu);
	}

	public IEnumerator LoadScene (float delay)
	{
		yield return new WaitForSeconds (delay);
		Application.LoadLevel (1);
	}
}
