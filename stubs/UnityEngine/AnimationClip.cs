// Stands in for Unity's UnityEngine.AnimationClip: a named clip and its events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public string name;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip(string name)
		{
			this.name = name;
		}

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}
}
