// Stands in for the SmoothMoves plug-in's BoneAnimation: plays named clips in game time, no
// bones drawn. Every clip lasts `length` clip seconds at `speed` (set from the prefab file;
// default 1 and 1). The default clip "0" starts when the object first runs; events added to it
// are sent (SendMessage) to the object when its play time passes their time.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public float length = 1;
		public float speed = 1;
		public WrapMode wrapMode = WrapMode.Once;
		public bool updateColors;
		public Color mMeshColor = Color.white;
		public AnimationClip clip;
		AnimationState playing;

		public bool isPlaying { get { return playing != null; } }

		void Awake()
		{
			Animation anim = animation;
			if(anim == null) anim = gameObject.AddComponent<Animation>();
			anim.length = length;
			anim.speed = speed;
			clip = new AnimationClip("0");
			anim[clip.name].time = 0;
		}

		void Start()
		{
			if(playing == null) Play(clip.name);
		}

		public void Play(string name)
		{
			playing = animation[name];
			playing.time = 0;
		}

		public void Stop(string name)
		{
			if(playing != null && playing.name == name) playing = null;
		}

		void Update()
		{
			if(playing == null) return;
			AnimationState s = playing;
			float from = s.time;
			float to = from + Time.deltaTime * s.speed;
			while(to >= s.length && s.length > 0) {
				Fire(s, from, s.length);
				if(wrapMode != WrapMode.Loop) {
					s.time = s.length;
					if(playing == s) playing = null;
					return;
				}
				from = 0;
				to -= s.length;
			}
			Fire(s, from, to);
			s.time = to;
		}

		// Sends the events of the default clip whose time is in [from, to).
		void Fire(AnimationState s, float from, float to)
		{
			if(s.name != clip.name) return;
			foreach(AnimationEvent e in clip.events.ToArray()) {
				if(e.time >= from && e.time < to) gameObject.SendMessage(e.functionName, e);
			}
		}
	}
}
