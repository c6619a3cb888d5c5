using UnityEngine;

public class SingletonRaceManager<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T> ();
			return instance;
		}
	}
}
