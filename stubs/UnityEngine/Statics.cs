// Stand-in for Unity's engine (UnityEngine): time, screen, input, application, saved preferences,
// resources and script attributes. The host sets the screen and the input each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Both deltaTime and unscaledDeltaTime come from this fixed 1/60 s. Unity's
		/// unscaledDeltaTime is the measured real frame time.
		/// </summary>
		internal const float frameTime = 1f / 60f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return frameTime; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen {
		public static int width = 960;
		public static int height = 640;
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode { Escape = 27 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase) {
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input {
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<string> buttonsDown = new HashSet<string>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) { EngineHost.LoadLevel(index); }
		/// <summary>
		/// OpenURL only prints the URL through EngineHost.Print, while Unity opens it in the
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("[open URL] " + url); }
		public static void Quit() { EngineHost.quit = true; }
	}

	public static class PlayerPrefs {
		static string path;
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static IDictionary<string, object> All { get { return values; } }

		// The host points this at a file; its keys load now and every Set writes it back.
		public static string filePath {
			get { return path; }
			set {
				path = value;
				values.Clear();
				if (!File.Exists(path))
					return;
				foreach (string line in File.ReadAllLines(path)) {
					string[] parts = line.Split(new char[] { '\t' }, 3);
					if (parts.Length < 3)
						continue;
					if (parts[1] == "int")
						values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else if (parts[1] == "float")
						values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					else
						values[parts[0]] = parts[2];
				}
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0; }
		public static float GetFloat(string key) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : 0f; }
		public static string GetString(string key) { return values.ContainsKey(key) && values[key] is string ? (string)values[key] : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, object value) {
			values[key] = value;
			if (path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources {
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] soundTypes = { ".ogg", ".wav", ".mp3" };

		// The placeholder file under Resources/ with that path and any extension: a sound file loads
		// as an AudioClip, a .prefab as a prefab GameObject (an asset: not in the scene).
		public static Object Load(string path) {
			string folder = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*")) {
				string extension = Path.GetExtension(file).ToLowerInvariant();
				if (Array.IndexOf(soundTypes, extension) >= 0)
					return new AudioClip(Path.GetFileName(path));
				if (extension == ".prefab")
					return EngineHost.MakePrefab(new GameObject(Path.GetFileName(path)));
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
