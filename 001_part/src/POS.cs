/// <summary>
/// A screen or lane position.
/// </summary>
public class POS
{
	public int x, y;
}
