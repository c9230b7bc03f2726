using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base control: a rectangle with children that get painting and touches, a notify fired towards
/// its owner, and the singletons every screen reaches through Ctrl.
/// </summary>
public class Ctrl
{
	public static MainApp		theMainApp;
	public static RMS			theRMS;
	public static TextFile		theText;
	public static SoundManager	theSoundMgr;

	// Scene numbers of MainApp read as CtrlScene.GAME / CtrlScene.PAUSE_POPUP by the battle.
	public const int GAME			= 1;
	public const int PAUSE_POPUP	= 999;

	// Next-scene numbers handed to LoadQuestion, and the popup button indexes their handlers compare
	// with nParam: PARAM_BTN_n is n.
	public const int PARAM_BTN_0	= 0;
	public const int PARAM_BTN_1	= 1;
	public const int PARAM_BTN_500	= 500;
	public const int PARAM_BTN_6000	= 6000;

	public int x, y, w, h;

	public List<Ctrl> child = new List<Ctrl>();

	public int CTRL_ID = -1;
	public int nPressed = -1;
	public int nSelected = -1;
	public int nNotificationID = -1;
	public bool bDisable = false;
	public bool m_bAlpha = false;

	public CtrlNotify notification;

	public void setBounds(int x, int y, int w, int h)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
	}

	public void addChild(Ctrl c)
	{
		child.Add(c);
	}

	// Adds c to another control, which then paints it and hands it touches.
	public void _addChild(Ctrl c, Ctrl parent)
	{
		parent.addChild(c);
	}

	public void removeChild(Ctrl c)
	{
		if (c == null) return;
		c.release();
		child.Remove(c);
	}

	public void removeAllChild()
	{
		foreach (Ctrl c in child)
		{
			c.release();
		}
		child.Clear();
	}

	public void setNotify(CtrlNotify n)
	{
		notification = n;
	}

	public void setNotify(CtrlNotify n, int id)
	{
		notification = n;
		CTRL_ID = id;
	}

	public void btnNotified(int id)
	{
		nNotificationID = id;
	}

	// Hands a pending notification on to this control's own notify.
	public void procNotification()
	{
		if (nNotificationID < 0) return;
		nNotificationID = -1;
		if (notification != null) notification.ctrlNotified();
	}

	public virtual void prepare() {}
	public virtual void release() {}
	public virtual void onPaint() {}
	public virtual void onGUI() {}
	public virtual void onUpdate() {}

	public virtual bool onPressed(int px, int py) { return false; }
	public virtual bool onDragged(int px, int py) { return false; }
	public virtual bool onReleased(int px, int py) { return false; }
}
