/*
 * Each fixed step re-sorts the cars and writes their rank into my_position; cars with equal lap
 * and checkpoint keep their array order, since LINQ ordering is stable. Start fills an empty cars
 * array with every MyLapandPosition it finds.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Ranks the cars by lap, then checkpoint; my_position 1 leads.
/// </summary>
public class RacePositionManager : SingletonRaceManager<RacePositionManager>
{
	public int Total_CheckPoints;
	public MyLapandPosition[] cars = new MyLapandPosition[0];

	void Start ()
	{
		if (cars.Length == 0)
			cars = FindObjectsOfType<MyLapandPosition> ();
	}

	void FixedUpdate ()
	{
		MyLapandPosition[] ranked = cars.OrderByDescending (c => c.Current_Lap).ThenByDescending (c => c.Current_CheckPoint).ToArray ();
		for (int i = 0; i < ranked.Length; i++)
			ranked [i].my_position = i + 1;
	}
}
