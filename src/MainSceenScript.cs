using UnityEngine;

/// <summary>
/// The menu scenes' flags: CoinAct's Menu buttons set them before WorldSelectionScene loads.
/// </summary>
public class MainSceenScript : MonoBehaviour
{
	public static bool raceMode;

	public static bool world;

	public static bool mainSceen;
}
