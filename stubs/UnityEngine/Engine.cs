// Stand-in for the Unity engine: the small types and static services that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

	public class Header : Attribute
	{
		public Header(string header)
		{
		}
	}

	public class Tooltip : Attribute
	{
		public Tooltip(string tooltip)
		{
		}
	}

	public struct Vector2
	{
		public static Vector2 zero = new Vector2();
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public static Vector3 zero = new Vector3();

		public static Vector3 one = new Vector3 { x = 1f, y = 1f, z = 1f };
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	/// <summary>
	/// The game ships for Android, so that is the platform it runs on here.
	/// </summary>
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				return RuntimePlatform.Android;
			}
		}

		/// <summary>
		/// This is fixed at false here; Unity gives true when the game runs in the editor.
		/// </summary>
		public static bool isEditor
		{
			get
			{
				return false;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// This is a plain field here and changing it has no effect; in Unity it sets whether the
		/// device screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Keeps its values in a file in the working folder, so they survive a new start.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string path = "playerprefs.txt";

		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Each call rewrites the whole file at once, whereas Unity writes its prefs to disk on
		/// Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(path);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }

		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// Prints what it plays, pauses and stops.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool loop;

		public float volume = 1f;

		public void Play()
		{
			Print("plays", clip, volume);
		}

		public void Pause()
		{
			Print("pauses", clip, volume);
		}

		public void Stop()
		{
			Print("stops", clip, volume);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			Print("plays once", clip, volume * volumeScale);
		}

		private void Print(string what, AudioClip clip, float volume)
		{
			Console.WriteLine("Audio " + what + " " + clip.name + (what == "plays" && loop ? " loop" : "") + " volume " + volume);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
