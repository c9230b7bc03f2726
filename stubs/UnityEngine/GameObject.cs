// Stands in for Unity's UnityEngine.GameObject: a named, switchable holder of components with a
// Transform; live ones are listed in UnityHost.Engine.objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string name;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
			: this(name, true)
		{
		}

		// A prefab template (inScene false) is not in the scene and its components are not awoken.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			Add(new Transform());
			this.inScene = inScene;
			if(inScene) UnityHost.Engine.objects.Add(this);
		}

		internal bool inScene;

		public Transform transform { get { return (Transform)components[0]; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return active && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called on the components.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Add(c);
			if(inScene) UnityHost.Engine.Awake(c);
			return c;
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component c in components) {
				if(c is T) return (T)c;
			}
			return null;
		}

		// Active scene objects only.
		public static GameObject Find(string name)
		{
			// Matches the whole name only, while Unity also takes a slash-separated path through
			// the hierarchy.
			foreach(GameObject go in UnityHost.Engine.objects) {
				if(go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		// Calls the method of that name, of any access, on every component that has one.
		public void SendMessage(string methodName, object value)
		{
			// Reaches inactive objects too, and a method missing everywhere passes silently; Unity
			// skips inactive objects and by default logs an error when nothing receives the
			// message.
			foreach(Component c in components.ToArray()) {
				MethodInfo m = UnityHost.Engine.FindMethod(c.GetType(), methodName, 1);
				if(m != null) {
					UnityHost.Engine.Call(c, m, new object[] { value });
					continue;
				}
				m = UnityHost.Engine.FindMethod(c.GetType(), methodName, 0);
				if(m != null) UnityHost.Engine.Call(c, m, null);
			}
		}

		internal GameObject CloneTree(Transform parent)
		{
			GameObject clone = new GameObject(name, true);
			clone.active = active;
			Transform t = clone.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			t.SetParent(parent);
			for(int i = 1; i < components.Count; i++) {
				clone.Add((Component)components[i].Copy());
			}
			foreach(Transform child in transform.children.ToArray()) {
				child.gameObject.CloneTree(t);
			}
			return clone;
		}

		internal void AwakeTree()
		{
			foreach(Component c in components.ToArray()) {
				UnityHost.Engine.Awake(c);
			}
			foreach(Transform child in transform.children.ToArray()) {
				child.gameObject.AwakeTree();
			}
		}

		internal void DestroyTree()
		{
			foreach(Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyTree();
			}
			UnityHost.Engine.objects.Remove(this);
			inScene = false;
			foreach(Component c in components) {
				c.destroyed = true;
			}
			destroyed = true;
		}
	}
}
