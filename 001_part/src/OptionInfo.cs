/*
 * Keeps sound, music, effect and language options plus a chosen betting amount in one lazily
 * created singleton. The toggle methods also push volumes of 0 or 50 to Ctrl.theSoundMgr and flush
 * them.
 */
using UnityEngine;

public class OptionInfo {
	public int 						m_nOptionLanguage;
	public static int[]				bettingMoney = { 0, 500, 2000, 10000 };
	
	
	private bool				m_bBgmOn;
	private bool 				m_bEffectOn;
	private bool				m_bSoundOn;
	
	private int					m_nBetting;
	
	private static OptionInfo		instance = null;
	private static object syncRoot = new System.Object();

    private OptionInfo() {
		init();		
    }

    public static OptionInfo getInstance
    {
        get
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new OptionInfo();
                }

                return instance;
            }
        }
    }
	
	public void init()
	{		
		// Language starts at -1 until setOptionLanguage runs; all three sound flags start on, and
		// the betting amount starts at 0.
		m_nOptionLanguage = -1;
		
		m_bSoundOn 			= true;
		m_bBgmOn 			= true;
		m_bEffectOn 		= true;
		m_nBetting			= 0;
	}
	
	public void setOptionLanguage( int nLanguage )
	{		
		m_nOptionLanguage = nLanguage;			
	}
	
	public int getOptionLanguage()
	{
		return m_nOptionLanguage;
	}

	
	public int getTempBetting( int nIndex ) {
		// Indices outside 0 to 3 return 0 instead of throwing.
		if( nIndex < 0 || nIndex >= 4 ) {
			return 0;	
		}
		else {
			return bettingMoney[nIndex];
		}
	}
	

	
	public void setBetting( int nBetting )
	{
		// Stores the amount rather than the index, so setBetting(2) makes getBetting return 2000;
		// an index outside 0 to 3 throws IndexOutOfRangeException.
		m_nBetting = bettingMoney[nBetting];
	}
	
	public int getBetting()
	{
		return m_nBetting;
	}
	
	public void SetSoundOn(bool bSoundOn)
	{
		m_bSoundOn = bSoundOn;
	}
	
	public bool IsSoundOn()
	{
		return m_bSoundOn;
	}
	
	public void ToggleSound()
	{
		// Changes both volumes but only m_bSoundOn, leaving m_bBgmOn and m_bEffectOn as they were.
		if( m_bSoundOn ) {
			m_bSoundOn = false;
			Ctrl.theSoundMgr.volBGM = 0;
			Ctrl.theSoundMgr.volFX = 0;			
		}
		else {
			m_bSoundOn = true;
			Ctrl.theSoundMgr.volBGM = 50;
			Ctrl.theSoundMgr.volFX = 50;
		}
		
		Ctrl.theSoundMgr.flushSoundVolume();
	}
	
	/// <summary>
	/// These setters change only the flag; volumes change only through the toggle methods.
	/// </summary>
	public void SetBgmOn(bool bBgmOn)
	{
		m_bBgmOn = bBgmOn;
	}
	
	public bool IsBgmOn()
	{
		return m_bBgmOn;
	}
	
	public void ToggleBgm()
	{
		if( m_bBgmOn ) {
			m_bBgmOn = false;
			Ctrl.theSoundMgr.volBGM = 0;			
		}
		else {
			m_bBgmOn = true;
			Ctrl.theSoundMgr.volBGM = 50;			
		}
		
		Ctrl.theSoundMgr.flushBGMVolume();
	}
	
	public void SetEffectOn(bool bEffectOn)
	{
		m_bEffectOn = bEffectOn;
	}
	
	public bool IsEffectOn()
	{
		return m_bEffectOn;
	}
	
	public void ToggleEffect()
	{
		if( m_bEffectOn ) {
			m_bEffectOn = false;
			Ctrl.theSoundMgr.volFX = 0;	
		}
		else {
			m_bEffectOn = true;
			Ctrl.theSoundMgr.volFX = 50;			
		}
		
		Ctrl.theSoundMgr.flushEffectVolume();
	}
}
