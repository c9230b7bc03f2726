// Stands in for the Unity player's host loop: the scene table, the frame loop (Awake, Start,
// Update, coroutines, OnGUI), input, and a text dump of what is shown. Used by stubs/Player
// (Run, 30 frames a second in real time) and by in-process tests (Step, 1/30 s a frame).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using SmoothMoves;
using UnityEngine;

namespace UnityHost
{
	public static class Engine
	{
		// Scene names by build index; scene N makes the objects listed in sceneObjects[N], each
		// "GameObjectName:ComponentType" (the game's classes, from the assembly "Game").
		internal static string[] scenes = { "ElroroLogo", "MainGame" };
		static string[][] sceneObjects = {
			new string[] { "SceneElroroLogo:SceneElroroLogo" },
			new string[] { "SceneMainGame:SceneMainGame", "AndroidManager:AndroidManager" },
		};

		internal static List<GameObject> objects = new List<GameObject>();
		internal static int level;
		internal static int nextLevel = -1;
		internal static int frame;
		static List<Action> posted = new List<Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Set by Application.Quit.
		public static bool Quit;
		// True from Start until the game quits or Run ends.
		public static bool Running;
		// Exceptions thrown by the game's scripts (each is printed, and the frame goes on, as in Unity).
		public static int Errors;

		// Clears the scene and loads scene `scene` (0 logo, 1 main game).
		public static void Start(int scene = 0)
		{
			lock(posted) posted.Clear();
			Quit = false;
			Running = true;
			nextLevel = -1;
			Input.held = false;
			Input.EndFrame();
			iPhoneKeyboard.current = null;
			Time.frameTime = 1f / 30;
			Load(scene);
		}

		static void Load(int scene)
		{
			foreach(GameObject go in objects.ToArray()) {
				if(go.transform.parent == null) UnityEngine.Object.Destroy(go);
			}
			level = scene;
			foreach(string entry in sceneObjects[scene]) {
				string[] parts = entry.Split(':');
				new GameObject(parts[0]).AddComponent(Resources.FindType(parts[1]));
			}
		}

		// Runs the action at the start of the next frame (any thread may post).
		public static void Post(Action action)
		{
			lock(posted) posted.Add(action);
		}

		// One frame.
		public static void Step()
		{
			Action[] actions;
			lock(posted) {
				actions = posted.ToArray();
				posted.Clear();
			}
			foreach(Action a in actions) {
				try {
					a();
				}
				catch(Exception e) {
					LogException(e);
				}
			}
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects.ToArray()) {
				foreach(Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if(mb != null) list.Add(mb);
				}
			}
			foreach(MonoBehaviour mb in list) {
				if(!mb.started && Runs(mb)) {
					mb.started = true;
					object r = Invoke(mb, "Start");
					if(r is System.Collections.IEnumerator) mb.StartCoroutine((System.Collections.IEnumerator)r);
				}
			}
			foreach(MonoBehaviour mb in list) {
				if(mb.started && Runs(mb)) Invoke(mb, "Update");
			}
			foreach(MonoBehaviour mb in list) {
				if(!mb.gameObject.activeInHierarchy || mb.destroyed) {
					mb.routines.Clear();
					continue;
				}
				foreach(Coroutine co in mb.routines.ToArray()) {
					if(co.frame != frame && !co.Step()) mb.routines.Remove(co);
				}
			}
			foreach(MonoBehaviour mb in list) {
				if(mb.started && Runs(mb)) Invoke(mb, "OnGUI");
			}
			Input.EndFrame();
			if(nextLevel >= 0) {
				int n = nextLevel;
				nextLevel = -1;
				Load(n);
			}
			frame++;
			Time.time += Time.deltaTime;
			if(Quit) Running = false;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
		}

