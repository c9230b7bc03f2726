/*
 * Drives a shop scene with five sub menus, numbered 0 to 4 and held in nSelectSubMenu. prepare
 * builds the tab buttons, texts, images and the 18 shop skill slots, then calls ChangeTap, which
 * swaps in the current sub menu's child buttons by removing fixed ID groups and adding new ones;
 * ChangeCharacter rebuilds the castle pair buttons and texts. Each onPaint polls DataInfo flags
 * and draws the active sub menu, moving unwanted panels aside by nAddOut. It then calls
 * procBtnNotification, which turns the pending button ID, or a question answer found in
 * MainApp.nScene, into a tab change, a purchase or a new scene number. Balances, owned castles and
 * pShopSkill live in DataInfo, and MainApp carries nScene, nParam and strRData; release destroys
 * this scene's resources and also clears DataInfo.pShopSkill.
 */
using UnityEngine;
using System;

using System.Text;

public class CtrlShop : CtrlScene {
	
	/// <summary>
	/// X and y of the "bt_using" marker drawn in onPaint; an x of 2000 keeps it far to the right of
	/// every other coordinate here until ChangeCharacter moves it to the slot of the castle in use.
	/// </summary>
	public int nUseingXpos;
	public int nUseingYpos;
	
	/// <summary>
	/// Reset to 2000/520 by prepare and ChangeCharacter; ChangeCharacter sets the x to 660 when the
	/// second castle of the pair gets no purchase button.
	/// </summary>
	public int nPairNoBuyXpos;
	public int nPairNoBuyYpos;
	
	/// <summary>
	/// Top-row positions: indexes 0 to 4 place the five tab buttons and index 5 places the back
	/// button; prepare adds the Japan-locale offset to the tabs only.
	/// </summary>
	public int[] nMainMenuXpos = new int[]{35, 235, 425, 615, 815, 950};
	public int[] nMainMenuYpos = new int[]{48, 48, 48, 48, 48, 18};
	
	private const int px = 8;
	/// <summary>
	/// Besides its name, py is the notification ID 220 sent by the fourth tab button and matched in
	/// procBtnNotification; onPressed, onDragged and onReleased take parameters of the same name
	/// that hide it inside those methods.
	/// </summary>
	private const int py = 220;
	
	/// <summary>
	/// Index 0 to 5 of the castle pair on show; ChangeCharacter wraps it around, so stepping left
	/// from 0 gives 5 and stepping right from 5 gives 0.
	/// </summary>
	public int nSelectCastleIndex;
	
	/// <summary>
	/// Touch origins of the 18 skill slots as six columns by three rows: slot i uses column i % 6
	/// and row i / 6, so slot 7 starts at (270, 224); getIconIndex tests them in index order.
	/// </summary>
	public int[] nIconTouchXpos = new int[]{140, 270, 400, 530, 660, 790, 
		140, 270, 400, 530, 660, 790, 
		140, 270, 400, 530, 660, 790};
	public int[] nIconTouchYpos = new int[]{124, 124, 124, 124, 124, 124, 
		224, 224, 224, 224, 224, 224, 
		324, 324, 324, 324, 324, 324};
	
	public int[] nCastleBackXpos = new int[]{130, 570};
	public int[] nCastleBackYpos = new int[]{130, 130};
	/// <summary>
	/// Draw positions of the left and right arrows; prepare derives 70 by 70 touch rectangles
	/// starting 5 pixels up and left of these, e.g. (41, 309) for the left arrow.
	/// </summary>
	public int[] nCastleArrowXpos = new int[]{46, 888};
	public int[] nCastleArrowYpos = new int[]{314, 314};
	
	public Image2D topbar = null;
	public MSFont pCashText;
	public MSFont pElroroText;
	
	/// <summary>
	/// Size of an empty slot image plus 10, set in prepare; getIconIndex adds another 10 to form
	/// each touch box.
	/// </summary>
	public int m_nIconWidth;
	public int m_nIconHeight;
	
	public Image2D selectCursor = null;
	
	/// <summary>
	/// Touch rectangles of the two arrows, tested only on sub menu 4; m_bCastleArrowPress records
	/// which arrow went down, so onReleased changes castle only when press and release hit the same
	/// arrow.
	/// </summary>
	public RECT[] pCastleArrowRect = new RECT[2];
	public bool[] m_bCastleArrowPress = new bool[2];
	
	
	private Image2D[] imgCastleArrow = new Image2D[2]; // 캐슬이미지
	public Image2D[] imgCastleBack = new Image2D[2]; // 캐슬이미지
	/// <summary>
	/// Castle indexes of the pair: slot 0 is nSelectCastleIndex (0 to 5) and slot 1 is that plus 6,
	/// so index 2 pairs with 8.
	/// </summary>
	public int[] nCastlePairIndex = new int[2];
	
	private MSFont[] CharacterNameText = new MSFont[2];
	private MSFont[] CharacterDecripterText = new MSFont[2];
	private MSFont[] CharacterHpText = new MSFont[2];
	private MSFont[] CharacterPriceText = new MSFont[2];
	private Image2D[] imgCharacter = new Image2D[2]; // 캐슬이미지
	/// <summary>
	/// Three copies of one image, drawn in a row at nAdFreeStartXpos plus j times nAdFreeGapXpos: x
	/// 388, 632 and 876.
	/// </summary>
	private Image2D[] imgAdFree = new Image2D[3];
	
	/// <summary>
	/// Five item descriptions of three lines each, filled in prepare from '/'-separated text.
	/// </summary>
	public MSFont[,] IconDescriptText = new MSFont[5,3];
	public MSFont[] IconSubjectText = new MSFont[5];
	
	/// <summary>
	/// Backgrounds of the 18 skill slots, laid out by nStartBoxXpos/Ypos and the two distances
	/// below.
	/// </summary>
	public Image2D[] emptybox = new Image2D[18];
	
	public MSFont[] ItemCount = new MSFont[5];
	public MSFont cashCount = null;
	
	public int[] nGoldBuyPrice = new int[]{5, 20, 50, 200};
	
	/// <summary>
	/// Draw grid of the slots: slot i sits at x 150 + (i % 6) * 130 and y 134 + (i / 6) * 96, so
	/// slot 13 lands at (280, 326); sub menu 0 adds 10 to every y.
	/// </summary>
	public int nStartBoxXpos = 150;
	public int nStartBoxYpos = 134;
	
	public int nBoxXDistance = 130;
	public int nBoxYDistance = 96;
	
	/// <summary>
	/// Item text columns: item i is centred at 30 + 85 + i * 200, giving 115, 315, 515, 715 and
	/// 915.
	/// </summary>
	public int nItemStartXpos = 30;
	public int nItemGapXpos = 200;
	
	public int nCashTextStartXpos = 90;
	public int nCashTextGapXpos = 226;
	
	
	/// <summary>
	/// Reused by onPaint to build the selected slot's upgrade cost each frame; release sets it to
	/// null, and onPaint checks for that before use.
	/// </summary>
	public StringBuilder strItemCost = new StringBuilder(string.Empty);
	
	/// <summary>
	/// Active sub menu, 0 to 4; it equals the child ID of the matching tab button, which onPaint
	/// uses to dim the other tabs.
	/// </summary>
	public int nSelectSubMenu = 0;
	
	/// <summary>
	/// Selected skill slot, 0 to 17; onPaint and CulculateButton index DataInfo.pShopSkill with it.
	/// </summary>
	public int nSelectIndex;
	public float nBoxWidth;
	public float nBoxHeight;
	public float nCharacterWidth;
	public float nCharacterHeight;
	
	public bool bUpGrade;
	
	
	/// <summary>
	/// Two buttons at the same spot (756, 440), with IDs 300 and 310; CulculateButton enables at
	/// most one of them.
	/// </summary>
	public CtrlButton[] pSkillButton = new CtrlButton[2];
	
	public int nYIndex;
	
	public int m_nPressXpos;
	public int m_nPressYpos;
	
	public string[] strShopBtn = new string[]{"1000", "2000", "5000", "10000", "30000"};
	
	/// <summary>
	/// Per castle slot, true when ChangeCharacter gave it a use button; on sub menu 4, onPaint then
	/// draws that slot's price text aside by nAddOut.
	/// </summary>
	public bool[] bUsingNoPrice = new bool[2];
	public int nAdFreeStartXpos = 388;
	public int nAdFreeGapXpos = 244;
	
