/// <summary>
/// The two centre piles of the card game: the number of the card on top of each, 0 when empty.
/// </summary>
public class Floor
{
	public int[] nCard = new int[2];

	public int GetCardNumber(int nPile)
	{
		return nCard[nPile];
	}
}
