/*
 * Manages a seven-slot bar of equipped skills. It builds Skill objects from DataInfo's
 * equipped-skill data, draws slot boxes, lock overlays and icons, and handles taps on the slots.
 * init chooses the layout (start position, spacing, row or column) from
 * DataInfo.getMySkillListPos(), and onPaint branches on the same value, so the two must agree.
 * DataInfo.getEquipInventory() gives the number of unlocked slots: slots at or beyond it are drawn
 * locked, and putSkill never fills them. release destroys the images, the local skills and the
 * DataInfo equipped-skill objects they share.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class CtrlSkillList : CtrlScene
{
	public Skill[]	skill = new Skill [7];
	public int[]	skillIdx = new int[7];

	/// <summary>
	/// Slot chosen by point. getSkill with a negative index returns this slot.
	/// </summary>
	public int		select;

	public RECT		rt = new RECT();
	public Image2D[]	imgBox = new Image2D [7];
	public Image2D[]	imgLock = new Image2D [7];
	public Image2D[]	imgBuyslot = new Image2D[7];

	public int			nAddXPos;
	public int			nAddYPos;
	public Image2D	cursor;
	
	/// <summary>
	/// Count of unlocked slots, read once in init and used by putSkill and point.
	/// </summary>
	public int		skillNum;
	public bool		isLock;
	public bool		isFocus;

	public int	nStartXpos;
	public int	nStartYpos;
	public int	nGap;

	/// <summary>
	/// Deck mode hides the buy-slot button in the column layout.
	/// </summary>
	public bool		m_bDeck = false;
	
	//-------------------------------------------------------------------------
	public CtrlSkillList(bool bDeck = false)
	{
		m_bDeck = bDeck;
		init();
	}

	
	//-------------------------------------------------------------------------
	public int getUseCount()
	{
		int count = 0;
		// Returns 0 once the CHARACTER_CHANGE_COUNT achievement has reached level 3 or its current
		// quest is complete. Otherwise it counts the slots whose skill has m_bUse set.
		int quest_index = AchievementInfo.getInstance.pAchievement[(int)AchieveIndex.CHARACTER_CHANGE_COUNT].getLevel();
		bool isQuestComplete = puzzleInfo.getInstance.IsQuestComplete((int)AchieveIndex.CHARACTER_CHANGE_COUNT,quest_index);
		//Last = 3
		if( quest_index >= 3 || isQuestComplete)
			return count; 
		
		for( int i = 0; i < 7; i++)
		{
			if( skill[i] != null && skill[i].m_bUse )
			{
				count ++;
			}
		}
		
		return count;
	}

	/// <summary>
	/// Resets the cooldown timer of each filled slot.
	/// </summary>
	public void InitCoolTime()
	{
		for( int i = 0; i < 7; i++)
		{
			if( skill[i] != null )
			{
				skill[i].InitCoolTimer();
			}
		}
	}
	
	//-------------------------------------------------------------------------
	override public void  prepare()
	{
	}

	//-------------------------------------------------------------------------
	override public void  release()
	{
		if(cursor != null)
		{
			cursor.destroy();
			cursor = null;
		}

		for( int i = 0; i < 7; i++ )
		{
			if(imgBox[i] != null)
			{
				imgBox[i].destroy();
				imgBox[i] = null;
			}
			if(imgLock[i] != null)
			{
				imgLock[i].destroy();
				imgLock[i] = null;
			}
			if(imgBuyslot[i] != null)
			{
				imgBuyslot[i].destroy();
				imgBuyslot[i] = null;
			}

			// The equipped-skill objects held by DataInfo are destroyed here too, so nothing may
			// use them after release.
			if(DataInfo.getInstance.pMyEquipSkill[i] != null )
			{
				DataInfo.getInstance.pMyEquipSkill[i].destroy();
				DataInfo.getInstance.pMyEquipSkill[i] = null;
			}

			if( skill[i] != null )
			{
				skill[i].destroy();
				skill[i] = null;
			}
		}

		// Static Skill data is released after the instances, then the base release and child
		// removal run, and Graphics2D is released last.
		Skill.destroystaic();
		
		base.release();
		removeAllChild();

		Graphics2D.release();
	}

	//-------------------------------------------------------------------
	public void IncrementLevel(int nIndex)
	{
		for( int i =0; i < 7; i++)
		{
			// Raises the level of only the first equipped skill with this index.
			if( DataInfo.getInstance.pMyEquipSkill[i] != null && DataInfo.getInstance.pMyEquipSkill[i].index == nIndex )
			{
				DataInfo.getInstance.pMyEquipSkill[i].level ++;
				return;
			}
		}
	}

	//-------------------------------------------------------------------------
	public void ArrageEquipSkill()
	{
		// Local skills are destroyed first because ArrangeEquipSkill creates a Skill only for
		// empty slots; without this step the old objects would be kept.
		for( int i = 0; i < 7; i++)
		{
			if( skill[i] != null )
			{
				skill[i].destroy();
				skill[i] = null;
			}
		}
		
		Skill.destroystaic();

		DataInfo.getInstance.ArrangeEquipSkill();
		ArrangeEquipSkill();
	}

	//-------------------------------------------------------------------------
	public void  init()
	{
		for (int i=0; i<7; i++) {
			skillIdx[i] = - 1;
			skill[i] = null;
		}

		for( int i = 0; i < 7; i++)
		{
			// Images are created only when missing, so calling init again reuses them.
			if(imgBox[i] == null) imgBox[i] = new Image2D (38, "skill_box", false);
			if(imgLock[i] == null) imgLock[i] = new Image2D (39, "unlock", false);
			if(imgBuyslot[i] == null) imgBuyslot[i] = new Image2D (39, "bt_plus", false);
		}

	
		// Position 0 is a row with no cursor, 3 and 4 are rows with a cursor, and 2 and any other
		// value are columns. Position 2 builds only the local skills, while 0, 4 and the default
		// call only DataInfo's arrangement. Position 3 does both, local first.
		if( DataInfo.getInstance.getMySkillListPos() == 0 )
		{
			nGap = 89;
			nStartXpos = 58;
			nStartYpos = 467;

			DataInfo.getInstance.ArrangeEquipSkill();
		}
		else if( DataInfo.getInstance.getMySkillListPos() == 4 )
		{
			nGap = 89;
			nStartXpos = 52;
			nStartYpos = 306;

			if(cursor == null) cursor = new Image2D (39, "0", false);

			DataInfo.getInstance.ArrangeEquipSkill();
		}
		else if( DataInfo.getInstance.getMySkillListPos() == 3 )
		{
			nGap = 89;
			nStartXpos = 52;
			nStartYpos = 325;
			
			ArrangeEquipSkill();
			if(cursor == null) cursor = new Image2D (39, "0", false);

			DataInfo.getInstance.ArrangeEquipSkill();
		}
		else if( DataInfo.getInstance.getMySkillListPos() == 2 )
		{
			nGap = 72;
			nStartXpos = 20;
			nStartYpos = 88;
			
			ArrangeEquipSkill();
			if(cursor == null) cursor = new Image2D (39, "0", false);
		}
		else
		{
			nGap = 70;
			nStartXpos = 48;
			nStartYpos = 92;
			
			if(cursor == null) cursor = new Image2D (39, "0", false);

			DataInfo.getInstance.ArrangeEquipSkill();
		}

		// skillNum is fixed here, so a later change to the unlocked count needs another init
		// before putSkill and point see it.
		skillNum = DataInfo.getInstance.getEquipInventory();
		isLock = false;
		select = 0;
	}

	//-------------------------------------------------------------------------
	public void ArrangeEquipSkill()
	{

		// A slot whose equipSkill level is negative is treated as empty, and a slot that already
		// holds a Skill is left alone.
		DataInfo.getInstance.calculate_AbleSKill();

		for( int i = 0; i < 7; i++)
		{
			if( DataInfo.equipSkill[i].nLevel >= 0 )
			{
				if( skill[i] == null )
				{
					skill[i] = new Skill(DataInfo.equipSkill[i].nIndex, DataInfo.equipSkill[i].nLevel, true, DataInfo.equipSkill[i].nUpgrade, 0);
				}
			}
		}
	}

	//-------------------------------------------------------------------------
	public void  reset()
	{
		for (int i=0; i<7; i++) {
			if (skill [i] != null) {
				// Slots are emptied without calling destroy on their skills.
				skillIdx [i] = - 1;
				skill [i] = null;
			}
		}
	}

	//-------------------------------------------------------------------------
	public void  setRect(int x, int y, int w, int h)
	{
		rt.x = x;
		rt.w = w;
		rt.y = y;
		rt.h = h;
	}

	//-------------------------------------------------------------------------
	public Skill  getSkill(int index)
	{
		// Indices 7 and above return null, and negative ones return the selected slot.
		if (index >= 7)
			return null;
		if (index >= 0)
			return skill [index];
		return skill [select];
	}

	//-------------------------------------------------------------------------
	public int  putSkill(Skill sk)
	{
		// Fills the first empty unlocked slot and returns its number, or returns -1 when every
		// unlocked slot is taken.
		for (int i=0; i<skillNum; i++) {
			if (skill [i] == null) {
				skill [i] = sk;
				return i;
			}
		}
		sk = null;
		return - 1;
	}

	//-------------------------------------------------------------------
	public POS  getPos(int idx)
	{
		// Lays indices out in columns of five. For idx 7 that is column 1 at x = rt.x + rt.w/2 and
		// row 2 at y = rt.y + 2*rt.h/5.
		return new POS () { x = rt.x + (idx / 5 * rt.w / 2), y = rt.y + (idx % 5 * rt.h / 5) };
	}

	//-------------------------------------------------------------------------
	override public void  onPaint()
	{
		// This draws DataInfo's pMyEquipSkill icons, not the local skill array.
		if(DataInfo.getInstance.getMySkillListPos() == 0)
		{
			for (int i=0; i<7; i++) {
				imgBox[i].draw(nStartXpos + nGap*i, nStartYpos);
				
				if( DataInfo.getInstance.getEquipInventory() <= i )
				{
					imgLock[i].show();
					imgLock[i].draw(nStartXpos+nGap*i+nAddXPos,nStartYpos+nAddYPos);
				}
				else
				{
					imgLock[i].hide();
				}
				if( DataInfo.getInstance.pMyEquipSkill[i] != null)
				{
					DataInfo.getInstance.pMyEquipSkill[i].drawIcon(nStartXpos+nGap*i, nStartYpos, null);
				}
			}
		}
		else if(DataInfo.getInstance.getMySkillListPos() == 3 || DataInfo.getInstance.getMySkillListPos() == 4 )
		{
			for(int i=0;i<7;i++)
			{
				// Boxes sit at z 1, locks at 0.9 and icons at 0.8. A dragged icon is drawn at z
				// -0.4, offset by the drag delta, while the cursor marks its home slot.
				imgBox[i].draw(nStartXpos + nGap*i, nStartYpos).setZ(1);
				
				if( DataInfo.getInstance.getEquipInventory() <= i )
				{
					imgLock[i].show();
					imgLock[i].draw(nStartXpos+nGap*i+nAddXPos,nStartYpos+nAddYPos).setZ(0.9f);
				}
				else
				{
					imgLock[i].hide();
				}

				if( DataInfo.getInstance.pMyEquipSkill[i] != null)
				{
					if( DataInfo.getInstance.m_bMySkillDrag && DataInfo.getInstance.m_nMySkillDragIndex == i )
					{
						DataInfo.getInstance.pMyEquipSkill[i].drawIconZpos(nStartXpos+nGap*i+DataInfo.getInstance.m_nDragMySkillXpos, nStartYpos + DataInfo.getInstance.m_nDragMySkillYpos,-0.4f,i);
						if( cursor != null )
						{
							cursor.setZ(0);
							cursor.draw(nStartXpos+nGap*i, nStartYpos);
						}
					}
					else
					{
						DataInfo.getInstance.pMyEquipSkill[i].drawIconZpos(nStartXpos+nGap*i, nStartYpos ,0.8f,i);
					}
				}
			}
		}
		else
		{
			for(int i=0;i<7;i++)
			{
				imgBox[i].draw(nStartXpos, nStartYpos + nGap*i);
				
				if( DataInfo.getInstance.getEquipInventory() <= i )
				{
					imgLock[i].show();
					imgLock[i].draw(nStartXpos+nAddXPos,(nStartYpos + nGap*i)+nAddYPos);
					if( !m_bDeck )
					{
						// The plus button appears only on the first locked slot, and only outside
						// deck mode.
						if( DataInfo.getInstance.getEquipInventory() == i )
						{
							imgBuyslot[i].show();
							imgBuyslot[i].draw(nStartXpos+4+14,( nStartYpos + nGap*i)+8);
						}
						else
						{
							imgBuyslot[i].hide();
						}
					}
				}
				else
				{
					imgLock[i].hide();
					if( !m_bDeck )
					{
						imgBuyslot[i].hide();
					}
				}

				if( DataInfo.getInstance.pMyEquipSkill[i] != null)
				{
					if( DataInfo.getInstance.m_bMySkillDrag && DataInfo.getInstance.m_nMySkillDragIndex == i )
					{
						DataInfo.getInstance.pMyEquipSkill[i].drawIconZpos(nStartXpos+DataInfo.getInstance.m_nDragMySkillXpos, nStartYpos + nGap*i + DataInfo.getInstance.m_nDragMySkillYpos,0,i);
						if( cursor != null )
						{
							cursor.setZ(0);
							cursor.draw(nStartXpos, nStartYpos+nGap*i);
						}
					}
					else
					{
						DataInfo.getInstance.pMyEquipSkill[i].drawIconZpos(nStartXpos, nStartYpos + nGap*i ,1,i);
					}
				}
			}
		}

		// Pending notifications are processed once per paint, after the slots are drawn.
		procNotification();
	}
	
	//-------------------------------------------------------------------------
	public void  draw(int[] has)
	{
		int x, y;
		// Column layout inside rt with seven rows of rt.h/7. This path uses the local skill array
		// and the select and isFocus state that point sets.
		for (int i=0; i<7; i++) {
			x = rt.x;
			y = rt.y + (i*rt.h/7);
			imgBox[i].draw(x, y);
			if (i < DataInfo.getInstance.getEquipInventory()) {
				if (skill [i] != null) {
					skill [i].drawIcon(x, y , has);
				}
				if (isFocus && i == select && cursor != null) {
					cursor.setZ (0);
					cursor.draw (x, y);
				}
			} else {
				imgLock [i].draw (x+nAddXPos, y+nAddYPos);
			}
		}
	}



	//-------------------------------------------------------------------------
	override public bool  onPressed(int px, int py)
	{
		return base.onPressed(px,py);
	}
	
	//-------------------------------------------------------------------------
	override public bool  onDragged(int px, int py)
	{
		return base.onDragged(px,py);
	}
	
	
	//-------------------------------------------------------------------------
	override public bool  onReleased(int px, int py)
	{
		if( DataInfo.getInstance.getMySkillListPos() == 0)
		{
			// Only the row layout reacts. A release inside the seven boxes and within 70 px of the
			// top edge switches the app to the user-skill scene.
			if(	px > nStartXpos && px < nStartXpos + (nGap*7) )
			{
				if( py > nStartYpos && py < nStartYpos + 70 )
				{
					nNotificationID = Global.SCENE_USERSKILL;
					Ctrl.theMainApp.nScene = nNotificationID;
					nNotificationID = -1;
				}
			}
		}

		return base.onReleased(px,py);
	}

	//-------------------------------------------------------------------
	private void  procBtnNotification()
	{
		// Moves a pending scene request to the main app and clears it; a negative ID means nothing
		// is pending.
		if(	nNotificationID < 0 )
			return;

		Ctrl.theMainApp.nScene = nNotificationID;
		nNotificationID = -1;
		return;
	}	

	//-------------------------------------------------------------------------
	public int  point(int type, int x, int y)
	{
		int ret = 0;

		int _x, _y;
		for (int i=0; i<7; i++) {
			_x = rt.x;
			_y = rt.y + (i*rt.h/7);
		
			// Uses the same geometry as draw(has), with an 88 by 68 hit box, and ignores locked or
			// empty slots. It returns 1 for TOUCH_DOWN, 2 for other touch types and 0 on a miss. A
			// miss leaves isFocus and select unchanged.
			if (x >= _x && x < (_x + 88) && y >= _y && y < (_y + 68)) {
				if( i >= skillNum || skill[i] == null )
					continue;
				
				isFocus = true;
				select = i;
				if (type == Global.TOUCH_DOWN) {
					ret = 1;
				} else {
					ret = 2;
				}
				return ret;
			}
		}
		return 0;
	}
}
