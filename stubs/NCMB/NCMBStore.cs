// Stand-in for the NCMB backend SDK (NCMB): the "server" is a small document store in a JSON file,
// ncmb.json in the folder NCMB_STORE_DIR names, else in server/ beside the PlayerPrefs file (the game's
// data delete clears the device's own files, not the server). Layout:
//   { "<ClassName>": [ { "objectId": "...", "createDate": {"__type":"Date","iso":"..."}, "updateDate": {...}, "<field>": value, ... }, ... ], ... }
// Values are kept as the SDK's JSON gives them back: long, double, string, bool, DateTime, ArrayList, Dictionary.
// Loaded at first use (again after an engine reset), written on each save. An empty ServerData class is
// seeded with the row in NCMB/ServerData.json beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using StubServices;

namespace NCMB
{
	internal static class NCMBStore
	{
		const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";
		static Dictionary<string, List<Dictionary<string, object>>> classes;
		static string loadedPath;
		static int loadedEpoch;

		static string FilePath { get { return Path.Combine(Environment.GetEnvironmentVariable("NCMB_STORE_DIR") ?? Path.Combine(UnityEngine.Application.persistentDataPath, "server"), "ncmb.json"); } }

		internal static List<Dictionary<string, object>> Class(string name)
		{
			Later.Ensure();
			if (classes == null || loadedEpoch != Later.Epoch || loadedPath != FilePath) Load();
			List<Dictionary<string, object>> rows;
			if (!classes.TryGetValue(name, out rows)) classes[name] = rows = new List<Dictionary<string, object>>();
			return rows;
		}

		static void Load()
		{
			loadedPath = FilePath;
			loadedEpoch = Later.Epoch;
			classes = new Dictionary<string, List<Dictionary<string, object>>>();
			if (File.Exists(loadedPath))
			{
				Dictionary<string, object> root = (Dictionary<string, object>)Read(File.ReadAllText(loadedPath));
				foreach (KeyValuePair<string, object> c in root)
				{
					List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
					foreach (object row in (ArrayList)c.Value) rows.Add((Dictionary<string, object>)row);
					classes[c.Key] = rows;
				}
			}
			string seed = Path.Combine(AppContext.BaseDirectory, "NCMB", "ServerData.json");
			if (!classes.ContainsKey("ServerData") && File.Exists(seed))
			{
				Dictionary<string, object> row = new Dictionary<string, object>();
				Stamp(row);
				foreach (KeyValuePair<string, object> f in (Dictionary<string, object>)Read(File.ReadAllText(seed))) row[f.Key] = f.Value;
				classes["ServerData"] = new List<Dictionary<string, object>> { row };
			}
		}

		// Gives a new row its id and dates, as the server does on create.
		internal static void Stamp(Dictionary<string, object> row)
		{
			row["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 16);
			row["createDate"] = Now();
			row["updateDate"] = row["createDate"];
		}

		// Server time, UTC to the millisecond (the precision the SDK's dates carry).
		internal static DateTime Now()
		{
			DateTime t = DateTime.UtcNow;
			return new DateTime(t.Ticks - t.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
		}

		internal static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
				{
					Dictionary<string, object> root = new Dictionary<string, object>();
					foreach (KeyValuePair<string, List<Dictionary<string, object>>> c in classes) root[c.Key] = c.Value;
					Write(w, root);
				}
				File.WriteAllBytes(loadedPath, ms.ToArray());
			}
		}

		// A deep copy in the stored form: whole numbers long, other numbers double, lists ArrayList.
		internal static object Normalize(object v)
		{
			if (v == null || v is string || v is bool || v is long || v is double) return v;
			if (v is DateTime) return v;
			if (v is Enum || v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint || v is ulong) return Convert.ToInt64(v);
			if (v is float || v is decimal) return Convert.ToDouble(v);
			if (v is char) return v.ToString();
			if (v is IDictionary)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (DictionaryEntry e in (IDictionary)v) d[Convert.ToString(e.Key)] = Normalize(e.Value);
				return d;
			}
			if (v is IEnumerable)
			{
				ArrayList list = new ArrayList();
				foreach (object o in (IEnumerable)v) list.Add(Normalize(o));
				return list;
			}
			return v.ToString();
		}

		static bool IsNumber(object v) { return v is long || v is double; }

		// Orders two stored values: missing first, then by value where the kinds match.
		internal static int Compare(object a, object b)
		{
			if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if (IsNumber(a) && IsNumber(b))
				return (a is long && b is long) ? ((long)a).CompareTo((long)b) : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
			if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
			return string.CompareOrdinal(a.GetType().Name, b.GetType().Name);
		}

		// Whether a and b are of kinds that can be ordered against each other.
		internal static bool Comparable(object a, object b)
		{
			return a != null && b != null && ((IsNumber(a) && IsNumber(b)) || (a.GetType() == b.GetType() && a is IComparable));
		}

		internal static bool Same(object a, object b)
		{
			if (a == null || b == null) return a == b;
			return Comparable(a, b) ? Compare(a, b) == 0 : Equals(a, b);
		}

		static object Read(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement i in e.EnumerateArray()) list.Add(Read(i));
					return list;
				case JsonValueKind.Object:
					JsonElement type;
					if (e.TryGetProperty("__type", out type) && type.GetString() == "Date")
						return DateTime.ParseExact(e.GetProperty("iso").GetString(), DateFormat, CultureInfo.InvariantCulture,
							DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Read(p.Value);
					return d;
				default: return null;
			}
		}

		static void Write(Utf8JsonWriter w, object v)
		{
			if (v == null) w.WriteNullValue();
			else if (v is string) w.WriteStringValue((string)v);
			else if (v is bool) w.WriteBooleanValue((bool)v);
			else if (v is long) w.WriteNumberValue((long)v);
			else if (v is double) w.WriteNumberValue((double)v);
			else if (v is DateTime)
			{
				w.WriteStartObject();
				w.WriteString("__type", "Date");
				w.WriteString("iso", ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture));
				w.WriteEndObject();
			}
			else if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in (IDictionary)v)
				{
					w.WritePropertyName((string)e.Key);
					Write(w, e.Value);
				}
				w.WriteEndObject();
			}
			else
			{
				w.WriteStartArray();
				foreach (object o in (IEnumerable)v) Write(w, o);
				w.WriteEndArray();
			}
		}
	}
}
