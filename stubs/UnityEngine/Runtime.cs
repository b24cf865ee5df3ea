// Stand-in for the Unity engine's runtime services: Time, Input, KeyCode, Screen (480x800), Debug,
// HideInInspector, Resources (registered prefabs, else blank placeholders), Application (registered
// scenes, Quit, persistentDataPath), AsyncOperation and PlayerPrefs (kept in prefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { set { Engine.timeScale = value; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	public enum KeyCode
	{
		Escape = 27,
		R = 114,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public static class Input
	{
		/// <summary>True during the frame after the player's `key` command.</summary>
		public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public class AsyncOperation
	{
		internal AsyncOperation() { }

		public float progress { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Beyond Unity: the contents of the prefab at path, made on its first Load.</summary>
		public static void Register(string path, Action<GameObject> fill) { Engine.prefabs[path] = fill; }

		/// <summary>The registered prefab, else a blank GameObject named after the path's last part; made once.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (Engine.assets.TryGetValue(path, out asset)) return asset;
			Engine.assetMode++;
			try
			{
				var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				Engine.assets[path] = go;
				Action<GameObject> fill;
				if (Engine.prefabs.TryGetValue(path, out fill)) fill(go);
				return go;
			}
			finally
			{
				Engine.assetMode--;
			}
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1 }; }
	}

	public static class Application
	{
		/// <summary>Beyond Unity: build names the function that creates the scene's objects.</summary>
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>The scene replaces the current one at the end of this frame.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var operation = new AsyncOperation();
			if (!Engine.scenes.ContainsKey(levelName))
			{
				Engine.Print("[error] Level '" + levelName + "' couldn't be loaded: it is not registered.");
				return operation;
			}
			Engine.nextScene = levelName;
			Engine.nextOperation = operation;
			return operation;
		}

		/// <summary>The player stops after the current command.</summary>
		public static void Quit()
		{
			Engine.Print("[quit]");
			Engine.quit = true;
		}

		/// <summary>Env HOCKEY_DATA, else ./save; made if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("HOCKEY_DATA");
				if (string.IsNullOrEmpty(path)) path = "./save";
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>Typed values in &lt;persistentDataPath&gt;/prefs.txt, one "type key value" line each (tab separated, escaped).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		internal static void Forget() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
				if (values != null && path == file) return values;
				file = path;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (var pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string v = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(v));
			}
			File.WriteAllLines(file, lines, new UTF8Encoding(false));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) sb.Append(s[i]);
				else
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
	}
}
