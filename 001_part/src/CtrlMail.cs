/*
 * Shows the mailbox popup: a mail count, a scrolling list of mail rows and the rewards that can be
 * collected. addMail() fills the row list. CountShow() turns on the list display shared through
 * the static bShow. mailWnd() builds the clipping panel's rows once and then draws the panel each
 * frame. Input goes to the panel first. A release on a row's button grants that mail's reward
 * through DataInfo, saves, records the mail id and switches the scene to 100.
 */
using UnityEngine;
using System.Collections.Generic;


public class CtrlMail : CtrlScene
{
	/// <summary>
	/// Row pitch of the list; the clipping panel is DF_REWARD_YGAP * 6 = 336 high, so six rows fit
	/// in view.
	/// </summary>
	public const int DF_REWARD_YGAP				= 56;
	public const int DF_MAIL_LIST_START_XPOS	= 46;
	public const int DF_MAIL_LIST_START_YPOS	= 86;
	public const int DF_MAIL_LIST_WIDTH			= 654;
	public const int DF_MAIL_LIST_HEIGHT		= 54;

    /*
     *  메일리스트 및 보상리스트 
     */
    //  -- 변수선언
	public Image2D popup_bg;

    public MSFont MailCountFont;
    public MSFont MailSubject;
    public MSFont MailContent;

    public int nXpos, nYpos;

    /// <summary>
    /// Static, so the collected mail's id is still available after this popup is released and the
    /// scene switches.
    /// </summary>
    public static long nSelectedMailID = 0;

    public List<MailRow> list = new List<MailRow>();

    /// <summary>
    /// Static and shared; only CountShow() sets it and removeMail() clears it.
    /// </summary>
    public static bool bShow = false;
    
    public MailClippingPanel rewardPanel;
    
    // --함수선언
    public CtrlMail()
    {
        MailCountFont = null;
        MailSubject = null;
        MailContent = null;
    }
    /// <summary>
    /// The count font is built from DataInfo's mail count, and CountShow() later replaces it with
    /// the list size.
    /// </summary>
    public override void prepare()
    {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		
		rewardPanel = null;

		popup_bg = new Image2D(39, "popup_mail", false);
        popup_bg.setZ(-0.1f);

        nXpos = (int)(GameManager.cx - popup_bg.getWidth() / 2);
        nYpos = (int)(GameManager.cy - popup_bg.getHeight() / 2);

        CtrlButton btnX = new CtrlButton(nXpos + 680, nYpos + 16, new Image2D(39, "x", false));
        btnX.setNotify(new CtrlNotify(this, 999)); btnX.setZ(-0.2f);
        addChild(btnX);
        
        if(MailCountFont == null)
        {
			DataInfo.strFontNameClear();
            DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getMailCount()).
            Append("/").Append(DataInfo.getInstance.getMailMaxCount());
            MailCountFont = new MSFont(DataInfo.strFontNameBuilder.ToString());
            MailCountFont.setScale(new Vector2(1.5f , 1.5f));
            MailCountFont.setColor(0xffffffff);
        }

        if (MailSubject == null)
        {
            MailSubject = new MSFont(def.getString(defText.Type.MAIL_SUBJECT));
            MailSubject.setScale(new Vector2(1.8f , 1.8f));
            MailSubject.setColor(0xffffffff);
        }
        
        if (MailContent == null)
        {
            MailContent = new MSFont(def.getString(defText.Type.MAIL_CONTENT));
            MailContent.setScale(new Vector2(1.0f , 1.0f));
            MailContent.setColor(0xffffffff);
        }

