/*
 * Builds and runs the multiplayer deck lobby screen. prepare resets the network match state and
 * creates the fonts, images and notify-carrying buttons. release destroys them and nulls the
 * fields, so the null-guarded creation in prepare rebuilds them on the next entry. Each frame,
 * onPaint draws the top bar, profile, rank and RP text, bonus gauge, equipped item slots and
 * tutorial overlay, then calls procBtnNotification, which turns the pending button ID into a room
 * choice, an item cursor or a scene number for MainApp. addItemBtn rebuilds the three equipped
 * item buttons from DataInfo and clears its earlier buttons first, so it can run again after
 * equipment changes.
 */
using System;
using UnityEngine;

/// <summary>
/// 스킬 덱화면.
/// </summary>
public class CtrlSkillDeckNetwork : CtrlScene
{
	/// <summary>
	/// Room index whose betting value is pushed to OptionInfo; prepare resets it to 0 and
	/// procBtnNotification sets it from button IDs 860 to 863.
	/// </summary>
	public int m_nSelectRoom;
	/// <summary>
	/// Candidate room taken from a room button ID minus 860, before it is copied into
	/// m_nSelectRoom.
	/// </summary>
	public int m_nCheckRoom;
	// 페이스북 사진.
	FacebookImage MyfbImg;
	/// <summary>
	/// Created only once the Facebook picture has loaded, and holds that picture's texture;
	/// facebookLoading draws it at (34, 120).
	/// </summary>
	Image2D MyfbShowImg;
	/// <summary>
	/// Profile picture drawn in the same spot as the Facebook picture when bFbLogin is false.
	/// </summary>
	Image2D DefalutMyImg;
	
	public MSFont CharacterNameText;
	public MSFont CharacterDecripterText;
	public MSFont CharacterHpText_1;
	public MSFont CharacterHpText_2;
	
	/// <summary>
	/// Indices 0 to 2 are the three equipped item slots used by addItemBtn and onPaint. Index 6
	/// positions the icon description text, index 7 the skill change button and index 8 the item
	/// change buttons.
	/// </summary>
	int[] nItemBtnXpos = new int[] { 740, 826, 910 ,// 아이템 버튼.
		330, 420, 550, 870, 600, 910 };// 스킬리스트 버튼 xpos.

	/// <summary>
	/// Paired index by index with nItemBtnXpos; for example, slot 1 sits at (826, 282).
	/// </summary>
	int[] nItemBtnYpos = new int[] { 282, 282, 282 ,// 아이템 버튼.
		420, 420, 430, 394, 258, 236 };// 스킬리스트 버튼 ypos.

	public Skill pMyHaveSkillInfo;

	public string[] temp = new string[2];
	public Image2D gageBox;
	public Image2D gage;
	/// <summary>
	/// Per equipped slot, the held count of the equipped item, or -1 when the slot is empty; filled
	/// by addItemBtn.
	/// </summary>
	public int[] IconCount = new int[3];
	/// <summary>
	/// Plus images created by addItemBtn, one per equipped slot, packed from index 0.
	/// </summary>
	public Image2D[] imgItemBuy = new Image2D[3];
	public MSFont[] IconDescriptText = new MSFont[2];
	public int m_nEquipIndex;
	public bool m_brankPanelDelete; // 랭크 팝업 띄우기.
	public int nDeckInfoXpos = 60;

	/// <summary>
	/// onPaint walks these with a counter: index 0 is the player ID line, 1 the rank, 2 the
	/// win/lose count and 3 the RP line.
	/// </summary>
	public int[] nFontXpos = new int[] { 230, 260 ,// 점수.
		480, 260 };// RP.

	public int[] nFontYpos = new int[] { 110, 152 ,// 점수.
		180, 188 };// RP.

	public bool m_bEnemyIconTouch;
	public int m_nEnemySelectIndex;
	/// <summary>
	/// prepare reads only index 3, for the back button at (714, 464), and index 4, for the start
	/// button at (820, 424).
	/// </summary>
	public int[] nMainMenuXpos = new int[] { 470, 856, 950 ,// 타이틀 올라가기.
		714, 820, 820 };// 넥스트.

	public int[] nMainMenuYpos = new int[] { 30, 30, 6 ,// 타이틀 올라가기.
		464, 424, 514 };// 넥스트.

	/// <summary>
	/// prepare takes index 0 of this table, the value 7, as the first selected skill index.
	/// </summary>
	public int[] nIconIndex = new int[] { 7, 8, 0,
		1, 2, -1,
		3, 4, 5,
		6, 13, 10,
		14, 15, 28,
		16, 11, 12,
		17, 19, 23,
		20, 24, 25,
		26, 27, 21,
		22, 18, 29,
		33, 30, 34,
		35, 36, 37,
		31, 32, 38,
		39
	};

	public int[] nImageXpos = new int[] { 20, 180, 180 };// 스킬 이미지.
	public int[] nImageYpos = new int[] { 78, 78, 424 };

	/// <summary>
	/// prepare places the room setting control at index 0, shifted 4 px down.
	/// </summary>
	public int[] nRoomXpos = new int[] { 42, 202, 362, 522 };
	public int[] nRoomYpos = new int[] { 480, 480, 480, 480 };

	// 스킬 박스.
	public int nStartBoxXpos = 200;
	public int nStartBoxYpos = 90;
	/// <summary>
	/// getIconIndex uses this as the row height and, plus one, as the column width.
	/// </summary>
	public int nBoxDistance = 78;
	public Image2D topbar;
	public Image2D imgBg;
	public Image2D mySkillbar;
	public Image2D skillInfo;
	public Image2D skillBox;
	public Image2D imgGoogleBackBg;

	public int nSelectIndex;
	/// <summary>
	/// -1 means no owned skill is selected; setHaveIconInfo sets it to the chosen index.
	/// </summary>
	public int nHaveSelectIndex = -1;
	public int nSelectCursorIndex;
	public bool bUpGrade;
	public int skillNum;
	public int nYIndex;
	public MSFont pCashText;
	public MSFont pElroroText;

