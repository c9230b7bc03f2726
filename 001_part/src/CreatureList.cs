/*
 * Holds every creature on a battle stage and runs their per-frame combat. addMob appends a
 * creature and gives it the next ID. If the creature carries a summon-time aura, addMob applies
 * that aura at once to the creatures already in the list. draw re-sorts the list by lane and lane
 * position, then resolves attacks and draws each creature. When a creature reports it is finished,
 * draw undoes its aura and removes it through destroyMob. The addXValue helpers compute a stat
 * with the currently living auras applied, and addMob, destroyMob and destroyAllMob keep the
 * stage's per-lane enemy counters in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatureList {

	public Stage		stage;
	public List<Creature>	list;

	public	int		mobNum;
	/// <summary>
	/// summonNum is never decreased here, so it also serves as the next ID that addMob hands out,
	/// and IDs stay distinct even after destroyAllMob.
	/// </summary>
	public	int		summonNum;	// 누적된 소환수 전체
	public	int		playerSummonCnt;

	/// <summary>
	/// getPosInScreen reuses this object on every call, so each returned POS is the same instance
	/// and the next call overwrites it. Copy x and y if they must outlive that call.
	/// </summary>
	POS			p = new POS();

	public CreatureList ()
	{
	}

	//---------------------------------------------------------------------
	public CreatureList (Stage s)
	{
		stage = s;
		summonNum = 0;
		playerSummonCnt = 0;
		// The mob script is loaded once and kept in a static field shared by all lists.
		// Creature.stage is also static, and each new list overwrites it with its own stage.
		if (Creature.mobScript == null) {
			Creature.mobScript = new LoadScript ("mob");
		}
		Creature.stage = s;
		list = new List<Creature> ();
	}

	//---------------------------------------------------------------------
	private int Compare(Creature cr1, Creature cr2)
	{
		// The sort key is lane shifted left by 4 plus posInLane. Lane 1 at position 3 gives 19 and
		// lane 0 at position 10 gives 10, so the second creature sorts first.
		return ((cr1.lane << 4) + cr1.posInLane) - ((cr2.lane<<4) + cr2.posInLane);
	}
	//---------------------------------------------------------------------
	public Creature addMob (Motion mmr, int idx, int laneNum, int side, int level, int nUpgrade)
	{
		// n is the slot the new creature will occupy. The aura loops below run i < n, so they
		// touch only creatures summoned earlier and never the new one.
		int n = list.Count;

		// The ID comes from summonNum and is kept for the creature's lifetime. List positions, by
		// contrast, shift on removal and on sorting.
		list.Add (new Creature (idx, laneNum, side, mmr, level, nUpgrade));
		((Creature)list [n]).ID = summonNum;
		summonNum++;

		if ( side == Creature.PLAYER) {
			playerSummonCnt++;
		} else {
			// Only enemy creatures are counted per lane, and destroyMob decrements the same
			// counter when one is removed.
			stage.nEnemyMobNumberlane[((Creature)list [n]).lane]++;
		}

		// Only summon-time abilities act as lane auras here. Immediate abilities are cast from
		// draw when the creature leaves.
		if (((Creature)list [n]).ability != null && ((Creature)list [n]).ability.castTime == Global.CAST_TIME_SUMMON) {
			if (((Creature)list [n]).ability.type == Global.ABILITY_ATTACKER) {
				for (int i=0; i<n; i++) {
					// Allies on the same lane and side have maxAP scaled by (100 + var2) percent,
					// which compounds with earlier auras. For example, maxAP 50 with var2 20
					// becomes 60.
					if (list [i] != null && ((Creature)list [i]).lane == ((Creature)list [n]).lane && ((Creature)list [i]).side == ((Creature)list [n]).side) {
						((Creature)list [i]).maxAP = (((Creature)list [i]).maxAP * (100 + ((Creature)list [n]).ability.var2)) / 100;
					}
				}
			} else if (((Creature)list [n]).ability.type == Global.ABILITY_DEFENDER) {
				// Defender aura raises maxHP by var2 percent of the base HP and raises current HP
				// by the same amount, so damage already taken is kept.
				int old = 0;
				for (int i=0; i<n; i++) {
					if (list [i] != null && ((Creature)list [i]).lane == ((Creature)list [n]).lane && ((Creature)list [i]).side == ((Creature)list [n]).side) {
						old = ((Creature)list [i]).maxHP;
						((Creature)list [i]).maxHP = ((Creature)list [i]).maxHP + ((Creature)list [i]).oriHP * ((Creature)list [n]).ability.var2 / 100;
						((Creature)list [i]).HP = ((Creature)list [i]).HP + ((Creature)list [i]).maxHP - old;
					}
				}
			} else if (((Creature)list [n]).ability.type == Global.ABILITY_TOWER_SHOOTER) {
				for (int i=0; i<n; i++) {
					// Tower-shooter and fast auras act on the opposing side (1 - side) of the same
					// lane. A range of 100 with var2 25 becomes 125.
					if (list [i] != null && ((Creature)list [i]).lane == ((Creature)list [n]).lane && ((Creature)list [i]).side == 1 - ((Creature)list [n]).side) {
						((Creature)list [i]).range = (((Creature)list [i]).range * (100 + ((Creature)list [n]).ability.var2)) / 100;
					}
				}
			} else if (((Creature)list [n]).ability.type == Global.ABILITY_FAST) {
				for (int i=0; i<n; i++) {
					if (list [i] != null && ((Creature)list [i]).lane == ((Creature)list [n]).lane && ((Creature)list [i]).side == 1 - ((Creature)list [n]).side) {
						((Creature)list [i]).MV = ((Creature)list [i]).MV * 2;
						// A creature in state 0 gets a fresh timer at its doubled MV. Its frame is
						// set from its current posInLane, mirrored as 220 - posInLane on the
						// player side.
						if (((Creature)list [i]).state == 0) {
							((Creature)list [i]).timer = new Timer (((Creature)list [i]).MV);

							if (((Creature)list [i]).side == Creature.PLAYER) {
								((Creature)list [i]).timer.setFrame (220 - ((Creature)list [i]).posInLane);
							} else {
								((Creature)list [i]).timer.setFrame (((Creature)list [i]).posInLane);
							}	
						}
					}
				}
			} else if (((Creature)list [n]).ability.type == Global.ABILITY_FLY ) {
				// lane.fly counts each side's living fly-aura units; allies get flying from the
				// first one, and draw() takes it back only when that side's count reaches zero.
				stage.lane[((Creature)list [n]).lane].fly[((Creature)list [n]).side]++;
				for (int i=0; i<n; i++) {
					// The fly-count == 1 test sits inside the loop, so allies gain one flying
					// level only from the first fly-aura unit; later fly units just raise the
					// counter. Only type 0 creatures are affected.
					if (list [i] != null && ((Creature)list [i]).lane == ((Creature)list [n]).lane && ((Creature)list [i]).side == ((Creature)list [n]).side && ((Creature)list [i]).type == 0 && stage.lane[((Creature)list [n]).lane].fly[((Creature)list [n]).side] == 1) {
						((Creature)list [i]).flying++;
					}
				}
			} 
		} 

		// The summon sound is skipped while the AI is paused.
		if( stage.ai.isPause == false )
		{
			Ctrl.theSoundMgr.play(Global.VS_MOB_SUMMON);
		}

		int t = list.Count;
		// The new creature is still the last element, because nothing reorders the list until draw
		// calls sortList.
		return ((Creature)list [t - 1]);
	}

	//---------------------------------------------------------------------
	public int findMob (int idx)
	{
		int size = list.Count;

		// Matches on the index field, not on ID. It returns a list position, or -1, that stays
		// valid only until the list is sorted or shrinks.
		for (int i=0; i<size; i++) {
			if (((Creature)list [i]).index == idx)
				return i;
		}
		return -1;
	}

	//---------------------------------------------------------------------
	public Creature getMob (int i)
	{
		// Out-of-range positions return null instead of throwing.
		if (i >= 0 && i < list.Count)
			return ((Creature)list [i]);
		return null;
	}
	//---------------------------------------------------------------------
	public Creature getMobID(int idx)
	{
		int size = list.Count;
		
		// Linear scan by ID that returns null when no creature carries it, for example after the
		// creature was removed.
		for (int i=0; i<size; i++) {
			if (((Creature)list [i]).ID == idx)
				return ((Creature)list [i]);
		}
		return null;
	}
	//---------------------------------------------------------------------
	public int getMobNum (int type)
	{
		int num = 0;
		int size = list.Count;

		// A negative type means count everything. Otherwise type is a side, and only type 0
		// creatures on that side are counted.
		if (type < 0)
			return size;

		for (int i=0; i<size; i++) {
			if (((Creature)list [i]).type == 0 && ((Creature)list [i]).side == type)
				num++;
		}
		return num;
	}

	//---------------------------------------------------------------------
	public int getMobNum ()
	{
		return list.Count;
	}

	//---------------------------------------------------------------------
	public POS getPosInScreen (Creature c)
	{
		if (c != null) {
			// Creatures run diagonally: each step of posInLane moves 2 px left and 1 px down from
			// the lane origin. A lane at (100, 200) with posInLane 10 gives (140, 218). A null
			// creature leaves p unchanged, so the previous position is returned.
			p.x = ((BattleLane)stage.lane [c.lane]).pos.x + 60 - (c.posInLane << 1);
			p.y = ((BattleLane)stage.lane [c.lane]).pos.y + 8 + c.posInLane;
		}

		return p;
	}

	//---------------------------------------------------------------------
	public int addHPValue (int value, int lane, int side)
	{
		int size = list.Count;
		// Each living defender aura of this lane and side adds var2 percent of the original value,
		// so auras add up rather than compound. For example, 200 with two 10 percent auras gives
		// 240.
		int old = value;
		for (int i=0; i<size; i++) {
			if (list [i] != null && ((Creature)list [i]).ability != null && ((Creature)list [i]).lane == lane && ((Creature)list [i]).side == side && ((Creature)list [i]).state != Global.STATE_DEAD && ((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON && ((Creature)list [i]).ability.type == Global.ABILITY_DEFENDER) {
				value = value + (old * ((Creature)list [i]).ability.var2) / 100;
			}
		}
		return value;
	}

	//---------------------------------------------------------------------
	public int addAPValue (int value, int lane, int side)
	{
		int size = list.Count;
		// Uses the same additive rule as addHPValue, for living attacker auras. For example, 50
		// with var2 of 20 and 30 gives 50 + 10 + 15 = 75.
		int old = value;
		for (int i=0; i<size; i++) {
			if (list [i] != null && ((Creature)list [i]).ability != null && ((Creature)list [i]).lane == lane && ((Creature)list [i]).side == side && ((Creature)list [i]).state != Global.STATE_DEAD && ((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON && ((Creature)list [i]).ability.type == Global.ABILITY_ATTACKER) {
				value = value + (old * ((Creature)list [i]).ability.var2) / 100;
			}
		}
		return value;
	}

	//---------------------------------------------------------------------
	public int addMVValue (int value, int lane, int side)
	{
		int size = list.Count;
		// Counts living fast auras on the opposing side, and each one adds the full original
		// value. So 30 becomes 60 with one aura and 90 with two.
		int old = value;

		for (int i=0; i<size; i++) {
			if (list [i] != null && ((Creature)list [i]).ability != null && ((Creature)list [i]).lane == lane && ((Creature)list [i]).side != side && ((Creature)list [i]).state != Global.STATE_DEAD && ((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON && ((Creature)list [i]).ability.type == Global.ABILITY_FAST) {
				value = value + old;
			}
		}

		return value;
	}

	//---------------------------------------------------------------------
	public int addRangeValue (int value, int lane, int side)
	{
		int size = list.Count;
		int old = value;

		for (int i=0; i<size; i++) {
			if (list [i] != null && ((Creature)list [i]).ability != null && ((Creature)list [i]).lane == lane && ((Creature)list [i]).side != side && ((Creature)list [i]).state != Global.STATE_DEAD && ((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON && ((Creature)list [i]).ability.type == Global.ABILITY_TOWER_SHOOTER) {
				// Unlike the other helpers, this one compounds: two opposing 10 percent
				// tower-shooter auras turn 100 into 110 and then 121, with integer division at
				// each step.
				value = (value * (100 + ((Creature)list [i]).ability.var2)) / 100;
			}
		}

		return value;
	}

	//---------------------------------------------------------------------
	public bool getFlyTower (int lane, int side)
	{
		int size = list.Count;
		for (int i=0; i<size; i++) {
			// Returns true as soon as one living fly aura of this side is found in the lane.
			if (list [i] != null && ((Creature)list [i]).ability != null && ((Creature)list [i]).lane == lane && ((Creature)list [i]).side == side && ((Creature)list [i]).state != Global.STATE_DEAD && ((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON && ((Creature)list [i]).ability.type == Global.ABILITY_FLY) {
				return true;
			}
		}
		return false;
	}

	//---------------------------------------------------------------------
	public int checkFirstMob (int l, int s, bool exceptWall)
	{
		int size = list.Count;

		// Non-enemy sides take the first match in list order and the enemy side takes the last.
		// When the list is sorted, that is the lowest and the highest lane/position key. Dead
		// creatures and state 5 are skipped.
		if (s != Creature.ENEMY) {
			for (int i=0; i<size; i++) {
				if (((Creature)list [i]).lane == l && ((Creature)list [i]).side == s
				    && ((Creature)list [i]).state != Global.STATE_DEAD
				    && ((Creature)list [i]).state != 5) {
					// By operator precedence this reads (exceptWall and type != 0) or (has an
					// ability of type ABILITY_NONE). So creatures with an ABILITY_NONE ability are
					// skipped even when exceptWall is false.
					if (exceptWall == true && ((Creature)list [i]).type != 0 
					    || ((Creature)list [i]).ability != null && ((Creature)list [i]).ability.type == Global.ABILITY_NONE) {
						continue;
					} else {
						// Returns the creature's ID, not its list position. The result is -1 when
						// nothing qualifies.
						return ((Creature)list [i]).ID;
					}
				}
			}
		} else {
			for (int i=size-1; i>=0; i--) {
				if (((Creature)list [i]).lane == l && ((Creature)list [i]).side == s
					&& ((Creature)list [i]).state != Global.STATE_DEAD
					&& ((Creature)list [i]).state != 5) {
					if (exceptWall == true && ((Creature)list [i]).type != 0 
						|| ((Creature)list [i]).ability != null && ((Creature)list [i]).ability.type == Global.ABILITY_NONE) {
						continue;
					} else {
						return ((Creature)list [i]).ID;
					}
				}
			}
		}
		return -1;
	}

	//---------------------------------------------------------------------
	public void sortList () 
	{
		// List.Sort is not stable, so creatures with equal keys may swap order between frames.
		list.Sort(new System.Comparison<Creature>(Compare));
	}

	//---------------------------------------------------------------------
	public void destroyAllMob (int idx = 100)
	{
		int i = 0;
		Creature tmpCr;

		// A negative idx and the default 100 both destroy every creature with destroy(true). Any
		// other value removes only creatures of that type, using destroy(false).
		if (idx < 0) {
			foreach (Creature c in list) {
				c.destroy (true);
			}
			list.Clear ();
		} else if (idx == 100) {
			foreach (Creature c in list) {
				c.destroy (true);
			}
			list.Clear ();
		} else {
			// i is advanced inside the condition. After a removal it is set back by one, so the
			// element that shifted into the freed slot is examined next. The scan also stops at
			// the first null entry.
			while (i < list.Count && (tmpCr = (Creature)(list [i++])) != null) {
				if (tmpCr.type == idx) {
					list.RemoveAt (i = i - 1);
					tmpCr.destroy (false);
				}
			}
		}

		// The enemy counters of lanes 0 to 2 are zeroed in every mode. summonNum is left as is, so
		// later IDs keep rising.
		for (i=0; i<3; i++) {
			stage.nEnemyMobNumberlane [i] = 0;
		}
	}

	//---------------------------------------------------------------------
	public bool destroyMob (int idx, bool isC)
	{
		// idx is a list position, not an ID. Positions after it shift down by one once the
		// creature is removed.
		if (list [idx] == null) {
			return false;
		}

		// Removing an enemy lowers its lane's enemy count and raises the stage's destroyed-mob
		// tally.
		if (((Creature)list [idx]).side == Creature.ENEMY) {
			stage.nEnemyMobNumberlane [((Creature)list [idx]).lane]--;
			stage.destroyMobNum++;
		}

		((Creature)list [idx]).mmr.localImage = false;
		((Creature)list [idx]).destroy (false);
		list.RemoveAt (idx);
		return true;
	}

	//---------------------------------------------------------------------
	public void pause ()
	{
		// Pauses, for each creature, its motion, its movement/attack timer and its ability timer,
		// skipping any that are null.
		int num = list.Count;
		for (int i=0; i<num; i++) {
			if (((Creature)list [i]) != null) {
				if (((Creature)list [i]).mmr != null) {
					((Creature)list [i]).mmr.pause ();
				}
				if (((Creature)list [i]).timer != null) {
					((Creature)list [i]).timer.pause ();
				}
				if (((Creature)list [i]).ability != null && ((Creature)list [i]).ability.timer != null) {
					((Creature)list [i]).ability.timer.pause ();
				}
			}
		}
	}

	//---------------------------------------------------------------------
	public void resume ()
	{
		// Resumes the same three parts that pause stops, with the same null checks.
		int num = list.Count;
		for (int i=0; i<num; i++) {
			if (((Creature)list [i]) != null) {
				if (((Creature)list [i]).mmr != null) {
					((Creature)list [i]).mmr.resume ();
				}
				if (((Creature)list [i]).timer != null) {
					((Creature)list [i]).timer.resume ();
				}
				if (((Creature)list [i]).ability != null && ((Creature)list [i]).ability.timer != null) {
					((Creature)list [i]).ability.timer.resume ();
				}
			}
		}
	}

	//---------------------------------------------------------------------
	public void draw ()
	{
		POS pos;
		int num = list.Count;
		int dmg = 0;
		float oldZ = 0.0f;

		// Sorting first puts creatures in lane/position order, and the attack loops below depend
		// on that order for which targets are reached first.
		sortList ();

		// 공격자 체크
		for (int i=0; i<num; i++) {
			if (((Creature)list [i]).isCache == true) {
				continue;
			}

			// Phase one handles combat only, and cached creatures are skipped entirely.
			switch (((Creature)list [i]).state) {
				case Global.STATE_ATTACK: //----------
					if (((Creature)list [i]).timer != null) {
						// A strike happens when the attack timer has moved past frame 0. It also
						// happens at once when the attacker's HP is already 0 or less.
						if (((Creature)list [i]).timer.getFrame () > 0 || ((Creature)list [i]).HP <= 0) { 
							((Creature)list [i]).timer.reset ();
							dmg = 0;
							if (((Creature)list [i]).side == Creature.PLAYER) { 
								// Player attackers walk targets from the end of the sorted list
								// and enemy attackers from the start. The order matters because AP
								// is spent per target. A physical hit puts all AP into the first
								// target in range and zeroes it. A magic hit spends only what each
								// target's HP absorbs and carries the rest to the next target.
								for (int j=num-1; j>=0; j--) {
									if (((Creature)list [j]).side != ((Creature)list [i]).side   
										&& ((Creature)list [j]).lane == ((Creature)list [i]).lane 
										&& Mathf.Abs(((Creature)list [j]).posInLane - ((Creature)list [i]).posInLane) < ((Creature)list [i]).range) {
										dmg = 0;
										// An attacker lands a full hit on a flying target only if
										// it is flying itself and has flycatch. Otherwise a
										// physical hit deals half its AP and shows no damage
										// number. A magic hit spends up to twice the target's HP
										// to deal half of it: HP 30 and AP 100 gives dmg 60, the
										// target loses 30 and 40 AP remain.
										if(((Creature)list [j]).flying>0 && (((Creature)list [i]).flying<=0 || ((Creature)list [i]).flycatch==false))
										{
											if(((Creature)list[i]).attackType == Global.ATTACK_PHYSICS)
											{
												((Creature)list[j]).HP -= (((Creature)list[i]).AP / 2);
												((Creature)list[i]).AP = 0;
											}
											else
											{
												dmg = Mathf.Min(((Creature)list[j]).HP*2, ((Creature)list[i]).AP);
												((Creature)list[i]).AP -= dmg;
												((Creature)list[j]).HP -= (dmg / 2);
											}
										}
										else if(((Creature)list[i]).attackType == Global.ATTACK_PHYSICS)
										{
											dmg = ((Creature)list[i]).AP;
											((Creature)list[j]).HP -= ((Creature)list[i]).AP;
											((Creature)list[i]).AP = 0;
										}
										else
										{
											// Magic against a grounded target: HP 30 and AP 100
											// deals 30 and leaves 70 AP for the next target in
											// range.
											dmg = Mathf.Min(((Creature)list[j]).HP, ((Creature)list[i]).AP);
											((Creature)list[i]).AP -= dmg;
											((Creature)list[j]).HP -= dmg;
										}

										// Only positive damage gets a floating number, shown as
										// -dmg above the target.
										if (dmg > 0) {
											pos = stage.mobList.getPosInScreen(((Creature)list [j]));
											stage.es.add (100, pos.x - 19, pos.y - 20, - dmg, null);
										}

									}
								}	
							} else {
								for (int j=0; j<num; j++) {
									if (((Creature)list [j]).side != ((Creature)list [i]).side   
										&& ((Creature)list [j]).lane == ((Creature)list [i]).lane 
										&& Mathf.Abs(((Creature)list [j]).posInLane - ((Creature)list [i]).posInLane) < ((Creature)list [i]).range) {
										dmg = 0;
										if(((Creature)list [j]).flying>0 && (((Creature)list [i]).flying<=0 || ((Creature)list [i]).flycatch==false))
										{
											if(((Creature)list[i]).attackType == Global.ATTACK_PHYSICS)
											{
												((Creature)list[j]).HP -= (((Creature)list[i]).AP / 2);
												((Creature)list[i]).AP = 0;
											}
											else
											{
												dmg = Mathf.Min(((Creature)list[j]).HP*2, ((Creature)list[i]).AP);
												((Creature)list[i]).AP -= dmg;
												((Creature)list[j]).HP -= (dmg / 2);
											}
										}
										else if(((Creature)list[i]).attackType == Global.ATTACK_PHYSICS)
										{
											dmg = ((Creature)list[i]).AP;
											((Creature)list[j]).HP -= ((Creature)list[i]).AP;
											((Creature)list[i]).AP = 0;
										}
										else
										{
											dmg = Mathf.Min(((Creature)list[j]).HP, ((Creature)list[i]).AP);
											((Creature)list[i]).AP -= dmg;
											((Creature)list[j]).HP -= dmg;
										}

										if (dmg > 0) {
											pos = stage.mobList.getPosInScreen(((Creature)list [j]));
											stage.es.add (100, pos.x - 19, pos.y - 20, - dmg, null);
										}
									}
								}
							}

							// After the strike, a living attacker returns to state 0, or to state
							// 3 when its type is non-zero.
							if (((Creature)list [i]).HP <= 0) { // next attack state
								((Creature)list [i]).setState (Global.STATE_DEAD);
							} else {
								if(((Creature)list [i]).type != 0)
									((Creature)list [i]).setState (3);
								else
									((Creature)list[i]).setState (0);

								// SLOWZ units lose one maxAP per strike, floored at 0. AP is
								// refilled from maxAP each time an attack starts, so later strikes
								// get weaker.
								if(((Creature)list[i]).ability!=null && ((Creature)list[i]).ability.type == Global.ABILITY_SLOWZ)
								{
									((Creature)list[i]).maxAP --;
									if(((Creature)list[i]).maxAP < 0)
										((Creature)list[i]).maxAP = 0;
								}
							}
						} else if (((Creature)list [i]).side == Creature.PLAYER && ((Creature)list [i]).timer.isNextFrame ()) {
							// Between strikes, only player attackers play the attack sound and
							// place a hit effect on every opponent in range.
							Ctrl.theSoundMgr.play (Global.VS_MOB_ATTACK);

							// 공격 모션
							for (int j=0; j<num; j++) {
								if (((Creature)list [j]).side != ((Creature)list [i]).side && ((Creature)list [j]).lane == ((Creature)list [i]).lane  
									&& Mathf.Abs(((Creature)list [j]).posInLane - ((Creature)list [i]).posInLane) < ((Creature)list [i]).range) {
									pos = stage.mobList.getPosInScreen (((Creature)list [j]));
									stage.es.add (0, pos.x + 6, pos.y - 18, - 1, null);
								}
							}
						}
					} else {
						((Creature)list [i]).timer = new Timer (700);
						// A creature in attack state without a timer gets a 700 timer. If the AI
						// is paused, the timer is paused at once, matching what pause() does for
						// existing timers.
						if (stage.ai.isPause == true) {
							((Creature)list [i]).timer.pause ();
						}
					}
					break;		
				case Global.STATE_WAIT: //-------------
				case Global.STATE_READY: //------------
					// Each living, non-cached opponent in range in the same lane switches a
					// waiting or ready creature to attack and refills its AP from maxAP. If that
					// opponent is already attacking, the creature takes the timer returned by the
					// opponent's getTimer().
					if (((Creature)list [i]).side == Creature.ENEMY) { // 적
						for (int j=0; j<num; j++) {
							if (((Creature)list [j]).isCache == true) {
								continue;
							}
							if (((Creature)list [j]).side != ((Creature)list [i]).side && ((Creature)list [j]).lane == ((Creature)list [i]).lane 
								&& Mathf.Abs(((Creature)list [j]).posInLane - ((Creature)list [i]).posInLane) < ((Creature)list [i]).range 
								&& ((Creature)list [j]).HP > 0 && ((Creature)list [i]).HP > 0) {
								((Creature)list [i]).setState (Global.STATE_ATTACK);
								((Creature)list [i]).AP = ((Creature)list [i]).maxAP;
								if(((Creature)list [j]).state == Global.STATE_ATTACK)
									((Creature)list [i]).timer = ((Creature)list [j]).timer.getTimer();
							} 
						}
					} else { // player
						for (int j=num-1; j>=0; j--) {
							if (((Creature)list [j]).isCache == true) {
								continue;
							}
							if (((Creature)list [j]).side != ((Creature)list [i]).side && ((Creature)list [j]).lane == ((Creature)list [i]).lane 
								&& Mathf.Abs(((Creature)list [j]).posInLane - ((Creature)list [i]).posInLane) < ((Creature)list [i]).range && ((Creature)list [j]).HP > 0 && ((Creature)list [i]).HP > 0) {
								((Creature)list [i]).setState (Global.STATE_ATTACK);
								((Creature)list [i]).AP = ((Creature)list [i]).maxAP;
								if(((Creature)list [j]).state == Global.STATE_ATTACK)
									((Creature)list [i]).timer = ((Creature)list [j]).timer.getTimer();
							} 
						}
					}
					break;
				default:
					break;
			}
		}

		// 몹 그리기
		for (int i=0; i<num; i++) {
			// Phase two draws each non-cached creature at its lane position. A true result from
			// draw means the creature is removed this frame.
			if (((Creature)list [i]).isCache == true) {
				continue;
			}

			pos = getPosInScreen ((Creature)list [i]);

			if (((Creature)list [i]).draw(pos.x, pos.y)) {
				if (((Creature)list [i]).ability != null) {
					// When the creature leaves, an immediate ability is cast at its lane position
					// against enemy mobs. A summon-time aura is undone instead.
					if (((Creature)list [i]).ability.castTime == Global.CAST_TIME_IMMEDIATELY) {
						((Creature)list [i]).ability.skill.castSkill (stage, 
						                                              ((Creature)list [i]).side, 
						                                              ((Creature)list [i]).lane, 
						                                              ((Creature)list [i]).posInLane, 
						                                              Global.TARGET_MOB_ENERMIES);
					} else if (((Creature)list [i]).ability.castTime == Global.CAST_TIME_SUMMON) {
						// The undo loops cover every creature in the lane, including the leaving
						// one and any summoned after it. Each subtracts the original stat times
						// var2 percent: oriAP 50 with var2 20 lowers maxAP by 10.
						if (((Creature)list [i]).ability.type == Global.ABILITY_ATTACKER) {
							((BattleLane)stage.lane [((Creature)list [i]).lane]).addAP [((Creature)list [i]).side] -= ((Creature)list [i]).ability.var2;
							for (int j=0; j<num; j++) {
								if (((Creature)list [j]) != null && ((Creature)list [j]).lane == ((Creature)list [i]).lane && ((Creature)list [j]).side == ((Creature)list [i]).side) {
									((Creature)list [j]).maxAP = ((Creature)list [j]).maxAP - ((Creature)list [j]).oriAP * ((Creature)list [i]).ability.var2 / 100;
								}
							}
						} else if (((Creature)list [i]).ability.type == Global.ABILITY_DEFENDER) {
							for (int j=0; j<num; j++) {
								if (((Creature)list [j]) != null && ((Creature)list [j]).lane == ((Creature)list [i]).lane && ((Creature)list [j]).side == ((Creature)list [i]).side) {
									((Creature)list [j]).maxHP = ((Creature)list [j]).maxHP - ((Creature)list [j]).oriHP * ((Creature)list [i]).ability.var2 / 100;
									// Current HP is clamped down to the lowered maxHP.
									if(((Creature)list[j]).HP>((Creature)list[j]).maxHP)
										((Creature)list[j]).HP = ((Creature)list[j]).maxHP;
								}
							}
						} else if (((Creature)list [i]).ability.type == Global.ABILITY_TOWER_SHOOTER) {
							for (int j=0; j<num; j++) {
								if (((Creature)list [j]) != null && ((Creature)list [j]).lane == ((Creature)list [i]).lane && ((Creature)list [j]).side == 1 - ((Creature)list [i]).side) {
									((Creature)list [j]).range = ((Creature)list [j]).range - ((Creature)list [j]).oriRG * ((Creature)list [i]).ability.var2 / 100;
								}
							}
						} else if (((Creature)list [i]).ability.type == Global.ABILITY_FAST) {
							for (int j=0; j<num; j++) {
								if (((Creature)list [j]) != null && ((Creature)list [j]).lane == ((Creature)list [i]).lane && ((Creature)list [j]).side == 1 - ((Creature)list [i]).side) {
									((Creature)list [j]).MV = ((Creature)list [j]).MV - ((Creature)list [j]).oriMV * ((Creature)list [i]).ability.var2 / 100;
									// As in addMob, a creature in state 0 gets a new timer at its
									// reduced MV, framed from its lane position.
									if (((Creature)list [j]).state == 0) {
										((Creature)list [j]).timer = new Timer (((Creature)list [j]).MV);

										if (((Creature)list [j]).side == Creature.PLAYER) {
											((Creature)list [j]).timer.setFrame (220 - ((Creature)list [j]).posInLane);
										} else {
											((Creature)list [j]).timer.setFrame (((Creature)list [j]).posInLane);
										}	
									}
								}
							}
						} else if (((Creature)list [i]).ability.type == Global.ABILITY_FLY) {
							stage.lane[((Creature)list [i]).lane].fly[((Creature)list [i]).side]--;
							// Flying is only removed from allies when the last fly unit of their
							// side in the lane is gone. Units with index 4 keep their flying.
							if( stage.lane[((Creature)list [i]).lane].fly[((Creature)list [i]).side] <= 0 ) {
								for (int j=0; j<num; j++) {
									if (((Creature)list [j]) != null && ((Creature)list [j]).lane == ((Creature)list [i]).lane && ((Creature)list [j]).side == ((Creature)list [i]).side && ((Creature)list [j]).index != 4 && ((Creature)list [j]).type == 0) {
										((Creature)list [j]).flying--;
									}
								}
							}
						} 
					} 
				}

				// destroyMob removes the creature from the list, so num is lowered to keep the
				// loop inside the shorter list.
				if (destroyMob (i, false)) {
					num--;
				}

			}
		}
	}
}