	/// <summary>
	/// Copied from TStoreInAppManager in prepare; together with DataInfo.IsAdShow it decides
	/// whether sub menu 2 draws the imgAdFree row in place.
	/// </summary>
	public bool bAdShow = true;
	
	/// <summary>
	/// Offset added to the x of panels that the current sub menu should not show; every other x
	/// used here is below 1000, so adding 1500 puts them to the right of everything else.
	/// </summary>
	private int nAddOut = 1500;
	
	public CtrlShop() {}

	/// <summary>
	/// Empties strItemCost without replacing the builder, so onPaint can append the current cost
	/// into the same object each frame.
	/// </summary>
	public void ClearItemCost() {

		int length = strItemCost.Length;
		
		strItemCost.Remove(0, length);
	}
	
	
	// 탭 버튼 터치시 처리
	public void ChangeTap () {
		
		// Each branch first removes the other sub menus' child buttons by their fixed IDs: 900 to
		// 930, 10 to 13, 500 to 504, 90 to 93, and 300 and 310. Each removal is guarded because a
		// group exists only after its own tab was built. Sub menu 1 then adds stone buttons with
		// IDs 90 to 93.
		if (nSelectSubMenu == 1) {
			
			if (getChildByID(900) != null) {
				removeChild(getChildByID(900));
			}
			if (getChildByID(910) != null) {
				removeChild(getChildByID(910));
			}
			if (getChildByID(920) != null) {
				removeChild(getChildByID(920));
			}			
			if (getChildByID(930) != null) {
				removeChild(getChildByID(930));
			}
			
			for (int i = 10; i < 10 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 500; i < 500 + 5; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
						
			for (int i = 90; i < 90 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			if (getChildByID(300) != null) {
				removeChild(getChildByID(300));
			}
			if (getChildByID(310) != null) {
				removeChild(getChildByID(310));
			}
			
			// cashCount is destroyed on every tab but 0, where the default branch recreates it;
			// onPaint draws the cost with it only on sub menu 0.
			if (cashCount != null) {
				cashCount.destroy();
				cashCount = null;
			}
			
			int i1 = 0;
			
			int nStartXpos = 30;
			int nGapXpos = 244;
			
			
			// Buttons sit in a row at 30 + i1 * 244, giving x 30, 274, 518 and 762, all at
			// GameManager.cy + 190. Each button's notify ID and child ID are the same, so the next
			// tab change can find and remove it.
			CtrlButton ShopButton1 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_stone_1", false));
			ShopButton1.setNotify(new CtrlNotify(this, 90 + i1), 90 + i1);
			addChild(ShopButton1);
			i1++;
			
			CtrlButton ShopButton2 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_stone_2", false));
			ShopButton2.setNotify(new CtrlNotify(this, 90 + i1), 90 + i1);
			addChild(ShopButton2);
			i1++;
			
			CtrlButton ShopButton3 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_stone_3", false));
			ShopButton3.setNotify(new CtrlNotify(this, 90 + i1), 90 + i1);
			addChild(ShopButton3);
			i1++;
			
			CtrlButton ShopButton4 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_stone_4", false));
			ShopButton4.setNotify(new CtrlNotify(this, 90 + i1), 90 + i1);
			addChild(ShopButton4);
			
		} else if (nSelectSubMenu == 2) { // GOLD
			
			
			if (getChildByID(900) != null) {
				removeChild(getChildByID(900));
			}
			if (getChildByID(910) != null) {
				removeChild(getChildByID(910));
			}
			if (getChildByID(920) != null) {
				removeChild(getChildByID(920));
			}
			if (getChildByID(930) != null) {
				removeChild(getChildByID(930));
			}
			
			for (int i = 500; i < 500 + 5; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			
			for (int i = 10; i < 10 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 90; i < 90 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			if (cashCount != null) {
				cashCount.destroy();
				cashCount = null;
			}
			
			
			if (getChildByID(300) != null) {
				removeChild(getChildByID(300));
			}
			if (getChildByID(310) != null) {
				removeChild(getChildByID(310));
			}
			
			int i1 = 0;
			
			int nStartXpos = 30;
			int nGapXpos = 244;
			
			// Same row as sub menu 1 (x 30, 274, 518, 762) but with IDs 10 to 13;
			// procBtnNotification passes these IDs on as MainApp.nScene.
			CtrlButton ShopButton1 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(5, "bt_cash0", true));
			ShopButton1.setNotify(new CtrlNotify(this, 10 + i1), 10 + i1);
			addChild(ShopButton1);
			i1++;
			
			CtrlButton ShopButton2 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(5, "bt_cash1", true));
			ShopButton2.setNotify(new CtrlNotify(this, 10 + i1), 10 + i1);
			addChild(ShopButton2);
			i1++;
			
			CtrlButton ShopButton3 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(5, "bt_cash2", true));
			ShopButton3.setNotify(new CtrlNotify(this, 10 + i1), 10 + i1);
			addChild(ShopButton3);
			i1++;
			
			CtrlButton ShopButton4 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(5, "bt_cash3", true));
			ShopButton4.setNotify(new CtrlNotify(this, 10 + i1), 10 + i1);
			addChild(ShopButton4);
			
		} else if (nSelectSubMenu == 3) { // ITEM
			
			if (getChildByID(900) != null) {
				removeChild(getChildByID(900));
			}
			if (getChildByID(910) != null) {
				removeChild(getChildByID(910));
			}
			if (getChildByID(920) != null) {
				removeChild(getChildByID(920));
			}
			if (getChildByID(930) != null) {
				removeChild(getChildByID(930));
			}
			
			for (int i = 500; i < 500 + 5; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 10; i < 10 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 90; i < 90 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}

			if (cashCount != null)
			{
				cashCount.destroy();
				cashCount = null;			
			}
			
			if (getChildByID(300) != null) {
				removeChild(getChildByID(300));
			}
			if (getChildByID(310) != null) {
				removeChild(getChildByID(310));
			}
			
			int i1 = 0;

			// Five buttons need a tighter row: 24 + i1 * 199 gives x 24, 223, 422, 621 and 820,
			// with IDs 500 to 504.
			int nStartXpos = 24;
			int nGapXpos = 199;
			
			CtrlButton ShopButton1 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_cash_1", false));
			ShopButton1.setNotify(new CtrlNotify(this, 500 + i1), 500 + i1);
			addChild(ShopButton1);
			i1++;
			
			CtrlButton ShopButton2 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_cash_2", false));
			ShopButton2.setNotify(new CtrlNotify(this, 500 + i1), 500 + i1);
			addChild(ShopButton2);
			i1++;
			
			CtrlButton ShopButton3 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_cash_2", false));
			ShopButton3.setNotify(new CtrlNotify(this, 500 + i1), 500 + i1);
			addChild(ShopButton3);
			i1++;
			
			CtrlButton ShopButton4 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_cash_2", false));
			ShopButton4.setNotify(new CtrlNotify(this, 500 + i1), 500 + i1);
			addChild(ShopButton4);
			i1++;
			
			CtrlButton ShopButton5 = new CtrlButton(nStartXpos + i1 * nGapXpos, GameManager.cy + 190, new Image2D(26, "bt_cash_3", false));
			ShopButton5.setNotify(new CtrlNotify(this, 500 + i1), 500 + i1);
			addChild(ShopButton5);
			
		} else if (nSelectSubMenu == 4) { // CHARACTER
			
			// Sub menu 4 leaves IDs 900 to 930 in place, because ChangeCharacter builds those
			// castle buttons and is called before ChangeTap whenever this tab opens.
			for (int i = 500; i < 500 + 5; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 10; i < 10 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 90; i < 90 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			if (cashCount != null) {
				cashCount.destroy();
				cashCount = null;
			}
			
			if (getChildByID(300) != null) {
				removeChild(getChildByID(300));
			}
			if (getChildByID(310) != null) {
				removeChild(getChildByID(310));
			}
			
		}
		else {
			
			// Sub menu 0 and any other value: clear all other groups, reset the selection to slot
			// 0 and add the two upgrade buttons.
			if (getChildByID(900) != null) {
				removeChild(getChildByID(900));
			}
			if (getChildByID(910) != null) {
				removeChild(getChildByID(910));
			}
			if (getChildByID(920) != null) {
				removeChild(getChildByID(920));
			}
			if (getChildByID(930) != null) {
				removeChild(getChildByID(930));
			}
			
			for (int i = 500; i < 500 + 5; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 10; i < 10 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			for (int i = 90; i < 90 + 4; i++) {
				if (getChildByID(i) != null) {
					removeChild(getChildByID(i));
				}
			}
			
			m_nPressXpos = 0;
			m_nPressYpos = 0;
			
			nSelectIndex = 0;
			
			// Both buttons are created at the same place; CulculateButton, called at the end,
			// enables the one that matches the selected slot's upgrade level.
			pSkillButton[0] = new CtrlButton(756, 440, new Image2D(5, "bt5", true));
			pSkillButton[0].setNotify(new CtrlNotify(this, 300), 300);
			addChild(pSkillButton[0]);
			
			pSkillButton[1] = new CtrlButton(756, 440, new Image2D(26, "bt4", false));
			pSkillButton[1].setNotify(new CtrlNotify(this, 310), 310);
			addChild(pSkillButton[1]);
			
			if (cashCount == null)
			{
				cashCount = new MSFont(string.Empty);
				cashCount.setScale(new Vector2(2f, 2f));
				cashCount.setColor(0xffffff00);
			}
			
			nYIndex = 0;
			// Fills any empty DataInfo.pShopSkill entry, since release nulls them all and
			// CulculateButton reads entry nSelectIndex right after.
			for (int i = 0; i < 18; i++) 
			{
				if (DataInfo.getInstance.pShopSkill[i] == null) {
					DataInfo.getInstance.pShopSkill[i] = new Skill(DataInfo.getInstance.getUpgradeIndex(i), DataInfo.getInstance.getHaveSKill(DataInfo.getInstance.getUpgradeIndex(i)), false, DataInfo.getInstance.getShopUpgradeSkill(i), i, true);					
				}
			}
			CulculateButton();
		}
		
	}
	
	/// <summary>
	/// Picks the upgrade button from the selected slot's m_nUpgrade: 1 or more enables 310, exactly
	/// 0 enables 300 and keeps cashCount alive, and a negative value disables both. cashCount
	/// exists only in the 0 case, the same case in which onPaint draws the cost. A negative
	/// nSelectIndex changes nothing, and pSkillButton must already have been filled by ChangeTap's
	/// sub menu 0 branch.
	/// </summary>
	public void CulculateButton() 
	{
		if (nSelectIndex >= 0)
		{
			if (DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade >= 1) {
				pSkillButton[0].setIsEnabled(false);
				pSkillButton[1].setIsEnabled(true);
				if (cashCount != null)
				{
					cashCount.destroy();
					cashCount = null;			
				}
			}
			else if (DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade == 0) {
				pSkillButton[0].setIsEnabled(true);
				pSkillButton[1].setIsEnabled(false);
				
				if (cashCount == null)
				{
					cashCount = new MSFont(string.Empty);
					cashCount.setScale(new Vector2(2f, 2f));
					cashCount.setColor(0xffffff00);
				}
				
			}
			else {
				pSkillButton[0].setIsEnabled(false);
				pSkillButton[1].setIsEnabled(false);
				if (cashCount != null)
				{
					cashCount.destroy();
					cashCount = null;			
				}
			}
		}
	}
	
	/// <summary>
	/// Builds everything the scene draws. nSelectSubMenu is set to 0 first, so the closing
	/// ChangeTap builds the sub menu 0 buttons.
	/// </summary>
	public override void prepare () {
		
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		
		nSelectSubMenu = 0;
		
		// The castle pair starts from the structure type in use, reduced to 0 to 5; type 8, for
		// example, gives the pair 2 and 8.
		nCastlePairIndex[0] = DataInfo.getInstance.getStructureType() % 6;
		nSelectCastleIndex = nCastlePairIndex[0];
		nCastlePairIndex[1] = nCastlePairIndex[0] + 6;
		int nMenuSubOffset = 0;
		int nMenuMainOffset = 0;
		// In the Japan locale the five tabs shift 14 right and 10 down; the back button keeps its
		// position.
		if (Locale.isJapan()) {
			nMenuSubOffset = 14;
			nMenuMainOffset = 10;
		}

		// 상단 좌측
		CtrlButton btnSkillButton = new CtrlButton(nMainMenuXpos[0] + nMenuSubOffset, nMainMenuYpos[0] + nMenuMainOffset, 180, 85, new Image2D(5, "bt1", true));
		// setNotify gets the notify ID (200, 240, 230, 210, 220) and the child ID (0, 4, 3, 1, 2);
		// each child ID equals the sub menu that its notify ID selects in procBtnNotification.
		btnSkillButton.setNotify(new CtrlNotify(this, 200), 0);
		addChild(btnSkillButton);
		
		CtrlButton btnCharacterButton = new CtrlButton(nMainMenuXpos[1] + nMenuSubOffset, nMainMenuYpos[1] + nMenuMainOffset, 180, 85, new Image2D(5, "bt_castle", true));
		btnCharacterButton.setNotify(new CtrlNotify(this, 240), 4);
		addChild(btnCharacterButton);
		
		CtrlButton btnItemButton = new CtrlButton(nMainMenuXpos[2] + nMenuSubOffset, nMainMenuYpos[2] + nMenuMainOffset, 180, 85, new Image2D(5, "bt_item", true));
		btnItemButton.setNotify(new CtrlNotify(this, 230), 3);
		addChild(btnItemButton);
		
		CtrlButton btnShopButton = new CtrlButton(nMainMenuXpos[3] + nMenuSubOffset, nMainMenuYpos[3] + nMenuMainOffset, 180, 85, new Image2D(5, "bt2", true));
		btnShopButton.setNotify(new CtrlNotify(this, 210), 1);
		addChild(btnShopButton);
		
		// 상단 우측
		CtrlButton btnPackgeButton = new CtrlButton(nMainMenuXpos[4] + nMenuSubOffset, nMainMenuYpos[4] + nMenuMainOffset, 180, 85, new Image2D(5, "bt3", true));
		btnPackgeButton.setNotify(new CtrlNotify(this, py), 2);
		addChild(btnPackgeButton);
		
		CtrlButton btnBackButtonClick = new CtrlButton(nMainMenuXpos[5], nMainMenuYpos[5] - 12, new Image2D(39, "back_btn", false));
		// No child ID is given here; notify ID 999 falls through procBtnNotification into
		// MainApp.nScene.
		btnBackButtonClick.setNotify(new CtrlNotify(this, 999));
		addChild(btnBackButtonClick);
				
		// strImageNameBuilder is a shared DataInfo builder, so it is cleared before each value is
		// appended and turned into a string.
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pCashText.setScale(new Vector2(2f, 2f));
		pCashText.setColor(0xffffffff);
		
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pElroroText.setScale(new Vector2(2f, 2f));
		pElroroText.setColor(0xffffffff);
		
		
		if (topbar == null) {
			topbar = new Image2D(1, "bar", false);
		}
		
		if (strItemCost == null) {
			strItemCost = new StringBuilder(string.Empty);
		}
		
		string[] nTempString = new string[3];
		// Each item description is split on '/' and parts 0 to 2 are read, so every description
		// needs at least three parts; any further parts are dropped.
		for (int i = 0; i < 5; i++) {
			nTempString = def.getSkillItemDescription(i).Split('/');
			
			for (int k = 0; k < 3; k++) {
				IconDescriptText[i, k] = new MSFont(nTempString[k]);
				IconDescriptText[i, k].setScale(new Vector2(1.6f, 1.6f));
				IconDescriptText[i, k].setColor(0xffffffff);
			}
			
			IconSubjectText[i] = new MSFont(def.getSkillItemSubject(i));
			IconSubjectText[i].setScale(new Vector2(1.6f, 1.6f));
			IconSubjectText[i].setColor(0xffffff00);
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getHaveItem(i));
			ItemCount[i] = new MSFont(DataInfo.strImageNameBuilder.ToString());
			ItemCount[i].setScale(new Vector2(2f, 2f));
			ItemCount[i].setColor(0xffffff00);
		}
		
		// Creates any missing slot entry from DataInfo's upgrade and shop data; ChangeTap repeats
		// the same check.
		for (int i = 0; i < 18; i++) 
		{
			if (DataInfo.getInstance.pShopSkill[i] == null) {
				DataInfo.getInstance.pShopSkill[i] = new Skill(DataInfo.getInstance.getUpgradeIndex(i), DataInfo.getInstance.getHaveSKill(DataInfo.getInstance.getUpgradeIndex(i)), false, DataInfo.getInstance.getShopUpgradeSkill(i), i, true);				
			}
		}
		
		
		for (int i = 0; i < 18; i++) 
		{
			if (emptybox[i] == null) {
				emptybox[i] = new Image2D(38, "empty", false);
			}
		}

		// Every slot is sized by emptybox[0]: an 80 by 80 image gives 90 by 90 here and a
		// 100-pixel touch box in getIconIndex.
		m_nIconWidth = (int)emptybox[0].width + 10;
		m_nIconHeight = (int)emptybox[0].height + 10;
		
		if (selectCursor == null) {
			selectCursor = new Image2D(38, "select_effect", false);
		}
		
		imgCastleArrow[0] = new Image2D(39, "arrow_left", false);
		imgCastleArrow[1] = new Image2D(39, "arrow_right", false);
		imgCastleArrow[0].setZ(0f);
		imgCastleArrow[1].setZ(0f);
		
		// The touch rectangles are made once and kept across prepare calls, while the press flags
		// are reset on every call.
		for (int i = 0; i < 2; i++) {
			if (pCastleArrowRect[i] == null) {
				pCastleArrowRect[i] = new RECT();
				pCastleArrowRect[i].x = nCastleArrowXpos[i] - 5;
				pCastleArrowRect[i].y = nCastleArrowYpos[i] - 5;
				pCastleArrowRect[i].w = 70;
				pCastleArrowRect[i].h = 70;
			}
			m_bCastleArrowPress[i] = false;
		}
		
		nUseingXpos = 2000;
		nUseingYpos = 520;
		
		nPairNoBuyXpos = 2000;
		nPairNoBuyYpos = 520;
		
		for (int i = 0; i < 2; i++) {
			if (imgCastleBack[i] == null) {
				imgCastleBack[i] = new Image2D(26, "castle_back", false);
			}
		}
		
		// Recomputes the pair from nSelectCastleIndex, which already holds the reduced value, so
		// the pair stays the same.
		nCastlePairIndex[0] = nSelectCastleIndex % 6;
		nCastlePairIndex[1] = nCastlePairIndex[0] + 6;
		
		// Texts are created only when missing. ChangeCharacter later only calls setString on them,
		// so they must exist before sub menu 4 opens.
		for (int i = 0; i < 2; i++) {
			if(CharacterNameText[i] == null) {
				CharacterNameText[i] = new MSFont(def.getCharacterName(nCastlePairIndex[i]));
				CharacterNameText[i].setScale(new Vector2(2f, 2f));
				CharacterNameText[i].setColor(0xffffff00);
			}
			if(CharacterDecripterText[i] == null) {
				CharacterDecripterText[i] = new MSFont(def.getCharacterBuyInfo(nCastlePairIndex[i]));
				CharacterDecripterText[i].setScale(new Vector2(1.6f, 1.6f));
				CharacterDecripterText[i].setColor(0xffffffff);
			}
			if(CharacterHpText[i] == null) {
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(def.getString(defText.Type.CHARACTER_HP)).Append(def.nCharacterHP[nCastlePairIndex[i]]);
				CharacterHpText[i] = new MSFont(DataInfo.strImageNameBuilder.ToString());
				CharacterHpText[i].setScale(new Vector2(1.6f, 1.6f));
				CharacterHpText[i].setColor(0xffffffff);
			}
			if(CharacterPriceText[i] == null) {
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(def.getCharacterPrice(nCastlePairIndex[i]));					
				CharacterPriceText[i] = new MSFont(DataInfo.strImageNameBuilder.ToString());
				CharacterPriceText[i].setScale(new Vector2(1.6f, 1.6f));
				CharacterPriceText[i].setColor(0xffffffff);
			}
		}
		
		nBoxWidth = 200f;
		nBoxHeight = 200f;
		// Castle images are loaded by the name "op" plus the castle index, e.g. "op8" for slot 1
		// of pair 2.
		for (int i = 0; i < 2; i++) {
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("op").Append(nCastlePairIndex[i]);
			imgCharacter[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
			imgCharacter[i].setZ(0f);
		}
		
		// Both images are scaled by the first image's size plus 40 pixels of margin, so a 160 by
		// 160 image gets 200 / 200 = 1.0; ChangeCharacter later uses 170 for the height.
		nCharacterWidth = imgCharacter[0].getWidth() + 40;
		nCharacterHeight = imgCharacter[0].getHeight() + 40;
		imgCharacter[0].setScale(nBoxWidth / nCharacterWidth, nBoxHeight / nCharacterHeight, 1);
		imgCharacter[1].setScale(nBoxWidth / nCharacterWidth, nBoxHeight / nCharacterHeight, 1);
		
		for (int i = 0; i < 3; i++) {
			imgAdFree[i] = new Image2D(26, "AdFree", false);
		}
		
		if(nSelectSubMenu == 4) {
			ChangeCharacter(false, false);
		}
		
		// Read once here; onPaint also checks DataInfo.IsAdShow on every frame.
		bAdShow = TStoreInAppManager.Instance.IsAdShow();
		ChangeTap();
	}
	
	/// <summary>
	/// UpdateCashText and UpdateElroroText reuse the shared DataInfo font builder. Its contents
	/// are cleared before each use.
	/// </summary>
	public void UpdateCashText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText.setString(DataInfo.strFontNameBuilder.ToString());
	}
	
	public void UpdateElroroText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText.setString(DataInfo.strFontNameBuilder.ToString());
	}
	