	// tutorial.
	public int m_nTutorialCount;
	/// <summary>
	/// Overlay picked by m_nTutorialCount (0 or 1); onPressed destroys each one in turn, and a
	/// count of 2 means both have been dismissed.
	/// </summary>
	public Image2D[] imgTutorial = new Image2D[2];
	public bool m_bTutorialSkillTouch;

	/// <summary>
	/// Static, so one instance is shared by every screen object; prepare creates it and release
	/// destroys it and sets it to null.
	/// </summary>
	static public MSFont pItemPriceText;
	public int nMyLevel;
	// 계급.
	public Image2D imgLevelIcon;
	public Image2D dummyCharacter;
	public Image2D imgNation;
	public MSFont IDFont;
	public MSFont RPScoreText;
	public MSFont RankText;
	public MSFont WinLoseCountText;
	public MSFont RPText;
	public MSFont MyFontRank;
	public MSFont myInfoText;
	public MSFont myItemText;
	public MSFont MultiBonusText;
	public MSFont RoomText;
	public MSFont RoomDescription;

	public bool m_bSkillTreeDrag;
	public int m_nSkillTreeDragIndex;

	public int m_nDragIconAddXpos;
	public int m_nDragIconAddYpos;
	public int m_nPressXpos;
	public int m_nPressYpos;

	public CtrlButton[] pSkillButton = new CtrlButton[3];

	public int m_nItemCursor;

	/// <summary>
	/// Seconds accumulated from Time.deltaTime in onPaint since prepare; with bNowPopup it makes
	/// the popup check below run once.
	/// </summary>
	public float fNowTime;
	public bool bNowPopup;

	public bool bPrevWin = false;// 이전 게임이 이겼는지.
	public CtrlSkillList pSkillList;

	public bool bFbLogin = false;
	public string fb_id = string.Empty;// 페이스북 ID.

	public const int DF_RANKING_START_XPOS = 44;
	public const int DF_RANKING_START_YPOS = 410;
	public const int DF_RANKING_YGAP = 74;
	public const int DF_RANKING_XGAP = 70;
	public const int DF_RANKING_X_MAX = 8;//한줄에 8개.
	public const int DF_SKILL_DRAG_GAP = 0;
	public const int DF_CASTLE_XPOS = 754; //종족 이미지.
	public const int DF_CASTLE_YPOS = 96; //종족 이미지.
	public const int DF_MULTI_GAGE_BONUS_XPOS = 204;
	public const int DF_MULTI_GAGE_BONUS_YPOS = 404;

