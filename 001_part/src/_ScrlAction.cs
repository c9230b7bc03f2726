/// <summary>
/// Holds an integer act code together with a long and a float value.
/// </summary>
public class _ScrlAction
{
    public int act;
    public long v;
    public float v2;
    public _ScrlAction( int act , long v , float v2 )
    {
        this.act = act;
        this.v   = v;
        this.v2  = v2;
    }
}
