/// <summary>
/// Runs one lane battle. It reads a stage record from a cached stageset script, builds up to three
/// isometric lanes of 11 tiles each, tracks player and enemy HP, spawns stones and coins on timers,
/// and draws the field, flags, opponent sprite and stone counters each frame. The static getters
/// each rewind the shared script to a record with setMissionScript and read forward from its start,
/// so they depend on one record layout: four bytes, two strings, an opponent structure byte, three
/// lane bytes, two ints, ten two-byte skill entries and three clear times. The constructor picks
/// the stage and lays out lanes and images, and setEnemy must follow it, since it creates the AI,
/// the opponent and top-bar images and the HP values that draw and pause use; scene must also be
/// assigned before draw reads it. popStone fills stoneList, drawStone animates it and the getStone
/// overloads empty it, while destory frees everything and sets m_bDestroy so a later draw returns
/// at once.
/// </summary>
public class Stage {
    public int[] nBoxInfoXpos = { 140, 370 };
    public int[] nBoxInfoYpos = { 547, 0 };
    private Image2D[] imgBoxInfo = new Image2D[2];
    /// <summary>
    /// Slots 0 to 2 hold coins and slots 3 to 14 hold stones placed on lanes; popStone fills the
    /// first free slot of the matching range, and drawStone and getStone index imgStone by the same
    /// slot number.
    /// </summary>
    public Stone[] stoneList = new Stone[15];
    public int[] enemyStone = new int[4];
    /// <summary>
    /// Collected count per stone type. Index 3 is drawn as the first HUD counter, and popStone
    /// stops adding types 0 to 3 once a count reaches 50 unless gameType is 2.
    /// </summary>
    public int[] playerStone = new int[4];
    /// <summary>
    /// Flag frame chosen for each lane in draw; the enemy's frames are the player's frames shifted
    /// up by 4.
    /// </summary>
    public int[] nFlagFrame = new int[3];
    /// <summary>
    /// Permutation of the lane indices 0..laneNum-1. The constructor fills it in order,
    /// initRandLane shuffles it, and getRandLane hands it out round-robin.
    /// </summary>
    public byte[] randLane = new byte[3];
    public int[] nEnemyMobNumberlane = new int[3];
    /// <summary>
    /// Three values read with getByte2 from the end of the stage record in setEnemy.
    /// </summary>
    public int[] stageClearTime = new int[3];
    public RECT rt = new RECT();
    public EffectSet es = new EffectSet();
    /// <summary>
    /// Stone types shown in the HUD, from left to right; a negative entry ends the row, because
    /// draw stops there.
    /// </summary>
    public int[] stoneAr = new int[3];
    /// <summary>
    /// Only the first laneNum entries are created; the remaining entries stay null.
    /// </summary>
    public BattleLane[] lane = new BattleLane[3]; /* 레인 */
    public int[] myHP = new int[2];// 0:현재 HP, 1:전체 HP
    public int[] enemyHP = new int[2];
    /// <summary>
    /// Lane types from the stage record, with 254 and 255 mapped to -1 by getStageLane; entries
    /// from 0 to 254 count as lanes.
    /// </summary>
    public int[] laneType = new int[3];
    /// <summary>
    /// Multiplayer stageset script shared by every Stage. setMissionScript reloads it only when
    /// selLevel differs from loadLevel.
    /// </summary>
    public static LoadScript script;
    public bool alreadyDisposedManagedResources = false;
    /// <summary>
    /// Single-player stageset_com script, cached separately from script and tracked by its own
    /// level in loadLevelSingle.
    /// </summary>
    public static LoadScript scriptSingle;
    public SelectLaneInfo scene;
    public int m_nSelStage;
    public bool m_bRedStoneEquip = false;
    public bool m_bGreenStoneEquip = false;
    public bool m_bBlueStoneEquip = false;
    /// <summary>
    /// Slot in stoneAr given to the red stone when a skill with index 13 is equipped, and -1
    /// otherwise; green (23) and blue (33) follow the same rule.
    /// </summary>
    public int m_nRedIndex = -1;
    public int m_nGreenIndex = -1;
    public int m_nBlueIndex = -1;
    /// <summary>
    /// Level of owned skill 8 at the current ground-stone tick. It is clamped at 0 so that a
    /// negative level can never lengthen the delay.
    /// </summary>
    public int nTempHaveSkill;
    /// <summary>
    /// Delay for each lane timer created in draw; while the player holds a lane, a stone pops each
    /// time that lane's timer advances.
    /// </summary>
    public static int INTERVAL_POPSTONE_IN_CENTER;
    /// <summary>
    /// Base delay of gTimer between random ground stones. INTERVAL_POPSTONE_LEVEL is subtracted
    /// once per level of skill 8, so a base of 5000, a step of 300 and level 2 give 4400.
    /// </summary>
    public static int INTERVAL_POPSTONE_IN_GROUND;
    public static int INTERVAL_POPSTONE_LEVEL;
    public static int HP_LEVEL;// 레벨에 따른 HP 증가량
    /// <summary>
    /// Set by setEnemy when the opponent structure kind is 0; nAddOpponent becomes -80 in the same
    /// case.
    /// </summary>
    public bool bOpDefualt = false;
    public AI ai; /* AI */
    /// <summary>
    /// Indexed by lane type, tile image index and tile slot. The 33 slots give each of up to three
    /// lanes its own 11 tile images, at slot j + lane * 11.
    /// </summary>
    Image2D[,,] imgTile = new Image2D[4, 7, 33]; /* 마름모칸 */
    private Image2D imgOpponent; /* 타성 */
    private Image2D imgItemBox;
    private Image2D[,] imgFlag = new Image2D[8, 3]; /* 플래그 */
    private Image2D[,] imgStone = new Image2D[15, 5]; /* 돌 */
    private Image2D[] imgSmallStone = new Image2D[4];
    private Image2D imgTopBar; /* 최상단 배경 */
    /// <summary>
    /// gTimer paces the random ground stones and drives the bobbing offsets in draw, and coinTimer
    /// paces coins; playTimeTimer starts paused with a delay of 100.
    /// </summary>
    public Timer gTimer, coinTimer, playTimeTimer; /* 타이머 */
    public CreatureList mobList; /* 생명체 리스트 */
    /// <summary>
    /// When true, popStone adds stones straight to playerStone instead of placing a stone that must
    /// be picked up.
    /// </summary>
    public bool isAutoGet;

    /// <summary>
    /// Bits 8 to 11 hold a state code such as HITTING, and the low byte counts the frames spent in
    /// that state. draw advances the count and resets the whole value to 0 once the count passes
    /// 12.
    /// </summary>
    public int opponentState; /* 타성 */
    public int playerState; /* 타성 */
    public int strIdx; /* 문자열 출력: 시작 새로 출력 -1 */
    public int strLen;

    public int castMobNum, destroyMobNum;//전체, 파괴
    public int enemyMobDieNum, playerMobDieNum;//죽음 (Episode Mission)
    public int castSkillNum;//스킬 사용 (Episode Mission)
    /// <summary>
    /// setEnemy reads this from the first byte of the record; a value of 4 stops draw from popping
    /// lane and ground stones.
    /// </summary>
    public int gameType; //0:타성, 1:타작, 2:both, 3:에피, 4:돼지
    public bool m_bRoomMaster;
    /// <summary>
    /// setEnemy forces this to false when gameType is 0.
    /// </summary>
    public bool isUnlimit; //0:60분, 1:무한
    /// <summary>
    /// setEnemy sets this to 0 for the game types whose enemy gets 99999 HP.
    /// </summary>
    public int goalVar;

    public int waveCounter = 1;
    public int laneNum;


    public POS enemyPos, playerPos;
    /// <summary>
    /// Lane and in-lane offset under the last point passed to getSelectOffset; selectLane is -1
    /// when that point missed the grid.
    /// </summary>
    public int selectLane, selectOffset;

