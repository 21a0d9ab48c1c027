// Stands in for the Unity engine: sound, input, saved preferences and the application, with only
// the members that the game's scripts call. There are no clips, so a sound that is not looped ends
// as soon as it starts; every Play is recorded, so that a host or a test can tell what was played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		/// <summary>The names of the sources played, in order, until the host clears it.</summary>
		public static readonly List<string> played = new List<string>();

		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		private bool playing;

		public bool isPlaying => playing && loop;

		public void Play()
		{
			playing = true;
			played.Add(name);
		}

		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the touches and the acceleration that the device would report.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static int touchCount => touches.Length;
	}

	public static class Application
	{
		/// <summary>The addresses opened, until the host clears it.</summary>
		public static readonly List<string> openedUrls = new List<string>();

		public static void OpenURL(string url) { openedUrls.Add(url); }
	}

	/// <summary>Keeps the values in memory; Save writes them to a file in the working folder, which
	/// is read on first use.</summary>
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FileName)) {
						foreach (var line in File.ReadAllLines(FileName)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FileName, lines);
		}

		/// <summary>Forgets what is in memory, so that the next use reads the file again, as a new
		/// start of the game would.</summary>
		public static void Reload() { values = null; }
	}
}
