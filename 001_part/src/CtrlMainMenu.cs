/*
 * Runs the main menu scene. prepare resets shared session state, places the menu buttons with the
 * notification code each one reports, starts login and mail requests, and seeds the static ranking
 * list with placeholder rows. Each frame, onPaint draws the backdrop, then calls rankWnd to build
 * or redraw the scrolling ranking panel and the player's own bar. It then draws alarm badges and
 * the rank cursor, and finally calls procBtnNotification. In procBtnNotification, codes 250 and
 * 260 switch between the two ranking views by setting m_nRankCursor, dropping the panel and fonts
 * through RankDataInit, and asking MainApp for new data; any other code is handed to MainApp as
 * the next scene. Input goes first to the ranking panel, then to an open web view, then to the
 * base scene.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SmoothMoves;
using UnityEngine;

/// <summary>
/// The ranking rows, the player's rank, the row count and bShowRank are static, so they outlive one
/// instance. The per-row font arrays and images belong to the instance and are rebuilt after each
/// prepare.
/// </summary>
public class CtrlMainMenu : CtrlScene
{
    /// <summary>
    /// Number of ranking slots; it sizes rankList and the four font arrays. In rankWnd the last
    /// slot (index 20) also serves as the player's own bar.
    /// </summary>
    public const int MAX_RANK = 21;
    /// <summary>
    /// Left edge of the ranking ClippingPanel, 46 px.
    /// </summary>
    public const int DF_RANKING_START_XPOS = 0x2e;

    /// <summary>
    /// Base for the player's own bar: rankWnd places that bar at y = 9 * 84 + 216 + 16 = 988.
    /// </summary>
    public const int DF_RANKING_START_YPOS = 0xd8;

    /// <summary>
    /// Row height in the ranking panel; row n starts at n * 84, so row 2's bar sits at y 172.
    /// </summary>
    public const int DF_RANKING_YGAP = 0x54;

    /// <summary>
    /// These images are created in prepare and destroyed and nulled in release. onPaint draws them
    /// without null checks, so it depends on prepare having run.
    /// </summary>
    public Image2D mainpopup;
    public Image2D imgvsBack;
    public Image2D imgMainTopBar;
    /// <summary>
    /// Drawn over the ranking tab button chosen by m_nRankCursor, 2 px up and left of it.
    /// </summary>
    public Image2D imgRankCursor;

    /// <summary>
    /// Filled in prepare from MainApp's getMyLevel(false).
    /// </summary>
    public int nMyLevel = 0;

    /// <summary>
    /// Positions for the buttons placed through buttonIndex in prepare. Indices 0-4 are the skill,
    /// guest, shop, mail and option buttons; 7 and 8 are the nearby and top ranking tabs. prepare
    /// steps past 5 and 6 while adding the start and adventage buttons, which take their positions
    /// from nNewMainMenuXpos. onPaint also reads entries 1, 3, 7 and 8 for badges and the cursor.
    /// </summary>
    public int[] nMainMenuXpos = new[]
                                     {
                                         50, 0xf4, 0x1b6, 0x278, 0x340, 0x2dc, 0x2dc, 360, 520 
                                     };

    public int[] nMainMenuYpos = new[] { 30, 30, 30, 30, 30, 0x1e8, 0x84, 0x84, 0x84 };

    /// <summary>
    /// Positions for the board (1), qa (2), Google (3), adventage (4) and start (5) buttons. The
    /// share and ad buttons reuse entries 1 and 2, shifted 110 px down.
    /// </summary>
    public int[] nNewMainMenuXpos = new[] { 0x2e0, 0x300, 0x368, 0xe4, 0x2dc, 0x2dc };

    public int[] nNewMainMenuYpos = new[] { 0x92, 0x92, 0x92, 130, 0x16e, 0x1d8 };

    /// <summary>
    /// Only index 1 is read in this class: it anchors the rank popup, the back panel beside it and
    /// the RankText heading.
    /// </summary>
    public int[] nImageXpos = new[] { 30, 20, 70 };

    public int[] nImageYpos = new[] { 20, 0x70, 0x8e };
    /// <summary>
    /// Tutorial overlay, drawn while DataInfo reports IsTutoRial as false and destroyed on the
    /// first touch release.
    /// </summary>
    public Image2D imgTutorial;
    /// <summary>
    /// Per-slot fonts for the value column, built lazily in rankWnd and destroyed by RankDataInit.
    /// The array index is the ranking slot.
    /// </summary>
    protected MSFont[]
        dataFonts = new MSFont[MAX_RANK];

    /// <summary>
    /// Per-slot fonts for strRecord; only the top view (cursor 1) adds them to the panel. When
    /// rankWnd builds the player's own fonts, slot 20 holds the player's level.
    /// </summary>
    protected MSFont[]
        recordFonts = new MSFont[MAX_RANK];

    /// <summary>
    /// Selects the ranking view: 0 for the nearby tab (code 250), 1 for the top tab (code 260).
    /// prepare starts it at 1, and onPaint draws the cursor at nMainMenuXpos[m_nRankCursor + 7].
    /// </summary>
    public int m_nRankCursor;
    public Image2D imgAchiveAlarm;
    public Image2D imgMailAlarm;
    /// <summary>
    /// Waiting text shown until bShowRank becomes true. rankWnd destroys it at that point, and only
    /// prepare creates a new one.
    /// </summary>
    protected MSFont receiveRankFont;

    /// <summary>
    /// Heading over the rank popup, created once at double scale and kept across prepare calls
    /// until release nulls it.
    /// </summary>
    public MSFont RankText;

    protected MSFont[]
        nameFonts = new MSFont[MAX_RANK];

    protected MSFont[]
        rankFonts = new MSFont[MAX_RANK];

    /// <summary>
    /// Shifts the flag, avatar, name and trophy columns 30 px to the left.
    /// </summary>
    public int nRankAddXpos = 0x1e;

    public int[] nFontXpos = new[] { 80, 0xea, 0x21a, 0x21a, 0x234, 0x234, 0x234, 0x234 };

    public int[] nFontYpos = new[] { 0x1ac, 0x1ac, 0xae, 0xe1, 0x113, 0x146, 0x178, 0x1aa };

    /// <summary>
    /// Number of slots that rankWnd and RankDataInit walk; prepare sets it to MAX_RANK. It indexes
    /// the fixed-size arrays, so it has to stay at or below MAX_RANK.
    /// </summary>
    public static int nMaxRank;

    /// <summary>
    /// The player's rank. A row whose nRank equals it and whose user name matches MainApp's gets
    /// the "mine" bar.
    /// </summary>
    public static int nMyRank;

    /// <summary>
    /// Static, so rows survive scene changes. A negative nData marks an empty row, and rankWnd
    /// stops at the first empty one.
    /// </summary>
    public static RankData[] rankList = new RankData[MAX_RANK];

    /// <summary>
    /// Scrolling panel that holds the ranking rows. rankWnd creates it, and it is destroyed
    /// whenever the view switches so that it gets rebuilt.
    /// </summary>
    public ClippingPanel rankPanel;

    public float fNowTime = 0f;

    public bool bNowPopup = false;

    /// <summary>
    /// While false, rankWnd only blinks the waiting text; while true, it builds and draws the
    /// ranking. Code in this class only ever sets it to false.
    /// </summary>
    public static bool bShowRank = false;
    /// <summary>
    /// Shared buffer for GetCommaString. It is created once in prepare, so BuilderClear depends on
    /// prepare having run first.
    /// </summary>
    public StringBuilder strBuilder;

    /// <summary>
    /// Runs on scene entry, and its order matters. Buttons are added in a fixed order because
    /// buttonIndex walks nMainMenuXpos, and the static rankList is seeded only while slot 0 is
    /// still null, so data from an earlier visit is kept. It ends by starting login and mail
    /// requests and, for a player with an entered, non-empty ID, the weekend update.
    /// </summary>
    public override void prepare()
    {
        if (strBuilder == null)
        {
            strBuilder = new StringBuilder(string.Empty);
        }
        // The scene opens on the top ranking view, with the cursor over position index 8.
        m_nRankCursor = 1;
        Ctrl.theSoundMgr.playBG(1);
        fNowTime = 0f;
        bNowPopup = false;
        PacketSyncInfo.getInstance.Init();
        PacketSyncInfo.getInstance.InitWinID();
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        DataInfo.getInstance.setMySkillListPos(0);
        DataInfo.getInstance.InitNumber();
        PacketSyncInfo.getInstance.setSingleWin(false);
        MainApp.getInstance.EnterLobby();
        // buttonIndex picks the next slot in nMainMenuXpos/nMainMenuYpos; after the top tab it
        // reaches 9.
        int buttonIndex = 0;
        CtrlButton ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(0x17, "bt_skill", true));
        ctrlButton.setNotify(new CtrlNotify(this, 0xa0));
        addChild(ctrlButton);
        buttonIndex++;
        // Outside Korea, the guest button sits 10 px further left: 244 - 10 = 234.
        int guestOffset = 0;
        if (! Locale.isKorea())
        {
            guestOffset = 10;
        }
        ctrlButton = new CtrlButton(
            nMainMenuXpos[buttonIndex] - guestOffset,
            nMainMenuYpos[buttonIndex],
            new Image2D(0x17, "bt_guest", true));
        ctrlButton.setNotify(new CtrlNotify(this, 190));
        addChild(ctrlButton);
        buttonIndex++;
        ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(0x17, "shop", true));
        ctrlButton.setNotify(new CtrlNotify(this, 110));
        addChild(ctrlButton);
        buttonIndex++;
        ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(0x17, "bt_mail", true));
        ctrlButton.setNotify(new CtrlNotify(this, 200));
        addChild(ctrlButton);
        buttonIndex++;
        ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(0x17, "bt_option", true));
        ctrlButton.setNotify(new CtrlNotify(this, 170));
        addChild(ctrlButton);
        buttonIndex++;
        // These four buttons use the second position table and do not advance buttonIndex.
        ctrlButton = new CtrlButton(nNewMainMenuXpos[1], nNewMainMenuYpos[1], new Image2D(0x27, "02_board", false));
        ctrlButton.setNotify(new CtrlNotify(this, 320));
        addChild(ctrlButton);
        ctrlButton = new CtrlButton(nNewMainMenuXpos[2], nNewMainMenuYpos[2], new Image2D(0x27, "03_qa", false));
        ctrlButton.setNotify(new CtrlNotify(this, 330));
        addChild(ctrlButton);
        ctrlButton = new CtrlButton(
            nNewMainMenuXpos[1],
            nNewMainMenuYpos[1] + 110,
            new Image2D(0x27, "04_share", false));

        ctrlButton.setNotify(new CtrlNotify(this, 280));
        addChild(ctrlButton);
        ctrlButton = new CtrlButton(
            nNewMainMenuXpos[2],
            nNewMainMenuYpos[2] + 110,
            new Image2D(0x27, "05_ad", false));

        ctrlButton.setNotify(new CtrlNotify(this, 290));
        addChild(ctrlButton);
        // The start button's image and code depend on stageClearValue[0, 5]. A value above zero
        // gives bt_start with code 180; otherwise the button is bt_start2 with code 197.
        if (DataInfo.getInstance.stageClearValue[0, 5] > 0)
        {
            ctrlButton = new CtrlButton(
                nNewMainMenuXpos[5],
                nNewMainMenuYpos[5],
                new Image2D(0x17, "bt_start", true));

            ctrlButton.setNotify(new CtrlNotify(this, 180));
            addChild(ctrlButton);
            buttonIndex++;
        }
        else
        {
            ctrlButton = new CtrlButton(
                nNewMainMenuXpos[5],
                nNewMainMenuYpos[5],
                new Image2D(0x17, "bt_start2", true));

            ctrlButton.setNotify(new CtrlNotify(this, 0xc5));
            addChild(ctrlButton);
            buttonIndex++;
        }
        ctrlButton = new CtrlButton(
            nNewMainMenuXpos[4],
            nNewMainMenuYpos[4],
            new Image2D(0x17, "bt_adventage", true));

        ctrlButton.setNotify(new CtrlNotify(this, 150));
        addChild(ctrlButton);
        // After this increment buttonIndex is 7, so the nearby tab lands at (360, 132) and the top
        // tab at (520, 132).
        buttonIndex++;
        // Code 250 from this tab, like 260 from the next one, is handled in procBtnNotification
        // without leaving the scene.
        ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(4, "bt_nearby", true));
        ctrlButton.setNotify(new CtrlNotify(this, 250));
        addChild(ctrlButton);
        buttonIndex++;
        ctrlButton = new CtrlButton(nMainMenuXpos[buttonIndex], nMainMenuYpos[buttonIndex], new Image2D(4, "bt_top", true));
        ctrlButton.setNotify(new CtrlNotify(this, 260));
        addChild(ctrlButton);
        buttonIndex++;
        ctrlButton = new CtrlButton(nNewMainMenuXpos[3], nNewMainMenuYpos[3], new Image2D(0x27, "Google_btn1", false));
        ctrlButton.setNotify(new CtrlNotify(this, 270));
        addChild(ctrlButton);
        imgRankCursor = new Image2D(0x27, "bt_choose_tap", false);
        mainpopup = new Image2D(0x27, "rank_popup", false);
        imgMainTopBar = new Image2D(1, "main_back", false);
        imgvsBack = new Image2D(0x27, "back", false);
        nMyLevel = MainApp.getInstance.getMyLevel(false);
        imgAchiveAlarm = new Image2D(0x27, "alram_new", false);
        imgAchiveAlarm.setZ(0f);
        imgMailAlarm = new Image2D(0x27, "alram_new", false);
        // The tutorial image and RankText are kept if they already exist; release nulls both of
        // them.
        if (imgTutorial == null)
        {
            imgTutorial = new Image2D(0x28, "t11", true);
        }
        receiveRankFont = new MSFont(def.getString(defText.Type.RECEIVE_RANK));
        if (RankText == null)
        {
            RankText = new MSFont(def.getString(defText.Type.RANK_COMMON_INFO));
            RankText.setScale(new Vector2(2f, 2f));
            RankText.setColor(uint.MaxValue);
        }
        // Placeholder rows are seeded only on first use. Rank and level follow the slot (slot 0 is
        // rank 1), IDs and names are built from the slot number, and nData -1 marks every row
        // empty, so rankWnd shows none of them.
        if (rankList[0] == null)
        {
            for (int index = 0; index < MAX_RANK; index++)
            {
                rankList[index] = new RankData();
                rankList[index].nData = -1L;
                rankList[index].nLv = index + 1;
                rankList[index].nRank = index + 1;
                // The shared DataInfo builder is cleared before each string, because the same
                // builder is reused for every name built here.
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("player").Append(index + 1);
                rankList[index].strID = DataInfo.strImageNameBuilder.ToString();
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("Name").Append(index + 1);
                rankList[index].strUserName = DataInfo.strImageNameBuilder.ToString();
                rankList[index].strRecord = "dskfjadskfjkadsfjkldsjfkldsf";
                rankList[index].strLanguage = "KR";
            }
        }
        // Every entry resets the player's rank, the row count and the ready flag, so rankWnd shows
        // the waiting text until bShowRank is set again.
        nMyRank = 0;
        nMaxRank = MAX_RANK;
        bShowRank = false;
        MainApp.getInstance.Login();
        MainApp.getInstance.GetNewMailList();
        // The Google start request goes out at most once. The sent flag is stored before
        // GP_StartGoogle is called, and later visits only log.
        if (DataInfo.getInstance.IsFirstGooglePlus())
        {
            Debug.Log("FirstGooglePlus TRUE!!");
            if (DataInfo.getInstance.IsGooglePlusLogin())
            {
                if (! DataInfo.getInstance.IsGooglePlusSendStart())
                {
                    Debug.Log("Send StartGoogle!!");
                    DataInfo.getInstance.setGooglePlusSendStart(true);
                    TStoreInAppManager.Instance.GP_StartGoogle();
                }
                else
                {
                    Debug.Log("GooglePlusSendStart TRUE!!");
                }
            }
        }
        // The weekend update is requested only when m_bIdInput is set and the player's ID is
        // non-empty; otherwise prepare ends here.
        if (! DataInfo.getInstance.m_bIdInput || StageInfo.getInstance.getMyID().CompareTo(string.Empty) == 0)
        {
            return;
        }
        MainApp.getInstance.UpdateGetWeekEnd();
    }

    /// <summary>
    /// Returns every existing row to placeholder values: nData -1, rank and level taken from the
    /// slot, a generated ID and name, and the default language and image. It also destroys the
    /// cached row fonts so rankWnd rebuilds them from the next data. Rows stay allocated and
    /// strRecord is left unchanged, so prepare will not seed rankList again once it has been
    /// filled.
    /// </summary>
    public void RankDataInit()
    {
        for (int index = 0; index < MAX_RANK; index++)
        {
            if (rankList[index] != null)
            {
                rankList[index].nData = -1L;
                rankList[index].nLv = index + 1;
                rankList[index].nRank = index + 1;
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("player").Append(index + 1);
                rankList[index].strID = DataInfo.strImageNameBuilder.ToString();
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("Name").Append(index + 1);
                rankList[index].strUserName = DataInfo.strImageNameBuilder.ToString();
                rankList[index].strLanguage = "KR";
                rankList[index].strGoogleImageURL =
                    "http://elroro.example/HeroTacTics3/default_profile.png";
            }
        }
        // The font loop stops at nMaxRank, which prepare sets to MAX_RANK.
        for (int fontIndex = 0; fontIndex < nMaxRank; fontIndex++)
        {
            if (rankFonts[fontIndex] != null)
            {
                rankFonts[fontIndex].destroy();
                rankFonts[fontIndex] = null;
            }
            if (recordFonts[fontIndex] != null)
            {
                recordFonts[fontIndex].destroy();
                recordFonts[fontIndex] = null;
            }
            if (dataFonts[fontIndex] != null)
            {
                dataFonts[fontIndex].destroy();
                dataFonts[fontIndex] = null;
            }
            if (nameFonts[fontIndex] != null)
            {
                nameFonts[fontIndex].destroy();
                nameFonts[fontIndex] = null;
            }
        }
    }

    /// <summary>
    /// Destroys and nulls each image, the ranking fonts (through RankDataInit), the panel and both
    /// text fonts. It then releases the base scene, removes the child buttons and releases
    /// Graphics2D. strBuilder and the static ranking data are kept for the next prepare.
    /// </summary>
    public override void release()
    {
        if (imgAchiveAlarm != null)
        {
            imgAchiveAlarm.destroy();
        }
        imgAchiveAlarm = null;
        if (imgMailAlarm != null)
        {
            imgMailAlarm.destroy();
        }
        imgMailAlarm = null;
        if (imgRankCursor != null)
        {
            imgRankCursor.destroy();
        }
        imgRankCursor = null;
        if (mainpopup != null)
        {
            mainpopup.destroy();
        }
        mainpopup = null;
        if (imgMainTopBar != null)
        {
            imgMainTopBar.destroy();
        }
        imgMainTopBar = null;
        if (imgTutorial != null)
        {
            imgTutorial.destroy();
        }
        imgTutorial = null;
        if (imgvsBack != null)
        {
            imgvsBack.destroy();
        }
        imgvsBack = null;
        RankDataInit();
        if (rankPanel != null)
        {
            rankPanel.destroy();
        }
        rankPanel = null;
        if (receiveRankFont != null)
        {
            receiveRankFont.destroy();
        }
        receiveRankFont = null;
        if (RankText != null)
        {
            RankText.destroy();
        }
        RankText = null;
        base.release();
        removeAllChild();
        Graphics2D.release();
    }

    /// <summary>
    /// Empties strBuilder in place so the same builder is reused for the next string.
    /// </summary>
    public void BuilderClear()
    {
        var length = strBuilder.Length;
        strBuilder.Remove(0, length);
    }

    /// <summary>
    /// Inserts a comma every three characters counted from the right, so "1234567" becomes
    /// "1,234,567". Each branch handles one length band. With length 7, the branch for more than 6
    /// takes the leading 7 - 6 = 1 character, then the three-character groups starting at length -
    /// 6 and length - 3. Strings of three characters or fewer, including the empty string, come
    /// back unchanged. Above 24 characters, the leading part keeps more than three characters with
    /// no comma inside it. The result is copied out of strBuilder, so later calls do not change it.
    /// </summary>
    public string GetCommaString(string str)
    {
        BuilderClear();
        if (str.Length > 0x15)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 0x15)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 0x15), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 18), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 15), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 12), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 9), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 18)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 18)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 18), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 15), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 12), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 9), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 15)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 15)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 15), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 12), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 9), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 12)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 12)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 12), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 9), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 9)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 9)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 9), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 6)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 6)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 6), 3));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else if (str.Length > 3)
        {
            strBuilder.Append(str.Substring(0, (str.Length - 3)));
            strBuilder.Append(",");
            strBuilder.Append(str.Substring((str.Length - 3), 3));
        }
        else
        {
            strBuilder.Append(str);
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Called every frame from onPaint. Before bShowRank is true, it only blinks receiveRankFont.
    /// Afterwards, it fills rankPanel with rows while the panel is not shown, draws the panel, and
    /// draws the player's own bar at the bottom from slot nMaxRank - 1. The two cursor branches
    /// differ only in bar art, value formatting and placement, and whether the record column is
    /// added.
    /// </summary>
    public virtual void rankWnd()
    {
        int rankIndex = 0;
        int rowIndex = 0;
        int rankGap = DF_RANKING_YGAP;
        // With nMaxRank at 21 this is slot 20, which feeds the player's own bar; list rows never
        // place that slot in the panel.
        int myRowIndex = (nMaxRank - 1);
        if (bShowRank)
        {
            // Nearby view: gold bars, comma-grouped values at x 412, and no record column.
            if (m_nRankCursor == 0)
            {
                if (rankPanel == null)
                {
                    rankPanel = new ClippingPanel(
                        DF_RANKING_START_XPOS,
                        206,
                        GameManager.ASW - 390,
                        336,
                        true);
                }
                // Fonts are made once per slot and kept in the arrays. The null checks below skip
                // slots already built, so their text changes only after RankDataInit clears them.
                if (rankPanel != null && ! rankPanel.isShow())
                {
                    for (rankIndex = 0; rankIndex < nMaxRank; rankIndex++)
                    {
                        // A row counts only if it exists, has a non-empty strID and has nData of
                        // zero or more. The first row that fails ends the loop, so no row after a
                        // gap is shown.
                        if (rankList[rankIndex] != null && rankList[rankIndex].strID.Length > 0 && rankList[rankIndex].nData >= 0L)
                        {
                            if (rankFonts[rankIndex] == null)
                            {
                                rankFonts[rankIndex] =
                                    new MSFont(rankList[rankIndex].nRank.ToString(), 2f, false);

                                rankFonts[rankIndex].setColor(0xffffd700);
                            }
                            if (dataFonts[rankIndex] == null)
                            {
                                dataFonts[rankIndex] =
                                    new MSFont(
                                        GetCommaString(rankList[rankIndex].nData.ToString()),
                                        1.4f,
                                        false);
                            }
                            if (nameFonts[rankIndex] == null)
                            {
                                nameFonts[rankIndex] =
                                    new MSFont(
                                        TextFile.getStringUTF8(rankList[rankIndex].strUserName),
                                        1.4f,
                                        false);
                            }
                            if (recordFonts[rankIndex] == null)
                            {
                                recordFonts[rankIndex] =
                                    new MSFont(
                                        ((rankList[rankIndex].strRecord)),
                                        1.4f,
                                        false);
                            }
                            // Fonts are created for the last slot as well, but only slots below
                            // nMaxRank - 1 get a bar in the panel.
                            if (rankIndex < nMaxRank - 1)
                            {
                                Image2D image2D;
                                // The "mine" bar needs both the rank and the user name to match,
                                // so another player with the same rank keeps the other bar.
                                if (rankList[rankIndex].nRank == nMyRank &&
                                    rankList[rankIndex].strUserName.CompareTo(
                                        MainApp.getInstance.strUserName) ==
                                    0)
                                {
                                    image2D = new Image2D(0x27, "bar_mine_gold", false);
                                }
                                else
                                {
                                    image2D = new Image2D(0x27, "bar_others_gold", false);
                                }
                                // Row y values step by rankGap. For row 2 the bar is at y 172, and
                                // the flag is at y 8 + 168 + 40 = 216 and x 560 - 30 = 530.
                                rankPanel.addPlane(image2D, 4, rowIndex * rankGap + 4, exPlane.Anchor.TopLeft);
                                image2D.show();
                                image2D = new Image2D(7, rankList[rankIndex].strLanguage, false);
                                rankPanel.addPlane(
                                    image2D,
                                    560 - nRankAddXpos,
                                    8 + rowIndex * rankGap + 40,
                                    exPlane.Anchor.TopLeft);
                                image2D.show();
                                rankPanel.addPlane(
                                    rankFonts[rankIndex],
                                    30,
                                    rowIndex * rankGap,
                                    false,
                                    exPlane.Anchor.TopLeft,
                                    false);
                                rankPanel.addPlane(dataFonts[rankIndex], 0x19c, 4 + rowIndex * rankGap, false, exPlane.Anchor.TopLeft, false);
                                var facebookImage = new FacebookImage();
                                // The avatar is loaded from the row's strGoogleImageURL.
                                facebookImage.prepare(rankList[rankIndex].strGoogleImageURL, true);
                                rankPanel.addPlane(
                                    facebookImage,
                                    138 - nRankAddXpos,
                                    14 + rowIndex * rankGap,
                                    exPlane.Anchor.TopLeft);
                                DataInfo.strImageNameClear();
                                rankPanel.addPlane(
                                    nameFonts[rankIndex],
                                    220 - nRankAddXpos,
                                    6 + rowIndex * rankGap,
                                    false,
                                    exPlane.Anchor.TopLeft,
                                    false);
                                // There are nine trophy slots. A trophy image appears only when
                                // getTrophy returns 2, at x 220 + 36 * i - 30, so slot 3 sits at x
                                // 298, one line below the name.
                                for (int trophyIndex = 0; trophyIndex < 9; trophyIndex++)
                                {
                                    if (rankList[rankIndex].getTrophy(trophyIndex) == 2)
                                    {
                                        DataInfo.strImageNameClear();
                                        DataInfo.strImageNameBuilder.Append("rank_trophy_").Append(
                                            trophyIndex);

                                        image2D = new Image2D(
                                            0x27,
                                            DataInfo.strImageNameBuilder.ToString(),
                                            false);

                                        rankPanel.addPlane(
                                            image2D,
                                            220 + (trophyIndex * 36) - nRankAddXpos,
                                            4 + rowIndex * rankGap + 40,
                                            exPlane.Anchor.TopLeft);
                                        image2D.show();
                                    }
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                        rowIndex++;
                    }
                    // The scroll range is set from the row height and the number of rows actually
                    // added.
                    if (rankPanel != null)
                    {
                        rankPanel.setMaxScroll(rankGap, rowIndex, 0);
                    }
                }
            }
            else
            {
                // Top view: plain bars, values without commas at x 380, and the record font at x
                // 460.
                if (rankPanel == null)
                {
                    rankPanel = new ClippingPanel(
                        DF_RANKING_START_XPOS,
                        206,
                        (GameManager.ASW - 390),
                        336,
                        true);
                }
                if (rankPanel != null && ! rankPanel.isShow())
                {
                    for (rankIndex = 0; rankIndex < nMaxRank; rankIndex++)
                    {
                        if (rankList[rankIndex] != null && rankList[rankIndex].strID.Length > 0 && rankList[rankIndex].nData >= 0L)
                        {
                            if (rankFonts[rankIndex] == null)
                            {
                                rankFonts[rankIndex] =
                                    new MSFont(rankList[rankIndex].nRank.ToString(), 2f, false);

                                rankFonts[rankIndex].setColor(0xffffd700);
                            }
                            if (dataFonts[rankIndex] == null)
                            {
                                dataFonts[rankIndex] =
                                    new MSFont(
                                        rankList[rankIndex].nData.ToString(),
                                        1.4f,
                                        false);
                            }
                            if (nameFonts[rankIndex] == null)
                            {
                                nameFonts[rankIndex] =
                                    new MSFont(
                                        TextFile.getStringUTF8(rankList[rankIndex].strUserName),
                                        1.4f,
                                        false);
                            }
                            if (recordFonts[rankIndex] == null)
                            {
                                recordFonts[rankIndex] =
                                    new MSFont(
                                        rankList[rankIndex].strRecord,
                                        1.4f,
                                        false);
                            }
                            if (rankIndex < nMaxRank - 1)
                            {
                                Image2D image2D;
                                if (rankList[rankIndex].nRank == nMyRank &&
                                    rankList[rankIndex].strUserName.CompareTo(
                                        MainApp.getInstance.strUserName) ==
                                    0)
                                {
                                    image2D = new Image2D(0x27, "bar_mine", false);
                                }
                                else
                                {
                                    image2D = new Image2D(0x27, "bar_others", false);
                                }
                                rankPanel.addPlane(image2D, 4, rowIndex * rankGap + 4, exPlane.Anchor.TopLeft);
                                image2D.show();
                                image2D = new Image2D(7, rankList[rankIndex].strLanguage, false);
                                rankPanel.addPlane(
                                    image2D,
                                    560 - nRankAddXpos,
                                    8 + rowIndex * rankGap + 40,
                                    exPlane.Anchor.TopLeft);
                                image2D.show();
                                rankPanel.addPlane(
                                    rankFonts[rankIndex],
                                    30,
                                    rowIndex * rankGap,
                                    false,
                                    exPlane.Anchor.TopLeft,
                                    false);
                                rankPanel.addPlane(dataFonts[rankIndex], 380, 6 + rowIndex * rankGap, false, exPlane.Anchor.TopLeft, false);
                                var facebookImage = new FacebookImage();
                                facebookImage.prepare(rankList[rankIndex].strGoogleImageURL, true);
                                rankPanel.addPlane(
                                    facebookImage,
                                    138 - nRankAddXpos,
                                    14 + rowIndex * rankGap,
                                    exPlane.Anchor.TopLeft);
                                DataInfo.strImageNameClear();
                                rankPanel.addPlane(
                                    nameFonts[rankIndex],
                                    220 - nRankAddXpos,
                                    6 + rowIndex * rankGap,
                                    false,
                                    exPlane.Anchor.TopLeft,
                                    false);
                                rankPanel.addPlane(
                                    recordFonts[rankIndex],
                                    0x1cc,
                                    6 + rowIndex * rankGap,
                                    false,
                                    exPlane.Anchor.TopLeft,
                                    false);
                                for (int trophyIndex = 0; trophyIndex < 9; trophyIndex++)
                                {
                                    if (rankList[rankIndex].getTrophy(trophyIndex) == 2)
                                    {
                                        DataInfo.strImageNameClear();
                                        DataInfo.strImageNameBuilder.Append("rank_trophy_").Append(
                                            trophyIndex);

                                        image2D = new Image2D(
                                            0x27,
                                            DataInfo.strImageNameBuilder.ToString(),
                                            false);

                                        rankPanel.addPlane(
                                            image2D,
                                            220 + (trophyIndex * 36) - nRankAddXpos,
                                            4 + rowIndex * rankGap + 40,
                                            exPlane.Anchor.TopLeft);
                                        image2D.show();
                                    }
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                        rowIndex++;
                    }
                    if (rankPanel != null)
                    {
                        rankPanel.setMaxScroll(rankGap, rowIndex, 0);
                    }
                }
            }
            if (rankPanel != null)
            {
                rankPanel.draw();
            }
            // The player's own fonts are built only if slot 20 has no rank font. When the list
            // loop above filled slot 20, those list fonts are used here instead.
            if (rankFonts[myRowIndex] == null)
            {
                if (nameFonts[myRowIndex] == null)
                {
                    nameFonts[myRowIndex] =
                        new MSFont(
                            ((MainApp.getInstance.strUserName)).ToString(),
                            1.4f,
                            false);
                }
                if (rankFonts[myRowIndex] == null)
                {
                    rankFonts[myRowIndex] =
                        new MSFont(
                            ((nMyRank)).ToString(),
                            1.4f,
                            false);
                    rankFonts[myRowIndex].setColor(0xffffd700);
                }
                if (recordFonts[myRowIndex] == null)
                {
                    recordFonts[myRowIndex] =
                        new MSFont(
                            ((MainApp.getInstance.getMyLevel(false))).ToString(),
                            1.4f,
                            false);
                    recordFonts[myRowIndex].setColor(0xff000000);
                }
                if (dataFonts[myRowIndex] == null)
                {
                    dataFonts[myRowIndex] =
                        new MSFont(
                            ((MainApp.getInstance.nDiamondCount)).ToString(),
                            1.4f,
                            false);
                }
            }
            if (rankFonts[myRowIndex] != null)
            {
                int barX = 44;
                // barY = 9 * 84 + 216 + 16 = 988, just below nine panel rows.
                int barY = 9 * rankGap + DF_RANKING_START_YPOS + 0x10;
                ci.draw(0x27, "bar_mine", (float) barX, (float) barY, exPlane.Anchor.TopLeft, false);
                // Without a user name, the bar shows only the NORANK text, with no rank, flag or
                // value.
                if (MainApp.getInstance.strUserName == string.Empty)
                {
                    if (nameFonts[myRowIndex] != null)
                    {
                        nameFonts[myRowIndex].drawString(
                            def.getString(defText.Type.NORANK),
                            180,
                            barY + 4,
                            exPlane.Anchor.TopLeft).setZ(
                            Image2D.depth);
                    }
                }
                else
                {
                    // The rank number is centred at (106, 1006), and the flag sits at x 44 + 526 -
                    // 30 = 540.
                    rankFonts[myRowIndex].drawString(barX + 62, barY + 18, exPlane.Anchor.MidCenter).setZ(Image2D.depth);
                    ci.draw(7, MainApp.getInstance.strContryCode, (float) (barX + 0x20e - nRankAddXpos), (float) (barY + 2), exPlane.Anchor.TopLeft, false);
                    if (dataFonts[myRowIndex] != null)
                    {
                        // The value column draws with MainApp.my.RP passed in as its text.
                        dataFonts[myRowIndex].drawString(
                            MainApp.my.RP.ToString(),
                            380,
                            barY + 4,
                            exPlane.Anchor.TopLeft).setZ(Image2D.depth);
                    }
                    if (nameFonts[myRowIndex] != null)
                    {
                        nameFonts[myRowIndex].drawString(
                            MainApp.getInstance.strUserName,
                            180 - nRankAddXpos,
                            barY + 4,
                            exPlane.Anchor.TopLeft).setZ(Image2D.depth);
                    }
                }
            }
            // Once the ranking shows, the waiting font is destroyed. Only prepare creates it
            // again, so switching tabs does not bring the waiting text back.
            if (receiveRankFont != null)
            {
                receiveRankFont.destroy();
                receiveRankFont = null;
            }
        }
        else if (receiveRankFont != null)
        {
            // Blinks by shifting the text 10 px down while def.getSystemTime() % 500 is below 250,
            // so its position alternates every 250 units.
            receiveRankFont.drawString(
                GameManager.cx - 180,
                GameManager.cy + 60 + ((def.getSystemTime() % 500L < 250L) ? 10 : 0),
                exPlane.Anchor.MidCenter).setZ(Image2D.depth);
        }
    }

    /// <summary>
    /// The paint order sets the layering: top bar, popup and back panel first, then the ranking,
    /// alarm badges and cursor, then base.onPaint, then the tutorial overlay. procBtnNotification
    /// runs last, so a code set during this frame, including 1980 or 1990 from the referral check,
    /// is handled before the next paint.
    /// </summary>
    public override void onPaint()
    {
        imgMainTopBar.draw(4f, -1f);
        mainpopup.draw(nImageXpos[1], nImageYpos[1]);
        // The back panel sits 14 px to the right of the popup: x = 20 + 14 + popup width.
        imgvsBack.draw((nImageXpos[1] + 14 + mainpopup.getWidth()), nImageYpos[1]);
        rankWnd();
        if (rankPanel != null)
        {
            rankPanel.scrollProc();
        }
        puzzleInfo.getInstance.CheckGoldCount();
        if (puzzleInfo.getInstance.IsWholeQuestComplete() ||
            TrophyInfo.getInstance.IsWholeTrophyComplete())
        {
            imgAchiveAlarm.draw(nMainMenuXpos[1] + 130, nMainMenuYpos[1] + 2);
        }
        // With no new mail, the badge is still drawn, but at 130 + 3000 px right of the mail
        // button with y + 2, instead of at +134 and y + 6.
        if (DataInfo.getInstance.IsNewMail())
        {
            imgMailAlarm.draw(nMainMenuXpos[3] + 134, nMainMenuYpos[3] + 6);
        }
        else
        {
            imgMailAlarm.draw((nMainMenuXpos[3] + 130 + 0xbb8), nMainMenuYpos[3] + 2);
        }
        // The cursor uses position index 7 or 8; cursor 1, for example, draws at (518, 130).
        imgRankCursor.draw(
            nMainMenuXpos[m_nRankCursor + 7] - 2,
            nMainMenuYpos[m_nRankCursor + 7] - 2);

        if (RankText != null)
        {
            RankText.drawString(nImageXpos[1] + 24, nImageYpos[1] + 16, exPlane.Anchor.TopLeft);
        }
        base.onPaint();
        // The tutorial overlay shows while IsTutoRial is false. Once it is true, a pending
        // referral check is consumed one time.
        if (! DataInfo.getInstance.IsTutoRial())
        {
            if (imgTutorial != null)
            {
                imgTutorial.draw(4f, 0f).setZ(0f);
            }
        }
        else if (MainApp.bReferCheck)
        {
            MainApp.bReferCheck = false;
            var refer = TStoreInAppManager.Instance.getRefer();
            // A referral longer than three characters sets code 1980 and is reported to MainApp;
            // failing that, any invited friends set 1990. procBtnNotification then passes the code
            // to MainApp as the next scene.
            if (refer.Length > 3)
            {
                nNotificationID = 1980;
                MainApp.getInstance.SendOtherUpdate(refer);
            }
            else if (MainApp.getInstance.nInviteFriendCount > 0)
            {
                nNotificationID = 1990;
            }
        }
        procBtnNotification();
    }

    /// <summary>
    /// The ranking panel gets each press first. While a web view is open, every other press goes to
    /// it and is consumed.
    /// </summary>
    public override bool onPressed(int px, int py)
    {
        if (rankPanel != null && rankPanel.onPressed(px, py))
        {
            return true;
        }
        if (WebView.bShow)
        {
            Ctrl.theMainApp.webView.onPressed(px, py);
            return true;
        }
        return base.onPressed(px, py);
    }

    /// <summary>
    /// Drags go to the ranking panel before the base scene.
    /// </summary>
    public override bool onDragged(int px, int py)
    {
        if (rankPanel != null && rankPanel.onDragged(px, py))
        {
            return true;
        }
        return base.onDragged(px, py);
    }

    /// <summary>
    /// Any release removes the tutorial overlay, even a release that the panel or web view then
    /// consumes. A release that the web view accepts closes it, and every release is consumed while
    /// the view is open.
    /// </summary>
    public override bool onReleased(int px, int py)
    {
        if (imgTutorial != null)
        {
            imgTutorial.destroy();
            imgTutorial = null;
        }
        if (rankPanel != null && rankPanel.onReleased(px, py))
        {
            return true;
        }
        if (WebView.bShow)
        {
            if (Ctrl.theMainApp.webView.onReleased(px, py))
            {
                Ctrl.theMainApp.CloseWebview();
            }
            return true;
        }
        return base.onReleased(px, py);
    }

    /// <summary>
    /// Handles at most one pending nNotificationID per call and resets it to -1. Codes 250 and 260
    /// (the nearby and top tabs) stay in this scene: they set the cursor, drop the panel and fonts
    /// so rankWnd rebuilds them, hide the ranking, and request the new list with
    /// SendRankInfoParsor. Every other non-negative code is written to MainApp.nScene.
    /// </summary>
    private void procBtnNotification()
    {
        if (nNotificationID < 0)
        {
            return;
        }
        if (nNotificationID == 250)
        {
            m_nRankCursor = 0;
            if (rankPanel != null)
            {
                rankPanel.destroy();
                rankPanel = null;
            }
            RankDataInit();
            bShowRank = false;
            MainApp.getInstance.SendRankInfoParsor(m_nRankCursor);
            nNotificationID = -1;
            return;
        }
        if (nNotificationID == 260)
        {
            m_nRankCursor = 1;
            if (rankPanel != null)
            {
                rankPanel.destroy();
                rankPanel = null;
            }
            RankDataInit();
            bShowRank = false;
            MainApp.getInstance.SendRankInfoParsor(m_nRankCursor);
            nNotificationID = -1;
            return;
        }
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
