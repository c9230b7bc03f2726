/*
 * Runs several screen states of the main app as per-frame state machines keyed on nScene: the
 * lobby menu, the in-game result screen, the in-game menu and a Google Play popup. In each state,
 * case 0 builds and focuses the screen's control and case 1 is the idle scene. Other numbers are
 * one-shot requests that do one action and mostly set nScene back to 1 so the action doesn't
 * repeat. Popup answers come back through nParam, and LoadQuestion's second argument is paired
 * here with a case of the same number, such as 310 → 311 and 1980 → 1981. Leaving a screen goes
 * through callState or returnState and nulls the control field, so that case 0 builds it again on
 * return.
 */
using System;
using UnityEngine;

public partial class MainApp : MainBase
{
    //--------------------------------------------------
    private void gameMainMenu()
    {

        // Lobby state machine; each scene number below is handled once per frame.
        switch (nScene)
        {
            case 0:
                {
                    // Setting nScene to 1 right after lobby entry keeps this setup block from
                    // running again on the next frame.
                    EnterLobby();
                    nScene = 1;

                    setBackGroundImage(32, "back", false).draw(3.0f, 0).setZ(150);

                    // The full-screen ad is shown only when DataInfo reports that ads are enabled.
                    if (DataInfo.getInstance.IsAdShow() == true)
                        TStoreInAppManager.Instance.ShowChartboost();

                    // When the Facebook account changed, is logged in, or reports state 0, the
                    // cached Facebook data and own photo are dropped. The existing menu control is
                    // unfocused and discarded so the block below rebuilds it with fresh data.
                    if (PacketSyncInfo.getInstance.IsChnageFB() == true || TStoreInAppManager.Instance.FB_IsLogin() == true || TStoreInAppManager.Instance.FB_GetState() == 0)
                    {
                        PacketSyncInfo.getInstance.setFbData(false);
                        PacketSyncInfo.getInstance.setChnageFB(false);

                        ReleaseMyPhoto();
                        if (ctrlMainMenu2 != null)
                        {
                            // Unfocus before nulling so the old control is taken off focus rather
                            // than left behind.
                            unfocusingCtrl();
                            ctrlMainMenu2 = null;
                        }
                    }

                    // The menu control is created only when absent. With no network connection, a
                    // one-second idle job and then the connect-fail job are queued, in that order.
                    if (ctrlMainMenu2 == null)
                    {
                        focusingCtrl(ctrlMainMenu2 = new CtrlMainMenu());
                        nScene = 1;

                        if (net.isConnected() == false)
                        {
                            MainJob.Enqueue(JOB.IDLE_1SEC);
                            MainJob.Enqueue(JOB.CONNECT_FAIL);
                        }
                    }

                    // Returning to the lobby releases the opponent's photo and leaves AI mode.
                    getInstance.ReleaseOtherPhoto();

                    DataInfo.getInstance.setAiMode(false);
                }
                break;
			// Scenes 8798, 9798, 9799 and 9780 call Google Play directly (leaderboard with my.RP,
			// achievements, invite, invitations). They match the follow-up actions of login kinds
			// 1 to 4 in scene 3656.
			case 8798:
				nScene = 1;
				TStoreInAppManager.Instance.GP_ReaderBoard(my.RP);
				break;
			case 9798:
				nScene = 1;
				SendAchievement();
				break;
			case 9799:
				nScene = 1;
				UnityEngine.Debug.Log("9799 IN 1");
				TStoreInAppManager.Instance.GP_MultiInviteUser();
				UnityEngine.Debug.Log("9799 IN 2");
				break;
			case 9780:
				nScene = 1;
				
				UnityEngine.Debug.Log("9780 IN 1");
				TStoreInAppManager.Instance.GP_MultiInvitedMessage();
				UnityEngine.Debug.Log("9780 IN 2");
				break;
            // Attendance reward picked by m_nSuccessiveAttendance. Values 0 to 4 add that many
            // units of item index equal to the day, 5 adds Elroro and 6 adds cash, each amount
            // read from def.nAttendanceCompensation. Example: day 2 with
            // nAttendanceCompensation[2] = 3 calls IncrementHaveItem(2) three times. Any other
            // value grants nothing but still moves on to state 61.
            case 9327:
                nScene = 1;
                UnityEngine.Debug.Log("9327 IN 1");
            	switch(DataInfo.getInstance.m_nSuccessiveAttendance)
				{				
				case 0:
					for(int i=0; i< def.nAttendanceCompensation[0]; i++)
						DataInfo.getInstance.IncrementHaveItem(0);
					// Item grants are stored with saveGameData, while the currency grants in cases
					// 5 and 6 are stored with saveConfiguration.
					saveGameData();
					break;
				case 1:
					for(int i=0; i< def.nAttendanceCompensation[1]; i++)
						DataInfo.getInstance.IncrementHaveItem(1);
					saveGameData();
					break;
				case 2:
					for(int i=0; i< def.nAttendanceCompensation[2]; i++)
						DataInfo.getInstance.IncrementHaveItem(2);
					saveGameData();
					break;
				case 3:
					for(int i=0; i< def.nAttendanceCompensation[3]; i++)
						DataInfo.getInstance.IncrementHaveItem(3);
					saveGameData();
					break;
				case 4:
					for(int i=0; i< def.nAttendanceCompensation[4]; i++)
						DataInfo.getInstance.IncrementHaveItem(4);
					saveGameData();
					break;
				case 5:
					DataInfo.getInstance.addElroro(def.nAttendanceCompensation[5]);
					saveConfiguration();
					break;
				case 6:
					DataInfo.getInstance.addCash(def.nAttendanceCompensation[6]);
					saveConfiguration();
					break;
				}
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState(61, false);
                UnityEngine.Debug.Log("AttendaceWeek = " + DataInfo.getInstance.m_nAttendanceWeekDay + "SuccessiveAttendance = " + DataInfo.getInstance.m_nSuccessiveAttendance);
                break;
			// Restarts a game against the AI, but only while a network game control exists.
			case 77788: nScene = 1;
				if (ctrlNetworkGame != null)
				{
					_startGame(0, 1, true, true);
					ctrlNetworkGame.ReAiMode();
				}
				break;
            // Shows the Facebook-data question and clears m_bSendGpLogin; the answer is handled by
            // scene 3656.
            case 3657:
                strRData[0] = def.getString(defText.Type.FACEBOOK_DATA_RECEIVE);
                PacketSyncInfo.getInstance.m_bSendGpLogin = false;
                LoadQuestion(670, 3656);
                break;
            // Google Play login result. nParam 0 logs out and clears any pending login kind.
            // nParam 1 completes the login, then runs the action stored by the caller before it
            // logged in: kind 1 leaderboard, 2 achievements, 3 invite, 4 invitations. Each of
            // these resets the kind to 0 so it runs only once. Example: scene 270 stores kind 1
            // before GP_Login, so a successful login ends in GP_ReaderBoard.
            case 3656: nScene = 1;
                if (nParam == 0)
                {
                    closePopup();
                    TStoreInAppManager.Instance.GP_Logout();
                    if (PacketSyncInfo.getInstance.IsGoogleKindLogin() != 0)
                        PacketSyncInfo.getInstance.setGoogleKindLogin(0);

					UnityEngine.Debug.Log("3656 nParam = " + nParam);
                }
                else if (nParam == 1)
                {
                    GPReceiveLogin();

                    UnityEngine.Debug.Log("3656 nParam = " + nParam);
                    
                    closePopup();
                    if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 1)
                    {
                        PacketSyncInfo.getInstance.setGoogleKindLogin(0);
                        TStoreInAppManager.Instance.GP_ReaderBoard(my.RP);
                    }
                    else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 2)
                    {
                        PacketSyncInfo.getInstance.setGoogleKindLogin(0);
                        SendAchievement();
                    }
					else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 3)
					{
						TStoreInAppManager.Instance.GP_MultiInviteUser();
						PacketSyncInfo.getInstance.setGoogleKindLogin(0);
					}else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 4)
					{
						TStoreInAppManager.Instance.GP_MultiInvitedMessage();
						PacketSyncInfo.getInstance.setGoogleKindLogin(0);
					}
                }
                break;
            // Leaves the lobby for the Parser state and drops the menu and skill deck controls so
            // they are rebuilt later.
            case 110:
                nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState((int)STATE.Parser, true);
                ctrlMainMenu2 = null;
                if (ctrlSkillDeckNetwork != null) ctrlSkillDeckNetwork = null;
                break;
            case 2:
                nScene = 1;
                break;
            // Idle lobby frame. When no ID has been entered, or the stored ID is empty, the app
            // switches to state 21. The nGameState check makes the switch happen only once.
            case 1:
                try
                {
                    if (DataInfo.getInstance.m_bIdInput == false || StageInfo.getInstance.getMyID().CompareTo(string.Empty) == 0)
                    {
                        if (nGameState != 21)
                        {
                            nScene = 1;
                            callState(21, true);
                            ctrlMainMenu2 = null;
                        }
                    }
                }
                catch (NullReferenceException)
                {
                    if (nGameState != 21)
                    {
                        nScene = 1;
                        callState(21, true);
                        ctrlMainMenu2 = null;
                    }
                }
                break;
            case 10:
                nScene = 1;
                callState((int)STATE.Friend, true);
                break;
            // Scene 20 does something only when both protected clover counters read zero. It then
            // shows the shop prompt, whose answer goes to scene 2000.
            case 20:
                nScene = 1;

                if (def.getProtectData(nCloverCount) + def.getProtectData(nCloverCount2) == 0)
                {
                    if (Locale.isKorea())
                    {
                        strRData[0] = def.getString(defText.Type.SPADE_NOT_IN_SHOP);
                    }
                    else
                    {
                        strRData[0] = def.getString(defText.Type.SPADE_NOT_IN_SHOP);
                    }
                    LoadQuestion(310, 2000);
                }
                else
                {
                }
                break;
            case 30:
                nScene = 1;
                break;
			case 40: nScene = 1;
				break;
			case 140: nScene = 1;
				break;
			// The scene transitions from here on share one pattern: draw the loading background,
			// call the target state, and, when the lobby is left with true, null the menu control.
			case 190:
				UnityEngine.Debug.Log("MainMenu 190 case");
                nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState((int)STATE.PieceShopShow, true);
                ctrlMainMenu2 = null;
                break;
			case 200: nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState((int)STATE.Shop, false);
                break;
			// Preselects shop submenu 4 through DataInfo before switching, so the Parser state
			// opens on that tab; scene 500 does the same with submenu 1.
			case 210: nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                DataInfo.getInstance.setShopSelectSubMenu(4);
                DataInfo.getInstance.setShopSubMenuChange(true);
                callState((int)STATE.Parser, true);
                ctrlMainMenu2 = null;
                break;
			case 150:
				nScene = 1;
				setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
				callState((int)STATE.StageShow, true);
				ctrlMainMenu2 = null;
				break;
			case 160:
                nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState((int)STATE.CharacterChange, true);
                ctrlMainMenu2 = null;
                break;
			case 170:
				nScene = 1;
				setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
				callState((int)STATE.Friend, true);
				ctrlMainMenu2 = null;
				break;
			// Skill learning needs a skill equipped in slot 0 (index not -1). Otherwise a notice
			// is shown whose answer leads to scene 160, the character change screen.
			case 180: nScene = 1;
                if (DataInfo.getInstance.getEquipSkillIndex(0) == -1)
                {
                    strRData[0] = def.getString(defText.Type.SKILL_NO_EQUIP);
                    LoadQuestion(500, 160);
                }
                else
                {
                    setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                    callState((int)STATE.SkillLearn, true);
                    ctrlMainMenu2 = null;
                }
                break;

			case 197: nScene = 1;
                strRData[0] = def.getString(defText.Type.MULTY_START_LIMIT_TEXT);
				LoadQuestion(370, PARAM_BTN_1);
				break;
			// Leaderboard request. When not logged in, kind 1 is recorded, the wait indicator is
			// shown and a login starts; scene 3656 finishes the request after login.
			case 270: nScene = 1;
				if(TStoreInAppManager.Instance.GP_IsLogin() == true)
				{
					TStoreInAppManager.Instance.GP_ReaderBoard(my.RP);
				}
				else
				{
					PacketSyncInfo.getInstance.setGoogleKindLogin(1);
					ShowWait(true);
					TStoreInAppManager.Instance.GP_Login();
				}
				break;
			case 280: nScene = 1;
				UnityEngine.Debug.Log("case 280");
				TStoreInAppManager.Instance.GP_Share();
				break;
			case 290: nScene = 1;
				ShowWait(true);
				TStoreInAppManager.Instance.ShowViewFullAd();
				UnityEngine.Debug.Log("case 290");
				break;
			case 300: nScene = 1;
				break;
			case 310: nScene = 1;
				strRData[0] = def.getString(defText.Type.GAME_URL_COPY_TEXT);
				LoadQuestion(470, 311);
				break;
			// Copies my.UUID to the clipboard only when the first button (nParam 0) was chosen.
			case 311: nScene = 1;
				if(nParam == 0)
				{
					TStoreInAppManager.Instance.copy2Clipboard(my.UUID);
					TStoreInAppManager.Instance.showSimpleDialog(def.getString(defText.Type.COPY_APPSTORE_RINK));
				}
				break;
			case 320:
				UnityEngine.Debug.Log("case 320!");
				// Opens the board page with a parameter built from fields joined by backspace
				// characters and Base64 URL-safe encoded: two fixed fields, the player PID, a
				// display name and the language. The Google Play name is used when non-empty,
				// otherwise the PID stands in as the name.
				strUrlWriterName = String.Empty;
				
				strUrlWriterName = TStoreInAppManager.Instance.GP_GetGoogleMyName();

				if(strUrlWriterName.Length > 0)
                    Ctrl.theMainApp.CallWeb("http://bbs.example/MobileBBS/Login.asp?param=" + TextFile.StringToBase64URLSafe("7" + "\b" + "0" + "\b" + StageInfo.getInstance.getMyPID() + "\b" + strUrlWriterName + "\b" + Locale.getLanguage()));
				else
                    Ctrl.theMainApp.CallWeb("http://bbs.example/MobileBBS/Login.asp?param=" + TextFile.StringToBase64URLSafe("7" + "\b" + "0" + "\b" + StageInfo.getInstance.getMyPID() + "\b" + StageInfo.getInstance.getMyPID() + "\b" + Locale.getLanguage()));
				nScene = 1;
				break;
			case 330:
				UnityEngine.Debug.Log("case 330!");
				nScene = 1;
				TStoreInAppManager.Instance.UpdateGame();
				break;
            // Multiplayer start, checked in order: some clovers remain, stage clear value [0,0] is
            // at least 1, and no match popup is already open.
            case 50:
                nScene = 1;

                if (def.getProtectData(nCloverCount) + def.getProtectData(nCloverCount2) == 0)
                {
                    if (Locale.isKorea())
                    {
                        strRData[0] = def.getString(defText.Type.SPADE_NOT_IN_SHOP);
                    }
                    else
                    {
                        strRData[0] = def.getString(defText.Type.SPADE_NOT_IN_SHOP);
                    }
                    LoadQuestion(310, 2000);
                }
                else
                {
                    if (DataInfo.getInstance.stageClearValue[0, 0] < 1)
                    {
                        strRData[0] = def.getString(defText.Type.NETWORK_GAME_LIMIT);
						LoadQuestion(370, PARAM_BTN_1);
                    }
                    else
                    {
                        if (PacketSyncInfo.getInstance.IsPopUpShow() == false)
                        {
                            // Marking the popup as shown blocks repeated match requests until the
                            // flag is cleared, for example by GoogleMakeRoom on "-1".
                            PacketSyncInfo.getInstance.setPopUpShow(true);

                            // AI index by betting amount. Random.Range on ints excludes its upper
                            // bound, so betting 0 at level 3 gives Range(21, 30), i.e. 21 to 29.
                            // Betting 500 gives 30 to 59, 2000 gives 50 to 79, and any other
                            // amount gives 70 to 99.
                            int nAiKind = 0;
                            if (OptionInfo.getInstance.getBetting() == 0)
                            {
                                nAiKind = UnityEngine.Random.Range( (((getInstance.getMyLevel(false)-1)*10))+1, (((getInstance.getMyLevel(false)-1)*10))+10  );
                            }
                            else if (OptionInfo.getInstance.getBetting() == 500)
                            {
                                nAiKind = UnityEngine.Random.Range(30, 60);
                            }
                            else if (OptionInfo.getInstance.getBetting() == 2000)
                            {
                                nAiKind = UnityEngine.Random.Range(50, 80);
                            }
                            else
                            {
                                nAiKind = UnityEngine.Random.Range(70, 100);
                            }
                            if (nAiKind == 100) nAiKind = 99;
                            PacketSyncInfo.getInstance.setAiIndex(nAiKind);

                            // Queues the match search, resets the search counter and opens the
                            // waiting popup with an ad tip.
                            MainJob.Enqueue(JOB.FIND_MATCH);
                            strRData[0] = string.Empty;
                            nFMTimes = 0;
                            strRData2[0] = def.getString(defText.Type.GAME_ADS_TIP);
                            LoadQuestion(5000, PARAM_BTN_1);
                        }
                    }
                }
                break;
            case 60:
                nScene = 1;
                setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                callState((int)STATE.Parser, false);
                break;
            case 70:
                nScene = 1;
                strRData[0] = def.getString(defText.Type.INFO_RANK_INFOMATION);
                LoadQuestion(440, PARAM_BTN_1);
                break;
            // Buys one more equipment slot on the first button. The price is indexed by the
            // current slot count, e.g. a count of 2 costs def.nSlotButPrice[2]. It is deducted by
            // adding its negative, and both save files are written. With too little Elroro, a
            // go-to-shop question is shown instead.
            case 400:
                nScene = 1;
                if (nParam == PARAM_BTN_0)
                {
                    if (DataInfo.getInstance.getElroro() >= def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()])
                    {
                        DataInfo.getInstance.addElroro(def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()] * -1);
                        DataInfo.getInstance.IncrementEquipInventory();
                        saveConfiguration();
                        saveGameData();
                    }
                    else
                    {
                        strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                        LoadQuestion(580, PARAM_BTN_500);
                    }
                }
                break;
            // On the accept button, saves both files and opens the shop on submenu 1 through the
            // Parser state.
            case 500:
                nScene = 1;
                if (nParam == PARAM_BTN_1)
                {
                    getInstance.saveGameData();
                    getInstance.saveConfiguration();
                    setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                    DataInfo.getInstance.setShopSelectSubMenu(1);
                    DataInfo.getInstance.setShopSubMenuChange(true);
                    callState((int)STATE.Parser, true);
                    ctrlMainMenu2 = null;
                }
                else
                {
                }
                break;
            // Answer to the no-clover shop prompt from scenes 20 and 50; the first button opens
            // the shop, and every answer returns to the idle scene.
            case 2000:
                if (nParam == PARAM_BTN_0)
                {
                    nScene = 1;
                    setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                    callState((int)STATE.Parser, false);
                }
                else
                {
                }
                nScene = 1;
                break;
            // Install reward: the notice is shown first and scene 1981 adds 50 cash and saves the
            // configuration.
            case 1980:
                nScene = 1;
                strRData[0] = def.getString(defText.Type.MY_INSTALL_TEXT);
                LoadQuestion(460, 1981);
                break;
            case 1981:
                nScene = 1;
                DataInfo.getInstance.addCash(50);
                getInstance.saveConfiguration();
                break;
            // Friend install reward of 5 cash per invited friend, formatted into the notice.
            // Example: 4 friends gives 20. Scene 1991 adds the same amount and then calls
            // InitFriendInstallUpdate.
            case 1990:
                nScene = 1;
                strFontNameClear();
                strFontNameBuilder.Append(string.Format(def.getString(defText.Type.FRIEND_INSTALL_TEXT), (5 * getInstance.nInviteFriendCount)));
                strRData[0] = strFontNameBuilder.ToString();
                LoadQuestion(460, 1991);
                break;
            case 1991:
                nScene = 1;
                DataInfo.getInstance.addCash(5 * getInstance.nInviteFriendCount);
                getInstance.saveConfiguration();
                getInstance.InitFriendInstallUpdate();
                break;
            default:
                break;
        }
    }

    public void GallayCall()
    {
        TStoreInAppManager.Instance.InitActivity();
    }

    public void ExitGame()
    {
        TStoreInAppManager.Instance.ExitGame();
    }

    /// <summary>
    /// Sets the own-photo download flag, as showLoadMyphoto does.
    /// </summary>
    public void AndroidLog(string a)
    {
        m_bMyImageDownLoad = true;
    }

    public void showLoadMyphoto()
    {
        m_bMyImageDownLoad = true;
    }

    /// <summary>
    /// Only the popup frame uses px; the level and heart backgrounds are placed 68 and 140 pixels
    /// above py, and the cash info stays at a fixed corner.
    /// </summary>
    public void drawMenuPopup(int px, int py)
    {
        Graphics2D.drawCacheImage(2, "cashinfo", 10, 3);

        Graphics2D.drawCacheImage(2, "level", 20, py - 68);

        Graphics2D.drawCacheImage(2, "popup", px, py);

        Graphics2D.drawCacheImage(2, "heartBack", 15, py - 140);
    }

    //---------------------------------------------
    // STATE : GameInResult
    private void calculationDiamond()
    {
        // Passes the network game's win flag to the multiplayer bonus counter.
        DataInfo.getInstance.IncrementMultiPlayBonus(ctrlNetworkGame.m_bMyWin);
    }

    private void gameInResult()
    {
        // The whole result state does nothing while no network game control exists.
        if (ctrlNetworkGame != null)
        {
            switch (nScene)
            {
                case 0:
                    {
                        nScene = 1;

                        if (ctrlResult == null)
                        {
                            calculationDiamond();

                            // The result control gets the win flag, true, and the in-game
                            // disconnect flag, after the bonus is counted.
                            focusingCtrl(ctrlResult = new CtrlResult(ctrlNetworkGame.m_bMyWin, true, ctrlNetworkGame.m_bGameInDisconnect));
                        }
                        else
                        {
                            calculationDiamond();

                            focusingCtrl(ctrlResult = new CtrlResult(ctrlNetworkGame.m_bMyWin, true, ctrlNetworkGame.m_bGameInDisconnect));
                        }
                        break;
                    }
                case 1:
                    {
                        if (ctrlNetworkGame != null)
                        {
                            // When nShot is 3 or 4, the mmr object is destroyed and cleared once
                            // it has finished playing, checked every idle frame.
                            if (ctrlNetworkGame.nShot == 3 || ctrlNetworkGame.nShot == 4)
                            {
                                if (ctrlNetworkGame.mmr != null)
                                    if (ctrlNetworkGame.mmr.IsPlay() == false)
                                    {
                                        ctrlNetworkGame.mmr.destroy();
                                        ctrlNetworkGame.mmr = null;
                                    }
                            }
                        }
                        break;
                    }
                // Scenes 10 and 20 both go back to the previous state and restart the network
                // game.
                case 10:
                    nScene = 1;
                    returnState();
                    ctrlResult = null;
                    ctrlNetworkGame.ReStartGame();
                    break;
                case 20:
                    nScene = 1;
                    returnState();
                    ctrlResult = null;
                    ctrlNetworkGame.ReStartGame();
                    break;
                // Rematch. Against the AI, the opponent photo is released, the own photo is
                // flagged for download and START_GAME is queued. Against a person, a rematch
                // request is sent and a waiting popup is shown; in the Korean locale it prefixes
                // the opponent ID in brackets.
                case 800: // 다시하기
                    {
                        returnState();
                        ctrlResult = null;

                        ctrlResult = null;
                        ctrlNetworkGame.ReStartGame();

                        if (DataInfo.getInstance.IsAiMode() == true)
                        {
                            getInstance.ReleaseOtherPhoto();

                            getInstance.m_bMyImageDownLoad = true;

                            MainJob.Enqueue(JOB.START_GAME);
                        }
                        else
                        {
                            ctrlNetworkGame.ReGameSend();

                            if (Locale.isKorea())
                            {
                                DataInfo.strFontNameClear();
                                DataInfo.strFontNameBuilder.Append("[").Append(StageInfo.getInstance.getOtherID()).Append("]").Append(def.getString(defText.Type.REMATCH_WAITING));
                                strRData[0] = (DataInfo.strFontNameBuilder.ToString());
                            }
                            else
                            {
                                strRData[0] = (def.getString(defText.Type.REMATCH_WAITING));
                            }
                            LoadQuestion(340, PARAM_BTN_1);

                        }
                        break;
                    }
                // The IsFacebookWall flag lets the level post go to the wall only once until the
                // flag is cleared elsewhere.
                case 898:
                    nScene = 1;
                    if (PacketSyncInfo.getInstance.IsFacebookWall() == false)
                    {
                        PacketSyncInfo.getInstance.setFacebookWall(true);
                        TStoreInAppManager.Instance.FB_PostWall(def.getString(defText.Type.FB_APPNAME)
                                            , TStoreInAppManager.Instance.FB_GetFacebookMyName() + def.getString(defText.Type.FB_CAPTION_FIRST_LEVEL) + getInstance.getMyLevel(false) + def.getString(defText.Type.FB_CAPTION_LAST_LEVEL)
                                            , def.getString(defText.Type.FB_DESCRIPTION));
                    }
                    break;
                // Forfeit win: marks the game as disconnected and won, clears effects and goes to
                // MultiProcessing.
                case 888: // 완전기권승리 확인
                    nScene = 1;
                    returnState();
                    ctrlResult = null;
                    if (ctrlNetworkGame != null)
                    {
                        ctrlNetworkGame.m_bGameInDisconnect = true;
                        ctrlNetworkGame.m_bMyWin = true;
                        ctrlNetworkGame.clearEffectAll();
                    }
                    callState((int)STATE.MultiProcessing, false);// 완전 기권 승리
                    break;
                // Scene 999 only advances to 1001, so the exit runs on the next frame.
                case 999:
                    nScene = 1001;
                    break;
                case 1999: // 상대방기권패배 확인
                    nScene = 1;
                    returnState();
                    ctrlResult = null;
                    strRData[0] = def.getString(defText.Type.OTHER_DISCONNECT);
                    LoadQuestion(350, PARAM_BTN_6000);
                    break;
                // Scene 1001 leaves through ResultPopupMainMove and scene 1000 through RoomLeave,
                // both only when p1 exists; both destroy and clear the two player photos.
                case 1001:
                    nScene = 1;
                    if (CtrlNetworkGame.p1 != null)
                    {
                        ResultPopupMainMove();

                        ctrlResult = null;
                    }
                    if (imgMyPhoto != null)
                    {
                        imgMyPhoto.destroy();
                        imgMyPhoto = null;
                    }
                    if (imgOtherPhoto != null)
                    {
                        imgOtherPhoto.destroy();
                        imgOtherPhoto = null;
                    }
                    break;
                case 1000:
                    nScene = 1;
                    if (CtrlNetworkGame.p1 != null)
                    {
                        RoomLeave(); // 게임 종료 Room Leave
                        ctrlResult = null;
                    }
                    if (imgMyPhoto != null)
                    {
                        imgMyPhoto.destroy();
                        imgMyPhoto = null;
                    }
                    if (imgOtherPhoto != null)
                    {
                        imgOtherPhoto.destroy();
                        imgOtherPhoto = null;
                    }
                    break;
            }
        }
    }

    //---------------------------------------------
    // STATE : GameInMenu
    private void gameInMenu()
    {
        // In-game menu; case 0 unfocuses an existing menu control before building a new one, so
        // only one stays focused.
        switch (nScene)
        {
            case 0:
                {
                    nScene = 1;

                    if (ctrlGameInMenu == null)
                        focusingCtrl(ctrlGameInMenu = new CtrlGameInMenu());
                    else
                    {
                        unfocusingCtrl();
                        focusingCtrl(ctrlGameInMenu = new CtrlGameInMenu());
                    }
                    break;
                }
            case 1:
                {
                    break;
                }
            case 10:
                nScene = 1;
                returnState();
                ctrlGameInMenu = null;
                break;
            // Scenes 11 and 12 do the same thing: toggle sound and refresh the menu's sound
            // display.
            case 11:
                nScene = 1;
                OptionInfo.getInstance.ToggleSound();
                ctrlGameInMenu.settingSound();
                break;
            case 12:
                nScene = 1;
                OptionInfo.getInstance.ToggleSound();
                ctrlGameInMenu.settingSound();
                break;
            // Restart from the in-game menu. Stage 1 restarts without spending anything.
            // Otherwise, with no clovers a notice is shown. With clovers, one is taken from
            // nCloverCount when it is positive, else from nCloverCount2, and UseTurn is called
            // with START_GAME before saving.
            case 20:
                nScene = 1;
                returnState();
                ctrlGameInMenu = null;

                if (StageInfo.getInstance.GetNowStage() == 1)
                {

                }
                else if (def.getProtectData(nCloverCount) + def.getProtectData(nCloverCount2) == 0)
                {
                    strRData[0] = def.getString(defText.Type.GAMEIN_SPADE_NOT);
                    LoadQuestion(400, PARAM_BTN_1);
                }
                else
                {
                    long num1 = def.protectData(nCloverCount);
                    if (num1 > 0)
                    {
                        nCloverCount -= def.protectData(1);
                        UseTurn(JOB.START_GAME, 1);
                    }
                    else
                    {
                        nCloverCount2 -= def.protectData(1);
                        UseTurn(JOB.START_GAME, 1);
                    }
                    saveConfiguration();
                }
                break;
            case 888: // 완전기권승리 확인
                nScene = 1;
                returnState();
                ctrlGameInMenu = null;
                if (ctrlNetworkGame != null)
                {
                    ctrlNetworkGame.m_bGameInDisconnect = true;
                    ctrlNetworkGame.m_bMyWin = true;
                    ctrlNetworkGame.clearEffectAll();
                }
                callState((int)STATE.MultiProcessing, false);// 완전 기권 승리
                break;
            case 1999: // 상대방기권패배 확인
                nScene = 1;
                returnState();
                ctrlGameInMenu = null;
                strRData[0] = def.getString(defText.Type.OTHER_DISCONNECT);
                LoadQuestion(350, PARAM_BTN_6000);
                break;
            // Forfeit request advances to 1000 and is handled on the next frame.
            case 999: // 기권하기
                nScene = 1000;
                break;
            // With a network game (p1 set) the room is left. Otherwise the single game returns to
            // GameInTwoReady and its control is dropped. The photos are destroyed in both cases.
            case 1000:
                nScene = 1;
                if (CtrlNetworkGame.p1 != null)
                {
                    ctrlGameInMenu = null;
                    RoomLeave(); // 게임 종료 Room Leave

                }
                else
                {
                    returnState();
                    ctrlGameInMenu = null;
                    setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
                    callState((int)STATE.GameInTwoReady, true);
                    ctrlSingleGame = null;
                }
                if (imgMyPhoto != null)
                {
                    imgMyPhoto.destroy();
                    imgMyPhoto = null;
                }
                if (imgOtherPhoto != null)
                {
                    imgOtherPhoto.destroy();
                    imgOtherPhoto = null;
                }
                break;
        }
    }

    //---------------------------------------------
    // STATE : GooglePopup
    public void GoogleMakeRoom(string strTargetID)
    {
        // Google room callback. "-1" means no room, so the stored opponent RID and the popup flag
        // are reset and nScene becomes 131; any other ID updates the RID with true, where
        // GoogleJoinRoom passes false.
        ShowWait(false);
        if (strTargetID.CompareTo("-1") == 0)
        {
			PacketSyncInfo.getInstance.InitgpOtherRid();
            PacketSyncInfo.getInstance.setPopUpShow(false);
            nScene = 131;
        }
        else
        {
            UpdateGetGooglePlusRID(strTargetID, true);
        }
    }

    public void GoogleJoinedCancelRoom()
    {
        ShowWait(false);

        // Hides the wait indicator and moves to scene 133 when a joined room is cancelled.
        nScene = 133;
    }

    private void gameGooglePopup()
    {
        switch (nScene)
        {
            case 0:
                {
                    // The popup control is focused without keeping a reference in a field.
                    focusingCtrl(new CtrlGooglePopup());
                    nScene = 1;
                    break;
                }
            case 1:
                {
                    break;
                }
            // Invite and invitation requests follow the leaderboard pattern. When not logged in,
            // kind 3 or 4 is stored, the wait indicator is shown and a login starts. The state
            // returns at once, and the stored kind is read by scene 3656.
            case 10:
                nScene = 1;

                if (TStoreInAppManager.Instance.GP_IsLogin() == true)
                    TStoreInAppManager.Instance.GP_MultiInviteUser();
                else
                {
                    UnityEngine.Debug.Log("Google Login GOOGLE_INVITE_NEW_USER");
                    PacketSyncInfo.getInstance.setGoogleKindLogin(3);
                    ShowWait(true);
                    TStoreInAppManager.Instance.GP_Login();
                }

                returnState();
                break;
            case 11:
                nScene = 1;

                if (TStoreInAppManager.Instance.GP_IsLogin() == true)
                    TStoreInAppManager.Instance.GP_MultiInvitedMessage();
                else
                {
                    UnityEngine.Debug.Log("Google Login GOOGLE_INVITED_MULTI_MESSAGE");
                    PacketSyncInfo.getInstance.setGoogleKindLogin(4);
                    ShowWait(true);
                    TStoreInAppManager.Instance.GP_Login();
                }

                returnState();
                break;

            // Closes the popup without any action.
            case 999:
                returnState();
                break;
        }
    }

    public void GoogleJoinRoom(string strTargetID)
    {
        // Same RID update as GoogleMakeRoom, but with false.
        UpdateGetGooglePlusRID(strTargetID, false);
    }
}
