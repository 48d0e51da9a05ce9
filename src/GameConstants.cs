using UnityEngine;

public class GameConstants
{
	// The target that every mover heads for.
	public static Transform MoveTowards;
	public static bool isGameOver;
	public static bool GameSuccesful;
}
