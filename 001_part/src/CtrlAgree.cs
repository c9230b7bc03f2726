/// <summary>
/// Terms screen (state 9362, Korea only) over the "agree" background that gameAgree draws. Its
/// buttons hand gameAgree 73562 (show the terms) and 100 (agree: saved, then the title).
/// </summary>
public class CtrlAgree : CtrlScene
{
	public override void prepare()
	{
		removeAllChild();
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);

		CtrlButton btn = new CtrlButton(GameManager.cx - 260, 480, new Image2D(22, "bt_terms", true));
		btn.setNotify(new CtrlNotify(this, 73562));
		addChild(btn);
		btn = new CtrlButton(GameManager.cx + 60, 480, new Image2D(22, "bt_agree", true));
		btn.setNotify(new CtrlNotify(this, 100));
		addChild(btn);
	}

	public override void release()
	{
		base.release();
		removeAllChild();
	}

	public override void onPaint()
	{
		base.onPaint();

		if (nNotificationID < 0)
			return;
		MainApp.getInstance.nScene = nNotificationID;
		nNotificationID = -1;
	}
}
