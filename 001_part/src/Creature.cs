/// <summary>
/// Represents one lane unit. The constructor reads the unit's stats from its record in the shared
/// mob script. It scales them by level, upgrade and the stage's per-lane bonuses, loads the
/// animation and enters the spawn state 5. After that, draw is called each frame: it advances the
/// logic of the current state (walking a 0–220 lane position, sieging the opposite wall, periodic
/// abilities, death checks), then renders the animation and HP bar, and returns true once a death
/// animation has finished. setState switches state, picks the motion index from side and state, and
/// creates the Timer that draw polls. In networked (non-AI) mode, deaths, wall hits and position
/// corrections are sent through MainApp.net rather than applied, while setNetState, CheckPos and
/// CheckWall apply a state, position or wall hit directly.
/// </summary>
public class Creature{

	/// <summary>
	/// Length of the Timer for the attack state 1, shared by every creature.
	/// </summary>
	public static int ATTACK_DELAY;
	/// <summary>
	/// Length of the Timer for the wall siege state 4, also used when draw recreates a missing
	/// siege timer.
	/// </summary>
	public static int SIEGE_DELAY;

	bool			m_bMMRDraw;
	
	/// <summary>
	/// Shared by all creatures; the constructor, setState and draw read lanes, the mob list and
	/// wall HP from it, so it must be assigned before any creature is built.
	/// </summary>
	public static Stage stage;
	public int ID;


	public bool bChangeMove;
	public bool bAttackWall;
	public Image2D imgHP;
	public Motion mmr;
	public Ability ability;
	public Motion buff;
	public Timer timer;
	
	public static readonly byte ENEMY=0;
	public static readonly byte PLAYER=1;

	
	/// <summary>
	/// Number of mob-list slots scanned when ability type 6 strikes a whole lane.
	/// </summary>
	public static readonly int MOB_SIZE=30;
	
	public int index;
	public int type;
	/// <summary>
	/// MV is used as the interval of the movement Timer; oriMV keeps the value before the stage's
	/// lane bonus.
	/// </summary>
	public int oriMV,MV;
	public int oriRG,range;

	public int attackType;
	public bool isTarget;
	/// <summary>
	/// Lane position from 0 to 220: ENEMY starts at 0 and walks up to 210, PLAYER starts at 220 and
	/// walks down to 10.
	/// </summary>
	public int posInLane;
	public int posNetInLane;
	/// <summary>
	/// While true, draw takes the position from posNetInLane instead of the timer; CheckPos clears
	/// it.
	/// </summary>
	public bool bNetInLane;
	public int nNowFrame;


	/// <summary>
	/// 0 means ground; above 0 the unit is drawn raised and bobbing, and the lane strike of ability
	/// type 6 skips it.
	/// </summary>
	public int flying;
	public bool flycatch;
	
	public bool isCache;
	
	/// <summary>
	/// The read cursor is shared, so every reader calls goOffset before reading fields in record
	/// order.
	/// </summary>
	public static LoadScript mobScript=new LoadScript("mob");
	
	public int side,state,lane;



	public int oriAP,maxAP,AP;
	public int oriHP,maxHP,HP;
 
	public Creature(){}

