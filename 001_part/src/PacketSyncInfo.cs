/*
 * Holds shared session state for networked card matches and account logins in one lazily created
 * instance. This state covers login ids and flags, match handshake counters, running timers with
 * fixed limits, and UI and animation flags. Callers reach it through getInstance, which builds the
 * object under a lock on first access. The private constructor runs Init, so fields start at
 * defined defaults. Only creation is locked: later reads and writes of fields are not
 * synchronized.
 */
using UnityEngine;

public sealed class PacketSyncInfo
{
	public bool  m_bConnectTest;											// 연결 테스트.
	private int m_nPreStage;
	private bool m_bSingleWin;
	private int nChangeDifferenceRP;
	private bool m_bChangeRP;
	private string gameIn_fb_id;
	private string fb_id;
	private string fb_name;
	private string fb_jsonData;
	private int gp_other_Rid;
	private string gp_id;
	private string gp_imgURL;
	private bool m_bFBReward;
	private bool m_bLoginCheck;
	private bool m_bNotFBLogin;
	private bool m_bFacebookWall;
	private bool m_bPopUpShow;
	private bool m_bFirstMatch;
	private bool bNetworkInitComplete;
	public bool m_bSendFbLogin;
	/// <summary>
	/// Public field that is also exposed through IsGoogleKindLogin and setGoogleKindLogin, so both
	/// paths read and write the same value.
	/// </summary>
	public int m_nGooglgKindLogin;
	public bool m_bSendGpLogin;
	private int nWinID;
	public int m_nTestCheckReady;
	/// <summary>
	/// The four handshake counters below only grow through their Increment methods, which cap them
	/// at 2, and return to 0 through their Init methods or Init.
	/// </summary>
	private int nReadyGo;
	private int nReadyCount;
	private int nRequestCount;
	private int nReReadyCount;
	private bool	m_bCardMiss;		// 카드 틀렸는지.
	private float		m_MissTime;			// 카드 틀렸을때 타이머.
	private float		m_ShowOpenTime;
	private float		m_WaitTime;			// 기다리는 쪽 상태 보냄.
	private float		m_LogoTime;
	private bool		bSuffleSync;		// shffle
	private bool		bActiveSkill;
	private int nInAppItem;
	private bool		bLevelUpAni;
	private bool		bStageClear;
	private bool		bInAppProcessing;
	private bool		bNetAiMode;
	private int nAiIndex;

	private bool m_bChnageFB;
	private bool m_bFBData;
	private bool m_bWorldMapInfoSend;	// facebook ID Search를 보냈냐?
	private string m_strCancelUseraName;
	/// <summary>
	/// Private, so getInstance is the only way to obtain an object, and Init sets the starting
	/// values.
	/// </summary>
	private PacketSyncInfo()
	{
		Init();
	}
	
	/// <summary>
	/// Stays null until the first getInstance call creates the object.
	/// </summary>
	private static PacketSyncInfo instance = null;
	private static object syncRoot = new object();
	
	public static PacketSyncInfo getInstance
	{
		get
		{
			// Checking and creating under the lock means two threads racing on first access still
			// end up sharing one instance.
			lock (syncRoot)
			{
				if (instance == null)
				{
					instance = new PacketSyncInfo();
				}
				return instance;
			}
		}
	}
	
	public void setGameInfbId(string id)
	{
		gameIn_fb_id = id;
	}

	public string getGameInfbId()
	{
		return gameIn_fb_id;
	}

	public int IsGoogleKindLogin()
	{
		return m_nGooglgKindLogin;
	}

	public void setGoogleKindLogin(int nLogin)
	{
		m_nGooglgKindLogin = nLogin;
	}

	public void setgpid(string id)
	{
		gp_id = id;
	}

	public void setgpImgURL(string imgURL)
	{
		gp_imgURL = imgURL;
	}

	public void setCancelUserName(string name)
	{
		m_strCancelUseraName = name;
	}

	public void InitgpOtherRid()
	{
		// Restores -1, the same value Init assigns to this field.
		gp_other_Rid = -1;
	}

	public void setgpOtherRid(int Rid)
	{
		gp_other_Rid = Rid;
	}

	public void setfbid(string id)
	{
		fb_id = id;
	}

	public void setfbName(string name)
	{
		// Names longer than 8 characters are cut to their first 8, so "ABCDEFGHIJ" is stored as
		// "ABCDEFGH" and a 5-character name is kept whole. A null name fails at the Length access.
		if(name.Length > 8)
		{
			fb_name = name.Substring(0, 8);
		}
		else
		{
			fb_name = name;
		}
	}
	
	public string getfbname()
	{
		return fb_name;
	}

	public string getfbid()
	{
		return fb_id;
	}

	public string getgpid()
	{
		// While the in-app manager's bElrotorTest flag is true, this returns a fixed id in place
		// of the stored gp_id; the stored value itself is left unchanged.
		if(TStoreInAppManager.Instance.bElrotorTest == true)
		{
			return "100000000000000000001";
		}
		return gp_id;
	}

	public string getgpImgURL()
	{
		return gp_imgURL;
	}

