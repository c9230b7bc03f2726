/*
 * Exposes native iOS functions to Unity scripts as public static methods, one for each private
 * extern, and each wrapper forwards its arguments and return value with no checks or conversion.
 * The features reached this way are logging, dialogs, an album, ads, purchases, version and
 * country queries, and Facebook login, scores and wall posts. Several features are read by polling
 * integer state codes rather than through callbacks.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class XcodeBinding : MonoBehaviour {

	/// <summary>
	/// "__Internal" makes these externs resolve to symbols linked into the app's own executable.
	/// Outside such a build, calling them throws at the call site.
	/// </summary>
	[DllImport ("__Internal")] 
	private static extern void _showLog(string s);

	[DllImport ("__Internal")] 
	private static extern void _InitAlbum(int n);

	[DllImport ("__Internal")] 
	private static extern void _showAlbum(string s);

	[DllImport ("__Internal")] 
	private static extern void _showSimpleDialog(string s); // 간단한 창팝업.

	[DllImport ("__Internal")] 
	private static extern void _showChartBoost();
	[DllImport ("__Internal")] 
	private static extern void _doPurchase(int nItem);
    [DllImport ("__Internal")] 
	private static extern string _getVersionName();
    [DllImport ("__Internal")] 
	private static extern string _getVersionCode();
    [DllImport ("__Internal")] 
	private static extern int _getPurchaseState();
	[DllImport ("__Internal")] 
	private static extern int _UnityStopActivityIndicator();


	[DllImport ("__Internal")] 
	private static extern string _FB_GetFacebookMyID();
	[DllImport ("__Internal")] 
	private static extern string _FB_GetFacebookMyName();

	[DllImport ("__Internal")] 
	private static extern int _FB_GetState();
	[DllImport ("__Internal")] 
	private static extern void _FB_SetState(int n);
	[DllImport ("__Internal")] 
	private static extern void _FB_SendHighScore(int n);

	[DllImport ("__Internal")] 
	private static extern int _FB_GetScoreListState();
	[DllImport ("__Internal")] 
	private static extern void _FB_ReqScoreList();
	[DllImport ("__Internal")] 
	private static extern string _FB_GetJsonData();

	[DllImport ("__Internal")] 
	private static extern bool _FB_IsLogin();

	[DllImport ("__Internal")] 
	private static extern void _FB_Login();

	[DllImport ("__Internal")] 
	private static extern void _UpdateGame();

	[DllImport ("__Internal")] 
	private static extern void _FB_Logout();

	[DllImport ("__Internal")] 
	private static extern void _FB_PostWall(string s, string s2, string s3); // caption, description, link

	[DllImport ("__Internal")] 
	private static extern string _getCountry();

	
	public static void showSimpleDialog(string s)
	{
		_showSimpleDialog(s);
	}

	
	public static void showLog(string s)
	{
		_showLog(s); // Pure objective-c function
	}

	/// <summary>
	/// The integer is handed to the native side unchanged; this code applies no range check.
	/// </summary>
	public static void InitAlbum(int n)
	{
		_InitAlbum(n);
	}

	public static void showAlbum(string s)
	{
		_showAlbum(s);
	}

	public static void showChartBoost ()
	{
		_showChartBoost();
	}

	public static string getVersionName ()
	{
		return _getVersionName();

	}

	public static string getVersionCode ()
	{
		return _getVersionCode();

	}


	
	/// <summary>
	/// Returns nothing, so the result of a purchase has to be read later through getPurchaseState.
	/// </summary>
	public static void doPurchase (int nItem)
	{
		_doPurchase(nItem);
	}

	public static int getPurchaseState ()
	{
		return _getPurchaseState();

	}

	public static void UnityStopActivityIndicator ()
	{
		_UnityStopActivityIndicator();
	}

	public static string FB_GetFacebookMyID()
	{
		return _FB_GetFacebookMyID();
	}

	public static string FB_GetFacebookMyName()
	{
		return _FB_GetFacebookMyName();
	}

	public static void FB_SendHighScore(int n)
	{
		_FB_SendHighScore(n);
	}

	/// <summary>
	/// Only starts the request. Callers poll FB_GetScoreListState and read FB_GetJsonData once it
	/// reports 2.
	/// </summary>
	public static void FB_ReqScoreList()
	{
		_FB_ReqScoreList();
	}

	// scene에서 0이면 메인, 1이면 인게임.
	// state에서 0이면 처음, 1이면 로그인창 떠있고 버튼 선택하기 전이면(취소 아직), 2이면 로그인 성공이거나 취소한 상황.
	public static int FB_GetState()
	{
		return _FB_GetState();
	}

	/// <summary>
	/// The value goes through unchecked; the state codes listed above FB_GetState describe what it
	/// means.
	/// </summary>
	public static void FB_SetState(int n)
	{
		_FB_SetState(n);
	}

	// 리턴값으로 0이면 준비 안됨, 1이면 다운로드중, 2이면 로딩 완료.
	public static int FB_GetScoreListState()
	{
		return _FB_GetScoreListState();
	}

	public static string FB_GetJsonData()
	{
		return _FB_GetJsonData();
	}

	/// <summary>
	/// With default marshalling, this bool is read as a 4-byte value returned by the native
	/// function.
	/// </summary>
	public static bool FB_IsLogin()
	{
		return _FB_IsLogin();
	}

	public static void FB_Login()
	{
		_FB_Login();
	}

	public static void UpdateGame ()
	{
		_UpdateGame();

	}

	public static void FB_Logout()
	{
		_FB_Logout();
	}

	/// <summary>
	/// The three strings are passed by position, so swapping arguments swaps caption, description
	/// and link.
	/// </summary>
	public static void FB_PostWall(string s, string s2, string s3) // caption, description, link 로 넘음.
	{
		_FB_PostWall(s, s2, s3);
	}

	/// <summary>
	/// The native string is returned as-is; this code adds no fallback for an empty result.
	/// </summary>
	public static string getCountry()
	{
		return _getCountry(); // Pure objective-c function
	}

}
