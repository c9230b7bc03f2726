/*
 * Shows the Google Play popup with a matching button (10), an invitations button (11) and a close
 * X (999). The panel and title are drawn each frame from this class's own image cache, behind the
 * buttons. Any press blanks the screen and hands the ID to MainApp as the next scene.
 */
using UnityEngine;

public class CtrlGooglePopup : CtrlScene {

	/// <summary>
	/// This cache serves the panel and title drawn in onPaint. release frees it and drops the
	/// reference.
	/// </summary>
	private CacheImage ci = new CacheImage();
	public CtrlGooglePopup():base() {
	}

    public override void prepare() {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH );

		CtrlButton ctrlGameMatching = new CtrlButton(GameManager.cx - 150, GameManager.cy - 50, new Image2D(39, "Matching", false));
		ctrlGameMatching.setNotify(new CtrlNotify(this, 10));
		ctrlGameMatching.setZ(-0.2f);
        addChild(ctrlGameMatching);

		CtrlButton ctrlUserInvite = new CtrlButton(GameManager.cx - 150, GameManager.cy + 50, new Image2D(39, "Invitations", false));
		ctrlUserInvite.setNotify(new CtrlNotify(this, 11));
		ctrlUserInvite.setZ(-0.2f);
        addChild(ctrlUserInvite);


		CtrlButton ctrlExit = new CtrlButton(GameManager.cx+234, GameManager.cy -158, new Image2D(4, "x", true));
		ctrlExit.setNotify(new CtrlNotify(this, 999));
		ctrlExit.setZ(-0.2f);
		addChild(ctrlExit);

        Ctrl.theSoundMgr.playFX(9);
	}

    public override void release() {
		removeAllChild();

        ci.release();
        ci = null;
    }

    public override void onPaint(){
		// The panel is drawn at depth -0.1, behind the title and buttons, which sit at -0.2.
		ci.draw(4, "back", GameManager.cx, GameManager.cy, exPlane.Anchor.MidCenter, true).setZ(-0.1f);
		ci.draw(39, "GooglePlay", GameManager.cx, GameManager.cy-134, exPlane.Anchor.MidCenter, false).setZ(-0.2f);
        base.onPaint();

	    procBtnNotification();
    }

    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;

        // On any press, the screen is first covered in black at the current image depth, then 10,
        // 11 or 999 is handed to MainApp as the scene.
        Graphics2D.setZ(Image2D.depth);
        Graphics2D.setColor(0);
        Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);

        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }

}
