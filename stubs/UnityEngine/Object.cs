// Stands in for Unity's UnityEngine.Object: destroy, clone and find scene objects. A destroyed
// object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if(obj == null) return;
			GameObject go = obj as GameObject;
			if(go != null) {
				go.transform.parent = null;
				go.DestroyTree();
				return;
			}
			Component c = obj as Component;
			if(c != null && c.gameObject != null) {
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		// Clones a GameObject with its components and children; the clone is in the scene and
		// its components are awoken. Other objects are copied.
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if(go == null) return original.Copy();
			GameObject clone = go.CloneTree(null);
			clone.name = go.name + "(Clone)";
			clone.AwakeTree();
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach(GameObject go in UnityHost.Engine.objects) {
				foreach(Component c in go.components) {
					if(type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		// A copy whose lists are its own (Unity copies serialized lists).
		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			for(Type t = GetType(); t != typeof(Object); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					IList list = f.GetValue(o) as IList;
					if(list != null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
						f.SetValue(o, Activator.CreateInstance(f.FieldType, list));
					}
				}
			}
			return o;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if(aNull || bNull) return aNull && bNull;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == (o as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
