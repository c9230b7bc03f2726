/*
 * Runs a fixed pool of 35 effect slots for a stage. add claims the first free slot and loads or
 * reuses a motion for the effect type. draw renders each active slot every frame, turns ended
 * spell effects into HP changes on mobs or on stage.enemyHP and stage.myHP, spawns a floating
 * number popup for each change, and passes ended slots to removeAt. From draw, removeAt keeps a
 * slot's motion as a cache when no other slot shares its type, and a later add of that type can
 * build from it. pause and resume forward to every motion and timer.
 */
using System.Collections.Generic;

public class EffectSet {
	/// <summary>
	/// add never grows the list, so with all 35 slots busy it returns null. Cached slots keep their
	/// type, so they count as busy.
	/// </summary>
	public const int SIZE = 35;

	public List<Effect> list;
	public Stage stage;
    /// <summary>
    /// Scratch reference: draw stores here each creature it changes, so between passes it points at
    /// the last one touched.
    /// </summary>
    public Creature cr;

	public EffectSet () {
		list = new List<Effect>();
		for( int i = 0 ; i < SIZE ; i++ ) {
			list.Add(new Effect());
		}
	}
	
	/// <summary>
	/// Releases every slot and empties the list; after this add always returns null because it
	/// finds no slot.
	/// </summary>
	public void destroyList() {
		foreach (Effect data_e in list)
        {
            data_e.destroy(true);
        }
		list.Clear();
	}
	
	/// <summary>
	/// Frees every slot through removeAt first, then releases what remains with the full clear and
	/// empties the list.
	/// </summary>
	public void destroy () {
        removeAllElement();
        foreach (Effect data_e in list)
        {
            data_e.destroy(true);
        }
        list.Clear();
		if( cr != null ) {
			cr.destroy(true);
			cr = null;
		}
		DataInfo.getInstance.destroyNumber();
	}
	
	/// <summary>
	/// The low byte of vType picks the effect: 100 is a number popup drawn from an image, and any
	/// other value loads the motion eff/ plus that byte. add does not set target or isEndEffect, so
	/// the returned Effect keeps the values its slot last had unless the caller sets them.
	/// </summary>
	public Effect add (int vType, int px, int py, int var, Motion cache) {
		int nIndex = -1;
		
		// First fit: the lowest index with type -1 wins.
		for( int i = 0, imax = list.Count ; i < imax ; i++ ) {
 			if( list[i] != null ) {
                if(list[i].type == -1) {
                    nIndex = i;
			        break;
		        }
            }
		}
		
		if( nIndex < 0 ) {
			return null;
		}
		
		int hp = vType >> 16 ;

        // (-1, -1) places the effect at GameManager.hW, GameManager.hH.
        if( px == -1 && py == -1 ) {
			px = GameManager.hW;
			py = GameManager.hH;
		}
		
		// A positive value loads the plus image and restarts the timer at 90, and a negative value
		// loads minus and resets the timer. Zero changes neither image nor timer.
		if( (vType & 0xff) == 100 ) {
			if( var > 0 ) {
				if( list[nIndex].img != null ) {
					list[nIndex].img.destroy();
					list[nIndex].img = null;
				}
				list[nIndex].img = new Image2D(30, "plus", false);
				if( list[nIndex].timer != null ) {
					list[nIndex].timer.resetTimer(90);
				}
				else {
					list[nIndex].timer = new Timer(90);
				}
			}
			else if( var < 0 ) {
				if( list[nIndex].img != null ) {
					list[nIndex].img.destroy();
					list[nIndex].img = null;
				}
				list[nIndex].img = new Image2D(30, "minus", false);
				list[nIndex].timer.reset();
			}
		}
		else {
			// Any slot, active or cached, whose type has the same low byte lends its motion to the
			// Motion constructor. If there is no such slot, or its motion is null, the motion is
			// loaded by name alone.
			int nCache = findEffect(vType & 0xff);
			DataInfo.strImageNameClear();
	        DataInfo.strImageNameBuilder.Append("eff/").Append(vType & 0xff);
			// A motion passed in by the caller is used as is, and the looked-up slot is ignored.
			if( cache == null ) {
                if( nCache >= 0) {
                    if(list[nCache].mmr != null) {
					    list[nIndex].mmr = new Motion(DataInfo.strImageNameBuilder.ToString(), list[nCache].mmr,false);
                    }
                    else {
                        list[nIndex].mmr = new Motion(DataInfo.strImageNameBuilder.ToString(), false);
                    }
                }
                else {
                    list[nIndex].mmr = new Motion(DataInfo.strImageNameBuilder.ToString(),false);

                } 
			}
			else {
                //캐쉬의 체크할 필요가 없을 수도 있
                list[nIndex].mmr = cache;
			}

			// Low bytes 4, 6 and 8 only switch on looping and get no start position; every other
			// type starts motion 0 at px, py.
			if( (vType & 0xff) == 4 || (vType & 0xff) == 6 || (vType & 0xff) == 8 ) {
				list[nIndex].mmr.setLoop(true);
			}
			else if( (vType & 0xff) == 0 ) {
				list[nIndex].mmr.setMotion(0, px, py );
			}
			else {
				list[nIndex].mmr.setMotion(0, px, py );
			}
		}
		
		// The full vType is stored, so draw's switch sees the high bits. For example, 0x00010001
		// and 0x0001 both load eff/1 but run different HP rules.
		list[nIndex].type = vType;
		list[nIndex].posX = px;
		list[nIndex].posY = py;
		list[nIndex].nvalue = var;
		list[nIndex].isSound = false;
		// Clearing isCache lets draw process the slot again.
		list[nIndex].isCache = false;
		return list[nIndex];
	}
	