	/**
	 * Creature instance constructor
	 * @param idx index value for mob.bin
	 */
	public Creature(int idx,int laneNum,int s,Motion cache,int level,int nUpgreade)
	{
		bNetInLane=true;
		bChangeMove					= false;
		bAttackWall					= false;
		m_bMMRDraw					= false;


		//parse
		mobScript.goOffset(idx);
		// First field names the animation "mob/<n>"; i is reused below for later fields.
		int i=mobScript.getByte2();
		index=idx;
		lane=laneNum;
		side=s;
		state=-1;
		// ENEMY (0) starts at 0 and PLAYER (1) at 220, the two ends of the lane.
		posInLane=side*220;
		isTarget=false;
		isCache=false;

		
		//add mmr
		if(mmr!=null)
		{
			mmr.destroy();
			mmr=null;
		}

		// Upgrade level 2 also picks the motion variant flag; level 1 only doubles stats.
		if(nUpgreade==2)
			mmr=new Motion("mob/"+i, cache,true);
		else
			mmr=new Motion("mob/"+i, cache,false);




		//add hp,ap,type
				// 공격력 계산.

		int apTmp = mobScript.getByte2();
		int hpTmp = mobScript.getByte2();

		// Only base values double, not per-level increments: base AP 10, increment 3, level 2,
		// upgraded gives 20 + 3*2 = 26.
		if(nUpgreade>0)
		{
			apTmp *= 2;
			hpTmp *= 2;		
		}
		

		oriAP=maxAP=AP=apTmp + mobScript.getByte2() * level ;

		oriHP=maxHP=HP=hpTmp + mobScript.getByte2() * level;

		// 공성력
		mobScript.getByte2();

		// After spawn and after state 6, type 0 units walk (state 0) and the others stand (state
		// 3).
		type=mobScript.getByte1();



		//add ability
		i=mobScript.getByte1();

		//나는법 접근법
		flying=0; //기본
		flycatch=false;


		// Movement byte: 1 makes the unit flying, 2 sets flycatch, any other value leaves it on
		// the ground.
		if(i == 1)
		{
			flying=1;
		}
		else if(i == 2)
		{
			flycatch = true;
		}


		//이동속도
		i=mobScript.getByte1();
		// The lane bonus is a percentage with integer division: 50 with addMV 20 gives 50*120/100
		// = 60.
		oriMV=MV= mobScript.getByte2() * (100 + stage.lane[lane].addMV[side])/100;

		oriRG=range=mobScript.getByte2();


		//add ap,mv,hp of lane object(stage)
		if(lane >=0 )
		{

			// Bonuses go into the max values and current AP/HP are reset to them; the fly tower
			// raises flying only for type 0 units.
			maxAP=stage.mobList.addAPValue(maxAP ,lane ,side);
			maxHP=stage.mobList.addHPValue(maxHP ,lane ,side);
			AP = maxAP;
			HP = maxHP;
			if(stage.mobList.getFlyTower(lane,side) && type == 0)
				flying ++;
			MV=stage.mobList.addMVValue(MV ,lane ,side);

			range=stage.mobList.addRangeValue(range ,lane ,side);
		}
		// This i is the byte read just above the speed field; 0 means no ability, otherwise level
		// is added, capped at 4: byte 3 at level 6 gives 3-1+4 = 6.
		if(i > 0)
		{
			if(level>4)
				ability=new Ability(this,i-1+4);
			else
				ability=new Ability(this,i-1+level);
		}

		//을 방생시킨다.
		setState(5);


		// HP equals maxHP here, so the bar starts at its full 38 pixels; draw clips it later.
		imgHP = Image2D.createEmpty(38 * HP / maxHP,10);
	}

	/// <summary>
	/// bQuitDestroy selects clearAll instead of clear for the animation; each part is nulled, so a
	/// second call does nothing.
	/// </summary>
	public void destroy(bool bQuitDestroy = false)
	{
		if(mmr!=null)
		{
			if (bQuitDestroy == true)
			{
				mmr.clearAll();
				mmr=null;
			}
			else
			{
				mmr.clear();
				mmr=null;
			}
		}
		if(buff!=null)
		{
			buff.clear();
			buff=null;
		}
		if(imgHP!=null)
		{
			imgHP.destroy();
			imgHP=null;
		}
		if(ability!=null)
		{
			ability.destroy();
			ability=null;
		}
	}


	//	상대 캐릭터의 초기 공격력을 얻어옴.
	public static int getCreatureFirstAP(int idx)
	{
		mobScript.goOffset(idx);
		mobScript.getByte2();	//ID

		// Second field: base AP before upgrade and level.
		return mobScript.getByte2();
	}

	//	상대 캐릭터의 레벨업당 공격력을 구함.
	public static int getCreatureIncrementAP(int idx)
	{
		mobScript.goOffset(idx);
		mobScript.getByte2();	//ID
		mobScript.getByte2();	//AP
		mobScript.getByte2();	//HP

		return mobScript.getByte2();
	}

	//	상대 캐릭터의 공격력.
	public static int getCreatureAP(int idx,int level,bool bUpgrade)
	{
		// Same formula as the constructor but without lane bonuses: base doubled on upgrade, plus
		// increment times level.
		int nAP = getCreatureFirstAP(idx);

		if(bUpgrade == true)
			nAP = (int)(nAP * 2f);

		if(level == 0)
			return nAP;

		nAP += getCreatureIncrementAP(idx) * level;

		return nAP;
	}

	//	상대 크리쳐의 초기 방어력.
	public static int getCreatureFirstHP(int idx)
	{
		mobScript.goOffset(idx);
		mobScript.getByte2();	//ID
		mobScript.getByte2();	//AP

		return mobScript.getByte2();
	}

