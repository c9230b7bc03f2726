/*
 * Builds requests to the game's web server and parses its text replies for the MainApp partial
 * class. Most request methods clear the shared strURL builder, append a script name and query
 * parameters (usually the device UUID or the RID), and pass the string to net.ReqURL with
 * OnNetwork_AckURL as the callback, skipping the send when net is null. The parse methods read a
 * TextFile: header arguments through getIntArg, then readScene to jump to a numbered section and
 * readNextScene or readNextLine for what follows. Results land in the DataInfo, PacketSyncInfo and
 * StageInfo singletons, in static CtrlMainMenu fields, and in MainApp state such as nScene, which
 * picks the next screen, and MainJob, which queues follow-up work. Because strURL is shared, each
 * URL must be turned into a string and sent before the next method clears it.
 */
using UnityEngine;


public partial class MainApp : MainBase
{
	/// <summary>
	/// Scene codes assigned to nScene after a Google login reply, one for each value 1 to 4 of
	/// PacketSyncInfo.IsGoogleKindLogin().
	/// </summary>
	const int SCENE_GOOGLE_KIND1 = 8798;
	const int SCENE_GOOGLE_KIND2 = 9798;
	const int SCENE_GOOGLE_KIND3 = 9799;
	const int SCENE_GOOGLE_KIND4 = 9780;
	
