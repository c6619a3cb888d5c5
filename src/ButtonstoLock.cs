/*
 * Serializable container holding one lock status value of type EnumsH.Lock.
 */
using UnityEngine;
[System.Serializable]
public class ButtonstoLock  {
		
		public EnumsH.Lock Status;
	
		
}
