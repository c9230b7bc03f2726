/*
 * Runs the skill tree screen: a four-tab grid of skill icons, a list of equipped skills, an info
 * panel and an upgrade button that costs Elroro. prepare builds the buttons, images and the
 * current tab's Skill objects, and release tears them down. Touch handlers select icons, drag tree
 * icons onto the equip bar to equip them, and drag equipped skills out of it to unequip them.
 * Button notifications are not handled when they arrive but at the end of each onPaint through
 * procBtnNotification. After every change to the selection or to a level, CulculateButton
 * recomputes whether the upgrade button is enabled.
 */
using UnityEngine;
using System;


public class CtrlSkillTree : CtrlScene
{

	/// <summary>
	/// Top bar image that TopbarDraw draws under the cash and Elroro counters.
	/// </summary>
	public Image2D topbar;

	public Image2D imgTreeChart;

	public Image2D imgDragText;
	public Image2D mySkillbar;
	public Image2D skillInfo;
	public Image2D[] skillBox = new Image2D[4];
	/// <summary>
	/// Row of the equipped-skill list that is selected, or -1 when the selection comes from the
	/// tree instead. While it is 0 or more, CulculateButton, onPaint and UpGradeItem all read
	/// DataInfo.pMyEquipSkill rather than pSkill.
	/// </summary>
	public int m_nMySkillIndex;
	public Image2D stoneBox;
	public Image2D selectCursor;
	/// <summary>
	/// One empty-slot frame for each of the 10 icon positions of a tab, drawn under the skill
	/// icons.
	/// </summary>
	public Image2D[] emptybox = new Image2D[10];

	public int nAddXpos = 100;
	
	
	
	/// <summary>
	/// Selected slot within the current tab (0 to 9), not an absolute index into nIconIndex; add
	/// nSubIndex to read the layout tables.
	/// </summary>
	public int nSelectIndex;
	public int nSelectCursorIndex;

	/// <summary>
	/// Screen positions of the four stone tab buttons that prepare creates.
	/// </summary>
	public int[] nStoneTapXpos = new int[]{184,184,184,184};
	public int[] nStoneTapYpos = new int[]{82,164,244,326};
	/// <summary>
	/// Menu button positions, read by the running counter i in prepare (2 for back, 5 for upgrade)
	/// and by fixed indexes 6 for reset and 7 for the price text.
	/// </summary>
	public int[] nMainMenuXpos = new int[]{470,856,950,   820,820,820, 760,856 };
	public int[] nMainMenuYpos = new int[]{30,30,18  ,424,424,514   , 10,540 };
	/// <summary>
	/// Icon X positions for 40 slots, 10 per tab; tab t uses entries t*10 to t*10+9. An entry of -1
	/// marks a slot with no skill, such as slot 5 of tab 0.
	/// </summary>
	public int[] nIconXpos = new int[]{ 348, 490, 348,614,884,-1
		
		                                    ,348, 614,884,884		
		                                    ,338, 338, 484, 616, 748, 880, 550, 748, 748, 880
		                                    ,338, 338, 486, 616, 748, 880, 550, 748, 748, 880
		                                    ,338, 338, 485, 615, 878, 550, 748, 878, 748, 550
};

	public int[] nIconYpos = new int[]{ 304, 304, 106,106,106,-1

		                             ,206, 206, 206,304
		                             ,150, 256, 106, 106, 106, 106, 256, 206, 304, 304
		                             ,150, 256, 106, 106, 106, 106, 256, 206, 304, 206
		                             ,150, 256, 106, 106, 106, 206, 200, 252, 304, 304
};
	/// <summary>
	/// Skill icon numbers for the same 40 slots; -1 means the slot is empty. getNextItemIndex also
	/// treats this table as the upgrade order.
	/// </summary>
	public int[] nIconIndex = new int[]{7,8,0,1,2,-1
		
		                             ,3,4,5,6
		                             ,13,11,10,14,15,16,12,18,17,19
		                             ,23,21,20,24,25,28,22,26,29,27
		                             ,33,31,30,34,35,32,36,38,37,39
};





	/// <summary>
	/// Anchors of the three panels: [0] equip bar, [1] tree area, [2] info panel.
	/// </summary>
	public int[] nImageXpos = new int[]{18,278,168};
	public int[] nImageYpos = new int[]{66,66,436};

	public int nSelectSubMenu;

	public int nStartBoxXpos = 200;
	public int nStartBoxYpos = 90;
	/// <summary>
	/// Side length of an icon's square hit box in getTreeIndex, and the cell size in getIconIndex.
	/// </summary>
	public int nBoxDistance = 78;

	/// <summary>
	/// Offset of the current tab in the 40-entry layout tables, always nSelectSubMenu*10 (0, 10, 20
	/// or 30).
	/// </summary>
	public int nSubIndex;


	/// <summary>
	/// Handles the pending button notification once per frame, called at the end of onPaint. IDs
	/// without a case here, such as the 999 back button or the 810 reset button, fall into default
	/// and become MainApp.nScene.
	/// </summary>
	private void procBtnNotification()
	{
		if (nNotificationID < 0) return;
		
	
		switch(nNotificationID)
		{
		
			// Upgrade button: it prices the equipped-list selection if there is one, otherwise the
			// tree selection. The price is checked against Elroro before anything is deducted.
			case 220:
			{
				if(m_nMySkillIndex >= 0)
				{
					// Example: with 500 Elroro and a price of 300, the balance drops to 300 via
					// addElroro(-300), the spend is recorded, and then the upgrade runs.
					if ( DataInfo.getInstance.getElroro() >=DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].getPrice())
					{
						// 비용제거
						DataInfo.getInstance.addElroro( DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].getPrice() * -1);
						UpdateElroroText();
						DataInfo.getInstance.addSkillSpendStone(DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].getPrice());
						MainApp.getInstance.UpdateSkillSpendMoney();
						
						// Flags the next onPaint to pass true to drawInfo once, after which it is
						// cleared.
						bUpGrade = true;
						UpGradeItem();
					}
					else
					{
						// Too little Elroro: no currency changes; a question dialog is opened with
						// the not-enough text.
						MainApp.getInstance.strRData[0] =def.getString( defText.Type.MANASTOEN_NOT_GO_SHOP );
						MainApp.getInstance.LoadQuestion(580,400);
					}
					
				}
				else if(nSelectIndex >= 0)
				{
					if ( DataInfo.getInstance.getElroro() >=pSkill[ nSelectIndex ].getPrice())
					{
						// 비용제거
						DataInfo.getInstance.addElroro( pSkill[ nSelectIndex ].getPrice() * -1);
						UpdateElroroText();
						DataInfo.getInstance.addSkillSpendStone(pSkill[ nSelectIndex ].getPrice());
						MainApp.getInstance.UpdateSkillSpendMoney();
						
						bUpGrade = true;
						UpGradeItem();
					}
					else
					{
						MainApp.getInstance.strRData[0] =def.getString( defText.Type.MANASTOEN_NOT_GO_SHOP );
						MainApp.getInstance.LoadQuestion(580,400);
					}
					
				}
				
