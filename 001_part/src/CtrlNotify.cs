/*
 * Forwards a control's activation to its parent Ctrl as a fixed numeric id.
 */
using UnityEngine;

public class CtrlNotify {
	public int		btnID;
	Ctrl parentCtrl;
	
	public CtrlNotify(Ctrl ctrl, int id)
	{
		parentCtrl	= ctrl;
		btnID 		= id;
	}
	
	public void ctrlNotified()
	{
		if ( parentCtrl != null )
		{
			parentCtrl.btnNotified(btnID);
		}
	}
}
