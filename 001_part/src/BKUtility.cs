/*
 * Shared helper singleton for screen layout arithmetic, linear movement interpolation, per-player
 * timer state and a position that sweeps back and forth while the AI thinks. Players are indexed 0
 * and 1 into m_nTimerCount, m_Timer and m_nSecond, so any other index throws. InitTimerRelation
 * sets the counts that IsTimeGameOver checks; before it runs they are 0 and read as game over.
 * InitAiThink sets the starting point that IncrementThinkCount and GetThinkMoveXpos work from.
 */
using UnityEngine;
using System;

public class BKUtility {	
	public const int DF_TIME_OUT_TIME = 360000;
	
	private static BKUtility		instance = null;
	private static object syncRoot = new System.Object();

	private string					m_strCordinate;
	private bool 					initialized;
	

	/// <summary>
	/// Each table holds eight vertical offsets, indexed 0 to 7.
	/// </summary>
	private int[]  nCheckYpos = {
		38, 61, 87, 114, 139, 171, 202, 236
	};
	
	private int[]  nEatAniYpos = {
		-14, 6, 30, 53, 79, 105, 125, 165	
	};
	
	private int[]  nHourseYpos = {
		17, 41, 65, 91, 118, 145, 177, 208	
	};
	
	private int[]  nHourseCanEatYpos = {
		11, 35, 60, 85, 113, 139, 171, 201	
	};
	
	private int[]  nHourseCursorYpos = {
		11, 35, 60, 85, 113, 139, 171, 201	
	};
	
	private int[]  nHourseCanMoveYpos = {
		43, 67, 93, 119, 148, 177, 210, 244	
	};
	
	private int[]  nKingDieAniYpos = {
		4, 29, 52, 77, 103, 130, 161, 191	
	};
	
	private int   m_nAiThinkMoveXpos;	
	private int   m_nAiThinkCount;
	private bool  m_bThinkMoveRight;	
	
	private int[] 	m_nTimerCount = new int[2];
	private BKTimer[] m_Timer = { new BKTimer(), new BKTimer() };
	private byte[]	m_nSecond = new byte[2];
	
	private BKUtility()
	{
	}
	
	public static BKUtility getInstance
	{
		get{
			lock(syncRoot){
				if(instance == null){
					instance = new BKUtility();
				}
				return instance;
			}
		}
	}
	
	public string GetSumString( int nXpos, int nYpos )
	{
		// Joins the two numbers as decimal text, so (3, 4) yields "34".
		m_strCordinate = string.Empty;		
		m_strCordinate += nXpos;
		m_strCordinate += nYpos;
		
		return m_strCordinate;
	}	
	
	public int GetAlphaPercent( int nAlphaVlaue )
	{
		// Integer arithmetic truncates: 50 percent gives 127, and 100 gives 255.
		int nAlpha = 255 * nAlphaVlaue / 100;
		
		return nAlpha;
	}
	
	public void InitTimerRelation( bool bAni ) {
		SetMiniute(60);			
		for( int i=0; i<2; i++ ) {
			// Each player gets DF_TIME_OUT_TIME and 60 seconds, or 70 when bAni is set, and its
			// timer restarts unpaused.
			m_nTimerCount[i] = DF_TIME_OUT_TIME;
			m_nSecond[i] = 60;	
			if( bAni ) {
				m_nSecond[i] += 10;
			}
			m_Timer[i].Reset();	
		}
	}
	
	public void TimerPause( int nPlayer ) {
		m_Timer[nPlayer].Pause();
	}
	
	public void TimerUnPause( int nPlayer ) {
		m_Timer[nPlayer].Unpause();
	}
	
	public bool IsTimeGameOver( int nPlayer ) {
		bool bGameOver = false;
		if( m_nTimerCount[nPlayer] <= 0 ) {
			bGameOver = true;	
		}
		return bGameOver;
	}
	
	public string GetTimeInfo( int nPlayer )
	{
		string strTimer = "Time 00 : 00";
		
		return strTimer;
	}
	
	public void SetMiniute(byte nSecond) {
		
	}
	
	public byte GetMiniute( int nPlyaer) {
		int nMiniute = 0;
		return (byte)nMiniute;
	}
	
	public byte GetMiniute( int nPlayer , int nIndex ) {
		int nTotalSecond = 0;
		
		return (byte)nTotalSecond;
	}
	
	public int GetHourseScreenXpos( int nXpos )
	{
		int nSize = 50;
		int nWidth	= 473;
		// Columns are 50 pixels wide and column 1 starts at x 473, so column 3 lands at 573.
		int nScreenXpos = nWidth + (nSize*(nXpos-1));
		
		return nScreenXpos;
	}
	
	public int GetHourseScreenYpos( int nYpos )
	{
		int nSize = 50;
		// Row 1 sits at 0 and each further row adds 50, so row 4 is at 150.
		int nScreenYpos = (nSize*(nYpos-1));
		
		return nScreenYpos;
	}
	
