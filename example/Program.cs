// The host's part that Unity plays in the game: CoinAct on an object of the race scene beside an
// AudioSource, Start before the first frame, then Update and OnGUI every frame. Standard input
// sets the saved settings, stands in for the race's other scripts by setting their static
// counters, and gives each frame its key or click.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using UnityEngine;

GameObject race = new GameObject();
race.AddComponent<AudioSource>();
CoinAct coinAct = race.AddComponent<CoinAct>();
int frame = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string[] setting = line.Split('=', 2);
	Input.frameKey = KeyCode.None;
	Input.frameClick = null;
	if (setting.Length == 2 && !setting[0].Contains('.') && int.TryParse(setting[1], out int value))
	{
		PlayerPrefs.SetInt(setting[0].Trim(), value);
		continue;
	}
	if (setting.Length == 2)
	{
		string[] names = setting[0].Trim().Split('.');
		Type type = typeof(CoinAct).Assembly.GetType(names[0]) ?? typeof(Screen).Assembly.GetType("UnityEngine." + names[0]);
		FieldInfo field = names.Length == 2 ? type?.GetField(names[1], BindingFlags.Public | BindingFlags.Static) : null;
		TypeConverter converter = field == null ? null : TypeDescriptor.GetConverter(field.FieldType);
		if (converter == null || !converter.IsValid(setting[1].Trim()))
		{
			Console.Error.WriteLine("skipped: " + line);
			continue;
		}
		field.SetValue(null, converter.ConvertFromInvariantString(setting[1].Trim()));
		continue;
	}
	if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
	{
		Input.frameKey = key;
	}
	else if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x) && float.TryParse(words[2], CultureInfo.InvariantCulture, out float y))
	{
		Input.frameClick = (x, y);
	}
	else if (!(words.Length == 1 && words[0] == "frame"))
	{
		Console.Error.WriteLine("skipped: " + line);
		continue;
	}
	if (frame == 0)
	{
		coinAct.Start();
	}
	coinAct.Update();
	coinAct.OnGUI();
	Console.WriteLine("frame " + ++frame + ": " + CoinAct.race_mode + ", timeScale " + Time.timeScale);
}
