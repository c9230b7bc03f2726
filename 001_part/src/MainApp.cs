/*
 * Holds the app-wide state of MainApp: player stats, UI controller references, shared string
 * builders and the static network client. It drives startup and login through MainJob, a queue of
 * JOB values. onUpdate takes at most one job per frame, and only while level 1 is loaded;
 * tmJobBlock can hold the queue back for a second. OnStart queues CONNECT or HANDSHAKE, and
 * OnConnected queues HANDSHAKE or CONNECT_FAIL. HANDSHAKE enters room 0 and sends the login. The
 * server's replies arrive in OnNetwork_AckURL, which routes each by its scene key to a parser that
 * fills `my`, DataInfo, StageInfo and the world map's friend list.
 */
using UnityEngine;

public partial class MainApp : MainBase
{
    public static int MARKET = 4;
    public static string VERSION_NAME = "1.00.14";
    public static string VERSION_CODE = "20150612";
    public bool bElrotorTest;
    public bool bKikoTest = false;
    /// <summary>
    /// These three builders are shared and static. Each matching Clear method empties its builder
    /// before reuse, so text built by one caller is lost when another caller builds.
    /// </summary>
    public static System.Text.StringBuilder strFontNameBuilder = new System.Text.StringBuilder(string.Empty);
    public static System.Text.StringBuilder strURL = new System.Text.StringBuilder(string.Empty);
    public static System.Text.StringBuilder strRecordBuilder = new System.Text.StringBuilder(string.Empty);
    private int nFMTimes;
    public static int nGameRID;
    /// <summary>
    /// The constructor also publishes these three objects through the static Ctrl fields, so other
    /// controllers use the same instances.
    /// </summary>
    public RMS g_rms = new RMS();
    public SoundManager g_snd = new SoundManager();
    public TextFile g_text = new TextFile();
    /// <summary>
    /// Carries an error reply from OnNetwork_AckURL until JOB.SERVER_MSG runs and
    /// CreateServerDialog reads it.
    /// </summary>
    private static TextFile aspMsg;
    public EffectParticle DeckAlarm = null;
    public bool bPlayerDraw = true;
    public bool m_bShowWait = false;
    public string strIDText = string.Empty;
    public bool isTyping = false;
    public bool isKeyboardShow = false;

    public bool bUpdateTurn = false;
    public float tmGetClover = 0;
    public long nLevel = 1;
    public string strUserName = string.Empty;
    public string strContryCode = "KR";
    public string strServerSendContryCode = "KR";
    public long nElroroCount;
    public long nCloverCount;
    public long nCloverCount2;
    public long nReserved;
    public long nReserved2;
    public long nGameScore;
    public long nGetMoney;
    public long nExp;
    public long nBestScore;
    public long nWinCount;
    public long nLossCount;

    public long nDiamondCount;
    public bool bDiamondInit = false;

    public bool bAttendance = false;
    private int nNowMonth = 0;
    private int nNowDay = 0;
    private int nNowDayWeek = 0;

    public int nSpecialItem;
    public int nTuto = 0;
    public string strGameID;
    public int nTapPoints = 0;
    public int nBuySpItem = 0;
    private string inputStr = string.Empty;
    private string pTempStr = "*";

    private float NowTime = 0f;
    /// <summary>
    /// Several jobs compare this with 4096: FIND_MATCH, the scene chosen in START_GAME, and closing
    /// the popup on CONNECT_FAIL.
    /// </summary>
    public int nPopupState;
    public int nQScene = 0;
    public int nInviteFriendCount = 0;

    // network																
    public string[] strRData = new string[10];
    /// <summary>
    /// strRData[0] carries the message text that CONNECT_FAIL hands to LoadQuestion.
    /// </summary>
    public string[] strRData2 = new string[10];
    private int nLodingToggle = 0;

    public bool m_bMyImageDownLoad = false; // My Image Download
    public bool m_bMyImageDownLoading = false;
    public bool m_bOtherImageDownLoad = false; // Other User Image Download
    public Image2D imgMyPhoto = null;
    public Image2D imgPopupMyPhoto = null;
    public UnityEngine.Texture2D imgMyPhotoTexture2D = null;
    public Image2D imgOtherPhoto = null;
    public UnityEngine.Texture2D imgOtherPhotoTexture2D = null;

    public Image2D imgGameBG;
    public Image2D introclipimg;

    public CtrlMainMenu ctrlMainMenu2 = null;
    public CtrlSingleGame ctrlSingleGame = null;
    public CtrlNetworkGame ctrlNetworkGame = null;
    public CtrlShop ctrlShop = null;
    public CtrlOption ctrlOption = null;
    public CtrlGameInMenu ctrlGameInMenu = null;

    public CtrlResult ctrlResult = null;
    public CtrlPuzzle_quest ctrlPuzzleQuest = null;
    public CtrlWorldMap ctrlWorldMap = null;
    public CtrlSkillTree ctrlSkillTree = null;
    public CtrlSkillDeck ctrlSkillDeck = null;
    public CtrlItemPopUp ctrlItemPopUp = null;
    public CtrlSkillDeckNetwork ctrlSkillDeckNetwork = null;
    public int nClipCount = 0;

    public Image2D option_popup = null;
    private long savedTime = 0;
    private int nTimeManagerState = 0;
    private int nTempTime = 0;


    public WebView webView = null;
    private string strUrlWriterName;

    private bool bRetry = false;
    public static bool bLogin = false;
    private int nNextScene = 0;
    public int nParam = 0;
    public static int nPurchased_Item = 0;



    private bool[] bTrophyComplete = new bool[8];

