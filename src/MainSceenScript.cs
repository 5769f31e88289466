using UnityEngine;
using System;

/// <summary>
/// The menu scenes' flags: CoinAct's Menu buttons set them before WorldSelectionScene loads.
/// </summary>
[Serializable]
public class MainSceenScript : MonoBehaviour
{
	[NonSerialized]
	public static bool raceMode;

	[NonSerialized]
	public static bool world;

	[NonSerialized]
	public static bool mainSceen;
}
