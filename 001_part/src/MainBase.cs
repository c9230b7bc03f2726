/*
 * Tracks the game state with a stack of earlier states, a scene number and an animation tick, plus
 * a stack of focused CtrlScene controllers. callState pushes a state and returnState pops one.
 * OnNextFrame resets the tick and scene when either changes. focusedCtrl always mirrors the top of
 * focusedList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	public class MainBase
		: Ctrl
	{
		public int				nGameState = 0;
		public int				nPreGameState = 0;
		
		public	int	nLastState = -1;
		public	int	nScene = 0, nLastScene = -1;
		public	int	nAniTicker = 0;
		
		public int nPreScene = 0;

		MainBase	root;
		
		Stack<int>	stkState = new Stack<int>();
		
		public	Ctrl	focusedCtrl;
		
		public	Stack<CtrlScene>	focusedList = new Stack<CtrlScene>();
		
		private	static	int ROOT_RETURN = -1;
		
		public	int getPreGameState(){ return nPreGameState; }
		
		public	void callState(int nNewGameState, bool bFree)
		{
			if(bFree)	unfocusingCtrl();
			
			stkState.Push(nGameState);
			nPreScene = nGameState;
			nPreGameState = nGameState;
			nGameState = nNewGameState;
			
			// Fills the screen with black before the new state draws.
			Graphics2D.setZ(Image2D.depth);
			Graphics2D.setColor(0);
			Graphics2D.fillRect(0, 0, GameManager.ASW, GameManager.ASH);
		}
		
		protected	void returnState()
		{	
			unfocusingCtrl();
			
			nPreScene = nGameState;
			nGameState = stkState.Pop();
			// ROOT_RETURN marks a state that hands back to the root controller; after that, one
			// more pop gives this controller's own state.
			if(nGameState == MainBase.ROOT_RETURN && root != null)
			{
				root.returnState();
				root = null;
				nGameState = stkState.Pop();				
			}
			
			// Makes OnNextFrame treat the state as new even when the value is unchanged.
			nLastState = -1;

			Graphics2D.setZ(Image2D.depth);
			Graphics2D.setColor(0);
			Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);
		}
		
		protected	void resetState(int nState)
		{
			nLastState = -1;
			
			nPreScene = nGameState;
			nGameState = nState;
			stkState.Clear();
		}
		
		protected	void jumpState(int nState, int nScene)
		{
			nPreScene = nGameState;
			// nLastState matches here, so OnNextFrame keeps nScene and resets only the tick,
			// because nLastScene is -1.
			nGameState = nLastState = nState;
			this.nScene = nScene;
			nLastScene = -1;
		}
		
		public	int	getPreState()	{ return nPreScene; }
		
		protected	void OnNextFrame()
		{
			nAniTicker++;
			
			if(nGameState != nLastState)
			{
				nAniTicker = nScene = nLastScene = 0;
				nLastState = nGameState;
			}
			else if(nScene != nLastScene)
			{
				nAniTicker = 0;
				nLastScene = nScene;
			}
		}
		
		public	void focusingCtrl(CtrlScene ctrl)
		{
			ctrl.prepare();
			focusedCtrl = ctrl;
			focusedList.Push(ctrl);
		}
		
		public	int getfocusingCount()
		{
			return focusedList.Count;
		}
		
		public	void unfocusingCtrl()
		{
			if(focusedList.Count == 0)	return;

			// Releases the top controller and refocuses the one below, or null when none is left.
			focusedCtrl = focusedList.Pop();
			focusedCtrl.removeAllChild();
			focusedCtrl.release();
			focusedCtrl = (focusedList.Count > 0)? focusedList.Peek() : null;
	
			
		}
}