	//	상대 크리쳐의 방어력.
	public static int getCreatureHP(int idx,int level,bool bUpgrade)
	{
		// Same formula as getCreatureAP, using the base HP and HP increment fields.
		int nHP = getCreatureFirstHP(idx);

		if(bUpgrade == true)
			nHP = (int)(nHP * 2f);

		if(level == 0)
			return nHP;

		nHP += getCreatureIncrementHP(idx) * level;

		return nHP;
	}

	//	크리쳐의 레벨당 방어력.
	public static int getCreatureIncrementHP(int idx)
	{
		mobScript.goOffset(idx);
		mobScript.getByte2();	//ID
		mobScript.getByte2();	//AP
		mobScript.getByte2();	//HP
		mobScript.getByte2();

		return mobScript.getByte2();
	}

	//	상대 크리쳐의 특수 능력.
	public static int getCreatureAbility(int idx,int level)
	{
		mobScript.goOffset(idx);
		// Skips the six 2-byte fields, then the type and movement bytes, to reach the ability
		// byte.
		for(int i=0;i<6;++i)
			mobScript.getByte2();//ID
		mobScript.getByte1();	//이동성

		mobScript.getByte1();	//제거_업

		// Level is capped at 4 as in the constructor, but the raw byte is not reduced by 1 here.
		if(level > 4)
			level = 4;

		return mobScript.getByte1() + level;
	}

	//	크리쳐의 애니메이션 로딩.
	public static Motion getCreatureMMR(int idx,int nUpgreade=0)
	{
		mobScript.goOffset(idx);
		
		//add mmr
		Motion mmr = null;

		// Same upgrade-2 rule as the constructor; this overload passes no cache.
		if(nUpgreade==2)
			mmr=new Motion("mob/"+mobScript.getByte2(), true);
		else
			mmr=new Motion("mob/"+mobScript.getByte2(), false);

		return mmr;
	}

	public void SetAttackWall(bool bAttack)
	{
		bAttackWall = bAttack;
	}

	public bool IsAttackWall()
	{
		return bAttackWall;
	}

	public void SetChangeMove(bool bChange)
	{
		bChangeMove = bChange;
	}

	public bool IsChangeMove()
	{
		return bChangeMove;
	}

	public void setState(int state)
	{
		if(DataInfo.getInstance.IsAiMode())
		{
			setState(state, -1);
		}
		else
		{
			// In networked mode a death is not applied here; it is sent as message 5
			// (MSG_TYPE.CREATURE_CHANGE), and the state stays until setNetState or setState(state,
			// -1) runs.
			if(state == 2)
			{
				MainApp.net.Talk3(5, MainApp.my.RID, ID, 2, 0, true);
			}
			else
			{
				setState(state, -1);
			}
		}
	}

	public void setNetState(int state)
	{
			// Skips the network check, so death is applied directly.
			setState(state, -1);
	}

	public bool IsEqualState(int state)
	{
		bool b = false;

		if(state == this.state)
		{
			b = true;
		}

		return b;
	}

