// Stands in for Unity's UnityEngine.Application: an Android player whose levels UnityHost.Engine loads.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static int loadedLevel { get { return UnityHost.Engine.level; } }

		// GAME_DATA, or a folder under the user's home; made if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				if(string.IsNullOrEmpty(path)) {
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lanegame");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// GAME_LANGUAGE (ko, en, ja, ...), or the system culture.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
				if(string.IsNullOrEmpty(lang)) lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				lang = lang.ToLowerInvariant();
				if(lang.StartsWith("ko")) return SystemLanguage.Korean;
				if(lang.StartsWith("ja")) return SystemLanguage.Japanese;
				if(lang.StartsWith("en")) return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(int index)
		{
			UnityHost.Engine.nextLevel = index;
		}

		public static void LoadLevel(string name)
		{
			UnityHost.Engine.nextLevel = Array.IndexOf(UnityHost.Engine.scenes, name);
		}

		public static void Quit()
		{
			UnityHost.Engine.Quit = true;
		}
	}
}
