// Stand-in for the Unity engine's services (not Unity itself): time, input, logging, saved settings,
// resources, scene loading and the platform, with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get { return EngineHost.deltaTime; } }
		public static int frameCount { get { return EngineHost.frameCount; } }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { A = 97, D = 100 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
		public static int touchCount { get { return EngineHost.touches.Length; } }
		public static Touch GetTouch(int index) { return new Touch { position = EngineHost.touches[index] }; }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1280 in this stub; Unity reports the actual screen width.
		/// </summary>
		public static int width { get { return 1280; } }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			// True only for the button whose text the host set, and only at the first such call in
			// a pass; in Unity it is true when the user clicks.
			if (EngineHost.clickText != text) return false;
			EngineHost.clickText = null;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run and every Reset gives the same numbers, unlike Unity, which
		/// seeds its generator at startup.
		/// </summary>
		internal static System.Random generator = new System.Random(0);
		public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.platform; } }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { level = index };
			EngineHost.loading.Add(op);
			return op;
		}

		/// <summary>
		/// Only logs here; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public class AsyncOperation
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		internal static string file { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }
		static Store Prefs { get { return store ?? (store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store()); } }
		internal static void Reload() { store = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Prefs.ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Prefs.strings[key] = value; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Prefs)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Clear() { loaded.Clear(); }

		// Reads Resources/<path>.* beside the assembly: a .prefab file (one line an object: its path under the
		// root, a colon, its component types) gives a GameObject, any other file a TextAsset.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				string dir = Path.GetDirectoryName(full);
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
				if (file == null) return null;
				asset = file.EndsWith(".prefab") ? BuildPrefab(Path.GetFileName(path), File.ReadAllLines(file)) : new TextAsset { name = path, text = File.ReadAllText(file) };
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static GameObject BuildPrefab(string name, string[] lines)
		{
			EngineHost.loadingAsset = true;
			try
			{
				GameObject root = new GameObject(name);
				foreach (string line in lines.Where(l => l.Contains(':')))
				{
					string[] parts = line.Split(':');
					Transform t = root.transform;
					foreach (string step in parts[0].Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
						t = t.Find(step) ?? (t = MakeChild(t, step));
					foreach (string typeName in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
						t.gameObject.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(x => x != null));
				}
				return root;
			}
			finally { EngineHost.loadingAsset = false; }
		}

		static Transform MakeChild(Transform parent, string name)
		{
			Transform child = new GameObject(name).transform;
			child.parent = parent;
			return child;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
