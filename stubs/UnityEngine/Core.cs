// Stand-in for the rest of the Unity engine the game calls: time, application, saved prefs (a file
// under persistentDataPath), resources (the data files under src/Assets/Resources; blank placeholders
// for prefabs and sounds, which are engine assets not here), components the game only switches, math.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineHost.fFrameTime; } }
		public static float time { get { return (float)EngineHost.dTime; } }
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = ".";

		public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }

		//ブラウザはないのでURLを記録する
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		//描画がないので空白のPNGを書く
		public static void CaptureScreenshot(string filename)
		{
			string sPath = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(sPath, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
			Debug.Log("CaptureScreenshot: " + sPath);
		}
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string sLoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		//保存先が変わったらそこから読み直す
		static Store Prefs
		{
			get
			{
				if (store == null || sLoadedFrom != FilePath)
				{
					sLoadedFrom = FilePath;
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.Int.TryGetValue(key, out int i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.String.TryGetValue(key, out string s) ? s : defaultValue; }
		public static void SetInt(string key, int value) { Prefs.String.Remove(key); Prefs.Int[key] = value; }
		public static void SetString(string key, string value) { Prefs.Int.Remove(key); Prefs.String[key] = value; }
		public static bool HasKey(string key) { return Prefs.Int.ContainsKey(key) || Prefs.String.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> dicPrefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			string sFile = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".csv");
			if (File.Exists(sFile)) return new TextAsset(File.ReadAllText(sFile)) { name = Path.GetFileName(path) };
			// Unity returns null for a missing resource. Here, a Prefabs/ path without a data file
			// gives a cached placeholder GameObject outside the scene, which creates children and
			// components when asked.
			if (!path.StartsWith("Prefabs/")) return null;
			if (!dicPrefabs.TryGetValue(path, out GameObject go))
			{
				go = new GameObject(Path.GetFileName(path), false) { bPlaceholder = true };
				dicPrefabs[path] = go;
			}
			return go;
		}

		public static T Load<T>(string path) where T : Object
		{
			// Any path gives a new clip here, even one with no asset, whereas Unity returns null
			// for a missing one.
			return typeof(T) == typeof(AudioClip) ? new AudioClip { name = path } as T : Load(path) as T;
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }
		internal static void ClearCache() { dicPrefabs.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	//音は鳴らせないので空白のクリップ(長さ0)
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets the flag, and nothing clears it when a clip would end; in Unity,
		/// isPlaying turns false at the end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		string sPlaying;
		public bool IsPlaying(string name) { return sPlaying == name; }
		/// <summary>
		/// This only records the name and always reports success. Unity plays the clip and returns
		/// false when it cannot.
		/// </summary>
		public bool Play(string animation) { sPlaying = animation; return true; }
		public void Stop() { sPlaying = null; }
	}

	public class BoxCollider : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();
		/// <summary>
		/// Returns the point unchanged, whereas Unity converts it through the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();
		public static void InitState(int seed) { rnd = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message)
		{
			EngineHost.lErrors.Add(message.ToString());
			Console.WriteLine("Error: " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