				break;
			}
		
		
			// Tab buttons 500, 510, 520 and 530 select tabs 0 to 3. Pressing the tab already open
			// does nothing, so the tab is not rebuilt.
			case 500:
			{
				if ( nSelectSubMenu !=0 )
				{
					nSelectSubMenu =0;
					nSubIndex = nSelectSubMenu*10;
					ChangeTap();
				}
				
				break;
			}
			case 510:
			{
				if ( nSelectSubMenu !=1 )
				{
					nSelectSubMenu =1;
					nSubIndex = nSelectSubMenu*10;
					ChangeTap();
				}
				
				break;
			}
			case 520:
			{
				if ( nSelectSubMenu !=2 )
				{
					nSelectSubMenu =2;
					nSubIndex = nSelectSubMenu*10;
					ChangeTap();
				}
				 
				
				break;
			}
			case 530:
			{
				if ( nSelectSubMenu !=3 )
				{
					nSelectSubMenu =3;
					nSubIndex = nSelectSubMenu*10;
					ChangeTap();
				}
				 
				
				break;
			}

			default:
			{
				MainApp.getInstance.nScene = nNotificationID;
				break;
			}
	
		}
		// Clearing the ID makes each notification run only once.
		nNotificationID = -1;
	}

	/// <summary>
	/// Skill objects for the 10 slots of the current tab; slots whose nIconIndex entry is -1 stay
	/// null. ChangeTap rebuilds them on every tab change.
	/// </summary>
	public Skill[] pSkill = new Skill[10];

	/// <summary>
	/// Only index 2 is assigned here, the upgrade button, whose enabled state CulculateButton
	/// controls.
	/// </summary>
	public CtrlButton[] pSkillButton = new CtrlButton[3];

	public Image2D[] imgTutorial = new Image2D[2];

	public int nStartImgYpos;


	/// <summary>
	/// Tutorial page being shown (0 or 1); 2 means both pages have been dismissed.
	/// </summary>
	public int m_nTutorialCount;
	public bool m_bTutorialSkillTouch;


	/// <summary>
	/// Builds the screen: resets drag and selection state, creates the counters, buttons, panel
	/// images and tab 0's skills, then sets the upgrade button's state. CulculateButton runs only
	/// after pSkill and pSkillButton[2] exist, because it reads both.
	/// </summary>
	public override void prepare ()
	{
		theSoundMgr.playBG(1);

		

		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;


		m_bPriceItemShow = true;
		DataInfo.getInstance.m_nDragMySkillXpos = 0;
		DataInfo.getInstance.m_nDragMySkillYpos= 0;
		
	
		m_nPressXpos = 0;
		m_nPressYpos = 0;
		

		m_bSkillTreeDrag = false;
		m_nSkillTreeDragIndex = -1;
		
		DataInfo.getInstance.m_bMySkillDrag= false;
		DataInfo.getInstance.m_nMySkillDragIndex = -1;

		
		m_nMySkillIndex = -1;
		
		// Slot 2 of tab 0 is the initial selection, the same one ChangeTap picks for tab 0.
		nSelectIndex = 2;
		nSelectCursorIndex = 2;
		
		
		setBounds( 0, 0 , GameManager.ASW, GameManager.ASH );
		
		
		
		int i = 0;
		
		
		// The shared builder is cleared before each use so that text from an earlier Append does
		// not carry over.
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(  DataInfo.getInstance.getCash()  );
		pCashText = new MSFont( DataInfo.strImageNameBuilder.ToString() );
		pCashText.setScale(new Vector2(2.0f,2.0f));
		pCashText.setColor(0xFFFFFFFF);
		
		
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(  DataInfo.getInstance.getElroro()  );
		
		pElroroText = new MSFont( DataInfo.strImageNameBuilder.ToString() );
		pElroroText.setScale(new Vector2(2.0f,2.0f));
		pElroroText.setColor(0xFFFFFFFF);



		
		// Price label in yellow; onPaint sets its text every frame, so it starts empty.
		pItemPriceText =new MSFont(  string.Empty );
		pItemPriceText.setScale(new Vector2(1.2f,1.2f));
		pItemPriceText.setColor(0xFFFFFF00 );
		
		
		
		CtrlButton p = null;


		p = new CtrlButton( nImageXpos[1]+684,nImageYpos[1]+20	, new Image2D(39,"refill",false) );
		p.setNotify( new CtrlNotify( this, 130 ), 130 );
		this.addChild( p );
		
		
		p = new CtrlButton( 644*0+644 +0,14	, new Image2D(39,"refill",false) );
		p.setNotify( new CtrlNotify( this, 110 ), 110 );
		this.addChild( p );
		
		p = new CtrlButton( 310,14	, new Image2D(39,"refill",false) );
		p.setNotify( new CtrlNotify( this, 120), 120 );
		this.addChild( p );
		
		
		
		// Moves i to 2 so the back button takes menu position 2; the three increments after it
		// move i to 5 for the upgrade button.
		i++;
		i++;
		
		
		p = new CtrlButton(nMainMenuXpos[i],nMainMenuYpos[i]-12,new Image2D(39,"back_btn",false));
        p.setNotify(new CtrlNotify(this,999),999);
        this.addChild(p);
		i++;
		i++;
		i++;


		
		pSkillButton[2] = new CtrlButton(nMainMenuXpos[i]+10,nMainMenuYpos[i]-70,new Image2D(27,"bt_upgrade2",true ));
		pSkillButton[2].setNotify(new CtrlNotify(this,220),220);
		this.addChild(pSkillButton[2]);
		i++;



		
		p = new CtrlButton(nMainMenuXpos[6],nMainMenuYpos[6]-4,new Image2D(27,"Reset-skill",true));
		p.setNotify(new CtrlNotify(this,810),810);
        this.addChild(p);
		
		
		
		
		
		// Sets the list position before CtrlSkillList is created and added as a child.
		DataInfo.getInstance.setMySkillListPos(1 );
		
		pSkillList = new CtrlSkillList( false);
        this.addChild(pSkillList);
		



		
		

		
		
		
		
		topbar= new Image2D( 1, "bar", false );
		
		imgDragText = new Image2D( 38, "text_box", false );
		mySkillbar = new Image2D( 38, "skill_popup_2", false );
		skillInfo = new Image2D( 38, "detri_popup", false );
		

		stoneBox = new Image2D( 38, "bg_stone", false );
		
		
		
		for ( i = 0; i< 4 ; i++)
		{
			skillBox[i] = new Image2D( 38, "tree_popup"+(i+1), false );
		}
		
		
		
		nSelectSubMenu = 0;
		nSubIndex = 0;
		
		
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append( "tree_" ).Append( ((int)nSelectSubMenu) );
		imgTreeChart = new Image2D( 41, DataInfo.strImageNameBuilder.ToString() , false );
		
		
		
		// Equip drop zone, sized to the equip bar image; onReleased tests drops against it.
		pMyEquikSkillRect.x = nImageXpos[0];
        pMyEquikSkillRect.y = nImageYpos[0];
		
        pMyEquikSkillRect.w = (int)mySkillbar.getWidth();
        pMyEquikSkillRect.h = (int)mySkillbar.getHeight();


		
		// Tree area rectangle at panel 1, with a fixed size of 744 by 354.
		pMyHaveSkillRect.x = nImageXpos[1];
        pMyHaveSkillRect.y = nImageYpos[1];
		
        pMyHaveSkillRect.w = 744;
        pMyHaveSkillRect.h = 354;

		for ( i = 0; i< 10 ; i++)
		{	
			emptybox[i] = new Image2D( 38, "empty", false );
		}
		
		
		selectCursor = new Image2D( 38, "select_effect",false );
		
		
		nYIndex = 0;
		 // The four stone tabs are registered with child IDs 1 to 4; onPaint looks them up by
		 // these IDs to dim the tabs that are not selected.
		 p = new CtrlButton(nStoneTapXpos [0],nStoneTapYpos[0]	, new Image2D(38, "stone_01", false ) );
		p.setNotify(new CtrlNotify(this,500),1	);
		this.addChild( p );
		
		p = new CtrlButton(nStoneTapXpos [1],nStoneTapYpos[1]	, new Image2D(38, "stone_11", false ) );
		p.setNotify(new CtrlNotify(this,510),2	);
		this.addChild( p );
		
		p = new CtrlButton(nStoneTapXpos [2],nStoneTapYpos[2]	, new Image2D(38, "stone_21", false ) );
		p.setNotify(new CtrlNotify(this,520),3	);
		this.addChild( p );
		
		p = new CtrlButton(nStoneTapXpos [3],nStoneTapYpos[3]	, new Image2D(38, "stone_31", false ) );
		p.setNotify(new CtrlNotify(this,530),4	);
		this.addChild( p );
		
		
		
		

		// Builds tab 0's Skill objects in the same way as ChangeTap, passing the owned level and
		// upgrade data for each icon number.
		int num = nIconIndex[ nSubIndex ];
		for ( int j = 0; j< 10 ; j++)
		{
			num = nIconIndex[ nSubIndex+j ];
			if ( num == -1)
				continue;
			
			pSkill[ j ] = new Skill( num , DataInfo.getInstance.getHaveSKill( num ), false, DataInfo.getInstance.getUpgradeSkill( num ) ,0,false );			
		}
		
		
		
		
		
		

		
		CulculateButton();
		
		
		MainApp.getInstance.Login();
		

		
		
		// Two tutorial overlays, named t4 and t5, that onReleased dismisses one at a time.
		for ( i = 0; i< 2 ; i++)
		{
			imgTutorial[ i ] = new Image2D(40, "t"+(4+i), true );
		}
		
		
		
		
		
		
		m_nTutorialCount = 0;
		m_bTutorialSkillTouch = false;



		// Hides the direct banner ad while this screen is open, but only when ads are enabled.
		if( DataInfo.getInstance.IsAdShow() == true )
		{
			Debug.Log("HideDirectBanner Call !!");
			TStoreInAppManager.Instance.HideDirectBanner ();
		}


	}
	
	/// <summary>
	/// Re-initialises the skill list and rebuilds the current tab, so levels and owned state are
	/// read again from DataInfo.
	/// </summary>
	public void SkillInitialze() 
	{
		DataInfo.getInstance.setMySkillListPos(1 );
		
		
		if( pSkillList != null )
			pSkillList.init();
		

		ChangeTap();
		
		CulculateButton();
		
	}

	
	
	
	/// <summary>
	/// Disables the upgrade button; used when the selected skill is already at max level.
	/// </summary>
	public void CulculateMaxButton() 
	{
		pSkillButton[2].setIsEnabled(false);
	}
	
	/// <summary>
	/// Enables the upgrade button only when the selected skill is owned, below max level, and
	/// DataInfo.IsStageSkillMax is false for the next level. The equipped-list selection takes
	/// priority over the tree selection.
	/// </summary>
	public void CulculateButton() 
	{
		if( m_nMySkillIndex >= 0 )
		{
		
			if(	DataInfo.getInstance.pMyEquipSkill != null)
			{
				if (DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ] != null && DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].IsMaxLevel() )
				{
					// CulculateMaxButton disables the button; the IsStageSkillMax check below only
					// runs for skills that are below max level.
					CulculateMaxButton() ;
				}
				
				
				else if (DataInfo.getInstance.pMyEquipSkill[  m_nMySkillIndex ] != null)
				{
					// Example: at level 3, IsStageSkillMax(4) decides; if it returns true the
					// button stays disabled even though the skill is not at max level.
					if(  DataInfo.getInstance.IsStageSkillMax(DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].level+1)  )
					{
						pSkillButton[2].setIsEnabled(false);
					}
					else
					{
						pSkillButton[2].setIsEnabled(true);
					}
				}
				else
				{
					pSkillButton[2].setIsEnabled(false);
				}
			}
		}
		else
		{			
			// When nothing is selected in the tree, the button keeps its previous state.
			if( nSelectIndex == -1 )
				return;
			
			if( pSkill[ nSelectIndex ] != null && pSkill[ nSelectIndex ].IsMaxLevel() )
			{
				CulculateMaxButton() ;
			}			
			else if(DataInfo.getInstance.getHaveSKill(  nIconIndex[ nSelectIndex+nSubIndex ]  ) >= 0 )
			{
				// getHaveSKill returns the owned level, and a value below 0 means the skill is not
				// owned, so the else branch disables the button for locked skills.
				if(  DataInfo.getInstance.IsStageSkillMax(DataInfo.getInstance.getHaveSKill(  nIconIndex[ nSelectIndex+nSubIndex ]  ) + 1)  )
				{
					pSkillButton[2].setIsEnabled(false);
				}
				else
				{
					pSkillButton[2].setIsEnabled(true);
				}
			}
			else
			{
				pSkillButton[2].setIsEnabled(false);
			}
		}
	}

	/// <summary>
	/// Destroys every image, font and Skill and sets each field to null so the checks skip it on a
	/// later call, then releases the children and Graphics2D.
	/// </summary>
	public override void release ()
	{
		for ( int i = 0; i< 2 ; i++)
		{
			if( imgTutorial[ i ] != null )
				imgTutorial[ i ].destroy();

			imgTutorial[ i ] = null;
		}




		if( imgTreeChart != null )
			imgTreeChart.destroy();

		imgTreeChart = null;



		if( topbar != null )
			topbar.destroy();
		topbar = null;
		
		if( mySkillbar != null )
			mySkillbar.destroy();
		mySkillbar = null;


		
		if( imgDragText != null )
			imgDragText.destroy();
		imgDragText = null;
		
		if( skillInfo != null )
			skillInfo.destroy();
		skillInfo = null;
		
		
		
		for (int i = 0; i<4  ; i++) 
		{
			if( skillBox[i] != null )
				skillBox[i].destroy();
			skillBox[i] = null;
		}
		
		
		
		
		


		
		if( stoneBox != null )
			stoneBox.destroy();
		stoneBox = null;
		
		
		
		if( selectCursor != null )
			selectCursor.destroy();
		selectCursor = null;
		

		
		
		if( pCashText != null )
			pCashText.destroy();
		pCashText = null;
		
		if( pElroroText != null )
			pElroroText.destroy();
		pElroroText = null;
		
		if( pItemPriceText != null )
			pItemPriceText.destroy();
		pItemPriceText = null;
		
		
		for (int i = 0; i<10  ; i++) 
		{
			if( emptybox[i] != null )	
				emptybox[i].destroy();
			emptybox[i] = null;
		}
		
		
		
		if( pSkillList != null )
		{
			pSkillList.release();
			pSkillList = null;
		}
		
		
		
		for( int i = 0; i< 10; i++)
		{
			if(pSkill[i] != null)
			{
				pSkill[i].destroy();
				pSkill[i] = null;			
			}		
		}
		
		base.release();
		removeAllChild();
		
		Graphics2D.release();
		
	}
	
	/// <summary>
	/// Rewrites the cash counter from DataInfo, using the separate font-name builder.
	/// </summary>
	public void UpdateCashText() 
	{		
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(  DataInfo.getInstance.getCash() );
		
		pCashText.setString( DataInfo.strFontNameBuilder.ToString() );
		
	}
	
	/// <summary>
	/// Called after each upgrade purchase so the Elroro counter shows the deducted balance.
	/// </summary>
	public void UpdateElroroText() 
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getElroro());
		
		pElroroText.setString( DataInfo.strFontNameBuilder.ToString() );
		
	}
	
	/// <summary>
	/// Draws the top bar with cash at x 550 and Elroro at x 202, both centred on y 28 and formatted
	/// with thousands commas.
	/// </summary>
	public void TopbarDraw() 
	{
		topbar.draw( 4, 0 );
		
		int xpos =550;
		int ypos =28;
		
		pCashText.drawNumCommaString( xpos ,ypos, exPlane.Anchor.MidCenter);
		
		
		xpos =202;
		ypos =28;
		
		pElroroText.drawNumCommaString(xpos ,ypos,  exPlane.Anchor.MidCenter);
		
	}
	
	
	
	
	/// <summary>
	/// Switches to the tab in nSelectSubMenu: it destroys the old chart and Skills, clears the
	/// equipped-list selection, selects the tab's default slot, and rebuilds Skills and the chart
	/// for the new tab. The caller must have set nSubIndex beforehand.
	/// </summary>
	public void ChangeTap() 
	{
		
		if( imgTreeChart != null )
			imgTreeChart.destroy();
		imgTreeChart = null;
		
		
		for( int i = 0; i< 10; i++)
		{
			if(pSkill[i] != null)
			{
				pSkill[i].destroy();
				pSkill[i] = null;
			}		
		}
		
		
		m_nMySkillIndex = -1;
		
		// Default selection: slot 2 on tab 0, slot 1 on the other tabs.
		switch(nSelectSubMenu)
		{
			case 0 :
			{
					
				nSelectIndex = 2;
				nSelectCursorIndex = 2;
				
				break;
			}
			case 1:
			{
				nSelectIndex = 1;
				
				nSelectCursorIndex = 1;
				
				break;
			}
			case 2:
			{
				nSelectIndex = 1;
				
				nSelectCursorIndex = 1;
				
				break;
			}
			case 3:
			{
				nSelectIndex = 1;
				nSelectCursorIndex  = 1;
				break;
			}
				
			
		}

		
		int num = nIconIndex[ nSubIndex ];
		for ( int i = 0; i< 10 ; i++)
		{
			num = nIconIndex[ nSubIndex+i ];
			if ( num == -1)
				continue;
			
			pSkill[ i ] = new Skill( num , DataInfo.getInstance.getHaveSKill( num ), false, DataInfo.getInstance.getUpgradeSkill( num ) ,0,false);		
		}
		
		
		// The chart image name is tree_ followed by the tab number, for example tree_2 for the
		// third tab.
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append( "tree_" ).Append( ((int)nSelectSubMenu) );
		imgTreeChart = new Image2D( 41, DataInfo.strImageNameBuilder.ToString() , false );
		
		
		CulculateButton();
        
		
	}	
	
	/// <summary>
	/// Draws the panels, the icons of the current tab, the cursor, the info panel and the price,
	/// then the children and the tutorial overlay, and finally processes the pending button
	/// notification.
	/// </summary>
	public override void onPaint ()
	{
		TopbarDraw();
		
		imgDragText.draw( nImageXpos[2]+60, nImageYpos[2]-20  );
		
		mySkillbar.draw( nImageXpos[0], nImageYpos[0]  );
		
		
		
		stoneBox.draw( 168, nImageYpos[1]  );
		

		
		skillInfo.draw( nImageXpos[2], nImageYpos[2]  );
		
		// Only the info box of the selected tab is drawn in place; the other three are drawn 3000
		// pixels to the right, off screen.
		for (int i = 1; i<5  ; i++) 
		{
			if( nSelectSubMenu+1 == i)
				skillBox[i-1].draw( nImageXpos[2], nImageYpos[1]  );
			else
				skillBox[i-1].draw( nImageXpos[2]+3000, nImageYpos[1]  );
		}

		
		if( imgTreeChart != null )
			imgTreeChart.draw( nImageXpos[1], nImageYpos[1]  );
		
		
		for (int i = 0; i<10  ; i++) 
		{
			// Slots with no skill draw their frame 1000 pixels lower, off screen.
			if( nIconIndex [i+nSubIndex] >= 0)
			{
				emptybox[i].draw( nIconXpos[i+nSubIndex], nIconYpos[i+nSubIndex]  );					
			}
			else
			{
				emptybox[i].draw( nIconXpos[i+nSubIndex], nIconYpos[i+nSubIndex] + 1000 );					
			}
			
			
			
			int num = nIconIndex [i+nSubIndex] ;
			
			if( num != -1 && pSkill[ i ] != null )
			{
				
				
				
				// Owned skills have their lock removed and are drawn as icons. While a drag is
				// active, the dragged icon follows the finger by the offset from onDragged.
				if(DataInfo.getInstance.getHaveSKill( num ) >= 0 )
				{
					if( pSkill[ i ]  != null)	
						pSkill[ i ].deleteLock();

					if( m_bSkillTreeDrag && m_nSkillTreeDragIndex == i )
					{
						pSkill[ i ].drawTreeIcon( nIconXpos[i+nSubIndex] + m_nDragIconAddXpos , nIconYpos[i+nSubIndex] + m_nDragIconAddYpos,DataInfo.getInstance.getAbelNew(  num ) );					
					}
					else
					{
						pSkill[ i ].drawTreeIcon( nIconXpos[i+nSubIndex] , nIconYpos[i+nSubIndex] ,DataInfo.getInstance.getAbelNew(  num ) );					
					}
					
				}
				else
				{
					pSkill[ i ].drawLock(	 nIconXpos[i+nSubIndex] , nIconYpos[i+nSubIndex]  );	
				}			
			}
			
		}
		
		
		// Example: tab 1 with the cursor on slot 1 reads entry 11, so the cursor is drawn at (337,
		// 255), one pixel up and left of the icon.
		if( nSelectCursorIndex >= 0 )
		{
			selectCursor.draw( nIconXpos[nSelectCursorIndex+nSubIndex]-1, nIconYpos[nSelectCursorIndex+nSubIndex]-1  );
		}
		
		
		// The equipped-list selection takes priority over the tree selection when the info panel
		// is drawn.
		if( m_nMySkillIndex >= 0 )
		{
			if(DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ] != null)
			{
			
				// bUpGrade is passed true for exactly one frame after a purchase and is then
				// cleared.
				DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].drawInfo( 208,450, false , bUpGrade ,false ,0);
				
				if( bUpGrade )
					bUpGrade = false;
				
				
				// The price is hidden by drawing empty text 3000 pixels off screen when no further
				// upgrade is allowed.
				if(  DataInfo.getInstance.pMyEquipSkill[  m_nMySkillIndex ].IsMaxLevel()  ||  DataInfo.getInstance.IsStageSkillMax(DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].level+1)  )
				{
					pItemPriceText.drawNumCommaString( string.Empty, nMainMenuXpos[7]+64  +3000, nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
					
					
				}
				else 
				{
					if ( pSkillButton[2] != null)
					{
						if( m_bPriceItemShow )
						{
							pItemPriceText.drawNumCommaString(  DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].getPrice().ToString() , nMainMenuXpos[7]+64  , nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
						}
						else
						{
							pItemPriceText.drawNumCommaString( string.Empty , nMainMenuXpos[7]+64+3000  , nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
						}
					}
					else
					{
						pItemPriceText.drawNumCommaString( string.Empty  , nMainMenuXpos[7]+64+3000 , nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
					}
				}
			}
			
			
		}
		else if( nSelectIndex != -1 && nIconIndex[ nSelectIndex+nSubIndex ] >= 0 )
		{
			
			
			
			// For a tree skill that is not owned, drawInfo receives true and no price is shown.
			if(DataInfo.getInstance.getHaveSKill(  nIconIndex[ nSelectIndex+nSubIndex ]  ) >= 0 )
			{
				if( nSelectCursorIndex > 0 )
				{
					pSkill[ nSelectIndex ].drawInfo( 208,450, false , bUpGrade ,false ,nIconIndex[ nSelectCursorIndex+nSubIndex ]);
				}
				else
				{
					pSkill[ nSelectIndex ].drawInfo( 208,450, false , bUpGrade ,false ,nIconIndex[ nSelectCursorIndex+nSubIndex ]);
				}
				
				if( bUpGrade )
					bUpGrade = false;
				
				// Same rule as in CulculateButton: no price at max level or when IsStageSkillMax
				// is true for the next level.
				if(pSkill[ nSelectIndex ].IsMaxLevel() || DataInfo.getInstance.IsStageSkillMax(pSkill[ nSelectIndex ].level+1) )
				{
					pItemPriceText.drawNumCommaString( string.Empty , nMainMenuXpos[7]+64+3000, nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
					
				}
				else 
				{
					if ( pSkillButton[2] != null )
					{
						if( m_bPriceItemShow )
						{
							pItemPriceText.drawNumCommaString(  pSkill[ nSelectIndex ].getPrice()+ string.Empty, nMainMenuXpos[7]+ 64   , nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
						}
						else
						{
							pItemPriceText.drawNumCommaString( string.Empty, nMainMenuXpos[7]+ 64 +3000 , nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
						}
					}
					else
					{
						pItemPriceText.drawNumCommaString( string.Empty,nMainMenuXpos[7]+64 +3000, nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
					}
				}
			}
			else
			{
				if( nSelectCursorIndex > 0 )
				{
					pSkill[ nSelectIndex ].drawInfo( 208,450, false , bUpGrade ,true,nIconIndex[ nSelectCursorIndex+nSubIndex ] );
				}
				else
				{
					pSkill[ nSelectIndex ].drawInfo( 208,450, false , bUpGrade ,true,nIconIndex[ nSelectCursorIndex+nSubIndex ] );
				}
				
				
				
				if( bUpGrade )
					bUpGrade = false;
				
				pItemPriceText.drawNumCommaString(  string.Empty, nMainMenuXpos[7]+64 +3000, nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
				
			}
		}
		else
		{
			pItemPriceText.drawNumCommaString( string.Empty, nMainMenuXpos[7]+64 +3000, nMainMenuYpos[7] +8,exPlane.Anchor.TopCenter  );
		}
		

		
		// Tab buttons 1 to 4: the selected one is opaque, the others get m_bAlpha set.
		for ( int i = 1; i< 5; i++)
		{
			if( nSelectSubMenu+1 == i)
			{
				if (getChildByID(i) != null)
					getChildByID(i).m_bAlpha = false;
			}
			else
			{
				if (getChildByID(i) != null)
					getChildByID(i).m_bAlpha = true;
			}	
		}	
		
		
		base.onPaint();
		
		

		

		
		// The tutorial overlay shows only while DataInfo.IsTutoRial() is false and pages remain
		// (count 0 or 1), and it is drawn at depth -1.
		if( !DataInfo.getInstance.IsTutoRial() && m_nTutorialCount >= 0 && m_nTutorialCount < 2 )
		{

			if( imgTutorial[ m_nTutorialCount ] != null)
				imgTutorial[ m_nTutorialCount ].draw( 4, 0 ).setZ( -1.0f );
		}
		
		
		
		
		// Button actions run after drawing, so their effects show from the next frame.
		procBtnNotification();
		
	}

	/// <summary>
	/// Static drop zones whose positions and sizes prepare sets; onReleased uses the equip zone.
	/// </summary>
	public static RECT pMyEquikSkillRect = new RECT();
	public static RECT pMyHaveSkillRect = new RECT();






	/// <summary>
	/// Static price label, shared through the class rather than each instance.
	/// </summary>
	public static MSFont pItemPriceText;
	/// <summary>
	/// Lets price display be turned off; prepare sets it to true.
	/// </summary>
	public bool m_bPriceItemShow = true;

	
	/// <summary>
	/// Maps a y coordinate to a row of the equipped list. Example: with a start of 100 and a gap of
	/// 60, py 230 gives 130/60 = 2. The caller checks beforehand that py lies inside the list.
	/// </summary>
	public int getSkillListIndex(int py)
	{
		py -= pSkillList.nStartYpos;
		
		int index = py/pSkillList.nGap;
	
		return index;
	}
	
	/// <summary>
	/// Hit-tests the current tab's icons, each a square nBoxDistance wide from its top-left corner,
	/// and returns the slot (0 to 9) or -1. Slots with a null Skill are skipped, so empty slots
	/// never match.
	/// </summary>
	public int getTreeIndex(int px, int py)
	{
		int result = -1;
		int num = 0;
		for( int i = 0; i<10 ;i++ )
		{
			num = nSubIndex+i; 		
			// Example: on tab 0, point (360, 320) lies inside slot 0's box, [348, 426) by [304,
			// 382), so the result is 0.
			if( pSkill[ i ] != null && px >= nIconXpos[num] && px < nIconXpos[num]+nBoxDistance && py >= nIconYpos[num] && py < nIconYpos[num]+nBoxDistance    )
			{
				return i ;
			}
		}
		
		
		return result;
	}
	
	
	public int nYIndex;
	public MSFont pCashText;
	public MSFont pElroroText;
	
	public CtrlSkillList pSkillList;

	
	/// <summary>
	/// The tree drag flag becomes true only in onDragged, so a press without movement does not
	/// count as a drag.
	/// </summary>
	public bool m_bSkillTreeDrag;
	public int m_nSkillTreeDragIndex;
	/// <summary>
	/// Offset of the dragged tree icon from the press point, added to its drawn position.
	/// </summary>
	public int m_nDragIconAddXpos;
	public int m_nDragIconAddYpos;




	
	/// <summary>
	/// Touch point at press time; drag offsets are measured from it.
	/// </summary>
	public int m_nPressXpos;
	public int m_nPressYpos;
	
	
	/// <summary>
	/// Handles a press: any press is swallowed while a tutorial page is showing. Otherwise it
	/// either arms a tree icon for dragging or selects a row in the equipped list, and it may open
	/// the slot purchase dialog.
	/// </summary>
	public override bool onPressed(int px, int py)
	{	
		
		
		if(! DataInfo.getInstance.IsTutoRial() )
		{
			if( m_nTutorialCount == 0 )
			{
				if( imgTutorial[ m_nTutorialCount ] != null)
				{
					return true;
				}
				
			}
			else if( m_nTutorialCount == 1)
			{
				if( imgTutorial[ m_nTutorialCount ] != null)
				{

					return true;
				}				
			}
		}
		
		
		
		int tmpSkill = getTreeIndex( px, py );
		
		if( tmpSkill >= 0)
		{
			int index = nSubIndex+tmpSkill; 		
			// Icon numbers 7 and 8 and skills for which IsAbleSkill is false can still be selected
			// on release but cannot be dragged.
			if(nIconIndex[index ] != 7 && nIconIndex[index] != 8  && DataInfo.getInstance.IsAbleSkill(nIconIndex[index]) )
			{	
				m_nPressXpos = px;
				m_nPressYpos = py;
				
				m_nSkillTreeDragIndex = tmpSkill;

				// Raises the icon's depth so it draws above the rest while dragged; onReleased
				// restores it with setZ_prev.
				pSkill[ tmpSkill ].setIconZ( Image2D.depth );
		
			}		
		}
		else
		{
			// The list hit area is 84 pixels wide and seven rows tall.
			if(  pSkillList != null
			   && px >= pSkillList.nStartXpos
			   && px < pSkillList.nStartXpos+84
			   && py >= pSkillList.nStartYpos
			   && py < pSkillList.nStartYpos+pSkillList.nGap*7 )
			{
				
	
				int tmpIndex = getSkillListIndex( py );
				
				
				DataInfo.getInstance.m_nMySkillDragIndex = tmpIndex;
				
				m_nMySkillIndex = tmpIndex;	
				
					
				// nSelectIndex takes the list row as well, but because m_nMySkillIndex is also 0
				// or more, CulculateButton uses the equipped-skill branch.
				nSelectIndex =tmpIndex;

				if (nSelectIndex != -1)
						CulculateButton();
				
				// Rows below the equip inventory count are equipped slots; the row exactly at that
				// count is the next slot, which opens a purchase question priced from
				// def.nSlotButPrice.
				if( py < pSkillList.nStartYpos+pSkillList.nGap*DataInfo.getInstance.getEquipInventory()) 
				{
					
					
				}
				else if( py <  pSkillList.nStartYpos+pSkillList.nGap*(DataInfo.getInstance.getEquipInventory()+1) ) 
				{
					pItemPriceText .setString( string.Empty );
					DataInfo.strFontNameClear();
					DataInfo.strFontNameBuilder.Append("\n").Append( def.getString( defText.Type.SLOT_BUY )  ).Append("\n\n");
					MainApp.getInstance.strRData[ 0 ] = DataInfo.strFontNameBuilder.ToString();
					
					DataInfo.strFontNameClear();
					// The price is looked up by the current inventory size, so each additional
					// slot has its own entry.
					DataInfo.strFontNameBuilder.Append("  ").Append( def.nSlotButPrice[ DataInfo.getInstance.getEquipInventory() ]);

					MainApp.getInstance.strRData2[ 0 ] = DataInfo.strFontNameBuilder.ToString();
					MainApp.getInstance.LoadQuestion( 620,490   );
				}
				
				
				m_nPressXpos = px;
				m_nPressYpos = py;
				
			}
			
			
			

			
		}
		return base.onPressed(px, py);
	}
	
	
	
	/// <summary>
	/// Turns a press into a drag: it records the offset from the press point for whichever drag was
	/// armed, tree icon or equipped row.
	/// </summary>
	public override bool onDragged(int px, int py)
	{
		
		if( m_nSkillTreeDragIndex >= 0 )
		{
			m_bSkillTreeDrag = true;
			
			m_nDragIconAddXpos = px-m_nPressXpos;
			m_nDragIconAddYpos = py-m_nPressYpos;
		}
		
		if( DataInfo.getInstance.m_nMySkillDragIndex >= 0 )
		{
			DataInfo.getInstance.m_bMySkillDrag = true;
			
			DataInfo.getInstance.m_nDragMySkillXpos = px-m_nPressXpos;
			DataInfo.getInstance.m_nDragMySkillYpos = py-m_nPressYpos;
		}
		
		return base.onDragged(px, py);
	}
	
	
	
	/// <summary>
	/// Handles a release: first it advances the tutorial, then it finishes a tree drag or an
	/// equipped-skill drag, then it updates the tree selection and the button state.
	/// </summary>
	public override bool onReleased(int px, int py)
	{
		
		
		if(! DataInfo.getInstance.IsTutoRial() )
		{
			if( m_nTutorialCount == 0 )
			{
				if( imgTutorial[ m_nTutorialCount ] != null)
				{
					imgTutorial[ m_nTutorialCount ].destroy();
					imgTutorial[ m_nTutorialCount ] = null;
					
					// Each release removes one tutorial page: count 0 moves to 1, and 1 moves to
					// 2, which stops onPaint and onPressed from showing or waiting on it.
					m_nTutorialCount = 1;
					return true;
				}
				
			}
			else if( m_nTutorialCount == 1)
			{
				if( imgTutorial[ m_nTutorialCount ] != null)
				{
					imgTutorial[ m_nTutorialCount ].destroy();
					imgTutorial[ m_nTutorialCount ] = null;
					
					m_nTutorialCount = 2;
					return true;
				}				
			}
		}
		
		
		
		
		
		if( m_bSkillTreeDrag )
		{
			m_bSkillTreeDrag = false;
			
			
			
			
			// A tree icon dropped on the equip bar is equipped only when getEquipSkillCount is
			// below getEquipInventory; a full bar falls through to the reset below.
			if (pMyEquikSkillRect.isBound(  px , py  ) )
			{
				
				
				if( DataInfo.getInstance.getEquipSkillCount() < DataInfo.getInstance.getEquipInventory() )
				{
			
					
					// The absolute layout index is the slot plus nSubIndex, for example slot 3 on
					// tab 2 is entry 23.
					DataInfo.getInstance.setEquipSkill( nIconIndex[m_nSkillTreeDragIndex+nSubIndex] ,true );
					
					
					
					
					nSelectIndex = m_nSkillTreeDragIndex;
					nSelectCursorIndex = m_nSkillTreeDragIndex;
						if (nSelectIndex != -1)
							CulculateButton();
					
					
					m_bSkillTreeDrag = false;
					m_nSkillTreeDragIndex = -1;
					
					
					
					m_nDragIconAddXpos = 0;
					m_nDragIconAddYpos = 0;
					m_nPressXpos = 0;
					m_nPressYpos = 0;
					
					
					// Returns before base.onReleased and before the tap selection below, so the
					// dropped skill stays selected.
					return false;
				}
				
				
			}
			// A drop that equipped nothing restores the icon's depth and clears all tree drag
			// state.
			pSkill[ m_nSkillTreeDragIndex ].setZ_prev( );
			
			m_bSkillTreeDrag = false;
			m_nSkillTreeDragIndex = -1;
			
			
			
			
			m_nDragIconAddXpos = 0;
			m_nDragIconAddYpos = 0;
			m_nPressXpos = 0;
			m_nPressYpos = 0;
		}
		
		
		if( DataInfo.getInstance.m_bMySkillDrag )
		{
			
			// Dropping an equipped skill anywhere outside the equip bar removes it from the
			// equipped list.
			if (!pMyEquikSkillRect.isBound(  px , py  ) )
			{
				DataInfo.getInstance.deleteEquipSkill( 			DataInfo.getInstance.m_nMySkillDragIndex	);				
				
				
				DataInfo.getInstance.m_bMySkillDrag = false;
				DataInfo.getInstance.m_nMySkillDragIndex = -1;
				
				DataInfo.getInstance.m_nDragMySkillXpos = 0;
				DataInfo.getInstance.m_nDragMySkillYpos= 0;	
				
				
				m_nPressXpos = 0;
				m_nPressYpos = 0;
				
				return false;
			}		
			
			
			DataInfo.getInstance.m_bMySkillDrag = false;
			DataInfo.getInstance.m_nMySkillDragIndex = -1;
			
			DataInfo.getInstance.m_nDragMySkillXpos = 0;
			DataInfo.getInstance.m_nDragMySkillYpos= 0;		
			
			
			
			m_nPressXpos = 0;
			m_nPressYpos = 0;
		}
		
		
		// A release over a tree icon selects it and clears the equipped-list selection, so the
		// info panel switches to the tree skill.
		int temp = getTreeIndex( px, py );
		
		
		
		if( temp >= 0)
		{
			nSelectIndex = temp;
			nSelectCursorIndex = temp;
			
			
			m_nMySkillIndex = -1;
		}

		CulculateButton();
		return base.onReleased(px, py);
		
	}
	
	/// <summary>
	/// Converts a point to a grid index of 10 per row. Example: px 160, py 200 gives (200/78)*10 +
	/// 160/79 = 20 + 2 = 22.
	/// </summary>
	public int getIconIndex( int px, int py)
	{
		int index = 0;
		
		index = (py/nBoxDistance)*10;
		index += (px)/(nBoxDistance+1);		
		
		return index ;
	}
	
	
	/// <summary>
	/// Returns the icon number that follows nNowIndex in nIconIndex, skipping one -1 entry, or 0 if
	/// it is not found. Example: icon 2 is entry 4, entry 5 is -1, so the result is entry 6, which
	/// is 3.
	/// </summary>
	public int getNextItemIndex( int nNowIndex) 
	{
		int result=0;
		
		for(int i = 0; i< 40 ;i++)
		{
			if( nIconIndex[i] == nNowIndex )
			{
				if( nIconIndex[i+1] == -1 )
				{
					result = nIconIndex[i+2];
					return result;
				}
				else
				{
					result = nIconIndex[i+1];
					return result;
				}				
			}	
		}	
		
		
		
		
		return result;
	}
	
	
	/// <summary>
	/// Set just before UpGradeItem and read by onPaint for one frame.
	/// </summary>
	public bool bUpGrade;
	
	/// <summary>
	/// Upgrades the selected skill through DataInfo.skillUpGrade, refreshes MainApp's skill data,
	/// raises the local level on success, then saves game data and configuration. Saving runs on
	/// every path, including the max-level path.
	/// </summary>
	public void UpGradeItem() 
	{
		if( m_nMySkillIndex  >= 0)
		{
			if( DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].IsMaxLevel() )
			{
				CulculateMaxButton() ;
				
			}
			else
			{
				int num = DataInfo.getInstance.pMyEquipSkill[ m_nMySkillIndex ].nIconIndex;
				
				bool ret = true;
				
				// For icon numbers 6, 16, 19, 27, 29, 37 and 39, -1 is passed instead of a
				// following icon from getNextItemIndex.
				if( num != 6 && num!= 19 && num!= 29 && num!= 39  && num!= 16 && num!= 27 && num!= 37)
				{
					ret = DataInfo.getInstance.skillUpGrade( num, getNextItemIndex( num ) );
				}
				else
				{
					ret = DataInfo.getInstance.skillUpGrade( num, -1 );
				}
				
				
				MainApp.getInstance.UpdateHaveSkill();
				
				
				
				MainApp.getInstance.UpdateNewSKill();
				
				
				MainApp.getInstance.UpdateUpgradeSKill();
				
				
				
				// On success, the first tree Skill with the same icon number is raised one level,
				// if it is on the current tab, and the skill list is updated to match.
				if( ret )
				{
					
					for (int i = 0; i<10  ; i++) 
					{
						
						
						if(pSkill[ i ] != null)
						{
							if(pSkill[ i ].nIconIndex == num )
							{
								pSkill[ i ].IncrementLevel();
								break;
								
								
							}
						}					
					}					

					pSkillList.IncrementLevel( num );
				}
				
				CulculateButton() ;
			}
		}
		else
		{
			// Tree path: the icon number comes from the layout table at slot plus nSubIndex, and
			// the selected slot's Skill is raised directly.
			if( pSkill[ nSelectIndex ].IsMaxLevel() )
			{
				CulculateMaxButton() ;
				
			}
			else
			{
				int num =  nIconIndex[nSelectIndex+nSubIndex];			
				bool ret = true;
				if( num != 6 && num!= 19 && num!= 29 && num!= 39 && num!= 16 && num!= 27 && num!= 37)
				{
					ret = DataInfo.getInstance.skillUpGrade( num, getNextItemIndex( nIconIndex[nSelectIndex+nSubIndex]  ) );
				}
				else
				{
					ret = DataInfo.getInstance.skillUpGrade( num, -1 );
				}
				
				
				MainApp.getInstance.UpdateHaveSkill();
				
				
				MainApp.getInstance.UpdateNewSKill();
				MainApp.getInstance.UpdateUpgradeSKill();
				
				
				if( ret )
				{
					pSkill [ nSelectIndex ].IncrementLevel();
					pSkillList.IncrementLevel( num );
				}
				
				CulculateButton();
				
			}
		}
		
		MainApp.getInstance.saveGameData();
		MainApp.getInstance.saveConfiguration();
		
	}
	
	
	
	
}
