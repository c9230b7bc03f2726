/*
 * Shows a scrollable, soft-clipped panel of _Col entries, each an image, a Facebook image or a
 * font string with optional button, cursor, part-view or item-drag behaviour. onPressed, onDragged
 * and onReleased never move the content directly: they mark pressed or dragged entries and queue
 * _ScrlAction records, which scrollProc applies one per call as a scroll step or a fling power.
 * Each draw() call decays that power, adds it to the active axis, clamps the offset to the limit
 * from setMaxScroll or setXMaxScroll, and places every entry against it. Facebook images and fonts
 * are swapped for plain image entries once ready, and csLock guards the scroll state that draw and
 * the scroll methods share.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/***
 * ClippingPanel class for the country PlaneEx panel
 * 
 * static fourfold draw panel the state and dynamic the draw 
 * the state for this dynamically dragging, the movement of the position of the object, and access to the Item icon ... and you can click the event standby state is Cache
 */
public class ClippingPanel : CustomObject
{
	public exSoftClip cPanel ;
	
	public int			x;
	public int			y;
	public int			w;
	public int			h;
	
	/// <summary>
	/// True scrolls along y through _yScroll, false along x through _xScroll; the single fling
	/// power in _yScrollPower drives whichever axis this picks.
	/// </summary>
	public bool 		m_bYScroll;
	/// <summary>
	/// Set while an entry is dragged as an item; draw then redraws only dragged entries and
	/// onPressed starts no panel grab.
	/// </summary>
	public bool			m_bItemDrag ;
	
	public int			nCursorXpos;
	public int			nCursorYpos;
	/// <summary>
	/// Slot size stored by setMaxScroll or setXMaxScroll; onReleased divides the release position
	/// by it, so it must be nonzero before a grab ends.
	/// </summary>
	private int			nIndexGap;
	
	public Image2D		img ;
	
	private int			ox;
	private int			oy;
	private int			lx;
	private int			ly;
	private bool		bGrab;
	private long		tmGrab;
	
	/// <summary>
	/// Largest scroll offsets, 0 when the content fits; scrollLimit and scrollLimitX clamp each
	/// offset into 0 through these.
	/// </summary>
	public int			xMaxScroll;
	public int			yMaxScroll;
	
	
	protected int		_xScroll;
	protected int		_yScroll;
	/// <summary>
	/// Fling speed in pixels per draw call, set by setScrollPower and decayed by draw.
	/// </summary>
	protected float		_yScrollPower;
	
	
	//  
	private List<Image2D> imgs = new List<Image2D>();
	private List<FacebookImage> fbImgs = new List<FacebookImage>();
	
	
	//    .. 
	private List<_Col> cols = new List<_Col>();
	public List<_ScrlAction> scrlActList = new List<_ScrlAction>();
	
	/// <summary>
	/// Held around every change to the scroll offsets and power in draw, addScrollX, addScrollY and
	/// setScrollPower.
	/// </summary>
	private CriticalSection csLock = new CriticalSection();
	
	public
	ClippingPanel(int x, int y, int width, int height, bool bYScroll = true)
	{
		setObject("ClipPanel");
		cPanel = GetComponent<exSoftClip>();
		this.x = x;
		this.y = y;
		w = width;
		h = height;
		m_bYScroll = bYScroll;
		build(x, y, width, height);
	}
	
	
	public override void destroy()
	{
		cPanel.planes.Clear();
		clearAll();
		base.destroy();
	}
	
	public void clearAll()
	{
		// Destroys each entry's image and Facebook image, but a font only when its entry was added
		// with bDestroy true, then empties the list and hides the panel.
		foreach(_Col col in cols)
		{
			if(col.img != null) col.img.destroy();
			col.img = null;
			if(col.f != null && col.bFontDestroy == true) col.f.destroy();
			col.f = null;
			if(col.fbImg != null) col.fbImg.destroy();
			col.fbImg = null;
		}
		cols.Clear();	
		
		hide();
	}
	
	
	
	public override void
	setPosition(float x, float y, float z)
	{
		// x and y name the top-left corner, so half the panel size is added to reach the center: a
		// 200 by 100 panel at (10, 20) goes to (110, 70).
		float xx = x + (cPanel.width / 2f);
		float yy = y + (cPanel.height / 2f);
		
		base.setPosition(xx, yy, z);
	}
	
