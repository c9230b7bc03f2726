/*
 * Lazily created singleton tracking ten leveled quests, thirty puzzle flags and a previous-rank
 * cash table. Each quest has a counter, a level from 0 to 2 in m_nQuestLevel and a target taken
 * from defText.nQuest[quest, level]. The quest indexes are 0 attendance streak, 1 wins, 2 win
 * streak, 3 goblin units, 4 thunder bolts, 5 enemy unit deaths, 6 unit creations, 7 enemy castles,
 * 8 structures and 9 gold. Increment and Check methods compare a counter with its target; when
 * AchievementInfo reports the same level for that quest, they flag completion at the current
 * level, then raise the level and target.
 */
using UnityEngine;


public class puzzleInfo
{
    public int nPrevRank;

    /// <summary>
    /// Both tables have MAX_REWARD (12) entries, so one index in 0..11 is valid for either.
    /// </summary>
    public int[] nRpData = new int[12] { 1050, 1100, 1150, 1300, 1500, 1700, 2000, 2500, 3000, 3500, 4000, 5000 };
    public int[] nRewardStone = new int[12] { 150, 170, 200, 250, 300, 350, 400, 500, 600, 700, 800, 1000 };
    public const int MAX_REWARD = 12;
    public const int MAX_QUEST = 10;
    public const int MAX_PUZZLE = 30;


    /// <summary>
    /// Indexed [level, quest]: the row 0..2 is the level at which completion was reached and the
    /// column 0..9 is the quest. A flag set at one level stays set after the level rises.
    /// </summary>
    public bool[,] bQuestComplete = new bool[3, MAX_QUEST];

    public int m_nLimitMax;


    /// <summary>
    /// One flag per puzzle slot. IsPuzzle checks the index range; setPuzzle does not.
    /// </summary>
    private bool[] m_bPuzzle = new bool[MAX_PUZZLE];

    /// <summary>
    /// Current level of each quest. The methods here only step it from 0 to 1 and from 1 to 2, so
    /// it also serves as a row of bQuestComplete and a column of defText.nQuest.
    /// </summary>
    public int[] m_nQuestLevel = new int[MAX_QUEST];

    //0 출석체크 한 일 수
    public bool m_bAttendance;
    public int m_nSuccessiveAttendance;

    public int m_nThunderBolt;

    public int m_nWinCount;

    public int m_nSuccessiveWinCount;

    public int m_nUnitCreateCount;

    public int m_nStructureCreateCount;

    public int m_nEnemyUnitDieCount;

    public int m_nGoblinUnitCreateCount;

    public int m_nGoldCount;

    public int m_nEnemyCastleDestroyCount;

    /// <summary>
    /// Current target of each counter. It is reloaded from defText.nQuest whenever that quest's
    /// level rises, and init loads the level-0 column.
    /// </summary>
    public int m_nMaxSuccessiveAttendance;
    public int m_nMaxThunderBolt;
    public int m_nMaxWinCount;
    public int m_nMaxSuccessiveWinCount;
    public int m_nMaxUnitCreateCount;
    public int m_nMaxStructureCreateCount;
    public int m_nMaxEnemyUnitDieCount;
    public int m_nMaxGoblinUnitCreateCount;
    public int m_nMaxGoldCount;
    public int m_nMaxEnemyCastleDestroyCount;


    public puzzleInfo()
    { 
        init(); 
    }


    private static object syncRoot = new object();
    

    private static puzzleInfo instance = null;

    /// <summary>
    /// The null check runs inside the lock, so concurrent first calls build a single instance.
    /// </summary>
    public static puzzleInfo getInstance
    {
        get
        {
            //	Just ONE Thread can request LOCK in a time
            lock (syncRoot)
            {
                //	Check Instance
                if (instance == null)
                {
                    instance = new puzzleInfo();
                }
            }
            return instance;
        }
    }

    public int getPuzzleCount()
    {
        // Counts the set flags among all MAX_PUZZLE slots, so the result lies in 0..30.
        int nCount = 0;

        for (int i = 0; i < MAX_PUZZLE; i++)
        {
            if (m_bPuzzle[i])
            {
                nCount++;
            }
        }

        return nCount;
    }

