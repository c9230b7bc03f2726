/*
 * Lazily created singleton holding a structure type and an HP value. Both are zero after init and
 * are set and read through plain accessors.
 */
using UnityEngine;

public class playerInfo
{
    private int m_nStructureType;
    private int m_nHP;


    public playerInfo() { init(); }
	private static playerInfo instance = null;
	private	static object syncRoot = new object();
    /// <summary>
    /// The null check runs inside the lock, so concurrent first calls build one instance.
    /// </summary>
    public static playerInfo getInstance
	{
		get
		{
			//	Just ONE Thread can request LOCK in a time
			lock (syncRoot)
			{
				//	Check Instance
				if (instance == null)
				{
					instance = new playerInfo();
				}
			}
			return	instance;
		}
	}

    /// <summary>
    /// The constructor runs this; calling it again resets both values to zero.
    /// </summary>
    public void init()
    {
        m_nStructureType = 0;
        m_nHP = 0;
    }

    public int getStructureType()
    {
        return m_nStructureType;
    }

    public void setStructureType(int nStructureType)
    {
        m_nStructureType = nStructureType;
    }

    public int getHP()
    {
        return m_nHP;
    }

    public void setHP(int nHP)
    {
        m_nHP = nHP;
    }
   
}
