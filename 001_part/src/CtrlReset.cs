/*
 * Shows a confirmation scene with yes and no buttons placed at the coordinates held in the two
 * position arrays. The yes button reports notify ID 100 and the no button reports 110. The next
 * paint turns that ID directly into the app's scene number and then clears it back to -1. release
 * frees the two popup images, then the base scene resources and all child controls.
 */
using UnityEngine;

public class CtrlReset : CtrlScene
{
    public Image2D reset_popup;
    public Image2D popup_text;
    public int[] nResetPopUpTextXpos = { 348, 554 };
    public int[] nResetPopUpTextYpos = { 268, 268 };
    
    public CtrlReset()
    {
    }
    
    public override void prepare()
    {
        this.setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        
        reset_popup = new Image2D( 5, "OC_backpanal_2", true );
        popup_text = new Image2D( 5, "OC_go_restart", true );
        
        CtrlButton btn_popup_ok = new CtrlButton(nResetPopUpTextXpos[0], nResetPopUpTextYpos[0], new Image2D( 5, "OC_yes_0", true ) );
        btn_popup_ok.setNotify(new CtrlNotify( this, 100 ));
        btn_popup_ok.setHighlightImage(new Image2D( 5, "OC_yes_1", true ) );
        this.addChild(btn_popup_ok);
        
        CtrlButton btn_popup_cancel = new CtrlButton(nResetPopUpTextXpos[1], nResetPopUpTextYpos[1], new Image2D( 5, "OC_no_0", true ) );
        btn_popup_cancel.setNotify(new CtrlNotify( this, 110 ));
        btn_popup_cancel.setHighlightImage(new Image2D( 5, "OC_no_1", true ) );
        this.addChild(btn_popup_cancel);
    }

    public override void release()
    {
        if (reset_popup != null)
        {
            reset_popup.destroy();
            reset_popup = null;
        }
        if (popup_text != null)
        {
            popup_text.destroy();
            popup_text = null;
        }
        base.release();
        this.removeAllChild();
        Graphics2D.release();
    }
    
    
    public override void onPaint()
    {
        base.onPaint();
        
        procBtnNotification();
    }
    
    void procBtnNotification()
    {
        // -1 marks that no button notification is waiting to be handled.
        if (nNotificationID < 0)
        {
            return;
        }
        
        // The pending ID doubles as the target scene, so pressing yes sets nScene to 100.
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
} //	CtrlReset
