/*
 * Forwards game requests to Java methods on the current Android activity and hands any results
 * back to C#. Each public method gets the activity from the Unity player class, calls one Java
 * method by name with its arguments, and returns that call's result. When not on Android, or when
 * a caught exception occurs, it returns a default instead: empty string, 0 or false. InitAPLib
 * also forwards the appID, bpIP and bpPort fields. The flag bElrotorTest makes several GP_ methods
 * return fixed values or change scenes without calling the host. Callers reach the component
 * through the lazily resolved Instance property.
 */
using UnityEngine; 



/// <summary>
/// Derives from MonoBehaviour so Instance can find it in a scene or attach it to a new GameObject.
/// It defines no Unity message methods such as Start or Update.
/// </summary>
public class TStoreInAppManager : MonoBehaviour {
	
	/// <summary>
	/// First argument of the Java initAPLib call made by InitAPLib. It is forwarded exactly as set,
	/// so it must hold the right value before that call.
	/// </summary>
	public string appID = "YOUR_TSTORE_APP_ID";
	/// <summary>
	/// Second argument of initAPLib. It is empty by default and passed through unchanged, so an
	/// unset value reaches the Java side as an empty string.
	/// </summary>
	public string bpIP = System.String.Empty;
	/// <summary>
	/// Third argument of initAPLib; 0 until it is set.
	/// </summary>
	public int  bpPort = 0;				//*** APLIB에서 요청하는 바이팩 PORT번호를 설정
	/// <summary>
	/// When true, GP_GetGoogleMyID, GP_GetGoogleMyImgURL and GP_GetGoogleMyName return fixed values
	/// and GP_IsLogin returns true. GP_StartGoogle does nothing, and GP_Login changes the scene
	/// locally instead of calling the host.
	/// </summary>
	public bool bElrotorTest = false;
	public bool bKikoTest = false;
	/// <summary>
	/// Cached component, resolved on the first Instance read and reused after that.
	/// </summary>
	private static TStoreInAppManager _instance = null;
	private static System.Object syncRoot		= new System.Object();

	public static TStoreInAppManager Instance
	{
	   get 
	   {
		   // The lock makes the find-or-create step run once even if two threads read Instance at
		   // the same time. The field is returned after the lock is released.
		   lock (syncRoot) 
		   {
			  // Unity's overloaded == treats a destroyed component as null, so a destroyed manager
			  // is replaced by a new lookup.
			  if (_instance == null) 
			  {
				 // A manager already placed in a scene is preferred, so its inspector values for
				 // appID, bpIP and bpPort are kept.
				 _instance = FindObjectOfType(typeof (TStoreInAppManager)) as TStoreInAppManager;
				 if (_instance == null) 
				 {
					// Otherwise a new GameObject is created with default field values, which
					// InitAPLib would then forward.
					_instance = new GameObject("TStoreInAppManager").AddComponent<TStoreInAppManager>();
				 }
			  }
		   }
		   return _instance;
		}
   }

