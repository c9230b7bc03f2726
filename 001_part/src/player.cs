// 네트워크 유저 정보 (my, p1, p2): the record the login reply and the match fill in.
public class player
{
	public string UUID = string.Empty;
	public string Name = string.Empty;
	public int RID;
	public int RP;
	public int Win;
	public int Lose;
	public int Victory;		// gold balance
	public int Purchased;	// cash
	public int LC;
	public int UsedStar;
}
