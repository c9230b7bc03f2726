/*
 * A single shared holder for match data, created on first access to getInstance under a lock. It
 * stores stage counters, a local and a network timer, both players' IDs, RP, structure kind and
 * HP, the opponent's record, and each side's equipment as 21 ints. The equipment is packed as 7
 * slots of three values (skill index, level, upgrade), with slot i at entries 3i to 3i+2.
 * getRewardGold turns the opponent's RP into a gold amount by fixed tiers.
 */
using UnityEngine;

public class StageInfo
{
	private StageInfo()
	{
		Init();
	}

	public static StageInfo getInstance
	{
		get
		{
			// The lock ensures only one instance is created even if several threads ask at once;
			// every later access still takes the lock.
			lock (syncRoot)
			{
				if (instance == null)
				{
					instance = new StageInfo();
				}
				return instance;
			}
		}
	}

	/// <summary>
	/// Rebuilds nMyEquipItem from DataInfo's 7 slots. A slot with a negative level is written as
	/// -1, 0, 0; slot 2, for example, fills entries 6, 7 and 8.
	/// </summary>
	public void MyEquipByteArrange()
	{
		int nIndex = 0;
		for (int i = 0; i < 7; i++)
		{
			if (DataInfo.getInstance.getEquipSkillLevel(i) >= 0)
			{
				nMyEquipItem[nIndex] = DataInfo.getInstance.getEquipSkillIndex(i);
				nIndex++;
				nMyEquipItem[nIndex] = DataInfo.getInstance.getEquipSkillLevel(i);
				nIndex++;
				nMyEquipItem[nIndex] = DataInfo.getInstance.getEquipSkillUpgrade(i);
				nIndex++;
			}
			else
			{
				nMyEquipItem[nIndex] = -1;
				nIndex++;
				nMyEquipItem[nIndex] = 0;
				nIndex++;
				nMyEquipItem[nIndex] = 0;
				nIndex++;
			}
		}
	}

	/// <summary>
	/// Returns the array itself, so a later MyEquipByteArrange changes what the caller holds.
	/// </summary>
	public int[] getMyEquipByteArray()
	{
		return nMyEquipItem;
	}

	/// <summary>
	/// Copies exactly 21 entries. A shorter array throws IndexOutOfRangeException, and entries past
	/// 21 are ignored.
	/// </summary>
	public void setOtherEquipByteArrage(int[] nOtherEquip)
	{
		for (int i = 0; i < 21; i++)
		{
			nOtherEquipItem[i] = nOtherEquip[i];
		}
	}

	public int[] getOtherEquipByteArray()
	{
		return nOtherEquipItem;
	}

	/// <summary>
	/// Reads slot i's third value in the three-per-slot layout, so i must be 0 to 6.
	/// </summary>
	public int getOtherEquipSkillUpgrade(int i)
	{
		return nOtherEquipItem[i * 3 + 2];
	}

	public int getOtherEquipSkillIndex(int i)
	{
		return nOtherEquipItem[i * 3];
	}

	public int getOtherEquipSkillLevel(int i)
	{
		return nOtherEquipItem[i * 3 + 1];
	}

	public void SetMyStructrueKind(int nStructureKind)
	{
		m_nMyStructureKind = nStructureKind;
	}

	public void SetOtherStructrueKind(int nStructureKind)
	{
		m_nOtherStructureKind = nStructureKind;
	}

	public void SetMyHP(int nHP)
	{
		m_nMyHP = nHP;
	}

	public void SetOtherHP(int nHP)
	{
		m_nOtherHP = nHP;
	}

	public int getOtherHP()
	{
		return m_nOtherHP;
	}

	public int getMyHP()
	{
		return m_nMyHP;
	}

	public int getMyStructureKind()
	{
		return m_nMyStructureKind;
	}

	public int getOtherStructureKind()
	{
		return m_nOtherStructureKind;
	}

	public void SetOtherWin(int nOtherWinCount)
	{
		m_nOtherWinCount = nOtherWinCount;
	}

	public void SetOtherLoss(int nOtherLossCount)
	{
		m_nOtherLossCount = nOtherLossCount;
	}

	public void SetOtherElroro(int nMana)
	{
		m_nOtherElroro = nMana;
	}

	public int getOtherElroro()
	{
		return m_nOtherElroro;
	}

	public int getOtherWinCount()
	{
		return m_nOtherWinCount;
	}

	public int getOtherLossCount()
	{
		return m_nOtherLossCount;
	}

	public void SetOtherID(string str)
	{
		m_strOtherID = TextFile.getStringUTF8(str);
	}

	public string getOtherID()
	{
		return m_strOtherID;
	}

	public void SetMyID(string str)
	{
		m_strID = TextFile.getStringUTF8(str);
	}

	public string getMyID()
	{
		return m_strID;
	}

	public void SetOtherPID(string str)
	{
		m_strOtherPID = str;
	}

	public string getOtherPID()
	{
		return m_strOtherPID;
	}

	public void SetMyPID(string str)
	{
		m_strPID = str;
	}

	public string getMyPID()
	{
		return m_strPID;
	}