	/// <summary>
	/// Section 11 carries the player's own rank in argument 0, followed by one scene per ranking
	/// row that fills CtrlMainMenu.rankList. The method can return early in two cases: a pending
	/// title move, or an unknown rank on the first cursor page. In both cases bShowRank is not set.
	/// </summary>
	void parseRankInfo(TextFile src){
		if(src.readScene(11)){
			int nMyRank = src.getIntArg(0);
			CtrlMainMenu.nMyRank = nMyRank;
			Debug.Log("1nMyRank = "+nMyRank);
			// The whole-ranking flag is cleared as soon as it is seen, so only the first rank
			// reply after it was raised is stored with setWholeMyRanking.
			if(DataInfo.getInstance.IssendWholeRanking()){
				DataInfo.getInstance.sendWholeRanking(false);
				DataInfo.getInstance.setWholeMyRanking(nMyRank);
			}
			// A pending title move consumes the flag and drops the rest of the reply, so the
			// ranking rows are never read into rankList.
			if(DataInfo.getInstance.IsTitleMove()){
				DataInfo.getInstance.setTitleMove(false);
				return;
			}
			if(ctrlMainMenu2!=null){
				// CtrlMainMenu.nMyRank was assigned just above, so this branch runs only when the
				// server reported rank 0 while the cursor is on 0. It asks for a fresh window from
				// getStartRank and getLastRank and skips this reply's rows.
				if(ctrlMainMenu2.m_nRankCursor ==0 && 
					CtrlMainMenu.nMyRank ==0){
					CtrlMainMenu.nMyRank = nMyRank;
					SendRanking(getStartRank(nMyRank),getLastRank(nMyRank));
					return;
				}else{
					CtrlMainMenu.nMyRank = nMyRank;
				}
			}
			

			// These locals are reused for every row; count is both the rankList index and the row
			// counter.
			int memberCount = 0;
			int level = 0;
			int loss = 0;
			int nProfit = 0;
			long nLongData = 0;
			string strLanguge = string.Empty;
			string strID = string.Empty;
			string strFID = string.Empty;
			int count = 0;
			string strTrophys = string.Empty;
			string strGoogleImageURL = string.Empty;
			
			// Each row takes ints from arguments 0, 1, 2 and 4 and a long from 5. It then reads
			// four lines in fixed order (language, ID, trophies, image URL), plus a fifth FID line
			// when IsFbData is set. If the server's line order differs, every later field shifts.
			while(src.readNextScene()){
				memberCount	= src.getIntArg(0);
				level		= src.getIntArg(1);
				loss 		= src.getIntArg(2);
				nProfit		= src.getIntArg(4);
				nLongData = src.getLongArg(5);
				
				strLanguge = src.readNextLine();
				strID = src.readNextLine();
				strTrophys = src.readNextLine();
				strGoogleImageURL = src.readNextLine();
				if(PacketSyncInfo.getInstance.IsFbData()){
					strFID = src.readNextLine();
				}
				
				//trophy.
				if(CtrlMainMenu.rankList[count] != null){
					// A null slot is skipped but count still advances, so slot n always matches
					// the nth row from the server.
					CtrlMainMenu.rankList[count].nData = nProfit;
					CtrlMainMenu.rankList[count].nLv = getLevel(level);
					CtrlMainMenu.rankList[count].nRank = memberCount;
					// Argument 1 serves as the win count here and also feeds getLevel and
					// getRecord, which pair it with the losses.
					CtrlMainMenu.rankList[count].nWin = level;
					CtrlMainMenu.rankList[count].nLoss = loss;
					CtrlMainMenu.rankList[count].strRecord = getRecord(level, loss);

					//Trophy Parse
					string[] trophys = strTrophys.Split(',');
					// The trophy line is split on commas and its first nine entries are parsed.
					// Fewer than nine entries, or a non-numeric one, makes int.Parse or the array
					// index throw.
					for(int i=0; i<9; i++){
						CtrlMainMenu.rankList[count].setTrophy(i, int.Parse(trophys[i]));
					}
					
					//Google Image URL 
					if(strGoogleImageURL.Length >0){
						// An empty URL or ID leaves whatever the slot held before, so a reused
						// slot can keep a previous player's value.
						CtrlMainMenu.rankList[count].strGoogleImageURL = strGoogleImageURL;
					}
					//ID
					if(strID.Length >0){
						// The ID doubles as the display name.
						CtrlMainMenu.rankList[count].strID = strID;
						CtrlMainMenu.rankList[count].strUserName = strID;
					}
					
					if(PacketSyncInfo.getInstance.IsFbData()){
						CtrlMainMenu.rankList[count].strFID = strFID;
					}
					
					//Language.
					if(strLanguge.Length>=0){
						// A one- or two-character code is upper-cased, so "en" becomes "EN". An
						// empty code or one longer than two falls back to "KR".
						if(strLanguge.Length > 2 || strLanguge.Length == 0){
							CtrlMainMenu.rankList[count].strLanguage = "KR";	
						}else{
							CtrlMainMenu.rankList[count].strLanguage = strLanguge.ToUpper();
						}
					}
				}
				
				// The loop stops after 20 rows even if more scenes remain.
				count++;
				if(count == 20)
					break;
			}
			CtrlMainMenu.bShowRank = true;
		}
	}
	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	private int GetMyRank(int nMyRank)
	{
		int nMypos =nMyRank;
		return nMypos;
	}
	/// <summary>
	/// Header argument 1 is the purchased amount. A positive value is stored in my.Purchased and,
	/// passed through def.protectData, in DataInfo.myCash. It also turns the ad flag off, saves the
	/// configuration and refreshes the shop's cash text. Zero or below only closes the purchase
	/// popup.
	/// </summary>
	void parseGooglePurchase(TextFile src)
	{
		net.EnterRoom(0);
		int nPurchased = src.getIntArg(1);
		Debug.Log("parseGoolePurchase IN!! nPurchased = "+nPurchased);
		ShowWait(false);
		// Whatever the branch, the in-app process flag is cleared at the end so another purchase
		// can start.
		if(nPurchased>0){
			my.Purchased = nPurchased;
			DataInfo.getInstance.myCash = def.protectData(nPurchased);
			//Init Show AD
			DataInfo.getInstance.setAdShow(false);
			saveConfiguration();
			if(nPopupState == (int)csText.Type.MSG_PURCHASE){
				closePopup();
			}
			if(ctrlShop != null){
				ctrlShop.UpdateCashText();
			}
		}else{
			if(nPopupState == (int)csText.Type.MSG_PURCHASE){
				closePopup();
			}
		}
		//구매 processing false.
		PacketSyncInfo.getInstance.setInAppProcess(false);
	}

