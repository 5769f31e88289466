using System;
using System.IO;
using UnityEngine;
using Xunit;

// CoinAct's race_mode, Common and PlayerPrefs are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoinActTests
{
	public CoinActTests()
	{
		PlayerPrefs.DeleteAll();
		Common.lap = Common.currentCheckPoint = Common.position = Common.OppLap = Common.TimeLaps = 0;
	}

	/// <summary>CoinAct beside an AudioSource on one object, as the race scene holds them, started.</summary>
	private static CoinAct Race(params (string key, int value)[] prefs)
	{
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		GameObject race = new GameObject();
		race.AddComponent<AudioSource>();
		CoinAct coinAct = race.AddComponent<CoinAct>();
		coinAct.Start();
		return coinAct;
	}

	[Fact]
	public void StartGivesLevel2FourLaps()
	{
		Assert.Equal(4, Race(("Knockout", 0), ("Level1Selected", 2), ("World", 1)).setLaps);
	}
}
