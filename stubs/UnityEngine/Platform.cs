// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>Debug, Application, SystemInfo, PlayerPrefs and the compile-only Android bridge.</summary>
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) => Write("[Log] ", message);
		public static void LogWarning(object message) => Write("[Warning] ", message);
		public static void LogError(object message) => Write("[Error] ", message);
		/// <summary>
		/// Every message goes to standard error with a bracketed level, in place of Unity's console
		/// and player log.
		/// </summary>
		static void Write(string prefix, object message) => Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
	}

	public static class Application {
		static string persistent;
		public static void Quit() => EngineLoop.IsQuitting = true;
		public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
		public static string dataPath => EngineLoop.ProjectRoot + "/Assets";
		public static string persistentDataPath {
			get {
				string p = persistent;
				if (string.IsNullOrEmpty(p)) {
					p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(p)) p = EngineLoop.ProjectRoot + "/PersistentData";
				}
				Directory.CreateDirectory(p);
				return p;
			}
			set => persistent = value;
		}
		/// <summary>
		/// Always LinuxPlayer here, whatever the machine, whereas Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Does nothing and writes no file, whereas Unity saves a PNG of the screen.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }
	}

	public static class SystemInfo {
		public static string deviceModel => "Stand-in PC";
		public static string operatingSystem => RuntimeInformation.OSDescription;
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		internal static void Invalidate() { values = null; loadedFrom = null; }

		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> Values {
			get {
				string file = File;
				if (values != null && loadedFrom == file) return values;
				values = new Dictionary<string, string>();
				loadedFrom = file;
				if (System.IO.File.Exists(file))
					foreach (string line in System.IO.File.ReadAllLines(file, Encoding.UTF8)) {
						int eq = line.IndexOf('=');
						if (eq > 0) values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
					}
				return values;
			}
		}
		static void Write() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
			System.IO.File.WriteAllText(File, sb.ToString(), new UTF8Encoding(false));
		}
		static string Escape(string s) {
			StringBuilder sb = new StringBuilder();
			foreach (char c in s)
				switch (c) {
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '=': sb.Append("\\e"); break;
					default: sb.Append(c); break;
				}
			return sb.ToString();
		}
		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char n = s[++i];
				sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 'e' ? '=' : n);
			}
			return sb.ToString();
		}

		// values are kept with a type mark: "s" for strings, "i" for ints
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) =>
			Values.TryGetValue(key ?? "", out string v) && v.StartsWith("s", StringComparison.Ordinal) ? v.Substring(1) : defaultValue;
		public static void SetString(string key, string value) { Values[key ?? ""] = "s" + (value ?? ""); Write(); }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			Values.TryGetValue(key ?? "", out string v) && v.StartsWith("i", StringComparison.Ordinal) && int.TryParse(v.Substring(1), out int n) ? n : defaultValue;
		public static void SetInt(string key, int value) { Values[key ?? ""] = "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture); Write(); }
		public static bool HasKey(string key) => Values.ContainsKey(key ?? "");
		public static void DeleteKey(string key) { if (Values.Remove(key ?? "")) Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		/// <summary>
		/// Empty because every setter and delete here writes the file at once. Unity keeps changes
		/// in memory until Save or quit.
		/// </summary>
		public static void Save() { }
	}

	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) => throw new NotSupportedException("Android is not available in the stand-in");
		public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException("Android is not available in the stand-in");
		public T GetStatic<T>(string fieldName) => throw new NotSupportedException("Android is not available in the stand-in");
		public void CallStatic(string methodName, params object[] args) => throw new NotSupportedException("Android is not available in the stand-in");
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
