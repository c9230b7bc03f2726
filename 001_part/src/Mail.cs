/*
 * Holds one mail entry: an order number, text, kind and count. The constructor sets them once and
 * getters read them back. TrophyInfo keeps these entries in its mail list.
 */
using UnityEngine;

public class Mail {
	public int m_nOrder;
    public string m_strContent;
    public int m_nKind; // 0: trophy(game-server), 1: notice(server->client)
    public int m_nCount;

    public Mail(int nOrder, string strContent, int nKind, int nCount)
    {
        m_nOrder = nOrder;
        m_strContent = strContent;
        m_nKind = nKind;
        m_nCount = nCount;
    }

    public int getOrder()
    {
        return m_nOrder;
    }

    public string getContent()
    {
        return m_strContent;
    }

    public int getKind()
    {
        return m_nKind;
    }  

    public int getCount()
    {
        return m_nCount;
    }    
}
