/*
 * Holds the last vehicle, skin, level and race played, defaulting to Baja race 1.
 */
using UnityEngine;

public class LastLevelAndTruckPlayedValues 
{
	public Vehicles vehicle;
	public int skinIndex;
	public Levels level = Levels.Baja;
	public int race = 1;
}
