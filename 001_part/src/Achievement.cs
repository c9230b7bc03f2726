/// <summary>
/// Tracks ten achievements, each with a level from 0 to 3 and three stone rewards, one for each
/// level below 3. AchievementInfo creates the ten through a lazily built, lock-guarded singleton
/// and gives each one its array index. IncrementLevel raises the level; incrementing at level 3
/// keeps it at 3 and marks the achievement complete.
/// </summary>
public class Achievement
{
    public int m_nIndex;
    public int m_nLevel;
    public int m_nPiece;
    public bool m_bComplete;
    public int[] m_nRewardStone = new int[3];
    public Achievement(int nIndex, int nLevel, int nRewardStone1, int nRewardStone2, int nRewardStone3)
    {
        this.m_nIndex = nIndex;
        this.m_nLevel = nLevel;
        this.m_nRewardStone[0] = nRewardStone1;
        this.m_nRewardStone[1] = nRewardStone2;
        this.m_nRewardStone[2] = nRewardStone3;
        this.m_bComplete = false;
    }
    public void Init()
    {
        this.m_nLevel = 0;
        this.m_bComplete = false;
    }
    public int getLevel()
    {
        return this.m_nLevel;
    }
    /// <summary>
    /// Caps the level at 2, the last index of m_nRewardStone, so level 3 gives 2.
    /// </summary>
    public int getCaculateLevel()
    {
        int result = 0;
        if (this.m_nLevel >= 3)
        {
            result = 2;
        }
        else
        {
            result = this.m_nLevel;
        }
        return result;
    }
    public void setLevel(int nLevel)
    {
        this.m_nLevel = nLevel;
    }
    /// <summary>
    /// Numbers every level of every achievement in one flat sequence, three per achievement: index
    /// 2 at level 1 gives 7. The result is also cached in m_nPiece.
    /// </summary>
    public int getPiece()
    {
        this.m_nPiece = this.m_nLevel + this.m_nIndex * 3;
        return this.m_nPiece;
    }
    public void setComplete(bool bComplete)
    {
        this.m_bComplete = bComplete;
    }
    /// <summary>
    /// The reward for the current level, or 0 at level 3 and above.
    /// </summary>
    public int getRewardStone()
    {
        int result = 0;
        if (this.m_nLevel < 3)
        {
            result = this.m_nRewardStone[this.m_nLevel];
        }
        return result;
    }
    public bool IsComplete()
    {
        return this.m_bComplete;
    }
    public void IncrementLevel()
    {
        this.m_nLevel++;
        // Completion is set only when an increment would pass 3.
        if (this.m_nLevel > 3)
        {
            this.m_nLevel = 3;
            this.m_bComplete = true;
        }
    }
}

public class AchievementInfo
{
    public const int GETMANA = 6;
    private static AchievementInfo instance = null;
    private static object syncRoot = new object();
    public Achievement[] pAchievement=new Achievement[10];
    public AchievementInfo()
    {
        this.init();
    }
    
    public static AchievementInfo getInstance
    {
        get
        {
            // The lock ensures that concurrent first calls create only one instance.
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new AchievementInfo();
                }
                return instance;
            }
        }
    }
    public void init()
    {
        int num = 0;
        // The slot index is evaluated before num++ runs, so slot k receives index k; each entry
        // starts at level 0, followed by its rewards for levels 0, 1 and 2.
        this.pAchievement[num] = new Achievement(num++, 0, 1, 3, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 3, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 3, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 3, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 5, 10);
        this.pAchievement[num] = new Achievement(num++, 0, 3, 10, 15);
        this.pAchievement[num] = new Achievement(num++, 0, 1, 5, 10);
    }
}
