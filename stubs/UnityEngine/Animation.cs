// Stands in for Unity's UnityEngine.Animation: the clip states of an object; a state asked for by
// name is made with the default length and speed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public float length = 1;
		public float speed = 1;
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				foreach(AnimationState s in states) {
					if(s.name == name) return s;
				}
				AnimationState made = new AnimationState(name, length, speed);
				states.Add(made);
				return made;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}
}
