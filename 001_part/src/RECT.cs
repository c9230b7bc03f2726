/// <summary>
/// Integer rectangle; isBound includes both edges, so it spans w + 1 values from x.
/// </summary>
public class RECT {

	public int x;
	public int y;
	public int w;
	public int h;
	
	public RECT(RECT rt){
		x = rt.x;
		y = rt.y;
		w = rt.w;
		h = rt.h;
	}
	public RECT(){}
	public bool isBound(int px, int py) {
        if( px >= x && px <= w+x && py >= y && py <= h+y ) {
            return true;
        }
        return false;
	}
}
