/*
 * Builds the main menu screen: a row of buttons, a scrollable ranking list and a fixed bar for the
 * player's own rank. prepare() creates the buttons and images, fills the shared static rank table
 * with empty entries and sends the first ranking request. Each onPaint() draws the background,
 * then the ranking through rankWnd(), then the buttons, and finally acts on the button pressed
 * last in procBtnNotification(). The static bShowRank flag chooses between a blinking "receiving"
 * label and the ranking rows, so it has to be set true before any rows appear.
 */
using UnityEngine;
using System;

public class CtrlMainMenuFB : CtrlMainMenu
{
	/// <summary>
	/// Button positions in the order prepare() creates the buttons; indices 7 and 8 are the two
	/// ranking tabs, which onPaint() also uses to place the tab cursor.
	/// </summary>
	public int[] nMainMenuXpos = {50, 244,438,632, 832,734,734,360,520};
	public int[] nMainMenuYpos = {30, 30,30,30,30,488,132,132,132};

	public Image2D  mainpopup;
	public Image2D  imgvsBack;
	public Image2D  imgMainTopBar;
	public Image2D  imgRankCursor;
	/// <summary>
	/// Only index 1 is read, in onPaint(): the popup is drawn at (20,112).
	/// </summary>
	public int[]	nImageXpos	= {30, 20,			70			};
	public int[]	nImageYpos	= {20, 112,			142			};
	public int      nMyLevel;
	public int      m_nRankCursor;

	public Image2D  imgAchiveAlarm;

	protected MSFont fontReceiving;

	public const int MAX_RANK = 21;

	public const int   DF_RANKING_START_XPOS   = 46;    //랭킹 시작 위치(X)
	public const int   DF_RANKING_START_YPOS   = 216;    //랭킹 시작 위치(Y)
	public const int   DF_RANKING_YGAP =   84;			//랭킹 간격.

	/// <summary>
	/// Per-row text objects, built lazily by rankWnd() and indexed like rankList; the last slot
	/// (nMaxRank - 1) belongs to the player's own bar.
	/// </summary>
	protected MSFont[] fontScore = new MSFont[MAX_RANK];
	protected MSFont[] fontLevel = new MSFont[MAX_RANK];
	protected MSFont[] fontUserID = new MSFont[MAX_RANK];
	protected MSFont[] fontRank = new MSFont[MAX_RANK];

	public int[]  nFontXpos = { 80,  234, 538,538, 564,564,564,564};
	public int[]  nFontYpos = {428,  428, 174,225, 275,326,376,426};

	/// <summary>
	/// Static, so the table outlives each menu instance; prepare() allocates the entries only the
	/// first time, while rankList[0] is still null.
	/// </summary>
	public static RankData[] rankList = new RankData[MAX_RANK];
	public static int  nMaxRank;
	public static int  nMyRank;
	public static bool bShowRank = false;
	public ClippingPanel rankPanel = null;

	public float fNowTime;
	public bool  bNowPopup;


