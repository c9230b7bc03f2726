/*
 * Runs the player-name entry screen. prepare builds the OK button, a wall image and text fonts,
 * and clears any loaded profile photo. onPaint shows either the name being typed or the ID already
 * stored, plus an input prompt while no ID is stored. A tap inside the name field posts 20. OK
 * (999) checks that some name exists: if none does, it queues an error question popup, and
 * otherwise it blanks the screen. In every case the ID is passed to MainApp as the next scene.
 */
using UnityEngine;
using System;

public class CtrlIDInput : CtrlScene
{
    private MSFont IDFont;
    public MSFont EditFont;
    private MSFont IdRelationFont;
    private MSFont ImageLoadingFont;
    private float NowTime = 0;

    private float nT = 0;
    private int nLodingToggle = 0;

    private Image2D imgWall;

    /// <summary>
    /// prepare resets this to 0, and nothing shown changes it. The OK press stores it as the
    /// structure type.
    /// </summary>
    private int nSelect = 0;
    /// <summary>
    /// This is the tap rectangle for the name field, X 390 to 639 and Y 414 to 455, with the end
    /// values exclusive.
    /// </summary>
    private int nStartRectXpos = 390;
    private int nEndRectXpos = 640;
    private int nStartRectYpos = 414;
    private int nEndRectYpos = 456;

    /// <summary>
    /// These offsets place the name text at (cx-16, cy+132) and the hint line at (cx-18, cy-264).
    /// </summary>
    private int nEditAddXpos = 124;
    private int nEditAddYpos = 184;
    public string[] strShopBtn = new string[]{ "1000", "2000", "5000", "10000", "30000" };

    public CtrlIDInput() 
    { 
        IDFont = null;
        EditFont = null;
        ImageLoadingFont = null;
        IdRelationFont = null;
    }

    public override void prepare() {
        nSelect = 0;
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        nLodingToggle = 0;

            CtrlButton ctrlOk = new CtrlButton ( GameManager.cx-(86), GameManager.cy+(194), new Image2D( 23, "ok", true ));
            ctrlOk.setNotify( new CtrlNotify( this, 999 ) );
            addChild(ctrlOk);

            imgWall = new Image2D(30, "op0", false);
            imgWall.setScale(0.66f);

            if(IDFont == null){
                // The fonts start with empty text, and the string to show is passed to drawString
                // each frame.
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

            if(ImageLoadingFont == null){
                ImageLoadingFont = new MSFont(string.Empty);
                ImageLoadingFont.setScale(new Vector2(1.4f, 1.4f));
                ImageLoadingFont.setColor(0xffffffff);
            }

        // Drops MainApp's profile photo texture and destroys its popup photo each time this screen
        // opens.
        MainApp.getInstance.imgMyPhotoTexture2D = null;
		if(MainApp.getInstance.imgPopupMyPhoto != null){ MainApp.getInstance.imgPopupMyPhoto.destroy(); MainApp.getInstance.imgPopupMyPhoto=null;}


		Ctrl.theSoundMgr.playFX(9);
    }

    public override void release() {
        if(imgWall != null) { 
            imgWall.destroy();
        } imgWall = null;

        if(IDFont != null) { 
            IDFont.destroy();
        } IDFont = null;

        if(ImageLoadingFont != null) { 
            ImageLoadingFont.destroy();
        } ImageLoadingFont= null;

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
        ci.draw(32, "back", 0, 4, false);
        ci.draw(39, "id_box", 330, 50, false);
        ci.draw(23, "id_font", 420, 72, true);
        imgWall.draw(404, 154);

        base.onPaint();

        // Name Edit Font
        if(MainApp.getInstance.strIDText != string.Empty && IDFont != null) {
            // Typed text takes priority. Otherwise the ID already stored in StageInfo is shown.
            IDFont.drawString(MainApp.getInstance.strIDText, ((GameManager.cx+108)-nEditAddXpos), (GameManager.cy-44+360-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
        } else if(StageInfo.getInstance.getMyID() != string.Empty && IDFont != null) {
            IDFont.drawString(StageInfo.getInstance.getMyID(), ((GameManager.cx+108)-nEditAddXpos), (GameManager.cy-44+360-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
        }

        // While no ID is stored, the typed text is drawn again. EditFont is created when first
        // needed and shows the ID_INPUT prompt until something is typed. Once an ID is stored,
        // EditFont is destroyed, and it is created again only if the stored ID becomes empty.
        if(StageInfo.getInstance.getMyID() == string.Empty) {
            IDFont.drawString(MainApp.getInstance.strIDText, ((GameManager.cx+108)-nEditAddXpos), (GameManager.cy-44+360-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
            if(EditFont == null){
                EditFont = new MSFont(string.Empty);
                EditFont.setScale(new Vector2(1.5f, 1.5f));
                EditFont.setColor(0xffffffff);
            }
            if(MainApp.getInstance.strIDText == string.Empty) {
                EditFont.drawString(def.getString(defText.Type.ID_INPUT), ((GameManager.cx+108)-nEditAddXpos), (GameManager.cy-44+360-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
            } else {
                EditFont.drawString(string.Empty, ((GameManager.cx+108)-nEditAddXpos), (GameManager.cy-44+360-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
            }
        } else {
            if(EditFont != null) { 
                EditFont.destroy();
            } EditFont = null;
        }

        if(IdRelationFont != null){
            // The hint line is drawn every frame, whether or not an ID is stored.
            IdRelationFont.drawString(def.getString(defText.Type.ID_CAN_INPUT), ((GameManager.cx+106)-nEditAddXpos), ((GameManager.cy-80)-nEditAddYpos), exPlane.Anchor.MidCenter).setZ(Image2D.depth);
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
        // A release inside the name field posts 20 and handles it at once. The release is still
        // passed to base afterwards, so buttons see it too.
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

        if(nNotificationID == 999 ||   // ok Button
           nNotificationID == 12 ) {
            if(nNotificationID == 999) {
                // Only OK records nSelect. ID 12 goes through the same name check without it.
                DataInfo.getInstance.setStructureType(nSelect);
            }

            // If nothing is typed and no ID is stored, an error text goes into strRData[0] and
            // question popup 300 is requested. If nothing is typed but an ID is stored, nothing
            // extra happens here.
            if(MainApp.getInstance.strIDText == string.Empty) {
                if(StageInfo.getInstance.getMyID() != string.Empty) {
                } else {
                    if(Locale.isKorea()) {
                        MainApp.getInstance.strRData[0] = def.getString(defText.Type.ID_NOT_INPUT_ERROR);
                    } else {
                        MainApp.getInstance.strRData[0] = def.getString(defText.Type.ID_NOT_INPUT_ERROR);
                    }
                    MainApp.getInstance.LoadQuestion(300, 1); 
                }
            } else {
                // When a name is typed, the screen is blanked black at the image depth before the
                // switch.
                Graphics2D.setZ(Image2D.depth);
                Graphics2D.setColor(0);
                Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
            }
        }
        
        // The scene number is set in every case, including right after the error popup is
        // requested.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
