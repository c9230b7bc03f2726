/*
 * Builds and runs the options screen: sound toggles, language choice, Facebook and Google login
 * buttons, an ad-viewing checkbox, refill and bug-report buttons, and a top bar with two counts.
 * prepare clears the pending login flags and calls create2, which makes the images, labels and
 * child buttons, each button carrying a CtrlNotify with a numeric id; rePair tears it all down
 * with delete2 and builds it again. onPaint runs each frame: it draws the panels, polls the
 * Facebook state, advances the login timeout and the score-list fetch, then hands nNotificationID
 * to procBtnNotification, which acts on it or forwards it to MainApp as the next scene.
 * OptionInfo, PacketSyncInfo and TStoreInAppManager hold the state shared with the rest of the
 * game.
 */
using UnityEngine;
using System;

public class CtrlOption : CtrlScene
{
	static public bool rebuild = false;
	
	
	public int[]			nResetPopUpTextXpos = { 348,554};
	public int[]			nResetPopUpTextYpos = { 268,268};
	
	/// <summary>
	/// Frames counted while a Facebook login waits in onPaint; at 100 the wait is abandoned and the
	/// count is held at 100.
	/// </summary>
	public int				m_nPopupCount;
	
	/// <summary>
	/// Shared anchor table: slot 0 is the BGM toggle (110,100), slot 1 the effect toggle (310,100),
	/// slot 3 the back button, 4 the language panel, 6 the login buttons, 7 the login box and lower
	/// panel, 8 the Google login row when signed out.
	/// </summary>
	int[]			nOptionXpos = { 110, 310, 300,950,30, 470, 750, 600,700 };
	int[]			nOptionYpos = { 100, 100, 376, 18,360, 30, 150,  70, 150 };
	
	private int nPopupXpos;
	private	int nPopupYpos = 42;
	
	/// <summary>
	/// Where the on/off indicator is drawn each frame: index 0 for BGM, index 1 for effect sound.
	/// </summary>
	int[] nOnOffXpos = { 116, 316 };
	int[] nOnOffYpos = { 274, 274 };
	
	private int[] nBottomBtnXpos = { 40, 176, 312, 448 };
	private int[] nBottomBtnYpos = { 520, 520, 520, 520 };
	private int[] nLanguageBtnXpos = { 40, 216, 392 };
	private int[] nLanguageBtnYpos = { 420, 420, 420 };
	
	/// <summary>
	/// Slots 0/1 hold the BGM on/off pair, 2/3 the effect on/off pair and 5 the back button; only
	/// one button of each pair sits on screen, the other is parked at (-1000,-1000).
	/// </summary>
	public	CtrlButton[]			button = new CtrlButton[7];
	
	
	public Image2D					topbar;
	public MSFont					pCashText;
	public MSFont					pElroroText;
	
	public CtrlButton[]				 languageBtn = new CtrlButton[3];
	public Image2D []				 button_on = new Image2D[2];
	public Image2D []				 button_off = new Image2D[2];
	public Image2D					imgGameRating;
	
	public bool bFbLogin;
	public bool bGooglePlusLogin;
	
	public string fb_id;
	/// <summary>
	/// Score-list JSON returned by the Facebook fetch; an empty result stops facebookLoading at
	/// step -2.
	/// </summary>
	private string fb_jsonData = string.Empty;
	
	private bool bFirstCheck ;
	
	public Image2D					option_language;
	public Image2D					login_box;
	
	public Image2D					option_bg;
	
	public MSFont pLanguageText;
	public MSFont pADText;
	public MSFont pAccountDataText;
	public CtrlButton btnAd;
	public Image2D imgAdCheck;
	
	private MSFont pVersionInfo;
	private MSFont pCopyRight;
	private MSFont pMyPID;
	private MSFont s;
	
