/*
 * Runs the pre-battle deck screen for the selected stage. prepare builds the fonts, buttons,
 * equipped-skill list, lane images, enemy skills and item-slot buttons. onPaint draws them every
 * frame and fills two scrolling ClippingPanels when they are not yet shown: owned skills in an
 * eight-column grid and enemy skills in a horizontal strip. Touches go first to the enemy strip,
 * then the owned grid, then the equipped row, and a drag from that row released outside
 * pMyEquikSkillRect unequips the skill. Drag state is shared through DataInfo, button
 * notifications become MainApp.nScene values, and release destroys the images and fonts the screen
 * created.
 */
using System;
using UnityEngine;

public class CtrlSkillDeck : CtrlScene
{
	/// <summary>
	/// Seconds added up in onPaint once real drawing starts; after it passes one second the
	/// review-question check runs, and bNowPopup keeps that check to a single time.
	/// </summary>
	public float fNowTime;
	public bool bNowPopup;
	/// <summary>
	/// Frame gate: the first onPaint call only increments this, so panels, lanes and details are
	/// first drawn on the second call.
	/// </summary>
	public int nCheckDrawCount;
	/// <summary>
	/// Read from PacketSyncInfo in prepare; it is one of the three conditions for the review
	/// question in onPaint.
	/// </summary>
	public bool bPrevWin;
	/// <summary>
	/// Grid layout values for the owned-skill panel; rankWnd writes the same numbers as literals
	/// (panel y 432, row gap 74, column step 70, eight columns) instead of reading these constants.
	/// </summary>
	public const int DF_RANKING_START_XPOS = 44;
	public const int DF_RANKING_START_YPOS = 432;
	public const int DF_RANKING_YGAP = 74;
	public const int DF_RANKING_XGAP = 70;
	public const int DF_RANKING_X_MAX = 8;
	public const int DF_SKILL_DRAG_GAP = 0;
	/// <summary>
	/// Skill built for the owned skill last picked through setHaveIconInfo or setDeckEquip. onPaint
	/// draws it only when pSkillList has no skill at nSelectIndex, and it is destroyed before each
	/// rebuild and on unequip.
	/// </summary>
	public Skill pMyHaveSkillInfo;
	/// <summary>
	/// Scratch value written in onPaint for each item slot: the equipped item id of that slot, or a
	/// negative value when the slot is empty.
	/// </summary>
	public int m_nEquipIndex;
	public Image2D imgUpHideBox;
	public Image2D imgDownHideBox;
	/// <summary>
	/// Scrolling grid of owned skills; rankWnd destroys it and builds it again on the next frame
	/// whenever m_brankPanelDelete is set.
	/// </summary>
	public ClippingPanel rankPanel;
	/// <summary>
	/// Number of non-null entries in enemySkill, counted in prepare; IsEnemySkillPos uses it to
	/// size the touch strip.
	/// </summary>
	public int m_nEnemySkillCount;
	/// <summary>
	/// Set after equipping or unequipping changes canSkillList, so the next rankWnd rebuilds the
	/// grid from the new list.
	/// </summary>
	public bool m_brankPanelDelete;
	/// <summary>
	/// True while the details area shows an enemy skill instead of an owned one.
	/// </summary>
	public bool m_bEnemyIconTouch;
	/// <summary>
	/// One-frame flag passed to drawDeckInfo. It becomes true when the selection switches between
	/// the enemy side and the owned side, and onPaint clears it at the end of the frame.
	/// </summary>
	public bool m_bPanelChange;
	public int m_nEnemySelectIndex;
	public Image2D topbar;
	public Image2D imgBg;
	public Image2D mySkillbar;
	public Image2D skillInfo;
	public Image2D skillBox;
	public MSFont myInfoText;
	public MSFont myItemText;
	/// <summary>
	/// Index whose details are drawn, where -1 means none. onPressed sets it to an equipped-row
	/// slot, while setHaveIconInfo and setDeckEquip set it to a skill id.
	/// </summary>
	public int nSelectIndex;
	public int nSelectCursorIndex;
	public bool bUpGrade;
	/// <summary>
	/// Static hit rectangles. The equipped one covers the seven-slot row, 66 pixels high;
	/// onReleased uses it to decide whether a dragged skill stays equipped.
	/// </summary>
	public static RECT pMyEquikSkillRect = new RECT();
	public static RECT pMyHaveSkillRect = new RECT();
	public int[]	lane;
	/// <summary>
	/// Number of lanes that have an image, from 0 to 3; onPaint uses it to centre the lane images.
	/// </summary>
	public int		laneNum;
	public int		skillNum;
	public string	name;
	public MSFont	pStageName;
	/// <summary>
	/// Horizontal strip of enemy skill icons, created and filled by EnemyWnd.
	/// </summary>
	public ClippingPanel enemySkillPanel;
	public int nYIndex;
	public MSFont pCashText;
	public MSFont pElroroText;
	/// <summary>
	/// Index of the tutorial overlay to show: 0 and 1 select imgTutorial entries, and 2 means both
	/// overlays were dismissed by presses.
	/// </summary>
	public int m_nTutorialCount;
	public bool m_bTutorialSkillTouch;
	public static MSFont pItemPriceText;
	public bool m_bSkillTreeDrag;
	public int m_nSkillTreeDragIndex;
	public int m_nDragIconAddXpos;
	public int m_nDragIconAddYpos;
	public int m_nPressXpos;
	public int m_nPressYpos;
	/// <summary>
	/// Item slot taken from the last item-button notification (id % 5); it is -1 until such a
	/// notification arrives.
	/// </summary>
	public int m_nItemCursor;

	/// <summary>
	/// Button positions. Entries 0 to 2 are the three item slots, entry 6 anchors the item
	/// description text, and entries 7 and 8 are the two change buttons.
	/// </summary>
	private int[] nItemBtnXpos = {
		740,
		826,
		910,
		330,
		420,
		550,
		870,
		600,
		910
	};

	private int[] nItemBtnYpos = {
		282,
		282,
		282,
		420,
		420,
		430,
		394,
		264,
		236
	};

	public string[] temp = new string[2];
	public Image2D[] imgItemBuy = new Image2D[3];
	public int[] IconCount = new int[3];
	public MSFont[] IconDescriptText = new MSFont[2];
	public int nDeckInfoXpos = 60;

	/// <summary>
	/// Main menu positions; prepare reads entry 2 for the back button and entry 3 for the start
	/// button.
	/// </summary>
	public int[] nMainMenuXpos = {
		470,
		856,
		950,
		714,
		820,
		820
	};

	public int[] nMainMenuYpos = {
		30,
		30,
		18,
		464,
		424,
		514
	};

