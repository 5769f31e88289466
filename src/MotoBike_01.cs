using UnityEngine;

/// <summary>
/// The player's bike: its waypoint progress and remaining time, shown by the game-over dialogue.
/// </summary>
public class MotoBike_01 : MonoBehaviour
{
	public static int currentWaypoint;

	public static int count;

	public static string timeStr;
}
