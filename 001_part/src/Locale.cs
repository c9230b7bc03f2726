using UnityEngine;

/// <summary>
/// The language the texts are shown in: 0 Korean, 1 English, 2 Japanese (the option screen's
/// order and the index saved in the settings). Starts from the device language.
/// </summary>
public class Locale
{
	static int nLocale = getDefaultLocale();

	public static bool isKorea()
	{
		return nLocale == 0;
	}

	public static bool isJapan()
	{
		return nLocale == 2;
	}

	public static int getLocale()
	{
		return nLocale;
	}

	public static void setLocale(int n)
	{
		nLocale = n;
	}

	public static int getDefaultLocale()
	{
		switch (Application.systemLanguage) {
			case SystemLanguage.Korean:
				return 0;
			case SystemLanguage.Japanese:
				return 2;
			default:
				return 1;
		}
	}

	/// <summary>ISO 639-1 code of the language.</summary>
	public static string getLanguage()
	{
		return isKorea() ? "ko" : isJapan() ? "ja" : "en";
	}
}
