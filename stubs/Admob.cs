// Stand-in for the game's ad wrappers: no ad network, one printed line where an ad is asked for.
using System;
using UnityEngine;

public class AdmobMIRETRA : MonoBehaviour
{
}

public class AdmobMIRETRA_Interstitial : MonoBehaviour
{
	public static void _showInterstitial()
	{
		Console.WriteLine("Interstitial ad asked for");
	}
}
