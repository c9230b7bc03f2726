/*
 * Runs the in-game menu popup. prepare builds its buttons and the two popup images, and onPaint
 * dims the game, draws the popup and, during a network match, counts time toward a sync timeout.
 * In a network game the retry button is left out, so the later rows move up. Each button posts a
 * notification ID, and the next onPaint passes it on to MainApp.nScene as the scene to switch to.
 * settingSound re-places the sound pair after the option changes, so it needs prepare to have run
 * first.
 */
using UnityEngine;
using SmoothMoves;

public class CtrlGameInMenu : CtrlScene {
    /// <summary>
    /// When this is set, each button is attached through _addChild to this parent instead of to the
    /// menu itself. The parameterless constructor leaves it null.
    /// </summary>
    private Ctrl pCtrlParent = null;
    public Image2D popup_bg;
    public Image2D popup_title;
    private float nT;

    /// <summary>
    /// Slot 0 holds the sound-on button and slot 1 the sound-off button. Both use the same spot,
    /// and the one that does not match the current sound option is moved off screen to
    /// (-1000,-1000).
    /// </summary>
    private CtrlButton[] button = new CtrlButton[2] { null, null };

    public CtrlGameInMenu():base() {
	}

    public CtrlGameInMenu(Ctrl ctrlParent) : base() {
        pCtrlParent = ctrlParent;
    }


    public override void release() {
        if (popup_bg != null) {
            popup_bg.destroy();
            popup_bg = null;
        }

        if (popup_title != null) {
            popup_title.destroy();
            popup_title = null;
        }
        base.release();
        removeAllChild();

        Graphics2D.release();
    }

    /// <summary>
    /// Uses the same layout as prepare, with row 0: the sound row sits at cy-60 in a network game
    /// and at cy-10 otherwise. Both slots must already be filled by prepare.
    /// </summary>
    public void settingSound(){
        int tmpi = 0;
        int _btnX = 0;
        int _btnY = 0;

        if(CtrlNetworkGame.p1 != null){
            _btnX = GameManager.cx - 110;
            _btnY = GameManager.cy - 90+(tmpi*80) + 30;
        }else{
            _btnX = GameManager.cx - 110;
            _btnY = GameManager.cy - 90+(tmpi*80) + 80;
        }

        if(OptionInfo.getInstance.IsSoundOn()){
            button[tmpi+1].setPos(-1000,-1000);
            button[tmpi].setPos(_btnX, _btnY);
        }else{
            button[tmpi].setPos(-1000,-1000);
            button[tmpi+1].setPos(_btnX, _btnY);
        }
    }

    public override void prepare() {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);

        // tmpi is the row index. It is 0 for the close, retry and sound buttons, and prepare sets
        // it to 2 for the go-to-menu row further down.
        int tmpi = 0; int _btnX = 0; int _btnY = 0;
        CtrlButton ctrlExit = new CtrlButton(GameManager.cx+232, GameManager.cy -164, new Image2D(4, "x", true));
        // The notification IDs are 10 for close, 20 for retry, 11 for sound on, 12 for sound off
        // and 999 for go to menu. procBtnNotification turns them into scene numbers.
        ctrlExit.setNotify(new CtrlNotify(this, 10 + tmpi));
		ctrlExit.setZ(1);
        if(pCtrlParent == null){
            addChild(ctrlExit);
        }else{
            _addChild(ctrlExit, pCtrlParent);
        }


        // Network game: no retry, sound at cy-60 and menu at cy+40 (cy-90+130). Offline: retry at
        // cy-90, sound at cy-10 and menu at cy+70, because tmpi 2 gives -90+160.
        if(CtrlNetworkGame.p1 != null){
            _btnX = GameManager.cx - 110;
            _btnY = GameManager.cy - 90+(tmpi*80) + 30;
        }else{
            CtrlButton ctrlRetry = new CtrlButton (GameManager.cx-110, GameManager.cy-90+(tmpi*80), new Image2D( 4, "restart", true ));
            ctrlRetry.setNotify( new CtrlNotify( this, 20) );
		    ctrlRetry.setZ(1);
            if(pCtrlParent == null){
                addChild(ctrlRetry);
            }else{
                _addChild(ctrlRetry, pCtrlParent);
            }
            _btnX = GameManager.cx - 110;
            _btnY = GameManager.cy - 90+(tmpi*80) + 80;
        }
        // sound on/off
        button[tmpi] = new CtrlButton(_btnX, _btnY, new Image2D( 4, "sound_on", true ));
        button[tmpi].setNotify(new CtrlNotify(this, 11 + tmpi));
        if(pCtrlParent == null){
            addChild(button[tmpi]);
        }else{
            _addChild(button[tmpi], pCtrlParent);
        }