	public override void prepare()
	{
		Ctrl.theSoundMgr.playBG(1);

		// Both network player references are cleared before a new match can be set up from this
		// screen.
		CtrlNetworkGame.p1 = null;
		CtrlNetworkGame.p2 = null;
		PacketSyncInfo.getInstance.SetShffle(false);	// 정보 초기화.
		DataInfo.getInstance.setAiMode(false);
		PacketSyncInfo.getInstance.InitReadyCount();
		PacketSyncInfo.getInstance.InitReadyGoCount();
		PacketSyncInfo.getInstance.InitRequestCount();

		// 페이스북 로그인.
		this.bFbLogin = false;
		// Replaces the false set on the line above with the real login state; facebookLoading
		// reads this every frame to choose which picture to draw.
		bFbLogin = TStoreInAppManager.Instance.FB_IsLogin();

		fNowTime = 0.0f;
		bNowPopup = false;

		// 승리여부 체크.
		bPrevWin = false;
		// 플레이 방식.
		m_nSelectRoom = 0;
		// Room 0 is the default betting choice every time the screen is entered.
		OptionInfo.getInstance.setBetting(m_nSelectRoom);


		m_nItemCursor = -1;
		// 적을 선택했는지 확인.
		m_bEnemyIconTouch = false;
		m_nEnemySelectIndex = 0;


		// 기존게임 종료.
		MainApp.getInstance.EnterLobby();

		// The win ID is compared here, before Init and InitWinID are called on the sync info on
		// the next lines, so bPrevWin reflects the match that just ended.
		if (MainApp.my.RID == PacketSyncInfo.getInstance.getWinID())
		{
			bPrevWin = true;
		}
		PacketSyncInfo.getInstance.Init();
		PacketSyncInfo.getInstance.InitWinID();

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


		// Starts the selection on the first entry of nIconIndex, which is 7.
		nSelectIndex = nIconIndex[0];
		nSelectCursorIndex = 0;
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		DataInfo.strImageNameClear();
		// strImageNameBuilder is a shared builder, so it is cleared before each use; otherwise
		// earlier text would be prefixed to the number.
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pCashText.setScale(new Vector2(2.0f, 2.0f));
		pCashText.setColor(0xFFFFFFFF);

		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pElroroText.setScale(new Vector2(2.0f, 2.0f));
		pElroroText.setColor(0xFFFFFFFF);

		pItemPriceText = new MSFont(string.Empty);
		pItemPriceText.setScale(new Vector2(1.2f, 1.2f));
		pItemPriceText.setColor(0xFFFFFFFF);

		if (myInfoText == null)
		{
			myInfoText = new MSFont(def.getString(defText.Type.MULTY_DECK_MYSKILL));
			myInfoText.setScale(new Vector2(2.0f, 2.0f));
			myInfoText.setColor(0xFFFFFFFF);
		}

		if (myItemText == null)
		{
			myItemText = new MSFont(def.getString(defText.Type.MY_ITEM_INFO));
			myItemText.setScale(new Vector2(1.8f, 1.8f));
			myItemText.setColor(0xFFFFFFFF);
		}

		if (MultiBonusText == null)
		{
			MultiBonusText = new MSFont(def.getString(defText.Type.MULTY_DECK_BONUS));
			MultiBonusText.setScale(new Vector2(1.1f, 1.1f));
			MultiBonusText.setColor(0xFFFFFFFF);
		}

		if (RoomText == null)
		{
			RoomText = new MSFont(def.getString(defText.Type.MULTY_DECK_ROOM));
			RoomText.setScale(new Vector2(1.8f, 1.8f));
			RoomText.setColor(0xFFFFFFFF);
		}

		if (RoomDescription == null)
		{
			RoomDescription = new MSFont(def.getString(defText.Type.MULTY_DECK_DESCRIPTION));
			RoomDescription.setScale(new Vector2(0.9f, 0.9f));
			RoomDescription.setColor(0xFFFFFFFF);
		}

		// 게이지바.
		gageBox = new Image2D(38, "bonus_bar_back", false);
		gage = new Image2D(38, "bonus_bar", false);
		gageBox.setZ(0.1f);	// 앞으로.
		gage.setZ(0.0f);	// 앞으로.
		
		DefalutMyImg = new Image2D(39, "profile", false);
		DefalutMyImg.setZ(0.1f);	// 앞으로.
		DefalutMyImg.setScale(1.2f, 1.0f, 1.0f);
		int ni = 0;
		// The number given to each CtrlNotify follows the same numbering that procBtnNotification
		// dispatches on. Here 110 and 120 are the two refill buttons at the top bar.
		CtrlButton pStone = new CtrlButton(644, 14, new Image2D(39, "refill", false));
		pStone.setNotify(new CtrlNotify(this, 110));
		addChild(pStone);

		CtrlButton pGold = new CtrlButton(310, 14, new Image2D(39, "refill", false));
		pGold.setNotify(new CtrlNotify(this, 120));
		addChild(pGold);

		ni++;//2
		ni++;//3
		// ni has been stepped to 3, so the back button uses nMainMenuXpos[3] and nMainMenuYpos[3],
		// that is (714, 464), and sends 999.
		CtrlButton pBtn = new CtrlButton(nMainMenuXpos[ni], nMainMenuYpos[ni], new Image2D(39, "back_btn", false));
		pBtn.setNotify(new CtrlNotify(this, 999));
		pBtn.setZ(0);
		addChild(pBtn);

		ni++; // 4
		// ni is 4 here, placing the start button at (820, 424) with ID 190.
		pSkillButton[0] = new CtrlButton(nMainMenuXpos[ni], nMainMenuYpos[ni], new Image2D(27, "start", true));
		pSkillButton[0].setNotify(new CtrlNotify(this, 190));
		addChild(pSkillButton[0]);

		ni++; // 5

		// 스킬 변경/ 아이템 변경 버튼.
		CtrlButton pBtnSkill_1 = new CtrlButton(nItemBtnXpos[7], nItemBtnYpos[7], new Image2D(41, "bt_skill_change", false));
		pBtnSkill_1.setNotify(new CtrlNotify(this, 240));
		pBtnSkill_1.setZ(1);	// 배경기준.
		addChild(pBtnSkill_1);
		
		CtrlButton pBtnItem_1 = new CtrlButton(nItemBtnXpos[8], nItemBtnYpos[8], new Image2D(41, "bt_itemchange", false));
		pBtnItem_1.setNotify(new CtrlNotify(this, 250));
		addChild(pBtnItem_1);

		// A second item change button 150 px above the first, at (910, 86), sending 750 instead of
		// 250.
		CtrlButton pBtnItem_0 = new CtrlButton(nItemBtnXpos[8], nItemBtnYpos[8] - 150, new Image2D(41, "bt_itemchange", false));
		pBtnItem_0.setNotify(new CtrlNotify(this, 750));
		pBtnItem_0.setZ(-0.01f);	// 배경기준.
		addChild(pBtnItem_0);

		// Placed relative to the ID text position: (230 - 40, 110 + 4) = (190, 114).
		CtrlButton pChangePlayerName = new CtrlButton(nFontXpos[0] - 40, nFontYpos[0] + 4, new Image2D(38, "name_reset", false));
		pChangePlayerName.setNotify(new CtrlNotify(this, 850));
		pChangePlayerName.setZ(0);
		addChild(pChangePlayerName);


		// 초대하기 버튼.
		CtrlButton pInvite_Btn = new CtrlButton(284, 468, new Image2D(23, "gg_invite", true));
		pInvite_Btn.setNotify(new CtrlNotify(this, 252));
		pInvite_Btn.setZ(0);
		addChild(pInvite_Btn);

		// 시작하기 버튼.
		CtrlButton pStart_Btn = new CtrlButton(464, 468, new Image2D(23, "gg_start", true));
		pStart_Btn.setNotify(new CtrlNotify(this, 251));
		pStart_Btn.setZ(0);
		addChild(pStart_Btn);

		// Position mode 4 is set before CtrlSkillList is constructed, so the list is built with
		// it.
		DataInfo.getInstance.setMySkillListPos(4);
		pSkillList = new CtrlSkillList(true);
		addChild(pSkillList);
		// 방창 세팅.
		CtrlRoomSetting pRoomSettingTemp = null;
		
		pRoomSettingTemp = new CtrlRoomSetting(nRoomXpos[0], nRoomYpos[0] + 4, 156, 71);
		addChild(pRoomSettingTemp);
		

		topbar = new Image2D(1, "bar", false);
		imgBg = new Image2D(39, "stageInfo_back", false);
		mySkillbar = new Image2D(38, "skill_popup_2", false);
		skillInfo = new Image2D(38, "detri_popup", false);
		imgGoogleBackBg = new Image2D(39, "google_back", false);


		nYIndex = 0;

		// 계급.
		nMyLevel = MainApp.getInstance.getMyLevel(false);
		DataInfo.strImageNameClear();
		// Icon name is "tier" followed by the level, for example "tier3" when getMyLevel(true)
		// returns 3.
		DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getMyLevel(true));
		imgLevelIcon = new Image2D(39, DataInfo.strImageNameBuilder.ToString(), false);
		imgLevelIcon.setZ(1.0f);

		imgNation = new Image2D(7, MainApp.getInstance.strContryCode, false);
		imgNation.setZ(1.0f);