	public override int
	getPosX()
	{
		return GameManager.cx - (int)(cPanel.width / 2);
	}
	public override int
	getPosY()
	{
		return GameManager.cy - (int)(cPanel.height / 2);
	}
	
	//  PlaneEx Build
	public void
	build(int x, int y, int w, int h)
	{
		cPanel.width = w;
		cPanel.height= h;
		setPosition(x, y, obj.transform.position.z);
	}
	
	//  Image plan,addIon exPlane and exSoftClip
	public void
	addPlane(Image2D img, int x, int y, exPlane.Anchor anchor,
								 bool bPartView, int nPartWidth, int nPartHeight)
	{
		cols.Add(new _Col(x, y, img, anchor, bPartView, nPartWidth, nPartHeight));
	}
	
	// Item  Drag..   plneEx Ʈġ   .. false
	public void addItemDragPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bButtonCheck, int nButtonIndex)
	{
		// Parented to the panel but not clipped; the hit box sits at the panel-relative x, y with
		// the image's size, and nButtonIndex becomes the item index reported on drop.
		img.obj.transform.parent = this.obj.transform ;
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, bButtonCheck,  x, y,
		                  nButtonIndex, (int)img.getWidth(), (int)img.getHeight()));
	}

	
	// ItemDrag  .. ũ   planeExƮ ġ   .. false
	public void addItemDragPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bButtonCheck, int nButtonIndex, int nPointX, int nPointY, int nWidth, int nHeight)
	{
		img.obj.transform.parent = this.obj.transform ;
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, bButtonCheck,  nPointX, nPointY,
		                  nButtonIndex, nWidth, nHeight));
	}

	// Item addio planeEx Ʈ..
	//    ߤļ    ͥ .. 
	public void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor, bool bButtonCheck, int nButtonIndex)
	{
		img.obj.transform.parent = this.obj.transform ;
		// Adding the sprite to the soft clip and refreshing its list makes the panel edges cut the
		// image.
		cPanel.planes.Add((exPlane)img.sprite);
		cPanel.UpdateClipList();
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, false, bButtonCheck,  x, y,
		                  nButtonIndex, (int)img.getWidth(), (int)img.getHeight()));
	}

	public void addPlaneCursor2(Image2D img, int x, int y, exPlane.Anchor anchor)
	{
		img.obj.transform.parent = this.obj.transform ;
		// The extra int only picks the second-cursor constructor; draw moves such entries by the
		// grid cell chosen in onPressed, and the image is not clipped.
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, 3, true));
	}
	
	//Ŀ addio planeEx Ʈ..
	//    ߤļ    ͥ .. 
	public void addPlaneCursor(Image2D img, int x, int y, exPlane.Anchor anchor)
	{
		img.obj.transform.parent = this.obj.transform ;
		cPanel.planes.Add((exPlane)img.sprite);
		cPanel.UpdateClipList();
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor, true));
	}

	//ϴ g   planeExƮ εʰθ exSoftClip Ʈش
	//ٸ ⺻  ..    .. 
	public void addPlane(Image2D img, int x, int y, exPlane.Anchor anchor)
	{
		img.obj.transform.parent = this.obj.transform ;
		cPanel.planes.Add((exPlane)img.sprite);
		cPanel.UpdateClipList();
		
		cols.Add(new _Col(getPosX() + x, getPosY() + y, img, anchor));
	}
	
	
	// Face book icon decals Image2D used as for the FacebookManager class the s __tex a if the member variable used 
	public void
	addPlane(FacebookImage img, int x, int y, exPlane.Anchor anchor)
	{
		// Only stored here; draw polls the Facebook image and replaces this entry with a 60 by 60
		// image plane.
		cols.Add(new _Col(x, y, img, anchor, false));
	}
	
	
	// MsFont Set 
	public void
	addPlane(MSFont f, int x, int y, bool bDestroy, exPlane.Anchor anchor, bool bFontID = false)
	{
		cols.Add(new _Col(x, y, f, bDestroy, anchor, bFontID));
	}
	
	
	
	// X    
	// n :  .... 
	// cnt:  ..
	public void
	setXMaxScroll(int n, int cnt)
	{
		nIndexGap = n ;
		
		if(cnt <= 1) n = 0;
		else n *= cnt;
		// With n = 70, cnt = 10 and w = 500 the content is 700 and xMaxScroll becomes 700 - 500 +
		// 4 = 204.
		if(w >= n)
			xMaxScroll = 0;
		else
			xMaxScroll = n - w + 4;
		
		show();
	}
	
	// Y   
	public void
	setMaxScroll(int n, int cnt, int nAdd = 0)
	{
		nIndexGap = n ;
		
		if(cnt <= 1) n = 0;
		else 
		{
			// nAdd counts only with two or more slots; n = 74, cnt = 8, nAdd = 10 and h = 400 give
			// 602 and a yMaxScroll of 202.
			n *= cnt;
			n += nAdd;
		}
		
		if(h >= n)
			yMaxScroll = 0;
		else
			yMaxScroll = n - h;
		
		show();
	}
	
	//X   ÷׷ 
	public bool
	isScrollX()
	{
		return xMaxScroll != 0;
	}
	
	//Y   ÷׷
	public bool
	isScroll()
	{
		return yMaxScroll != 0;
	}
	
	// g Ŭ ι ̸
	public void
	draw()
	{
		_Col col = null;
		
		//Item Drag    .. 
		if(m_bItemDrag)
		{
			// While an item is dragged only the dragged entries are redrawn, offset by the pointer
			// movement onDragged stored; the scroll stays where it was.
			for(int i = 0 ; i < cols.Count ; ++ i)
			{
				col = cols[i];
				if(col.img != null && col.m_bItemDragCheck && col.m_bItemDrag )
				{
					col.img.draw(col.x + col.m_nDragIconAddXpos , col.y + col.m_nDragIconAddYpos , col.anchor);
				}

			}

		}
		else
		{
			csLock.Enter();
			// Each draw divides the fling power by 1.25 before adding it, until its magnitude is 1
			// or less: a power of 100 adds 80, 64, 51 and so on.
			if(Mathf.Abs(yScrollPower) > 1.0f) yScrollPower /= 1.25f;
			else _yScrollPower = 0.0f ;
			
			if(m_bYScroll) 
			{
				_yScroll += (int)yScrollPower;
				scrollLimit();
			}
			else 
			{
				_xScroll += (int)yScrollPower;
				scrollLimitX();
			}
			
			for(int i = 0 ; i < cols.Count ; i ++)
			{
				col = cols[i];
				if(col.img != null)
				{
					if(m_bYScroll)
					{
						//  ˾ ÷̾  ... 
						if((MainApp.getInstance.ctrlSkillDeck != null &&  col.m_bCursor2 == true)
						   || (MainApp.getInstance.ctrlSkillDeckNetwork != null &&  col.m_bCursor2 == true))
						{
							// The second cursor moves 70 pixels per column and 74 per row of the
							// cell picked in onPressed, so cell (2, 1) adds 140 and 74.
							int nAddXpos = nCursorXpos *70;
							int nAddYpos = nCursorYpos *74;
							//ȭ  ȭֱٿ
							if( col.img.isShow() )
							{
								col.img.setPosition( col.x + nAddXpos , col.y - _yScroll + nAddYpos );
							}
							else
							{
								col.img.draw( col.x , col.y - _yScroll , col.anchor);
							}
						}

						//ٸ   
						else
						{

							//ȭ  ȭֱٿ
							if( col.img.isShow() )
							{
								if( col.partView == true )
								{
									//ڸ     ؼ
									if( ( col.y - _yScroll + y < y) || (  col.y - _yScroll + y > y+h)  )
									{
										

										// A part-view entry whose scrolled y lies above the panel
										// top or below its bottom is cut to 1 by 1 pixel and
										// pushed 5000 pixels down; part-view entries are drawn
										// offset by the panel x, y.
										col.img.setkikoClipping( 0 , 0 , 1 , 1);
										col.img.draw( col.x + x , col.y - _yScroll + y + 5000 , col.anchor);
										
									}
									
									else
									{
										col.img.setkikoClipping( 0 , 0 , col.m_nPartWidth , col.m_nPartHeight);
										col.img.draw( col.x + x , col.y - _yScroll + y , col.anchor);
									}
									
									
								}
								else
								{
									//  ̸ 
									if( col.m_bPress == true )
									{
										// A pressed button is shown 10 percent larger and shifted
										// 4 left and 2 up until onReleased clears m_bPress.
										col.img.setScale( 1.1f );
										col.img.setPosition( col.x - 4 , col.y - _yScroll- 2);	
									}
									else
									{
										col.img.setScale( 1.0f );
										col.img.setPosition( col.x , col.y - _yScroll);	
									}
								}
							}
							else
							{
								if( col.partView == true )
								{
									col.img.setkikoClipping( 0 , 0 , col.m_nPartWidth , col.m_nPartHeight);
									col.img.draw( col.x , col.y - _yScroll , col.anchor);
								}
								else
								{
									//  ̸ 
									if( col.m_bPress == true )
									{
										col.img.setScale( 1.1f );
										col.img.draw( col.x - 4 , col.y - _yScroll- 2 , col.anchor);
									}
									else
									{
										col.img.setScale( 1.0f );
										col.img.draw( col.x , col.y - _yScroll , col.anchor);
									}	
								}
							}
							
						}
						
					}
					else
					{
						// In x mode with a skill deck open, cursor entries sit at the selected
						// enemy slot, 68 pixels per slot; a negative index lets them scroll like
						// other entries.
						if(MainApp.getInstance.ctrlSkillDeck != null)
						{
							//  ˾ ÷̾  ... 				
							if( col.m_bCursor == true && MainApp.getInstance.ctrlSkillDeck.m_nEnemySelectIndex >= 0 )
							{
								int nAddXpos = MainApp.getInstance.ctrlSkillDeck.m_nEnemySelectIndex *68;
								//ȭ  ȭֱٿ
								if( col.img.isShow() )
								{
									col.img.setPosition( col.x - _xScroll + nAddXpos , col.y);
								}
								else
								{
									col.img.draw( col.x , col.y - _xScroll , col.anchor);
								}
							}
							//ٸ   
							else
							{

								//ȭ  ȭֱٿ
								if( col.img.isShow() )
								{
									col.img.setPosition( col.x - _xScroll , col.y);
								}
								else
								{
									col.img.draw( col.x , col.y - _xScroll , col.anchor);
								}
							}
						}
						
						else
						{
							//ȭ  ȭֱٿ
							if( col.img.isShow() )
							{
								col.img.setPosition( col.x - _xScroll , col.y);
							}
							else
							{
								col.img.draw( col.x , col.y - _xScroll , col.anchor);
							}
						}
					}
				}
				// When update() returns true the Facebook texture is put on a new 60 by 60 image
				// added as a clipped plane; this entry is removed and i stepped back so the next
				// entry is not skipped, and the appended plane is reached later in the same pass.
				if(col.fbImg != null && col.fbImg.update())
				{
					img = Image2D.createEmpty(60, 60);
					((Component)img.sprite).gameObject.renderer.material.mainTexture =
																				(Texture)col.fbImg._tex.tex;
					img.setZ(Image2D.depth);
					addPlane(img, col.x, col.y, col.anchor);
					col.fbImg = null;
					cols.RemoveAt(i);
					-- i;
				}
				if(col.f != null)
				{
					// nLoadedFont counts passes 0, 1, 2 and getImage2D is first tried on the
					// third, so the string has been drawn three times; a null image drops the
					// count to 1 and retries two passes later.
					col.f.drawStringZ(0, 0, 1000);
					if(col.nLoadedFont == 2)
					{
						img = col.f.getImage2D(true);
						if(img != null)
						{
							addPlane(img, col.x, col.y, col.anchor);
							col.f = null;
							cols.RemoveAt(i);
							-- i;
						}
						else
							-- col.nLoadedFont;
					}
					else
						++ col.nLoadedFont;
				}
			}
			
			cPanel.UpdateClipInfo();
			
			csLock.Leave();
		}
		
	}
	
	// X    
	public void
	scrollLimitX()
	{
		if(_xScroll < 0) _xScroll = 0;
		else if(_xScroll > xMaxScroll) _xScroll = xMaxScroll;
	}
	
	
	//Y Ʈѹ ũѷ
	public void
	addScrollX(int n)
	{
		csLock.Enter();
		_xScroll += n;
		scrollLimitX();
		csLock.Leave();
	}
	
	//Y Ʈѹ ũѷ
	public void
	addScrollY(int n)
	{
		csLock.Enter();
		_yScroll += n;
		scrollLimit();
		csLock.Leave();
	}
	
	//Y Ʈѹ ũѷ
	public void
	scrollLimit()
	{
		if(_yScroll < 0) _yScroll = 0;
		else if(_yScroll > yMaxScroll) _yScroll = yMaxScroll;
	}
	
	
	public int getScrollY() { return _yScroll; }
	
	//ũѷ ѹ
	public int
	getActualScrl(int maxS)
	{
		// Maps the scroll to 0 through maxS: _yScroll 101 of yMaxScroll 202 with maxS 100 gives
		// 50.
		return (int)(maxS * ( (float)_yScroll / (float)yMaxScroll));
	}
	
	//ũѷ ѹ
	public int
	getActualScrlX(int maxS)
	{
		return (int)(maxS * ( (float)_xScroll / (float)xMaxScroll));
	}
	
	
	//ũ ĵ   
	public void
	setScrollPower(long power, int d)
	{
		csLock.Enter();
		
		// Readings beyond 300 in magnitude leave the current power untouched.
		if(Mathf.Abs(power) > 300)
		{
			csLock.Leave();
			return;
		}
		
		// Through the queued action, power is the signed grab time and d the grab distance; 150 ms
		// over 200 pixels gives 200 * 150 * 0.004 = 120 pixels per draw before decay.
		_yScrollPower = d * power * 0.004f;
		
		
		csLock.Leave();
	}
	
	
	
	public float yScrollPower
	{
		get { return _yScrollPower; }
		set { _yScrollPower = value; }
	}
	
	
	// ġǥ Ʈ  
	public bool inRect(int px, int py)
	{
		return (px > x && px < x + w && py > y && py < y + h);
	}
	
	
	
	// 巡 伳 ۼƼֱٿ پ 
	public void
	scrollProc()
	{
		// Applies only the oldest queued action per call, so a burst of drag events plays out over
		// several calls: type 1 scrolls y, type 2 sets the fling power, type 3 scrolls x, other
		// types are dropped.
		if(scrlActList.Count > 0)
		{
			_ScrlAction act = scrlActList[0];
			scrlActList.RemoveAt(0);
			
			switch(act.act)
			{
			case 1: addScrollY((int)act.v); break;
			case 2: setScrollPower(act.v, (int)act.v2); break;
			case 3: addScrollX((int)act.v); break;
			}
		}
	}
	
	/* ClippingPanel m_bcheck g Ʈ ..̸ô .. ƿ .. plane pressed  .. d x   idх ؼ ..Ѵ*/
	public bool onPressed(int px, int py)
	{
		_Col col = null;
		for(int i=0; i < cols.Count; i++)
		{
			
			col = cols[i];
			if(col.img != null)
			{
				//Ŭδ u Ű..
				if( col.m_bButtonCheck)
				{
					// Hit tests use panel-relative coordinates with _yScroll added; the first
					// button hit returns at once, so no panel grab begins under a button.
					if( col.inButtonRect(px - this.x , py - this.y + _yScroll) == true)
					{
						col.m_bPress = true;
						return true;
					}
				}
				//ũ   
				else if( col.m_bItemDragCheck )
				{
					if( col.inItemRect(px - this.x , py - this.y + _yScroll) == false)
					{
						continue;
					}
					
					
					// Unlike buttons the loop goes on, so every item box under the point is marked
					// dragged.
					col.m_bItemDrag = true;
					m_bItemDrag = true ; 
					col.m_nPressXpos = px ;
					col.m_nPressYpos = py + _yScroll;
					
					// Same 70 by 74 cells as the second cursor in draw; 150 pixels right of x is
					// column 2.
					nCursorXpos = (px - this.x) / 70;
					nCursorYpos = (py + _yScroll - this.y) / 74 ;
					
					
					// Moves the image 100 lower in z; onReleased restores it with setZ_prev.
					float zPos = col.img.getZ() - 100;
					col.img.setZ( zPos );
				}
			
			}
		}
		
		
		
		
		// ũѸ ִ
		if(m_bItemDrag)  return true;
		//Ŭ  
		else if(inRect(px, py))
		{
			ox = lx = px; oy = ly = py;
			bGrab = true;
			tmGrab = def.getSystemTime();
			return true;
		}
		
		return false;
		
	}

	/// <summary>
	/// Ŭ   巡׹ ..
	/// ClippingPanel  dragging the input to do the..
	/// </summary>
	public bool
	onDragged(int px, int py)
	{
		//ũѰ ߿  ~
		if(bGrab)
		{
			if(m_bYScroll)
			{
				if(py != ly)
				{
					// Each y move queues last y minus new y, so moving the pointer up 10 pixels
					// scrolls 10 further; the last position only updates when y changed.
					scrlActList.Add(new _ScrlAction(1, ly - py, 0));
					lx = px; ly = py;
				}
			}
			else
			{
				if(px != lx)
				{
					scrlActList.Add(new _ScrlAction(3, lx - px, 0));
				}
				lx = px;ly = py;
			}
			return true;
		}
		
		
		// Item Drag ߿  ġ  Ʈ
		
		_Col col;
		for(int i=0; i < cols.Count; i++)
		{
			
			col = cols[i];
			if(col.img != null && col.m_bItemDragCheck && col.m_bItemDrag )
			{
				col.m_nDragIconAddXpos = px - col.m_nPressXpos ;
				col.m_nDragIconAddYpos = py - col.m_nPressYpos;
			}
		}
		return false;
	}

	public bool
	onReleased(int px, int py)
	{
	
		_Col col ;
		for(int i=0; i < cols.Count; i++)
		{
			
			col = cols[i];
			if(col.img != null)
			{	
				
				
				// Ŭδ Up    ̸..
				if( col.m_bButtonCheck)
				{
					
					// m_bPress clears on every release, but the click only counts when the press
					// began on this button and the release is inside its box; the index then goes
					// to DataInfo before any grab handling.
					bool bWasPressed = col.m_bPress;
					col.m_bPress = false;
					if( bWasPressed && col.inButtonRect(px - this.x , py - this.y + _yScroll) == true)
					{
						col.m_bPress = false;
						DataInfo.getInstance.setAchieveButtonIndex( col.m_nButtonIndex );
						return true;
					}					
				}
				 
				//ũ   .. û ...
				else if( col.m_bItemDragCheck )
				{
					
					
					//   
					if( col.m_bItemDrag == true)
					{
						// Dropping the item back on its own box reports its index to each skill
						// deck screen that exists; index -1 reports nothing.
						if(MainApp.getInstance.ctrlSkillDeck != null
						   && col.m_nItemDragIndex != -1
						   && col.inItemRect(px - this.x , py - this.y + _yScroll )== true)
						{
							//서문   .. nItemIndex Index iPhone Face Book ̴ InfoIndx    ҷԴ                    .
							MainApp.getInstance.ctrlSkillDeck.setHaveIconInfo(  col.m_nItemDragIndex );		
						}
						
						if(MainApp.getInstance.ctrlSkillDeckNetwork != null)
						{
							if(col.m_nItemDragIndex != -1 
								&& col.inItemRect (px - this.x, py - this.y + _yScroll) == true)
							{
						    MainApp.getInstance.ctrlSkillDeckNetwork.setHaveIconInfo ( col.m_nItemDragIndex);
							}
						}
						
						col.img.setZ_prev();
						col.m_bItemDrag = false ; 
						m_bItemDrag = false ; 
						col.m_nPressXpos = 0;
						col.m_nPressYpos = 0;
						col.m_nDragIconAddXpos = 0;
						col.m_nDragIconAddYpos = 0;
						
						//ũ̸  Ʈ󼭸  .. Ȯ
						if(MainApp.getInstance.ctrlSkillDeck != null
						   && col.m_nItemDragIndex != -1)
						{
							// A drop inside the CtrlSkillDeck equip rectangle, tested in screen
							// coordinates, equips the item.
							if( CtrlSkillDeck.pMyEquikSkillRect.isBound(px , py) == true)
							{
								//Ʈ ...  Ŭ .. Index   DataInfô.
								MainApp.getInstance.ctrlSkillDeck.setDeckEquip( col.m_nItemDragIndex );		
							}
						}
						

						
					}

				}
				
				
				
			}
		}
		
		//ũѰ ߿   巡ǽ  ..ڷ ؼ...  .
		if(bGrab)
		{
			lx = px; ly = py;
			bGrab = false;
			
			int n = 0;
			
			// Slot under the release point: py 250, y 100, _yScroll 50 and nIndexGap 74 give 200 /
			// 74 = 2.
			if(m_bYScroll)
				n = (py - this.y + _yScroll) / nIndexGap;
			else
				n = (px - this.x + _xScroll) / nIndexGap;
			
			//Ⱦ巡 ̶  à
			//õ  ٲؼ ..  ..
			if( m_bYScroll == false && MainApp.getInstance.ctrlSkillDeck != null)
				MainApp.getInstance.ctrlSkillDeck.setEnemyIconInfo(n);
			
			
			// Ending below or right of the start makes the time negative, so the fling moves the
			// scroll toward 0, matching the drag direction in onDragged.
			long tm = def.getSystemTime() - tmGrab;
			if(m_bYScroll ? (oy < py) : (ox < px))
				tm = -tm;
			
			
			// The distance follows the panel's scroll axis, measured from the grab start to the
			// last position.
			scrlActList.Add(new _ScrlAction(2, tm, m_bYScroll ? Mathf.Abs(oy-ly) : Mathf.Abs(ox-lx) ));
			
			return true;
		}
		
		return false;
	}
}



