/// <summary>
/// A pressable diamond bet picker whose 1-based index selects the amount nBattingValue[index - 1],
/// drawn as a number under a fixed label and a bar that enlarges while pressed. InitMaxBettingIndex
/// counts the amounts the diamond count covers. IncrementBetting steps up while the index is below
/// that count and the next amount is affordable, and otherwise wraps to 1. With 150 diamonds the
/// maximum is 3, so the index goes 1, 2, 3, 1, showing 0, 10, 100, 0. Releasing fires the
/// notification and clears the shared selection without changing the index.
/// </summary>
public class CtrlScrollDiamond : Ctrl
{
    public const int DF_DIAMOND_BOX_XPOS = 457;
    public const int DF_DIAMOND_BOX_YPOS = 500;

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
    public NumberSprite numDiamond;
    Image2D diamondbox;
    Image2D diamondfixfont;
    
    bool m_bPress;
    
    int rate = 100;

    public int[] nBattingValue = { 0, 10, 100, 1000, 5000};
        
    
    
    public CtrlScrollDiamond(Image2D bg, int nXpos, int nYpos, int nWidth, int nHeight)
    {
        this.bg = bg;

        diamondbox = new Image2D(2, "diamond_deal_bar", true);
        diamondfixfont = new Image2D(2, "batting_font", true);

        m_nXpos = nXpos;
        m_nYpos = nYpos;
        m_nWidth = nWidth;
        m_nHeight = nHeight;
        m_bPress = false;
        m_nPressYpos = 0;
        m_nBettingIndex = 1;
        numDiamond = new NumberSprite(17, -1, 12, true);
        InitMaxBettingIndex();
    }

    public void IncrementBetting()
    {
        if (m_nBettingIndex < m_nMaxBettingIndex)
        {
            if( MainApp.getInstance.nDiamondCount >= nBattingValue[m_nBettingIndex] )
            {
                ++m_nBettingIndex;
            }
        }
        else
        {
            m_nBettingIndex = 1;
        }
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

    public void InitMaxBettingIndex()
    {
		long nMyDiamond = MainApp.getInstance.getDiamondCount();
		int nMaxIndex = 0;
		for( int i = 0; i < nBattingValue.Length; ++i )
		{
			if( nBattingValue[i] <= nMyDiamond )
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
        if (numDiamond != null) numDiamond.destroy();
        numDiamond = null;
        if (diamondbox != null) diamondbox.destroy();
        diamondbox = null;
        if (diamondfixfont != null) diamondfixfont.destroy();
        diamondfixfont = null;
    }

    public override void onPaint()
    {
        yCursor = 0;

        diamondfixfont.draw(483,482);

        if (m_bPress)
        {
            diamondbox.setScale(1.2f);
            diamondbox.draw(452,490);
        }
        else
        {
            diamondbox.setScale(1.0f);
            diamondbox.draw(461,498);
        }
        bg.draw( (m_nXpos + 39) - 4, (m_nYpos + 16 + yCursor));
		
		//diamond광석표시
		if( m_nBettingIndex == 1 )
		{
			numDiamond.draw(nBattingValue[m_nBettingIndex-1] , m_nXpos + 58 , m_nYpos + 64 + yCursor , exPlane.Anchor.TopCenter);
		}
		else if( m_nBettingIndex > 3 )
		{
			numDiamond.draw(nBattingValue[m_nBettingIndex-1] , m_nXpos + 50 , m_nYpos + 64 + yCursor , exPlane.Anchor.TopCenter);
		}
		else
		{
			numDiamond.draw(nBattingValue[m_nBettingIndex-1] , m_nXpos + 54 , m_nYpos + 64 + yCursor , exPlane.Anchor.TopCenter);
		}
    }

    public bool inRect(int px, int py)
    {
        return (px >= m_nXpos && px < (m_nXpos + m_nWidth) && py >= m_nYpos && py < (m_nYpos + m_nHeight));
    }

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

    public override bool onReleased(int px, int py)
    {
        if( CtrlScene.lockedNotification == null && CtrlScene.selectedCtrl == this )
        {
            yCursor = 0;
            m_bPress = false;
            
            if (notification != null)
            {
                notification.ctrlNotified();
            }
            
            CtrlScene.selectedCtrl = null;
            return true;
        }
        return false;
    }

}
