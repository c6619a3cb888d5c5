/*
 * Starts MenuManager's one-second LoadScene coroutine on itself, so deactivating this object
 * cancels the load.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	void Start ()
	{
		StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene (1f));
	}
}