	public override void prepare()
	{
		m_nRankCursor = 0;
		Ctrl.theSoundMgr.playBG( SoundItem.Type.IntroBg );

		fNowTime		= 0.0f;
		bNowPopup		= false;
		PacketSyncInfo.getInstance.Init();
		PacketSyncInfo.getInstance.InitWinID();
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		DataInfo.getInstance.InitNumber();		/// 이니셜 후 넘버 값을 길러오기..

		PacketSyncInfo.getInstance.setSingleWin(false);

		int btnID	= 0;

		// Each button is wired to a notification ID that procBtnNotification() reads later: 250
		// and 260 switch ranking tabs, and every other ID becomes the next scene number.
		CtrlButton	btnHero = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 23 , "bt_skill" , true ) );
		btnHero.setNotify( new CtrlNotify(this , 160 ) );
		addChild(btnHero);
		btnID++;

		int nBtnOffsetWidth = 0;
		if ( Locale.isKorea() == false )
		{
			// Outside Korea the second button moves 14 px left, so it sits at x = 244 - 14 = 230.
			nBtnOffsetWidth = 14;
		}

		CtrlButton	btnBuy = new CtrlButton( nMainMenuXpos[btnID] - nBtnOffsetWidth , nMainMenuYpos[btnID] ,  new Image2D( 23 , "bt_guest" , true ) );
		btnBuy.setNotify( new CtrlNotify(this , 190 ) );
		addChild(btnBuy);
		btnID++;

		CtrlButton	btnShop = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 23 , "shop" , true ) );
		btnShop.setNotify( new CtrlNotify(this , 110 ) );
		addChild(btnShop);
		btnID++;

		CtrlButton	btnInbox = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 23 , "bt_mail" , true ) );
		btnInbox.setNotify( new CtrlNotify(this , 200 ) );
		addChild(btnInbox);
		btnID++;

		CtrlButton	btnOption = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 23 , "bt_option" , true ) );
		btnOption.setNotify( new CtrlNotify(this , 170 ) );
		addChild(btnOption);
		btnID++;

		CtrlButton      btnGameStart = new CtrlButton(nMainMenuXpos[btnID], nMainMenuYpos[btnID], new Image2D(23, "bt_start", true));
		btnGameStart.setNotify(new CtrlNotify(this, 180));
		addChild(btnGameStart);
		btnID++;

		CtrlButton	btnAdvantage = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 23 , "bt_adventage" , true ) );
		btnAdvantage.setNotify( new CtrlNotify(this , 150 ) );
		addChild(btnAdvantage);
		btnID++;

		CtrlButton	btnRankingNearby = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 4 , "bt_nearby" , true ) );
		btnRankingNearby.setNotify( new CtrlNotify(this , 250 ) );
		addChild(btnRankingNearby);
		btnID++;

		CtrlButton	btnRankingTop = new CtrlButton( nMainMenuXpos[btnID] , nMainMenuYpos[btnID] ,  new Image2D( 4 , "bt_top" , true ) );
		btnRankingTop.setNotify( new CtrlNotify(this , 260 ) );
		addChild(btnRankingTop);
		btnID++;

		imgRankCursor			= new Image2D( 39 , "bt_choose_tap" , false );
		mainpopup				= new Image2D( 39 , "rank_popup" , false );
		imgMainTopBar			= new Image2D( 1, "main_back" , false );
		imgvsBack				= new Image2D( 39 , "back" , false );

		nMyLevel				= MainApp.getInstance.getMyLevel( false );

		imgAchiveAlarm			= new Image2D( 30 , "alram_new" , false );
		imgAchiveAlarm.setZ( 0.0f );

		fontReceiving = new MSFont( def.getString(defText.Type.RECEIVE_RANK) );

		// nData = -1 marks an entry as empty, and rankWnd() stops drawing at the first such entry,
		// so these defaults are never shown as rows.
		if ( rankList[0] == null )
		{
			for(int i = 0; i < MAX_RANK; i++)
			{
				rankList[i] = new RankData();
				rankList[i].nData = -1;
				rankList[i].nLv   = i + 1 ;
				rankList[i].nRank = i + 1;
				rankList[i].strID = "player" + (i + 1);
				rankList[i].strUserName = "Name" + (i + 1);
				rankList[i].strRecord = "dskfjadskfjkadsfjkldsjfkldsf";
				rankList[i].strLanguage = "KR";
			}
		}

		// nMaxRank = 21 equals MAX_RANK, so the loops in RankDataInit() and rankWnd() cover every
		// slot.
		nMyRank = 0;
		nMaxRank = 21;
		bShowRank = false;

		// The rows stay hidden until bShowRank becomes true.
		MainApp.getInstance. SendRanking(0, 20);
	}

	/// <summary>
	/// Restores the defaults on existing entries without reallocating them (strRecord keeps its
	/// value), then destroys the cached row fonts so rankWnd() builds them again from the new data.
	/// </summary>
	public void  RankDataInit()
	{
		for( int i = 0; i < MAX_RANK; i++ )
		{
			if ( rankList[i] != null )
			{
				rankList[i].nData = -1;
				rankList[i].nLv   = i + 1 ;
				rankList[i].nRank = i + 1;
				rankList[i].strID = "player" + (i + 1);
				rankList[i].strUserName = "Name" + (i + 1);
				rankList[i].strLanguage = "KR";
			}
		}

		for( int i = 0; i < nMaxRank; i++ )
		{
			if ( fontRank[i] != null )
			{
				fontRank[i].destroy();
				fontRank[i] = null;
			}

			if (fontLevel[i] != null)
			{
				fontLevel[i].destroy();
				fontLevel[i] = null;
			}
			if (fontScore[i] != null)
			{
				fontScore[i].destroy();
				fontScore[i] = null;
			}
			if (fontUserID[i] != null)
			{
				fontUserID[i].destroy();
				fontUserID[i] = null;
			}
		}
	}

	public override void release()
	{
		if (imgAchiveAlarm != null)			imgAchiveAlarm.destroy();		imgAchiveAlarm		= null;
		if (imgRankCursor != null)			imgRankCursor.destroy();		imgRankCursor = null;
		if (mainpopup !=null)               mainpopup.destroy();            mainpopup=null;
		if (imgMainTopBar !=null)           imgMainTopBar.destroy();        imgMainTopBar=null;
		if (imgvsBack !=null)               imgvsBack.destroy();            imgvsBack=null;

		// Runs before base.release() so the row fonts are destroyed while this object still holds
		// them.
		RankDataInit();

		if (rankPanel != null)				rankPanel.destroy();			rankPanel = null;
		if (fontReceiving != null)			fontReceiving.destroy();		fontReceiving = null;

		base.release();
		removeAllChild();

		Graphics2D.release( );
	}

