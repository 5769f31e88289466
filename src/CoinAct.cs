/*
 * Runs the in-race HUD and the race's pause, win and loss flow as a small state machine keyed on
 * the static string race_mode, which takes the values "Idle", "Pause", "LevelComplete" and
 * "GameOver". Start loads every texture and style from Resources, lays out rectangles as fractions
 * of the screen, and reads the chosen world, level, knockout stage and mode from PlayerPrefs.
 * Update switches sound, toggles pause on Escape and, while racing, settles the outcome by
 * comparing Common.lap, Common.OppLap and Common.position against fixed targets. OnGUI draws
 * whichever panel race_mode selects, and its buttons load scenes, write progress to PlayerPrefs
 * and reset Time.timeScale.
 */
using UnityEngine;

public class CoinAct : MonoBehaviour
{
	public int level = 1;
	public GUIStyle labels;

	public GUIStyle pauseStyle;

	public GUIStyle resumeStyle;

	public GUIStyle newGameStyle;

	public GUIStyle nextStyle;

	public GUIStyle menuStyle;

	public Texture2D coin;

	public Texture2D lapsTexture;

	public Texture2D pauseDialogue;

	public Texture2D completeDialogue;

	public Texture2D overDialogue;

	public GUIStyle BoosterStyle;

	/// <summary>
	/// Static, so the value survives a scene load; Start puts it back to "Idle" for every new race,
	/// and other scripts can read or set it.
	/// </summary>
	public static string race_mode = "Idle";

	public bool levelComplete = true;

	public bool pauseBoolean = true;

	/// <summary>
	/// Static and rebuilt in Start from the current screen; at 1920x1080 it is a 192-pixel square
	/// at (1632, 792), near the lower right corner.
	/// </summary>
	public static Rect BoosterRect;

	public int klevel;

	/// <summary>
	/// Target shown after the slash in the lap counter; Start sets it only when the "Knockout"
	/// preference is 0 or 1, otherwise the serialized value stays.
	/// </summary>
	public int setLaps;

	private Rect dpGrp;

	private Rect coinPos;

	private Rect LapPos;

	private Rect timePos;

	private Rect coinGPos;

	private Rect LapGPos;

	private Rect timeGPos;

	private Rect pausePos;

	private Rect grpRect;

	private Rect pauseDialoguePos;

	private Rect resumePos;

	private Rect menuPos;

	private Rect newGamePos;

	private Rect coinDPos;

	private Rect coinLPos;

	/// <summary>
	/// Screen size is captured once in Start, so later resolution changes do not move the layout
	/// rectangles.
	/// </summary>
	private float w;

	private float h;

	public AudioClip click;

	private int timeLeft;

	public int a;

	public int worldNo;

	public bool isDeathAds = true;

	public AdmobMIRETRA AdmobMIRETRAObject;

	public AdmobMIRETRA_Interstitial AdmobMIRETRA_InterstitialObject;

