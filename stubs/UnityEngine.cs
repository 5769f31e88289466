// Plain stand-in for the Unity engine (UnityEngine), only the members that this project calls. It
// draws nothing: it prints one line for each thing that it would draw or do, and takes each frame's
// key and click from the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.components.OfType<T>().FirstOrDefault();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			// As Unity's serializer does for an object of a scene, each public GUIStyle still null
			// gets a new one.
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
				{
					field.SetValue(component, new GUIStyle());
				}
			}
			components.Add(component);
			return component;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		// Play starts the music from its beginning, even when it is already playing.
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Play music");
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
			{
				Console.WriteLine("PlayOneShot " + clip.name);
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class Font : Object
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color black = new Color(0, 0, 0, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return string.Join(", ", new[] { x, y, width, height }.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture)));
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public Font font;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Mathf
	{
		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}
	}

	public static class Resources
	{
		/// <summary>The file path.png, .ttf or .wav in Resources beside the running program, or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object loaded = File.Exists(file + ".png") ? new Texture2D() : File.Exists(file + ".ttf") ? new Font() : File.Exists(file + ".wav") ? new AudioClip() : null;
			if (loaded != null)
			{
				loaded.name = path;
			}
			return loaded;
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Console.WriteLine("PlayerPrefs " + key + " = " + value);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class GUI
	{
		private static readonly Stack<Rect> groups = new Stack<Rect>();

		public static void BeginGroup(Rect position)
		{
			groups.Push(OnScreen(position));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Console.WriteLine("DrawTexture " + (image?.name ?? "(none)") + " at " + OnScreen(position));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Console.WriteLine("Label \"" + text + "\" at " + OnScreen(position));
		}

		/// <summary>True when the frame's click falls inside the button's rect on the screen.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = OnScreen(position);
			Console.WriteLine("Button " + (style.normal.background?.name ?? "(none)") + " at " + screen);
			return Input.frameClick is (float x, float y) && x >= screen.x && x < screen.x + screen.width && y >= screen.y && y < screen.y + screen.height;
		}

		private static Rect OnScreen(Rect position)
		{
			if (groups.Count > 0)
			{
				position.x += groups.Peek().x;
				position.y += groups.Peek().y;
			}
			return position;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
		}

		public static void LoadLevel(int index)
		{
			Console.WriteLine("LoadLevel " + index);
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		/// <summary>The key pressed in this frame and the screen point clicked in it, set by the host.</summary>
		public static KeyCode frameKey;
		public static (float x, float y)? frameClick;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == frameKey;
		}
	}
}