/* _col   Moim  */
public class _Col
{
	/// <summary>
	/// One panel entry holding an image, a Facebook image or a font; the constructor used decides
	/// which flags are set, and draw handles each non-null member.
	/// </summary>
	public Image2D			img;
	public FacebookImage	fbImg;
	public MSFont			f;
	
	//w  M  ͥ.. 
	public bool				partView;
	public int				m_nPressXpos;
	public int				m_nPressYpos;
	
	//Ŀ  
	public bool				m_bCursor ;
	public bool 			m_bCursor2 ;

	 
	public bool			m_bPress;	

	public bool			m_bItemDrag;


	//  
	public bool			m_bButtonCheck;
	public int			m_nButtonWidth;
	public int			m_nButtonHeight;
	public int			m_nButtonIndex;
	
	//ũ 
	public bool			m_bItemDragCheck;
	
	public int			m_nItemDragWidth;
	public int			m_nItemDragHeight;
	
	public int			m_nDragIconAddXpos;
	public int			m_nDragIconAddYpos;
	public int			m_nItemDragIndex = -1;
	
	
	public int			m_nPartWidth;
	public int			m_nPartHeight;
	
	public int			nLoadedFont;
	public bool			bFontDestroy;
	public bool			bFontID;	// bFontIDڳ׸  ̸̾̾ƾ   Ӹ츶
	public int			x	;
	public int			y	;
	
	
	/// <summary>
	/// Panel-relative origin of the hit boxes, taken from the raw x, y given to the add method.
	/// </summary>
	public int			m_nBoxX;
	public int			m_nBoxY;
	
