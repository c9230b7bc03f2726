/*
 * Runs the shop, the game-result screen and the question popups as frame-by-frame state machines:
 * gameShop, gameResult and SystemQWindow each switch on the shared nScene, and most steps set it
 * back to 1, the idle case, or to a scene chosen elsewhere. An action that needs confirmation puts
 * its text in strRData[0] and calls LoadQuestion, which sets nPopupState to 4096 and stores both
 * the question scene and the scene to resume. SystemQWindow then builds the text box, a release
 * moves nScene from 1 to 2, the choice lands in nParam, and closePopup jumps to the stored scene.
 * In-app purchases raise a shared in-progress flag that blocks all touch input until a result
 * handler credits the cash and clears it.
 */
using UnityEngine;
using System;

public partial class MainApp : MainBase
{
	/// <summary>
	/// Request kinds with explicit, non-contiguous numbers (6, 9, 117, 777), so each entry must
	/// keep its value; adding or reordering entries does not renumber them.
	/// </summary>
	private enum ASP
	{
		LogIn = 1,
		Report = 2,
		UpdateInfo = 3,
		RankInfo = 6,
		MimerenDataUpdateInfo = 9,
        GooglePurchase = 10,	//GOOGLE
		MAIL = 11,

		Error = 117,
		Version = 777
	}


	/// <summary>
	/// NONE is -1, so IDLE is 0 and each later entry counts up by one from it; inserting an entry
	/// mid-list shifts the number of every job after it.
	/// </summary>
	public enum JOB
	{
		NONE = -1,
		IDLE,
		IDLE_1SEC,
		CONNECT,
		CONNECTING,
		CONNECT_FAIL,
		HANDSHAKE,
		AFTER_HANDSHAKE,
		FIND_MATCH,
		FIND_MATCH_FAIL,
		SHOW_OPPONENT,
		START_GAME,
		RECOVER_FAIL,
		SHOW_INAPPS,
		VICTORY_CEREMONY,
		SERVER_MSG,
		CLEAR,
		SAVE_GAMERID,
		UPDATE_AC,
		SERVER_UPDATE
	}


	/// <summary>
	/// Values are implicit and start at 0, so READY is 0 and SKIP_TURN is 21; their order sets
	/// their numbers.
	/// </summary>
	public enum MSG_TYPE
	{
		READY,
		CARD_SHUFFLE,
		SKILL_ACTIVE,
		ATTCK_WALL,
		CREATRUE_POS_MOVE,
		CREATURE_CHANGE,
		READY_GO,
		HAND_CARD_TOUCH,
		DECK_CARD,
		FLOOR_ADD_CARD,
		RESULT_POPUP,
		RE_READY,
		RE_GAME_REQUST,
		FORMATION,
		MOVEFOCUS,
		NEXTFOCUS,
		CLEARFOCUS,
		LEFTTIME,
		MOVE,
		QUIT,
		EXPIRED,
		SKIP_TURN
	}
	
	/// <summary>
	/// NO_DIALOG is -1 and GIVEUP is 0, so the rest run 1 to 7, ending with STALEMATE_NOARM at 7.
	/// </summary>
	public enum QUIT_TYPE
	{
		NO_DIALOG	= -1,
		GIVEUP		= 0,
		DICONNECT,
		NO_GAME,
		CHECKMATE,
		TIMEOUT,
		STALEMATE_NOMOVE,
		STALEMATE_IDLE,
		STALEMATE_NOARM
	}

	/// <summary>
	/// Entries after DLG_MATCH count up from 1, so DLG_INAPP_COMPLETE is 7, while DLG_ASP is fixed
	/// at 1000 apart from the rest.
	/// </summary>
	public enum DLG_TYPE
	{
		DLG_NETWORKFAIL = 0,
		DLG_MATCH = 1,
		DLG_MATCHFAIL,
		DLG_RECOVERFAIL,
		DLG_SIMPLE_TEXT,
		DLG_ACHIVEMENT,
        DLG_INAPP_CONFIRM,	//GOOGLE
		DLG_INAPP_COMPLETE,	//GOOGLE
		
		DLG_ASP = 1000		//dialog for ASP
	}