	/// <summary>
	/// Also copies the value into MainApp.my.RP.
	/// </summary>
	public void SetMyRP(int nRP)
	{
		m_nMyRP = nRP;
		MainApp.my.RP = nRP;
	}

	public void SetOtherRP(int nRP)
	{
		m_nOtherRP = nRP;
	}

	/// <summary>
	/// Returns zero for a loss. For a win each tier's upper bound is exclusive: opponent RP 49
	/// gives 20, 50 gives 30, 420 gives 80, and 5000 or more gives 500.
	/// </summary>
	public int getRewardGold(bool bWin = true)
	{
		int nGold = 0;
		if (bWin)
		{
			if (m_nOtherRP < 50)
			{
				nGold = 20;
			}
			else if (m_nOtherRP < 150)
			{
				nGold = 30;
			}
			else if (m_nOtherRP < 300)
			{
				nGold = 50;
			}
			else if (m_nOtherRP < 500)
			{
				nGold = 80;
			}
			else if (m_nOtherRP < 800)
			{
				nGold = 120;
			}
			else if (m_nOtherRP < 1400)
			{
				nGold = 170;
			}
			else if (m_nOtherRP < 2300)
			{
				nGold = 230;
			}
			else if (m_nOtherRP < 3200)
			{
				nGold = 300;
			}
			else if (m_nOtherRP < 5000)
			{
				nGold = 380;
			}
			else
			{
				nGold = 500;
			}

		}
		return nGold;
	}

	public int getMyRP()
	{
		return m_nMyRP;
	}

	public int getOtherRP()
	{
		return m_nOtherRP;
	}

	/// <summary>
	/// Resets stages, timers, IDs and RP, and sets m_NetAiTime back to 2. Structure kinds, HP,
	/// m_nOtherElroro and both equipment arrays keep their values.
	/// </summary>
	public void Init()
	{
		m_nStage = 1;
		m_nNowStage = 1;
		m_nMaxStage = 10;
		m_NowTime = 0f;
		m_strID = string.Empty;
		m_strOtherID = string.Empty;
		m_strPID = string.Empty;
		m_strOtherPID = string.Empty;
		m_nOtherWinCount = 0;
		m_nOtherLossCount = 0;
		m_NetNowTime = 0f;
		m_NetAiTime = 2f;
		m_nMyRP = 0;
		m_nOtherRP = 0;
	}

	public void InitNowTime()
	{
		m_NowTime = 0f;
	}

	public void AddNowTime(float nTime)
	{
		m_NowTime += nTime;
	}

	public float GetNowTime()
	{
		return m_NowTime;
	}

	/// <summary>
	/// Indexes def.singleAiTime by m_nNowStage - 1, so stage 1 reads entry 0 and m_nNowStage must
	/// be at least 1. An entry of exactly 0.2 is replaced by 0.3.
	/// </summary>
	public float GetAiTime()
	{
		float nTime = def.singleAiTime[m_nNowStage - 1];
		if (nTime == 0.2f)
		{
			nTime = 0.3f;
		}
		return nTime;
	}

	public void InitNetNowTime()
	{
		m_NetNowTime = 0f;
	}

	public void AddNetNowTime(float nTime)
	{
		m_NetNowTime += nTime;
	}

	public float GetNetNowTime()
	{
		return m_NetNowTime;
	}

	public float GetNetAiTime()
	{
		return m_NetAiTime;
	}

	public void SetNetAiTime(float nNetAiTime)
	{
		m_NetAiTime = nNetAiTime;
	}

	/// <summary>
	/// Stops at m_nMaxStage (10 after Init) instead of growing past it.
	/// </summary>
	public void IncrementStage()
	{
		m_nStage++;
		if (m_nStage > m_nMaxStage)
		{
			m_nStage = m_nMaxStage;
		}
	}

	public int GetStage()
	{
		return m_nStage;
	}

	/// <summary>
	/// Unlike SetNowStage, this stores the value without clamping.
	/// </summary>
	public void SetStage(int nStage)
	{
		m_nStage = nStage;
	}

	public int GetNowStage()
	{
		return m_nNowStage;
	}

	/// <summary>
	/// Clamps only the upper end; values below 1 are stored as given.
	/// </summary>
	public void SetNowStage(int nStage)
	{
		if (nStage > m_nMaxStage)
		{
			nStage = m_nMaxStage;
		}
		m_nNowStage = nStage;
	}

	private static StageInfo instance = null;
	private static object syncRoot = new object();
	private int m_nStage;
	private int m_nNowStage;
	private int m_nMaxStage;
	private float m_NowTime;
	private float m_NetNowTime;
	private float m_NetAiTime;
	public string m_strPID;
	public string m_strOtherPID;
	public string m_strID;
	public string m_strOtherID;
	public int m_nOtherWinCount;
	public int m_nOtherLossCount;
	public int m_nOtherElroro;
	public int m_nMyRP;
	public int m_nOtherRP;
	public int m_nMyStructureKind;
	public int m_nMyHP;
	public int m_nOtherStructureKind;
	public int m_nOtherHP;
	public int[] nMyEquipItem = new int[21];
	public int[] nOtherEquipItem = new int[21];    
}
