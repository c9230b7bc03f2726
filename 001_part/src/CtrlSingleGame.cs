/*
 * Runs one single-player battle round: it loads assets and round state, draws the battle and its
 * timers each frame, turns touches into skill targets and casts, and shows the win or lose result
 * before switching scenes. onPaint drives it: the first paint after prepare calls Loading, and
 * draw runs once m_nLoading reaches 2. draw steps nShot through a ready motion (0, 1), battle (2),
 * win (3) and lose (4). Touches go from onPressed and onReleased into point, which writes targets
 * into pSelectLaneInfo; casting copies them into the cast fields and the next draw fires them
 * through cast. Scene changes go through nNotificationID and procBtnNotification, and much state
 * lives in shared singletons such as DataInfo and PacketSyncInfo.
 */
using System;
using UnityEngine;



/// <summary>
/// Scene controller built on CtrlScene; nNotificationID, addChild, removeAllChild and the base
/// prepare, release, onPaint and input handlers it calls are inherited.
/// </summary>
public class CtrlSingleGame : CtrlScene
{
    /// <summary>
    /// These values line up with the phases draw tracks in nShot as bare literals: 1 while the
    /// ready motion plays, 2 during battle, 3 after a win and 4 after a loss; nShot 0 means the
    /// ready motion has not been started yet.
    /// </summary>
    public const int DEFAULT = -1;
    public const int LOADING = 0;
    public const int READYGO = 1;
    public const int INBATTLE = 2;
    public const int CLEAR = 3;
    public const int LOSE = 4;

    public int nTest;
    /// <summary>
    /// Chosen with MathEx.rand(0, 4) in Loading and passed again by ReAiMode; OnStartCardPosition
    /// reads it only when it has to create the Stage, so a later value does not change an existing
    /// stage.
    /// </summary>
    public int RandomSeed;
    public static int nRoomBetting;

    /// <summary>
    /// Becomes true when the ready motion finishes in draw; until then procBtnNotification holds
    /// back notification 999 from the back button. prepare and OnStartCardPosition set it false
    /// again.
    /// </summary>
    public bool m_bReadyGoComplete = false;
    public bool bTimeOutOver;
    protected MSFont fontReceiving = null;
    public int nAC3Level;
    public int nAC4Level;
    public bool m_bResultPopup;

    /// <summary>
    /// Load phase read by onPaint: 0 means Loading has not run, 1 is set just before Loading is
    /// called, and Loading ends by setting 2, from which point draw runs on every paint.
    /// </summary>
    public int m_nLoading;
    public bool m_bMyWin;
    /// <summary>
    /// Both are recomputed at the start of each draw from stage.playTimeTimer; nRemindSecond
    /// supplies the single digit drawn after the separator in the time-attack display.
    /// </summary>
    public int nRemindTime;
    public int nRemindSecond;
    public Image2D imgSecond;
    public Image2D imgSecond2;
    public Image2D imgTimeBox;
    public int m_nDragIconAddXpos;
    public int m_nDragIconAddYpos;
    public int m_nPressXpos;
    public int m_nPressYpos;
    public int nSelectSkillIndex;
    public Image2D mySkillbar;
    public Image2D imgBg;
    public Image2D imgSlush;
    public Stage stage;
    public Motion mmr;
    /// <summary>
    /// Phase counter compared as literals throughout draw and point; the constants above list what
    /// each value means.
    /// </summary>
    public int nShot;
    /// <summary>
    /// Attached to the stage as stage.scene; holds the lane, side and offset that point picks from
    /// touches, and the price total that collecting stones and earning stars add to and that
    /// WinDisplay and LoseDisplay pay out.
    /// </summary>
    public SelectLaneInfo pSelectLaneInfo;
    /// <summary>
    /// Index 0 holds the player ID text and index 1 the stage name; both are created once in
    /// OnStartCardPosition and destroyed in release.
    /// </summary>
    MSFont[] idFont = new MSFont[2];
    /// <summary>
    /// -1 when no skill info panel is open; otherwise the skill slot whose info draw shows while
    /// the stage is paused, cleared again by the next battle tap.
    /// </summary>
    int idxInfoSkill;
    /// <summary>
    /// Screen positions of the player ID label (index 0) and the stage name label (index 1).
    /// </summary>
    public int[] nPlayerIDXpos = { 376, 500 };
    public int[] nPlayerIDYpos = { 556, 14 };

    public int[] nMainMenuXpos = { 470, 724, 950 };
    public int[] nMainMenuYpos = { 30, 484, 6 };
    public int[] nImageXpos = { -10, 710 };
    public int[] nImageYpos = { 30, 94 };
    public int[] nEquipXpos = { 826, 892, 956 };
    public int[] nEquipYpos = { 542, 542, 542 };
    /// <summary>
    /// Hit boxes for the three equip-item slots, each 63 by 63 and starting 5 px up and left of its
    /// icon, so the box reaches past the icon's top-left corner.
    /// </summary>
    public RECT[] pEquipRect = new RECT[3];
    /// <summary>
    /// Set on a press over a slot whose item is still held, and cleared for all slots at the end of
    /// every release; drawItemView enlarges a pressed slot's icon.
    /// </summary>
    public bool[] m_bEquipPress = new bool[3];
    Image2D[] imgEquipItem = new Image2D[3];
    /// <summary>
    /// Held quantity of each slot's item as last read from DataInfo, or -1 for an empty slot, in
    /// which case no number is drawn.
    /// </summary>
    public int[] IconCount = new int[3];

    /// <summary>
    /// Extra width of the skill-info tap zone in point: the zone starts at ASW - 8 - skillNameLen,
    /// so the -5 set in draw moves its left edge from ASW - 8 to ASW - 3.
    /// </summary>
    int skillNameLen;
    /// <summary>
    /// Stars earned on the last win, 1 to 3, set by the result check in draw and read when the win
    /// screen draws its stars.
    /// </summary>
    int clearValue;
    /// <summary>
    /// Rows 0 to 2 hold images "star0" to "star2" and row 3 holds "w2", one set per column 0 to 2;
    /// the win screen draws row 1 for an earned star and row 0 otherwise, and imgStar[3, 0] sits
    /// next to the price.
    /// </summary>
    public Image2D[,] imgStar = new Image2D[4, 3];

    /// <summary>
    /// Skill taken on press from the focused skill list; a release in battle casts it if it is
    /// still affordable then.
    /// </summary>
    Skill dragSkill;

    /// <summary>
    /// Pending cast: castSkill is the skill slot or -1 when nothing is queued, and the next three
    /// are the lane, offset and side handed to castSkill.
    /// </summary>
    int castSkill;
    int castLane;
    int castOffset;
    int castSide;
    /// <summary>
    /// Offsets tried in this order by getAutoCastSkill when looking for a spot where a structure
    /// can be built.
    /// </summary>
    int[] castOffsetCheck = { 130, 150, 170, 190, 210 };
    int cnt;

    /// <summary>
    /// Set by release so that a draw arriving after the resources are gone returns at once.
    /// </summary>
    bool m_bDestroy = false; // Debug
    int dragX;
    int dragY;

    public CtrlSingleGame()
    {
        m_bDestroy = false;
        m_bReadyGoComplete = false;
    }


    /// <summary>
    /// Static bounds of the equipped-skill bar, set in Loading from the skill bar image size.
    /// </summary>
    public static RECT pMyGameEquikSkillRect = new RECT();
    /// <summary>
    /// Static, so it is shared by every instance; release destroys it, draw paints it last, and
    /// while paused point forwards a release to stage.ai.point when it is set.
    /// </summary>
    public static Image2D img = null; // tst

    /// <summary>
    /// Destroys the current motion if any and clears the field so a new one can be created.
    /// </summary>
    public void DestroyMMR()
    {
        if (mmr != null)
        {
            mmr.destroy();
            mmr = null;
        }
    }