    public int getMaxSuccessiveAttendance(int nLevel)
    {
        // Levels above 2 are clamped to 2, and 0, 1 and 2 each read defText.nQuest[0, nLevel]. The
        // default 3 therefore comes back only for a negative level. Example: nLevel 5 becomes 2
        // and returns defText.nQuest[0, 2]; nLevel -1 matches no case and returns 3.
        int nCount = 3;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[0, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[0, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[0, nLevel];
                break;
        }
        return nCount;
    }

    /// <summary>
    /// Returns the stored target for quest 0's current level, unlike the overload above, which
    /// reads defText for any level asked.
    /// </summary>
    public int getMaxSuccessiveAttendance()
    {
        return m_nMaxSuccessiveAttendance;
    }

    public int getMaxThunderBolt(int nLevel)
    {
        // Same scheme for quest 4; the fallback 3 applies only to a negative level.
        int nCount = 3;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[4, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[4, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[4, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxThunderBolt()
    {
        return m_nMaxThunderBolt;
    }

    public int getMaxWinCount(int nLevel)
    {
        // Quest 1 targets; the fallback MAX_QUEST, which is 10, comes back only for a negative
        // level.
        int nCount = MAX_QUEST;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[1, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[1, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[1, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxWinCount()
    {
        return m_nMaxWinCount;
    }

    public int getMaxSuccessiveWinCount(int nLevel)
    {
        // Quest 2 targets; the fallback 3 is reached only for a negative level.
        int nCount = 3;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[2, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[2, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[2, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxSuccessiveWinCount()
    {
        return m_nMaxSuccessiveWinCount;
    }

    public int getMaxUnitCreateCount(int nLevel)
    {
        // Quest 6 targets; the fallback 100 is reached only for a negative level.
        int nCount = 100;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[6, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[6, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[6, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxUnitCreateCount()
    {
        return m_nMaxUnitCreateCount;
    }

    public int getMaxStructureCreateCount(int nLevel)
    {
        // Quest 8 targets; the fallback 100 is reached only for a negative level.
        int nCount = 100;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[8, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[8, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[8, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxStructureCreateCount()
    {
        return m_nMaxStructureCreateCount;
    }

    public int getMaxEnemyUnitDieCount(int nLevel)
    {
        // Quest 5 targets; the fallback 100 is reached only for a negative level.
        int nCount = 100;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[5, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[5, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[5, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxEnemyUnitDieCount()
    {
        return m_nMaxEnemyUnitDieCount;
    }

    public int getMaxGoblinUnitCreateCount(int nLevel)
    {
        // Quest 3 targets; the fallback 200 is reached only for a negative level.
        int nCount = 200;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[3, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[3, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[3, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxGoldCount(int nLevel)
    {
        // Quest 9 targets; the fallback 500 is reached only for a negative level.
        int nCount = 500;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[9, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[9, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[9, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxEnemyCastleDestroyCount(int nLevel)
    {
        // Quest 7 targets; the fallback MAX_QUEST (10) is reached only for a negative level.
        int nCount = MAX_QUEST;
        if (nLevel > 2) nLevel = 2;
        switch (nLevel)
        {
            case 0:
                nCount = defText.nQuest[7, nLevel];
                break;
            case 1:
                nCount = defText.nQuest[7, nLevel];
                break;
            case 2:
                nCount = defText.nQuest[7, nLevel];
                break;
        }
        return nCount;
    }

    public int getMaxGoblinUnitCreateCount()
    {
        return m_nMaxGoblinUnitCreateCount;
    }

    public int getMaxGoldCount()
    {
        return m_nMaxGoldCount;
    }

    public int getMaxEnemyCastleDestroyCount()
    {
        return m_nMaxEnemyCastleDestroyCount;
    }


    public int getSuccessiveAttendance()
    {
        return m_nSuccessiveAttendance;
    }

    public int getThunderBolt()
    {
        return m_nThunderBolt;
    }

    public int getWinCount()
    {
        return m_nWinCount;
    }

    public int getSuccessiveWinCount()
    {
        return m_nSuccessiveWinCount;
    }

    public int getUnitCreateCount()
    {
        return m_nUnitCreateCount;
    }

    public int getStructureCreateCount()
    {
        return m_nStructureCreateCount;
    }

    public int getEnemyUnitDieCount()
    {
        return m_nEnemyUnitDieCount;
    }

    public int getGoblinUnitCreateCount()
    {
        return m_nGoblinUnitCreateCount;
    }

    public int getGoldCount()
    {
        return m_nGoldCount;
    }

    public int getEnemyCastleDestroyCount()
    {
        return m_nEnemyCastleDestroyCount;
    }

    public void setQuestComplete(int nIndex, bool bComplete = true)
    {
        // Writes at the quest's current level, so it must run before m_nQuestLevel is raised. That
        // is why each Increment method sets the flag first and steps the level afterwards.
        bQuestComplete[m_nQuestLevel[nIndex], nIndex] = bComplete;
    }

    public bool IsQuestComplete(int nIndex, int nLevel)
    {
        // Only levels above 2 are clamped. A negative nLevel, or an nIndex outside 0..9, throws
        // IndexOutOfRangeException.
        if (nLevel > 2) nLevel = 2;
        return bQuestComplete[nLevel, nIndex];
    }

    public bool IsQuestComplete(int nIndex)
    {
        // Reads the flag at the current level, so right after a level-up it reports the new
        // level's flag. Example: quest 1 completes at level 0, setting [0, 1], and its level
        // becomes 1; this call then reads [1, 1], which is false.
        return bQuestComplete[m_nQuestLevel[nIndex], nIndex];
    }

    public bool IsWholeQuestComplete()
    {
        for (int i = 0; i < MAX_QUEST; i++)
        {
            // Uses AchievementInfo's level for each quest rather than m_nQuestLevel.
            int nLevel = AchievementInfo.getInstance.pAchievement[i].getLevel();
            bool bComplete = puzzleInfo.getInstance.IsQuestComplete(i, nLevel);
            // Returns true as soon as one quest below level 3 has its flag set at that level, and
            // false only when none does. For level 3 the call above still runs, but
            // IsQuestComplete clamps the level to 2 before indexing.
            if (nLevel < 3)//3은 최고 레벨
            {
                if (bComplete == true)
                {
                    return true;
                }
            }

        }

        return false;
    }

    public int getQuestCompleteIndex()
    {
        // Returns the first quest whose flag is set at its current level. When none is set it also
        // returns 0, the same value as when quest 0 is the first match.
        int nIndex = 0;
        for (int i = 0; i < MAX_QUEST; i++)
        {
            if (bQuestComplete[m_nQuestLevel[i], i])
            {
                nIndex = i;
                return nIndex;
            }
        }

        return nIndex;
    }

    public void IncrementSuccessiveAttendance()
    {
        m_nSuccessiveAttendance++;

        // Completes only when the streak meets the target and AchievementInfo has reached the same
        // level for quest 0. While the achievement lags, attendance keeps counting but nothing is
        // flagged.
        if (m_nSuccessiveAttendance >= m_nMaxSuccessiveAttendance
            && AchievementInfo.getInstance.pAchievement[0].getLevel() == m_nQuestLevel[0])
        {
            // Goes through the singleton rather than this object, and must run before the level
            // step below because setQuestComplete writes at the current level.
            puzzleInfo.getInstance.setQuestComplete(0, true);
            
            // Levels 0 and 1 step up and load the next target. At level 2 the flag can be set
            // again but the level and target stay. Example: at level 0 with the streak at its
            // target, this sets [0, 0], raises the level to 1 and loads defText.nQuest[0, 1]; the
            // streak itself is not reset.
            switch (m_nQuestLevel[0])
            {
                case 0:
                    m_nQuestLevel[0]++;
                    m_nMaxSuccessiveAttendance = defText.nQuest[0, m_nQuestLevel[0]];
                    break;
                case 1:
                    m_nQuestLevel[0]++;
                    m_nMaxSuccessiveAttendance = defText.nQuest[0, m_nQuestLevel[0]];
                    break;
            }
        }
    }

    // Login 이후 한번만 초기화
    public void InitSuccessiveAttendance()
    {
        // Only the streak is cleared; the level, target and completion flags are kept.
        m_nSuccessiveAttendance = 0;
    }

    public int getAcLevel(int nIndex)
    {
        int nLevel = 0;

        // An out-of-range index returns 0, the same as a quest at level 0.
        if (nIndex >= 0 && nIndex < MAX_QUEST)
        {
            nLevel = m_nQuestLevel[nIndex];
        }

        return nLevel;
    }
    
    public void InitSuccessiveWinCount()
    {
        // Clears only the streak counter, so the next streak is measured against the current
        // level's target.
        m_nSuccessiveWinCount = 0;
    }

    public void IncrementSuccessiveWinCount()
    {
        m_nSuccessiveWinCount++;

        // Same gate as the attendance streak, for quest 2: the counter is at its target and
        // AchievementInfo's level equals m_nQuestLevel[2].
        if (m_nSuccessiveWinCount >= m_nMaxSuccessiveWinCount 
            && AchievementInfo.getInstance.pAchievement[2].getLevel() == m_nQuestLevel[2])
        {
            puzzleInfo.getInstance.setQuestComplete(2, true);

            switch (m_nQuestLevel[2])
            {
                case 0:
                    m_nQuestLevel[2]++;
                    m_nMaxSuccessiveWinCount = defText.nQuest[2, m_nQuestLevel[2]];
                    break;
                case 1:
                    m_nQuestLevel[2]++;
                    m_nMaxSuccessiveWinCount = defText.nQuest[2, m_nQuestLevel[2]];
                    break;
            }
        }
    }

    public void SetWinCount(int nWin)
    {
        // Sets the absolute win total, then runs the same completion check IncrementWinCount makes
        // after its increment.
        m_nWinCount = nWin;

        CheckWinCount();
    }

    public void CheckWinCount()
    {
        // At most one level step per call. A total already past several targets advances one
        // level, and the next step needs another call after AchievementInfo has caught up.
        if (m_nWinCount >= m_nMaxWinCount
            && AchievementInfo.getInstance.pAchievement[1].getLevel() == m_nQuestLevel[1])
        {
            puzzleInfo.getInstance.setQuestComplete(1, true);

            switch (m_nQuestLevel[1])
            {
                case 0:
                    m_nQuestLevel[1]++;
                    m_nMaxWinCount = defText.nQuest[1, m_nQuestLevel[1]];
                    break;
                case 1:
                    m_nQuestLevel[1]++;
                    m_nMaxWinCount = defText.nQuest[1, m_nQuestLevel[1]];
                    break;
            }
        }
    }



    public void IncrementWinCount()
    {
        // The win count is not reset on a level-up, so wins beyond one target count toward the
        // next target.
        m_nWinCount++;
        
        if (m_nWinCount >= m_nMaxWinCount 
            && AchievementInfo.getInstance.pAchievement[1].getLevel() == m_nQuestLevel[1])
        {
            puzzleInfo.getInstance.setQuestComplete(1, true);

            switch (m_nQuestLevel[1])
            {
                case 0:
                    m_nQuestLevel[1]++;
                    m_nMaxWinCount = defText.nQuest[1, m_nQuestLevel[1]];
                    break;
                case 1:
                    m_nQuestLevel[1]++;
                    m_nMaxWinCount = defText.nQuest[1, m_nQuestLevel[1]];
                    break;
            }
        }
    }

    public void IncrementGoblinUnitCreateCount()
    {
        m_nGoblinUnitCreateCount++;

        // Quest 3 follows the same gate and single level step. InitGoblinUnitCreate clears only
        // this counter and keeps the reached level.
        if (m_nGoblinUnitCreateCount >= m_nMaxGoblinUnitCreateCount
            && AchievementInfo.getInstance.pAchievement[3].getLevel() == m_nQuestLevel[3])
        {
            puzzleInfo.getInstance.setQuestComplete(3, true);

            switch (m_nQuestLevel[3])
            {
                case 0:
                    m_nQuestLevel[3]++;
                    m_nMaxGoblinUnitCreateCount = defText.nQuest[3, m_nQuestLevel[3]];
                    break;
                case 1:
                    m_nQuestLevel[3]++;
                    m_nMaxGoblinUnitCreateCount = defText.nQuest[3, m_nQuestLevel[3]];
                    break;
            }
        }
    }

    // Login 이후 한번만 초기화
    public void InitGoblinUnitCreate()
    {
        m_nGoblinUnitCreateCount = 0;
    }

    public void IncrementThunderBolt()
    {
        m_nThunderBolt++;

        // Quest 4 gate; the counter keeps running past the target, so the next level's target is
        // compared against the cumulative count.
        if (m_nThunderBolt >= m_nMaxThunderBolt 
            && AchievementInfo.getInstance.pAchievement[4].getLevel() == m_nQuestLevel[4])
        {
            puzzleInfo.getInstance.setQuestComplete(4, true);

            switch (m_nQuestLevel[4])
            {
                case 0:
                    m_nQuestLevel[4]++;
                    m_nMaxThunderBolt = defText.nQuest[4, m_nQuestLevel[4]];
                    break;
                case 1:
                    m_nQuestLevel[4]++;
                    m_nMaxThunderBolt = defText.nQuest[4, m_nQuestLevel[4]];
                    break;
            }
        }
    }

    // Login 이후 한번만 초기화
    public void InitThunderBolt()
    {
        m_nThunderBolt = 0;
    }

    public void IncrementEnemyUnitDieCount()
    {
        m_nEnemyUnitDieCount++;

        // Quest 5 gate: the count must meet the target while AchievementInfo's level for quest 5
        // matches m_nQuestLevel[5].
        if (m_nEnemyUnitDieCount >= m_nMaxEnemyUnitDieCount
            && AchievementInfo.getInstance.pAchievement[5].getLevel() == m_nQuestLevel[5])
        {
            puzzleInfo.getInstance.setQuestComplete(5, true);

            switch (m_nQuestLevel[5])
            {
                case 0:
                    m_nQuestLevel[5]++;
                    m_nMaxEnemyUnitDieCount = defText.nQuest[5, m_nQuestLevel[5]];
                    break;
                case 1:
                    m_nQuestLevel[5]++;
                    m_nMaxEnemyUnitDieCount = defText.nQuest[5, m_nQuestLevel[5]];
                    break;
            }
        }
    }

    public void IncrementUnitCreateCount()
    {
        m_nUnitCreateCount++;

        // Quest 6 gate. InitUnitCreateCount clears only the counter and leaves the level and
        // target as they are.
        if (m_nUnitCreateCount >= m_nMaxUnitCreateCount 
            && AchievementInfo.getInstance.pAchievement[6].getLevel() == m_nQuestLevel[6])
        {
            puzzleInfo.getInstance.setQuestComplete(6, true);

            switch (m_nQuestLevel[6])
            {
                case 0:
                    m_nQuestLevel[6]++;
                    m_nMaxUnitCreateCount = defText.nQuest[6, m_nQuestLevel[6]];
                    break;
                case 1:
                    m_nQuestLevel[6]++;
                    m_nMaxUnitCreateCount = defText.nQuest[6, m_nQuestLevel[6]];
                    break;
            }
        }
    }

    public void InitUnitCreateCount()
    {
        m_nUnitCreateCount = 0;
    }

    public void IncrementEnemyCastleDestroyCount()
    {
        m_nEnemyCastleDestroyCount++;

        // Quest 7 gate, with the flag set before the level step, as setQuestComplete needs.
        if (m_nEnemyCastleDestroyCount >= m_nMaxEnemyCastleDestroyCount
            && AchievementInfo.getInstance.pAchievement[7].getLevel() == m_nQuestLevel[7])
        {
            puzzleInfo.getInstance.setQuestComplete(7, true);

            switch (m_nQuestLevel[7])
            {
                case 0:
                    m_nQuestLevel[7]++;
                    m_nMaxEnemyCastleDestroyCount = defText.nQuest[7, m_nQuestLevel[7]];
                    break;
                case 1:
                    m_nQuestLevel[7]++;
                    m_nMaxEnemyCastleDestroyCount = defText.nQuest[7, m_nQuestLevel[7]];
                    break;
            }
        }
    }

    public void IncrementStructureCreateCount()
    {
        m_nStructureCreateCount++;

        // Quest 8 gate; at level 2 the flag is re-marked while the level and target stay.
        if (m_nStructureCreateCount >= m_nMaxStructureCreateCount
            && AchievementInfo.getInstance.pAchievement[8].getLevel() == m_nQuestLevel[8])
        {
            puzzleInfo.getInstance.setQuestComplete(8, true);

            switch (m_nQuestLevel[8])
            {
                case 0:
                    m_nQuestLevel[8]++;
                    m_nMaxStructureCreateCount = defText.nQuest[8, m_nQuestLevel[8]];
                    break;
                case 1:
                    m_nQuestLevel[8]++;
                    m_nMaxStructureCreateCount = defText.nQuest[8, m_nQuestLevel[8]];
                    break;
            }
        }
    }


    /// <summary>
    /// Compares the current elroro total, not m_nGoldCount, and advances the level only once
    /// AchievementInfo has caught up with it.
    /// </summary>
    public void CheckGoldCount()
    {
        if (DataInfo.getInstance.getElroro() >= m_nMaxGoldCount
            && AchievementInfo.getInstance.pAchievement[9].getLevel() == m_nQuestLevel[9])
        {
            puzzleInfo.getInstance.setQuestComplete(9, true);

            switch (m_nQuestLevel[9])
            {
                case 0:
                    m_nQuestLevel[9]++;
                    m_nMaxGoldCount = defText.nQuest[9, m_nQuestLevel[9]];
                    break;
                case 1:
                    m_nQuestLevel[9]++;
                    m_nMaxGoldCount = defText.nQuest[9, m_nQuestLevel[9]];
                    break;
            }
        }
    }

    public void IncrementGoldCount()
    {
        m_nGoldCount++;

        // Unlike CheckGoldCount, this compares the local counter, ignores AchievementInfo and
        // never raises the level or target. Once the counter reaches the target, each later call
        // marks quest 9 at the current level again.
        if (m_nGoldCount >= m_nMaxGoldCount)
        {
            puzzleInfo.getInstance.setQuestComplete(9, true);
        }
    }

    public void SetPrevRank(int nRank)
    {
        nPrevRank = nRank;
    }

    public int getPrevRank()
    {
        return nPrevRank;
    }

    public int getPrevRankCash()
    {
        int nCash = 0;
        // Ranks below 1, including -10, and ranks above 20 give 0. Example: rank 5 falls in 4..6
        // and pays 50; rank 21 pays 0.
        if(nPrevRank != -10)
        {
            if (nPrevRank == 1)
            {
                nCash = 100;
            }
            else if (nPrevRank > 1 && nPrevRank < 4)
            {
                nCash = 70;
            }
            else if (nPrevRank >= 4 && nPrevRank < 7)
            {
                nCash = 50;
            }
            else if (nPrevRank >= 7 && nPrevRank < 11)
            {
                nCash = 30;
            }
            else if (nPrevRank >= 11 && nPrevRank < 21)
            {
                nCash = 10;
            }
        }

        return nCash;
    }

    public bool IsPuzzle(int nIndex)
    {
        // An index outside 0..29 reads as false rather than throwing.
        if (nIndex >= 0 && nIndex < MAX_PUZZLE)
        {
            return m_bPuzzle[nIndex];
        }

        return false;
    }

    public void InitPuzzle()
    {
        for (int i = 0; i < MAX_PUZZLE; i++)
        {
            m_bPuzzle[i] = false;
        }
    }

    public void setPuzzle(int nIndex, bool bActive = true)
    {
        // No range check here: nIndex must be in 0..29, or the array access throws
        // IndexOutOfRangeException.
        m_bPuzzle[nIndex] = bActive;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void init()
    {


        // Clears the puzzle flags; nPrevRank is left as it is.
        InitPuzzle();

        // For Event
        m_nLimitMax         = 3;

        // Set Level.
        for (int i = 0; i < MAX_QUEST; i++)
        {
            // Levels go back to 0 before the targets below are loaded from column 0 of
            // defText.nQuest, which keeps each level and target in step.
            m_nQuestLevel[i] = 0;
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < MAX_QUEST; j++)
            {
                bQuestComplete[i, j] = false;
            }
        }

        m_bAttendance = false;
        m_nSuccessiveAttendance = 0;
        m_nThunderBolt = 0;
        m_nWinCount = 0;
        m_nSuccessiveWinCount = 0;
        m_nUnitCreateCount = 0;
        m_nStructureCreateCount = 0;
        m_nEnemyUnitDieCount = 0;
        m_nGoblinUnitCreateCount = 0;
        m_nGoldCount = 0;
        m_nEnemyCastleDestroyCount = 0;

        // Each target is read from the level-0 column, matching the levels just reset; the row
        // order follows the quest index mapping.
        m_nMaxSuccessiveAttendance = defText.nQuest[0, 0];
        m_nMaxWinCount = defText.nQuest[1, 0];
        m_nMaxSuccessiveWinCount = defText.nQuest[2, 0];
        m_nMaxGoblinUnitCreateCount = defText.nQuest[3, 0];
        m_nMaxThunderBolt = defText.nQuest[4, 0];
        m_nMaxEnemyUnitDieCount = defText.nQuest[5, 0];
        m_nMaxUnitCreateCount = defText.nQuest[6, 0];
        m_nMaxEnemyCastleDestroyCount = defText.nQuest[7, 0];
        m_nMaxStructureCreateCount = defText.nQuest[8, 0];
        m_nMaxGoldCount = defText.nQuest[9, 0];

    }
}
