/// <summary>
/// Runs the enemy script for one stage. The constructor opens the stage's script through
/// LoadScript. Each call to control() then reads commands from scriptIdx, maps each command word to
/// a code with parseScript, and either goes on to the next command or ends the call. Loop and go
/// bookkeeping lives in the parallel arrays loopCnt, loopFrom and loopTo: checkLoopIdx reads them
/// before each command and setLoopCtrl packs them. A pending delay, a goal or isPause can hold the
/// script back, and point() clears a pause made by an image command. castSkill picks a lane and
/// position and fires a skill slot for the ENEMY side.
/// </summary>
public class AI
{
	/// <summary>
	/// Number of loop/go slots; loopCnt, loopFrom, loopTo and skill are each sized 10 to match.
	/// </summary>
	public const int MAXCONTROLLER=10;
	public const int SCRT_MANAGET=0;
	public const int SCRT_DELAY=1;
	public const int SCRT_CAST=2;
	public const int SCRT_GO=3;
	public const int SCRT_LOOP=4;
	public const int SCRT_EFFECT=5;
	public const int SCRT_TEXT=6;
	public const int SCRT_RECT=7;
	public const int SCRT_MANAPOP=8;
	public const int SCRT_RAND=9;
	public const int SCRT_RETURN=10;
	public const int SCRT_CLEAR=11;
	public const int SCRT_EXSKILL=12;
	public const int SCRT_SETGOAL=13;
	public const int SCRT_MANASET=14;
	public const int SCRT_LOCK=15;
	public const int SCRT_IMAGE=16;
	/// <summary>
	/// Conditional codes start at 1008, above the action codes 0 to 16, so the two ranges never
	/// collide in parseScript's result.
	/// </summary>
	public const int SCRT_IF_MOB=1008;
	public const int SCRT_IF_HP=1009;
	public const int SCRT_IF_ZONE=1010;
	public const int SCRT_IF_MANA=1011;
	public const int SCRT_IF_SIZE=1012;
	public const int SCRT_IF_GOAL=1013;
	public const int SCRT_IF_WAVE=1014;
	public Stage stage;
	public int skillNum;
	/// <summary>
	/// Skill slots indexed by the script's skill number; the exskill command fills only slots below
	/// skillNum.
	/// </summary>
	public Skill[] skill=new Skill[10 ];
	/// <summary>
	/// Enemy stone counts in four slots; managet adds to them and castSkill spends them in AI mode.
	/// </summary>
	public int[] stone=new int[4 ];
	public int scriptIdx;
	/// <summary>
	/// A positive value is the repeats left for a loop from loopTo back to loopFrom, -1 marks a go
	/// slot waiting for a return, and 0 marks a free slot.
	/// </summary>
	public int[] loopCnt=new int[10 ];
	public int[] loopFrom=new int[10 ];
	public int[] loopTo=new int[10 ];
	/// <summary>
	/// While non-null, control() does no script work until the timer reports its next frame.
	/// </summary>
	public Timer delay;
	public LoadScript ls;
	public bool isPause;
	public bool isGetScript;
	public int returnIdx;
	/// <summary>
	/// Offset to jump to once the stage goal is met; 0 means no goal is pending.
	/// </summary>
	public int goalIndex;
	public AI()
	{
	}
	public AI(Stage b, int idx)
	{
		// Which script file is used depends on the stage index and the b.m_bSingle flag.
		string sfilename=Stage.getStageScript(idx, b.m_bSingle);
		stage=b;
		ls=new LoadScript(sfilename);
		scriptIdx=0;
		goalIndex=0;
		isGetScript=true;
		// All slots start free, so the first loop or go command takes slot 0.
		for (int i=0; i<MAXCONTROLLER; i++)
		{
			loopCnt[i]=0;
		}
	}
	public void destroy()
	{
		for (int i=0; i<MAXCONTROLLER; i++)
		{
			// Only slots holding a skill with an mmr are destroyed; other slots are skipped.
			if (skill[i]!=null&&skill[i].mmr!=null)
			{
				skill[i].destroy();
				skill[i].mmr=null;
			}
		}
		delay=null;
		if (ls!=null)
		{
			ls.close();
			ls=null;
		}
		stone=null;
		loopCnt=null;
		loopFrom=null;
		loopTo=null;
	}
	/// <summary>
	/// Tests only a few fixed character positions, not the whole word, so the word must be long
	/// enough for each index it reaches. Words that match no branch give -1. Example: 'r' then 'a'
	/// gives SCRT_RAND (9).
	/// </summary>
	public int parseScript(string str)
	{
		int num1=-1;
		if (str[0]=='m')
		{
			if (str[4]=='g')
			{
				num1=SCRT_MANAGET;
			}
			else if (str[4]=='p')
			{
				num1=SCRT_MANAPOP;
			}
			else if (str[4]=='s')
			{
				num1=SCRT_MANASET;
			}
		}
		else if (str[0]=='d')
		{
			num1=SCRT_DELAY;
		}
		else if (str[0]=='c')
		{
			// A word with 'h' second leaves the result at -1.
			if (str[1]=='h')
			{
			}
			else if (str[1]=='a')
			{
				num1=SCRT_CAST;
			}
			else
			{
				num1=SCRT_CLEAR;
			}
		}
		else if (str[0]=='g')
		{
			num1=SCRT_GO;
		}
		else if (str[0]=='l')
		{
			if (str[2]=='o')
			{
				num1=SCRT_LOOP;
			}
			else
			{
				num1=SCRT_LOCK;
			}
		}
		else if (str[0]=='e')
		{
			if (str[1]=='n')
			{
				num1=SCRT_RETURN;
			}
			else if (str[1]=='x')
			{
				num1=SCRT_EXSKILL;
			}
			else
			{
				num1=SCRT_EFFECT;
			}
		}
		else if (str[0]=='t')
		{
			num1=SCRT_TEXT;
		}
		else if (str[0]=='r')
		{
			if (str[1]=='e')
			{
				num1=SCRT_RECT;
			}
			else if (str[1]=='a')
			{
				num1=SCRT_RAND;
			}
		}
		else if (str[0]=='s')
		{
			num1=SCRT_SETGOAL;
		}
		else if (str[0]=='i')
		{
			// Order matters here: the third character is tested for 'h' and 'z' before the second
			// is tested for 'm', so an image word must not have 'h' or 'z' third.
			if (str[2]=='h')
			{
				num1=SCRT_IF_HP;
			}
			else if (str[2]=='z')
			{
				num1=SCRT_IF_ZONE;
			}
			else if (str[1]=='m')
			{
				num1=SCRT_IMAGE;
			}
			else if (str[2]=='g')
			{
				num1=SCRT_IF_GOAL;
			}
			else if (str[2]=='w')
			{
				num1=SCRT_IF_WAVE;
			}
			else if (str[2]=='m')
			{
				if (str[3]=='a')
				{
					num1=SCRT_IF_MANA;
				}
				else
				{
					num1=SCRT_IF_MOB;
				}
			}
			else if (str[2]=='s')
			{
				num1=SCRT_IF_SIZE;
			}
		}
		else
		{
			num1=-1;
		}
		return num1;
	}
	/// <summary>
	/// Packs active slots ahead of free ones. For each free slot it finds the next active slot and
	/// swaps counter, start and target with XOR swaps. It returns once a free slot has no active
	/// slot after it. Example: counts [0, 3, 0, ...] become [3, 0, 0, ...], with loopFrom and
	/// loopTo moved along.
	/// </summary>
	public void setLoopCtrl()
	{
		for (int i=0; i<MAXCONTROLLER; i++)
		{
			if (loopCnt[i]==0)
			{
				for (int j=i+1; j<MAXCONTROLLER; j++)
				{
					if (loopCnt[j]!=0)
					{
						if (loopCnt[j]!=loopCnt[i])
						{
							loopCnt[i]^=loopCnt[j];
							loopCnt[j]^=loopCnt[i];
							loopCnt[i]^=loopCnt[j];
						}
						if (loopFrom[j]!=loopFrom[i])
						{
							loopFrom[i]^=loopFrom[j];
							loopFrom[j]^=loopFrom[i];
							loopFrom[i]^=loopFrom[j];
						}
						if (loopTo[j]!=loopTo[i])
						{
							loopTo[i]^=loopTo[j];
							loopTo[j]^=loopTo[i];
							loopTo[i]^=loopTo[j];
						}
						break;
					}
					else
					{
						if (j==(MAXCONTROLLER-1))
						{
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Gives the next offset to read. Slots are scanned last to first, and since slots are packed,
	/// the most recently filled one is checked first. The first slot whose target equals idx and
	/// whose count is positive sends control to its start and uses up one repeat. Otherwise idx
	/// advances by one. Example: a loop at offset 5 with count 3 and target 8 stores start 6 and
	/// count 2, so offsets 6 to 8 run three times, then 9 follows.
	/// </summary>
	public int checkLoopIdx(int idx)
	{
		int num=0;
		for (int i=0; i<MAXCONTROLLER; i++)
		{
			num=(MAXCONTROLLER-1)-i;
			if (idx==loopTo[num]&&loopCnt[num]>0)
			{
				idx=loopFrom[num];
				loopCnt[num]--;
				// A spent loop frees its slot, so the slots are packed again.
				if (loopCnt[num]==0)
				{
					setLoopCtrl();
				}
				return idx;
			}
		}
		idx++;
		return idx;
	}
	/// <summary>
	/// True only when no lane has a structure at any of the positions 10, 30 and 50; the first
	/// structure found gives false.
	/// </summary>
	public bool checkWall(Stage stage)
	{
		for (int i=0; i<stage.laneNum; i++)
		{
			for (int j=0; j<3; j++)
			{
				if (stage.getIsStructure(i, j*20+10, true))
				{
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Returns true only when a text or image command has just paused the script or it is already
	/// paused. A pending goal is tested first, by gameType: type 1 waits for no ENEMY mobs, type 2
	/// waits for a stone target, and type 3 waits for checkWall plus more than 100 play frames.
	/// When the goal is met, the script jumps to goalIndex, adds a wave (capped at 999) and drops
	/// any delay. Script commands are still read afterward, whether or not the goal was met.
	/// </summary>
	public bool control()
	{
		if (isPause)
		{
			return true;
		}
		if (goalIndex>0)
		{
			if (stage.gameType==1)
			{
				if (stage.mobList.getMobNum(Creature.ENEMY)==0)
				{
					scriptIdx=goalIndex;
					stage.waveCounter++;
					if (stage.waveCounter>999)
					{
						stage.waveCounter=999;
					}
					goalIndex=0;
					if (delay!=null)
					{
						delay=null;
					}
				}
			}
			else if (stage.gameType==2)
			{
				// goalVar packs a stone index above bit 16 and a target count in the low byte:
				// index 2 with target 30 is stored as (2<<16)+30 and met when playerStone[2] >=
				// 30. Meeting it zeroes all four player stones.
				if (stage.playerStone[stage.goalVar>>SCRT_IMAGE]>=(stage.goalVar&255))
				{
					for (int i=0; i<4; i++)
					{
						stage.playerStone[i]=0;
					}
					scriptIdx=goalIndex;
					stage.waveCounter++;
					if (stage.waveCounter>999)
					{
						stage.waveCounter=999;
					}
					goalIndex=0;
					if (delay!=null)
					{
						delay=null;
					}
				}
			}
			else if (stage.gameType==3)
			{
				if (this.checkWall(stage)&&stage.playTimeTimer.getFrame()>100)
				{
					scriptIdx=goalIndex;
					goalIndex=0;
					stage.waveCounter++;
					if (stage.waveCounter>999)
					{
						stage.waveCounter=999;
					}
					if (delay!=null)
					{
						delay=null;
					}
				}
			}
		}
		if (delay!=null)
		{
			if (delay.isNextFrame())
			{
				delay=null;
			}
			else
			{
				return false;
			}
		}
		while (true)
		{
			// The script seeks first and then advances scriptIdx, so a command sees the next
			// command's offset in scriptIdx, and any jump it sets replaces that offset.
			ls.goOffset(scriptIdx);
			scriptIdx=checkLoopIdx(scriptIdx);
			// Cases use the numeric SCRT_ values. An unmatched word (-1) reaches the break below
			// and ends the call. Commands that continue run the next command within this same
			// call.
			switch (parseScript(ls.getVString()))
			{
			// setgoal stores the packed goal only when gameType is 2.
			case 13:
				if (stage.gameType==2)
				{
					int num=ls.getByte1();
					int num2=ls.getByte2();
					stage.goalVar=(num<<SCRT_IMAGE)+num2;
				}
				continue;
			case 15:
			{
				int num3=ls.getByte1();
				if (num3==1)
				{
					stage.isLock=true;
				}
				else
				{
					stage.isLock=false;
				}
				continue;
			}
			case 12:
			{
				// All mobs are cleared through destroyAllMob(0) before the slot is replaced.
				stage.mobList.destroyAllMob(0);
				int num=ls.getByte1();
				int num2=ls.getByte2();
				if (num<skillNum)
				{
					skill[num]=new Skill(num2, 1, false, 0, 0, false);
					skill[num].setMMR();
				}
				continue;
			}
			case 8:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				// The third byte is scaled by 20, so 3 becomes 60.
				num3=num3*20;
				stage.popStone(num, num4, num3, 0);
				return false;
			}
			case 0:
			{
				// Each of the four amounts is added to an enemy stone slot, with the second one
				// read through getByte2. Any slot that drops below 0 is set to 120: a stone of 5
				// with an amount of -10 becomes 120.
				for (int i=0; i<4; i++)
				{
					int num5;
					if (i==1)
					{
						num5=ls.getByte2();
					}
					else
					{
						num5=ls.getByte1();
					}
					stone[i]+=num5;
					if (stone[i]<0)
					{
						stone[i]=120;
					}
				}
				return false;
			}
			case 14:
			{
				// Same rule as managet, applied to the player's stones.
				for (int i=0; i<4; i++)
				{
					int num5;
					if (i==1)
					{
						num5=ls.getByte2();
					}
					else
					{
						num5=ls.getByte1();
					}
					stage.playerStone[i]+=num5;
					if (stage.playerStone[i]<0)
					{
						stage.playerStone[i]=120;
					}
				}
				return false;
			}
			case 16:
			{
				// Once the tutorial count passes 4, image commands end the call without reading
				// their data.
				if (DataInfo.getInstance.getTutorialCount()>4)
				{
					return false;
				}
				if (CtrlNetworkGame.img!=null)
				{
					CtrlNetworkGame.img.destroy();
					CtrlNetworkGame.img=null;
				}
				if (CtrlSingleGame.img!=null)
				{
					CtrlSingleGame.img.destroy();
					CtrlSingleGame.img=null;
				}

				// A non-negative first byte reads three more bytes and a string. The string minus
				// its last character names the image, and the digit at its second character
				// decides the outcome. A 0 unpauses. Any other digit shows the image on
				// CtrlSingleGame when nGameState is 20, otherwise on CtrlNetworkGame, then counts
				// a tutorial step and pauses.
				int num6=ls.getByte1();
				if (num6>=0)
				{
					int num4=ls.getByte2();
					int num7=ls.getByte1();
					int num8=ls.getByte1();
					string text=ls.getVString();
					string text2=text.Substring(0,text.Length - 1);
					int num9=int.Parse(text.Substring(1,1));
					if (num9==0)
					{
						isPause=false;
						return false;
					}
					if (MainApp.getInstance.nGameState==20)
					{
						CtrlSingleGame.img=new Image2D(33,text2,true);
					}
					else
					{
						CtrlNetworkGame.img=new Image2D(33,text2,true);
					}
					DataInfo.getInstance.IncrementTutorialCount();
					isPause=true;
					return true;
				}
				continue;
			}
			case 1012:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				if (num==4)
				{
					if (GameManager.ASH>=400)
					{
						scriptIdx=num4;
					}
				}
				continue;
			}
			case 1014:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				// Jumps to the second byte's offset once waveCounter reaches the first byte.
				if (stage.waveCounter>=num)
				{
					scriptIdx=num4;
				}
				continue;
			}
			// The sign of n picks the test. With n >= 0, it jumps when mobs of the third byte's
			// kind number at least n; with a negative n, it jumps when they number at most -n (-2
			// jumps with 2 or fewer). This command and the conditionals below all end the call.
			case 1008:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				if ((num>=0&&stage.mobList.getMobNum(num3)>=num)||(num<0&&stage.mobList.getMobNum(num3)<=-num))
				{
					scriptIdx=num4;
					return false;
				}
				return false;
			}
			case 1010:
			{
				int num10=0;
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				// Counts the lanes whose side equals the third byte, then applies the same sign
				// rule as ifmob.
				for (int i=0; i<stage.laneNum; i++)
				{
					if (num3==stage.lane[i].side)
					{
						num10++;
					}
				}
				if ((num>=0&&num10>=num)||(num<0&&num10<=-num))
				{
					scriptIdx=num4;
					return false;
				}
				return false;
			}
			case 1013:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				// Only stores the offset; the goal test at the top of later calls makes the jump.
				goalIndex=num4;
				return false;
			}
			case 1009:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				// A positive n jumps when enemyHP[0] is at most n, and a negative n compares
				// enemyHP[0] minus enemyHP[1]; zero never jumps.
				if ((num>0&&stage.enemyHP[0]<=num)||(num<0&&stage.enemyHP[0]-stage.enemyHP[1]<=num))
				{
					scriptIdx=num4;
					return false;
				}
				return false;
			}
			case 1011:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				int num10=ls.getByte1();
				// The fourth byte selects player stones, and any other value selects enemy stones.
				// The first byte indexes the stone. A positive third byte jumps when the stone is
				// at least that value, and a negative one when it is at most that value.
				if (num10==Creature.PLAYER)
				{
					if ((num3>0&&stage.playerStone[num]>=num3)||(num3<0&&stage.playerStone[num]<=num3))
					{
						scriptIdx=num4;
					}
					return false;
				}
				if ((num3>0&&stage.enemyStone[num]>=num3)||(num3<0&&stage.enemyStone[num]<=num3))
				{
					scriptIdx=num4;
				}
				return false;
			}
			case 7:
			{
				// Values are stored at half scale and doubled. A negative y counts up from
				// GameManager.ASH, and a non-negative y is scaled from a 640 base. With ASH 960, a
				// stored 100 gives 200*960/640 = 300, and -50 gives 860.
				int x=(ls.getByte1()&255)*2;
				int num11=ls.getByte2()*2;
				if (num11<0)
				{
					num11=GameManager.ASH+num11;
				}
				else
				{
					num11=num11*GameManager.ASH/640;
				}
				int w=(ls.getByte1()&255)*2;
				int h=(ls.getByte1()&255)*2;
				if (num11<0)
				{
					num11=GameManager.ASH+num11;
				}
				stage.rt.x=x;
				stage.rt.y=num11;
				stage.rt.w=w;
				stage.rt.h=h;
				return false;
			}
			case 9:
			{
				int num=255&ls.getByte1();
				int num4=ls.getByte2();
				// The first byte, masked to 0..255, acts as a percentage and jumps when it is at
				// least the MathEx.rand roll.
				if (num>=MathEx.rand(0,100))
				{
					scriptIdx=num4;
					return false;
				}
				return false;
			}
			case 1:
			{
				ls.getByte1( );
				if (delay!=null)
				{
					delay=null;
				}
				// The second byte sets the length. Ending the call lets the delay check at the top
				// hold back later calls.
				delay=new Timer(ls.getByte2());
				return false;
			}
			case 2:
			{
				int num=ls.getByte1();
				int num4=ls.getByte2();
				int num3=ls.getByte1();
				castSkill(num, num4, num3);
				return false;
			}
			case 3:
			{
				ls.getByte1( );
				int num4=ls.getByte2();
				// Acts like a call. It stores the return offset in the first free slot, or reuses
				// a go slot with that same offset, marks the slot -1 and jumps.
				for (int i=0; i<MAXCONTROLLER; i++)
				{
					if (loopCnt[i]==0||(loopCnt[i]==-1&&loopFrom[i]==scriptIdx))
					{
						loopCnt[i]=-1;
						loopFrom[i]=scriptIdx;
						scriptIdx=num4;
						num4=-1;
						break;
					}
				}
				// No slot was free: every slot is reset and slot 0 takes the go.
				if (num4>=0)
				{
					for (int i=0; i<MAXCONTROLLER; i++)
					{
						loopCnt[i]=0;
					}
					loopCnt[0]=-1;
					loopFrom[0]=scriptIdx;
					scriptIdx=num4;
				}
				continue;
			}
			case 10:
			{
				int num;
				// Resumes at the most recently filled go slot, frees that slot and packs the
				// slots; with no go pending, the script restarts at offset 0.
				scriptIdx=0;
				for (int i=0; i<MAXCONTROLLER; i++)
				{
					num=(MAXCONTROLLER-1)-i;
					if (loopCnt[num]==-1)
					{
						loopCnt[num]=0;
						scriptIdx=loopFrom[num];
						setLoopCtrl();
						break;
					}
				}
				continue;
			}
			case 5:
			{
				int num12=ls.getByte1();
				stage.es.add(num12,-1,-1,-1,null);
				if (num12==10)
				{
					// Effect 10 also plays sound index SCRT_EXSKILL (12).
					Ctrl.theSoundMgr.play(SCRT_EXSKILL);
				}
				return false;
			}
			case 11:
			{
				stage.enemyHP[0]=0;
				return false;
			}
			case 6:
			{
				int time=ls.getByte1();
				int num6=ls.getByte2();
				int num3=ls.getByte1();
				ls.getByte1( );
				string text3=ls.getVString();
				// The dialog uses three bytes and a string, with the fourth byte skipped. point()
				// unpauses only when an image exists.
				stage.setDialog(num6,num3,text3,time);
				isPause=true;
				return true;
			}
			case 4:
			{
				int num4=ls.getByte1();
				int num13=ls.getByte2();
				// The count is stored one less than the first byte because the body has already
				// run once when the target is first reached.
				for (int i=0; i<MAXCONTROLLER; i++)
				{
					if (loopCnt[i]==0)
					{
						loopCnt[i]=num4-1;
						loopTo[i]=num13;
						num4=-1;
						loopFrom[i]=scriptIdx;
						break;
					}
				}
				// No slot was free: every slot is reset and slot 0 takes the loop.
				if (num4>=0)
				{
					for (int i=0; i<MAXCONTROLLER; i++)
					{
						loopCnt[i]=0;
					}
					loopCnt[0]=num4-1;
					loopTo[0]=num13;
					loopFrom[0]=scriptIdx;
				}
				continue;
			}
			}
			break;
		}
		return false;
	}
	/// <summary>
	/// Lane of the PLAYER mob with the smallest posInLane, or -1 if there is none; on ties the
	/// lower mob index wins because only a strictly smaller value replaces the best.
	/// </summary>
	public int checkFistMobLane()
	{
		int result=-1;
		int num=65535;

		int num2=0;
		while (num2<Creature.MOB_SIZE)
		{
			Creature creature=stage.mobList.getMob(num2);
			if (creature!=null&&creature.side==Creature.PLAYER&&creature.posInLane<num)
			{
				result=creature.lane;
				num=creature.posInLane;
			}
			num2++;
		}
		return result;
	}
	/// <summary>
	/// Marks each lane that holds a PLAYER mob, then scans cyclically from a random start for an
	/// unmarked lane. With 4 lanes and start 2, it tries 2, 3, 0, 1 and returns -1 if all are
	/// taken.
	/// </summary>
	public int checkEmptyLane()
	{
		bool[] array=new bool[stage.laneNum ];
		for (int i=0; i<stage.laneNum; i++)
		{
			array[i]=true;
		}
		for (int i=0; i<Creature.MOB_SIZE; i++)
		{
			var creature=stage.mobList.getMob(i);
			if (creature!=null&&creature.side==Creature.PLAYER)
			{
				array[(int)creature.lane]=false;
			}
		}
		int num=MathEx.rand(0,stage.laneNum - 1);
		for (int i=0; i<stage.laneNum; i++)
		{
			if (array[(i+num)%stage.laneNum])
			{
				return (i+num)%stage.laneNum;
			}
		}
		return -1;
	}
	public bool castSkill(int idx)
	{
		return castSkill(idx,-1,-1);
	}
	public bool castSkill(int idx, int lane)
	{
		return castSkill(idx,lane,-1);
	}
	/// <summary>
	/// Lane -1 picks a random lane. Lane -2 prefers the front PLAYER mob's lane, then an empty
	/// lane, then a random one. Lane -3 tries the empty lane before the front mob. A pos of 255
	/// means none and becomes 30.
	/// </summary>
	public bool castSkill(int idx, int lane, int pos)
	{
		bool result;
		if (pos==255)
		{
			pos=-1;
		}
		if (lane==-1)
		{
			lane=MathEx.rand(0,stage.laneNum);
		}
		else if (lane==-2)
		{
			lane=this.checkFistMobLane();
			if (lane<0)
			{
				lane=this.checkEmptyLane();
				if (lane<0)
				{
					lane=MathEx.rand(0,stage.laneNum);
				}
			}
		}
		else if (lane==-3)
		{
			lane=this.checkEmptyLane();
			if (lane<0)
			{
				lane=this.checkFistMobLane();
				if (lane<0)
				{
					lane=MathEx.rand(0,stage.laneNum);
				}
			}
		}
		if (pos<0)
		{
			pos=30;
		}
		else if (!DataInfo.getInstance.IsAiMode())
		{
			if (skill[idx]!=null&&skill[idx].type==1)
			{
				pos-=120;
				if (pos>90)
				{
					pos=10;
				}
				else
				{
					pos/=20;
					pos=pos*20+10;
					if (pos==10)
					{
						pos=90;
					}
					else if (pos==30)
					{
						pos=70;
					}
					else if (pos==70)
					{
						pos=30;
					}
					else if (pos==90)
					{
						pos=10;
					}
				}
			}
			else
			{
				pos=30;
			}
		}
		else
		{
			// In AI mode pos is a slot number, so 2 becomes 50.
			pos=pos*20+10;
		}
		if (DataInfo.getInstance.IsAiMode())
		{
			// Enemy stones must cover the cost and are spent only on a successful cast; outside AI
			// mode stones are not checked, and skill[idx] must be non-null.
			if (skill[idx]!=null&&skill[idx].available(stone))
			{
				if (skill[idx].timer!=null)
				{
					skill[idx].timer=null;
				}
				if (skill[idx].castSkill(stage, Creature.ENEMY, lane, pos, 0))
				{
					skill[idx].spendStone(stone);
					result=true;
					return result;
				}
			}
		}
		else
		{
			if (skill[idx].timer!=null)
			{
				skill[idx].timer=null;
			}
			if (skill[idx].castSkill(stage, Creature.ENEMY, lane, pos, 0))
			{
				result=true;
				return result;
			}
		}
		result=false;
		return result;
	}
	/// <summary>
	/// Ends an image pause by destroying whichever image exists (network first) and resuming the
	/// stage; it does nothing when not paused or when no image is shown.
	/// </summary>
	public void point()
	{
		if (isPause)
		{
			if (CtrlNetworkGame.img!=null)
			{
				isPause=false;
				CtrlNetworkGame.img.destroy();
				CtrlNetworkGame.img=null;
				stage.resume();
			}
			else if (CtrlSingleGame.img!=null)
			{
				isPause=false;
				CtrlSingleGame.img.destroy();
				CtrlSingleGame.img=null;
				stage.resume();
			}
		}
	}
}