	/// <summary>
	/// Sends the player ID from StageInfo to the Java initActivity method. The ID is read inside
	/// the try, so an exception while reading it is swallowed along with any failure of the call
	/// itself.
	/// </summary>
	public void InitActivity()
	{
		try
		{
			// Off Android the whole body is skipped, so the editor and other platforms make no JNI
			// calls and just fall through.
			if( Application.platform == RuntimePlatform.Android )
			{
				// Every bridge method repeats these two steps: the Unity player class exposes the
				// running activity as the static field currentActivity, and each Java method is
				// then invoked on that object by name.
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				// Arguments go to the Java method in the order written here. Anything thrown is
				// discarded by the bare catch below.
				jo.Call("initActivity", StageInfo.getInstance.getMyPID());
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Passes str unchanged to the Java showSimpleDialog method. Nothing comes back to C#.
	/// </summary>
	public void showSimpleDialog(string str)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("showSimpleDialog", str);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns the string from the Java getRefer method, or empty off Android. Only
	/// NullReferenceException is caught, so any other exception from the bridge reaches the caller,
	/// unlike the methods with a bare catch.
	/// </summary>
	public string getRefer()
	{
		string str = string.Empty;

		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str							= jo.Call<string>("getRefer");
			}
		}
		catch (System.NullReferenceException)
		{
		}

		return str;
	}

	/// <summary>
	/// Hands str to the Java copy2Clipboard method. As in getRefer, only NullReferenceException is
	/// swallowed.
	/// </summary>
	public void copy2Clipboard(string str)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("copy2Clipboard", str);
			}
		}
		catch (System.NullReferenceException)
		{
		}
	}

	/// <summary>
	/// The log line runs before the platform check, so the three strings are logged on every
	/// platform. They are only sent to the host on Android.
	/// </summary>
	public void FB_PostWall(string str1, string str2, string str3)
	{
		Debug.Log("Unity FB_PostWall() str1 = " + str1 + "str2 = "  + str2 + "str3 = "  + str3);

		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_PostWall", str1, str2, str3);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards the int n unchanged. The log is written on every platform.
	/// </summary>
	public void FB_SendHighScore(int n)
	{
		Debug.Log("Unity FB_SendHighScore() n = " + n);

		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_SendHighScore", n);
			}
		}
		catch
		{
		}

	}

	/// <summary>
	/// Returns the Java method's string, or empty off Android or after any exception. An empty
	/// result therefore does not show which case happened.
	/// </summary>
	public string FB_GetJsonData()
	{
		string str = string.Empty;

		Debug.Log("Unity FB_GetJsonData()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str = jo.Call<string>("FB_GetJsonData");
			}
		}
		catch
		{
		}

		return str;
	}

	/// <summary>
	/// Same pattern as FB_GetJsonData: the host string, or empty on any failure or when not on
	/// Android.
	/// </summary>
	public string FB_GetFacebookMyID()
	{
		string str = string.Empty;

		Debug.Log("Unity FB_GetFacebookMyID()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str = jo.Call<string>("FB_GetFacebookMyID");
			}
		}
		catch
		{
		}

		return str;
	}

	/// <summary>
	/// Unlike its neighbours, this method catches only NullReferenceException, so other exceptions
	/// from the bridge propagate to the caller.
	/// </summary>
	public string FB_GetFacebookMyName()
	{
		string str = string.Empty;

		Debug.Log("Unity FB_GetFacebookMyName()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str = jo.Call<string>("FB_GetFacebookMyName");
			}
		}
		catch (System.NullReferenceException)
		{
		}

		return str;
	}

	/// <summary>
	/// Passes 26 values (15 ints and 11 bools) positionally to the Java GP_Achievement method. The
	/// position of each parameter is what links it to the Java side. Reordering, adding or removing
	/// a parameter here without the same change in Java shifts every later value.
	/// </summary>
	public void GP_Achievement(int nWallCount
	                           , int nKobolt
	                           , int nAllStructCount1
	                           , int nAllStructCount2
	                           , int nAllStructCount3
	                           , int nMultyDestroy1
	                           , int nMultyDestory2
	                           , int nMultyDestory3
	                           , bool bFiveSkillUse
	                           , bool bSixSkillUse
	                           , bool bSevenSkillUse
	                           , int nEnemyUnitDestroy1
	                           , int nEnemyUnitDestroy2
	                           , int nEnemyUnitDestroy3
	                           , int nMultyWin1
	                           , int nMultyWin2
	                           , int nMultyWin3
	                           , int nMultyGameCount
	                           , bool bNotUnitWin
	                           , bool bUintDestory80
	                           , bool bUnit5UnderWin
	                           , bool bMagic50Destroy
	                           , bool bAllStoneUseWin
	                           , bool bTime10UnderWin
	                           , bool bHP10UnderWin
	                           , bool b40InnerWin
	                           )
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_Achievement"
				        , nWallCount
				        , nKobolt
				        , nAllStructCount1
				        , nAllStructCount2
				        , nAllStructCount3
				        , nMultyDestroy1
				        , nMultyDestory2
				        , nMultyDestory3
				        , bFiveSkillUse
				        , bSixSkillUse
				        , bSevenSkillUse
				        , nEnemyUnitDestroy1
				        , nEnemyUnitDestroy2
				        , nEnemyUnitDestroy3
				        , nMultyWin1
				        , nMultyWin2
				        , nMultyWin3
				        , nMultyGameCount
				        , bNotUnitWin
				        , bUintDestory80
				        , bUnit5UnderWin
				        , bMagic50Destroy
				        , bAllStoneUseWin
				        , bTime10UnderWin
				        , bHP10UnderWin
				        , b40InnerWin
				        );
				// Logged only when the Call above returned without throwing.
				Debug.Log("UNITY GP_Achievement Call!! ");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards nMyRP to the Java GP_ReaderBoard method and logs it after a successful call.
	/// </summary>
	public void GP_ReaderBoard(int nMyRP)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_ReaderBoard", nMyRP);
				Debug.Log("UNITY GP_ReaderBoard Call!! nMyRP = " + nMyRP);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// The Java method invoked is named Share, not GP_Share. A rename on either side must keep this
	/// string in step.
	/// </summary>
	public void GP_Share()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("Share");
				Debug.Log("UNITY GP_Share Call!! ");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns a fixed ID when bElrotorTest is set. Otherwise it returns the host value, or empty
	/// off Android or on any exception.
	/// </summary>
	public string GP_GetGoogleMyID()
	{
		string str = string.Empty;

		// The test branch comes before the platform check, so with the flag set the fixed value is
		// returned even in the editor.
		if( bElrotorTest == true )
		{
			str = "100000000000000000001";
		}
		else
		{
			try
			{
				if( Application.platform == RuntimePlatform.Android )
				{
					AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
					AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
					str = jo.Call<string>("GP_GetGoogleMyID");
				}
			}
			catch
			{
			}
		}

		return str;
	}

	/// <summary>
	/// The fixed test value is used only while bElrotorTest is set. Otherwise the host's value is
	/// returned, or the empty string on failure.
	/// </summary>
	public string GP_GetGoogleMyImgURL()
	{
		string str = string.Empty;

		// As in GP_GetGoogleMyID, this check precedes the Android test, so the fixed value appears
		// on every platform.
		if( bElrotorTest == true )
		{
			str = "https://photos.example/test-player/photo.jpg?sz=50";
		}
		else
		{
			try
			{
				if( Application.platform == RuntimePlatform.Android )
				{
					AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
					AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
					str = jo.Call<string>("GP_GetGoogleMyImgURL");
				}
			}
			catch
			{
			}
		}

		return str;
	}

	/// <summary>
	/// Same three-way result as GP_GetGoogleMyID: fixed test name, host value, or empty.
	/// </summary>
	public string GP_GetGoogleMyName()
	{
		string str = string.Empty;

		if( bElrotorTest == true )
		{
			str = "테스트유저";
		}
		else
		{
			try
			{
				if( Application.platform == RuntimePlatform.Android )
				{
					AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
					AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
					str = jo.Call<string>("GP_GetGoogleMyName");
				}
			}
			catch
			{
			}
		}

		return str;
	}

	// 자신의 친구 리스트를 Request한다.
	public void FB_ReqScoreList()
	{
		// Returns nothing. The log is written before the platform check.
		Debug.Log("Unity FB_ReqScoreList()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_ReqScoreList");
			}
		}
		catch
		{
		}

	}

	// 친구 리스트 Request상태를 Check 한다.
	public int FB_GetScoreListState()
	{
		// 0 is both the fallback and a value the host may return. A caller cannot tell a failed or
		// non-Android call from a host-reported 0.
		int n = 0;

		Debug.Log("Unity FB_GetScoreListState()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				n = jo.Call<int>("FB_GetScoreListState");
			}
		}
		catch
		{
		}

		return n;
	}

	// 친구 Count를 얻어온다
	public int FB_FriendCount()
	{
		// Off Android this returns 0, so a caller looping from 0 to the count reads no friends.
		int n = 0;

		Debug.Log("Unity FB_FriendCount()");
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				n = jo.Call<int>("FB_FriendCount");
			}
		}
		catch
		{
		}

		return n;
	}

	// 친구 ID를 얻어온다
	public string FB_GetFriendID(int n)
	{
		// n is passed to the host unchanged. No check against FB_FriendCount is made here, so
		// range handling is left to the Java side.
		string str = string.Empty;

		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str = jo.Call<string>("FB_GetFriendID", n);
			}
		}
		catch
		{
		}

		return str;
	}

	// 친구 Name을 얻어온다
	public string FB_GetFriendName(int n)
	{
		// Same index contract as FB_GetFriendID. Returns empty when not on Android or on any
		// exception.
		string str = string.Empty;

		Debug.Log("Unity FB_GetFriendName() n = " + n);
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				str = jo.Call<string>("FB_GetFriendName", n);
			}
		}
		catch
		{
		}

		return str;
	}

	// 친구 Score를 얻어온다.
	public int FB_GetFriendScore(int n)
	{
		// Returns the host's score for index n, or 0 on any failure. A real score of 0 looks the
		// same as a failure.
		int nScore = 0;

		Debug.Log("Unity FB_GetFriendScore() n = " + n);
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				nScore = jo.Call<int>("FB_GetFriendScore", n);
			}
		}
		catch
		{
		}

		return nScore;
	}

	// 자신의 State를 얻어온다.
	public int FB_GetState()
	{
		// Reads the state as an int from the host. The fallback 0 is also returned off Android.
		int nState = 0;

		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				nState = jo.Call<int>("FB_GetState");
			}
		}
		catch
		{
		}

		return nState;
	}

	// 자신의 State를 저장
	public void FB_SetState(int n)
	{
		// Forwards n unchanged to the Java FB_SetState. The log is written on every platform.
		Debug.Log("Unity FB_SetState() n = " + n);
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_SetState", n);
			}
		}
		catch
		{
		}
	}

	// 페이스북 로그아웃
	public void FB_Logout()
	{
		// Fire-and-forget call with no arguments. Any failure is swallowed.
		Debug.Log("Unity FB_Logout");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_Logout");
			}
		}
		catch
		{
		}
	}

	// 페이스북 로그인
	public void FB_Login()
	{
		// Fire-and-forget like FB_Logout. Login status is read separately through FB_IsLogin.
		Debug.Log("Unity FB_Login()");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("FB_Login");
			}
		}
		catch
		{
		}
	}
	
	// Android만 가능
	public void UpdateGame()
	{
		// No-op off Android. The Java UpdateGame method takes no arguments.
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("UpdateGame");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// No-argument call to the Java method of the same name. The log runs on every platform.
	/// </summary>
	public void GP_MultiInvitedMessage()
	{
		Debug.Log("Unity GP_MultiInvitedMessage");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_MultiInvitedMessage");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same shape as GP_MultiInvitedMessage.
	/// </summary>
	public void GP_MultiInviteUser()
	{
		Debug.Log("Unity GP_MultiInviteUser");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_MultiInviteUser");
			}
		}
		catch
		{
		}
	}

	public void GP_leaveRoom()
	{
		Debug.Log("Unity GP_leaveRoom");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				// The Java method is named leaveRoom, without the GP_ prefix.
				jo.Call("leaveRoom");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// No-argument call. Paired with GP_InvitedYES, which calls a separate Java method.
	/// </summary>
	public void GP_InvitedNO()
	{
		Debug.Log("Unity GP_InvitedNO");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_InvitedNO");
			}
		}
		catch
		{
		}
	}

	public void GP_InvitedYES()
	{
		Debug.Log("Unity GP_InvitedYES");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_InvitedYES");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// The C# name differs from the Java method it calls, so a rename on either side must update
	/// the string.
	/// </summary>
	public void GP_Logout()
	{
		Debug.Log("Unity GP_Logout");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GooglePlusLogout");
			}
		}
		catch
		{
		}
	}

	public void GP_StartGoogle()
	{
		// With the test flag set, the method returns before logging or calling the host.
		if( bElrotorTest == true ){ return; }

		Debug.Log("Unity GP_StartGoogle()");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("StartGoogle");
				Debug.Log("UNITY GP_StartGoogle Call!! later");
			}
		}
		catch
		{
		}
	}

	public void GP_Login()
	{
		// With bElrotorTest set, no host call is made. Instead a pending login kind from
		// PacketSyncInfo picks the next scene. For example, kind 2 sets nScene to 9798 and then
		// resets the kind to 0.
		if( bElrotorTest == true )
		{
			// Cleared first, on every test-mode call, even when no login kind is pending.
			PacketSyncInfo.getInstance.m_bSendGpLogin = false;
	
			Debug.Log("GoogleKindLogin() = " + PacketSyncInfo.getInstance.IsGoogleKindLogin());
			// Each comparison below reads IsGoogleKindLogin again rather than caching it in a
			// local.
			if( PacketSyncInfo.getInstance.IsGoogleKindLogin() != 0 )
			{
				if( PacketSyncInfo.getInstance.IsGoogleKindLogin() == 1 )
				{
					MainApp.getInstance.nScene = 8798;
				}
				else if( PacketSyncInfo.getInstance.IsGoogleKindLogin() == 2 )
				{
					MainApp.getInstance.nScene = 9798;
				}
				else if( PacketSyncInfo.getInstance.IsGoogleKindLogin() == 3 )
				{
					MainApp.getInstance.nScene = 9799;
					Debug.Log("GoogleKindLogin() 9799 call!");
				}
				else if( PacketSyncInfo.getInstance.IsGoogleKindLogin() == 4 )
				{
					MainApp.getInstance.nScene = 9780;
					Debug.Log("GoogleKindLogin() 9780 call!");
				}
				
				// The reset means a second GP_Login call leaves nScene alone. A kind outside 1 to
				// 4 is cleared without changing the scene.
				PacketSyncInfo.getInstance.setGoogleKindLogin(0);
			}

			// Test mode never reaches the host login call below.
			return; 
		}

		Debug.Log("Unity GP_Login()");
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				// This Java method name differs from GP_Login.
				jo.Call("GooglePlusLogin");
			}
		}
		catch
		{
		}
	}

	public bool GP_IsLogin()
	{
		bool bRtn = false;

		// Test mode reports logged in on every platform before the Android check.
		if( bElrotorTest == true )
		{
			return true; 
		}

		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				bRtn = jo.Call<bool>("GooglePlus_IsLogin");
			}
		}
		catch
		{
		}

		return bRtn;
	}

	public bool FB_IsLogin()
	{
		// Has no test-flag branch, unlike GP_IsLogin. It returns false off Android or after any
		// exception.
		bool bRtn = false;
		try{
			if( Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				bRtn = jo.Call<bool>("FB_IsLogin");
			}
		}
		catch
		{
		}

		return bRtn;
	}

	/// <summary>
	/// Calls a Java method whose name differs from this one. Nothing is returned.
	/// </summary>
	public void MeTapsLink()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("goMetapsOfferWall");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same pattern as MeTapsLink, with its own differently named Java method.
	/// </summary>
	public void TapJoyLink()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("UseTapJoy");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards nItemType unchanged. No result comes back to C#.
	/// </summary>
	public void MakeMoney(int nItemType)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("MakeMoney", nItemType);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Despite the get prefix this is a void call to the Java getCountry method, so nothing is
	/// returned to the caller.
	/// </summary>
	public void getKRCode()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("getCountry");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// No-argument, fire-and-forget call.
	/// </summary>
	public void ShowChartboost()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("ShowChartboost");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Paired with HideDirectBanner. Each calls its own Java method.
	/// </summary>
	public void ShowDirectBanner()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("ShowDirectBanner");
			}
		}
		catch
		{
		}
	}

	public void HideDirectBanner()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("HideDirectBanner");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Fire-and-forget. Its outcome is not returned here.
	/// </summary>
	public void AdVideoShowCheck()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("AdVideoShowCheck");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns the host's bool, or false when not on Android or after any exception.
	/// </summary>
	public bool IsAdShow()
	{
		bool bRtn = false;
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				bRtn = jo.Call<bool>("IsAdShow");
			}
		}
		catch
		{
		}

		return bRtn;
	}

	/// <summary>
	/// No-argument call. Failures are swallowed.
	/// </summary>
	public void ExitBannerDelete()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("ExitBannerDelete");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Saves game data and configuration before asking the host for its exit dialog. Both saves run
	/// on every platform and sit outside the try, so an exception from either stops the method
	/// before the dialog call.
	/// </summary>
	public void ExitGame()
	{
		MainApp.getInstance.saveGameData();
		MainApp.getInstance.saveConfiguration();
		
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("exitGameDialog");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Sends appID, bpIP and bpPort in that order to the Java initAPLib. Their values at the moment
	/// of the call are what the host receives.
	/// </summary>
	public void InitAPLib()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("initAPLib", appID, bpIP, bpPort);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards itemID to a Java method with a Wrapper suffix. Any result reaches C# by other
	/// means, not through this void method.
	/// </summary>
	public void PopPurchaseDlg(string itemID)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("popPurchaseDlgWrapper", itemID);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same shape as PopPurchaseDlg, calling the auth wrapper for one itemID.
	/// </summary>
	public void SendItemAuth(string itemID)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("sendItemAuthWrapper", itemID);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Takes no item ID, unlike SendItemAuth.
	/// </summary>
	public void SendItemWholeAuth()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("sendItemWholeAuthWrapper");
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards itemID to the use wrapper. Failures are swallowed.
	/// </summary>
	public void SendItemUse(string itemID)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("sendItemUseWrapper", itemID);
			}
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// The float Rect values are cast to int, which truncates toward zero. For example, x 10.7
	/// becomes 10, width 320.9 becomes 320 and x -2.5 becomes -2. The four values follow url as
	/// separate ints.
	/// </summary>
	public void OpenBrowser(string url, Rect rc)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("OpenWebWindow", url, (int)rc.x, (int)rc.y, (int)rc.width, (int)rc.height );
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// No-argument call. Off Android it does nothing.
	/// </summary>
	public void OpenReview()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("OpenReview" );
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Only NullReferenceException is caught here, so other bridge exceptions reach the caller.
	/// </summary>
	public void SaveViewFullAd(int n)
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("SaveViewFullAd", n );
			}
		}
 		catch (System.NullReferenceException)
		{
		}
	}

	/// <summary>
	/// Same narrow NullReferenceException catch as SaveViewFullAd.
	/// </summary>
	public void ShowViewFullAd()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("ShowViewFullAd" );
			}
		}
 		catch (System.NullReferenceException)
		{
		}
	}

	/// <summary>
	/// Bare catch, unlike the two methods above it.
	/// </summary>
	public void GP_loadInsertAd()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_loadInsertAd" );
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same pattern as GP_loadInsertAd, calling the Java GP_ShowInsertAd with no arguments.
	/// </summary>
	public void GP_ShowInsertAd()
	{
		try
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jcl 		= new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
				AndroidJavaObject jo 		= jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("GP_ShowInsertAd" );
			}
		}
		catch
		{
		}
	}
}
