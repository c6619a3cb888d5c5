/*
 * Adds nothing: Instance is SingletonGamePlay<T>'s, sharing its cached object.
 */
using UnityEngine;

public class SingletonRaceManager<T> : SingletonGamePlay<T> where T : MonoBehaviour
{
}
