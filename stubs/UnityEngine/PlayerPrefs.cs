// Stands in for the Unity engine: UnityEngine.PlayerPrefs. Values live in the file PlayerPrefs.txt under
// Application.persistentDataPath, one "type<TAB>key<TAB>value" line each, written at each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, KeyValuePair<char, string>> values;
		private static string loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Runtime.PersistentDataPath, "PlayerPrefs.txt"); }
		}

		/// <summary>Drops the values held in memory; the next use reads the file again.</summary>
		internal static void Forget()
		{
			values = null;
		}

		private static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				string file = FilePath;
				if (values == null || loadedFrom != file)
				{
					values = new Dictionary<string, KeyValuePair<char, string>>();
					loadedFrom = file;
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
						{
							string[] p = line.Split('\t');
							if (p.Length == 3 && p[0].Length == 1)
								values[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
						}
				}
				return values;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private static void Set(string key, char type, string value)
		{
			Values[key] = new KeyValuePair<char, string>(type, value);
			// Every set rewrites the whole file right away, unlike Unity, which keeps changes in
			// memory until Save is called or the application quits.
			Save();
		}

		private static string Get(string key, char type)
		{
			KeyValuePair<char, string> v;
			return Values.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Runtime.PersistentDataPath);
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? "");
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s = Get(key, 'i');
			return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		}
	}
}