	public int GetLoadingWidth( int nNowCount, int nMaxCount, int nLimitCount )
	{
		int nResultVlaue = 0;
		// The count is lowered first so step 1 gives zero width. With max 10 and limit 200, step 6
		// gives 20 per step times 5, which is 100; results above the limit are clamped.
		nNowCount--;
		
		nResultVlaue = (int)( ((float)nLimitCount/(float)nMaxCount) * nNowCount );
		
		if( nResultVlaue > nLimitCount ) {
			nResultVlaue = nLimitCount;
		}		
		
		return nResultVlaue;
	}
	
	
	public int GetMoveXpos( int nStartXpos, int nEndXpos, float nNowTime, float nMaxTime )
	{
		bool bRight = true;
		float fNowXpos		= nStartXpos;
		float fGapXpos 		= 0.0f;
		
		// Moves from start toward end by the fraction nNowTime/nMaxTime and clamps at the end once
		// time runs past nMaxTime. For example, start 200, end 100 and time 3 of 2 gives 50, which
		// is clamped to 100.
		if( nEndXpos < nStartXpos ) {
			bRight = false;				
			fGapXpos = (nStartXpos - nEndXpos);
			fNowXpos = nStartXpos - (fGapXpos * (nNowTime/nMaxTime));
			if( fNowXpos < nEndXpos ) {
				fNowXpos = nEndXpos;		
			}
		}
		else {
			fGapXpos = (nEndXpos - nStartXpos);
			fNowXpos = nStartXpos + (fGapXpos * (nNowTime/nMaxTime));
			if( fNowXpos > nEndXpos ) {
				fNowXpos = nEndXpos;		
			}
		}		
		
		return (int)fNowXpos;
	}
	
	public int GetMoveYpos( int nStartYpos, int nEndYpos, float nNowTime, float nMaxTime )
	{
		bool bRight = true;
		float fNowYpos		= nStartYpos;
		float fGapYpos 		= 0.0f;
		
		// Same time-based interpolation and clamping on the vertical axis.
		if( nEndYpos < nStartYpos ) {
			bRight = false;				
			fGapYpos = (nStartYpos - nEndYpos);
			fNowYpos = nStartYpos - (fGapYpos * (nNowTime/nMaxTime));
			if( fNowYpos < nEndYpos ) {
				fNowYpos = nEndYpos;		
			}		
		}
		else {
			fGapYpos = (nEndYpos - nStartYpos);
			fNowYpos = nStartYpos + (fGapYpos * (nNowTime/nMaxTime));			
			if( fNowYpos > nEndYpos ) {
				fNowYpos = nEndYpos;		
			}
		}		
		
		return (int)fNowYpos;
	}
	
	public int GetMoveXPos( int nStartXpos, int nEndXpos, int nNowCount, int nMaxCount )
	{
		// Step 1 returns start and any step at or past nMaxCount returns end. Between them, start
		// 0, end 90 and max 4 give 30 per step, so step 2 returns 30.
		int nGapXPos = nEndXpos - nStartXpos;
		float fPerGap = (float)nGapXPos/(float)(nMaxCount -1);
		int nUserXpos = 0;
		
		if( nNowCount == 1 ) {
			nUserXpos = nStartXpos;	
		}
		else if( nNowCount >= nMaxCount ) {
			nUserXpos = nEndXpos;	
		}
		else {
			nUserXpos = nStartXpos + (int)(fPerGap*(nNowCount-1));
		}
		
		return nUserXpos;
	}
	
	public int GetMoveYPos( int nStartYpos, int nEndYpos, int nNowCount, int nMaxCount )
	{
		int nGapYPos = nEndYpos - nStartYpos;
		float fPerGap = (float)nGapYPos/(float)(nMaxCount -1);
		int nUserYpos = 0;
		
		if( nNowCount == 1 ) {
			nUserYpos = nStartYpos;	
		}
		else if( nNowCount >= nMaxCount ) {
			nUserYpos = nEndYpos;	
		}
		else {
			nUserYpos = nStartYpos + (int)(fPerGap*(nNowCount-1));
		}
		
		return nUserYpos;
	}
	
	
	public void InitAiThink()	
	{
		m_nAiThinkMoveXpos = 795;
		m_nAiThinkCount = 0;
		m_bThinkMoveRight = true;
	}
	
	public bool IsThinkMoveRight()
	{
		return m_bThinkMoveRight;
	}
	
	public void IncrementThinkCount()
	{
		// The count bounces between 0 and 10: it climbs to 10, flips direction, falls to 0 and
		// flips back.
		if( m_bThinkMoveRight ) {
			m_nAiThinkCount++;
			if( m_nAiThinkCount >= 10 ) {
				m_nAiThinkCount = 10;
				m_bThinkMoveRight = false;	
			}
		}
		else {
			m_nAiThinkCount--;
			if( m_nAiThinkCount <= 0 ) {
				m_nAiThinkCount = 0;
				m_bThinkMoveRight = true;	
			}
		}
	}
	
	public int GetThinkMoveXpos()
	{
		int nResultXpos = 0;	
		// Six pixels per step from 795, so the position sweeps from 795 to 855 and back.
		nResultXpos = m_nAiThinkMoveXpos + (m_nAiThinkCount*6);
		
		return nResultXpos;
	}
}
