using System;
using System.Text;
#if UNITY_5
using UnityEngine;
#endif

public partial class MainApp : MainBase
{
	public void parseAchievement(string strParsor)
	{
		string[] strValue = strParsor.Split( ',' );
		
		for( int i = 0; i < 10; i ++ ) {
			AchievementInfo.getInstance.pAchievement[ i ].setLevel( int.Parse( strValue[ i ] ));
		}

		for( int i = 0; i < 10; i ++ ) {
			if( int.Parse( strValue[ i + 10 ] ) == 1 ) {
				AchievementInfo.getInstance.pAchievement[ i ].setComplete( true );
			}
			else {
				AchievementInfo.getInstance.pAchievement[ i ].setComplete( false );
			}
		}
		
		int nValue = 20;
		for( int i = 0; i < 10; i ++ ) {
			for( int j = 0; j < 3; j ++ ) {				
				if( int.Parse( strValue[ nValue ] ) == 1 ) {
					puzzleInfo.getInstance.bQuestComplete[j, i] = true;
				}
				else {
					puzzleInfo.getInstance.bQuestComplete[j, i] = false;	
				}
				nValue ++;
			}
		}
		
		puzzleInfo.getInstance.m_nMaxSuccessiveAttendance 		= defText.nQuest[ 0, AchievementInfo.getInstance.pAchievement[ 0 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxWinCount 					= defText.nQuest[ 1, AchievementInfo.getInstance.pAchievement[ 1 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxSuccessiveWinCount 		= defText.nQuest[ 2, AchievementInfo.getInstance.pAchievement[ 2 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxGoblinUnitCreateCount 		= defText.nQuest[ 3, AchievementInfo.getInstance.pAchievement[ 3 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxThunderBolt 				= defText.nQuest[ 4, AchievementInfo.getInstance.pAchievement[ 4 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxEnemyUnitDieCount 			= defText.nQuest[ 5, AchievementInfo.getInstance.pAchievement[ 5 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxUnitCreateCount 			= defText.nQuest[ 6, AchievementInfo.getInstance.pAchievement[ 6 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxEnemyCastleDestroyCount 	= defText.nQuest[ 7, AchievementInfo.getInstance.pAchievement[ 7 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxStructureCreateCount 		= defText.nQuest[ 8, AchievementInfo.getInstance.pAchievement[ 8 ].getCaculateLevel() ];
		puzzleInfo.getInstance.m_nMaxGoldCount 					= defText.nQuest[ 9, AchievementInfo.getInstance.pAchievement[ 9 ].getCaculateLevel() ];

		for( int i = 0; i < 10; i ++ ) {
			if( AchievementInfo.getInstance.pAchievement[ i ].m_nLevel >= 3 ) {
				puzzleInfo.getInstance.m_nQuestLevel[i] = 2;	
			}	
			else {
				puzzleInfo.getInstance.m_nQuestLevel[i] = AchievementInfo.getInstance.pAchievement[ i ].getLevel();
			}			
		}
	}
	//서버에 저장하기 위한 도전과제 대전수 저장
	public StringBuilder getStrNetQuestInfo()
	{
		StringBuilder stringBuilder = new StringBuilder( string.Empty );
		for( int i = 0; i < 9; i ++ ) {
			stringBuilder.Append( TrophyInfo.getInstance.m_nComplete[ i ] ).Append( "," );			
		}
		stringBuilder.Append( TrophyInfo.getInstance.m_nMultiGameCount );
		return stringBuilder;
	}
	public StringBuilder getStrStageClear()
	{
		// Level//스테이지 클리어 정보 
		StringBuilder stringBuilder = new StringBuilder( string.Empty );
		for(int i=0;i<65;i++)
		{
			stringBuilder.Append( DataInfo.getInstance.stageClearValue[0,i]);
			if (i !=64 )
				stringBuilder.Append( "," );			

		}
		return stringBuilder;
	}
	public void parseNetQuestInfo( string strParsor )
	{
		string[] strValue = strParsor.Split( ',' );
		for( int i = 0; i < 9; i ++ ) {
			TrophyInfo.getInstance.m_nComplete[ i ] = int.Parse( strValue[ i ] );				
		}
		TrophyInfo.getInstance.m_nMultiGameCount = int.Parse( strValue[ 9 ] );
	}
	public void parseStageClear( string strParsor )
	{
		string[] strValue = strParsor.Split( ',' );

		for(int i=0;i<65;i++)
		{
			DataInfo.getInstance.stageClearValue[0,i] =int.Parse( strValue[i] );
		}
	}
	//서버에 저장하기 위한 도전과제 퍼즐정보 저장
	public StringBuilder getStrPuzzleInfo()
	{
		StringBuilder stringBuilder = new StringBuilder( string.Empty );
		for( int i = 0; i < 30; i ++ ) {
			if( puzzleInfo.getInstance.IsPuzzle( i ) )
				stringBuilder.Append( "1" );
			else
				stringBuilder.Append( "0" );
			if( i != 29 ) {
				stringBuilder.Append( "," );							
			}
		}
		return stringBuilder;
	}
	public void parsePuzzleInfo( string strParsor )
	{
		string[] strValue = strParsor.Split( ',' );
		for( int i = 0; i < 30; i ++ ) {
			if( int.Parse( strValue[ i ] ) == 1 ) {
				puzzleInfo.getInstance.setPuzzle( i, true );
			}
			else {
				puzzleInfo.getInstance.setPuzzle( i, false );
			}
		}
	}
	//서버에 저장하기 위한 보유중인 캐릭 정보 저장
	public StringBuilder getStrHaveCharacter()
	{
		StringBuilder stringBuilder = new StringBuilder( string.Empty );
		stringBuilder.Append( DataInfo.getInstance.getStructureType() );
		stringBuilder.Append( "," );
		for( int i = 0; i < 12; i ++ ) {
			stringBuilder.Append( DataInfo.getInstance.getHaveCharacter( i ) );
			if( i != 11 ) {
				stringBuilder.Append( "," );							
			}
		}
		return stringBuilder;
	}
	public void parseHaveCharacter( string strParsor )
	{
		string[] strValue = strParsor.Split( ',' );
		DataInfo.getInstance.setStructureType( int.Parse( strValue[ 0 ] ) );
		for( int i = 0; i < 12; i ++ ) {
			DataInfo.getInstance.setHaveCharacter (i, int.Parse( strValue[ i + 1]));
		}
	}
	public bool saveAttendanceData()
	{
		if( Ctrl.theRMS.open( def.strAttendanceData, true ) ) {
			Ctrl.theRMS.writeInt( DataInfo.getInstance.m_nAttendanceWeekDay );
			Ctrl.theRMS.writeInt( DataInfo.getInstance.m_nSuccessiveAttendance );
			Ctrl.theRMS.close();

			return true;
		}
		return false;
	}
	public bool loadAttendanceData()
	{
		if( Ctrl.theRMS.open( def.strAttendanceData, false ) ) {
			DataInfo.getInstance.m_nAttendanceWeekDay 		= Ctrl.theRMS.readInt();
			DataInfo.getInstance.m_nSuccessiveAttendance 	= Ctrl.theRMS.readInt();
			
			Ctrl.theRMS.close();
			
			return true;
		}

		return false;
	}
	public void CalCulateAttendance( int nServerAttendanceData )
	{
		DataInfo.getInstance.m_bServerAttendance = false;

		if( DataInfo.getInstance.m_nAttendanceWeekDay == -1 ) {
			DataInfo.getInstance.m_nAttendanceWeekDay		= nServerAttendanceData;
			DataInfo.getInstance.m_nSuccessiveAttendance 	= 0;		
			DataInfo.getInstance.m_bServerAttendance = true;
			saveAttendanceData();
			return;
		}
		
		int nTemp = DataInfo.getInstance. m_nAttendanceWeekDay;
		if( nTemp != nServerAttendanceData ) {
			nTemp ++;
			if( nTemp > 7 ) {
				nTemp = 1;
			}
			if( nServerAttendanceData == nTemp ) {
				DataInfo.getInstance.m_bServerAttendance = true;
				DataInfo.getInstance.IncrementSuccessiveAttendance();
				DataInfo.getInstance.m_nAttendanceWeekDay = nServerAttendanceData;
				saveAttendanceData();
			}
			else {
				DataInfo.getInstance.m_bServerAttendance = true;
				DataInfo.getInstance.m_nSuccessiveAttendance 	= 0;		
				DataInfo.getInstance.m_nAttendanceWeekDay = nServerAttendanceData;
				saveAttendanceData();
			}
		}
	}
	public bool loadGameData()
	{

		if( Ctrl.theRMS.open( def.strGameData, false ) == true )
		{
            // SkillInfo
			DataInfo.getInstance.m_nSkillSpendMoney = Ctrl.theRMS.readLong();
			
			for( int i = 0; i < 4; i ++ ) {
				for( int j = 0; j < 10; j ++ ) {
					DataInfo.getInstance.haveSkill[ i, j ] = (int)def.protectData( Ctrl.theRMS.readInt() );		
				}
			}
			
			for( int i = 0; i < 4; i ++ ) {
				for( int j = 0; j < 10; j ++ ) {
					DataInfo.getInstance.ableNewSkill[ i, j ]  = Ctrl.theRMS.readBool();		
				}
			}
			
			for( int i = 0; i < 4; i ++ ) {
				for( int j = 0; j < 10; j ++ ) {
					DataInfo.getInstance.upgradeSkill[ i, j ]  = Ctrl.theRMS.readInt();		
				}
			}
			
			for( int i = 0; i < 7; i ++ )
			{
				DataInfo.equipSkill[ i ].nLevel    = Ctrl.theRMS.readInt();
				DataInfo.equipSkill[ i ].nIndex    = Ctrl.theRMS.readInt();
				DataInfo.equipSkill[ i ].nUpgrade  = Ctrl.theRMS.readInt();
            }
			
			DataInfo.getInstance.m_nMaxEquipInventory = Ctrl.theRMS.readInt(); 		// 아이템장착인벤토리
			
            for( int i = 0; i < 5; i ++ ) {
				DataInfo.getInstance.m_nHaveItem[ i ] = (int)def.protectData(Ctrl.theRMS.readInt());
			}
			
			for( int j = 0; j < 3; j ++ ) {
				DataInfo.getInstance.m_nEquipItem[ j ] = Ctrl.theRMS.readInt();
			}
			
			//=== Stage Quest Info set
			puzzleInfo.getInstance.m_nSuccessiveAttendance 		= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nThunderBolt 				= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nWinCount 					= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nSuccessiveWinCount 		= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nUnitCreateCount 			= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nStructureCreateCount 		= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nEnemyUnitDieCount 		= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nGoblinUnitCreateCount 	= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nGoldCount 				= Ctrl.theRMS.readInt();
			puzzleInfo.getInstance.m_nEnemyCastleDestroyCount 	= Ctrl.theRMS.readInt();
			
			DataInfo.getInstance.m_bReivewComplete				= Ctrl.theRMS.readBool();
			DataInfo.getInstance.m_nMultiPlayBonus				= Ctrl.theRMS.readInt(); 
			
            for( int i = 0; i < 10; i ++ ) {
				AchievementInfo.getInstance.pAchievement[ i ].setLevel( Ctrl.theRMS.readInt() );
				AchievementInfo.getInstance.pAchievement[ i ].setComplete( Ctrl.theRMS.readBool() );
            }

			puzzleInfo.getInstance.m_nMaxSuccessiveAttendance 		= defText.nQuest[ 0, AchievementInfo.getInstance.pAchievement[ 0 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxWinCount 					= defText.nQuest[ 1, AchievementInfo.getInstance.pAchievement[ 1 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxSuccessiveWinCount 		= defText.nQuest[ 2, AchievementInfo.getInstance.pAchievement[ 2 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxGoblinUnitCreateCount 		= defText.nQuest[ 3, AchievementInfo.getInstance.pAchievement[ 3 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxThunderBolt 				= defText.nQuest[ 4, AchievementInfo.getInstance.pAchievement[ 4 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxEnemyUnitDieCount 			= defText.nQuest[ 5, AchievementInfo.getInstance.pAchievement[ 5 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxUnitCreateCount 			= defText.nQuest[ 6, AchievementInfo.getInstance.pAchievement[ 6 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxEnemyCastleDestroyCount 	= defText.nQuest[ 7, AchievementInfo.getInstance.pAchievement[ 7 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxStructureCreateCount 		= defText.nQuest[ 8, AchievementInfo.getInstance.pAchievement[ 8 ].getCaculateLevel() ];
			puzzleInfo.getInstance.m_nMaxGoldCount 					= defText.nQuest[ 9, AchievementInfo.getInstance.pAchievement[ 9 ].getCaculateLevel() ];

			//Quest Complete
	        for( int i = 0; i < 10; i ++ ) {
				for( int j = 0; j < 3; j ++ ) {				
					puzzleInfo.getInstance.bQuestComplete[j, i] = Ctrl.theRMS.readBool();	
	            }
			}			
			
			//Level
			for( int i = 0; i < 65; i ++ ) {				
				DataInfo.getInstance.stageClearValue[0,i]= Ctrl.theRMS.readInt();	
            }
			
			//Level
			for( int i = 0; i < 10; i ++ ) {
				if( AchievementInfo.getInstance.pAchievement[ i ].m_nLevel >= 3 ) {
					puzzleInfo.getInstance.m_nQuestLevel[i] = 2;	
				}	
				else {
					puzzleInfo.getInstance.m_nQuestLevel[i] = AchievementInfo.getInstance.pAchievement[ i ].getLevel();
				}			
            }
			
			for( int i = 0; i < 30; i ++ ) {
				puzzleInfo.getInstance.setPuzzle( i, Ctrl.theRMS.readBool() );
            }

			int nSavedAttendanceWeekDay = Ctrl.theRMS.readInt();
			int nSavedAttendanceDay = Ctrl.theRMS.readInt();
			int nSavedAttendanceDayWeek = Ctrl.theRMS.readInt();
			nSavedAttendanceDayWeek ++;
			if( nSavedAttendanceDayWeek > 6 ) {
				nSavedAttendanceDayWeek = 0;
			}
			if( nSavedAttendanceWeekDay != System.DateTime.Now.Month || nSavedAttendanceDay != System.DateTime.Now.Day ) {
				bAttendance = true;
				DataInfo.getInstance.setAttendance( bAttendance );
				if( nSavedAttendanceDayWeek == (int)System.DateTime.Now.DayOfWeek ) {
					puzzleInfo.getInstance.IncrementSuccessiveAttendance();			
				}
				else {
					puzzleInfo.getInstance.InitSuccessiveAttendance();
				}
			}
			else {
				bAttendance = false;
				DataInfo.getInstance.setAttendance( bAttendance );
			}
			nNowDay = System.DateTime.Now.Day;
			nNowMonth = System.DateTime.Now.Month;
			nNowDayWeek = (int)System.DateTime.Now.DayOfWeek;
			
			strUserName = Ctrl.theRMS.readVarString();
			if( strUserName != null ) {
				strUserName = strUserName.Trim();
			}
			for( int i = 0; i < 9; i ++ ) {
				TrophyInfo.getInstance.m_nComplete[ i ] = Ctrl.theRMS.readInt();
			}
			TrophyInfo.getInstance.m_nMultiGameCount = Ctrl.theRMS.readInt();
			
			Ctrl.theRMS.close();
			return true;
		}
		DataInfo.getInstance.InitHaveSkill( true );			// 초기 스킬 습득
		DataInfo.getInstance.m_bInitServerData = true; 		//Server Buff Data 초기화 되었음.
		puzzleInfo.getInstance.init();
		
		TrophyInfo.getInstance.init();
		
		bDiamondInit = true;
		strGameID = "elroro";
		strUserName = string.Empty;
		
		nNowMonth = System.DateTime.Now.Month;
		nNowDay = System.DateTime.Now.Day;
		nNowDayWeek = (int)System.DateTime.Now.DayOfWeek;
		
		bAttendance = true;
		DataInfo.getInstance.setAttendance( bAttendance );
        puzzleInfo.getInstance.IncrementSuccessiveAttendance();
		
		UnityEngine.Debug.Log( "2Load GameData SetMyID() = " + strUserName );
		if( strUserName != string.Empty ) {
			StageInfo.getInstance.SetMyID	( strUserName );
		}
	
		StageInfo.getInstance.SetStage( 1 );
		for(int i=0;i<65;i++)
		{	
			DataInfo.getInstance.stageClearValue[0,i] = -1;	
		}
		DataInfo.getInstance.stageClearValue[0,0] = 0;
		DataInfo.getInstance.InitMultiPlayBonus();
		DataInfo.getInstance.m_bReivewComplete	= false;
		saveGameData();
		
		my.UUID = string.Empty;
		return false;
	}

	public void InitGameData()
	{
		DataInfo.getInstance.InitHaveSkill(true);
		puzzleInfo.getInstance.init();
		setDefault();
		saveConfiguration();
		nLevel = def.protectData( 1L );
		nBestScore = nDiamondCount = nExp = 0;
		bDiamondInit = true;
		strGameID = "elroro";
		strUserName = string.Empty;
		
		nNowMonth = System.DateTime.Now.Month;
		nNowDay = System.DateTime.Now.Day;
		nNowDayWeek = (int)System.DateTime.Now.DayOfWeek;
		
		bAttendance = true;
		DataInfo.getInstance.setAttendance( bAttendance );
        puzzleInfo.getInstance.IncrementSuccessiveAttendance();
		if( strUserName != string.Empty ) {
			StageInfo.getInstance.SetMyID	( strUserName );
		}
		UnityEngine.Debug.Log( "InitGameData SetMyID = " + strUserName );
		StageInfo.getInstance.SetStage( 1 ); 

		saveGameData();
		my.UUID = string.Empty;
	}
	
	public static MainApp getInstance
	{
		get{
			lock( syncRoot ) {
				if( instance == null ) {
					instance = new MainApp();
				}
				return instance;
			}
		}
	}
	
	public void setMyPopupPhoto( UnityEngine.Texture2D pTexture, int nWidth, int nHeight )
	{
		if( pTexture != null && imgMyPhotoTexture2D == null ) {
			imgMyPhotoTexture2D = pTexture;
		}
		if( imgPopupMyPhoto == null && imgMyPhotoTexture2D != null ) {
			imgPopupMyPhoto = new Image2D( imgMyPhotoTexture2D, nWidth, nHeight );
		}
	}
	
	public bool IsSingleGame()
	{
		bool bRet = false;
		
		if( getInstance.nGameState == 9 ||
			getInstance.nGameState == 8 ||
			getInstance.nGameState == 20 ) {
			bRet = true;
		}
		return bRet;
	}
	
	public bool IsNetworkPopUp()
	{
		bool bRet = false;
		
		if( getInstance.nGameState == 9 ||
			getInstance.nGameState == 8 ||
			nPopupState == 4096 ) {
			bRet = true;
		}
		return bRet;
	}
	
	public float Level( int Exp )
	{
		return UnityEngine.Mathf.Log(((Exp * 50) + 1300f) / 1000f) / UnityEngine.Mathf.Log(1.3f);
	}
	
	public static int GetLevel( int Exp )
	{
		return (int)(UnityEngine.Mathf.Log(((Exp * 50) + 1300f) / 1000f) / UnityEngine.Mathf.Log(1.3f));
	}
	
	public bool IsNetworkGame()
	{
		bool bRet = false;
		
		if( getInstance.nGameState == 24 ) {
			bRet = true;
		}
		
		return bRet;
	}
	
	public void ReleaseMyPhoto()
	{
		imgMyPhotoTexture2D = null;
		if( imgMyPhoto != null ) {
			imgMyPhoto.destroy();
			imgMyPhoto = null;
		}
		if( imgPopupMyPhoto != null ) {
			imgPopupMyPhoto.destroy();
			imgPopupMyPhoto = null;
		}
	}
	
	public void ReleaseOtherPhoto()
	{
		imgOtherPhotoTexture2D = null;
		if( imgOtherPhoto != null ) {
			imgOtherPhoto.destroy();
			imgOtherPhoto = null;
		}
	}
	
	public void setMyPhoto( UnityEngine.Texture2D pTexture, int nWidth, int nHeight )
	{
		if( pTexture != null && imgMyPhotoTexture2D == null ) {
			imgMyPhotoTexture2D = pTexture;
		}
		if( imgMyPhoto == null ) {
			imgMyPhoto = new Image2D( imgMyPhotoTexture2D, nWidth, nHeight );
		}
	}

	public void setOtherPhoto( UnityEngine.Texture2D pTexture, int nWidth = 56, int nHeight = 62 )
	{
		if( pTexture != null && imgOtherPhotoTexture2D == null ) {
			imgOtherPhotoTexture2D = pTexture;
		}
		if( imgOtherPhoto == null ) {
			imgOtherPhoto = new Image2D( imgOtherPhotoTexture2D, nWidth, nHeight );
		}
	}

	public void returnState2()
	{
		returnState();
	}
}
