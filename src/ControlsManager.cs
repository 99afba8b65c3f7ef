/*
 * Keeps the chosen handedness and control layout in static fields, so any code can read or change
 * them without an instance.
 */
using UnityEngine;

public static class ControlsManager
{
	private static Handedness handedness;
	private static ControlLayout controlLayout;

	public static Handedness Handedness
	{
		get 
		{
			return handedness;
		}
		set 
		{
			handedness = value;
		}
	}
	
	public static ControlLayout ControlLayout 
	{
		get
		{
			return controlLayout;
		}
		set
		{
			controlLayout = value;
		}
	}
}
