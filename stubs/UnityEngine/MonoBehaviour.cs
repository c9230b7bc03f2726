// Stands in for Unity's UnityEngine.MonoBehaviour: a script that UnityHost.Engine awakes, starts,
// updates and whose coroutines it runs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();

		// Runs the routine to its first yield now, the rest in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(routine);
			if(co.Step()) routines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = UnityHost.Engine.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}
}
