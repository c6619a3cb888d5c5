/*
 * Serializable data holder: a HurdlesManager reference plus two arrays, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class LevelProperties
{
	public HurdlesManager HM;
	public int[] HurdlesPerLevel;
	public GameObject[] AllHurdles;
}
