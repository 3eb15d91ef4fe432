// Stand-in for UnityEngine.Application and PlayerPrefs. persistentDataPath comes from the setting
// GAME_DATA_PATH (default "data" under the working folder); PlayerPrefs are kept in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		public static string persistentDataPath
		{
			get
			{
				string p = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		/// <summary>
		/// These are fixed values: the stub always reports a playing Android player outside the
		/// editor, while Unity reports the real state and platform.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// The value is stored but not used by the frame loop, which always steps 1/30 s; Unity
		/// caps its frame rate by it.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		/// <summary>Destroys the scene's objects (not those kept by DontDestroyOnLoad) at the end of the frame and records the level's name.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLevel(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(name, false); }
		/// <summary>
		/// This only logs; Unity opens the URL. Quit below also only logs, where Unity closes the
		/// player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
				{
					string f = FilePath;
					s_Values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>();
				}
				return s_Values;
			}
		}

		static void Set(string key, object value)
		{
			// Each change writes the whole file at once, while Unity keeps changes in memory until
			// Save or quit.
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true })); }

		/// <summary>All keys and values, as the host's "prefs" command prints them.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			foreach (KeyValuePair<string, JsonElement> p in Values) yield return new KeyValuePair<string, string>(p.Key, p.Value.ToString());
		}

		/// <summary>Forgets the values read so far; the next read loads the file under persistentDataPath again.</summary>
		internal static void Reload() { s_Values = null; }
	}
}