	public CtrlSkillList pSkillList;
	/// <summary>
	/// prepare seeds nSelectIndex from the first entry, so the screen opens with 7 selected.
	/// </summary>
	public int[] nIconIndex = {
		7,
		8,
		0,
		1,
		2,
		-1,
		3,
		4,
		5,
		6,
		13,
		10,
		14,
		15,
		28,
		16,
		11,
		12,
		17,
		19,
		23,
		20,
		24,
		25,
		26,
		27,
		21,
		22,
		18,
		29,
		33,
		30,
		34,
		35,
		36,
		37,
		31,
		32,
		38,
		39
	};

	/// <summary>
	/// Entry 1 gives the origin of pMyHaveSkillRect.
	/// </summary>
	public int[] nImageXpos = {
		20,
		180,
		180
	};

	public int[] nImageYpos = {
		78,
		78,
		424
	};

	/// <summary>
	/// nBoxDistance is the cell size that getIconIndex uses to turn a point into a ten-per-row
	/// index.
	/// </summary>
	public int nStartBoxXpos = 200;
	public int nStartBoxYpos = 90;
	public int nBoxDistance = 78;
	/// <summary>
	/// -1 means no owned skill is selected; it is reset when a dragged skill is unequipped.
	/// </summary>
	public int nHaveSelectIndex = -1;
	/// <summary>
	/// Up to ten enemy skills filled by Stage.getStageSkill. EnemyWnd stops at the first null
	/// entry, but prepare counts every non-null entry.
	/// </summary>
	public Skill[] enemySkill = new Skill[10];
	public Image2D[] imgLane = new Image2D[3];
	public Image2D[] imgTutorial = new Image2D[2];
	public CtrlButton[] pSkillButton = new CtrlButton[3];
	/// <summary>
	/// Lane ids for the selected stage; the first negative entry ends the lane list.
	/// </summary>
	public int[] t = new int[3];

