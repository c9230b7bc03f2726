/*
 * Handles matchmaking, match reporting and saved data for MainApp. Match searches go out through
 * net with fmcon and come back to OnNetwork_FindMatch, which either queues a retry through
 * MainJob, falls back to AI play once nFMTimes reaches 20, or fills StageInfo and CtrlNetworkGame
 * from the matched players and starts the game. Binary talk messages and disconnects are buffered
 * in netMsgs, and some are filtered or dispatched as they arrive. Levels come either from a
 * logarithmic win-count formula or from the def.nRpData thresholds. The save and load pairs on
 * Ctrl.theRMS and the comma-separated encoders and parsers depend on both sides using the same
 * field order.
 */
using UnityEngine;

public partial class MainApp : MainBase {
	/// <summary>
	/// Sends the report at most once while m_bAILossSend is false. The flag is set before the
	/// request, so a request that throws still counts as sent, and later calls return at once until
	/// something clears the flag.
	/// </summary>
	public void UpdateAILossGameResult()
	{
		if (DataInfo.getInstance.m_bAILossSend == false)
		{
			DataInfo.getInstance.m_bAILossSend = true;

			int	nP1 = -1;
			int	nRID = -1;
			strURLClear();
			// R and P1 are always -1 here, so this report names no room or player, unlike
			// UpdateGameRecord.
			strURL.Append("GAME_Report.asp?N=2&R=").Append(nRID).Append("&P1=").Append(nP1).Append("&P3=1");
			
			if (net != null)
			{
				// Any exception from ReqURL is swallowed, so a failed send is silent and is not
				// retried.
				try { net.ReqURL(strURL.ToString(), OnNetwork_AckURL); }
				catch { }
			}
		}
		else
		{
			return;
		}
	}



	/// <summary>
	/// Reports only when nGameRID is positive. bSide true is sent as P1=0 and false as P1=1.
	/// strParam is Base64 URL-safe encoded so it can sit in the query string as it is.
	/// </summary>
	public void UpdateGameRecord(bool bSide, string strParam, int nLT)
	{
		if (nGameRID > 0) {
			strURLClear();
			strURL.Append("GAME_Report.asp?N=0&R=").Append(nGameRID).Append("&P1=").Append(bSide ? 0 : 1).Append("&P2=").Append(nLT).Append("&P=").Append(TextFile.StringToBase64URLSafe(strParam));
			
			if (net != null) {
				try { net.ReqURL(strURL.ToString(), OnNetwork_AckURL); }
				catch {}
			}
		}
	}
		
	/// <summary>
	/// Walks bettingMoney from index 3 down to 0 and returns the entry at the highest index that
	/// does not exceed nTempStone, or 0 if none fits. For example, with entries 100, 500, 1000 and
	/// 5000 and nTempStone 700, indexes 3 and 2 fail and index 1 gives 500. The result is cast to
	/// short, so table values above 32767 would not survive.
	/// </summary>
	public short getReAppropriateDiamond(long nTempStone)
	{
		int nBetting = 0;
		int nRoomBetting = 0;
		
		for (int i = 3; i > -1; i--) {
			if (OptionInfo.bettingMoney[i] <= nTempStone) {
				nBetting = OptionInfo.bettingMoney[i];
				return (short)nBetting;
			}
		}
		
		return (short)nBetting;
	}
	
	/// <summary>
	/// Same scan as getReAppropriateDiamond, but the budget is the player's own getElroro()
	/// balance.
	/// </summary>
	public short getAppropriateDiamond()
	{
		int nBetting = 0;
		int nRoomBetting = 0;
		
		for (int i = 3; i > -1; i--) {
			if (OptionInfo.bettingMoney[i] <= DataInfo.getInstance.getElroro()) {
				nBetting = OptionInfo.bettingMoney[i];
				return (short)nBetting;
			}
		}
		
		return (short)nBetting;
	}
	
	/// <summary>
	/// Builds a match request against the previous opponent: MaxRP carries the negated RID of
	/// CtrlNetworkGame.pOther and MinRP is 0. The bet in MinLC is first capped by the player's own
	/// balance and then by the opponent's balance as adjusted for the last room bet.
	/// </summary>
	public void FindReMatch()
	{
		fmcon.MaxRP	= (short)(CtrlNetworkGame.pOther.RID * -1);
		fmcon.MinRP	= 0;
		
		short temp = (short)OptionInfo.getInstance.getBetting();
		
		// If the chosen option bet is more than the player holds, it drops to the largest
		// affordable table entry.
		if (temp > DataInfo.getInstance.getElroro())
		{
			temp = getAppropriateDiamond();
		}
		
		// After a win, the opponent's cap is their balance minus the room bet. For example, with a
		// balance of 1000 and a room bet of 300 the cap is 700, so a bet of 1000 is lowered
		// through getReAppropriateDiamond(700).
		if (ctrlNetworkGame.m_bMyWin)
		{
			if (temp > StageInfo.getInstance.getOtherElroro() - CtrlNetworkGame.nRoomBetting)
			{
				temp = getReAppropriateDiamond(StageInfo.getInstance.getOtherElroro() - CtrlNetworkGame.nRoomBetting);
			}
		}
		else
		{
			int nBetting = 0;
			
			// After a loss the room bet is added back to the opponent's balance, and a room bet of
			// 0 is counted as 100.
			if (CtrlNetworkGame.nRoomBetting  == 0) 
			{
				nBetting = 100;
			} 
			else 
			{
				nBetting = CtrlNetworkGame.nRoomBetting;
			}
			
			if (temp > StageInfo.getInstance.getOtherElroro()+ nBetting)
			{
				temp = getReAppropriateDiamond(StageInfo.getInstance.getOtherElroro()+ nBetting); 
			}
		}
		
		fmcon.MinLC = temp;
		
		net.FindMatch(fmcon, OnNetwork_FindMatch);
	}
	
