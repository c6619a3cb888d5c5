using UnityEngine;

/// <summary>
/// Tracks checkpoint and lap for one car; player cars follow trigger calls, computer cars follow
/// their AI target's name.
/// </summary>
public class MyLapandPosition : MonoBehaviour {

	public CarAIControl MyAi ;
	public  int Current_CheckPoint;
	public int Current_Lap;
	public bool CanChangeLap;
	public int my_position;
	public bool isPlayer;
	

	// Use this for initialization
	void Start () {
		CanChangeLap=false;
	if(MyAi==null && !isPlayer){
			MyAi=GetComponent<CarAIControl>();
	     }
	 }
	
	
	public void ChangeLap()
	{
		if(!isPlayer){
			if(CanChangeLap)
			   {
				Current_CheckPoint=0;
				Current_Lap ++ ;	
			   }
		}
		else
		{
			// A player lap counts only after every checkpoint has been passed in order.
			if(Current_CheckPoint==SingletonRaceManager<RacePositionManager>.Instance.Total_CheckPoints){
				Current_CheckPoint=0;
				Current_Lap++;
			}
		}
	}
	
	public void ChangeCheckPoint(int number)
	{
		// Accepts only the next checkpoint in sequence, so skipped or repeated checkpoints are
		// ignored.
		if(isPlayer && Current_CheckPoint == number-1)
		{
			Current_CheckPoint=number;
		}
	}
	
	void FixedUpdate ()
	{
		if(!isPlayer){
			// Target names must be integers. When the target wraps to "1" from the last
			// checkpoint, the car is treated as having reached the total until its lap changes; e.g.
			// with 10 checkpoints, target "1" at checkpoint 9 gives 10.
			if(MyAi.getTarget().gameObject.name=="1"  && Current_CheckPoint >= SingletonRaceManager<RacePositionManager>.Instance.Total_CheckPoints-1)
			{
				Current_CheckPoint=SingletonRaceManager<RacePositionManager>.Instance.Total_CheckPoints;
			}
			else
			{
				Current_CheckPoint=int.Parse(MyAi.getTarget().gameObject.name);
				// Otherwise the passed checkpoint is one less than the target, e.g. target "5"
				// gives 4.
				Current_CheckPoint--;
			}
			// Lap changes are allowed only after passing checkpoint 2, so the start line does not
			// add a lap.
			if(Current_CheckPoint >1){
				CanChangeLap=true;
			}
		}
		
		if(isPlayer)
		{
			HUDMenuEventListner.PlayerPositionInt=my_position;
		}
		  
	}

	void Update ()
	{
		 
	}
}
