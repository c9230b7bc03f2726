/*
 * A single playing card: its face image, optional back and cover images, a screen position, and a
 * numbered animation state that draw advances once per frame. The constructor turns a card number
 * from 1 to 52 into an image name through Converter and into a rank from 1 to 13 in idx. It also
 * picks the Y the card slides in from. Callers start a motion with setState, which may play a
 * sound. draw then moves the card toward a target and returns true on the frame it arrives,
 * dropping back to state 1 through SetState. While MainApp's bPlayerDraw is false, draw neither
 * renders nor animates.
 */
using System;
using UnityEngine;

public class Card
{
	/// <summary>
	/// Each image is destroyed and nulled, so a second call does nothing.
	/// </summary>
	public void destroy()
	{
		if (this.img != null)
		{
			this.img.destroy();
			this.img = null;
		}
		if (this.imgBack != null)
		{
			this.imgBack.destroy();
			this.imgBack = null;
		}
		if (this.imgBihind != null)
		{
			this.imgBihind.destroy();
			this.imgBihind = null;
		}
	}

	/// <summary>
	/// Unlike SetState, this does not record m_nPrevState. State 5 first forces the center slot to
	/// 1, so the return value is 1 for state 5 and otherwise whatever setCenterPlace last stored.
	/// </summary>
	public int setState(int nState)
	{
		if (nState == 5)
		{
			this.nCenterPlace = 1;
		}
		this.nState = nState;
		switch (this.nState)
		{
			case 1:
				// Entering the static state drops the cover image unless bBihind still asks for
				// it.
				if (!this.bBihind && this.imgBihind != null)
				{
					this.imgBihind.destroy();
					this.imgBihind = null;
				}
				break;
			case 2:
				Ctrl.theSoundMgr.playFX(5);
				break;
			case 4:
				Ctrl.theSoundMgr.playFX(6);
				break;
		}
		return this.nCenterPlace;
	}

	/// <summary>
	/// Builds the image name as a suit letter plus the rank and caches it in strIdx. For 27,
	/// (27-1)/13 = 2 gives "h" and 27 % 13 = 1, so the name is "h1". For 13 the remainder 0 becomes
	/// 13, giving "c13". Above 52 no case matches and the previous strIdx is returned unchanged.
	/// </summary>
	public string Converter(int idx)
	{
		// idx가 13으로 떨어지는 경우와 13으로 안떨어지는 경우를 구분한다.
		int nkind = (idx - 1) / 13; // 1 ~ 13 : 0, 14 ~ 26: 1, 27 ~ 39 : 2, 40 ~ 52 : 3
		int ncardidx = idx % 13;
		if (ncardidx == 0)
			ncardidx = 13;
		switch (nkind)
		{
			case 0:
				this.strIdx = "c" + ncardidx;
				break;

			case 1:
				this.strIdx = "s" + ncardidx;
				break;

			case 2:
				this.strIdx = "h" + ncardidx;
				break;

			case 3:
				this.strIdx = "d" + ncardidx;
				break;
		}//switch(nkind)
		return this.strIdx;
	}	
	
	private void prepare()
	{		
	}

