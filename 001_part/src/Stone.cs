/// <summary>
/// Stores x, y and type from its constructor, and creates a Timer(100) for each stone.
/// </summary>
public class Stone 
{
    public int x, y, type;
    public Timer timer;
    public Stone(int a,int b,int c)
    {
	    x=a;
        y=b;
        type=c;
        timer = new Timer(100);
    }
}
