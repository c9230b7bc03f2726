/*
 * Shows the end-of-game result screen with score, money and experience drawn as number sprites.
 * prepare works out experience, updates the best score and builds the sprites once. onPaint lays
 * them out each frame, shifting the lower rows when a new best was set. A start button (100) or a
 * back button (999) sets the next scene through procBtnNotification.
 */
using UnityEngine;

public class CtrlGameResult : CtrlScene {
    const int px = 8;
    const int py = 220;
    NumberSprite scoreNum;
    NumberSprite moneyNum;
    NumberSprite expNum;
    bool bBest = false;

    public CtrlGameResult():base() {
    }

    public override void prepare() {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH );

        CtrlButton ctrlStart 	= new CtrlButton (GameManager.cx-265, 885, new Image2D(2, "btnStart", true));
        ctrlStart.setNotify(new CtrlNotify(this, 100));
        addChild(ctrlStart);

        CtrlButton ctrlBack 	= new CtrlButton ( 473, 255, new Image2D(2, "btnBack", true));
        ctrlBack.setNotify(new CtrlNotify(this, 999));
        addChild(ctrlBack);

        long num        = MainApp.getInstance.nGameScore;
        // Experience is a tenth of the score by integer division, so a score of 1234 gives 123.
        long exp      = num / 10;
        // Only a strictly higher score replaces the stored best and turns on the best banner; a
        // tie does not.
        if(MainApp.getInstance.nGameScore > MainApp.getInstance.nBestScore) {
            MainApp.getInstance.nBestScore = MainApp.getInstance.nGameScore;
            bBest = true;
        }

        scoreNum    = new NumberSprite(11, num, 12, true);
        moneyNum        = new NumberSprite(11, MainApp.getInstance.nGetMoney, 12, true);
        expNum          = new NumberSprite(12, exp, 12, true);
        Graphics2D.clear();
    }

    public override void release() {
        if(scoreNum != null) {
            scoreNum.destroy();
        }
        if(moneyNum != null) {
            moneyNum.destroy();
        }
        if(expNum != null) {
            expNum.destroy();
        }
        base.release();
        removeAllChild();

        Graphics2D.release();
    }

    public override void onPaint(){
        MainApp.getInstance.drawMenuPopup(px, py);
        ci.draw(7, "result",   43 , 370, true);
        ci.draw(7, "text_result", GameManager.cx, 250, exPlane.Anchor.TopCenter, true);
        int addY = 0;
        if(bBest == true) {
            ci.draw(7, "best", GameManager.cx, 595, exPlane.Anchor.TopCenter, true);
            // When shown, the best banner pushes the experience label down by 50.
            addY = 50;
        }

        scoreNum.draw(288, 417);
        moneyNum.draw(288, 510);
        ci.draw(7, "text_exp", GameManager.cx, 640+addY, exPlane.Anchor.TopCenter, true);
        // The Y of the experience number is 745+50+40 = 835 with a new best, and 745+0+55 = 800
        // without.
        expNum.draw(GameManager.cx, 745+addY+(bBest == true? 40:55), exPlane.Anchor.TopCenter);

        base.onPaint();

        procBtnNotification();
    }

    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;
        
        // The pressed button's ID becomes MainApp's scene, then it is cleared to -1.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