		// Runs frames at 30 a second in real time until the game quits or beforeFrame, called
		// before each frame, answers false.
		public static void Run(Func<bool> beforeFrame)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double last = -1.0 / 30;
			double next = 0;
			while(!Quit && beforeFrame()) {
				double now = clock.Elapsed.TotalSeconds;
				Time.frameTime = (float)(now - last);
				last = now;
				Step();
				next += 1.0 / 30;
				int ms = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
				if(ms > 0) Thread.Sleep(ms);
				else next = clock.Elapsed.TotalSeconds;
			}
			Running = false;
			PlayerPrefs.Save();
		}

		// Input, in the game's virtual 1024x600 screen, origin top left.
		public static void Press(int x, int y)
		{
			Mouse(x, y);
			Input.held = true;
			Input.down = true;
		}

		public static void Drag(int x, int y)
		{
			Mouse(x, y);
		}

		public static void Release(int x, int y)
		{
			Mouse(x, y);
			Input.held = false;
			Input.up = true;
		}

		static void Mouse(int x, int y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		}

		// The Android back key, down for the next frame.
		public static void Back()
		{
			Input.escape = true;
		}

		// Types into the open on-screen keyboard and closes it as done; false when none is open.
		public static bool Type(string text)
		{
			iPhoneKeyboard k = iPhoneKeyboard.current;
			if(k == null || !k.active) return false;
			k.text = text;
			k.done = true;
			k.active = false;
			return true;
		}

		// What is shown now, front-most first, a line each at its position in virtual
		// coordinates: "sprite ATLAS/NAME X,Y", "text "TEXT" X,Y" and, for a bone animation,
		// "motion PREFAB X,Y". Planes off the screen or outside their soft clip are left out.
		public static string ScreenText()
		{
			List<Component> shown = new List<Component>();
			Dictionary<exPlane, exSoftClip> clips = new Dictionary<exPlane, exSoftClip>();
			foreach(GameObject go in objects) {
				if(!go.activeInHierarchy) continue;
				foreach(Component c in go.components) {
					exSoftClip clip = c as exSoftClip;
					if(clip != null) {
						foreach(exPlane p in clip.planes) clips[p] = clip;
					}
					else if(c is exSprite || c is exSpriteFont || c is BoneAnimation) {
						if(((Behaviour)c).enabled) shown.Add(c);
					}
				}
			}
			List<KeyValuePair<Vector3, string>> lines = new List<KeyValuePair<Vector3, string>>();
			List<int> order = new List<int>();
			foreach(Component c in shown) {
				exPlane p = c as exPlane;
				exSoftClip clip;
				if(p != null && !Inside(p, Vector3.zero, Screen.width, Screen.height)) continue;
				if(p != null && clips.TryGetValue(p, out clip) && !Inside(p, clip.transform.position, clip.width, clip.height)) continue;
				Vector3 w = c.transform.position;
				string line = " " + (int)Math.Round(w.x + Screen.width / 2) + "," + (int)Math.Round(Screen.height / 2 - w.y);
				if(c is exSprite) line = "sprite " + ((exSprite)c).atlasName + "/" + ((exSprite)c).spriteName + line;
				else if(c is exSpriteFont) line = "text \"" + ((exSpriteFont)c).text.Replace("\n", "\\n") + "\"" + line;
				else line = "motion " + c.gameObject.name.Replace("(Clone)", "") + line;
				order.Add(lines.Count);
				lines.Add(new KeyValuePair<Vector3, string>(w, line));
			}
			// Nearest first, then top to bottom, left to right, then the order they were made.
			order.Sort(delegate(int i, int j) {
				Vector3 a = lines[i].Key;
				Vector3 b = lines[j].Key;
				if(a.z != b.z) return a.z.CompareTo(b.z);
				if(a.y != b.y) return b.y.CompareTo(a.y);
				if(a.x != b.x) return a.x.CompareTo(b.x);
				return i.CompareTo(j);
			});
			StringBuilder sb = new StringBuilder();
			foreach(int i in order) sb.Append(lines[i].Value).Append('\n');
			return sb.ToString();
		}

		// Whether the plane's rectangle (from its anchor and size) meets the w x h rectangle
		// centred on c (world coordinates).
		static bool Inside(exPlane p, Vector3 c, float w, float h)
		{
			Vector3 at = p.transform.position;
			int a = (int)p.anchor;
			float left = at.x - (a % 3) * p.width / 2;
			float top = at.y + (a / 3) * p.height / 2;
			return left <= c.x + w / 2 && left + p.width >= c.x - w / 2
				&& top >= c.y - h / 2 && top - p.height <= c.y + h / 2;
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null) Invoke(mb, "Awake");
		}

		static object Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			return m == null ? null : Call(mb, m, null);
		}

		// The method of that name and parameter count, of any access, on the type or its bases.
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if(methods.TryGetValue(key, out found)) return found;
			for(Type t = type; t != null && found == null; t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(m.Name == name && m.GetParameters().Length == args) {
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			}
			catch(TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return null;
		}

		internal static void LogException(Exception e)
		{
			Errors++;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