		DataInfo.strImageNameClear();
		// Character image name is "op" followed by the structure type number, for example "op2".
		DataInfo.strImageNameBuilder.Append("op").Append(DataInfo.getInstance.getStructureType());
		dummyCharacter = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);

		if (CharacterNameText == null) {
			CharacterNameText = new MSFont(def.getCharacterName(DataInfo.getInstance.getStructureType()));
			CharacterNameText.setScale(new Vector2(1.6f,1.6f));
			CharacterNameText.setColor(0xFFFFFFFF);
		}

		
		if (CharacterDecripterText == null)
		{
			CharacterDecripterText = new MSFont(def.getCharacterBuyInfo(DataInfo.getInstance.getStructureType()));
			CharacterDecripterText.setScale(new Vector2(1.0f, 1.0f));
			CharacterDecripterText.setColor(0xFFFFFFFF);
		}

		if (CharacterHpText_1 == null)
		{
			CharacterHpText_1 = new MSFont("HP ");
			CharacterHpText_1.setScale(new Vector2(1.6f, 1.6f));
			CharacterHpText_1.setColor(0xFFFFFF00);
		}

		if (CharacterHpText_2 == null)
		{
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(def.nCharacterHP[DataInfo.getInstance.getStructureType()]);
			CharacterHpText_2 = new MSFont(DataInfo.strImageNameBuilder.ToString());
			CharacterHpText_2.setScale(new Vector2(1.6f, 1.6f));
			CharacterHpText_2.setColor(0xFFFFFFFF);
		}


		float maxWidth = 100.0f;
		float maxHeight = 100.0f;

		// Scales the character image so that its size plus 40 px fits a 100 by 100 box. For
		// example, a 60 by 80 image gives scales 100/100 = 1.0 and 100/120 ≈ 0.83.
		float tempWidth = dummyCharacter.getWidth() + 40;
		float tempHeight = dummyCharacter.getHeight() + 40;

		float wRatio = maxWidth / tempWidth;
		float hRatio = maxHeight / tempHeight;

		dummyCharacter.setScale(maxWidth / tempWidth, maxHeight / tempHeight, 1.0f);

		if (IDFont == null)
		{
			IDFont = new MSFont(StageInfo.getInstance.getMyID());
			IDFont.setScale(new Vector2(2.0f, 2.0f));
			IDFont.setColor(0xFFFFFFFF);
		}

		if (RPScoreText == null)
		{
			RPScoreText = new MSFont(string.Empty);
			RPScoreText.setScale(new Vector2(1.6f, 1.6f));
			RPScoreText.setColor(0xFFFFFFFF);
		}

		if (RPText == null)
		{
			RPText = new MSFont("RP");
			RPText.setScale(new Vector2(1.6f, 1.6f));
			RPText.setColor(0xFFFFFFFF);
		}

		if (MyFontRank == null)
		{
			MyFontRank = new MSFont(def.getString(defText.Type.RANK_FONT_TEXT));
			MyFontRank.setScale(new Vector2(1.6f, 1.6f));
			MyFontRank.setColor(0xFFFFFFFF);
		}

		if (RankText == null)
		{
			RankText = new MSFont(string.Empty);
			RankText.setScale(new Vector2(1.6f, 1.6f));
			RankText.setColor(0xFFFFFFFF);
		}

		CulculateButton();

		// tutorial
		imgTutorial[0] = new Image2D(40, "t12", true);
		imgTutorial[1] = new Image2D(40, "t7", true);

		m_nTutorialCount = 0;
		m_bTutorialSkillTouch = false;
		// The description is split on '/', and the loop below reads parts 0 and 1, one per text
		// line, so the string needs at least two parts.
		temp = def.getSkillItemDescription2(7).Split('/');
		for (int i = 0; i < 2; i++)
		{
			if (IconDescriptText[i] == null)
			{
				IconDescriptText[i] = new MSFont(temp[i]);
				IconDescriptText[i].setScale(new Vector2(1.2f, 1.2f));
				IconDescriptText[i].setColor(0xFFFFFFFF);
			}
		}

		if (WinLoseCountText == null)
		{
			DataInfo.strImageNameClear();
			// Text is wins, win mark, a space, losses, lose mark; for example, 12 wins and 5
			// losses give "12" + WIN_MARK + " 5" + LOSE_MARK.
			DataInfo.strImageNameBuilder.Append(MainApp.my.Win).Append(def.getString(defText.Type.WIN_MARK)).Append(" ").Append(MainApp.my.Lose).Append(def.getString(defText.Type.LOSE_MARK));
			WinLoseCountText = new MSFont(DataInfo.strImageNameBuilder.ToString());
			WinLoseCountText.setScale(new Vector2(1.6f, 1.6f));
			WinLoseCountText.setColor(0xFFFFFFFF);
		}

		// 매칭 했을때부터.
		PacketSyncInfo.getInstance.setFirstMatch(true);
		// Item buttons are built after the fonts and before ReArrangeSkillList, using the
		// equipment DataInfo has at this point.
		addItemBtn();
		DataInfo.getInstance.ReArrangeSkillList();

		// The interstitial ad is requested only when the previous lobby state was not the main
		// state.
		if (MainApp.getInstance.getPreState() != (int)ScrDefine.LobbyState.STATE_1_MAIN)
		{
			// 광고 보여주기.
			TStoreInAppManager.Instance.GP_ShowInsertAd();
		}
	}

	public void addItemBtn()
	{
		// Item button IDs 210 to 217 left from an earlier call are removed first, so repeated
		// calls do not stack buttons.
		if (getChildByID(210) != null)
		{
			removeChild(getChildByID(210));
		}

		if (getChildByID(211) != null)
		{
			removeChild(getChildByID(211));
		}

		if (getChildByID(212) != null)
		{
			removeChild(getChildByID(212));
		}

		if (getChildByID(213) != null)
		{
			removeChild(getChildByID(213));
		}

		if (getChildByID(214) != null)
		{
			removeChild(getChildByID(214));
		}

		if (getChildByID(215) != null)
		{
			removeChild(getChildByID(215));
		}

		if (getChildByID(216) != null)
		{
			removeChild(getChildByID(216));
		}

		if (getChildByID(217) != null)
		{
			removeChild(getChildByID(217));
		}

		// Equipment is recalculated and arranged before getEquipItem is read in the loop below.
		DataInfo.getInstance.CalCulateEquip();
		DataInfo.getInstance.ArrageEquipItem();
		int itemIndex = 0;
		CtrlButton pBtnItem;
		// Old plus images are destroyed and cleared, so each call rebuilds them from the current
		// equipment.
		for (int i = 0; i < 3; i++)
		{
			if (imgItemBuy[i] != null)
			{
				imgItemBuy[i].destroy();
			}

			imgItemBuy[i] = null;
		}

		int ni = 0;
		for (int i = 0; i < 3; i++)
		{
			// A negative result marks an empty slot.
			itemIndex = DataInfo.getInstance.getEquipItem(i);

			if (itemIndex >= 0)
			{
				DataInfo.strImageNameClear();
				// For item 3, the image name is "Item3_1".
				DataInfo.strImageNameBuilder.Append("Item").Append(itemIndex).Append("_1");

				pBtnItem = new CtrlButton(nItemBtnXpos[i], nItemBtnYpos[i], new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false));
				// The ID 210 + itemIndex is used both as the notify value and as the child ID that
				// the removals at the top of this method look up. Item 3 in slot 0 gives a button
				// at (740, 282) with ID 213.
				pBtnItem.setNotify(new CtrlNotify(this, 210 + itemIndex), 210 + itemIndex);
				addChild(pBtnItem);

				IconCount[i] = DataInfo.getInstance.getHaveItem(itemIndex);
				// ni advances only for equipped slots, so the plus images fill imgItemBuy from
				// index 0 in slot order. For example, slots empty, equipped, equipped fill indices
				// 0 and 1 and leave 2 null.
				if (imgItemBuy[ni] == null)
				{
					imgItemBuy[ni] = new Image2D(30, "plus_item", false);
					ni++;
				}
			}

			else
			{
				// -1 marks the slot as empty for anyone reading IconCount.
				IconCount[i] = -1;
				pBtnItem = new CtrlButton(nItemBtnXpos[i], nItemBtnYpos[i], new Image2D(30, "bt_empty", false));
				// Empty slot buttons get IDs 215, 216 and 217 for slots 0, 1 and 2.
				pBtnItem.setNotify(new CtrlNotify(this, 215 + i), 215 + i);
				addChild(pBtnItem);
			}
		}
	}

	public void CulculateMaxButton()
	{

	}

	public void CulculateButton()
	{
	}

	public override void release()
	{
		// Frees the six number objects (group 8, indices 10 to 15) that onPaint uses for item
		// counts (10 to 12) and prices (13 to 15).
		for (int i = 0; i < 6; i++)
		{
			DataInfo.getInstance.destroyNumber(8, 10 + i);
		}

		// Each object is destroyed and its field set to null, so the null checks in prepare create
		// it again on the next entry.
		if (myInfoText != null)
		{
			myInfoText.destroy();
		}

		myInfoText = null;

		if (myItemText != null)
		{
			myItemText.destroy();
		}

		myItemText = null;

		if (MultiBonusText != null)
		{
			MultiBonusText.destroy();
		}

		MultiBonusText = null;

		if (RoomText != null)
		{
			RoomText.destroy();
		}

		RoomText = null;

		if (RoomDescription != null)
		{
			RoomDescription.destroy();
		}

		RoomDescription = null;

		if (MyfbImg != null)
		{
			MyfbImg.destroy();
			MyfbImg = null;
		}

		if (DefalutMyImg != null)
		{
			DefalutMyImg.destroy();
			DefalutMyImg = null;
		}

		if (MyfbShowImg != null)
		{
			MyfbShowImg.destroy();
			MyfbShowImg = null;
		}

		if (gageBox != null)
		{
			gageBox.destroy();
		}

		gageBox = null;
		if (gage != null)
		{
			gage.destroy();
		}

		gage = null;
		if (imgLevelIcon != null)
		{
			imgLevelIcon.destroy();
		}

		imgLevelIcon = null;

		if (dummyCharacter != null)
		{
			dummyCharacter.destroy();
		}

		dummyCharacter = null;

		if (imgNation != null)
		{
			imgNation.destroy();
		}

		imgNation = null;

		if (IDFont != null)
		{
			IDFont.destroy();
		}

		IDFont = null;

		if (RPScoreText != null)
		{
			RPScoreText.destroy();
		}

		RPScoreText = null;

		if (RankText != null)
		{
			RankText.destroy();
		}

		RankText = null;

		if (RPText != null)
		{
			RPText.destroy();
		}

		RPText = null;

		if (MyFontRank != null)
		{
			MyFontRank.destroy();
		}

		MyFontRank = null;

		if (WinLoseCountText != null)
		{
			WinLoseCountText.destroy();
		}

		WinLoseCountText = null;

		for (int i = 0; i < 2; i++)
		{
			if (IconDescriptText[i] != null)
			{
				IconDescriptText[i].destroy();
				IconDescriptText[i] = null;
			}
			if (imgTutorial[i] != null)
			{
				imgTutorial[i].destroy();
			}

			imgTutorial[i] = null;
		}

		for (int i = 0; i < 3; i++)
		{
			if (imgItemBuy[i] != null)
			{
				imgItemBuy[i].destroy();
			}

			imgItemBuy[i] = null;
		}

		if (topbar != null)
		{
			topbar.destroy();
		}

		topbar = null;

		if (imgBg != null)
		{
			imgBg.destroy();
		}

		imgBg = null;

		if (mySkillbar != null)
		{
			mySkillbar.destroy();
		}

		mySkillbar = null;

		if (skillInfo != null)
		{
			skillInfo.destroy();
		}

		skillInfo = null;

		if (skillBox != null)
		{
			skillBox.destroy();
		}

		skillBox = null;

		if (imgGoogleBackBg != null)
		{
			imgGoogleBackBg.destroy();
		}

		imgGoogleBackBg = null;

		if (pCashText != null)
		{
			pCashText.destroy();
		}

		pCashText = null;

		if (pElroroText != null)
		{
			pElroroText.destroy();
		}

		pElroroText = null;

		if (pItemPriceText != null)
		{
			pItemPriceText.destroy();
		}

		pItemPriceText = null;

		if (CharacterNameText != null)
		{
			CharacterNameText.destroy();
		}
		CharacterNameText = null;

		if (CharacterHpText_1 != null)
		{
			CharacterHpText_1.destroy();
		}
		CharacterHpText_1 = null;

		if (CharacterHpText_2 != null)
		{
			CharacterHpText_2.destroy();
		}
		CharacterHpText_2 = null;

		if (CharacterDecripterText != null)
		{
			CharacterDecripterText.destroy();
		}
		CharacterDecripterText = null;

		// The base class releases first, then all children added in prepare and addItemBtn are
		// removed, and Graphics2D is released last.
		base.release();

		removeAllChild();
		Graphics2D.release();
	}

	public void setHaveIconInfo(int nIndex)
	{
		// Negative indices are ignored and leave the current selection unchanged.
		if (nIndex >= 0)
		{
			// Any drag of an owned skill is cancelled when a skill is picked by index.
			DataInfo.getInstance.m_nMySkillDragIndex = -1;

			int nIndextemp = nIndex;

			// The previous Skill object is destroyed before a new one replaces it.
			if (pMyHaveSkillInfo != null)
			{
				pMyHaveSkillInfo.destroy();
				pMyHaveSkillInfo = null;
			}

			//nIndex 스킬Index //DataCnt 보유하고 있는 개수 //buyORhave 가진 아이템인지 보유 하고 있는 명령어 // skUpgrade 업그레이드 했는지 //Recharge 차지 //skisOn 발동상태
			pMyHaveSkillInfo = new Skill(nIndextemp, DataInfo.getInstance.getHaveSKill(nIndextemp), false, DataInfo.getInstance.getUpgradeSkill(nIndextemp), 0, false);
			// Both selection fields take the same index, and m_bEnemyIconTouch is cleared below
			// whenever a skill is chosen.
			nSelectIndex = nIndex;
			nHaveSelectIndex = nIndex;

			if (nHaveSelectIndex != -1)
			{
				m_bEnemyIconTouch = false;
				CulculateButton();
			}
		}
	}

	public void UpdateCashText()
	{
		// Uses the shared font builder, cleared first; pCashText must already exist, which prepare
		// ensures.
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public void UpdateElroroText()
	{
		// Same pattern as UpdateCashText, for the elroro count.
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public void TopbarDraw()
	{
		topbar.draw(4.0f, 0.0f);		// 탑바.
		
		// Both counts are drawn with comma grouping and anchored right-centre, so the numbers grow
		// leftwards from x 550 and x 202.
		pCashText.drawNumCommaString(550, 28, exPlane.Anchor.eRC);
		pElroroText.drawNumCommaString(202, 28, exPlane.Anchor.eRC);
	}

	public void UpdateIDText()
	{
		// 현재 플레이어 이름.
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(StageInfo.getInstance.getMyID());
		// Needed after the player name changes, because IDFont keeps the text it was created with.
		IDFont.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public override void onPaint()
	{
		TopbarDraw();
		imgBg.draw(0.0f, 0.0f);		// 배경.
		// The deck frame is drawn by name through ci at (6, 68) on the current Image2D depth.
		ci.draw(39, "multi_deck", 6.0f, 68.0f, Image2D.depth);
		
		if (myInfoText != null)
		{
			myInfoText.drawString(GameManager.cx -160, GameManager.cy - 50, exPlane.Anchor.eCT);
		}

		if (myItemText != null)
		{
			myItemText.drawString(GameManager.cx + 390, GameManager.cy - 68, exPlane.Anchor.eCC);
		}

		if (MultiBonusText != null)
		{
			MultiBonusText.drawString(GameManager.cx - 312, GameManager.cy + 98, exPlane.Anchor.eCC);
		}

		if (RoomText != null)
		{
			RoomText.drawString(110, GameManager.cy + 140, exPlane.Anchor.eCT);
		}

		if (RoomDescription != null)
		{
			RoomDescription.drawString(GameManager.cx - 152, GameManager.cy + 260, exPlane.Anchor.eCT);
		}

		// 보유 종족.
		dummyCharacter.draw(DF_CASTLE_XPOS,DF_CASTLE_YPOS).setZ(0.1f);
		gageBox.draw(DF_MULTI_GAGE_BONUS_XPOS, DF_MULTI_GAGE_BONUS_YPOS);
		
		imgGoogleBackBg.draw(262,452).setZ(0.1f);
		if (DataInfo.getInstance.getNowMultiPlayBonus() > 0)
		{
			// Gauge width is clipped in proportion to the current bonus over the maximum; for
			// example, width 200 with bonus 3 of 5 shows (int)(200 * 3 / 5) = 120 px.
			gage.setkikoClipping(0, 0, (int)(gage.width * DataInfo.getInstance.getNowMultiPlayBonus() / DataInfo.getInstance.getMaxMultiPlayBonus()), (int)gage.height);
			gage.draw(DF_MULTI_GAGE_BONUS_XPOS, DF_MULTI_GAGE_BONUS_YPOS);
		}
		else
		{
			// With no bonus, the gauge is drawn at x 3204 instead of the gauge position.
			gage.draw(3204, DF_MULTI_GAGE_BONUS_YPOS);
		}

		int ni = 0;

		if (IDFont != null)
		{
			// Drawn 30 px right of nFontXpos[0], at (260, 110), with the country flag 400 px right
			// of the base at (630, 114).
			IDFont.drawString(nFontXpos[ni] + 30, nFontYpos[ni], exPlane.Anchor.eLT);
		}

		imgNation.draw(nFontXpos[ni] + 400, nFontYpos[ni] + 4);

		ni++;//1

		if (RankText != null)
		{
			// The rank number is produced from getWholeMyRanking each frame, at (260, 152).
			RankText.drawString(DataInfo.getInstance.getWholeMyRanking().ToString(), nFontXpos[ni], nFontYpos[ni], exPlane.Anchor.eLT);
		}

		if (MyFontRank != null)
		{
			// The rank label sits 70 px left of the number, or 60 px in the Japanese and Korean
			// locales.
			if (!Locale.isJapan() && !Locale.isKorea()) {
				MyFontRank.drawString(nFontXpos[ni] - DF_RANKING_XGAP, nFontYpos[ni], exPlane.Anchor.eLT);
			}
			else {
				MyFontRank.drawString(nFontXpos[ni] - 60, nFontYpos[ni], exPlane.Anchor.eLT);
			}
		}

		ni++;//2
		if (WinLoseCountText != null)
		{
			WinLoseCountText.drawString(nFontXpos[ni], nFontYpos[ni], exPlane.Anchor.eLT);
		}

		ni++;//3
		if (RPScoreText != null)
		{
			// RP comes from MainApp.my each frame, drawn with commas at (260, 188); the level icon
			// goes 80 px to the right of it.
			RPScoreText.drawNumCommaString(MainApp.my.RP.ToString(),nFontXpos[ni], nFontYpos[ni], exPlane.Anchor.eLT);
		}

		if (RPText != null)
		{
			if (!Locale.isJapan() && !Locale.isKorea()) {
				RPText.drawString(nFontXpos[ni] - DF_RANKING_XGAP, nFontYpos[ni], exPlane.Anchor.eLT);
			}
			else {
				RPText.drawString(nFontXpos[ni] - 60, nFontYpos[ni], exPlane.Anchor.eLT);
			}
		}

		if (imgLevelIcon != null)
		{
			imgLevelIcon.draw(nFontXpos[ni] + 80, nFontYpos[ni]);
		}

		// 종족 이름.
		if (Locale.isKorea()) {
			CharacterNameText.drawStringZ(798, 192,(int)MSFont.FontAlign.FONT_ALIGN_CENTER,true);
		}
		CharacterHpText_1.drawStringZ(890, 122,(int)MSFont.FontAlign.FONT_ALIGN_LEFT);
		CharacterHpText_2.drawStringZ(930, 122,(int)MSFont.FontAlign.FONT_ALIGN_LEFT);
		// Vagrant and assassin descriptions start at x 870, all others at x 876.
		if(DataInfo.getInstance.getStructureType() == (int)Character_type.CHARACTER_TYPE_VAGRANT
		   || DataInfo.getInstance.getStructureType() == (int)Character_type.CHARACTER_TYPE_ASSASSIN) {
			CharacterDecripterText.drawStringZ(870, 156,(int)MSFont.FontAlign.FONT_ALIGN_LEFT);
		}
		else
		{
			CharacterDecripterText.drawStringZ(876, 156,(int)MSFont.FontAlign.FONT_ALIGN_LEFT);
		}

		for (int i = 0; i < 2; i++)
		{
			if (IconDescriptText[i] != null)
			{
				// The two description lines are centred at x 870, at y 408 and 432 (394 + 14 + i *
				// 24).
				IconDescriptText[i].drawString(nItemBtnXpos[6], nItemBtnYpos[6] + 14 + i * 24, exPlane.Anchor.eCT);
			}
		}

		// The profile picture is drawn before base.onPaint, which draws the child controls.
		facebookLoading();
		base.onPaint();

		fNowTime += Time.deltaTime;
		// bNowPopup makes this block run only once per prepare, on the first frame after more than
		// a second has passed.
		if (fNowTime > 1.0f && bNowPopup == false)
		{
			bNowPopup = true;


			// A pending multiplayer bonus takes priority; otherwise the review question is shown
			// only if the review is not done, attendance is set and the previous match was won.
			if (DataInfo.getInstance.IsMultiPlayBonus())
			{
				MainApp.getInstance.strRData[0] = def.getString(defText.Type.MULTI_PLAY_BONUS);
				int m_nGetCash = 1;
				DataInfo.strFontNameClear();
				// The reward text is "+" plus 1, so it always reads "+1".
				DataInfo.strFontNameBuilder.Append("+").Append(m_nGetCash);
				MainApp.getInstance.strRData2[0] = DataInfo.strFontNameBuilder.ToString();

				MainApp.getInstance.LoadQuestion(640, 650);
			}
			else if (!DataInfo.getInstance.IsReivewComplete())
			{
				// 리뷰 팝업.
				if (DataInfo.getInstance.IsAttendance() && bPrevWin == true)
				{
					MainApp.getInstance.strRData[0] = def.getString(defText.Type.APPSTORE_REVIEW);
					MainApp.getInstance.LoadQuestion(650, 660);
				}
			}
		}

		for (int i = 0; i < 3; i++)
		{
			if (imgItemBuy[i] != null)
			{
				// For each slot whose plus image exists, the equipped item is read again each
				// frame to choose what to draw.
				m_nEquipIndex = DataInfo.getInstance.getEquipItem(i);
				if (m_nEquipIndex >= 0)
				{
					imgItemBuy[i].draw(nItemBtnXpos[i], nItemBtnYpos[i]);
					// The held count is drawn at (+70, +56) from the slot and the price from
					// def.nHaveItemPrice at (+66, +90).
					DataInfo.getInstance.getNumber(8, 10 + i).draw(DataInfo.getInstance.getHaveItem(m_nEquipIndex), nItemBtnXpos[i] + 70, nItemBtnYpos[i] + 56, 1.0f, exPlane.Anchor.eCC);
					DataInfo.getInstance.getNumber(8, 13 + i).draw(def.nHaveItemPrice[m_nEquipIndex], nItemBtnXpos[i] + 66, nItemBtnYpos[i] + 90, 1.0f, exPlane.Anchor.eCC);
				}
				else
				{
					// Without an equipped item, zeros are still drawn through the same number
					// objects, but moved 2000 px right of the slot.
					DataInfo.getInstance.getNumber(8, 10 + i).draw(0, nItemBtnXpos[i] + 70 + 2000, nItemBtnYpos[i] + 56, 1.0f, exPlane.Anchor.eCC);
					DataInfo.getInstance.getNumber(8, 13 + i).draw(0, nItemBtnXpos[i] + 66 + 2000, nItemBtnYpos[i] + 88, 1.0f, exPlane.Anchor.eCC);
				}
			}
			else
			{

				DataInfo.getInstance.getNumber(8, 10 + i).draw(0, nItemBtnXpos[i] + 70 + 2000, nItemBtnYpos[i] + 56, 1.0f, exPlane.Anchor.eCC);
				DataInfo.getInstance.getNumber(8, 13 + i).draw(0, nItemBtnXpos[i] + 66 + 2000, nItemBtnYpos[i] + 88, 1.0f, exPlane.Anchor.eCC);
			}
		}


		if (!DataInfo.getInstance.IsTutoRial())
		{
			// The count is range-checked, so after both overlays are dismissed (count 2) nothing
			// is drawn.
			if (m_nTutorialCount >= 0 && m_nTutorialCount < 2 && imgTutorial[m_nTutorialCount] != null)
			{
				imgTutorial[m_nTutorialCount].draw(4.0f, 0.0f).setZ(-1.0f);
			}
		}

		// Button notifications raised during this frame are dispatched at its end.
		procBtnNotification();
	}

	public int getSkillListIndex(int px)
	{
		// Converts an x coordinate into a list column relative to the list start. For example,
		// start 100, gap 80 and px 350 give 250 / 80 = 3. Integer division truncates toward zero,
		// so points up to one gap left of the start also give 0.
		px -= pSkillList.nStartXpos;
		int Skill_List = px / pSkillList.nGap;
		return Skill_List;
	}

	public void facebookLoading()
	{
		if (bFbLogin == true) {
			// The Facebook picture is requested once: the ID is fetched, the download prepared and
			// the ID stored in the sync info.
			if (MyfbImg == null) {
				MyfbImg = new FacebookImage();
				fb_id = TStoreInAppManager.Instance.FB_GetFacebookMyID();
				MyfbImg.prepare(fb_id, false);
				PacketSyncInfo.getInstance.setfbid(fb_id);
			}

			// Once update reports the picture is ready, a 120 by 100 empty image is made and given
			// the downloaded texture; this happens only once, because MyfbShowImg stays set
			// afterwards.
			if (MyfbShowImg == null && MyfbImg != null && MyfbImg.update()){
				MyfbShowImg = Image2D.createEmpty(120, 100);
				MyfbShowImg.sprite.gameObject.renderer.material.mainTexture = MyfbImg._tex.tex;
				MyfbShowImg.setZ(0.1f);
			}
			
			if (MyfbShowImg != null && MyfbShowImg != null)
			{
				MyfbShowImg.draw(34,120);
			}
		}
		else
		{
			// Not logged in: the default profile picture takes the same (34, 120) spot.
			if (DefalutMyImg != null)
			{
				DefalutMyImg.draw(34 , 120);
			}
		}
	}

	public override bool onPressed(int px, int py)
	{
		// Any press cancels a skill tree drag before the tutorial and children handle it.
		m_bSkillTreeDrag = false;
		// Each press dismisses the current tutorial overlay and moves to the next: 0 to 1, then 1
		// to 2.
		if (m_nTutorialCount == 0)
		{
			if (imgTutorial[m_nTutorialCount] != null)
			{
				imgTutorial[m_nTutorialCount].destroy();
				imgTutorial[m_nTutorialCount] = null;
				m_nTutorialCount = 1;
			}
		}

		else if (m_nTutorialCount == 1)
		{
			imgTutorial[m_nTutorialCount].destroy();
			imgTutorial[m_nTutorialCount] = null;
			m_nTutorialCount = 2;
		}


		// The press is still passed to the base class, so the touch that closes a tutorial overlay
		// also reaches the buttons.
		return base.onPressed(px, py);
	}

	public override bool onDragged(int px, int py)
	{
		return base.onDragged(px, py);
	}

	public override bool onReleased(int px, int py)
	{
		return base.onReleased(px, py);
	}

	public int getIconIndex(int px, int py)
	{
		int nHaveIndex = 0;
		// Grid of 10 columns: the row is py / 78, times 10, plus the column px / 79. For example,
		// px 160 and py 100 give 1 * 10 + 2 = 12.
		nHaveIndex = py / nBoxDistance * 10;
		nHaveIndex += px / (nBoxDistance + 1);
		return nHaveIndex;
	}

	void procBtnNotification()
	{
		int tempData = 0;

		// A negative ID means no button has notified since the last dispatch.
		if (nNotificationID < 0)
		{
			return;
		}

		if (nNotificationID >= 210 && nNotificationID < 220)
		{
			// Item IDs map to a cursor by remainder: 213 gives 3 and 217 gives 2. The ID then
			// still falls through and is copied into nScene below.
			m_nItemCursor = nNotificationID % 5;
		}

		// IDs 860 to 863 pick one of four betting rooms; the room is ID minus 860 and is only
		// taken when the elroro count covers that room's betting amount.
		if (nNotificationID >= 860 && nNotificationID < 864)
		{
			if (DataInfo.getInstance.getElroro() >= OptionInfo.getInstance.getTempBetting(nNotificationID - 860))
			{
				m_nCheckRoom = nNotificationID - 860;
				if (m_nCheckRoom == 1)
				{
					m_nSelectRoom = m_nCheckRoom;
					OptionInfo.getInstance.setBetting(m_nSelectRoom);

					nNotificationID = -1;
				}
				else if (m_nCheckRoom == 2)
				{
					m_nSelectRoom = m_nCheckRoom;
					OptionInfo.getInstance.setBetting(m_nSelectRoom);

					nNotificationID = -1;
				}
				else
				{
					m_nSelectRoom = m_nCheckRoom;
					OptionInfo.getInstance.setBetting(m_nSelectRoom);

					nNotificationID = -1;
				}
				return;
			}
			else
			{
				// Not enough elroro: the question popup is loaded with this text, and the
				// notification still falls through to nScene below.
				MainApp.getInstance.strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);

				MainApp.getInstance.LoadQuestion(580, 510);
			}
		}


		// Any ID not consumed above becomes the scene number for MainApp, and the ID is reset, so
		// each notification is handled once.
		MainApp.getInstance.nScene = nNotificationID;
		nNotificationID = -1;
	}

}
