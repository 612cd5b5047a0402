// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and saved to a text file after each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>File: env PLAYERPREFS_FILE, else PlayerPrefs.txt in the working directory
	/// (Host.UsePrefsFile switches it). One "key TAB type TAB value" line per key, type i, f or s.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string file;

		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null) Use(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt");
				return data;
			}
		}

		internal static void Use(string path)
		{
			file = path;
			data = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "i") data[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") data[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else data[key] = v;
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		internal static string Text()
		{
			List<string> keys = new List<string>(Data.Keys);
			keys.Sort(string.CompareOrdinal);
			StringBuilder sb = new StringBuilder();
			foreach (string k in keys) sb.Append(k).Append(" = ").Append(Convert.ToString(data[k], CultureInfo.InvariantCulture)).Append('\n');
			return sb.ToString();
		}

		static void Set(string key, object value) { Data[key] = value; Write(); }

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
		public static void DeleteAll() { Data.Clear(); Write(); }
		/// <summary>
		/// Each Set, DeleteKey and DeleteAll already writes the file, so Save does nothing in this
		/// stub. In Unity, Save is the call that writes changed preferences to disk.
		/// </summary>
		public static void Save() { }
	}
}
