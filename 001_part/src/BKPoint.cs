/*
 * Holds an integer grid position plus a counter that gates a load animation; the counter climbs
 * from 0 and stops at 4.
 */
using UnityEngine;

public class BKPoint {
	public int m_nXpos;
	public int m_nYpos;
	public int m_nCheckLoadCount;
	
	public BKPoint( int nXpos = 0 , int nYpos = 0 )
	{
		init( nXpos, nYpos );
	}
	
	public void init( int nXpos = 0, int nYpos = 0 )
	{
		m_nXpos = nXpos;
		m_nYpos = nYpos;
		m_nCheckLoadCount = 0;
	}
	
	public void SetXpos( int nXpos )
	{
		m_nXpos = nXpos;
	}
	
	public void SetYpos( int nYpos )
	{
		m_nYpos = nYpos;
	}
	
	public void Increment()
	{
		m_nXpos++;
		m_nYpos++;
	}
	
	public int GetXpos()
	{
		return m_nXpos;
	}
	
	public int GetYpos()
	{
		return m_nYpos;
	}

	/// <summary>
	/// Story coordinates are one less than the stored ones, so (1,1) maps to (0,0).
	/// </summary>
	public int GetStoryXpos()
	{
		return m_nXpos - 1;
	}
	
	public int GetStoryYpos()
	{
		return m_nYpos - 1;
	}

	
	public void SetCheckLoadCount( int nCount )
	{
		m_nCheckLoadCount = nCount;	
	}
	
	public bool IsCheckLoadAni()
	{
		if( m_nCheckLoadCount > 3 ) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Increments saturate at 4: after the first three calls IsCheckLoadAni stays true, and the
	/// fourth and later calls return 4 and make it false. SetCheckLoadCount is not capped.
	/// </summary>
	public int IncrementLoadCount()
	{
		m_nCheckLoadCount++;
		if( m_nCheckLoadCount > 3 ) {
			m_nCheckLoadCount = 4;
		}
		return m_nCheckLoadCount;
	}
	
	public void InitCheckLoadCount()
	{
		m_nCheckLoadCount = 0;	
	}
	
	public int GetLoadCount()
	{
		return m_nCheckLoadCount;
	}
	
}