//==========================================================================================
	public virtual void rankWnd()
	{
		// gapY is the y offset of the current row inside the panel and grows by 84 per row.
		int  gapY = 0;
		int  yGap = DF_RANKING_YGAP;
		int i;

		// With nMaxRank at 21 this is slot 20, which is kept for the player's own bar and never
		// drawn as a list row.
		int  nRank = nMaxRank - 1;
		
		if ( bShowRank == true )    //네트워크에서 내 랭크를 못 읽을 때까지.
		{
			if ( rankPanel == null )
			{
				// The panel starts 10 px above the first row, at (46, 206), and is 336 px tall.
				rankPanel = new ClippingPanel( DF_RANKING_START_XPOS , DF_RANKING_START_YPOS - 10 , GameManager.ASW - 390 , 336 , true );
			}
			
		    // Rows are added to the panel only while it is not showing.
		    if ( rankPanel != null && rankPanel.isShow() == false )
		    {
				 for (  i = 0 ; i<  nMaxRank; i++ )
				 {
				   if ( rankList[i] != null && ( rankList[i].strID.Length <= 0 ||  rankList[i].nData < 0 ))
				   {
						break;
				   }
				 }
			
				 //해당 화면에 보여줄 숫자만큼,, 반복한다.
				 for(  i = 0; i < nMaxRank; i++ )
				 {
					if ( rankList[i] != null && rankList[i].strID.Length > 0 && rankList[i].nData >= 0 )
					{	
						if ( fontRank[i] == null )
						{
							fontRank[i] = new MSFont( rankList[i].nRank.ToString()                    , 2.0f, false );
							fontRank[i].setColor( 0xffffd700 );
						}

						if (fontScore[i] == null)
						{
							fontScore[i] = new MSFont( rankList[i].nData.ToString()                      , 1.4f, false );
						}

						if (fontUserID[i] == null)
						{
							fontUserID[i] = new MSFont( rankList[i].strUserName , 1.4f, false );
						}

						if (fontLevel[i] == null)
						{
							fontLevel[i] = new MSFont( rankList[ i ].strRecord  , 1.4f, false );
						}
						
						//꼴찌는 뿌려주지 않는다.
						if ( i < nMaxRank  - 1 )	
						{
							Image2D	img;
							// The row whose rank equals nMyRank gets the "bar_mine" background;
							// every other row gets "bar_others".
							if( rankList[i].nRank == nMyRank )
							{
								img = new Image2D( 39, "bar_mine", false );
							}
							else
							{
								img = new Image2D( 39, "bar_others", false );
							}
							rankPanel.addPlane( img , 4, gapY + 4 , exPlane.Anchor.TopLeft );
							img.show();

							img = new Image2D( 7 , rankList[i].strLanguage , false );
							rankPanel.addPlane(img , 290 , gapY + 8 , exPlane.Anchor.TopLeft );
							img.show();

							rankPanel.addPlane( fontRank[i]  ,30, gapY , false , exPlane.Anchor.TopLeft , false );
							rankPanel.addPlane( fontScore[i] , 418, gapY + 8 , false , exPlane.Anchor.TopLeft , false );

							DataInfo.strImageNameClear();
							// The tier icon name is "tier" followed by the level that
							// getOtherLevel() derives from the row's score.
							DataInfo.strImageNameBuilder.Append("tier").Append( MainApp.getInstance.getOtherLevel( (int)rankList[i].nData , true ) );
							img = new Image2D( 39 , DataInfo.strImageNameBuilder.ToString() , false );
							rankPanel.addPlane(img , 442+52 , gapY + 8 + 4 , exPlane.Anchor.TopLeft );
							img.show();

							rankPanel.addPlane( fontUserID[i] , 160, gapY + 8 , false , exPlane.Anchor.TopLeft , false );
							rankPanel.addPlane( fontLevel[i] , 160, gapY + 4 + 40 , false , exPlane.Anchor.TopLeft , false );
						}
					}
					else
					{	
						break;
					}

					gapY+=yGap;
				}
		     
				rankPanel.setMaxScroll( yGap , i , 0 );
		     }
		     
		     if ( rankPanel != null )
		     {
			    rankPanel.draw();
			 }

		   // The own-rank fonts are built once, on the first frame that shows ranks, from the
		   // player's name, rank, level and diamond count.
		   if ( fontRank[nRank] == null )
		   {
				if ( fontUserID[nRank] == null )
				{
					fontUserID[nRank] = new MSFont( MainApp.getInstance.strUserName.ToString() , 1.4f, false );
				}

				if ( fontRank[nRank] == null )
				{
					fontRank[nRank] = new MSFont( nMyRank.ToString()                                        , 1.4f, false );
					fontRank[nRank].setColor( 0xffffd700 );
				}

				if ( fontLevel[nRank] == null )
				{
					fontLevel[nRank] = new MSFont( MainApp.getInstance.getMyLevel( false).ToString()   , 1.4f, false );
					fontLevel[nRank].setColor( 0xff000000 );
				}

				if ( fontScore[nRank] == null )
				{
					fontScore[nRank] = new MSFont( MainApp.getInstance.nDiamondCount.ToString()          , 1.4f,false);
				}
			}

			if ( fontRank[nRank] != null )
			{
				int X =  46-2 ; 							    //랭킹 UI X
				// The own bar sits below nine row gaps: 9 * 84 + 216 + 16 = 988, with X = 44.
				int Y =  9 *  yGap +216 + 16;     //랭킹 UI Y
				ci.draw( 39 , "bar_mine"	, X	, Y , exPlane.Anchor.TopLeft , false );

				// With an empty user name the bar shows the no-rank text instead of the rank,
				// flag, score and name.
				if ( MainApp.getInstance.strUserName == string.Empty )
				{
					if ( fontUserID[nRank] != null )
					{
						fontUserID[nRank].drawString(def.getString(defText.Type.NORANK) , 180, Y+4, exPlane.Anchor.TopLeft).setZ(Image2D.depth);
					}
				}
				else
				{
					// The rank number is centred at (106, Y + 18).
					fontRank[nRank].drawString(  X + 62  , Y+18  , exPlane.Anchor.MidCenter).setZ(Image2D.depth);

					ci.draw( 7 ,MainApp.getInstance.strContryCode , X + 526   , Y + 2 , exPlane.Anchor.TopLeft , false );
					if ( fontScore[nRank] != null )
					{
						fontScore[nRank].drawString(MainApp.my.RP.ToString() , 380, Y+4, exPlane.Anchor.TopLeft).setZ(Image2D.depth);
					}
					if ( fontUserID[nRank] != null )
					{
						fontUserID[nRank].drawString(MainApp.getInstance.strUserName , 180, Y+4, exPlane.Anchor.TopLeft).setZ(Image2D.depth);
					}
				}
			}

	 	   // The receiving label is destroyed once ranks are shown, so it stays gone until
	 	   // prepare() creates it again, even after a tab switch sets bShowRank back to false.
	 	   if ( fontReceiving != null )
		   {
		      fontReceiving.destroy();
		      fontReceiving = null;
		   }
		}
		else
		{
			if ( fontReceiving != null )
			{
				// Moves down 10 px during the first half of each 500-unit cycle of the system
				// time, which makes the label bounce while it waits.
				fontReceiving.drawString(GameManager.cx -180, GameManager.cy - 30 +((def.getSystemTime()%500 < 250 ) ? 10 : 0 ) , exPlane.Anchor.MidCenter).setZ(Image2D.depth);
			}
		}
	}

	public override void onPaint()
	{
		// Drawing order sets the layering: background, ranking, scrolling, alarm and tab cursor,
		// then the child buttons, and finally the notification handling.
		imgMainTopBar.draw( 0 , 0 );
		mainpopup.draw( nImageXpos[1] ,nImageYpos[1]  );
		// The second background is placed 14 px to the right of the popup's width.
		imgvsBack.draw( nImageXpos[1] +14 +  mainpopup.getWidth(),nImageYpos[1]);

		rankWnd();

		if ( rankPanel != null )
		{
			rankPanel.scrollProc();
		}

		puzzleInfo.getInstance.CheckGoldCount();
		if ( puzzleInfo.getInstance.IsWholeQuestComplete() == true )
		{
			// Drawn at (244 + 130, 32), next to the second button.
			imgAchiveAlarm.draw( (float)( nMainMenuXpos[1] + 130  ) , (float)( nMainMenuYpos[1] + 2 ) );
		}

		// The cursor index is offset by 7 to reach the tab positions: m_nRankCursor = 1 gives (520
		// - 2, 132 - 2) = (518, 130).
		imgRankCursor.draw((float)(nMainMenuXpos[m_nRankCursor + 7] -2 ),(float)(nMainMenuYpos[m_nRankCursor + 7] -2 ));

		base.onPaint();

		procBtnNotification();
	}

