/*
 * Keeps a scrollable, clipped panel of images and text inside an exSoftClip region and turns touch
 * input into scrolling, button presses or item drags. Content is registered through the add
 * overloads as _Col entries in cols. Each frame, draw decays the scroll momentum, clamps the
 * offset and moves every entry by the current scroll. The input handlers do not scroll directly:
 * onDragged and onReleased queue _ScrlAction records, and scrollProc applies them one per call.
 * draw, setScrollPower and the add-scroll methods share csLock around the scroll state, and
 * setMaxScroll or setXMaxScroll must run first because the offset is clamped to the limits they
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

	public class MailClippingPanel
		:CustomObject
	{
		/// <summary>
		/// Clip component on the panel's own object; only images added to its planes list are
		/// clipped to its width and height.
		/// </summary>
		public exSoftClip cPanel;
		/// <summary>
		/// x, y, w and h form the panel rectangle that inRect hit-tests and that the scroll limits
		/// compare against.
		/// </summary>
		public int x;
		public int y;
		public int w;
		public int h;
		/// <summary>
		/// When false, momentum and drag deltas go to _xScroll instead of _yScroll.
		/// </summary>
		public bool m_bYScroll = true;
		/// <summary>
		/// Set when a press lands on a drag item; while it is set, draw only draws dragged icons
		/// and onPressed reports every press as handled.
		/// </summary>
		public bool m_bItemDrag = false;
		/// <summary>
		/// Cursor grid cell taken at press time from 70 by 74 pixel cells; draw offsets cursor2
		/// entries by it.
		/// </summary>
		public	int		nCursorXpos;
		public	int		nCursorYpos;
		/// <summary>
		/// Size of one item step, stored by setMaxScroll or setXMaxScroll; onReleased divides the
		/// release position by it to get an item index.
		/// </summary>
		int			nIndexGap;
		public	Image2D	img;
		public	int	xMaxScroll;
		public	int yMaxScroll;
		protected int _xScroll;
		protected int _yScroll;
		/// <summary>
		/// Momentum in pixels per frame, added to the scroll offset and decayed by draw.
		/// </summary>
		protected float	_yScrollPower;
		
		List<Image2D> imgs = new List<Image2D>();
		List<FacebookImage> fbImgs = new List<FacebookImage>();
		/// <summary>
		/// Every registered entry, in drawing order.
		/// </summary>
		List<_Col> cols = new List<_Col>();
		
		/// <summary>
		/// ox and oy hold where the grab began; lx and ly hold the last pointer position seen.
		/// </summary>
		int		ox, oy, lx, ly;
		bool	bGrab;
		/// <summary>
		/// Time of the press, used by onReleased to size the momentum.
		/// </summary>
		long	tmGrab;
		
		CriticalSection csLock = new CriticalSection();
	
		/// <summary>
		/// Pending scroll actions: act 1 adds v to the Y offset, act 2 sets momentum from v and v2,
		/// act 3 adds v to the X offset.
		/// </summary>
		public List<_ScrlAction>	scrlActList = new List<_ScrlAction>();
		
		public MailClippingPanel(int x, int y, int width, int height, bool bYScroll = true){
			setObject("ClipPanel");
			cPanel = GetComponent<exSoftClip>();
			this.x = x;
			this.y = y;
			w = width;
			h = height;
			m_bYScroll = bYScroll;
			build(x, y, width, height);
		}
		
		/// <summary>
		/// Empties the clip list before clearAll destroys the entries' images.
		/// </summary>
		public override void destroy(){
			cPanel.planes.Clear();
			clearAll();
			base.destroy();
		}
	
		/// <summary>
		/// Fonts are destroyed only when their entry was added with bDestroy set, so a font shared
		/// with other code survives.
		/// </summary>
		public void clearAll(){
			foreach(_Col c in cols){
				if(c.img != null){
					c.img.destroy();
				}
				c.img = null;
				if(c.f != null && c.bFontDestroy){
					c.f.destroy();
				}
				c.f = null;
				if(c.fbImg != null){
					c.fbImg.destroy();
				}
				c.fbImg = null;
			}
			cols.Clear();
			hide();
		}
		
		/// <summary>
		/// The base position is shifted by half the clip size: x 100 with width 200 becomes 200.
		/// </summary>
		public override void setPosition(float x, float y, float z){
			float kiko_x;
			float kiko_y;
			kiko_x = x + cPanel.width/2;
			kiko_y = y + cPanel.height/2;
			
			base.setPosition(kiko_x, kiko_y, z);
		}
		
		/// <summary>
		/// Uses the screen centre minus half the width, so the result does not depend on the
		/// panel's x field.
		/// </summary>
		public override int getPosX()
		{
			return  GameManager.cx - (int) (cPanel.width/2); 
		}
		
		public	override int	getPosY(){
			return	GameManager.cy - (int)(cPanel.height/2);
		}
		
		public void build(int x, int y, int w, int h){
			cPanel.width = w;
			cPanel.height = h;
			setPosition(x, y, obj.transform.position.z);
		}
		
		/// <summary>
		/// Part-view entry kept at raw coordinates and not added to the clip list; draw adds the
		/// panel's x and y when it places it.
		/// </summary>
		public void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bPartView, int nPartWidth, int nPartHeight){
			cols.Add(new _Col(x, y, img, anchor, bPartView, nPartWidth, nPartHeight));

		}
		/// <summary>
		/// The drag hit box is the image's own size at x, y relative to the panel.
		/// </summary>
		public	void addItemDragPlane(Image2D img, int x, int y, exPlane.Anchor anchor,
			bool bButtonCheck, int nButtonIndex){
			
			img.obj.transform.parent = obj.transform;
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, bButtonCheck, x, y,
				nButtonIndex,(int)img.getWidth(),(int) img.getHeight()));
		}
		
		/// <summary>
		/// Same as the overload above, but the hit box is given explicitly as nPointX, nPointY,
		/// nWidth and nHeight.
		/// </summary>
		public	void addItemDragPlane(Image2D img, int x, int y, exPlane.Anchor anchor,
			bool bButtonCheck, int nButtonIndex, int nPointX, int nPointY, int nWidth, int nHeight){
			
			img.obj.transform.parent = obj.transform;
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, bButtonCheck, nPointX, nPointY,
				nButtonIndex,(int)nWidth,(int) nHeight));
		}
		
		/// <summary>
		/// Button entry is stored at screen coordinates (getPosX()+x), while its hit rectangle
		/// stays panel-relative at x, y.
		/// </summary>
		public	void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bButtonCheck, int nButtonIndex){
			img.obj.transform.parent = obj.transform;
			cPanel.planes.Add((exPlane)img.sprite);
			cPanel.UpdateClipList();
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, false,bButtonCheck, x, y, nButtonIndex,(int)img.getWidth(),(int) img.getHeight()));
		}
		
		public	void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bButtonCheck, int nButtonIndex, float z){
			img.obj.transform.parent = obj.transform;
			cPanel.planes.Add((exPlane)img.sprite);
			cPanel.UpdateClipList();
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, false,bButtonCheck, x, y, nButtonIndex,(int)img.getWidth(),(int) img.getHeight(), z));
		}
		
		/// <summary>
		/// Cursor entry kept out of the clip list; while a skill deck exists, draw moves it to the
		/// nCursorXpos and nCursorYpos cell.
		/// </summary>
		public	void addPlaneCursor2(Image2D img, int x, int y, exPlane.Anchor anchor){
			
			img.obj.transform.parent = obj.transform;
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, 3, true));
		}
		
		public	void addPlaneCursor(Image2D img, int x, int y, exPlane.Anchor anchor){
			
			img.obj.transform.parent = obj.transform;
			cPanel.planes.Add((exPlane)img.sprite);
			cPanel.UpdateClipList();
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, true));
		}
		
		public	void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor){
			img.obj.transform.parent = obj.transform;
			cPanel.planes.Add((exPlane)img.sprite);
			cPanel.UpdateClipList();
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor));
		}
		
		public	void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor, float z){
			img.obj.transform.parent = obj.transform;
			cPanel.planes.Add((exPlane)img.sprite);
			cPanel.UpdateClipList();
			cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, z));
		}
		

		/// <summary>
		/// Held as a placeholder until draw sees the image loaded and swaps in a real plane.
		/// </summary>
		public	void addPlane(FacebookImage img, int x, int y, exPlane.Anchor anchor){
			cols.Add(new _Col(x, y, img, anchor, false));
		}
		
		/// <summary>
		/// Text entry; draw renders the font until its image is ready, then replaces the entry with
		/// an image plane at z -0.3.
		/// </summary>
		public	void addPlane(MSFont f, int x, int y, bool bDestroy, exPlane.Anchor anchor, float z, bool bFontID = false){
			cols.Add(new _Col(x, y, f, bDestroy, anchor, z, bFontID));
		}
		
		public	void addPlane(MSFont f, int x, int y, bool bDestroy, exPlane.Anchor anchor, bool bFontID = false){
			cols.Add(new _Col(x, y, f, bDestroy, anchor, bFontID));
		}
		
		/// <summary>
		/// Content width is n*cnt with a 4 pixel margin: n 68 and cnt 5 give 340, so with w 300 the
		/// limit is 44. A cnt of 0 or 1 means no scrolling.
		/// </summary>
		public void setXMaxScroll(int n, int cnt)
		{
			nIndexGap = n;
			if (cnt <= 1) {
				n = 0;
			} else {
				n*=cnt;
			}
			if (w >= n)
				xMaxScroll = 0;
			else
				xMaxScroll = n - w + 4;
			show();
		}
		
		/// <summary>
		/// Content height is n*cnt+nAdd: n 74, cnt 10 and nAdd 20 give 760, so with h 500 the limit
		/// is 260.
		/// </summary>
		public void setMaxScroll(int n, int cnt, int nAdd = 0)
		{
			nIndexGap = n;
			if (cnt <= 1) {
				n = 0;
			} else {
				n*=cnt;
				n+=nAdd;
			}
			if (h >= n)
				yMaxScroll = 0;
			else
				yMaxScroll = n - h;
			show();
		}
		
		public	bool	isScrollX()
		{
			if(xMaxScroll == 0)	return false;
			return true;
		}

		public	bool	isScroll()
		{
			if(yMaxScroll == 0)	return false;
			return true;
		}
		
		/// <summary>
		/// While an item is dragged, only the dragged icons are drawn at their drag offset;
		/// scrolling, the lock and clip updates are skipped.
		/// </summary>
		public void draw()
		{
			_Col c = null;
			if (m_bItemDrag)
			{
				for (int i = 0; i < cols.Count; i++) {
					c = cols[i];
					if (c.img != null) {
						if (c.m_bItemDragCheck) { 
							if (c.m_bItemDrag) {
								c.img.draw(c.x+c.m_nDragIconAddXpos, c.y+c.m_nDragIconAddYpos, c.anchor);
							}
						}
					}
				}
				return;
			}

			csLock.Enter ();
			
			// Momentum shrinks by a factor of 1.25 per frame (10, 8, 6.4, ...) and is zeroed once
			// its size is 1 or less.
			if(Mathf.Abs(yScrollPower) > 1f) {
				yScrollPower /= 1.25f;
			} else 
				_yScrollPower = 0f;
		
			if (m_bYScroll) {
				_yScroll += (int)yScrollPower;
				scrollLimit ();
			} else {
				_xScroll += (int)yScrollPower;
				scrollLimitX ();
			}
			
			for (int i = 0; i < cols.Count; i++) {
				c = cols[i];
				if (c.img != null) {
					if (m_bYScroll) {
						// Cursor2 follows the grid cell: cell (2,1) moves it by 140 and 74 pixels.
						if (MainApp.getInstance.ctrlSkillDeck != null && c.m_bCursor2
							|| MainApp.getInstance.ctrlSkillDeckNetwork != null && c.m_bCursor2){
							int aX = nCursorXpos * 70;
							int aY = nCursorYpos * 74;
							if (c.img.isShow()) {
								c.img.setPosition (c.x+aX, c.y - _yScroll + aY);
							} else
								c.img.draw (c.x, c.y - _yScroll, c.anchor);
						} else {
						if (c.img.isShow()) {
							if (c.partView) {
								// A part-view entry whose top falls outside y..y+h is clipped to
								// 1x1 and drawn 5000 pixels lower, which keeps it out of view.
								if ((c.y - _yScroll + y) < y || (c.y - _yScroll + y) > y + h) {
									c.img.setkikoClipping(0,0,1,1);
									c.img.draw (c.x + x, c.y - _yScroll + y + 5000, c.anchor);
								} else {
									c.img.setkikoClipping(0,0, c.m_nPartWidth, c.m_nPartHeight);
									c.img.draw (c.x + x, c.y - _yScroll + y, c.anchor);
								}
							} else {
								// A pressed button is scaled by 1.1 and moved 4 left and 2 up as
								// press feedback.
								if (c.m_bPress) {
									c.img.setScale (1.1f);
									c.img.setPosition (c.x-4, c.y - _yScroll - 2);
								} else {
									c.img.setScale (1);
									c.img.setPosition (c.x, c.y - _yScroll);
								} 
							}
						} else {
							if (c.partView) {
								c.img.setkikoClipping(0,0, c.m_nPartWidth, c.m_nPartHeight);
								c.img.draw (c.x, c.y - _yScroll, c.anchor);
							} else {
								if (c.m_bPress) {
									c.img.setScale (1.1f);
									c.img.draw (c.x-4, c.y - _yScroll - 2, c.anchor);
								} else {
									c.img.setScale (1);
									c.img.draw (c.x, c.y - _yScroll, c.anchor);
								} 
							}
						}
					}
					} else {
						if (MainApp.getInstance.ctrlSkillDeck != null) {
							// The enemy cursor moves 68 pixels per selected index, so index 3
							// gives 204.
							if (c.m_bCursor && MainApp.getInstance.ctrlSkillDeck.m_nEnemySelectIndex >= 0) {
								int aX = MainApp.getInstance.ctrlSkillDeck.m_nEnemySelectIndex * 68;
								if (c.img.isShow()) {
									c.img.setPosition (c.x - _xScroll + aX, c.y);
								} else
									c.img.draw (c.x, c.y - _xScroll, c.anchor);
							} else {
								if (c.img.isShow()) {
									c.img.setPosition (c.x - _xScroll, c.y);
								} else
									c.img.draw (c.x, c.y - _xScroll, c.anchor);
							}
						} else {
						if (c.img.isShow()) {
							c.img.setPosition (c.x - _xScroll, c.y);
						} else
							c.img.draw (c.x, c.y - _xScroll, c.anchor);
					}
				}
				}

				// Once the Facebook image has loaded, a 60x60 plane using its texture is appended
				// and the placeholder is removed; stepping i back keeps the next entry from being
				// skipped.
				if (c.fbImg != null && c.fbImg.update()) {
					img = Image2D.createEmpty(60, 60);
					((Component)img.sprite).gameObject.renderer.material.mainTexture = c.fbImg._tex.tex;
					
					img.setZ(Image2D.depth);
					addPlane(img, c.x, c.y, c.anchor);
					c.fbImg = null;
					cols.RemoveAt(i);
					--i;
				}

				// nLoadedFont counts frames of drawing; at 2 the rendered image is taken, and if
				// none is returned the count steps back to 1 so it is retried on the next frame.
				if (c.f != null) {
					c.f.drawString(0, 0, exPlane.Anchor.TopCenter).setZ(1000);

					if (c.nLoadedFont == 2) {
						img = c.f.getImage2D(true);
						if (img != null) {
							addPlane(img, c.x, c.y, c.anchor, -0.3f);
							c.f = null;
							cols.RemoveAt(i);
							--i;
						} else
							c.nLoadedFont--;
					} else
						c.nLoadedFont++;
				}
			}
			// Refreshes clipping after all entries have moved.
			cPanel.UpdateClipInfo();
			csLock.Leave();
		}
		
		/// <summary>
		/// Keeps the X offset within 0..xMaxScroll.
		/// </summary>
		public	void scrollLimitX()
		{
			if(_xScroll < 0) 			
				_xScroll = 0;
			else if(_xScroll > xMaxScroll) 
				_xScroll = xMaxScroll;
		}

		public void addScrollX(int n)
		{
			csLock.Enter();
			_xScroll += n;
			scrollLimitX();
			csLock.Leave();
		}
		
		public void addScrollY(int n)
		{
			csLock.Enter();
			_yScroll += n;
			scrollLimit();
			csLock.Leave();
		}
		
		/// <summary>
		/// Keeps the Y offset within 0..yMaxScroll.
		/// </summary>
		public	void scrollLimit()
		{
			if(_yScroll < 0) 			
				_yScroll = 0;
			else if(_yScroll > yMaxScroll) 
				_yScroll = yMaxScroll;
		}
		
		public int getScrollY()
		{
			return _yScroll;
		}
		
		/// <summary>
		/// Maps the offset onto 0..maxS: offset 130 of 260 with maxS 100 gives 50.
		/// </summary>
		public int	getActualScrl(int maxS)
		{
			return (int)(maxS * ((float)_yScroll / (float)yMaxScroll));
		}
		
		public int	getActualScrlX(int maxS)
		{
			return (int)(maxS * ((float)_xScroll / (float)xMaxScroll));
		}
		
		/// <summary>
		/// Powers above 300 in size are ignored; otherwise power*d*0.004 is used, so 200 and 50
		/// give 40 pixels per frame.
		/// </summary>
		public	void setScrollPower(long power, int d)
		{
			csLock.Enter();
			if(Mathf.Abs(power) > 300)
			{
				csLock.Leave();
				return;
			}
			
			yScrollPower = (d * power * 0.004f);
			csLock.Leave();
		}
		
		public	float yScrollPower{ set{_yScrollPower = value;} get{return _yScrollPower;} }

		/// <summary>
		/// Bounds are exclusive, so a press exactly on an edge is outside.
		/// </summary>
		public	bool inRect(int px, int py)
		{
			return px > x && px < x + w && py > y && py < y + h;
		}
		
		/// <summary>
		/// Applies at most one queued action per call, oldest first.
		/// </summary>
		public	void scrollProc()
		{
			if(scrlActList.Count > 0){
				_ScrlAction act = scrlActList[0];
				scrlActList.RemoveAt(0);
				
				switch(act.act)
				{
				case 1:	addScrollY((int)act.v); break;
				case 2:	setScrollPower(act.v, (int)act.v2); break;
				case 3:	addScrollX((int)act.v); break;
				}
			}
		}
		
		/// <summary>
		/// A button hit returns at once. Otherwise every drag item under the point is marked and
		/// lifted by moving its z down 100, and the cursor cell is set. A press inside the panel
		/// that hit neither starts a scroll grab.
		/// </summary>
		public	bool onPressed(int px, int py)
		{
			_Col c = null;
			for (int i = 0; i < cols.Count; i++) {
				c = cols[i];
				
				if (c.img != null) {
					if (c.m_bButtonCheck) {
						// The press is made panel-relative and moved by the Y scroll offset, so it
						// is tested in content coordinates.
						if (c.inButtonRect (px - x, py - y + _yScroll)) {
							c.m_bPress = true;
							return true;
						}
					}
					else {
						if (c.m_bItemDragCheck && c.inItemRect (px - x, py - y + _yScroll)) { 
							
							c.m_bItemDrag = true;
							m_bItemDrag = true;
							c.m_nPressXpos = px;
							c.m_nPressYpos = py + _yScroll;
							nCursorXpos = (px-x)/70;
							nCursorYpos = ((py+_yScroll) - y)/74;
							float z = c.img.getZ()-100;
							c.img.setZ(z);
						}
					}
				}
			}
			if(m_bItemDrag) {
				return true;}
			if(inRect(px, py))
			{
				ox = lx = px;
				oy = ly = py;
				bGrab = true;
				tmGrab = def.getSystemTime();
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// While grabbing, movement is queued as scroll actions; otherwise the offsets of dragged
		/// items follow the pointer.
		/// </summary>
		public	bool onDragged(int px, int py)
		{
			_Col c = null;
			if(bGrab)
			{
				
				if (m_bYScroll) {
					if (py != ly) {
						// The delta is last minus current, so moving the finger up 20 pixels (300
						// to 280) scrolls the content by +20.
						scrlActList.Add(new _ScrlAction(1, (ly-py), 0));
						
						lx = px;
						ly = py;
					}
				} else {
					if (px != lx)
						scrlActList.Add(new _ScrlAction(3, (lx-px), 0));
					lx = px;
					ly = py;
				}
				return true;
			}
			
			for (int i = 0; i < cols.Count; i++) {
				c = cols[i];
				if (c.img != null) {
					if (c.m_bItemDragCheck) { 
						if (c.m_bItemDrag) {
							c.m_nDragIconAddXpos = px - c.m_nPressXpos;
							c.m_nDragIconAddYpos = py - c.m_nPressYpos;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// A release over the button that was pressed records its index in DataInfo and ends
		/// there. A scroll grab ends by queuing momentum.
		/// </summary>
		public	bool onReleased(int px, int py)
		{
			_Col c = null;
			for (int i = 0; i < cols.Count; i++) {
				c = cols[i];
				
				if (c.img != null) {
					if (c.m_bButtonCheck) {
						bool bWasPressed = c.m_bPress;
						c.m_bPress = false;
						
						if (bWasPressed && c.inButtonRect (px - x, py - y + _yScroll)) {
							c.m_bPress = false;
							DataInfo.getInstance.setMailButtonIndex (c.m_nButtonIndex);
							return true;
						}
					}
				}
			}
			// The item index comes from the release point in content coordinates: with a gap of
			// 74, a point 200 pixels into the content gives index 2.
			if(bGrab) {
				lx = px;
				ly = py;
				bGrab = false;
				
				int n = 0;
				if (m_bYScroll)
					n = (py-y+_yScroll)/nIndexGap;
				else
					n = (px-x+_xScroll)/nIndexGap;
				if (!m_bYScroll) {
					if(MainApp.getInstance.ctrlSkillDeck != null)
						MainApp.getInstance.ctrlSkillDeck.setEnemyIconInfo (n);
				}
				
				long tm = def.getSystemTime()-tmGrab;
				// Elapsed grab time becomes the momentum magnitude; its sign is flipped when the
				// finger moved down, or right when scrolling horizontally.
				if(m_bYScroll ? oy < py : ox < px) tm = -tm;
				// d is the whole distance since the press, because ly was just set to py; 200 ms
				// over 50 pixels gives power 200*50*0.004 = 40 in setScrollPower.
				scrlActList.Add(new _ScrlAction(2, tm, m_bYScroll ? Mathf.Abs(oy-ly) : Mathf.Abs(ox-px)));
				return true;
			}	
			return false;
		}
	}
