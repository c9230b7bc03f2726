/*
 * Base for full-screen scenes: it paints, runs GUI for, and routes touch input to its child
 * controls in list order. Input stops at the first child that returns true. The two static fields
 * are shared by every control: selectedCtrl marks the control being dragged, and a non-null
 * lockedNotification makes the controls here ignore presses and releases.
 */
using System;

public class CtrlScene : Ctrl
{
    static public Ctrl lockedNotification = null;

    public static Ctrl selectedCtrl;

    public CacheImage ci = new CacheImage();

    int nAniCount;

    public CtrlScene()
    {
    }

    /// <summary>
    /// Frees the image cache, then asks Unity to unload unused assets and forces a garbage
    /// collection, so that a scene change drops this scene's resources.
    /// </summary>
    public override void release()
    {
        if (ci != null)
        {
            ci.release();
            ci = null;
        }
        UnityEngine.Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    protected Ctrl getChildByID(int ctrlID)
    {
        foreach (Ctrl _child in child)
        {
            if (ctrlID == _child.CTRL_ID)
            {
                return _child;
            }
        }
        
        return null;
    }
    
    public override void onPaint()
    {
        foreach (Ctrl _child in child)
        {
            _child.onPaint();
        }
    }

    public override void onGUI()
    {
        foreach (Ctrl _child in child)
        {
            _child.onGUI();
        }
    }

    public override bool onPressed(int px, int py)
    {
        nPressed = -1;
        foreach (Ctrl _child in child)
        {
            if (_child.onPressed(px, py))
            {
                return true;
            }
        }
        return false;
    }
    
    public override bool onDragged(int px, int py)
    {
        foreach (Ctrl _child in child)
        {
            if (_child.onDragged(px, py))
            {
                return true;
            }
        }
        
        return false;
    }
    
    public override bool onReleased(int px, int py)
    {
        foreach (Ctrl _child in child)
        {
            if (_child.onReleased(px, py))
            {
                return true;
            }
        }
        
        return false;
    }

}