    private float Matingtimer, WatingTimer = 0;

    private Vector3 guiscale = Vector2.zero;

    private static MainApp instance = null;
    private static object syncRoot = new object();

    /// <summary>
    /// Remove(0, Length) drops every character but keeps the builder object, so references held
    /// elsewhere stay valid. On an empty builder it removes nothing.
    /// </summary>
    public static void strFontNameClear()
    {
        int strLength = strFontNameBuilder.Length;
        strFontNameBuilder.Remove(0, strLength);
    }

    public System.Collections.Queue netMsgs = new System.Collections.Queue();
    public System.Collections.Queue netVoice = new System.Collections.Queue();

    /// <summary>
    /// Registers the connect and system-notify callbacks again, but only when a connection already
    /// exists.
    /// </summary>
    public void onAwake()
    {
        if (net.isConnected()) {
            net.SetCallBacks(OnConnected, OnSystemNotify);
        }
    }

    /// <summary>
    /// Unity calls this when the application exits, so the socket is closed before the process
    /// ends.
    /// </summary>
    void OnApplicationQuit()
    {
        net.Disconnect();
    }

    /// <summary>
    /// These are static so the static callbacks and parsers below can reach them without an
    /// instance.
    /// </summary>
    public static csNetwork net = new csNetwork();
    public static player my = new player();
    public static player otherplyaer = new player();
    


    
    /// <summary>
    /// The constructor is private. It points the Ctrl statics at this instance and its helpers,
    /// seeds the random generator and makes sure the stored settings exist before any job runs.
    /// </summary>
    private MainApp()
    {
        Ctrl.theMainApp = this;
        Ctrl.theRMS = g_rms;
        Ctrl.theText = g_text;
        Ctrl.theSoundMgr = g_snd;
        NowTime = 0f;
        nLodingToggle = 0;
        nT = 0;
        // Masking Ticks with 268435455 keeps the low 28 bits, so the cast to int always gives a
        // non-negative seed.
        UnityEngine.Random.seed = (int)(System.DateTime.Now.Ticks & 268435455L);
        // The int overload of Range excludes its upper bound, so the result lies between 162 and
        // 1161 inclusive.
        def.PROTECTION_DATA = 152 + UnityEngine.Random.Range(10, 1000);
        // 설정 불러오기 실패 = 값이 없을 시 저장
        if (!loadConfiguration()) {
            saveConfiguration();
        }

        // Same load-or-create pattern as the configuration: when loading fails, the current values
        // are saved.
        if (!loadVideoAd()) {
            saveVideoAd();
        }

        if (!loadGooglePlusData()) {
            saveGooglePlusData();
        }

        // Registers the handlers for chat and for an opponent's disconnect on the shared network
        // client.
        net.cbTalk = new csNetwork.OnNetwork_Talk(OnNetwork_Talk);
        net.cbDisconnect = new csNetwork.OnNetwork_PlayerDisconnect(OnPlayerDisconect);
        bElrotorTest = TStoreInAppManager.Instance.bElrotorTest;
    }

    static bool bCreated = false;

    public static int nStar = 0;

    /// <summary>
    /// CallLevel pushes the level being left onto this stack before it loads a new one.
    /// </summary>
    public static System.Collections.Stack LevelHistory = new System.Collections.Stack();

    /// <summary>
    /// parseLogIn sets this after a full login. OnMainMenu clears it the next time it gets past the
    /// job block.
    /// </summary>
    static bool bDirty = true;

    /// <summary>
    /// Holds a realtimeSinceStartup value. Until that time passes, OnMainMenu dequeues no job.
    /// JOB.IDLE_1SEC sets it, and OnStart resets it to 0.
    /// </summary>
    private static float tmJobBlock = 0f;

    #region Message Callback & Rx & FM & HS

    /// <summary>
    /// parseLogIn gives MatchedRID a new three-element array on each login that reaches the end,
    /// then fills it from scene 20.
    /// </summary>
    static csNetwork.typeFindMatch fmcon = new csNetwork.typeFindMatch();
    /// <summary>
    /// Holds boxed JOB values. They are taken in order, one per frame at most, and only while level
    /// 1 is loaded.
    /// </summary>
    public static System.Collections.Queue MainJob = new System.Collections.Queue();

    /// <summary>
    /// Filled with ready-to-show strings by OnSystemNotify and OnNotificaiton.
    /// </summary>
    public static System.Collections.Queue ShortMsgQue = new System.Collections.Queue();

    /// <summary>
    /// PlayerPrefs returns an empty string and 0 for missing keys. On a first run this therefore
    /// returns false and leaves nGameRID at 0.
    /// </summary>
    public static bool getUserData()
    {
        my.UUID = PlayerPrefs.GetString("UUID");
        nGameRID = PlayerPrefs.GetInt("idLastGame");
        return (my.UUID != string.Empty);
    }
    /// <summary>
    /// Both branches use the device identifier as the UUID. The record is zeroed, rating points
    /// start at 1500, and the result is saved at once.
    /// </summary>
    public static void resetUserData()
    {
        if (Application.platform == RuntimePlatform.Android) {
            my.UUID = SystemInfo.deviceUniqueIdentifier;
        }
        else
        {
            my.UUID = SystemInfo.deviceUniqueIdentifier;
        }
        my.Win = my.Lose = my.Victory = my.Purchased = 0;
        my.RP = 1500;
        my.UsedStar = 0;
        setUserData();
    }