    public bool m_bSingle = false;
    public bool m_bDestroy = false;// Stage 내 객체를 모두 Destry 했는지
    /// <summary>
    /// Both codes occupy bits 8 to 11 of opponentState and playerState, and draw compares them
    /// after masking with 0xf00.
    /// </summary>
    public static int HITTING = 0x00000100;
    public static int CASTING = 0x00000200;
    public const int STATE_NONE = 0;
    // gameType values of the stageset records
    public const int TYPE_DEFENCE = 0;
    public const int TYPE_MOUNTAIN = 2;
    public const int TYPE_BOSSATTACK = 4;
    public const int TYPE_TIMEATTACK = 5;
    public const int TYPE_SCORE = 6;


    /// <summary>
    /// Position of the last lane handed out by getRandLane; it runs from 1 to laneNum after the
    /// first call.
    /// </summary>
    public int randCounter;
    public bool isLock;
    private int nAddYpos;
    /// <summary>
    /// Horizontal shift of the opponent sprite. It becomes -80 when the opponent structure kind is
    /// 0 and otherwise keeps its default of 0.
    /// </summary>
    private int nAddOpponent;

    /// <summary>
    /// Selects the stage record, builds the lanes and all per-stage images, and starts gTimer;
    /// setEnemy must be called afterwards to read the opponent part of the record. nRandom is used
    /// only in PVP, where it picks an entry of nRandomStage.
    /// </summary>
    public Stage(int nRandom, bool bRoomMaster, bool bSingle = false) {
        for (int i = 0; i < 3; i++) {
            nEnemyMobNumberlane[i] = 0;
        }

        // Stops background sound, but only if a sound manager exists.
        if (Ctrl.theSoundMgr != null) {
            Ctrl.theSoundMgr.bgStop();
        }

       
        m_bRedStoneEquip = false;
        m_bGreenStoneEquip = false;
        m_bBlueStoneEquip = false;
        
        m_nRedIndex = -1;
        m_nGreenIndex = -1;
        m_nBlueIndex = -1;
        
        m_bRoomMaster = bRoomMaster;
        opponentState = 0;
        waveCounter = 1;

        castMobNum = 0;
        destroyMobNum = 0;

        m_bSingle = bSingle;
        m_nSelStage = DataInfo.getInstance.selStage;

        // Single play forces AI mode on. Otherwise PVP takes the stage from the shared random
        // list, and AI mode takes the synced AI index, with 0 raised to 1.
        if (m_bSingle) {
            DataInfo.getInstance.setAiMode(true);
        }
        else {
            if (!DataInfo.getInstance.IsAiMode()) { // PVP
                m_nSelStage = DataInfo.getInstance.nRandomStage[nRandom];
            }
            else {
                m_nSelStage = PacketSyncInfo.getInstance.getAiIndex();
                if (m_nSelStage == 0) {
                    m_nSelStage = 1;
                }
            }
        }

        mobList = new CreatureList(this);
        // Fills laneType from the record; absent lanes come back as -1.
        getStageLane(m_nSelStage, m_bSingle, laneType);
        for (int i = 0; i < 3; i++) {
            // laneNum counts the valid lane types, but the loops below build lanes 0..laneNum-1,
            // so the present lanes of a record are expected to come first.
            if (laneType[i] >= 0 && laneType[i] < 255) {
                ++laneNum;
            }
            nFlagFrame[i] = 0;
            // -1 marks a HUD slot that holds no stone.
            stoneAr[i] = -1;
        }

        // arrayPos hands out HUD slots in equipment order. For example, equipping skill 23 and
        // then skill 13 gives green slot 0 and red slot 1.
        int arrayPos = 0;
        for (int i = 0; i < DataInfo.getInstance.m_nMaxEquipInventory; ++i) {
            if (DataInfo.getInstance.mySkill.skill[i] != null) {
                if (DataInfo.getInstance.mySkill.skill[i].index == 13) {
                    m_nRedIndex = arrayPos;
                    stoneAr[arrayPos++] = 0;
                    m_bRedStoneEquip = true;
                }
                else if (DataInfo.getInstance.mySkill.skill[i].index == 23) {
                    m_nGreenIndex = arrayPos;
                    stoneAr[arrayPos++] = 1;
                    m_bGreenStoneEquip = true;
                }
                else if (DataInfo.getInstance.mySkill.skill[i].index == 33) {
                    m_nBlueIndex = arrayPos;
                    stoneAr[arrayPos++] = 2;
                    m_bBlueStoneEquip = true;
                }
            }
        }

       
        for (int i = 0; i < 4; i++) {
            playerStone[i] = 0;
        }
        // Starting stone counts depend on the structure type: 1 and 7 put 10 or 20 in
        // playerStone[3]; 2, 3 and 4 put 10 in colour 0, 1 or 2, and 8, 9 and 10 put 20; 5 and 11
        // fill all four; 6 adds nothing.
        switch (DataInfo.getInstance.getStructureType()) {
        case 1:
            playerStone[3] = 10;
            break;
        case 2: //red
            if (m_nRedIndex == -1) {
                if (m_nBlueIndex != -1 && m_nGreenIndex == -1) {
                    stoneAr[1] = 0;
                }
                else if (m_nBlueIndex == -1 && m_nGreenIndex != -1) {
                    stoneAr[1] = 0;
                }
                else if (m_nBlueIndex == -1 && m_nGreenIndex == -1) {
                    stoneAr[0] = 0;
                }
                else {
                    stoneAr[2] = 0;
                }
            }

            playerStone[0] = 10;
            break;
        case 3:
            if (m_nGreenIndex == -1) {
                if (m_nBlueIndex != -1 && m_nRedIndex == -1) {
                    stoneAr[1] = 1;
                }
                else if (m_nBlueIndex == -1 && m_nRedIndex != -1) {
                    stoneAr[1] = 1;
                }
                else if (m_nBlueIndex == -1 && m_nRedIndex == -1) {
                    stoneAr[0] = 1;
                }
                else {
                    stoneAr[2] = 1;
                }
            }
            playerStone[1] = 10;
            break;
        case 4: //blue
            if (m_nBlueIndex == -1) {
                if (m_nGreenIndex != -1 && m_nRedIndex == -1) {
                    stoneAr[1] = 2;
                }
                else if (m_nGreenIndex == -1 && m_nRedIndex != -1) {
                    stoneAr[1] = 2;
                }
                else if (m_nGreenIndex == -1 && m_nRedIndex == -1) {
                    stoneAr[0] = 2;
                }
                else {
                    stoneAr[2] = 2;
                }
            }
            playerStone[2] = 10;
            break;
        case 5:
            playerStone[3] = 10;
            stoneAr[0] = 0;
            playerStone[0] = 10;
            stoneAr[1] = 1;
            playerStone[1] = 10;
            stoneAr[2] = 2;
            playerStone[2] = 10;
            break;
        case 6:
            break;
        case 7:
            playerStone[3] = 20;
            break;
        case 8: //red
            if (m_nRedIndex == -1) {
                if (m_nBlueIndex != -1 && m_nGreenIndex == -1) {
                    stoneAr[1] = 0;
                }
                else if (m_nBlueIndex == -1 && m_nGreenIndex != -1) {
                    stoneAr[1] = 0;
                }
                else if (m_nBlueIndex == -1 && m_nGreenIndex == -1) {
                    stoneAr[0] = 0;
                }
                else {
                    stoneAr[2] = 0;
                }
            }

            playerStone[0] = 20;
            break;
        case 9:
            if (m_nGreenIndex == -1) {
                if (m_nBlueIndex != -1 && m_nRedIndex == -1) {
                    stoneAr[1] = 1;
                }
                else if (m_nBlueIndex == -1 && m_nRedIndex != -1) {
                    stoneAr[1] = 1;
                }
                else if (m_nBlueIndex == -1 && m_nRedIndex == -1) {
                    stoneAr[0] = 1;
                }
                else {
                    stoneAr[2] = 1;
                }
            }
            playerStone[1] = 20;
            break;
        case 10:
            if (m_nBlueIndex == -1) {
                if (m_nGreenIndex != -1 && m_nRedIndex == -1) {
                    stoneAr[1] = 2;
                }
                else if (m_nGreenIndex == -1 && m_nRedIndex != -1) {
                    stoneAr[1] = 2;
                }
                else if (m_nGreenIndex == -1 && m_nRedIndex == -1) {
                    stoneAr[0] = 2;
                }
                else {
                    stoneAr[2] = 2;
                }
            }
            playerStone[2] = 20;
            break;
        case 11:
            playerStone[3] = 20;
            stoneAr[0] = 0;
            playerStone[0] = 20;
            stoneAr[1] = 1;
            playerStone[1] = 20;
            stoneAr[2] = 2;
            playerStone[2] = 20;
            break;
        }
        stoneAr[0] = 0;
        stoneAr[1] = 1;
        stoneAr[2] = 2;
        for (int i = 0; i < laneNum; i++) {
            lane[i] = new BattleLane(laneType[i]);
        }

        // Each lane starts neutral (side -1), with tile image 0 at its start, 1 at its end, 2 in
        // the middle and 5 elsewhere.
        for (int i = 0; i < laneNum; i++) {
            for (int j = 0; j < 11; j++) {
                if (j == 0) {
                    lane[i].imgIdx[j] = 0;
                }
                else if (j == 10) {
                    lane[i].imgIdx[j] = 1;
                }
                else if (j == 5) {
                    lane[i].imgIdx[j] = 2;
                }
                else {
                    lane[i].imgIdx[j] = 5;
                }
            }
            lane[i].side = -1;
        }

        for (int i = 0; i < 2; ++i) {
            DataInfo.strImageNameClear();
            DataInfo.strImageNameBuilder.Append("info_").Append(i);
            imgBoxInfo[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
        }

        // Every stone slot gets its own image for each type 0 to 3, plus a coin image at index 4,
        // so one slot can be shown or hidden without touching the others.
        for (int j = 0; j < 15; j++) {
            for (int i = 0; i < 4; i++) {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("ui").Append(5 + i);
                imgStone[j, i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                imgStone[j, i].setZ(-6);
            }

            imgStone[j, 4] = new Image2D(30, "coin0", false);
            imgStone[j, 4].setZ(-6);
           
        }

        for (int i = 0; i < 4; ++i) {
            DataInfo.strImageNameClear();
            DataInfo.strImageNameBuilder.Append("ui").Append(1 + i);
            imgSmallStone[i] = new Image2D(24, DataInfo.strImageNameBuilder.ToString(), false);
        }

        // Creates 4 * 7 * 33 = 924 tile images, giving every tile slot of every lane its own
        // instance for each type and image index.
        for (int j = 0; j < 4; j++) {
            for (int i = 0; i < 7; i++) {
                for (int k = 0; k < 33; k++) {
                    DataInfo.strImageNameClear();
                    DataInfo.strImageNameBuilder.Append(j).Append("_").Append(i);
                    imgTile[j, i, k] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                }
            }
        }

        // Flag images are created per frame (8) and per lane (3), so each lane can show and hide
        // its own frame.
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 3; j++) {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("f").Append(i);
                imgFlag[i, j] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
            }
        }

        // Each lane sits one step further right and lower than the one before it, and the step
        // grows as the lane count falls: 3 lanes step 84 px across and 42 px down, while 1 lane
        // steps 108 px and 54 px.
        if (laneNum == 1) {
            for (int i = 0; i < laneNum; i++) {
                lane[i].pos = new POS();
                lane[i].pos.x = (GameManager.cx + 40) + (i + 1) * (72 + (4 - laneNum) * 12);
                lane[i].pos.y = (GameManager.cy - 168) + (i + 1) * (36 + (4 - laneNum) * 6);
                randLane[i] = (byte)i;
            }
        }
        else if (laneNum == 2) {
            for (int i = 0; i < laneNum; i++) {
                lane[i].pos = new POS();
                lane[i].pos.x = (GameManager.cx + 40) + (i + 1) * (72 + (4 - laneNum) * 12);
                lane[i].pos.y = (GameManager.cy - 168) + (i + 1) * (36 + (4 - laneNum) * 6);
                randLane[i] = (byte)i;
            }
        }
        else {
            for (int i = 0; i < laneNum; i++) {
                lane[i].pos = new POS();
                lane[i].pos.x = (GameManager.cx + 40) + (i + 1) * (72 + (4 - laneNum) * 12);
                lane[i].pos.y = (GameManager.cy - 168) + (i + 1) * (36 + (4 - laneNum) * 6);
                randLane[i] = (byte)i;
            }
        }

        playerPos = new POS();
        playerPos.x = 200;
        playerPos.y = GameManager.ASH - 70;
        gTimer = new Timer(1500);

        // The first coin waits 8000 plus a random 0 to 5000; both this timer and the play-time
        // timer stay paused until they are resumed.
        coinTimer = new Timer(8000 + MathEx.rand(0, 5000));
        coinTimer.pause();
        playTimeTimer = new Timer(100);
        playTimeTimer.pause();
        selectLane = -1;

        es.stage = this;
        strLen = -1;
    }