	/// <summary>
	/// Refreshes the count text only while sub menu 3 is open and for indexes below 5; in other
	/// cases the text stays as prepare built it.
	/// </summary>
	public void UpdateItemCount(int nIndex)
	{
		if (nSelectSubMenu == 3 && nIndex < 5) {
			DataInfo.strFontNameClear();
			DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getHaveItem(nIndex));
			ItemCount[nIndex].setString(DataInfo.strFontNameBuilder.ToString());
		}
	}
	
	/// <summary>
	/// Draws the top bar and both balances with exPlane.Anchor.MC: cash at x 550 and elroro at x
	/// 202, both at y 28.
	/// </summary>
	public void TopbarDraw()
	{
		topbar.draw(4.0f, 0.0f);
		pCashText.drawNumCommaString(550, 28, exPlane.Anchor.MC);
		pElroroText.drawNumCommaString(202, 28, exPlane.Anchor.MC);
	}


	/// <summary>
	/// Destroys and nulls every image and text this scene made. It also destroys the 18
	/// DataInfo.pShopSkill entries, which prepare and ChangeTap rebuild on the next visit.
	/// </summary>
	public override void release() {
		strItemCost = null;
		
		
		if (topbar != null) {
			topbar.destroy();
		}
		
		topbar = null;
		
		if ( pCashText != null) {
			pCashText.destroy();
		}
		
		pCashText = null;
		
		if ( pElroroText != null) {
			pElroroText.destroy();
		}
		
		pElroroText = null;
		
		if (cashCount != null) {
			cashCount.destroy();
		}
		
		cashCount = null;
		
		for (int i = 0; i < 3; i++) {
			if (imgAdFree[i] != null) {
				imgAdFree[i].destroy();
				imgAdFree[i] = null;
			}
		}
		
		for (int i = 0; i < 2; i++) {
			if (imgCharacter[i] != null) {
				imgCharacter[i].destroy();
				imgCharacter[i] = null;
			}
			if (CharacterNameText[i] != null) {
				CharacterNameText[i].destroy();
				CharacterNameText[i] = null;
			}
			if (CharacterDecripterText[i] != null) {
				CharacterDecripterText[i].destroy();
				CharacterDecripterText[i] = null;
			}
			if (CharacterHpText[i] != null) {
				CharacterHpText[i].destroy();
				CharacterHpText[i] = null;
			}
			if (CharacterPriceText[i] != null) {
				CharacterPriceText[i].destroy();
				CharacterPriceText[i] = null;
			}
		}
		for (int i = 0; i < 2; i++) {
			if (imgCastleBack[i] != null) {
				imgCastleBack[i].destroy();
				imgCastleBack[i] = null;
			}
			if (imgCastleArrow[i] != null) {
				imgCastleArrow[i].destroy();
				imgCastleArrow[i] = null;
			}
		}
		
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				if (IconDescriptText[i, j] != null) {
					IconDescriptText[i, j].destroy();
					IconDescriptText[i, j] = null;
				}
			}
			if (IconSubjectText[i] != null) {
				IconSubjectText[i].destroy();
				IconSubjectText[i] = null;				
			}
			if (ItemCount[i] != null) {
				ItemCount[i].destroy();
				ItemCount[i] = null;
			}
		}
		
		for (int i = 0; i < 18; i++) 
		{
			if (emptybox[i] != null) {
				emptybox[i].destroy();
				emptybox[i] = null;
			}
			if (DataInfo.getInstance.pShopSkill[i] != null) {
				DataInfo.getInstance.pShopSkill[i].destroy();
				DataInfo.getInstance.pShopSkill[i] = null;			
			}
		}
		
		if (selectCursor != null) {
			selectCursor.destroy();
			selectCursor = null;
		}
		// Children are removed and Graphics2D released only after the scene's own resources are
		// gone.
		base.release();
		removeAllChild();
		Graphics2D.release();
	}
	
	/// <summary>
	/// With bIndexChange true it moves the pair one step before rebuilding the castle buttons,
	/// images and texts. Called with (false, false) it only refreshes the current pair; purchases,
	/// use changes and the switch to sub menu 4 all redraw it this way.
	/// </summary>
	public void ChangeCharacter (bool bLeft = true, bool bIndexChange = true) {
		bool bHave = false;
		if (bIndexChange)
		{
			
			// Wrap-around within 0 to 5: right from 5 gives 0, left from 0 gives 5.
			if (!bLeft) { // RIGHT
				if (nSelectCastleIndex == 5) {
					nSelectCastleIndex = 0;
				}
				else {
					nSelectCastleIndex++;
				}
			}
			else { // LEFT
				if (nSelectCastleIndex == 0) {
					nSelectCastleIndex = 5;
				}
				else {
					nSelectCastleIndex--;
				}
			}
		}
		
		nCastlePairIndex[0] = nSelectCastleIndex;
		nCastlePairIndex[1] = nCastlePairIndex[0] + 6;
		
		
		// bHave becomes true when getHaveCharacter returns nonzero for the first castle of the
		// pair. It later withholds slot 1's purchase button and price and greys slot 1's image.
		if (DataInfo.getInstance.getHaveCharacter(nCastlePairIndex[0]) != 0 && DataInfo.getInstance.getHaveCharacter(nCastlePairIndex[0]) != 0) {
			bHave = true;
		}
		
		
		// Old castle buttons are removed first, since each call adds new ones with the same IDs.
		if (getChildByID(900) != null) {
			removeChild(getChildByID(900));
		}
		if (getChildByID(910) != null) {
			removeChild(getChildByID(910));
		}
		if (getChildByID(920) != null) {
			removeChild(getChildByID(920));
		}
		if (getChildByID(930) != null) {
			removeChild(getChildByID(930));
		}
		
		// use buy check
		int nOnePairIndex = -1;
		// Marker positions go back to 2000, so the in-use marker leaves the screen area unless a
		// slot below claims it.
		nUseingXpos = 2000;
		nUseingYpos = 520;
		nPairNoBuyXpos = 2000;
		nPairNoBuyYpos = 520;
		for (int i = 0; i < 2; i++) {
			bUsingNoPrice[i] = false;
			// Per slot, a getHaveCharacter value of 0 leads to a use button or the in-use marker,
			// and any other value to a purchase button. The slot's x is 230 + 430 * i, so 230 or
			// 660.
			if (DataInfo.getInstance.getHaveCharacter(nCastlePairIndex[i]) == 0) {
				
				// using off
				if (DataInfo.getInstance.getStructureType() != nCastlePairIndex[i]) {
					bUsingNoPrice[i] = true;
					CtrlButton btnUseArrow = new CtrlButton(20 + 210 + 430 * i, 520, new Image2D(5, "bt_use", true));
					btnUseArrow.setNotify(new CtrlNotify(this, 900 + (i * 10)), 900 + (i * 10));
					addChild(btnUseArrow);
				}
				else {
					// The castle in use gets no button; its slot is remembered so its price text
					// stays empty, and the marker is drawn at its x.
					nOnePairIndex = i;
					nUseingXpos = 20 + 210 + 430 * i;
				}
			}
			else {
				if (i == 0) {
					// The first castle's buy button sends 920, which leads to question 410 and a
					// elroro charge.
					CtrlButton btnBuyArrow = new CtrlButton(20 + 210 + 430 * i, 520, new Image2D(26, "bt_cash", false));
					btnBuyArrow.setNotify(new CtrlNotify(this, 920), 920);
					addChild(btnBuyArrow);
				}
				else {
					// Button 930 asks question 390, whose yes answer charges cash for slot 1; the
					// button is left out when bHave is true.
					if (!bHave) {
						CtrlButton btnElroRoButton = new CtrlButton(20 + 210 + 430 * i, 520, new Image2D(26, "bt_stone", false));
						btnElroRoButton.setNotify(new CtrlNotify(this, 930), 930);
						addChild(btnElroRoButton);
					}
					else {
						nPairNoBuyXpos = 20 + 210 + 430 * i;
						
					}
				}
			}
		}
		
		// The pair images are destroyed and reloaded because the pair may have changed; when bHave
		// is true, a gray tint marks slot 1.
		for (int i = 0; i < 2; i++) {
			if (imgCharacter[i] != null) {
				imgCharacter[i].destroy();
				imgCharacter[i] = null;
			}
		}
		
		for (int i = 0; i < 2; i++) {
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("op").Append(nCastlePairIndex[i]);
			imgCharacter[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
			imgCharacter[i].setZ(0f);
		}
		
		if (bHave) {
			imgCharacter[1].setColor(0xff606060);
		}
		nCharacterWidth = imgCharacter[0].getWidth() + 40;
		nCharacterHeight = imgCharacter[0].getHeight() + 40;
		// The height uses 200 - 30 = 170, so a 160 by 160 image is scaled 1.0 wide and 0.85 high.
		imgCharacter[0].setScale(nBoxWidth / nCharacterWidth, (nBoxHeight - 30) / nCharacterHeight, 1);
		imgCharacter[1].setScale(nBoxWidth / nCharacterWidth, (nBoxHeight - 30) / nCharacterHeight, 1);
		
		for (int i = 0; i < 2; i++) {
			CharacterNameText[i].setString(def.getCharacterName(nCastlePairIndex[i]));
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(def.getString(defText.Type.CHARACTER_HP)).Append(def.nCharacterHP[nCastlePairIndex[i]]);
			CharacterHpText[i].setString(DataInfo.strImageNameBuilder.ToString());
			CharacterDecripterText[i].setString(def.getCharacterBuyInfo(nCastlePairIndex[i]));
			// Price text is blank for the castle in use and for slot 1 when bHave is true; every
			// other slot shows its price from def.
			CharacterPriceText[i].setString(string.Empty);
			if (nOnePairIndex == i) {
				CharacterPriceText[i].setString(string.Empty);
			}
			else if (i == 1 && bHave) {
				CharacterPriceText[i].setString(string.Empty);
			}
			else {
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append(def.getCharacterPrice(nCastlePairIndex[i]));
				
				CharacterPriceText[i].setString(DataInfo.strImageNameBuilder.ToString());
			}
		}
	}

	
	/// <summary>
	/// Polls two DataInfo flags, clearing each before acting on it. It then draws the active sub
	/// menu, dims the unselected tabs, runs base.onPaint, draws the upgrade cost and finally
	/// handles the pending notification.
	/// </summary>
	public override void onPaint ()
	{

		// A set button-change flag recomputes the upgrade buttons for the selected slot.
		if (DataInfo.getInstance.IsShopButtonChange()) {
			DataInfo.getInstance.setShopButtonChange(false);
			CulculateButton();
		}
		
		// A sub menu chosen elsewhere through DataInfo is applied here in the same order the tab
		// buttons use: ChangeCharacter before ChangeTap for sub menu 4.
		if (DataInfo.getInstance.IsShopSubMenuChange()) {
			DataInfo.getInstance.setShopSubMenuChange(false);
			nSelectSubMenu = DataInfo.getInstance.getShopSelectSubMenu();
			if (nSelectSubMenu == 4) {
				ChangeCharacter(false, false);
			}
			ChangeTap();
		}

		ci.draw(39, "bt_back", 30, 40, exPlane.Anchor.TL, false);
		
		TopbarDraw();
		
		// Every branch draws all panels but adds nAddOut to the x of those the sub menu should not
		// show. Sub menus 1 and 2 keep only one background in place: shop_bg4 for 1 and shop_bg5
		// for 2.
		if (nSelectSubMenu == 1 || nSelectSubMenu == 2) {
			for (int i = 0; i < 2; i++) {
				imgCastleBack[i].draw(nCastleBackXpos[i] + nAddOut, nCastleBackYpos[i]);
				if (imgCharacter[i] != null) {
					imgCharacter[i].draw(nCastleBackXpos[i] + 60 + nAddOut, nCastleBackYpos[i] + 20);
				}
			}
			
			ci.draw(38, "pictogram", nCastleBackXpos[1] - 70 + nAddOut, 350, false);
			
			ci.draw(26, "popup", 180 + nAddOut, 80, false);
			ci.draw(26, "bg_down", 180 + nAddOut, 422, false);
			
			
			if (nSelectSubMenu == 1) {
				ci.draw(26, "shop_bg3", 36 + nAddOut, 150, false);
				ci.draw(26, "shop_bg4", 26, 150, false);
				ci.draw(26, "shop_bg5", 36 + nAddOut, 150, false);
				
				for (int j = 0; j < 3; j++) {
					imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos + nAddOut, GameManager.cy + 42);
				}
			}
			else {
				ci.draw(26, "shop_bg3", 36 + nAddOut, 150, false);
				ci.draw(26, "shop_bg4", 36 + nAddOut, 150, false);
				ci.draw(26, "shop_bg5", 26, 150, false);
				
				
				// In sub menu 2 the imgAdFree row is shown in place only when both
				// DataInfo.IsAdShow and bAdShow are true.
				if (DataInfo.getInstance.IsAdShow() && bAdShow) {
					for (int j = 0; j < 3; j++) {
						imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos, GameManager.cy + 42);
					}
				}
				else {
					for (int j = 0; j < 3; j++) {
						imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos + nAddOut, GameManager.cy + 42);
					}
				}
			}
			
			// nYIndex is reused as the row of slot i, i / 6.
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				emptybox[i].draw(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
			}
			
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					if (IconDescriptText[i, j] != null) {
						IconDescriptText[i, j].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 394 + j * 30, exPlane.Anchor.TC);
					}
				}
				IconSubjectText[i].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 350, exPlane.Anchor.TC);
				ItemCount[i].drawString(nItemStartXpos + 80 - 6 + i * nItemGapXpos + nAddOut, GameManager.cy + 206);
			}
			
			// A slot whose getShopUpgradeSkill is 0 or more has its lock removed and its icon
			// drawn; a negative value draws it locked. Both paths read pShopSkill[i], so the
			// entries must exist.
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				if (DataInfo.getInstance.getShopUpgradeSkill(i) >= 0) {
					if (DataInfo.getInstance.pShopSkill[i] != null) {
						DataInfo.getInstance.pShopSkill[i].deleteLock();
					}
					DataInfo.getInstance.pShopSkill[i].drawShopIcon(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
				else {
					DataInfo.getInstance.pShopSkill[i].drawLock(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
			}
			
			nYIndex = nSelectIndex / 6;
			
			if (selectCursor != null)
			{
				selectCursor.draw(nStartBoxXpos + nSelectIndex % 6 * nBoxXDistance + nAddOut - 1, nStartBoxYpos + nYIndex * nBoxYDistance - 1);
			}
			
			if (nSelectIndex != -1) {
				DataInfo.getInstance.pShopSkill[nSelectIndex].drawShopInfo(200 + nAddOut, 450, DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade);
			}
			
			
			ci.draw(5, "bt_using", nUseingXpos + nAddOut, nUseingYpos, true);
			
			
			for (int i = 0; i < 2; i++) {
				if (imgCastleArrow[i] != null) {
					if (m_bCastleArrowPress[i]) {
						imgCastleArrow[i].setScale(1.2f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] - 6 + nAddOut, nCastleArrowYpos[i] - 6);
					}
					else {
						imgCastleArrow[i].setScale(1.0f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] + nAddOut, nCastleArrowYpos[i]);
					}
				}
				
				CharacterNameText[i].drawStringZ(300 + i * 430 + nAddOut, 350, -1, true);
				CharacterHpText[i].drawStringZ(200 + i * 430 + nAddOut, 380, 0);
				CharacterDecripterText[i].drawStringZ(200 + i * 430 + nAddOut, 420, 0);
				CharacterPriceText[i].drawStringZ(280 + i * 430 + nAddOut, 530, -1);
			}
		}
		else if (nSelectSubMenu == 4) {
			
			ci.draw(26, "shop_bg3", 36 + nAddOut, 150, false);
			ci.draw(26, "shop_bg4", 36 + nAddOut, 150, false);
			ci.draw(26, "shop_bg5", 36 + nAddOut, 150, false);
			
			for (int j = 0; j < 3; j++) {
				imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos + nAddOut, GameManager.cy + 42);
			}
			
			ci.draw(26, "popup", 180 + nAddOut, 80, false);
			ci.draw(26, "bg_down", 180 + nAddOut, 422, false);
			
			for (int i = 0; i < 2; i++) {
				imgCastleBack[i].draw(nCastleBackXpos[i], nCastleBackYpos[i]);
				if (imgCharacter[i] != null) {
					imgCharacter[i].draw(nCastleBackXpos[i] + 70, nCastleBackYpos[i] + 30);
				}
			}
			
			ci.draw(38, "pictogram", nCastleBackXpos[1] - 70, 350, false);
			
			for (int i = 0; i < 2; i++) {
				if (imgCastleArrow[i] != null) {
					if (m_bCastleArrowPress[i]) {
						imgCastleArrow[i].setScale(1.2f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] - 6, nCastleArrowYpos[i] - 6);
					}
					else {
						imgCastleArrow[i].setScale(1.0f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i], nCastleArrowYpos[i]);
					}
				}
				
				CharacterNameText[i].drawStringZ(290 + i * 440, 336, -1, true);
				CharacterHpText[i].drawStringZ(200 + i * 440, 380, 0);
				CharacterDecripterText[i].drawStringZ(190 + i * 440, 420, 0);
				
				if (bUsingNoPrice[i]) {
					CharacterPriceText[i].drawStringZ(280 + i * 440 + nAddOut, 530, 1);
				}
				else {
					CharacterPriceText[i].drawStringZ(280 + i * 440, 530, 1);
				}
			}
			
			// The in-use marker is drawn where ChangeCharacter put it, or off to the right at x
			// 2000.
			ci.draw(5, "bt_using", nUseingXpos, nUseingYpos, -1, true);
			
			
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					if (IconDescriptText[i, j] != null) {
						IconDescriptText[i, j].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 394 + j * 30, exPlane.Anchor.TC);
					}
				}
				IconSubjectText[i].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 350, exPlane.Anchor.TC);
				ItemCount[i].drawString(nItemStartXpos + 80 - 6 + i * nItemGapXpos + nAddOut, GameManager.cy + 206);
			}
			
			for (int i = 0; i < 18; i++) 
			{
				
				nYIndex = i / 6;
				emptybox[i].draw(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
			}
			
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				if (DataInfo.getInstance.getShopUpgradeSkill(i) >= 0) {
					if (DataInfo.getInstance.pShopSkill[i] != null) {
						DataInfo.getInstance.pShopSkill[i].deleteLock();
					}
					DataInfo.getInstance.pShopSkill[i].drawShopIcon(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
				else {
					DataInfo.getInstance.pShopSkill[i].drawLock(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
			}
			
			nYIndex = nSelectIndex / 6;
			if (selectCursor != null)
			{
				selectCursor.draw(nStartBoxXpos + nSelectIndex % 6 * nBoxXDistance + nAddOut - 1, nStartBoxYpos + nYIndex * nBoxYDistance - 1);
			}
			
			if (nSelectIndex != -1) {
				DataInfo.getInstance.pShopSkill[nSelectIndex].drawShopInfo(200 + nAddOut, 450, DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade);
			}
			
		}
		else if (nSelectSubMenu == 3) {
			
			ci.draw(26, "shop_bg3", 20, 150, false);
			ci.draw(26, "shop_bg4", 36 + nAddOut, 150, false);
			ci.draw(26, "shop_bg5", 36 + nAddOut, 150, false);
			
			for (int j = 0; j < 3; j++) {
				imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos + nAddOut, GameManager.cy + 42);
			}
			
			ci.draw(26, "popup", 180 + nAddOut, 80, false);
			ci.draw(26, "bg_down", 180 + nAddOut, 422, false);
			
			for (int i = 0; i < 2; i++) {
				imgCastleBack[i].draw(nCastleBackXpos[i] + nAddOut, nCastleBackYpos[i]);
				if (imgCharacter[i] != null) {
					imgCharacter[i].draw(nCastleBackXpos[i] + 60 + nAddOut, nCastleBackYpos[i] + 20);
				}
			}
			
			ci.draw(38, "pictogram", nCastleBackXpos[1] - 70 + nAddOut, 350, false);
			
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					if (IconDescriptText[i, j] != null) {
						IconDescriptText[i, j].drawString(nItemStartXpos + 85 + i * nItemGapXpos, 380 + j * 30, exPlane.Anchor.TC);
					}
				}
				IconSubjectText[i].drawString(nItemStartXpos + 85 + i * nItemGapXpos, 340, exPlane.Anchor.TC);
				ItemCount[i].drawString(nItemStartXpos + 156 + i * nItemGapXpos, 290, exPlane.Anchor.TR);
			}
			
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				emptybox[i].draw(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
			}
			
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				if (DataInfo.getInstance.getShopUpgradeSkill(i) >= 0) {
					if (DataInfo.getInstance.pShopSkill[i] != null) {
						DataInfo.getInstance.pShopSkill[i].deleteLock();
					}
					DataInfo.getInstance.pShopSkill[i].drawShopIcon(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
				else {
					DataInfo.getInstance.pShopSkill[i].drawLock(nStartBoxXpos + i % 6 * nBoxXDistance + nAddOut, nStartBoxYpos + nYIndex * nBoxYDistance);
				}
			}
			
			
			nYIndex = nSelectIndex / 6;
			
			if (selectCursor != null)
			{
				selectCursor.draw(nStartBoxXpos + nSelectIndex % 6 * nBoxXDistance + nAddOut - 1, nStartBoxYpos + nYIndex * nBoxYDistance - 1);
			}
			
			if (nSelectIndex != -1) {
				DataInfo.getInstance.pShopSkill[nSelectIndex].drawShopInfo(200 + nAddOut, 450, DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade);
			}
			
			
			ci.draw(5, "bt_using", nUseingXpos + nAddOut, nUseingYpos, true);
			
			for (int i = 0; i < 2; i++) {
				if (imgCastleArrow[i] != null) {
					if (m_bCastleArrowPress[i]) {
						imgCastleArrow[i].setScale(1.2f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] - 6 + nAddOut, nCastleArrowYpos[i] - 6);
					}
					else {
						imgCastleArrow[i].setScale(1.0f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] + nAddOut, nCastleArrowYpos[i]);
					}
				}
				
				CharacterNameText[i].drawStringZ(300 + i * 430 + nAddOut, 350, -1, true);
				CharacterHpText[i].drawStringZ(200 + i * 430 + nAddOut, 380, 0);
				CharacterDecripterText[i].drawStringZ(200 + i * 430 + nAddOut, 420, 0);
				CharacterPriceText[i].drawStringZ(280 + i * 430 + nAddOut, 530, -1);
			}
		}
		else if (nSelectSubMenu == 0) {
			for (int i = 0; i < 2; i++) {
				imgCastleBack[i].draw(nCastleBackXpos[i]  + nAddOut, nCastleBackYpos[i]);
				if (imgCharacter[i] != null) {
					imgCharacter[i].draw(nCastleBackXpos[i] + 60 + nAddOut, nCastleBackYpos[i] + 20);
				}
			}
			ci.draw(26, "shop_bg3", 36 + nAddOut, 150, false);
			ci.draw(26, "shop_bg4", 36 + nAddOut, 150, false);
			ci.draw(26, "shop_bg5", 36 + nAddOut, 150, false);
			
			for (int j = 0; j < 3; j++) {
				imgAdFree[j].draw(nAdFreeStartXpos + j * nAdFreeGapXpos + nAddOut, GameManager.cy + 42);
			}
			
			ci.draw(38, "pictogram", nCastleBackXpos[1] - 70 + nAddOut, 350, false);
			
			ci.draw(26, "popup", 90, 130, false);
			ci.draw(26, "bg_down", 90, 430, false);
			
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				emptybox[i].draw(nStartBoxXpos + i % 6 * nBoxXDistance, nStartBoxYpos + nYIndex * nBoxYDistance + 10);
			}
			
			
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					if (IconDescriptText[i, j] != null) {
						IconDescriptText[i, j].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 394 + j * 30, exPlane.Anchor.TC);
					}
				}
				IconSubjectText[i].drawString(nItemStartXpos + 85 + i * nItemGapXpos + nAddOut, 350, exPlane.Anchor.TC);
				ItemCount[i].drawString(nItemStartXpos + 80 - 6 + i * nItemGapXpos + nAddOut, GameManager.cy + 206);
			}
			
			for (int i = 0; i < 18; i++) 
			{
				nYIndex = i / 6;
				if (DataInfo.getInstance.getShopUpgradeSkill(i) >= 0) {
					if (DataInfo.getInstance.pShopSkill[i] != null) {
						DataInfo.getInstance.pShopSkill[i].deleteLock();
					}
					DataInfo.getInstance.pShopSkill[i].drawShopIcon(nStartBoxXpos + i % 6 * nBoxXDistance, nStartBoxYpos + nYIndex * nBoxYDistance + 10);
				}
				else {
					DataInfo.getInstance.pShopSkill[i].drawLock(nStartBoxXpos + i % 6 * nBoxXDistance, nStartBoxYpos + nYIndex * nBoxYDistance + 10);
				}
			}
			
			nYIndex = nSelectIndex / 6;
			
			if (selectCursor != null)
			{
				// The cursor starts 1 pixel up and left of its slot; for slot 7 that is (279,
				// 239).
				selectCursor.draw(nStartBoxXpos + nSelectIndex % 6 * nBoxXDistance - 1, nStartBoxYpos + nYIndex * nBoxYDistance + 10 - 1);
			}
			
			if (nSelectIndex != -1) {
				DataInfo.getInstance.pShopSkill[nSelectIndex].drawShopInfo(116, 458, DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade);
			}
			
			
			ci.draw(5, "bt_using", nUseingXpos + nAddOut, nUseingYpos, true);
			
			for (int i = 0; i < 2; i++) {
				if (imgCastleArrow[i] != null) {
					if (m_bCastleArrowPress[i]) {
						imgCastleArrow[i].setScale(1.2f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] - 6 + nAddOut, nCastleArrowYpos[i] - 6);
					}
					else {
						imgCastleArrow[i].setScale(1.0f);
						imgCastleArrow[i].draw(nCastleArrowXpos[i] + nAddOut, nCastleArrowYpos[i]);
					}
				}
				
				CharacterNameText[i].drawStringZ(300 + i * 430 + nAddOut, 350, -1, true);
				CharacterHpText[i].drawStringZ(200 + i * 430 + nAddOut, 380, 0);
				CharacterDecripterText[i].drawStringZ(200 + i * 430 + nAddOut, 420, 0);
				CharacterPriceText[i].drawStringZ(280 + i * 430 + nAddOut, 530, -1);
			}
		}
		
		// Tab buttons have child IDs 0 to 4 equal to their sub menu, so the active tab is drawn
		// without m_bAlpha and the rest with it.
		for (int i = 0; i < 5; i++) {
			if (nSelectSubMenu == i) {
				if (getChildByID(i) != null) {
					getChildByID(i).m_bAlpha = false;
				}
			} else {
				if (getChildByID(i) != null) {
					getChildByID(i).m_bAlpha = true;
				}
			}
		}
		
		base.onPaint();
		
		// The cost is drawn after base.onPaint, and only when slot nSelectIndex has upgrade 0,
		// which is when CulculateButton keeps cashCount. The text starts at (822, 534), from 844 -
		// 22 and 336 + 72 + 54 + 72.
		if (nSelectSubMenu == 0 && DataInfo.getInstance.pShopSkill[nSelectIndex].m_nUpgrade == 0) {
			
			int CashTextXpos = 22;
			int CashTextYpos = 72;
			
			int x = 844;
			int y = 336 + 72;
			
			if (strItemCost != null) {
				
				ClearItemCost();
				
				strItemCost.Append(DataInfo.getInstance.getUpgradeCash(nSelectIndex));
				
				cashCount.drawStringZ(strItemCost.ToString(), x - CashTextXpos, y + 54 + CashTextYpos, exPlane.Anchor.TL);
			}
		}
		
		// Runs last in the frame, so any tab change it triggers is drawn from the next frame on.
		procBtnNotification();
		
	}

	/// <summary>
	/// Marks an arrow as pressed only on sub menu 4; px and py here are the touch point and hide
	/// the class constants of the same names.
	/// </summary>
	public override bool onPressed(int px, int py) {
		if (nSelectSubMenu == 4) {
			for (int i = 0; i < 2; i++) {
				if (pCastleArrowRect[i].isBound(px, py)) {
					m_bCastleArrowPress[i] = true;
				}
			}
		}
		return base.onPressed(px, py);
	}
	
	public override bool onDragged(int px, int py) {
		return base.onDragged(px, py);
	}

	/// <summary>
	/// On sub menu 0, a release inside the grid area (x 140 to 929, y 124 to 421) selects the slot
	/// that getIconIndex finds. On sub menu 4, an arrow changes castle only if it was pressed and
	/// is released inside its own rectangle: arrow 0 steps left and arrow 1 steps right. The press
	/// flags are cleared on every release.
	/// </summary>
	public override bool onReleased(int px, int py) {
		if (nSelectSubMenu == 0) {
			if (px >= nStartBoxXpos - 10 && px < nStartBoxXpos + nBoxXDistance * 6 && py >= nStartBoxYpos - 10 && py < nStartBoxYpos + nBoxYDistance * 3) {
				int i = getIconIndex(px, py);
				if (i >= 0) {
					
					nSelectIndex = i;
					CulculateButton();
				}
			}
		}
		else if (nSelectSubMenu == 4) {
			for (int i = 0; i < 2; i++) {
				if (pCastleArrowRect[i].isBound(px, py) && m_bCastleArrowPress[i]) {
					if (i == 0) {
						ChangeCharacter();
					}
					else {
						ChangeCharacter(false);
					}
				}
			}
		}
		for (int i = 0; i < 2; i++) {
			m_bCastleArrowPress[i] = false;
		}
		return base.onReleased(px, py);
	}

	/// <summary>
	/// Returns the first of the 18 slots whose touch box holds the point, or -1 if none does. Each
	/// box starts at nIconTouchXpos/Ypos and measures m_nIconWidth + 10 by m_nIconHeight + 10; with
	/// 100-pixel boxes, (275, 230) gives slot 7.
	/// </summary>
	public int getIconIndex (int px, int py) {
		int nIndex = -1;
		for (int i = 0; i < 18; i++) {
			if ((px >= nIconTouchXpos[i]) && (px < nIconTouchXpos[i] + m_nIconWidth + 10)) {
				if ((py >= nIconTouchYpos[i]) && (py < nIconTouchYpos[i] + m_nIconHeight + 10)) {
					nIndex = i;
					return nIndex;
				}
			}
		}
		return nIndex;
	}
	
	/// <summary>
	/// MainApp.nScene is checked first for answers to the two purchase questions; only when neither
	/// is pending does it act on nNotificationID.
	/// </summary>
	private void procBtnNotification() {
		
		// Answer to question 390 from button 930: nScene goes back to 1. A yes buys slot 1's
		// castle with cash if the balance covers its price; otherwise it opens question 570 with
		// the shortage message.
		if (MainApp.getInstance.nScene == 390) { // 캐슬 구매 No
			MainApp.getInstance.nScene = 1;
			if (MainApp.getInstance.nParam == 0) { // no
			}
			else {
				
				if (DataInfo.getInstance.getCash() < def.getCharacterPrice(nCastlePairIndex[1])) {
					
					MainApp.getInstance.strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
					MainApp.getInstance.LoadQuestion(570, 400);
				}
				else {
					// Pays by adding the negated price, unlocks the castle, refreshes the cash
					// text, saves, and rebuilds the pair so its buttons reflect the purchase.
					DataInfo.getInstance.addCash(def.getCharacterPrice(nCastlePairIndex[1]) * -1);
					DataInfo.getInstance.characterLockRelease(nCastlePairIndex[1]);
					UpdateCashText();
					MainApp.getInstance.UpdateHaveCharacter();
					
					MainApp.getInstance.saveConfiguration();
					ChangeCharacter(false, false);
				}
			}
			nNotificationID = -1;
		}
		else if (MainApp.getInstance.nScene == 410) { // 캐슬 구매 No
			MainApp.getInstance.nScene = 1;
			if (MainApp.getInstance.nParam == 0) { // no
			}
			else {
				
				if (DataInfo.getInstance.getElroro() < def.getCharacterPrice(nCastlePairIndex[0])) {
					MainApp.getInstance.strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
					MainApp.getInstance.LoadQuestion(580, 510);
				}
				else {
					DataInfo.getInstance.addElroro(def.getCharacterPrice(nCastlePairIndex[0]) * -1);
					DataInfo.getInstance.characterLockRelease(nCastlePairIndex[0]);
					UpdateElroroText();
					MainApp.getInstance.UpdateHaveCharacter();
					
					MainApp.getInstance.saveConfiguration();
					ChangeCharacter(false, false);
				}
			}
			nNotificationID = -1;
		}
		else {
		
			// A negative ID means nothing is pending.
			if(nNotificationID < 0) {
				return;
			}
			
			// Tab IDs switch the sub menu only when it differs, so pressing the open tab does not
			// rebuild its buttons.
			if (nNotificationID == 200) {
				if (nSelectSubMenu != 0) {
					nSelectSubMenu = 0;
					ChangeTap();
				}
			}
			else if (nNotificationID == 210) {
				if (nSelectSubMenu != 1) {
					nSelectSubMenu = 1;
					ChangeTap();
				}
			}
			else if (nNotificationID == py) {
				if (nSelectSubMenu != 2) {
					nSelectSubMenu = 2;
					ChangeTap();
				}
			}
			else if (nNotificationID == 230) {
				if (nSelectSubMenu != 3) {
					nSelectSubMenu = 3;
					ChangeTap();
				}
			}
			else if (nNotificationID == 240) {
				if (nSelectSubMenu != 4) {
					nSelectSubMenu = 4;
					ChangeCharacter(false, false);
					ChangeTap();
				}
			}
			else if (nNotificationID == 900 || nNotificationID == 910 || nNotificationID == 920 || nNotificationID == 930) {
				if (nNotificationID == 900) {
					DataInfo.getInstance.setStructureType(nCastlePairIndex[0]);
					MainApp.getInstance.UpdateHaveCharacter();
					MainApp.getInstance.saveConfiguration();
					ChangeCharacter(false, false);
				}
				else if (nNotificationID == 910) {
					DataInfo.getInstance.setStructureType(nCastlePairIndex[1]);
					MainApp.getInstance.UpdateHaveCharacter();
					MainApp.getInstance.saveConfiguration();
					ChangeCharacter(false, false);
				}
				else if (nNotificationID == 920) {
					
					DataInfo.strFontNameClear();
					// The text opens with two line breaks and uses CHARACTER_BUY1_1 for slot 0
					// where slot 1 uses CHARACTER_BUY1.
					DataInfo.strFontNameBuilder.Append("\n\n").Append(def.getString(defText.Type.CHARACTER_BUY1_1));
					DataInfo.strFontNameBuilder.Append(def.getCharacterPrice(nCastlePairIndex[0]));
					DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.CHARACTER_BUY2));
					DataInfo.strFontNameBuilder.Append(def.getCharacterName(nCastlePairIndex[0]));
					DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.CHARACTER_BUY3));
					MainApp.getInstance.strRData[0] = DataInfo.strFontNameBuilder.ToString();
					MainApp.getInstance.LoadQuestion(590, 410);
				}
				else {
					
					DataInfo.strFontNameClear();
					DataInfo.strFontNameBuilder.Append("\n\n").Append(def.getString(defText.Type.CHARACTER_BUY1));
					DataInfo.strFontNameBuilder.Append(def.getCharacterPrice(nCastlePairIndex[1]));
					DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.CHARACTER_BUY2));
					DataInfo.strFontNameBuilder.Append(def.getCharacterName(nCastlePairIndex[1]));
					DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.CHARACTER_BUY3));
					MainApp.getInstance.strRData[0] = DataInfo.strFontNameBuilder.ToString();
					
					MainApp.getInstance.LoadQuestion(590, 390);
				}
			}
			else {
				// Any other ID, such as 999, 10 to 13, 90 to 93, 500 to 504, 300 or 310, becomes
				// MainApp.nScene; 300 and 310 first store the selected slot as the skin index.
				if (nNotificationID == 300 || nNotificationID == 310) {
					if (nSelectIndex >= 0) {
						DataInfo.getInstance.SetSkinIndex(nSelectIndex);
					}
				}
				MainApp.getInstance.nScene = nNotificationID;
			}
			// Cleared after handling so each notification acts once.
			nNotificationID = -1;
		}
	}
}