	/// <summary>
	/// Moves the visible BGM button to match the stored setting: with BGM on, button[1] is parked
	/// at (-1000,-1000) and button[0] placed at (110,100); with it off the two swap. It needs
	/// create2 to have filled both slots.
	/// </summary>
	public	void					settingBgmSound()
	{
		int i = 0;
		
		if(OptionInfo.getInstance.IsBgmOn())
		{
			button[i+1].setPos(-1000, -1000);
			button[i].setPos(nOptionXpos[i], nOptionYpos[i]);
		}
		else
		{
			button[i].setPos(-1000, -1000);
			button[i+1].setPos(nOptionXpos[i], nOptionYpos[i]);
		}
	}
	/// <summary>
	/// Same swap for the effect pair, slots 2 and 3, which take anchor slot 1 (310,100), not slot
	/// 2.
	/// </summary>
	public	void					settingEffectSound()
	{
		int i = 2;
		
		if(OptionInfo.getInstance.IsEffectOn())
		{
			button[i+1].setPos(-1000, -1000);
			button[i].setPos(nOptionXpos[1], nOptionYpos[1]);
		}
		else
		{
			button[i].setPos(-1000, -1000);
			button[i+1].setPos(nOptionXpos[1], nOptionYpos[1]);
		}
	}
	
