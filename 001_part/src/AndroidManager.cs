/*
 * Receives string callbacks and hands them on to MainApp.getInstance, parsing integers or trimming
 * text first where a handler needs it. Some handlers also hide or show the wait indicator, or
 * clear the in-app flag in PacketSyncInfo, before forwarding. Apart from androidLog the class
 * holds no state, so every forwarding handler depends on the MainApp singleton already existing.
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour {
	private static AndroidManager _instance = null;
	private static object syncRoot = new System.Object();
	public string androidLog = "No Log";

	void Awake() {
	}

	// Use this for initialization
	void Initialize () {
		TStoreInAppManager.Instance.InitAPLib();
	}
	
	/// <summary>
	/// Creates the shared instance the first time it is read; the null check runs under syncRoot.
	/// </summary>
	public static AndroidManager Instance {
		get {
			lock(syncRoot) {
				if (_instance == null)
					_instance = new AndroidManager();
				
			}
			return _instance;
		}
	}

	private void AndroidLog(string newAndroidLog)
	{
		androidLog = newAndroidLog;
	}

	private void MeTapsResult(string strReturn)
	{
		MainApp.getInstance.MeTapsResult(strReturn);
	}

	private void TapJoyResult(string strReturn)
	{
		MainApp.getInstance.TapJoyResult(strReturn);
	}
	
	private void TapJoyEarn(string strReturn)
	{
		// int.Parse throws FormatException for non-numeric text and OverflowException beyond int
		// range, so the reward string must be a plain integer.
		int nTapJoyReward = int.Parse(strReturn);
		MainApp.getInstance.TapJoyEarn( nTapJoyReward );
	}

	public void GooglePlusInvited(string strMsg)
	{
		Debug.Log("Unity GooglePlusInvited()!");
		MainApp.getInstance.GooglePlusInvited( strMsg );
	}
	
	public void GoogleJoinCancel(string strMsg)
	{
		Debug.Log("Unity GoogleJoinCancel()!");
		MainApp.getInstance.GoogleJoinCancel( strMsg );
	}
	
	public void GooglePlusLoginSucess()
	{
		Debug.Log("Unity GooglePlusLoginSucess()!");
		MainApp.getInstance.GooglePlusLogin( true );
	}
	
	public void GooglePlusLoginFail()
	{
		Debug.Log("Unity GooglePlusLoginFail()!");		
		MainApp.getInstance.GooglePlusLogin( false );	
	}
	
	public void GooglePlusLogOut()
	{
		Debug.Log("Unity GooglePlusLogOut()!");
		MainApp.getInstance.GooglePlusLogOut();
	}
	
	public void FB_reward()
	{
		MainApp.getInstance.FB_reward();
	}
	
	public void setVideoAdShow(string strAdShow)
	{
		// Only "1" turns video display on; any other integer, such as "0" or "2", turns it off,
		// and non-numeric text throws before the flag changes.
		int nType = int.Parse(strAdShow);
		if( nType == 1 ) {
			MainApp.getInstance.m_bVideoShow = true;	
		}
		else {
			MainApp.getInstance.m_bVideoShow = false;	
		}
		Debug.Log("Android call setVideoAdShow() Item = " + strAdShow + "nType = " + nType );
	}
	
	public void SimplePopup(string strItem)
	{
		// The wait indicator is hidden before parsing, so it is cleared even when int.Parse throws
		// on the item string.
		MainApp.getInstance.ShowWait(false);
		int nItem = int.Parse(strItem);		
		MainApp.getInstance.SimplePopup(nItem);
	}
	
	public void CompleteFullAd()
	{
		MainApp.getInstance.ShowWait(false);
		MainApp.getInstance.CompleteFullAd();
	}
	
	public void dighehsqjfdjTek(string strItem)
	{
		// The in-app process flag is cleared before the result string is passed on.
		PacketSyncInfo.getInstance.setInAppProcess(false);
		MainApp.getInstance.dighehsqjfdjTek( strItem );	
	}
	
	
	public void GoogleRoomCreated(string strTargetID)
	{
		// Surrounding whitespace and line breaks are stripped so MainApp receives the bare ID.
		strTargetID = strTargetID.Trim();
		Debug.Log("Unity GoogleRoomCreated strTargetID = " + strTargetID);		
		MainApp.getInstance.GoogleMakeRoom( strTargetID );
	}
	
	public void ShowWaitTrue()
	{
		Debug.Log("Unity ShowWaitTrue Call!!");
		MainApp.getInstance.ShowWait( true );
	}
	
	public void ShowWaitFalse()
	{
		Debug.Log("Unity ShowWaitFalse Call!!");
		MainApp.getInstance.ShowWait( false );
	}
	
	public void GoogleJoinedCancelRoom()
	{
		Debug.Log("Unity GoogleJoinedCancelRoom");
		MainApp.getInstance.GoogleJoinedCancelRoom();
	}
	
	
	public void GoogleJoinedRoom(string strTargetID)
	{
		strTargetID = strTargetID.Trim();
		Debug.Log("Unity GoogleJoinedRoom strTargetID = " + strTargetID);
		MainApp.getInstance.GoogleJoinRoom( strTargetID );
	}
	
	public void GoogleInAppResult(string strComposition)
	{
		strComposition = strComposition.Trim();
		MainApp.getInstance.GoogleInAppResult( strComposition );
	}
	
	public void getContry( string strContry )
	{
		// An empty code falls back to "KR", and both country fields get the upper-cased value, so
		// "us" is stored as "US"; a null argument throws on Length.
		if( strContry.Length == 0 ) {
			strContry = "KR";	
		}
		MainApp.getInstance.strServerSendContryCode = strContry.ToUpper();			
		MainApp.getInstance.strContryCode = strContry.ToUpper();
	}
	
	public void pauseCall()
	{	
		MainApp.getInstance.SleepLeave();
	}
	
	public void showLoadMyphoto()
	{
		MainApp.getInstance.m_bMyImageDownLoad = true;
	}
	
	public void Check() {
		Debug.Log("Unity AndroidManager Check() call!");
	}
}
