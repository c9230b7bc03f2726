using UnityEngine;

/// <summary>
/// Image button: its rectangle is (x, y) and the given size or its image's size. A press inside
/// arms it (the highlight image shows); a release inside then fires its notify. A disabled button
/// shows its disable image and takes no touch; one that is not enabled is neither drawn nor touched.
/// </summary>
public class CtrlButton : Ctrl
{
	public Image2D imgBtn;
	Image2D imgHighlight;
	Image2D imgDisable;
	bool bEnabled = true;
	bool bPressed = false;

	public CtrlButton(int x, int y, Image2D img)
		: this(x, y, (int)img.getWidth(), (int)img.getHeight(), img)
	{
	}

	public CtrlButton(int x, int y, int w, int h, Image2D img)
	{
		setBounds(x, y, w, h);
		imgBtn = img;
	}

	public void setPos(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public void setZ(float z)
	{
		imgBtn.setZ(z);
		if (imgHighlight != null) imgHighlight.setZ(z);
		if (imgDisable != null) imgDisable.setZ(z);
	}

	public void setHighlightImage(Image2D img)
	{
		imgHighlight = img;
		img.setZ(imgBtn.getZ());
	}

	public void setDisableImage(Image2D img)
	{
		imgDisable = img;
		img.setZ(imgBtn.getZ());
	}

	public void setDisable(bool b)
	{
		bDisable = b;
	}

	public void setIsEnabled(bool b)
	{
		bEnabled = b;
	}

	public override void release()
	{
		imgBtn.destroy();
		if (imgHighlight != null) imgHighlight.destroy();
		if (imgDisable != null) imgDisable.destroy();
	}

	public override void onPaint()
	{
		Image2D img = imgBtn;
		if (bDisable && imgDisable != null) img = imgDisable;
		else if (bPressed && imgHighlight != null) img = imgHighlight;

		imgBtn.hide();
		if (imgHighlight != null) imgHighlight.hide();
		if (imgDisable != null) imgDisable.hide();
		if (!bEnabled) return;

		img.setAlpha255(m_bAlpha ? 128 : 255);
		img.draw(x, y, exPlane.Anchor.TopLeft);
	}

	bool isIn(int px, int py)
	{
		return px >= x && px < x + w && py >= y && py < y + h;
	}

	public override bool onPressed(int px, int py)
	{
		bPressed = bEnabled && !bDisable && isIn(px, py);
		return bPressed;
	}

	public override bool onDragged(int px, int py)
	{
		return bPressed;
	}

	public override bool onReleased(int px, int py)
	{
		bool bHit = bPressed && isIn(px, py);
		bPressed = false;
		if (bHit && notification != null) notification.ctrlNotified();
		return bHit;
	}
}
