using UnityEngine;
using System.Globalization;

/// <summary>
/// A text drawn as one sprite font (exSpriteFont, whose text is the string shown). Its size is
/// measured plainly: a fixed advance per character and a fixed line height, times the scale.
/// </summary>
public class MSFont
{
	// Values the callers pass as the third argument of drawStringZ.
	public enum FontAlign
	{
		FONT_ALIGN_CENTER = -1,
		FONT_ALIGN_LEFT = 0,
	}

	public const int CHAR_WIDTH = 10;
	public const int LINE_HEIGHT = 20;

	Image2D img;
	exSpriteFont font;
	string text;

	public MSFont(string str) : this(str, 1.0f)
	{
	}

	// bShadow: the original font's shadow option; nothing draws it here.
	public MSFont(string str, float size, bool bShadow = true)
	{
		GameObject o = new GameObject("font");
		font = o.AddComponent<exSpriteFont>();
		img = new Image2D();
		img.setSprite(o, font);
		img.setScale(size);
		setString(str);
	}

	public void setString(string str)
	{
		text = (str == null) ? string.Empty : str;
		font.text = text;
		int lines = 1, len = 0, maxLen = 0;
		foreach (char c in text)
		{
			if (c == '\n')
			{
				lines++;
				len = 0;
			}
			else if (++len > maxLen)
			{
				maxLen = len;
			}
		}
		img.setSize(maxLen * CHAR_WIDTH, lines * LINE_HEIGHT);
	}

	public void setScale(Vector2 s)
	{
		img.setScale(s.x, s.y, 1.0f);
	}

	public void setColor(uint c)
	{
		img.setColor(c);
	}

	public void setZ(float z)	{ img.setZ(z); }
	public float getZ()			{ return img.getZ(); }
	public void hide()			{ img.hide(); }
	public void destroy()		{ img.destroy(); }

	public Image2D getImage2D(bool b)
	{
		return img;
	}

	public Image2D drawString(int x, int y)
	{
		return img.draw(x, y, exPlane.Anchor.TopLeft);
	}

	public Image2D drawString(int x, int y, exPlane.Anchor anchor)
	{
		return img.draw(x, y, anchor);
	}

	public Image2D drawString(string str, int x, int y)
	{
		return drawString(str, x, y, exPlane.Anchor.TopLeft);
	}

	public Image2D drawString(string str, int x, int y, exPlane.Anchor anchor)
	{
		if (str != text) setString(str);
		return img.draw(x, y, anchor);
	}

	// z: depth; bCenter centres the text on x.
	public void drawStringZ(int x, int y, float z, bool bCenter = false)
	{
		img.draw(x, y, bCenter ? exPlane.Anchor.TopCenter : exPlane.Anchor.TopLeft).setZ(z);
	}

	public void drawStringZ(int x, int y, exPlane.Anchor anchor, float z)
	{
		img.draw(x, y, anchor).setZ(z);
	}

	public void drawStringZ(string str, int x, int y, exPlane.Anchor anchor)
	{
		drawString(str, x, y, anchor);
	}

	public void drawNumCommaString(int x, int y, exPlane.Anchor anchor)
	{
		drawNumCommaString(text, x, y, anchor);
	}

	/// <summary>
	/// Draws str with a comma between each group of three digits when it is a whole number.
	/// </summary>
	public void drawNumCommaString(string str, int x, int y, exPlane.Anchor anchor)
	{
		long n;
		if (long.TryParse(str, out n)) str = n.ToString("#,0", CultureInfo.InvariantCulture);
		if (str != text) setString(str);
		img.draw(x, y, anchor);
	}
}