	public string getCancelUseraName()
	{
		return m_strCancelUseraName;
	}

	public int getgpOtherRId()
	{
		return gp_other_Rid;
	}
	
	public void setFbData(bool bData)
	{
		m_bFBData = bData;
	}
	
	public bool IsFbData()
	{
		return m_bFBData;
	}
	
	public void setFbWorldMapSend(bool bData)
	{
		m_bWorldMapInfoSend = bData;
	}
	
	public bool IsFbWorldMapSend()
	{
		return m_bWorldMapInfoSend;
	}

	public void setfbjsonData(string strData)
	{
		fb_jsonData = strData;
	}

	public string getfbjsonData()
	{
		return fb_jsonData;
	}

	public void AddShowOpenTime(float nTime)
	{
		// Adds the given amount with no upper bound, so the total keeps growing until
		// InitShowOpenTime or Init resets it.
		m_ShowOpenTime += nTime;
	}
	
	public void InitShowOpenTime()
	{
		m_ShowOpenTime = 0.0f;
	}

	public float getShowOpenTime()
	{
		return m_ShowOpenTime;
	}

	public float getShowOpenLimitTime()
	{
		// The limit is a constant and not a field, so Init and the Init*Time methods never change
		// it; the same holds for the other get*LimitTime methods.
		return 5.0f;
	}

	public void AddLogoTime(float nTime)
	{
		m_LogoTime += nTime;
	}

	public void InitLogoTime()
	{
		m_LogoTime = 0.0f;
	}

	public float getLogoLimitTime()
	{
		return 3.0f;
	}

	public float getLogoTime()
	{
		return m_LogoTime;
	}

	public void AddWaitTime(float nTime)
	{
		m_WaitTime += nTime;
	}

	public void InitWaitTime()
	{
		m_WaitTime = 0.0f;
	}
	
	public float getWaitLimitTime()
	{
		return 10.0f;
	}
	
	public float getWaitTime()
	{
		return m_WaitTime;
	}

	public void AddMissTime(float nTime)
	{
		// Runs alongside the m_bCardMiss flag; the miss timer's limit of 0.5 is the shortest of
		// the four.
		m_MissTime += nTime;
	}
	
	public void InitMissTime()
	{
		m_MissTime = 0.0f;
	}

	public float getMissLimitTime()
	{
		return 0.5f;
	}
	
	public float getMissTime()
	{
		return m_MissTime;
	}

	public void SetCardMiss(bool bMiss)
	{
		m_bCardMiss = bMiss;
	}
	
	public bool IsCardMiss()
	{
		return m_bCardMiss;
	}

	public void SetActiveSkill(bool bSend)
	{
		bActiveSkill = bSend;
	}

	public bool IsActiveSkill()
	{
		return bActiveSkill;
	}
	
	public void SetShffle(bool bSend)
	{
		bSuffleSync = bSend;
	}

	public bool IsShffleSend()
	{
		return bSuffleSync;
	}

	public void SetWinID(int nID)
	{
		nWinID = nID;
	}

	public void InitWinID()
	{
		nWinID = 0;
	}

	public int getWinID()
	{
		return nWinID;
	}

	public bool IsSingleWin()
	{
		return m_bSingleWin;
	}

	public void setSingleWin(bool bWin)
	{
		m_bSingleWin = bWin;
	}

	public void IncrementReadyCount()
	{
		// Saturating count: calls from 0 give 1, then 2, then stay at 2 however often they are
		// repeated. The three methods below follow the same pattern.
		nReadyCount++;
		if (nReadyCount > 2) nReadyCount = 2;
	}

	public void IncrementReadyGoCount()
	{
		nReadyGo++;
		if (nReadyGo > 2) nReadyGo = 2;
	}

	public void IncrementReReadyCount()
	{
		nReReadyCount++;
		if (nReReadyCount > 2) nReReadyCount = 2;
	}

	public void IncrementRequestCount()
	{
		nRequestCount++;
		if (nRequestCount > 2) nRequestCount = 2;
	}

	public void InitReadyGoCount()
	{
		nReadyGo = 0;
	}

	public void InitReadyCount()
	{
		nReadyCount = 0;
	}
	
	public void InitReReadyCount()
	{
		nReReadyCount = 0;
	}

	public void InitRequestCount()
	{
		nRequestCount = 0;
	}	

	public int getReadyGoCount()
	{
		return nReadyGo;
	}

	public int getReadyCount()
	{
		return nReadyCount;
	}

	public int getReReadyCount()
	{
		return nReReadyCount;
	}

	public int getRequestCount()
	{
		return nRequestCount;
	}

	public bool IsNotFbLogin()
	{
		return m_bNotFBLogin;
	}

	public void setNotFbLogin(bool bNotFBLogin)
	{
		m_bNotFBLogin = bNotFBLogin;
	}

	public bool IsLoginCheck()
	{
		return m_bLoginCheck;
	}

	public void setLoginCheck(bool bLoginCheck)
	{
		m_bLoginCheck = bLoginCheck;
	}

	public bool IsChangeRP()
	{
		return m_bChangeRP;
	}

