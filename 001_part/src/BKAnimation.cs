/*
 * Plays one timed 2D image move: the constructor stores a start and end position and shifts both
 * by the image's width or height for the flip modes, and each play() call adds Time.deltaTime to
 * NowTime and draws the image at a position BKUtility derives from start, end, elapsed and total
 * time. When NowTime reaches the play time, play() returns false and IsFinish() stays true until
 * reset() zeroes the clock. The frame number and next-frame flag are only stored for the list
 * classes to read.
 */
using UnityEngine;

/*
	1.) BKAnimationList has many animation ....
	2.) AddAnimation( , , , , , )
*/

/// <summary> Ƽ..
/// Animation .. 
///  2D    
/// </summary>
public class
BKAnimation
{

	/// <summary>
	/// Draw modes for nDrawType; for any other value play draws nothing but still returns true.
	/// </summary>
	public const int ANI_DEFAULT	=	0;
	public const int ANI_FLIP_X		=	1;
	public const int ANI_FLIP_UP	=	2;
	public const int ANI_FLIP_DOWN	=	3;
	
	private Image2D		pAniImg;
	
	private int			m_nXpos;
	private int			m_nYpos;
	
	private int			m_nNextXpos;
	private int			m_nNextYpos;
	
	private float		m_PlayTime;		// TotalPlayTime (overall time to time total) 
	private int			m_nDrawType;	// drow type ()
	private int			m_nFrame;		// maximum play-frame 
	
	private bool		m_bFinish;		//  ?
	private bool		m_bNextFrame;	// next frame   ..
	
	public	float		NowTime;		// current play = time
	

	public BKAnimation()
	{
		init();
	}
	
	/*  Ƽ ..    ..
	 *   0:  
	 *   1: X  Flip
	 *   2:  up ..
	 *   3:  down ..
	 */
	public BKAnimation(
		Image2D pImg , int nXpos , int nYpos , float fPlayTime , int nNextXpos = 0 , int nNextYpos = 0 , int nDrawType = 0 , int nFrame = 0 , bool bNextFrame = false )
	{
		//   ..
		m_nXpos = nXpos;
		m_nYpos = nYpos;

		//   ..
		pAniImg = pImg;
		m_bNextFrame = bNextFrame;

		//  .. 
		m_bFinish = false;

		//   
		m_nNextXpos = nNextXpos;
		m_nNextYpos = nNextYpos;

		//   ..
		m_nFrame = nFrame;

	
		//0  
		if( nNextXpos == 0 ) m_nNextXpos = nXpos;
		// A 0 end coordinate means no movement on that axis, so an end at coordinate 0 cannot be
		// given: nXpos 100 with nNextXpos 0 gives an end x of 100.
		if( nNextYpos == 0 ) m_nNextYpos = nYpos;

	
		// X   flip
		m_nDrawType = nDrawType;
		// Flip modes shift start and end alike: with ANI_FLIP_X and a 64-wide image, x 100 to 150
		// becomes 164 to 214.
		if(m_nDrawType == ANI_FLIP_X )
		{
			m_nXpos		+= (int)pImg.getWidth();
			m_nNextXpos	+= (int)pImg.getWidth();
		}

		//  up    Y  flip  ..
		else if(m_nDrawType == ANI_FLIP_DOWN )
		{
			m_nYpos		-= (int)pImg.getHeight();
			m_nNextYpos	-= (int)pImg.getHeight();
		}

		//  up    Y  flip
		else if(m_nDrawType == ANI_FLIP_UP )
		{
			m_nYpos		+= (int)pImg.getHeight();
			m_nNextYpos	+= (int)pImg.getHeight();
		}

		
		// ..
		m_PlayTime = fPlayTime;
		NowTime = 0;

	}
	
	
	//   ..
	private void
	init()
	{
			
	}
	
	
	public bool IsNextFrame() { return m_bNextFrame; }
	
	
	public bool IsFinish() { return m_bFinish; }
	
	public void reset() { NowTime = 0; m_bFinish = false; }
	
	//   
	public void destroy() 
	{ 
		pAniImg.destroy();  pAniImg = null;			
	}
	
	//   
	public void hide() 
	{ 
		pAniImg.hide();
	}
	
	public int getFrame() { return m_nFrame ; }
		
	//    .. 
	/// <returns>TruePlay   </returns>
	public bool
	play()
	{	
		float fElapsedTime = Time.deltaTime;
		NowTime += fElapsedTime;
		
		// Nothing is drawn on the call that reaches the play time, and a play time of 0 or less
		// finishes on the first call.
		if( NowTime >= m_PlayTime )
		{
			m_bFinish = true;
			return false;	
		}
		
		m_bFinish = false;
		
		
		//   
		switch( m_nDrawType )
		{
		//default
		case ANI_DEFAULT:
			pAniImg.draw( BKUtility.getInstance.GetMoveXpos( m_nXpos , m_nNextXpos , NowTime , m_PlayTime ) , BKUtility.getInstance.GetMoveYpos( m_nYpos , m_nNextYpos , NowTime , m_PlayTime ) );
			break;
			
		//X  flip
		case ANI_FLIP_X:
			pAniImg.drawFlipX( BKUtility.getInstance.GetMoveXpos( m_nXpos , m_nNextXpos , NowTime , m_PlayTime ) , BKUtility.getInstance.GetMoveYpos( m_nYpos , m_nNextYpos , NowTime , m_PlayTime ) );
			break;

		//down yFlip
		case ANI_FLIP_DOWN:
			pAniImg.drawFlipY( BKUtility.getInstance.GetMoveXpos( m_nXpos , m_nNextXpos , NowTime , m_PlayTime ) , BKUtility.getInstance.GetMoveYpos( m_nYpos , m_nNextYpos , NowTime , m_PlayTime ) , false);
			break;

		//up YFlip
		case ANI_FLIP_UP:
			pAniImg.drawFlipY( BKUtility.getInstance.GetMoveXpos( m_nXpos , m_nNextXpos , NowTime , m_PlayTime ) , BKUtility.getInstance.GetMoveYpos( m_nYpos , m_nNextYpos , NowTime , m_PlayTime ) , true);
			break;
		}
		
		
		return true;
	}
}
