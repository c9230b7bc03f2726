/*
 * Per-frame state handlers for the options menu, attendance popup, ID entry, mail, and daily-bonus
 * screens, plus callbacks for social logins and rewards, all on the shared MainApp partial class.
 * Each handler switches on the shared nScene: case 0 draws a background and gives focus to a new
 * control, case 1 idles, and any other value is an event that is handled once and then usually set
 * back to 1. Dialogs are shown through LoadQuestion with the text in strRData, and the second
 * argument often matches a case here that reads nParam for the answer. Leaving a screen goes
 * through returnState or callState, usually after dropping cached controls such as ctrlOption and
 * ctrlMainMenu2.
 */
using System;
using UnityEngine;

public partial class MainApp: MainBase
{
	void gameOption()
	{
		switch( nScene	)
		{					
			case 0:
				setBackGroundImage( 32 ,"back" ,false ).draw( 3 , 0 ).setZ( 150 );
				nScene = 1;
				// ctrlOption is built only when null, so a repeated case 0 keeps the existing
				// control; the later cases that call ctrlOption.rePair rely on it existing.
				if(ctrlOption == null){ focusingCtrl(ctrlOption= new CtrlOption()); }
				break;			
			case 3457:
				nScene = 1;
				strRData[ 0 ] 	= def.getString( defText.Type.FACEBOOK_DATA_RECEIVE );	
				PacketSyncInfo.getInstance.m_bSendFbLogin		= false;
				// No case 3456 exists in gameOption.
				LoadQuestion( 670 , 3456 );
				break;			
			case 1: break;
			
			case 810:
				nScene = 1;
				// Each language case writes the same index (0, 1 or 2) to both the saved option
				// and the live Locale, then rePair redraws the menu in the new language.
				OptionInfo.getInstance.setOptionLanguage( 0 );
				Locale.setLocale( 0 );
				ctrlOption.rePair();
				break;
				
			case 820:
				nScene = 1;
				OptionInfo.getInstance.setOptionLanguage( 1 );
				Locale.setLocale( 1 );
				ctrlOption.rePair();
				break;
				
			case 830:
				nScene = 1;
				OptionInfo.getInstance.setOptionLanguage( 2 );
				Locale.setLocale( 2 );
				ctrlOption.rePair();
				break;
			case 3300:
				// Reached from the dialog opened by case 1005, which passes 3300 as its follow-up
				// scene.
				nScene = 1;
				// 데이터 초기화 처리
				// 1. 서버에 데이터 초기화 요청
				// 2. 게임데이터 초기화
				// 3. 로비로 돌아감.
				if( nParam == 0 )		//	컨펌 1 
				{
				}
				else					//	컨펌 2
				{
					// 리셋 데이터 전송.
					RequestAccountReset();
					// 	RMS 초기화
					RMS.delete( def.strCFG );
					RMS.delete( def.strGameData );
					//	게임 데이터 초기화 
					InitGameData();
					returnState();
					// The options control is dropped here so a later return to this screen builds
					// a fresh one in case 0.
					ctrlOption = null;
					OptionInfo.getInstance.init();
					setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );
					callState( 1,true );
					ctrlMainMenu2 = null;
					ReleaseMainData();
				}
				break;

			case 910:
				nScene = 1;
				// Cases 910 to 940 share one body and open the URL_CS page with the player's RID
				// as a query parameter, only on Android.
				if (Application.platform == RuntimePlatform.Android)
				{
					strURLClear();
					strURL.Append( def.getString( defText.Type.URL_CS ) ).Append("?RID=").Append( MainApp.my.RID );
					// The browser rectangle is inset 5% on each side; on a 1280x720 screen it is
					// (64, 36, 1152, 648).
					TStoreInAppManager.Instance.OpenBrowser(strURL.ToString(), new Rect(Screen.width * 0.05f , Screen.height * 0.05f, Screen.width * 0.9f , Screen.height * 0.9f));
				}
				break;

			case 920:
				nScene = 1;
				if (Application.platform == RuntimePlatform.Android)
				{
					strURLClear();
					strURL.Append( def.getString( defText.Type.URL_CS ) ).Append("?RID=").Append( MainApp.my.RID );
					TStoreInAppManager.Instance.OpenBrowser(strURL.ToString(), new Rect(Screen.width * 0.05f , Screen.height * 0.05f, Screen.width * 0.9f , Screen.height * 0.9f));
				}
				break;


			case 930:
				nScene = 1;
				if (Application.platform == RuntimePlatform.Android)
				{
					strURLClear();
					strURL.Append( def.getString( defText.Type.URL_CS ) ).Append("?RID=").Append( MainApp.my.RID );
					TStoreInAppManager.Instance.OpenBrowser(strURL.ToString(), new Rect(Screen.width * 0.05f , Screen.height * 0.05f, Screen.width * 0.9f , Screen.height * 0.9f));
				}
				break;

			case 940:
				nScene = 1;
				if (Application.platform == RuntimePlatform.Android)
				{
					strURLClear();
					strURL.Append( def.getString( defText.Type.URL_CS ) ).Append("?RID=").Append( MainApp.my.RID );
					TStoreInAppManager.Instance.OpenBrowser(strURL.ToString(), new Rect(Screen.width * 0.05f , Screen.height * 0.05f, Screen.width * 0.9f , Screen.height * 0.9f));
				}
				break;

			case 110:			
				nScene = 1;		
				// Cases 110 and 120 differ only in the shop sub-menu index, 2 or 1, which is
				// flagged as changed before state 4 is entered.
				DataInfo.getInstance.setShopSelectSubMenu( 2 );
				DataInfo.getInstance.setShopSubMenuChange( true );		
				setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   				
				callState( 4,true );				
				ctrlOption = null;									
				break;		
				
			case 120:			
				nScene = 1;		
				DataInfo.getInstance.setShopSelectSubMenu( 1 );				
				DataInfo.getInstance.setShopSubMenuChange( true );				
				setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   					
				callState( 4,true );				
				ctrlOption = null;									
				break;
			case 1101:
				nScene = 1;
				// Both cases in each pair, 1101/1102 here and 1001/1002 below, flip the same
				// setting, so either button toggles it and the control then shows the new state.
				OptionInfo.getInstance.ToggleBgm();
				ctrlOption.settingBgmSound();
				break;
	
			case 1102:
				nScene = 1;
				OptionInfo.getInstance.ToggleBgm();
				ctrlOption.settingBgmSound();
				break;
			
			case 1001:
				nScene = 1;
				OptionInfo.getInstance.ToggleEffect();
				ctrlOption.settingEffectSound();
				break;
	
			case 1002:
				nScene = 1;
				OptionInfo.getInstance.ToggleEffect();
				ctrlOption.settingEffectSound();
				break;
	
			case 1003:
				nScene = 1;
				break;
				
			case 1004:
				// 6798 defers the stage start to the next pass through gameOption instead of
				// running it in this one.
				nScene = 6798;
				break;

			case 6798:

				nScene = 1;
				// Starts stage 1 through _startGame, enters state 20, and frees the cached photo
				// and menu controls.
				StageInfo.getInstance.SetNowStage( 1 );
				returnState();
				_startGame(0, 0, true, false);
				setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   	
				callState( 20,true );
				if( imgMyPhoto != null )
				{						
					imgMyPhoto.destroy();
					imgMyPhoto = null;
				}

				ctrlOption = null;
				ctrlMainMenu2 = null;
				break;
					
			case 1005:
				nScene = 1;
				strRData[ 0 ] 	= def.getString( defText.Type.DATA_INITIAL );	
				// Opens the reset confirmation; 3300 is the case that performs the reset once the
				// second answer is given.
				LoadQuestion( 380 , 3300 );
				break;
			
			case 1006:
				nScene = 1;
				// Both counters are stored in protected form and read back with def.getProtectData
				// before summing; for example 4 + 5 = 9 opens the dialog, while 6 + 4 = 10 goes
				// straight to state 21.
				if( def.getProtectData( nCloverCount ) + def.getProtectData( nCloverCount2 ) < 10 )
				{
					if(Locale.isKorea())
					{
						strRData[ 0 ] 	= def.getString( defText.Type.SPADE_NOT_IN_SHOP );		
					}
					else
					{
						strRData[ 0 ] 	= def.getString( defText.Type.SPADE_NOT_IN_SHOP );			
					}
					// 2000 matches the case below, where the first answer (nParam 0) goes to state
					// 4.
					LoadQuestion( 310 , 2000 );		
				}
				else
				{
					setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   	
					callState( 21,true );	
				}
				nScene = 1;
				break;

			case 1007:
				nScene = 1;
				if(Locale.isKorea())
				{
					// Version and build values are appended to a fixed text, and LoadQuestion with
					// 1 returns to the idle case once the dialog closes.
					strRData[ 0 ] 	= "\n\n\n\n\n\n\n\n " + "Version " + VERSION_NAME + ", Build " + VERSION_CODE + "\n" + " " + "Copyright(c)2014 ElroRo,Inc.";

					LoadQuestion( 390 , 1 );
				}
				else
				{
					strRData[ 0 ] 	= "\n                 Homepage\n\n         www.elroro.com\n\n" + "Version " + VERSION_NAME + ", Build " + VERSION_CODE + "\n" + "Copyright(c)2013 ElroRo,Inc.";

					LoadQuestion( 390 , 1 );
				}
				break;
			case 2000:
				// 끝나기
				nScene = 1;
				// Only the first answer leaves the menu; callState gets false here, unlike the
				// other transitions in this method.
				if( nParam == 0 )		//	컨펌 1 
				{
					setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   	
					callState( 4,false );	
				}
				else					//	컨펌 2	
				{
				}

			break;
			
			case 999:				
				nScene = 1;
				// The configuration is saved before leaving for state 2.
				saveConfiguration();
				setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   				
				callState( 2 , true );
				ctrlOption = null;
				break;
			case 10:
				nScene = 1;
				ctrlOption.rePair();
				break;
			
			case 30:
				nScene = 1;
				// Marks the Facebook login as sent before the menu is redrawn; case 3457 clears
				// the same flag.
				PacketSyncInfo.getInstance.m_bSendFbLogin	= true;
				ctrlOption.rePair();
				break;
		}
	}
	
	void gameAttendancePopup()
	{
		switch( nScene	)
		{		
			case 0:
				setBackGroundImage( 32 ,"back" ,false ).draw( 3 , 0 ).setZ( 150 );
				// Unlike gameOption, a new popup control is created each time case 0 runs.
				focusingCtrl( new CtrlIAttendancePopup() );
				nScene = 1;
				break;								
			case 1: break;
			
			case 999:
				nScene = 1;
				// bReferCheck is set before returnState leaves the popup.
				bReferCheck = true;
				returnState();
				break;
		}
	}

	void gameIdChange()
	{
		switch( nScene	)
		{		
			case 0:
				setBackGroundImage( 32 ,"back" ,false ).draw( 3 , 0 ).setZ( 150 );
				focusingCtrl( new CtrlIDInputPopup() );
				nScene = 1;
				break;								
			case 1: break;
				
			case 10:
				nScene = 1;
				break;
				
			case 11:
				nScene = 1;
				// Only the empty-ID branch does anything, showing the ID_NOT_INPUT_ERROR text.
				if( MainApp.getInstance.strIDText != string.Empty )
				{					
				}
				else
				{
					if(Locale.isKorea()) {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );		
					}
					else {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );			
					}
					LoadQuestion( 300 , 1 );		
				}
				break;
			case 12:
				nScene = 1;
				if( imgPopupMyPhoto != null )
				{						
					imgPopupMyPhoto.destroy();
					imgPopupMyPhoto = null;
					// returnState runs only when a popup photo existed; otherwise the scene just
					// returns to idle.
					returnState ();
				}
				break;
				
			case 20:
				nScene = 1;
				// The ID text is cleared only when isKeyboardShow is false, so repeated 20 events
				// while it stays true keep what was typed.
				if( !isKeyboardShow)
				{
					isKeyboardShow = true;
					MainApp.getInstance.strIDText		= string.Empty;
				}
				break;

			case 999:
				nScene = 1;
				if( MainApp.getInstance.strIDText == string.Empty )
				{					
					if(Locale.isKorea()) {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );	
					}
					else {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );		
					}
					
					LoadQuestion( 300 , 1 );
				}
				else
				{
					// The typed text becomes both the stored ID and the user name, and both data
					// files are saved before UpdateName and leaving.
					StageInfo.getInstance.SetMyID( MainApp.getInstance.strIDText );
					MainApp.getInstance.strUserName						= MainApp.getInstance.strIDText;												
													
					MainApp.getInstance.saveGameData();
					MainApp.getInstance.saveConfiguration();
					UpdateName();
		
					returnState();
					// The skill-deck control refreshes its ID text only if one is present.
					if( ctrlSkillDeckNetwork != null ) { ctrlSkillDeckNetwork.UpdateIDText(); }		
				}
				break;
			
			
			case 980:
				nScene = 1;
				returnState();
				break;
		}
	}

	void mailinfo()
	{
		switch( nScene )
		{		
			case 0:
				// CtrlMail.bShow is cleared and a type 1 mail request is sent before the mail
				// control is created.
				nScene = 1;
				setBackGroundImage( 32 ,"back" ,false ).draw( 3 , 0 ).setZ( 150 );
				CtrlMail.bShow = false;
				UpdateReqMail ( 1, 0 );
				focusingCtrl( new CtrlMail() );
				break;								
			case 1: break;		
				
			case 100:
				// Request type 2 carries the mail ID the control selected; type 3 below sends 0.
				UpdateReqMail ( 2, CtrlMail.nSelectedMailID );
				nScene = 1;
				break;				
			
			case 101:
				UpdateReqMail ( 3, 0 );
				nScene = 1;
				break;
			
			case 999:
				nScene = 1;
				returnState();
				break;

		}
	}

	void gameIdInput()
	{
		switch( nScene	)
		{		
			case 0:
				setBackGroundImage( 32 ,"back" ,false ).draw( 3 , 0 ).setZ( 150 );
				focusingCtrl( new CtrlIDInput() );
				nScene = 1;
				break;								
			case 1: break;
				
			case 10:
				nScene = 1;
				break;
				
			case 11:
				nScene = 1;
				if( MainApp.getInstance.strIDText != string.Empty )
				{					
				}
				else
				{
					if(Locale.isKorea()) {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );		
					}
					else {
						strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );			
					}
					LoadQuestion( 300 , 1 );		
				}
				break;
				
			case 12:
				nScene = 1;
				if( imgPopupMyPhoto != null )
				{						
					imgPopupMyPhoto.destroy();
					imgPopupMyPhoto = null;
					returnState ();
				}
				break;
			case 20:
				nScene = 1;
				if( !isKeyboardShow)
				{
					isKeyboardShow = true;
					MainApp.getInstance.strIDText		= string.Empty;
				}
				break;

			case 888:
				nScene = 1;
				if( imgPopupMyPhoto != null )
				{						
					imgPopupMyPhoto.destroy();
					imgPopupMyPhoto = null;
				}
				// Cancel path: the photo is freed and the typed text is cleared so it does not
				// carry over.
				MainApp.getInstance.strIDText		= string.Empty;
				returnState();
				break;

			case 999:
				nScene = 1;
				if( MainApp.getInstance.strIDText == string.Empty )
				{					
					// With nothing typed, an ID already stored in StageInfo is accepted and the
					// same save, server-init and state 2 path runs; only when both are empty is
					// the error shown.
					if(StageInfo.getInstance.getMyID() != string.Empty)
					{
						DataInfo.getInstance.m_bIdInput	= true;
						MainApp.getInstance.saveGameData();
						MainApp.getInstance.saveConfiguration();
						UpdateName();

						DataInfo.getInstance.m_bInitServerData	= true;
						if( DataInfo.getInstance.m_bInitServerData )
						{
							serverInitData();
						}					

						ReleaseMyPhoto();
					
						if( imgPopupMyPhoto != null )
						{						
							imgPopupMyPhoto.destroy();
							imgPopupMyPhoto = null;
						}

						ctrlMainMenu2 = null;

						
						setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   	
				
						callState( 2 , true );
					}
					else
					{
						if(Locale.isKorea()) {
							strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );		
						}
						else {
							strRData[ 0 ] 	= def.getString( defText.Type.ID_NOT_INPUT_ERROR );			
						}
						LoadQuestion( 300 , 1 );
					}
				}
				else
				{
					// A typed ID overrides any stored one before the same save, server-init and
					// cleanup steps as above.
					StageInfo.getInstance.SetMyID( MainApp.getInstance.strIDText );
					MainApp.getInstance.strUserName						= MainApp.getInstance.strIDText;
					DataInfo.getInstance.m_bIdInput	= true;
					
													
					MainApp.getInstance.saveGameData();
					MainApp.getInstance.saveConfiguration();
					UpdateName();
					
					DataInfo.getInstance.m_bInitServerData	= true;
					if( DataInfo.getInstance.m_bInitServerData )
					{
						serverInitData();
					}					
					
					ReleaseMyPhoto();
					
					if( imgPopupMyPhoto != null )
					{						
						imgPopupMyPhoto.destroy();
						imgPopupMyPhoto = null;
					}

					
					ctrlMainMenu2 = null;
					setBackGroundImage( 32 ,"loading_bg" ,false ).draw( 3, 0).setZ( 150 );   	
				
					// State 2 is entered with ctrlMainMenu2 cleared.
					callState( 2 , true );
				}
				break;
		}
	}

	void gameSlotMachine()
	{
		switch( nScene	)
		{		
			case 0:
				// This screen draws no background in case 0, unlike the others here.
				focusingCtrl( new CtrlDayBonus() );
				nScene = 1;
				break;								
			case 1: break;
							
			case 999:
				returnState();
				break;
		}
	}
	
	public void MeTapsResult( string strReturn )
	{
		// The returned text is placed between the two INFO_TAP_COININFO strings and shown with
		// LoadQuestion(460, 1); TapJoyResult builds the same message.
		strRData[0] = def.getString( defText.Type.INFO_TAP_COININFO1 ) + strReturn + def.getString( defText.Type.INFO_TAP_COININFO2 );
		LoadQuestion( 460, 1 );
	}

	public void TapJoyResult( string strReturn )
	{
		strRData[0] = def.getString( defText.Type.INFO_TAP_COININFO1 ) + strReturn + def.getString( defText.Type.INFO_TAP_COININFO2 );
		LoadQuestion( 460, 1 );
	}


	public void GoogleJoinCancel(string strMsg)
	{
		Debug.Log("GoogleJoinCancel strMsg = " + strMsg);

		// The cancel is accepted only while the question scene is 5000; it stores the name and
		// moves nScene to 5001, otherwise it is only logged.
		if (nQScene == 5000)
		{
			PacketSyncInfo.getInstance.setCancelUserName(strMsg);
			nScene = 5001;
		}
		else
		{
			Debug.Log("nQScene Not 5000!!!");
		}
	}

	public void GooglePlusInvited(string strMsg)
	{
		// The invite dialog appears only when neither a network nor a single game control exists,
		// so play is not interrupted.
		if (ctrlNetworkGame == null && ctrlSingleGame == null)
		{
			strRData[ 0 ] = strMsg + def.getString( defText.Type.GOOGLE_PLUS_INVITING );
			strRData2[ 0 ] = def.getString( defText.Type.GOOGLE_PLUS_INVITED );
			
			LoadQuestion( 800 , 801 );
		}
	}

	public void GooglePlusLogin(bool bSuccess)
	{
		
		// The wait indicator is hidden before either outcome is handled.
		ShowWait(false);
		if (bSuccess)
		{

			// Both branches mark the login and save; the first success also records the first
			// Google Plus login.
			if (!DataInfo.getInstance.IsFirstGooglePlus())
			{								
				Debug.Log("setFirstGooglePlus TRUE!!");
				DataInfo.getInstance.setFirstGooglePlus(true);
				DataInfo.getInstance.setGooglePlusLogin(true);
				saveGooglePlusData();
			}
			else
			{
				DataInfo.getInstance.setGooglePlusLogin(true);
				saveGooglePlusData();
			}

			//세팅메뉴 사용중이면
			if (ctrlOption != null)
			{										
				PacketSyncInfo.getInstance.setgpid( TStoreInAppManager.Instance.GP_GetGoogleMyID());
				PacketSyncInfo.getInstance.setgpImgURL( TStoreInAppManager.Instance.GP_GetGoogleMyImgURL());				
				getInstance.UpdateGooglePlusLogin();

				ctrlOption.rePair();
			}
	
			if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 1)
			{
				PacketSyncInfo.getInstance.setgpid( TStoreInAppManager.Instance.GP_GetGoogleMyID());
				PacketSyncInfo.getInstance.setgpImgURL( TStoreInAppManager.Instance.GP_GetGoogleMyImgURL());
				getInstance.UpdateGooglePlusLogin();
			}
			else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 2)
			{
				PacketSyncInfo.getInstance.setgpid( TStoreInAppManager.Instance.GP_GetGoogleMyID());
				PacketSyncInfo.getInstance.setgpImgURL( TStoreInAppManager.Instance.GP_GetGoogleMyImgURL());
				getInstance.UpdateGooglePlusLogin();
			}
			else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 3)
			{
				PacketSyncInfo.getInstance.setgpid( TStoreInAppManager.Instance.GP_GetGoogleMyID());
				PacketSyncInfo.getInstance.setgpImgURL( TStoreInAppManager.Instance.GP_GetGoogleMyImgURL());
				getInstance.UpdateGooglePlusLogin();
			}
			else if (PacketSyncInfo.getInstance.IsGoogleKindLogin() == 4)
			{
				PacketSyncInfo.getInstance.setgpid( TStoreInAppManager.Instance.GP_GetGoogleMyID());
				PacketSyncInfo.getInstance.setgpImgURL( TStoreInAppManager.Instance.GP_GetGoogleMyImgURL());
				getInstance.UpdateGooglePlusLogin();
			}
		}
		else
		{			
			if (PacketSyncInfo.getInstance.IsGoogleKindLogin() != 0)
			{
				// A failed login resets the login kind to 0 and clears m_bSendGpLogin whether or
				// not the options menu is open.
				PacketSyncInfo.getInstance.setGoogleKindLogin(0);
			}

			if (ctrlOption != null)
			{				
				PacketSyncInfo.getInstance.m_bSendGpLogin = false;
				ctrlOption.rePair();
			}
				
			PacketSyncInfo.getInstance.m_bSendGpLogin = false;
		}
	}

	public void GooglePlusLogOut()
	{
		// The logout is saved, and an open options menu is redrawn to match.
		DataInfo.getInstance.setGooglePlusLogin(false);
		saveGooglePlusData();
		if (ctrlOption != null)
		{
			ctrlOption.rePair();
		}
	}


	public void FB_reward()
	{
		int nReward	= 5;

		// IsFBReward makes this a one-time grant; later calls do nothing.
		if(PacketSyncInfo.getInstance.IsFBReward() == false)
		{
			PacketSyncInfo.getInstance.setFBReward( true );				
			my.Purchased	+= nReward;
			DataInfo.getInstance.addCash( nReward );

			// The reward is added to nCloverCount2 in protected form, the same form case 1006
			// reads back with def.getProtectData.
			nCloverCount2 += def.protectData( nReward );

			saveConfiguration();		

			TStoreInAppManager.Instance.showSimpleDialog( def.getString( defText.Type.FB_REWARD ) );
		}
	}
	
	public void TapJoyEarn(int nTapPoint)
	{
		// The earned points raise my.Purchased, go through UpdatePurchased with false, and are
		// added to nCloverCount2 in protected form before the configuration is saved.
		my.Purchased += nTapPoint;
		UpdatePurchased( nTapPoint , false );
		nCloverCount2	+= def.protectData(nTapPoint);
		
		saveConfiguration();
	}

}
