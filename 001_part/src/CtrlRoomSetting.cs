/*
 * A pressable room card that cycles through four betting levels, each shown by its own image named
 * "room" plus the level number. Every release advances the level, wrapping 4 back to 1, and stores
 * the level minus one as the betting option. Tapping from level 4 therefore stores 0, and tapping
 * from level 1 stores 1. The image is drawn enlarged while it is held.
 */
using UnityEngine;

public class CtrlRoomSetting : Ctrl
{
    //---------- member var
    Image2D bg;
    int m_nXpos;
    int m_nYpos;
    int xCursor;
    int yCursor;
    int m_nWidth;
    int m_nHeight;
    int m_nPressYpos;
    int m_nBettingIndex;
    int m_nMaxBettingIndex;
    bool m_bPress;
    
    int rate = 100;
    
    /// <summary>
    /// Stake amount for each level; InitMaxBettingIndex counts how many of them the current gold
    /// covers.
    /// </summary>
    public int[] nBattingValue = { 0, 500, 2000, 10000};

    public CtrlRoomSetting(int nXpos, int nYpos, int nWidth, int nHeight)
    {
        m_nXpos = nXpos;
        m_nYpos = nYpos;
        m_nWidth = nWidth;
        m_nHeight = nHeight;
        m_bPress = false;
        m_nPressYpos = 0;
        m_nBettingIndex = 1;

        InitMaxBettingIndex();

        setBg(m_nBettingIndex);
    }

    /// <summary>
    /// Destroys the previous image before loading the new one, so only one room image is held at a
    /// time.
    /// </summary>
    public void setBg(int nIndex)
    {
        if (bg != null)
        {
            bg.destroy();
            bg = null;
        }

        DataInfo.strImageNameClear();
        DataInfo.strImageNameBuilder.Append("room").Append(nIndex);

        bg = new Image2D(27, DataInfo.strImageNameBuilder.ToString(), true);
        bg.setZ(0f);
    }

    public void IncrementBetting()
    {
        ++m_nBettingIndex;

        if (m_nBettingIndex > 4)
        {
            m_nBettingIndex = 1;
        }

        setBg(m_nBettingIndex);
    }

    public int getBetting()
    {
        return m_nBettingIndex;
    }

    public void DecrementBetting()
    {
        if (m_nBettingIndex >= 2)
        {
            --m_nBettingIndex;
        }
    }

    public void InitMoneyText()
    {
    }

    /// <summary>
    /// Counts the entries that are not above the player's gold. With 3000 gold, 0, 500 and 2000
    /// qualify, giving 3.
    /// </summary>
    public void InitMaxBettingIndex()
    {
        long nMyGold = DataInfo.getInstance.getElroro();

        int nMaxIndex = 0;
        for( int i = 0; i < nBattingValue.Length; ++i )
        {
            if( nBattingValue[i] <= nMyGold )
            {
                ++nMaxIndex;
            }
        }
        m_nMaxBettingIndex = nMaxIndex;
    }

    public override void release()
    {
        if (bg != null) bg.destroy();
        bg = null;
    }

    /// <summary>
    /// yCursor is zeroed first, then the pressed state draws at 1.2x scale, shifted 9 px left and 8
    /// px up.
    /// </summary>
    public override void onPaint()
    {
        yCursor = 0;

        if (m_bPress)
        {
            if (bg != null)
            {
                bg.setScale(1.2f);
                bg.draw((m_nXpos - 9), (m_nYpos + yCursor - 8));
            }
        }
        else
        {
            if (bg != null)
            {
                bg.setScale(1.0f);
                bg.draw(m_nXpos, (m_nYpos + yCursor));
            }
        }
    }

    /// <summary>
    /// Half-open rectangle: points on the right and bottom edges count as outside.
    /// </summary>
    public bool inRect(int px, int py)
    {
        return (px >= m_nXpos && px < (m_nXpos + m_nWidth) && py >= m_nYpos && py < (m_nYpos + m_nHeight));
    }

    /// <summary>
    /// Offset of the drag from the press point, clamped to the range -50 to 50.
    /// </summary>
    void adjustRate(int py)
    {
        yCursor = py - m_nPressYpos;

        if (yCursor > 50)
        {
            yCursor = 50;
        }
        else if (yCursor < -50)
        {
            yCursor = -50;
        }
    }

    public override bool onPressed(int px, int py)
    {
        if( CtrlScene.lockedNotification == null && (!bDisable && inRect(px, py)) )
        {
            m_bPress = true;
            m_nPressYpos = py;
            CtrlScene.selectedCtrl = this;
            return true;
        }
        return false;
    }

    public override bool onDragged(int px, int py)
    {
        if (CtrlScene.selectedCtrl == this)
        {
            adjustRate(py);
        }
        return false;
    }

    /// <summary>
    /// Returns false even when handled, so CtrlScene keeps offering the release to later children.
    /// </summary>
    public override bool onReleased(int px, int py)
    {
        if( CtrlScene.lockedNotification == null && CtrlScene.selectedCtrl == this )
        {
            yCursor = 0;
            m_bPress = false;
            IncrementBetting();
            // For example, level 2 advances to 3 and stores 2.
            OptionInfo.getInstance.setBetting(getBetting()-1);
        }
        return false;
    }

}//	CtrlRoomSetting