        Ctrl.theSoundMgr.playFX(9);
    }

    /// <summary>
    /// Rows are only appended here, and their position in the list is the index that onReleased
    /// later reads back.
    /// </summary>
    public void addMail(long nMailID, string strSender, string content, string postMsg, int nType, int nReward, int nRead, int nExpiredTime)
    {
		list.Add(new MailRow(this, nMailID, strSender, content, postMsg, nType, nReward, nRead, nExpiredTime));
    }

    /// <summary>
    /// Example: with 3 rows and a maximum of 50, the count shows "3/50".
    /// </summary>
    public void CountShow()
    {
        bShow = true;

        if (list != null)
        {
            DataInfo.strFontNameClear();
            DataInfo.strFontNameBuilder.Append(list.Count).Append("/").
            Append(DataInfo.getInstance.getMailMaxCount());

            if (MailCountFont != null)
            {
                MailCountFont.setString(DataInfo.strFontNameBuilder.ToString());
            }
        }
    }

	/// <summary>
	/// Destroying the panel means mailWnd() will build a new one, with fresh rows, the next time it
	/// is shown.
	/// </summary>
	public void removeMail()
	{
		bShow = false;
		list.Clear();
		
		if(rewardPanel != null)
		{
			rewardPanel.destroy();
		}
		rewardPanel = null;
	}

    /// <summary>
    /// The panel is destroyed here first, so removeMail() finds it null and only clears the flag
    /// and the list.
    /// </summary>
    public override void release()
    {
		if( rewardPanel != null ) { rewardPanel.destroy(); } rewardPanel = null;
		
		removeMail();
		
		if (popup_bg != null) { popup_bg.destroy(); } popup_bg = null;
        
        if(MailCountFont!=null)
        {
            MailCountFont.destroy();
        }
        MailCountFont = null;
        
        if (MailSubject != null)
        {
            MailSubject.destroy();
        }
        MailSubject = null;
        
        if (MailContent != null)
        {
            MailContent.destroy();
        }
        MailContent = null;

        base.release();
        removeAllChild();
        Graphics2D.release();
    }

    /// <summary>
    /// Builds the panel lazily at the list origin inside the popup and draws it on every call.
    /// </summary>
    public void mailWnd() {
		int x=0, y=0;
		int gapY = DF_REWARD_YGAP;

		int startY = 0;
		
		if( rewardPanel == null )
		{
			rewardPanel = new MailClippingPanel(
				nXpos + DF_MAIL_LIST_START_XPOS , nYpos + DF_MAIL_LIST_START_YPOS
				, DF_MAIL_LIST_WIDTH, (DF_REWARD_YGAP * 6), true);
		}

		// Rows are added only while isShow() is false. Row x is placed at x * 56: a bar, the
		// trimmed content centred at 265, and a button at 530.
		if(rewardPanel != null && rewardPanel.isShow() == false) {
			for(x = 0; x < list.Count; ++x) {
				rewardPanel.addPlane(new Image2D(39, "bar_mail", false)
					, 0, startY + y * gapY, exPlane.Anchor.TopLeft, -0.2f);

				// Types 7 and 8 get a "posting" button instead of "Accept"; onReleased grants
				// nothing for these types.
				if( ((MailRow)list[x]).m_nType == 7 ||
				   ((MailRow)list[x]).m_nType == 8 ){
					rewardPanel.addPlane(new MSFont(((MailRow)list[x]).m_strcontent, 1.4f, false), 
					 					265, 8 + y * gapY,
					 					false, exPlane.Anchor.TopCenter, -0.2f, false);

					rewardPanel.addPlane(new Image2D(4, "posting", true),
						530, y * gapY + 4, exPlane.Anchor.TopLeft,
						true, x, -0.3f);
				}else{
					rewardPanel.addPlane(new MSFont(((MailRow)list[x]).m_strcontent, 1.4f, false),
						265, 8 + y * gapY, 
						false, exPlane.Anchor.TopCenter, -0.2f, false);
					
					rewardPanel.addPlane(new Image2D(4, "Accept", true),
						530, y * gapY + 4, exPlane.Anchor.TopLeft,
						true, x, -0.3f);
				}
				
				++y;
			}
			
			if (rewardPanel != null)
			{
				// The scroll range is set from the row pitch and the number of rows just added.
				rewardPanel.setMaxScroll(gapY, y, 0);
			}
		}
		
		if(rewardPanel != null){ rewardPanel.draw(); }
    }

    /// <summary>
    /// Darkens the screen behind the popup, then draws the texts. The list is only built or drawn
    /// after CountShow() and when there is at least one row.
    /// </summary>
    public override void onPaint()
    {
        Graphics2D.setColor(0x80000000);
        Graphics2D.fillRect(4,0, GameManager.ASW, GameManager.ASH);
        popup_bg.draw(nXpos, nYpos);

        base.onPaint();

        MailCountFont.drawString(nXpos + 600, nYpos + 16, exPlane.Anchor.TopLeft).setZ(-0.2f);
        MailSubject.drawString(GameManager.cx, nYpos + 16, exPlane.Anchor.TopCenter).setZ(-0.2f);
        MailContent.drawString(GameManager.cx, GameManager.ASH - 92, exPlane.Anchor.TopCenter).setZ(-0.2f);

		if( bShow && list.Count > 0 )
		{
			mailWnd();
		}
		
		if(rewardPanel != null)
		{
			rewardPanel.scrollProc();
		}

        procBtnNotification();
    }

    /// <summary>
    /// The panel gets the first chance at each press or drag; when it takes the event, the base
    /// class never sees it.
    /// </summary>
    public override bool onPressed(int px, int py)
    {
		if(rewardPanel != null && rewardPanel.onPressed(px, py) == true)
		{ return true; }
		
		return base.onPressed(px, py);
    }

    public override bool onDragged(int px, int py)
    {
		if(rewardPanel != null && rewardPanel.onDragged(px, py) == true)
		{ return true; }
		
		return base.onDragged(px, py);
    }

    /// <summary>
    /// A release that the panel takes is treated as a possible button press. The chosen row index
    /// comes from DataInfo, which is reset so that the same press is not handled twice.
    /// </summary>
    public override bool onReleased(int px, int py)
    {
		if(rewardPanel != null && rewardPanel.onReleased(px, py) == true)
		{
			int nIndex = DataInfo.getInstance.getMailButtonIndex();
            int nCount = 0;

			if (nIndex >= 0)
			{
				DataInfo.getInstance.InitMailButtonIndex();

				if (list[nIndex] != null)
				{
					nCount = ((MailRow)list[nIndex]).m_nRewardCnt;

					// Types 0–4 add one of that item per reward count and save game data. Example:
					// type 2 with count 3 calls IncrementHaveItem(2) three times. A count of 0 or
					// less grants nothing.
					switch (((MailRow)list[nIndex]).m_nType)
					{
					case 0:
						for (int i = 0; i < nCount; ++i)
						{
							DataInfo.getInstance.IncrementHaveItem(0);
						}
						MainApp.getInstance.saveGameData();

						break;
					case 1:
						for (int i = 0; i < nCount; ++i)
						{
							DataInfo.getInstance.IncrementHaveItem(1);
						}
						MainApp.getInstance.saveGameData();

						break;
					case 2:
						for (int i = 0; i < nCount; ++i)
						{
							DataInfo.getInstance.IncrementHaveItem(2);
						}
						MainApp.getInstance.saveGameData();

						break;
					case 3:
						for (int i = 0; i < nCount; ++i)
						{
							DataInfo.getInstance.IncrementHaveItem(3);
						}
						MainApp.getInstance.saveGameData();

						break;
					case 4:
						for (int i = 0; i < nCount; ++i)
						{
							DataInfo.getInstance.IncrementHaveItem(4);
						}
						MainApp.getInstance.saveGameData();

						break;
					// Types 5 and 6 add the count as a single amount and save the configuration
					// instead of game data.
					case 5:
						DataInfo.getInstance.addElroro(nCount);
						MainApp.getInstance.saveConfiguration();

						break;
					case 6:
						DataInfo.getInstance.addCash(nCount);
						MainApp.getInstance.saveConfiguration();

						break;
					case 7:
						break;
					case 8:
						break;
					}
					
					// Every handled row, including types 7 and 8, stores its id and switches to
					// scene 100 right away.
					nNotificationID = 100;
					nSelectedMailID = ((MailRow)list[nIndex]).nMailID;

					procBtnNotification();
				}
			}
		}
		
		return base.onReleased(px, py);
    }

    /// <summary>
    /// A close request (999) first fills the screen with colour 0 at the current image depth, then
    /// any non-negative id becomes the scene and is cleared.
    /// </summary>
    private void procBtnNotification()
    {
        if (nNotificationID < 0)
        {
            return;
        }
        if (nNotificationID == 999)
        {
            Graphics2D.setZ(Image2D.depth);
            Graphics2D.setColor(0);
            Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
        }

        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}


/// <summary>
/// One mail entry, holding the values passed to CtrlMail.addMail.
/// </summary>
public class MailRow
{
	private CtrlMail parent;
	public long nTM;
	public long nMailID = -1;
	public string m_strSender;
	public string m_strcontent;
	public string m_strPostMsg;
	public int m_nType;
	public int m_nRewardCnt;
	public int m_nRead;
	public int m_nExpiredTime;
	
	public MailRow(CtrlMail p, long nID, string sender, string content,
		string postMsg, int nType, int rewardCnt, int nRead, int nExpiredTime)
	{
		parent = p;
		nMailID = nID;
		// Sender, content and post message must be non-null, because Trim() is called on each of
		// them.
		m_strSender = sender.Trim();
		m_strcontent = content.Trim();
		m_strPostMsg = postMsg.Trim();
		m_nType = nType;
		m_nRewardCnt = rewardCnt;
		m_nRead = nRead;
		m_nExpiredTime = nExpiredTime;
	}
}
