/*
 * Drives CoinAct the way the engine would and checks the printed lines, race_mode and
 * Time.timeScale. Each test builds a fresh object whose saved settings are seeded before Start
 * reads them, then runs frames with a key or a click. Frame captures only the lines of the frame
 * it runs. Input carries that frame's key and click, and Frame sets the key and clears the click
 * each time, so neither carries over to the next frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// CoinAct's race_mode, Common and PlayerPrefs are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// CoinAct as the host example runs it, at 1920x1080: the pause button is at (1728, 21.6), a
/// dialogue's Resume or Next at (415.68, 488.7), its Menu at (726.72, 488.7) and New game at
/// (1037.76, 488.7), each 453.6 wide and 324 high; the game-over Menu at (538.8, 591.3) and New game
/// at (927.6, 591.3).
/// </summary>
public class CoinActTests
{
	/// <summary>
	/// Console output is sent here so that each assertion can search the text the engine printed.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the static race state before every
	/// test.
	/// </summary>
	public CoinActTests()
	{
		PlayerPrefs.DeleteAll();
		Common.lap = Common.currentCheckPoint = Common.position = Common.OppLap = Common.TimeLaps = 0;
		MainSceenScript.raceMode = false;
		// For a New game click, MenuAndNewGameLeaveTheRace expects these three flags to keep
		// exactly these starting values.
		MainSceenScript.world = MainSceenScript.mainSceen = true;
		// Console output is redirected per test, and Race's PlayerPrefs lines land here too until
		// Frame clears them.
		Console.SetOut(output);
	}

	/// <summary>CoinAct beside an AudioSource on one object, with the saved settings given, started.</summary>
	private static CoinAct Race(string prefs, int setLaps = 0)
	{
		// Each setting is "Name=integer" separated by spaces; a malformed pair throws, which fails
		// the test.
		foreach (string pref in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = pref.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		GameObject race = new GameObject();
		race.AddComponent<AudioSource>();
		CoinAct coinAct = race.AddComponent<CoinAct>();
		// Set before Start, so Start can overwrite it. In StartSetsLapsByModeAndLevel, Knockout=2
		// leaves the 9 untouched, while Knockout=1 turns it into 2.
		coinAct.setLaps = setLaps;
		coinAct.Start();
		return coinAct;
	}

	/// <summary>One frame, Update then OnGUI, with the key given; what the engine printed.</summary>
	private string Frame(CoinAct race, KeyCode key = KeyCode.None)
	{
		Input.frameKey = key;
		// Clearing before the frame makes the result hold only this frame's lines, not those of
		// Start or earlier frames.
		output.GetStringBuilder().Clear();
		race.Update();
		race.OnGUI();
		// A click counts for one frame only, so a later Frame(race) without Click presses no
		// button.
		Input.frameClick = null;
		return output.ToString();
	}

	private string Click(CoinAct race, float x, float y)
	{
		Input.frameClick = (x, y);
		return Frame(race);
	}

	[Fact]
	public void StartResetsTheRace()
	{
		// These values are dirtied first, so the assertion proves that Start resets them rather
		// than finding them already fresh.
		CoinAct.race_mode = "GameOver";
		Time.timeScale = 0;
		Common.lap = 4;
		Common.currentCheckPoint = 7;
		CoinAct race = Race("World=1 Level1Selected=1");
		Assert.Equal(("Idle", 1f, 0, 0, 45), (CoinAct.race_mode, Time.timeScale, Common.lap, Common.currentCheckPoint, race.labels.fontSize));
	}

	[Theory]
	[InlineData("Knockout=0 Level1Selected=1", 2)]
	[InlineData("Knockout=0 Level1Selected=2", 4)]
	[InlineData("Knockout=0 Level1Selected=3", 6)]
	[InlineData("Knockout=0", 6)]
	[InlineData("Knockout=1 Level1Selected=3", 2)]
	[InlineData("Knockout=2 Level1Selected=1", 9)]
	public void StartSetsLapsByModeAndLevel(string prefs, int laps)
	{
		// The 9 passed as setLaps shows which modes replace it. Level 1, 2 and 3 give 2, 4 and 6,
		// and no saved level gives 6.
		Assert.Equal(laps, Race("World=1 " + prefs, 9).setLaps);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void SoundOffPausesTheMusic(int soundOff, bool playing)
	{
		CoinAct race = Race("SoundOff=" + soundOff);
		// GetComponent finds the AudioSource that Race added to the same object.
		Assert.Equal(playing, race.GetComponent<AudioSource>().isPlaying);
		// Update must not restart the music after Start has set it.
		Assert.DoesNotContain("Play music", Frame(race));
	}

	[Fact]
	public void HudShowsPlaceAndLaps()
	{
		CoinAct race = Race("World=1 Knockout=0 Level1Selected=2");
		Common.position = 3;
		Common.lap = 1;
		string drawn = Frame(race);
		Assert.Contains("Label \"3\"", drawn);
		Assert.Contains("Label \"1/4\"", drawn);
		Assert.Contains("Button pause-off", drawn);
	}

	[Theory]
	[InlineData(40, "40")]
	[InlineData(-4, "0")]
	public void TimeModeShowsOnlyTheCounterNeverBelowZero(int timeLaps, string shown)
	{
		CoinAct race = Race("Knockout=2");
		Common.TimeLaps = timeLaps;
		// Exactly one printed line may start with "Label", so the place and lap labels must be
		// absent in time mode.
		Assert.Single(Frame(race).Split('\n'), line => line.StartsWith("Label"));
		// A counter of -4 is shown as "0".
		Assert.Contains("Label \"" + shown + "\"", output.ToString());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PauseAndResume(bool withEscape)
	{
		CoinAct race = Race("World=1 Knockout=0 Level1Selected=1");
		// The click at (1750, 50) lies 22 to the right of and 28.4 below the pause button's corner
		// at (1728, 21.6).
		string paused = withEscape ? Frame(race, KeyCode.Escape) : Click(race, 1750, 50);
		Assert.Equal(("Pause", 0f), (CoinAct.race_mode, Time.timeScale));
		Assert.Contains("Interstitial ad asked for", paused);
		Assert.Contains("DrawTexture pause-dialogue", Frame(race));
		if (withEscape)
		{
			Frame(race, KeyCode.Escape);
		}
		else
		{
			// (500, 600) falls inside Resume, which spans 415.68 to 869.28 across and 488.7 to
			// 812.7 down.
			Click(race, 500, 600);
		}
		Assert.Equal(("Idle", 1f), (CoinAct.race_mode, Time.timeScale));
	}

	[Theory]
	[InlineData("Pause", 0, 950, 600, "WorldSelectionScene")]
	[InlineData("Pause", 0, 1300, 600, "0")]
	[InlineData("LevelComplete", 0, 950, 600, "WorldSelectionScene")]
	[InlineData("LevelComplete", 0, 1300, 600, "0")]
	[InlineData("LevelComplete", 1, 950, 600, "WorldSelectionScene")]
	[InlineData("LevelComplete", 1, 1300, 600, "0")]
	[InlineData("GameOver", 0, 600, 700, "WorldSelectionScene")]
	[InlineData("GameOver", 0, 1200, 700, "0")]
	public void MenuAndNewGameLeaveTheRace(string mode, int knockout, float x, float y, string loaded)
	{
		// Level 3 is the last level in both modes, so the LevelComplete cases have no Next button.
		CoinAct race = Race("World=1 Level1Selected=3 KnockOutLevel=3 Knockout=" + knockout);
		if (mode == "Pause")
		{
			Frame(race, KeyCode.Escape);
		}
		else
		{
			CoinAct.race_mode = mode;
		}
		// 950 lies inside Menu (726.72 to 1180.32) but right of Resume's end at 869.28. 1300 lies
		// inside New game, which starts at 1037.76.
		Assert.Contains("LoadLevel " + loaded + "\n", Click(race, x, y));
		bool menu = loaded == "WorldSelectionScene";
		// Menu sets raceMode and clears world and mainSceen; New game leaves them as the
		// constructor set them. Both restore timeScale to 1.
		Assert.Equal((menu, !menu, !menu, 1f), (MainSceenScript.raceMode, MainSceenScript.world, MainSceenScript.mainSceen, Time.timeScale));
	}

	[Theory]
	[InlineData("LevelComplete")]
	[InlineData("GameOver")]
	public void EscapeOnAResultScreenDoesNothing(string mode)
	{
		CoinAct race = Race("World=1 Level1Selected=3");
		CoinAct.race_mode = mode;
		Assert.DoesNotContain("Interstitial", Frame(race, KeyCode.Escape));
		// Unlike Pause mode, Escape neither pauses the race nor asks for an ad here.
		Assert.Equal((mode, 1f), (CoinAct.race_mode, Time.timeScale));
	}

	// Levels end one lap after setLaps, or when the opponent gets there first; knockout at lap 3 by place.
	[Theory]
	[InlineData("Knockout=0 Level1Selected=1", 2, 0, 0, "Idle")]
	[InlineData("Knockout=0 Level1Selected=1", 3, 0, 0, "LevelComplete")]
	[InlineData("Knockout=0 Level1Selected=1", 0, 3, 0, "GameOver")]
	[InlineData("Knockout=0 Level1Selected=2", 4, 4, 0, "Idle")]
	[InlineData("Knockout=0 Level1Selected=2", 5, 0, 0, "LevelComplete")]
	[InlineData("Knockout=0 Level1Selected=2", 0, 5, 0, "GameOver")]
	[InlineData("Knockout=0 Level1Selected=3", 6, 6, 0, "Idle")]
	[InlineData("Knockout=0 Level1Selected=3", 7, 0, 0, "LevelComplete")]
	[InlineData("Knockout=0 Level1Selected=3", 0, 7, 0, "GameOver")]
	[InlineData("Knockout=1 KnockOutLevel=1", 2, 0, 3, "Idle")]
	[InlineData("Knockout=1 KnockOutLevel=1", 3, 0, 3, "LevelComplete")]
	[InlineData("Knockout=1 KnockOutLevel=1", 3, 0, 4, "GameOver")]
	[InlineData("Knockout=1 KnockOutLevel=2", 3, 0, 2, "LevelComplete")]
	[InlineData("Knockout=1 KnockOutLevel=2", 3, 0, 3, "GameOver")]
	[InlineData("Knockout=1 KnockOutLevel=3", 3, 0, 1, "LevelComplete")]
	[InlineData("Knockout=1 KnockOutLevel=3", 3, 0, 2, "GameOver")]
	public void RaceResultFromLapsAndPlace(string prefs, int lap, int oppLap, int position, string mode)
	{
		CoinAct race = Race("World=1 " + prefs);
		Common.lap = lap;
		Common.OppLap = oppLap;
		Common.position = position;
		// For Level1Selected=1, setLaps is 2, so lap 2 is still Idle and lap 3 completes the
		// level. In knockout, KnockOutLevel=1 allows places up to 3, level 2 up to 2, and level 3
		// only first.
		Frame(race);
		Assert.Equal(mode, CoinAct.race_mode);
	}

	// A result, once decided, stands while its dialogue shows: later laps or places change nothing
	// and ask for no more ads.
	[Theory]
	[InlineData("Knockout=0 Level1Selected=1", 3, 0, 3, 3, "LevelComplete")]
	[InlineData("Knockout=0 Level1Selected=1", 0, 3, 3, 3, "GameOver")]
	[InlineData("Knockout=1 KnockOutLevel=1", 3, 0, 3, 0, "LevelComplete")]
	public void AResultStands(string prefs, int lap, int oppLap, int lapAfter, int oppLapAfter, string mode)
	{
		CoinAct race = Race("World=1 " + prefs);
		Common.lap = lap;
		Common.OppLap = oppLap;
		Common.position = 3;
		Frame(race);
		Common.lap = lapAfter;
		Common.OppLap = oppLapAfter;
		Common.position = 4;
		string after = Frame(race);
		Assert.Equal(mode, CoinAct.race_mode);
		// No "PlayerPrefs" line in the second frame means the result was not saved a second time.
		Assert.DoesNotContain("PlayerPrefs", after);
		Assert.DoesNotContain("Interstitial", after);
	}

	[Theory]
	[InlineData(1, 0, 2)]
	[InlineData(2, 0, 3)]
	[InlineData(1, 3, 3)]
	[InlineData(3, 0, 0)]
	public void LevelCompleteRaisesTheUnlockedLevel(int level, int unlocked, int after)
	{
		CoinAct race = Race("World=2 Knockout=0 Level2Selected=" + level + " Level2=" + unlocked);
		// Lap 7 is past every level's lap count, so the level completes in the first frame.
		Common.lap = 7;
		Frame(race);
		// Level 1 unlocks 2 and level 2 unlocks 3. An unlocked value of 3 is never lowered, and
		// level 3 leaves the stored 0 unchanged.
		Assert.Equal(after, PlayerPrefs.GetInt("Level2"));
	}

	[Theory]
	[InlineData("World=2 Knockout=0 Level2Selected=2", "Track2Scene", "Level2Selected")]
	[InlineData("Knockout=1 KnockOutLevel=2", "Track3Scene", "KnockOutLevel")]
	public void NextLoadsTheNextTrack(string prefs, string track, string stored)
	{
		CoinAct race = Race(prefs);
		CoinAct.race_mode = "LevelComplete";
		Assert.Contains("LoadLevel " + track, Click(race, 500, 600));
		// Both Next clicks store 3 under the key that selects the level.
		Assert.Equal(3, PlayerPrefs.GetInt(stored));
	}

	[Theory]
	[InlineData("World=1 Knockout=0 Level1Selected=3", false)]
	[InlineData("Knockout=1 KnockOutLevel=3", true)]
	public void LastLevelHasNoNext(string prefs, bool congratulations)
	{
		CoinAct race = Race(prefs);
		CoinAct.race_mode = "LevelComplete";
		string drawn = Frame(race);
		Assert.DoesNotContain("Button next", drawn);
		Assert.Contains("Button menu-off", drawn);
		Assert.Equal(congratulations, drawn.Contains("Label \"Congratulations! You Win\""));
	}

	[Theory]
	[InlineData(0, "Position: 4")]
	[InlineData(1, "Position: 4")]
	[InlineData(2, "Remaining Time: 0:17")]
	public void GameOverShowsWhereTheRaceEnded(int knockout, string shown)
	{
		CoinAct race = Race("World=1 Level1Selected=3 Knockout=" + knockout);
		Common.position = 4;
		MotoBike_01.currentWaypoint = 12;
		MotoBike_01.count = 40;
		MotoBike_01.timeStr = "0:17";
		CoinAct.race_mode = "GameOver";
		string drawn = Frame(race);
		Assert.Contains("Label \"" + shown + "\"", drawn);
		// Waypoint 12 and count 40 are shown as 120 and 400 m, ten metres each.
		Assert.Contains("Label \"Distance Covered: 120/400 m\"", drawn);
	}

	[Fact]
	public void UnknownModeFallsBackToTheHud()
	{
		CoinAct race = Race("World=1 Level1Selected=1");
		// Any unrecognised mode is expected to be replaced by "Idle" within one frame.
		CoinAct.race_mode = "Loading";
		Frame(race);
		Assert.Equal("Idle", CoinAct.race_mode);
	}
}
