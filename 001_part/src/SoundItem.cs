/// <summary>
/// Sound ids by name.
/// </summary>
public class SoundItem
{
	public class Type
	{
		// The menu music, the same id CtrlMainMenu plays.
		public const int IntroBg = 1;
	}
}