        button[tmpi+1] = new CtrlButton(_btnX, _btnY, new Image2D( 4, "sound_off", true ));
        button[tmpi+1].setNotify(new CtrlNotify(this, 11 + tmpi + 1));
        button[tmpi].setZ(1);
        button[tmpi+1].setZ(1);
        if(pCtrlParent == null){
            addChild(button[tmpi+1]);
        }else{
            _addChild(button[tmpi+1], pCtrlParent);
        }

        if(OptionInfo.getInstance.IsSoundOn()){
            button[tmpi+1].setPos(-1000,-1000);
            button[tmpi].setPos(_btnX, _btnY);
        }else{
            button[tmpi].setPos(-1000,-1000);
            button[tmpi+1].setPos(_btnX, _btnY);
        }


        tmpi = 2;
        if(CtrlNetworkGame.p1 != null){
            CtrlButton ctrlGoToMenu = new CtrlButton(GameManager.cx - 110, GameManager.cy - 90 + 130, new Image2D( 4, "exit", true ));
            ctrlGoToMenu.setNotify(new CtrlNotify(this, 999));
		    ctrlGoToMenu.setZ(1);
            Graphics2D.setZ(1);
            if(pCtrlParent == null){
                addChild(ctrlGoToMenu);
            }else{
                _addChild(ctrlGoToMenu, pCtrlParent);
            }
        }else{
            CtrlButton ctrlGoToMenu = new CtrlButton(GameManager.cx - 110, GameManager.cy - 90+(tmpi*80), new Image2D( 4, "exit", true ));
            ctrlGoToMenu.setNotify(new CtrlNotify(this, 999));
		    ctrlGoToMenu.setZ(1);
            Graphics2D.setZ(1);
            if(pCtrlParent == null){
                addChild(ctrlGoToMenu);
            }else{
                _addChild(ctrlGoToMenu, pCtrlParent);
            }
        }

        popup_bg = new Image2D(4, "back", true);
        popup_bg.setZ(1f);

        popup_title = new Image2D(4, "menu", true);
        popup_title.setZ(1f);

        // Restarts the sync wait counter, so the timeout checked in onPaint counts from the moment
        // this menu opens.
        PacketSyncInfo.getInstance.InitWaitTime();
        Ctrl.theSoundMgr.playFX(9);
    }

    public override void onPaint(){
        // A half-transparent black fill over the whole screen dims the game behind the popup.
        Graphics2D.setColor(0x80000000);
        Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);
        base.onPaint();

        popup_title.draw(GameManager.cx, GameManager.cy - 144, exPlane.Anchor.MidCenter);
        popup_bg.draw(GameManager.cx, GameManager.cy, exPlane.Anchor.MidCenter);

        // The timeout runs only while a network match is not in its start animation. Each frame
        // adds Time.deltaTime to the shared wait time, and once that reaches the limit the counter
        // is reset and the room is left.
        if(CtrlNetworkGame.p1 != null &&
           MainApp.getInstance.ctrlNetworkGame != null &&
           MainApp.getInstance.ctrlNetworkGame.bReadyStartAni == false){
            nT = Time.deltaTime;
            PacketSyncInfo.getInstance.AddWaitTime(nT);
            if(PacketSyncInfo.getInstance.getWaitTime() >= PacketSyncInfo.getInstance.getWaitLimitTime()){
                PacketSyncInfo.getInstance.InitWaitTime();
                // 동기화오류로 방을 나가야함. 나감 처리 해줘.
                MainApp.getInstance.RoomDisconnectLeave(true);
            }

        }

        procBtnNotification();
    }

    private void procBtnNotification(){
        if(nNotificationID < 0)
            return;

        // Go to menu, close and retry release the canvas before the scene switch. The sound
        // toggles (11, 12) do not.
        if(nNotificationID == 999 || 
           nNotificationID == 10 ||
           nNotificationID == 20){
            Graphics2D.releaseCanvas();
        }
        
        // Any pending ID becomes the next scene number, and -1 marks it as used so it acts only
        // once.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
