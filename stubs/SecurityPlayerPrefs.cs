// Replacement for SecurityPlayerPrefs, a plug-in for saved settings: here plain key/value lines (tab between)
// in a text file, with no encryption.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class SecurityPlayerPrefs {
	static string file = "settings.txt";
	static Dictionary<string, string> values;
	/// <summary>The settings file; setting it drops what was read from the last one.</summary>
	public static string path { get { return file; } set { file = value; values = null; } }
	static Dictionary<string, string> Values {
		get {
			if (values == null) {
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return values;
		}
	}
	public static string GetString(string key, string defaultValue) {
		string value;
		return Values.TryGetValue(key, out value) ? value : defaultValue;
	}
	public static void SetString(string key, string value) { Values[key] = value; }
	public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
	public static void DeleteAll() {
		Values.Clear();
		Save();
	}
}
