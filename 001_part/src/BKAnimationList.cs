using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// . <summary>Ѵϸ̼Ʈ
/// Animation List..
/// </summary>
public class
BKAnimationList
{
	
	public List<BKAnimation> child = new List<BKAnimation>();  

	public float		ToTalAniTime;		// total play time  ü Լ..	
	public float		nListNowTime;		// List's rPC time in order to be playing list (animation) now in the current time that is reproduced.
	public int			nNowCount;			// sequentially playing played through the count.
	
	public BKAnimationList()
	{
		ToTalAniTime	= 0.0f;	
		nNowCount		= 0;
	}


	/// <summary>
	/// ToTalAniTime is the sum of play times because children run one after another.
	/// </summary>
	public void AddAnimation(Image2D pImg, int nXpos, int nYpos, float fPlayTime, int nNextXpos = 0 , int nNextYpos = 0 , int nDrawType = 0 ) 
	{
		BKAnimation child = new BKAnimation( pImg , nXpos , nYpos , fPlayTime , nNextXpos , nNextYpos , nDrawType );
		ToTalAniTime += fPlayTime;
		
		this.child.Add(child);
		
	}
	
	public void reset() { this.nNowCount = 0; foreach( BKAnimation s in this.child ) { s.reset(); } }
	
	public void clear() 
	{ 
		// Resets ToTalAniTime and nNowCount along with the children.
		foreach( BKAnimation s in this.child ) { s.destroy(); } this.child.Clear(); 
		ToTalAniTime = 0.0f; nNowCount = 0;
	}
	

	public bool play()
	{
		float fElapsedTime = Time.deltaTime;

		//± Ѵ   =ݿ
		nListNowTime += fElapsedTime ;
		// Only the child at nNowCount plays each tick, so children run strictly in the order
		// added.
		if(nNowCount == child.Count){ return false; } 

	
		if( nNowCount < child.Count )
		{
			if( child[nNowCount].play() == false )
			{
				child[nNowCount].hide() ;
				// The finished child is hidden and the next one starts on the following tick, not
				// in this one.
				nNowCount ++ ;
			}		
		}
		
		
		return true;
	}

}
