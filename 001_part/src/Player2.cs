/*
 * Holds one player's cards: up to four face-up cards in the slots of m_pOpenCard and a face-down
 * pile in m_pCloseCard, whose last element is the top. ChangeOpenCard refills the first empty slot
 * from the pile top, starts that card's slide, and queues it in putCards. GetPutCard peeks at that
 * queue and InitPutCard dequeues from it. Layout tables hold one entry per side indexed by
 * m_nPlayerKind, and the constructor swaps the entries on a client that is not the room master.
 * draw renders the cards each frame, while draw2 draws the pile counter and runs the hint and
 * low-pile particle effects.
 */
using System;
using UnityEngine;

public class Player2
{
	/// <summary>
	/// Resets the effect state. m_pCloseCard must be non-null because its count feeds the counter,
	/// so Init cannot follow destroy.
	/// </summary>
	public void Init()
	{
		this.m_nPutCardCount = 0;
		this.bDeckAlarmAni = false;
		if (this.DeckAlarm != null)
		{
			this.DeckAlarm.destroy();
			this.DeckAlarm = null;
		}
		this.bShowCard = false;
		if (this.ShowCard != null)
		{
			this.ShowCard.destroy();
			this.ShowCard = null;
		}
		this.nShowCardTime = 5f;
		this.nNowCardTime = 0f;
		// The counter sprite is created once and reused on later calls.
		if (this.m_pCloseCardNumber == null)
		{
			this.m_pCloseCardNumber = new NumberSprite(10, this.m_pCloseCard.Count, 12, true);
		}
		else
		{
			this.m_pCloseCardNumber.setNum(this.m_pCloseCard.Count);
		}
	}
	
	private EffectParticle DeckAlarm;
	public bool bDeckAlarmAni;
	
	private EffectParticle ShowCard;
	public bool bShowCard;
	public float nNowCardTime;
	public float nShowCardTime;
	public Floor m_pFloor;
	public int m_nPlayerKind;
	public int m_nHandShowCard;
	private Card m_pPutCard;
	private int m_nPutCardCount;
	private int m_nHandIndex;
	public Card[] m_pOpenCard;
	public System.Collections.Generic.List<Card> m_pCloseCard;
	public bool m_bNoCorrectCard;
	public int[,] nCardXpos;
	public int[,] nCardYpos;
	public int[] nCardNumXpos;
	public int[] nCardNumYpos;
	public NumberSprite m_pCloseCardNumber;
	public bool m_bRingTouch;
	/// <summary>
	/// Decides both the table swap in the constructor and the value GetPlayerMyIndex returns.
	/// </summary>
	private bool m_bRoomMaster;
	public int[] nCardShowYpos;
	public int m_nStructureType;
	public int m_nHP;
	public int m_nPID;
	private System.Collections.Queue putCards;
	