	public void setState(int state, int setSide)
	{
		// Re-entering the current state does nothing, so its timer and animation frame survive; an
		// attack is never switched to state 6.
		if(state == this.state)
			return;
		if(this.state == 1 && state == 6)
			return;
			
			//0 이동
			//1 공격
			//2 사망
			//3 대기
			//4 벽파괴
		

		if(side != PLAYER && state == 2)
		{
			// Only non-PLAYER deaths of units whose type is not 1 are counted; type 0 also adds to
			// the trophy count.
			if(type != 1)
			{
				puzzleInfo.getInstance.IncrementEnemyUnitDieCount();			// 적 부대 몬스터 처치 개수 +1.

				if(type == 0)
				{
					TrophyInfo.getInstance.IncrementUnitEnemyDieCount();
					
				}

			}

		}

			
		this.state=state;
		// A non-negative setSide replaces the side.
		if(setSide>=0)
			this.side=setSide;
		if(timer!=null)
			timer=null;

		
		mmr.setAlpha(0);
		
		int beforeSide=this.side;
		// Sides above 1 count as 0 only while the motion is chosen; 437 restores them. Side 1
		// attacking gives motion 1*3+1 = 4.
		if(this.side>1)this.side=0;

		int beforeIdx=-1;
		if(state<3)
		{
			//plant is static
			if(type!=0 && state==2 && side==PLAYER)
			{
				// A PLAYER-side unit whose type is not 0 uses motion 2 for death instead of 5.
				mmr.setMotion(2);
				beforeIdx=2;
			}
			else
			{
				mmr.setMotion(this.side*3+state);
				beforeIdx=(this.side*3+state);
			}
			
		}
		else if(state==3 || state==5)
		{
			mmr.setMotion(this.side*3,stage.mobList.getPosInScreen(this).x ,stage.mobList.getPosInScreen(this).y );
			beforeIdx=(this.side*3);
		}
		else if(state==4 || state==6)
		{
			// Siege and state 6 reuse the side's attack motion.
			mmr.setMotion(this.side*3+1);
			beforeIdx=(this.side*3+1);
		}
		this.side=beforeSide;
		if(state==0)
		{
			// The frame counts the distance walked from the unit's own end: PLAYER at posInLane
			// 200 gets frame 20, and draw's 220 - frame gives back 200.
			timer=new Timer(MV);
			if(side==PLAYER)
			{
				timer.setFrame(220-posInLane);
				posNetInLane=timer.getFrame();
			}
			else
			{
				timer.setFrame(posInLane);
				posNetInLane=timer.getFrame();
			}
		}
		else if(state==1)
		{
			timer=new Timer(ATTACK_DELAY);
			if(stage.ai.isPause==false)
				Ctrl.theSoundMgr.play(16);//attack

			if(side == PLAYER)
			{
				POS p=stage.mobList.getPosInScreen(this);
				stage.es.add(0 , p.x+6 , p.y-18 , -1,null			//add module - effect play.
				);			
			}
		}
		else if(state == 6)
		{
			timer=new Timer(800);
		}
		else if(state==4)
		{
			timer=new Timer(SIEGE_DELAY);
			if(side==PLAYER)
			{
				// Only the bits under 0xf00 are compared with HITTING; the state is overwritten
				// only if they differ.
				if((stage.opponentState&0xf00)!=Stage.HITTING)
				{
					stage.opponentState=Stage.HITTING;
				}
			}
			else
			{
				if((stage.playerState&0xf00)!=Stage.HITTING)
				{
					stage.playerState=Stage.HITTING;
				}
			}
		}
		else if(state==5)
		{
			// Drives the spawn fade; draw ends the spawn once the frame passes 200.
			timer=new Timer(2);
			mmr.setAlpha(1);
		}
		else if(state==3 && HP>0)
		{
			AP=maxAP;
		}


		//stand and attack are loop
		mmr.setFrame(0);
		if(state!=2)
		{
			mmr.setLoop(true);
		}
		else//die ani do not loop
		{
			if(stage.ai.isPause==false)
				Ctrl.theSoundMgr.play(17);//die

			// Dropping the timer stops the per-state logic, and without looping IsPlay eventually
			// turns false so draw can report the end.
			if(timer!=null)timer=null;
			mmr.setLoop(false);
			if(buff!=null)
			{
				buff.clear();
				buff=null;
			}
		}
	}

	public void CheckPos(int nPos)
	{
		// Until a network position of at least 10 arrives, it is only stored; then it is copied
		// into the timer and draw switches to the timer. nPos 12 sets frame 12.
		if(bNetInLane == true)
		{
			posNetInLane = nPos;
			if(posNetInLane >= 10)
			{
				if(timer != null)
					timer.setFrame(posNetInLane);
				bNetInLane = false;
			}
		}
	}

	public void CheckWall(int side, int nAddHp)
	{
		if(timer != null)
		{
			timer.reset();
		}
        
		// The side argument, not the field, chooses which wall takes damage.
		if(side == PLAYER)
		{
			stage.enemyHP[0] -= nAddHp;;
		}
		else
		{
			stage.myHP[0] -= nAddHp;
		}
				
		
		if(side == PLAYER)
		{
			if(stage.es != null)
			{
				stage.es.add(100 , stage.enemyPos.x , stage.enemyPos.y , -nAddHp , null					//add module - effect play.
				);			
			}
		}
		else
		{
			if(stage.es != null)
			{
				stage.es.add(100 , stage.playerPos.x-23 , stage.playerPos.y , -nAddHp , null					//add module - effect play.
				);			
			}
		}
	
		// Ability type 8 loses 1 maxAP per wall hit, floored at 0, so hits go 5, 4, 3 and so on.
		if(ability!=null && ability.type==8)
		{
			maxAP--;
			if(maxAP<0)
				maxAP=0;
		}
	
		POS p=stage.mobList.getPosInScreen(this);
	}

