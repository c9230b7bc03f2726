/*
 * Builds the in-game pause popup: two scroll bars and three buttons, each with a CtrlNotify id,
 * over popup art drawn every frame. After base.onPaint, procBtnNotification drops scroll bar ids
 * 10 and 20 and writes any other id, such as 100, 110 or 999, to MainApp nScene.
 */
using UnityEngine;

public class CtrlPopupPause : CtrlScene
{
	/// <summary>
	/// Top-left corner where the popup background is drawn.
	/// </summary>
	const int   px			= 8;
	const int   py 			= 190;

	public override void prepare ()
	{
		setBounds (0, 0, GameManager.ASW, GameManager.ASH);

		// 배경 사운드 조절
		CtrlScrollBar scrollBar0 = new CtrlScrollBar( new Image2D(4, "fxBar", true), new Image2D(4, "fxCursor", true), 50 );
		scrollBar0.setBounds( 223, 362, 300, 100 );
		scrollBar0.setNotify( new CtrlNotify(this, 10));
		addChild(scrollBar0);
		CtrlScrollBar scrollBar1 = new CtrlScrollBar( new Image2D(4, "bgmBar", true), new Image2D(4, "bgmCursor", true), 50 );
		scrollBar1.setBounds( 223, 443, 300, 100 );
		scrollBar1.setNotify( new CtrlNotify(this, 20));
		addChild(scrollBar1);

		CtrlButton btn0;
		btn0 = new CtrlButton(73, 590, new Image2D(4, "btnReturnMainmenu" , true));
		btn0.setNotify( new CtrlNotify(this, 100) );
		addChild(btn0);
		
		btn0 = new CtrlButton(73, 740, new Image2D(4, "btnRestart" , true));
		btn0.setNotify( new CtrlNotify(this, 110) );
		addChild(btn0);
		
		btn0 = new CtrlButton(473, 225, new Image2D(2, "btnBack" , true) );
		btn0.setNotify( new CtrlNotify(this, 999) );
		addChild(btn0);
		

		Graphics2D.clear();
	}

	/// <summary>
	/// Releases base resources, then children, then Graphics2D, the same order CtrlOption uses.
	/// </summary>
	public override void release ()
	{
		base.release();
		removeAllChild();
		Graphics2D.release ();
	}	

	override public void onPaint()
	{
		//popup
		ci.draw(2, "popup", px, py, true);
		
		ci.draw(4, "txtOption2", GameManager.cx, 220, exPlane.Anchor.TopCenter, true);

		ci.draw(4, "volumeBG", 78, 350, true);


		base.onPaint();
		procBtnNotification();
	}

	private void procBtnNotification()
	{
		if (nNotificationID < 0)
		{
			return;
		}
		
		if (nNotificationID == 10)
		{
		}
		else if (nNotificationID == 20)
		{
		}
		else
		{
			MainApp.getInstance.nScene = nNotificationID;
		}
		nNotificationID = -1;
	}

}
