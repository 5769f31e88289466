using UnityEngine;
using System;

/// <summary>
/// The player's bike: its waypoint progress and remaining time, shown by the game-over dialogue.
/// </summary>
[Serializable]
public class MotoBike_01 : MonoBehaviour
{
	[NonSerialized]
	public static int currentWaypoint;

	[NonSerialized]
	public static int count;

	[NonSerialized]
	public static string timeStr;
}
