// Stands in for the app's Java side, the Android activity (UnityPlayer.currentActivity) with its
// billing, ad and sign-in services. Each case below is one method the C# calls by name. Answers go,
// as UnitySendMessage sends them, to the scene object "AndroidManager" on the next frame.
// Billing answers unpaid, video ads have no ad, Google Play Games and Facebook sign in a local
// account (GAME_SIGNIN_ACCOUNT, else the device id) whose one Google friend is GAME_FRIEND (none
// unless set), and pages the app would open are printed.
using System;
using System.Globalization;
using UnityEngine;

public class UnityPlayerActivity
{
	public static UnityPlayerActivity current = new UnityPlayerActivity();

	public string clipboard = string.Empty;
	private bool bGoogleLogin = false;
	private bool bFBLogin = false;
	private int nFBState = 0;
	private int nScoreListState = 0;
	private int nHighScore = 0;

	private static string Account
	{
		get { return Environment.GetEnvironmentVariable("GAME_SIGNIN_ACCOUNT") ?? SystemInfo.deviceUniqueIdentifier; }
	}

	private static string Friend
	{
		get { return Environment.GetEnvironmentVariable("GAME_FRIEND") ?? string.Empty; }
	}

	public object Call(string method, object[] a)
	{
		switch (method)
		{
		case "MakeMoney":
		case "popPurchaseDlgWrapper":
		case "sendItemAuthWrapper":
		case "sendItemWholeAuthWrapper":
		case "sendItemUseWrapper":
			Answer("dighehsqjfdjTek", "-1");
			break;
		case "initAPLib":
		case "initActivity":
		case "ShowChartboost":
		case "ShowDirectBanner":
		case "HideDirectBanner":
		case "ExitBannerDelete":
		case "GP_loadInsertAd":
		case "GP_ShowInsertAd":
		case "GP_InvitedNO":
		case "leaveRoom":
			break;

		case "AdVideoShowCheck":
			Answer("setVideoAdShow", PlayerPrefs.GetInt("ViewFullAd") == 0 ? "0" : "1");
			break;
		case "IsAdShow":
			return PlayerPrefs.GetInt("ViewFullAd") != 0;
		case "SaveViewFullAd":
			// 2 turns video ads on and asks for one at once.
			PlayerPrefs.SetInt("ViewFullAd", (int)a[0] == 0 ? 0 : 1);
			PlayerPrefs.Save();
			if ((int)a[0] == 2)
			{
				Answer("SimplePopup", "53");
			}
			break;
		case "ShowViewFullAd":
			Answer("SimplePopup", PlayerPrefs.GetInt("ViewFullAd") == 0 ? "54" : "53");
			break;

		case "StartGoogle":
		case "GooglePlusLogin":
			bGoogleLogin = true;
			Debug.Log("Google Play Games: signed in as " + Account);
			Answer("GooglePlusLoginSucess", "");
			break;
		case "GooglePlusLogout":
			bGoogleLogin = false;
			Answer("GooglePlusLogOut", "");
			break;
		case "GooglePlus_IsLogin":
			return bGoogleLogin;
		case "GP_GetGoogleMyID":
		case "GP_GetGoogleMyName":
			return bGoogleLogin ? Account : string.Empty;
		case "GP_GetGoogleMyImgURL":
			return string.Empty;
		case "GP_ReaderBoard":
			Debug.Log("Google Play Games leaderboard: score " + a[0]);
			break;
		case "GP_Achievement":
			Debug.Log("Google Play Games achievements: " + string.Join(", ", a));
			break;
		case "Share":
			Debug.Log("Share: the game's store page");
			break;
		case "GP_MultiInviteUser":
			// The room is made with the friend; with none, "-1" plays an ordinary match.
			Answer("GoogleRoomCreated", Friend != string.Empty ? Friend : "-1");
			break;
		case "GP_MultiInvitedMessage":
			// The friend's invitation is found and asked about; with none, there is no room.
			if (Friend != string.Empty)
			{
				Answer("GooglePlusInvited", Friend);
				break;
			}
			Answer("GoogleJoinedCancelRoom", "");
			break;
		case "GP_InvitedYES":
			Answer(Friend != string.Empty ? "GoogleJoinedRoom" : "GoogleJoinedCancelRoom", Friend);
			break;

		case "FB_Login":
			bFBLogin = true;
			nFBState = 100;
			Debug.Log("Facebook: signed in as " + Account);
			break;
		case "FB_Logout":
			bFBLogin = false;
			nFBState = 100;
			nScoreListState = 0;
			break;
		case "FB_IsLogin":
			return bFBLogin;
		case "FB_GetState":
			return nFBState;
		case "FB_SetState":
			nFBState = (int)a[0];
			break;
		case "FB_GetFacebookMyID":
		case "FB_GetFacebookMyName":
			return bFBLogin ? Account : string.Empty;
		case "FB_SendHighScore":
			nHighScore = (int)a[0];
			break;
		case "FB_ReqScoreList":
			nScoreListState = bFBLogin ? 1 : -1;
			break;
		case "FB_GetScoreListState":
			return nScoreListState;
		case "FB_GetJsonData":
			if (!bFBLogin)
			{
				return string.Empty;
			}
			return "{\"data\":[{\"user\":{\"id\":\"" + Account + "\",\"name\":\"" + Account + "\"},\"score\":" + nHighScore + "}]}";
		case "FB_FriendCount":
		case "FB_GetFriendScore":
			return 0;
		case "FB_GetFriendID":
		case "FB_GetFriendName":
			return string.Empty;
		case "FB_PostWall":
			Debug.Log("Facebook wall post: " + a[0] + " | " + a[1] + " | " + a[2]);
			if (bFBLogin)
			{
				Answer("FB_reward", "");
			}
			break;

		case "showSimpleDialog":
			Debug.Log("Dialog: " + a[0]);
			break;
		case "copy2Clipboard":
			clipboard = (string)a[0];
			break;
		case "getRefer":
			return string.Empty;
		case "getCountry":
			string country = Environment.GetEnvironmentVariable("GAME_COUNTRY");
			Answer("getContry", country != null ? country : RegionInfo.CurrentRegion.TwoLetterISORegionName);
			break;
		case "UpdateGame":
			Debug.Log("Store page: the game's page in the market");
			break;
		case "OpenReview":
			Debug.Log("Review page: rate the game in the market");
			break;
		case "OpenWebWindow":
			Debug.Log("Browser: " + a[0] + " at " + a[1] + "," + a[2] + " size " + a[3] + "x" + a[4]);
			break;
		case "goMetapsOfferWall":
		case "UseTapJoy":
			Debug.Log("Offer wall: no offers");
			break;
		case "exitGameDialog":
			Application.Quit();
			break;
		default:
			throw new Exception("No method " + method + " in the activity");
		}
		return null;
	}

	private static void Answer(string method, string arg)
	{
		UnityHost.Engine.Post(() => GameObject.Find("AndroidManager").SendMessage(method, arg));
	}
}
