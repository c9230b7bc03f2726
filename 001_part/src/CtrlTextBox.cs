using UnityEngine;

/// <summary>
/// The popup box of MainApp.LoadQuestion, built from one text scene of Resources/0.txt:
///   #N B          scene N with B buttons (0: a tap anywhere closes it)
///   label 0       B lines: the button labels; button i sets nSelected = i
///   ...
///   title         one line
///   message       the remaining lines
/// In the title and message "%1" stands for strRData[0] and "%2" for strRData2[0].
/// A release on button i (or anywhere when B is 0) returns false, so MainApp moves the popup on
/// and hands nSelected over as nParam; a release elsewhere is kept.
/// </summary>
public class CtrlTextBox : CtrlScene
{
	const int BTN_W = 160;
	const int BTN_H = 60;
	const int BTN_GAP = 30;
	const float Z = -10.0f;

	Image2D imgBack;
	MSFont fontTitle;
	MSFont fontText;
	Image2D[] imgBtn = new Image2D[0];
	MSFont[] fontBtn = new MSFont[0];

	public void setNewText(TextFile tf, int nScene, string[] r1, string[] r2)
	{
		string[] lines = new string[0];
		if (tf.readScene(nScene))
		{
			lines = tf.readWholeSceneText().Split('\n');
		}
		int nButton = (lines.Length > 0) ? tf.getIntArg(0) : 0;

		imgBtn = new Image2D[nButton];
		fontBtn = new MSFont[nButton];
		for (int i = 0; i < nButton; i++)
		{
			imgBtn[i] = new Image2D(4, "popup_button", true);
			imgBtn[i].setSize(BTN_W, BTN_H);
			imgBtn[i].setZ(Z - 0.1f);
			fontBtn[i] = new MSFont((i < lines.Length) ? lines[i] : string.Empty);
			fontBtn[i].setZ(Z - 0.2f);
		}

		string title = (nButton < lines.Length) ? lines[nButton] : string.Empty;
		string text = string.Empty;
		for (int i = nButton + 1; i < lines.Length; i++)
		{
			text += (text.Length > 0 ? "\n" : string.Empty) + lines[i];
		}

		imgBack = new Image2D(4, "back", true);
		imgBack.setZ(Z);
		fontTitle = new MSFont(fill(title, r1, r2), 1.4f);
		fontTitle.setZ(Z - 0.2f);
		fontText = new MSFont(fill(text, r1, r2));
		fontText.setZ(Z - 0.2f);
	}

	static string fill(string str, string[] r1, string[] r2)
	{
		return str.Replace("%1", r1[0] ?? string.Empty).Replace("%2", r2[0] ?? string.Empty);
	}

	public void setText(string str)
	{
		fontText.setString(str);
	}

	int btnX(int i)
	{
		return GameManager.cx - (imgBtn.Length * (BTN_W + BTN_GAP) - BTN_GAP) / 2 + i * (BTN_W + BTN_GAP);
	}

	int btnY()
	{
		return GameManager.cy + 90;
	}

	public override void onPaint()
	{
		imgBack.draw(GameManager.cx, GameManager.cy, exPlane.Anchor.MidCenter);
		fontTitle.drawString(GameManager.cx, GameManager.cy - 150, exPlane.Anchor.TopCenter);
		fontText.drawString(GameManager.cx, GameManager.cy - 100, exPlane.Anchor.TopCenter);
		for (int i = 0; i < imgBtn.Length; i++)
		{
			imgBtn[i].draw(btnX(i), btnY());
			fontBtn[i].drawString(btnX(i) + BTN_W / 2, btnY() + BTN_H / 2, exPlane.Anchor.MidCenter);
		}
	}

	public override bool onReleased(int px, int py)
	{
		if (imgBtn.Length == 0)
		{
			nSelected = 0;
			return false;
		}
		for (int i = 0; i < imgBtn.Length; i++)
		{
			if (px >= btnX(i) && px < btnX(i) + BTN_W && py >= btnY() && py < btnY() + BTN_H)
			{
				nSelected = i;
				return false;
			}
		}
		return true;
	}

	public override void release()
	{
		if (imgBack != null) imgBack.destroy();
		if (fontTitle != null) fontTitle.destroy();
		if (fontText != null) fontText.destroy();
		for (int i = 0; i < imgBtn.Length; i++)
		{
			imgBtn[i].destroy();
			fontBtn[i].destroy();
		}
		imgBack = null;
		base.release();
	}
}
