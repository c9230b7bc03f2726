/*
 * Shows a popup for changing the player name. prepare empties the typed name and adds an OK button
 * (999) and a close X (980). onPaint draws the typed name, or an input prompt while it is empty. A
 * tap inside the field posts 20. OK with an empty name queues an error question popup, while OK
 * with a name, or the X, blanks the screen. Each ID then becomes MainApp's next scene.
 */
using UnityEngine;
using System;

public class CtrlIDInputPopup : CtrlScene
{
    private MSFont IDFont;
    public MSFont EditFont;
    private MSFont IdRelationFont;
    private float NowTime = 0;

    private int nSelect = 0;
    /// <summary>
    /// This is the tap rectangle for the name field, X 394 to 623 and Y 290 to 335. Its corner
    /// matches where info_name is drawn.
    /// </summary>
    private int nStartRectXpos = 394;
    private int nEndRectXpos = 624;
    private int nStartRectYpos = 290;
    private int nEndRectYpos = 336;

    /// <summary>
    /// These offsets put the typed name at (cx, cy+16) and the prompt 10 further right at (cx+10,
    /// cy+16).
    /// </summary>
    private int nEditAddXpos = 80;
    private int nEditAddYpos = 300;

    private float nT = 0;

    public CtrlIDInputPopup() 
    { 
        IDFont = null;
        EditFont = null;
        IdRelationFont = null;
    }

    public override void prepare() {
        nSelect = 0;
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        // The typed name is cleared on each open, so the field starts empty and shows the prompt.
        MainApp.getInstance.strIDText = string.Empty;

        CtrlButton ctrlOk = new CtrlButton ( GameManager.cx-(71), GameManager.cy+(80), new Image2D( 23, "ok", true ));
        ctrlOk.setZ(-0.2f);
        ctrlOk.setNotify( new CtrlNotify( this, 999 ) );
        addChild(ctrlOk);

        // The X posts 980, which closes with a black fill and skips the name check.
        CtrlButton ctrlBackBtn = new CtrlButton ( 740, 140, new Image2D( 39, "x", false ));
        ctrlBackBtn.setZ(-0.2f);
        ctrlBackBtn.setNotify( new CtrlNotify( this, 980 ) );
        addChild(ctrlBackBtn);

        if(IDFont == null){
            IDFont = new MSFont(string.Empty);
            IDFont.setScale(new Vector2(1.5f, 1.5f));
            IDFont.setColor(0xffffffff);
        }

        //ID relation font
        if(IdRelationFont == null){
            IdRelationFont = new MSFont(string.Empty);
            IdRelationFont.setScale(new Vector2(1.2f, 1.2f));
            IdRelationFont.setColor(0xffffffff);
        }

        Ctrl.theSoundMgr.playFX(9);
    }

    public override void release() {
        if(IDFont != null) { 
            IDFont.destroy();
        } IDFont = null;

        if(EditFont != null) { 
            EditFont.destroy();
        } EditFont = null;

        if(IdRelationFont != null) { 
            IdRelationFont.destroy();
        } IdRelationFont = null;

        base.release();
        removeAllChild();

        Graphics2D.release();
    }

    public override void onPaint(){
        // The whole screen is dimmed, then the panel is drawn at -0.1 under the field, the title
        // and the buttons at -0.2.
        Graphics2D.setColor(0x80000000);
        Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);

        ci.draw(4, "back", 216, 120, -0.1f, true);
        ci.draw(39, "info_name", 394, 290, -0.2f, false);
        ci.draw(4, "Popup_ChangeName", 420, 150, -0.2f, true);

        base.onPaint();

        if(MainApp.getInstance.strIDText != string.Empty && IDFont != null) {
            IDFont.drawString(MainApp.getInstance.strIDText, (GameManager.cx+80)-nEditAddXpos, (GameManager.cy-44+360)-nEditAddYpos, exPlane.Anchor.MidCenter).setZ(-0.2f);
        }

        IDFont.drawString(MainApp.getInstance.strIDText, (GameManager.cx+80)-nEditAddXpos, (GameManager.cy-44+360)-nEditAddYpos, exPlane.Anchor.MidCenter).setZ(-0.2f);
        // EditFont is created on the first paint and kept until release.
        if(EditFont == null){
            EditFont = new MSFont(string.Empty);
            EditFont.setScale(new Vector2(1.5f, 1.5f));
            EditFont.setColor(0xffffffff);
        }

        // The prompt appears only while nothing is typed; otherwise EditFont draws an empty
        // string.
        if(MainApp.getInstance.strIDText == string.Empty) {
            EditFont.drawString(def.getString(defText.Type.ID_INPUT), (GameManager.cx+90)-nEditAddXpos, (GameManager.cy-44+360)-nEditAddYpos, exPlane.Anchor.MidCenter).setZ(-0.2f);
        } else {
            EditFont.drawString(string.Empty, (GameManager.cx+90)-nEditAddXpos, (GameManager.cy-44+360)-nEditAddYpos, exPlane.Anchor.MidCenter).setZ(-0.2f);
        }

        if(IdRelationFont != null){
            IdRelationFont.drawString(def.getString(defText.Type.ID_CAN_INPUT), GameManager.cx, GameManager.cy-50, exPlane.Anchor.MidCenter).setZ(-0.2f);
        }

        procBtnNotification();
    }

    public override bool onPressed(int px, int py) {
		return base.onPressed(px, py);
    }

    public override bool onDragged(int px, int py) {
		return base.onDragged(px, py);
    }

    public override bool onReleased(int px, int py) {
        // A release inside the name field posts 20 and handles it immediately, then still goes to
        // base for the buttons.
        if(px >= nStartRectXpos && px < nEndRectXpos) {
            if(py >= nStartRectYpos && py < nEndRectYpos) {
                nNotificationID = 20;
                procBtnNotification();
            }
        }

		return base.onReleased(px, py);
    }
    
    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;

        if(nNotificationID == 999 || nNotificationID == 12 ) {
            // An empty name requests the error question popup 300, with its text in strRData[0].
            // The scene number is still set afterwards.
            if(MainApp.getInstance.strIDText == string.Empty) {
                if(Locale.isKorea()) {
                    MainApp.getInstance.strRData[0] = def.getString(defText.Type.ID_NOT_INPUT_ERROR);
                } else {
                    MainApp.getInstance.strRData[0] = def.getString(defText.Type.ID_NOT_INPUT_ERROR);
                }

                MainApp.getInstance.LoadQuestion(300, 1); 
            } else {
                Graphics2D.setZ(Image2D.depth);
                Graphics2D.setColor(0);
                Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
            }
        }

        // Closing with the X blanks the screen black at the image depth before the switch.
        if(nNotificationID == 980 ) {
            Graphics2D.setZ(Image2D.depth);
            Graphics2D.setColor(0);
            Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
        }
        
        // The ID becomes MainApp's scene, and -1 marks it as handled.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
