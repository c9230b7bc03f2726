using System;

/// <summary>
/// Game definitions: the texts of defText in the language Locale selects, the save-record names,
/// the save checksum, value protection, and the price and limit tables.
/// </summary>
public class def
{
	/// <summary>Trophy ids, in the order of defText.txtTrophyDescripte*.</summary>
	public enum NETQUEST_TYPE
	{
		START_LIMIT_TIME_WIN,
		HP_JUST_BEFORE_DEATH,
		REMIND_TIME_WIN,
		ALLSTONE_USE_WIN,
		MAGIC_USE_ENEMY_DIE,
		UNIT_LIMIT_WIN,
		UNIT_ENEMY_DEATH,
		UNIT_NO_CREATE_WIN,
		MULTI_GAME_COUNT,
	}

	// RMS record names (files under Application.persistentDataPath).
	public static string strCFG = "cfg";
	public static string strGameData = "gamedata";
	public static string strGameData2 = "gamedata2";
	public static string strGooglePlusData = "googleplus";
	public static string strAttendanceData = "attendance";

	/// <summary>Base HP per castle type; type 6 has the larger HP its buy info promises.</summary>
	public static int[] nCharacterHP = { 500, 500, 500, 500, 500, 500, 1000, 500, 500, 500, 500, 500 };
	/// <summary>Gold price of one of each equip item (defText.txtSkillItemName* order).</summary>
	public static int[] nHaveItemPrice = { 100, 100, 100, 100, 200 };
	/// <summary>Gold price of the next skill slot, by the number of slots owned (2 to 7).</summary>
	public static int[] nSlotButPrice = { 0, 0, 300, 600, 1000, 1500, 2000, 3000 };
	/// <summary>Cash price of resetting the skill tree.</summary>
	public static long nSKillInitPrice = 10;
	/// <summary>Skill levels are capped at nMaxStageSkillLevel[i] until stage nStageSkillLimit[i] is cleared.</summary>
	public static int[] nStageSkillLimit = { 8, 16, 24, 32, 40, 48, 56, 64 };
	public static int[] nMaxStageSkillLevel = { 2, 3, 4, 5, 6, 7, 8, 9 };
	/// <summary>Attendance reward by successive day: items 0-4 (count), gold, cash.</summary>
	public static int[] nAttendanceCompensation = { 3, 3, 3, 3, 3, 500, 5 };
	/// <summary>Cash granted per in-app product; the won prices are those UpdatePurchased reports.</summary>
	public static int[] nInappNumer = { 10, 55, 240, 650 };
	/// <summary>Displayed prices per in-app product: row 0 won, 1 dollars, 2 yen.</summary>
	public static string[,] strInappPrice = {
		{ "1,100", "2,200", "3,300", "5,500" },
		{ "0.99", "1.99", "2.99", "4.99" },
		{ "100円", "200円", "300円", "500円" },
	};
	/// <summary>Cash price and gold amount of each gold pack (the prices CtrlShop lists).</summary>
	public static int[] nGoldPrice = { 5, 20, 50, 200 };
	public static int[] nGoldNumber = { 500, 2000, 5000, 20000 };
	/// <summary>Level thresholds: RP at least nRpData[i] is level 10 - i. A new account has 1500 RP.</summary>
	public static int[] nRpData = { 2400, 2300, 2200, 2100, 2000, 1900, 1800, 1700, 1600, 0 };
	public static int[] nRewardStone = { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100 };
	/// <summary>RP of an AI opponent by its index / 10 (AI 0-9 is level 1, 90-99 level 10).</summary>
	public static int[] nAIRpData = { 1500, 1600, 1700, 1800, 1900, 2000, 2100, 2200, 2300, 2400 };
	public static string[] strAiName = new string[100];
	static string[] strAiBase = { "Ruby", "Rex", "Mint", "Kaito", "Jina", "Leo", "Sora", "Max", "Yuna", "Dex" };
	public static float[] singleAiTime = { 1.1f, 1.0f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f, 0.2f };

	/// <summary>Key of protectData, set at start-up.</summary>
	public static int PROTECTION_DATA = 152;

	static def()
	{
		for (int i = 0; i < strAiName.Length; i++)
			strAiName[i] = strAiBase[i % strAiBase.Length] + i;
	}

	static T pick<T>(T ko, T en, T ja)
	{
		return Locale.isKorea() ? ko : Locale.isJapan() ? ja : en;
	}

	public static string getString(defText.Type t)
	{
		return pick(defText.txtRscKO, defText.txtRscEN, defText.txtRscJA)[(int)t];
	}

