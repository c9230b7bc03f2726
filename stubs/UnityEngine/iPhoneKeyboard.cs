// Stands in for Unity's UnityEngine.iPhoneKeyboard (on-screen keyboard): the open one is filled by
// UnityHost.Engine.Type, which sets its text and closes it as done.
namespace UnityEngine
{
	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard current;

		public string text;
		public bool done;
		public bool active;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			current = new iPhoneKeyboard();
			current.text = text;
			current.active = true;
			return current;
		}
	}
}