	// Methods
	public Player2(int nKind, bool bRoomMaster = true)
	{
		// In each layout table, entry 0 belongs to one side and entry 1 to the other. An
		// m_nHandShowCard of -1 means no slot is hinted.
		this.nShowCardTime = 5f;
		this.m_nHandShowCard = -1;
		this.nCardXpos = new int[,] { { 0x134, 0x1a2, 0x210, 0x27e }, { 0x134, 0x1a2, 0x210, 0x27e } };
		this.nCardYpos = new int[,] { { 450, 450, 450, 450 }, { 20, 20, 20, 20 } };
		this.nCardNumXpos = new int[] { 0x31c, 0xaa };
		this.nCardNumYpos = new int[] { 0x214, 0x2e };
		this.nCardShowYpos = new int[] { -131, 0x2db };
		this.m_pOpenCard = new Card[4];
		this.m_pCloseCard = new System.Collections.Generic.List<Card>();
		this.putCards = new System.Collections.Queue();
		bDeckAlarmAni = false;
		DeckAlarm = null;
		this.m_bNoCorrectCard = false;
		this.m_nPlayerKind = nKind;
		this.m_pCloseCardNumber = null;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				this.m_pOpenCard[i].destroy();
				this.m_pOpenCard[i] = null;
			}
			this.m_pOpenCard[i] = null;
		}
		this.m_bRingTouch = false;
		this.m_pFloor = null;
		this.m_nPutCardCount = 0;
		this.m_bRoomMaster = bRoomMaster;
		// On a non-master client each table's two entries are exchanged. Because GetPlayerMyIndex
		// then returns 1, the local side reads the values first stored in entry 0 on either
		// client.
		if (!bRoomMaster)
		{
			int num2 = 0;
			num2 = this.nCardNumXpos[0];
			this.nCardNumXpos[0] = this.nCardNumXpos[1];
			this.nCardNumXpos[1] = num2;
			num2 = this.nCardNumYpos[0];
			this.nCardNumYpos[0] = this.nCardNumYpos[1];
			this.nCardNumYpos[1] = num2;
			num2 = this.nCardShowYpos[0];
			this.nCardShowYpos[0] = this.nCardShowYpos[1];
			this.nCardShowYpos[1] = num2;
			for (int j = 0; j < 4; j++)
			{
				num2 = this.nCardXpos[0, j];
				this.nCardXpos[0, j] = this.nCardXpos[1, j];
				this.nCardXpos[1, j] = num2;
				num2 = this.nCardYpos[0, j];
				this.nCardYpos[0, j] = this.nCardYpos[1, j];
				this.nCardYpos[1, j] = num2;
			}
		}
	}

	public void setBuildingType(int nStructureType, int nHP)
	{
		this.m_nStructureType = nStructureType;
		this.m_nHP = nHP;
	}

	public int getHP()
	{
		return this.m_nHP;
	}

	public int getStructureType()
	{
		return this.m_nStructureType;
	}

	/// <summary>
	/// Returns 0 for the room master and 1 otherwise. draw2 shows the hint only when this equals
	/// m_nPlayerKind.
	/// </summary>
	public int GetPlayerMyIndex()
	{
		int index = 0;
		if (!this.m_bRoomMaster)
		{
			index = 1;
		}
		return index;
	}

	public void setFloorCard(Floor pFloor)
	{
		this.m_pFloor = pFloor;
	}

	/// <summary>
	/// The top card is the last element. An empty pile gives index -1, and the list throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public Card GetCloseCard()
	{
		int num = this.m_pCloseCard.Count;
		return this.m_pCloseCard[num - 1];
	}

	/// <summary>
	/// Destroys the effects, the counter and every card, then nulls m_pCloseCard. After this, Init
	/// and any method that touches the pile will throw.
	/// </summary>
	public void destroy()
	{
		this.clearEffectAll();
		if (this.m_pCloseCardNumber != null)
		{
			this.m_pCloseCardNumber.destroy();
			this.m_pCloseCardNumber = null;
		}
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				this.m_pOpenCard[i].destroy();
				this.m_pOpenCard[i] = null;
			}
		}
		foreach (Card card in this.m_pCloseCard)
		{
			card.destroy();
		}
		this.m_pCloseCard.Clear();
		this.m_pCloseCard = null;
		this.m_bNoCorrectCard = false;
		this.m_bRingTouch = false;
	}

	/// <summary>
	/// True when nHandCard is one rank above or below nFloorCard, with 13 and 1 adjacent. For floor
	/// 13, above wraps from 14 to 1 and below is 12, so hand 1 or 12 match; for floor 1, hand 2 or
	/// 13 match.
	/// </summary>
	public bool CheckCard(int nFloorCard, int nHandCard)
	{
		bool flag = false;
		int num = nFloorCard + 1;
		if (num == 14)
		{
			num = 1;
		}
		int num2 = nFloorCard - 1;
		if (num2 == 0)
		{
			num2 = 13;
		}
		if ((nHandCard == num) || (nHandCard == num2))
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Chooses the slot to hint and stores it in m_nHandShowCard, or -1 if none. A floor value of 0
	/// counts as an empty floor slot; then the first occupied hand slot is chosen whatever its
	/// rank.
	/// </summary>
	public int IsHandShowCard()
	{
		int num = -1;
		this.m_nHandShowCard = -1;
		if ((this.m_pFloor.GetCardNumber(0) == 0) || (this.m_pFloor.GetCardNumber(1) == 0))
		{
			if (this.m_pOpenCard[0] != null)
			{
				num = 0;
			}
			else if (this.m_pOpenCard[1] != null)
			{
				num = 1;
			}
			else if (this.m_pOpenCard[2] != null)
			{
				num = 2;
			}
			else if (this.m_pOpenCard[3] != null)
			{
				num = 3;
			}
			this.m_nHandShowCard = num;
			return num;
		}
		// Otherwise the lowest slot whose rank fits either non-zero floor card wins, so slot order
		// takes priority over floor order.
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				for (int j = 0; j < 2; j++)
				{
					if ((this.m_pFloor.GetCardNumber(j) > 0) && this.CheckCard(this.m_pFloor.GetCardNumber(j), this.m_pOpenCard[i].idx))
					{
						num = i;
						this.m_nHandShowCard = num;
						return num;
					}
				}
			}
		}
		this.m_nHandShowCard = num;
		return num;
	}

	public void setBack(bool bBack2)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				this.m_pOpenCard[i].SetBack(bBack2);
			}
		}
	}

	/// <summary>
	/// Destroys and removes the top card, then refreshes the counter. The low-pile alarm turns on
	/// when 1 to 5 cards remain (for example going from 6 to 5) and off once the pile is empty.
	/// List.Remove drops the first element holding that reference.
	/// </summary>
	public void RemoveCloseCard()
	{
		int num = this.m_pCloseCard.Count;
		this.m_pCloseCard[num - 1].destroy();
		this.m_pCloseCard.Remove(this.m_pCloseCard[num - 1]);
		this.m_pCloseCardNumber.setNum(this.m_pCloseCard.Count);
		if (((this.m_pCloseCard.Count <= 5) && !this.bDeckAlarmAni) && (this.m_pCloseCard.Count != 0))
		{
			this.bDeckAlarmAni = true;
		}
		if (this.m_pCloseCard.Count == 0)
		{
			this.bDeckAlarmAni = false;
		}
	}

	/// <summary>
	/// Does the same removal at any index, but leaves the low-pile alarm untouched.
	/// </summary>
	public void RemoveCloseCard(int nIndex)
	{
		this.m_pCloseCard[nIndex].destroy();
		this.m_pCloseCard.Remove(this.m_pCloseCard[nIndex]);
		this.m_pCloseCardNumber.setNum(this.m_pCloseCard.Count);
	}

	public int GetOpenCardCount()
	{
		int num = 0;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	public int getHandCardIndex()
	{
		return this.m_nHandIndex;
	}

	/// <summary>
	/// Queues the slot's card as the next card to put and cancels a running hint. For an empty slot
	/// it returns false and queues nothing.
	/// </summary>
	public bool SetPutCard(int nHandIndex)
	{
		bool flag = false;
		if (this.m_pOpenCard[nHandIndex] != null)
		{
			this.m_pOpenCard[nHandIndex].m_nHandCard = nHandIndex;
			this.m_pPutCard = this.m_pOpenCard[nHandIndex];
			this.m_pPutCard.m_nHandCard = nHandIndex;
			this.putCards.Enqueue(this.m_pPutCard);
			flag = true;
			if (this.ShowCard != null)
			{
				this.nNowCardTime = 0f;
				this.bShowCard = false;
				this.ShowCard.destroy();
				this.ShowCard = null;
			}
		}
		return flag;
	}

	/// <summary>
	/// Destroys the slot's card, frees the slot and restarts the hint timer.
	/// </summary>
	public void InitPutFloorHand(int nHandCard = 0)
	{
		if (this.m_pOpenCard[nHandCard] != null)
		{
			this.m_pOpenCard[nHandCard].destroy();
			this.m_pOpenCard[nHandCard] = null;
		}
		this.m_pOpenCard[nHandCard] = null;
		this.nNowCardTime = 0f;
	}

	public Card GetPutCard()
	{
		if (this.putCards.Count > 0)
		{
			this.m_pPutCard = (Card) this.putCards.Peek();
			return this.m_pPutCard;
		}
		return null;
	}

	/// <summary>
	/// Drops the oldest queued card without destroying it. An empty queue is left as it is.
	/// </summary>
	public void InitPutCard(bool bNull = true)
	{
		if (this.putCards.Count > 0)
		{
			Card card = (Card) this.putCards.Dequeue();
		}
	}

	public void AddCloseCard(Card pCard)
	{
		this.m_pCloseCard.Add(pCard);
	}

	public void setRingTouch(bool bTouch)
	{
		this.m_bRingTouch = bTouch;
	}

	/// <summary>
	/// Requires an empty hand, an empty pile and an earlier setRingTouch(true).
	/// </summary>
	public bool IsRealGameOver()
	{
		bool flag = false;
		if (this.IsGameOver() && this.m_bRingTouch)
		{
			flag = true;
		}
		return flag;
	}

	public bool IsGameOver()
	{
		bool flag = false;
		int count = this.m_pCloseCard.Count;
		if ((((count == 0) && (this.m_pOpenCard[0] == null)) && ((this.m_pOpenCard[1] == null) && (this.m_pOpenCard[2] == null))) && (this.m_pOpenCard[3] == null))
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Only the first empty slot is considered; if the pile is empty then, the loop stops and
	/// returns false. The new card copies the top card's number, and that pile card is then
	/// destroyed by RemoveCloseCard.
	/// </summary>
	public bool ChangeOpenCard()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] == null)
			{
				int count = this.m_pCloseCard.Count;
				if (count > 0)
				{
					MainApp.getInstance.bPlayerDraw = false;
					// nCardShowYpos for this side becomes the card's nCardPos, which the Card uses
					// to choose its slide start. setState(4) plays the slide sound and starts the
					// slide toward the slot.
					this.m_pOpenCard[i] = new Card(this.m_pCloseCard[count - 1].nCardNum, this.nCardXpos[this.m_nPlayerKind, i], this.nCardYpos[this.m_nPlayerKind, i], false, this.m_nPlayerKind, this.nCardShowYpos[this.m_nPlayerKind], 0);
					this.m_pOpenCard[i].setState(4);
					this.RemoveCloseCard();
					this.SetPutCard(i);
					this.nNowCardTime = 0f;
					MainApp.getInstance.bPlayerDraw = true;
					return true;
				}
				break;
			}
		}
		return false;
	}

	public void DeleteOpenCard(int nIndex)
	{
		if (((nIndex >= 0) && (nIndex < 4)) && (this.m_pOpenCard[nIndex] != null))
		{
		}
	}

	/// <summary>
	/// Fills the first empty slot; with all four taken the card is not stored.
	/// </summary>
	public void AddOpenCard(Card pCard)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] == null)
			{
				this.m_pOpenCard[i] = pCard;
				return;
			}
		}
	}

	/// <summary>
	/// Does not check bPlayerDraw, so the counter and effects keep updating while draw is paused.
	/// </summary>
	public void draw2()
	{
		if (this.m_pCloseCardNumber != null)
		{
			if (this.m_pCloseCard.Count < 10)
			{
				this.m_pCloseCardNumber.draw(this.nCardNumXpos[this.m_nPlayerKind] + 0x12, this.nCardNumYpos[this.m_nPlayerKind]);
			}
			else
			{
				this.m_pCloseCardNumber.draw(this.nCardNumXpos[this.m_nPlayerKind], this.nCardNumYpos[this.m_nPlayerKind]);
			}
		}
		float deltaTime = Time.deltaTime;
		this.nNowCardTime += deltaTime;
		// Once nNowCardTime passes nShowCardTime (5 s after Init), a playable slot switches the
		// hint on. The timer keeps running until the effect is created, which resets it. When no
		// slot is playable, an existing effect is removed.
		if (this.nNowCardTime > this.nShowCardTime)
		{
			if (this.IsHandShowCard() >= 0)
			{
				this.bShowCard = true;
			}
			else if (this.ShowCard != null)
			{
				this.nNowCardTime = 0f;
				this.bShowCard = false;
				this.ShowCard.destroy();
				this.ShowCard = null;
			}
		}
		// Only the local side gets the hint, placed over the hinted slot. A finished effect is
		// replayed while bShowCard stays set.
		if (this.bShowCard && (this.m_nPlayerKind == this.GetPlayerMyIndex()))
		{
			if (this.ShowCard == null)
			{
				this.ShowCard = new EffectParticle("show_card");
				this.ShowCard.setPosition((float) (this.nCardXpos[this.m_nPlayerKind, this.m_nHandShowCard] + 0x2b), (float) (this.nCardYpos[this.m_nPlayerKind, this.m_nHandShowCard] + 0x41));
				this.nNowCardTime = 0f;
				this.ShowCard.play(false);
			}
			else if ((this.ShowCard != null) && !this.ShowCard.isPlay())
			{
				this.ShowCard.play(false);
			}
		}
		// The low-pile effect keeps replaying while bDeckAlarmAni is set and is torn down once it
		// clears.
		if (this.bDeckAlarmAni)
		{
			if (this.DeckAlarm == null)
			{
				this.DeckAlarm = new EffectParticle("deck_alarm");
				this.DeckAlarm.setPosition((float) (this.nCardNumXpos[this.m_nPlayerKind] + 0x22), (float) (this.nCardNumYpos[this.m_nPlayerKind] + 20));
				this.DeckAlarm.play(false);
			}
			else if (!this.DeckAlarm.isPlay())
			{
				this.DeckAlarm.play(false);
			}
		}
		else if (this.DeckAlarm != null)
		{
			this.DeckAlarm.destroy();
			this.DeckAlarm = null;
		}
	}

	/// <summary>
	/// Returns true if any open or pile card finished a motion this frame. Open cards are set to z
	/// 2 on every frame.
	/// </summary>
	public bool draw()
	{
		if (!MainApp.getInstance.bPlayerDraw)
		{
			return false;
		}
		bool flag = false;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_pOpenCard[i] != null)
			{
				this.m_pOpenCard[i].img.setZ(2f);
				if (this.m_pOpenCard[i].draw())
				{
					flag = true;
				}

			}
		}
		// The pile is drawn from top to bottom. Card.draw is evaluated before !flag, so every pile
		// card is still drawn after flag turns true.
		for (int j = this.m_pCloseCard.Count - 1; j >= 0; j--)
		{
			if (((this.m_pCloseCard[j] != null) && this.m_pCloseCard[j].draw()) && !flag)
			{
				flag = true;
			}
		}
		return flag;		
	}

	/// <summary>
	/// Stops both effects and clears their flags; destroy relies on this.
	/// </summary>
	public void clearEffectAll()
	{
		if (this.ShowCard != null)
		{
			this.nNowCardTime = 0f;
			this.bShowCard = false;
			this.ShowCard.destroy();
			this.ShowCard = null;
		}
		if (this.DeckAlarm != null)
		{
			this.bDeckAlarmAni = false;
			this.DeckAlarm.destroy();
			this.DeckAlarm = null;
		}
	}

	/// <summary>
	/// Re-runs IsHandShowCard after the hand or floor changes. It moves the hint to the new slot,
	/// or removes it when nothing is playable.
	/// </summary>
	public void ReomveShowCard()
	{
		if (this.ShowCard != null)
		{
			int num = this.m_nHandShowCard;
			int num2 = this.IsHandShowCard();
			if (num2 < 0)
			{
				nNowCardTime = 0f;
				bShowCard = false;
				this.ShowCard.destroy();
				this.ShowCard = null;
			}
			else
			{
				this.ShowCard.setPosition((float) (this.nCardXpos[this.m_nPlayerKind, this.m_nHandShowCard] + 0x2b), (float) (this.nCardYpos[this.m_nPlayerKind, this.m_nHandShowCard] + 0x41));
			}
		}
	}
}
