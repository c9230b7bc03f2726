/*
 * Shows a game-over popup with a restart button and a go-to-menu button side by side. A press
 * posts 200 or 210 as the notification, and the next onPaint hands that value to MainApp as the
 * scene to switch to.
 */
using UnityEngine;

public class CtrlGameOverPopUp : CtrlScene {
    public Image2D gameover_popup;
	/// <summary>
	/// Index 0 is the restart button's position and index 1 the go-to-menu button's. Both share Y
	/// 268.
	/// </summary>
	public int[] nResetPopUpTextXpos = new int[] {348, 554};
	public int[] nResetPopUpTextYpos = new int[] {268, 268};

	public CtrlGameOverPopUp():base() {
	}

    public override void prepare() {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);

        gameover_popup = new Image2D(5, "OC_backpanal_2", true);
        CtrlButton GoTitle = new CtrlButton(nResetPopUpTextXpos[0], nResetPopUpTextYpos[0], new Image2D(5, "OC_restart_0", true));
        GoTitle.setNotify(new CtrlNotify(this, 200));
        GoTitle.setHighlightImage(new Image2D(5, "OC_restart_1", true));
        addChild(GoTitle);

        CtrlButton QuestionBtn  = new CtrlButton(nResetPopUpTextXpos[1], nResetPopUpTextYpos[1], new Image2D(5, "OC_gotomenu_0", true));
        QuestionBtn.setNotify(new CtrlNotify(this, 210) );
        QuestionBtn.setHighlightImage(new Image2D(5, "OC_gotomenu_1", true));
        addChild(QuestionBtn);

	}

    public override void release() {
        if (gameover_popup != null) {
            gameover_popup.destroy();
            gameover_popup = null;
        }
        base.release();
        removeAllChild();

        Graphics2D.release();
    }

    public override void onPaint(){
        base.onPaint();

        procBtnNotification();
    }

    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;
        
        // Any non-negative ID becomes the next scene, and -1 stops it from firing again on later
        // frames.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
