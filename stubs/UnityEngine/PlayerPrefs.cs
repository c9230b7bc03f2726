// Stands in for Unity's UnityEngine.PlayerPrefs: keys and values kept in
// <persistentDataPath>/PlayerPrefs.txt, one "key<TAB>value" a line, written by Save().
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				string path = FilePath;
				if(prefs == null || loadedFrom != path) {
					prefs = new Dictionary<string, string>();
					loadedFrom = path;
					if(File.Exists(path)) {
						foreach(string line in File.ReadAllLines(path, Encoding.UTF8)) {
							int tab = line.IndexOf('\t');
							if(tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return prefs;
			}
		}

		public static string GetString(string key)
		{
			string v;
			return Prefs.TryGetValue(key, out v) ? v : "";
		}

		public static int GetInt(string key)
		{
			string v;
			int n;
			return Prefs.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : 0;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString();
		}

		/// <summary>
		/// Only this writes the file; Unity also writes its prefs to disk when the application
		/// quits, so changes not saved here are lost on exit.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, string> kv in Prefs) {
				sb.Append(kv.Key).Append('\t').Append(kv.Value).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
	}
}