    /// <summary>
    /// Prepares a round on the first paint after prepare: it builds a fresh skill list, sets up the
    /// stage through OnStartCardPosition if the shuffle flag is not yet set, sets the player HP,
    /// loads the HUD images, stars and equip icons, then sets m_nLoading to 2 so onPaint starts
    /// drawing.
    /// </summary>
    public void Loading()
    {

        DataInfo.getInstance.setMySkillListPos(2);
        DataInfo.getInstance.mySkill = new CtrlSkillList(false);

        // The shuffle flag in PacketSyncInfo marks the round as already set up; release and the
        // result check in draw clear it again, so this block runs once per round.
        if (PacketSyncInfo.getInstance.IsShffleSend() == false)
        {
            PacketSyncInfo.getInstance.SetShffle(true);

            m_bResultPopup = false; //2015.04.30 초기화 

            bool FirstEnter = false;

            RandomSeed = MathEx.rand(0, 4);

            PacketSyncInfo.getInstance.InitShowOpenTime();
            PacketSyncInfo.getInstance.InitReadyCount();

            OnStartCardPosition(RandomSeed, FirstEnter);
        }
        
        

        int baseHP = 0;	
        // HP grows with the level of owned skill 7: if getHaveSKill(7) returns 2 the HP is 2 *
        // Stage.HP_LEVEL, and a negative result leaves it at baseHP, which is 0.
        if (DataInfo.getInstance.getHaveSKill(7) >= 0) {
            playerInfo.getInstance.setHP(baseHP + Stage.HP_LEVEL * DataInfo.getInstance.getHaveSKill(7));
        } else {
            playerInfo.getInstance.setHP(baseHP);
        }

        StageInfo.getInstance.MyEquipByteArrange();

        // release turns this back to false as its last cleanup step.
        PacketSyncInfo.getInstance.setNetworkComplete(true);

        cnt = 0;
        nShot = 0;
        castSkill = -1;
        skillNameLen = 0;
        m_nDragIconAddXpos = 0;
        m_nDragIconAddYpos = 0;
        DataInfo.getInstance.m_nDragMySkillXpos = 0;
        DataInfo.getInstance.m_nDragMySkillYpos = 0;
        m_nPressXpos = 0;
        m_nPressYpos = 0;
        nSelectSkillIndex = 0;
        DataInfo.getInstance.m_bMySkillDrag = false;
        DataInfo.getInstance.m_nMySkillDragIndex = -1;
        int idxMnu = 0;

        idxMnu = 2;
        // The back button notifies with id 999; procBtnNotification keeps that id pending until
        // the ready motion has finished.
        CtrlButton ubr = new CtrlButton(nMainMenuXpos[idxMnu], nMainMenuYpos[idxMnu], new Image2D(39, "back_btn"));
        ubr.setNotify(new CtrlNotify(this, 999));
        ubr.setZ(0);
        addChild(ubr);

        idxMnu++;
        addAutoCastingBtn();

        imgSlush = new Image2D(30, "ui9");
        mySkillbar = new Image2D(38, "skill_popup_2");

        imgSecond = new Image2D(30, "ui15");
        imgSecond2 = new Image2D(30, "dot_s_big");
        imgTimeBox = new Image2D(30, "time_board");

        pMyGameEquikSkillRect.x = nImageXpos[0];
        pMyGameEquikSkillRect.y = nImageYpos[0];
        pMyGameEquikSkillRect.w = (int)mySkillbar.getWidth();
        pMyGameEquikSkillRect.h = (int)mySkillbar.getHeight();

        // Outer index i is the column (star position) and inner j the image row; row 3 of each
        // column is filled separately with "w2".
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("star").Append(j);
                imgStar[j, i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString());
            }
            imgStar[3, i] = new Image2D(30, "w2");
        }

        // Icons are created only while their slot is empty, so they survive repeated Loading calls
        // until release destroys them; IconCount gets -1 for slots with no equipped item.
        for (int i = 0; i < 3; i++)
        {
            int nItemID = DataInfo.getInstance.getEquipItem(i);
            if (nItemID >= 0)
            {
                if (imgEquipItem[i] == null)
                {
                    DataInfo.strImageNameClear();
                    DataInfo.strImageNameBuilder.Append("playItem").Append(nItemID);
                    imgEquipItem[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString());
                }
                IconCount[i] = DataInfo.getInstance.getHaveItem(nItemID);
            }
            else
            {
                IconCount[i] = -1;
            }
        }
        // The rectangles are created once and kept; the press flags are reset on every call.
        for (int i = 0; i < 3; i++)
        {
            if (pEquipRect[i] == null)
            {
                pEquipRect[i] = new RECT();
                pEquipRect[i].x = nEquipXpos[i] - 5;
                pEquipRect[i].y = nEquipYpos[i] - 5;
                pEquipRect[i].w = 63;
                pEquipRect[i].h = 63;
            }
            m_bEquipPress[i] = false;
        }

        // From here onPaint calls draw every frame and hides the wait indicator.
        m_nLoading = 2;

        MainApp.getInstance.Login(); // TEST

    }

    public void addAutoCastingBtn()
    {
        CtrlButton ua;
    }

    /// <summary>
    /// Called before the scene is shown: clears the ready flag and m_nLoading so the next onPaint
    /// runs Loading, stops background music, calls GP_loadInsertAd, and hides the direct banner
    /// when IsAdShow returns true.
    /// </summary>
    public override void prepare()
    {
        m_bReadyGoComplete = false;

        m_nLoading = 0;

        // 2015.05.12 Reset
        if (Ctrl.theSoundMgr != null)
        {
            Ctrl.theSoundMgr.bgStop();
        }

        TStoreInAppManager.Instance.GP_loadInsertAd();

        if (DataInfo.getInstance.IsAdShow())
        {
            Debug.Log("HideDirectBanner Call !!");
            
                TStoreInAppManager.Instance.HideDirectBanner();
        }
        else
        {

        }
    }

    /// <summary>
    /// Rereads the held count of each equipped item after one is used in onReleased, with -1 for an
    /// empty slot, so drawItemView shows the new numbers.
    /// </summary>
    public void CalculateItem()
    {
        int nItemID = 0;
            for (int i = 0; i < 3; i++)
            {
                nItemID = DataInfo.getInstance.getEquipItem(i);
                if (nItemID >= 0)
                {
                    IconCount[i] = DataInfo.getInstance.getHaveItem(nItemID);
                }
                else
                {
                    IconCount[i] = -1;
                }
            }
       
    }

    /// <summary>
    /// Draws hp0, a separator and hp1 as one readout: hp0 is clamped to 0 and drawn with
    /// Image2D.RIGHT at x. The player's readout is shifted 460 px right and uses number set 9 with
    /// imgUI[9] as separator; the enemy's is shifted 140 px and uses set 8 with imgSlush. For
    /// example hp0 = -3 and hp1 = 15 show 0 and 15.
    /// </summary>
    public void drawHP(int hp0, int hp1, int x, int y, bool bMyHP)
    {
        int offset = 0;
        if (hp0 < 1000)
        {
            offset = 0;
        }

        if (bMyHP == true)
        {
            x += 460;
            pSelectLaneInfo.imgUI[9].draw(x + 4, y + 40);
            DataInfo.getInstance.getNumber(2, 9).draw(hp1, x + 16 + 8, y + 40);
            if (hp0 < 0)
            {
                hp0 = 0;
            }
            DataInfo.getInstance.getNumber(3, 9).draw(hp0, x + offset, y - 6 + 30, Image2D.RIGHT);
        }
        else
        {
            x += 140;
            imgSlush.draw(x + 4, y + 2);
            DataInfo.getInstance.getNumber(2, 8).draw(hp1, x + 24, y + 2);
            if (hp0 < 0)
            {
                hp0 = 0;
            }
            DataInfo.getInstance.getNumber(3, 8).draw(hp0, x + offset, y - 14, Image2D.RIGHT);
        }
    }

    /// <summary>
    /// Sets the round up again with the stored RandomSeed when the shuffle flag is clear; unlike
    /// Loading it picks no new seed, loads no HUD images and leaves player HP alone, but it also
    /// marks the network step complete.
    /// </summary>
    public void ReAiMode()
    {
        if (PacketSyncInfo.getInstance.IsShffleSend() == false)
        {
            PacketSyncInfo.getInstance.SetShffle(true);

            m_bResultPopup = false; //2015.04.30 초기화 

            bool FirstEnter = false;

            PacketSyncInfo.getInstance.InitShowOpenTime();
            PacketSyncInfo.getInstance.InitReadyCount();

            OnStartCardPosition(RandomSeed, FirstEnter);

            PacketSyncInfo.getInstance.setNetworkComplete(true);
        }
    }

    /// <summary>
    /// Resets per-round state: the stage is created only the first time, which is the one place
    /// nRandomSeed is read, the lane selection is created or reset, the background is loaded once,
    /// both player HP entries go to 15, skill timers restart, and the stage stays paused until draw
    /// finishes the ready motion.
    /// </summary>
    public void OnStartCardPosition(int nRandomSeed, bool bFirstEnter = true)
    {
       
        DataInfo.getInstance.InitTutorialCount();

        m_bReadyGoComplete = false;
        bTimeOutOver = false;

        PacketSyncInfo.getInstance.SetActiveSkill(false);

        m_bResultPopup = false; //2015.04.30 초기화 

        int lv;
        if (stage == null)
        {
            stage = new Stage(nRandomSeed, true, true);
        }
        if (pSelectLaneInfo == null)
        {

            pSelectLaneInfo = new SelectLaneInfo();

        }
        else
        {
            pSelectLaneInfo.InitData();
        }
        
        // The lane selection is attached to the stage on every call, also when it was only reset.
        stage.scene = pSelectLaneInfo;

        if (imgBg == null)
        {
            DataInfo.strImageNameClear();
            DataInfo.strImageNameBuilder.Append("bg").Append(stage.getBgType());
            imgBg = new Image2D(32, DataInfo.strImageNameBuilder.ToString());
            // The skill list rectangle is set only together with the first background load, inside
            // this null check.
            DataInfo.getInstance.mySkill.setRect(20, 88, 90, GameManager.ASH - 100);
        }
        lv = 0;
        // Both entries start at 15; drawHP shows them as the two numbers of the player's readout,
        // and the loss check in draw watches index 0.
        stage.myHP[0] = stage.myHP[1] = 15;

        idxInfoSkill = -1;

        // Enemy 0 is set up and the enemy's stone store is taken from the stage AI.
        stage.setEnemy(0);
        stage.enemyStone = stage.ai.stone;
        stage.isAutoGet = false;
        // Walks all 7 skill slots: each present skill gets its timer restarted and its used flag
        // cleared, and any AUTO_GET skill turns on stage.isAutoGet.
        for (int i = 0; i < 7; i++)
        {
            if (DataInfo.getInstance.mySkill.skill[i] != null)
            {
                DataInfo.getInstance.mySkill.skill[i].setTimer();
                DataInfo.getInstance.mySkill.skill[i].m_bUse = false;
                if (DataInfo.getInstance.mySkill.skill[i].type == Skill.AUTO_GET)
                {
                    stage.isAutoGet = true;
                }
            }
        }

        // Cached achievement levels that cast compares against specific skill indexes to decide
        // which counter to increment.
        nAC3Level = puzzleInfo.getInstance.getAcLevel(3);
        nAC4Level = puzzleInfo.getInstance.getAcLevel(4);

        // The stage stays paused while the ready motion plays; draw resumes it when the motion
        // ends.
        stage.pause();
        DataInfo.getInstance.mySkill.isFocus = true;

        PacketSyncInfo.getInstance.InitWaitTime();

        // Both the current and the last scene are forced to GAME, so a mismatch in either one is
        // corrected.
        if (MainApp.getInstance.nScene != CtrlScene.GAME || MainApp.getInstance.nLastScene != CtrlScene.GAME)
        {
            MainApp.getInstance.nScene = CtrlScene.GAME;
            MainApp.getInstance.nLastScene = CtrlScene.GAME;
        }
        // Fonts are created only when missing, so their text stays from the first call until
        // release destroys them.
        for (int i = 0; i < 2; i++)
        {
            if (idFont[i] == null)
            {
                if (i == 1)
                {
                    idFont[i] = new MSFont(def.getStageName(DataInfo.getInstance.selStage)); // TEST
                }
                else
                {
                    idFont[i] = new MSFont(StageInfo.getInstance.getMyID());
                }
                idFont[i].setScale(new Vector2(1.8f, 1.8f));
                idFont[i].setColor(0xFFFFFFFF);
            }
        }

        nShot = 0;

    }

    /// <summary>
    /// Opens the in-game menu as a child control of this scene.
    /// </summary>
    public void GameInMenuShow()
    {
        addChild(new CtrlGameInMenu(this));
    }

    /// <summary>
    /// Replaces the waiting text font with a new one, destroying the old one first.
    /// </summary>
    public void ReStartGame()
    {
        if (fontReceiving != null)
        {
            fontReceiving.destroy();
            fontReceiving = null;
        }
        fontReceiving = new MSFont(def.getString(defText.Type.GAME_WATING));
    }

    /// <summary>
    /// Tears the scene down: m_bDestroy goes up first so draw stops, the shuffle flag is cleared so
    /// the next Loading sets the round up again, then fonts, numbers, icons, images, the stage, the
    /// lane selection and the motion are destroyed, and the shared skill list in DataInfo is
    /// released and set to null.
    /// </summary>
    public override void release()
    {
        m_bDestroy = true;

        for (int i = 0; i < 2; i++)
        {
            if (idFont[i] != null)
            {
                idFont[i].destroy();
                idFont[i] = null;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            DataInfo.getInstance.destroyNumber(8, 20 + i);
        }

        PacketSyncInfo.getInstance.SetShffle(false);

        for (int i = 0; i < 3; i++)
        {
            if (imgEquipItem[i] != null)
            {
                imgEquipItem[i].destroy();
                imgEquipItem[i] = null;
            }
        }
        // Covers all four image rows and three columns that Loading fills.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (imgStar[j, i] != null)
                {
                    imgStar[j, i].destroy();
                    imgStar[j, i] = null;
                }
            }
        }

        // img is static, so clearing it here also clears it for any other instance.
        if (img != null)
        {
            img.destroy();
            img = null;
        }
        // The skill list belongs to DataInfo; after this, Loading must build a new one before draw
        // or point can use it.
        if (DataInfo.getInstance.mySkill != null)
        {
            DataInfo.getInstance.mySkill.release();
            DataInfo.getInstance.mySkill = null;
        }
        if (imgSecond != null)
        {
            imgSecond.destroy();
            imgSecond = null;
        }
        if (imgSecond2 != null)
        {
            imgSecond2.destroy();
            imgSecond2 = null;
        }
        if (imgTimeBox != null)
        {
            imgTimeBox.destroy();
            imgTimeBox = null;
        }
        if (imgSlush != null)
        {
            imgSlush.destroy();
            imgSlush = null;
        }
        if (mySkillbar != null)
        {
            mySkillbar.destroy();
            mySkillbar = null;
        }
        if (imgBg != null)
        {
            imgBg.destroy();
            imgBg = null;
        }
        if (stage != null)
        {
            stage.destory();
            stage = null;
        }
        if (pSelectLaneInfo != null)
        {
            pSelectLaneInfo.destroy();
            pSelectLaneInfo = null;
        }
        if (mmr != null)
        {
            mmr.destroy();
            mmr = null;
        }
        if (fontReceiving != null)
        {
            fontReceiving.destroy();
        }
        fontReceiving = null;


        PacketSyncInfo.getInstance.setNetworkComplete(false); // 가장 마지막에 정리

        base.release();

        removeAllChild();

        Graphics2D.release();

    }

    /// <summary>
    /// Shows the win result: it updates the unit creation quest counter, records the single-player
    /// win, pays the collected price out as elroro, clears mobs, effects and stones, starts motion
    /// "eff/52" and sets nShot to 3 so draw shows the win screen.
    /// </summary>
    public void WinDisplay()
    {

        // If the GETMANA quest at its current level is not complete the counter is reset first;
        // either way it then grows by one per use counted by the skill list, so 4 uses add 4.
        if (puzzleInfo.getInstance.IsQuestComplete(AchievementInfo.GETMANA, AchievementInfo.getInstance.pAchievement[AchievementInfo.GETMANA].getLevel()) == false)
        {
            puzzleInfo.getInstance.InitUnitCreateCount();
        }
        for (int i = 0; i < DataInfo.getInstance.mySkill.getUseCount(); i++)
        {
            puzzleInfo.getInstance.IncrementUnitCreateCount();
        }
        PacketSyncInfo.getInstance.setSingleWin(true);
        nShot = 3;

        if (pSelectLaneInfo != null)
        {
            DataInfo.getInstance.addElroro(pSelectLaneInfo.price);
        }
        stage.pause();
        stage.destroyMobAll();
        stage.destroyEffectAll();
        stage.StoneListDestroy();
        if (mmr != null)
        {
            mmr.destroy();
            mmr = null;
        }
        mmr = new Motion("eff/52", false);
        stage.opponentState = Stage.STATE_NONE;
        stage.playerState = Stage.STATE_NONE;
        Ctrl.theSoundMgr.play(SoundManager.WIN);
    }

    /// <summary>
    /// Same steps as WinDisplay for a loss: quest counter, stage cleanup and payout of the
    /// collected price, but with motion "eff/51" started from frame 0, nShot 4 and the lose sound.
    /// </summary>
    public void LoseDisplay()
    {

        if (puzzleInfo.getInstance.IsQuestComplete(AchievementInfo.GETMANA, AchievementInfo.getInstance.pAchievement[AchievementInfo.GETMANA].getLevel()) == false)
        {
            puzzleInfo.getInstance.InitUnitCreateCount();
        }
        for (int i = 0; i < DataInfo.getInstance.mySkill.getUseCount(); i++)
        {
            puzzleInfo.getInstance.IncrementUnitCreateCount();
        }
        stage.pause();
        stage.destroyMobAll();
        PacketSyncInfo.getInstance.setSingleWin(false);
        stage.destroyEffectAll();
        stage.StoneListDestroy();
        if (mmr != null)
        {
            mmr.destroy();
            mmr = null;
        }
        mmr = new Motion("eff/51", false);
        mmr.setFrame(0);
        nShot = 4;
        stage.opponentState = Stage.STATE_NONE;
        stage.playerState = Stage.STATE_NONE;
        Ctrl.theSoundMgr.play(SoundManager.LOSE);

        // The price is paid out here as well, so money collected during the round is kept after a
        // loss.
        DataInfo.getInstance.addElroro(pSelectLaneInfo.price);
    }

    /// <summary>
    /// For each slot a pressed icon is drawn at scale 1.2 and shifted 5 px up and left, otherwise
    /// at normal scale; the held count is drawn at the icon's lower right when it is 0 or more.
    /// </summary>
    public void drawItemView()
    {
        for (int i = 0; i < 3; i++)
        {
            if (imgEquipItem[i] != null)
            {
                if (m_bEquipPress[i])
                {
                    imgEquipItem[i].setScale(1.2f);
                    imgEquipItem[i].draw(nEquipXpos[i] - 5, nEquipYpos[i] - 5);
                }
                else
                {
                    imgEquipItem[i].setScale(1.0f);
                    imgEquipItem[i].draw(nEquipXpos[i], nEquipYpos[i]);
                }
            }
            if (IconCount[i] >= 0)
            {
                DataInfo.getInstance.getNumber(8, 40 + i).draw(IconCount[i], nEquipXpos[i] + 52, nEquipYpos[i] + 36, 0.0f, Image2D.RIGHT);
            }
        }
    }


    /// <summary>
    /// Draws one frame: it first derives the remaining-time values, then either starts the ready
    /// motion (nShot 0) or draws the battle, the HUD and the overlay for the current phase, and
    /// during battle checks for a win or a loss.
    /// </summary>
    public void draw()
    {
        if (m_bDestroy == true) return;

        if (stage != null)
        {
            // Worked example: frame 1234 gives 1766; the 1000 branch takes 1766 % 1000 = 766 and
            // then 766 % 10 = 6, and nRemindTime becomes 176. Values under 10, including negative
            // ones once the frame passes 3000, leave both at 0.
            nRemindTime = 3000 - stage.playTimeTimer.getFrame();
            nRemindSecond = 0;
            if (nRemindTime >= 1000)
            {
                nRemindSecond = nRemindTime % 1000;
                if (nRemindSecond > 10)
                {
                    nRemindSecond = nRemindSecond % 10;
                }
            }
            else if (nRemindTime >= 100)
            {
                nRemindSecond = nRemindTime % 100;
                if (nRemindSecond > 10)
                {
                    nRemindSecond = nRemindSecond % 10;
                }
            }
            else if (nRemindTime >= 10)
            {
                nRemindSecond = nRemindTime % 10;
            }
            else
            {
                nRemindSecond = nRemindTime;
            }
            if (nRemindTime >= 10)
            {
                nRemindTime = nRemindTime / 10;
            }
            else
            {
                nRemindTime = 0;
                if (nRemindTime <= 0)
                {
                    nRemindSecond = 0;
                }
            }

        }
        // The first frame only starts the ready motion and its sound and moves nShot to 1; nothing
        // else is drawn until the next frame.
        if (nShot == 0)
        {
            if (mmr != null)
            {
                mmr.destroy();
                mmr = null;
            }
            mmr = new Motion("eff/50", false);
            mmr.setFrame(0);
            nShot++;
            Ctrl.theSoundMgr.play(SoundManager.READC);
        }
        else
        {
            int offsetZ = 0;

            // During battle the stage is paused whenever stage.ai.control() returns true.
            if (nShot == 2 && stage.ai.control())
            {
                stage.pause();
            }

            Graphics2D.fillScreen(0x00000000, Image2D.FILL);

            // Fires a cast queued by casting; cast returns at once while the AI is paused or
            // nothing is queued, so a cast queued during a pause waits.
            cast(true);

            if (imgBg != null)
            {
                imgBg.draw(4, 0).setZ(149F);
            }

            if (mySkillbar != null)
            {
                mySkillbar.draw(nImageXpos[0], nImageYpos[0] + 40);
            }

            // The player ID is drawn only when StageInfo holds a non-empty ID.
            if (StageInfo.getInstance.getMyID() != string.Empty && idFont[0] != null)
            {
                idFont[0].drawStringZ( nPlayerIDXpos[0], nPlayerIDYpos[0], Image2D.CENTER, 2);
            }
            if (idFont[1] != null)
            {
                idFont[1].drawString( nPlayerIDXpos[1], nPlayerIDYpos[1], Image2D.CENTER);
            }

            if (stage != null)
            {
                stage.draw();
            }

            drawItemView();

            if (DataInfo.getInstance.mySkill != null)
            {
                DataInfo.getInstance.mySkill.draw(stage.playerStone);
            }

            // Time attack: the large number counts down from stage.stageClearTime[2] in steps of
            // 10 frames, so 900 - 456 = 444 shows 44, followed by imgSecond and the nRemindSecond
            // digit.
            if (stage.gameType == Stage.TYPE_TIMEATTACK)
            {
                int dw = 0;
                int nStage_ClearTime = stage.stageClearTime[2] - stage.playTimeTimer.getFrame();
                int stageClearTime = nStage_ClearTime / 10;

                imgTimeBox.draw(134, 48);

                // The three branches differ only in start position by size, 262 for 100 and up,
                // 240 for two digits and 226 for one, and each places imgSecond and the second
                // number relative to the width dw that drawNumber returns.
                if (stageClearTime >= 100)
                {
                    dw = DataInfo.getInstance.getNumber(10, 0).drawNumber(stageClearTime,
                           (int)(262), (int)(102), true, 1, 0);
                    imgSecond.draw(dw + 236, 112, Image2D.RIGHT);
                    DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond,
                        (int)(230 + dw - 8), (int)(102), true, 1, 0);
                }
                else if (stageClearTime >= 10)
                {
                    dw = DataInfo.getInstance.getNumber(10, 0).drawNumber(stageClearTime,
                        (int)(240), (int)(102), true, 1, 0);
                    imgSecond.draw(dw + 246, 112, Image2D.RIGHT);
                    DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond,
                        (int)(240 + dw - 8), (int)(102), true, 1, 0);
                }
                else
                {
                    dw = DataInfo.getInstance.getNumber(10, 0).drawNumber(stageClearTime,
                        (int)(226), (int)(102), true, 1, 0);
                    imgSecond.draw(dw + 256, 112, Image2D.RIGHT);
                    DataInfo.getInstance.getNumber(10, 1).drawNumber(nRemindSecond,
                        (int)(250 + dw - 8), (int)(102), true, 1, 0);
                }

                // When the countdown reaches 0 the player's HP is set to 0, so during battle the
                // result check further down reports a loss in this same frame.
                if (nStage_ClearTime <= 0) stage.myHP[0] = 0;

            }
            else if (stage.isUnlimit && stage.gameType != Stage.TYPE_SCORE)
            {
                pSelectLaneInfo.imgUI[15].draw(DataInfo.getInstance.getNumber(2, 2).drawNumber(stage.waveCounter,
                        (int)(78), (int)(88)) + 114, 100);
            }

            // Per-mode enemy readout: defence, boss attack and time attack show enemy HP above and
            // left of enemyPos, score mode shows enemyHP[1] - enemyHP[0] as the score, and
            // mountain mode shows a goal.
            switch (stage.gameType)
            {
                case Stage.TYPE_DEFENCE:
                    drawHP(stage.enemyHP[0], stage.enemyHP[1],
                        stage.enemyPos.x - 236, stage.enemyPos.y - 140, false);
                    break;

                case Stage.TYPE_BOSSATTACK:
                    drawHP(stage.enemyHP[0], stage.enemyHP[1],
                        stage.enemyPos.x - 236, stage.enemyPos.y - 140, false);
                    break;

                case Stage.TYPE_TIMEATTACK:
                    drawHP(stage.enemyHP[0], stage.enemyHP[1],
                        stage.enemyPos.x - 236, stage.enemyPos.y - 140, false);
                    break;

                case Stage.TYPE_SCORE:
                    DataInfo.getInstance.getNumber(2, 3).drawNumber(stage.enemyHP[1] - stage.enemyHP[0],
                        (int)(stage.enemyPos.x), (int)(stage.enemyPos.y), true, 1, 0);
                    break;
                case Stage.TYPE_MOUNTAIN:
                    if (nShot != 1)
                    {
                        // goalVar packs the stone kind in its upper bits and the target in its low
                        // 8 bits: goalVar = (2 << 16) | 30 gives kk = 2, icon imgUI[7], then
                        // playerStone[2] and 30 around imgSlush. Nothing is shown while the ready
                        // motion plays.
                        int kk = stage.goalVar >> 16;
                        pSelectLaneInfo.imgUI[5 + kk].draw(GameManager.ASW - 196, 64);
                        imgSlush.draw(GameManager.ASW - 82, 82);
                        DataInfo.getInstance.getNumber(3, 2).drawNumber(stage.playerStone[kk], GameManager.ASW - 80, 68, true, 1, 0);
                        DataInfo.getInstance.getNumber(2, 2).drawNumber(stage.goalVar & 255, GameManager.ASW - 70, 80);
                    }
                    break;
                default:
                    break;
            } // switch

            drawHP(stage.myHP[0], stage.myHP[1],
                 stage.playerPos.x, stage.playerPos.y, true);

            // When the skill list has no focus or its selected slot is empty, skillNameLen becomes
            // -5, which narrows the info tap zone in point.
            if (DataInfo.getInstance.mySkill.isFocus &&
                DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select] != null)
            {
            }
            else
            {
                skillNameLen = -5;
            }

            // The info panel of the skill chosen in point is drawn for as long as idxInfoSkill is
            // set.
            if (idxInfoSkill >= 0)
            {
                DataInfo.getInstance.mySkill.skill[idxInfoSkill].drawInfo(
                    GameManager.cx - 164, GameManager.cy - 200, false,
                    false, false, 0);
            }

            // When the ready motion ends the stage resumes, the play timer restarts so play and
            // clear times count from here, back-button notifications are allowed, and nShot moves
            // to 2 (battle).
            if (nShot == 1)
            {
                if (mmr != null)
                {
                    mmr.draw(GameManager.cx, GameManager.cy, -6);
                    if (mmr.IsPlay() == false)
                    {
                        mmr.destroy();
                        mmr = null;
                        stage.resume();

                        stage.playTimeTimer.reset();

                        m_bReadyGoComplete = true;
                        
                        nShot = nShot + 1;
                    }
                }
            }
            else if (nShot == 4)
            {
                if (mmr != null)
                {
                    if (mmr.getFrame() < 8)
                    {
                        Graphics2D.fillScreen(0x80000000, Image2D.FILL);
                    }
                    else
                    {
                        Graphics2D.fillScreen(0x80000000, Image2D.FILL);
                        if (pSelectLaneInfo.price > 0)
                        {
                            imgStar[3, 0].draw(GameManager.cx - 60,
                                GameManager.cy + 70);
                            DataInfo.getInstance.getNumber(3, 0).drawNumber(pSelectLaneInfo.price,
                                GameManager.cx, GameManager.cy + 76, Image2D.depth);
                        }
                    }

                    mmr.draw(GameManager.cx, GameManager.cy, -6);
                }
            }
            else if (nShot == 3)
            {
                Graphics2D.fillScreen(0x80000000, Image2D.FILL);
                if (mmr != null)
                {
                    mmr.draw(GameManager.cx, GameManager.cy, -6);
                    int mf = mmr.getFrame();

                    if (mf > 6)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            imgStar[clearValue > j ? 1 : 0, j].draw(
                                GameManager.cx - 116 + j * 76, GameManager.cy - 112);
                        }

                        // PlayTime
                        int pr = stage.playTimeTimer.getFrame();
                        int sk = DataInfo.getInstance.getNumber(3, 6).drawNumber(
                            pr / 10, GameManager.cx - 70, GameManager.cy - 152);
                        imgSecond2.draw((GameManager.cx - 36) + sk - 24,
                            GameManager.cy - 144);
                        DataInfo.getInstance.getNumber(3, 7).drawNumber(
                            pr % 10, GameManager.cx - 48 + sk, GameManager.cy - 152);

                        if (pSelectLaneInfo.price > 0)
                        {
                            imgStar[3, 0].draw(GameManager.cx - 60,
                                GameManager.cy + 70);
                            DataInfo.getInstance.getNumber(7, 5).drawNumber(pSelectLaneInfo.price,
                                GameManager.cx, GameManager.cy + 76, Image2D.depth);
                        }
                    }
                    if (mmr.IsPlay() == false)
                    {
                    }
                }
            }
            else
            {

                // Battle result check, guarded by m_bResultPopup so it fires once per round; the
                // player's HP is tested first, so if both sides reach 0 in the same frame the
                // round is a loss.
                if (stage.myHP[0] <= 0)
                {
                    if (m_bResultPopup == false)
                    {
                        PacketSyncInfo.getInstance.SetShffle(false);
                        m_bResultPopup = true;
                        LoseDisplay();
                    }
                }
                else if (stage.enemyHP[0] <= 0)
                {
					if ( m_bResultPopup == false )
					{
						PacketSyncInfo.getInstance.SetShffle(false);
						m_bResultPopup = true;
						int idx = Stage.getStageIndex(DataInfo.getInstance.selStage, true);
						DataInfo.getInstance.idxWorldmapScript = DataInfo.getInstance.selStage+1;
						int st = stage.playTimeTimer.getFrame();
						// Star rating from the clear frame: below stageClearTime[1] gives 3, below
						// stageClearTime[0] gives 2, otherwise 1; with 600 and 900 as those
						// limits, a clear at frame 750 earns 2.
						if(stage.stageClearTime[1] > st) clearValue = 3;
						else if(stage.stageClearTime[0] > st) clearValue = 2;
						else clearValue = 1;
						
						int level = DataInfo.getInstance.selLevel;
						int selStage = DataInfo.getInstance.selStage;
						int prev2 = DataInfo.getInstance.getLastClearValue();
						// Only stars above the stored best pay out, 100 per new star: a stored 1
						// and a new 3 add 200 to the price and store 3. This runs before
						// WinDisplay, so the bonus is paid out with the rest of the price.
						if(clearValue > DataInfo.getInstance.stageClearValue[level,selStage]){
							pSelectLaneInfo.price += ( clearValue - DataInfo.getInstance.stageClearValue[level,selStage]) * 100;
							DataInfo.getInstance.stageClearValue[level,selStage] = clearValue;
						}
						
						int prev3 = DataInfo.getInstance.getLastClearValue2();
						// WinDisplay also sets nShot to 3 so the win screen starts next frame; the
						// progress is then saved and the next stage number is passed to
						// UpdateSingleState.
						WinDisplay();

						MainApp.getInstance.saveGameData();
						MainApp.getInstance.saveConfiguration();
						MainApp.getInstance.UpdateSingleState(selStage + 1);
					}
                }
            }
            if (stage.rt.x >= 0)
            {
            }
            // The static image is drawn last, at depth -7.
            if ( img != null ) {
            	img.draw( 4 , 0 ).setZ( -7 ); // tst
            }
        }
    } // draw

    /// <summary>
    /// Picks the first usable skill slot for automatic casting in three passes: affordable ONE_LANE
    /// skills castable on lane 0 with the current offset and side, then affordable STRUCTURE skills
    /// tried on lanes 0 to 2 at each castOffsetCheck offset, then any affordable skill castable on
    /// lane 0. Returns -1 when none fits or the skill list is missing.
    /// </summary>
    int getAutoCastSkill()
    {

        int idx = -1;

        if (DataInfo.getInstance.mySkill == null) return idx;

        for (int i = 0; i < 7; i++)
        {

            if (DataInfo.getInstance.mySkill.skill[i] != null)
            {
                if (DataInfo.getInstance.mySkill.skill[i].type == Skill.ONE_LANE)
                {
                    if (DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone))
                    {
                        if (DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, 0, castOffset, castSide))
                        {
                            idx = i;
                            return idx;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < 7; i++)
        {

            if (DataInfo.getInstance.mySkill.skill[i] != null)
            {
                if (DataInfo.getInstance.mySkill.skill[i].type == Skill.STRUCTURE)
                {
                    if (DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone))
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 5; k++)
                            {
                                if (DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, j, castOffsetCheck[k], castSide))
                                {
                                    // The offset that worked is written to castOffset for
                                    // autocasting to reuse; autocasting chooses the lane
                                    // separately.
                                    castOffset = castOffsetCheck[k];
                                    idx = i;
                                    return idx;
                                }
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < 7; i++)
        {

            if (DataInfo.getInstance.mySkill.skill[i] != null)
            {
                if (DataInfo.getInstance.mySkill.skill[i].available(stage.playerStone))
                {
                    if (DataInfo.getInstance.mySkill.skill[i].IsCastSkill(stage, Creature.PLAYER, 0, castOffset, castSide))
                    {
                        idx = i;
                        return idx;
                    }
                }
            }
        }

        return idx;

    } // getAutoCastSkill

    /// <summary>
    /// Queues an automatic cast when none is pending: picks a skill with getAutoCastSkill, picks a
    /// lane weighted by the enemy mob count per lane, and sets the offset and side.
    /// </summary>
    void autocasting()
    {

        int nSum;

        if (castSkill < 0)
        {
            castSkill = getAutoCastSkill();

            if (castSkill >= 0)
            {
                // random LANE
                nSum = stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1] + stage.nEnemyMobNumberlane[2];
                // Random.Range with int arguments excludes the upper bound, so the roll is 0 to
                // nSum. With counts 2, 3 and 1 the roll is 0 to 6: 0 to 2 gives lane 0, 3 to 5
                // lane 1 and 6 lane 2. With no enemies the roll is 0 and lane 0 is chosen.
                castLane = UnityEngine.Random.Range(0, nSum + 1);
                if (castLane <= stage.nEnemyMobNumberlane[0])
                {
                    castLane = 0;
                }
                else if (castLane <= stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1])
                {
                    castLane = 1;
                }
                else if (castLane <= (stage.nEnemyMobNumberlane[0] + stage.nEnemyMobNumberlane[1] + stage.nEnemyMobNumberlane[2]))
                {
                    castLane = 2;
                }

                // With exactly one enemy a roll of 0 would still pick lane 0, so the lane holding
                // that enemy is chosen directly.
                if (nSum == 1)
                {
                    if (stage.nEnemyMobNumberlane[1] == 1)
                    {
                        castLane = 1;
                    }
                    else if (stage.nEnemyMobNumberlane[2] == 1)
                    {
                        castLane = 2;
                    }
                }

                // Structure skills keep the offset found by getAutoCastSkill; all other skills use
                // the player's current offset.
                if (DataInfo.getInstance.mySkill.skill[castSkill] != null && DataInfo.getInstance.mySkill.skill[castSkill].type == Skill.STRUCTURE)
                {
                    // already
                }
                else
                {
                    castOffset = pSelectLaneInfo.selectOffset;
                }
                castSide = 0;
            }
        }
    } // autocasting

    /// <summary>
    /// Copies the player's selection into the cast fields unless a cast is already pending; the
    /// next draw fires it through cast.
    /// </summary>
    void casting()
    {

        if (castSkill < 0)
        {
            castSkill = DataInfo.getInstance.mySkill.select;
            castLane = pSelectLaneInfo.selectLane;
            castOffset = pSelectLaneInfo.selectOffset;
            castSide = pSelectLaneInfo.selectSide;
        }
        else
        {
        }
    } // casting

    /// <summary>
    /// Fires the queued cast. While there is no AI, the AI is paused or nothing is queued it
    /// returns false and keeps the queue. Past those checks the queue is cleared whether or not the
    /// cast succeeds, so a failed cast is dropped rather than retried. Casting happens only when
    /// bAI is true, which is what draw passes.
    /// </summary>
    public bool cast(bool bAI = false)
    {
        if (stage.ai == null) return false;

        if (stage.ai.isPause || castSkill < 0)
        {
            return false;
        }

        if (DataInfo.getInstance.mySkill.skill[castSkill] != null)
        {
            if (DataInfo.getInstance.mySkill.skill[castSkill].available(stage.playerStone))
            {
                if (bAI == true)
                {
                    if (DataInfo.getInstance.mySkill.skill[castSkill].castSkill(stage,
                            Creature.PLAYER, castLane, castOffset, castSide))
                    {
                        // 2015.05.04 ADD
                        if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL00)
                        {
                            if (nAC3Level == 0)
                            {
                                puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
                            }
                        }
                        else if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL01)
                        {
                            if (nAC3Level == 1)
                            {
                                puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
                            }
                        }
                        else if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL02)
                        {
                            if (nAC3Level == 2)
                            {
                                puzzleInfo.getInstance.IncrementGoblinUnitCreateCount();
                            }
                        }
                        else if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL03)
                        {
                            if (nAC4Level == 0)
                            {
                                puzzleInfo.getInstance.IncrementThunderBolt();
                            }
                        }
                        else if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL04)
                        {
                            if (nAC4Level == 1)
                            {
                                puzzleInfo.getInstance.IncrementThunderBolt();
                            }
                        }
                        else if (DataInfo.getInstance.mySkill.skill[castSkill].index == Def.SKIL06)
                        {
                            if (nAC4Level == 2)
                            {
                                puzzleInfo.getInstance.IncrementThunderBolt();
                            }
                        }

                        // After a successful cast the skill is marked used, structures are
                        // counted, and the stone cost is taken.
                        DataInfo.getInstance.mySkill.skill[castSkill].m_bUse = true;
                        if (DataInfo.getInstance.mySkill.skill[castSkill].type == Skill.STRUCTURE)
                        {
                            puzzleInfo.getInstance.IncrementStructureCreateCount();
                        }

                        DataInfo.getInstance.mySkill.skill[castSkill].spendStone(stage.playerStone);

						castSkill = -1; // dup
						return true;
					}
				}
			}
		} // if
		
		castSkill = -1; // dup
		return false;
	}
	
	/// <summary>
	/// Collects every stone stage.getStone returns until it gives a negative value, playing a sound
	/// per stone: kinds 0 to 3 go into playerStone, a diamond counting 3 and the others 1, and kind
	/// 4 adds 5 to the price. A diamond, an iron stone and a kind 4 give diamond +3, iron +1 and
	/// price +5. Returns true when anything was collected.
	/// </summary>
	public bool autoEatElroro(){
		
		bool ret = false;
		int stone;
		while((stone = stage.getStone()) >= 0){
			Ctrl.theSoundMgr.play(SoundManager.COLLECT);
			if(stone < 4){
				if(stone == DataInfo.STONE_DIAMOND){
					stage.playerStone[stone] += 3;
				}else{
					stage.playerStone[stone] ++;
				}	
			}else if(stone == 4){ // Stone1 : $
				pSelectLaneInfo.price += 5;
			}
			ret = true;
		} // while
		return ret;
	} // autoEatElroro
	
	/// <summary>
	/// Same as autoEatElroro, but only for stones at the tapped point. Kind 4 also spawns an
	/// effect at that point.
	/// </summary>
	public bool eatElroro(int px, int py){

		// A true result makes point treat the tap as collection and skip skill targeting for it.
		bool ret = false;
		int stone;
		while((stone = stage.getStone(px, py)) >= 0){
			Ctrl.theSoundMgr.play(SoundManager.COLLECT);
			if(stone < 4){
				if(stone == DataInfo.STONE_DIAMOND){
					stage.playerStone[stone] += 3;
				}else{
					stage.playerStone[stone] ++;
				}	
			}else if(stone == 4){ // Stone1 : $
				pSelectLaneInfo.price += 5;
				stage.es.add(100, px, py, 5, null ); // tst
			}
			ret = true;
		} // while
		return ret;
	} // eatElroro
	
	/// <summary>
	/// Handles one touch, type 0 for press and 1 for release. A press picks the dragged skill and
	/// previews its target; a release in battle collects stones or casts, closes or opens the skill
	/// info panel, and on the result screens leaves the scene once the motion is far enough along.
	/// </summary>
	public void point(int type, int px, int py){
		
		if(stage == null || stage.ai == null) return;
		
		// While the AI is paused, battle taps are ignored unless the tutorial count is 3; in other
		// phases taps go on so the result screens still respond.
		if(stage.ai.isPause){
			
			if(img != null && type == 1){ // tst
				stage.ai.point();
			}
			
			if(nShot == 2 && DataInfo.getInstance.getTutorialCount() != 3)
			{
				return;
			}
		}
		
		// The skill list gets the touch first; a nonzero return means it handled it.
		if(DataInfo.getInstance.mySkill.point(type, px, py) != 0) return;
		
		if(type == 1){
			
			switch(nShot){
				
			case 2:
				
				// On release in battle, a tap that collects stones is not used for casting;
				// otherwise an affordable dragged skill is retargeted from the release point and
				// queued.
				if(eatElroro(px, py) == false && dragSkill != null && dragSkill.available(stage.playerStone)){
						
						switch(dragSkill.type){
							
						case 5:
							int x;
							// Maps the tap into lane space: y and z start as offsets from lane 0's
							// origin, then x = z + y/2 and z = z - y/2 give the value that picks
							// the lane (new y) and the one along it (z). Lane 0 at (100, 300) and
							// a tap at (220, 350) give y = 100, z = 80, then y = 130 and z = 30 -
							// 10 = 20. The >> 1 floors negative values.
							int y = px - (stage.lane[0].pos.x + 20);
							int z = py - (stage.lane[0].pos.y - 30);
							x = z + (y >> 1);
							z -= (y >> 1);
							y = x;
							z -= 10;
							pSelectLaneInfo.selectOffset = -1;
							if(y > 0 && y < 280 && z > 0 && z < 440){
								// Lanes are 80 + (4 - laneNum) * 16 wide: with 3 lanes each is 96,
								// so y = 130 falls in lane 1; an index at or past laneNum becomes
								// -1.
								pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
								if(pSelectLaneInfo.selectLane >= stage.laneNum) pSelectLaneInfo.selectLane = -1; // lane
								else if(z >= 0 && z < 440){
									pSelectLaneInfo.selectSide = -1; // fire
								}else if(z < 0){
									pSelectLaneInfo.selectSide = -1; // fire
								}else{
									pSelectLaneInfo.selectSide = -2; // ice
								}
							}else{
								pSelectLaneInfo.selectLane = -1;
							}
							break;
						// Lane skills use the same mapping and select their own side (0) for taps
						// inside the field.
						case Skill.ONE_LANE:
						case Skill.ONLY_CASTLE:
						case Skill.RETURN:
							y = px - (stage.lane[0].pos.x + 20);
							z = py - (stage.lane[0].pos.y - 30);
							x = z + (y >> 1);
							z -= (y >> 1);
							y = x;
							z -= 10;							
							pSelectLaneInfo.selectOffset = -1;
							if(y > 0 && y < 280 && z > 0 && z < 440){
								pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
								if(pSelectLaneInfo.selectLane >= stage.laneNum) pSelectLaneInfo.selectLane = -1; // lane
								else if(z >= 0 && z < 440){
									pSelectLaneInfo.selectSide = 0; // own
								}else if(z < 0){
									pSelectLaneInfo.selectSide = -1; // fire
								}else{
									pSelectLaneInfo.selectSide = -2; // ice
								}
							}else{
								pSelectLaneInfo.selectLane = -1;
							}
							break;
						// The chosen mob is stored in selectSide plus one; the code after this
						// switch subtracts one again to look it up.
						case Skill.ALL_ENEMY:
						case Skill.ONLY_ENEMY:
							pSelectLaneInfo.selectSide = stage.selectMob(px, py,
																dragSkill.var3) + 1;
							break;
						// Structures and magic shift z by 20 instead of 10 and also keep a
						// position along the lane: selectOffset = z / 2, so z = 200 gives 100.
						case Skill.STRUCTURE:
						case Skill.MAGIC:
							y = px - (stage.lane[0].pos.x + 20);
							z = py - (stage.lane[0].pos.y - 30);
							x = z + (y >> 1);
							z -= (y >> 1);
							y = x;
							z -= 20;							
							pSelectLaneInfo.selectSide = 0; // own
							if(y > 0 && y < 280 && z > 0 && z < 440){
								pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
								if(pSelectLaneInfo.selectLane >= stage.laneNum) {
									pSelectLaneInfo.selectLane = -1; // lane
									pSelectLaneInfo.selectOffset = -1;
								}else if(z >= 0 && z < 440){
									pSelectLaneInfo.selectOffset = z/2; // ice
								}else{
									pSelectLaneInfo.selectOffset = -1;
								}
							}else{
								pSelectLaneInfo.selectLane = -1;
							}
							break;
						} // switch
						
						// Queues the cast unless one is already pending.
						casting();
					}else{

						// A tap that neither collects nor casts first closes an open info panel
						// and resumes the stage.
						if(idxInfoSkill >= 0){
							idxInfoSkill = -1;
							DataInfo.getInstance.mySkill.isFocus = false;
							stage.resume();
							return;
						}
						
						// Otherwise a tap at the right edge within 50 px above the skill list's
						// top opens the info panel for the selected skill and pauses the stage.
						if(px > GameManager.ASW - 8 - skillNameLen
							&& py > DataInfo.getInstance.mySkill.rt.y - 50
							&& py <= DataInfo.getInstance.mySkill.rt.y){
                            idxInfoSkill = DataInfo.getInstance.mySkill.select;
							stage.pause();
							return;
						}
						
					} // if-else
				// The targeted mob loses its highlight and the lane selection is cleared on every
				// battle release; the queued cast keeps its own copy.
				if(pSelectLaneInfo.selectSide > 0){
					Creature mb = stage.mobList.getMobID(pSelectLaneInfo.selectSide-1);
					if(mb != null){
						mb.isTarget = false;
					}
				}
				pSelectLaneInfo.selectLane = -1;
				break;
				
			// After frame 8 of the lose motion a tap stores the best result for stages where
			// getStageIndex gives a nonzero upper part and a low byte of 1, saves, and moves to
			// scene 777. Score mode stores enemyHP[1] - enemyHP[0]; other modes store waveCounter,
			// each only when higher than the stored value.
			case 4:
				if(mmr.IsPlay() == false){
				}
				if(mmr.getFrame() > 8){
					
					int idx = Stage.getStageIndex( DataInfo.getInstance.selStage, false );
					if(idx >> 8 > 0 && (idx & 255) == 1){
						if(stage.gameType == Stage.TYPE_SCORE){
							if(DataInfo.getInstance.stageClearValue[DataInfo.getInstance.selLevel,
											DataInfo.getInstance.selStage] <
								stage.enemyHP[1] - stage.enemyHP[0]){
										DataInfo.getInstance.stageClearValue[DataInfo.getInstance.selLevel,
											DataInfo.getInstance.selStage] =
											stage.enemyHP[1] - stage.enemyHP[0];
							}
						}else{ 
							if(DataInfo.getInstance.stageClearValue[DataInfo.getInstance.selLevel,
								DataInfo.getInstance.selStage] < stage.waveCounter ) {
								DataInfo.getInstance.stageClearValue[DataInfo.getInstance.selLevel,
									DataInfo.getInstance.selStage] = stage.waveCounter;
							}
						}
						
					} // if
					MainApp.getInstance.saveGameData();
					MainApp.getInstance.saveConfiguration();
					if(mmr != null){
						mmr.destroy();
						mmr = null;
					}
					nNotificationID = 777;
					procBtnNotification();
				} // if
				break;
			// After frame 9 of the win motion a tap leaves through notification 444.
			case 3:
				if(mmr != null && mmr.getFrame() > 9){
					mmr.destroy();
					mmr = null;
					nNotificationID = 444; // STAGE SELECT
					procBtnNotification();
				}
				break;
			} // switch
			
		}else{
			// Press: ignored while the stage timer is paused; otherwise the focused, in-range
			// selected skill becomes dragSkill and its target is previewed with the same lane
			// mapping as on release.
			if(stage.gTimer.isPause()) return;
			
			dragSkill = null;
			if(DataInfo.getInstance.mySkill.isFocus &&
				DataInfo.getInstance.mySkill.select >= 0 &&
				DataInfo.getInstance.mySkill.select < DataInfo.getInstance.mySkill.skillNum
				&& DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select] != null){
					dragSkill = DataInfo.getInstance.mySkill.skill[DataInfo.getInstance.mySkill.select];
			}
			if(dragSkill != null && dragSkill.available(stage.playerStone)){
				switch(dragSkill.type){
				case 5:
					int x;
					int y = px - (stage.lane[0].pos.x + 20);
					int z = py - (stage.lane[0].pos.y - 30);
					x = z + (y >> 1);
					z -= (y >> 1);
					y = x;
					z -= 10;
					pSelectLaneInfo.selectOffset = -1;
					if(y > 0 && y < 280 && z > 0 && z < 440){
						pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
						if(pSelectLaneInfo.selectLane >= stage.laneNum) pSelectLaneInfo.selectLane = -1; // lane
						else if(z >= 0 && z < 440){
							pSelectLaneInfo.selectSide = -1; // fire
						}else if(z < 0){
							pSelectLaneInfo.selectSide = -1; // fire
						}else{
							pSelectLaneInfo.selectSide = -2; // ice
						}
					}else{
						pSelectLaneInfo.selectLane = -1;
					}
					
					// For type 5 skills a valid lane on press is replaced by -2.
					if(pSelectLaneInfo.selectLane >= 0) {
						pSelectLaneInfo.selectLane = -2;// OnlyOwn
					}
					
					break;
				case Skill.ONE_LANE:
				case Skill.ONLY_CASTLE:
				case Skill.RETURN:
					y = px - (stage.lane[0].pos.x + 20);
					z = py - (stage.lane[0].pos.y - 30);
					x = z + (y >> 1);
					z -= (y >> 1);
					y = x;
					z -= 10;
					pSelectLaneInfo.selectOffset = -1;
					if(y > 0 && y < 280 && z > 0 && z < 440){
						pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
						
						if(pSelectLaneInfo.selectLane >= stage.laneNum) pSelectLaneInfo.selectLane = -1; // lane
						else if(z >= 0 && z < 440){
							pSelectLaneInfo.selectSide = 0; // own
						}else if(z < 0){
							pSelectLaneInfo.selectSide = -1; // fire
						}else{
							pSelectLaneInfo.selectSide = -2; // ice
						}
					}else{
						pSelectLaneInfo.selectLane = -1;
					}
					break;
				case Skill.ALL_ENEMY:
				case Skill.ONLY_ENEMY:
					pSelectLaneInfo.selectSide = stage.selectMob(px, py,
																dragSkill.var3) + 1;
					break;
				case Skill.STRUCTURE:
				case Skill.MAGIC:
					y = px - (stage.lane[0].pos.x + 20);
					z = py - (stage.lane[0].pos.y - 30);
					x = z + (y >> 1);
					z -= (y >> 1);
					y = x;
					z -= 20;
					pSelectLaneInfo.selectSide = 0; // own
					if(y > 0 && y < 280 && z > 0 && z < 440){
						pSelectLaneInfo.selectLane = y / (80 + (4 - stage.laneNum) * 16);
						if(pSelectLaneInfo.selectLane >= stage.laneNum) {
							pSelectLaneInfo.selectLane = -1; // lane
							pSelectLaneInfo.selectOffset = -1;
						}else if(z >= 0 && z < 440){
							pSelectLaneInfo.selectOffset = z/2; // ice
						}else{
							pSelectLaneInfo.selectOffset = -1;
						}
					}else{
						pSelectLaneInfo.selectLane = -1;
					}
					break;
				} // switch
			}
			
		} // if-else
		
	} // point


    /// <summary>
    /// Per-frame driver: hides the wait indicator once loading has finished, draws only in load
    /// phase 2, paints the base scene, runs Loading on the first paint (setting phase 1 before it
    /// so it cannot run twice), and finally handles any pending notification.
    /// </summary>
    public override void onPaint()
    {

        if (MainApp.getInstance.IsShowWait() == true)
        {
            if (m_nLoading == 2)
            {
                MainApp.getInstance.ShowWait(false);
            }
            else
            {
                // do nothing    
            }
        }
        else
        {
            // do nothing	
        }

        if (m_nLoading == 2)
        {
            draw();
        }
        else
        {
            // 로딩 중 게임화면 움직이는 현상 
        }

        base.onPaint();

        if (m_nLoading == 0)
        {
            m_nLoading = 1;

            Loading();
        }

        procBtnNotification();

    } // onPaint

    /// <summary>
    /// Acts on nNotificationID: a negative value means nothing is pending; 999 stays pending until
    /// the ready motion has finished; 270 and 271 toggle auto casting and are consumed; any other
    /// value becomes MainApp's scene number and is cleared.
    /// </summary>
    void procBtnNotification()
    {
        if (nNotificationID < 0) return;

        if (nNotificationID == 999 && m_bReadyGoComplete == false)
        {
            return;
        }

        if (nNotificationID == 270 /* CtrlNotification.SOUNT_ON */ || nNotificationID == 271 /* CtrlNotification.SOUNT_OFF */ )
        {

            DataInfo.getInstance.ToggleAutoCasting();
            addAutoCastingBtn();
            nNotificationID = -1;
            return;
        }

        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }

    /// <summary>
    /// A press goes to point first; a slot is marked pressed only when the press is inside its box
    /// and its item is still held.
    /// </summary>
    public override bool onPressed(int px, int py)
    {

        point(0, px, py);
        for (int i = 0; i < 3; i++)
        {
            if (pEquipRect[i].isBound(px, py))
            {
                int nItemID = DataInfo.getInstance.getEquipItem(i);
                if (nItemID >= 0 && DataInfo.getInstance.getHaveItem(nItemID) > 0)
                {
                    m_bEquipPress[i] = true;
                }
            }
        }
        return base.onPressed(px, py);
    }

    public override bool onDragged(int px, int py)
    {

        return base.onDragged(px, py);
    }

    /// <summary>
    /// A release goes to point first; an item is used only when the release lands in the same slot
    /// box that was pressed. EQUIP0 to EQUIP3 add 10 diamond, silver, iron or bronze stones and
    /// EQUIP4 resets skill cool times; the held count drops by one, the game is saved and the
    /// counts are refreshed.
    /// </summary>
    public override bool onReleased(int px, int py)
    {

        point(1, px, py);

        for (int i = 0; i < 3; i++)
        {
            if (pEquipRect[i].isBound(px, py) && m_bEquipPress[i] == true)
            {
                int nItemID = DataInfo.getInstance.getEquipItem(i);
                if (stage != null)
                {
                    switch (nItemID)
                    {
                        case Def.EQUIP0:
                            stage.playerStone[DataInfo.STONE_DIAMOND] += 10;
                            DataInfo.getInstance.DecrementHaveItem(nItemID);
                            break;
                        case Def.EQUIP1:
                            stage.playerStone[DataInfo.STONE_SILVER] += 10;
                            DataInfo.getInstance.DecrementHaveItem(nItemID);
                            break;
                        case Def.EQUIP2:
                            stage.playerStone[DataInfo.STONE_IRON] += 10;
                            DataInfo.getInstance.DecrementHaveItem(nItemID);
                            break;
                        case Def.EQUIP3:
                            stage.playerStone[DataInfo.STONE_BRONZE] += 10;
                            DataInfo.getInstance.DecrementHaveItem(nItemID);
                            break;
                        case Def.EQUIP4:
                            DataInfo.getInstance.mySkill.InitCoolTime();
                            DataInfo.getInstance.DecrementHaveItem(nItemID);
                            break;
                        default:
                            break;
                    }

                    MainApp.getInstance.saveGameData();
                    CalculateItem();

                }
                else
                {
                   
               
                }
            }
        }

        // Press flags are cleared on every release, so a later release over a slot does nothing
        // without a new press.
        for (int i = 0; i < 3; i++)
        {
            m_bEquipPress[i] = false;
        }

        return base.onReleased(px, py);
    }

    /// <summary>
    /// In replay mode the winner is stored and the pause popup scene opened, and OnResultPausePopup
    /// later reads the winner back; otherwise the local player's RID is compared with the winner to
    /// show the win or the loss, and scene 700 follows.
    /// </summary>
    public void OnResultPopup(int nPlayerID)
    {
        if (MainApp.getInstance.nPopupState == CtrlNotification.REPLAY_ON)
        {
            PacketSyncInfo.getInstance.SetWinID(nPlayerID);
            MainApp.getInstance.nScene = CtrlScene.PAUSE_POPUP;
        }
        else
        {
            if (MainApp.my.RID == nPlayerID)
            {
                m_bMyWin = true; // victory
                WinDisplay();
            }
            else
            {
                m_bMyWin = false; // defeat
                LoseDisplay();
            }

            nNotificationID = 700; // STAGE_CLEAR
            procBtnNotification();

        } // if-else
    } // OnResultPopup

    /// <summary>
    /// Decides win or loss from the winner stored by OnResultPopup, shows it, and moves on to scene
    /// 700.
    /// </summary>
    public void OnResultPausePopup()
    {

            if (MainApp.my.RID == PacketSyncInfo.getInstance.getWinID())
            {
                m_bMyWin = true; // victory
                WinDisplay();
            }
            else
            {
                m_bMyWin = false; // defeat
                LoseDisplay();
            }

        nNotificationID = 700; // STAGE_CLEAR
        procBtnNotification();

    } // OnResultPausePopup

}
