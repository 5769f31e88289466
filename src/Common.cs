using UnityEngine;
using System;

/// <summary>
/// The race's shared counters, set by its other scripts (bike, checkpoints, opponents) and read by
/// CoinAct.
/// </summary>
[Serializable]
public class Common : MonoBehaviour
{
	[NonSerialized]
	public static int lap;

	[NonSerialized]
	public static int currentCheckPoint;

	[NonSerialized]
	public static int position;

	[NonSerialized]
	public static int OppLap;

	[NonSerialized]
	public static int TimeLaps;
}
