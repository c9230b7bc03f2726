/// <summary>
/// Holds one battle lane's state: its type, a side, eleven image indices, a position, a timer, and
/// two-entry arrays for fly, AP and HP buffs, AP and MV debuffs, and added AP, HP and MV. destroy()
/// nulls most of these references.
/// </summary>
public class BattleLane
{
    public int type;
    /// <summary>
    /// AI's zone test counts the lanes whose side matches a script value.
    /// </summary>
    public int side;
    public int[] imgIdx = new int[11];
    public POS pos = new POS();
    public Timer timer;
    public int[] fly;
    public int[] buffAP = new int[2];
    public int[] buffHP = new int[2];
    public int[] debuffAP = new int[2];
    public int[] debuffMV = new int[2];
    public int[] addAP = new int[2];
    public int[] addHP = new int[2];
    public int[] addMV = new int[2];
    public BattleLane(int i)
    {
        this.type = i;
        this.fly = new int[2];
    }
    public void destroy()
    {
        this.imgIdx = null;
        this.pos = null;
        this.buffAP = null;
        this.timer = null;
        this.buffHP = null;
        this.debuffAP = null;
        this.debuffMV = null;
        this.addAP = null;
        this.addHP = null;
        this.addMV = null;
    }
}
