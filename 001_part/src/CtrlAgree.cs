/// <summary>
/// Terms screen (state 9362, Korea only) over the "agree" background that gameAgree draws. The
/// terms button checks or unchecks the agreement; the agree button hands gameAgree 73562 while
/// it is unchecked (the "didn't agree" popup) and 100 once checked (saved, then the title).
/// </summary>
public class CtrlAgree : CtrlScene
{
	bool bCheck;

	public override void prepare()
	{
		removeAllChild();
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);

		CtrlButton btn = new CtrlButton(GameManager.cx - 260, 480, new Image2D(22, "bt_terms", true));
		btn.setNotify(new CtrlNotify(this, 1));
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
		if (bCheck) ci.draw(39, "check", GameManager.cx - 260, 480, -0.2f, false);
		else ci.hideAll();

		if (nNotificationID < 0)
			return;
		if (nNotificationID == 1) bCheck = !bCheck;
		else MainApp.getInstance.nScene = bCheck ? 100 : 73562;
		nNotificationID = -1;
	}
}