    /// <summary>
    /// Selected level of each cached script; the initial -1 forces a load on first use.
    /// </summary>
    public static int loadLevel = -1, loadLevelSingle = -1;

    public bool IsRoomMaster() {
        return m_bRoomMaster;
    }

    /// <summary>
    /// Keeps one cached script per mode and reloads it only when the selected level changes;
    /// each mode keeps the level of its own script (loadLevel, loadLevelSingle).
    /// </summary>
    public static void setMissionScript(int idx, bool bSingle = false) {
        if (!bSingle) {
            if (script == null || loadLevel != DataInfo.getInstance.selLevel) {
                DataInfo.strScriptNameClear();
                DataInfo.strLoadScript.Append("stageset").Append(DataInfo.getInstance.selLevel);
                script = new LoadScript(DataInfo.strLoadScript.ToString());
            }
            loadLevel = DataInfo.getInstance.selLevel;
            // goOffset moves the read position to record idx, so every getter below reads from the
            // first field of the record, wherever the previous read stopped.
            script.goOffset(idx);
        }
        else {
            if (scriptSingle == null || loadLevelSingle != DataInfo.getInstance.selLevel) {
                DataInfo.strScriptNameClear();
                DataInfo.strLoadScript.Append("stageset_com").Append(DataInfo.getInstance.selLevel);
                scriptSingle = new LoadScript(DataInfo.strLoadScript.ToString());
            }
            loadLevelSingle = DataInfo.getInstance.selLevel;
            scriptSingle.goOffset(idx);
        }
    }

    /// <summary>
    /// Reads the first two bytes of the record as a big-endian number; bytes 0x01 and 0x02 give (1
    /// &lt;&lt; 8) | 2 = 258.
    /// </summary>
    public static int getStageIndex(int idx, bool bSingle = false)
    {
        setMissionScript(idx, bSingle);
        int pos11, pos12;
        if (bSingle) {
            pos11 = scriptSingle.getByte1();
            pos12 = scriptSingle.getByte1();
        }
        else {
            pos11 = script.getByte1();
            pos12 = script.getByte1();
        }

        return pos11 << 8 | pos12 & 0xff;
    }

    /// <summary>
    /// Skips the four leading bytes, the two strings and the opponent structure byte, then fills
    /// t[0..2] with the lane types, turning 254 and 255 into -1; t must hold at least three
    /// entries.
    /// </summary>
    public static void getStageLane(int idx, bool bSingle, int[] t) {
        setMissionScript(idx, bSingle);
        if (bSingle) {
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getVstring();
            scriptSingle.getVstring();
            scriptSingle.getByte1();
            for (int i = 0; i < 3; ++i) {
                t[i] = scriptSingle.getByte1();
                if (t[i] == 255 || t[i] == 254) {
                    t[i] = -1;
                }
            }
        }
        else {
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getVstring();
            script.getVstring();
            script.getByte1();
            for (int i = 0; i < 3; ++i) {
                t[i] = script.getByte1();
                if (t[i] == 255 || t[i] == 254) {
                    t[i] = -1;
                }
            }
        }
    }

    /// <summary>
    /// Reads bytes 2 and 3 of the record as a little-endian number; 0x02 followed by 0x01 gives (1
    /// &lt;&lt; 8) | 2 = 258.
    /// </summary>
    public static int getStagePieceIndex(int idx, bool bSingle = false) {
        setMissionScript(idx, bSingle);
        int pos21, pos22;
        if(bSingle) {
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            pos21 = scriptSingle.getByte1();
            pos22 = scriptSingle.getByte1();
        }
        else {
            script.getByte1();
            script.getByte1();
            pos21 = script.getByte1();
            pos22 = script.getByte1();
        }
        return (pos22 << 8 | pos21 & 0xff);
    }

