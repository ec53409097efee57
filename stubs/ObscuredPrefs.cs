// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes).
// Nothing is obscured: values are kept as "key=value" lines in a plain text file so they survive a
// restart. The environment variable FATFLYER_PREFS names the file (default "fatflyer.prefs" in the
// current directory). It is read again on each access, and the file is loaded when the variable
// names another file. Every Set writes the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes {

	public static class ObscuredPrefs {

		private static Dictionary<string, string> _values = new Dictionary<string, string>();
		private static string _loadedPath;

		public static int GetInt(string key, int defaultValue) {
			int result;
			string s = Get(key);
			return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static long GetLong(string key, long defaultValue) {
			long result;
			string s = Get(key);
			return s != null && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetLong(string key, long value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue) {
			float result;
			string s = Get(key);
			return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static string GetString(string key, string defaultValue) {
			string s = Get(key);
			return s != null ? s : defaultValue;
		}

		public static void SetString(string key, string value) {
			Set(key, value ?? string.Empty);
		}

		public static bool GetBool(string key, bool defaultValue) {
			string s = Get(key);
			return s != null ? s == "1" : defaultValue;
		}

		public static void SetBool(string key, bool value) {
			Set(key, value ? "1" : "0");
		}

		private static string Get(string key) {
			Refresh();
			string value;
			return _values.TryGetValue(key, out value) ? value : null;
		}

		private static void Set(string key, string value) {
			Refresh();
			_values[key] = value;
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, string> pair in _values) {
				sb.Append(Escape(pair.Key)).Append('=').Append(Escape(pair.Value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(_loadedPath);
			if(!string.IsNullOrEmpty(dir)) {
				Directory.CreateDirectory(dir);
			}
			File.WriteAllText(_loadedPath, sb.ToString(), new UTF8Encoding(false));
		}

		private static string CurrentPath() {
			string path = Environment.GetEnvironmentVariable("FATFLYER_PREFS");
			if(string.IsNullOrEmpty(path)) {
				path = "fatflyer.prefs";
			}
			return Path.GetFullPath(path);
		}

		// Loads the file when the file named is another one.
		private static void Refresh() {
			string path = CurrentPath();
			if(path == _loadedPath) {
				return;
			}
			_loadedPath = path;
			_values = new Dictionary<string, string>();
			if(File.Exists(path)) {
				foreach(string line in File.ReadAllLines(path, Encoding.UTF8)) {
					int eq = FindSeparator(line);
					if(eq > 0) {
						_values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
					}
				}
			}
		}

		// Backslash, '=' and line breaks are written as \\, \=, \n and \r.
		private static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("=", "\\=").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s) {
			StringBuilder sb = new StringBuilder(s.Length);
			for(int i = 0; i < s.Length; i++) {
				char c = s[i];
				if(c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					if(c == 'n') c = '\n';
					else if(c == 'r') c = '\r';
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		private static int FindSeparator(string line) {
			for(int i = 0; i < line.Length; i++) {
				if(line[i] == '\\') i++;
				else if(line[i] == '=') return i;
			}
			return -1;
		}
	}
}
