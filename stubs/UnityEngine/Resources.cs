// Stands in for Unity's UnityEngine.Resources: prefabs from the output's Resources/ folder.
// Load(path) gives a template GameObject (not in the scene; Instantiate clones it) named by the
// path less "Prefabs/" (e.g. "mob/3"). Its components come from Resources/<path>.prefab, or else
// from the folder's _default.prefab: one component a line, a type name (UnityEngine and plug-in
// types, or the game's own classes in the assembly "Game") optionally followed by field=value
// pairs that set its public fields, e.g. "SmoothMoves.BoneAnimation length=12 speed=12". With no
// file the template is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Resources
	{
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject go;
			if(loaded.TryGetValue(path, out go)) return go;
			go = new GameObject(path.StartsWith("Prefabs/") ? path.Substring(8) : path, false);
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Path.Combine(root, path + ".prefab");
			if(!File.Exists(file)) file = Path.Combine(root, Path.GetDirectoryName(path), "_default.prefab");
			if(File.Exists(file)) {
				foreach(string line in File.ReadAllLines(file)) {
					string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if(parts.Length == 0) continue;
					Component c = (Component)Activator.CreateInstance(FindType(parts[0]), true);
					for(int i = 1; i < parts.Length; i++) {
						string[] kv = parts[i].Split('=');
						FieldInfo f = c.GetType().GetField(kv[0]);
						f.SetValue(c, Convert.ChangeType(kv[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					}
					go.Add(c);
				}
			}
			loaded[path] = go;
			return go;
		}

		public static void UnloadUnusedAssets()
		{
		}

		// By name in the game's assembly "Game", then in every loaded assembly; UnityEngine.
		// may be left out.
		internal static Type FindType(string name)
		{
			Type t = Type.GetType(name + ", Game");
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				if(t == null) t = a.GetType(name);
			}
			return t != null ? t : typeof(Resources).Assembly.GetType("UnityEngine." + name);
		}
	}
}
