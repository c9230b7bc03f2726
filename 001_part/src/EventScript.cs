/*
 * Steps through a scene script loaded under the name scene plus the index given to the
 * constructor, one command per entry. control reads each entry's command string, maps it to a code
 * with parseScript and consumes that command's arguments. It returns false while paused, while a
 * delay runs, or after a command that ends the step, and true only once every entry has been read.
 * draw shows the image and the one-shot motions in effList, and release frees them and closes the
 * script.
 */
using UnityEngine;

public class EventScript {
	public const int SCRT_DELAY 	= 1;
	public const int SCRT_EFFECT	= 5;
	public const int SCRT_TEXT 		= 6;
	public const int SCRT_RECT		= 7;
	public const int SCRT_FILL 		= 8;	
	public const int SCRT_STAGE 	= 9;
	public const int SCRT_SKILL 	= 10; 
	public const int SCRT_IMAGE		= 11;
	public const int SCRT_SLOT		= 12;
	public const int SCRT_ACHIEVE	= 13;
	public const int SCRT_SETSKILL	= 14;
	public const int SCRT_GO		= 15;
    public const int SCRT_IF_MOB = 1008;
	public const int SCRT_IF_SIZE = 1009;
		
	public CtrlWorldMap m_worldMap;
	public Timer delay;
	public bool isPause;
	public bool isCloseText; //스페이스바(결정키) 누를 때 true. 대화창 닫기.
	public Image2D img;
	public int fillColorAlpha;
	public int fillColor;
	public int scriptIdx;
	public RECT rt = new RECT();

	public Motion[] effList = new Motion[20];
	
	
	public LoadScript ls;
	
	public EventScript(CtrlWorldMap pWorldMap, int idx) {
		m_worldMap = pWorldMap;
		DataInfo.strScriptNameClear();
	    DataInfo.strLoadScript.Append("scene").Append(idx);
        ls = new LoadScript(DataInfo.strLoadScript.ToString());
		int i = 0;
		int j = 0;
		rt.x = -1;
		isCloseText = false;
	}

	
    /// <summary>
    /// Chooses by the first character, and for 'i' and 's' by the third and second characters; for
    /// example, a string starting with st gives SCRT_STAGE. Anything else gives -1, which control's
    /// switch ignores before moving to the next entry.
    /// </summary>
    public int parseScript(string str) {
        int c = -1;
		if( str[0] == 'd')
			c = SCRT_DELAY;
		else if( str[0] == 'e' )
			c = SCRT_EFFECT;
		else if( str[0] == 'a' )
			c = SCRT_ACHIEVE;
		else if( str[0] == 't' )
			c = SCRT_TEXT;
		else if( str[0] == 'r' )
			c = SCRT_RECT;
		else if( str[0] == 'f' )
			c = SCRT_FILL;
		else if( str[0] == 'g' )
			c = SCRT_GO;
		else if( str[0] == 'i' ) {
			if(str[2] == 's')
				c = SCRT_IF_SIZE;
			else
				c = SCRT_IMAGE;
		}
		else if( str[0] == 's') {
			if( str[1] == 't' )
				c = SCRT_STAGE;
			else if( str[1] == 'k' )
				c = SCRT_SKILL;
			else if( str[1] == 'l' )
				c = SCRT_SLOT;
			else if( str[1] == 'e' )
				c = SCRT_SETSKILL;
		}
	        return c;
    }
	
	public void point() {
		isPause = false;
	}
	
	public void closeDialog() {
	    isPause = false;
	    isCloseText = false;
	}
	
	/// <summary>
	/// Each motion in effList is drawn and, once it stops playing, destroyed and its slot emptied,
	/// so every entry plays once.
	/// </summary>
	public void draw() {
		if( fillColorAlpha > 0 ) {
		}
        if( rt.x >= 0 ) {
        }
		if( img != null ) {
			img.draw(4,0);
		}
		
		int si = 0;
		for( int i = 0; i < 20; i++ ) {
			if(effList[i] != null){
				effList[i].draw();
				if(effList[i].IsPlay() == false){
					effList[i].destroy();
					effList[i] = null;
				}
			}
		}
	}