	/// <summary>
	/// The moving states add Time.deltaTime to NowTime and ask BKUtility for the position at that
	/// time. Arrival is detected by exact equality with the target. After arrival NowTime is reset
	/// so the next motion starts from zero.
	/// </summary>
	public bool draw()
	{
		if (!MainApp.getInstance.bPlayerDraw)
		{
			return false;
		}
		bool flag = false;
		switch (this.nState)
		{
			// In the static state a cover image wins over the flipped back, which wins over the
			// face.
			case 1:
				if (this.bBihind)
				{
					this.imgBihind.draw((float) this.m_nXpos, (float) this.m_nYpos).setZ(1.9f);
				}
				else if (this.bBack)
				{
					this.imgBack.drawFlipY(this.m_nXpos, this.m_nYpos, true);
				}
				else if (this.img != null)
				{
					this.img.draw((float) this.m_nXpos, (float) this.m_nYpos);
				}
				flag = false;
				break;

			// Flies to the center slot chosen by nCenterPlace. m_nXpos and m_nYpos keep the start
			// point, so once static the card draws there again unless the caller uses SetPos.
			case 2:
			{
				float deltaTime = Time.deltaTime;
				this.NowTime += deltaTime;
				this.nTempXpos = BKUtility.getInstance.GetMoveXpos(this.m_nXpos, this.nCenterCardXpos[this.nCenterPlace], this.NowTime, this.cardspeed / 2f);
				this.nTempYpos = BKUtility.getInstance.GetMoveYpos(this.m_nYpos, this.nCenterCardYpos[this.nCenterPlace], this.NowTime, this.cardspeed / 2f);
				if (this.img != null)
				{
					this.img.draw((float) this.nTempXpos, (float) this.nTempYpos);
				}
				if ((this.nCenterCardXpos[this.nCenterPlace] == this.nTempXpos) && (this.nCenterCardYpos[this.nCenterPlace] == this.nTempYpos))
				{
					flag = true;
					this.NowTime = 0f;
					this.SetState(1);
				}
				break;
			}
			// Moves horizontally only, with cardspeed * 2. Unlike state 2, it commits the end
			// point to m_nXpos and m_nYpos on arrival.
			case 3:
			{
				float num2 = Time.deltaTime;
				this.NowTime += num2;
				this.nTempXpos = BKUtility.getInstance.GetMoveXpos(this.m_nXpos, this.nCenterCardMoveXpos[this.nCenterPlace], this.NowTime, this.cardspeed * 2f);
				this.nTempYpos = this.m_nYpos;
				if (this.img != null)
				{
					this.img.draw((float)this.nTempXpos, (float)this.nTempYpos);
				}
				if (this.nCenterCardMoveXpos[this.nCenterPlace] == this.nTempXpos)
				{
					flag = true;
					this.NowTime = 0;
					this.m_nXpos = this.nTempXpos;
					this.m_nYpos = this.nTempYpos;
					this.SetState(1);
				}
				break;
			}
			// Slides vertically from nCardSlideYpos, set in the constructor, to m_nYpos while X
			// stays fixed.
			case 4:
			{
				float num3 = Time.deltaTime;
				this.NowTime += num3;
				this.nTempXpos = this.m_nXpos;
				this.nTempYpos = BKUtility.getInstance.GetMoveYpos(this.nCardSlideYpos, this.m_nYpos, this.NowTime, this.cardspeed / 2f);
				if (this.img != null)
				{
					this.img.draw((float)this.nTempXpos, (float)this.nTempYpos);
				}
				if (this.m_nYpos == this.nTempYpos)
				{
					if (!MainApp.getInstance.bPlayerDraw)
					{
						flag = false;
					}
					else
					{
						flag = true;
					}
					this.NowTime = 0f;
					this.SetState(1);
				}
				break;
			}
			// This is the first leg of a round trip to the center slot; state 6 brings the card
			// back.
			case 5:
			{
				float num5 = Time.deltaTime;
				this.NowTime += num5;
				this.nTempXpos = BKUtility.getInstance.GetMoveXpos(this.m_nXpos, this.nCenterCardXpos[this.nCenterPlace], this.NowTime, this.cardspeed / 2f);
				this.nTempYpos = BKUtility.getInstance.GetMoveYpos(this.m_nYpos, this.nCenterCardYpos[this.nCenterPlace], this.NowTime, this.cardspeed / 2f);
				if (this.img != null)
				{
					this.img.draw((float) this.nTempXpos, (float) this.nTempYpos);
				}
				if ((this.nCenterCardXpos[this.nCenterPlace] == this.nTempXpos) && (this.nCenterCardYpos[this.nCenterPlace] == this.nTempYpos))
				{
					flag = true;
					this.NowTime = 0f;
					this.SetState(6);
				}
				break;
			}
			// The return leg runs from the center slot to the untouched m_nXpos and m_nYpos, then
			// goes static.
			case 6:
			{
				float num6 = Time.deltaTime;
				this.NowTime += num6;
				this.nTempXpos = BKUtility.getInstance.GetMoveXpos(this.nCenterCardXpos[this.nCenterPlace], this.m_nXpos, this.NowTime, this.cardspeed / 2f);
				this.nTempYpos = BKUtility.getInstance.GetMoveYpos(this.nCenterCardYpos[this.nCenterPlace], this.m_nYpos, this.NowTime, this.cardspeed / 2f);
				if (this.img != null)
				{
					this.img.draw((float) this.nTempXpos, (float) this.nTempYpos);
				}
				if ((this.m_nXpos == this.nTempXpos) && (this.m_nYpos == this.nTempYpos))
				{
					flag = true;
					this.NowTime = 0f;
					this.SetState(1);
				}
				break;
			}
		}	
		return flag;
	}

