// Stands in for Unity's UnityEngine.iPhoneKeyboardType.
namespace UnityEngine
{
	public enum iPhoneKeyboardType
	{
		Default = 0,
		EmailAddress = 7
	}
}