	/// <summary>
	/// Compares only low bytes and returns the lowest matching index, or -1. A free slot's type -1
	/// has low byte 255, so a search for low byte 255 also matches free slots.
	/// </summary>
	public int findEffect(int vType) {
		for( int i = 0, imax = list.Count ; i < imax ; i++ ) {
			if( list[i] != null ) {
                if( (list[i].type & 0xff) == (vType & 0xff) ) {
				    return i;
			    }
            }
		}
		
		return -1;
	}
	
	/// <summary>
	/// Matches by reference and frees the slot without caching; an effect not in the list is
	/// ignored.
	/// </summary>
	public void remove (Effect e) {
		for( int i = 0 ; i < list.Count ; i++ ) {
			if( list[i] != null && list[i] == e ) {
				removeAt(i, false);
			}
		}
	}
	
	/// <summary>
	/// Runs removeAt with caching off on every slot, free ones included. A free slot's type -1 is
	/// matched by findEffect against that same slot, so it takes the first branch, which checks for
	/// a null motion.
	/// </summary>
	public void removeAllElement() {
		for (int i = 0, imax = list.Count; i < imax; i++)
        {
            if( list[i] != null) {
                removeAt(i, false);
            }
		}
	}
	
	/// <summary>
	/// Returns false only when the slot is kept as a cache, which requires isC to be true and no
	/// other slot to share its low byte. In that case the motion is cleared with MotionClear, the
	/// type is restored and isCache is set. draw then skips the slot, add cannot claim it, and
	/// findEffect still offers its motion to the next add of that type.
	/// </summary>
	public bool removeAt (int idx, bool isC) {
		// Popup types 100 and 101 release only their image and number sprites; the timer stays for
		// the next use of the slot.
		if( list[idx].type == 100 || list[idx].type == 101 ) {
			if( list[idx].img != null ) {
				list[idx].img.destroy();
				list[idx].img = null;
			}
			list[idx].destroyNumber();
			list[idx].type = -1;
		}
		else {
		    int rNT = list[idx].type;
		    // type is set to -1 before the search, so findEffect skips this slot and reports only
		    // another slot with the same low byte.
		    list[idx].type = -1;
		    if( findEffect(rNT) >= 0 ) {
                // When another slot of this type exists, localImage is set to false before the
                // motion is released; when none does, it is set to true.
                if(list[idx].mmr != null) {
                    list[idx].mmr.localImage = false;
                }
                list[idx].destroy(false);
                list[idx].type = -1;
            }
            else {
                list[idx].mmr.localImage = true;
                if( !isC ) {
				    list[idx].destroy(false);
			    }
			    else {
				    list[idx].mmr.MotionClear();
				    list[idx].type = rNT;
				    list[idx].isCache = true;
				    return false;
			    }	
            }
		}
		
		return true;
	}

	public void pause() {
		for (int i = 0, imax = list.Count; i < imax; i++)
        {
            if( list[i] != null) {
                if( list[i].mmr != null ) {
				    list[i].mmr.pause();
			    }
			    if( list[i].timer != null ) {
				    list[i].timer.pause();
			    }
            }
		}
	}
	