	/// <summary>
	/// Header argument 1 selects the reply kind, and section 2's long argument 0 is a result code.
	/// Most kinds only consume one text line. Kinds 12 and 15 settle a Facebook or Google login, 16
	/// and 17 handle another player's RID, 19 handles attendance, 23 hides the wait display and 24
	/// sets the new-mail flag. Kinds with no case, such as 13 or 20, do nothing.
	/// </summary>
	void parseHiTackInfo(TextFile src)
	{
		int kind = src.getIntArg(1);

		// When section 2 is missing the reply is dropped, so flags such as m_bSendFbLogin or
		// m_bSendGpLogin stay as they were.
		if(src.readScene(2)==false)
			return;

		long longReceiveData = src.getLongArg(0);
		string strTemp = string.Empty;
		switch(kind){
			case 1:
				strTemp = src.readNextLine();
				break;
			case 2:
				strTemp = src.readNextLine();
				break;
			case 3:
				strTemp = src.readNextLine();
				break;
			case 4:
				strTemp = src.readNextLine();
				break;
			case 5:
				strTemp = src.readNextLine();
				break;
			case 6:
				strTemp = src.readNextLine();
				break;
			case 7:
				strTemp = src.readNextLine();
				break;
			case 8:
				strTemp = src.readNextLine();
				break;
			case 9:
				strTemp = src.readNextLine();
				break;
			case 10:
				strTemp = src.readNextLine();
				break;
			case 11:
				strTemp = src.readNextLine();
				break;
			case 12:
				strTemp = src.readNextLine();
				Debug.Log("Facebook Login Return DATA = "+longReceiveData);
				// Results 1 and 2 both clear the pending Facebook-login flag; result 3 sends the
				// player back to the TITLE scene instead.
				if(longReceiveData == 1){
					PacketSyncInfo.getInstance.m_bSendFbLogin = false;
				}else if(longReceiveData == 2){
					PacketSyncInfo.getInstance.m_bSendFbLogin = false;
				}else if(longReceiveData == 3){
					nScene = (int)csText.Type.TITLE;
				}
				break;
			case 15:
				strTemp = src.readNextLine();
				Debug.Log("Google Login Return DATA = "+longReceiveData);
				if(longReceiveData == 1){
					PacketSyncInfo.getInstance.m_bSendGpLogin = false;
					Debug.Log("GoogleKindLogin() = "+PacketSyncInfo.getInstance.IsGoogleKindLogin());
					// The stored Google login kind picks one of the four scene constants. It is
					// then reset to 0, so a later reply of this kind does not route again. For
					// example, kind 2 sets nScene to SCENE_GOOGLE_KIND2.
					if(PacketSyncInfo.getInstance.IsGoogleKindLogin() != 0){
						if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 1){
							nScene = SCENE_GOOGLE_KIND1;
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 2){
							nScene = SCENE_GOOGLE_KIND2;
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 3){
							nScene = SCENE_GOOGLE_KIND3;
							Debug.Log("GoogleKindLogin() 9799 call!");
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 4){
							nScene = SCENE_GOOGLE_KIND4;
							Debug.Log("GoogleKindLogin() 9780 call!");
						}
						PacketSyncInfo.getInstance.setGoogleKindLogin(0);
					}
				}else if(longReceiveData == 2){
					PacketSyncInfo.getInstance.m_bSendGpLogin = false;
					if(PacketSyncInfo.getInstance.IsGoogleKindLogin() != 0){
						if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 1){
							nScene = SCENE_GOOGLE_KIND1;
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 2){
							nScene = SCENE_GOOGLE_KIND2;
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 3){
							nScene = SCENE_GOOGLE_KIND3;
						}else if(PacketSyncInfo.getInstance.IsGoogleKindLogin() == 4){
							nScene = SCENE_GOOGLE_KIND4;
						}
						PacketSyncInfo.getInstance.setGoogleKindLogin(0);
					}
				}else if(longReceiveData == 3){
					// Result 3 goes to NEWTITLE, unlike Facebook's result 3, which goes to TITLE.
					nScene = (int)csText.Type.NEWTITLE;
				}
				break;
			case 16:
				// In kind 16 the text line is read only for result 1, where it must parse as an
				// int RID. Result 2 clears the stored RID; both results return to MAIN_MENU.
				if(longReceiveData ==1){
					strTemp = src.readNextLine();
					PacketSyncInfo.getInstance.setgpOtherRid(int.Parse(strTemp));
					PacketSyncInfo.getInstance.setPopUpShow(false);
					ShowWait(false);
					//connectedFriend.
					nScene = (int)csText.Type.MAIN_MENU;
				}else if(longReceiveData ==2){
					ShowWait(false);
					PacketSyncInfo.getInstance.InitgpOtherRid();
					nScene = (int)csText.Type.MAIN_MENU;
				}
				break;
			case 17:
				// In kind 17 the line is always consumed, but only result 1 parses it and enters
				// MAIN_GAME. Result 2 clears the RID and leaves nScene as it was.
				strTemp = src.readNextLine();
				if(longReceiveData == 1){
					PacketSyncInfo.getInstance.setgpOtherRid(int.Parse(strTemp));
					Debug.Log("17 Google Login Return DATA = "+longReceiveData + "strTemp = "+int.Parse(strTemp));
					PacketSyncInfo.getInstance.setPopUpShow(false);
					ShowWait(false);
					nScene = (int)csText.Type.MAIN_GAME;	
				}else if(longReceiveData == 2){
					ShowWait(false);
					PacketSyncInfo.getInstance.InitgpOtherRid();
				}
				break;
			case 18:
				strTemp = src.readNextLine();
				break;
			case 19:
				strTemp = src.readNextLine();
				// The result code is passed to CalCulateAttendance. If m_bServerAttendance is set,
				// the WEEK_END scene opens and the flag is cleared; otherwise bReferCheck is
				// raised.
				CalCulateAttendance((int)longReceiveData);
				if(DataInfo.getInstance.m_bServerAttendance){
					nScene = (int)csText.Type.WEEK_END;
					DataInfo.getInstance.m_bServerAttendance = false;
				}else{
					bReferCheck = true;
				}
				break;
			case 23:
				ShowWait(false);
				break;
			case 24:
				// Only result 1 marks new mail; any other value clears the flag.
				if(longReceiveData==1){
					DataInfo.getInstance.setNewMail(true);
				}else{
					DataInfo.getInstance.setNewMail(false);
				}
				ShowWait(false);
				break;
			default: break;
		}
	}
	/// <summary>
	/// Header arguments 3 to 5 (purchase count, clover count through def.protectData, clover time)
	/// are applied before section 2 is checked, so they update even when the section is absent.
	/// Argument 2 is cast to a MainApp.JOB to queue afterwards.
	/// </summary>
	void parseInfo(TextFile src)
	{
		int kind = src.getIntArg(1);
		MainApp.JOB joborder = (MainApp.JOB) src.getIntArg(2);
		
		my.Purchased								= src.getIntArg(3);
		int temp = src.getIntArg(4);
		nCloverCount 								= def.protectData(temp);
		tmGetClover			= src.getIntArg(5);

		if(src.readScene(2)==false)
			return;

		long longReceiveData = src.getLongArg(0);
		long longReceiveData2 = src.getLongArg(1);
	
		switch(kind){
			case 1:
				my.Name = src.readNextLine();
				if(my.Name !=string.Empty){
					StageInfo.getInstance.SetMyID(my.Name);
				}
				bDirty=true;
				break;
			case 2:
			case 3:
				// Kinds 2 and 3 update nStar only for a non-negative value, but the job is queued
				// in both branches unless it is JOB.NONE.
				if(longReceiveData >= 0){
					nStar = (int)longReceiveData;
					if(joborder != MainApp.JOB.NONE)
						MainJob.Enqueue(joborder);
					
				}else{
					if(joborder != MainApp.JOB.NONE)
						MainJob.Enqueue(joborder);
				}
				bDirty=true;
				break;
			case 4:
				bDirty=true;
				break;
			case 5:
				// Kind 5 compares section 2's two longs. Only when they differ does it mark the
				// state dirty and queue UPDATE_AC; equal values change nothing.
				if(longReceiveData2 != longReceiveData){
					bDirty=true;
					MainJob.Enqueue(MainApp.JOB.UPDATE_AC);
				}
				break;
		}				
	}

	/// <summary>
	/// Header argument 1 selects the record kind: 1 sets up a room from section 48, 2 closes a
	/// finished game, and 3 checks section 49 for recovery.
	/// </summary>
	public void parseRecord(TextFile src)
	{
		int kind = src.getIntArg(1);
		switch(kind){
			case 1: //Request Make Room
				nGameRID = src.getIntArg(2);
				if(ctrlNetworkGame != null){
					ctrlNetworkGame.m_bMyWin = false;
				}
				if(src.readScene(48))
				{
					int mode = -1;
					mode = src.getIntArg(0);
					// A mode of 100 is stored as betting -1; any other mode is stored as the
					// betting value itself.
					if(mode ==100){
						CtrlNetworkGame.nRoomBetting = -1;
					}else{
						CtrlNetworkGame.nRoomBetting = mode;
					}

					while(src.readNextScene()){
						int nRid = src.getIntArg(0);
						int win  = src.getIntArg(1);
						int tmSaved = src.getIntArg(2);
						int nLoss = src.getIntArg(3);
						int nTemp = src.getIntArg(4);
						int star = src.getIntArg(5);

						// Each row is sorted by comparing its RID with the player's PID, converted
						// with Convert.ToInt32, which throws if the PID is not numeric. Other
						// players' rows go to StageInfo's Other* setters, and the player's own row
						// updates RP, Elroro and nWinCount.
						if(nRid !=System.Convert.ToInt32(StageInfo.getInstance.getMyPID()))
						{
							StageInfo.getInstance.SetOtherRP(star);
							StageInfo.getInstance.SetOtherWin(win);
							StageInfo.getInstance.SetOtherLoss(nLoss);
							StageInfo.getInstance.SetOtherElroro(nTemp);
						}
						else
						{

							my.RP = star;
							DataInfo.getInstance.setElroro(nTemp);
							//nWinCount Update!!
							MainApp.getInstance.nWinCount = win;
							
						}
					}
				}
				break;
			case 2:
				int nWinCount = src.getIntArg(0);	
				int nBeforeRank = src.getIntArg(1);
				int nAfterRank = src.getIntArg(2);
				int nMyTurn = src.getIntArg(3);	//내 턴이면 1 아니면 0.
				// Login() is sent right after the RP-change flag is raised. nGameRID is then
				// cleared before SAVE_GAMERID is queued, so the saved room id is 0.
				PacketSyncInfo.getInstance.setChangeRP(true);
				Login();
				nGameRID = 0;
				MainJob.Enqueue(MainApp.JOB.SAVE_GAMERID);
				if(nMyTurn == 1)	//승리 시에만 연출!
				{
					my.Victory++;
					MainJob.Enqueue(MainApp.JOB.VICTORY_CEREMONY);
				}
				if(src.readScene(2))
				{
				}
					
				break;
			case 3:
				if(src.readScene(49))
				{
															
				}else{
					// Without section 49 the room cannot be recovered, so the room id is cleared
					// and RECOVER_FAIL is queued.
					nGameRID = 0;
					MainJob.Enqueue(MainApp.JOB.RECOVER_FAIL);
				}				
				break;
		}
	}
	/// <summary>
	/// Sends the same login URL as Login plus the stored Facebook id as FID.
	/// </summary>
	public void FB_Login(){
		strURLClear();
		strURL.Append ("ACC_HITACK_Login6.asp?UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME).Append("&FID=").Append(PacketSyncInfo.getInstance.getfbid());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void Login(){
		strURLClear();
		Debug.Log("Login In myUUID = "+my.UUID);
		// Login parameters: UUID as UDID, the country code as LOC, MARKET as TM and VERSION_NAME
		// as VN.
		strURL.Append ("ACC_HITACK_Login6.asp?UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	/// <summary>
	/// Sends a caller-built URL as is; strURL is neither cleared nor used.
	/// </summary>
	public void SendFBRanking(string strParam){
		if(net != null)
			try{
				
				net.ReqURL(strParam, OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateReqMail(int type, long param){
		// The wait display is shown here and is not hidden by this method.
		ShowWait(true);
		strURLClear();
		strURL.Append("MAIL_LIST.asp?Type=").Append(type).Append("&Param=").Append(param);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void GetNewMailList(){
		strURLClear();
		// Type 24 is the same kind number that parseHiTackInfo turns into the new-mail flag.
		strURL.Append("HITACK_Update6.asp?Type=24&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append("ddd");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	/// <summary>
	/// S and L give the first and last rank to fetch; the defaults ask for 0 to 20.
	/// </summary>
	public void SendMoneyRanking(int nStart = 0, int nEnd = 20){
		strURLClear();
		strURL.Append("HITACK_MONEY_Rank_Result.asp?S=").Append(nStart).Append("&L=").Append(nEnd);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void SendRanking(int nStart = 0, int nEnd = 20){
		// While bElrotorTest is set, no ranking request is sent at all.
		if(bElrotorTest)
			return;
		strURLClear();
		strURL.Append("HITACK_Rank_Result3.asp?S=").Append(nStart).Append("&L=").Append(nEnd);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void InitLoginServer(){
		strURLClear();
		// With m_bInitServerData set, DATA=1 is added. This request goes through ReqURLLogin
		// rather than ReqURL.
		if(DataInfo.getInstance.m_bInitServerData){
			strURL.Append ("ACC_HITACK_Login6.asp?DATA=1&UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		}else{
			strURL.Append ("ACC_HITACK_Login6.asp?UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		}
		Debug.Log ("Login Info  = "+ strURL.ToString());
		if(net != null)
			try{
				net.ReqURLLogin(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void serverInitData(){
		strURLClear();
		strURL.Append ("ACC_HITACK_Login6.asp?DATA=1&UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		// Raising m_bInitServerData makes later InitLoginServer calls send DATA=1 too.
		DataInfo.getInstance.m_bInitServerData = true;
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void GPReceiveLogin(){
		strURLClear();
		// DATA=3 carries the Google id in FID2, where FBReceiveLogin uses DATA=2 with the Facebook
		// id; both also raise m_bInitServerData.
		strURL.Append ("ACC_HITACK_Login6.asp?DATA=3&FID2=").Append(PacketSyncInfo.getInstance.getgpid()).Append("&UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		DataInfo.getInstance.m_bInitServerData = true;
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void FBReceiveLogin(){
		strURLClear();
		strURL.Append ("ACC_HITACK_Login6.asp?DATA=2&FID2=").Append(PacketSyncInfo.getInstance.getfbid()).Append("&UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		DataInfo.getInstance.m_bInitServerData = true;
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateGetGooglePlusRID(string strGoogleID,bool bMakeRoom = true){
		strURLClear();
		// Type 16 is sent when bMakeRoom is true and Type 17 otherwise; parseHiTackInfo sends kind
		// 16 to MAIN_MENU and kind 17 to MAIN_GAME.
		if(bMakeRoom){
			strURL.Append ("HITACK_Update3.asp?Type=16&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&FID=").Append(strGoogleID);
		}else{
			strURL.Append ("HITACK_Update3.asp?Type=17&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&FID=").Append(strGoogleID);
		}
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void SendOtherUpdate(string strGoogleID){
		strURLClear();
		// Here UDID carries the given Google id rather than my.UUID.
		strURL.Append ("HITACK_OtherUpdate.asp?Type=30&Param=1&UDID=").Append(strGoogleID).Append("&UDID2=").Append(my.RID.ToString());
		
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void InitFriendInstallUpdate(){
		strURLClear();
		// Sends to HITACK_Update7 with Type=1 and Param=0, identified by UUID and RID.
		strURL.Append ("HITACK_Update7.asp?Type=1&Param=0&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateGetWeekEnd(){
		strURLClear();
		// Type 19 matches the attendance kind in parseHiTackInfo; Param is a fixed filler value.
		strURL.Append ("HITACK_Update4.asp?Type=19&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append("ddd");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateGooglePlusImageUrlUpdate(){
		strURLClear();
		
		// The Google image URL from PacketSyncInfo goes into FID as it is, without encoding.
		strURL.Append ("HITACK_Update4.asp?Type=18&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&FID=").Append(PacketSyncInfo.getInstance.getgpImgURL()).Append("&Param=").Append("ddd");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateGooglePlusLogin(){
		strURLClear();
		strURL.Append ("HITACK_Update2.asp?Type=15&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&FID=").Append(PacketSyncInfo.getInstance.getgpid()).Append("&Param=").Append("ddd");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
		// The login URL was already converted to a string and sent, so this call may clear strURL
		// and build the image request.
		UpdateGooglePlusImageUrlUpdate();
	}
	public void UpdateFaceBookLogin(){
		strURLClear();
		// Type 12 matches the Facebook-login kind that parseHiTackInfo handles.
		strURL.Append ("HITACK_Update2.asp?Type=12&UDID=").Append(my.UUID).Append("&UDID2=").Append(my.RID.ToString()).Append("&FID=").Append(PacketSyncInfo.getInstance.getfbid()).Append("&Param=").Append("ddd");
		Debug.Log("UpdateFaceBookLogin strURL = "+strURL);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateNetQuestInfo(){
		strURLClear();
		// Each Type n request below sends the player's RID as UDID2 and, as Param, a string
		// produced by the matching getStr... builder.
		strURL.Append ("HITACK_Update2.asp?Type=13&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrNetQuestInfo());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateStage(){
		strURLClear();
		// Type 9 sends the stage-clear string from getStrStageClear.
		strURL.Append ("HITACK_Update2.asp?Type=9&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrStageClear());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}	
	}
	
	public void UpdateHaveSkill(){
		strURLClear();
		// Type 3 sends the owned-skill string from getStrHaveSkill.
		strURL.Append ("HITACK_Update2.asp?Type=3&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrHaveSkill());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateNewSKill(){
		strURLClear();
		// Type 4 sends getStrAbleNewSkill.
		strURL.Append ("HITACK_Update2.asp?Type=4&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrAbleNewSkill());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	
	public void UpdateUpgradeSKill(){
		strURLClear();
		// Type 5 sends getStrUpgreadeSkill.
		strURL.Append ("HITACK_Update2.asp?Type=5&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrUpgreadeSkill());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}			
	}
	public void UpdateHaveItem(){
		strURLClear();
		// Type 6 sends getStrHaveItem.
		strURL.Append ("HITACK_Update2.asp?Type=6&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrHaveItem());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateQuestCount(){
		strURLClear();
		// Type 7 sends getStrAchieveCount, and Type 8 below sends getStrAchievement.
		strURL.Append ("HITACK_Update2.asp?Type=7&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrAchieveCount());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}			
	}
	
	public void UpdateQuestInfo(){
		strURLClear();
		strURL.Append ("HITACK_Update2.asp?Type=8&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrAchievement());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}			
	}
	
	public void UpdatePuzzleInfo(){
		strURLClear();
		// Type 10 sends getStrPuzzleInfo.
		strURL.Append ("HITACK_Update2.asp?Type=10&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrPuzzleInfo());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}			
	}
	
	public void UpdateHaveCharacter(){
		strURLClear();
		// Type 11 sends getStrHaveCharacter.
		strURL.Append ("HITACK_Update2.asp?Type=11&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(getStrHaveCharacter());
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	//Type 2
	public void UpdateEquipInventory(){
		strURLClear();
		// Param is the raw number m_nMaxEquipInventory, not a built string.
		strURL.Append ("HITACK_Update2.asp?Type=2&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(DataInfo.getInstance.m_nMaxEquipInventory);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	//Type 14
	public void UpdateReviewComplete(){
		strURLClear();
		int nTemp = 0;
		// The review state is sent as 1 when complete and 0 otherwise.
		if(DataInfo.getInstance.IsReivewComplete()){
			nTemp = 1;
		}
		strURL.Append ("HITACK_Update2.asp?Type=14&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(nTemp);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	//Type 1
	public void UpdateSkillSpendMoney(){
		strURLClear();
		// Param is the raw number m_nSkillSpendMoney.
		strURL.Append ("HITACK_Update2.asp?Type=1&UDID2=").Append(my.RID.ToString()).Append("&Param=").Append(DataInfo.getInstance.m_nSkillSpendMoney);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}		
	}
	//싱글 종료시 UpdateInfo.
	public void UpdateSingleState(int nAdd){
		// The two requests run one after the other, each finished before the next clears strURL.
		// Only a NullReferenceException is caught here.
		if(net != null){
			try{
				UpdateAC(nAdd);
				UpdateStage();
				
			}catch(System.NullReferenceException){
	
			}
		}
	}
	//DollarUpdate
	public void UpdateDollar(int nAdd){
		strURLClear();
		// INFO_Update Type 7 sends nAdd as Param.
		strURL.Append ("INFO_Update.asp?Type=7&Param=").Append(nAdd);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void RequestAccountReset(){
		strURLClear();
		// The init flag is raised before sending, as in the other DATA requests, and RE=1 marks
		// this login as a reset.
		DataInfo.getInstance.m_bInitServerData = true;
		strURL.Append ("ACC_HITACK_Login6.asp?RE=1&UDID=").Append(my.UUID).Append("&LOC=").Append(getInstance.strServerSendContryCode).Append("&TM=").Append(MARKET).Append("&VN=").Append(VERSION_NAME);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdatePrevRanking(int nRank){
		strURLClear();
		// INFO_Update Type 8 sends the rank as Param.
		strURL.Append ("INFO_Update.asp?Type=8&Param=").Append(nRank);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	
	public void UpdateName()
	{
		strURLClear();
		// The name is Base64 URL-safe encoded so that any characters it holds pass through the
		// query string.
		strURL.Append ("INFO_Update.asp?Type=1&Param=").Append(TextFile.StringToBase64URLSafe(StageInfo.getInstance.getMyID()));
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	
	public void UpdateTurn()
	{
		strURLClear();
		// Type 2 with no Param.
		strURL.Append ("INFO_Update.asp?Type=2");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}			
	
	public void UseTurn(MainApp.JOB todo, int nTurn = 1)
	{
		// Type is 3 for START_GAME and 2 for any other job, and JK carries the job's number.
		// UseTurn(JOB.START_GAME) therefore sends Type=3&Param=1 followed by JK set to that job's
		// value.
		int jk = 2;
		if(todo == MainApp.JOB.START_GAME)
			jk = 3;
		strURLClear();
		strURL.Append ("INFO_Update.asp?Type=").Append(jk).Append("&Param=").Append(nTurn).Append("&JK=").Append((int)todo);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdatePurchased(int n, bool bShop = false)
	{
		int nPrice = 0;
		// Only shop purchases get a price from the table. For example, 55 maps to 2200. Amounts
		// not in the table, or bShop false, send Price=0.
		if(bShop)
		{
			switch(n)
			{
			case 10   :nPrice = 1100;break;
			case 55 :nPrice = 2200;break;
			case 240:nPrice = 3300;break;
			case 650:nPrice = 5500;break;
			}
		}
		UpdatePurchased(n, nPrice);
	}
	public void UpdatePurchased(int n, int nPrice)
	{
		strURLClear();
		strURL.Append ("INFO_Update.asp?Type=4&Param=").Append(n).Append("&Price=").Append(nPrice);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateAC(int nStage)
	{
	// The stage value is widened to long before it is appended as Param for Type 5.
	long k = nStage;
		strURLClear();
		strURL.Append ("INFO_Update.asp?Type=5&Param=").Append(k);
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
	public void UpdateAC(csText.Type nEventType)
	{
	}
	public void UpdateGameResult(int nP1Result)
	{
		// The room id is read and cleared before sending, so each room is reported at most once. A
		// zero or negative id sends nothing.
		int		nRID = nGameRID;
		if(nRID > 0){
			nGameRID = 0;
			strURLClear();
			strURL.Append ("GAME_Report.asp?N=2&R=").Append(nRID).Append("&P1=").Append(nP1Result);
			if(net != null)
				try{
					net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
				}catch{
				}
		}
	}
	public void UpdateAIGameResult(){
		// AI games are reported with fixed values R=-1, P1=1 and P3=1, and nGameRID is left
		// unchanged.
		int nP1Result = 1;
		int		nRID = -1;
		strURLClear();					
		strURL.Append ("GAME_Report.asp?N=2&R=").Append(nRID).Append("&P1=").Append(nP1Result).Append("&P3=1");
		if(net != null)
			try{
				net.ReqURL(strURL.ToString(), OnNetwork_AckURL);
			}catch{
			}
	}
}
