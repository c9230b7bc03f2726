/// <summary>
/// One pooled effect slot: either a motion animation or, for number popups, an image plus two
/// number sprites, with a timer, position, target and value that EffectSet reads and updates each
/// frame. A type of -1 marks the slot free, and destroy releases the motion, image and numbers but
/// leaves type for the caller to reset.
/// </summary>
public class Effect {
    //여기 이펙트도 모션 사용. ㅋ
    public Motion mmr;
	
	public Timer timer;
	public Image2D img;
	public int posX;
	public int posY;
	
	public int type;
	public bool isSound;	//사운드를 플레이 했나 여부
	public int target;		//사용자 or 몹
	public int nvalue;		//값 
	public bool isCache;
	public bool isEndEffect;
	
	public NumberSprite[] number = new NumberSprite[2];

	public Effect() {
		timer = new Timer(90);
		type = -1;
	}
	
	public void InitNumber() {
		for( int i = 0; i < 2; ++i  ) {            
            number[i] = new NumberSprite(14+i , -1, 10, false);
        }
	}
	
	/// <summary>
	/// Accepts only 4 or 5, mapped to array slots 0 and 1; the sprite is created on first use with
	/// the same arguments InitNumber uses.
	/// </summary>
	public NumberSprite getNumber(int nIndex) {
		nIndex -= 4;
		if( number[nIndex] == null ) {
            number[nIndex] = new NumberSprite(14+nIndex , -1, 10, false);
        }
		return number[nIndex];
	}
	
	public void destroyNumber() {
		for( int i = 0; i < 2; ++i  ) {            
            if( number[i] != null ) {
                number[i].destroy();
                number[i] = null;
            }
        }
	}

	public void destroy (bool bQuitDestroy = false) {
		if( mmr != null ) {
            if(bQuitDestroy) {
                mmr.clearAll();
                mmr = null;
            }
            else {
                mmr.clear();
                mmr = null;
            }
        }
		if( img != null ) {
			img.destroy();
			img = null;
		}
		destroyNumber();
	}
	
	public void draw(float x, float y) {
        if( mmr != null ) {
			mmr.draw(x, y, -6.0f);
		}
	}
}