	/// <summary>
	/// Must run before onPaint, because onPaint uses topbar, imgBg, pCashText and pStageName
	/// without null checks. It resets the drag state kept in DataInfo so a drag from an earlier
	/// visit does not carry over.
	/// </summary>
	public override void prepare()
	{
		nCheckDrawCount = 0;
		Ctrl.theSoundMgr.playBG(1);
		fNowTime = 0f;
		bNowPopup = false;
		bPrevWin = false;
		bPrevWin = PacketSyncInfo.getInstance.IsSingleWin();
		m_nItemCursor = -1;
		m_bEnemyIconTouch = false;
		m_bPanelChange = false;
		m_nEnemySelectIndex = 0;
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		DataInfo.getInstance.m_nDragMySkillXpos = 0;
		DataInfo.getInstance.m_nDragMySkillYpos = 0;
		m_nPressXpos = 0;
		m_nPressYpos = 0;
		m_bSkillTreeDrag = false;
		m_nSkillTreeDragIndex = -1;
		DataInfo.getInstance.m_bMySkillDrag = false;
		DataInfo.getInstance.m_nMySkillDragIndex = -1;
		nSelectIndex = nIconIndex[0];
		nSelectCursorIndex = 0;
		// Covers the whole screen so every touch reaches this control's handlers.
		this.setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		// strImageNameBuilder is a shared builder; it is cleared before each use so older text
		// does not end up in the new string.
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getCash());
		this.pCashText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		this.pCashText.setScale(new Vector2(2f, 2f));
		this.pCashText.setColor(4294967295u);
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro());
		this.pElroroText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		this.pElroroText.setScale(new Vector2(2f, 2f));
		this.pElroroText.setColor(4294967295u);
		// Static font shared by every instance; it is created empty here.
		CtrlSkillDeck.pItemPriceText = new MSFont(string.Empty);
		CtrlSkillDeck.pItemPriceText.setScale(new Vector2(1.2f, 1.2f));
		CtrlSkillDeck.pItemPriceText.setColor(4294967295u);
		// menuIndex walks nMainMenuXpos/Ypos. The two refill buttons use literal positions, so the
		// index is bumped to 2 for the back button (raised 12 pixels) and to 3 for the start
		// button.
		int menuIndex = 0;
		CtrlButton ctrlButton = new CtrlButton(644, 14, new Image2D(39, "refill", false));
		ctrlButton.setNotify(new CtrlNotify(this, 110));
		this.addChild(ctrlButton);
		ctrlButton = new CtrlButton(310, 14, new Image2D(39, "refill", false));
		ctrlButton.setNotify(new CtrlNotify(this, 120));
		this.addChild(ctrlButton);
		menuIndex++;
		menuIndex++;
		ctrlButton = new CtrlButton(this.nMainMenuXpos[menuIndex], this.nMainMenuYpos[menuIndex] - 12, new Image2D(39, "back_btn", false));
		ctrlButton.setNotify(new CtrlNotify(this, 999));
		this.addChild(ctrlButton);
		menuIndex++;
		// The start button is kept in pSkillButton[0]; the other buttons are only reachable as
		// children.
		this.pSkillButton[0] = new CtrlButton(this.nMainMenuXpos[menuIndex], this.nMainMenuYpos[menuIndex], new Image2D(27, "start", true));
		this.pSkillButton[0].setNotify(new CtrlNotify(this, 200));
		this.addChild(this.pSkillButton[0]);
		menuIndex++;
		ctrlButton = new CtrlButton(this.nItemBtnXpos[7], this.nItemBtnYpos[7], new Image2D(41, "bt_skill_change", false));
		ctrlButton.setNotify(new CtrlNotify(this, 240));
		ctrlButton.setZ(0f);
		this.addChild(ctrlButton);
		ctrlButton = new CtrlButton(this.nItemBtnXpos[8], this.nItemBtnYpos[8], new Image2D(41, "bt_itemchange", false));
		ctrlButton.setNotify(new CtrlNotify(this, 250));
		this.addChild(ctrlButton);
		DataInfo.getInstance.setMySkillListPos(3);
		this.pSkillList = new CtrlSkillList(true);
		this.addChild(this.pSkillList);
		this.topbar = new Image2D(1, "bar", false);
		this.imgBg = new Image2D(39, "stageInfo_back", false);
		this.mySkillbar = new Image2D(38, "skill_popup_2", false);
		this.skillInfo = new Image2D(38, "detri_popup", false);
		this.skillBox = new Image2D(38, "tree_popup", false);
		// Created only when absent; release nulls these fonts, so a later prepare creates them
		// again.
		if (this.myInfoText == null)
		{
			this.myInfoText = new MSFont(def.getString(defText.Type.MY_COMMON_INFO));
			this.myInfoText.setScale(new Vector2(2.4f, 2.4f));
			this.myInfoText.setColor(4294967295u);
		}
		if (this.myItemText == null)
		{
			this.myItemText = new MSFont(def.getString(defText.Type.MY_ITEM_INFO));
			this.myItemText.setScale(new Vector2(1.8f, 1.8f));
			this.myItemText.setColor(4294967295u);
		}
		// The equipped row's rectangle is taken from the list origin: seven gaps wide and 66 high,
		// the same bounds that onPressed tests by hand.
		CtrlSkillDeck.pMyEquikSkillRect.x = this.pSkillList.nStartXpos;
		CtrlSkillDeck.pMyEquikSkillRect.y = this.pSkillList.nStartYpos;
		CtrlSkillDeck.pMyEquikSkillRect.w = this.pSkillList.nGap * 7;
		CtrlSkillDeck.pMyEquikSkillRect.h = 66;
		CtrlSkillDeck.pMyHaveSkillRect.x = this.nImageXpos[1];
		CtrlSkillDeck.pMyHaveSkillRect.y = this.nImageYpos[1];
		// Width and height both take the tree popup's width, so this rectangle is square.
		CtrlSkillDeck.pMyHaveSkillRect.w = (int)this.skillBox.getWidth();
		CtrlSkillDeck.pMyHaveSkillRect.h = (int)this.skillBox.getWidth();
		this.nYIndex = 0;
		this.CulculateButton();
		// Loads the two tutorial overlays, named t6 and t7.
		for (int i = 0; i < 2; i++)
		{
			this.imgTutorial[i] = new Image2D(40, "t" + (i + 6), true);
		}
		this.m_nTutorialCount = 0;
		this.m_bTutorialSkillTouch = false;
		Stage.getStageLane(DataInfo.getInstance.selStage, true, this.t);
		this.name = def.getStageName(DataInfo.getInstance.selStage);
		this.pStageName = new MSFont(this.name);
		this.pStageName.setScale(new Vector2(1.4f, 1.4f));
		this.pStageName.setColor(4294967295u);
		// laneNum starts at 3 and is cut to the index of the first negative lane id. For example,
		// t = {4, 9, -1} gives laneNum 2, and imgLane[2] stays null.
		this.laneNum = 3;
		for (int j = 0; j < 3; j++)
		{
			if (this.t[j] >= 0)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(this.t[j]);
				this.imgLane[j] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
				// Each later lane gets a slightly lower z, so the lanes stack in a fixed order.
				this.imgLane[j].setZ(-(float)j * 0.0001f);
			}
			else
			{
				this.imgLane[j] = null;
				this.laneNum = j;
				break;
			}
		}
		// Counts every non-null slot, whatever its position in the array.
		this.m_nEnemySkillCount = 0;
		Stage.getStageSkill(DataInfo.getInstance.selStage, true, this.enemySkill);
		for (int k = 0; k < 10; k++)
		{
			if (this.enemySkill[k] != null)
			{
				this.m_nEnemySkillCount++;
			}
		}
		// Item description 7 is split on '/' and its first two pieces become two text lines, so
		// the string needs at least one '/' or temp[1] throws IndexOutOfRangeException.
		this.temp = def.getSkillItemDescription2(7).Split(new char[]
		{
			'/'
		});
		for (int l = 0; l < 2; l++)
		{
			if (this.IconDescriptText[l] == null)
			{
				this.IconDescriptText[l] = new MSFont(this.temp[l]);
				this.IconDescriptText[l].setScale(new Vector2(1.2f, 1.2f));
				this.IconDescriptText[l].setColor(4294967295u);
			}
		}
		this.addItemBtn();
		// The screen opens showing the first enemy skill, with m_bEnemyIconTouch set to true.
		this.setEnemyIconInfo(0);
		DataInfo.getInstance.ReArrangeSkillList();
		this.imgUpHideBox = new Image2D(39, "ready_scroll_up", false);
		this.imgDownHideBox = new Image2D(30, "ready_scroll_down", false);
		// The interstitial ad is only requested when the previous state was 24 or 20.
		if (MainApp.getInstance.getPreState() == 24 || MainApp.getInstance.getPreState() == 20)
		{
			TStoreInAppManager.Instance.GP_ShowInsertAd();
		}
		MainApp.getInstance.Login();
		if (DataInfo.getInstance.IsAdShow())
		{
			Debug.Log("HideDirectBanner Call !!");
			TStoreInAppManager.Instance.HideDirectBanner();
		}
	}

	/// <summary>
	/// Rebuilds the three item-slot buttons. It removes children with ids 210 to 217 (equipped
	/// buttons use 210 + item id, empty ones 215 + slot) and recalculates equipment in DataInfo.
	/// Then each slot gets either an item button or an empty-slot button.
	/// </summary>
	public void addItemBtn()
	{
		if (this.getChildByID(210) != null)
		{
			this.removeChild(this.getChildByID(210));
		}
		if (this.getChildByID(211) != null)
		{
			this.removeChild(this.getChildByID(211));
		}
		if (this.getChildByID(212) != null)
		{
			this.removeChild(this.getChildByID(212));
		}
		if (this.getChildByID(213) != null)
		{
			this.removeChild(this.getChildByID(213));
		}
		if (this.getChildByID(214) != null)
		{
			this.removeChild(this.getChildByID(214));
		}
		if (this.getChildByID(215) != null)
		{
			this.removeChild(this.getChildByID(215));
		}
		if (this.getChildByID(216) != null)
		{
			this.removeChild(this.getChildByID(216));
		}
		if (this.getChildByID(217) != null)
		{
			this.removeChild(this.getChildByID(217));
		}
		// Recalculation comes before the getEquipItem reads below, so the slots reflect the
		// current equipment.
		DataInfo.getInstance.CalCulateEquip();
		DataInfo.getInstance.ArrageEquipItem();
		int itemId = 0;
		// Markers from the previous build are destroyed before new ones are made.
		for (int i = 0; i < 3; i++)
		{
			if (this.imgItemBuy[i] != null)
			{
				this.imgItemBuy[i].destroy();
			}
			this.imgItemBuy[i] = null;
		}
		int buyCount = 0;
		for (int j = 0; j < 3; j++)
		{
			itemId = DataInfo.getInstance.getEquipItem(j);
			if (itemId >= 0)
			{
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append("Item").Append(itemId).Append("_1");
				CtrlButton ctrlButton = new CtrlButton(this.nItemBtnXpos[j], this.nItemBtnYpos[j], new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false));
				ctrlButton.setNotify(new CtrlNotify(this, 210 + itemId), 210 + itemId);
				this.addChild(ctrlButton);
				// IconCount holds the owned quantity for each equipped slot, or -1 for an empty
				// slot.
				this.IconCount[j] = DataInfo.getInstance.getHaveItem(itemId);
				// buyCount only grows when a marker is created, so markers fill imgItemBuy from
				// index 0 upward whatever slot the item is in.
				if (this.imgItemBuy[buyCount] == null)
				{
					this.imgItemBuy[buyCount] = new Image2D(30, "plus_item", false);
					buyCount++;
				}
			}
			else
			{
				this.IconCount[j] = -1;
				CtrlButton ctrlButton = new CtrlButton(this.nItemBtnXpos[j], this.nItemBtnYpos[j], new Image2D(30, "bt_empty", false));
				ctrlButton.setNotify(new CtrlNotify(this, 215 + j), 215 + j);
				this.addChild(ctrlButton);
			}
		}
	}

	public void CulculateMaxButton()
	{
	}

	public void CulculateButton()
	{
	}

	/// <summary>
	/// Reorders the owned-skill list in DataInfo and flags the grid so the next rankWnd rebuilds
	/// it.
	/// </summary>
	public void ReArrangeSkillList()
	{
		DataInfo.getInstance.ReArrangeSkillList();
		this.m_brankPanelDelete = true;
	}

	/// <summary>
	/// Acts only while fewer skills are equipped than the inventory allows. It equips skill nIndex,
	/// reorders both lists, selects the skill as setHaveIconInfo does, and flags the grid for
	/// rebuilding.
	/// </summary>
	public void setDeckEquip(int nIndex)
	{
		if (DataInfo.getInstance.getEquipSkillCount() < DataInfo.getInstance.getEquipInventory())
		{
			this.nSelectIndex = DataInfo.getInstance.getEquipSkillCount();
			DataInfo.getInstance.setEquipSkill(nIndex, true);
			DataInfo.getInstance.ReArrangeSkillList();
			this.pSkillList.ArrageEquipSkill();
			DataInfo.getInstance.m_nMySkillDragIndex = -1;
			// Drag flag on with index -1. On the next onReleased outside the equipped rectangle,
			// deleteEquipSkill is skipped because the index is negative, but the lists are still
			// rearranged and pMyHaveSkillInfo is destroyed; inside the rectangle the flags are
			// just reset.
			DataInfo.getInstance.m_bMySkillDrag = true;
			int skillId = nIndex;
			if (this.pMyHaveSkillInfo != null)
			{
				this.pMyHaveSkillInfo.destroy();
				this.pMyHaveSkillInfo = null;
			}
			this.pMyHaveSkillInfo = new Skill(skillId, DataInfo.getInstance.getHaveSKill(skillId), false, DataInfo.getInstance.getUpgradeSkill(skillId), 0, false);
			this.nSelectIndex = nIndex;
			this.nHaveSelectIndex = nIndex;
			if (this.nHaveSelectIndex != -1)
			{
				// The panel-change flag is only raised when the selection moves from the enemy
				// side to the owned side.
				if (this.m_bEnemyIconTouch)
				{
					this.m_bPanelChange = true;
				}
				else
				{
					this.m_bPanelChange = false;
				}
				this.m_bEnemyIconTouch = false;
				this.CulculateButton();
			}
			this.m_brankPanelDelete = true;
		}
	}

	/// <summary>
	/// Destroys and nulls every image, font and panel the screen created, then calls base.release,
	/// drops the children and releases Graphics2D.
	/// </summary>
	public override void release()
	{
		if (this.rankPanel != null)
		{
			this.rankPanel.destroy();
		}
		this.rankPanel = null;
		if (this.imgUpHideBox != null)
		{
			this.imgUpHideBox.destroy();
			this.imgUpHideBox = null;
		}
		if (this.imgDownHideBox != null)
		{
			this.imgDownHideBox.destroy();
			this.imgDownHideBox = null;
		}
		// The six shared number displays, 10 to 15, are the ones onPaint uses for item counts (10
		// to 12) and prices (13 to 15).
		for (int i = 0; i < 6; i++)
		{
			DataInfo.getInstance.destroyNumber(8, 10 + i);
		}
		for (int j = 0; j < 2; j++)
		{
			if (this.IconDescriptText[j] != null)
			{
				this.IconDescriptText[j].destroy();
				this.IconDescriptText[j] = null;
			}
			if (this.imgTutorial[j] != null)
			{
				this.imgTutorial[j].destroy();
			}
			this.imgTutorial[j] = null;
		}
		for (int k = 0; k < 3; k++)
		{
			if (this.imgItemBuy[k] != null)
			{
				this.imgItemBuy[k].destroy();
			}
			this.imgItemBuy[k] = null;
			if (this.imgLane[k] != null)
			{
				this.imgLane[k].destroy();
			}
			this.imgLane[k] = null;
		}
		for (int l = 0; l < this.enemySkill.Length; l++)
		{
			if (this.enemySkill[l] != null)
			{
				this.enemySkill[l].destroy();
				this.enemySkill[l] = null;
			}
		}
		this.enemySkill = null;
		if (this.enemySkillPanel != null)
		{
			this.enemySkillPanel.destroy();
		}
		this.enemySkillPanel = null;
		if (this.topbar != null)
		{
			this.topbar.destroy();
		}
		this.topbar = null;
		if (this.imgBg != null)
		{
			this.imgBg.destroy();
		}
		this.imgBg = null;
		if (this.mySkillbar != null)
		{
			this.mySkillbar.destroy();
		}
		this.mySkillbar = null;
		if (this.skillInfo != null)
		{
			this.skillInfo.destroy();
		}
		this.skillInfo = null;
		if (this.skillBox != null)
		{
			this.skillBox.destroy();
		}
		this.skillBox = null;
		if (this.pStageName != null)
		{
			this.pStageName.destroy();
		}
		this.pStageName = null;
		if (this.pCashText != null)
		{
			this.pCashText.destroy();
		}
		this.pCashText = null;
		if (this.pElroroText != null)
		{
			this.pElroroText.destroy();
		}
		this.pElroroText = null;
		if (this.myInfoText != null)
		{
			this.myInfoText.destroy();
		}
		this.myInfoText = null;
		if (this.myItemText != null)
		{
			this.myItemText.destroy();
		}
		this.myItemText = null;
		if (CtrlSkillDeck.pItemPriceText != null)
		{
			CtrlSkillDeck.pItemPriceText.destroy();
		}
		CtrlSkillDeck.pItemPriceText = null;
		this.t = null;
		base.release();
		this.removeAllChild();
		Graphics2D.release();
	}

	/// <summary>
	/// Draws the owned-skill grid. A flagged panel is destroyed first, and a missing panel is
	/// created at (40, 432) with width ASW - 390 and height 148. It is filled once while not shown:
	/// entry i goes to column i % 8 and row i / 8 at (column * 70, row * 74). For example, index 10
	/// lands in row 1, column 2, at (140, 74).
	/// </summary>
	public void rankWnd()
	{
		int index = 0;
		int row = 0;
		int rowGap = 74;
		if (this.imgUpHideBox != null)
		{
			this.imgUpHideBox.draw(0f, 189f, Image2D.depth);
			this.imgDownHideBox.draw(0f, 581f, Image2D.depth);
		}
		if (this.m_brankPanelDelete)
		{
			this.m_brankPanelDelete = false;
			if (this.rankPanel != null)
			{
				this.rankPanel.destroy();
			}
			this.rankPanel = null;
		}
		if (this.rankPanel != null && this.rankPanel.isScroll())
		{
			this.ci.draw(38, "bar_scroll", 676f, 433f, exPlane.Anchor.TopLeft, false);
			// The scroll thumb's y is 433 plus the panel's actual scroll over a step of rowGap +
			// 16.
			this.ci.draw(38, "bt_scroll", 682f, (float)(433 + this.rankPanel.getActualScrl(rowGap + 16)), exPlane.Anchor.TopCenter, false);
		}
		if (this.rankPanel == null)
		{
			this.rankPanel = new ClippingPanel(40, 432, GameManager.ASW - 390, 148, true);
		}
		if (this.rankPanel != null && !this.rankPanel.isShow())
		{
			int skillId = 0;
			int level = 0;
			byte[] stones = new byte[5];
			int iconWidth = 0;
			int iconHeight = 0;
			int ptx = 0;
			int pty = 0;
			index = 0;
			while (index < DataInfo.getInstance.canSkillList.Count)
			{
				row = index / 8;
				skillId = DataInfo.getInstance.canSkillList[index];
				Image2D image;
				// Skills at upgrade level 2 take their icon from bank 34; every other skill takes
				// it from bank 24.
				if (DataInfo.getInstance.getUpgradeSkill(skillId) == 2)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillId);
					image = new Image2D(34, DataInfo.strImageNameBuilder.ToString(), false);
				}
				else
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(skillId);
					image = new Image2D(24, DataInfo.strImageNameBuilder.ToString(), false);
				}
				iconWidth = (int)image.getWidth();
				iconHeight = (int)image.getHeight();
				ptx = index % 8 * 70;
				pty = row * rowGap;
				// The icon carries its skillId as the drag payload. Each overlay below passes -1
				// instead, plus this icon's origin and size.
				this.rankPanel.addItemDragPlane(image, index % 8 * 70, row * rowGap, exPlane.Anchor.TopLeft, true, skillId);
				image.show();
				image = new Image2D(38, "lv", false);
				this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 8, 4 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
				image.show();
				// The shown level is the stored level plus one, with one digit image per place at
				// +28, +40 and +52. For example, stored 14 is shown as 15: '1' at +28 and '5' at
				// +40. Shown levels of 1000 or more draw no digits.
				level = DataInfo.getInstance.getHaveSKill(skillId);
				level++;
				if (level < 10)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(level);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 28, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
				}
				else if (level < 100)
				{
					int tens = level / 10;
					int ones = level % 10;
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(tens);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 28, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(ones);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 40, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
				}
				else if (level < 1000)
				{
					int hundreds = level / 100;
					// Splits a three-digit level: 235 becomes 2, (235 - 200) / 10 = 3, and 5.
					int tens = (level - hundreds * 100) / 10;
					int ones = level % 10;
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(hundreds);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 28, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(tens);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 40, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(ones);
					image = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 52, 5 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
					image.show();
				}
				// getStone fills five bytes, and the loop checks the first four. Each non-zero
				// stone gets icon ui1 to ui4, all at the same +48/+44 offset, followed by its
				// count in bank 19: a single digit at +36, or two digits at +24 and +36.
				Skill.getStone(skillId, stones);
				for (int i = 1; i < 5; i++)
				{
					if (stones[i - 1] > 0)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append("ui").Append(i);
						image = new Image2D(24, DataInfo.strImageNameBuilder.ToString(), false);
						this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 48, 44 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
						image.show();
						level = (int)stones[i - 1];
						if (level < 10)
						{
							DataInfo.strImageNameClear();
							DataInfo.strImageNameBuilder.Append(stones[i - 1]);
							image = new Image2D(19, DataInfo.strImageNameBuilder.ToString(), false);
							this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 36, 52 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
							image.show();
						}
						else
						{
							int tens = level / 10;
							int ones = level % 10;
							DataInfo.strImageNameClear();
							DataInfo.strImageNameBuilder.Append(tens);
							image = new Image2D(19, DataInfo.strImageNameBuilder.ToString(), false);
							this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 24, 52 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
							image.show();
							DataInfo.strImageNameClear();
							DataInfo.strImageNameBuilder.Append(ones);
							image = new Image2D(19, DataInfo.strImageNameBuilder.ToString(), false);
							this.rankPanel.addItemDragPlane(image, index % 8 * 70 + 36, 52 + row * rowGap, exPlane.Anchor.TopLeft, true, -1, ptx, pty, iconWidth, iconHeight);
							image.show();
						}
					}
				}
				index++;
			}
			// The selection cursor is only added when there is at least one skill.
			if (DataInfo.getInstance.canSkillList.Count > 0)
			{
				Image2D bg = new Image2D(38, "select_effect", false);
				this.rankPanel.addPlaneCursor2(bg, -1, -1, exPlane.Anchor.TopLeft);
				bg.show();
			}
			if (this.rankPanel != null)
			{
				// row still holds the last entry's row, so 17 skills give row 2 and three scroll
				// rows, and an empty list still gets one row.
				this.rankPanel.setMaxScroll(rowGap, row + 1, 0);
			}
		}
		if (this.rankPanel != null)
		{
			this.rankPanel.draw();
		}
	}

	/// <summary>
	/// The range check is against the array length (10), not m_nEnemySkillCount, so a null slot can
	/// be selected; onPaint checks for null before drawing. The panel-change flag is only raised
	/// when switching from the owned side to the enemy side.
	/// </summary>
	public void setEnemyIconInfo(int nIndex)
	{
		if (nIndex >= 0 && nIndex < this.enemySkill.Length)
		{
			this.m_nEnemySelectIndex = nIndex;
			if (this.m_bEnemyIconTouch)
			{
				this.m_bPanelChange = false;
			}
			else
			{
				this.m_bPanelChange = true;
			}
			this.m_bEnemyIconTouch = true;
		}
	}

	/// <summary>
	/// Negative indexes are ignored. Otherwise pMyHaveSkillInfo is replaced by a fresh Skill built
	/// from the owned level and upgrade state, and the selection moves to the owned side.
	/// </summary>
	public void setHaveIconInfo(int nIndex)
	{
		if (nIndex >= 0)
		{
			int skillId = nIndex;
			if (this.pMyHaveSkillInfo != null)
			{
				this.pMyHaveSkillInfo.destroy();
				this.pMyHaveSkillInfo = null;
			}
			this.pMyHaveSkillInfo = new Skill(skillId, DataInfo.getInstance.getHaveSKill(skillId), false, DataInfo.getInstance.getUpgradeSkill(skillId), 0, false);
			this.nSelectIndex = nIndex;
			this.nHaveSelectIndex = nIndex;
			if (this.nHaveSelectIndex != -1)
			{
				if (this.m_bEnemyIconTouch)
				{
					this.m_bPanelChange = true;
				}
				else
				{
					this.m_bPanelChange = false;
				}
				this.m_bEnemyIconTouch = false;
				this.CulculateButton();
			}
		}
	}

	/// <summary>
	/// Builds and draws the enemy strip. Icons sit at count * 68 and stop at the first null skill.
	/// Levels are shown plus one, like the owned grid, but with at most two digits; the scroll bar
	/// appears only while the strip can scroll horizontally.
	/// </summary>
	public void EnemyWnd()
	{
		int index = 0;
		int count = 0;
		int gap = 68;
		if (this.enemySkillPanel != null && this.enemySkillPanel.isScrollX())
		{
			this.ci.draw(38, "scroll_back", 194f, 201f, 1f, false);
			// The thumb's x is 194 plus the strip's actual horizontal scroll over a track of gap *
			// 7 - 40.
			this.ci.draw(38, "scroll0", (float)(194 + this.enemySkillPanel.getActualScrlX(gap * 7 - 40)), 201f, 0f, false);
		}
		if (this.enemySkillPanel == null)
		{
			// A strip for more than seven skills is six pixels narrower than the other case.
			if (this.enemySkill.Length > 7)
			{
				this.enemySkillPanel = new ClippingPanel(198, 118, gap * 7 + 4, 74, false);
			}
			else
			{
				this.enemySkillPanel = new ClippingPanel(198, 118, gap * 7 + 6 + 4, 74, false);
			}
		}
		if (this.enemySkillPanel != null && !this.enemySkillPanel.isShow())
		{
			for (index = 0; index < this.enemySkill.Length; index++)
			{
				if (this.enemySkill[index] == null)
				{
					break;
				}
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(this.enemySkill[index].nIconIndex);
				Image2D icon = new Image2D(24, DataInfo.strImageNameBuilder.ToString(), false);
				icon.setZ(0.1f);
				this.enemySkillPanel.addPlane(icon, count * gap, 0, exPlane.Anchor.TopLeft);
				icon.show();
				Image2D lvIcon = new Image2D(38, "lv", false);
				lvIcon.setZ(0.1f);
				this.enemySkillPanel.addPlane(lvIcon, count * gap + 8, 4, exPlane.Anchor.TopLeft);
				lvIcon.show();
				if (this.enemySkill[index].level + 1 < 10)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(this.enemySkill[index].level + 1);
					Image2D digit = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					digit.setZ(0f);
					this.enemySkillPanel.addPlane(digit, count * gap + 28, 5, exPlane.Anchor.TopLeft);
					digit.show();
				}
				else
				{
					int tens = (this.enemySkill[index].level + 1) / 10;
					int ones = (this.enemySkill[index].level + 1) % 10;
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(tens);
					Image2D digit = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					digit.setZ(0f);
					this.enemySkillPanel.addPlane(digit, count * gap + 28, 5, exPlane.Anchor.TopLeft);
					digit.show();
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(ones);
					digit = new Image2D(18, DataInfo.strImageNameBuilder.ToString(), false);
					digit.setZ(0f);
					this.enemySkillPanel.addPlane(digit, count * gap + 40, 5, exPlane.Anchor.TopLeft);
					digit.show();
				}
				count++;
			}
			Image2D cursor = new Image2D(38, "select_effect", false);
			cursor.setZ(0f);
			this.enemySkillPanel.addPlaneCursor(cursor, -1, -1, exPlane.Anchor.TopLeft);
			cursor.show();
			if (this.enemySkillPanel != null)
			{
				// The scroll extent is set from the 68-pixel gap and the number of icons actually
				// placed.
				this.enemySkillPanel.setXMaxScroll(gap, count);
			}
		}
		if (this.enemySkillPanel != null)
		{
			this.enemySkillPanel.draw();
		}
	}

	/// <summary>
	/// Rebuilds the cash text from DataInfo; it uses strFontNameBuilder rather than the image-name
	/// builder.
	/// </summary>
	public void UpdateCashText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getCash());
		this.pCashText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public void UpdateElroroText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getElroro());
		this.pElroroText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	/// <summary>
	/// Both currency values are drawn with comma grouping, centred at fixed x positions on the top
	/// bar.
	/// </summary>
	public void TopbarDraw()
	{
		this.topbar.draw(4f, 0f);
		this.pCashText.drawNumCommaString(550, 28, exPlane.Anchor.MidCenter);
		this.pElroroText.drawNumCommaString(202, 28, exPlane.Anchor.MidCenter);
	}

	/// <summary>
	/// Draws the top bar, background and headings every frame; everything else starts on the second
	/// call. After that the order is: owned grid, lanes, enemy strip, stage name, skill details,
	/// item text, children (base.onPaint), review check, item counts, tutorial overlay, and pending
	/// notification. m_bPanelChange is cleared last, so it lasts exactly one drawn frame.
	/// </summary>
	public override void onPaint()
	{
		this.TopbarDraw();
		this.imgBg.draw(0f, 0f);
		if (this.myInfoText != null)
		{
			this.myInfoText.drawString(GameManager.cx - 160, GameManager.cy - 46, exPlane.Anchor.TopCenter);
		}
		if (this.myItemText != null)
		{
			this.myItemText.drawString(GameManager.cx + 390, GameManager.cy - 68, exPlane.Anchor.TopRight);
		}
		if (this.nCheckDrawCount < 1)
		{
			this.nCheckDrawCount++;
		}
		else
		{
			this.rankWnd();
			if (this.rankPanel != null)
			{
				this.rankPanel.scrollProc();
			}
			for (int i = 0; i < 3; i++)
			{
				if (this.imgLane[i] != null)
				{
					// Each missing lane shifts the images 16 pixels right and 8 pixels down. With
					// laneNum 2, lane 0 is drawn at (26 + 16, 56 + 8 + 58) = (42, 122).
					this.imgLane[i].draw((float)(26 + 24 * i + (3 - this.laneNum) * 16), (float)(56 + 18 * i + (3 - this.laneNum) * 8 + 58));
				}
			}
			this.EnemyWnd();
			if (this.enemySkillPanel != null)
			{
				this.enemySkillPanel.scrollProc();
			}
			this.pStageName.drawString(50, 82, exPlane.Anchor.TopLeft);
			// On the owned side, a skill the player owns (level at least 0) is taken from
			// pSkillList first, with pMyHaveSkillInfo as the fallback. An unowned index is only
			// drawn while an equipped-row drag index is set. The enemy side passes true as the
			// last argument.
			if (this.nSelectIndex != -1)
			{
				if (DataInfo.getInstance.getHaveSKill(this.nSelectIndex) >= 0)
				{
					if (!this.m_bEnemyIconTouch)
					{
						if (this.pSkillList.getSkill(this.nSelectIndex) != null)
						{
							this.pSkillList.getSkill(this.nSelectIndex).drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, false);
						}
						else if (this.pMyHaveSkillInfo != null)
						{
							this.pMyHaveSkillInfo.drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, false);
						}
					}
					else if (this.m_nEnemySelectIndex >= 0 && this.enemySkill[this.m_nEnemySelectIndex] != null)
					{
						this.enemySkill[this.m_nEnemySelectIndex].drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, true);
					}
					if (this.bUpGrade)
					{
						this.bUpGrade = false;
					}
				}
				else
				{
					if (!this.m_bEnemyIconTouch)
					{
						if (DataInfo.getInstance.m_nMySkillDragIndex >= 0 && this.pSkillList.getSkill(this.nSelectIndex) != null)
						{
							this.pSkillList.getSkill(this.nSelectIndex).drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, false);
						}
					}
					else if (this.m_nEnemySelectIndex >= 0 && this.enemySkill[this.m_nEnemySelectIndex] != null)
					{
						this.enemySkill[this.m_nEnemySelectIndex].drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, true);
					}
					if (this.bUpGrade)
					{
						this.bUpGrade = false;
					}
				}
			}
			else if (this.m_bEnemyIconTouch && this.m_nEnemySelectIndex >= 0 && this.enemySkill[this.m_nEnemySelectIndex] != null)
			{
				this.enemySkill[this.m_nEnemySelectIndex].drawDeckInfo(760 + this.nDeckInfoXpos, 124, false, this.m_bPanelChange, true);
			}
			for (int j = 0; j < 2; j++)
			{
				if (this.IconDescriptText[j] != null)
				{
					this.IconDescriptText[j].drawString(this.nItemBtnXpos[6], this.nItemBtnYpos[6] + 14 + j * 24, exPlane.Anchor.TopCenter);
				}
			}
			base.onPaint();
			this.fNowTime += Time.deltaTime;
			// Runs once per visit after one second: the review question (650/660) loads only if no
			// review was done, stageClearValue[0, 2] is above 0, and the previous single game was
			// won.
			if (this.fNowTime > 1f && !this.bNowPopup)
			{
				this.bNowPopup = true;
				if (!DataInfo.getInstance.IsReivewComplete() && DataInfo.getInstance.stageClearValue[0, 2] > 0 && this.bPrevWin)
				{
					MainApp.getInstance.strRData[0] = def.getString(defText.Type.APPSTORE_REVIEW);
					MainApp.getInstance.LoadQuestion(650, 660);
				}
			}
			for (int k = 0; k < 3; k++)
			{
				if (this.imgItemBuy[k] != null)
				{
					this.m_nEquipIndex = DataInfo.getInstance.getEquipItem(k);
					if (this.m_nEquipIndex >= 0)
					{
						this.imgItemBuy[k].draw((float)this.nItemBtnXpos[k], (float)this.nItemBtnYpos[k]);
						DataInfo.getInstance.getNumber(8, 10 + k).draw(DataInfo.getInstance.getHaveItem(this.m_nEquipIndex), this.nItemBtnXpos[k] + 70, this.nItemBtnYpos[k] + 56, 1f, exPlane.Anchor.TopRight);
						DataInfo.getInstance.getNumber(8, 13 + k).draw(def.nHaveItemPrice[this.m_nEquipIndex], this.nItemBtnXpos[k] + 66, this.nItemBtnYpos[k] + 90, 1f, exPlane.Anchor.TopRight);
					}
					else
					{
						// For an empty slot the number displays draw 0 at an x 2000 pixels right
						// of the slot.
						DataInfo.getInstance.getNumber(8, 10 + k).draw(0, this.nItemBtnXpos[k] + 70 + 2000, this.nItemBtnYpos[k] + 56, 1f, exPlane.Anchor.TopRight);
						DataInfo.getInstance.getNumber(8, 13 + k).draw(0, this.nItemBtnXpos[k] + 66 + 2000, this.nItemBtnYpos[k] + 88, 1f, exPlane.Anchor.TopRight);
					}
				}
				else
				{
					DataInfo.getInstance.getNumber(8, 10 + k).draw(0, this.nItemBtnXpos[k] + 70 + 2000, this.nItemBtnYpos[k] + 56, 1f, exPlane.Anchor.TopRight);
					DataInfo.getInstance.getNumber(8, 13 + k).draw(0, this.nItemBtnXpos[k] + 66 + 2000, this.nItemBtnYpos[k] + 88, 1f, exPlane.Anchor.TopRight);
				}
			}
			// A tutorial overlay is only drawn while IsTutoRial is false and m_nTutorialCount is 0
			// or 1.
			if (!DataInfo.getInstance.IsTutoRial() && this.m_nTutorialCount >= 0 && this.m_nTutorialCount < 2 && this.imgTutorial[this.m_nTutorialCount] != null)
			{
				this.imgTutorial[this.m_nTutorialCount].draw(4f, 0f).setZ(-1f);
			}
			this.procBtnNotification();
			if (this.m_bPanelChange)
			{
				this.m_bPanelChange = false;
			}
		}
	}

	/// <summary>
	/// Converts an x position into an equipped-row slot. With nStartXpos 100 and nGap 70, px 245
	/// gives (245 - 100) / 70 = 2. onPressed only calls it inside the row, so the result is 0 to 6.
	/// </summary>
	public int getSkillListIndex(int px)
	{
		px -= this.pSkillList.nStartXpos;
		int result = px / this.pSkillList.nGap;
		return result;
	}

	/// <summary>
	/// Only x is tested, strictly inside the occupied part of the strip. With three enemy skills,
	/// 199 to 401 count as a hit.
	/// </summary>
	public bool IsEnemySkillPos(int px)
	{
		bool result = false;
		if (px > 198 && px < 198 + 68 * this.m_nEnemySkillCount)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Each press first advances the tutorial: the first press destroys overlay t6, the second
	/// destroys t7. The enemy strip, then the owned grid (y from 432 to 579), take the press;
	/// otherwise a press in the equipped row selects that slot and records the point that drag
	/// offsets are measured from.
	/// </summary>
	public override bool onPressed(int px, int py)
	{
		this.m_bSkillTreeDrag = false;
		if (this.m_nTutorialCount == 0)
		{
			if (this.imgTutorial[this.m_nTutorialCount] != null)
			{
				this.imgTutorial[this.m_nTutorialCount].destroy();
				this.imgTutorial[this.m_nTutorialCount] = null;
				this.m_nTutorialCount = 1;
			}
		}
		else if (this.m_nTutorialCount == 1)
		{
			this.imgTutorial[this.m_nTutorialCount].destroy();
			this.imgTutorial[this.m_nTutorialCount] = null;
			this.m_nTutorialCount = 2;
		}
		if (this.IsEnemySkillPos(px) && this.enemySkillPanel != null && this.enemySkillPanel.onPressed(px, py))
		{
			return true;
		}
		if (this.rankPanel != null && px >= this.rankPanel.x && px < this.rankPanel.x + this.rankPanel.w && py >= 432 && py < 580 && this.rankPanel.onPressed(px, py))
		{
			return true;
		}
		if (this.pSkillList != null && px >= this.pSkillList.nStartXpos && px < this.pSkillList.nStartXpos + this.pSkillList.nGap * 7 && py >= this.pSkillList.nStartYpos && py < this.pSkillList.nStartYpos + 66)
		{
			// The slot becomes both the drag candidate in DataInfo and the shown selection.
			int skillListIndex = this.getSkillListIndex(px);
			DataInfo.getInstance.m_nMySkillDragIndex = skillListIndex;
			this.nSelectIndex = skillListIndex;
			if (this.nSelectIndex != -1)
			{
				if (this.m_bEnemyIconTouch)
				{
					this.m_bPanelChange = true;
				}
				else
				{
					this.m_bPanelChange = false;
				}
				this.m_bEnemyIconTouch = false;
				this.CulculateButton();
			}
			this.m_nPressXpos = px;
			this.m_nPressYpos = py;
		}
		return base.onPressed(px, py);
	}

	/// <summary>
	/// While an equipped slot is held, the finger's offset from the press point is stored in
	/// DataInfo and the drag flag is set. The drag is then offered to the enemy strip and the owned
	/// grid before the base handler.
	/// </summary>
	public override bool onDragged(int px, int py)
	{
		if (DataInfo.getInstance.m_nMySkillDragIndex >= 0)
		{
			DataInfo.getInstance.m_bMySkillDrag = true;
			DataInfo.getInstance.m_nDragMySkillXpos = px - this.m_nPressXpos;
			DataInfo.getInstance.m_nDragMySkillYpos = py - this.m_nPressYpos;
		}
		if (this.enemySkillPanel != null && this.enemySkillPanel.onDragged(px, py))
		{
			return true;
		}
		if (this.rankPanel != null && this.rankPanel.onDragged(px, py))
		{
			return true;
		}
		return base.onDragged(px, py);
	}

	/// <summary>
	/// After the two panels decline the release, an equipped-row drag is settled. Outside
	/// pMyEquikSkillRect the dragged slot is unequipped, the lists and grid are rebuilt, and false
	/// is returned without calling the base handler. Inside the rectangle the drag state is just
	/// cleared.
	/// </summary>
	public override bool onReleased(int px, int py)
	{
		if (this.IsEnemySkillPos(px) && this.enemySkillPanel != null && this.enemySkillPanel.onReleased(px, py))
		{
			return true;
		}
		if (this.rankPanel != null && this.rankPanel.onReleased(px, py))
		{
			return true;
		}
		if (DataInfo.getInstance.m_bMySkillDrag)
		{
			if (!CtrlSkillDeck.pMyEquikSkillRect.isBound(px, py))
			{
				if (DataInfo.getInstance.m_nMySkillDragIndex >= 0)
				{
					DataInfo.getInstance.deleteEquipSkill(DataInfo.getInstance.m_nMySkillDragIndex);
				}
				this.pSkillList.ArrageEquipSkill();
				this.ReArrangeSkillList();
				this.nHaveSelectIndex = -1;
				if (this.pMyHaveSkillInfo != null)
				{
					this.pMyHaveSkillInfo.destroy();
					this.pMyHaveSkillInfo = null;
				}
				DataInfo.getInstance.m_bMySkillDrag = false;
				DataInfo.getInstance.m_nMySkillDragIndex = -1;
				DataInfo.getInstance.m_nDragMySkillXpos = 0;
				DataInfo.getInstance.m_nDragMySkillYpos = 0;
				this.m_nPressXpos = 0;
				this.m_nPressYpos = 0;
				return false;
			}
			DataInfo.getInstance.m_bMySkillDrag = false;
			DataInfo.getInstance.m_nMySkillDragIndex = -1;
			DataInfo.getInstance.m_nDragMySkillXpos = 0;
			DataInfo.getInstance.m_nDragMySkillYpos = 0;
			this.m_nPressXpos = 0;
			this.m_nPressYpos = 0;
		}
		return base.onReleased(px, py);
	}

	/// <summary>
	/// Rows are nBoxDistance high and hold ten cells, while columns are nBoxDistance + 1 wide. With
	/// 78, the point (160, 90) gives 1 * 10 + 160 / 79 = 12.
	/// </summary>
	public int getIconIndex(int px, int py)
	{
		int result = 0;
		result = py / this.nBoxDistance * 10;
		result += px / (this.nBoxDistance + 1);
		return result;
	}

	/// <summary>
	/// Forwards a pending button id to MainApp.nScene and resets it to -1 so it fires once. Ids 210
	/// to 219 also set m_nItemCursor to id % 5, so 212 gives 2 and 216 gives 1.
	/// </summary>
	private void procBtnNotification()
	{
		if (this.nNotificationID < 0)
		{
			return;
		}
		if (this.nNotificationID >= 210 && this.nNotificationID < 220)
		{
			this.m_nItemCursor = this.nNotificationID % 5;
		}
		MainApp.getInstance.nScene = this.nNotificationID;
		this.nNotificationID = -1;
	}

	public void UpGradeItem()
	{
	}
}