	/// <summary>
	/// Drops every queued job, including any pending IDLE_1SEC and FIND_MATCH retry pair.
	/// </summary>
	public void JobClear()
	{
		MainJob.Clear();
	}
	
	/// <summary>
	/// Each call counts one attempt in nFMTimes, which OnNetwork_FindMatch uses to choose between
	/// retrying and AI fallback. MaxRP and MinRP are both set to my.RP.
	/// </summary>
	public void FindMatch()
	{
		nFMTimes++;
		
		fmcon.MaxRP	= (short)my.RP;
		fmcon.MinRP = (short)my.RP;
		
		// Only the first attempt enters room 1 and sets MinLC from the option bet. Later retries
		// keep whatever MinLC fmcon already holds.
		if (nFMTimes == 1) {
			net.EnterRoom(1, null);
			fmcon.MinLC = (short)OptionInfo.getInstance.getBetting();
		}
		
		net.FindMatch(fmcon, OnNetwork_FindMatch);
	}

	public void InitNetMsgs()
	{
		if (netMsgs != null)
			netMsgs.Clear();
	}

	/// <summary>
	/// Looks for any queued notify of type 19, which OnPlayerDisconect enqueues. If one is found, a
	/// single entry is removed from the front of the queue. The break stops the foreach right after
	/// the Dequeue, so the enumerator is never advanced over the changed queue.
	/// </summary>
	public void InitQuitNetMsgs()
	{
		if (netMsgs != null && netMsgs.Count > 0)
		{
			foreach( csNetwork.typeNotify tempNotify in netMsgs)
			{
				if (tempNotify.nNotifyType == 19)
				{
					netMsgs.Dequeue();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// A null p1 means the search failed. Failures are ignored when no attempt is counted or when
	/// csNetwork.nRoomID is 0x10000000 or more. Otherwise the method schedules a retry one second
	/// later, or, at 20 attempts or more, enters room 0, switches to AI mode and falls through to
	/// the matched path with p1 still null.
	/// </summary>
	public void OnNetwork_FindMatch(csNetwork.player p1, csNetwork.player p2)
	{
		if (p1 == null) // failed to match
		{
			if (nFMTimes == 0 || csNetwork.nRoomID >= 0x10000000) 
			{
				return;
			} 
			else 
			{
				// With no bet and no known opponent RID, attempts 1 to 19 retry. For example, on
				// attempt 20 the else-if branch runs and AI mode starts.
				if (OptionInfo.getInstance.getBetting() == 0 && PacketSyncInfo.getInstance.getgpOtherRId() == -1)
				{
					if (nFMTimes > 0 && nFMTimes < 20) 
					{ 
						MainJob.Enqueue(JOB.IDLE_1SEC);
						MainJob.Enqueue(JOB.FIND_MATCH);
						return;
					} 
					else if (nFMTimes >= 20) 
					{
						net.EnterRoom(0, null);
						DataInfo.getInstance.setAiMode(true);
						MainJob.Enqueue(JOB.IDLE_1SEC);
					}
				}
				else
				{
					if (nFMTimes > 0)
					{	
						if (PacketSyncInfo.getInstance.getgpOtherRId() == -1)
						{	
							if (nFMTimes > 0 && nFMTimes < 20) 
							{ 
								MainJob.Enqueue(JOB.IDLE_1SEC);
								MainJob.Enqueue(JOB.FIND_MATCH);
								return;
							} 
							else if (nFMTimes >= 20) 
							{
								net.EnterRoom(0, null);
								DataInfo.getInstance.setAiMode(true);
								MainJob.Enqueue(JOB.IDLE_1SEC);
							}
						}
						else
						{
							MainJob.Enqueue(JOB.IDLE_1SEC);
							MainJob.Enqueue(JOB.FIND_MATCH);
							return;
						}
					}
				}
			}
		}
		
		// From here on the search is over, so pending retries are cleared and the attempt count
		// restarts from 0 for the next search.
		JobClear();
		nFMTimes = 0;
		
		CtrlNetworkGame.player2 = CtrlNetworkGame.PLAYER_TYPE.NONE;
		CtrlNetworkGame.player1 = CtrlNetworkGame.PLAYER_TYPE.NONE;
		
		// Taken when the new p1 has the same RID as the stored CtrlNetworkGame.p1. This branch
		// calls _startGame directly and clears netMsgs completely. The other branch queues
		// JOB.START_GAME and removes only one entry.
		if (CtrlNetworkGame.p1 != null && p1.RID == CtrlNetworkGame.p1.RID) 
		{
			CtrlNetworkGame.p1 = p1;
			CtrlNetworkGame.p2 = p2;
			CtrlNetworkGame.m_bGameStart = true;
			InitNetMsgs();
			
			// The local player is whichever of p1 and p2 has an RID equal to getMyPID() parsed as
			// an int. Convert.ToInt32 throws if that PID is not numeric. The other player's PID,
			// name and RP go to StageInfo, nWinCount takes the local player's wins, and pOther is
			// kept for FindReMatch.
			if (p1.RID == System.Convert.ToInt32(StageInfo.getInstance.getMyPID())) {
				StageInfo.getInstance.SetOtherPID("" + p2.RID);
				StageInfo.getInstance.SetOtherID(p2.Name);
				getInstance.nWinCount = p1.Win;
				StageInfo.getInstance.SetOtherRP(p2.RP);
				StageInfo.getInstance.SetMyRP(p1.RP);
				CtrlNetworkGame.pOther = p2;
			} else {
				StageInfo.getInstance.SetOtherPID("" + p1.RID);
				StageInfo.getInstance.SetOtherID(p1.Name);
				getInstance.nWinCount = p2.Win;
				StageInfo.getInstance.SetOtherRP(p1.RP);
				StageInfo.getInstance.SetMyRP(p2.RP);
				CtrlNetworkGame.pOther = p1;
			}
			
			if(nPopupState == 4096)
			{
				nScene = 999;
			}
			
			PacketSyncInfo.getInstance.InitRequestCount();
			MainJob.Enqueue(JOB.IDLE_1SEC);
			_startGame(0, 1, true, true);
			
		} 
		else 
		{
			// Covers both a fresh match and the AI fallback, where p1 arrives null.
			CtrlNetworkGame.p1 = p1;
			CtrlNetworkGame.p2 = p2;
			
			InitQuitNetMsgs();
			CtrlNetworkGame.m_bGameStart = true;
			
			if (DataInfo.getInstance.IsAiMode()) 
			{
				getInstance.ReleaseOtherPhoto();
				getInstance.m_bMyImageDownLoad = true;

				if (p1 == null)
				{
					p1 = new csNetwork.player();
					p1.Name = def.strAiName[PacketSyncInfo.getInstance.getAiIndex()];
					p1.RID = -1;
	
					CtrlNetworkGame.p1 = p1;
					
					StageInfo.getInstance.SetOtherID(p1.Name);
					StageInfo.getInstance.SetOtherPID("" + p1.RID);
					int nRpIndex = PacketSyncInfo.getInstance.getAiIndex()/10;
					StageInfo.getInstance.SetOtherRP(def.nAIRpData[nRpIndex]);
					CtrlNetworkGame.pOther = p1;
				}

				MainJob.Enqueue(JOB.START_GAME);
			} 
			else 
			{
				if (p1.RID == System.Convert.ToInt32(StageInfo.getInstance.getMyPID()))
				{
					StageInfo.getInstance.SetOtherPID("" + p2.RID);
					StageInfo.getInstance.SetOtherID(p2.Name);
					getInstance.nWinCount = p1.Win;
					StageInfo.getInstance.SetOtherRP(p2.RP);
					StageInfo.getInstance.SetMyRP(p1.RP);
					CtrlNetworkGame.pOther = p2;
				}
				else
				{
					StageInfo.getInstance.SetOtherPID("" + p1.RID);
					StageInfo.getInstance.SetOtherID(p1.Name);
					getInstance.nWinCount = p2.Win;
					StageInfo.getInstance.SetOtherRP(p1.RP);
					StageInfo.getInstance.SetMyRP(p2.RP);
					CtrlNetworkGame.pOther = p1;
				}

				getInstance.ReleaseOtherPhoto();
				getInstance.m_bMyImageDownLoad = true;
				
				MainJob.Enqueue(JOB.START_GAME);
			}
		}
	}
	
	/// <summary>
	/// Does nothing once a game has started. Only room 0 is handled, and it changes the scene only
	/// while nPopupState is 4096.
	/// </summary>
	public void OnCancelRoom(int nRoomID)
	{
		if (CtrlNetworkGame.m_bGameStart)
			return;
			
		switch (nRoomID) {
		case 0:
		
			if(nPopupState == 4096)
			{
				nScene = 2;
				focusedCtrl.nSelected = 1;
			}
			break;
		}
	}

	/// <summary>
	/// Entering room 0, which the AI fallback does, cancels queued jobs and resets the attempt
	/// count.
	/// </summary>
	public void OnEnterRoom(int nRoomID)
	{
		switch (nRoomID) {
		case 0:
			JobClear();
			nFMTimes = 0;
			break;
		}
	}
	
	public void ResumeMatch()
	{
	}
	
	/// <summary>
	/// A null p1 queues JOB.RECOVER_FAIL. Otherwise queued jobs are cleared.
	/// </summary>
	public void OnNetwork_ResumeMatch(csNetwork.player p1, csNetwork.player p2)
	{
		if ( p1 == null ) 
		{
			MainJob.Enqueue(JOB.RECOVER_FAIL);
			return;
		}
		
		JobClear();
	}
	
	/// <summary>
	/// Audio payloads are ignored. Each binary payload is wrapped in a typeNotify and queued. Only
	/// while ctrlNetworkGame exists, the network is complete and the result popup is up is the
	/// front of the queue checked: types 2, 3, 4, 5 and 10 are dropped, type 12 is handed to
	/// OnNetMessage, and any other type stays queued. At most one entry is handled per arrival.
	/// </summary>
	public void OnNetwork_Talk(int idFrom, csNetwork.ContentsType type, byte[] src )
	{
		switch (type) {
		case csNetwork.ContentsType.Audio:
			break; // do nothing for sound
		case csNetwork.ContentsType.Binary:
		
			netMsgs.Enqueue(new csNetwork.typeNotify(src));
			
			if(ctrlNetworkGame != null && PacketSyncInfo.getInstance.IsNetworkComplete() && ctrlNetworkGame.m_bResultPopup && netMsgs.Count > 0)
			{
				if (((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 2 || 
				((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 3 ||
				((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 4 ||
				((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 5 ||
				((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 10 )
				{
					netMsgs.Dequeue();
				}
				else if(((csNetwork.typeNotify)netMsgs.Peek()).nNotifyType == 12 && ctrlNetworkGame != null )
				{
					ctrlNetworkGame.OnNetMessage((csNetwork.typeNotify)netMsgs.Dequeue());
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Queues a type 19 notify with the player id in nParam1, the same type InitQuitNetMsgs
	/// removes.
	/// </summary>
	public void OnPlayerDisconect(int id)
	{
		csNetwork.typeNotify msg = new csNetwork.typeNotify();
		msg.nNotifyType = 19;
		msg.nParam1 = id;
		msg.nParam2 = 0;
		netMsgs.Enqueue(msg);
	}
	
		
	/// <summary>
	/// Level is log base 1.3 of (50 × nWin + 1300) / 1000, and the gauge is its fractional part
	/// times 100. For example, nWin 10 gives log1.3(1.8) ≈ 2.24, so level 2 and gauge 24. The gauge
	/// is capped at 100, and it is forced to 100 when bAddgage is set and nWin has just crossed a
	/// level.
	/// </summary>
	public int getLevelGage(long nWin, bool bAddgage = false)
	{
		int			nLevelGase = 0;
		float		fWin = 0.0F;
		
		fWin = Mathf.Log((float)((nWin * 50) + 1300) / 1000) / Mathf.Log(1.3f);
		fWin -= getLevel(nWin);
		nLevelGase = (int)(fWin * 100);
		
		if (nLevelGase > 100) nLevelGase = 100;
		if (bAddgage && IsLevelUp(nWin) == true)
			nLevelGase = 100;
		
		return	nLevelGase;
	}

	public bool IsLevelUp(long nWin)
	{
		bool	bLevelUp = false;
		
		// Compares the truncated level for nWin − 1 and nWin. For example, nWin 17 gives
		// log1.3(2.15) ≈ 2.92, so level 2, and nWin 18 gives log1.3(2.2) ≈ 3.01, so level 3, so 18
		// is a level-up. The 9999 cap in getLevel is not applied here.
		int nPreLevel = (int)(Mathf.Log((float)(((nWin - 1) * 50) + 1300) / 1000) / Mathf.Log(1.3f));
		int nCurLevel = (int)(Mathf.Log((float)((nWin * 50) + 1300) / 1000) / Mathf.Log(1.3f));
		
		if (nPreLevel != nCurLevel)
			bLevelUp = true;

		return	bLevelUp;
	}
	
	public int getLevel(long nWin)
	{
		int		nLevel = 0;
		
		// The cast truncates toward zero. nWin 0 gives log1.3(1.3), which is level 1, so the
		// formula never yields 0 for non-negative wins.
		nLevel = (int)(Mathf.Log((float)((nWin * 50) + 1300) / 1000) / Mathf.Log(1.3f));
		
		if (nLevel > 9999)	nLevel = 9999;
		
		return	nLevel;
	}

	/// <summary>
	/// In ranked mode, an opponent with fewer than 10 games in total is level 0. Otherwise the
	/// first index i in def.nRpData whose threshold nRP reaches gives level 10 − i, so index 0
	/// gives 10 and index 9 gives 1. If no threshold is reached, the level is 1.
	/// </summary>
	public int getOtherLevel(int nRP, bool bRank = false)
	{
		if (bRank && StageInfo.getInstance.getOtherWinCount() + StageInfo.getInstance.getOtherLossCount() < 10)
			return 0;

		int			nLevel = 1;

		for (int i = 0; i < 10; i++) {
			if (nRP >= def.nRpData[i]) {
				nLevel = 10 - i;
				break;
			}
		}
		
		return	nLevel;
	}

	/// <summary>
	/// Uses the same threshold scan as the RP levels and returns def.nRewardStone at the matching
	/// index, or 1 if nRP reaches no threshold.
	/// </summary>
	public int getRewardGold(int nRP)
	{
		int			nRewardGold = 1;
		
		for (int i = 0; i < 10; i++) {
			if (nRP >= def.nRpData[i]) {
				nRewardGold = def.nRewardStone[i];
				break;
			}
		}

		return	nRewardGold;
	}
	
	/// <summary>
	/// Same rule as the RP-based getOtherLevel, applied to my.RP and to my.Win plus my.Lose.
	/// </summary>
	public int getMyLevel(bool bRank = false)
	{
		if (bRank && my.Win + my.Lose < 10)
			return 0;

		int			nMyLevel = 1;
		
		for (int i = 0; i < 10; i++) {
			if (my.RP >= def.nRpData[i]) {
				nMyLevel = 10 - i;
				break;
			}
		}
		
		return	nMyLevel;
	}

	/// <summary>
	/// Unlike the RP overload, this one uses the win-count formula in getLevel, so the two
	/// overloads can disagree for the same opponent.
	/// </summary>
	public int getOtherLevel()
	{
		int			nOtherLevel = 1;
		nOtherLevel = getLevel(StageInfo.getInstance.getOtherWinCount());
		
		return nOtherLevel;
	}
	
			
	public long getDiamondCount()
	{
		return nDiamondCount;
	}
	
	
	
	/// <summary>
	/// Writes two flags, which loadGooglePlusData reads back in the same order. Nothing is written
	/// if open fails.
	/// </summary>
	public bool saveGooglePlusData()
	{
		if (Ctrl.theRMS.open(def.strGooglePlusData, true)) {
			Ctrl.theRMS.writeBool (DataInfo.getInstance.IsFirstGooglePlus ());
			Ctrl.theRMS.writeBool (DataInfo.getInstance.IsGooglePlusLogin ());
						
			Ctrl.theRMS.close();
			return true;
		}
		return false;
	}

	public bool loadVideoAd()
	{		
		return false;
	}

	public bool saveVideoAd()
	{
		return false;
	}
	
	/// <summary>
	/// The field order here must match loadConfiguration exactly, since the stream has no field
	/// tags. Counters and balances are written through def.getProtectData and restored with
	/// def.protectData on load.
	/// </summary>
	public bool saveConfiguration()
	{
		if (Ctrl.theRMS.open(def.strCFG, true)) {
			Ctrl.theRMS.writeInt(Ctrl.theSoundMgr.volBGM);
			Ctrl.theRMS.writeInt(Ctrl.theSoundMgr.volFX);
			Ctrl.theRMS.writeInt(Locale.getLocale());
				
			Ctrl.theRMS.writeLong(def.getProtectData(nCloverCount));
			Ctrl.theRMS.writeLong(def.getProtectData(nCloverCount2));
			Ctrl.theRMS.writeLong(def.getProtectData(nReserved));
			Ctrl.theRMS.writeLong(def.getProtectData(nReserved2));
			
			Ctrl.theRMS.writeBool(OptionInfo.getInstance.IsBgmOn());
			Ctrl.theRMS.writeBool(OptionInfo.getInstance.IsEffectOn());
			Ctrl.theRMS.writeBool(DataInfo.getInstance.IsTutoRial());
			Ctrl.theRMS.writeBool(DataInfo.getInstance.IsNetworkTutoRial());
			
			Ctrl.theRMS.writeBool(DataInfo.getInstance.m_bIdInput);
			
			Ctrl.theRMS.writeLong(def.getProtectData(DataInfo.getInstance.myElroro));
			Ctrl.theRMS.writeLong(def.getProtectData(DataInfo.getInstance.myCash));
			Ctrl.theRMS.writeInt (DataInfo.getInstance.getStructureType ());
			
			// Exactly 12 character slots are written, and the loader reads the same 12.
			for(int i = 0; i < 12; i++)
			{
				Ctrl.theRMS.writeInt(DataInfo.getInstance.getHaveCharacter(i));
			}

			Ctrl.theRMS.writeBool(DataInfo.getInstance.IsAdShow ());



			
			Ctrl.theRMS.close();
			return true;
		}
		return false;
	}
	
	public bool loadGooglePlusData()
	{		
		// On a failed open, both flags fall back to false in memory and no file is created.
		if (Ctrl.theRMS.open(def.strGooglePlusData, false)) {
			DataInfo.getInstance.setFirstGooglePlus (Ctrl.theRMS.readBool());
			DataInfo.getInstance.setGooglePlusLogin (Ctrl.theRMS.readBool());
			Ctrl.theRMS.close();
			return	true;
		}
		
		// savedata eorror
		DataInfo.getInstance.setFirstGooglePlus (false);
		DataInfo.getInstance.setGooglePlusLogin (false);
		
		return	false;
	}

	public bool loadConfiguration()
	{		
		if (Ctrl.theRMS.open(def.strCFG, false)) {
			Ctrl.theSoundMgr.volBGM = Ctrl.theRMS.readInt();
			Ctrl.theSoundMgr.volFX = Ctrl.theRMS.readInt();
			// The default locale is applied first, and the stored locale read next then replaces
			// it.
			Locale.setLocale(Locale.getDefaultLocale());
			Locale.setLocale(Ctrl.theRMS.readInt());
					
			nCloverCount = def.protectData(Ctrl.theRMS.readLong());
			nCloverCount2 = def.protectData(Ctrl.theRMS.readLong());
			nReserved = def.protectData(Ctrl.theRMS.readLong());
			nReserved2 = def.protectData(Ctrl.theRMS.readLong());
					
			OptionInfo.getInstance.SetBgmOn(Ctrl.theRMS.readBool());
			OptionInfo.getInstance.SetEffectOn(Ctrl.theRMS.readBool());
			DataInfo.getInstance.SetTutoRial(Ctrl.theRMS.readBool());
			DataInfo.getInstance.SetNetworkTutoRial(Ctrl.theRMS.readBool());
			
			DataInfo.getInstance.m_bIdInput = Ctrl.theRMS.readBool();
			
			DataInfo.getInstance.myElroro = (long)def.protectData(Ctrl.theRMS.readLong());
			DataInfo.getInstance.myCash = (long)def.protectData(Ctrl.theRMS.readLong());
			DataInfo.getInstance.setStructureType (Ctrl.theRMS.readInt ());
			for (int i = 0; i < 12; ++i)
			{
				DataInfo.getInstance.setHaveCharacter(i, Ctrl.theRMS.readInt());
			}

			DataInfo.getInstance.setAdShow (Ctrl.theRMS.readBool ());
			// When ads are turned off, the exit banner is removed as soon as the setting loads.
			if (!DataInfo.getInstance.IsAdShow ())
			{
				Debug.Log ("ExitBannerDelete Call !!");
				TStoreInAppManager.Instance.ExitBannerDelete ();
			}

			Ctrl.theRMS.close();
			
			return	true;
		}

		// A missing or unopenable file resets values through setDefault but writes nothing, unlike
		// loadGameData2, which saves its defaults.
		setDefault();
		
		return	false;
	}
	
	private void setDefault()
	{
		// A fresh profile starts with 5 in nCloverCount, zero balances, both volumes at 50 and
		// sound and effects on.
		nCloverCount = def.protectData(5);
		nCloverCount2 = def.protectData(0);
		Locale.setLocale(Locale.getDefaultLocale());
		DataInfo.getInstance.setElroro(0);
		DataInfo.getInstance.setCash(0);
		
		DataInfo.getInstance.myElroro = def.protectData(0);
		DataInfo.getInstance.myCash = def.protectData(0);
		DataInfo.getInstance.InitHaveCharacter ();
		
		Ctrl.theSoundMgr.volBGM = 50;
		Ctrl.theSoundMgr.volFX = 50;
		
		OptionInfo.getInstance.SetBgmOn(true);
		OptionInfo.getInstance.SetEffectOn(true);
		
		DataInfo.getInstance.setStructureType (0);
		DataInfo.getInstance.setAdShow (true);
	}
	
	public bool saveGameData2()
	{
		// Layout: two ints, two protected longs and one bool, read back in the same order by
		// loadGameData2.
		if (Ctrl.theRMS.open(def.strGameData2, true)) {
			Ctrl.theRMS.writeInt(nBuySpItem);
			Ctrl.theRMS.writeInt(nTapPoints);
			
			Ctrl.theRMS.writeLong(def.getProtectData(nSendFBScore));
			Ctrl.theRMS.writeLong(def.getProtectData(nSendScore));
			
			Ctrl.theRMS.writeBool(bAgree);
			
			Ctrl.theRMS.close();
			return true;
		}
		return false;
	}
	
	public bool loadGameData2()
	{		
		if (Ctrl.theRMS.open(def.strGameData2, false)) {
			nBuySpItem = Ctrl.theRMS.readInt();
			nTapPoints = Ctrl.theRMS.readInt();
			
			nSendFBScore = def.protectData(Ctrl.theRMS.readLong());
			nSendScore = def.protectData(Ctrl.theRMS.readLong());
			
			bAgree = Ctrl.theRMS.readBool();

			Ctrl.theRMS.close();
			return	true;
		}

		// savedata eorror
		bAgree = false;
		
		nSendScore = 0;
		nTapPoints = 0;
		nBuySpItem = 0;
		
		saveGameData2();
		
		return	false;
	}
	
	/// <summary>
	/// Writes one fixed-order record: the skill grids, equipped skills, items, puzzle counters,
	/// achievements, quests, stage values, puzzle flags, date, user name and trophies. Any reader
	/// must consume the fields in exactly this order and count.
	/// </summary>
	public bool saveGameData()
	{
		if (Ctrl.theRMS.open(def.strGameData, true)) {
			Ctrl.theRMS.writeLong(DataInfo.getInstance.m_nSkillSpendMoney);

			// The skill grids are written row by row: 4 types with 10 skills each, 40 values per
			// grid. haveSkill values go through getProtectData.
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 10; j++) {
					Ctrl.theRMS.writeInt((int)def.getProtectData(DataInfo.getInstance.haveSkill[i, j]));
				}
			}
			
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 10; j++) {
					Ctrl.theRMS.writeBool(DataInfo.getInstance.ableNewSkill[i, j]);
				}
			}
			
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 10; j++) {
					Ctrl.theRMS.writeInt(DataInfo.getInstance.upgradeSkill[i, j]);
				}
			}

			// Each of the 7 equipped skills takes three ints: level, index and upgrade.
			for (int i = 0; i < 7; i++) {
				Ctrl.theRMS.writeInt(DataInfo.equipSkill[i].nLevel);
				Ctrl.theRMS.writeInt(DataInfo.equipSkill[i].nIndex);
				Ctrl.theRMS.writeInt(DataInfo.equipSkill[i].nUpgrade);
			}
			
			Ctrl.theRMS.writeInt(DataInfo.getInstance.m_nMaxEquipInventory);
			for (int i = 0; i < 5; i++) {
				Ctrl.theRMS.writeInt((int)def.getProtectData(DataInfo.getInstance.m_nHaveItem[i]));
			}

			for (int i = 0; i < 3; i++) {
				Ctrl.theRMS.writeInt(DataInfo.getInstance.m_nEquipItem[i]);
			}

			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nSuccessiveAttendance);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nThunderBolt);
			
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nWinCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nSuccessiveWinCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nUnitCreateCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nStructureCreateCount);
			
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nEnemyUnitDieCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nGoblinUnitCreateCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nGoldCount);
			Ctrl.theRMS.writeInt(puzzleInfo.getInstance.m_nEnemyCastleDestroyCount);
			
			Ctrl.theRMS.writeBool(DataInfo.getInstance.m_bReivewComplete);
			Ctrl.theRMS.writeInt(DataInfo.getInstance.m_nMultiPlayBonus);

			for (int i = 0; i < 10; i++) {
				Ctrl.theRMS.writeInt(AchievementInfo.getInstance.pAchievement[i].getLevel());
				Ctrl.theRMS.writeBool(AchievementInfo.getInstance.pAchievement[i].IsComplete());
			}

			// Quest flags are indexed [j, i], with the 3 quests for each of 10 entries written one
			// after another.
			for (int i = 0; i < 10; i++) {
				for (int j = 0; j < 3; j++) {
					Ctrl.theRMS.writeBool(puzzleInfo.getInstance.bQuestComplete[j, i]);
				}
			}

			// Only row 0 of stageClearValue is saved, 65 values.
			for (int i = 0; i < 65; i++) {
				Ctrl.theRMS.writeInt(DataInfo.getInstance.stageClearValue[0, i]);
			}

			for (int j = 0; j < 30; j++) {
				Ctrl.theRMS.writeBool(puzzleInfo.getInstance.IsPuzzle(j));
			}

			Ctrl.theRMS.writeInt(nNowMonth);
			Ctrl.theRMS.writeInt(nNowDay);
			Ctrl.theRMS.writeInt(nNowDayWeek);
			
			// strUserName is refreshed from StageInfo first, so the saved name is always the
			// current ID.
			strUserName = StageInfo.getInstance.getMyID();
			Ctrl.theRMS.writeVarString(strUserName);
						
			//trophyInfo
			for(int i = 0 ; i < 9 ; i++)
			{
				Ctrl.theRMS.writeInt(TrophyInfo.getInstance.m_nComplete[i]);
			}
			
			Ctrl.theRMS.writeInt(TrophyInfo.getInstance.m_nMultiGameCount);

			
			Ctrl.theRMS.close();
			return true;
		}
		return false;
	}
	
	public System.Text.StringBuilder getStrHaveSkill()
	{
		System.Text.StringBuilder strHaveSkill = new System.Text.StringBuilder(string.Empty);
			
		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
		
		// Turns the 4 × 10 grid into 40 comma-separated values in row order. The inner index wraps
		// every 10 and moves the row forward, so for example i = 13 reads [1, 3]. No comma follows
		// the last value.
		for (int i = 0; i < 40; i++) {
			strHaveSkill.Append(def.getProtectData(DataInfo.getInstance.haveSkill[nAttackType, nAttackSkillNum]));
			if (i != 39)
				strHaveSkill.Append(",");
			
			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
		
		return strHaveSkill;
	}
	
	public void parseHaveSkill(string strParsor)
	{
		// Reverses getStrHaveSkill. Fewer than 40 fields throws IndexOutOfRangeException, and a
		// non-numeric field throws FormatException from int.Parse, leaving earlier cells already
		// overwritten.
		string[] strRet = strParsor.Split(new char[]{','});

		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
	
		for (int i = 0; i < 40; i++){
			DataInfo.getInstance.haveSkill[nAttackType,nAttackSkillNum] = (int)def.protectData(int.Parse(strRet[i]));
			
			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
	}
	
	public System.Text.StringBuilder getStrAbleNewSkill()
	{
		System.Text.StringBuilder strAbleSkill = new System.Text.StringBuilder(string.Empty);

		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
	
		// Writes each flag as "1" or "0", in the same 40-cell row order as the other grid
		// encoders.
		for (int i = 0; i < 40; i++){
			if (DataInfo.getInstance.ableNewSkill[nAttackType,nAttackSkillNum] == true)
				strAbleSkill.Append("1");
			else
				strAbleSkill.Append("0");
			
			if (i!=39)
				strAbleSkill.Append(",");
			
			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
		
		return strAbleSkill;
	}
	
	public void parseAbleNewSkill(string strParsor)
	{
		string[] strRet = strParsor.Split(new char[]{','});

		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
		
		for (int i = 0; i < 40; i++){
			// Only the exact value 1 sets a flag. Any other number, including 2 or -1, clears it.
			if (int.Parse(strRet[i]) == 1)
				DataInfo.getInstance.ableNewSkill[nAttackType,nAttackSkillNum] = true;
			else
				DataInfo.getInstance.ableNewSkill[nAttackType,nAttackSkillNum] = false;

			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
	}

	public System.Text.StringBuilder getStrUpgreadeSkill()
	{
		System.Text.StringBuilder strUpgrade = new System.Text.StringBuilder(string.Empty);
			
		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
		
		// Upgrade values are written as plain ints, unlike haveSkill, which goes through
		// getProtectData.
		for (int i = 0; i < 40; i++) {
			strUpgrade.Append(DataInfo.getInstance.upgradeSkill[nAttackType, nAttackSkillNum]);
			if (i != 39)
				strUpgrade.Append(",");
			
			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
		
		return	strUpgrade;
	}
	
	public void parseUpgreadeSkill(string strParsor)
	{
		string[] strRet = strParsor.Split(new char[]{','});

		int				nAttackType = 0;
		int				nAttackSkillNum = 0;
	
		for (int i = 0; i < 40; i++){
			DataInfo.getInstance.upgradeSkill[nAttackType,nAttackSkillNum] = int.Parse(strRet[i]);
			
			nAttackSkillNum++;
			if( nAttackSkillNum % 10 == 0)
			{
				nAttackSkillNum = 0;
				nAttackType++;
			}
		}
	}
	
	public System.Text.StringBuilder getStrHaveItem()
	{
		System.Text.StringBuilder strHaveItem = new System.Text.StringBuilder(string.Empty);
		
		// Five item counts are passed through getProtectData and joined with commas.
		for (int i = 0; i < 5; i++) {
			strHaveItem.Append(def.getProtectData(DataInfo.getInstance.m_nHaveItem[i]));
			if (i != 4)
				strHaveItem.Append(",");
		}
		
		return	strHaveItem;
	}
	
	public void parseHaveItem(string strParsor)
	{
		string[] strRet = strParsor.Split(new char[]{','});
	
		for (int i = 0; i < 5; i++){
			DataInfo.getInstance.m_nHaveItem[i] = (int)def.protectData(int.Parse(strRet[i]));
		}
	}

	public System.Text.StringBuilder getStrAchieveCount()
	{
		System.Text.StringBuilder strCount = new System.Text.StringBuilder(string.Empty);
			
		// Ten counters in a fixed order, which parseAchieveCount reads back by position from index
		// 0 to 9.
		strCount.Append(puzzleInfo.getInstance.m_nSuccessiveAttendance).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nThunderBolt).Append(",");
		
		strCount.Append(puzzleInfo.getInstance.m_nWinCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nSuccessiveWinCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nUnitCreateCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nStructureCreateCount).Append(",");
		
		strCount.Append(puzzleInfo.getInstance.m_nEnemyUnitDieCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nGoblinUnitCreateCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nGoldCount).Append(",");
		strCount.Append(puzzleInfo.getInstance.m_nEnemyCastleDestroyCount);

		return	strCount;
	}

	public void parseAchieveCount(string strParsor)
	{
		// Fewer than 10 fields throws IndexOutOfRangeException partway through, leaving the
		// counters before it already changed.
		string[] strRet = strParsor.Split(new char[]{','});
	
		puzzleInfo.getInstance.m_nSuccessiveAttendance = int.Parse(strRet[0]);
		puzzleInfo.getInstance.m_nThunderBolt = int.Parse(strRet[1]);
		puzzleInfo.getInstance.m_nWinCount = int.Parse(strRet[2]);
		puzzleInfo.getInstance.m_nSuccessiveWinCount = int.Parse(strRet[3]);
		puzzleInfo.getInstance.m_nUnitCreateCount = int.Parse(strRet[4]);
		puzzleInfo.getInstance.m_nStructureCreateCount = int.Parse(strRet[5]);
		puzzleInfo.getInstance.m_nEnemyUnitDieCount = int.Parse(strRet[6]);
		puzzleInfo.getInstance.m_nGoblinUnitCreateCount = int.Parse(strRet[7]);
		puzzleInfo.getInstance.m_nGoldCount = int.Parse(strRet[8]);
		puzzleInfo.getInstance.m_nEnemyCastleDestroyCount = int.Parse(strRet[9]);
	}

	public System.Text.StringBuilder getStrAchievement()
	{
		System.Text.StringBuilder strAchieve = new System.Text.StringBuilder(string.Empty);
			
		// Produces 50 fields: 10 achievement levels, 10 completion flags, then 30 quest flags in
		// [j, i] order. Only the very last quest flag has no comma after it.
		for (int i = 0; i < 10; i++) {
			strAchieve.Append(AchievementInfo.getInstance.pAchievement[i].getLevel()).Append(",");
		}
		
		for (int i = 0; i < 10; i++) {
			if (AchievementInfo.getInstance.pAchievement[i].IsComplete() == true)
				strAchieve.Append("1");
			else
				strAchieve.Append("0");
			strAchieve.Append(",");
		}
		
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 3; j++) {
				if (puzzleInfo.getInstance.bQuestComplete[j, i] == true)
					strAchieve.Append("1");
				else
					strAchieve.Append("0");
				
				if (i == 9 && j == 2)
					continue;
				else
					strAchieve.Append(",");
			}
		}

		return	strAchieve;
	}
}
