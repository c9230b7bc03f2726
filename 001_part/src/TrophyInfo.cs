/*
 * Singleton holding trophy progress for the player and an opponent, plus a list of received mail.
 * Nine-slot arrays record a completion state per quest type: m_nComplete for the player,
 * m_nEnemyComplete for the opponent, and m_nComplete2 as a byte copy rebuilt by getComplete2. Four
 * counters feed fixed thresholds, such as 1000 multi games, 50 for m_nMagicDieCount or 80 for
 * m_nUnitEnemyDieCount. InitCount clears the three per-game counters, while init also clears the
 * multi-game count and the player's completion slots.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trophy info.
/// </summary>
public class TrophyInfo
{
    public int m_nMultiGameCount;
    public int m_nMagicDieCount;
    public int m_nUnitCreateCount;
    public int m_nUnitEnemyDieCount;

    /// <summary>
    /// The mail accessors index this list by position, not by each Mail's m_nOrder value.
    /// </summary>
    public List<Mail> m_pMailList = new List<Mail>();

    public int[] m_nComplete = new int[9];              //QUEST_TYPE
    public int[] m_nEnemyComplete = new int[9];         //QUEST_TYPE
    
    public byte[] m_nComplete2 = new byte[9];           //QUEST_TYPE db에 저장하기 위해서.

    public      TrophyInfo() {	init(); }
	private     static TrophyInfo instance = null;
	private	    static object syncRoot = new object();
    
    public int getMailCount()
    {
        return m_pMailList.Count;
    }

    public void AddMail(int nOrder, string strContent, int nKind, int nCount)
    {
        m_pMailList.Add(new Mail(nOrder, strContent, nKind, nCount));
    }

    public void RemoveMail(int nOrder)
    {
        // A position at or past the end is ignored. Removing an entry shifts later mails down by
        // one, so positions a caller still holds then point at different mail.
        if (nOrder < m_pMailList.Count)
        {
            m_pMailList.Remove(m_pMailList[nOrder]);
        }
    }

    public void AllCrearMail()
    {
        m_pMailList.Clear();
    }

    public int getMailKind(int nOrder)
    {
        // A position past the end yields 0, the same value as the trophy kind on Mail.
        int nKind = 0;

        if (nOrder < m_pMailList.Count)
        {
            nKind = m_pMailList[nOrder].getKind();
        }
        return nKind;
    }

    public int getMailCount(int nOrder)
    {
        int nCount = 0;

        if (nOrder < m_pMailList.Count)
        {
            nCount = m_pMailList[nOrder].getCount();
        }
        return nCount;
    }

    public string getMailContent(int nOrder)
    {
        if (nOrder < m_pMailList.Count)
        {
            return m_pMailList[nOrder].getContent();
        }
        // A position past the end yields an empty string instead of throwing.
        return string.Empty;
    }	

	/// <summary>
	/// The null check runs inside the lock, so concurrent first calls still create just one
	/// instance.
	/// </summary>
	public static TrophyInfo getInstance
	{
		get
		{
            //	Just ONE Thread can request LOCK in a time
            lock (syncRoot)
            {
                //	Check Instance
                if (instance == null)
                {
                    instance = new TrophyInfo();
                }
            }
			return	instance;
		}
	}

    // 트로피 완료값 전송.
    public int[] getComplete()
    {
        return m_nComplete;
    }

    public byte[] getComplete2()
    {
        // Each call rebuilds the byte copy from m_nComplete; the cast keeps only the low 8 bits,
        // so a state stays exact only within 0..255.
        for (int i = 0; i < 9; i++)
        {
            m_nComplete2[i] = (byte)m_nComplete[i];
        }
        return m_nComplete2;
    }

    /// <summary>
    /// Returns true only when all nine trophies are complete (claimed ones included).
    /// </summary>
    public bool IsWholeTrophyComplete()
    {
        for (int i = 0; i < 9; i++)
        {
            // Any nonzero state counts as complete; only 0 means not done.
            if (m_nComplete[i] == 0)
            {
                return false;
            }
        }
        return true;
    }

    public void setEnemyComplete(byte[] nEnemyComplete)
    {
        // Copies the first nine entries; a shorter array throws IndexOutOfRangeException.
        for (int i = 0; i < 9; i++)
        {
            m_nEnemyComplete[i] = nEnemyComplete[i];
        }
    }

    // 1명의 상대 트로피 정보
    public void setEnemyComplete(int nIndex, int nComplete)
    {
        m_nEnemyComplete[nIndex] = nComplete;
    }

    public int getEnemyComplete(int nIndex)
    {
        return m_nEnemyComplete[nIndex];
    }

    public void InitEnemyComplete()
    {
        for (int i = 0; i < 9; i++)
        {
            m_nEnemyComplete[i] = 0;
        }
    }

    public void setComplete(def.NETQUEST_TYPE nIndex, int nComplete = 1)
    {
        // A value of 1 is written only into a slot still at 0, so a higher state is not lowered
        // back to 1. Any other value, including 0, overwrites. Example: with a slot at 2,
        // setComplete(t) keeps 2 and setComplete(t, 0) clears it.
        if (nComplete == 1)
        {
            if (m_nComplete[(int)nIndex] == 0)
            {
                m_nComplete[(int)nIndex] = nComplete;
            }
        }
        else
        {
            m_nComplete[(int)nIndex] = nComplete;
        }
    }

    public int getComplete(def.NETQUEST_TYPE nIndex)
    {
        return m_nComplete[(int)nIndex];
    }

    // 멀티1000판을 하면 quest(quest_type = 0)1번 완료상태.
    public bool IncrementMultiGameCount()
    {
        // The counter stops at 1000, and the method returns true whenever it equals 1000. Example:
        // 999 becomes 1000 and returns true; the next call stays at 1000 and returns true again.
        if (m_nMultiGameCount < 1000)
        {
            m_nMultiGameCount++;
        }

        bool bComplete = false;

        if (m_nMultiGameCount == 1000)
        {
            m_nMultiGameCount = 1000;

            bComplete = true;
        }

        return bComplete;
    }

    public void IncrementMagicDieCount()
    {
        m_nMagicDieCount++;
    }

    public void IncrementUnitCreateCount()
    {
        m_nUnitCreateCount++;
    }

    public void IncrementUnitEnemyDieCount()
    {
        m_nUnitEnemyDieCount++;
    }

    public bool IsMagicDieComplete()
    {
        bool bComplete = false;

        if (m_nMagicDieCount >= 50)
        {
            bComplete = true;
        }

        return bComplete;
    }

    public bool IsUnitCreateCount()
    {
        bool bComplete = false;

        // True for at most five creations, including none at all.
        if (m_nUnitCreateCount <= 5)
        {
            bComplete = true;
        }

        return bComplete;
    }

    public bool IsUnitEnemyDieCount()
    {
        bool bComplete = false;

        if (m_nUnitEnemyDieCount >= 80)
        {
            bComplete = true;
        }

        return bComplete;
    }

    public bool IsUnitNotCreate()
    {
        bool bComplete = false;

        if (m_nUnitCreateCount == 0)
        {
            bComplete = true;
        }

        return bComplete;
    }

    /// <summary>
    /// Clears the three per-game counters only; m_nMultiGameCount and the completion slots stay.
    /// </summary>
    public void InitCount()
    {
        m_nMagicDieCount = 0;
        m_nUnitCreateCount = 0;
        m_nUnitEnemyDieCount = 0;
    }

    /// <summary>
    /// Leaves m_nEnemyComplete, m_nComplete2 and the mail list untouched; InitEnemyComplete and
    /// AllCrearMail clear the first and last of those.
    /// </summary>
    public void init() 
    {
        m_nMagicDieCount = 0;
        m_nUnitCreateCount = 0;
        m_nUnitEnemyDieCount = 0;

        m_nMultiGameCount = 0;	

        for (int i = 0; i < 9; i++)
        {
            m_nComplete[i] = 0;
        }
    }
}
