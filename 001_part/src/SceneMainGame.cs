/*
 * Drives the main game scene by forwarding each engine callback (start, awake, update, draw, GUI,
 * touch) to the shared MainApp singleton, which holds the game state this class reads and writes.
 * Update also runs the on-screen keyboard flow: when MainApp asks for a keyboard, a coroutine
 * opens one, and later frames copy its text back once it closes. Pause handling freezes or ends
 * the running game. A coroutine downloads the player's photo, falls back to a default image on
 * error, and hands the result to PhotoProcess.
 */
using UnityEngine;
using System.Collections;

public class SceneMainGame : GameManager
{	
	public MainApp theMainApp;
	public WWW    www;
	
	// .. Variables ...........................................................
	
	private string url = "http://www.elroro.example/jsp/upfolder/";
	
	private iPhoneKeyboard keyboard = null;
	
	// .. SceneManager Methods  ......................................
	
	public override void onStart()
	{
		base.onStart();
		
		if(Locale.isKorea() == true)
			MainApp.getInstance.nGameState = 978;
		else
			MainApp.getInstance.nGameState = 1;
	}
	public override void onAwake()
	{
		base.onAwake();
		
		MainApp.getInstance.onAwake();
	}
    
	/// <summary>
	/// Keeps only characters from 0x00 to 0x7F, so "a한b" returns "ab", and an empty string returns
	/// empty.
	/// </summary>
	public string checkUnicode(string argStr) {
        //Convert to Char Type
        char[] a = argStr.ToCharArray();
        string ret = string.Empty;
 
        for (int i = 0; i < a.Length; i++) {
            if ( a[i] >= 0x0000 && a[i] <= 0x007f ) {
                ret = ret + a[i];
            }
        }
 
        return ret;
    }

    private bool isBackKeyPressed = false;

    public override void Update()
    {
        base.Update();

        MainApp.getInstance.onUpdate();

        // isTyping stays true until the keyboard closes, so only one TextInput coroutine starts
        // for each request.
        if (MainApp.getInstance.isKeyboardShow && !MainApp.getInstance.isTyping) {
            MainApp.getInstance.isTyping = true;
            StartCoroutine(TextInput());
        }

        if (null != keyboard) {
            // A keyboard that is done and one that was dismissed both count as finished. The text
            // is copied and capped at 7 characters ("abcdefghij" becomes "abcdefg"), and the flags
            // are reset so a later request can open another keyboard.
            if (keyboard.done || !keyboard.active) {
                MainApp.getInstance.strIDText = keyboard.text;
                
                if( MainApp.getInstance.strIDText.Length > 7 )
                    MainApp.getInstance.strIDText = MainApp.getInstance.strIDText.Substring(0, 7);

                // 키보드 출력 처리..
                MainApp.getInstance.isKeyboardShow = false;
                MainApp.getInstance.isTyping = false;
                keyboard = null;
            }
        }
		
		if (Application.platform == RuntimePlatform.Android)
        {
            // Escape is read as held rather than as a single press, so ExitGame is called on every
            // frame the key stays down.
            if (Input.GetKey(KeyCode.Escape))
            {
                MainApp.getInstance.ExitGame();
            }
        }

    }

	public override void onDraw()
    {
        if(isPrepared() == true)
        {
        	MainApp.getInstance.onPaint();
		}
		else
		{
		}
    }

    // .. User Defined Methods  ......................................
    private IEnumerator TextInput() {
        // Opening a keyboard only when none exists keeps Update's done-check tied to a single
        // instance.
        if (null == keyboard) {
            keyboard = iPhoneKeyboard.Open("", iPhoneKeyboardType.EmailAddress, false, false, false, false, def.getString (defText.Type.ID_CAN_INPUT));
            XcodeBinding.showLog ("keyboard new Create");
        	yield return keyboard;
        }
    }

	public override void onGUI()
    {
        if(isPrepared() == true)
        {
        	MainApp.getInstance.onGUI();
        }
        else
        {
        }
    }
	
    // .. User-Defined Methods .........................................................................    
	public override bool onPressed(int px, int py)
	{
		return MainApp.getInstance.onPressed(px,py);
	}
	
	public override bool onDragged(int px, int py)
	{
		return MainApp.getInstance.onDragged(px,py);
	}
	
	public override bool onReleased(int px, int py)
	{
		return MainApp.getInstance.onReleased(px,py);
	}  
	
