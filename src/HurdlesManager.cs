/*
 * Leads the player through the hurdles array in order: only the current ring is shown and targeted
 * by the arrow, and collecting it shows the next one. After the last ring, the static
 * isAllRingsCollected flag is set, the arrow is hidden and the car's level complete animation
 * starts.
 */
using UnityEngine;

public class HurdlesManager : MonoBehaviour {
	
	public GameObject[] hurdles;
	public Material greenRingMaterial;
	public Transform firstWayPoint;

	private GameObject newVehicle;
	private int currentRing;

	[HideInInspector]
	public static bool isAllRingsCollected = false;



	 void Start () {
		isAllRingsCollected = false;
		// Later levels of episode 1 start with the first hurdle shown, while level 1 hides the
		// arrow.
		if(UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel != 1){
			SetHurdleandArrow();
		}
		if(UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel == 1){
			SingletonGamePlay<GameplayScript>.Instance.Arrow.gameObject.SetActive(false);		
		}
	}

	public void SetHurdleandArrow(){
		hurdles[0].SetActive(true);
		SingletonGamePlay<GameplayScript>.Instance.Arrow.target = hurdles[0].transform;		
	}

	void OnDestroy () {
		isAllRingsCollected = false;
	}

	public void NextHurdle (int parentID, int ringID, ArrowHandler Arrow)
	{
		if (currentRing <= hurdles.Length - 1) {
			// A hit counts only when the ring or its parent is the current hurdle, so touching a
			// later ring out of order does nothing.
			if (hurdles [currentRing].GetInstanceID () != ringID && hurdles [currentRing].GetInstanceID () != parentID) {
				return;
			}
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PICKaTHING);
			hurdles [currentRing].SetActive (false);
			currentRing++;
			if (currentRing == hurdles.Length) {
				isAllRingsCollected = true;
				Arrow.gameObject.SetActive(false);
				SingletonGamePlay<GameplayScript>.Instance.playerCar.GetComponent<WheelControllerGenericNew>().LevelCompleteAnimation();
			}
			if (currentRing <= hurdles.Length - 1) {
				hurdles [currentRing].SetActive (true);
				SetRingMaterial (Arrow);	
			}
				
		}
	}



	void InitiateTrafficCar ()
	{
	}

	public void SetRingMaterial (ArrowHandler Arrow)
	{
		if (currentRing != hurdles.Length) {
			Arrow.target = hurdles [currentRing].transform;
		}
	}
}