	public exPlane.Anchor	anchor;
	
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, bool bPartView, int nPartWidth, int nPartHeight = 0)
	{
		this.x = x; this.y = y;
		this.img = img;
		this.anchor = anchor;
		
		partView = bPartView;
		m_nPartWidth = nPartWidth;
		m_nPartHeight = nPartHeight;
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
	}
	
	
	
	
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, bool bItemDragCheck, int nX,int nY,
	     int nItemDragIndex , int nPartWidth = 0, int nPartHeight = 0)
	{
		this.x = x; this.y = y;
		
		m_nBoxX = nX;
		m_nBoxY = nY;
		
		this.img = img;
		this.anchor = anchor;
		
		partView = false;
		
		m_bItemDragCheck = bItemDragCheck;
		m_nItemDragWidth = nPartWidth;
		m_nItemDragHeight = nPartHeight;
		
		m_nItemDragIndex = nItemDragIndex;
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
	}	

	
	
	//   μ..
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, bool bPartView, bool bButtonCheck,int nX,int nY,
	     int nButtonIndex , int nPartWidth = 0, int nPartHeight = 0)
	{
		this.x = x; this.y = y;
		
		m_nBoxX = nX;
		m_nBoxY = nY;
		
		this.img = img;
		this.anchor = anchor;
		
		partView = bPartView;
		
		m_bButtonCheck = bButtonCheck;
		m_nButtonWidth = nPartWidth;
		m_nButtonHeight = nPartHeight;
	
		m_nButtonIndex = nButtonIndex;
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
	}
	
	//   μ... z 
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, bool bPartView, bool bButtonCheck,int nX,int nY,
	     int nButtonIndex , int nPartWidth , int nPartHeight, float z )
	{
		this.x = x; this.y = y;
		
		m_nBoxX = nX;
		m_nBoxY = nY;
		
		this.img = img;
		this.anchor = anchor;
		
		partView = bPartView;
		
		m_bButtonCheck = bButtonCheck;
		m_nButtonWidth = nPartWidth;
		m_nButtonHeight = nPartHeight;
		
		m_nButtonIndex = nButtonIndex;
		
		this.img.setZ(z);
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
	}

	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor)
	{
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.img = img;
		this.anchor = anchor;
	}
	
	
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, float z)
	{
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.img = img;
		this.anchor = anchor;
		
		this.img.setZ(z);
	}
	
	
	
	// UI   븸Ŀ.. 
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, bool bCursor)
	{
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.img = img;
		this.anchor = anchor;
		m_bCursor = bCursor;
	}
	
	
	
	
	// UI   븸Ŀ.. ArrayList .. 
	public
	_Col(int x, int y, Image2D img, exPlane.Anchor anchor, int nTest , bool bCursor)
	{
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.img = img;
		this.anchor = anchor;
		m_bCursor = false;
		m_bCursor2 = bCursor;
	}
	
	//  Ϳ Ʈ   ?
	//̴ ƿ  ̰    ٸ   ̴ .... facebookManagerؼ  ÷    .
	public
	_Col(int x, int y, FacebookImage fbImg, exPlane.Anchor anchor, bool bPartView = false)
	{
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.fbImg = fbImg;
		this.anchor = anchor;
		// With no Image2D, hit tests and image drawing skip this entry until draw swaps it for an
		// image plane.
		partView = false;
	}	
	
	
	//۾ 
	public
	_Col(int x, int y, MSFont f, bool bDestroy, exPlane.Anchor anchor, float z, bool bFontID = true)
	{
		
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		f.setZ(z);
		this.f = f;
		this.anchor = anchor;
		nLoadedFont = 0;
		this.bFontDestroy = bDestroy;
		this.bFontID = bFontID;
		//ο, ߰  Z   ؾñ ߹Ѵ.
		this.f.setZ(z);
	}
	
	
	//۾ 
	public
	_Col(int x, int y, MSFont f, bool bDestroy, exPlane.Anchor anchor, bool bFontID = true)
	{
		//M 鶧  
		m_nDragIconAddXpos = 0;
		m_nDragIconAddYpos = 0;
		
		this.x = x; this.y = y;
		this.f = f;
		this.anchor = anchor;
		nLoadedFont = 0;
		this.bFontDestroy = bDestroy;
		this.bFontID = bFontID;
	}
	
	
	public bool inButtonRect( int px , int py)
	{
		// Strict comparisons, so border points miss: a 60-wide box at m_nBoxX 10 accepts x from 11
		// to 69.
		return (px > m_nBoxX  && px < m_nBoxX + m_nButtonWidth  && py > m_nBoxY  && py < m_nBoxY + m_nButtonHeight);
	}
	
	public bool inItemRect( int px , int py)
	{
		return (px > m_nBoxX  && px < m_nBoxX + m_nItemDragWidth  && py > m_nBoxY  && py < m_nBoxY + m_nItemDragHeight);
	}

}
