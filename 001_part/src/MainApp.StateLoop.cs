using UnityEngine;

#if !NOHTTP
#endif

public partial class MainApp : MainBase {

	public override void onPaint() {
		OnNextFrame();
		
		if( nScene == 10001 ) {
			nScene	= 1;
			UnityEngine.Application.Quit();
			return;
		}
		
		if(nScene == 7777)
		{
			Debug.Log("case 7777");
			nScene = 1;
			
			_startGame( 0, 1, true, true);
			
			setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);

			if(ctrlItemPopUp != null)
			{
				returnState();
				Debug.Log("ctrlItemPopUp != null");
				ctrlItemPopUp = null;
			}
			callState(24, true);
	
			if(ctrlSkillDeckNetwork != null)
			{
				ctrlSkillDeckNetwork = null;
			}
			
			if(ctrlMainMenu2 != null)
			{
				ctrlMainMenu2 = null;
			}
			
			if(ctrlShop != null)
			{
				ctrlShop = null;
			}
			if(ctrlOption != null)
			{
				ctrlOption = null;
			}
			if(ctrlGameInMenu != null)
			{
				ctrlGameInMenu = null;
			}
			if(ctrlResult != null)
			{
				ctrlResult = null;
			}
			if(ctrlPuzzleQuest != null)
			{
				ctrlPuzzleQuest = null;
			}
			if(ctrlWorldMap != null)
			{
				ctrlWorldMap = null;
			}
			if(ctrlSkillTree != null)
			{
				ctrlSkillTree = null;
			}
			if(ctrlSkillDeck != null)
			{
				ctrlSkillDeck = null;
			}
			
			ReleaseMainData();
			
			if(imgMyPhoto != null)
			{
				imgMyPhoto.destroy();
				imgMyPhoto = null;
			}
		}
		switch( nPopupState ) {
		case 0:

			switch( nScene ) {
			case 20053:
				nScene = 1;
				Graphics2D.setColor(0);
				Graphics2D.fillRect( 4.0f, 0, GameManager.ASW, GameManager.ASH );
				strRData[0] = def.getString(defText.Type.VIDEO_NOT_AD);
				LoadQuestion(460, 1);
				break;
			case 20054:
				nScene = 1;
				Graphics2D.setColor(0);
				Graphics2D.fillRect( 4.0f, 0, GameManager.ASW, GameManager.ASH );
				strRData[0] = def.getString(defText.Type.SHOW_VIDEO_NO_CHECK);
				LoadQuestion(850, 4967);
				break;
			case 4967:
				nScene = 1;
				if( nParam == 0 )
				{
					closePopup();
				}else if( nParam == 1 )
				{
					if(  getInstance.m_bVideoShow == false )
					{
						getInstance.m_bVideoShow = true;
						ShowWait(true);
						TStoreInAppManager.Instance.SaveViewFullAd(2);
					}
					closePopup();
				}
				break;
			case 20055:
				nScene = 1;
				Graphics2D.setColor(0);
				Graphics2D.fillRect( 4.0f, 0, GameManager.ASW, GameManager.ASH );
				strRData[0] = def.getString(defText.Type.AD_VIDEO_REWARD);
				LoadQuestion(460, 1);
				break;
				
			case 10000:
				nScene = 1;
				if( nParam == 0 ) {
					UnityEngine.Application.Quit();
				} else if( nParam == 1 ) {
					closePopup();
				
					setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
					callState(1,true);
					nScene = 0;
					ReleaseMainData();
					ctrlMainMenu2 = null;
					ctrlSingleGame = null;
					ctrlNetworkGame = null;
					ctrlShop = null;
					ctrlOption = null;
					ctrlGameInMenu = null;
					ctrlResult = null;
					ctrlPuzzleQuest = null;
					ctrlWorldMap = null;
					ctrlSkillTree = null;
					ctrlSkillDeck = null;
					ctrlItemPopUp = null;	
	
					ctrlSkillDeckNetwork = null;
				}
				return;
				
			case 10001 :
				nScene = 1; 
				Debug.Log("10001 call!!");
				UnityEngine.Application.Quit();
				
				return;

			case 4557:
				nScene = 1;
				strRData2[0] = def.getString(defText.Type.NEW_VERSION_DOWN_SUBJECT);
				strRData[0] = def.getString(defText.Type.NEW_VERSION_DOWN);
				LoadQuestion(680, 4556);
				break;
			case 4556:
				nScene = 1;
				TStoreInAppManager.Instance.UpdateGame();
				break;
			case 3557:
				nScene = 1;
				strRData2[0] = DataInfo.getInstance.strErrSubject.ToString();
				strRData[0] = DataInfo.getInstance.strErrMsg.ToString();
				LoadQuestion(680, 3556);
				break;
			case 3556:
				nScene = 1;
				UnityEngine.Application.Quit();
				return;
			case 3657:
				strRData[0] = def.getString(defText.Type.FACEBOOK_DATA_RECEIVE);
				PacketSyncInfo.getInstance.m_bSendGpLogin = false;
				LoadQuestion(670, 3656);
				break;
				
				
			case 5002:
				nScene = 1;
				strRData2[0] = def.getString(defText.Type.GOOGLE_PLUS_INVITED);				
				strRData[0] = "       " + PacketSyncInfo.getInstance.getCancelUseraName() + "\n" + def.getString(defText.Type.GOOGLE_PLUS_INVITATION_DECLINED);
				LoadQuestion(810, 1);
				break;
			case 801:
				nScene = 1;
				Debug.Log("801 nParam = "+nParam);
				if( nParam == 0 )
				{
					TStoreInAppManager.Instance.GP_InvitedNO();
					closePopup();
				}else if( nParam == 1 )
				{
					TStoreInAppManager.Instance.GP_InvitedYES();
					closePopup();
					ShowWait(true);
				}
				break;
				
			case 3656:
				nScene = 1;
				if( nParam == 0 )
				{
					closePopup();
					TStoreInAppManager.Instance.GP_Logout();
					Debug.Log("3656 nParam = "+nParam);
					
				}else if( nParam == 1 )
				{
					GPReceiveLogin();
					Debug.Log("3656 nParam = "+nParam);
					//구글 플러스 로그인 요청
					closePopup();
				}
				break;
				
			case 3456:
				nScene = 1;
				if( nParam == 0 )
				{
					closePopup();
					
					TStoreInAppManager.Instance.FB_Logout();
					PacketSyncInfo.getInstance.setChnageFB(true);
				}else if( nParam == 1 )
				{
					FBReceiveLogin();
					closePopup();
				}
				break;

			case 410:
				nScene = 1;
				return;

			case 5678:
				nScene = 1;
				returnState();
				ctrlResult = null;
				DataInfo.strFontNameClear();
				DataInfo.strFontNameBuilder.Append("    [").Append(StageInfo.getInstance.getOtherID()).Append("]")
				           						   .Append(def.getString(defText.Type.REMATCH_RECEIVE))
				                                   .Append("(").Append(def.getString(defText.Type.REMATCH_RECEIVE_COUNT));
				strRData[0] = DataInfo.strFontNameBuilder.ToString();
				LoadQuestion(330, 4567);
				return;
			case 4567:
				nScene = 1;
				if(nParam == 0)
				{
				
					nScene = 1000;
				}
				else if( nParam == 1 )
				{
					ctrlResult = null;
					ctrlNetworkGame.ReStartGame();
					ctrlNetworkGame.ReGameSend();
					
				}
				return;
			case 77788:
				nScene = 1;
				if( ctrlNetworkGame != null)
				{
					_startGame( 0, 1, true, true );
					ctrlNetworkGame.ReAiMode();
				}
				
				break;
			case 131:
				nScene = 1;
		
				saveGameData();
				
				if( !PacketSyncInfo.getInstance.IsPopUpShow() ) {
					PacketSyncInfo.getInstance.setPopUpShow( true );

					int iAi = 0; 
					
					if( OptionInfo.getInstance.getBetting() == 0 )
					{
						iAi = UnityEngine.Random.Range((getInstance.getMyLevel(false)-1)*10 +1, (getInstance.getMyLevel(false)-1)*10 + 10);	
					}else if( OptionInfo.getInstance.getBetting() == 500 ) {
						iAi = UnityEngine.Random.Range(30, 60);	
					} else if( OptionInfo.getInstance.getBetting() == 2000 ) {
						iAi = UnityEngine.Random.Range(50, 80);	
					} else {
						iAi = UnityEngine.Random.Range(70, 100);
					}
					
					if( iAi == 100 )	iAi = 99;
					
					PacketSyncInfo.getInstance.setAiIndex( iAi );
					
					MainJob.Enqueue( JOB.FIND_MATCH );
					
					strRData[0] = string.Empty;
					nFMTimes = 0;
					
					strRData2[0] = def.getString(defText.Type.GAME_ADS_TIP);
					LoadQuestion( 5000, 1 );

					Debug.Log("Google Make Room setPopupshow FALSE");
				} else {
					Debug.Log("Network TOUCH REJECK setPopupshow TRUE"); 
				}
				return;
			case 133:
				nScene = 1;
				strRData[0] = def.getString(defText.Type.GOOGLE_PLUS_INVITED_NO_ROOM);
				LoadQuestion( 820, 1 );
				break;
			case 132:
				nScene = 1;
				saveGameData();
				if( !PacketSyncInfo.getInstance.IsPopUpShow() ) {
					EnterLobby();
					PacketSyncInfo.getInstance.setPopUpShow( true );
					
					int iAi = 0;
					
					if( OptionInfo.getInstance.getBetting() == 0 )
					{
						iAi = UnityEngine.Random.Range((getInstance.getMyLevel(false)-1)*10 +1, (getInstance.getMyLevel(false)-1)*10 + 10);	
					}else if( OptionInfo.getInstance.getBetting() == 500 ) {
						iAi = UnityEngine.Random.Range(30, 60);	
					} else if( OptionInfo.getInstance.getBetting() == 2000 ) {
						iAi = UnityEngine.Random.Range(50, 80);	
					} else {
						iAi = UnityEngine.Random.Range(70, 100);
					}
					
					if( iAi == 100 )	iAi = 99;
					
					PacketSyncInfo.getInstance.setAiIndex( iAi );
					
					MainJob.Enqueue( JOB.FIND_MATCH );
					
					strRData[0] = string.Empty;
					nFMTimes = 0;
					
					strRData2[0] = def.getString(defText.Type.GAME_ADS_TIP);
					LoadQuestion( 5000, 1 );

					Debug.Log("Google Join Room setPopupshow FALSE");
				} else {
					Debug.Log("Network TOUCH REJECK setPopupshow TRUE"); 
				}
				return;
				
				
			}
			
			switch( nGameState ) {
			case 60:
				mailinfo();
				break;
			case 9362:
				gameAgree();
				break;
			case 9:
				gameInResult();
				break;
			case 8:
				gameInMenu();
				break;
			case 24:
				gameNetwork();	
				break;
			case 20:
				gameSingle();
				break;
			case 7:
				gameLoading();
				break;

			case 978:
				gameLogo();
				break;
			case 1:
				gameTitle();
				break;
			case 2:
				gameMainMenu();
				break;
			case 3:
				gameOption();
				break;
			case 4:
				gameShop();
				break;
			case 21:
				gameIdInput();
				break;
			case 59:
				gameIdChange();
				break;
			case 62:
				gameGooglePopup();
				break;
			case 61:
				gameAttendancePopup();
				break;
			case 23:
				gameSlotMachine();
				break;
			case 6:
				gameResult();
				break;
			case 52:
				gamePuzzle_quest();
				break;
			case 51:
				gameSkillDeckNetwork();
				break;
			case 53:
				gameSkillTree();
				break;
			case 58:
				gameItemChange();
				break;
			case 55:
				gameWorldMap();
				break;
			case 56:
				gameSkillDeck();
				break;
			case 10:
				gameCharacterSelect();
				break;	
			}
			break;
		case 4096:
			SystemQWindow();
			break;
		}


		
		if( focusedCtrl != null ) {
			focusedCtrl.onPaint();
		}
		
	}
	
	public override void onGUI() {
		if( focusedCtrl != null ) {
			focusedCtrl.onGUI();
		}
	}



	public void InitBackGroundImage()
	{
		if( imgGameBG != null ) {
			imgGameBG.destroy();
			imgGameBG = null;
		}
	}
	
	public Image2D setBackGroundImage(int nAtlas, string strImg, bool bInsert = true) {
		if( imgGameBG != null ) {
			imgGameBG.destroy();
			imgGameBG	= null;
		}

		if( imgGameBG == null ) {
			imgGameBG	= new Image2D(nAtlas, strImg, bInsert);
		} else {
			imgGameBG.setTexture(nAtlas, strImg);
		}
	
		imgGameBG.setScale(1.01f, 1.0f, 1.0f);
		
		return imgGameBG;
	}



	private long readLocalTime() {
		long	t = def.getSystemTime();
		
		if (Ctrl.theRMS.open("_lt", false)) {
			t = Ctrl.theRMS.readLong();
			Ctrl.theRMS.close();
		}
		
		return t;
	}
	
	private long writeLocalTime() {
		long	t = def.getSystemTime();
	
		if (Ctrl.theRMS.open("_lt", true)) {
			Ctrl.theRMS.writeLong(t);
			Ctrl.theRMS.close();
		}
		return t;
	}
	
	private void writeLocalTime(long t) {
		if (Ctrl.theRMS.open("_lt", true)) {
			Ctrl.theRMS.writeLong(t);
			Ctrl.theRMS.close();
		}
	}

	

	private int cloverTimeManager() {		
		return 0;
	}

	
	private void _saveTime() {
		if (def.getProtectData(nCloverCount) == 4) 
			savedTime = writeLocalTime();
	}
	
	private void _startGame(int nMana, int nClover, bool bFree, bool bNetwork = false) {
		bool	bSave = false;
		
		if (nMana > 0)           { 
			nElroroCount -= def.protectData(nMana);
			bSave = true;
		}

		if( nClover > 0 )
		{
			long nCloverCountCheck = def.protectData(nCloverCount);

			if( DataInfo.getInstance.IsAiMode() ) {
				if(nCloverCountCheck > 0)
				{
					nCloverCount -= def.protectData( nClover );
				}else{
					nCloverCount2 -= def.protectData( nClover );
				}
			} else {
				if( nCloverCountCheck > 0 )
				{
					nCloverCount -= def.protectData( nClover );
					if(bNetwork == false)
					{
						UseTurn(JOB.START_GAME, 1 );
					}
				}else{
					nCloverCount2 -= def.protectData( nClover );
				}
			}
			_saveTime();
			bSave = true;
		}
		
		if (bSave)
			saveConfiguration();

	}
	public void ReleaseMainData()
	{
		if(imgMyPhoto != null)
		{
			imgMyPhoto.destroy();
			imgMyPhoto = null;
		}
	}

	private void gameAgree() 
	{
		switch( nScene ) 
		{
		case 0:
			focusingCtrl( new CtrlAgree() );
			setBackGroundImage(22, "agree", true).draw(3.0f, 0).setZ(150);
			nScene++;
			break;
		case 1:
			break;
		case 73562:
			strRData[0] = def.getString(defText.Type.INFO_AGREE);
			LoadQuestion( 430, 1 );
			break;
		case 100:
			Ctrl.theMainApp.bAgree = true;
			Ctrl.theMainApp.saveGameData2();
			unfocusingCtrl();
			nGameState = 1;
			break;
		}
	}
	
	private void gameLoading() {
		switch( nScene ) {
		case 0:
			
			setBackGroundImage(1, "intro_BG_1", true).draw(3.0f, 0).setZ(150);
			
			nScene = 1;
			
			introclipimg = new Image2D(1,"intro_0", true);
			nClipCount = (int)introclipimg.getHeight();
			Ctrl.theSoundMgr.playBG(0);
			break;
		case 1:
			Graphics2D.drawCacheImage(1,"intro_1", 770.0f,390.0f);
			introclipimg.setClipping( 0, 0, (int)introclipimg.getWidth(), (int)(introclipimg.getHeight()-nClipCount) );
			introclipimg.draw( 770.0f, 390.0f );
			if( nClipCount >= 0 ) nClipCount-= 2;
			if( nClipCount < 0 ) {
				nClipCount	= 0;
				nScene		= 2;
			}
			break;
		case 2:
			Graphics2D.release();
			introclipimg.destroy();
			nGameState = 2;
			break;
		default:
			break;
		}
	}



	private void gameLogo() {
		switch( nScene ) {
		case 0:
			nScene = 1;
			setBackGroundImage(22, "Default", true).draw(3.0f, 0).setZ(150);
			break;
		case 1:
			nScene = 1;
			
			float logoWaitTime = 0f;
			logoWaitTime = UnityEngine.Time.deltaTime;
			PacketSyncInfo.getInstance.AddLogoTime(logoWaitTime);
			
			if( PacketSyncInfo.getInstance.getLogoTime() >= PacketSyncInfo.getInstance.getLogoLimitTime() ) {
				
				PacketSyncInfo.getInstance.InitLogoTime();
				loadGameData2();
			
				// 한국 이용약관
				if( Locale.isKorea() && bAgree == false ) nGameState = 9362;
				else nGameState = 1;
			}
			break;
		}
	}
	
	
	public void CallWeb(string strUrl, int x, int y, int w, int h)
	{
		if( webView == null ) {
			webView = new WebView();
		}
	
		webView.openURL(strUrl, x, y, w, h);
	}
	
	public void CallWeb(string strUrl)
	{
		CallWeb(strUrl, 72, 85, (GameManager.ASW-144), (GameManager.ASH-(40+40+20)));
	}
	
	public void CloseWebview()
	{
		if( webView != null ) {
			webView.destroy();
		}	
			
		webView = null;
	}
	
	private void gameTitle() {
		switch( nScene ) {
		case 0:
			setBackGroundImage(1, "title", false).draw(3.0f, 0).setZ(150);
			
			DataInfo.getInstance.setTitleMove(true);
			Debug.Log ("gameTitle loadGameData call!!");
			loadGameData();
		
			loadAttendanceData();
		
			OnStart();
			Debug.Log ("AdVideoShowCheck Call !!");
			
			TStoreInAppManager.Instance.AdVideoShowCheck();
			
			nScene = 1;

			break;
		case 1:
			if( bAttendance == true )
			{
				nScene = 2;
			}
			else
			{
				nScene = 1;
			}
			break;
		case 2:
			nScene = 1;
			break;
		default:
			break;
		}
	}
	
	private void gameCharacterSelect() {



	}
	public void gameOtherDisconnect( bool bGameStart )
	{
		nScene = 1;
		if( ctrlNetworkGame != null &&
			ctrlNetworkGame.stage != null )
		{
			ctrlNetworkGame.stage.pause();
			
			if( nGameState != 9 &&
			    nGameState != 8 )
			{
				ctrlNetworkGame.DestroyMMR();
			}
			
			ctrlNetworkGame.stage.destroyMobAll();
			ctrlNetworkGame.stage.destroyEffectAll();
			for( int i=0; i<10; i++ )
		    {
				if( ctrlNetworkGame.stage.ai.skill[i] != null &&
					ctrlNetworkGame.stage.ai.skill[i].mmr != null )
				{
				
					ctrlNetworkGame.stage.ai.skill[i].destroy();
					ctrlNetworkGame.stage.ai.skill[i].mmr = null;
				}
			}
			
			if( ctrlNetworkGame.pSelectLaneInfo != null ) {
				int iRate = 0;
				if( OptionInfo.getInstance.getBetting() == 0 ) {
					iRate = 100;
				} else {
					iRate = OptionInfo.getInstance.getBetting() * 2;
				}
				
				DataInfo.getInstance.addElroro( ctrlNetworkGame.pSelectLaneInfo.price + iRate );
				ctrlNetworkGame.pSelectLaneInfo.price = 0;
			}
			
			getInstance.saveGameData();
			getInstance.saveConfiguration();
			getInstance.UpdateNetQuestInfo();
			
			if( ctrlNetworkGame.mmr != null ) {
				ctrlNetworkGame.mmr.destroy();
				ctrlNetworkGame.mmr = null;
			}
			
			ctrlNetworkGame.stage.opponentState = 0;
			ctrlNetworkGame.stage.playerState = 0;
		}
		
		if( bGameStart ) { // 게임 옵션이건 결과화면이건 강종 한거.
			if( nPopupState == 4096 ) {
				nScene = 3999;
			} else {
				switch( nGameState ) {
				case 9:
					nScene = 888;
					break;
				case 8:
					nScene = 888;
					break;
				case 24:
					nScene = 888;
					break;
				}
			}
		} else { // 팝업이건 결과화면이건 결과화면상태에서 강종한거
			nScene = 1;
			if( nPopupState == 4096 ) {
				nScene = 8989;
			} else {
				switch( nGameState ) {
				case 9:
					nScene = 1999;
					break;
				case 8:
					nScene = 1999;
					break;
				case 24:
					nScene = 2999;
					break;
				}
			}
		}
	}
	
	private void gameNetwork() 
	{	switch( nScene ) {
		case 0:
			nScene = 1;
			
			if( focusedCtrl == null ) {
				ctrlNetworkGame = null;
				focusingCtrl( ctrlNetworkGame = new CtrlNetworkGame() );
			}
			
			break;
		case 1:
			break;
		
		case 10:
			nScene = 1;
			break;
		case 20:
			nScene = 1;
			break;
		case 30:
			nScene = 1;
			break;
		case 700:
			Debug.Log("700 call!!");
			nScene = 1;
			if( ctrlNetworkGame != null )
			{
				ctrlNetworkGame.clearEffectAll();
			}
			callState(9, false);
			break;
		case 2010:
			nScene = 1;
			break;
		case 77788:
			nScene = 1;
			
			_startGame( 0, 1, true, true );
			
			if( ctrlNetworkGame != null)
			{
				ctrlNetworkGame.ReAiMode();
			}
			
			break;

		case 2999:
			nScene = 1;
			
			if( ctrlNetworkGame != null ) ctrlNetworkGame.clearEffectAll();

			strRData[ 0 ] = def.getString(defText.Type.OTHER_DISCONNECT);
			LoadQuestion( 350, 6000 );
			
			break;
		case 888:
			nScene = 1;
			
			if( ctrlNetworkGame != null ) {
				ctrlNetworkGame.clearEffectAll();
				ctrlNetworkGame.m_bGameInDisconnect = true;
				ctrlNetworkGame.m_bMyWin = true;
				
				if( ctrlNetworkGame.stage != null ) {
					ctrlNetworkGame.stage.pause();
					ctrlNetworkGame.stage.destroyMobAll();
					ctrlNetworkGame.stage.destroyEffectAll();
					ctrlNetworkGame.stage.StoneListDestroy();
					
					ctrlNetworkGame.stage.opponentState = 0;
					ctrlNetworkGame.stage.playerState = 0;
					
					if( ctrlNetworkGame.mmr != null ) {
						ctrlNetworkGame.mmr.destroy();
						ctrlNetworkGame.mmr = null;
					}
				}
			}
			callState(9, false);
			
			break;
			
		case 8888:
			nScene = 1;
			
			if( ctrlNetworkGame != null ) {
				ctrlNetworkGame.OnResultPausePopup();
			}

			break;

		case 1001:
			nScene = 1;
			if( nParam == 0 ) {

			} else {
				if( CtrlNetworkGame.p1 != null ) {
					RoomLeave();
				} else {
					RoomStartPrevLeave();
				}
				
				if( imgMyPhoto != null ) {
					imgMyPhoto.destroy();
					imgMyPhoto = null;
				}
				if( imgOtherPhoto != null ) {
					imgOtherPhoto.destroy();
					imgOtherPhoto = null;
				}
				ctrlNetworkGame = null;
			}
			break;
				
		case 999:
			nScene = 1;
			
			strRData[0] = def.getString(defText.Type.GAME_DROP);
			LoadQuestion( 510, 1001 );
			break;
		case 6000:
			nScene = 1;
			if( CtrlNetworkGame.p1 != null ) {
				RoomLeave();
			} else {
				RoomStartPrevLeave();
			}
			
			if( imgMyPhoto != null ) {
				imgMyPhoto.destroy();
				imgMyPhoto = null;
			}
			if( imgOtherPhoto != null ) {
				imgOtherPhoto.destroy();
				imgOtherPhoto = null;
			}
			ctrlResult = null;
			ctrlNetworkGame = null;
			break;
		}
	}
	
	public void SleepLeave()
	{
		if( ctrlNetworkGame != null ) {
			nScene = 1;
			RoomDisconnectLeave();
		} else {
			EnterLobby();
		}		
	}
	
	public void RoomDisconnectLeave(bool bQuitMessage = true)
	{
		nScene = 1;
		
		if (nPopupState == 4096)	closePopup();
		else {
			switch( nGameState ) {
			case 9:
				returnState();
				ctrlResult = null;
				break;
			case 8:
				returnState();
				ctrlGameInMenu = null;
				break;	
			case 24:
				break;
			}
		}
		
		if( ctrlNetworkGame != null ) {
			if( bQuitMessage ) {
				ctrlNetworkGame.QuitGame();
			}
			ctrlNetworkGame.kikoGameResult( System.Convert.ToInt32(StageInfo.getInstance.getOtherPID()) );	
			ctrlNetworkGame.clearEffectAll();
		}
		
		CtrlNetworkGame.p1 = null;
		CtrlNetworkGame.p2 = null;
		
		if( imgMyPhoto != null ) {
			imgMyPhoto.destroy();
			imgMyPhoto = null;
		}
		if( imgOtherPhoto != null ) {
			imgOtherPhoto.destroy();
			imgOtherPhoto = null;
		}
		
		setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
		callState(51,true);
		
		ctrlNetworkGame = null;
		EnterLobby();
	}
	
	private void RoomStartPrevLeave() {
		returnState();
		
		MainJob.Enqueue( JOB.HANDSHAKE );
		
		CtrlNetworkGame.p1 = null;
		CtrlNetworkGame.p2 = null;
		
		if( ctrlNetworkGame != null ) {
			ctrlNetworkGame.clearEffectAll();
			if(ctrlNetworkGame.stage != null ) {
				ctrlNetworkGame.stage.destroyMobAll();
				ctrlNetworkGame.stage.destroyEffectAll();
				for( int i=0; i<10; i++ )
			    {
					if( ctrlNetworkGame.stage.ai.skill[i] != null &&
						ctrlNetworkGame.stage.ai.skill[i].mmr != null )
					{
					
						ctrlNetworkGame.stage.ai.skill[i].destroy();
						ctrlNetworkGame.stage.ai.skill[i].mmr = null;
					}
				}
			}
		}
		
		setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
		CtrlNetworkGame.m_bGameStart = false;
		callState(51, true);
		ctrlNetworkGame = null;
	}
	
	private void ResultPopupMainMove() {
		if( ctrlNetworkGame.m_bMyWin == false && DataInfo.getInstance.IsAiMode() == false ) {
			
			ctrlNetworkGame.kikoGameResult( PacketSyncInfo.getInstance.getWinID() );	
			
		}
		ctrlNetworkGame.QuitGame();
		returnState();
		
		MainJob.Enqueue( JOB.HANDSHAKE );
		
		CtrlNetworkGame.p1 = null;
		CtrlNetworkGame.p2 = null;
		
		if( ctrlNetworkGame != null ) {
			ctrlNetworkGame.clearEffectAll();
		}
		
		
		setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);

		callState(51, true);
		ctrlNetworkGame = null;
	}
	
	private void RoomLeave() {

		if( DataInfo.getInstance.IsAiMode() == true ) {
			ctrlNetworkGame.kikoGameResult2( System.Convert.ToInt32(StageInfo.getInstance.getOtherPID()) );	
		} else {
			ctrlNetworkGame.kikoGameResult2( my.RID );	
		}
		ctrlNetworkGame.QuitGame();
		returnState();
		
		MainJob.Enqueue( JOB.HANDSHAKE );
		
		CtrlNetworkGame.p1 = null;
		CtrlNetworkGame.p2 = null;
		
		if( ctrlNetworkGame != null ) {
			ctrlNetworkGame.clearEffectAll();
		}
		
		setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
		CtrlNetworkGame.m_bGameStart = false;
		callState(51,true);
		ctrlNetworkGame = null;
	}
	
	private void gameSingle() {
		switch( nScene ) {
		case 0:
			nScene = 1;
			
			if( focusedCtrl == null ) {
				ctrlSingleGame = null;
				focusingCtrl( ctrlSingleGame = new CtrlSingleGame() );
			}
			
			break;
		case 1:
			break;
		case 999:
			nScene = 1;
			if( ctrlSingleGame != null && ctrlSingleGame.stage != null ) {
				ctrlSingleGame.stage.pause();
			}
			
			strRData[0] = def.getString(defText.Type.GAME_DROP);
			LoadQuestion( 510, 1001 );
			break;
		case 777:
			nScene = 1;
			getInstance.setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
			getInstance.callState(55, true);
			ctrlSingleGame = null;
			break;
		case 444:
			nScene = 1;
			getInstance.setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
			getInstance.callState(55, true);
			ctrlSingleGame = null;
			break;
		case 1001:
			nScene = 1;
			if( nParam == 0 ) {
				if( ctrlSingleGame != null && ctrlSingleGame.stage != null ) {
					ctrlSingleGame.stage.resume();
				}
			} else {
				setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
				returnState();
				ctrlSingleGame = null;
			}
			break;

		default:
			break;
		}
	}
	
	public void SleepCheck() {
		if( net.isConnected() == false ) {
			MainJob.Enqueue( JOB.IDLE_1SEC );
			MainJob.Enqueue( JOB.CONNECT_FAIL );
		} else if( ctrlNetworkGame != null ) {
			nScene = 1;
			RoomDisconnectLeave();
			EnterLobby();
		} else {
			EnterLobby();
		}
			
		nScene = 1;
		nNextScene = 1;
	}
	
	public void EnterLobby() {
		net.EnterRoom( 0, null ); // 방을 빠져나간다
		nFMTimes = 0;
	}
}
