// Stands in for Unity's UnityEngine.Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
