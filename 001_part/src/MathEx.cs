using System;
using UnityEngine;

public class MathEx {
	
	public MathEx() {

	}
	
	/// <summary>
	/// Reseeds Unity's generator from the low 28 bits of the clock on every call, so calls within
	/// one tick return the same value. nMax is exclusive.
	/// </summary>
	public static int rand (int nMin, int nMax) {
	   //NOTE: int Random.Range ( int min, int max ): Returns a random number between min [inclusive] and max [exclusive]
		UnityEngine.Random.seed = (int)( DateTime.Now.Ticks & ( ( 1 << 28 ) - 1 ) );
		return UnityEngine.Random.Range( nMin, nMax );
	}
}
