/*
 * Holds a reward stone count paired with an RP value, whose display text, "RP " followed by the
 * value, is built once in the constructor.
 */
using UnityEngine;

// 보상 데이터 정의 부분
public class RewardData 
{
	public int m_nRpData;
	public string m_strRpData;
	public int m_nRewardStone;

	public RewardData(int nRpData, int nRewardStone)
	{
		m_nRpData = nRpData;
		m_strRpData = "RP " + m_nRpData;
		m_nRewardStone = nRewardStone;
	}


	public int getRpData()
	{
		return m_nRpData;
	}


	public string getRpdataStirng()
	{
		return m_strRpData;
	}


	public int getRewardStone()
	{
		return m_nRewardStone;
	}
}
