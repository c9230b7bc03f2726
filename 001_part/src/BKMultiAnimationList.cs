/*
 * Plays a list of BKAnimation children in frame groups: on each play() call every unfinished child
 * whose frame is at most m_nNowFrameIndex plays, so children of one frame run together. A finished
 * child is hidden and counted, and if it carries the next-frame flag the current frame index moves
 * up by one. play() returns false once every child has finished, and reset() rewinds the counters
 * and children for another run.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// . <summary>Ѵϸ̼Ʈ
/// Animation List..
/// </summary>
public class
BKMultiAnimationList
{
	public const int MAX_ANIMATION_FRAME = 10;

	public List<BKAnimation> child = new List<BKAnimation>();  

	public float		ToTalAniTime;		// total play time  ü Լ..	
	public float		nListNowTime;		// List's rPC time in order to be playing list (animation) now in the current time that is reproduced.
	public int			nNowCount;			// sequentially playing played through the count.
	
	public int[]		m_nMaxFrameCount = new int[MAX_ANIMATION_FRAME];
	public int[]		m_nNowFrameCount = new int[MAX_ANIMATION_FRAME];
	public int			m_nNowFrameIndex;

	public BKMultiAnimationList()
	{
		ToTalAniTime	= 0.0f;	
		nNowCount		= 0;
	
		for( int i =0; i < MAX_ANIMATION_FRAME ; i++ )
		{
			m_nMaxFrameCount[i] = 0;
			m_nNowFrameCount[i] = 0;	
		}
		
		m_nNowFrameIndex = 0;
	}
	

	public void AddAnimation(Image2D pImg, int nXpos, int nYpos, float fPlayTime, int nNextXpos = 0 , int nNextYpos = 0 , int nDrawType = 0 , int nFrame = 0 , bool bNextFrame = false ) 
	{
		BKAnimation child = new BKAnimation( pImg , nXpos , nYpos , fPlayTime , nNextXpos , nNextYpos , nDrawType , nFrame  , bNextFrame);
		ToTalAniTime += fPlayTime;
		
		// nFrame indexes a ten-slot array, so it must be 0 to 9.
		m_nMaxFrameCount[nFrame] ++;
		this.child.Add(child);
	}
	
	public void reset() 
	{ 
		this.nNowCount		= 0;  m_nNowFrameIndex = 0;
		System.Array.Clear( m_nNowFrameCount, 0, MAX_ANIMATION_FRAME );
		foreach( BKAnimation s in this.child ) { s.reset(); }
	}
	
	public void clear() 
	{ 
		this.ToTalAniTime	= 0; 
		this.nNowCount		= 0;  

		for( int i =0; i < MAX_ANIMATION_FRAME ; i++ )
		{
			m_nMaxFrameCount[i] = 0;
			m_nNowFrameCount[i] = 0;	
		}

		m_nNowFrameIndex = 0;


		foreach( BKAnimation s in this.child ) { s.destroy(); } this.child.Clear(); 
	}
	

	public bool play()
	{
		float fElapsedTime = Time.deltaTime;

		//± Ѵ   =ݿ
		nListNowTime += fElapsedTime ;
		if(nNowCount == child.Count){ return false; } 

		foreach( BKAnimation s in child )
		{
			// The index can rise inside this loop, so later children of the new frame start in the
			// same call: with A (frame 0, next frame) listed before B (frame 1), B starts on the
			// call A finishes.
			if( s.getFrame() <= m_nNowFrameIndex )
			{
				if( s.IsFinish() == false)
				{
					if( s.play() == false )
					{
					
						s.hide() ;
						nNowCount ++ ;
						
						m_nNowFrameCount[m_nNowFrameIndex]++;
						
						if( s.IsNextFrame() )
							m_nNowFrameIndex++;
					}		
				}
					
			}
		}

		return true;
	}

}