	public void resume() {
		for (int i = 0, imax = list.Count; i < imax; i++)
        {
            if( list[i] != null ) {
                if( list[i].mmr != null ) {
				    list[i].mmr.resume();
			    }
			    if( list[i].timer != null ) {
				    list[i].timer.resume();
			    }
            }
		} 
	}
	
	/// <summary>
	/// For each slot, every frame: skip free and cached slots, draw, decide isEndEffect, apply the
	/// type's game effect once the slot has ended, then call removeAt with caching on. Popups added
	/// during the pass take the first free slot. One placed after index i is drawn in this same
	/// pass, and one placed before it is drawn on the next.
	/// </summary>
	public void draw () {
        for (int i = 0, imax = list.Count; i < imax; i++ )
        {
            if(list[i] != null ) {
                if(list[i].type == -1 ) {
                    continue;
                }
                else if( list[i].isCache ) {
                    continue;
                }
			
			    list[i].isEndEffect = false;
                //뎀지
                if( list[i].type == 100 ) {
                    if( list[i].img != null ) {
                	    // Popups fade by 15 alpha per frame and rise one unit per frame. Frame 0
                	    // gives alpha 240 and frame 16 gives 0, and the clamp holds 0 until the
                	    // popup ends after frame 20.
                	    int tAlpha = 255 - ( ( list[i].timer.getFrame() + 1 ) * 15 );
                    if( tAlpha < 0 ) {
                        tAlpha = 0;
                    }
                        list[i].img.setZ(-6.0f);
                	    list[i].img.drawImageAlpha(
                            (float)list[i].posX,
                            (float)(list[i].posY - list[i].timer.getFrame()),
                            (float) tAlpha);
                        // Positive values use sprite 5 (array slot 1). Zero or negative values
                        // draw their negation with sprite 4 (array slot 0) at a y 10 smaller. Both
                        // are drawn 20 to the right of posX.
                        if( list[i].nvalue > 0 ) {
                            list[i].getNumber(5).drawNumberAlpha(tAlpha, list[i].nvalue, list[i].posX - 4 + 24, list[i].posY - list[i].timer.getFrame() -2,
                                -6.0f, exPlane.Anchor.TopLeft);
                        }
                        else {
                            list[i].getNumber(4).drawNumberAlpha(tAlpha, -list[i].nvalue, list[i].posX - 4 + 24, list[i].posY - list[i].timer.getFrame() -12,
                                -6.0f, exPlane.Anchor.TopLeft);
                        }
                        if( list[i].timer.getFrame() > 20 ) {
                            list[i].isEndEffect = true;
                        }
                    }
                    else {
                        // A popup with no image ends at once, for example one added with value 0
                        // into a slot whose image removeAt had already released.
                        list[i].isEndEffect = true;
                    }
                }
                 else {
                    if( list[i] != null && list[i].mmr != null ) {
                	    list[i].draw(list[i].posX, list[i].posY);
                    }
                    // Motion effects end as soon as their motion stops playing, or at once if the
                    // motion is null.
                    if( list[i].mmr != null && list[i].mmr.IsPlay() ) {
                        list[i].isEndEffect = false;
                    }
                    else {
                        list[i].isEndEffect = true;
                    }
                    //이펙트
                    switch( list[i].type ) {
                        // 65538 is 0x00010002; it has no game effect and only plays until it ends.
                        case 65538:    //송곳니 스킬
                            break;
                        case 0x0001:
                            // A value of 0 skips the rule. nvalue is zeroed after it is applied,
                            // so the HP change happens at most once per slot.
                            if( list[i].nvalue != 0 ) {
                                if(list[i].type == 1 && list[i].mmr.getFrame() >= 3 && !list[i].isSound) {
                                    Ctrl.theSoundMgr.play(5);
                                    list[i].isSound = true;
                                }
                                
                                if(list[i].isEndEffect) {
                                    // target > 0 is a mob ID plus one. -1 adds to stage.enemyHP[0]
                                    // and -2 adds to stage.myHP[0]; each is capped at its index 1
                                    // value, but no lower bound is applied.
                                    if( list[i].target > 0 ) {
                                        cr = stage.mobList.getMobID(list[i].target -1);
                                        if( cr != null ) {
                                            cr.HP += list[i].nvalue;
                                            // A mob at or below zero HP gets state 2. The trophy
                                            // counter rises only in a network game, for a mob on
                                            // side 0 not already in state 2, so each death counts
                                            // once.
                                            if( cr.HP <= 0 ) {
						        if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						            TrophyInfo.getInstance.IncrementMagicDieCount();
						        }
                                                cr.setState(2);
                                            }
                                            else if( cr.HP > cr.maxHP ) {
                                                cr.HP = cr.maxHP;
                                            }
					    add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
                                        }
                                    }
                                    //적... or 사용자...
                                    else if( list[i].target == -1 ) {
				        stage.enemyHP[0] +=list[i].nvalue;
				        if( stage.enemyHP[0] > stage.enemyHP[1] ) {
					        stage.enemyHP[0] = stage.enemyHP[1];
				        }
				        add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
			            }
                                    else if( list[i].target == -2 ) {
				        stage.myHP[0] += list[i].nvalue;
				        if( stage.myHP[0] > stage.myHP[1] ) {
					        stage.myHP[0] = stage.myHP[1];
				        }
				        add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
			            }

                                    list[i].nvalue = 0;
                                }
                            }
                            break;
		                //힐
		                case 0x0002:
		                case 0x0003:
		                //무적
		                case 0x0005:
                            // Types 2, 3 and 5 apply the same target rules as type 1.
                            if( list[i].nvalue != 0 ) {
                                if(list[i].type == 1 && list[i].mmr.getFrame() >= 3 && !list[i].isSound) {
                                    Ctrl.theSoundMgr.play(5);
                                    list[i].isSound = true;
                                }
                                
                                if(list[i].isEndEffect) {
                                    if( list[i].target > 0 ) {
                                        cr = stage.mobList.getMobID(list[i].target -1);
                                        if( cr != null ) {
                                            cr.HP += list[i].nvalue;
                                            if( cr.HP <= 0 ) {
						        if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						            TrophyInfo.getInstance.IncrementMagicDieCount();
						        }
                                                cr.setState(2);
                                            }
                                            else if( cr.HP > cr.maxHP ) {
                                                cr.HP = cr.maxHP;
                                            }
					    add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
                                        }
                                    }
                                    //적... or 사용자...
                                    else if( list[i].target == -1 ) {
				        stage.enemyHP[0] +=list[i].nvalue;
				        if( stage.enemyHP[0] > stage.enemyHP[1] ) {
					        stage.enemyHP[0] = stage.enemyHP[1];
				        }
				        add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
			            }
                                    else if( list[i].target == -2 ) {
				        stage.myHP[0] += list[i].nvalue;
				        if( stage.myHP[0] > stage.myHP[1] ) {
					        stage.myHP[0] = stage.myHP[1];
				        }
				        add(100, list[i].posX, list[i].posY, list[i].nvalue, null);
			            }

                                    list[i].nvalue = 0;
                                }
                            }
                            break;
                        case 0x000b:
                            // isSound makes sound 5 play only once, at the first drawn frame of 1
                            // or more.
                            if( list[i].mmr.getFrame() >= 1 && !list[i].isSound) {
                                Ctrl.theSoundMgr.play(5);
                                    list[i].isSound = true;
                            }
                            if(list[i].isEndEffect) {
					        // Hits every mob whose lane equals target's low byte and whose side
					        // equals 1 minus target >> 16; target 0x00010002 selects lane 2, side
					        // 0. HP is not capped at maxHP here.
					        int i2 = stage.mobList.getMobNum();
					        for( int j = 0 ; j < i2 ; j++ ) {
						        cr = stage.mobList.getMob(j);
						        if( cr != null //몬스터가 살아 있는지
						                 && cr.lane == (list[i].target & 0xff) //몬스터가 지정된 레인에 있는지
						                 && cr.side == ( 1 - ( list[i].target >> 16 ) ) )  //몬스터가 지정된 편에 있는지.
						        {
							        cr.HP += list[i].nvalue;
							        if( cr.HP <= 0 ) {
						                if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						                    TrophyInfo.getInstance.IncrementMagicDieCount();
						                }
							            cr.setState(2);
                                    }
							        POS p = stage.mobList.getPosInScreen(cr);
							        add(100, p.x, p.y,  list[i].nvalue, null);
						        }
					        }
				            }
                            break;
		                //빙
                        case 0x00010001:
                            if( ( list[i].mmr.getFrame() >= 3 
                                || list[i].mmr.getFrame() >= 5 
                                || list[i].mmr.getFrame() >= 7 )
                                && !list[i].isSound ) {
                                    Ctrl.theSoundMgr.play(5);
                                    list[i].isSound = true;
                            }
                            else if( list[i].mmr.getFrame() >= 4 
                                && list[i].mmr.getFrame() >= 6 ) {
                                    list[i].isSound = false;
                            }

                            if(list[i].isEndEffect) {
					        int i2 = stage.mobList.getMobNum();
					        for( int j = 0 ; j < i2 ; j++ ) {
						        cr = stage.mobList.getMob(j);
						        //진영이 대상

						        if( cr != null 
						            && 1 - cr.side == list[i].target) {
						            cr.HP += list[i].nvalue;
						            if( cr.HP <= 0 ) {
						                if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						                    TrophyInfo.getInstance.IncrementMagicDieCount();
						                }
							            cr.setState(2);
						            }
							        POS p = stage.mobList.getPosInScreen(cr);
							        add(100, p.x, p.y, list[i].nvalue, null);
 						        }
					        }
                            }
                            break;
                        //불
                        case 0x00010003:
                            if( ( list[i].mmr.getFrame() >= 3 
                                || list[i].mmr.getFrame() >= 5 
                                || list[i].mmr.getFrame() >= 7 )
                                && !list[i].isSound ) {
                                    Ctrl.theSoundMgr.play(11);
                                    list[i].isSound = true;
                            }
                            else if( list[i].mmr.getFrame() >= 4 
                                && list[i].mmr.getFrame() >= 6 ) {
                                    list[i].isSound = false;
                            }

                            if(list[i].isEndEffect) {
					        int i2 = stage.mobList.getMobNum();
					        for( int j = 0 ; j < i2 ; j++ ) {
						        cr = stage.mobList.getMob(j);
						        //진영이 대상
						        if( cr != null 
						            && cr.side == list[i].target) {
						            cr.HP += list[i].nvalue;
						            if( cr.HP <= 0 ) {
						                if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						                    TrophyInfo.getInstance.IncrementMagicDieCount();
						                }
							            cr.setState(2);
						            } else if( cr.HP > cr.maxHP ) {
                                        cr.HP = cr.maxHP;
                                    }
							        POS p = stage.mobList.getPosInScreen(cr);
							        add(100, p.x, p.y, list[i].nvalue, null);
 						        }
					        }
                            }
                            break;
                        //전기
                        case 0x000f:
                            if( list[i].mmr.getFrame() >= 1 && !list[i].isSound) {
                                Ctrl.theSoundMgr.play(13);
                                    list[i].isSound = true;
                            }
                            if(list[i].isEndEffect) {
					        int i2 = stage.mobList.getMobNum();
					        for( int j = 0 ; j < i2 ; j++ ) {
						        cr = stage.mobList.getMob(j);
						        //날으는 것만
						        if( cr != null && cr.flying > 0
						                && cr.side != list[i].target ) {  //타입
						            cr.HP += list[i].nvalue;
						            if( cr.HP <= 0 ) {
						                if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						                    TrophyInfo.getInstance.IncrementMagicDieCount();
						                }
							            cr.setState(2);
						            }
						            POS p = stage.mobList.getPosInScreen(cr);
							        add(100, p.x, p.y, list[i].nvalue, null);
						        }
					        }
				            }
                            break;
                        case 0x000c:
                            if(list[i].isEndEffect) {
					        int i2 = stage.mobList.getMobNum();
					        for( int j = 0 ; j < i2 ; j++ ) {
						        cr = stage.mobList.getMob(j);
						        // target packs a lane in bits 8-15 and a cell in bits 0-7, where
						        // each cell spans 20 units of posInLane. For example, target
						        // 0x0305 hits lane 3 mobs with posInLane from 100 to 119.
						        if( cr != null 
						            && cr.lane == ( list[i].target >> 8 & 0xff )
						                 && cr.posInLane / 20 == ( list[i].target & 0xff ) )
						        {
							        cr.HP += list[i].nvalue;
							        if( cr.HP <= 0 ) {
						                if(MainApp.getInstance.ctrlNetworkGame != null && cr.state != 2 && cr.side == 0) {
						                    TrophyInfo.getInstance.IncrementMagicDieCount();
						                }
							            cr.setState(2);
						            }
							        POS p = stage.mobList.getPosInScreen(cr);
							        add(100, p.x, p.y, list[i].nvalue, null);
						        }
					        }
				            }
                            break;
                    }


                }
                
                
                	
			    // Ended slots go through removeAt with caching on, so the last slot of each type
			    // keeps its motion for the next add.
			    if( list[i].isEndEffect ) {
				    removeAt(i, true);
			    }
		    }
        }
	}
}
