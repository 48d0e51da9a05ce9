using UnityEngine;

public class WaterLevel
{
	public static int touristsPicked;

	// Counts one more tourist picked up by the bus.
	public static void waterlevel ()
	{
		touristsPicked++;
		Debug.Log ("Tourists picked up: " + touristsPicked);
	}
}
