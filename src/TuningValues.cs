/*
 * Holds front and rear stiffness and dampening values, with each stiffness defaulting to 500 and
 * each dampening to 15.
 */
using UnityEngine;

public class TuningValues 
{
	public float frontStiffness = 500.0f;
	public float frontDampening = 15.0f;
	public  float rearStiffness = 500.0f;
	public float rearDampening = 15.0f;
}
