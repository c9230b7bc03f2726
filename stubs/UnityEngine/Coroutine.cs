// Stands in for Unity's UnityEngine.Coroutine: a running IEnumerator. Yielding null or any other
// object waits one frame, a WWW waits until it is done, a Coroutine until it ends, and an
// IEnumerator runs as a nested coroutine first.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Coroutine
	{
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		internal bool done;
		internal int frame;

		internal Coroutine(IEnumerator routine)
		{
			stack.Push(routine);
			frame = UnityHost.Engine.frame;
		}

		// Runs up to the next yield; false once it has ended.
		internal bool Step()
		{
			WWW www = wait as WWW;
			if(www != null && !www.isDone) return true;
			Coroutine co = wait as Coroutine;
			if(co != null && !co.done) return true;
			wait = null;
			try {
				while(stack.Count > 0) {
					IEnumerator top = stack.Peek();
					if(!top.MoveNext()) {
						stack.Pop();
						continue;
					}
					IEnumerator child = top.Current as IEnumerator;
					if(child != null) {
						stack.Push(child);
						continue;
					}
					wait = top.Current;
					return true;
				}
			}
			catch(Exception e) {
				UnityHost.Engine.LogException(e);
			}
			done = true;
			return false;
		}
	}
}