	public virtual void Start()
	{
		race_mode = "Idle";
		// Time.timeScale is global and outlives scene loads, so a race started from a paused scene
		// would stay frozen without this reset.
		Time.timeScale = 1f;
		Common.lap = 0;
		Common.currentCheckPoint = 0;
		w = Screen.width;
		h = Screen.height;
		labels.normal.textColor = new Color(0.41960785f, 0.2f, 0.20392157f, 1f);
		// GetFontSize divides the smaller screen side by 24, so a 1920x1080 screen gets a 45-point
		// font.
		labels.fontSize = GetFontSize(24);
		labels.font = (Font)(Resources.Load("ETHNOCENTRIC RG"));
		coin = (Texture2D)(Resources.Load("coins"));
		lapsTexture = (Texture2D)(Resources.Load("lap"));
		pauseDialogue = (Texture2D)(Resources.Load("pause-dialogue"));
		completeDialogue = (Texture2D)(Resources.Load("level-complete"));
		overDialogue = (Texture2D)(Resources.Load("over-dialogue"));
		pauseStyle.normal.background = (Texture2D)(Resources.Load("pause-off"));
		pauseStyle.hover.background = (Texture2D)(Resources.Load("pause-on"));
		pauseStyle.active.background = (Texture2D)(Resources.Load("pause-on"));
		resumeStyle.normal.background = (Texture2D)(Resources.Load("resume-off"));
		resumeStyle.hover.background = (Texture2D)(Resources.Load("resume-on"));
		resumeStyle.active.background = (Texture2D)(Resources.Load("resume-on"));
		menuStyle.normal.background = (Texture2D)(Resources.Load("menu-off"));
		menuStyle.hover.background = (Texture2D)(Resources.Load("menu-on"));
		menuStyle.active.background = (Texture2D)(Resources.Load("menu-on"));
		newGameStyle.normal.background = (Texture2D)(Resources.Load("newgame-off"));
		newGameStyle.hover.background = (Texture2D)(Resources.Load("newgame-on"));
		newGameStyle.active.background = (Texture2D)(Resources.Load("newgame-on"));
		nextStyle.normal.background = (Texture2D)(Resources.Load("next"));
		nextStyle.hover.background = (Texture2D)(Resources.Load("next-hover"));
		nextStyle.active.background = (Texture2D)(Resources.Load("next-hover"));
		// Height uses the screen width, so the HUD group is square; at 1920x1080 it is 960 by 960
		// starting at (38.4, 21.6). The HUD rectangles below are relative to this group's corner
		// because OnGUI draws them inside BeginGroup.
		dpGrp = new Rect(w * 0.02f, h * 0.02f, w * 0.5f, w * 0.5f);
		coinPos = new Rect(0f, 0f, dpGrp.width * 0.55f, dpGrp.width * 0.11f);
		LapPos = new Rect(0f, dpGrp.height * 0.13f, dpGrp.width * 0.55f, dpGrp.width * 0.11f);
		timePos = new Rect(0f, dpGrp.height * 0.12f, dpGrp.width * 0.4f, dpGrp.width * 0.1f);
		coinGPos = new Rect(dpGrp.width * 0.45f, dpGrp.height * 0.035f, dpGrp.width * 0.1f, dpGrp.width * 0.1f);
		LapGPos = new Rect(dpGrp.width * 0.4f, dpGrp.height * 0.165f, dpGrp.width * 0.1f, dpGrp.width * 0.1f);
		timeGPos = new Rect(dpGrp.width * 0.015f, dpGrp.height * 0.035f, dpGrp.width * 0.4f, dpGrp.width * 0.1f);
		pausePos = new Rect(w * 0.9f, h * 0.02f, w * 0.07f, w * 0.07f);
		// The dialogue group is sized from screen height only, 1.2h wide and 0.95h tall, centred
		// horizontally and placed a little above centre; at 1920x1080 it is 1296 by 1026 at (312,
		// 78.3). The positions below are fractions of this group.
		grpRect = new Rect(w * 0.5f - 0.5f * (h * 1.2f), h * 0.5f - 0.45f * (0.95f * h), h * 1.2f, h * 0.95f);
		pauseDialoguePos = new Rect(0f, grpRect.height * 0.15f, grpRect.width, grpRect.height * 0.7f);
		resumePos = new Rect(grpRect.width * 0.08f, grpRect.height * 0.4f, grpRect.width * 0.35f, grpRect.width * 0.25f);
		menuPos = new Rect(grpRect.width * 0.32f, grpRect.height * 0.4f, grpRect.width * 0.35f, grpRect.width * 0.25f);
		coinDPos = new Rect(grpRect.width * 0.371f, grpRect.height * 0.35f, grpRect.width * 0.235f, grpRect.width * 0.05f);
		coinLPos = new Rect(grpRect.width * 0.43f, grpRect.height * 0.39f, grpRect.width * 0.235f, grpRect.width * 0.05f);
		newGamePos = new Rect(grpRect.width * 0.56f, grpRect.height * 0.4f, grpRect.width * 0.35f, grpRect.width * 0.25f);
		worldNo = PlayerPrefs.GetInt("World");
		// Level comes from the per-world key "Level<world>Selected", so world 2 reads
		// "Level2Selected"; the Next button raises this same key.
		level = PlayerPrefs.GetInt("Level" + worldNo + "Selected");
		BoosterRect = new Rect(Screen.width - Screen.width * 0.15f, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
		klevel = PlayerPrefs.GetInt("KnockOutLevel");
		if (PlayerPrefs.GetInt("SoundOff") == 0)
		{
			GetComponent<AudioSource>().Play();
			click = (AudioClip)(Resources.Load("click"));
		}
		else
		{
			GetComponent<AudioSource>().Pause();
		}
		// Lap targets for display: in mode 0, level 1 shows 2, level 2 shows 4 and any other level
		// shows 6; mode 1 always shows 2.
		if (PlayerPrefs.GetInt("Knockout") == 0)
		{
			if (level == 1)
			{
				setLaps = 2;
			}
			else if (level == 2)
			{
				setLaps = 4;
			}
			else
			{
				setLaps = 6;
			}
		}
		else if (PlayerPrefs.GetInt("Knockout") == 1)
		{
			setLaps = 2;
		}
	}

	public virtual void Awake()
	{
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
	}

	public virtual void OnGUI()
	{
		if (race_mode == "Idle")
		{
			GUI.BeginGroup(dpGrp);
			// Modes other than 2 show the race position next to the coin texture plus the lap
			// counter, for example "1/4"; mode 2 shows only Common.TimeLaps on the lap texture,
			// with a negative value drawn as "0".
			if (PlayerPrefs.GetInt("Knockout") != 2)
			{
				GUI.DrawTexture(coinPos, coin);
				GUI.Label(coinGPos, Common.position.ToString(), labels);
				GUI.DrawTexture(LapPos, lapsTexture);
				GUI.Label(LapGPos, Common.lap + "/" + setLaps, labels);
			}
			if (PlayerPrefs.GetInt("Knockout") == 2)
			{
				GUI.DrawTexture(coinPos, lapsTexture);
				if (Common.TimeLaps < 0)
				{
					GUI.Label(coinGPos, "0", labels);
				}
				else
				{
					GUI.Label(coinGPos, Common.TimeLaps.ToString(), labels);
				}
			}
			GUI.EndGroup();
			if (GUI.Button(pausePos, string.Empty, pauseStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				a = timeLeft;
				// A timeScale of 0 stops time-scaled motion, but OnGUI and Update still run, which
				// is what lets the pause dialogue and Escape keep working.
				Time.timeScale = 0f;
				race_mode = "Pause";
				AdmobMIRETRA_Interstitial._showInterstitial();
			}
			if (GUI.Button(BoosterRect, string.Empty, BoosterStyle))
			{
			}
		}
		else if (race_mode == "Pause")
		{
			if (pauseBoolean)
			{
				pauseBoolean = false;
			}
			// Resume, Menu and New Game share the dialogue rectangles laid out in Start.
			GUI.BeginGroup(grpRect);
			GUI.DrawTexture(pauseDialoguePos, pauseDialogue);
			if (GUI.Button(resumePos, string.Empty, resumeStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				race_mode = "Idle";
				Time.timeScale = 1f;
				pauseBoolean = true;
			}
			if (GUI.Button(menuPos, string.Empty, menuStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				Application.LoadLevel("WorldSelectionScene");
				MainSceenScript.raceMode = true;
				MainSceenScript.world = false;
				MainSceenScript.mainSceen = false;
				// Reset here as well, since the menu scene would otherwise inherit a timeScale of
				// 0.
				Time.timeScale = 1f;
			}
			if (GUI.Button(newGamePos, string.Empty, newGameStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				// Reloading the current scene restarts the race; the fresh Start resets race_mode,
				// laps and checkpoint.
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1f;
			}
			GUI.EndGroup();
		}
		else if (race_mode == "LevelComplete")
		{
			if (isDeathAds)
			{
				isDeathAds = false;
			}
			if (PlayerPrefs.GetInt("Knockout") == 0)
			{
				GUI.BeginGroup(grpRect);
				GUI.DrawTexture(pauseDialoguePos, completeDialogue);
				// Next exists only below level 3, so level 3 of a world ends at Menu or New Game.
				if (level < 3)
				{
					if (GUI.Button(resumePos, string.Empty, nextStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(click);
						Application.LoadLevel("Track" + worldNo + "Scene");
						// Reads the stored key again, then stores level + 1 so the loaded track
						// scene's Start picks the following level; level 2 becomes 3.
						level = PlayerPrefs.GetInt("Level" + worldNo + "Selected");
						PlayerPrefs.SetInt("Level" + worldNo + "Selected", level + 1);
					}
				}
				if (GUI.Button(menuPos, string.Empty, menuStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(click);
					Application.LoadLevel("WorldSelectionScene");
					MainSceenScript.raceMode = true;
					MainSceenScript.world = false;
					MainSceenScript.mainSceen = false;
				}
				if (GUI.Button(newGamePos, string.Empty, newGameStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(click);
					Application.LoadLevel(Application.loadedLevel);
				}
				GUI.EndGroup();
			}
			else
			{
				GUI.BeginGroup(grpRect);
				GUI.DrawTexture(pauseDialoguePos, completeDialogue);
				// Knockout stages 1 and 2 offer Next, which loads "Track<stage+1>Scene" and stores
				// stage + 1 as KnockOutLevel, so stage 2 leads to Track3Scene and stage 3; from
				// stage 3 the win message shows instead.
				if (klevel <= 2)
				{
					if (GUI.Button(resumePos, string.Empty, nextStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(click);
						level = klevel;
						Application.LoadLevel("Track" + (level + 1) + "Scene");
						PlayerPrefs.SetInt("KnockOutLevel", level + 1);
					}
				}
				else
				{
					// These changes to the shared labels style persist for every later label in
					// this scene, until Start runs again on the next load.
					labels.normal.textColor = Color.black;
					labels.fontSize = GetFontSize(24);
					GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), "Congratulations! You Win", labels);
				}
				if (GUI.Button(menuPos, string.Empty, menuStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(click);
					Application.LoadLevel("WorldSelectionScene");
					MainSceenScript.raceMode = true;
					MainSceenScript.world = false;
					MainSceenScript.mainSceen = false;
				}
				if (GUI.Button(newGamePos, string.Empty, newGameStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(click);
					Application.LoadLevel(Application.loadedLevel);
				}
				GUI.EndGroup();
			}
		}
		else if (race_mode == "GameOver")
		{
			GUI.BeginGroup(grpRect);
			GUI.DrawTexture(pauseDialoguePos, overDialogue);
			if (isDeathAds)
			{
				isDeathAds = false;
			}
			if (PlayerPrefs.GetInt("Knockout") == 1 || PlayerPrefs.GetInt("Knockout") == 0)
			{
				labels.normal.textColor = Color.black;
				GUI.Label(new Rect(grpRect.width * 0.35f, grpRect.height * 0.4f, grpRect.width * 0.1f, grpRect.width * 0.1f), "Position: " + Common.position, labels);
				// Distance counts each waypoint as 10 metres; 12 of 40 waypoints reads "120/400
				// m".
				GUI.Label(new Rect(grpRect.width * 0.13f, grpRect.height * 0.48f, grpRect.width * 0.1f, grpRect.width * 0.1f), "Distance Covered: " + MotoBike_01.currentWaypoint * 10 + "/" + MotoBike_01.count * 10 + " m", labels);
			}
			else if (PlayerPrefs.GetInt("Knockout") == 2)
			{
				labels.normal.textColor = Color.black;
				GUI.Label(new Rect(grpRect.width * 0.22f, grpRect.height * 0.4f, grpRect.width * 0.1f, grpRect.width * 0.1f), "Remaining Time: " + MotoBike_01.timeStr, labels);
				GUI.Label(new Rect(grpRect.width * 0.1f, grpRect.height * 0.48f, grpRect.width * 0.1f, grpRect.width * 0.1f), "Distance Covered: " + MotoBike_01.currentWaypoint * 10 + "/" + MotoBike_01.count * 10 + " m", labels);
			}
			// Two buttons centred at 35% and 65% of the group width, each 35% wide, take the place
			// of the three-slot row used by the other dialogues.
			if (GUI.Button(new Rect(grpRect.width * 0.35f - grpRect.width * 0.175f, grpRect.height * 0.5f, grpRect.width * 0.35f, grpRect.width * 0.25f), string.Empty, menuStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				Application.LoadLevel("WorldSelectionScene");
				MainSceenScript.raceMode = true;
				MainSceenScript.world = false;
				MainSceenScript.mainSceen = false;
			}
			if (GUI.Button(new Rect(grpRect.width * 0.65f - grpRect.width * 0.175f, grpRect.height * 0.5f, grpRect.width * 0.35f, grpRect.width * 0.25f), string.Empty, newGameStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
				Application.LoadLevel(Application.loadedLevel);
			}
			GUI.EndGroup();
		}
		else
		{
			// Any unrecognised value falls back to the racing HUD on the next GUI pass.
			race_mode = "Idle";
		}
	}

	public virtual void Update()
	{
		// Sound state is checked every frame so a change to "SoundOff" made elsewhere takes effect
		// without a reload; Play is called only when the source has stopped, so a playing track is
		// not restarted.
		if (PlayerPrefs.GetInt("SoundOff") == 0)
		{
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			click = (AudioClip)(Resources.Load("click"));
		}
		else
		{
			GetComponent<AudioSource>().Pause();
		}
		// Escape toggles between racing and paused; in the result modes it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (race_mode == "Idle")
			{
				Time.timeScale = 0f;
				race_mode = "Pause";
				AdmobMIRETRA_Interstitial._showInterstitial();
			}
			else if (race_mode.Equals("Pause"))
			{
				race_mode = "Idle";
				Time.timeScale = 1f;
				pauseBoolean = true;
				AdmobMIRETRA_Interstitial._showInterstitial();
			}
		}
		// A result, once decided, stands while its dialogue shows.
		if (race_mode == "LevelComplete" || race_mode == "GameOver")
		{
			return;
		}
		// Mode 1 is judged after three laps by the finishing place the stored stage requires; mode
		// 0 and every other value fall through to the per-level lap targets below.
		if (PlayerPrefs.GetInt("Knockout") == 1)
		{
			if (Common.lap >= 3)
			{
				// The allowed place narrows by stage: top three at stage 1, top two at stage 2,
				// first only at stage 3. A stage outside 1 to 3 never ends the race here.
				if (klevel == 1)
				{
					if (Common.position <= 3)
					{
						race_mode = "LevelComplete";
						AdmobMIRETRA_Interstitial._showInterstitial();
					}
					else
					{
						race_mode = "GameOver";
						AdmobMIRETRA_Interstitial._showInterstitial();
					}
				}
				if (klevel == 2)
				{
					if (Common.position <= 2)
					{
						race_mode = "LevelComplete";
					}
					else
					{
						race_mode = "GameOver";
						AdmobMIRETRA_Interstitial._showInterstitial();
					}
				}
				if (klevel == 3)
				{
					if (Common.position == 1)
					{
						race_mode = "LevelComplete";
					}
					else
					{
						race_mode = "GameOver";
						AdmobMIRETRA_Interstitial._showInterstitial();
					}
				}
			}
		}
		else
		{
			int levelIndex;
			if (level == 1)
			{
				if (Common.lap >= 3)
				{
					race_mode = "LevelComplete";
					// "Level<world>" holds the highest unlocked level and is only ever raised:
					// finishing level 1 with 1 stored writes 2, but with 3 stored leaves it
					// unchanged.
					levelIndex = PlayerPrefs.GetInt("Level" + worldNo);
					if (levelIndex < level + 1)
					{
						PlayerPrefs.SetInt("Level" + worldNo, level + 1);
					}
				}
				// Checked after the player's laps, so if both reach the target on the same frame
				// GameOver wins, though the unlock above has already been written.
				if (Common.OppLap >= 3)
				{
					race_mode = "GameOver";
					AdmobMIRETRA_Interstitial._showInterstitial();
				}
			}
			else if (level == 2)
			{
				if (Common.lap >= 5)
				{
					race_mode = "LevelComplete";
					levelIndex = PlayerPrefs.GetInt("Level" + worldNo);
					if (levelIndex < level + 1)
					{
						PlayerPrefs.SetInt("Level" + worldNo, level + 1);
					}
				}
				if (Common.OppLap >= 5)
				{
					race_mode = "GameOver";
				}
			}
			else if (level == 3)
			{
				// Level 3 decides the race at seven laps and writes no unlock.
				if (Common.lap >= 7)
				{
					race_mode = "LevelComplete";
				}
				if (Common.OppLap >= 7)
				{
					race_mode = "GameOver";
				}
			}
		}
	}

	public virtual int GetFontSize(int Ratio)
	{
		// Integer division truncates, so a 1000-pixel short side with ratio 24 gives 41.
		return Mathf.Min(Screen.width, Screen.height) / Ratio;
	}
}