    /// <summary>
    /// PlayerPrefs.Save writes to storage now rather than waiting for a normal exit.
    /// </summary>
    public static void setUserData()
    {
        PlayerPrefs.SetString("UUID", my.UUID);
        PlayerPrefs.SetInt("idLastGame", nGameRID);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Makes sure a UUID exists, then lifts any job block so the next frame can act. A pending
    /// CONNECT_FAIL stops a second connect or handshake from being queued on top of it.
    /// </summary>
    public void OnStart()
    {
        getUserData();
        if (my.UUID != string.Empty) {
        }
        else {
            resetUserData();
        }
        tmJobBlock = 0;
        if (!MainJob.Contains(JOB.CONNECT_FAIL)) {
            if (net.isConnected()) {
                Debug.Log("JOB.HANSHAKE call");
                MainJob.Enqueue(JOB.HANDSHAKE);
            }
            else {
                Debug.Log("JOB.CONNECT call");
                MainJob.Enqueue(JOB.CONNECT);
            }
        }
    }

    public static bool bReferCheck = false;

    /// <summary>
    /// Jobs run only on level 1; other levels just watch for CONNECT_FAIL. net.Poll runs every
    /// frame on every level, so network callbacks still fire.
    /// </summary>
    public override void onUpdate()
    {
        int level = Application.loadedLevel;
        if (level == 1) {
            OnMainMenu();
        }
        else {
            OnDefault();
        }
        net.Poll();
    }

    /// <summary>
    /// Asking for the level that is already loaded does nothing and pushes no history. Otherwise
    /// the current level is pushed before loading.
    /// </summary>
    public static void CallLevel(int nLevel)
    {
        if (Application.loadedLevel == nLevel)
            return;
        LevelHistory.Push(Application.loadedLevel);
        Application.LoadLevel(nLevel);
    }

    private void AppNewVersionUpdate()
    {
        // Setting nScene to 4557 is the whole effect of JOB.SERVER_UPDATE.
        nScene = 4557;
    }

    /// <summary>
    /// Clears both error builders, takes the subject from scene 1 and the body from scene 10, then
    /// switches nScene to 3557. A missing scene leaves its builder empty.
    /// </summary>
    private void CreateServerDialog(TextFile asp)
    {
        DataInfo.getInstance.strErrMsgClear();
        DataInfo.getInstance.strErrSubjectClear();

        if (asp.readScene(1)) {
            DataInfo.getInstance.strErrSubject.Append(asp.readWholeSceneText());
        }
        if (asp.readScene(10)) {
            DataInfo.getInstance.strErrMsg.Append(asp.readWholeSceneText());
        }
        nScene = 3557;
    }

    public static void returnLevel()
    {
    }
    private float nT = 0;
    /// <summary>
    /// Outside level 1 the CONNECT_FAIL job is never dequeued. It stays queued, and returnLevel is
    /// called on every frame while it is there.
    /// </summary>
    void OnDefault()
    {
        if ((MainJob.Count > 0) && MainJob.Contains(JOB.CONNECT_FAIL))
        {
            returnLevel();
        }
    }
    /// <summary>
    /// Result -999 quits the app, 998 resets the stored user data and then returns a level, and 999
    /// only returns a level. Any other value does nothing. Every path returns false.
    /// </summary>
    public static bool OnEventResult(int nResult, TextFile src)
    {
        switch (nResult) {
            case -999:
                Application.Quit();
                return false;
            case 998:
                resetUserData();
                Debug.Log("OnEventResult 998 returnLevel() returnLevel() call");
                returnLevel();
                break;
            case 999:
                returnLevel();
                break;
        }
        return false;
    }
	
	public bool m_bVideoShow = false;
	
	public bool bAgree = false;
	
	public long nSendFBScore = 0;
	public long nSendScore = 0;
	public long _nRunTimeBestScore = 0;


    /// <summary>
    /// Same clearing pattern as strFontNameClear, used before a request URL is built.
    /// </summary>
    public static void strURLClear()
    {
        int strLength = strURL.Length;
        strURL.Remove(0, strLength);
    }

    public static void strRecordClear()
    {
        int strLength = strRecordBuilder.Length;
        strRecordBuilder.Remove(0, strLength);
    }

    /// <summary>
    /// Each call takes at most one job. Jobs that need waiting or retrying queue themselves again
    /// behind IDLE_1SEC instead of looping.
    /// </summary>
    void OnMainMenu()
    {
        // Example: IDLE_1SEC runs at time 10.0 and sets the block to 11.0. The CONNECTING job
        // behind it then waits until the first frame after 11.0.
        if (tmJobBlock < Time.realtimeSinceStartup) {
            if (MainJob.Count > 0) {
                switch ((JOB)MainJob.Dequeue()) {
                    case JOB.CONNECT:
                        TStoreInAppManager.Instance.getKRCode();
                        // Connecting sets OnConnected as the result callback and OnNotificaiton as
                        // the message sink.
                        net.Connect("203.0.113.24", 17470, OnConnected, OnNotificaiton);
                        Debug.Log("JOB.CONNECT Call tmJobBlock = " + tmJobBlock);
                        // A one-second pause followed by CONNECTING makes the connection check run
                        // once a second rather than every frame.
                        MainJob.Enqueue(JOB.IDLE_1SEC);
                        MainJob.Enqueue(JOB.CONNECTING);
                        Debug.Log("JOB.CONNECT22 Call tmJobBlock = " + tmJobBlock);
                        break;

                    // While still unconnected, this job queues itself again behind another pause.
                    // Once connected it queues nothing, because OnConnected has already queued
                    // HANDSHAKE.
                    case JOB.CONNECTING:
                        Debug.Log("CONNECTING.. Call");
                        if (!net.isConnected()) {
                            MainJob.Enqueue(JOB.IDLE_1SEC);
                            MainJob.Enqueue(JOB.CONNECTING);
                            Debug.Log("CONNECTING..tmJobBlock = " + tmJobBlock);
                        }
                        break;

                    // During a network game, or while its controller exists, the room is left.
                    // Otherwise the waiting popup is closed, the scene is reset to 1 and a
                    // question is shown with the not-connected text.
                    case JOB.CONNECT_FAIL:
                        if (ctrlNetworkGame != null || IsNetworkGame()) {
                            RoomDisconnectLeave(true);
                        }
                        else {
                            if (nPopupState == 4096) {
                                closePopup();
                            }
                            nScene = 1;
                            strRData[0] = (def.getString(defText.Type.NETWORK_NOT_CONNECT));
                            LoadQuestion(360, 10000);
                        }
                        break;

                    // Reloads or creates every stored settings group, saves and then reloads the
                    // game data, sets the locale, enters lobby room 0 and sends the login. The
                    // reply comes back through OnNetwork_AckURL as ASP.LogIn.
                    case JOB.HANDSHAKE:
                        Debug.Log("OnMainMenu() HANDSHAKE");
                        if (!loadConfiguration()) { saveConfiguration(); }
                        if (!loadGooglePlusData()) { saveGooglePlusData(); }
                        if (!loadVideoAd()) { saveVideoAd(); }

                        //데이터 저장 처리 후 게임 데이터 추가!!!
                        saveGameData();
                        loadGameData();
                        Debug.Log("JOB.HANDSHAKE loadGameData call!!");
                        net.SetLocale();

                        // A stored clear value above 0 for the first stage means the tutorial is
                        // marked done, even if its flag was never set.
                        if (DataInfo.getInstance.stageClearValue[0, 0] > 0 && !DataInfo.getInstance.IsTutoRial()) {
                            DataInfo.getInstance.SetTutoRial(true);
                        }
                        Debug.Log("JOB.HANDSHAKE ENTER ROOM 0");
                        net.EnterRoom(0, null);
                        InitLoginServer();
                        Debug.Log("Login Info Send!!!");
                        break;

                    // Queued only after a plain login. A match is resumed only when a game ID
                    // other than 0 was stored by setUserData.
                    case JOB.AFTER_HANDSHAKE:
                        if (nGameRID != 0) {
                            ResumeMatch();	// 게임 이어하기 
                        }
                        break;

                    case JOB.SHOW_INAPPS:

                        break;

                    // Blocks all job processing for one second of real time. Time.timeScale does
                    // not affect it.
                    case JOB.IDLE_1SEC:
                        tmJobBlock = Time.realtimeSinceStartup + 1.0f;
                        break;

                    // Searching continues only while popup 4096 is open. Any other state resets
                    // the attempt counter nFMTimes.
                    case JOB.FIND_MATCH:
                        if (nPopupState == 4096) {
                            FindMatch();
                        }
                        else{
                            nFMTimes = 0;
                        }
                        break;

                    case JOB.FIND_MATCH_FAIL:
                        break;

                    // Does nothing while a single-game controller exists. With no network
                    // controller, AI mode picks the opponent's shown record and AI time from the
                    // AI index. For example, index 42 falls in the under-50 band: 31 wins, 13
                    // losses, 3.0 seconds.
                    case JOB.START_GAME:
                        if (ctrlSingleGame == null) {
                            if (ctrlNetworkGame == null) {
                                if (DataInfo.getInstance.IsAiMode()) {
                                    CtrlNetworkGame.nRoomBetting = 0;
                                    // An index of 100 or more matches no band and leaves the
                                    // previous StageInfo values in place.
                                    if (PacketSyncInfo.getInstance.getAiIndex() < 30) {
                                        StageInfo.getInstance.SetOtherWin(11);
                                        StageInfo.getInstance.SetOtherLoss(9);
                                        StageInfo.getInstance.SetNetAiTime(4.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 50) {
                                        StageInfo.getInstance.SetOtherWin(31);
                                        StageInfo.getInstance.SetOtherLoss(13);
                                        StageInfo.getInstance.SetNetAiTime(3.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 80) {
                                        StageInfo.getInstance.SetOtherWin(51);
                                        StageInfo.getInstance.SetOtherLoss(31);
                                        StageInfo.getInstance.SetNetAiTime(2.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 100) {
                                        StageInfo.getInstance.SetOtherWin(71);
                                        StageInfo.getInstance.SetOtherLoss(55);
                                        StageInfo.getInstance.SetNetAiTime(1.0f);
                                    }
                                }
                                // Which scene starts depends on whether popup 4096 is open.
                                if (nPopupState == 4096) {
                                    nScene = 9990;
                                }
                                else {
                                    nScene = 99900;
                                }
                            }
                            else {
                                // With a network controller already present, the bands are
                                // narrower: under 5, 10, 15 and 20. closeNetAiModeNetworkIn is
                                // called in AI mode whichever band matched.
                                if (DataInfo.getInstance.IsAiMode()) {
                                    CtrlNetworkGame.nRoomBetting = 0;
                                    if (PacketSyncInfo.getInstance.getAiIndex() < 5) {
                                        StageInfo.getInstance.SetOtherWin(11);
                                        StageInfo.getInstance.SetOtherLoss(4);
                                        StageInfo.getInstance.SetNetAiTime(4.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 10) {
                                        StageInfo.getInstance.SetOtherWin(31);
                                        StageInfo.getInstance.SetOtherLoss(23);
                                        StageInfo.getInstance.SetNetAiTime(3.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 15) {
                                        StageInfo.getInstance.SetOtherWin(51);
                                        StageInfo.getInstance.SetOtherLoss(39);
                                        StageInfo.getInstance.SetNetAiTime(2.0f);
                                    }
                                    else if (PacketSyncInfo.getInstance.getAiIndex() < 20) {
                                        StageInfo.getInstance.SetOtherWin(71);
                                        StageInfo.getInstance.SetOtherLoss(59);
                                        StageInfo.getInstance.SetNetAiTime(1.0f);
                                    }
                                    closeNetAiModeNetworkIn();
                                }
                            }
                        }
                        break;

                    case JOB.CLEAR:
                        JobClear();
                        break;

                    case JOB.SERVER_MSG:
                        CreateServerDialog(aspMsg);
                        break;
                    case JOB.SERVER_UPDATE:
                        AppNewVersionUpdate();
                        break;
                }
            }

            if (bDirty) {
                bDirty = false;
            }
        }
    }
    /// <summary>
    /// Calls JobClear before queuing the result. Success queues HANDSHAKE. Failure queues a
    /// one-second pause and then CONNECT_FAIL.
    /// </summary>
    public static void OnConnected(bool bConnected)
    {
        Debug.Log("OnConnect() bConnected = " + bConnected + "MainJob Clear");
        getInstance.JobClear();
        if (bConnected)
            MainJob.Enqueue(JOB.HANDSHAKE);
        else {
            MainJob.Enqueue(JOB.IDLE_1SEC);
            MainJob.Enqueue(JOB.CONNECT_FAIL);
        }
    }

    /// <summary>
    /// Only type 1 is handled. A parameter of 0 or less disconnects at once. Otherwise the
    /// parameter is divided by 60 with integer division before it is formatted, so 150 becomes 2
    /// and 59 becomes 0.
    /// </summary>
    public static void OnSystemNotify(csNetwork.typeNotify msg)
    {
        switch (msg.nNotifyType) {
            case 1:
                if (msg.nParam1 <= 0) {
                    net.Disconnect();
                }
                else {
                    ShortMsgQue.Enqueue(string.Format(csText.get(csText.Type.SERVER_DOWN), msg.nParam1 / 60));
                }
                break;
        }
    }

    public static void OnNotificaiton(string strMessage)
    {
        ShortMsgQue.Enqueue(strMessage);
    }


    /// <summary>
    /// Hides the wait indicator before anything else, so it closes even when scene 1 is missing and
    /// the reply is dropped. Argument 0 of scene 1 selects the handler.
    /// </summary>
    public void OnNetwork_AckURL(TextFile src)
    {
        Debug.Log("OnNetwork_AckURL() Call!!");
        ShowWait(false);

        if (!src.readScene(1))
            return;

        ASP nSceneKey = (ASP)src.getIntArg(0);
        Debug.Log("nSceneKey = " + nSceneKey);

        switch (nSceneKey) {
            // A value other than 0 in argument 2 means an app update is required, so the login
            // data is not parsed at all.
            case ASP.LogIn:
                int nUpdateGame = 0;
                nUpdateGame = src.getIntArg(2);
                Debug.Log("nUpdateGame = " + nUpdateGame);
                if (nUpdateGame == 0) {
                    PacketSyncInfo.getInstance.setNotFbLogin(true);
                    parseLogIn(src);
                    // When the rating-change flag is set, parseLogIn returns early, and no resume
                    // check is queued.
                    if (!PacketSyncInfo.getInstance.IsChangeRP()) {
                        MainJob.Enqueue(JOB.AFTER_HANDSHAKE);
                    }
                }
                else {
                    MainJob.Enqueue(JOB.SERVER_UPDATE);
                }
                break;
            case ASP.UpdateInfo:				
				parseInfo(src);
                break;
            case ASP.MimerenDataUpdateInfo:
                parseHiTackInfo(src);
                break;
            case ASP.GooglePurchase:
                Debug.Log("Receive GooglePurchase!!! = " + src.readNextLine());
                parseGooglePurchase(src);
                break;
            case ASP.MAIL:
                parseMail(src);
                break;
            // When friend data was requested from the world map, this reply fills the friend list
            // and then logs in again. Otherwise it is read as a normal ranking.
            case ASP.RankInfo:
                if (PacketSyncInfo.getInstance.IsFbData() && PacketSyncInfo.getInstance.IsFbWorldMapSend()) {
                    Debug.Log("FBdata Receive!!");
                    PacketSyncInfo.getInstance.setFbWorldMapSend(false);
                    PacketSyncInfo.getInstance.setNotFbLogin(false);
                    parseFacebookInfo(src);
                    Login();
                }
                else {
                    parseRankInfo(src);
                }
                break;
            case ASP.Report:
                parseRecord(src);
                break;
            case ASP.Version:
                break;
            case ASP.Error:
                // The reply is kept here, and the dialog is built later by the SERVER_MSG job on
                // the main-menu update.
                aspMsg = src;
                Debug.Log("OnNetwork_AckURL() NSceneKey ASP.Error aspMsg = " + aspMsg.readNextLine());
                MainJob.Enqueue(JOB.SERVER_MSG);
                break;

        }
    }


    private int GetStageAC(long lAC)
    {

        // In C#'s default unchecked context the cast keeps the low 32 bits. Stage values beyond
        // int range therefore wrap.
        return (int)lAC;
    }

    /// <summary>
    /// Reads the login reply in one of three ways: a friend-ranking request from the world map that
    /// returns before reading any player data, a rating-only update, or a full login that sets
    /// stage, currency, name and image download. The first branch sets the login-check flag, so the
    /// next login reply takes a full path.
    /// </summary>
    private void parseLogIn(TextFile src)
    {
        if (ctrlWorldMap != null) {
            if (PacketSyncInfo.getInstance.IsFbData() && !PacketSyncInfo.getInstance.IsFbWorldMapSend() && !PacketSyncInfo.getInstance.IsLoginCheck()) {
                PacketSyncInfo.getInstance.setFbWorldMapSend(true);
                strURLClear();
                strURL.Append("Rank_Result.asp?S=0&L=100&FFID=").Append(PacketSyncInfo.getInstance.getfbjsonData());
                SendFBRanking(strURL.ToString());
                PacketSyncInfo.getInstance.setLoginCheck(true);
                return;
            }
        }
        else if (ctrlMainMenu2 != null) {
            getInstance.SendRanking(0, 20);
        }

        // Scene 2 holds the player's name and numeric fields. Without it the method stops here.
        if (!src.readScene(2)) {
            return;
        }

        my.Name = src.readNextLine();
        my.RID = src.getIntArg(0);
        // The old rating is kept so the size of the change can be stored. For example, 1500 to
        // 1480 stores 20, and 1480 to 1500 also stores 20.
        int nOldRP = my.RP;
        my.RP = src.getIntArg(1);
        if (PacketSyncInfo.getInstance.IsChangeRP()) {
            if (my.RP > nOldRP) {
                PacketSyncInfo.getInstance.setChangeRpDifferenceData(my.RP - nOldRP);
            }
            else {
                PacketSyncInfo.getInstance.setChangeRpDifferenceData(nOldRP - my.RP);
            }
            my.LC = src.getIntArg(2);
            my.Victory = src.getIntArg(3);
            my.Win = src.getIntArg(4);
            puzzleInfo.getInstance.SetWinCount(my.Win);
            my.Lose = src.getIntArg(5);
            if (my.Victory < 0) {
                my.Victory = 0;
            }
            DataInfo.getInstance.setElroro(my.Victory);
            // The rating-only path ends here. It skips the stars, purchases, stage, ranking
            // request and the scene-20 match IDs.
            return;
        }
        else {
            my.LC = src.getIntArg(2);
            my.Victory = src.getIntArg(3);
            my.Win = src.getIntArg(4);
            puzzleInfo.getInstance.SetWinCount(my.Win);
            my.Lose = src.getIntArg(5);

            nStar = src.getIntArg(6);
            my.Purchased = src.getIntArg(7);
            long nStage = src.getLongArg(8);

            nInviteFriendCount = 0;
            // friend invite reward
            nInviteFriendCount = src.getIntArg(9);
            if (nInviteFriendCount > 0) {
                Debug.Log("Login nInviteFriendCount = " + nInviteFriendCount);
            }

            DataInfo.getInstance.setCash(my.Purchased);
            tmGetClover = src.getIntArg(10);
            // Full skill, item and progress data is read only on the first login. Scene 3's ten
            // lines are consumed in a fixed order, so each parser needs the server's lines in that
            // same order.
            if (DataInfo.getInstance.m_bInitServerData) {
                DataInfo.getInstance.m_bInitServerData = false;

                if (!src.readScene(3)) {
                    return;
                }

                int nSkillSpendMoney = src.getIntArg(0);
                int nMaxEquipInventory = src.getIntArg(1);
                int completeReview = src.getIntArg(2);
                DataInfo.getInstance.m_nSkillSpendMoney = nSkillSpendMoney;
                DataInfo.getInstance.m_nMaxEquipInventory = nMaxEquipInventory;
                if (completeReview == 1) {
                    DataInfo.getInstance.m_bReivewComplete = true;
                }
                else {
                    DataInfo.getInstance.m_bReivewComplete = false;
                }

                parseHaveSkill(src.readNextLine());
                parseAbleNewSkill(src.readNextLine());
                parseUpgreadeSkill(src.readNextLine());
                parseHaveItem(src.readNextLine());
                parseAchieveCount(src.readNextLine());
                parseAchievement(src.readNextLine());
                parseStageClear(src.readNextLine());
                parsePuzzleInfo(src.readNextLine());
                parseHaveCharacter(src.readNextLine());
                parseNetQuestInfo(src.readNextLine());

                // Resets equip slots 0 to 6, and then slots 0 and 11 get explicit calls, before
                // the result is saved locally.
                for (int i = 0; i < 7; i++) {
                    DataInfo.getInstance.InitEquipSkill(i);
                }
                DataInfo.getInstance.setEquipSkill(0, false);
                DataInfo.getInstance.setEquipSkill(11, false);
                DataInfo.getInstance.InitEquipItem();
                saveGameData();
            }

            int nAC = GetStageAC(nStage);
            StageInfo.getInstance.SetStage(nAC);
            bLogin = true;

            // A negative purchase count is sent on as a positive amount and then zeroed. For
            // example, -30 becomes UpdatePurchased(30, false).
            if (my.Purchased < 0) {
                UpdatePurchased((-1) * my.Purchased, false);
                my.Purchased = 0;
            }
            nCloverCount = def.protectData(nStar);
            nCloverCount2 = def.protectData(my.Purchased);
            getInstance.nWinCount = my.Win;
            puzzleInfo.getInstance.SetWinCount(my.Win);
            // A negative Victory value works the same way: its absolute value goes to UpdateDollar
            // and the field is reset to 0.
            if (my.Victory < 0) {
                UpdateDollar((int)(my.Victory * (-1)));
                my.Victory = 0;
            }

            // Both branches store Victory. The first also clears bDiamondInit so that the branch
            // runs once only.
            if (getInstance.bDiamondInit) {
                getInstance.bDiamondInit = false;
                DataInfo.getInstance.setElroro(my.Victory);
                if (my.Victory == 0) {
                    Debug.Log("parseLogIn() bDiamondInit In!! my.Victory = " + my.Victory + "my.Purchased = " + my.Purchased);
                }
            }
            else {
                DataInfo.getInstance.setElroro(my.Victory);
                if (my.Victory == 0) {
                    Debug.Log("parseLogIn() else bDiamondInit In!! my.Victory = " + my.Victory + "my.Purchased = " + my.Purchased);
                }
            }
            Debug.Log("1");
            getInstance.strUserName = my.Name;
            // An empty name from the server clears m_bIdInput instead of setting the ID.
            if (my.Name != string.Empty) {
                StageInfo.getInstance.SetMyID(my.Name);
            }
            else {
                Debug.Log("false!!");
                DataInfo.getInstance.m_bIdInput = false;
            }
            // Player ID set
            StageInfo.getInstance.SetMyPID(string.Empty + my.RID);

            // 내 플레이어 Image Download
            if (StageInfo.getInstance.getMyID() != string.Empty) {
                // Requests the player's image once an ID is known. Friend data with a name
                // requests it as well.
                m_bMyImageDownLoad = true;
            }

            if (PacketSyncInfo.getInstance.IsFbData() && PacketSyncInfo.getInstance.getfbname() != string.Empty) {
                m_bMyImageDownLoad = true;
            }
            bDirty = true;
        }
        Debug.Log("2");
        Debug.Log("3");
        // After the login data is read, a full ranking request is sent when the title-move flag is
        // set.
        if (DataInfo.getInstance.IsTitleMove()) {
            Debug.Log("4");
            DataInfo.getInstance.sendWholeRanking(true);
            Debug.Log("5");
            SendRanking(0, 20);
            Debug.Log("6");
        }

        // The array is replaced before scene 20 is read. When that scene is missing, all three
        // match IDs stay 0.
        fmcon.MatchedRID = new int[3];
        if (!src.readScene(20)) {
            return;
        }

        Debug.Log("7");
        for (int i = 0; i < 3; i++) {
            fmcon.MatchedRID[i] = src.getIntArg(i);
        }
        Debug.Log("END");
    }


    /// <summary>
    /// Merges the friend ranking reply into CtrlWorldMap.facebookList. Scene 11 gives a count, and
    /// each later scene holds one friend. A known FID is updated only by a higher score, and an
    /// unknown FID fills the next slot at nMax. The player's own entry always shows the local
    /// last-cleared stage and is finally swapped to the end of the list.
    /// </summary>
    private void parseFacebookInfo(TextFile src)
    {
        int nMyIndex = 0;
        int nMax = 0;
        if (src.readScene(11)) {
            int nCount = src.getIntArg(0);
            int nRank, nClass, nLv;
            nRank = nClass = nLv = 0;
            string strLanguage = string.Empty;
            string strNickName = string.Empty;
            string strFID = string.Empty;
            nMax = 0;
            int nUserCount = 10;
            int nWin;
            nWin = 0;
            long nScore = 0;
            bool bSameFidCheck = false;
            while (src.readNextScene()) {
				bSameFidCheck = false;
                nRank = src.getIntArg(0);
                nClass = src.getIntArg(1);
                nUserCount = src.getIntArg(2);
                nWin = src.getIntArg(4);
                nScore = src.getLongArg(5);
                strLanguage = src.readNextLine();
                strNickName = src.readNextLine();
                // Only friend-data replies carry an FID line. Otherwise strFID keeps the value
                // read for the previous scene.
                if (PacketSyncInfo.getInstance.IsFbData()) {
                    strFID = src.readNextLine();
                    strFID = strFID.Trim();
                }

                bSameFidCheck = false;
                if (CtrlWorldMap.facebookList[nMax] != null) {
                    
                    // Any score above 64 is treated as 0 before it is compared or stored.
                    if (nScore > 64) {
                        nScore = 0;
                    }
                    for (int i = 0; i < nMax; i++) {
                        if (CtrlWorldMap.facebookList[i].strFID.CompareTo(PacketSyncInfo.getInstance.getfbid()) == 0) {
                            CtrlWorldMap.facebookList[i].nData = DataInfo.getInstance.getLastClearStage();
                            nMyIndex = i;
                        }
                        
                        // Once a matching FID is found, the loop stops, and the score is replaced
                        // only when the new one is higher. Either way bSameFidCheck stops a
                        // duplicate slot from being added.
                        if (CtrlWorldMap.facebookList[i].strFID.CompareTo(strFID) == 0) {
                            if (CtrlWorldMap.facebookList[i].nData < nScore) {
                                CtrlWorldMap.facebookList[i].nData = nScore;
                                CtrlWorldMap.facebookList[i].nRank = nRank;
                                if (CtrlWorldMap.facebookList[i].strFID.CompareTo(PacketSyncInfo.getInstance.getfbid()) == 0) {
                                    CtrlWorldMap.facebookList[i].nData = DataInfo.getInstance.getLastClearStage();
                                    nMyIndex = i;
                                }
                                if (strNickName.Length > 0) {
                                    CtrlWorldMap.facebookList[i].strID = strNickName;
                                    CtrlWorldMap.facebookList[i].strUserName = strNickName;
                                }
                                // An empty language, or one longer than two characters, becomes
                                // "KR". Otherwise the code is upper-cased, so "us" becomes "US".
                                if (strLanguage.Length >= 0) {
                                    if (strLanguage.Length > 2 || strLanguage.Length == 0) {
                                        CtrlWorldMap.facebookList[i].strLanguage = "KR";
                                    }
                                    else {
                                        CtrlWorldMap.facebookList[i].strLanguage = strLanguage.ToUpper();
                                    }
                                }
                                else {
                                    CtrlWorldMap.facebookList[i].strLanguage = "KR";
                                }
                                bSameFidCheck = true;
                                break;
                            }
                            else {
                                bSameFidCheck = true;
                                break;
                            }
                        }
                    }
                    if (!bSameFidCheck) {
                        CtrlWorldMap.facebookList[nMax].strFID = strFID;
                        CtrlWorldMap.facebookList[nMax].strFID.Trim();
                        CtrlWorldMap.facebookList[nMax].nData = nScore;
                        CtrlWorldMap.facebookList[nMax].nLv = 0;
                        CtrlWorldMap.facebookList[nMax].nRank = nRank;
                        if (CtrlWorldMap.facebookList[nMax].strFID.CompareTo(PacketSyncInfo.getInstance.getfbid()) == 0) {
                            CtrlWorldMap.facebookList[nMax].nData = DataInfo.getInstance.getLastClearStage();
                            nMyIndex = nMax;
                        }
                        if (strNickName.Length > 0) {
                            CtrlWorldMap.facebookList[nMax].strID = strNickName;
                            CtrlWorldMap.facebookList[nMax].strUserName = strNickName;
                        }
                        if (strLanguage.Length >= 0) {
                            if (strLanguage.Length > 2 || strLanguage.Length == 0) {
                                CtrlWorldMap.facebookList[nMax].strLanguage = "KR";
                            }
                            else {
                                CtrlWorldMap.facebookList[nMax].strLanguage = strLanguage.ToUpper();
                            }
                        }
                    }
                }
                if (!bSameFidCheck) {
                    nMax++;
                }
            }
        }
        // Moves the player's entry to the last used slot. For example, with nMax 5 and the player
        // at index 1, slots 1 and 4 are swapped. Lists longer than 100 skip the swap.
        if (nMax > 0 && nMax < 101) {
            CtrlWorldMap.facebookTemp = CtrlWorldMap.facebookList[nMyIndex];
            CtrlWorldMap.facebookList[nMyIndex] = CtrlWorldMap.facebookList[nMax - 1];
            CtrlWorldMap.facebookList[nMax - 1] = CtrlWorldMap.facebookTemp;
        }
        CtrlWorldMap.bShowRank = true;
    }

    /// <summary>
    /// Returns 0 when the rank cursor is 1. Otherwise it returns the rank minus 9, never below 0:
    /// rank 25 gives 16, and rank 4 gives 0.
    /// </summary>
    public int getStartRank(int nMyRank = 0)
    {
        if (ctrlMainMenu2 != null) {
            if (ctrlMainMenu2.m_nRankCursor == 1) {
                return 0;
            }
        }
        int result = 0;
        result = nMyRank - 9;
        if (result < 0) {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Ranks from 0 to 9 have a start of 0, so the window is widened to 2 × (rank + 10) - 2. Rank 4
    /// gives 26, while rank 15 gives 25.
    /// </summary>
    public int getLastRank(int nMyRank)
    {
        int result = 0;
        result = nMyRank + 10;
        if (nMyRank < 10) {
            int nHowManyPossible = result - getStartRank(nMyRank);
            result += (nHowManyPossible - 2);
        }
        return result;
    }

    public void SendRankInfoParsor(int nKind)
    {
        // Kind 0 asks for the money ranking, and any other kind asks for the whole ranking. Both
        // request ranks 0 to 20.
        if (nKind == 0)
            SendMoneyRanking(0, 20);
        else {
            DataInfo.getInstance.sendWholeRanking(true);
            SendRanking(0, 20);
        }
    }

    // 레코드 출력용
    private string getRecord(int nWin, int nLoss)
    {
        // Builds the wins, the win label, the losses and the loss label in the shared builder, for
        // example 12, label, 3, label.
        strRecordClear();
        strRecordBuilder.Append(nWin).Append(def.getString(defText.Type.RANKING_WIN)).Append(nLoss).Append(def.getString(defText.Type.RANKING_LOSS));
        return strRecordBuilder.ToString();
    }

    private void parseMail(TextFile src)
    {
        // Arguments 1 and 2 of the current scene give the page and the total.
        int nPage = src.getIntArg(1);
        int nTotal = src.getIntArg(2);

        if (nPage > 1)	// 두 번씩 호출 방지
        {
            ((CtrlMail)focusedCtrl).removeMail();
        }

        int nIdx = 0;
        ((CtrlMail)focusedCtrl).removeMail();
        // Mails come in scenes 1000, 1001 and so on, and reading stops at the first missing
        // number. focusedCtrl must be a CtrlMail here, or the cast throws InvalidCastException. C#
        // evaluates the addMail arguments left to right, so the two header lines are read before
        // the rest of the scene text.
        while (src.readScene(1000 + nIdx)) {
            ((CtrlMail)focusedCtrl).addMail(src.getLongArg(0), src.readNextLine(), src.readNextLine(), src.readWholeSceneText(), src.getIntArg(1), src.getIntArg(2), src.getIntArg(3), src.getIntArg(4));
            nIdx++;
        }
        ((CtrlMail)focusedCtrl).CountShow();
        // After the list is filled and its count shown, the scene returns to 1.
        nScene = 1;
    }
    #endregion
}
