// Stand-in for the Unity engine's services (UnityEngine): Debug, Application, Screen, Input, SystemInfo, Caching, WWW, AndroidJavaClass, GUI, Graphics, RenderSettings, Physics, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public class Logger
	{
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;
	}

	public static class Debug
	{
		public static Logger logger { get; } = new Logger();
		public static Logger unityLogger => logger;
		static void Write(LogType t, object message)
		{
			if (!logger.logEnabled) return;
			string prefix = t == LogType.Error || t == LogType.Exception ? "Error: " : t == LogType.Warning ? "Warning: " : "";
			Console.WriteLine(prefix + (message ?? "Null"));
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception e) => Write(LogType.Exception, e);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static bool isDebugBuild => true;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		/// Env GAME_DATA_DIR, else ~/.dungeon-game (made if missing).
		public static string persistentDataPath
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(d)) d = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dungeon-game");
				System.IO.Directory.CreateDirectory(d);
				return d;
			}
		}
		public static string temporaryCachePath => persistentDataPath;
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static int targetFrameRate { get; set; } = -1;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static bool isPlaying => true;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version => "1.0";
		public static string identifier => "dungeon.game";
		public static bool runInBackground { get; set; }
		/// URLs the game asked the platform to open, in order.
		public static readonly List<string> openedURLs = new List<string>();
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static bool quitRequested { get; private set; }
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi => 326f;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public int fingerId; public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; public int tapCount; }

	/// No player input unless a caller sets it (keys and buttons held; "Down" for one frame after set).
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool multiTouchEnabled { get; set; }
		public static bool anyKeyDown => keysDown.Count > 0 || mouseButtonsDown.Count > 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
		public static bool GetMouseButton(int button) => mouseButtonsHeld.Contains(button);
		public static bool GetMouseButtonUp(int button) => mouseButtonsUp.Contains(button);
		public static Touch GetTouch(int i) => touches[i];
		public static float GetAxis(string name) => 0f;
		internal static void EndFrame() { keysDown.Clear(); mouseButtonsDown.Clear(); mouseButtonsUp.Clear(); }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in";
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static string deviceUniqueIdentifier => Environment.MachineName;
		public static string deviceName => Environment.MachineName;
		public static int systemMemorySize => 4096;
		public static bool supportsImageEffects => true;
		public static bool supportsRenderTextures => true;
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}

	public class WWW : IDisposable
	{
		public static string EscapeURL(string s) => EscapeURL(s, System.Text.Encoding.UTF8);
		public static string EscapeURL(string s, System.Text.Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s.Replace("+", " "));
		public void Dispose() { }
	}

	/// Android's Java bridge: there is no Java here; calls do nothing.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) => default;
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) => default;
		public T GetStatic<T>(string field) => default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

	public class GUIStyle { }
	public static class GUI
	{
		/// Nothing is drawn and nothing clicked.
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
		public static Color color { get; set; } = Color.white;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; } = Color.gray;
	}

	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "_3D" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
}
