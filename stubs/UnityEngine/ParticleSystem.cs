// Stands in for Unity's UnityEngine.ParticleSystem: no particles, only its clock: once played it
// is alive for startDelay + duration + startLifetime seconds of game time, or until stopped when
// it loops.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startDelay;
		public float duration = 1;
		public float startLifetime = 1;
		public bool loop;
		bool playing;
		float startedAt;
		float simulated;

		// Seconds since the emission began (after the delay), within one duration.
		public float time
		{
			get
			{
				if(!playing) return 0;
				float t = Time.time - startedAt - startDelay;
				if(t < 0) return 0;
				return loop ? t % duration : (t < duration ? t : duration);
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.time - simulated;
			simulated = 0;
		}

		// Runs the clock t seconds ahead (from the start when restart is set) and leaves the
		// system paused; the next Play goes on from there.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			playing = false;
			simulated = restart ? t : simulated + t;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Clear()
		{
		}

		public bool IsAlive()
		{
			return playing && (loop || Time.time - startedAt < startDelay + duration + startLifetime);
		}
	}
}
