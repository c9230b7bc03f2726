/*
 * Runs one online or AI battle scene. It agrees the match start over the network, builds the Stage
 * from a shared random seed, runs the per-frame battle, turns touches into skill casts and settles
 * win or loss rewards. NetCheck drains incoming messages from MainApp's queue into OnNetMessage.
 * There, READY from both clients lets the room master send CARD_SHUFFLE, which calls
 * OnStartCardPosition, which sends READY_GO; two READY_GO messages move nShot from -1 to 0. draw
 * then plays the start motion (nShot 1), runs the battle (2) and ends in a win (3) or a loss (4).
 * Much of the state lives in shared singletons and static fields, so it outlives one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CtrlNetworkGame : CtrlScene
{
	/// <summary>
	/// These codes travel as the third argument of a QUIT Talk in QuitGame(QUIT_TYPE) and arrive in
	/// OnOpponentQuit, where only GIVEUP and DICONNECT are matched and only GIVEUP acts.
	/// </summary>
	public enum QUIT_TYPE
	{
		GIVEUP 		= 0,	//포기
		DICONNECT	= 1,	//접속끊김
		NO_GAME		= 2,    //이게임에 참가하지 않겠다.
		CHECKMATE	= 3,	//시간체크
		TIMEOUT		= 4,	//시간초과
		STALEMATE_NOMOVE	= 5,    //교착.이동못하고 계속 버티기
		STALEMATE_IDLE		= 6,    //교착.10초다 상대 장기판을 보고 있음.
		STALEMATE_NOARM		= 7,	//공격하지 않고 버티기
		NO_DIALOG	= -1,   //다이얼로그 없이 바로 나감
	};

	/// <summary>
	/// Each value is the notify type on the wire, read back from typeNotify.nNotifyType in
	/// OnNetMessage. Several sends use bare numbers instead of the names: 1 is CARD_SHUFFLE, 2
	/// SKILL_ACTIVE, 6 READY_GO, 10 RESULT_POPUP and 12 RE_GAME_REQUST. Reordering the members
	/// would change what those calls mean.
	/// </summary>
	public enum MSG_TYPE
	{
		READY = 0,				//시작준비 	   0	 
		CARD_SHUFFLE = 1,		//카드 섞기    1	 
		SKILL_ACTIVE = 2,		//스킬 발동    2	 
		ATTCK_WALL = 3,			//벽 공격      3	 
		CREATRUE_POS_MOVE = 4,	//캐릭터 이동  4
		CREATURE_CHANGE = 5,	//캐릭터 상태변화값 변경
		/// <summary>
		/// The members from here on take implicit values counting on from 5, so READY_GO is 6,
		/// RESULT_POPUP 10, RE_READY 11, QUIT 19 and SKIP_TURN 21.
		/// </summary>
		READY_GO,				//시작준비 완료값
		HAND_CARD_TOUCH,		//손카드 터치
		DECK_CARD,				//손카드 추가(덱카드)
		FLOOR_ADD_CARD,
		RESULT_POPUP,			//월드 점수 획득
		RE_READY,				//시작준비 원위치
		RE_GAME_REQUST,			//재경기 요청
		FORMATION,				//출진
		MOVEFOCUS,				//기술 이동 포커스 이동
		NEXTFOCUS,				//기술 이동 다음 포커스
		CLEARFOCUS,				//기술 이동 포커스 클리어
		LEFTTIME,				//시간체크
		MOVE,					//움직임
		QUIT,
		EXPIRED,				//시간연장시간
		SKIP_TURN,				//턴넘기기
	}

	/// <summary>
	/// IsConnected reads the static player1 and player2 values of this type and is true only when
	/// one side is LOCAL and the other is REMOTE.
	/// </summary>
	public enum PLAYER_TYPE
	{
		LOCAL = 0,
		REMOTE = 1,
		NONE = 2,
	}

	/// <summary>
	/// DEFAULT (-1) marks "nothing selected" for castSkill and idxInfoSkill. cast and autocasting
	/// treat any negative castSkill as no pending cast.
	/// </summary>
	public const int DEFAULT = -1;
	/// <summary>
	/// LOADING to LOSE have the same numbers as the nShot phases that draw, WinDisplay and
	/// LoseDisplay write as literals: 0 start, 1 start motion, 2 battle, 3 win, 4 loss.
	/// </summary>
	public const int LOADING = 0;
	public const int READYGO = 1;
	public const int INBATTLE = 2;
	public const int CLEAR = 3;
	public const int LOSE = 4;

	//0 : my
	//1 : card
	//2 : other
	public const int DF_MY_RING = 0;
	public const int DF_CARD_DECK = 1;
	public const int DF_COM_RING = 2;
	public const int DF_PUSH_XPOS = 120;
	public const int DF_PUSH_YPOS = 370;

	/// <summary>
	/// One flag per stone kind 0 to 2, set when a cast skill's getStoneKind names that kind. The
	/// flags are reset at each battle start in draw and read by WinDisplay, which awards
	/// ALLSTONE_USE_WIN only when all three are set.
	/// </summary>
	public bool[] m_bStoneUse = new bool[3];

	public int nTest = 0;
	public int nAC3Level;
	public int nAC4Level;
	public int RandomSeed;
	public static int nRoomBetting;
	public int nTestCount;

	/// <summary>
	/// Set when the start motion ends in draw and cleared by OnStartCardPosition each round.
	/// procBtnNotification ignores the back button (999) until it is set.
	/// </summary>
	public bool m_bReadyGoComplete;
	/// <summary>
	/// Set when time runs out or when a RESULT_POPUP arrives with nParam2 1. While it is set, the
	/// late-win trophy and the castle-destroy count are skipped, and SendResult and SendOtherResult
	/// send 1 as nParam2.
	/// </summary>
	public bool bTimeOutOver;
	protected MSFont fontReceiving;
	public bool m_bWaitText;
	/// <summary>
	/// Guards result handling so each round ends only once. While it is set, HAND_CARD_TOUCH,
	/// DECK_CARD and FLOOR_ADD_CARD messages are ignored.
	/// </summary>
	public bool m_bResultPopup;
	public bool m_bGameInDisconnect;

	//Network
	//------------------
	class VoiceMessage {
		public int idFrom;
		public byte[] pcm;
	};

	/// <summary>
	/// Screen positions of the three equipment item slots. OnStartCardPosition builds pEquipRect
	/// from them as 63-pixel squares shifted 5 pixels up and left, and drawItemView draws the slot
	/// images here.
	/// </summary>
	public int[] nEquipXpos = new int[3] {826, 892, 956};
	public int[] nEquipYpos = new int[3] {542, 542, 542};
	public RECT[] pEquipRect = new RECT[3];

	public bool[] m_bEquipPress = new bool[3];
	/// <summary>
	/// Owned count of the item in each equipment slot, or -1 for an empty slot. drawItemView shows
	/// only counts that are not negative.
	/// </summary>
	public int[] nIconCount = new int[3] {0, 0, 0};
	/// <summary>
	/// Only index 2 is read, for the back button placed in prepare.
	/// </summary>
	public int[] nMainMenuXpos = new int[3] {470, 724, 950};
	public int[] nMainMenuYpos = new int[3] {30, 484, 6};

	//1024x600
	public int[] nTrophyXpos = new int[9] {330, 410, 590, 500, 365, 250, 165, 250, 155};
	/// <summary>
	/// Paired with nTrophyXpos, this gives the draw position of each of the nine opponent trophy
	/// images built by SetTrophyInfo.
	/// </summary>
	public int[] nTrophyYpos = new int[9] {80, 60, 70, 120, 180, 155, 175, 250, 290};
	//----------------

	public Image2D[] imgTrophy = new Image2D[9];

	/// <summary>
	/// getAutoCastSkill tries these offsets in order when looking for a spot where a structure
	/// skill (type 1) can be cast. The first offset that works is stored in castOffset.
	/// </summary>
	int[] castOffsetCheck = new int[] {130, 150, 170, 190, 210};

	int nLastTurn = int.MaxValue;	//턴종료 시간(초)
	public int[] nPlayerIDXpos = new int[2] {376, 536};
	public int[] nPlayerIDYpos = new int[2] {556, 14};
	public int[] nPlayerLevelXpos = new int[2] {242, 410};
	public int[] nPlayerLevelYpos = new int[2] {556, 14};

	/// <summary>
	/// Index 0 and 1 are the two card players, created in prepare with the room-master flag.
	/// GetPlayerMyIndex and GetPlayerOtherIndex map the local and remote sides onto them.
	/// </summary>
	public Player2[] m_pPlayer = new Player2[2];
	/// <summary>
	/// Row 0 and row 1 of this table and of the card position tables below are swapped once by
	/// OnStartCardPosition, on a non-master's first entry.
	/// </summary>
	public int[] nCardShowYpos = new int[2] {-131, 731};
	public int[,] nCardXpos = new int[2, 4] {{308, 418, 528, 638},
											{308, 418, 528, 638}};

	public int[,] nCardYpos = new int[2, 4] {{450, 450, 450, 450},
											 {20, 20, 20, 20}};
	
	public int[] nCenterCardXpos = new int[2] {368, 588};
	public int[] nCenterCardYpos = new int[2] {240, 240};
	public bool bAniPlay = true;

	EffectParticle[] ShowCard = new EffectParticle[2];
	public bool[] bShowCardAni = new bool[2];
	EffectParticle[] ShowXCard = new EffectParticle[2];
	public bool[] bShowXCardAni = new bool[2];
	EffectParticle[] DeckCard = new EffectParticle[2];
	public bool[] bDeckCardAni = new bool[2];
	/// <summary>
	/// Shuffle fills this with 52 distinct values: an order of 1 to 26 followed by an order of 27
	/// to 52.
	/// </summary>
	public List<int> arrayCard = new List<int>();
	
	MSFont[] idFont = new MSFont[2];
	public Image2D[] imgLevelIcon = new Image2D[2];

	/// <summary>
	/// True on the client whose RID is not the smaller of the two. That client picks the shuffle
	/// seed, sends CARD_SHUFFLE, completes rematches and decides the winner on a network timeout.
	/// </summary>
	public bool m_bRoomMaster;
	/// <summary>
	/// The smaller of the two RIDs in network play, or p1's RID in AI mode.
	/// </summary>
	public int nMiniRID = 0;		//미니 ID

	Image2D[] imgEquipItem = new Image2D[3];
	/// <summary>
	/// These statics are read by the constructor, so p1 and p2 must be assigned before a
	/// CtrlNetworkGame is built.
	/// </summary>
	public static player p1;
	public static player p2;
	public static player pOther;
	public float fNowTime;
	public bool m_bNetworkExceptionCheck;

	/// <summary>
	/// Trace: with p1.RID 7, p2.RID 3 and my RID 7, nMiniRID is 3 and nOtherID starts as p2's 3.
	/// With my RID 3, nOtherID is p1's 7 and the client is not room master. In AI mode nMiniRID is
	/// p1's RID, so the client becomes master only when it is not p1.
	/// </summary>
	public CtrlNetworkGame()
	{
		m_bReadyGoComplete = false;

		m_bWaitText 	= false;
		m_bRoomMaster	= false;
		nMiniRID= 0;

		m_bGameInDisconnect = false;
		nTest = 0;

		m_bOpenShowCard = false;
		InitHanCardTouchLock();

		if (DataInfo.getInstance.IsAiMode()) {
			nMiniRID = p1.RID;
			nOtherID = p1.RID;
		}else {
			if (p1.RID > p2.RID) {
				nMiniRID = p2.RID;
			}else {
				nMiniRID = p1.RID;
			}

			if (MainApp.my.RID != p1.RID) {
				nOtherID = p1.RID;
			}else {
				nOtherID = p2.RID;
			}
		}

		// The client holding the larger RID becomes room master and takes the smaller RID as its
		// opponent. With the trace above, my RID 7 against nMiniRID 3 makes this client master
		// with nOtherID 3.
		if(MainApp.my.RID != nMiniRID) {
			m_bRoomMaster = true;
			nOtherID = nMiniRID;
		}
	}

	public static RECT pMyGameEquikSkillRect = new RECT();

	private void InitHanCardTouchLock()
	{
		m_bHandCardTouch_Lock = false;
	}
	/// <summary>
	/// Taken while a card message is handled or a result shows. InitHanCardTouchLock clears it
	/// again, as ReadySend, ReGameSend, ReStartGame and OnHandCardTouch's early exits do.
	/// </summary>
	public void SetHandCardTouchLock()
	{
		m_bHandCardTouch_Lock = true;
	}

	public bool m_bHandCardTouch_Lock = false;
	public bool IsHandCardLock()
	{
		m_bHandCardTouch_Lock = false;
		return m_bHandCardTouch_Lock;
	}

	public static bool bInitNewCheck = false;

	//Game Battle Stage

	public static Image2D img 	= null;
	public Image2D imgSecond	;
	public Image2D imgTimeBox;

	public int m_nDragIconAddXpos = 0;
	public int m_nDragIconAddYpos = 0;
	public int m_nPressXpos = 0;
	public int m_nPressYpos = 0;
	public int nSelectSkillIndex = 0;

	public Image2D mySkillbar;
	public Image2D imgBg		= null;
	public Image2D imgSlush;

	//Battle
	public Stage stage = null;
	public Motion mmr=null;

	public int nShot = 0;

	/// <summary>
	/// Holds the player's current lane, offset and side selection and the price collected from
	/// stones. It is recreated every round in OnStartCardPosition, and the price is paid out by
	/// WinDisplay or LoseDisplay.
	/// </summary>
	public SelectLaneInfo pSelectLaneInfo = null;

	int idxInfoSkill = 0;
	int skillNameLen = 0;

	int clearValue = 0;
	Skill dragSkill = null;

	/// <summary>
	/// The pending cast: a skill index, or DEFAULT when nothing waits. casting or autocasting sets
	/// it, and cast fires it and clears it.
	/// </summary>
	int castSkill = 0;
	int castLane = 0;
	int castOffset = 0;
	/// <summary>
	/// Static, so every instance shares the started or stopped state. RE_GAME_REQUST is honoured
	/// only while it is false, and the result paths and QUIT set it to false.
	/// </summary>
	public static bool m_bGameStart = false;
	public static bool m_bOpenShowCard = false;

	public static PLAYER_TYPE player1 = PLAYER_TYPE.LOCAL;
	public static PLAYER_TYPE player2 = PLAYER_TYPE.LOCAL;
	int castSide = 0;
	public int nOtherID;
	int cnt = 0;

	bool IsConnected() {
		return player1 == PLAYER_TYPE.LOCAL && player2 == PLAYER_TYPE.REMOTE ||
				player2 == PLAYER_TYPE.LOCAL && player1 == PLAYER_TYPE.REMOTE;
	}

	int nAnnoying = 0;
	float tmInformTimer;
	/// <summary>
	/// Decremented on every LEFTTIME message in OnNetMessage.
	/// </summary>
	int nPingLever = 0;
	
	/// <summary>
	/// Destroys the start or result motion if one exists. Calling it again does nothing because the
	/// field is nulled.
	/// </summary>
	public void  DestroyMMR()
	{
		if (mmr != null) { mmr.destroy(); mmr = null; }
	}

	void  ReportGameResult( bool bPlayer1Win, QUIT_TYPE type = QUIT_TYPE.NO_DIALOG )
	{
	}

	/// <summary>
	/// Acts only outside AI mode. A GIVEUP reports player 1 as the winner exactly when the
	/// quitter's RID is not p1's. DICONNECT is matched but does nothing here.
	/// </summary>
	public void OnOpponentQuit( int RID, QUIT_TYPE nAction )
	{
		if ( DataInfo.getInstance.IsAiMode() == false )
		{
			switch ( nAction )
			{
				case QUIT_TYPE.GIVEUP:		//포기로 승패 결정.
				{
					ReportGameResult( RID != p1.RID, nAction );
					break;
				}

				case QUIT_TYPE.DICONNECT:	//상대방 접속끊김.
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sends QUIT with this client's RID and action 0, which is GIVEUP's value, only when the
	/// connection is up. The overload below sends the given action without checking the connection.
	/// </summary>
	public void QuitGame()
	{
		if ( DataInfo.getInstance.IsAiMode() == false ) // ai 모드가 아니면
		{
			if ( MainApp.net.isConnected() )
			{
				MainApp.net.Talk( (int)MSG_TYPE.QUIT, MainApp.my.RID, 0, 0, true );
			}
		}
	}

	public void  QuitGame(QUIT_TYPE nAction)
	{
		if ( DataInfo.getInstance.IsAiMode() == false )
		{
			MainApp.net.Talk( (int)MSG_TYPE.QUIT, MainApp.my.RID, (int)nAction, 0, true );
		}
	}

	/// <summary>
	/// Handles one queued notify. nParam1 usually carries the sender's RID, so each case branches
	/// on whether the message came from this client or from the opponent. A NullReferenceException
	/// anywhere in a case is caught and the message is dropped, so NetCheck keeps draining the
	/// queue. One example is a creature message arriving before OnStartCardPosition has created
	/// stage.
	/// </summary>
	public void OnNetMessage(csNetwork.typeNotify r) {
		Creature c = null;

		try{
			switch ((MSG_TYPE)r.nNotifyType)
			{
				// Both branches do the same work. The creature with id nParam2 stops its pending
				// move, CheckPos is applied with nParam3 and the mob list is redrawn.
				case MSG_TYPE.CREATRUE_POS_MOVE:
				{
					c = stage.mobList.getMobID(r.nParam2);

					
					if(MainApp.my.RID != r.nParam1) {
						if(c != null) {
							c.SetChangeMove(false);
							c.CheckPos(r.nParam3);
							if(stage != null) {
								stage.mobList.draw();
							}
						}
					}else {
						if(c != null) {
							c.SetChangeMove(false);
							c.CheckPos(r.nParam3);
							if(stage != null) {
								stage.mobList.draw();
							}
						}
					}
					break;
				}
				// Both branches first clear the creature's pending wall attack. An opponent
				// message then applies CheckWall to the ENEMY side and this client's own message
				// to the PLAYER side, both with nParam3.
				case MSG_TYPE.ATTCK_WALL:
				{
					c = stage.mobList.getMobID(r.nParam2);

					if(MainApp.my.RID != r.nParam1) {
						if(c != null) {
							c.SetAttackWall(false);
							c.CheckWall(Creature.ENEMY, r.nParam3);
						}
					}else {
						if(c != null) {
							c.SetAttackWall(false);
							c.CheckWall(Creature.PLAYER, r.nParam3);
						}
					}
					break;
				}

				// Counts READY_GO from both clients. The opponent's message carries its trophy
				// bytes in nTrophy, which replace the enemy trophy state and rebuild the trophy
				// images. At the second message the count resets and nShot moves from -1 to 0, so
				// the next draw starts the battle.
				case MSG_TYPE.READY_GO:
				{
					PacketSyncInfo.getInstance.IncrementReadyGoCount();
					if(MainApp.my.RID != r.nParam1) {
						TrophyInfo.getInstance.InitEnemyComplete();
	
						TrophyInfo.getInstance.setEnemyComplete(r.nTrophy);

						SetTrophyInfo();
					}

					if(PacketSyncInfo.getInstance.getReadyGoCount() == 2) {
						PacketSyncInfo.getInstance.InitReadyGoCount();
						nShot = 0;
					}
					break;
				}
				// Both branches set the creature's network state to nParam3.
				case MSG_TYPE.CREATURE_CHANGE:
				{
					c = stage.mobList.getMobID(r.nParam2);

					if(MainApp.my.RID != r.nParam1) {
						if(c != null) {
							c.setNetState(r.nParam3);
						}
					}else {
						if(c != null) {
							c.setNetState(r.nParam3);
						}
					}
					break;
				}

				////////////////////////////////////////////
				case MSG_TYPE.SKILL_ACTIVE:
				{
					// An opponent cast goes to stage.ai with nParam2 to nParam4. This client's own
					// cast is applied only here, not when cast() sends it. The skill index must be
					// 0 to 6, and the in-flight flag set by cast() is cleared first so another
					// cast can be sent. On success the same counters as an AI-mode cast are
					// updated, then the stones are spent and castSkill returns to DEFAULT.
					if(MainApp.my.RID != r.nParam1) {
						stage.ai.castSkill(r.nParam2, r.nParam3, r.nParam4);
					}else {
						if (r.nParam2 < 0 || r.nParam2 >= 7) {
							PacketSyncInfo.getInstance.SetActiveSkill(false);
							break;
						}
						castSkill = r.nParam2;
						PacketSyncInfo.getInstance.SetActiveSkill(false);

						if (DataInfo.getInstance.mySkill.skill[castSkill].castSkill(stage, Creature.PLAYER, 	r.nParam3, r.nParam4, r.nParam5)) {
							// Skill indexes 0, 1 and 2 feed the goblin counter only when nAC3Level
							// equals that index. Indexes 3, 4 and 6 feed the thunderbolt counter
							// when nAC4Level is 0, 1 or 2 respectively. For example, index 4
							// counts with nAC4Level 1 but not with level 0.
							if(DataInfo.getInstance.mySkill.skill[castSkill].index == 0) {
								if(nAC3Level == 0) {
									puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
								}
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 1) {
								if(nAC3Level == 1) {
									puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
								}
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 2) {
								if(nAC3Level == 2) {
									puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
								}
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 3) {
								if(nAC4Level == 0) {
									puzzleInfo.getInstance.IncrementThunderBolt();
								}
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 4) {
								if(nAC4Level == 1) {
									puzzleInfo.getInstance.IncrementThunderBolt();
								}
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 6) {
								if(nAC4Level == 2) {
									puzzleInfo.getInstance.IncrementThunderBolt();
								}
							}

							DataInfo.getInstance.mySkill.skill[castSkill].m_bUse = true;
							if(DataInfo.getInstance.mySkill.skill[castSkill].type == 1){
								puzzleInfo.getInstance.IncrementStructureCreateCount();	
							}else if(DataInfo.getInstance.mySkill.skill[castSkill].type == 0){
								TrophyInfo.getInstance.IncrementUnitCreateCount();	
							}

							if(DataInfo.getInstance.mySkill.skill[castSkill].getStoneKind() >= 0) {
								m_bStoneUse[DataInfo.getInstance.mySkill.skill[castSkill].getStoneKind()] = true;
							}

							DataInfo.getInstance.mySkill.skill[castSkill].spendStone(stage.playerStone);
							castSkill = DEFAULT;
						}
					}
					break;
				}
				//////////////////////////////////////////////
				case MSG_TYPE.READY:
				{
					// READY carries the sender's structure kind and HP, and for the opponent also
					// its equipment bytes. Once two READY messages are counted before any shuffle,
					// the room master picks RandomSeed and sends it as CARD_SHUFFLE (literal type
					// 1), so both clients build the Stage from the same seed.
					if(MainApp.my.RID != r.nParam1) {
						StageInfo.getInstance.SetOtherStructrueKind(r.nParam2);
						StageInfo.getInstance.SetOtherHP(r.nParam3);
						StageInfo.getInstance.setOtherEquipByteArrage(r.nItem);
					}else {
						StageInfo.getInstance.SetMyStructrueKind(r.nParam2);
						StageInfo.getInstance.SetMyHP(r.nParam3);
					}

					if(!PacketSyncInfo.getInstance.IsShffleSend()) {
						PacketSyncInfo.getInstance.IncrementReadyCount();


						if(m_bRoomMaster && PacketSyncInfo.getInstance.getReadyCount() == 2 && PacketSyncInfo.getInstance.IsShffleSend() == false) {
							RandomSeed = MathEx.rand(0, 4);

							if(DataInfo.getInstance.IsAiMode()==false) {
								MainApp.net.Talk(1, RandomSeed, 0, 0, true);
							}
						}
					}
					break;
				}
				
				// Runs only while no game is running. A request from the opponent moves a client
				// still on scene 1 to scene 5678, unless this is the master holding both requests.
				// The master, once it has counted two requests, resets the count and calls
				// FindReMatch.
				case MSG_TYPE.RE_GAME_REQUST:
				{
					if(m_bGameStart == false) {
						PacketSyncInfo.getInstance.IncrementRequestCount();
						if(MainApp.my.RID != r.nParam1) {
							if(!(m_bRoomMaster && PacketSyncInfo.getInstance.getRequestCount() == 2)) {
								if(MainApp.getInstance.nScene == 1 && m_bGameStart == false) {
									MainApp.getInstance.nScene = 5678;
								}
							}
						}

						if(m_bRoomMaster && PacketSyncInfo.getInstance.getRequestCount() == 2) {
							PacketSyncInfo.getInstance.InitRequestCount();
							
							MainApp.getInstance.FindReMatch();
						}
					}

					break;
				}

				// Rematch handshake. When two RE_READY messages are counted before a shuffle, the
				// master sends CARD_SHUFFLE with the stored RandomSeed and nParam2 1, which marks
				// a rematch. A non-master that reaches two on the opponent's message answers with
				// its own RE_READY through ReadySend.
				case MSG_TYPE.RE_READY:
				{
					if(PacketSyncInfo.getInstance.IsShffleSend() == false) {
						PacketSyncInfo.getInstance.IncrementReadyCount();

						if(m_bRoomMaster && PacketSyncInfo.getInstance.getReadyCount() == 2 && PacketSyncInfo.getInstance.IsShffleSend() == false) {
							MainApp.net.Talk((int)MSG_TYPE.CARD_SHUFFLE, RandomSeed, 1, 0, true);
							PacketSyncInfo.getInstance.InitShowOpenTime();
							PacketSyncInfo.getInstance.InitReadyCount();
						} else if (PacketSyncInfo.getInstance.getReadyCount() == 2 && PacketSyncInfo.getInstance.IsShffleSend() == false && MainApp.my.RID != r.nParam1) {
							ReadySend();
						}
					}
					break;
				}

				// Handled once per round, because the shuffle flag blocks repeats until a result
				// clears it. nParam1 is the seed. nParam2 1, sent by the RE_READY path, runs
				// OnStartCardPosition with bFirstEnter false, which rebuilds the stage and does
				// not swap the card layout again.
				case MSG_TYPE.CARD_SHUFFLE:
				{
					if(PacketSyncInfo.getInstance.IsShffleSend() == false) {
						PacketSyncInfo.getInstance.SetShffle(true);

						m_bResultPopup = false;
						bool bFirstEnter = true;

						if(r.nParam2 == 1) {
							bFirstEnter = false;
						}

						PacketSyncInfo.getInstance.InitShowOpenTime();
						PacketSyncInfo.getInstance.InitReadyCount();
						OnStartCardPosition(r.nParam1, bFirstEnter);
					}
					break;
				}

				// Ignored once a result shows. Otherwise the lock is taken before the touch on
				// slot nParam1 for player nParam2 is handled.
				case MSG_TYPE.HAND_CARD_TOUCH:
				{
					if (m_bResultPopup == false) {
						SetHandCardTouchLock();
						OnHandCardTouch(r.nParam1, r.nParam2);
					}
					break;
				}

				// nParam1 is the player index, as BringDeckCard sends it. The draw is taken only
				// for index 0 or 1, when that player still has closed cards and fewer than four
				// open ones, and when no result shows.
				case MSG_TYPE.DECK_CARD:
				{
					if (r.nParam1 == 0 || r.nParam1 == 1) {
						if (m_pPlayer[r.nParam1] != null) {
							
							if(m_pPlayer[r.nParam1].m_pCloseCard.Count > 0 && m_pPlayer[r.nParam1].GetOpenCardCount()<4) {
								if(m_bResultPopup == false){
									SetHandCardTouchLock();
									OnDeckCard(r.nParam1);
								}
							}
						}
					}
					break;
				}
		
				// Every second FLOOR_ADD_CARD takes the hand card lock. The counter returns to 0
				// at two and in CardInfoInit.
				case MSG_TYPE.FLOOR_ADD_CARD:
				{
					if(m_bResultPopup == false) {
						nFloorCheckCount++;
						if(nFloorCheckCount == 2) {
							nFloorCheckCount = 0;
							SetHandCardTouchLock();
						}
					}
					break;
				}

				// Ends the round once, because m_bResultPopup blocks a second result. nParam1 is
				// the winner's RID, and nParam2 1 marks a timeout. The stage is paused and the
				// motion dropped before OnResultPopup shows the win or loss. Clearing the shuffle
				// flag lets the next CARD_SHUFFLE start a new round.
				case MSG_TYPE.RESULT_POPUP:
				{
					if(m_bResultPopup == false) {
						MainApp.getInstance.InitNetMsgs();

						PacketSyncInfo.getInstance.SetShffle(false);
						if(stage != null) {
							stage.pause();
						}

						if( mmr != null )
						{
							mmr.destroy();
							mmr = null;
						}
						m_bResultPopup = true;

						if(r.nParam2 == 1) {
							//타임아웃.
							bTimeOutOver = true;
						}

						m_bGameStart = false;

						OnResultPopup(r.nParam1);
						SetHandCardTouchLock();
						PacketSyncInfo.getInstance.SetWinID(r.nParam1);

						MainApp.getInstance.InitNetMsgs();
					}
					break;
				}

				case MSG_TYPE.LEFTTIME:
				{
					nPingLever--;
					break;
				}

				// The disconnect notice is skipped after onPaint's seven-second watchdog has set
				// m_nTestCheckReady to 1, since that path has already opened its not-connected
				// question. In both cases the game is marked stopped.
				case MSG_TYPE.QUIT:
				{
					if (PacketSyncInfo.getInstance.m_nTestCheckReady != 1) {
						MainApp.getInstance.gameOtherDisconnect(m_bGameStart);
					}
					m_bGameStart = false;
					break;
				}
			}
		}catch(System.NullReferenceException){
		}
	}

	/// <summary>
	/// Reports with signs opposite to kikoGameResult. In network play it reports -1 when this
	/// client is p1 and 1 otherwise. In AI mode only the case where RID is p1's is reported, as an
	/// AI loss.
	/// </summary>
	public void kikoGameResult2(int RID) {
		if ( DataInfo.getInstance.IsAiMode() == false )
		{
			bool bP1Win = p1.RID == MainApp.my.RID ? true : false;
			MainApp.getInstance.UpdateGameResult(bP1Win ? -1:1);
		}else {
			bool bP1Win = p1.RID == RID ? true : false;
			int nResult = bP1Win ? -1:1 ;

			if(nResult == -1) {
				MainApp.getInstance.UpdateAILossGameResult();
			}
		}
	}

	/// <summary>
	/// In network play it reports 1 when RID is p1's and -1 otherwise. In AI mode the AI loss is
	/// reported only when this client is not p1.
	/// </summary>
	public void kikoGameResult(int RID) {
		if ( DataInfo.getInstance.IsAiMode() == false )
		{
			bool bP1Win = p1.RID == RID ? true : false;
			MainApp.getInstance.UpdateGameResult(bP1Win ? 1:-1);
		}else {
			bool bP1Win = p1.RID == MainApp.my.RID ? true : false;
			int nResult = bP1Win ? 1:-1 ;

			if(nResult == -1) {
				MainApp.getInstance.UpdateAILossGameResult();
			}
		}
	}

	/// <summary>
	/// Destroys every particle effect this scene owns and clears their animation flags. release
	/// calls it after the stage and players are gone.
	/// </summary>
	public void clearEffectAll() {
		for (int i = 0; i < 2; ++i) {
			if (m_pPlayer[i] != null) m_pPlayer[i].clearEffectAll();
			if (DeckCard[i] != null) { DeckCard[i].destroy(); DeckCard[i] = null; }
			if (ShowCard[i] != null) { bShowCardAni[i] = false; ShowCard[i].destroy(); ShowCard[i] = null; }
			if (ShowXCard[i] != null) { bShowXCardAni[i] = false; ShowXCard[i].destroy(); ShowXCard[i] = null; }
		}

		if (FloorCardMoveEff != null) { bFloorCardMoveAni = false; FloorCardMoveEff.destroy(); FloorCardMoveEff = null; }
		if (WinEff != null) { bWinAni = false; WinEff.destroy(); WinEff = null; }
		if (MissEff != null) { bMissAni = false; MissEff.destroy(); MissEff = null; }
		if (ReadyStartEff != null) { bReadyStartAni = false; ReadyStartEff.destroy(); ReadyStartEff = null; }
	}

	/// <summary>
	/// Returns 0 for the room master and in AI mode, and 1 for the non-master. GetPlayerOtherIndex
	/// returns the opposite value, so the two indexes always differ.
	/// </summary>
	public int GetPlayerMyIndex() {
		int nPlayerIndex = 0;

		if(DataInfo.getInstance.IsAiMode()==false) {
			if(m_bRoomMaster == false) {
				nPlayerIndex = 1;
			}
		}

		return nPlayerIndex;
	}

	public int GetPlayerOtherIndex() {
		int nPlayerIndex = 1;

		if(DataInfo.getInstance.IsAiMode()==false) {
			if(m_bRoomMaster == false) {
				nPlayerIndex = 0;
			}
		}

		return nPlayerIndex;
	}

	/// <summary>
	/// Resets card animation state for a new round. Returning nFloorCheckCount to 0 makes the
	/// FLOOR_ADD_CARD pairing start fresh.
	/// </summary>
	public void CardInfoInit() {
		StageAniTime = 0.0f;
		for(int i = 0; i < 2; i++) {
			bDeckCardAni[i] = false;
			bShowXCardAni[i] = false;
			bShowCardAni[i] = false;
		}
		m_bPushDraw = false;
		
		bFloorCardMoveAni = false;
		nFloorCheckCount = 0;
	}

	/// <summary>
	/// Declares this client the winner. With bAI false the result is applied locally at once, as on
	/// an AI-mode timeout. With bAI true in network play it only records the winner and sends
	/// RESULT_POPUP, with nParam2 1 on a timeout, and the popup appears when that message is
	/// handled. With bAI true in AI mode nothing happens. Calls made while a result shows are
	/// ignored.
	/// </summary>
	public void SendResult(bool bAI = true)
	{
		if(m_bResultPopup == false) {
			if(bAI == false){
				PacketSyncInfo.getInstance.SetShffle(false);
				m_bResultPopup = true;

				m_bGameStart = false;
				
				OnResultPopup(MainApp.my.RID);
				SetHandCardTouchLock();
				PacketSyncInfo.getInstance.SetWinID(MainApp.my.RID);
			}else if(DataInfo.getInstance.IsAiMode()==false) {
				PacketSyncInfo.getInstance.SetWinID(MainApp.my.RID);
				int nDraw = 0;
				if(bTimeOutOver) {
					nDraw = 1;
				}
				MainApp.net.Talk((int)MSG_TYPE.RESULT_POPUP, MainApp.my.RID, nDraw, 0, true);
			}
		}
	}

	/// <summary>
	/// Works like SendResult but names the opponent's PID as the winner. The literal 10 is
	/// RESULT_POPUP.
	/// </summary>
	public void SendOtherResult(bool bAI = true)
	{
		if(m_bResultPopup == false) {
			if(bAI == false){
				PacketSyncInfo.getInstance.SetShffle(false);
				m_bResultPopup = true;

				m_bGameStart = false;
				
				OnResultPopup(Convert.ToInt32(StageInfo.getInstance.getOtherPID()));
				SetHandCardTouchLock();
				PacketSyncInfo.getInstance.SetWinID(Convert.ToInt32(StageInfo.getInstance.getOtherPID()));
			}else if(DataInfo.getInstance.IsAiMode()==false) {
				PacketSyncInfo.getInstance.SetWinID(Convert.ToInt32(StageInfo.getInstance.getOtherPID()));
				int nDraw = 0;
				if(bTimeOutOver) {
					nDraw = 1;
				}
				MainApp.net.Talk(10, Convert.ToInt32(StageInfo.getInstance.getOtherPID()), nDraw, 0, true);
			}
		}
	}

	/// <summary>
	/// Seeding UnityEngine.Random makes the order depend only on nRandomSeed, so clients given the
	/// same seed get the same deck. Random.Range(int, int) excludes its upper bound. The first loop
	/// draws 0 to 25 and adds 1, giving 1 to 26; the second draws 26 to 51, giving 27 to 52. Values
	/// already present are redrawn, so each value appears once.
	/// </summary>
	public void Shuffle(int nRandomSeed) {
		arrayCard.Clear();

		int i = 0;
		int nCardMaxCount = 26;
		UnityEngine.Random.seed = nRandomSeed;
		while (i < nCardMaxCount) {
			int a = UnityEngine.Random.Range(0, nCardMaxCount);
			a += 1;
			if (!arrayCard.Contains(a)) {
				arrayCard.Add(a);
				i++;
			}
		}

		while (i < nCardMaxCount*2) {
			int a = UnityEngine.Random.Range(nCardMaxCount, nCardMaxCount*2);
			a += 1;
			if (!arrayCard.Contains(a)) {
				arrayCard.Add(a);
				i++;
			}
		}
	}

	/// <summary>
	/// Sets up the scene before the first frame. It creates both players, resets skill, drag and
	/// effect state and the local HP, and loads the HUD images and buttons. It then either starts
	/// an AI round at once through OnStartCardPosition or, in network play, shows the waiting text
	/// and sends READY. m_bNetworkExceptionCheck is cleared first, so onPaint's watchdog runs until
	/// OnStartCardPosition sets it.
	/// </summary>
	public override void prepare () {
		fNowTime = 0;
		m_bNetworkExceptionCheck = false;
		bInitNewCheck = false;
		m_bReadyGoComplete = false;

		bReadyStartAni = false;
		bWinAni = false;
		bMissAni = false;

		NowTime = 0.0f;
		bAniPlay = true;

		this.setBounds(0, 0, GameManager.ASW, GameManager.ASH);

		if( Ctrl.theSoundMgr != null )
		{
			Ctrl.theSoundMgr.bgStop();
		}
		
		for (int i = 0; i < 2; ++i) {
			m_pPlayer[i] = new Player2(i, m_bRoomMaster);
		}
		
		CardInfoInit();

		for(int i = 0; i < 9; i++) {
			if(imgTrophy[i] != null) {
				imgTrophy[i].destroy();
				imgTrophy[i] = null;
			}else {
				imgTrophy[i] = null;
			}
		}

		DataInfo.getInstance.setMySkillListPos(2);
		DataInfo.getInstance.mySkill = new CtrlSkillList(false);

		// AI mode has no handshake. This client picks its own seed and starts the round directly
		// with bFirstEnter false, so the card layout is never swapped.
		if(DataInfo.getInstance.IsAiMode()) {
			if(PacketSyncInfo.getInstance.IsShffleSend() == false) {
				PacketSyncInfo.getInstance.SetShffle(true);

				m_bResultPopup = false;
				bool bFirstEnter = false;

				RandomSeed = MathEx.rand(0, 4);

				PacketSyncInfo.getInstance.InitShowOpenTime();
				PacketSyncInfo.getInstance.InitReadyCount();
				OnStartCardPosition(RandomSeed, bFirstEnter);
			}
		}

		//HP
		int myStackHP = def.nCharacterHP[DataInfo.getInstance.getStructureType()];
		// 별자리
		if(DataInfo.getInstance.getHaveSKill(7) >= 0) {
			// HP is the structure type's base plus 100 per level of owned skill 7, so a level of 2
			// adds 200. The else branch uses the base alone when that value is negative.
			playerInfo.getInstance.setHP(myStackHP + (100 * DataInfo.getInstance.getHaveSKill(7)));
		}else {
			playerInfo.getInstance.setHP(myStackHP);
		}

		// 장비 박스
		StageInfo.getInstance.MyEquipByteArrange();

		// AI mode needs no waiting text. In network play the READY sent by InitReadySend starts
		// the handshake in OnNetMessage.
		if(DataInfo.getInstance.IsAiMode()){
			PacketSyncInfo.getInstance.setNetworkComplete(true);
		}else {
			m_bWaitText = true;
			fontReceiving = new MSFont(def.getString(defText.Type.GAME_WATING));
			PacketSyncInfo.getInstance.setNetworkComplete(true);
			
			InitReadySend();
		}

		cnt = 0;

		// AI가 아니면 -1 로 시작한다..
		if(DataInfo.getInstance.IsAiMode() == false) {
			// Network rounds start at -1, so draw does not start the battle until two READY_GO
			// messages set nShot to 0. AI rounds start at 0.
			nShot = -1;
		}else {
			nShot = 0;
		}
		castSkill = DEFAULT;
		skillNameLen = 0;

		//드래그 좌표
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;

		DataInfo.getInstance.m_nDragMySkillXpos = 0;
		DataInfo.getInstance.m_nDragMySkillYpos = 0;

		m_nPressXpos = 0;
		m_nPressYpos = 0;
		nSelectSkillIndex = 0;

		DataInfo.getInstance.m_bMySkillDrag = false;
		DataInfo.getInstance.m_nMySkillDragIndex = -1;

		int nMainMenuIndex = 0;
		nMainMenuIndex = 2;
		// The back button's notify ID 999 becomes the next scene only after the start motion has
		// finished; see procBtnNotification.
		CtrlButton back = new CtrlButton(nMainMenuXpos[nMainMenuIndex], nMainMenuYpos[nMainMenuIndex],
			new Image2D(39, "back_btn", false));
		back.setZ(0);
		back.setNotify(new CtrlNotify(this, 999) );
		addChild(back);

		addAutoCastingBtn();

		imgSlush = new Image2D(30, "ui9", false);

		mySkillbar = new Image2D(38, "skill_popup_2", false);
		imgSecond = new Image2D(30, "ui15", false);
		imgTimeBox = new Image2D(30, "time_board", false);

		// This rectangle is static, so every instance shares it.
		pMyGameEquikSkillRect.x = nImageXpos[0];
		pMyGameEquikSkillRect.y = nImageYpos[0];
		pMyGameEquikSkillRect.w = (int)mySkillbar.getWidth();
		pMyGameEquikSkillRect.h = (int)mySkillbar.getHeight();

		TStoreInAppManager.Instance.GP_loadInsertAd();
	}

	public int[] nImageXpos = new int[2] {-10, 710};
	public int[] nImageYpos = new int[2] {30, 94};

	/// <summary>
	/// Re-reads the owned count for each equipped slot, with -1 where a slot holds no item.
	/// onReleased calls it after an item is used.
	/// </summary>
	public void CalculateItem() {
		int i = 0;
		int j=0;
		for (j = 0; j < 3; j++) {
			i = DataInfo.getInstance.getEquipItem(j);
			if(i >= 0) {
				nIconCount[j] = DataInfo.getInstance.getHaveItem(i);
			}else {
				nIconCount[j] = -1;
			}
		}
	}

	/// <summary>
	/// Draws the current HP hp0, clamped to 0 for display, and the maximum hp1. The local bar sits
	/// 460 pixels right of x and uses number style 9; the opponent's sits 140 pixels right, behind
	/// the slash image, with style 8.
	/// </summary>
	public void drawHP(int hp0, int hp1, int x, int y, bool bMyHP) {
		int nFontPosX = 0;
		if(hp0 < 1000) {
			nFontPosX = 0;
		}

		if(bMyHP) {
			x = x+460;
			pSelectLaneInfo.imgUI[9].draw(x + 4, y + 40);
			DataInfo.getInstance.getNumber(2, 9).draw(hp1, (x + 16) + 8, (y + 40), 0);
			if(hp0 < 0){
				hp0 = 0;
			}
			DataInfo.getInstance.getNumber(3, 9).draw(hp0, x+nFontPosX, (y - 6) + 30, exPlane.Anchor.TopRight);
		}else {
			x = x+140;
			imgSlush.draw(x + 4, y + 2);
			DataInfo.getInstance.getNumber(2, 8).draw(hp1, x + 24, y + 2, 0);
			if(hp0 < 0){
				hp0 = 0;
			}
			DataInfo.getInstance.getNumber(3, 8).draw(hp0, x+nFontPosX, y - 14, exPlane.Anchor.TopRight);
		}
	}

	/// <summary>
	/// Restarts an AI round with the RandomSeed of the previous one and skips the handshake. The
	/// shuffle flag keeps it from running twice in one round.
	/// </summary>
	public void ReAiMode() {
		if(DataInfo.getInstance.IsAiMode()) {
			if(PacketSyncInfo.getInstance.IsShffleSend() == false) {
				PacketSyncInfo.getInstance.SetShffle(true);
				m_bResultPopup = false;
				bool bFirstEnter = false;

				PacketSyncInfo.getInstance.InitShowOpenTime();
				PacketSyncInfo.getInstance.InitReadyCount();
				OnStartCardPosition(RandomSeed, bFirstEnter);
				PacketSyncInfo.getInstance.setNetworkComplete(true);
			}
		}
	}

	/// <summary>
	/// Sends READY with this client's RID, structure type, HP and equipment bytes. It does nothing
	/// in AI mode or when there is no network object.
	/// </summary>
	public void InitReadySend() {
		if(DataInfo.getInstance.IsAiMode() == false && MainApp.net != null) {
			MainApp.net.TalkArray((int)MSG_TYPE.READY, MainApp.my.RID, DataInfo.getInstance.getStructureType(), playerInfo.getInstance.getHP(), 0, true, 21, StageInfo.getInstance.getMyEquipByteArray());
		}
	}

	/// <summary>
	/// Sends RE_GAME_REQUST (literal 12) when connected, after releasing the hand card lock.
	/// </summary>
	public void ReGameSend() {
		if(DataInfo.getInstance.IsAiMode()==false) {
			if(MainApp.net.isConnected()) {
				InitHanCardTouchLock();
				MainApp.net.Talk(12, MainApp.my.RID, 0, 0, true);
			}
		}
	}

	/// <summary>
	/// Sends the same payload as InitReadySend, but as RE_READY, which drives the rematch handshake
	/// in OnNetMessage.
	/// </summary>
	public void ReadySend() {
		if(DataInfo.getInstance.IsAiMode()==false) {
			InitHanCardTouchLock();
			if(MainApp.net != null) {
				MainApp.net.TalkArray((int)MSG_TYPE.RE_READY, MainApp.my.RID, DataInfo.getInstance.getStructureType(), playerInfo.getInstance.getHP(), 0, true, 21, StageInfo.getInstance.getMyEquipByteArray());
			}
		}
	}

	/// <summary>
	/// Builds or rebuilds a round from nRandomSeed. It resets round flags, swaps the card layout
	/// once for a non-master's first entry, creates the paused Stage, resets skills and HUD
	/// resources and switches to scene 1. It then either starts the battle (AI mode, nShot 0) or
	/// sends READY_GO and waits. Setting m_bNetworkExceptionCheck at the end stops onPaint's
	/// watchdog.
	/// </summary>
	public void OnStartCardPosition(int nRandomSeed, bool bFirstEnter = true) {
		DataInfo.getInstance.m_bAILossSend = false;

		DataInfo.getInstance.InitTutorialCount();

		m_bReadyGoComplete = false;
		bTimeOutOver = false;

		PacketSyncInfo.getInstance.SetActiveSkill(false);
		m_bOpenShowCard = false;
		m_bResultPopup = false;

		//첫 화면 뜰때 상대방에서 카드 정보를 보고 안헷갈리게 하는 코드
		if(m_bRoomMaster == false && bFirstEnter == true) {
			// The swap exchanges rows 0 and 1; for example nCardShowYpos {-131, 731} becomes {731,
			// -131} and the card rows at 450 and 20 trade places. A second swap would undo the
			// first, which is why rematches (bFirstEnter false) skip it.
			int nChangeValue = 0;
			nChangeValue = nCardShowYpos[0];
			nCardShowYpos[0] = nCardShowYpos[1];
			nCardShowYpos[1] = nChangeValue;

			for (int i = 0; i < 4; ++i) {
				nChangeValue = nCardXpos[0, i];
				nCardXpos[0, i] = nCardXpos[1, i];
				nCardXpos[1, i] = nChangeValue;

				nChangeValue = nCardYpos[0, i];
				nCardYpos[0, i] = nCardYpos[1, i];
				nCardYpos[1, i] = nChangeValue;
			}
		}

		// A rematch reuses this instance, so the previous stage is destroyed and the cast and drag
		// state is reset here. On first entry, prepare has already done this.
		if(bFirstEnter == false) {
			cnt = 0;

			if(stage != null) {
				stage.destory();
				stage = null;
			}

			castSkill = DEFAULT;
			skillNameLen = 0;

			//드래그 좌표
			m_nDragIconAddXpos = 0;
			m_nDragIconAddYpos = 0;

			DataInfo.getInstance.m_nDragMySkillXpos = 0;
			DataInfo.getInstance.m_nDragMySkillYpos = 0;

			m_nPressXpos = 0;
			m_nPressYpos = 0;
			nSelectSkillIndex = 0;

			DataInfo.getInstance.m_bMySkillDrag = false;
			DataInfo.getInstance.m_nMySkillDragIndex = -1;
		}

		int i1 = 0;
		m_bPushDraw = false;
		// The Stage is created only when absent: on first entry the field is still null, and on a
		// rematch it was just destroyed.
		if(stage == null) {
			stage = new Stage(nRandomSeed, m_bRoomMaster, false);
		}

		if(pSelectLaneInfo != null) {
			pSelectLaneInfo.destroy();
			pSelectLaneInfo = null;
		}

		if(pSelectLaneInfo == null) {
			pSelectLaneInfo = new SelectLaneInfo();
		}

		stage.scene			= pSelectLaneInfo;

		// The background is loaded once per instance from the first stage's background type, and
		// later rounds keep it.
		if(imgBg == null) {
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bg").Append(stage.getBgType());
			imgBg		= new Image2D(32, DataInfo.strImageNameBuilder.ToString(), false);

			// skill section
			DataInfo.getInstance.mySkill.setRect(20, 88, 90, GameManager.ASH - 100);
		}

		stage.myHP[0] = stage.myHP[1] = 15;

		idxInfoSkill = DEFAULT;
		stage.setEnemy(0);

		stage.enemyStone = stage.ai.stone;

		stage.isAutoGet = false;

		// Each of the seven skill slots is reset for the round, and any type 10 skill turns on
		// stage.isAutoGet.
		for(i1 = 0; i1 < 7; i1++) {
			if(DataInfo.getInstance.mySkill.skill[i1] != null) {
				DataInfo.getInstance.mySkill.skill[i1].InitStart();

				DataInfo.getInstance.mySkill.skill[i1].setTimer();

				DataInfo.getInstance.mySkill.InitCoolTime();

				//스토너 사용 체크
				DataInfo.getInstance.mySkill.skill[i1].m_bUse = false;
				
				if(DataInfo.getInstance.mySkill.skill[i1].type == 10) {
					stage.isAutoGet = true;
				}
			}
		}

		// Cached for the counters updated after each cast in OnNetMessage and in cast.
		nAC3Level = puzzleInfo.getInstance.getAcLevel(3);
		nAC4Level = puzzleInfo.getInstance.getAcLevel(4);

		// The stage stays paused until the start motion finishes in draw, which resumes it when
		// nShot moves from 1 to 2.
		stage.pause();

		DataInfo.getInstance.mySkill.isFocus = true;

		// The name fonts and level icons are created only while still null, so they persist across
		// rematches. The local name comes from getfbname when IsFbData is true, and from StageInfo
		// otherwise.
		if(idFont[0] == null) {
			if(PacketSyncInfo.getInstance.IsFbData() == true) {
				if(PacketSyncInfo.getInstance.getfbname() != string.Empty) {
					idFont[0] = new MSFont(PacketSyncInfo.getInstance.getfbname());
					idFont[0].setScale(new UnityEngine.Vector2(1.8f, 1.8f));
					idFont[0].setColor(0xFFFFFFFF);
				}	
			}else {
				if(StageInfo.getInstance.getMyID() != string.Empty) {
					idFont[0] = new MSFont(StageInfo.getInstance.getMyID());
					idFont[0].setScale(new UnityEngine.Vector2(1.8f, 1.8f));
					idFont[0].setColor(0xFFFFFFFF);
				}
			}
		}

		if(idFont[1] == null) {
			if(StageInfo.getInstance.getOtherID() != string.Empty) {
				idFont[1] = new MSFont(StageInfo.getInstance.getOtherID());
				idFont[1].setScale(new UnityEngine.Vector2(1.8f, 1.8f));
				idFont[1].setColor(0xFFFFFFFF);
			}
		}

		if ( imgLevelIcon[0] == null ) {
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getMyLevel(true));
			imgLevelIcon[0] = new Image2D( 39, DataInfo.strImageNameBuilder.ToString(), false);
		}

		if ( imgLevelIcon[1] == null ) {
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getOtherLevel(StageInfo.getInstance.getOtherRP(),true));
			imgLevelIcon[1] = new Image2D( 39, DataInfo.strImageNameBuilder.ToString(), false);
		}

		if(PacketSyncInfo.getInstance.IsFbData()==true) {
			if(PacketSyncInfo.getInstance.getfbname() != string.Empty && idFont[0] != null) {
				idFont[0].drawString(nPlayerIDXpos[0], nPlayerIDYpos[0], exPlane.Anchor.TopCenter).setZ(2f);
			}
		}else {
			if(StageInfo.getInstance.getMyID() != string.Empty && idFont[0] != null) {
				idFont[0].drawString(nPlayerIDXpos[0], nPlayerIDYpos[0], exPlane.Anchor.TopCenter).setZ(2f);
			}
		}

		if(StageInfo.getInstance.getOtherID() != string.Empty && idFont[1] != null) {
			idFont[1].drawString(nPlayerIDXpos[1], nPlayerIDYpos[1], exPlane.Anchor.TopCenter).setZ(0f);
		}

		// Enables the full onPaint path, which draws the level icons and calls draw.
		m_bCardDraw = true;
		PacketSyncInfo.getInstance.InitWaitTime();

		m_bWaitText = false;

		if ( MainApp.getInstance.nScene != 1 || MainApp.getInstance.nLastScene != 1 ) 
		{
			MainApp.getInstance.nScene 		= 1;
			MainApp.getInstance.nLastScene 	= 1;
		}

		// The slot images are rebuilt every round from the items equipped at that time.
		for(int i = 0; i < 3; i++) {
			if(imgEquipItem[i] != null) {
				imgEquipItem[i].destroy();
				imgEquipItem[i] = null;
			}
		}

		int nItemIndex = 0;
		for (int i = 0; i < 3; i++) {
			nItemIndex = DataInfo.getInstance.getEquipItem(i);

			if(nItemIndex >= 0) {
				if(imgEquipItem[i] == null) {
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("playItem").Append(nItemIndex);
					imgEquipItem[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
				}

				nIconCount[i] = DataInfo.getInstance.getHaveItem(nItemIndex);
			}else {
				nIconCount[i] = -1;
			}
		}

		// The rectangles are built once and reused, while the press flags are cleared every round.
		for(int i = 0; i < 3; i++) {
			if(pEquipRect[i] == null) {
				pEquipRect[i] = new RECT();
				pEquipRect[i].x = nEquipXpos[i] - 5;
				pEquipRect[i].y = nEquipYpos[i] - 5;
				pEquipRect[i].w = 63;
				pEquipRect[i].h = 63;
			}
			m_bEquipPress[i] = false;
		}

		// In AI mode the battle starts on the next draw. In network play READY_GO is sent, and
		// nShot waits at -1 for both clients' messages.
		if(DataInfo.getInstance.IsAiMode()) {
			nShot = 0;
		}else {
			SendLoadingShot();
		}

		m_bNetworkExceptionCheck = true;
	}

	/// <summary>
	/// Rebuilds all nine images from scratch and shows trophy i only when the opponent's completion
	/// value for it is 2.
	/// </summary>
	public void SetTrophyInfo() {
		for(int i = 0; i < 9; i++) {
			if(imgTrophy[i] != null) {
				imgTrophy[i].destroy();
				imgTrophy[i] = null;
			}
		}

		for(int i = 0; i < 9; i++) {
			if(TrophyInfo.getInstance.getEnemyComplete(i) == 2) {
				DataInfo.strImageNameClear();
				DataInfo.strImageNameBuilder.Append("trophy_").Append(i);
				imgTrophy[i] = new Image2D(41, DataInfo.strImageNameBuilder.ToString(), false);
				imgTrophy[i].setZ(148f);
			}
		}
	}

	/// <summary>
	/// Sends READY_GO (literal 6) with this client's RID and its trophy completion bytes, which the
	/// opponent uses to show this player's trophies.
	/// </summary>
	public void SendLoadingShot() {
		MainApp.net.TalkByteArray(6, MainApp.my.RID, 0, 0, true, 9, TrophyInfo.getInstance.getComplete2());
	}

	/// <summary>
	/// Passes the flag to both card players. StageAnidraw calls it with false when a start effect
	/// ends.
	/// </summary>
	public void  setBack( bool bBack2)
	{
		for ( int i = 0; i < 2; i++) {
			if ( m_pPlayer != null && m_pPlayer[i] != null ) { m_pPlayer[i].setBack(bBack2); }
		}
	}

	public void GameInMenuShow() {
		addChild(new CtrlGameInMenu(this));	
	}

	/// <summary>
	/// Prepares the card side for another round. The players are destroyed, card drawing is turned
	/// off so onPaint runs only the base paint, animation state is reset, and a fresh waiting text
	/// is shown in network play only.
	/// </summary>
	public void ReStartGame() {
		for (int i = 0; i < 2; ++i) {
			if (m_pPlayer[i] != null) {
				m_pPlayer[i].destroy();
				m_pPlayer[i] = null;
			}
		}

		m_bCardDraw = false;
		InitHanCardTouchLock();

		m_bPushDraw = false;
		CardInfoInit();

		//Font

		if(fontReceiving != null) {
			fontReceiving.destroy();
			fontReceiving = null;
		}

		fontReceiving = new MSFont(def.getString(defText.Type.GAME_WATING));

		if(DataInfo.getInstance.IsAiMode()) {
			m_bWaitText = false;
		}else {
			m_bWaitText = true;
		}
	}

	/// <summary>
	/// A one-shot check: it returns true once after m_bPushDraw was set, then clears the flag.
	/// </summary>
	public bool IsGameOverCheck() {
		if(m_bPushDraw) {
			m_bPushDraw = false;
			return true;
		}
		return false;
	}

	public void cardAniInit() {
		NowTime = 0.0f;
	}

	/// <summary>
	/// Releases everything the scene holds, including the shared skill list in DataInfo, the stage
	/// and the static img. It then clears the network-complete flag before the base release and
	/// child removal.
	/// </summary>
	public override void release() {
		int i = 0;
		for (i = 0; i < 3; ++i)
		{
			DataInfo.getInstance.destroyNumber(8, 20 + i);
		}

		for(i = 0; i < 3; i++) {
			if(imgEquipItem[i] != null) {
				imgEquipItem[i].destroy();
				imgEquipItem[i] = null;
			}
		}

		for(i = 0; i < 9; i++) {
			if(imgTrophy[i] != null) {
				imgTrophy[i].destroy();
				imgTrophy[i] = null;
			}
		}

		if(img != null) {
			img.destroy();
			img = null;
		}

		for ( i = 0; i < 2; i++ ) {
			if ( idFont[i] != null ) { idFont[i].destroy(); idFont[i] = null; }
		}

		for (i = 0; i < 2; ++i)
		{
			if ( imgLevelIcon[i] != null ) { imgLevelIcon[i].destroy(); imgLevelIcon[i] = null; }
		}

		for (i = 0; i < 2; ++i)
		{
			if (m_pPlayer[i] != null) {
				m_pPlayer[i].destroy();
				m_pPlayer[i] = null;
			}
		}

		if ( DataInfo.getInstance.mySkill != null ) { DataInfo.getInstance.mySkill.release(); DataInfo.getInstance.mySkill = null; }
		if ( imgSecond != null ) { imgSecond.destroy(); imgSecond = null; }
		if ( imgTimeBox != null ){ imgTimeBox.destroy(); imgTimeBox = null; }

		if(imgSlush != null) { imgSlush.destroy(); imgSlush = null;}

		if(mySkillbar != null) { mySkillbar.destroy(); mySkillbar = null; }
		if (imgBg != null) { imgBg.destroy(); imgBg = null; }

		if(stage != null) { stage.destory(); stage = null; }
		if(pSelectLaneInfo != null) { pSelectLaneInfo.destroy(); pSelectLaneInfo = null; }
		if(mmr != null) { mmr.destroy(); mmr = null; }

		if(fontReceiving != null) {
			fontReceiving.destroy();
		}
		fontReceiving = null;

		clearEffectAll();

		PacketSyncInfo.getInstance.setNetworkComplete(false);
		
		MainApp.getInstance.InitNetMsgs();

		base.release();
		removeAllChild();

		Graphics2D.release();
	}

	/// <summary>
	/// Removes both possible auto-cast buttons, then adds one whose image and notify ID (270 on,
	/// 271 off) match the current setting. procBtnNotification treats either ID as a toggle.
	/// </summary>
	public void addAutoCastingBtn() {
		if (getChildByID(270) != null) removeChild(getChildByID(270));
		if (getChildByID(271) != null) removeChild(getChildByID(271));

		if (DataInfo.getInstance.IsAutoCasting()) {
			CtrlButton autoBtn = new CtrlButton(840, 430, new Image2D(30, "Auto", false));
			autoBtn.setNotify(new CtrlNotify(this, 270), 270);
			addChild(autoBtn);
		} else {
			CtrlButton autoBtn = new CtrlButton(840, 430, new Image2D(30, "Auto_off", false));
			autoBtn.setNotify(new CtrlNotify(this, 271), 271);
			addChild(autoBtn);
		}
	}

	/// <summary>
	/// Acts only for the local player, and only while it has closed cards, fewer than four open
	/// cards and no result showing. In network play the draw is sent as DECK_CARD with the player
	/// index in nParam1 and applied when handled.
	/// </summary>
	public void BringDeckCard() {
		if (m_pPlayer[GetPlayerMyIndex()].m_pCloseCard.Count > 0 && m_pPlayer[GetPlayerMyIndex()].GetOpenCardCount() < 4 && m_bResultPopup == false) {
			if (DataInfo.getInstance.IsAiMode()) {
				OnDeckCard(GetPlayerMyIndex());
			}else {
				MainApp.net.Talk((int)MSG_TYPE.DECK_CARD, GetPlayerMyIndex(), MainApp.my.RID, 0, true);
			}
		}
	}

	/// <summary>
	/// Returns false as soon as either given card is one rank away from any open card of either
	/// player, and true when none is. Only values above 0 are checked. Example: cards 5 and 0
	/// against an open 6 return false, and the 0 is skipped.
	/// </summary>
	public bool IsCloseOpenCorrectCard(int nCloseCard1, int nCloseCard2) {
		bool b = false;

		int[] nOpenCard = new int[2];

		nOpenCard[0] = nCloseCard1;
		nOpenCard[1] = nCloseCard2;

		for(int i = 0; i < 2; i++) {
			for(int j = 0; j < 4; j++) {
				if(m_pPlayer[i].m_pOpenCard[j] != null) {
					for(int k = 0; k < 2; k++) {
						if(nOpenCard[k] > 0) {
							if (CheckCard(nOpenCard[k], m_pPlayer[i].m_pOpenCard[j].idx)) {
								return b;
							} 
						}
					}
				}
			}
		}

		b = true;
		return b;
	}

	/// <summary>
	/// Always checks player index 1.
	/// </summary>
	public bool IsComputerGameOver() {
		return m_pPlayer[1].IsGameOver();
	}

	/// <summary>
	/// Shows the local player's open cards. OpenCardShow does the same for any player and also
	/// updates the static m_bOpenShowCard.
	/// </summary>
	public void OpenCardRealShow() {
		for(int i =0; i < 4; i++) {
			if(m_pPlayer[GetPlayerMyIndex()] != null && m_pPlayer[GetPlayerMyIndex()].m_pOpenCard[i] != null) {
				m_pPlayer[GetPlayerMyIndex()].m_pOpenCard[i].SetBack(true);
			}
		}
	}

	public void OpenCardShow(int nPlayerIndex, bool bOpenCardShow) {
		if(bOpenCardShow) {
			m_bOpenShowCard = true;
			for(int i =0; i < 4; i++) {
				if(m_pPlayer[nPlayerIndex] != null && m_pPlayer[nPlayerIndex].m_pOpenCard[i] != null) {
					m_pPlayer[nPlayerIndex].m_pOpenCard[i].SetBack(true);
				}
			}
		}else {
			for(int i =0; i < 4; i++) {
				if(m_pPlayer[nPlayerIndex] != null && m_pPlayer[nPlayerIndex].m_pOpenCard[i] != null) {
					m_pPlayer[nPlayerIndex].m_pOpenCard[i].SetBack(false);
				}
			}
			m_bOpenShowCard = false;
		}
	}

	/// <summary>
	/// Awards win trophies, updates quest counters, pays the reward and then stops the stage.
	/// m_nLimitTime is the remaining time shown in draw, which starts at 150. A value of 110 or
	/// more counts as an early win; 10 or less counts as a late win, except after a timeout. The
	/// reward is the collected price plus 100 when there is no bet, or plus twice the bet. Because
	/// draw deducts the bet at the start, a bet of 50 costs 50 and returns 100 plus the price.
	/// </summary>
	public void WinDisplay() {
		if(m_nLimitTime >= 110) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.START_LIMIT_TIME_WIN, 1);
		}else if(m_nLimitTime <= 10) {
			if(!bTimeOutOver)
				TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.REMIND_TIME_WIN, 1);
		}

		if(stage != null) {
			if(stage.myHP[0] <= 10) {
				TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.HP_JUST_BEFORE_DEATH, 1);
			}
		}

		if(m_bStoneUse[0] && m_bStoneUse[1] && m_bStoneUse[2]) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.ALLSTONE_USE_WIN, 1);
		}

		if(TrophyInfo.getInstance.IsMagicDieComplete()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.MAGIC_USE_ENEMY_DIE, 1);
		}

		if(TrophyInfo.getInstance.IsUnitEnemyDieCount()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.UNIT_ENEMY_DEATH, 1);
		}

		if(TrophyInfo.getInstance.IsUnitNotCreate()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.UNIT_NO_CREATE_WIN, 1);
		}

		if(TrophyInfo.getInstance.IsUnitCreateCount()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.UNIT_LIMIT_WIN, 1);
		}

		// The unit create counter restarts unless quest 6 is already complete at the current
		// achievement level. It then gains one per skill used this round.
		if(!puzzleInfo.getInstance.IsQuestComplete(6, AchievementInfo.getInstance.pAchievement[6].getLevel())){
			puzzleInfo.getInstance.InitUnitCreateCount();
		}
		for(int i = 0; i < DataInfo.getInstance.mySkill.getUseCount(); i++) {
			puzzleInfo.getInstance.IncrementUnitCreateCount();
		}
		puzzleInfo.getInstance.IncrementWinCount();
		puzzleInfo.getInstance.IncrementSuccessiveWinCount();

		if(!bTimeOutOver) {
			puzzleInfo.getInstance.IncrementEnemyCastleDestroyCount();
		}

		// nShot 3 marks a win. From here draw skips the battle end checks, and a release after
		// motion frame 9 drops the motion.
		nShot = 3;
		if(pSelectLaneInfo != null) {
			int nAddPrice = 0;
			if(OptionInfo.getInstance.getBetting() == 0){
				nAddPrice = 100;
			}else {
				nAddPrice = OptionInfo.getInstance.getBetting() * 2;
			}

			DataInfo.getInstance.addElroro(pSelectLaneInfo.price + nAddPrice);
			pSelectLaneInfo.price = 0;
		}

		MainApp.getInstance.saveGameData();
		MainApp.getInstance.saveConfiguration();
		MainApp.getInstance.UpdateNetQuestInfo();

		
		// The stage is paused and emptied but kept. A rematch destroys it in OnStartCardPosition;
		// otherwise release does.
		stage.pause();
		stage.destroyMobAll();
		stage.destroyEffectAll();
		stage.StoneListDestroy();

		if(mmr != null) { mmr.destroy(); mmr = null; }

		stage.opponentState = 0;
		stage.playerState = 0;
		Ctrl.theSoundMgr.play(3);
	}

	/// <summary>
	/// The loss path resets the win streak and records the trophies that can still complete on a
	/// loss. It then stops the stage, sets nShot 4 and pays out only the collected price, with no
	/// bet returned.
	/// </summary>
	public void LoseDisplay() {
		if(!puzzleInfo.getInstance.IsQuestComplete(6, AchievementInfo.getInstance.pAchievement[6].getLevel())){
			puzzleInfo.getInstance.InitUnitCreateCount();
		}

		for(int i = 0; i < DataInfo.getInstance.mySkill.getUseCount(); i++) {
			puzzleInfo.getInstance.IncrementUnitCreateCount();
		}
		puzzleInfo.getInstance.InitSuccessiveWinCount();

		if(TrophyInfo.getInstance.IsMagicDieComplete()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.MAGIC_USE_ENEMY_DIE, 1);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.UpdateNetQuestInfo();
		}

		if(TrophyInfo.getInstance.IsUnitEnemyDieCount()) {
			TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.UNIT_ENEMY_DEATH, 1);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.UpdateNetQuestInfo();
		}

		stage.pause();
		stage.destroyMobAll();
		stage.destroyEffectAll();
		stage.StoneListDestroy();
		if(mmr != null  ) {
			mmr.destroy();
			mmr = null;
		}

		nShot = 4;

		stage.opponentState = 0;
		stage.playerState = 0;

		Ctrl.theSoundMgr.play(8);
		DataInfo.getInstance.addElroro(pSelectLaneInfo.price);
		MainApp.getInstance.saveConfiguration();
		pSelectLaneInfo.price = 0;
	}

	/// <summary>
	/// Compares remaining HP as a percentage of each side's maximum, counting negative HP as 0. It
	/// returns 1 when the local side is higher, 0 on a tie and 2 when the enemy is higher. Example:
	/// my 8 of 15 is 53.3 and the enemy's 5 of 10 is 50, so the result is 1.
	/// </summary>
	public int getDrawWinner() {
		int winner = 1;

		float myHp = 100;
		float enemyHp = 100;

		if(stage.enemyHP[0] < 0) {
			enemyHp = 0;
		}else {
			enemyHp = ((float)stage.enemyHP[0] / (float)stage.enemyHP[1]) * 100;
		}

		if(stage.myHP[0] < 0) {
			myHp = 0;
		}else {
			myHp = ((float)stage.myHP[0] / (float)stage.myHP[1]) * 100;
		}

		if(myHp == enemyHp) {
			winner = 0;
		}
		if(enemyHp > myHp) {
			winner = 2;
		}

		return winner;

	}
	
	/// <summary>
	/// A pressed slot is drawn at 1.2 scale, shifted 5 pixels up and left. Counts appear at the
	/// slot's lower right.
	/// </summary>
	public void drawItemView() {
		for(int i = 0; i < 3; i++) {
			if(imgEquipItem[i] != null) {
				if(m_bEquipPress[i]) {
					imgEquipItem[i].setScale(1.2f);
					imgEquipItem[i].draw(nEquipXpos[i] - 5, nEquipYpos[i] - 5);
				}else {
					imgEquipItem[i].setScale(1.0f);
					imgEquipItem[i].draw(nEquipXpos[i], nEquipYpos[i]);
				}
			}
			
			if(nIconCount[i] >= 0) {
				DataInfo.getInstance.getNumber(8, 20+i).draw(nIconCount[i], nEquipXpos[i] + 52, nEquipYpos[i] + 36, 0, exPlane.Anchor.TopRight);
			}
		}
	}

	public int nRemindTime = 0;
	public int nRemindSecond = 0;

	public int m_nLimitTime=0;
	/// <summary>
	/// Runs one battle frame. It first shows the time left and settles a timeout at zero. It then
	/// runs the nShot phases: 0 starts the round, 1 plays the start motion, and 2 is the battle.
	/// During battle, pending casts fire, stones are collected automatically when auto casting is
	/// on, and HP reaching zero ends the round.
	/// </summary>
	public void draw() {
		if(stage != null) {
			// The frame counter counts down from 1500 and is shown as nRemindTime plus one extra
			// digit. Example: frame 27 gives 1473; nRemindSecond is 1473 % 1000 = 473, then 473 %
			// 10 = 3, and nRemindTime becomes 147, so 147 and 3 are shown. At frame 0 the display
			// is 150 and 0.
			nRemindTime = 1500 - stage.playTimeTimer.getFrame();
			nRemindSecond = 0;

			if(nRemindTime>= 1000) {
				nRemindSecond = nRemindTime % 1000;
				if(nRemindSecond > 10) {
					nRemindSecond = nRemindSecond % 10;
				}
			}else if(nRemindTime >= 100) {
				nRemindSecond = nRemindTime % 100;
				if(nRemindSecond > 10) {
					nRemindSecond = nRemindSecond % 10;
				}
			}else if(nRemindTime >= 10) {
				nRemindSecond = nRemindTime % 10;
			}else {
				nRemindSecond = nRemindTime;
			}

			if(nRemindTime >= 10) {
				nRemindTime = nRemindTime/10;
			}else {
				// Below 10 both parts show 0, and this is where the timeout check below fires.
				nRemindTime = 0;
				if(nRemindTime <= 0) {

					nRemindSecond = 0;
				}
			}

			m_nLimitTime = nRemindTime;
			// Only the room master settles a network timeout. The higher HP percentage wins, and a
			// tie goes to the local side unless its RP is higher than the opponent's. The other
			// client waits for the master's RESULT_POPUP. In AI mode either role settles locally,
			// and a tie counts as a local win. bTimeOutOver keeps this from running twice.
			if(nRemindTime == 0 && stage != null) {
				if(m_bRoomMaster) {
					if(bTimeOutOver == false) {
						if(DataInfo.getInstance.IsAiMode()) {
							if(!bTimeOutOver) {
								bTimeOutOver = true;

								int nWinner = getDrawWinner();
								// 0은 무승부
								if(nWinner == 0) {
									SendResult(false);
								} else if(nWinner == 1) {
									SendResult(false);
								}else {
									SendOtherResult(false);
								}
							}
						} else {
							bTimeOutOver = true;
							
							int nWinner = getDrawWinner();
							// 0은 무승부
							if(nWinner == 0) {
								if ( DataInfo.getInstance.IsAiMode() )
								{
									SendResult(false);
								}else {
									if(StageInfo.getInstance.getMyRP() == StageInfo.getInstance.getOtherRP()) {
										SendResult(true);
									}else if(StageInfo.getInstance.getMyRP() < StageInfo.getInstance.getOtherRP()) {
										SendResult(true);
									}else{
										SendOtherResult(true);
									}
								}
							} else if(nWinner == 1) {
								SendResult(true);
							}else {
								SendOtherResult(true);
							}
						}
					}
				}else {
					//외부에서 들어옴
					if(DataInfo.getInstance.IsAiMode()) {
						if(!bTimeOutOver) {
							bTimeOutOver = true;

							int nWinner = getDrawWinner();
							// 0은 무승부
							if(nWinner == 0) {
								SendResult(false);
							} else if(nWinner == 1) {
								SendResult(false);
							}else {
								SendOtherResult(false);
							}
						}
					}
				}
			}

			int nCheck = 0;
			imgTimeBox.draw(134, 48);

			// Three layouts keep the number, the unit image and the extra digit aligned for
			// three-, two- and one-digit values.
			if(nRemindTime >= 100) {
				nCheck = DataInfo.getInstance.getNumber(10, 0).drawNumber(nRemindTime , 262, 102, true, 1, 0);
				imgSecond.draw(236 + nCheck, 112, exPlane.Anchor.TopRight);
				DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond, 230 + nCheck - 8, 102, true, 1, 0);
			}else if (nRemindTime >= 10) {
				nCheck = DataInfo.getInstance.getNumber(10, 0).drawNumber(nRemindTime , 240, 102, true, 1, 0);
				imgSecond.draw(246 + nCheck, 112, exPlane.Anchor.TopRight);
				DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond, 240 + nCheck - 8, 102, true, 1, 0);
			}else {
				nCheck = DataInfo.getInstance.getNumber(10, 0).drawNumber(nRemindTime , 226, 102, true, 1, 0);
				imgSecond.draw(256 + nCheck, 112, exPlane.Anchor.TopRight);
				DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond, 250 + nCheck - 8, 102, true, 1, 0);
			}
		}

		int i = 0;
		// Start of a round. The start motion is created and nShot becomes 1, the time shown resets
		// to 150, and trophy counters and stone-use flags are cleared. A positive bet is deducted,
		// and the multi-game trophy counter is advanced and saved while that trophy is still
		// incomplete.
		if(nShot == 0) {
			if( mmr != null ) {
				mmr.destroy(); mmr = null;
			}

			mmr = new Motion("eff/50", false);
			mmr.setFrame(0);
			nShot++;
			bReadyStartAni = false;

			Ctrl.theSoundMgr.play(9);
			m_nLimitTime = 150;

			TrophyInfo.getInstance.InitCount();
			for(int j = 0; j < 3; j++) {
				m_bStoneUse[j] = false;
			}

			if ( OptionInfo.getInstance.getBetting() > 0 )
			{
				int nUpdateElroro = OptionInfo.getInstance.getBetting() * -1;
				DataInfo.getInstance.addElroro( nUpdateElroro );
			}

			if(TrophyInfo.getInstance.getComplete(def.NETQUEST_TYPE.MULTI_GAME_COUNT) == 0) {
				if(TrophyInfo.getInstance.IncrementMultiGameCount()) {
					TrophyInfo.getInstance.setComplete(def.NETQUEST_TYPE.MULTI_GAME_COUNT, 1);
				}
				MainApp.getInstance.saveGameData();
				MainApp.getInstance.UpdateNetQuestInfo();
			}
		}else {
			// In AI mode during battle the AI acts once per frame, and the stage is paused when
			// its control returns true.
			if(nShot == 2 && DataInfo.getInstance.IsAiMode()) {
				if(stage.ai.control()) {
					stage.pause();
				}
			}

			Graphics2D.fillScreen(0u, 4);
			
			// autocasting only chooses castSkill, and cast then fires it: locally in AI mode, or
			// by sending SKILL_ACTIVE in network play. A manual choice queued by casting() is
			// fired the same way.
			if(DataInfo.getInstance.IsAiMode()) {
				if ( DataInfo.getInstance.IsAutoCasting() )
				{
					autocasting();
				}
				cast(true);//AI
			}else{
				if ( DataInfo.getInstance.IsAutoCasting() )
				{
					autocasting();
				}
				cast(false);
			}

			if(  DataInfo.getInstance.IsAutoCasting() ){
				autoEatElroro();
			}


			if(imgBg != null) imgBg.draw(4, 0).setZ(149);

			//Trophy
			for(i = 0; i < 9; i++) {
				if(imgTrophy[i] != null) {
					imgTrophy[i].draw(nTrophyXpos[i], nTrophyYpos[i]);
				}
			}

			//Skill Frame
			if(mySkillbar != null) {
				mySkillbar.draw(nImageXpos[0], nImageYpos[0]+40);
			}

			if(stage != null) {
				stage.draw();
			}

			drawItemView();
			DataInfo.getInstance.mySkill.draw(stage.playerStone);
			// Game type 5 counts down to stageClearTime[2] and drops local HP to 0 when that time
			// runs out. Unlimited stages other than type 6 show the wave counter instead.
			if(stage.gameType == 5) {
				int got_time = stage.stageClearTime[2] - stage.playTimeTimer.getFrame();
				int nDrawTimeX = DataInfo.getInstance.getNumber(2, 1).drawNumber(got_time / 10, 78, 88);
				pSelectLaneInfo.imgUI[14].draw(nDrawTimeX + 112, 100);
				DataInfo.getInstance.getNumber(2, 2).drawNumber(got_time%10, nDrawTimeX + 102, 90);
				if(got_time <= 0) {
					stage.myHP[0] = 0;
				}
			} else if(stage.isUnlimit && stage.gameType != 6) {
				pSelectLaneInfo.imgUI[15].draw(DataInfo.getInstance.getNumber(2, 2).drawNumber(stage.waveCounter, 78, 88) + 114, 100);
			}

			// Types 0, 4 and 5 draw the enemy HP bar, and type 6 shows the enemy's maximum minus
			// current HP. Type 2 shows the goal once nShot is past 1: the bits of goalVar above 16
			// pick the image and the stone count shown, and its low byte is drawn as a number.
			switch(stage.gameType) {
				case 0:
					drawHP(stage.enemyHP[0], stage.enemyHP[1], (int)stage.enemyPos.x - 236, (int)stage.enemyPos.y - 140, false);
					break;
				case 4:
					drawHP(stage.enemyHP[0], stage.enemyHP[1], (int)stage.enemyPos.x - 236, (int)stage.enemyPos.y - 140, false);
					break;
				case 5:
					drawHP(stage.enemyHP[0], stage.enemyHP[1], (int)stage.enemyPos.x - 236, (int)stage.enemyPos.y - 140, false);
					break;
				case 6:
					DataInfo.getInstance.getNumber(2, 3).drawNumber(stage.enemyHP[1] - stage.enemyHP[0], (int)stage.enemyPos.x, (int)stage.enemyPos.y, true, 1, 0);	
					break;
				case 2:
					if(nShot != 1) {
						int txt_idx = stage.goalVar >> 16;
						pSelectLaneInfo.imgUI[5 + txt_idx].draw(GameManager.ASW - 196, 32);
						pSelectLaneInfo.imgUI[9].draw(GameManager.ASW - 80, 60);
						DataInfo.getInstance.getNumber(3, 0).drawNumber(stage.goalVar&0x000000FF, GameManager.ASW - 70, 66);
						DataInfo.getInstance.getNumber(2, 3).drawNumber(stage.playerStone[txt_idx], GameManager.ASW - 102, 50, true, 1, 0);
					}
					break;
			}

			drawHP(stage.myHP[0], stage.myHP[1], (int)stage.playerPos.x, (int)stage.playerPos.y, true);
			
			// When no skill is both focused and present, skillNameLen is -5, which moves the info
			// tap area that point checks.
			if ( !(DataInfo.getInstance.mySkill.isFocus && DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select] != null) )
			{
				skillNameLen = -5;
			}

			if(idxInfoSkill >= 0) {
				DataInfo.getInstance.mySkill.skill[idxInfoSkill].drawInfo(GameManager.cx - 164, GameManager.cy - 200, false, false, false);
			}

			// When the start motion ends, the stage resumes, the play timer restarts and nShot
			// moves to 2. m_bReadyGoComplete then lets the back button work.
			if (nShot == 1)
			{
				if ( mmr != null ) {
					mmr.draw(GameManager.cx, GameManager.cy, -6);
					if ( mmr.IsPlay() == false )
					{
						mmr.destroy(); mmr = null;
						stage.resume();

						stage.playTimeTimer.reset();
						m_bReadyGoComplete = true;
						nShot++;
					}
				}
			}
			else if(nShot != 4 && nShot != 3) {
				// Zero HP ends the round directly only in AI mode. In network play a local loss is
				// not handled here, and the enemy reaching zero sends RESULT_POPUP through
				// SendResult.
				if (stage.myHP[0] <= 0)
				{
					if ( DataInfo.getInstance.IsAiMode() )
					{
						if(m_bResultPopup == false) {
							PacketSyncInfo.getInstance.SetShffle(false);
							m_bResultPopup = true;

							m_bGameStart = false;
							
							OnResultPopup(Convert.ToInt32(StageInfo.getInstance.getOtherPID()));
							SetHandCardTouchLock();
							PacketSyncInfo.getInstance.SetWinID(Convert.ToInt32(StageInfo.getInstance.getOtherPID()));
						}
					}
				}else if(stage.enemyHP[0] <= 0) {
					if(DataInfo.getInstance.IsAiMode()) {					
						if(m_bResultPopup == false) {
							PacketSyncInfo.getInstance.SetShffle(false);
							m_bResultPopup = true;

							m_bGameStart = false;
							
							OnResultPopup(MainApp.my.RID);
							SetHandCardTouchLock();
							PacketSyncInfo.getInstance.SetWinID(MainApp.my.RID);
						}
					}else {
						SendResult(true);
					}	
				}
			}

			if (img != null) img.draw(4, 0).setZ(-1);
		}
	}

	/// <summary>
	/// Picks the first skill castable with the current stones, in priority order. First comes an
	/// attack unit (type 0) castable on lane 0 at the current offset and side. Next comes a
	/// structure (type 1) castable on lanes 0 to 2 at one of the castOffsetCheck offsets, which is
	/// then stored in castOffset. Last comes any other castable skill. Returns DEFAULT when the
	/// skill list is missing or nothing fits.
	/// </summary>
	int getAutoCastSkill() {
		int nSkillIndex = DEFAULT;

		if (DataInfo.getInstance.mySkill == null) {
			return nSkillIndex;
		}

		//공격 기술 제1 우선
		for (int i = 0; i < 7; i++)
		{
			if (DataInfo.getInstance.mySkill.skill[i] == null) {
				continue;
			}
			if(DataInfo.getInstance.mySkill.skill[i].type == 0 && DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone)) {
				if(DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, 0, castOffset, castSide)) {
					nSkillIndex = i;
					return nSkillIndex;
				}
			}
		}

		//공격 건축물 제2 우선
		for (int i = 0; i < 7; i++)
		{
			//-----------------------------------
			if (DataInfo.getInstance.mySkill.skill[i] == null) {
				continue;
			}
			if(DataInfo.getInstance.mySkill.skill[i].type == 1 && DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone)) {

				for ( int j = 0; j < 3; ++j )
				{
					for ( int k = 0; k < 5; ++k )
					{
						if(DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, j, castOffsetCheck[k], castSide)) {
							castOffset = castOffsetCheck[k];
							nSkillIndex = i;
							return nSkillIndex;
						}
					}
				}
			}
		}

		//Rest
		for (int i = 0; i < 7; i++)
		{
			if (DataInfo.getInstance.mySkill.skill[i] == null) {
				continue;
			}
			if(DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone) && DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, 0, castOffset, castSide)) {
				nSkillIndex = i;
				return nSkillIndex;
			}
		}
		//-----------------------------------

		return nSkillIndex;
	}

	/// <summary>
	/// Picks a skill only when none is pending. The lane is weighted by enemy mobs per lane:
	/// Range(0, mobCount + 1) yields 0 to mobCount, and lane 0 takes values up to its own count,
	/// lane 1 the next ones, and so on. Example with counts 2, 0, 3: values 0 to 2 give lane 0 and
	/// 3 to 5 give lane 2. With no mobs the value is 0, which gives lane 0.
	/// </summary>
	void autocasting() {
		if (castSkill < 0) {
			castSkill = getAutoCastSkill();
			if(castSkill >= 0 ) {
				int mobCount = stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1] + stage.nEnemyMobNumberlane[2];
				castLane = UnityEngine.Random.Range( 0, mobCount+1);
				if(castLane <= stage.nEnemyMobNumberlane[0]) {
					castLane = 0;
				}else if(castLane <= stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1]) {
					castLane = 1;
				}else if(castLane <= stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1] + stage.nEnemyMobNumberlane[2]) {
					castLane = 2;
				}

				// With a single mob, a draw of 0 would still pick lane 0, so the lane holding that
				// mob is set directly.
				if(mobCount == 1) {
					if(stage.nEnemyMobNumberlane[1] == 1) {
						castLane = 1;
					}else if(stage.nEnemyMobNumberlane[2] == 1) {
						castLane = 2;
					}
				}
					
				// Structures keep the offset found by getAutoCastSkill, and other skills use the
				// player's current offset.
				if(!(DataInfo.getInstance.mySkill.skill[castSkill] != null && DataInfo.getInstance.mySkill.skill[castSkill].type == 1)) {
					castOffset = pSelectLaneInfo.selectOffset;
				}
				castSide = 0;
			}
		}
	}

	/// <summary>
	/// Queues the player's selected skill, lane, offset and side for cast. A cast that is already
	/// pending is not replaced.
	/// </summary>
	void casting() {
		if (castSkill < 0) {
			castSkill = DataInfo.getInstance.mySkill.select;
			castLane = pSelectLaneInfo.selectLane;
			castOffset = pSelectLaneInfo.selectOffset;
			castSide = pSelectLaneInfo.selectSide;
		}
	}

	/// <summary>
	/// Fires the pending castSkill unless the AI is paused. In AI mode it casts at once and updates
	/// the same counters as the SKILL_ACTIVE handler. In network play it sends SKILL_ACTIVE
	/// (literal 2) with skill, lane, offset and side, but only when no earlier cast is still in
	/// flight, and then marks one in flight. Any cast that is not sent or does not succeed is
	/// discarded rather than retried on the next frame.
	/// </summary>
	public bool cast(bool bAI = false) {
		if (stage.ai.isPause || castSkill < 0) return false;
		
		if(DataInfo.getInstance.mySkill.skill[castSkill] != null && DataInfo.getInstance.mySkill.skill[castSkill].available(stage.playerStone) ) {
			if (bAI)
			{
				if (DataInfo.getInstance.mySkill.skill[castSkill].castSkill(stage, Creature.PLAYER, castLane, castOffset, castSide)) {

					if(DataInfo.getInstance.mySkill.skill[castSkill].index == 0) {
						if(nAC3Level == 0) {
							puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
						}
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 1) {
						if(nAC3Level == 1) {
							puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
						}
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 2) {
						if(nAC3Level == 2) {
							puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
						}
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 3) {
						if(nAC4Level == 0) {
							puzzleInfo.getInstance.IncrementThunderBolt();
						}
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 4) {
						if(nAC4Level == 1) {
							puzzleInfo.getInstance.IncrementThunderBolt();
						}
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].index == 6) {
						if(nAC4Level == 2) {
							puzzleInfo.getInstance.IncrementThunderBolt();
						}
					}

					DataInfo.getInstance.mySkill.skill[castSkill].m_bUse = true;

					if(DataInfo.getInstance.mySkill.skill[castSkill].type == 1){
						puzzleInfo.getInstance.IncrementStructureCreateCount();	
					}else if(DataInfo.getInstance.mySkill.skill[castSkill].type == 0){
						TrophyInfo.getInstance.IncrementUnitCreateCount();	
					}
					
					if(DataInfo.getInstance.mySkill.skill[castSkill].getStoneKind() >= 0) {
						m_bStoneUse[DataInfo.getInstance.mySkill.skill[castSkill].getStoneKind()] = true;
					}

					DataInfo.getInstance.mySkill.skill[castSkill].spendStone(stage.playerStone);
					castSkill = DEFAULT;


					return true;
				}

			}else if (PacketSyncInfo.getInstance.IsActiveSkill() == false && DataInfo.getInstance.mySkill.skill[castSkill].IsCastSkill(stage, Creature.PLAYER, castLane, castOffset, castSide))
			{
				MainApp.net.Talk5(2, MainApp.my.RID, castSkill, castLane, castOffset, castSide, 0, true);
				castSkill = DEFAULT;
				PacketSyncInfo.getInstance.SetActiveSkill(true);
				return true;
			}
		}
		castSkill = DEFAULT;
		return false;
	}

	/// <summary>
	/// Collects every stone the stage hands out. Kinds 0 to 2 add one stone of that kind, kind 3
	/// adds three, and kind 4 adds 5 to the price paid at the end of the round. Returns whether
	/// anything was collected.
	/// </summary>
	public bool autoEatElroro() {
		bool got_point = false;

		int st;
		while((st = stage.getStone()) >= 0) {
			Ctrl.theSoundMgr.play(6);
			
			if(st < 4) {
				if(st == 3) {
					stage.playerStone[st] += 3;
				}else {
					stage.playerStone[st]++;
				}
				
			}
			else if(st == 4) {
				pSelectLaneInfo.price += 5;
			}

			got_point = true;
		}

		return got_point;
	}

	public bool eatElroro(int px, int py) {
		bool got_point = false;

		int st;
		// Same yields as autoEatElroro, limited to stones at the touch point, and kind 4 also
		// shows a pickup effect there.
		while((st = stage.getStone(px, py)) >= 0) {
			Ctrl.theSoundMgr.play(6);
			
			if(st < 4) {
				if(st == 3) {
					stage.playerStone[st] += 3;
				}else {
					stage.playerStone[st]++;
				}
				
			}
			else if(st == 4) {
				pSelectLaneInfo.price += 5;
				stage.es.add(100, px, py, 5, null);
			}

			got_point = true;
		}

		return got_point;
	}

	/// <summary>
	/// Handles a touch: type 0 is a press from onPressed and 1 a release from onReleased. A press
	/// previews the target for the focused skill. A release in battle either collects stones under
	/// the finger or queues the cast; in the win or loss phase it dismisses the result motion.
	/// Touches the skill list consumes stop here.
	/// </summary>
	public void point(int type, int px, int py) {
		if(stage == null) {
			return;
		}

		// While the AI is paused, a release reaches stage.ai.point when img exists. Battle touches
		// stop here unless the tutorial count is 3.
		if (stage.ai.isPause) {
			if (img != null) if (type == 1) stage.ai.point();
			if (nShot == 2 && DataInfo.getInstance.getTutorialCount() != 3) return;
		}
		if (DataInfo.getInstance.mySkill.point(type, px, py) != 0) return;
		
		if (type == 1) {
			switch(nShot) {
				case 2:
					//asleep으로 바뀐 상태더라도 들어옴. 
					if (! eatElroro(px, py) && dragSkill != null && dragSkill.available(stage.playerStone)) {
						int nX;
						int nY;
						int nTemp;
						switch(dragSkill.type) {
							case 5:
								// Lane hit test. The offset from the first lane is rotated into
								// lane space: nX becomes dy + dx/2 and nY becomes dy - dx/2, with
								// the shifts rounding toward negative, and then nY drops by 10. A
								// point counts when 0 < nX < 280 and 0 < nY < 440, and its lane is
								// nX divided by a width of 80 plus 16 per lane below four. Example
								// dx 40, dy 120: nX is 140 and nY is 90, and with 3 lanes the
								// width is 96, giving lane 1.
								nX = px - (stage.lane[0].pos.x + 20);
								nY = py - (stage.lane[0].pos.y - 30);
								nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;
								nY = nY - 10;
								pSelectLaneInfo.selectOffset = -1;
								
								if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
								{
									pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));
									
									if (pSelectLaneInfo.selectLane >= stage.laneNum) {
										pSelectLaneInfo.selectLane = -1;
										
									}else {
										if (nY >= 0 && nY < 440) {	
											pSelectLaneInfo.selectSide = -1;
										}else if(nY < 0) {
											pSelectLaneInfo.selectSide = -1;
										}else {
											pSelectLaneInfo.selectSide = -2;
										}
									}
								}else {
									pSelectLaneInfo.selectLane = -1;
								}

								break;
							case 0:
							case 2:
							case 6:
								nX = px - (stage.lane[0].pos.x + 20);
								nY = py - (stage.lane[0].pos.y - 30);
								nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;
								nY = nY - 10;
								pSelectLaneInfo.selectOffset = -1;
								
								if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
								{
									pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));
									
									if (pSelectLaneInfo.selectLane >= stage.laneNum) {
										pSelectLaneInfo.selectLane = -1;
										
									}else {
										if (nY >= 0 && nY < 440) {	
											pSelectLaneInfo.selectSide = 0;
										}else if(nY < 0) {
											pSelectLaneInfo.selectSide = -1;
										}else {
											pSelectLaneInfo.selectSide = -2;
										}
									}
								}else {
									pSelectLaneInfo.selectLane = -1;
								}

								break;
							case 3:
							case 4:
								// selectSide holds the picked mob's id plus one. At the end of the
								// release, a positive value is read back to clear that mob's
								// isTarget.
								pSelectLaneInfo.selectSide = stage.selectMob(px, py, dragSkill.var3) + 1;
								break;
							case 1:
							case 7:
								// Structures lower nY by 20 and turn depth into an offset of nY /
								// 2. For dx 40 and dy 120, nY is 80 and the offset is 40; outside
								// the lanes the offset is -1.
								nX = px - (stage.lane[0].pos.x + 20);
								nY = py - (stage.lane[0].pos.y - 30);
								nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;
								nY = nY - 20;
								pSelectLaneInfo.selectSide = 0;

								if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
								{
									pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));
									
									if (pSelectLaneInfo.selectLane >= stage.laneNum) {
										pSelectLaneInfo.selectLane = -1;
										pSelectLaneInfo.selectOffset = -1;
									}else {
										if (nY >= 0 && nY < 440) {	
											pSelectLaneInfo.selectOffset = nY >> 1;
										}else {
											pSelectLaneInfo.selectOffset = -1;
										}
									}
								}else {
									pSelectLaneInfo.selectLane = -1;
								}

								break;
						}

						// Copies the selection into the pending cast, which the next draw fires
						// through cast.
						casting();
					}else {
						// A tap while the skill info panel is open closes it and resumes the
						// stage. A tap in the strip right of the skill name, just above the skill
						// list, opens the panel and pauses the stage.
						if (idxInfoSkill >= 0) {
							idxInfoSkill = DEFAULT;
							DataInfo.getInstance.mySkill.isFocus = false;
							stage.resume();
							return;
						}

						if (px > (GameManager.ASW - 8 - skillNameLen) && py > DataInfo.getInstance.mySkill.rt.y - 50 && py <= DataInfo.getInstance.mySkill.rt.y) {
							idxInfoSkill = DataInfo.getInstance.mySkill.select;
							stage.pause();
							return;
						}

					}

					if(pSelectLaneInfo.selectSide > 0) {
						Creature tCreature = stage.mobList.getMobID(pSelectLaneInfo.selectSide - 1);
						if(tCreature != null) tCreature.isTarget = false;

					}
					// casting has already copied selectLane, so the queued cast keeps its lane
					// even though the value is reset here.
					pSelectLaneInfo.selectLane = -1;
					break;
				case 4:
					// In the loss (4) or win (3) phase, a release removes the result motion once
					// it is past frame 8 or 9.
					if ( mmr != null && mmr.getFrame() > 8 ) { mmr.destroy(); mmr = null; }
					break;
				case 3:
					if ( mmr != null && mmr.getFrame() > 9 ) { mmr.destroy(); mmr = null; }
					break;
			}
		}else {
			// The press path is ignored while the stage timer is paused. dragSkill is read again
			// from the focused skill on every press and is the skill the matching release uses.
			if (stage.gTimer.isPause()) return ;
			
			dragSkill = null;
			if (DataInfo.getInstance.mySkill.isFocus && DataInfo.getInstance.mySkill.select >= 0 && DataInfo.getInstance.mySkill.select < DataInfo.getInstance.mySkill.skillNum && DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select] != null)
			{
				dragSkill = DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select];
			}

			if(dragSkill != null && dragSkill.available(stage.playerStone)) {
				int nX;
				int nY;
				int nTemp;
				switch (dragSkill.type)
				{
					case 5:
							nX = px - (stage.lane[0].pos.x + 20);
							nY = py - (stage.lane[0].pos.y - 30);

							nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;

							nY = nY - 10;

							pSelectLaneInfo.selectOffset = -1;

							if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
							{
								pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));

								if (pSelectLaneInfo.selectLane >= stage.laneNum) {
									pSelectLaneInfo.selectLane = -1;
								}else {
									if (nY >= 0 && nY < 440) {	
										pSelectLaneInfo.selectSide = -1;
									} else if(nY < 0) {
										pSelectLaneInfo.selectSide = -1;
									}else {
										pSelectLaneInfo.selectSide = -2;
									}
								}
							}else {
								pSelectLaneInfo.selectLane = -1;
							}

							// For type 5, a hit lane is only marked -2 on press; the release
							// computes the real lane.
							if(pSelectLaneInfo.selectLane >= 0) {
								pSelectLaneInfo.selectLane = -2;
							}
							break;
					case 0:
					case 2:
					case 6:
							nX = px - (stage.lane[0].pos.x + 20);
							nY = py - (stage.lane[0].pos.y - 30);

							nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;

							nY = nY - 10;

							pSelectLaneInfo.selectOffset = -1;

							if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
							{
								pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));

								if (pSelectLaneInfo.selectLane >= stage.laneNum) {
									pSelectLaneInfo.selectLane = -1;
								}else {
									if (nY >= 0 && nY < 440) {	
										pSelectLaneInfo.selectSide = 0;
									} else if(nY < 0) {
										pSelectLaneInfo.selectSide = -1;
									}else {
										pSelectLaneInfo.selectSide = -2;
									}
								}
							}else {
								pSelectLaneInfo.selectLane = -1;
							}
							break;
					case 3:
					case 4:
							pSelectLaneInfo.selectSide = stage.selectMob(px, py, dragSkill.var3) + 1;
							break;
					case 1:
					case 7:
							nX = px - (stage.lane[0].pos.x + 20);
							nY = py - (stage.lane[0].pos.y - 30);

							nTemp = nY + (nX >> 1); 	nY = nY - (nX >> 1);	nX = nTemp;

							nY = nY - 20;

							pSelectLaneInfo.selectSide = 0;

							if (nX > 0 && nX < 280 && nY > 0 && nY < 440)	// 레일 안에 있으면.
							{
								pSelectLaneInfo.selectLane = nX / (80 + ((4 - stage.laneNum) * 16));

								if (pSelectLaneInfo.selectLane >= stage.laneNum) {
									pSelectLaneInfo.selectLane = -1;
									pSelectLaneInfo.selectOffset = -1;
								}else {
									if (nY >= 0 && nY < 440) {	
										pSelectLaneInfo.selectOffset = nY >> 1;
									}else {
										pSelectLaneInfo.selectOffset = -1;
									}
								}
							}else {
								pSelectLaneInfo.selectLane = -1;
							}
							break;
				}
			}
		}
	}

	/// <summary>
	/// Each frame runs the watchdog, then network draining, then drawing. Until OnStartCardPosition
	/// sets m_bNetworkExceptionCheck, more than 7 seconds of accumulated frame time sets
	/// m_nTestCheckReady, makes the master call QuitGame and opens the not-connected question
	/// instead of drawing. Before card drawing is enabled, only the base paint and button handling
	/// run.
	/// </summary>
	public override void onPaint() {
		if( m_bNetworkExceptionCheck == false )
		{
			fNowTime += UnityEngine.Time.deltaTime;

			if( fNowTime > 7f )
			{
				fNowTime = 0;
				m_bNetworkExceptionCheck = true;

				PacketSyncInfo.getInstance.m_nTestCheckReady = 1;

				if(m_bRoomMaster) {
					QuitGame();
				}

				UnityEngine.Debug.Log("m_bRoomMaster = " + m_bRoomMaster);


				MainApp.getInstance.strRData[0] = def.getString(defText.Type.NETWORK_NOT_CONNECT);
				MainApp.getInstance.LoadQuestion(790, 10001);
				return;
			}
		}

		if(DataInfo.getInstance.IsAiMode()==false) {
			NetCheck();
		}

		if (!m_bWaitText) {
			if(fontReceiving != null) {
				fontReceiving.destroy();
				fontReceiving = null;
			}
		}


		if(m_bCardDraw == false) {
			base.onPaint();
			procBtnNotification();
			return ;
		}

		for (int i = 0; i < 2; ++i)
		{
			if (i == 0) {
				// The local level icon moves 4 pixels right when the level is not 0.
				if(MainApp.getInstance.getMyLevel(true) != 0){
					imgLevelIcon[i].draw(nPlayerLevelXpos[i]+4, nPlayerLevelYpos[i], exPlane.Anchor.TopCenter).setZ(0f);
				}else{
					imgLevelIcon[i].draw(nPlayerLevelXpos[i], nPlayerLevelYpos[i], exPlane.Anchor.TopCenter).setZ(0f);
				}
			}else {
				imgLevelIcon[i].draw(nPlayerLevelXpos[i], nPlayerLevelYpos[i], exPlane.Anchor.TopCenter).setZ(0f);
			}
		}

		draw();

		base.onPaint();
		procBtnNotification();
	}

	/// <summary>
	/// Drains the message queue. While the hand card lock reads as clear, every message is handled
	/// in order. While it is set, READY, RE_READY, RE_GAME_REQUST and QUIT are still handled, and a
	/// leading HAND_CARD_TOUCH is discarded.
	/// </summary>
	void NetCheck() {
		while (MainApp.getInstance.netMsgs.Count > 0)
		{
			//1.카드가 터치가 가능할 때
			if(IsHandCardLock() == false) {
				OnNetMessage((csNetwork.typeNotify)MainApp.getInstance.netMsgs.Dequeue());
			//2.카드가 터치가 불가능할 때 시스템 코드만 작동
			}else if(((csNetwork.typeNotify)(MainApp.getInstance.netMsgs.Peek())).nNotifyType == (int)MSG_TYPE.RE_READY || ((csNetwork.typeNotify)(MainApp.getInstance.netMsgs.Peek())).nNotifyType == (int)MSG_TYPE.READY || ((csNetwork.typeNotify)(MainApp.getInstance.netMsgs.Peek())).nNotifyType == (int)MSG_TYPE.RE_GAME_REQUST || ((csNetwork.typeNotify)(MainApp.getInstance.netMsgs.Peek())).nNotifyType == (int)MSG_TYPE.QUIT) {
				OnNetMessage((csNetwork.typeNotify)MainApp.getInstance.netMsgs.Dequeue());
			//3.카드가 터치가 불가능할 때 손카드, 사용 카드는 막고 시스템만 작동시킴
			}else if(((csNetwork.typeNotify)(MainApp.getInstance.netMsgs.Peek())).nNotifyType == (int)MSG_TYPE.HAND_CARD_TOUCH) {
				MainApp.getInstance.netMsgs.Dequeue();
			}
		}
	}

	/// <summary>
	/// With bReadyStartAni set, the "ready_start" effect plays; when it ends, the wait timer
	/// resets, the flag clears and the card backs are set to false. Otherwise "ready_start2" plays,
	/// and at its end the hand card lock is released.
	/// </summary>
	void StageAnidraw() {
		if(bReadyStartAni) {
			if (ReadyStartEff == null) { Ctrl.theSoundMgr.playFX( 10 ); ReadyStartEff = new EffectParticle("ready_start"); ReadyStartEff.play(false); }

			if (ReadyStartEff != null) {
				if(ReadyStartEff.isPlay() == false) {
					PacketSyncInfo.getInstance.InitWaitTime();
					bReadyStartAni = false;
					ReadyStartEff.destroy(); ReadyStartEff = null;
					setBack(false);
				}
			}
		}else {
			if (ReadyStartEff == null) { Ctrl.theSoundMgr.playFX( 15 ); ReadyStartEff = new EffectParticle("ready_start2"); ReadyStartEff.play(false); }
			if (ReadyStartEff != null) {
				if(ReadyStartEff.isPlay() == false) {
					if(IsHandCardLock()) {
						InitHanCardTouchLock();
					}
					ReadyStartEff.destroy(); ReadyStartEff = null;
					setBack(false);
				}
			}
		}
	}

	/// <summary>
	/// Turns a pending button notify ID into a scene change and clears it. The back button (999)
	/// waits until the start motion has finished, and 270 and 271 toggle auto casting and rebuild
	/// its button instead of changing the scene.
	/// </summary>
	void procBtnNotification() {
		if (nNotificationID < 0) return;
		
		if (nNotificationID == 999 && m_bReadyGoComplete == false) return ;
		
		if ( nNotificationID == 270 || nNotificationID == 271 ) {
			DataInfo.getInstance.ToggleAutoCasting();
			addAutoCastingBtn();
			nNotificationID = -1;
			return ;
		}

		MainApp.getInstance.nScene = nNotificationID;
		nNotificationID = -1;
	}

	/// <summary>
	/// True when nHandCard is one rank above or below nFloorCard on a 1 to 13 cycle. For example, a
	/// floor of 13 accepts 12 or 1, and a floor of 1 accepts 2 or 13.
	/// </summary>
	public bool CheckCard(int nFloorCard, int nHandCard) {
		bool b = false;

		int nPlusCard = nFloorCard + 1;
		if(nPlusCard == 14) {
			nPlusCard = 1;
		}

		int nMinusCard = nFloorCard - 1;
		if(nMinusCard == 0) {
			nMinusCard = 13;
		}

		if(nHandCard == nPlusCard || nHandCard == nMinusCard) {
			b = true;
		}

		return b;
	}

	/// <summary>
	/// Checks only player 0. IsPlayerGameOverCheck is true when either player is over.
	/// </summary>
	public bool IsMyGameOverCheck() {
		bool b = false;

		if(m_pPlayer[0] != null && m_pPlayer[0].IsGameOver()) {
			 b = true;
		}

		return b;
	}

	public bool IsPlayerGameOverCheck() {
		bool b = false;

		for(int i = 0; i < 2; i++) {
			if(m_pPlayer[i] != null && m_pPlayer[i].IsGameOver()) {
			 	b = true;
			}
		}

		return b;
	}

	/// <summary>
	/// Touches are reported as handled and otherwise ignored until a shuffle has started the round.
	/// A press on an equipment slot arms it only when the item is owned.
	/// </summary>
	public override bool onPressed(int px, int py) {

		if(PacketSyncInfo.getInstance.IsShffleSend() == false) {
			return true;
		}

		point(0, px, py);

		for(int i = 0; i < 3; i++) {
			if(pEquipRect[i].isBound(px, py)) {
				int nItemIndex = DataInfo.getInstance.getEquipItem(i);

				if(nItemIndex >= 0 && DataInfo.getInstance.getHaveItem(nItemIndex) > 0) {
					m_bEquipPress[i] = true;
				}
			}
		}

		return base.onPressed(px, py);
	}

	public override bool onDragged(int px, int py) {
		return base.onDragged( px,  py);
	}

	/// <summary>
	/// Ignored while the ready-start effect runs. An item fires only when the release lands on the
	/// slot that was pressed. Items 1 to 3 add 10 of stones 0 to 2, item 0 adds 10 of stone 3, and
	/// item 4 resets all cooldowns. The owned count then drops, data is saved and the counts
	/// refresh, and all press flags are cleared afterwards.
	/// </summary>
	public override bool onReleased(int px, int py) {
		if (bReadyStartAni)
		{
			return true;
		}

		point(1, px, py);

		for(int i = 0; i < 3; i++) {
			if(pEquipRect[i] != null && pEquipRect[i].isBound(px, py) && m_bEquipPress[i]) {
				int nItemIndex = DataInfo.getInstance.getEquipItem(i);
				
				switch(nItemIndex) {
					case 0:
					stage.playerStone[3] += 10;
					DataInfo.getInstance.DecrementHaveItem(nItemIndex);
					break;
					case 1:
					stage.playerStone[0] += 10;
					DataInfo.getInstance.DecrementHaveItem(nItemIndex);
					break;
					case 2:
					stage.playerStone[1] += 10;
					DataInfo.getInstance.DecrementHaveItem(nItemIndex);
					break;
					case 3:
					stage.playerStone[2] += 10;
					DataInfo.getInstance.DecrementHaveItem(nItemIndex);
					break;
					case 4:
					DataInfo.getInstance.mySkill.InitCoolTime();
					DataInfo.getInstance.DecrementHaveItem(nItemIndex);
					break;
				}

				MainApp.getInstance.saveGameData();
				CalculateItem();
			}
		}
		
		for(int i = 0; i < 3; i++) {
			m_bEquipPress[i] = false;
		}

		return base.onReleased(px, py);
	}

	/// <summary>
	/// In world play the winner is stored and the scene moves to the world result. Otherwise the
	/// win or loss display runs for the local side, and notify ID 700 changes the scene.
	/// </summary>
	public void  OnResultPopup( int nPlayerID )
	{
		if ( MainApp.getInstance.nPopupState == (int)FORM_TYPE.WORLD_PLAY_ING )
		{
			PacketSyncInfo.getInstance.SetWinID(nPlayerID);
			MainApp.getInstance.nScene 	   = (int)FORM_TYPE.WORLD_PLAY_ING_RESULT;
		}else {

			if ( MainApp.my.RID == nPlayerID )
			{
				m_bMyWin = true;
				WinDisplay();
			}else {
				m_bMyWin = false;
				LoseDisplay();
			}

			nNotificationID = 700;
			procBtnNotification();
		}
	}

	/// <summary>
	/// Does the same as OnResultPopup's non-world path, with the winner taken from the RID stored
	/// by SetWinID.
	/// </summary>
	public void OnResultPausePopup() {
		if ( MainApp.my.RID == PacketSyncInfo.getInstance.getWinID() )
		{
			m_bMyWin		= true;
			WinDisplay();
		}
		else
		{
			m_bMyWin		= false;
			LoseDisplay();
		}

		nNotificationID 	= 700;
		procBtnNotification();
	}

	public bool m_bCardDraw = false;
	
	public bool m_bMyWin = false;

	public float m_PushTime = 0;
	bool m_bPushDraw = false;

	public BKAnimationList pAni;

	public float NowTime = 0.0f;
	public float StageAniTime = 0.0f;
	//바닥 카드 덱쪽으로 이동 애니션 표시
	EffectParticle FloorCardMoveEff; public bool bFloorCardMoveAni = false;

	EffectParticle ReadyStartEff; public bool bReadyStartAni = false;
	EffectParticle MissEff; public bool bMissAni = false;
	EffectParticle WinEff; public bool bWinAni = false;

	/// <summary>
	/// Counts FLOOR_ADD_CARD messages; every second one takes the hand card lock.
	/// </summary>
	public int nFloorCheckCount = 0;
	
	int dragX;
	int dragY;

	/// <summary>
	/// Only flags the deck animation for that player. The DECK_CARD case in OnNetMessage checks the
	/// index range first.
	/// </summary>
	public void OnDeckCard(int nPlayerIndex) {
		bDeckCardAni[nPlayerIndex] = true;
	}

	/// <summary>
	/// An out-of-range player or slot index, a missing player, or an empty slot releases the hand
	/// card lock that the HAND_CARD_TOUCH handler took.
	/// </summary>
	public void OnHandCardTouch(int i, int nPlayerIndex) {
		if(nPlayerIndex < 0 || nPlayerIndex >= m_pPlayer.Length || m_pPlayer[nPlayerIndex] == null || i < 0 || i >= 4) {
			if(IsHandCardLock()) {
				InitHanCardTouchLock();
			}
			return ;
		}
		if(m_pPlayer[nPlayerIndex].m_pOpenCard[i] == null){
			if(IsHandCardLock()) {
				InitHanCardTouchLock();
			}
			return ;
		}
	}

}