	public static string getStageName(int n)
	{
		return pick(defText.txtStageNameKO, defText.txtStageNameEN, defText.txtStageNameJA)[n];
	}

	public static string getItemName(int n)
	{
		return pick(defText.txtItemNameKO, defText.txtItemNameEN, defText.txtItemNameJA)[n];
	}

	public static string getItemDescription(int n)
	{
		return pick(defText.txtItemDescriptionKO, defText.txtItemDescriptionEN, defText.txtItemDescriptionJA)[n];
	}

	public static string getCharacterName(int n)
	{
		return pick(defText.txtCharacterNameKO, defText.txtCharacterNameEN, defText.txtCharacterNameJA)[n];
	}

	public static string getCharacterBuyInfo(int n)
	{
		return pick(defText.txtCharacterBuyInfoKO, defText.txtCharacterBuyInfoEN, defText.txtCharacterBuyInfoJA)[n];
	}

	/// <summary>Castle price: types 0-5 in gold, 6-11 in cash.</summary>
	public static int getCharacterPrice(int n)
	{
		return defText.txtCharacterPrice[n];
	}

	public static int getUpGradeCash(int n)
	{
		return defText.UpGradeCash[n];
	}

	public static string getSkillItemSubject(int n)
	{
		return pick(defText.txtSkillItemNameKO, defText.txtSkillItemNameEN, defText.txtSkillItemNameJA)[n];
	}

	public static string getSkillItemDescription(int n)
	{
		return pick(defText.txtSkillItemDescriptionKO, defText.txtSkillItemDescriptionEN, defText.txtSkillItemDescriptionJA)[n];
	}

	public static string getSkillItemDescription2(int n)
	{
		return pick(defText.txtSkillItemDescription2KO, defText.txtSkillItemDescription2EN, defText.txtSkillItemDescription2JA)[n];
	}

	public static string getAttendanceCompensation(int day)
	{
		return pick(defText.txtAttendanceCompensationKO, defText.txtAttendanceCompensationEN, defText.txtAttendanceCompensationJA)[day];
	}

	public static string getTrophyDescription(int n)
	{
		return pick(defText.txtTrophyDescripteKO, defText.txtTrophyDescripteEN, defText.txtTrophyDescripteJA)[n];
	}

	// Quest texts by [quest, tier]; an achievement at level 3 (all tiers done) shows its last tier,
	// as Achievement.getCaculateLevel does.
	static string quest(string[,] t, int q, int level)
	{
		return t[q, Math.Min(level, 2)];
	}

	public static string getQuestName(int q, int level)
	{
		return quest(pick(defText.txtQuestNameKO, defText.txtQuestNameEN, defText.txtQuestNameJA), q, level);
	}

	public static string getQuestDescription(int q, int level)
	{
		return quest(pick(defText.txtQuestDescripteKO, defText.txtQuestDescripteEN, defText.txtQuestDescripteJA), q, level);
	}

	public static string getQuestPopupName(int q, int level)
	{
		return quest(pick(defText.txtQuestNamePopupKO, defText.txtQuestNamePopupEN, defText.txtQuestNamePopupJA), q, level);
	}

	/// <summary>Korean has a second popup title without particle; the other languages have one.</summary>
	public static string getQuestPopupName2(int q, int level)
	{
		return Locale.isKorea() ? quest(defText.txtQuestNamePopup2KO, q, level) : getQuestPopupName(q, level);
	}

	/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
	public static long getSystemTime()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// Protected form of a value: a multiple of PROTECTION_DATA, so protected values add up like
	/// the values themselves (protectData(a) + protectData(b) == protectData(a + b)).
	/// </summary>
	public static long protectData(long n)
	{
		return n * PROTECTION_DATA;
	}

	public static long getProtectData(long n)
	{
		return n / PROTECTION_DATA;
	}

	/// <summary>Check value of an amount; IshakingCheckData is true when it was not made here.</summary>
	public static long hakingCheckData(long n)
	{
		return protectData(n);
	}

	public static bool IshakingCheckData(long n)
	{
		return n % PROTECTION_DATA != 0;
	}

	static uint[] crcTable;

	/// <summary>CRC-32 (polynomial 0xEDB88320) of len bytes from offset, started from seed, inverted.</summary>
	public static int crc(byte[] buf, int offset, int len, uint seed)
	{
		if (crcTable == null) {
			crcTable = new uint[256];
			for (uint n = 0; n < 256; n++) {
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				crcTable[n] = c;
			}
		}
		uint r = seed;
		for (int i = 0; i < len; i++)
			r = crcTable[(r ^ buf[offset + i]) & 0xff] ^ (r >> 8);
		return (int)r ^ -1;
	}
}
