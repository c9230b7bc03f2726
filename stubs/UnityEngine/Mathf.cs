// Stands in for Unity's UnityEngine.Mathf.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Abs(float v) { return Math.Abs(v); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Log(float v) { return (float)Math.Log(v); }
		public static int FloorToInt(float v) { return (int)Math.Floor(v); }
	}
}
