/*
 * Shows the daily attendance popup. It has a title, a reward message built for the current locale,
 * and a row of seven check marks filled up to the current streak. prepare creates the check images
 * and the two text fonts only where they are still null. onPaint draws them, making the newest
 * check pulse in size. The OK button posts 999, which procBtnNotification hands to MainApp as the
 * next scene.
 */
using UnityEngine;
using System;

public class CtrlIAttendancePopup : CtrlScene
{
    private MSFont SubjectFont;
    private MSFont ContenrtFont;
    private float NowTime = 0;

    /// <summary>
    /// There is one check image per day of a seven-day run. X steps by 94 from 185, and all of them
    /// sit at Y 200.
    /// </summary>
    public Image2D[] imgCheck = new Image2D[7];
    private int[] nCheckXpos = new int[] { 185, 279, 373, 467, 561, 655, 749 };
    private int[] nCheckYpos = new int[] { 200, 200, 200, 200, 200, 200, 200 };

    private float nT = 0;
    private float tx;
    private float ty;
    private float TempX;
    private float TempY;

    public CtrlIAttendancePopup() 
    { 
        SubjectFont = null;
        ContenrtFont = null;
    }

    public override void prepare() {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);

        // Images are created only for empty slots, so calling prepare again reuses the ones
        // already there.
        for (int i = 0; i < 7; i++) {
            if(imgCheck[i] == null) {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("check");
                imgCheck[i] = new Image2D(39, DataInfo.strImageNameBuilder.ToString(), false);
                imgCheck[i].setZ(-0.2f);
            }
        }

        CtrlButton ctrlOk = new CtrlButton ( GameManager.cx-(71), GameManager.cy+90, new Image2D( 23, "ok", true ));
        ctrlOk.setZ(-0.2f);
        ctrlOk.setNotify( new CtrlNotify( this, 999 ) );
        addChild(ctrlOk);

        if(SubjectFont == null){
            DataInfo.strImageNameClear();
            DataInfo.strImageNameBuilder.Append(def.getString(defText.Type.ATTENDANCE_SUBJECT));
            SubjectFont = new MSFont(DataInfo.strImageNameBuilder.ToString());
            SubjectFont.setScale(new Vector2(2f, 2f));
            SubjectFont.setColor(0xffffffff);
        }
        if(ContenrtFont == null){
            DataInfo.strImageNameClear();
            // Locales 0 and 2 put the day number (streak + 1) first, then text 1, the reward name,
            // the amount and text 2. Other locales use text 1, amount, reward name, text 2, day
            // number, text 3. The streak indexes nAttendanceCompensation, so it must be inside
            // that array.
            if(Locale.getLocale() == 0) {
                DataInfo.strImageNameBuilder.Append((DataInfo.getInstance.m_nSuccessiveAttendance+1)).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_1)).Append(def.getAttendanceCompensation(DataInfo.getInstance.m_nSuccessiveAttendance)).Append(def.nAttendanceCompensation[DataInfo.getInstance.m_nSuccessiveAttendance]).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_2));
            } else if(Locale.getLocale() == 2){
                DataInfo.strImageNameBuilder.Append((DataInfo.getInstance.m_nSuccessiveAttendance+1)).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_1)).Append(def.getAttendanceCompensation(DataInfo.getInstance.m_nSuccessiveAttendance)).Append(def.nAttendanceCompensation[DataInfo.getInstance.m_nSuccessiveAttendance]).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_2));
            } else {
                DataInfo.strImageNameBuilder.Append(def.getString(defText.Type.ATTENDANCE_CONTENT_1)).Append(def.nAttendanceCompensation[DataInfo.getInstance.m_nSuccessiveAttendance]).Append(def.getAttendanceCompensation(DataInfo.getInstance.m_nSuccessiveAttendance)).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_2)).Append((DataInfo.getInstance.m_nSuccessiveAttendance+1)).Append(def.getString(defText.Type.ATTENDANCE_CONTENT_3));
            }
            ContenrtFont = new MSFont(DataInfo.strImageNameBuilder.ToString());
            ContenrtFont.setScale(new Vector2(1.4f, 1.4f));
            ContenrtFont.setColor(0xffffffff);
        }
        Ctrl.theSoundMgr.playFX(9);
    }

    public override void release() {
        if(SubjectFont != null) { SubjectFont.destroy(); } SubjectFont = null;
        if(ContenrtFont != null) { ContenrtFont.destroy(); } ContenrtFont = null;

        for(int i = 0; i < 7; i++) {
            if(imgCheck[i] != null) {
                imgCheck[i].destroy();
                imgCheck[i] = null;
            }
        }

        base.release();
        removeAllChild();

        Graphics2D.release();
    }

    public override void onPaint(){

        Graphics2D.setColor(0x80000000);
        Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);

        // The reward panel is drawn at depth -0.1, under the fonts and checks at -0.2.
        ci.draw(39, "reward_back", 142, 108, -0.1f, false);

        base.onPaint();

        if(SubjectFont != null){SubjectFont.drawString(GameManager.cx, GameManager.cy-134, exPlane.Anchor.MidCenter).setZ(-0.2f); }
        if(ContenrtFont != null){ContenrtFont.drawString(GameManager.cx, GameManager.cy+40, exPlane.Anchor.MidCenter).setZ(-0.2f); }

        // 적용 체그표시
        for(int i=0;i<DataInfo.getInstance.m_nSuccessiveAttendance+1;i++){
            // Days 0 through the current streak each get a check, so a streak of 2 marks three
            // boxes. The streak must stay below 7 to index imgCheck.
            if(imgCheck[i] != null){
                if(i == DataInfo.getInstance.m_nSuccessiveAttendance){
                    // Today's check pulses, with getFrameLoop's value taken as a percentage of the
                    // image size. If it returned 100 for an image 70 wide, tx would be 70 and
                    // TempX 0. tx then becomes 0.7, and day one draws at X 185 - 0 + (70 - 0.7)/2
                    // - 30 = 189.65.
                    tx = Timer.getFrameLoop(80, 120, 17)*0.01f*imgCheck[i].getWidth();
                    ty = Timer.getFrameLoop(80, 120, 17)*0.01f*imgCheck[i].getHeight();
                    TempX = (tx-70f)/2;
                    TempY = (ty-70f)/2;

                    tx*=0.01f;
                    // ty is overwritten with tx so the scale is the same on both axes. The
                    // height-based value was only used for TempY.
                    ty=tx;

                    imgCheck[i].setScale(tx, ty, 1.0f);
                    imgCheck[i].draw(((float)nCheckXpos[i]-TempX + (((float)imgCheck[i].getWidth()-tx)/2)-30), ((float)nCheckYpos[i]-TempY + (((float)imgCheck[i].getHeight()-ty)/2)-30));
                }else{
                    // Earlier days draw at their fixed slot position.
                    imgCheck[i].draw(nCheckXpos[i], nCheckYpos[i]);
                }
            }
        }

        procBtnNotification();
    }

    /// <summary>
    /// Input handlers pass straight through to the base scene, which delivers button presses.
    /// </summary>
    public override bool onPressed(int px, int py) {
		return base.onPressed(px, py);
    }

    public override bool onDragged(int px, int py) {
		return base.onDragged(px, py);
    }

    public override bool onReleased(int px, int py) {
		return base.onReleased(px, py);
    }
    
    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;
        
        // The OK press's 999 becomes MainApp's scene, then the ID is cleared to -1.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
