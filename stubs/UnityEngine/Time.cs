// Stands in for Unity's UnityEngine.Time; the host loop (UnityHost.Engine) sets the frame time.
using System.Diagnostics;

namespace UnityEngine
{
	public class Time
	{
		static Stopwatch clock = Stopwatch.StartNew();

		// Seconds the last frame took (1/30 until the real-time loop measures it).
		internal static float frameTime = 1f / 30;

		public static float deltaTime { get { return frameTime; } }

		// Seconds of game time since the engine started (sum of deltaTime).
		public static float time { get; internal set; }

		public static float realtimeSinceStartup
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}
}
