// Stand-in for the Unity engine's services (UnityEngine): Debug, Application, Screen, Input, SystemInfo, Caching, WWW, AndroidJavaClass, GUI, Graphics, RenderSettings, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	/// Writes to the console, unless logger.logEnabled was switched off (as Unity's logger does).
	public static class Debug
	{
		public static Logger logger { get; } = new Logger();
		static void Write(string prefix, object message) { if (logger.logEnabled) Console.WriteLine(prefix + (message ?? "Null")); }
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Japanese = 22 }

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
		public static int targetFrameRate { get; set; } = -1;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Only logs the address. Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		/// <summary>
		/// Does nothing. A Unity player would quit.
		/// </summary>
		public static void Quit() { }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// No player input unless a caller sets it; keys and buttons put in the "Down" sets count for one frame.
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
		internal static void EndFrame() { keysDown.Clear(); mouseButtonsDown.Clear(); }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public static class Caching
	{
		/// <summary>
		/// Always true, and nothing is cleared. Unity returns false while the cache is in use.
		/// </summary>
		public static bool CleanCache() => true;
	}

	public class WWW
	{
		public static string EscapeURL(string s) => EscapeURL(s, System.Text.Encoding.UTF8);
		public static string EscapeURL(string s, System.Text.Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);
	}

	/// Android's Java bridge: there is no Java here; calls do nothing.
	public class AndroidJavaClass : IDisposable
	{
		public AndroidJavaClass(string className) { }
		public void CallStatic(string method, params object[] args) { }
		public void Dispose() { }
	}

	public static class GUI
	{
		/// Nothing is drawn and nothing clicked.
		public static bool Button(Rect position, string text) => false;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static Material skybox { get; set; }
	}

	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "_3D" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
}