	public bool draw(int x,int y)
	{
		m_bMMRDraw = true;

		if(mmr==null)
			return false;
			
		if(state<0)
			return false;

		if(isTarget)
		{
			// A target pulses its alpha; a spawning unit keeps its fade alpha.
			mmr.setAlpha(Timer.getFrameLoop(1,255,1));
		}
		else if(state!=5)
			mmr.setAlpha(0);
			
		// Standing units die once HP reaches 0 and otherwise refresh AP each frame.
		if(state==3)
		{
			if(HP<=0)
			{
				setState(2);
			}
			AP=maxAP;
		}
		else if(state==0)
		{
			if(HP<=0)
			{
				setState(2);
			}
			else if(timer!=null)
			{
				if(side==PLAYER)
				{
					//timer seconds*10/fps  -> progress in screen pixel
					if(DataInfo.getInstance.IsAiMode())
					{
						posInLane = 220-timer.getFrame();
					}
					else
					{
						if(bNetInLane == true)
						{
							// In networked mode the room master sends its own frame once as
							// message 4 when it differs; the ChangeMove flag stops repeats.
							posInLane = 220 - posNetInLane;

							if(stage.IsRoomMaster() == true)
							{
								nNowFrame=timer.getFrame();

								if(IsChangeMove() == false && posNetInLane != nNowFrame)
								{
									SetChangeMove(true);
									MainApp.net.Talk3(4, MainApp.my.RID, ID, nNowFrame, 0, true);
								}
							}

						}
						else
						{
							posInLane = 220-timer.getFrame();
						}
					}				 


					if (posInLane < 10)
					{
						posInLane = 10;

						// gameType 0 or above 3 starts the siege; gameType 1 to 3 resets the frame
						// so the unit walks from the start again.
						if(stage.gameType == 0 || stage.gameType >3)
						{
							setState(4);
						}
						// RTS모드에서는 이동속도에 따른 공성벽 도달 시간이 존재하므로 
						// 공성벽을 부순 후 사라짐.
						// 또한 RTS 모드에서는 Creature도 랠리 기능을 하여 여러건 갱신 하므로 초기 위치로 고정.
						else
						{
							timer.setFrame(0);
							posNetInLane = timer.getFrame();

						}
					}
					else if (posInLane > 100 && posInLane < 120 && stage.lane[lane].side != PLAYER)
					{
						// Crossing 100–120 claims the lane for PLAYER and restarts or creates the
						// lane timer.
						stage.lane[lane].side = PLAYER;

						if (stage.lane[lane].timer != null)
						{
							stage.lane[lane].timer.reset();
						}
						else
						{
							stage.lane[lane].timer = new Timer(Stage.INTERVAL_POPSTONE_IN_CENTER);
						}
					}
				}
				else
				{
					//timer seconds*10/fps  -> progress in screen pixel
					if(DataInfo.getInstance.IsAiMode())
					{
						posInLane = timer.getFrame();
					}
					else
					{
						posInLane = posNetInLane;

						if(bNetInLane == true)
						{
							if(stage.IsRoomMaster() == true)
							{
								nNowFrame=timer.getFrame();

								if(IsChangeMove() == false && posNetInLane != nNowFrame)
								{
									SetChangeMove(true);
									MainApp.net.Talk3(4, MainApp.my.RID, ID, nNowFrame, 0, true);
								}
							}
						}
						else
						{
							posInLane = timer.getFrame();
						}
					}
							

					// The ENEMY side has no gameType check and always sieges at 210.
					if (posInLane > 210)
					{
						posInLane = 210;

						setState(4);
					}
					else if (posInLane > 100 && posInLane < 120 && stage.lane[lane].side != ENEMY)
					{
						stage.lane[lane].side = ENEMY;

						if (stage.lane[lane].timer != null)
						{
							stage.lane[lane].timer.reset();
						}
						else
						{
							stage.lane[lane].timer = new Timer(Stage.INTERVAL_POPSTONE_IN_CENTER);
						}
					}
				}
			}
			else
			{
				// A missing timer is recreated and paused while the AI is paused.
				timer=new Timer(MV);
				if(stage.ai.isPause)
				{
					timer.pause();
				}
			}
			if(HP>0)
				AP=maxAP;
		}
		else if(state==6)
		{

			// State 6 waits for a timer frame, returns to stand or walk, and with ability type 6
			// at castTime 0 deals the current AP to every opposite-side ground unit in the lane.
			if(timer!=null)
			{
				//조선시대 창병유닛이 전방유닛과의 일정한 거리유지 하며서 앞유닛이 체력이 0이 되서 처형은말살 당할때~~ 같이처리되는문제있음
				// 1프레임 지연되면서 공격 모션이 나오는화면이 캡쳐되는등~
				if(timer.getFrame()>0)
				{
					if(HP<=0)
					{
						setState(2);

					}
					else
					{
						if(type!=0)
						{
							setState(3);
						}
						else
						{
							setState(0);
						}

						if((ability!=null)&&(0==ability.castTime)&&(ability.type==6))
						{
							POS p;
							Creature target;
							for(int i=0;i<MOB_SIZE;i++)
							{
								target=stage.mobList.getMob(i);
								if(target!=null && target.lane==lane && target.flying <=0 &&(target.side!=side))
								{ 
									target.HP-=AP;

									p=stage.mobList.getPosInScreen(target);
									stage.es.add(100 , p.x-19 , p.y-20 , -AP , null					//add module - effect play.
									);			
									
									// setState(2) only sends a death in networked mode.
									if(target.HP <=0)
										target.setState(2);
								}
							}

						}
					}
					
					

				}
			}
			else
			{ 
				timer=new Timer(900);
				if(stage.ai.isPause)
				{
					timer.pause();
				}
			}
		}
		else if(state==4)
		{
			if(HP<=0)
			{
				setState(2);

			}
			else if(timer!=null)
			{
				// Each new frame marks the opposite wall HITTING again.
				if(timer.isNextFrame())
				{
					if(side==PLAYER)
					{
						if((stage.opponentState&0xf00)!=Stage.HITTING)
						{
							stage.opponentState=Stage.HITTING;
						}
						
					}
					else
					{
						if((stage.playerState&0xf00)!=Stage.HITTING)
						{
							stage.playerState=Stage.HITTING;
						}
						
					}
				}
				// The timer restarts on every frame above 0, giving one wall hit per siege
				// interval.
				if(timer.getFrame()>0)
				{
					timer.reset();

					// AI mode applies maxAP damage locally; CheckWall does the same with a given
					// amount.
					if(DataInfo.getInstance.IsAiMode())
					{
						if(side==PLAYER)
						{
							stage.enemyHP[0]-=maxAP;
						}
						else
						{
							stage.myHP[0]-=maxAP;
						}
						
						if(side==PLAYER)
						{
							if(stage.es!=null)
							{
								stage.es.add(100 , stage.enemyPos.x , stage.enemyPos.y , -maxAP , null					//add module - effect play.
								);			
							}
						}
						else
						{
							if(stage.es!=null)
							{
								stage.es.add(100 , stage.playerPos.x-23 , stage.playerPos.y , -maxAP , null					//add module - effect play.
								);
							}
						}
					
						if(ability!=null && ability.type==8)
						{
							maxAP--;
							if(maxAP<0)
								maxAP=0;
						}
					
						POS p=stage.mobList.getPosInScreen(this);


					}
					else
					{
						// In networked mode only the PLAYER side sends message 3 with maxAP, once,
						// guarded by bAttackWall; the ENEMY side does nothing here.
						if(side == PLAYER)
						{
							if(IsAttackWall() == false)
							{
								MainApp.net.Talk3(3, MainApp.my.RID, ID, maxAP,0, true);
								SetAttackWall(true);
							}
						}
					}
					
					 

				}

			}
			else
			{
				timer=new Timer(SIEGE_DELAY);
				if(stage.ai.isPause)
				{
					timer.pause();
				}
			}
		}

		if(state==2)
		{
			// Returns true only after the non-looping death animation has stopped.
			if(mmr.draw(x,y,-5)!=null)
			{
				if(!mmr.IsPlay())//if destroy_animation is over, return ture
				{
					return true;
				}

				return false;

			}
		}
		else if(state==5)
		{

			// Alpha follows the spawn timer, rising with each frame.
			mmr.setAlpha((timer.getFrame()+1));
			if(flying>0)
			{
				y-=20+Timer.getFrameLoop(0,4,180);
			}
			if(side==PLAYER)
			{
				mmr.setMotion(3);
			}	
			mmr.draw(x,y,-5);
			if(timer.getFrame()>200)
			{
				//plant
				if(type!=0)
				{
					setState(3);
					
				}
				else
				{
					setState(0);
				}
				mmr.setAlpha(0);
			}
		}
		else
		{
			if(flying>0)
			{
				// Flying units draw 20 pixels higher plus a bob of 0 to 4.
				y-=20+Timer.getFrameLoop(0,4,180);
			}
			mmr.draw(x,y,-5);
			if((ability!=null)&&(0==ability.castTime))
			{
				// Abilities at castTime 0 run on their own timer, created on the first frame: type
				// 4 produces stones, type 1 drains HP, type 6 enters state 6.
				if(ability.type==4)
				{
					
					if(ability.timer!=null)
					{
						
						if(ability.timer.isNextFrame())
						{
							
							//S_green
							{
								
							if(side==PLAYER)
							{
								// PLAYER side pops stone var2 at its lane position; ENEMY side
								// only raises the enemyStone counter.
								stage.popStone(ability.var2, lane ,posInLane,36);
							}
							else
							{
								stage.enemyStone[ability.var2]++;
							}
							}

							//var2 : 돌의 인덱스.
							//		모든 돌을 지원한다.
							
						}
					}
					else
					{
						// The stone interval is var1 shortened by INTERVAL_POPSTONE_LEVEL.
						ability.timer=new Timer(ability.var1-Stage.INTERVAL_POPSTONE_LEVEL);
					}
				}
				else if(ability.type==1)
				{
					if(ability.timer!=null)
					{
						if(ability.timer.isNextFrame())
						{
							// Type 1 takes var2 HP every var1 interval.
							HP-=ability.var2;
							if(HP<=0)
							{
								setState(2);
							}
						}
					}
					else
					{
						ability.timer=new Timer(ability.var1);
					}
				}
				else if(ability.type==6)
				{
					if(ability.timer!=null)
					{
						if(ability.timer.isNextFrame())
						{
							setState(6);
						}
					}
					else
					{
						ability.timer=new Timer(ability.var1);
					}
				}
				// Paused again each frame while the AI is paused.
				if(ability.timer!=null && stage.ai.isPause)
				{
					ability.timer.pause();
				}
			}

			if(buff!=null)
			{
				buff.draw(x,y-mmr.getHeight()+10,-6);
			}

			imgHP.setZ(-5.1f);
			imgHP.setColor(0xFFFF6666u);
			// The bar is clipped to the HP share: HP 50 of 200 gives 38*50/200 = 9 pixels.
			imgHP.setClipping(0,0,38*HP/maxHP,10);
			
			// Indices 31 to 38 draw the bar higher (34 and 36 highest), and 9 to 11 lower.
			if(index>=31 && index<39)
			{
				if(index == 34 || index == 36)
				{
					imgHP.draw(x-19,(int)(y-mmr.getHeight()-150));
				}
				else
				{
					imgHP.draw(x-19,(int)(y-mmr.getHeight()-130));
				}
			}
			else if(index>=9 && index<12)
			{
				imgHP.draw(x-19,(int)(y-mmr.getHeight()-60));
			}
			else
			{
				imgHP.draw(x-19,(int)(y-mmr.getHeight()-90));
			}
		
		}
		return false;
	}

	/// <summary>
	/// This class passes 3, 4 and 5 as the first Talk3 argument for wall hits, position updates and
	/// state changes.
	/// </summary>
	public enum MSG_TYPE
	{
		READY = 0,
		CARD_SHUFFLE = 1,
		SKILL_ACTIVE = 2,
		ATTCK_WALL = 3,
		CREATRUE_POS_MOVE = 4,
		CREATURE_CHANGE = 5,
		READY_GO = 6,
		HAND_CARD_TOUCH = 7,
		DECK_CARD = 8,
		FLOOR_ADD_CARD = 9,
		RESULT_POPUP = 10,
		RE_READY = 11,
		RE_GAME_REQUST = 12,
		FORMATION = 13,
		MOVEFOCUS = 14,
		NEXTFOCUS = 15,
		CLEARFOCUS = 16,
		LEFTTIME = 17,
		MOVE = 18,
		QUIT = 19,
		EXPIRED = 20,
		SKIP_TURN = 21,
	};
}
