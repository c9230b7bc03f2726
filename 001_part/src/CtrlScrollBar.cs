/// <summary>
/// A horizontal slider whose cursor sits at rate percent of the background image's width from x,
/// vertically centred on the background. Only a press inside the cursor image's box selects it,
/// through the shared CtrlScene.selectedCtrl. Dragging and releasing recompute rate from the touch
/// x clamped to the range x to x + w, as (px - x) * 100 / w: with x 100, w 200 and px 150 that
/// gives 25. Release then fires the notification and clears the selection, returning true so the
/// scene stops passing the release on.
/// </summary>
public class CtrlScrollBar : Ctrl
{
    private Image2D bg;
    private Image2D cursor;
    private int xCursor;
    private int yCursor;
    
    int rate = 100;
    
    public CtrlScrollBar(Image2D bg, Image2D cursor, int r)
    {
        this.bg = bg;
        this.cursor = cursor;
        rate = r;
    }

    public override void release()
    {
        if (bg != null) bg.destroy();
        bg = null;
        if (cursor != null) cursor.destroy();
        cursor = null;
    }
    
    public override void onPaint()
    {
        int dw = (int)bg.getWidth() * rate / 100;
        
        xCursor = x + dw;
        yCursor = y + (int)(bg.getHeight() / 2);
        
        bg.draw(x, y);
        
        if (cursor != null) cursor.draw(xCursor, yCursor, exPlane.Anchor.MidCenter);
    }

    public bool inRect(int px, int py)
    {
        int x0 = xCursor - (int)(cursor.getWidth() / 2);
        int y0 = yCursor - (int)(cursor.getHeight() / 2);
        
        return (px >= x0 && px < (x0 + cursor.getWidth()) && py >= y0 && py < (y0 + cursor.getHeight()));
    }

    void adjustRate(int px)
    {
        if (px < x)
        {
            px = x;
        }
        else if (px > x + w)
        {
            px = x + w;
        }
        
        rate = (w - ((x + w) - px)) * 100 / w;
    }

    public override bool onPressed(int px, int py)
    {
        if( CtrlScene.lockedNotification == null && (!bDisable && inRect(px, py)) )
        {
            CtrlScene.selectedCtrl = this;
            return true;
        }
        return false;
    }
    
    public override bool onDragged(int px, int py)
    {
        if (CtrlScene.selectedCtrl == this)
        {
            adjustRate(px);
        }
        
        return false;
    }
    
    public override bool onReleased(int px, int py)
    {
        if( CtrlScene.lockedNotification == null && CtrlScene.selectedCtrl == this )
        {
            adjustRate(px);
            
            if (notification != null)
            {
                notification.ctrlNotified();
            }
            
            CtrlScene.selectedCtrl = null;
            return true;
        }
        
        return false;
    }

}
