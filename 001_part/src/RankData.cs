/*
 * Holds one ranking entry; put fills its ID, points and nickname from a comma-separated record,
 * using pickLNumber to turn the points text into a number.
 */
using System;
using UnityEngine;

// 랭킹 데이터 정의 부분
public class RankData
{
	public long nData;
	public int nRank;
	public int nLv;
	public int nWin;
	public int nLoss;
	public string strID = string.Empty;
	public string strUserName = string.Empty;
	public string strFace = string.Empty;
	public string strLanguage = string.Empty;
	public string strGoogleImageURL = "http://images.example/HeroTacTics3/default_profile.png";
	public string strRecord = string.Empty;
	public string strFID = string.Empty;
	public int[] nTrophy = new int[9];

	public RankData()
	{
		nRank = -1;
	}
	public RankData(int nRank, long nD, string strID)
	{
		this.nRank = nRank;
		this.nData = nD;
		this.strID = strID;
	}


	public void setTrophy (int nIndex, int nValue)
	{
		nTrophy [nIndex] = nValue;
	}
	

	public int getTrophy (int nIndex)
	{
		return nTrophy [nIndex];
	}


	// 랭킹 데이터 초기화 함수
	public void initialize ()
	{
		nData = 0;
		// initialize leaves strUserName, nLv and nTrophy as they were.
		nRank = 999999999;
		nWin = 0;
		nLoss = 0;
		strID = string.Empty;
		strGoogleImageURL = "http://images.example/HeroTacTics3/default_profile.png";
	}


	// 랭킹 데이터를 입력할 때 수행하는 함수
	public void put(string strData)
	{
		int nIndex;
		string text = string.Empty;
		// Takes up to five comma-separated fields, cutting each off the front of strData; fields 0
		// and 3 are ignored and field 4 returns at once. For "a,u1,120,x,Neo" this gives strID
		// "u1", nData 120 and strUserName "Neo".
		for (int i = 0; i < 5; i++)
		{
			nIndex = strData.IndexOf(",");
			if (nIndex == -1)
				nIndex = strData.Length;
			text = strData.Substring( 0, nIndex);
			
			switch (i)
			{
				case 0:
					break;
				case 1:	// 유저 아이디
					strID = text;
					break;
				case 2: // 랭킹 포인트
					nData = pickLNumber(text);
					break;
				case 3:
					break;
				case 4: // 유저 닉네임
					strUserName = text;
					return;
			}
			strData = strData.Substring(nIndex + 1);
		}
	}


    // 랭킹 포인트의 수치를 Long 값으로 반환하기 위한 함수
	long pickLNumber(string strText)
	{
		if (strText == null)
			return 0;

		int i = 0;
		int len = strText.Length;
		char ch = '0';
		
		long n = 0;
		// Only leading digits count, because the loop stops at the first non-digit: "120pt" gives
		// 120, while "-5" or "" gives 0.
		for (i = 0; i < len; i++)
		{
			ch = strText[i];
			if (ch >= '0' && ch <= '9')
			{
				n *= 10;
				n += (ch - '0');
			}
			else
				break;
		}

		return n;
	}
}