//==========================================================================================


	public override bool onPressed( int px ,  int py )
	{
		// The ranking panel handles the press first; if it takes it, the buttons never see it.
		// onDragged and onReleased follow the same rule.
		if ( rankPanel != null )
		{
			if ( rankPanel.onPressed( px , py ) == true )
			{
				return true;
			}
		}

		return base.onPressed( px , py );
	}

	public override bool onDragged( int px ,  int py )
	{
		if ( rankPanel != null )
		{
			if (rankPanel.onDragged( px , py ) == true )
			{
				return true;
			}
		}


		return base.onDragged( px , py );
	}

	public override bool onReleased( int px ,  int py )
	{
		if ( rankPanel != null )
		{
			if (rankPanel.onReleased( px , py ) == true )
			{
				return true;
			}
		}

		return base.onReleased( px , py );
	}
	
	
	private void  procBtnNotification()
	{
		// A negative ID means nothing is pending; every handled branch resets the ID to -1 so it
		// runs only once.
		if ( nNotificationID < 0 ) return;
		
		// Both tab IDs throw away the panel and row fonts, hide the rows and request the list for
		// the selected tab (0 for nearby, 1 for top). The next frame then builds a new panel once
		// bShowRank is set true again.
		if ( nNotificationID == 250)
		{
			m_nRankCursor = 0;
			if ( rankPanel !=null )
			{
					rankPanel.destroy();
					rankPanel = null;
			}
			
			RankDataInit();
			bShowRank = false;
			MainApp.getInstance.SendRankInfoParsor( m_nRankCursor );
			nNotificationID = -1;
		}
		else if(nNotificationID == 260)
		{
			m_nRankCursor = 1;
			if ( rankPanel !=null )
			{
					rankPanel.destroy();
					rankPanel = null;
			}
			RankDataInit();
			
			bShowRank = false;
			MainApp.getInstance.SendRankInfoParsor( m_nRankCursor );
			nNotificationID = -1;
		}
		else
		{
			// Any other button ID is handed over directly as the next scene number.
			MainApp.getInstance.nScene = nNotificationID;
			nNotificationID = -1;
		}
	}
}
