/*
 * DataInfo is a lazily created singleton that holds the player's game state: currency, the stage
 * clear table, owned and upgraded skills in 4x10 grids, seven equipped-skill slots, items, and
 * many UI flags with get/set pairs. A skill id is a two-digit number split by /10 into a row (0–3)
 * and %10 into a column, and haveSkill, ableNewSkill and upgradeSkill all use this split.
 * Currency, haveSkill and item counts are written through def.protectData and read back through
 * def.getProtectData, so those fields should not be read or compared raw. The private constructor
 * runs init, which resets fields, calls InitHaveSkill(true) and loads the "skill0".."skill3" and
 * "rule" scripts into skillIdx and static gameplay values. Equip-slot edits finish with
 * ArrangeEquipSkill, which rebuilds the pMyEquipSkill display objects from equipSkill.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances come only from getInstance, because the constructor is private.
/// </summary>
public class DataInfo
{
	// stone kinds, indexes into Stage.playerStone: 0 red, 1 green, 2 blue, 3 grey
	public const int STONE_SILVER = 0;
	public const int STONE_IRON = 1;
	public const int STONE_BRONZE = 2;
	public const int STONE_DIAMOND = 3;

	/// <summary>
	/// Scratch buffer shared by getRightString and getRightString2; each call clears it first, and
	/// callers get a ToString copy. It is created in init, not here.
	/// </summary>
	public StringBuilder strRightString;
	public StringBuilder strErrMsg;
	public StringBuilder strErrSubject;
	public int m_nMailButtonIndex;
	
	public bool m_bSingleWin;
	public bool m_bTitleMove;


	/// <summary>
	/// Static builders shared by all callers; strLoadScript builds script names in init, so it must
	/// be cleared before each new name.
	/// </summary>
	public static StringBuilder strImageNameBuilder = new StringBuilder (string.Empty);
	public static StringBuilder strFontNameBuilder = new StringBuilder (string.Empty);
	public static StringBuilder strLoadScript = new StringBuilder (string.Empty);

	public Skill[] pShopSkill = new Skill[18];
	/// <summary>
	/// Sprite grid indexed [count, index] with index 0–10; getNumber creates entries lazily and
	/// destroyNumber nulls them.
	/// </summary>
	public NumberSprite[,] number = new NumberSprite[60, 11];
	public List<int> canSkillList ;
	

	bool bNetAiMode;
	public bool m_bNewMail;

	public int m_nWholeMyRank;
	public bool m_bSendWholeRanking;
	public bool m_bIdInput;
	public int m_nMailCount;

	public bool m_bADShow;

    public bool m_bAILossSend;
    public int nTestSkillNewCount;
    public int nTestMotionNewCount;
    public int nGameObjectNewCount;

	public bool m_bInitServerData;

	public int nTutorialImageCount = 0;

	public bool bTutorial = false ;
	public bool bNetworkTutorial = false ;
	public int nGamebgType;


	public int nMySkillListPos ;

	public bool isLowMem = false ;

	public int selStage;
	public int selLevel;
	public bool m_bAttendance;
	public bool m_bReivewComplete;

	public int m_nMultiPlayBonus;
	public bool m_bAutoCasting;

	public int m_nAchieveButtonIndex;

	public bool m_bShopButtonChange;
	
	public int m_nShopSelectSubMenu;
	public bool m_bShopChangeSelectSubMenu;

	public int m_nSkinIndex;

	public int m_nStructureType;

	public bool m_bMySkillDrag;
	public int m_nMySkillDragIndex;
	public int m_nDragMySkillXpos;
	public int m_nDragMySkillYpos;

	/// <summary>
	/// init fills every entry with -1 and then sets [0,0] to 0. The getLastClear* methods scan row
	/// 0 from index 64 down with different thresholds (==0, &gt;=0, &gt;-1, &gt;0).
	/// </summary>
	public int[,] stageClearValue = new int[3, 65];

	public int[] reqSkill = new int[4];
	public int[] m_nHaveItem = new int[5];
	public bool[] m_bEquipItem = new bool[5];
	public int[] m_nEquipItem = new int[3];
	/// <summary>
	/// Read by InitRandomStage; a seed 0–3 picks one entry.
	/// </summary>
	public int[] nRandomStage = new int[] { 21, 21, 21, 21 };

	public bool[] ableSKill = new bool[40];

	/// <summary>
	/// Decoded values: negative means the skill is not available, 0 means available but not yet
	/// leveled, and skillLockRelease or skillUpGrade raise it to 1 and beyond.
	/// </summary>
	public int[,] haveSkill = new int[4, 10];
	/// <summary>
	/// Set true when skillUpGrade runs for a skill for the first time; IsAbleSkill and
	/// ReArrangeSkillList need it set.
	/// </summary>
	public bool[,] ableNewSkill = new bool[4, 10];
	public int[][] skillIdx = new int[4][];


	public int[] haveCharacter = new int[12];
	/// <summary>
	/// Plain, unprotected states: -1 locked, 0 released, then 1 and 2 switched by
	/// skillUpgradeToggle; skillSkinUpgrade sets 2 and IsUpgradeSkill checks for exactly 1.
	/// </summary>
	public int[,] upgradeSkill = new int[4, 10];
	/// <summary>
	/// The 18 skill ids with shop upgrades; a position in this array is the "upgrade index" taken
	/// by getShopUpgradeSkill, upgradeLockRelease and the toggle methods, e.g. position 3 gives id
	/// 10, which is upgradeSkill[1,0].
	/// </summary>
	public int[] upgradeIndex = {
		0, 1, 2, 10, 14, 15, 16, 20, 24, 25, 26, 27, 28, 30, 34, 35, 36, 37
	};
	

	/// <summary>
	/// One Skill display object per equip slot, kept at the same position as equipSkill;
	/// ArrangeEquipSkill rebuilds them and ScreenDeleteEquipSkill clears them.
	/// </summary>
	public Skill[] pMyEquipSkill = new Skill[7];



	/// <summary>
	/// Guarded by syncRoot in getInstance.
	/// </summary>
	static DataInfo instance = null;
	static object syncRoot = new object ();
	
	/// <summary>
	/// Stored in protected form; read with getElroro and getCash, write with setElroro, setCash,
	/// addElroro and addCash.
	/// </summary>
	public long myElroro;
	public long myCash;
	public int drawStone;
	
	// 장비창 스킬.
	public static EquipSKill[] equipSkill = new EquipSKill[7];
	/// <summary>
	/// Like equipSkill above, this is static and shared by every caller. It is a snapshot taken by
	/// deleteEquipSkill and setEquipSkill before they edit slots. In a slot, nLevel and nIndex of
	/// -1 mean empty, and nLevel -2 marks a locked slot.
	/// </summary>
	public static EquipSKill[] tempEquipSkill = new EquipSKill[7];
	
	/// <summary>
	/// Indexed [count, index]; zeroed the first time getInstance creates the instance.
	/// </summary>
	public static int[,] nFrameCount = new int[10, 60];
	public POS clickPos;
	public CtrlSkillList mySkill;
	public int idxWorldmapScript;
	public int idxSkilldeckScript;

	public bool m_bFirstGooglePlusLogin;
	public bool m_bGooglePlusSendStart;
	public bool m_bGooglePlusLogin;
	public long m_nSkillSpendMoney;
	public bool m_bServerAttendance;
	public int m_nAttendanceWeekDay;
    public int m_nSuccessiveAttendance;
	public int m_nMaxEquipInventory;
	


	/// <summary>
	/// Remove(0, Length) empties the buffer while keeping the same object; the two clear methods
	/// below work the same way.
	/// </summary>
	public void strRightClear()
	{
		int size = strRightString.Length;
		strRightString.Remove (0, size);
	}

	public void strErrMsgClear()
	{
		int size = strErrMsg.Length;
		strErrMsg.Remove(0, size);
	}

	public void strErrSubjectClear()
	{
		int size = strErrSubject.Length;
		strErrSubject.Remove (0, size);
	}

	public static void strImageNameClear()
	{
		int size = strImageNameBuilder.Length;
		strImageNameBuilder.Remove (0, size);
	}

	public static void strFontNameClear()
	{
		int size = strFontNameBuilder.Length;
		strFontNameBuilder.Remove (0, size);
	}

	public static void strScriptNameClear()
	{
		int size = strLoadScript.Length;
		strLoadScript.Remove (0, size);
	}
	
	/// <summary>
	/// Runs init once, on the first getInstance call.
	/// </summary>
	private DataInfo ()
    {
        init();
	}

	// sendWholeRanking
	public void sendWholeRanking(bool bShow)
	{
		m_bSendWholeRanking = bShow;
	}

	public bool IssendWholeRanking()
	{
		return m_bSendWholeRanking;
	}
	// TitleMove
	public void setTitleMove(bool bTitleMove)
	{
		m_bTitleMove = bTitleMove;
	}

	public bool IsTitleMove()
	{
		return m_bTitleMove;
	}

	//google login flag
	public bool IsGooglePlusLogin()
	{
		return m_bGooglePlusLogin;
	}

	public void setGooglePlusLogin(bool bLogin)
	{
		m_bGooglePlusLogin = bLogin;
	}
	

	public bool IsGooglePlusSendStart()
	{
		return m_bGooglePlusSendStart;
	}
	
	public void setGooglePlusSendStart(bool bSend)
	{
		m_bGooglePlusSendStart = bSend;
	}
	

	public bool IsFirstGooglePlus()
	{
		return m_bFirstGooglePlusLogin;
	}
	
	public void setFirstGooglePlus(bool bFirst)
	{
		m_bFirstGooglePlusLogin = bFirst;
	}

	// 해당 스테이지에서 활성화 가능한 스킬/업그레이드 레벨 확인
	public int getMaxSkillStage()
	{
		int nResult = 0;
		for (int i = 0; i < 8; i++)
		{
			if (getLastClearStage2() < def.nStageSkillLimit[i])
			{
				nResult = def.nStageSkillLimit[i];
				break;
			}
		}
		return nResult;
	}

	// 해당 스테이지에서 활성화 가능한 스킬/업그레이드 레벨 확인
	public int getStageMaxSKillLevel()
	{
		int nResult = 999;
		
		for (int i = 0; i < 8; i++)
		{
			if (getLastClearStage2() < def.nStageSkillLimit[i])
			{
				nResult = def.nMaxStageSkillLevel[i];
				break;
			}
		}
		return nResult;
	}

	/// <summary>
	/// True once nLevel reaches or passes the stage cap, e.g. cap 3 and level 3 give true.
	/// </summary>
	public bool IsStageSkillMax(int nLevel)
	{
		bool bResult = false;
		if (getStageMaxSKillLevel() <= nLevel)
			bResult = true;

		return bResult;
	}

	/// <summary>
	/// The arguments are swapped relative to the array, which is indexed [nCount, nIndex].
	/// </summary>
	public int getFrameCount(int nIndex, int nCount)
	{
		return nFrameCount[nCount, nIndex];
	}

	/// <summary>
	/// Returns the first count row (0–9) whose entry for nIndex is 0. When all ten rows are
	/// non-zero it also returns 0, so a 0 result does not tell those cases apart.
	/// </summary>
	public int getFrameIndexCount(int nIndex)
	{
		int nCount = 0;
		for (int i=0; i<10; i++)
		{
			if (nFrameCount[i, nIndex] == 0)
				return i;
		}
		return nCount;
	}
	
	public void InitFrameCount(int nIndex, int nCount)
	{
		nFrameCount[nCount, nIndex] = 0;
	}

	/// <summary>
	/// The whole check runs under the lock, so two first callers cannot both construct.
	/// Construction runs init before the frame table is zeroed.
	/// </summary>
	public static DataInfo getInstance {
		
		get {
			lock (syncRoot) 
			{
				if (instance == null) 
				{
					instance = new DataInfo();
					for (int i=0; i<10; i++)
					{
						for (int j=0; j<60; j++)
						{ 
							nFrameCount[i, j] = 0;
						}
					}
				}	
				return instance;
			}
		}
	}
	
	
	/// <summary>
	/// Returns the highest row-0 stage whose value is exactly 0, or 0 when none is. Right after
	/// init only [0,0] is 0, so the result is 0.
	/// </summary>
	public int getLastClearValue() {
		int iResult = 0 ;
		
		for ( int i = 64 ; i > -1 ; --i ) {
			if ( getInstance.stageClearValue[ 0, i ] == 0 ) {
				return i;
			}
		}
		
		return iResult ;
	}

	public bool IsNewMail()
	{
		return m_bNewMail;
	}

	public void setNewMail(bool bNewMail)
	{
		m_bNewMail = bNewMail;
	}
	
	/// <summary>
	/// Returns the highest row-0 stage with a value of 0 or more; the same threshold as
	/// getLastClearStage.
	/// </summary>
	public int getLastClearValue2() {
		int iResult = 0 ;
		
		for ( int i = 64 ; i > -1 ; --i ) {
			if ( getInstance.stageClearValue[ 0,  i ] >= 0 ) {
				return i;
			}
		}
		
		return iResult ;
	}
	
	/// <summary>
	/// Fills all 60x11 entries, giving column j the first argument 10+j, the same value getNumber
	/// uses when it recreates a missing entry.
	/// </summary>
	public void InitNumber()
	{
		for (int i=0; i< 60; i++)
		{
			for (int j=0; j<11 ;j++)
			{
				number[i, j] = new NumberSprite( 10 + j, -1, 10, false ) ;
			}
		}
	}

	/// <summary>
	/// Destroys one sprite and nulls the entry, so a later getNumber for that cell builds a new
	/// one.
	/// </summary>
	public void destroyNumber(int nIndex, int nCount)
	{
		if (number[nCount,nIndex] != null)
		{
			number[nCount, nIndex].destroy();
			number[nCount, nIndex] = null;
		}
	}

	/// <summary>
	/// Creates the sprite on first use; nCount defaults to row 0.
	/// </summary>
	public NumberSprite getNumber(int nIndex, int nCount = 0)
	{
		if (number[nCount,nIndex] == null)
		{
			number[nCount, nIndex] = new NumberSprite(10 + nIndex, -1, 10, false);
		}
		return number[nCount,nIndex];
	}
	
	public void destroyNumber()
	{
		for (int i=0; i<60; i++)
		{
			for (int j=0; j< 11 ; j++)
			{
				if ( number[ i, j] != null ) {
					number[ i, j ].destroy() ;
					number[ i, j ] = null ;
				}
			}
		}
	}
	
	/// <summary>
	/// A seed outside 0–3 falls back to entry 0. With the declared table every seed gives stage 21.
	/// </summary>
	public void InitRandomStage(int nSeed = 0)
	{
		if (nSeed >= 0 && nSeed < 4)
		{
			selStage = nRandomStage[nSeed];
		}
		else
		{
			nSeed = 0;
			selStage = nRandomStage[nSeed];
		}
	}
	
	/// <summary>
	/// Adds to a plain, unprotected running total; addSkillInitStone pays it back.
	/// </summary>
	public void addSkillSpendStone(int nElroro)
	{
		m_nSkillSpendMoney += nElroro;
	}
	
	/// <summary>
	/// Credits the accumulated spend to myElroro in protected form, reports it to MainApp as an
	/// int, then zeroes the total so a second call adds nothing.
	/// </summary>
	public void addSkillInitStone()
	{
		myElroro += def.protectData(m_nSkillSpendMoney);
		MainApp.getInstance.UpdateDollar((int)m_nSkillSpendMoney);
		m_nSkillSpendMoney = 0;
	}

	/// <summary>
	/// Adds the protected amount first. Then it passes the raw amount through def.hakingCheckData
	/// and def.IshakingCheckData and calls UpdateDollar only when that check returns false.
	/// </summary>
	public void addElroro(int nElroro) 
	{
		myElroro += def.protectData(nElroro);
		long nElroro2 = def.hakingCheckData(nElroro);
		
		bool bChecking = false;
		
		bChecking = def.IshakingCheckData(nElroro2);
		
		if (!bChecking)
		{
			MainApp.getInstance.UpdateDollar(nElroro);
		}
	}

	/// <summary>
	/// Same flow as addElroro, but for cash. The report goes to UpdatePurchased with the amount
	/// cast to int.
	/// </summary>
	public void addCash(long nCash)
	{
		myCash += def.protectData(nCash);
		long nCash2 = def.hakingCheckData(nCash);
		
		bool bChecking = false;
		
		bChecking = def.IshakingCheckData(nCash2);
		
		if (!bChecking)
		{
			MainApp.getInstance.UpdatePurchased((int)nCash, false);
		}
	}

	public long getCash()
	{
		return def.getProtectData(myCash);
	}

	/// <summary>
	/// Pads on the left with single spaces until the length reaches 13, e.g. "42" gets 11 spaces.
	/// Strings of 13 or more characters come back unchanged.
	/// </summary>
	public string getRightString(string str)
	{
		string szResult = string.Empty ;
		strRightClear();
		
		while (str.Length + strRightString.Length < 13)
		{
			strRightString.Append(" ");
		}

		strRightString.Append(str);

		return strRightString.ToString();
	}
	
	/// <summary>
	/// Pads in steps of four spaces. For "42" the length goes 2, 6, 10 and then 14, giving 12
	/// spaces and a 14-character result.
	/// </summary>
	public string getRightString2(string str)
	{
		string szResult = string.Empty ;

		strRightClear();
		
		while (str.Length + strRightString.Length < 13)
		{
			strRightString.Append("    ");
		}

		strRightString.Append(str);
		
		return strRightString.ToString();
	}
	
	public long getElroro() 
	{
		return def.getProtectData(myElroro);
	}
	
	public void setCash( long nCash ) {
		myCash = def.protectData(nCash);
	}
	
	public void setElroro(long nElroro) {
		myElroro = def.protectData(nElroro);
	}

	/// <summary>
	/// Character 0 starts owned (0); all others start at -1.
	/// </summary>
	public void InitHaveCharacter()
	{
		for (int i = 0; i < 12; i++)
		{
			if ( i == 0) haveCharacter[i] = 0;
			else haveCharacter[i] = -1;
		}
	}
	
	
	/// <summary>
	/// Each count is stored as the protected form of 0 and every equip flag is cleared.
	/// </summary>
	public void InitHaveItem() {
		for ( int i = 0 ; i < 5 ; ++i ) {
			m_nHaveItem[i] = (int)def.protectData(0L);
			m_bEquipItem[i] = false;
		}
	}

	
	
	/// <summary>
	/// -1 marks an empty item slot throughout the item methods.
	/// </summary>
	public void InitEquipItem() {
		for ( int i = 0 ; i < 3 ; ++i ) {
			m_nEquipItem[i] = -1 ;
		}
	}
	
	/// <summary>
	/// Runs its body only while haveSkill[1,0] is still negative, so repeat calls change nothing.
	/// It opens columns 0 and 3 of rows 1–3 and their upgrade states.
	/// </summary>
	public void CompleteThreeStage() {
		if(def.getProtectData(haveSkill[1,0]) < 0)
		{
			haveSkill[1,0] = (int)def.protectData(0);
			haveSkill[2,0] = (int)def.protectData(0);
			haveSkill[3,0] = (int)def.protectData(0);
			
			haveSkill[1,3] = (int)def.protectData(0);
			haveSkill[2,3] = (int)def.protectData(0);
			haveSkill[3,3] = (int)def.protectData(0);
			
			upgradeSkill[1,0] = 0;
			upgradeSkill[2,0] = 0;
			upgradeSkill[3,0] = 0;
			
			upgradeSkill[1,3] = 0;
			upgradeSkill[2,3] = 0;
			upgradeSkill[3,3] = 0;
		}
	}

	/// <summary>
	/// With bWhole it also resets characters, items and upgrades, and creates new EquipSKill
	/// objects. With false it keeps upgradeSkill and empties the existing slots through
	/// InitEquipSkill, so those objects must already exist from an earlier bWhole call. Skill ids
	/// 0, 3, 7, 8, 11, 13, 21, 23, 31 and 33 start at 0; only 0, 11, 21 and 31 start with
	/// ableNewSkill set.
	/// </summary>
	public void InitHaveSkill(bool bWhole = true)
	{
		if (bWhole)
		{
			InitHaveCharacter();
			InitEquipItem();
			InitHaveItem();
		}
			
		// 초기 스킬장착 갯수는 2개
		m_nMaxEquipInventory = 2;

        for (int i = 0; i < 4; i++)
        {
			for (int j = 0; j < 10; j++)
			{
				haveSkill[i, j] = (int)def.protectData(-1);
				ableNewSkill[i, j] = false;
			}
        }
		
		if (bWhole)
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					if (j == 0 && i == 0)
					{
						upgradeSkill[i, j] = 0;
					}
					else
					{
						upgradeSkill[i, j] = -1;
					}
				}
			}
		}

		haveSkill[0,0] = (int)def.protectData(0); ableNewSkill[0, 0] = true;
		haveSkill[0, 3] = (int)def.protectData(0);

		haveSkill[0, 7] = (int)def.protectData(0);
		haveSkill[0, 8] = (int)def.protectData(0);

		haveSkill[1,1] = (int)def.protectData(0); ableNewSkill[1, 1] = true;

		haveSkill[1, 3] = (int)def.protectData(0);

		haveSkill[2,1] = (int)def.protectData(0); ableNewSkill[2, 1] = true;

		haveSkill[2, 3] = (int)def.protectData(0);

		haveSkill[3,1] = (int)def.protectData(0); ableNewSkill[3, 1] = true;

		haveSkill[3, 3] = (int)def.protectData(0);

		if (bWhole)
			upgradeSkill[0,0] = 0;

		for (int i = 0; i < 7; i++)
		{
			if (bWhole)
			{
				equipSkill[i] = new EquipSKill();
				tempEquipSkill[i] = new EquipSKill();
			}
			else
			{
				InitEquipSkill(i);
			}
		}
	}
	
	// 주사기 사용으로 장착 가능한 스킬 갯수 증가
	public void IncrementEquipInventory()
	{
		if (m_nMaxEquipInventory < 7)
		{
			m_nMaxEquipInventory++;
		}
	}
	
	public int getEquipInventory()
	{
		return m_nMaxEquipInventory;
	}
	
	/// <summary>
	/// Marks a slot empty (-1), which differs from the locked state (nLevel -2).
	/// </summary>
	public void InitEquipSkill(int nIndex)
	{
		equipSkill[nIndex].nLevel = -1;
		equipSkill[nIndex].nIndex = -1;
		equipSkill[nIndex].nUpgrade = -1;
	}
	
	/// <summary>
	/// Unlocks only the first locked slot per call, making it empty.
	/// </summary>
	public void EquipLockReleaseSkill()
	{
		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nLevel == -2)
			{
				equipSkill[i].nLevel = -1;
				return;
			}
		}
	}

	public void printEquipSkill()
	{
	}
	
	/// <summary>
	/// Locked slots are ignored. After the snapshot and clearing the slot, each slot from nIndex to
	/// 5 that is now empty takes the entry from the snapshot's next slot when that one is filled,
	/// and the next slot is emptied. This shifts later entries forward before the display is
	/// rebuilt.
	/// </summary>
	public void deleteEquipSkill(int nIndex)
	{
		if (equipSkill[nIndex].nLevel == -2)
			return;
		
		for (int i = 0; i < 7; i++)
		{
			tempEquipSkill[i] = equipSkill[i];
		}
		
		InitEquipSkill(nIndex);
		
		for (int i = nIndex; i < 7; i++)
		{
			if (i + 1 < 7)
			{
				if(equipSkill[i].nLevel == -1 && equipSkill[i].nIndex == -1 && tempEquipSkill[i+1].nLevel != -1 && tempEquipSkill[i+1].nIndex !=  -1)
				{
					equipSkill[i].nIndex = tempEquipSkill[i + 1].nIndex;
					equipSkill[i].nLevel = tempEquipSkill[i + 1].nLevel;
					equipSkill[i].nUpgrade = tempEquipSkill[i + 1].nUpgrade;
					
					equipSkill[i + 1].nIndex = -1;
					equipSkill[i + 1].nLevel = -1;
					equipSkill[i + 1].nUpgrade = -1;
				}
			}
		}
		
		ArrangeEquipSkill();
	}
	
	/// <summary>
	/// Does nothing if the skill is already equipped. Otherwise it fills the first empty slot with
	/// the skill's current level and upgrade state. When no slot is empty (all filled or locked)
	/// nothing changes. Passing bArrange false lets a caller add several skills and then call
	/// ArrangeEquipSkill once.
	/// </summary>
	public void setEquipSkill(int nSkllIndex, bool bArrange = true)
	{
		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nIndex == nSkllIndex)
				return;
		}
		
		for (int i = 0; i < 7; i++)
		{
			tempEquipSkill[i] = equipSkill[i];
		}
		
		int nFirst = 0;
		
		for (int i = 0; i < 7; i++)
		{
			if(equipSkill[i].nLevel == -1 && equipSkill[i].nIndex == -1)
			{
				equipSkill[i].nLevel = getHaveSKill(nSkllIndex);
				equipSkill[i].nIndex = nSkllIndex;
				equipSkill[i].nUpgrade = getUpgradeSkill(nSkllIndex);
				nFirst = i;
				break;
			}	
		}

		if (bArrange)
			ArrangeEquipSkill();
	}

	public void setEquipSkill(int nLevel, int nSkllIndex)
	{
	}
	
	public int getEquipSkillUpgrade(int nIndex)
	{
		return equipSkill[nIndex].nUpgrade;
	}
	
	public int getEquipSkillLevel(int nIndex)
	{
		return equipSkill[nIndex].nLevel;
	}
	
	public int getEquipSkillIndex(int nIndex)
	{
		return equipSkill[nIndex].nIndex;
	}
	
	public EquipSKill getEquipSkill(int nIndex)
	{
		return equipSkill[nIndex];
	}

	/// <summary>
	/// Id 23 reads ableNewSkill[2,3]. Ids must be 0–39.
	/// </summary>
	public bool getAbelNew(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		return ableNewSkill[nType, nIndex2];
	}

	/// <summary>
	/// Returns the decoded level, so negative means not available.
	/// </summary>
	public int getHaveSKill(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		return (int)def.getProtectData(haveSkill[nType, nIndex2]);
	}

	/// <summary>
	/// True when the item id sits in any of the three item slots.
	/// </summary>
	public bool IsWholeEquipItem(int nValue)
	{
		bool bSet = false;
		for (int i = 0; i < 3; i++)
		{
			if(m_nEquipItem[i] == nValue)
			{
				bSet = true;
				break;
			}
		}
		
		return bSet;
	}
	
	/// <summary>
	/// Adds the item to the first empty slot unless it is already equipped; a full set of slots
	/// leaves it out.
	/// </summary>
	public void setEquipItem(int nValue)
	{
		if (!IsWholeEquipItem(nValue))
		{
			for (int i = 0; i < 3; i++)
			{
				if (m_nEquipItem[i] == -1 )
				{
					m_nEquipItem[i] = nValue;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Empties only the first slot holding the item.
	/// </summary>
	public void setDisarmItem(int nValue)
	{
		for (int i = 0; i < 3; i++)
		{
			if (m_nEquipItem[i] == nValue )
			{
				m_nEquipItem[i] = -1;
				break;
			}
		}
	}
	
	/// <summary>
	/// Two passes that each move a filled slot down into an empty one before it. [-1,-1,4] becomes
	/// [-1,4,-1] after the first pass and [4,-1,-1] after the second.
	/// </summary>
	public void ArrageEquipItem()
	{
		for (int i = 0; i < 2; i++)
		{
			if (m_nEquipItem[i] == -1)
			{
				if ( m_nEquipItem[i + 1] != -1 )
				{
					m_nEquipItem[i] = m_nEquipItem[i + 1];
					m_nEquipItem[i + 1] = -1;
				}
			}
		}
		
		for (int i = 0; i < 2; i++)
		{
			if (m_nEquipItem[i] == -1)
			{
				if ( m_nEquipItem[i + 1] != -1 )
				{
					m_nEquipItem[i] = m_nEquipItem[i + 1];
					m_nEquipItem[i + 1] = -1;
				}
			}
		}
	}
	
	public int getEquipItem(int nIndex)
	{
		if (nIndex >= 0 && nIndex < 3)
		{
			return m_nEquipItem[nIndex];
		}
		
		return -1;
	}
	
	public bool IsEquipItem(int i) {
		return m_bEquipItem[ i ] ;
	}

	/// <summary>
	/// Rebuilds the five per-item flags from the three slots, so equipped item ids must be 0–4.
	/// </summary>
	public void CalCulateEquip() {
		for ( int i = 0 ; i < 5 ; i++ )
		{
			m_bEquipItem[ i ] = false ;
		}
		
		for (int i = 0; i < 3; i++)
		{
			if (m_nEquipItem[i] != -1)
			{
				m_bEquipItem [ m_nEquipItem[i] ] = true;
			}
		}
	}
	
	/// <summary>
	/// Returns 0 for an index outside 0–4.
	/// </summary>
	public int getHaveItem(int nIndex)
	{
		if ( nIndex < 5 && nIndex >= 0)
		{
			return (int)def.getProtectData(m_nHaveItem[nIndex]);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Adds def.protectData(1) to the stored value, then asks MainApp to refresh the item display.
	/// </summary>
	public void IncrementHaveItem(int nIndex)
	{
		if (nIndex < 5 && nIndex >= 0)
		{
			m_nHaveItem[nIndex] += (int)def.protectData(1);
			
			MainApp.getInstance.UpdateHaveItem();
		}
	}
	
	/// <summary>
	/// Only lowers a count whose decoded value is above 0.
	/// </summary>
	public void DecrementHaveItem(int nIndex)
	{
		if ( nIndex < 5 && nIndex >= 0 && def.getProtectData(m_nHaveItem[nIndex]) > 0 ) {
			m_nHaveItem[nIndex] -= (int)def.protectData(1);
			
			MainApp.getInstance.UpdateHaveItem();
		}
	}

	
	public int getHaveCharacter(int nIndex)
	{
		return haveCharacter[nIndex];
	}
	
	public void setHaveCharacter(int nIndex, int nValue)
	{
		haveCharacter[nIndex] = nValue;
	}
	
	/// <summary>
	/// Maps upgrade index to skill id to grid cell, e.g. 4 gives 14, which is upgradeSkill[1,4].
	/// nUpgradeIndex must be 0–17.
	/// </summary>
	public int getShopUpgradeSkill(int nUpgradeIndex)
	{
		int nValue = upgradeIndex[nUpgradeIndex];
		
		int nIndex = nValue / 10;
		int nIndex2 = nValue % 10;
		
		return upgradeSkill[nIndex, nIndex2];
	}
	
	public int getUpgradeSkill(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		return upgradeSkill[nType, nIndex2];
	}
	
	/// <summary>
	/// Returns 0 for indexes outside 0–17 instead of calling def.
	/// </summary>
	public int getUpgradeCash(int nIndex)
	{
		int nValue = 0;
		if (nIndex < 18 && nIndex >= 0)
		{
			nValue = def.getUpGradeCash(nIndex);
		}
		return nValue;
	}
	
	/// <summary>
	/// True only for state 1; state 2 returns false.
	/// </summary>
	public bool IsUpgradeSkill(int nIndex)
	{
		bool bUpgrade = false;
		
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		if (upgradeSkill[nType, nIndex2] == 1)
		{
			bUpgrade = true;
		}
		
		return bUpgrade;
	}
	
	public int getUpgradeIndex(int nUpgradeIndex)
	{
		return upgradeIndex[nUpgradeIndex];
	}
	
	
	/// <summary>
	/// Linear search over the 18 ids; true when nIndex is one of them.
	/// </summary>
	public bool IsUgradeIndex(int nIndex)
	{
		bool bResult = false;
		
		for (int i = 0; i < 18; i++)
		{
			if (upgradeIndex[i] == nIndex)
			{
				bResult = true;
				return bResult;
			}
		}
		return bResult;
	}

	
	/// <summary>
	/// Sets the upgrade state to 0 (released).
	/// </summary>
	public void upgradeLockRelease(int nUpgradeIndex)
	{
		int nValue = (int)upgradeIndex[nUpgradeIndex];
		
		int nIndex = nValue / 10;
		int nIndex2 = nValue % 10;
		
		upgradeSkill[nIndex, nIndex2] = 0;
		
	}

	/// <summary>
	/// Sets state 2 and copies it into the equip slot when the skill is equipped, so the slot and
	/// the grid stay in step.
	/// </summary>
	public void skillSkinUpgrade(int nUpgradeIndex)
	{
		int nValue = (int)upgradeIndex[nUpgradeIndex];
		
		int nIndex = nValue / 10;
		int nIndex2 = nValue % 10;
		
		upgradeSkill[nIndex, nIndex2] = 2;

		if (getHaveEquipIndex(nValue) >= 0)
		{
			getEquipSkill(getHaveEquipIndex(nValue)).nUpgrade = 2;
		}
	
	}
	
	/// <summary>
	/// Switches between 1 and 2 only when the state is above 0; states -1 and 0 stay as they are.
	/// The equipped copy is updated too.
	/// </summary>
	public void skillUpgradeToggle(int nUpgradeIndex)
	{
		int nValue = (int)upgradeIndex[nUpgradeIndex];
		
		int nIndex = nValue / 10;
		int nIndex2 = nValue % 10;
		
		if (upgradeSkill[nIndex, nIndex2] > 0)
		{
			if (upgradeSkill[nIndex, nIndex2] == 2)
			{
				upgradeSkill[nIndex, nIndex2] = 1;
				
				if (getHaveEquipIndex(nValue) >= 0)
				{
					getEquipSkill(getHaveEquipIndex(nValue)).nUpgrade = 1;
				}
			}
			else
			{
				upgradeSkill[nIndex, nIndex2] = 2;
				
				if (getHaveEquipIndex(nValue) >= 0)
				{
					getEquipSkill(getHaveEquipIndex(nValue)).nUpgrade = 2;
				}
			}
			
			
		}
	}
	
	/// <summary>
	/// Marks the character owned and selects it as the current structure type.
	/// </summary>
	public void characterLockRelease(int nIndex)
	{
		haveCharacter[nIndex] = 0;
			
		m_nStructureType = nIndex;
	}

	/// <summary>
	/// Sets the level to protected 1 and the upgrade to released, but does not set ableNewSkill.
	/// </summary>
	public void skillLockRelease(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		// 해금이 된 스킬 번호(할 수 있는가의 여부)
		haveSkill[nType, nIndex2] = (int)def.protectData(1);
		
		// 강화 여부
		upgradeSkill[nType, nIndex2] = 0;
	}
	
	/// <summary>
	/// Maps a skill id to another id through fixed cases, e.g. 36, 37 and 38 give 32 and 15 gives
	/// 14. Ids not listed, such as 0 and 1, give 0.
	/// </summary>
	public int getPreSkillUpgrade(int nIndex)
	{
		int nValue = 0;
		
		if (nIndex == 2)
		{
			nValue = 1;
		}
		else if (nIndex == 4)
		{
			nValue = 3;
		}
		else if (nIndex == 5 || nIndex == 6)
		{
			nValue = 4;
		}
		else if (nIndex == 14)
		{
			nValue = 10;
		}
		else if (nIndex == 17 || nIndex == 18)
		{
			nValue = 12;
		}
		else if (nIndex == 10 || nIndex == 12)
		{
			nValue = 13;
		}
		else if (nIndex == 15)
		{
			nValue = 14;
		}
		else if (nIndex == 16)
		{
			nValue = 15;
		}
		else if (nIndex == 19)
		{
			nValue = 17;
		}
		else if (nIndex == 24)
		{
			nValue = 20;
		}
		else if (nIndex == 26 || nIndex == 29)
		{
			nValue = 22;
		}
		else if (nIndex == 25)
		{
			nValue = 24;
		}
		else if (nIndex == 20 || nIndex == 22)
		{
			nValue = 23;
		}
		else if (nIndex == 27 || nIndex == 28)
		{
			nValue = 26;
		}
		else if (nIndex == 34)
		{
			nValue = 30;
		}
		else if (nIndex == 30 || nIndex == 32 || nIndex == 39)
		{
			nValue = 33;
		}
		else if (nIndex == 36 || nIndex == 37 || nIndex == 38)
		{
			nValue = 32;
		}
		
		return nValue;
	}

	// 스킬 잠금해제 한 후. 스킬번호/해당스킬강화번호
	public bool skillUpGrade(int nIndex, int nNextIndex = -1)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		bool bStone = false;
		
		// 첫 업그레이드 여부로 이용
		bool bFirst = ableNewSkill[nType, nIndex2];
		
		
		if (!bFirst)
		{
			// 스킬 해금 성공
			ableNewSkill[nType, nIndex2] = true;
			
			if (nIndex == 7 || nIndex == 8)
			{
				bStone = true;
				haveSkill[nType, nIndex2] += (int)def.protectData(1);
			}
		}
		else
		{
			// 스킬 레벨업
			bStone = true;
			
			haveSkill[nType, nIndex2] += (int)def.protectData(1);
		}
		

		// 이거 있어야 기본 스킬 증가됩니다.
		if ( bFirst && getHaveEquipIndex(nIndex) >= 0)
		{
			// The equipped copy follows haveSkill only on level-ups. A first call leaves it alone
			// even for 7 and 8.
			getEquipSkill(getHaveEquipIndex(nIndex)).nLevel ++;
		}

		

		if (!bFirst)
		{
			// 스킬 해금 성공
			upgradeSkill[nType, nIndex2] = 0;

			if( nIndex == 13 )
			{
				haveSkill[1, 0] = (int)def.protectData(0);
				haveSkill[1, 2] = (int)def.protectData(0);
			}
			else if( nIndex == 23 )
			{
				haveSkill[2, 0] = (int)def.protectData(0);
				haveSkill[2, 2] = (int)def.protectData(0);
			}
			else if( nIndex == 33 )
			{
				haveSkill[3, 0] = (int)def.protectData(0);
				haveSkill[3, 2] = (int)def.protectData(0);
				haveSkill[3, 9] = (int)def.protectData(0);
			}
		}

		// 처음 획득한 스킬만
		if ( bFirst && def.getProtectData(haveSkill[nType, nIndex2]) == 1 )
		{
			// Reached only on a level-up that makes the decoded level exactly 1, e.g. 0 to 1.
			// Later level-ups skip every unlock below.
			if ( nIndex == 1 )
			{
				haveSkill[0, 2] = (int)def.protectData(0);
			}
			
			if ( nIndex == 0 )
			{
				haveSkill[0, 1] = (int)def.protectData(0);
			}
			else if (nIndex == 3)
			{
				haveSkill[0, 4] = (int)def.protectData(0);
			}
			else if (nIndex == 4)
			{
				haveSkill[0, 5] = (int)def.protectData(0);
				haveSkill[0, 6] = (int)def.protectData(0);
			}
			else if (nIndex == 10)
			{
				haveSkill[1, 4] = (int)def.protectData(0);
			}
			else if (nIndex == 12)
			{
				haveSkill[1, 7] = (int)def.protectData(0);
				haveSkill[1, 8] = (int)def.protectData(0);
			}
			else if (nIndex == 14)
			{
				haveSkill[1, 5] = (int)def.protectData(0);
			}
			else if (nIndex == 15)
			{
				haveSkill[1, 6] = (int)def.protectData(0);
			}
			else if (nIndex == 17)
			{
				haveSkill[1, 9] = (int)def.protectData(0);
			}
			else if (nIndex == 20)
			{
				haveSkill[2, 4] = (int)def.protectData(0);
			}
			else if (nIndex == 22)
			{
				haveSkill[2, 6] = (int)def.protectData(0);
				haveSkill[2, 9] = (int)def.protectData(0);
			}
			else if (nIndex == 24)
			{
				haveSkill[2, 5] = (int)def.protectData(0);
			}
			else if (nIndex == 26)
			{
				haveSkill[2, 7] = (int)def.protectData(0);
				haveSkill[2, 8] = (int)def.protectData(0);
			}
			else if (nIndex == 30)
			{
				haveSkill[3, 4] = (int)def.protectData(0);
			}
			else if( nIndex == 31 )
			{
				// Opens 36, 37 and 38 only when 33 is available and acquired. Each is set only
				// while still negative, so existing levels are kept.
				if( def.getProtectData(haveSkill[3, 3]) >= 0 && ableNewSkill[3, 3] )
				{
					if( def.getProtectData(haveSkill[3, 6]) < 0 )
					{
						haveSkill[3, 6] = (int)def.protectData(0);
					}
				
					if( def.getProtectData(haveSkill[3, 7]) < 0 )
					{
						haveSkill[3, 7] = (int)def.protectData(0);
					}

					if( def.getProtectData(haveSkill[3, 8]) < 0 )
					{
						haveSkill[3, 8] = (int)def.protectData(0);
					}
				}
			}
			else if( nIndex == 32 )
			{
				// Sets 36, 37 and 38 to 0 whatever their current values. It opens 35 only when 34
				// is acquired and 35 is still locked.
				haveSkill[3, 6] = (int)def.protectData(0);
				haveSkill[3, 7] = (int)def.protectData(0);
				haveSkill[3, 8] = (int)def.protectData(0);

				if( def.getProtectData(haveSkill[3, 4]) >= 0 && ableNewSkill[3, 4] && def.getProtectData(haveSkill[3, 5]) < 0 )
				{
					haveSkill[3, 5] = (int)def.protectData(0);
				}
			}
			else if( nIndex == 34 )
			{
				// Opens 35 only when 32 is available and acquired and 35 is still locked.
				if( def.getProtectData(haveSkill[3, 2]) >= 0 && ableNewSkill[3, 2] && def.getProtectData(haveSkill[3, 5]) < 0 )
				{
					haveSkill[3, 5] = (int)def.protectData(0);
				}
			}
		}
		
		
		return bStone;
	}
	
	/// <summary>
	/// Returns the slot holding the skill id, or -1 when it is not equipped.
	/// </summary>
	public int getHaveEquipIndex(int nIndex)
	{
		int nResult = -1;
		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nIndex == nIndex)
			{
				nResult = i;
				break;
			}
		}
		
		return nResult;
	}
	
	public bool getHaveEquipItem(int nIndex)
	{
		bool bResult = false;
		
		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nIndex == nIndex)
			{
				bResult = true;
				break;
			}
		}
		
		return bResult;
	}

	/// <summary>
	/// Caches Skill.IsAbleIcon for all 40 ids; ArrangeEquipSkill refreshes it first.
	/// </summary>
	public void calculate_AbleSKill()
	{
		for (int i = 0; i < 40; i++)
		{
			ableSKill[i] = Skill.IsAbleIcon(i);
		}
	}
	
	/// <summary>
	/// True for a decoded level of 0 or more. Ids of 40 and above return false before the grid is
	/// read.
	/// </summary>
	public bool IsAbleKikoSKill(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		if (nIndex < 40)
		{
			if (def.getProtectData(haveSkill[nType, nIndex2]) >= 0)
			{
				return true;
			}
			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// True for a skill that is available (decoded 0) but has not gone through its first
	/// skillUpGrade.
	/// </summary>
	public bool IsAbleNewSkill(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		if (nIndex < 40)
		{
			// 있나확인
			if (def.getProtectData(haveSkill[nType, nIndex2]) == 0 && !ableNewSkill[nType, nIndex2])
			{
				return true;
			}
			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// Has no range check, so nIndex must be 0–39.
	/// </summary>
	public bool IsAbleSkill(int nIndex)
	{
		int nType = nIndex / 10;
		int nIndex2 = nIndex % 10;
		
		if (def.getProtectData(haveSkill[nType, nIndex2]) >= 0 && ableNewSkill[nType, nIndex2])
		{
			return true;
		}
		return false;
	}
	
	// 멀티스트링 짜르기
	public string[] getMultiString(string str, int w)
	{
		return str.Split('/');
	}
	
	// 스킬정보 화면 스킬 제거
	public void ScreenDeleteEquipSkill()
	{
		for (int i = 0; i < 7; i++)
		{
			if (pMyEquipSkill[i] != null)
			{
				pMyEquipSkill[i].destroy();
				pMyEquipSkill[i] = null;
			}
		}
	}

	/// <summary>
	/// Counts slots with level 0 or more; empty (-1) and locked (-2) slots are not counted.
	/// </summary>
	public int getEquipSkillCount()
	{
		int nCount = 0;

		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nLevel >= 0)
			{
				nCount++;
			}
		}

		return nCount;
	}

	// 스킬정보 화면에 스킬을 지우고 셋팅
	public void ArrangeEquipSkill()
	{
		calculate_AbleSKill();
		for (int i = 0; i < 7; i++)
		{
			if (pMyEquipSkill[i] != null)
			{
				pMyEquipSkill[i].destroynoStatic();
				pMyEquipSkill[i] = null;
			}
		}
		
		for (int i = 0; i < 7; i++)
		{
			if (equipSkill[i].nLevel >= 0)
			{
				if (pMyEquipSkill[i] == null)
				{
					pMyEquipSkill[i] = new Skill(equipSkill[i].nIndex, equipSkill[i].nLevel, true, equipSkill[i].nUpgrade, 0, false);
				}
			}
			else
			{
				
			}
		}
	}
	
	
	public int getMySkillListPos()
	{
		return nMySkillListPos;
	}
	
	public void setMySkillListPos(int nPos)
	{
		nMySkillListPos = nPos;
	}

	public void setStructureType(int nType)
	{
		m_nStructureType = nType;
	}

	public int getStructureType()
	{
		return m_nStructureType;
	}
	
	public bool IsTutoRial()
	{
		return bTutorial;
	}
	
	public bool IsNetworkTutoRial()
	{
		return bNetworkTutorial;
	}
	
	public int getTutorialCount()
	{
		return nTutorialImageCount;
	}
	
	public void IncrementTutorialCount()
	{
		nTutorialImageCount ++;
	}
	
	public void InitTutorialCount()
	{
		nTutorialImageCount = 0;
	}
	
	public void SetTutoRial(bool bTuto)
	{
		bTutorial = bTuto;
	}
	
	public void SetNetworkTutoRial(bool bTuto)
	{
		bNetworkTutorial = bTuto;
	}
	
	public void SetSkinIndex(int nIndex)
	{
		m_nSkinIndex = nIndex;
	}
	
	public int getSkinIndex()
	{
		return m_nSkinIndex;
	}
	
	public bool IsShopButtonChange()
	{
		return m_bShopButtonChange;
	}
	
	public void setShopButtonChange(bool bChange)
	{
		m_bShopButtonChange = bChange;
	}
	
	public bool IsShopSubMenuChange()
	{
		return m_bShopChangeSelectSubMenu;
	}
	
	public void setShopSubMenuChange(bool bChange)
	{
		m_bShopChangeSelectSubMenu = bChange;
	}
	
	public int getShopSelectSubMenu()
	{
		return m_nShopSelectSubMenu;
	}
	
	public void setShopSelectSubMenu(int nMenu)
	{
		m_nShopSelectSubMenu = nMenu;
	}
	
	public void InitAchieveButtonIndex()
	{
		m_nAchieveButtonIndex = -1;
	}
	
	public int getAchieveButtonIndex()
	{
		return m_nAchieveButtonIndex;
	}
	
	public void setAchieveButtonIndex(int nIndex)
	{
		m_nAchieveButtonIndex = nIndex;
	}
	
	
	/// <summary>
	/// Highest row-0 stage with a value above -1; it gives 0 after init.
	/// </summary>
	public int getLastClearStage()
	{
		int nResult = 0;
		
		for (int i = 64; i >= 0; i--)
		{
			if (stageClearValue[0, i] > -1)
			{
				nResult = i;
				return nResult;
			}
		}
		
		return nResult;
	}

	/// <summary>
	/// Highest row-0 stage with a value above 0; stage limits in getMaxSkillStage are compared with
	/// this.
	/// </summary>
	public int getLastClearStage2()
	{
		int nResult = 0;
		
		for (int i = 64; i >= 0; i--)
		{
			if (stageClearValue[0, 	i] > 0)
			{
				nResult = i;
				return nResult;
			}
		}
		
		return nResult;
	}

	public void InitAutoCasting()
	{
		m_bAutoCasting = false;
	}
	
	public bool IsAutoCasting()
	{
		return m_bAutoCasting;
	}
	
	public void setAutoCasting(bool bAutoCasting)
	{
		m_bAutoCasting = bAutoCasting;
	}
	
	public void ToggleAutoCasting()
	{
		if (IsAutoCasting())
		{
			setAutoCasting(false);
		}
		else
		{
			setAutoCasting(true);
		}
	}
	
	/// <summary>
	/// Rebuilds the list from ids 0–39, leaving out 7, 8 and 9, acquired skills only, and none that
	/// are equipped. canSkillList is created in init.
	/// </summary>
	public void ReArrangeSkillList()
	{
		canSkillList.Clear();
		for(int i=0; i<40; i++)
		{
			if(i != 7 &&  i != 8 &&  i != 9 &&  getAbelNew(i) && !getHaveEquipItem(i))
			{
				canSkillList.Add(i);
			}
		}
	}

	public void PrintSkillList()
	{
		for(int i=0; i<canSkillList.Count; i++)
		{
		}
	}
	
	public void InitMultiPlayBonus()
	{
		m_nMultiPlayBonus = 0;
	}
	
	/// <summary>
	/// A win adds 10 and a loss adds 5, capped at 100, e.g. 95 plus a win gives 100. The cap is
	/// what lets IsMultiPlayBonus's exact check for 100 be reached.
	/// </summary>
	public void IncrementMultiPlayBonus(bool bWin)
	{
		if (bWin)
		{
			m_nMultiPlayBonus += 10;
		}
		else
		{
			m_nMultiPlayBonus += 5;
		}
		
		if (m_nMultiPlayBonus > 100)
		{
			m_nMultiPlayBonus = 100;
		}
	}
	
	public int getNowMultiPlayBonus()
	{
		return m_nMultiPlayBonus;
	}
	
	public int getMaxMultiPlayBonus()
	{
		return 100;
	}
	
	public bool IsMultiPlayBonus()
	{
		if (m_nMultiPlayBonus == 100)
		{
			return true;
		}
		return false;
	}

	public int getMailCount()
	{
		return m_nMailCount;
	}
	
	public void setMailCount(int nMailCount)
	{
		m_nMailCount = nMailCount;
	}
	
	public int getMailMaxCount()
	{
		return 50;
	}

	public bool IsAttendance()
	{
		return m_bAttendance;
	}
	
	public void setAttendance(bool bAttendance)
	{
		m_bAttendance = bAttendance;
	}
	
	public bool IsReivewComplete()
	{
		return m_bReivewComplete;
	}
	
	public void setReivewComplete(bool bReivewComplete)
	{
		m_bReivewComplete = bReivewComplete;
	}
	
	
	public void setAiMode( bool bAreaNetAiMode )
	{
		bNetAiMode = bAreaNetAiMode;
	}

	public bool IsAiMode()
	{
		return bNetAiMode;
	}

	public bool IsSingleWin()
	{
		return m_bSingleWin;
	}
	
	public void setSingleWin(bool bSingleWin)
	{
		m_bSingleWin = bSingleWin;
	}
	
	public bool IsAdShow()
	{
		return m_bADShow;
	}
	
	public void setAdShow(bool bAdShow)
	{
		m_bADShow = bAdShow;
	}
	
	/// <summary>
	/// Counts 0–6; the seventh increment wraps back to 0.
	/// </summary>
	public void IncrementSuccessiveAttendance()
	{
		m_nSuccessiveAttendance ++;
		
		if (m_nSuccessiveAttendance >= 7)
		{
			m_nSuccessiveAttendance = 0;
		}
	}
	
	
	public void setWholeMyRanking(int nMyRanking)
	{
		m_nWholeMyRank = nMyRanking;
	}
	
	public int getWholeMyRanking()
	{
		return m_nWholeMyRank;
	}
	
	public void InitMailButtonIndex()
	{
		m_nMailButtonIndex = -1;
	}
	
	public int getMailButtonIndex()
	{
		return m_nMailButtonIndex;
	}
	
	public void setMailButtonIndex(int nIndex)
	{
		m_nMailButtonIndex = nIndex;
	}

    
   
    /// <summary>
    /// Order matters here: the StringBuilders, canSkillList and stageClearValue are set up first.
    /// InitHaveSkill(true) creates the EquipSKill objects every slot method needs, and clickPos
    /// exists before its x is set.
    /// </summary>
    public void init()
    {

		m_bTitleMove = false;

		m_bNewMail = false;

		m_nWholeMyRank = 1;
		m_bSendWholeRanking = false;
		
		setFirstGooglePlus(false);
		setGooglePlusSendStart(false);
		setGooglePlusLogin(false);

		InitMailButtonIndex();

		m_nAttendanceWeekDay = -1;
		m_nSuccessiveAttendance = 0;

		m_bServerAttendance = false;

		m_bADShow = true;
		m_bSingleWin = false;

		strErrMsg = new StringBuilder(string.Empty);
		strErrSubject = new StringBuilder(string.Empty);
		strRightString = new StringBuilder(string.Empty);

		m_bAILossSend = false;
		nTestSkillNewCount = 0;
		nTestMotionNewCount = 0;
		nGameObjectNewCount = 0;

		
		bNetAiMode = false;
		m_bIdInput = false;
		m_bInitServerData = false;
		
		m_bAttendance = false;
		m_bReivewComplete = false;
		
		m_nMailCount = 0;
		m_nMultiPlayBonus = 0;
		InitAutoCasting();
		
		canSkillList = new List<int> ();

		InitAchieveButtonIndex();
		
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 65; j++)
			{
				stageClearValue[i, j] = -1;
			}
		}
		// Stage 0 starts at 0, so stage 0 counts as reached, while getLastClearStage2 still finds
		// nothing above 0.
		stageClearValue[0, 0] = 0;
		
		m_bShopButtonChange = false;
		m_nShopSelectSubMenu = 0;
		m_bShopChangeSelectSubMenu = false;
		
		m_nSkinIndex = 0;
		
		bTutorial = false;
		bNetworkTutorial = false;
		
		nTutorialImageCount = 0;
		
		isLowMem = false;

		m_nStructureType = 0;

		nMySkillListPos = 0;
		
		myElroro = 0;
		myCash = 0;
		clickPos = new POS();
		selLevel = 0;

		
		// 기본스킬장착/강화/해금/스킬 정보입니다.
		InitHaveSkill(true);
		
		clickPos.x = -1;


		for (int i = 0; i < 7; i++)
		{
			pMyEquipSkill[i] = null;
		}

		// 기본스킬들
		for (int i = 0; i < 4; i++)
		{
			// The builder must be cleared each pass, because Append adds to the previous name; the
			// names are "skill0" to "skill3".
			strScriptNameClear();
			strLoadScript.Append("skill").Append(i);
			
			LoadScript loadScript = new LoadScript(strLoadScript.ToString());
			int length = loadScript.length;
			skillIdx[i] = new int[length];
			
			for (int j = 0; j < length; j++)
			{
				// Each record is positioned with goOffset. The getByte1 result is dropped and only
				// getByte2 is stored.
				loadScript.goOffset(j);
				
				loadScript.getByte1();
				skillIdx[i][j] = (int)loadScript.getByte2();
			}
			if (loadScript != null)
			{
				loadScript.close(); loadScript = null;
			}
		}


		//.txt/룰정보
		
		LoadScript loadScript2 = new LoadScript("rule");
		// Records 0–5 set static delays and stone intervals on Creature and Stage; any further
		// records are read and discarded.
		for (int i = 0; i < loadScript2.length; i++)
		{
			loadScript2.goOffset(i);
			
			switch (i)
			{
				case 0:
					Creature.ATTACK_DELAY = loadScript2.getInt();
					break;
				case 1:
					Creature.SIEGE_DELAY = loadScript2.getInt();
					break;
				case 2:
					Stage.INTERVAL_POPSTONE_IN_GROUND = loadScript2.getInt();
					break;
				case 3:
					Stage.INTERVAL_POPSTONE_IN_CENTER = loadScript2.getInt();
					break;
				case 4:
					Stage.INTERVAL_POPSTONE_LEVEL = loadScript2.getInt();
					break;
				case 5:
					Stage.HP_LEVEL = loadScript2.getInt();
					// The value read is replaced by 0 right away, so Stage.HP_LEVEL ends as 0
					// whatever the script holds.
					Stage.HP_LEVEL = 0;
					break;
				default:
					loadScript2.getInt();
					break;
			}
		}
		
		if (loadScript2 != null)
		{
			loadScript2.close(); loadScript2 = null;	
		}
    }
}
