/*
 * Serializable wrapper nesting the Lock enum with states Lock and Not_Lock.
 */
using UnityEngine;

[System.Serializable]
public class EnumsH
{
	public enum Lock{
		Lock,
		Not_Lock
	}
};
