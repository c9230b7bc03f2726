/// <summary>
/// Message ids that double as the scene or popup numbers MainApp switches on, and the texts of
/// the ones that are messages.
/// </summary>
public class csText
{
	public enum Type
	{
		SERVER_DOWN,			// text: server going down in {0} minutes
		MAIN_MENU = 131,		// Google room made by me: look for the match
		MAIN_GAME = 132,		// Google room joined: look for the match
		TITLE = 3457,			// Facebook account already has data: ask to load it
		NEWTITLE = 3657,		// Google account already has data: ask to load it
		MSG_PURCHASE = 4096,	// the popup open while a purchase is checked
		WEEK_END = 9327,		// attendance reward
	}

	public static string get(Type t)
	{
		switch (t) {
			case Type.SERVER_DOWN:
				return Locale.isKorea() ? "{0}분 후 서버 점검이 시작됩니다." : Locale.isJapan() ? "{0}分後にサーバー点検が始まります。" : "The server goes down for maintenance in {0} minutes.";
			default:
				return t.ToString();
		}
	}
}