	public void setChangeRP(bool bChange)
	{
		m_bChangeRP = bChange;

		// Clearing the flag also zeroes the stored RP difference. Setting it to true keeps
		// whatever difference was already stored, so setChangeRpDifferenceData works before or
		// after this call.
		if(bChange == false)
		{
			InitChangeRpDifferenceData();
		}
	}

	public void InitChangeRpDifferenceData()
	{
		nChangeDifferenceRP = 0;
	}

	public void setChangeRpDifferenceData(int DifferenceRP)
	{
		nChangeDifferenceRP = DifferenceRP;
	}

	public int getChangeRpDifferenceData()
	{
		return nChangeDifferenceRP;
	}

	/// <summary>
	/// Public, so it can also be called later to reset the session in place. m_bSendFbLogin and
	/// m_bSendGpLogin are not assigned here and keep their current values.
	/// </summary>
	public void Init()
	{
		m_bConnectTest = false;
		m_bLoginCheck = false;
		m_bNotFBLogin = false;
		m_nGooglgKindLogin = 0;
		m_nTestCheckReady = 0;
		m_nPreStage = 0;
		m_bSingleWin = false;
		nChangeDifferenceRP = 0;
		m_bChangeRP = false;
		nReadyGo = 0;
		nReadyCount = 0;
		nReReadyCount = 0;
		nRequestCount = 0;
		nWinID = 0;
		bSuffleSync = false;
		bActiveSkill = false;
		
		m_bCardMiss = false;
		m_MissTime = 0.0f;
		m_ShowOpenTime = 0.0f;
		m_WaitTime = 0.0f;
		m_LogoTime = 0.0f;
		bNetworkInitComplete = false;
		// -1 is the default item value, matching InitInAppItem.
		nInAppItem = -1;
		bInAppProcessing = false;
		bLevelUpAni = false;
		bStageClear = false;
		bNetAiMode = false;
		nAiIndex = 0;
		// The only flag here that starts true; every other bool reset in Init starts false.
		m_bFirstMatch = true;
		m_bPopUpShow = false;
		m_bFacebookWall = false;
		m_bFBReward = false;
		// Strings start empty rather than null, so getters return string.Empty until a setter
		// runs. The setters store whatever they are given, including null.
		fb_jsonData = string.Empty;
		m_bChnageFB = false;
		gameIn_fb_id = string.Empty;
		fb_id = string.Empty;
		gp_id = string.Empty;
		gp_imgURL = string.Empty;
		m_strCancelUseraName = string.Empty;
		gp_other_Rid = -1;
		fb_name = string.Empty;
		m_bFBData = false;
		m_bWorldMapInfoSend = false;
	}
	
	public void setChnageFB(bool bChnageFB)
	{
		m_bChnageFB = bChnageFB;
	}
	
	public bool IsChnageFB()
	{
		return m_bChnageFB;
	}
	
	public void setFBReward(bool bFBReward)
	{
		m_bFBReward = bFBReward;
	}
	
	public bool IsFBReward()
	{
		return m_bFBReward;
	}
	
	public void setFacebookWall(bool bFacebookWall)
	{
		m_bFacebookWall = bFacebookWall;
	}

	public void setPreStage(int nStage)
	{
		m_nPreStage = nStage;
	}

	public int getPreStage()
	{
		return m_nPreStage;
	}

	public bool IsFacebookWall()
	{
		return m_bFacebookWall;
	}
	
	public void setPopUpShow(bool bPopUpShow)
	{
		m_bPopUpShow = bPopUpShow;
	}
	
	public bool IsPopUpShow()
	{
		return m_bPopUpShow;
	}
		
	public void setFirstMatch(bool bFirstMatch)
	{
		m_bFirstMatch = bFirstMatch;
	}
	
	public bool IsFirstMatch()
	{
		return m_bFirstMatch;
	}
	
	public void setAiIndex(int nIndex)
	{
		nAiIndex = nIndex;
	}
	
	public int getAiIndex()
	{
		return nAiIndex;
	}

	public void setInAppItem(int nItem)
	{
		nInAppItem = nItem;
	}

	public int getInAppItem()
	{
		return nInAppItem;
	}

	public void setLevelUpAni(bool bAni)
	{
		bLevelUpAni = bAni;
	}

	public bool IsLevelUpAni()
	{
		return bLevelUpAni;
	}

	public void setStageClearAni(bool bAni)
	{
		bStageClear = bAni;
	}

	public bool IsStageClearAni()
	{
		return bStageClear;
	}

	public void setInAppProcess(bool bProcess)
	{
		bInAppProcessing = bProcess;
	}

	public bool IsInAppProcess()
	{
		return bInAppProcessing;
	}

	public void setAiMode(bool bAreaNetAiMode)
	{
		bNetAiMode = bAreaNetAiMode;
	}

	public bool IsAiMode()
	{
		return bNetAiMode;
	}

	public void InitInAppItem()
	{
		nInAppItem = -1;
	}

	public void setNetworkComplete(bool bComplete)
	{
		bNetworkInitComplete = bComplete;
	}

	public bool IsNetworkComplete()
	{
		return bNetworkInitComplete;
	}
}
