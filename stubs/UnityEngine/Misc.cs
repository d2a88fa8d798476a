// Stand-in for the Unity engine (not the engine itself): logging, saved preferences, input, device
// and quality settings, and the audio, animation, camera, light, renderer and asset components,
// which hold their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Every line the game logged, newest last, for the start and the tests to read.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static bool Echo = true;
		static void Write(string line) { Lines.Add(line); if (Echo) Console.WriteLine(line); }
		public static void Log(object message) => Write(message?.ToString());
		public static void LogError(object message) => Write("ERROR: " + message);
	}

	/// <summary>Kept in a plain file of tab-separated lines: the path comes from GAME_PREFS, else
	/// playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string Path => Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt";
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(Path))
					foreach (var line in File.ReadAllLines(Path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}
		static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
		/// <summary>Reads the file again, as a new launch does.</summary>
		public static void Reload() { values = null; }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// Ints and strings share one table here. So GetInt reads a number saved by SetString, and
		/// GetString returns the text of a saved int. Unity keeps the types apart and returns the
		/// default in both cases.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
		/// <summary>
		/// Each set rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the player quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
	}

	public enum KeyCode { None, Space, LeftControl, Mouse0, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as the start and the tests set it: axes hold their value, a tapped key is down
	/// for one tick and up on the next.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static List<Touch> touchList = new List<Touch>();
		public static bool multiTouchEnabled;

		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void Tap(KeyCode key) => queued.Add(key);
		internal static void Clear() { axes.Clear(); queued.Clear(); down.Clear(); up.Clear(); touchList.Clear(); }
		internal static void BeginTick()
		{
			up.Clear(); up.UnionWith(down);
			down.Clear(); down.UnionWith(queued);
			queued.Clear();
		}

		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		/// <summary>
		/// A tapped key is down for one tick only, so these are true on that tick alone. In Unity,
		/// GetButton and GetMouseButton stay true for every frame the button is held.
		/// </summary>
		public static bool GetButton(string name) => name == "Jump" && down.Contains(KeyCode.Space);
		public static bool GetMouseButton(int button) => button == 0 && down.Contains(KeyCode.Mouse0);
		public static int touchCount => touchList.Count;
		public static Touch[] touches => touchList.ToArray();
		public static Touch GetTouch(int index) => touchList[index];
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static bool fullScreen = true;
		public static int sleepTimeout;
	}

	/// <summary>The device: GAME_GPU_MEMORY sets the graphics memory in MB.</summary>
	public static class SystemInfo
	{
		public static int graphicsMemorySize => int.TryParse(Environment.GetEnvironmentVariable("GAME_GPU_MEMORY"), out int mb) ? mb : 2048;
		public static int processorCount => Environment.ProcessorCount;
		public static int maxTextureSize => 8192;
		public static int graphicsShaderLevel => 50;
	}

	public static class QualitySettings
	{
		public static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class RenderSettings
	{
		public static float fogStartDistance, fogEndDistance;
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>GAME_OFFLINE=1 makes the device report no network.</summary>
		public static NetworkReachability internetReachability = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };
	}

	/// <summary>Draws nothing: it records the colour and shape of each gizmo drawn.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<string> Drawn = new List<string>();
		static void Draw(string shape, Vector3 center, object size) => Drawn.Add(shape + " at " + center + " size " + size + " " + color);
		public static void DrawSphere(Vector3 center, float radius) => Draw("Sphere", center, radius);
		public static void DrawWireSphere(Vector3 center, float radius) => Draw("WireSphere", center, radius);
		public static void DrawCube(Vector3 center, Vector3 size) => Draw("Cube", center, size);
		public static void DrawWireCube(Vector3 center, Vector3 size) => Draw("WireCube", center, size);
	}

	/// <summary>Downloads with HttpClient. GAME_WWW_HOSTS ("host=http://127.0.0.1:port,...") points
	/// a host at a server on this machine.</summary>
	public class WWW : YieldInstruction
	{
		readonly Task<string> task;
		public WWW(string url)
		{
			foreach (var pair in (Environment.GetEnvironmentVariable("GAME_WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				var hp = pair.Split('=', 2);
				var uri = new Uri(url);
				if (hp.Length == 2 && uri.Host == hp[0]) url = hp[1].TrimEnd('/') + uri.PathAndQuery;
			}
			task = Fetch(url);
		}
		static async Task<string> Fetch(string url)
		{
			try { using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }; return await client.GetStringAsync(url); }
			catch (Exception e) { Debug.LogError("WWW: " + e.Message); return ""; }
		}
		public override bool keepWaiting => !task.IsCompleted;
		public bool isDone => task.IsCompleted;
		public string text => task.IsCompleted ? task.Result : "";
	}

	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object { public Texture mainTexture; public Color color = Color.white; }
	public class AudioClip : Object { public float length = 1f; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials;
		/// <summary>
		/// The same array comes back on every read, so edits to its elements stick. Unity's
		/// materials returns a new array of instantiated materials on each read.
		/// </summary>
		public Material[] materials { get { return _materials ??= new[] { new Material { name = name + " material" } }; } set { _materials = value; } }
		public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class LODGroup : Component { public bool enabled = true; }
	public class Camera : Behaviour { public float fieldOfView = 60f; public int cullingMask = -1; }
	public class Light : Behaviour { }
	public class AudioListener : Behaviour { }
	public class Animation : Behaviour { }
	public class Canvas : Behaviour { }

	/// <summary>Keeps its parameters and the last trigger set; plays nothing.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string lastTrigger;
		public bool applyRootMotion;
		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		/// <summary>
		/// dampTime and deltaTime are ignored, and the value is set at once. Unity moves the
		/// parameter toward the value over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
	}

	/// <summary>Plays nothing: a clip that does not loop counts as playing for its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1f, volume = 1f;
		float startedAt = -1f;
		/// <summary>
		/// This uses scaled game time and ignores pitch. At time scale 0, a clip never ends here.
		/// Unity's audio keeps playing in real time, and a pitch of 2 halves a clip's playing time.
		/// </summary>
		public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
	}
}