	/// <summary>
	/// Order matters here: the language option is resolved from the locale before anything reads
	/// it, languageBtn must be filled before addLanguageBtn, and addFacebookBtn must run before the
	/// bFbLogin check near the end because it sets that flag from the live login state.
	/// </summary>
	public void 			create2()
	{
		// 설정
		
		bFbLogin = false;
		bGooglePlusLogin = false;
		m_nPopupCount = 0;
		
		option_language = new Image2D ((int)Image2D.IMG_SCORENUMBER, "back_language", false);
		login_box = new Image2D ((int)Image2D.IMG_SCORENUMBER, "back_login", false);
		
		
		// Labels are made only when their field is null; release and delete2 null them so a
		// rebuild creates fresh ones.
		if(pLanguageText == null)
		{
			pLanguageText = new MSFont(def.getString(defText.Type.LANGUAGE_INFO));
			pLanguageText.setScale(new Vector2(1.8f, 1.8f));
			pLanguageText.setColor( 0xffffffff );
		}
		if(pADText == null)
		{
			pADText = new MSFont(def.getString(defText.Type.OPTION_AD_TEXT));
			pADText.setScale(new Vector2(1.4f, 1.4f));
			pADText.setColor( 0xffffffff );
		}
		if(pAccountDataText == null)
		{
			pAccountDataText = new MSFont(def.getString(defText.Type.LOGIN_ACCOUNT_INFO));
			pAccountDataText.setScale(new Vector2(1.8f, 1.8f));
			pAccountDataText.setColor( 0xffffffff );
		}
		
		// -1 means no language chosen yet, so the device locale is stored as the starting choice.
		if( OptionInfo.getInstance.getOptionLanguage() == -1 )
		{
			OptionInfo.getInstance.setOptionLanguage( Locale.getLocale() );
		}
		
		
		// The rating image exists only for language 0; onPaint and both release paths check it for
		// null.
		if( OptionInfo.getInstance.getOptionLanguage() == 0 )
		{
			imgGameRating = new Image2D( (int)Image2D.IMG_CTRLING, "rating" , true);
		}
		
		for( int i=0; i<2; i++ )
		{
			button_on[i] = new Image2D ((int)Image2D.IMG_SCORENUMBER, "on" , false);
			button_off[i] = new Image2D ((int)Image2D.IMG_SCORENUMBER, "off" , false);
		}
		
		
		{
			int i = 0;
			
			// BGM On / Off
			button[i] = new CtrlButton( nOptionXpos[i], nOptionYpos[i], new Image2D( (int)Image2D.IMG_CTRLING, "bgm_on" , true)); 
			// Ids 1101 and 1102 have no branch in procBtnNotification, so they end up in MainApp
			// nScene.
			button[i].setNotify( new CtrlNotify(this, 1101) );
			addChild(button[i]);
			
			button[i+1] = new CtrlButton( nOptionXpos[i], nOptionYpos[i], new Image2D( (int)Image2D.IMG_CTRLING, "bgm_off" , true)); 
			button[i+1].setNotify( new CtrlNotify(this, 1102) );
			addChild(button[i+1]);
			
			if(OptionInfo.getInstance.IsBgmOn())
			{
				button[i+1].setPos(-1000, -1000);
				button[i].setPos(nOptionXpos[i], nOptionYpos[i]);
			}
			else
			{
				button[i].setPos(-1000, -1000);
				button[i+1].setPos(nOptionXpos[i], nOptionYpos[i]);
			}
		}
		
		
		{
			int i = 2;
			
			// Soundeffect On / Off
			button[i] = new CtrlButton( nOptionXpos[1], nOptionYpos[1], new Image2D( (int)Image2D.IMG_CTRLING, "sound_on" , true)); 
			// Ids 1001 and 1002 likewise fall through to MainApp nScene.
			button[i].setNotify( new CtrlNotify(this, 1001) );
			addChild(button[i]);
			
			button[i+1] = new CtrlButton( nOptionXpos[1], nOptionYpos[1], new Image2D( (int)Image2D.IMG_CTRLING, "sound_off" , true)); 
			button[i+1].setNotify( new CtrlNotify(this, 1002) );
			addChild(button[i+1]);
			
			if(OptionInfo.getInstance.IsEffectOn())
			{
				button[i+1].setPos(-1000, -1000);
				button[i].setPos(nOptionXpos[1], nOptionYpos[1]);
			}
			else
			{
				button[i].setPos(-1000, -1000);
				button[i+1].setPos(nOptionXpos[1], nOptionYpos[1]);
			}
		}
		
		{
			int i = 5;
			
			// 돌아가기
			button[i] = new CtrlButton(nOptionXpos[3], nOptionYpos[3]-12, new Image2D( (int)Image2D.IMG_SCORENUMBER, "back_btn" , false)); 
			button[i].setNotify( new CtrlNotify(this, 999) );
			addChild(button[i]);
		}
		
		
		{
			// The shared name builder is cleared before each label so earlier text does not carry
			// over. Both counts are read once here, so the top bar keeps these values until the
			// screen is rebuilt.
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getCash());
			pCashText = new MSFont(DataInfo.strImageNameBuilder.ToString());
			pCashText.setScale(new Vector2(2, 2));
			pCashText.setColor(0xffffffff);
			
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro());
			pElroroText = new MSFont(DataInfo.strImageNameBuilder.ToString());
			pElroroText.setScale(new Vector2(2, 2));
			pElroroText.setColor(0xffffffff);
		}
		topbar = new Image2D (1, "bar", false);
		
		option_bg = new Image2D (30, "bg_option" , false);
		
		// Stamina Refill
		{
			// Refill ids 110 and 120, like bug report 910 and data reset 1005 below, are forwarded
			// to MainApp nScene.
			CtrlButton btn = new CtrlButton(644, 14, new Image2D( (int)Image2D.IMG_SCORENUMBER, "refill" , false)); 
			btn.setNotify( new CtrlNotify(this, 110) );
			addChild(btn);
		}
		
		// Hearts Refill
		{
			CtrlButton btn = new CtrlButton(310, 14, new Image2D( (int)Image2D.IMG_SCORENUMBER, "refill" , false)); 
			btn.setNotify( new CtrlNotify(this, 120) );
			addChild(btn);
		}
		
		
		{
			int i = 0;
			//BugReport
			{
				CtrlButton btn = new CtrlButton(nBottomBtnXpos[i], nBottomBtnYpos[i], new Image2D( (int)Image2D.IMG_CTRLING, "bt_report" , true));
				btn.setNotify( new CtrlNotify(this, 910) );
				addChild(btn);
			}
			
			//게임 데이터 리셋
			{
				CtrlButton btn = new CtrlButton(746, 8, new Image2D( (int)Image2D.IMG_CTRLING, "datareset" , true));
				btn.setNotify( new CtrlNotify(this, 1005) );
				addChild(btn);
			}
		}

	
		{
			int i = 0;
			
			// 한글
			DataInfo.strImageNameClear();
			// Names are bt_lang_ plus the index plus 1 for the enabled look and 0 for the disabled
			// one: index 0 gives bt_lang_01 and bt_lang_00, index 2 gives bt_lang_21 and
			// bt_lang_20.
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("1");
			
			languageBtn[i] = new CtrlButton( nLanguageBtnXpos[i], nLanguageBtnYpos[i], new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false)); 
			languageBtn[i].setNotify( new CtrlNotify(this, 810) );
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("0");
			
			languageBtn[i].setDisableImage( new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false));
			addChild(languageBtn[i]);
			i++;
			
			// 영어
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("1");
			languageBtn[i] = new CtrlButton( nLanguageBtnXpos[i], nLanguageBtnYpos[i], new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false)); 
			languageBtn[i].setNotify( new CtrlNotify(this, 820) );
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("0");
			
			languageBtn[i].setDisableImage( new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false));
			addChild(languageBtn[i]);
			i++;
			
			// 일본어
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("1");
			languageBtn[i] = new CtrlButton( nLanguageBtnXpos[i], nLanguageBtnYpos[i], new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false)); 
			languageBtn[i].setNotify( new CtrlNotify(this, 830) );
			
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append("bt_lang_").Append(i).Append("0");
			
			languageBtn[i].setDisableImage( new Image2D( (int)Image2D.IMG_SCORENUMBER, DataInfo.strImageNameBuilder.ToString() , false));
			addChild(languageBtn[i]);
		}
		
		addLanguageBtn();
		addFacebookBtn();
		
		Graphics2D.clear();
		
		
		bFirstCheck = false;	// 재생성시 미사용처리(choiceScene)
		
		DataInfo.strImageNameClear();
		// Fixed text built once; onPaint draws it at (720,310).
		DataInfo.strImageNameBuilder.Append("USER PID : ").Append(StageInfo.getInstance.getMyPID());
		pMyPID = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pMyPID.setScale(new Vector2(1.3f, 1.3f));
		pMyPID.setColor(0xffffffff);
		
		
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append("Version ").Append(MainApp.VERSION_NAME).Append(", Build ").Append(MainApp.VERSION_CODE);
		pVersionInfo = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pVersionInfo.setScale(new Vector2(1.3f, 1.3f));
		pVersionInfo.setColor(0xffffffff);
		
		pCopyRight = new MSFont("Copyright(c)2014 ElroRo,Inc.");
		pCopyRight.setScale(new Vector2(1.3f, 1.3f));
		pCopyRight.setColor(0xffffffff);
		
		fb_id = string.Empty;
		
		m_bFacebookLogin = false;
		
		// -1 means no score fetch pending. A fetch starts only when the live session is logged in
		// and PacketSyncInfo still flags a Facebook login being sent; prepare clears that flag
		// before calling create2, so the fetch can only start when create2 is reached another way,
		// such as rePair.
		nFBStep = -1;
		
		if(bFbLogin && PacketSyncInfo.getInstance.m_bSendFbLogin)
		{
			nFBStep = 0;
			m_bFacebookLogin = true;
			// Requests the score list that facebookLoading then polls at step 0, and sends a score
			// of 100.
			TStoreInAppManager.Instance.FB_ReqScoreList();
			
			TStoreInAppManager.Instance.FB_SendHighScore(100);
		}
		
		
		{
			// The ad box and its tick are rebuilt only when their fields are null, which both
			// release paths ensure; the box's id 170 toggles the full-screen ad setting in
			// procBtnNotification.
			if(btnAd == null)
			{
				btnAd = new CtrlButton (190, 526, new Image2D ((int)Image2D.IMG_SCORENUMBER, "sign_box" , false));
				btnAd.setNotify( new CtrlNotify(this, 170), 170 );
				addChild(btnAd);
			}
			
			if(imgAdCheck == null)
			{
				imgAdCheck = new Image2D ((int)Image2D.IMG_SCORENUMBER, "sign" , false);
				imgAdCheck.setZ(0.0f);
			}
		}
	}
	
	/// <summary>
	/// Tears down what create2 made so rePair can rebuild it: own images and labels first, then
	/// base.release, removeAllChild and Graphics2D.release. The button_on/button_off loop has no
	/// null check, so this must follow a create2.
	/// </summary>
	public void delete2()
	{
		if (s!=null) s.destroy();
		s = null;
		
		if(imgAdCheck != null)
		{
			imgAdCheck.destroy();
			imgAdCheck = null;
		}
		
		if (imgGameRating!=null) {imgGameRating.destroy();imgGameRating = null;}	
		
		if (topbar!=null) topbar.destroy();
		topbar = null;
		
		if(option_bg != null) option_bg.destroy();
		option_bg = null;
		
		if (pCashText!=null) pCashText.destroy();
		pCashText = null;
		
		if(pLanguageText != null)
		{
			pLanguageText.destroy();
			pLanguageText = null;
		}
		
		if(pADText != null)
		{
			pADText.destroy();
			pADText = null;
		}
		
		if(pAccountDataText != null)
		{
			pAccountDataText.destroy();
			pAccountDataText =null;
		}
		
		if (pElroroText!=null) {pElroroText.destroy();pElroroText = null;}
		
		for( int i=0; i<2; i++ )
		{
			button_on[i].destroy();	button_on[i] = null;
			button_off[i].destroy();	button_off[i] = null;
		}
	
		
		if (option_language!=null) {option_language.destroy();option_language = null;}	
		if (login_box!=null) {login_box.destroy();login_box = null;}	
		
		
		if (s!=null) s.destroy();
		s = null;
		
		if (pMyPID!=null) {pMyPID.destroy();pMyPID = null;}
		if (pVersionInfo!=null) {pVersionInfo.destroy();pVersionInfo = null;}
		if (pCopyRight!=null) {pCopyRight.destroy();pCopyRight = null;}
		
		base.release();
		
		removeAllChild();
		
		
		// btnAd is only cleared, not destroyed; a null field is what makes create2 build a new
		// one.
		if(btnAd != null)
		{
			btnAd = null;
		}
		
		Graphics2D.release ();
	}
	
	/// <summary>
	/// Both login-sending flags are cleared before building, since procBtnNotification ignores
	/// every id while either is set.
	/// </summary>
	public override void prepare ()
	{
		setBounds (0, 0, GameManager.ASW, GameManager.ASH);
		
		
		PacketSyncInfo.getInstance.m_bSendFbLogin = false;
		PacketSyncInfo.getInstance.m_bSendGpLogin = false;
		
		
		// 설정
		create2();
	}
	
	/// <summary>
	/// delete2 must come first: create2 makes several labels only when their field is null, and the
	/// counts and texts it captures change only on rebuild.
	/// </summary>
	public	void		rePair()
	{
		delete2();
		create2();
	}
	
	/// <summary>
	/// Disables the button of the current language (0, 1 or 2) and enables the other two; any other
	/// value leaves all three as they were. With language 1, buttons 0 and 2 are enabled and button
	/// 1 is disabled.
	/// </summary>
	public void addLanguageBtn()
	{
		if(OptionInfo.getInstance.getOptionLanguage() == 0)
		{
			languageBtn[1].setDisable(false);
			languageBtn[2].setDisable(false);
			
			languageBtn[0].setDisable(true);
		}
		else
		if(OptionInfo.getInstance.getOptionLanguage() == 1)
		{
			languageBtn[0].setDisable(false);
			languageBtn[2].setDisable(false);

			languageBtn[1].setDisable(true);
		}
		else
		if(OptionInfo.getInstance.getOptionLanguage() == 2)
		{
			languageBtn[0].setDisable(false);
			languageBtn[1].setDisable(false);
			
			languageBtn[2].setDisable(true);
		}
	}
	
	/// <summary>
	/// Replaces the login buttons to match the live Facebook and Google sessions and sets bFbLogin
	/// and bGooglePlusLogin. Old buttons are first looked up under ids 10, 20, 40 and 50, the same
	/// ids passed to setNotify below, so repeated calls, such as from onPaint when the Facebook
	/// state reaches 100, leave one button per service.
	/// </summary>
	void				addFacebookBtn()
	{
		if (getChildByID(10) != null)
		{
			removeChild(getChildByID(10));
		}
		if (getChildByID(20) != null)
		{
			removeChild(getChildByID(20));
		}
		
		if (getChildByID(40) != null)
		{
			removeChild(getChildByID(40));
		}
		if (getChildByID(50) != null)
		{
			removeChild(getChildByID(50));
		}
		

		
		// Both Facebook buttons sit at (730,150); logged in, the button reports 10 (logout),
		// otherwise 20 (login).
		if( TStoreInAppManager.Instance.FB_IsLogin() )
		{
			CtrlButton btn = new CtrlButton(nOptionXpos[6] - 20, nOptionYpos[6], new Image2D( (int)Image2D.IMG_SCORENUMBER, "Facebook_logout" ,false ));
			btn.setNotify( new CtrlNotify(this, 10), 10 );
			addChild(btn);
			
			bFbLogin = true;
		}
		else
		{
			CtrlButton btn = new CtrlButton(nOptionXpos[6] - 20, nOptionYpos[6], new Image2D( (int)Image2D.IMG_SCORENUMBER, "FB_50_btn" ,false));
			btn.setNotify( new CtrlNotify(this, 20), 20 );
			addChild(btn);
			
			bFbLogin = false;
		}
		
		
		// Google buttons sit 80 lower at (730,230): id 40 logs out, id 50 logs in.
		if( TStoreInAppManager.Instance.GP_IsLogin() )
		{
			CtrlButton btn = new CtrlButton(nOptionXpos[6] - 20, nOptionYpos[6]+80, new Image2D( (int)Image2D.IMG_SCORENUMBER, "Google_logout" ,false ));
			btn.setNotify( new CtrlNotify(this, 40), 40 );
			addChild(btn);
			
			bGooglePlusLogin = true;
		}
		else
		{
			CtrlButton btn = new CtrlButton(nOptionXpos[6] - 20, nOptionYpos[8]+80, new Image2D( (int)Image2D.IMG_SCORENUMBER, "Google_btn" ,false));
			btn.setNotify( new CtrlNotify(this, 50), 50 );
			addChild(btn);
			
			bGooglePlusLogin = false;
		}
		
	}
	/// <summary>
	/// The getCash value is centred at x 550 and the getElroro value at x 202, both at y 28, with
	/// comma grouping.
	/// </summary>
	public void TopbarDraw()
	{
		topbar.draw(4, 0);
		
		{
			int yy=8;
			
			pCashText.drawNumCommaString(550, yy+20, exPlane.Anchor.MidCenter);
			pElroroText.drawNumCommaString(202, yy+20, exPlane.Anchor.MidCenter);
		}
	}
	
	/// <summary>
	/// Frees the same resources as delete2, in the same order, when the scene closes; it too relies
	/// on create2 having filled button_on and button_off.
	/// </summary>
	public override void release ()
	{
		if (s!=null) s.destroy();
		s = null;
		
		if(imgAdCheck != null)
		{
			imgAdCheck.destroy();
			imgAdCheck = null;
		}
		
		if (imgGameRating!=null) {imgGameRating.destroy();imgGameRating = null;}	
		
		if (topbar!=null) topbar.destroy();
		topbar = null;
		
		if(option_bg != null) option_bg.destroy();
		option_bg = null;
		
		if (pCashText!=null) pCashText.destroy();
		pCashText = null;
		
		if(pLanguageText != null)
		{
			pLanguageText.destroy();
			pLanguageText = null;
		}
		
		if(pADText != null)
		{
			pADText.destroy();
			pADText = null;
		}
		
		if(pAccountDataText != null)
		{
			pAccountDataText.destroy();
			pAccountDataText =null;
		}
		
		if (pElroroText!=null) {pElroroText.destroy();pElroroText = null;}
		
		for( int i=0; i<2; i++ )
		{
			button_on[i].destroy();	button_on[i] = null;
			button_off[i].destroy();	button_off[i] = null;
		}
		
		if (option_language!=null) {option_language.destroy();option_language = null;}
		if (login_box!=null) {login_box.destroy();login_box = null;}	
		
		if (pMyPID!=null) {pMyPID.destroy();pMyPID = null;}
		if (pVersionInfo!=null) {pVersionInfo.destroy();pVersionInfo = null;}
		if (pCopyRight!=null) {pCopyRight.destroy();pCopyRight = null;}
		
		base.release();
		
		removeAllChild();
		
		if(btnAd != null)
		{
			btnAd = null;
		}
		Graphics2D.release ();
	}
	
	// 그리기
	override public void onPaint()
	{
		TopbarDraw();
        
		// 아래 설정창
		option_bg.draw(10, nOptionYpos[7]);
		
		option_language.draw(nOptionXpos[4], nOptionYpos[4]);
		login_box.draw(nOptionXpos[7], nOptionYpos[7]);
		
		pMyPID.drawStringZ(720, 310, Image2D.depth);
		
		// The tick is centred on the ad box while m_bVideoShow is false and moved to (3000,3000)
		// when it is true; a box 40 wide puts the centre at x 210.
		if(!MainApp.getInstance.m_bVideoShow)
		{
			imgAdCheck.draw(190 + btnAd.imgBtn.getWidth()/2, 526 + btnAd.imgBtn.getHeight()/2, exPlane.Anchor.MidCenter);
		}
		else
		{
			imgAdCheck.draw(3000, 3000, exPlane.Anchor.MidCenter);
		}
		
		if(  imgGameRating != null)
		{
			imgGameRating.draw( nOptionXpos[7] + 25, nOptionYpos[7] + 320);
		}
		
		
		if(Locale.isKorea())
		{
			pVersionInfo.drawString(644, 354);
		}
		else
		{
			pVersionInfo.drawString(644, 354);
			pCopyRight.drawString(644, 380);
		}
		
		
		if(pLanguageText != null)
		{
			pLanguageText.drawString(nOptionXpos[4] + 270, nOptionYpos[4] + 10, exPlane.Anchor.TopCenter);
		}
		
		if(pADText != null)
		{
			pADText.drawString(250, 536);
		}
		
		if(pAccountDataText != null)
		{
			pAccountDataText.drawString(nOptionXpos[7] + 204, nOptionYpos[7] + 26, exPlane.Anchor.TopCenter);
		}
		
		// The Facebook state is polled every frame; 100 is the only value acted on, and it is
		// reset to 0 once handled so it triggers once.
		int state = 0;
		state = TStoreInAppManager.Instance.FB_GetState();
		
		// While a login started from button 20 is pending, m_nPopupCount counts frames; after 100
		// the wait is given up: nFB returns to 0, the send and change flags are cleared and s is
		// destroyed.
		if (PacketSyncInfo.getInstance.IsChnageFB() && nFB==1)
		{
			if (m_nPopupCount >= 100)
			{
				nFB = 0;
				m_nPopupCount = 100;
				
				PacketSyncInfo.getInstance.m_bSendFbLogin = false;
				PacketSyncInfo.getInstance.setChnageFB(false);
				
				
				if (s!=null) s.destroy();
				s = null;
				
				ci.draw (4, "back", GameManager.cx+2000, GameManager.cy+2000, exPlane.Anchor.MidCenter, true);
			}
			else
			{
				m_nPopupCount++;
			}
		}
		
		// During a pending login the frame ends here, before base.onPaint, the indicators and
		// procBtnNotification. State 100 ends the wait by setting id 30 and calling
		// procBtnNotification straight away.
		if(nFB == 1)
		{
			try
			{
				if( s == null )
				{
					s = new MSFont( string.Empty );
				}
			}
			catch(NullReferenceException )
			{
			}
			
			if(state == 100)
			{
				TStoreInAppManager.Instance.FB_SetState(0);
				nFB = 0;
				
				nNotificationID = 30;
				
				procBtnNotification();
			}
			return;
		}
		
		// With no login pending, state 100 means the session changed, so the login buttons are
		// rebuilt.
		if( state == 100 )
		{
			TStoreInAppManager.Instance.FB_SetState(0);
			
			addFacebookBtn();
		}
		
		
		base.onPaint();
		
		
		// Only the indicator for the current setting is shown and drawn; the other is hidden, so a
		// changed setting flips them on the next frame.
		if(OptionInfo.getInstance.IsBgmOn())
		{
			button_off[0].hide();
			button_on[0].show();
			button_on[0].draw(nOnOffXpos[0], nOnOffYpos[0]);
		}
		else
		{
			button_on[0].hide();
			button_off[0].show();
			button_off[0].draw(nOnOffXpos[0], nOnOffYpos[0]);
		}
		
		if(OptionInfo.getInstance.IsEffectOn())
		{
			button_off[1].hide();
			button_on[1].show();
			button_on[1].draw(nOnOffXpos[1], nOnOffYpos[1]);
		}
		else
		{
			button_on[1].hide();
			button_off[1].show();
			button_off[1].draw(nOnOffXpos[1], nOnOffYpos[1]);
		}

		
		// facebookLoading is polled every frame until it clears m_bFacebookLogin.
		if(m_bFacebookLogin == true )
		{
			facebookLoading();
		}

		procBtnNotification();
	}
	
	/// <summary>
	/// 1 from a Facebook login tap until the state reaches 100 or the 100-frame wait runs out.
	/// </summary>
	public int 		nFB = 0;
	/// <summary>
	/// Steps: -1 idle or failed, 0 waiting for the score list, 1 finished, -2 list came back empty.
	/// </summary>
	public int	nFBStep = 0;
	
	public bool	m_bFacebookLogin;
	
	// FaceBook Send RecordData
	public void facebookLoading()
	{
		int nState = 0;

		switch(nFBStep)
		{
		case 0:		// Wait
			nState = 0;
			nState = TStoreInAppManager.Instance.FB_GetScoreListState();
			
			if (nState == 1)
			{
				fb_jsonData = TStoreInAppManager.Instance.FB_GetJsonData();
				if (fb_jsonData.Length>0)
				{
					nFBStep = 1;
					m_bFacebookLogin = false;
					
					fb_id = TStoreInAppManager.Instance.FB_GetFacebookMyID();
					
					PacketSyncInfo.getInstance.setfbid(fb_id);
					
					MainApp.getInstance.UpdateFaceBookLogin();
				}
				else
				{
					nFBStep = -2;
				}
			}
			else if (nState == -1)
			{
				nFBStep = -1;
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Consumes the pending nNotificationID. Nothing runs while a Facebook or Google login is being
	/// sent, and a negative id means nothing pending. Ids 20, 40, 50 and 170 act and return; every
	/// other id, including 10 and 30 after their Facebook calls and 100 and 200 which do nothing,
	/// is written to MainApp nScene and then cleared.
	/// </summary>
	private void procBtnNotification()
	{
		if(PacketSyncInfo.getInstance.m_bSendFbLogin == true || PacketSyncInfo.getInstance.m_bSendGpLogin == true)
		{
			return;
		}
		
		if (nNotificationID < 0)
		{
			return;
		}
		
		if (nNotificationID == 100)
		{
			
		}
		else if (nNotificationID == 200)
		{
		}
		else if (nNotificationID == 10)			
		{
			TStoreInAppManager.Instance.FB_Logout();
			
			PacketSyncInfo.getInstance.setChnageFB(true);
		}
		else if (nNotificationID == 20)			
		{
			//	facebook login
			m_nPopupCount = 0;
			nNotificationID = -1;
			
			nFB = 1;
			
			
			PacketSyncInfo.getInstance.setChnageFB(true);
			TStoreInAppManager.Instance.FB_Login();
			
			return;
		}
		else if (nNotificationID == 40)			
		{
			nNotificationID = -1;
			
			TStoreInAppManager.Instance.GP_Logout();
			return;
		}
		else if (nNotificationID == 50)			
		{
			nNotificationID = -1;
			TStoreInAppManager.Instance.GP_Login();
			// Setting m_bSendGpLogin blocks all later ids here until it is cleared, as prepare
			// does.
			PacketSyncInfo.getInstance.m_bSendGpLogin = true;
			MainApp.getInstance.ShowWait(true);
			return;
		}
		else if (nNotificationID == 30)		// Facebook Wait(MessageBox)
		{
			PacketSyncInfo.getInstance.setChnageFB(true);
		}
		else if (nNotificationID == 170)			
		{
			// Flips the full-screen ad setting and saves it as 1 or 0; the tick in onPaint shows
			// while m_bVideoShow is false.
			if(!MainApp.getInstance.m_bVideoShow)
			{
				MainApp.getInstance.m_bVideoShow = true;
				TStoreInAppManager.Instance.SaveViewFullAd(1);
			}
			else
			{
				MainApp.getInstance.m_bVideoShow = false;
				TStoreInAppManager.Instance.SaveViewFullAd(0);
			}
			
			nNotificationID = -1;
			return;
		}
		
		
		MainApp.getInstance.nScene = nNotificationID;
		
		nNotificationID = -1;
	}
	
	/// <summary>
	/// Touch events pass unchanged to CtrlScene.
	/// </summary>
	public override bool onPressed(int px, int py)
	{
		return base.onPressed(px, py);
	}

	public override bool onDragged(int px, int py)
	{
		return base.onDragged(px, py);
	}

	public override bool onReleased(int px, int py)
	{
		return base.onReleased(px, py);
	}
}
