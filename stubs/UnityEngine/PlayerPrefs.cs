// Stands in for UnityEngine.PlayerPrefs: kept in the file that the host names, written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// value is int, float or string
		static SortedDictionary<string, object> s_dicPrefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string s_szFile;

		// file format: one line a key, "i|f|s <TAB> key <TAB> value"; \ , tab and newline escaped
		internal static void Open(string szFile)
		{
			s_dicPrefs.Clear();
			s_szFile = szFile;
			if (s_szFile == null || !File.Exists(s_szFile)) return;
			foreach (string szLine in File.ReadAllLines(s_szFile, Encoding.UTF8))
			{
				string[] p = szLine.Split('\t');
				if (p.Length != 3) continue;
				string szKey = Unescape(p[1]);
				if (p[0] == "i") s_dicPrefs[szKey] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "f") s_dicPrefs[szKey] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "s") s_dicPrefs[szKey] = Unescape(p[2]);
			}
		}

		internal static IEnumerable<KeyValuePair<string, object>> All { get { return s_dicPrefs; } }

		/// <summary>
		/// Each setter and DeleteKey rewrites the whole file at once, unlike Unity, which keeps
		/// changes in memory until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { s_dicPrefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { s_dicPrefs[key] = value; Save(); }
		public static void SetString(string key, string value) { s_dicPrefs[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue)
		{
			object o;
			return s_dicPrefs.TryGetValue(key, out o) && o is int ? (int)o : defaultValue;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static float GetFloat(string key, float defaultValue)
		{
			object o;
			return s_dicPrefs.TryGetValue(key, out o) && o is float ? (float)o : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static string GetString(string key, string defaultValue)
		{
			object o;
			return s_dicPrefs.TryGetValue(key, out o) && o is string ? (string)o : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }

		public static void DeleteKey(string key) { s_dicPrefs.Remove(key); Save(); }

		static void Save()
		{
			if (s_szFile == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_dicPrefs)
			{
				string szType, szValue;
				if (kv.Value is int) { szType = "i"; szValue = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { szType = "f"; szValue = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { szType = "s"; szValue = Escape((string)kv.Value); }
				sb.Append(szType).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(szValue).Append('\n');
			}
			File.WriteAllText(s_szFile, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