	public void release() {
		if( img != null ) {
			img.destroy ();
			img = null;
		}
		for( int i = 0; i < 20; i++ ) {
				if(effList[i] != null){
					effList[i].destroy();
					effList[i] = null;
				}
			}
		if( ls != null ) {
            ls.close();
            ls = null;
        }
	}

	/// <summary>
	/// True when all 20 effList slots are empty.
	/// </summary>
	public bool IsNotEffect() {
		bool isnot = true;


		for( int i = 0; i < 20; i++ ) {
				if( effList[i] != null ) {
					isnot = false;
					break;
				}
		}
		
		return isnot;
	}
	/// <summary>
	/// A pending close request is handled before the pause test, so it unpauses in the same call.
	/// scriptIdx is incremented as each entry is fetched, so after a command returns false, the
	/// next call resumes at the entry after it.
	/// </summary>
	public bool control() {
	    if( isCloseText ) {
	        closeDialog();
	    }
	    
		if( isPause ) {

			return false;
		}
		
		if( delay != null ) {
			// When the delay timer reports its next frame, the timer is dropped and reading
			// continues in this same call.
			if( delay.isNextFrame() ) {
				delay = null;
			}
			else {
				return false;
			}
		}

		while( scriptIdx < ls.length ) {
            ls.goOffset( scriptIdx++ );
            if(scriptIdx > ls.length) {
                continue;
            }
			int c = parseScript( ls.getVString() );

			switch( c ) {
                // The first argument is read and discarded; the second becomes the next entry
                // index, so the loop continues from there.
                case SCRT_GO:
                {
                    ls.getByte1();
                    scriptIdx = ls.getByte2();
                }break;
				case SCRT_DELAY:
                {
                    ls.getByte1();
                    if(delay != null) {
                        delay.setDelay( ls.getByte2() );
                        delay.reset();
                    }
                    else {
                        delay = new Timer( ls.getByte2() );
                    }
					return false;
                }
				case SCRT_IMAGE:
					
					return false;
				case SCRT_RECT:
				break;
				case SCRT_TEXT:
					return false;
				case SCRT_FILL:
                    // Packs three masked reads into bits 0-7, 8-15 and 16-23 and a fourth into the
                    // alpha. For example, reads 0x10, 0x20, 0x30, 0xff give fillColor 0x302010 and
                    // alpha 255.
                    fillColor = 0xff & ls.getByte1();
                    fillColor += ( 0xff & ls.getByte2() ) << 8;
                    fillColor += ( 0xff & ls.getByte1() ) << 16;
                    fillColorAlpha = 0xff & ls.getByte1();
				break;
                case SCRT_SKILL:
                {
                    int idx = ls.getByte1();

                    return false;
                }
                case SCRT_SETSKILL:
                {
                    int idx = ls.getByte1();
                    int setIdx = ls.getByte2();
                    return false;
                }
                case SCRT_IF_SIZE:
                {
                    int la = ls.getByte1();
                    int jump = ls.getByte2();
                    int size = ls.getByte1();
                    
                    // Jumps to the second value read only when the first is 4 and GameManager.ASH
                    // is at least 400; otherwise reading continues in order.
                    if(la == 4 && GameManager.ASH >= 400) {
                        scriptIdx = jump;
                    }
                } break;
                case SCRT_SLOT:
                {

                } break;
                case SCRT_STAGE:
                {
                    // Passes the stage index to the world map, then reading continues.
                    int idx = ls.getByte1();
	                m_worldMap.addPopPiece(idx);
				}break;
                case SCRT_ACHIEVE:
                {

                } break;
			}

		}
		
        return true;
	}
}