    /// <summary>
    /// Returns the first string of the record, which follows its four leading bytes.
    /// </summary>
    public static string getStageName(int idx, bool bSingle = false) {
        setMissionScript(idx, bSingle);
        if (bSingle) {
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            return scriptSingle.getVstring();
        }
        else {
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            return script.getVstring();
        }
    }

    /// <summary>
    /// Reads up to ten packed skill entries that follow the lane bytes and two ints. Reading stops
    /// at the first entry whose low byte is 255, and each entry is its low byte plus the next byte
    /// shifted left by 8.
    /// </summary>
    public static void getStageSkill(int selStage, bool bSingle, Skill[] skill) {
        int[] t = new int[10];
        int n = 0;
        setMissionScript(selStage, bSingle);
        if (bSingle) {
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getVstring();
            scriptSingle.getVstring();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getInt();
            scriptSingle.getInt();
            for (int i = 0; i < 10; ++i) {
                t[i] = scriptSingle.getByte1();
                if (t[i] == 255) {
                    t[i] = -1;
                }
                if (t[i] < 0) {
                    break;
                }
                // A low byte of 12 followed by 3 gives 12 + (3 << 8) = 780, which the final loop
                // splits back into Skill(12, 3, ...).
                t[i] += (scriptSingle.getByte1() << 8);
                n++;
            }
        }
        else {
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getVstring();
            script.getVstring();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getInt();
            script.getInt();
            for (int j = 0; j < 10; ++j) {
                t[j] = script.getByte1();
                if (t[j] == 255) {
                    t[j] = -1;
                }
                if (t[j] < 0) {
                    break;
                }
                t[j] += (script.getByte1() << 8);
                n++;
            }
        }
        // Only the first n slots of skill are written; any later slots keep whatever the caller
        // put there.
        for (int i = 0; i < n; i++) {
            skill[i] = new Skill(t[i] & 0xff, t[i] >> 8 & 0xff, false, 0, 0);
        }
    }

    /// <summary>
    /// Returns the second string of the record.
    /// </summary>
    public static string getStageScript(int idx, bool bSingle = false) {
        setMissionScript(idx, bSingle);
        if (bSingle) {
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getVstring();
            return scriptSingle.getVstring();
        }
        else {
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getByte1();
            script.getVstring();
            return script.getVstring();
        }
    }

    /// <summary>
    /// The background type comes from lane 0, so at least one lane must exist.
    /// </summary>
    public int getBgType() {
        return lane[0].type;
    }

    /// <summary>
    /// Shuffles randLane with nine random swaps and restarts the getRandLane cycle at its first
    /// entry.
    /// </summary>
    public void initRandLane() {
        randCounter = 0;
        for (int i = 0; i < 9; i++) {
            int r1 = MathEx.rand(0, laneNum - 1);
            int r2 = MathEx.rand(0, laneNum - 1);
            // An XOR swap needs two distinct values, because with r1 equal to r2 it would zero the
            // slot. randLane holds distinct lane indices, so equal values can only mean the same
            // slot.
            if (randLane[r1] != randLane[r2]) {
                randLane[r1] = (byte)(randLane[r1] ^ randLane[r2]);
                randLane[r2] = (byte)(randLane[r2] ^ randLane[r1]);
                randLane[r1] = (byte)(randLane[r1] ^ randLane[r2]);
            }
        }
    }

    /// <summary>
    /// Hands out lanes in shuffled order and wraps around; with 3 lanes the counter runs 1, 2, 3,
    /// 1, ... and returns randLane[0], [1], [2], [0].
    /// </summary>
    public int getRandLane() {
        if (randCounter < laneNum) {
            randCounter++;
        }
        else {
            randCounter = 1;
        }
        return randLane[randCounter - 1];
    }

    public void setDialog(int height, int l, string text, int type) {


    }

    /// <summary>
    /// mobList may be null here; 100 is passed through to destroyAllMob.
    /// </summary>
    public void destroyMobAll() {
        if (mobList != null) {
            mobList.destroyAllMob(100);
        }
    }

    public void destroyEffectAll() {
        if (es != null) {
            es.destroyList();
        }
    }

    /// <summary>
    /// Pauses every timer the battle uses: the stage timers, mobs, effects, the AI delay, the first
    /// seven equipped skills, the lane timers and the stone timers. ai must already exist from
    /// setEnemy.
    /// </summary>
    public void pause() {
        gTimer.pause();
        coinTimer.pause();
        playTimeTimer.pause();
        mobList.pause();
        es.pause();
        if (ai.delay != null) {
            ai.delay.pause();
        }
        ai.isPause = true;
        for (int i = 0; i < 7; ++i) {
            if (DataInfo.getInstance.mySkill.skill[i] != null && DataInfo.getInstance.mySkill.skill[i].timer != null) {
                DataInfo.getInstance.mySkill.skill[i].timer.pause();
            }
        }
        for (int i = 0; i < laneNum; ++i) {
            if (lane[i].timer != null) {
                lane[i].timer.pause();
            }
        }

        for (int i = 0; i < stoneList.Length; ++i) {
            if (stoneList[i] != null && stoneList[i].timer != null) {
                stoneList[i].timer.pause();
            }
        }
    }

    /// <summary>
    /// Resumes the same set of timers that pause stops, and clears the AI pause flag that draw
    /// checks before animating hits.
    /// </summary>
    public void resume() {
        gTimer.resume();
        coinTimer.resume();
        mobList.resume();
        playTimeTimer.resume();
        es.resume();
        if (ai.delay != null) {
            ai.delay.resume();
        }
        ai.isPause = false;
        for (int i = 0; i < 7; ++i) {
            if (DataInfo.getInstance.mySkill.skill[i] != null && DataInfo.getInstance.mySkill.skill[i].timer != null) {
                DataInfo.getInstance.mySkill.skill[i].timer.resume();
            }
        }

        for (int i = 0; i < laneNum; ++i) {
            if (lane[i].timer != null) {
                lane[i].timer.resume();
            }
        }

        for (int i = 0; i < stoneList.Length; ++i) {
            if (stoneList[i] != null && stoneList[i].timer != null) {
                stoneList[i].timer.resume();
            }
        }
    }