    void OnApplicationPause(bool pauseStatus)
    {
        // Pausing freezes a single-game stage. With a live network game it also ends the match,
        // reports the result, returns to the loading background, frees both player photos and
        // quits the application. Resuming only resumes the single-game stage.
        if (pauseStatus)
        {
			if(MainApp.getInstance.ctrlSingleGame != null)
			{
				if(MainApp.getInstance.ctrlSingleGame.stage != null)
				{
					MainApp.getInstance.ctrlSingleGame.stage.pause();
				}
			}
			
			if(MainApp.net != null)
			{
				if(MainApp.getInstance.ctrlNetworkGame != null)
				{
					MainApp.getInstance.ctrlNetworkGame.QuitGame();
					MainApp.getInstance.ctrlNetworkGame.kikoGameResult2(MainApp.my.RID);
					MainApp.getInstance.nScene = 1;
					MainApp.getInstance.setBackGroundImage(32, "loading_bg", false).draw(3.0f, 0).setZ(150);
					MainApp.getInstance.callState(2, true);
					MainApp.getInstance.ctrlNetworkGame = null;
				

					if(MainApp.getInstance.imgMyPhoto != null)
					{
						MainApp.getInstance.imgMyPhoto.destroy();
						MainApp.getInstance.imgMyPhoto = null;
					}
					
					if(MainApp.getInstance.imgOtherPhoto != null)
					{
						MainApp.getInstance.imgOtherPhoto.destroy();
						MainApp.getInstance.imgOtherPhoto = null;
					}

					Application.Quit();
				}
			}
        }
        else
        {
			if(MainApp.getInstance.ctrlSingleGame != null)
			{
				if(MainApp.getInstance.ctrlSingleGame.stage != null)
				{
					MainApp.getInstance.ctrlSingleGame.stage.resume();
				}
			}
        }
    }	

    public void PhotoProcess(WWW www)
    {
        // The old photo is released first. The in-game size is 56x62, otherwise 144x148, and the
        // popup copy is 120x120. The downloading flag is cleared even when no texture arrived.
        MainApp.getInstance.ReleaseMyPhoto();

        if (MainApp.getInstance.IsSingleGame() || MainApp.getInstance.IsNetworkGame())
		{
        	MainApp.getInstance.setMyPhoto(www.texture, 56, 62);
		}
		else if(www != null && www.texture != null)
		{
			MainApp.getInstance.setMyPhoto(www.texture, 144, 148);
		}
		else
		{
		}

		if(www != null && www.texture != null)
		{
	        MainApp.getInstance.setMyPopupPhoto(www.texture, 120, 120);
        }
		else
		{
		}

        MainApp.getInstance.m_bMyImageDownLoading = false;
    }

    public void PhotoProcess()
    {
        MainApp.getInstance.ReleaseMyPhoto();

		if (MainApp.getInstance.IsSingleGame() || MainApp.getInstance.IsNetworkGame())
		{
			MainApp.getInstance.setMyPhoto(www.texture, 56, 62);
		}
		else
		{
			MainApp.getInstance.setMyPhoto(www.texture, 144, 148);
		}
        MainApp.getInstance.setMyPopupPhoto(www.texture, 120, 120);
		
        MainApp.getInstance.m_bMyImageDownLoading = false;
    }
	// ........ Coroutine(s) .............................................
	
	private IEnumerator _GetPicture() 
	{
		
		string pStr;
		
		WWW www;
		
		if(PacketSyncInfo.getInstance.IsFbData())
		{
			pStr = PacketSyncInfo.getInstance.getfbid();
			
			www	 = new WWW("https://graph.facebook.com/" + pStr + "/picture?type=large");
		}
		else
		{
			pStr = StageInfo.getInstance.getMyPID();
			
			www	 = new WWW( url + pStr + ".jpg");
		}
		
		// Waits for the download. On error a default image from the same folder is tried, and if
		// that also fails nothing is set and the downloading flag is left unchanged.
		yield return www;
		
		
		if(www.error != null)
        {
        	WWW www2 = new WWW(url + "elroro2013.jpg");
			yield return www2;
			if (www2.error != null)
       		{
       		}
       		else
       		{
            	PhotoProcess(www2);
			}
        }
        else
		{
            PhotoProcess(www);
		}
	}	


}