	/// <summary>
	/// Uses strict inequalities, so points on the edges count as outside. Width and height come
	/// from the face image.
	/// </summary>
	public bool IsTouch(int nX, int nY)
	{
		bool flag = false;
		if (((nX > this.m_nXpos) && (nX < (this.m_nXpos + this.m_nWidth))) && ((nY > this.m_nYpos) && (nY < (this.m_nYpos + this.m_nHeight))))
		{
			flag = true;
		}
		return flag;
	}	
	
	public void setCenterPlace(int nCenterPlace)
	{
		this.nCenterPlace = nCenterPlace;
	}

	public void setPlayerKind(int nPlayerKind)
	{
		this.m_nPlyaer = nPlayerKind;
	}

	/// <summary>
	/// The cover image is created at most once and destroyed when switched off, so repeated calls
	/// with the same value don't stack images.
	/// </summary>
	public void SetBack(bool bBack2)
	{
		if (bBack2)
		{
			if (this.imgBihind == null)
			{
				this.imgBihind = new Image2D(5, "back", false);
				this.imgBihind.setZ(1.9f);
			}
		}
		else if (this.imgBihind != null)
		{
			this.imgBihind.destroy();
			this.imgBihind = null;
		}
		this.bBihind = bBack2;
	}

	/// <summary>
	/// bBack can only be cleared here; passing true, the default, leaves it as it was.
	/// </summary>
	public void SetPos(int nXpos, int nYpos, bool bBack = true)
	{
		this.m_nXpos = nXpos;
		this.m_nYpos = nYpos;
		if (!bBack)
		{
			this.bBack = bBack;
		}
	}

	/// <summary>
	/// Plain state change that keeps the previous state, with no sound or center-slot side effect.
	/// </summary>
	public void SetState(int nNowState)
	{
		this.m_nPrevState = this.nState;
		this.nState = nNowState;
	}

	// Fields
	public Image2D img;
	public Image2D imgBihind;
	public Image2D imgBack;
	public int idx;
	public int m_nXpos;
	public int m_nYpos;
	public int m_nWidth;
	public int m_nHeight;
	public int nCenterPlace;
	/// <summary>
	/// These two-entry tables are indexed by nCenterPlace (0 or 1) and give the targets for states
	/// 2, 3, 5 and 6.
	/// </summary>
	public int[] nCenterCardMoveXpos = new int[] { 0x457, -87 };
	public int[] nCenterCardXpos = new int[] { 0x170, 0x24c };
	public int[] nCenterCardYpos = new int[] { 0xf0, 0xf0 };
	public int[] nCardShowYpos = new int[] { 0x2db, -131 };
	public int m_nPlyaer;
	public int nState;
	public bool bBack;
	public bool bBihind;
	public int m_nPrevState;
	public string strIdx;
	public float NowTime;
	
	public int nCardSlideYpos;
	private float cardspeed;
	public int nCardNum;
	public int m_nHandCard;
	private int nTempXpos;
	private int nTempYpos;
	public int m_nCardPos;

	// Methods
	public Card()
	{
	}

	/// <summary>
	/// nCardNum keeps the raw number while idx becomes the rank: 27 gives 1 and 26 gives 13. The
	/// card starts static at (x, y) with center slot 0.
	/// </summary>
	public Card(int idx, int x, int y, bool bBack, int nPlayer, int nCardPos, int nHandCard = 0)
	{
		this.m_nHandCard = 0;
		this.nCardNum = idx;
		this.m_nPlyaer = nPlayer;
		this.bBack = bBack;
		this.prepare();
		this.img = new Image2D(5, this.Converter(idx), false);
		if (this.bBack)
		{
			this.imgBack = new Image2D(5, "back", false);
		}
		else
		{
			this.imgBack = null;
		}
		this.imgBihind = null;
		this.m_nHandCard = nHandCard;
		this.m_nCardPos = nCardPos;
		this.nCardSlideYpos = nCardPos;
		// If nCardPos equals the first nCardShowYpos entry, the slide starts from the second; any
		// other value starts it from the first.
		if (this.nCardSlideYpos == this.nCardShowYpos[0])
		{
			this.nCardSlideYpos = this.nCardShowYpos[1];
		}
		else
		{
			this.nCardSlideYpos = this.nCardShowYpos[0];
		}
		this.idx = idx % 13;
		if (this.idx == 0)
		{
			this.idx = 13;
		}
		this.m_nXpos = x;
		this.m_nYpos = y;
		this.m_nWidth = (int) this.img.getWidth();
		this.m_nHeight = (int) this.img.getHeight();
		this.nCenterPlace = 0;
		this.cardspeed = 0.2f;
		this.nState = 1;
	}
}