    /// <summary>
    /// Reads the opponent half of the current record: the game type, the opponent structure image,
    /// HP for both sides, the AI skills and the clear times. The single-player and multiplayer
    /// branches read the same layout from scriptSingle and script.
    /// </summary>
    public void setEnemy(int idx) {
        for (int i = 0; i < 3; i++) {
            nEnemyMobNumberlane[i] = 0;
        }

        int stageIndex = 0;
        if (m_nSelStage == 0 && DataInfo.getInstance.idxWorldmapScript == 0) {   // 튜토리얼 단계일 시 
            stageIndex = 0;
        }
        else {
            stageIndex = m_nSelStage;
        }
        int skillIndex;

        // The AI is created before the record is read, so the skill loops below can fill ai.skill.
        ai = new AI(this, stageIndex);
        setMissionScript(stageIndex, m_bSingle);
        if (imgItemBox == null) {
            imgItemBox = new Image2D(30, "Item_slot", false);
        }
        if (imgTopBar == null) {
            imgTopBar = new Image2D(1, "ui_up", false);
        }
        if (m_bSingle) {
            // Byte 0 of the record is the game type and byte 1 the unlimited flag, which is set
            // only by a value of 1; type 0 never runs unlimited.
            gameType = scriptSingle.getByte1();
            isUnlimit = scriptSingle.getByte1() == 1;
            if (gameType == 0) {
                isUnlimit = false;
            }
            scriptSingle.getByte1();
            scriptSingle.getByte1();
            scriptSingle.getVstring();
            scriptSingle.getVstring();
            int opStructureKind = scriptSingle.getByte1();

            bOpDefualt = false;
            // In AI mode the opponent image is chosen by the structure byte of the record;
            // otherwise it comes from the other player's structure kind, and the record byte is
            // still consumed to keep later reads aligned.
            if(DataInfo.getInstance.IsAiMode() ) {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("op").Append(opStructureKind);

                if (opStructureKind == 0) {

                    bOpDefualt = true;
                    nAddOpponent = -80;
                }
                imgOpponent = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                
            }
            else {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("op").Append(StageInfo.getInstance.getOtherStructureKind());

                if ( StageInfo.getInstance.getOtherStructureKind() == 0 ) {

                    bOpDefualt = true;
                    nAddOpponent = -80;
                }

                imgOpponent = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
            }

           
            // Skips the three lane bytes and the first int.
            for (int i = 0; i < 3; i++) {
                scriptSingle.getByte1();
            }
            scriptSingle.getInt();
            // def_hp is the base HP for the player's structure type. In AI mode, owning skill 7 at
            // level n adds 100 * n, so a base of 1000 at level 3 gives 1300.
            int def_hp = def.nCharacterHP[DataInfo.getInstance.getStructureType()];
            if (DataInfo.getInstance.IsAiMode()) {
                if (DataInfo.getInstance.getHaveSKill(7) > 0) {
                    myHP[1] = myHP[0] = def_hp + 100 * DataInfo.getInstance.getHaveSKill(7);
                }
                else {
                    myHP[1] = myHP[0] = def_hp;
                }
            }
            else
            {
                // Against another player, owning skill 7 adds the HP reported by StageInfo;
                // without the skill only the base HP remains.
                if (DataInfo.getInstance.getHaveSKill(7) > 0) {
                    myHP[1] = myHP[0] = def_hp + StageInfo.getInstance.getMyHP();
                }
                else {
                    myHP[1] = myHP[0] = def_hp;
                }
            }

            // Game types 1 to 3 and 6 give the enemy 99999 HP and a goal value of 0; otherwise AI
            // mode takes the enemy HP from the record int.
            if (DataInfo.getInstance.IsAiMode()) {
                enemyHP[1] = enemyHP[0] = scriptSingle.getInt();
                if ((gameType > 0 && gameType < 4) || (gameType == 6)) {
                    enemyHP[1] = enemyHP[0] = 99999;
                    goalVar = 0;
                }
            }
            else {
                // Against a player the record HP is read and discarded, so the skill entries that
                // follow stay aligned.
                scriptSingle.getInt();
                enemyHP[1] = enemyHP[0] = def_hp + StageInfo.getInstance.getOtherHP();
            }

            if (DataInfo.getInstance.IsAiMode()) {
                ai.skillNum = 0;

                // Each of the ten entries takes two bytes, and an empty entry (255) still has its
                // second byte read, so the clear times always start 20 bytes after the first
                // entry.
                for (int i = 0; i < 10; i++) {
                    skillIndex = scriptSingle.getByte1();
                    if (skillIndex == 255) {
                        skillIndex = -1;
                    }
                    if (skillIndex >= 0) {
                        skillIndex += (int)(scriptSingle.getByte1() << 8);
                        ai.skill[i] = new Skill(skillIndex & 0xff, skillIndex >> 8 & 0xFF, false, 0, 0);
                        ai.skillNum++;
                        ai.skill[i].setMMR();
                    }
                    else {
                        scriptSingle.getByte1();
                    }
                    // mySkill has seven slots, so only the first seven passes call setMMR on the
                    // player's own skill in the same slot.
                    if (i < 7) {
                        if (DataInfo.getInstance.mySkill.skill[i] != null) {
                            DataInfo.getInstance.mySkill.skill[i].setMMR();
                        }
                    }
                }

                for (int i = 0; i < 3; i++) {
                    stageClearTime[i] = scriptSingle.getByte2();
                }
            }
            else {
                ai.skillNum = 0;

                // The opponent's seven equipped skills come from StageInfo. The record byte read
                // first is only consumed, and each branch reads a second byte, so 14 bytes pass
                // here.
                for (int i = 0; i < 7; i++) {
                    skillIndex = scriptSingle.getByte1();
                    skillIndex = StageInfo.getInstance.getOtherEquipSkillIndex(i);
                    if (skillIndex == 255) {
                        skillIndex = -1;
                    }
                    if (skillIndex >= 0) {
                        scriptSingle.getByte1();
                        ai.skill[i] = new Skill(skillIndex, StageInfo.getInstance.getOtherEquipSkillLevel(i), false, StageInfo.getInstance.getOtherEquipSkillUpgrade(i), 0);
                        ai.skillNum++;
                        ai.skill[i].setMMR();
                    }
                    else {
                        scriptSingle.getByte1();
                    }
                    if (i < 7) {
                        if (DataInfo.getInstance.mySkill.skill[i] != null) {
                            DataInfo.getInstance.mySkill.skill[i].setMMR();
                        }
                    }
                }

                // Skips the last three two-byte entries, for the same 20 bytes as the AI branch
                // before the clear times.
                for (int i = 0; i < 3; i++) {
                    scriptSingle.getByte1();
                    scriptSingle.getByte1();
                }

                for (int i = 0; i < 3; i++) {
                    stageClearTime[i] = scriptSingle.getByte2();
                }
            }


        }
        else {
            // Multiplayer record, read from script with the same layout as the single-player
            // branch.
            gameType = script.getByte1();
            isUnlimit = script.getByte1() == 1;
            if (gameType == 0) {
                isUnlimit = false;
            }
            script.getByte1();
            script.getByte1();
            script.getVstring();
            script.getVstring();
            // 스테이지 정보 읽기
            int opStructureKind = script.getByte1();



            if (DataInfo.getInstance.IsAiMode()) {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("op").Append(opStructureKind);

                if (opStructureKind == 0) {
                    bOpDefualt = true;
                    nAddOpponent = -80;
                }
                imgOpponent = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
            }
            else {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("op").Append(StageInfo.getInstance.getOtherStructureKind());

                if (StageInfo.getInstance.getOtherStructureKind() == 0) {
                    bOpDefualt = true;
                    nAddOpponent = -80;
                }
                imgOpponent = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
            }

            for (int i = 0; i < 3; i++) {
                script.getByte1();
            }
            script.getInt();
            int def_hp = def.nCharacterHP[DataInfo.getInstance.getStructureType()];
            if (DataInfo.getInstance.IsAiMode()) {
                if (DataInfo.getInstance.getHaveSKill(7) > 0) {
                    myHP[1] = myHP[0] = def_hp + 100 * DataInfo.getInstance.getHaveSKill(7);
                }
                else {
                    myHP[1] = myHP[0] = def_hp;
                }
            }
            else {
                // In multiplayer against a player, the player's HP comes straight from StageInfo,
                // without def_hp added.
                myHP[1] = myHP[0] = StageInfo.getInstance.getMyHP();
            }

            if (DataInfo.getInstance.IsAiMode()) {
                enemyHP[1] = enemyHP[0] = script.getInt();
                if ((gameType > 0 && gameType < 4) || (gameType == 6)) {
                    enemyHP[1] = enemyHP[0] = 99999;
                    goalVar = 0;
                }
            }
            else {
                script.getInt();
                // The enemy HP likewise comes straight from StageInfo, after the record int is
                // read and discarded.
                enemyHP[1] = enemyHP[0] = StageInfo.getInstance.getOtherHP();
            }

            if (DataInfo.getInstance.IsAiMode()) {
                ai.skillNum = 0;

                for (int i = 0; i < 10; ++i) {
                    skillIndex = script.getByte1();
                    if (skillIndex == 255) {
                        skillIndex = -1;
                    }
                    if (skillIndex >= 0) {
                        skillIndex += (int)(script.getByte1() << 8);
                        ai.skill[i] = new Skill(skillIndex & 0xff, skillIndex >> 8 & 0xFF, false, 0, 0);
                        ai.skillNum++;
                        ai.skill[i].setMMR();
                    }
                    else {
                        script.getByte1();
                    }
                    if (i < 7) {
                        if (DataInfo.getInstance.mySkill.skill[i] != null) {
                            DataInfo.getInstance.mySkill.skill[i].setMMR();
                        }
                    }
                }

                for (int i = 0; i < 3; i++) {
                    stageClearTime[i] = script.getByte2();
                }
            }
            else {
                ai.skillNum = 0;

                for (int i = 0; i < 7; ++i) {
                    skillIndex = script.getByte1();
                    skillIndex = StageInfo.getInstance.getOtherEquipSkillIndex(i);

                    if (skillIndex == 255) {
                        skillIndex = -1;
                    }
                    if (skillIndex >= 0) {
                        script.getByte1();
                        ai.skill[i] = new Skill(skillIndex, StageInfo.getInstance.getOtherEquipSkillLevel(i), false, StageInfo.getInstance.getOtherEquipSkillUpgrade(i), 0);
                        ai.skillNum++;
                        ai.skill[i].setMMR();
                    }
                    else {
                        script.getByte1();
                    }
                    if (i < 7) {
                        if (DataInfo.getInstance.mySkill.skill[i] != null) {
                            DataInfo.getInstance.mySkill.skill[i].setMMR();
                        }
                    }
                }

                for (int i = 0; i < 3; i++) {
                    script.getByte1();
                    script.getByte1();
                }

                for (int i = 0; i < 3; i++) {
                    stageClearTime[i] = script.getByte2();
                }
            }
        }
        enemyPos = new POS();
        enemyPos.x = GameManager.ASW - 200 + 76;
        enemyPos.y = GameManager.cy - 136;

        // gameType 4 shows all three colours in the HUD.
        if (gameType == 4) {
            stoneAr[0] = 0;
            stoneAr[1] = 1;
            stoneAr[2] = 2;
        }

        for (int i = 0; i < 3; i++) {
            nEnemyMobNumberlane[i] = 0;
        }
    }