    /// <summary>
    /// Shop state machine driven by nScene: 0 builds the screen, 1 idles, and each other case is
    /// one action that runs once and returns to 1, either directly or after a popup whose
    /// nNextScene brings control back into one of these cases with the user's choice in nParam.
    /// </summary>
    private void gameShop()
	{
		switch(nScene)
		{
			case 0:
    			// Setting 1 first means the setup runs only once, even though this method is
    			// entered again every frame.
    			nScene = 1;
    			setBackGroundImage( 32, "back", false ).draw( 3, 0 ).setZ( 150 );			

                // The shop control is reused if it still exists; case 999 nulls it on exit, so the
                // next visit builds a fresh one.
                if (ctrlShop == null)
                {
                    focusingCtrl(ctrlShop = new CtrlShop());
				}
				break;
				
		case 1: break;

        // Reached after the exchange question from case 10 closes, with nNextScene 9; nParam is
        // the selected option, and 1 means the exchange was accepted, so 5000 Elroro become 10
        // cash.
        case 9:
                nScene = 1;
                if (nParam == 1)
                {
                    DataInfo.getInstance.addElroro(-5000);
                    DataInfo.getInstance.addCash(10);
                    ctrlShop.UpdateElroroText();
                    ctrlShop.UpdateCashText();
                    saveConfiguration();
                    Debug.Log("9 case 1Gold = " + DataInfo.getInstance.getElroro());
                    Debug.Log("9 case CAsh = " + DataInfo.getInstance.getCash());
                }
                break;

        // Checks that at least 5000 Elroro are on hand; with exactly 5000 it passes and asks to
        // confirm, resuming in case 9. Below that, it shows the not-enough popup, which resumes in
        // case 510.
        case 10:
                nScene = 1;
                if (DataInfo.getInstance.getElroro() >= 5000)
                {
                    Debug.Log("10 case 1Gold = " + DataInfo.getInstance.getElroro());
                    Debug.Log("10 case CAsh = " + DataInfo.getInstance.getCash());
                    DataInfo.strFontNameClear();
                    strRData[0] = def.getString(defText.Type.ELRORO_CASH_CHANGE_TEXT);
                    LoadQuestion(830, 9);
                }
                else
                {
                    nScene = 1;
                    Debug.Log("10 case Gold = " + DataInfo.getInstance.getElroro());
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
                }
				break;

        // Cases 11 to 13 differ only in the item index (0, 1, 2) stored before the text is built,
        // because the text reads it back via getInAppItem. The price column is 0 for Korea, 2 for
        // Japan and 1 otherwise, where a dollar sign is added.
        case 11:
                nScene = 1;
                PacketSyncInfo.getInstance.setInAppItem(0);
                DataInfo.strFontNameClear();
                if (Locale.isKorea())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[0, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else if (Locale.isJapan())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[2, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE)).Append("      ").Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(" Elroro?\n" + def.getString(defText.Type.INAPP_PURCHASE1)).Append(def.strInappPrice[1, PacketSyncInfo.getInstance.getInAppItem()]).Append("$");
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                
                // Question 410 is handled in SystemQWindow case 2: cancel closes it and resumes
                // here in case 1, and accept starts the purchase for the stored item.
                LoadQuestion( 410, 1 );
				break;
				
		case 12:
                nScene = 1;
                PacketSyncInfo.getInstance.setInAppItem(1);
                DataInfo.strFontNameClear();
                if (Locale.isKorea())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[0, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else if (Locale.isJapan())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[2, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE)).Append("      ").Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(" Elroro?\n"+def.getString(defText.Type.INAPP_PURCHASE1)).Append(def.strInappPrice[1, PacketSyncInfo.getInstance.getInAppItem()]).Append("$");
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                LoadQuestion(410, 1);
                break;

        case 13:
                nScene = 1;
                PacketSyncInfo.getInstance.setInAppItem(2);
                DataInfo.strFontNameClear();
                if (Locale.isKorea())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[0, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else if (Locale.isJapan())
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE2)).Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE)).Append(def.strInappPrice[2, PacketSyncInfo.getInstance.getInAppItem()]).Append(def.getString(defText.Type.INAPP_PURCHASE1));
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                else
                {
                    DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.INAPP_PURCHASE)).Append("      ").Append(def.nInappNumer[PacketSyncInfo.getInstance.getInAppItem()]).Append(" Elroro?\n" + def.getString(defText.Type.INAPP_PURCHASE1)).Append(def.strInappPrice[1, PacketSyncInfo.getInstance.getInAppItem()]).Append("$");
                    strRData[0] = DataInfo.strFontNameBuilder.ToString();
                }
                LoadQuestion(410, 1);
                break;

        // Cases 500 to 504 buy stored item 0 to 4; the price index nScene-500 is read before
        // nScene is reset, so the reset must stay after the price lookup or every case would read
        // index -499.
        case 500:
				if( DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene-500] )
				{					
					// The price is taken off by adding its negative; a balance equal to the price
					// passes the check and ends at 0.
					DataInfo.getInstance.addElroro( def.nHaveItemPrice[nScene-500] * -1 );
                    nScene = 1;
					DataInfo.getInstance.IncrementHaveItem( 0 );
					
    				ctrlShop.UpdateElroroText();
    				ctrlShop.UpdateItemCount( 0 );
                    // Both saves run because the Elroro balance and the item count are both
                    // changed.
                    saveConfiguration();
                    saveGameData();                    					
				}
				else
				{
                    nScene = 1;
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
				}
				break;
				
		case 501:
				if( DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene-500] )
				{
					DataInfo.getInstance.addElroro( def.nHaveItemPrice[nScene-500] * -1 );
                    nScene = 1;
					DataInfo.getInstance.IncrementHaveItem( 1 );
					
    				ctrlShop.UpdateElroroText();
    				ctrlShop.UpdateItemCount( 1 );
                    saveConfiguration();
                    saveGameData();                    					
				}
				else
				{
                    nScene = 1;
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
				}
				break;

		case 502:
				if( DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene-500] )
				{
					DataInfo.getInstance.addElroro( def.nHaveItemPrice[nScene-500] * -1 );
                    nScene = 1;
					DataInfo.getInstance.IncrementHaveItem( 2 );
					
    				ctrlShop.UpdateElroroText();
    				ctrlShop.UpdateItemCount( 2 );
                    saveConfiguration();
                    saveGameData();                    					
				}
				else
				{
                    nScene = 1;
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
				}
				break;
				
		case 503:
				if( DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene-500] )
				{
					DataInfo.getInstance.addElroro( def.nHaveItemPrice[nScene-500] * -1 );
                    nScene = 1;
					DataInfo.getInstance.IncrementHaveItem( 3 );
					
    				ctrlShop.UpdateElroroText();
    				ctrlShop.UpdateItemCount( 3 );
                    saveConfiguration();
                    saveGameData();                    					
				}
				else
				{
                    nScene = 1;
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
				}
				break;

		case 504:
				if( DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene-500] )
				{
					DataInfo.getInstance.addElroro( def.nHaveItemPrice[nScene-500] * -1 );
                    nScene = 1;
					DataInfo.getInstance.IncrementHaveItem( 4 );
					
    				ctrlShop.UpdateElroroText();
    				ctrlShop.UpdateItemCount( 4 );
                    saveConfiguration();
                    saveGameData();                    					
				}
				else
				{
                    nScene = 1;
                    strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
                    LoadQuestion(580, 510);
				}
				break;
				
				
		// Resume point for the not-enough-Elroro popup; choosing option 1 asks the shop to switch
		// to sub-menu 1.
		case 510:
                nScene = 1;
				if( nParam == 1 )
				{
					DataInfo.getInstance.setShopSelectSubMenu( 1 );
					DataInfo.getInstance.setShopSubMenuChange( true );
				}				
				break;
		// Shows the wait animation before the full-screen ad; CompleteFullAd later grants the
		// reward.
		case 90: // Full ad show
                    nScene = 1;
                    nScene = 1;
                    ShowWait(true);
                    TStoreInAppManager.Instance.ShowViewFullAd();
			break;

        // Cases 91 to 93 turn cash into Elroro using the price and amount at index 0, 2 and 3 of
        // the gold tables; the check is strict less-than, so cash equal to the price is enough.
        case 91:
                nScene = 1;
                if (DataInfo.getInstance.getCash() < def.nGoldPrice[0])
                {
                    strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
                    // The not-enough-cash popup resumes in case 400.
                    LoadQuestion(570, 400);
                }
                else
                {
                    DataInfo.getInstance.addCash(def.nGoldPrice[0] * -1);
                    DataInfo.getInstance.addElroro(def.nGoldNumber[0]);
                    ctrlShop.UpdateElroroText();
                    ctrlShop.UpdateCashText();
                    saveConfiguration();
                }
                break;

        case 92:
                nScene = 1;
                if (DataInfo.getInstance.getCash() < def.nGoldPrice[2])
                {
                    strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
                    LoadQuestion(570, 400);
                }
                else
                {
                    DataInfo.getInstance.addCash(def.nGoldPrice[2] * -1);
                    DataInfo.getInstance.addElroro(def.nGoldNumber[2]);
                    ctrlShop.UpdateElroroText();
                    ctrlShop.UpdateCashText();
                    saveConfiguration();
                }
                break;
		
        case 93:
                nScene = 1;
                if (DataInfo.getInstance.getCash() < def.nGoldPrice[3])
                {
                    strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
                    LoadQuestion(570, 400);
                }
                else
                {
                    DataInfo.getInstance.addCash(def.nGoldPrice[3] * -1);
                    DataInfo.getInstance.addElroro(def.nGoldNumber[3]);
                    ctrlShop.UpdateElroroText();
                    ctrlShop.UpdateCashText();
                    saveConfiguration();
                }
                break;
				
		case 200:
				nScene = 1;
				break;
		
		case 210:
				nScene = 1;
				break;
				
				
			// Resume point for the not-enough-cash popup; option 1 switches the shop to sub-menu
			// 2.
			case 400:
				nScene = 1;
				if( nParam == 1 )
				{
					DataInfo.getInstance.setShopSelectSubMenu( 2 );
					DataInfo.getInstance.setShopSubMenuChange( true );
				}
				else
				{
				}
				break;
				
		// Upgrades the skin at getSkinIndex for the cash that getUpgradeCash gives for that index,
		// then copies the new upgrade level into pShopSkill so the shop entry matches the stored
		// data.
		case 300:
				nScene = 1;
				
				if( DataInfo.getInstance.getCash() < DataInfo.getInstance.getUpgradeCash( DataInfo.getInstance.getSkinIndex() ) )
				{
                    strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
                    LoadQuestion(570, 400);
				}
				else
				{
					DataInfo.getInstance.addCash( DataInfo.getInstance.getUpgradeCash( DataInfo.getInstance.getSkinIndex() ) * -1 );
					ctrlShop.UpdateCashText();
					
					DataInfo.getInstance.skillSkinUpgrade( DataInfo.getInstance.getSkinIndex() );

					int n = DataInfo.getInstance.getSkinIndex();
					
					DataInfo.getInstance.pShopSkill[n].SetUpgrade( DataInfo.getInstance.getShopUpgradeSkill( n ) );
					
					saveConfiguration();
					saveGameData();
					
					getInstance.UpdateUpgradeSKill();
					// Flags the shop buttons to be redrawn with the new upgrade state.
					DataInfo.getInstance.setShopButtonChange( true );
				}
				break;
				
		// Switches the upgrade of the current skin without any cost, then syncs pShopSkill and
		// saves the same way as case 300.
		case 310:
				nScene = 1;
				
				DataInfo.getInstance.skillUpgradeToggle( DataInfo.getInstance.getSkinIndex() );

				int n2 = DataInfo.getInstance.getSkinIndex();
					
				DataInfo.getInstance.pShopSkill[n2].SetUpgrade( DataInfo.getInstance.getShopUpgradeSkill( n2 ) );

				saveConfiguration();
				saveGameData();

				getInstance.UpdateUpgradeSKill();
				break;
							
		// Leaves the shop: the exit banner is removed only when ads are off, and ctrlShop is
		// nulled after returnState so case 0 rebuilds it on the next visit.
		case 999:
                nScene = 1;
                    if (!DataInfo.getInstance.IsAdShow())
                    {
                        Debug.Log("ExitBannerDelete Call !!1");
                        TStoreInAppManager.Instance.ExitBannerDelete();
                        Debug.Log("ExitBannerDelete Call !!2");
                    }
    			setBackGroundImage( 32, "loading_bg", false ).draw( 3, 0 ).setZ( 150 );			
    			returnState();
    			ctrlShop = null;
				break;
		}
	}

    /// <summary>
    /// Starts a store purchase for the given item, calls EnterRoom with -888, and shows the wait
    /// animation; the result comes back through the result handlers below.
    /// </summary>
    public void MakeMoney(int nItemType)
    {
        net.EnterRoom(-888, null);
        TStoreInAppManager.Instance.MakeMoney(nItemType);
        ShowWait(true);
    }

    public bool IsShowWait()
    {
        return m_bShowWait;
    }

    /// <summary>
    /// Shows or hides the loading particle; when bKikoTest is set, the call does nothing and
    /// m_bShowWait is left as it was.
    /// </summary>
    public void ShowWait(bool bShow)
    {
        if (bKikoTest)
        {
            return;
        }
        m_bShowWait = bShow;
		if(bShow)
		{
			// The first show creates the particle at the screen centre, shifted 4 to the right;
			// later shows only restart it if it has stopped.
			if( DeckAlarm == null )
			{
				DeckAlarm = new EffectParticle( "loading" );
				DeckAlarm.setPosition( GameManager.cx + 4, GameManager.cy );
				DeckAlarm.play( true );
			}
			else if( !DeckAlarm.isPlay() )
			{
				DeckAlarm.play( false );
			}
		}
		else
		{
			// Hiding destroys the particle and nulls it, so the next show builds a new one.
			if( DeckAlarm != null )
			{
				DeckAlarm.destroy();
				DeckAlarm = null;
			}
		}
    }

    //GOOGLE
    public void GoogleInAppResult(string strComposition)
    {
        // The result string holds fields split by a backspace character; field 1 is the item type,
        // and field 2 is read by the log line, so at least three fields must be present. A
        // non-numeric field 1 makes int.Parse throw.
        string[] strParam = strComposition.Split(new char[] { '\b' });

        int nItemType = int.Parse(strParam[1]);

        Debug.Log("GoogleInAppResult22 call nItemType = " + nItemType + "strParam[0] = " + strParam[0] + "strParam[2] = " + strParam[2]);

        // Only a non-negative item type is credited; the in-progress flag is cleared either way,
        // which unblocks touch input.
        if (nItemType >= 0)
        {
            dighehsqjfdjTek2( nItemType );
        }
        PacketSyncInfo.getInstance.setInAppProcess(false);
    }

    public void GoogleTestPurchased()
    {
    }

    /// <summary>
    /// Sends a purchase record to the server: the JSON and signature are encoded as URL-safe Base64
    /// so they fit in the query string, and the reply goes to OnNetwork_AckURL.
    /// </summary>
    public void GoogleUpdatePurchased(int n, string json, string sig)
    {
        strURLClear();
        strURL.Append("Google_Purchase_MimeRen2.asp?GID=7&Type=").Append(n).Append("&JSON=").Append(TextFile.StringToBase64URLSafe(json))
            .Append("&SIG=").Append(TextFile.StringToBase64URLSafe(sig));

        if (net != null)
        {
            // Any exception from the request is caught and dropped, so a failed send changes no
            // state here.
            try
            {
                Debug.Log("Send Google URL = " + strURL.ToString());
                net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Credits in-app item nReturn: its amount from nInappNumer is added as is to my.Purchased, and
    /// through protectData to nCloverCount2 and myCash. For example, nReturn 1 adds nInappNumer[1]
    /// to each of them.
    /// </summary>
    public void dighehsqjfdjTek2(int nReturn)
    {
        net.EnterRoom(0, null);
        int nReceipt = nReturn;
        if (nReceipt >= 0)
        {
            ShowWait(false);

            my.Purchased += def.nInappNumer[nReceipt];
            nCloverCount2 += def.protectData(def.nInappNumer[nReceipt]);
            DataInfo.getInstance.myCash += def.protectData(def.nInappNumer[nReceipt]);
            UpdatePurchased(def.nInappNumer[nReceipt], true);
            // Turns ads off after a purchase.
            DataInfo.getInstance.setAdShow(false);
            saveConfiguration();
            // Closes the purchase question only if it is still open, and refreshes the cash label
            // only if the shop exists, since this can arrive after either is gone.
            if (nPopupState == 4096)
                closePopup();
            if (ctrlShop != null)
                ctrlShop.UpdateCashText();
        }
        else
        {
            ShowWait(false);
            if (nPopupState == 4096)
                closePopup();
        }
        // Clearing the flag re-enables the touch handlers, which return false while it is set.
        PacketSyncInfo.getInstance.setInAppProcess(false);
    }

    /// <summary>
    /// Rewards a watched full-screen ad with 50 Elroro, saves, refreshes the label if the shop is
    /// open, and sets up simple popup 55.
    /// </summary>
    public void CompleteFullAd()
    {
        DataInfo.getInstance.addElroro(50);
        saveConfiguration();
        if (ctrlShop != null)
            ctrlShop.UpdateElroroText();
        SimplePopup(55);
    }

    /// <summary>
    /// Maps popup types 53, 54 and 55 to scene 20000 plus the type; any other type leaves nScene
    /// unchanged.
    /// </summary>
    public void SimplePopup(int nType)
    {
        if (nType == 53)
        {
            nScene = 20053;
        }
        else if (nType == 54)
        {
            nScene = 20054;
        }
        else if (nType == 55)
        {
            nScene = 20055;
        }
    }

    /// <summary>
    /// Same crediting as dighehsqjfdjTek2, but the item index comes as text and is parsed first, so
    /// a non-numeric string throws before any state changes.
    /// </summary>
    public void dighehsqjfdjTek(string strReturn)
    {
        net.EnterRoom(0, null);
        int nReceipt = int.Parse(strReturn);
        if (nReceipt >= 0)
        {
            ShowWait(false);


            my.Purchased += def.nInappNumer[nReceipt];
            nCloverCount2 += def.protectData(def.nInappNumer[nReceipt]);
            DataInfo.getInstance.myCash += def.protectData(def.nInappNumer[nReceipt]);
            UpdatePurchased(def.nInappNumer[nReceipt], true);
            DataInfo.getInstance.setAdShow(false);
            saveConfiguration();
            if (nPopupState == 4096)
                closePopup();
            if (ctrlShop != null)
                ctrlShop.UpdateCashText();
        }
        else
        {
            ShowWait(false);
            if (nPopupState == 4096)
                closePopup();
        }
        PacketSyncInfo.getInstance.setInAppProcess(false);
    }

    /// <summary>
    /// Result screen: 0 builds it and idles in 1, 100 restores the game background and leaves with
    /// one returnState, and 999 calls returnState twice to back out two levels.
    /// </summary>
    private void gameResult()
    {
        switch (nScene)
        {
            case 0:
                Graphics2D.release();
                setBackGroundImage(1, "menu_back", true);
                focusingCtrl(new CtrlGameResult());
                nScene = 1;
                break;

            case 1:
                break;

            case 100:
                nScene = 1;
                setBackGroundImage(1, "game_back", true);
                Graphics2D.release();
                returnState();
                break;

            case 999:
                for (int i = 0; i < 2; i++)
                    returnState();
                break;
        }
    }

    /// <summary>
    /// Opens a question popup: nQScene picks the text scene that SystemQWindow reads, fn names the
    /// text file to open, and _nNextScene is where closePopup sends nScene afterwards. Setting
    /// nPopupState to 4096 is what every close method checks for.
    /// </summary>
    public void LoadQuestion(int nQScene, int fn, int _nNextScene)
    {
        nPopupState = 4096;
        this.nQScene = nQScene;
        Ctrl.theText.open(fn + "");
        nNextScene = _nNextScene;

        nLastState = -1;
    }

    /// <summary>
    /// Uses text file 0.
    /// </summary>
    public void LoadQuestion(int nQScene, int _nNextScene)
    {
        LoadQuestion(nQScene, 0, _nNextScene);
    }

    void InitMatingtimer()
    {
        Matingtimer = 0;
    }

    /// <summary>
    /// Question-popup state machine on nScene: 0 builds the text box, 1 updates timed text each
    /// frame, 2 handles the choice after a release, and the other cases force a particular close.
    /// </summary>
    void SystemQWindow()
    {
        switch (nScene)
        {
            case 0:
                // The text box is built only when nAniTicker is 0; either way the timer is reset
                // and the state moves to 1.
                if (nAniTicker == 0)
                {
                    Ctrl.theText.readScene(nQScene);
                    CtrlTextBox newCtrl = new CtrlTextBox();
                    newCtrl.setNewText(Ctrl.theText, nQScene, strRData, strRData2);
                    focusingCtrl(newCtrl);
                    Matingtimer = 0;
                }
                else
                {
                    Matingtimer = 0;
                }

                nScene++;
                break;

            case 1:
                // Elapsed-time display for questions 5000 and up: for example, 75.4 seconds gives
                // M 1 and S 15, shown as 01:15. strRData[0] is part of the format string here, so
                // it must not contain braces.
                if (nQScene >= 5000)
                {
                    Matingtimer += Time.deltaTime;
                    int M = Mathf.FloorToInt(Matingtimer / 60);
                    int S = Mathf.FloorToInt(Matingtimer - (M * 60));
                    DataInfo.strFontNameClear();
                    if (Locale.isKorea())
                    {
                        DataInfo.strFontNameBuilder.Append(strRData[0] + "\n{1:00}:{0:00}\n\n\n\n");
                    }
                    else
                    {
                        DataInfo.strFontNameBuilder.Append(strRData[0] + "\n{1:00}:{0:00}\n\n\n\n");
                    }
         
                    string strTextSet = string.Format(DataInfo.strFontNameBuilder.ToString(), S, M);
                    ((CtrlTextBox)focusedCtrl).setText(strTextSet);
                }
                else if (nQScene == 330)
				{
					Matingtimer += Time.deltaTime;
                    int M = Mathf.FloorToInt(Matingtimer / 60);
                    int S = Mathf.FloorToInt(Matingtimer - (M * 60));
    
                    if (S > 5)
                        S = 5;
                    int second = 0;
                    second = 5 - S;

                    DataInfo.strFontNameClear();
                    DataInfo.strFontNameBuilder.Append("["+StageInfo.getInstance.getOtherID()+"]").Append(def.getString(defText.Type.REMATCH_RECEIVE)).Append("(").Append(second).Append(def.getString(defText.Type.REMATCH_RECEIVE_COUNT));
                    
                    ((CtrlTextBox)focusedCtrl).setText(DataInfo.strFontNameBuilder.ToString());
				}
				else if(nQScene == 340)
				{
					Matingtimer += Time.deltaTime;
                    int M = Mathf.FloorToInt(Matingtimer / 60);
                    int S = Mathf.FloorToInt(Matingtimer - (M * 60));
                    // The waiting popup closes itself once 6 seconds have passed, with nParam -1
                    // meaning no choice was made.
                    if (S > 5)
                    {
                        nParam = -1;
                        closeWatingPopup();
                    }
				}
                else if (nQScene == 510)
                {
                    // Keeps the network game repainting under this popup.
                    if (ctrlNetworkGame != null)
                        ctrlNetworkGame.onPaint();
                }
			break;
			
		// These cases force a close with nParam -1 and send nScene to the fixed scene of the
		// matching close method rather than to nNextScene.
		case 3999:
				nParam = -1;
                closeGameInDisconnectPopup();
			break;
			
		case 8989:
				nParam = -1;
                closeDisconnectPopup();
			break;
			
		case 1999:
				nParam = -1;
                closeWatingPopup();
				return;
		
		
		case 99000:	
				closeNetAiModeNetworkIn();
			return;
			
		case 99900:
				closelaterNetworkIn2();
				return;
		
		case 9990:	
				closelaterNetworkIn();
			return;
			
		case 99977:
				closePopupResult();
			return;
		
		// Cancels a match still waiting to start; closePopup first sets nScene to nNextScene, and
		// the following assignment replaces it with 5002.
		case 5001:
				nScene = 1;
				if(nQScene == 5000 && !CtrlNetworkGame.m_bGameStart)
				{
					nFMTimes = 0;
					
					JobClear();
					net.EnterRoom(0, OnCancelRoom);
				
					closePopup();
					PacketSyncInfo.getInstance.setPopUpShow(false);
					nScene = 5002;
				}
			break;
			
			
		// Reached when a release moves nScene from 1 to 2. nScene goes back to 1 first, so a
		// closePopup in a branch below can still replace it with nNextScene.
		case 2:
				nScene = 1;
                if (nQScene == 340 || nQScene == 410 || nQScene == 5000 || nQScene == 450 )
				{
                    if (nQScene == 410)
                    {
                        // Option 1 starts the purchase: the in-progress flag is set first so touch
                        // input stays blocked until a result handler clears it.
                        nParam = focusedCtrl.nSelected;
                        if (nParam == 0)
                        {//cancel
                            closePopup();
                        }
                        else if (nParam == 1)
                        {

                            // In this mode, the stored item is credited at once through
                            // dighehsqjfdjTek instead of going through the store.
                            if (TStoreInAppManager.Instance.bKikoTest)
                            {
                                PacketSyncInfo.getInstance.setInAppProcess(true);

                                net.EnterRoom(-888, null);
                                ShowWait(true);
                                dighehsqjfdjTek(PacketSyncInfo.getInstance.getInAppItem().ToString());
                            }
                            else
                            {
                                PacketSyncInfo.getInstance.setInAppProcess(true);
                                // Show Wait In Mainapp
                                MakeMoney(PacketSyncInfo.getInstance.getInAppItem());
                            }
                        }
                    }
                    else if (nQScene == 5000) // Matching
                    {
                        // Cancel on the matching popup: local matching state is cleared only if
                        // the game has not started, but GP_leaveRoom is called in both cases.
                        nParam = focusedCtrl.nSelected;
                        if (nParam == 0)
                        {//cancel
                            if (!CtrlNetworkGame.m_bGameStart)
                            {
                                Debug.Log("CtrlNetworkGame.m_bGameStart == false MainJob Clear()");
                                nFMTimes = 0;

                                JobClear();
                                net.EnterRoom(0, OnCancelRoom);        //SendMatchCancel Message!

                                closePopup();
                                PacketSyncInfo.getInstance.setPopUpShow(false);
                            }
                            else
                            { }

                            TStoreInAppManager.Instance.GP_leaveRoom();
                        }
                        else if(nParam == 1)
                        {
						    closePopup();
						    PacketSyncInfo.getInstance.setPopUpShow(false);
                        }
                    }
                    else if (nQScene == 450 )
                    {
                        // Option 0 only closes; options 1 and 2 each open an outside link through
                        // TStoreInAppManager and then close.
                        nParam = focusedCtrl.nSelected;
                        if (nParam == 0)
                        {//cancel
                            closePopup();
                        }
                        else if (nParam == 1)
                        {
                            TStoreInAppManager.Instance.TapJoyLink();
                            closePopup();
                        }
                        else if (nParam == 2)
                        {
                            TStoreInAppManager.Instance.MeTapsLink();
                            closePopup();
                        }
                    }
                     
				}
                else
                {
                    // Any other question just records the choice in nParam and closes, so the
                    // scene in nNextScene reads nParam to act on it.
                    nParam = focusedCtrl.nSelected;
				    closePopup();
                }
			break;
			
		// Dismisses without a choice: nParam -1 never matches the option-1 checks in the resume
		// cases.
		case 999:
				nParam = -1;
                closePopup();
			return;

        default:
        break;
		}
	}



	/// <summary>
	/// Each close method below needs an open popup (state 4096), resets it to 0, drops the focused
	/// control and jumps to a fixed scene; if no popup is open, nothing changes.
	/// </summary>
	private void closePopupResult()
	{
		if(nPopupState == 4096)
		{
	        nPopupState = 0;
	        unfocusingCtrl();
	        nScene = 8888;
		}
		else
		{
		}
	}
	
	private void closelaterNetworkIn()
	{
		if(nPopupState == 4096)
		{
	        nPopupState = 0;
	        unfocusingCtrl();
	        nScene = 7777;
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Restarts the game in AI mode and fills the whole ASW by ASH screen at Image2D.depth with the
	/// given colour; nPopupState and nScene are left untouched.
	/// </summary>
	private void closeNetAiModeNetworkIn()
	{
		if(ctrlNetworkGame != null)
		{
			_startGame( 0, 1, true, true );
			ctrlNetworkGame.ReAiMode();
			Graphics2D.setZ( Image2D.depth );
            Graphics2D.setColor(0x00000000u);
            Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
		}
	}
	
	/// <summary>
	/// Unlike closelaterNetworkIn, this sets scene 7777 without checking or clearing the popup
	/// state.
	/// </summary>
	private void closelaterNetworkIn2()
	{
            nScene = 7777;
	}
	
    /// <summary>
    /// The general close: nScene goes to the nNextScene stored by LoadQuestion.
    /// </summary>
    public void closePopup()
    {
        if (nPopupState == 4096)
        {
            nPopupState = 0;
            unfocusingCtrl();
            nScene = nNextScene;
        }
        else
        {
        }
    }
	
	private void closeGameInDisconnectPopup()
	{
		if(nPopupState == 4096)
		{
	        nPopupState = 0;
	        unfocusingCtrl();
	        nScene = 888;
		}
		else
		{
		}
	}
	
	private void closeDisconnectPopup()
	{
		if(nPopupState == 4096)
		{
	        nPopupState = 0;
	        unfocusingCtrl();
	        nScene = 2999;
		}
		else
		{
		}
	}
	
	private void closeWatingPopup()
	{
		if(nPopupState == 4096)
		{
	        nPopupState = 0;
	        unfocusingCtrl();
	        nScene = 6000;
		}
		else
		{
		}
	}

    /// <summary>
    /// Touch goes to the focused control only while both nScene and nLastScene are 1, and never
    /// while a purchase is in progress.
    /// </summary>
    public override bool onPressed(int px, int py)
    {
        if (PacketSyncInfo.getInstance.IsInAppProcess())
            return false;
        if (nScene == 1 && nLastScene == 1 && focusedCtrl != null)
            return focusedCtrl.onPressed(px, py);
        return false;
    }

    public override bool onDragged(int px, int py)
    {
        if (PacketSyncInfo.getInstance.IsInAppProcess())
            return false;
        if (nScene == 1 && nLastScene == 1 && focusedCtrl != null)
            return focusedCtrl.onDragged(px, py);
        return false;
    }

    public override bool onReleased(int px, int py)
    {
        if (PacketSyncInfo.getInstance.IsInAppProcess())
            return false;
        // In game state 978 all releases are ignored; in state 1, a release while logged in and
        // with no popup open only moves to state 2.
        if (nGameState == 978)
            return false;
        if (nGameState == 1 && nPopupState != 4096 && bLogin)
        {
            nGameState = 2;
            return false;
        }
        if (nScene == 1 && nLastScene == 1)
        {
            // A release the control does not consume, on a control with no children, moves nScene
            // from 1 to 2, which is how SystemQWindow case 2 gets to read the selection.
            if (focusedCtrl != null && focusedCtrl.onReleased(px, py))
                return true;
            if (focusedCtrl == null || focusedCtrl.child.Count <= 0)
                nScene++;
            return true;
        }
        return false;
    }


	/// <summary>
	/// Gathers progress counts and flags and passes them to GP_Achievement, giving each count three
	/// times.
	/// </summary>
	public void SendAchievement()
	{
		// Default values are used while achievements 4 and 3 are at level 1 or above; below level
		// 1, the real counts are sent instead.
		int tkThunderBolt = 500;
		int gbUnitCreate = 1000;
		
		if (AchievementInfo.getInstance.pAchievement[4].getLevel() < 1)			// 전격의 왕좌
			tkThunderBolt = puzzleInfo.getInstance.getThunderBolt();

		if (AchievementInfo.getInstance.pAchievement[3].getLevel() < 1)			// 고블린군단
			gbUnitCreate = puzzleInfo.getInstance.getGoblinUnitCreateCount();

		bool bStl1 = false;
		bool bStl2 = false;
		bool bStl3 = false;

		// Level 1 of achievement 6 sets the first flag, level 2 the first two, and above 2 all
		// three; level 0 or lower leaves them all false.
		if (AchievementInfo.getInstance.pAchievement[ 6 ].getLevel() == 1 )			// 쿠루파의 돌풍
			bStl1 = true;

		else if (AchievementInfo.getInstance.pAchievement[ 6 ].getLevel() == 2 )	// 나루노의 돌풍
		{
			bStl1 = true;
			bStl2 = true;
		}
		else if (AchievementInfo.getInstance.pAchievement[ 6 ].getLevel() > 2 )		// 토아의 돌풍
		{
			bStl1 = true;
			bStl2 = true;
			bStl3 = true;
		}

        // Fills bTrophyComplete in reverse: entry i is set from m_nComplete[7 - i], so entry 0
        // reads index 7 and entry 7 reads index 0.
        int nCnt = 7;
        for (int i = 0; i < 8; i++)
        {

            if (TrophyInfo.getInstance.m_nComplete[nCnt] > 0)
            {
                bTrophyComplete[i] = true;
            }
            else
            {
                bTrophyComplete[i] = false;
            }
            nCnt--;
        }

        TStoreInAppManager.Instance.GP_Achievement(tkThunderBolt, gbUnitCreate, puzzleInfo.getInstance.getStructureCreateCount(), puzzleInfo.getInstance.getStructureCreateCount(), puzzleInfo.getInstance.getStructureCreateCount(), puzzleInfo.getInstance.getEnemyCastleDestroyCount(), puzzleInfo.getInstance.getEnemyCastleDestroyCount(), puzzleInfo.getInstance.getEnemyCastleDestroyCount(), bStl1, bStl2, bStl3, puzzleInfo.getInstance.getEnemyUnitDieCount(), puzzleInfo.getInstance.getEnemyUnitDieCount(), puzzleInfo.getInstance.getEnemyUnitDieCount(), puzzleInfo.getInstance.getWinCount(), puzzleInfo.getInstance.getWinCount(), puzzleInfo.getInstance.getWinCount(), TrophyInfo.getInstance.m_nMultiGameCount,
                  bTrophyComplete[0], bTrophyComplete[1], bTrophyComplete[2], bTrophyComplete[3], bTrophyComplete[4],
                  bTrophyComplete[5], bTrophyComplete[6], bTrophyComplete[7]);
	}
}
