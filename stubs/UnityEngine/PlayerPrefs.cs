// Stand-in for the Unity engine's PlayerPrefs (UnityEngine): a JSON file in Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Store S => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		static void Write() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
		static void Drop(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

		public static void SetInt(string key, int value) { Drop(key); S.ints[key] = value; Write(); }
		public static void SetFloat(string key, float value) { Drop(key); S.floats[key] = value; Write(); }
		public static void SetString(string key, string value) { Drop(key); S.strings[key] = value; Write(); }
		public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void DeleteAll() { store = new Store(); Write(); }
		public static void Save() => Write();

		/// Forgets the cached values; the next call reads the file again.
		internal static void Forget() => store = null;
	}
}