    /// <summary>
    /// The body runs only once: the first call sets alreadyDisposedManagedResources, and a call
    /// from destory also tells the GC to skip finalization.
    /// </summary>
    protected void Dispose(bool calledFromDispose) {
        if (!alreadyDisposedManagedResources) {
            if (calledFromDispose) {
                System.GC.SuppressFinalize(this);
            }
            alreadyDisposedManagedResources = true;
        }
    }

    /// <summary>
    /// Clears every stone slot and destroys their images; after this, drawStone and getStone find
    /// null images and skip drawing or hiding those slots.
    /// </summary>
    public void StoneListDestroy()
    {
        for (int j = 0; j < 15; j++)
        {
            stoneList[j] = null;
            for (int i = 0; i < 5; i++)
            {
                if (imgStone[j, i] != null)
                {
                    imgStone[j, i].destroy();
                    imgStone[j, i] = null;
                }
            }          
        }
    }

    /// <summary>
    /// Tears the stage down. m_bDestroy is set first, so draw returns at once; then every image,
    /// lane, the AI, the mobs and the effects are destroyed, and the arrays and timers are dropped,
    /// so calls such as pause or popStone then meet null fields.
    /// </summary>
    public void destory() {

        m_bDestroy = true;

        DataInfo.getInstance.destroyNumber();

        if (imgItemBox != null)
        {
            imgItemBox.destroy();
            imgItemBox = null;
        }

        if (imgTopBar != null) {
            imgTopBar.destroy();
            imgTopBar = null;
        }
        if (imgOpponent != null) {
            imgOpponent.destroy();
            imgOpponent = null;
        }

        for (int j = 0; j < 15; j++)
        {
            stoneList[j] = null;
            for (int i = 0; i < 5; i++) {
                if (imgStone[j, i] != null) {
                    imgStone[j, i].destroy();
                    imgStone[j, i] = null;
                }
            }          
        }

        for (int i = 0; i < 2; ++i) {
            if (imgBoxInfo[i] != null) {
                imgBoxInfo[i].destroy();
                imgBoxInfo[i] = null;
            }
        }

        for (int i = 0; i < 4; i++) {
            if (imgSmallStone[i] != null) {
                imgSmallStone[i].destroy();
                imgSmallStone[i] = null;
            }
            for (int j = 0; j < 7; j++) {
                for (int k = 0; k < 33; k++) {
                    if (imgTile[i, j, k] != null) {
                        imgTile[i, j, k].destroy();
                        imgTile[i, j, k] = null;
                    }
                }
            }
        }

        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 3; j++) {
                if (imgFlag[i, j] != null) {
                    imgFlag[i, j].destroy();
                    imgFlag[i, j] = null;
                }
            }
        }
        for (int i = 0; i < laneNum; i++) {
            if (lane[i] != null) {
                lane[i].destroy();
                lane[i] = null;
            }
        }

        if (ai != null) {
            ai.destroy();
            ai = null;
        }
        // Mobs and effects are cleared before the references to them are dropped.
        mobList.destroyAllMob(100);
        es.destroy();
        mobList = null;
        nBoxInfoXpos = null;
        nBoxInfoYpos = null;
        gTimer = null;
        coinTimer = null;
        playTimeTimer = null;
        enemyStone = null;
        playerStone = null;
        nFlagFrame = null;
        randLane = null;
        nEnemyMobNumberlane = null;
        stageClearTime = null;
        rt = null;
        es = null;
        stoneAr = null;
        lane = null;
        enemyPos = null;
        playerPos = null;
        myHP = null;
        enemyHP = null;
        laneType = null;

        Dispose(true);
    }

    /// <summary>
    /// Finds the type-0 mob of the given side in lane sl with the smallest |so - posInLane| and
    /// returns its ID, or -1 when there is none. Mobs are scanned from the last slot down, and a
    /// later candidate must be strictly closer, so on a tie the higher slot wins.
    /// </summary>
    public int selectMobByLane(int sl, int so, int side) {
        POS temp;
        Creature mob;
        int targetID = -1;
        int targetOffset = 10000;

        int ms = Creature.MOB_SIZE - 1;
        for (int i = ms; i >= 0; i--) {
            mob = mobList.getMob(i);
            if (mob != null) {
                temp = mobList.getPosInScreen(mob);
                if (mob.isTarget) {
                    mob.isTarget = false;
                }
                if (mob.type == 0 && mob.side == side) {
                    if (mob.lane == sl) {
                        if (UnityEngine.Mathf.Abs(so - mob.posInLane) < targetOffset) {
                            targetOffset = UnityEngine.Mathf.Abs(so - mob.posInLane);
                            targetID = mob.ID;
                            mob.isTarget = true;
                        }
                    }
                }
            }
        }
        return targetID;
    }

    /// <summary>
    /// Hit-tests the point against each mob of type 0 and the given side, using a box 36 px either
    /// side of the mob's screen x and up to 80 px above its screen y. A mob at (300, 400) takes x
    /// from 265 to 335 and y from 321 to 399; the scan runs downward, so the lowest matching slot
    /// wins.
    /// </summary>
    public int selectMob(int px, int py, int side) {
        POS temp;
        Creature mob;
        int targetID = -1;
        int ms = Creature.MOB_SIZE - 1;
        for (int i = ms; i >= 0; i--) {
            mob = mobList.getMob(i);
            if (mob != null) {
                temp = mobList.getPosInScreen(mob);
                if (mob.isTarget) {
                    mob.isTarget = false;
                }
                if (px > temp.x - 36 && px < temp.x + 36 && py < temp.y && py > temp.y - 80) {
                    if (mob.type == 0 && mob.side == side) {
                        targetID = mob.ID;
                        mob.isTarget = true;
                    }
                }
            }
        }
        return targetID;
    }

    /// <summary>
    /// Draws each frame in this order: top bar, opponent, lanes with their flags, mobs, stones, HUD
    /// counters, item box and effects. It also fires the lane, coin and ground-stone timers, so
    /// spawning happens only while draw runs.
    /// </summary>
    public void draw() {

        if (m_bDestroy == true)
        {
            return;
        }

        imgTopBar.draw(4, -1);
        // A hit on the opponent lasts 13 frames. Frame 0 adds effect 7 and plays sound 10, frames
        // 1 and 3 draw the sprite tinted with alpha 0x9f, and once the low byte passes 12 the
        // state returns to 0; while the AI is paused the count does not advance.
        if ((opponentState & 0x00000f00) == HITTING && !ai.isPause) {
            if ((opponentState & 0x000000ff) == 0) {
                es.add(7, enemyPos.x, enemyPos.y, -1, null);
                Ctrl.theSoundMgr.play(10);
            }
            imgOpponent.setZ(148);

            if ((opponentState & 0x000000ff) < 5 && (opponentState & 0x000000ff) % 2 != 0) {
                imgOpponent.drawImageColor(enemyPos.x - (int)imgOpponent.getWidth() / 2 - 30 + nAddOpponent, enemyPos.y + 140 - imgOpponent.getHeight() + Timer.getFrameLoop(0, 2, 20, gTimer), 0x9fffffffu);
            } else {
                imgOpponent.draw(enemyPos.x - (int)imgOpponent.getWidth() / 2 - 30 + nAddOpponent, enemyPos.y + 140 - imgOpponent.getHeight() + Timer.getFrameLoop(0, 2, 50, gTimer));
            }
            ++opponentState;
            if ((opponentState & 0x000000ff) > 12) {
                opponentState = 0;
            }
        } else {
            imgOpponent.setZ(148);
            imgOpponent.draw(enemyPos.x - (int)imgOpponent.getWidth() / 2 - 30 + nAddOpponent, enemyPos.y + 140 - imgOpponent.getHeight() + Timer.getFrameLoop(0, 2, 150, gTimer));
        }
        // A hit on the player only adds the effect and sound on frame 0, then counts to the same
        // 13-frame reset; no player sprite is drawn here.
        if ((playerState & 0x00000f00) == HITTING && !ai.isPause) {
            if ((playerState & 0x000000ff) == 0) {
                es.add(7, (GameManager.cx - 148), GameManager.cy + 90, -1, null);
                Ctrl.theSoundMgr.play(10);
            }
            ++playerState;
            if ((playerState & 0x000000ff) > 12) {
                playerState = 0;
            }
        }

        // Each tile step moves 40 px left and 20 px down from the lane origin. A tile is
        // bottom-aligned at +114 and uses its own tile image j + i * 11.
        for (int i = 0; i < laneNum; i++) {
            // The whole lane is tinted when the scene's selectLane is -2, or when this lane is
            // selected with a negative offset. Otherwise only the tile at selectOffset / 20 is
            // tinted, so an offset of 130 tints tile 6.
            if (scene.selectLane == -2 || (i == scene.selectLane && scene.selectOffset < 0)) {
                for (int j = 0; j < 11; j++) {
                    imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].drawImageColor(lane[i].pos.x - (j * 40), lane[i].pos.y + (j * 20) + 114 - imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].getHeight(), (uint)(0xff00 + ((Timer.getFrameLoop(0, 120, 2) + 55) << 24)));
                }
            } else {
                for (int j = 0; j < 11; j++) {
                    if (i == scene.selectLane && scene.selectOffset / 20 == j) {
                        imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].drawImageColor(lane[i].pos.x - (j * 40), lane[i].pos.y + (j * 20) + 114 - imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].getHeight(), (uint)(0xfff00 + ((Timer.getFrameLoop(0, 120, 2) + 55) << 24)));
                    } else {
                        imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].drawOriginalColor(lane[i].pos.x - (j * 40), lane[i].pos.y + (j * 20) + 114 - imgTile[lane[i].type, lane[i].imgIdx[j], j + (i * 11)].getHeight() + nAddYpos);
                    }
                }
            }
            // The player's flag frame comes from Timer.getFrame(0, 3, 100), and the enemy's uses
            // the same value plus 4; only the chosen frame image of the lane stays visible.
            if (lane[i].side == Creature.PLAYER) {
                nFlagFrame[i] = Timer.getFrame(0, 3, 100);
                for (int j = 0; j < 8; j++) {
                    if (nFlagFrame[i] != j) {
                        imgFlag[j, i].hide();
                    } else {
                        imgFlag[j, i].show();
                    }
                }
                imgFlag[nFlagFrame[i], i].draw(lane[i].pos.x - 174, lane[i].pos.y + 57);
                // A lane timer is created on the first frame the player holds the lane. After
                // that, each tick pops a type-3 stone at offset 110 and 36 px higher, plus effect
                // 9, except in gameType 4.
                if (lane[i].timer != null) {
                    if (lane[i].timer.isNextFrame() && gameType != 4) {
                        popStone(3, i, 110, 36);
                        es.add(9, lane[i].pos.x - 86, lane[i].pos.y + 30 - 0, -2, null);
                    }
                } else {
                    lane[i].timer = new Timer(INTERVAL_POPSTONE_IN_CENTER);
                }
            } else if (lane[i].side == Creature.ENEMY) {
                nFlagFrame[i] = Timer.getFrame(0, 3, 100) + 4;
                for (int j = 0; j < 8; j++) {
                    if (nFlagFrame[i] != j) {
                        imgFlag[j, i].hide();
                    } else {
                        imgFlag[j, i].show();
                    }
                }
                imgFlag[nFlagFrame[i], i].draw(lane[i].pos.x - 174, lane[i].pos.y + 57);
            }
        }

        mobList.draw();
        drawStone();
        // After a coin pops, the next delay is 36000 minus 3500 per lane minus up to 4000, so
        // three lanes give 21500 to 25500.
        if (!coinTimer.isPause() && coinTimer.getFrame() >= 1) {
            popStone(4, 0, -1, 0);
            coinTimer.setDelay(36000 - (laneNum * 3500) - MathEx.rand(0, 4000));
            coinTimer.reset();
        }

        // Ground stones go to a random lane, and the timer is re-armed only when popStone
        // succeeds; a failed pop (cap reached, structure in the way, stone already there) is
        // retried on the next frame. gameType 4 re-arms without popping.
        if (!gTimer.isPause() && gTimer.getFrame() >= 1) {
            int lane = MathEx.rand(0, laneNum - 1);
            nTempHaveSkill = DataInfo.getInstance.getHaveSKill(8);
            if (nTempHaveSkill < 0) {
                nTempHaveSkill = 0;
            }

            if (gameType != 4) {
                if (popStone(3, lane, -1, 0)) {
                    gTimer.setDelay(INTERVAL_POPSTONE_IN_GROUND - (INTERVAL_POPSTONE_LEVEL * nTempHaveSkill));
                    gTimer.reset();
                }
            }
            else {
                gTimer.setDelay(INTERVAL_POPSTONE_IN_GROUND - (INTERVAL_POPSTONE_LEVEL * nTempHaveSkill));
                gTimer.reset();
            }
        }

        // HUD: imgUI[10] with the playerStone[3] count, then up to three stone icons from stoneAr
        // spaced 76 px apart, each with its own number object 2 + i.
        scene.imgUI[10].draw(40, 0);
        DataInfo.getInstance.getNumber((int)Number.NUMBER_3x5, 0).draw(playerStone[3], 78, 44, Image2D.depth, exPlane.Anchor.TopCenter);

     
        for (int i = 0; i < 3; ++i)
        {
            if (stoneAr[i] < 0)
            {
                break;
            }

            scene.imgUI[11 + stoneAr[i]].draw(116 + i * 76, 0);
            DataInfo.getInstance.getNumber((int)Number.NUMBER_3x5, 2 + i).draw(playerStone[stoneAr[i]], 152 + i * 76, 44, Image2D.depth, exPlane.Anchor.TopCenter);
      
        }

        imgItemBox.draw(GameManager.ASW - imgItemBox.width, GameManager.ASH - imgItemBox.height);
        es.draw();
    }

    /// <summary>
    /// Animates every occupied slot with the image for its stone type. Coins fade in by 10 alpha
    /// per frame up to 170, then hold at 180; lane stones fade in by 30 per frame up to 150, then
    /// hold at 180 and bob with gTimer.
    /// </summary>
    public void drawStone() {
        int size = (int)stoneList.Length;
        Stone stone;
        for (int i = 0; i < size; i++) {
            if (stoneList[i] != null) {
                stone = stoneList[i];
                if (imgStone[i, stone.type] != null) {
                    // Slots 0 to 2 hold coins, which fall 4 px per frame from y 100.
                    if (i < 3) {
                        if (stone.timer.getFrame() < 18) {
                            imgStone[i, stone.type].show();
                            imgStone[i, stone.type].drawImageAlpha(stone.x, stone.y, stone.timer.getFrame() * 10);
                        } else {
                            imgStone[i, stone.type].show();
                            imgStone[i, stone.type].drawImageAlpha(stone.x, stone.y, 180);
                        }
                        // The coin's y is recomputed from its timer on every frame, replacing the
                        // 130 that popStone set, and the slot is freed once y passes ASH + 50.
                        stone.y = stone.timer.getFrame() * 4 + 100;
                        if (stone.y > GameManager.ASH + 50) {
                            stoneList[i] = null;
                        }
                    } else {
                        if (stone.timer.getFrame() < 6) {
                            imgStone[i, stone.type].show();
                            imgStone[i, stone.type].drawImageAlpha(stone.x, stone.y - Timer.getFrameLoop(-1, 1, 100, gTimer), stone.timer.getFrame() * 30);
                        } else {
                            imgStone[i, stone.type].show();
                            imgStone[i, stone.type].drawImageAlpha(stone.x, stone.y - Timer.getFrameLoop(-1, 1, 100, gTimer), 180);
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Picks up the first stone in slot order that has been showing for more than 10 frames. It
    /// hides the stone, frees the slot, adds effect 9 and returns the stone type (4 for a coin), or
    /// -1 when no stone is ready.
    /// </summary>
    public int getStone() {
        int size = stoneList.Length;
        Stone stone;
        for (int i = 0; i < size; i++) {
            if (stoneList[i] != null && stoneList[i].timer.getFrame() > 10) {
                stone = stoneList[i];
                int type = stone.type;
                if (imgStone[i, type] != null) {
                    imgStone[i, type].hide();
                }
                stoneList[i] = null;

                if (stone != null && es != null) {
                    es.add(9, stone.x + 20, stone.y + 20, -1, null);
                }
                return type;
            }
        }
        return -1;
    }

    /// <summary>
    /// Picks up the first stone whose box contains the point: x from stone.x - 27 to stone.x + 55
    /// and y from stone.y - 35 to stone.y + 131. It frees the slot, adds effect 9 and returns the
    /// type, or -1 on a miss.
    /// </summary>
    public int getStone(int px, int py) {
        int size = stoneList.Length;
        Stone stone;
        for (int i = 0; i < size; i++) {
            if (stoneList[i] != null) {
                stone = stoneList[i];
                if (px > stone.x - 28 && px < stone.x + 56 && py > stone.y - 36 && py < stone.y + 132) {
                    int type = stone.type;
                    if (imgStone[i, type] != null) {
                        imgStone[i, type].hide();
                    }
                    stoneList[i] = null;

                    es.add(9, stone.x + 20, stone.y + 20, -1, null);
                    return type;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// True when a mob of type 1 (isWall) or type 2 sits at exactly lane l and posInLane p;
    /// popStone uses the type-2 check so it does not spawn a stone on such a mob.
    /// </summary>
    public bool getIsStructure(int l, int p, bool isWall) {
        Creature mob;
        if (isWall) {
            int ms = Creature.MOB_SIZE;
            for (int i = 0; i < ms; i++) {
                mob = mobList.getMob(i);
                if (mob != null) {
                    if (mob.type == 1) {
                        if (mob.lane == l && mob.posInLane == p) {
                            return true;
                        }
                    }
                }
            }
        } else {
            int ms = Creature.MOB_SIZE;
            for (int i = 0; i < ms; i++) {
                mob = mobList.getMob(i);
                if (mob != null && mob.type == 2) {
                    if (mob.lane == l && mob.posInLane == p) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Scratch position for popStone; after a lane-stone pop it is the same object as
    /// PosInScreenPOS.
    /// </summary>
    public POS popStonePOS = new POS();
    public POS PosInScreenPOS = new POS();


    /// <summary>
    /// Maps an in-lane offset to screen coordinates along the lane slope, 2 px left for each 1 px
    /// down; offset 130 on a lane at (500, 200) gives (240, 330). Every call returns the same POS,
    /// so its values change on the next call.
    /// </summary>
    public POS getPosInScreen(int l, int offset) {
        PosInScreenPOS.x = lane[l].pos.x - (offset<<1);
        PosInScreenPOS.y = lane[l].pos.y + offset;
        return PosInScreenPOS;
    }

    /// <summary>
    /// Shifts the point to lane 0's origin, then rotates the isometric axes: py + px/2 chooses the
    /// lane and py - px/2 is the offset. A shifted point (40, 100) gives 120 and 80, which with 3
    /// lanes (76 wide) is lane 1 at offset 80. Outside the 240 by 340 area only selectLane is set,
    /// to -1, and values from 280 to 339 give offset -1.
    /// </summary>
    public int getSelectOffset(int px, int py) {
        px -= lane[0].pos.x + 20;
        py -= lane[0].pos.y - 10;
        int tmp = py + (px >> 1);
        py -= px >> 1;
        px = tmp;
        if (px > 0 && px < 240 && py > 0 && py < 340) {
            selectLane = px / (60 + (4 - laneNum) * 16);
            if (py >= 0 && py < 280) {
                selectOffset = py;
            } else {
                selectOffset = -1;
            }
        } else {
            selectLane = -1;
        }
        return selectOffset;
    }

    /// <summary>
    /// Places one stone of type 0 to 3, or a coin for type 4; type -1 picks 0 to 2 and lane -1
    /// picks a random lane. It returns false for a capped count, a blocked random spot or a stone
    /// already at the exact point; a full slot range still returns true.
    /// </summary>
    public bool popStone(int type, int lane, int offset, int height) {
        // Coins skip the 50-stone cap.
        if(type == 4)
        {
        }
        else if (playerStone[type] >= 50 && gameType != 2) {
            return false;
        }

        if (lane < 0) {
            lane = MathEx.rand(0, laneNum - 1);
        }
        
        // A random spot is the centre of tile 6 to 10, which is offset 130 to 210. A given offset
        // is snapped to the centre of its tile, so 110 stays 110 and 37 becomes 30.
        if (offset < 0) {
            offset = MathEx.rand(6, 10) * 20 + 10;
            if (getIsStructure(lane, offset, false)) {
                return false;
            }
        } else {
            offset /= 20;
            offset = offset * 20 + 10;
        }
        if (type < 0) {
            type = MathEx.rand(0, 2);
        }
        if (type != 4) {
            // Lane stones float 50 + height px above the tile and 37 px to its right.
            popStonePOS = getPosInScreen(lane, offset);
            popStonePOS.y -= 50 + height;
            popStonePOS.x += 37;
        } else {
            // Coins appear at a random x at least 100 px in from either edge, at y 130, in the
            // first free slot from 0 to 2; when all three slots are taken the coin is dropped.
            popStonePOS.x = MathEx.rand(100, GameManager.ASW - 100);
            popStonePOS.y = 130;
            for (int i = 0; i < 3; i++) {
                if (stoneList[i] == null) {
                    stoneList[i] = new Stone(popStonePOS.x, popStonePOS.y, type);
                    break;
                }
            }
            return true;
        }

        // Without auto-collect, the stone waits in the first free slot from 3 upward, and a stone
        // already at the same exact point blocks a duplicate.
        if (!isAutoGet) {
            int size = stoneList.Length;
            Stone stone;

            for (int i = 0; i < size; i++) {
                if (stoneList[i] != null) {
                    stone = stoneList[i];
                    if ((stone.x == popStonePOS.x) && (stone.y == popStonePOS.y)) {
                        return false;
                    }
                }
            }
            for (int i = 3; i < size; i++) {
                if (stoneList[i] == null) {
                    stoneList[i] = new Stone(popStonePOS.x, popStonePOS.y, type);
                    break;
                }
            }
        }
        else {
            // With auto-collect, types 0 to 3 go straight into the count.
            if (type < 0x00000004) {
                ++playerStone[type];
                int totStone = 0;
                for (int j = 0; j < 4; ++j) {
                    totStone += playerStone[j];
                }
            } else if (type == 0x00000004) {
                es.add((byte)100, popStonePOS.x, popStonePOS.y, 1, null);
            }
        }
        return true;
    }
}
