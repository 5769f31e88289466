using UnityEngine;

/// <summary>
/// The race's shared counters, set by its other scripts (bike, checkpoints, opponents) and read by
/// CoinAct.
/// </summary>
public class Common : MonoBehaviour
{
	public static int lap;

	public static int currentCheckPoint;

	public static int position;

	public static int OppLap;

	public static int TimeLaps;
}
