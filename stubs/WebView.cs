// Stands in for the native web-view plug-in: it prints the page it would show over the game in the
// given area, and a tap outside that area closes it.
public class WebView
{
	public static bool bShow = false;

	private int x, y, w, h;
	private bool bPressedOutside = false;

	public void openURL(string url, int x, int y, int w, int h)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
		bShow = true;
		UnityEngine.Debug.Log("WebView: " + url + " at " + x + "," + y + " size " + w + "x" + h);
	}

	public void destroy()
	{
		bShow = false;
		UnityEngine.Debug.Log("WebView closed");
	}

	public void onPressed(int px, int py)
	{
		bPressedOutside = !isInside(px, py);
	}

	public bool onReleased(int px, int py)
	{
		return bPressedOutside && !isInside(px, py);
	}

	private bool isInside(int px, int py)
	{
		return px >= x && px < x + w && py >= y && py < y + h;
	}
}
