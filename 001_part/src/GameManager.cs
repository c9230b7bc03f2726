/*
 * Base behaviour for scenes. It sets up a virtual screen whose height is twice the camera's
 * orthographic size, does one-time static setup of the atlas, 2D graphics and sound, and turns
 * mouse input into press, drag and release calls in virtual coordinates. Subclasses override the
 * empty on* hooks, which Unity's Start, Update and OnGUI forward to.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public static int cx;
	public static int cy;
	public static int ASW;				//仮想画面の幅
	public static int ASH;				//仮想画面の高さ

	public static int hW;				//中央基準
	public static int hH;				//中央基準
	
	public static float xScale = 1;		//X倍率
	public static float yScale = 1;		//Y倍率

	public	static int	nTextAreaXpos;		//テキスト表示領域内のXpos
	public	static	int	nTextAreaYpos;		//テキスト表示領域内のYpos

	private bool		bPrepare;			//初期化中…

	public static Random r = new Random();
	
	private bool bPressedMouse;

	void Start () {

		// With this size, onStart gets ASH = 600 and, at the 480/281.25 aspect, ASW = 1024, so cx
		// = 512 and cy = 300.
		Camera.mainCamera.orthographicSize = 300;

				
		//必要なら初期化
		if(Image2D.staticAtlas == null)
		{
			//単一AtlasのインスタンスをImage2Dに設定
			Image2D.staticAtlas = new exAtlas();
			Image2D.nCurrentAtlasIndex = -1;		//Dummy
			Graphics2D.init();
			if (Ctrl.theSoundMgr == null)
			{
				Ctrl.theSoundMgr = new SoundManager();
			}
		}
		onStart();
	}

	void Awake () {
		onAwake();
	}

	//毎フレーム呼ばれる
	virtual public void Update () {

		//ブラウザで動作させる
		if(Input.GetMouseButtonDown(0)){
			if(!bPressedMouse){
				bPressedMouse = true;
				
				// Pixels map to virtual units with y flipped to run top-down: in a 512×300 window,
				// a click at (256, 75) gives (512, 450).
				onPressed(
					(int)(((float)ASW * Input.mousePosition.x) / Screen.width)
					,(int)(ASH  - (((float)ASH * Input.mousePosition.y) / Screen.height))
			    	);
			}
			// The coroutine calls onDragged each frame while the button stays down, including the
			// press frame.
			StartCoroutine("OnMouseCoroutine");
		}else if(Input.GetMouseButtonUp(0)){
			
			onReleased(
				(int)(((float)ASW * Input.mousePosition.x) / Screen.width)
				,(int)(ASH  - (((float)ASH * Input.mousePosition.y) / Screen.height))
		    	);
			
			bPressedMouse = false;
		}
		onDraw();
	}
	
	private IEnumerator OnMouseCoroutine()
	{
		while (Input.GetMouseButton(0))
		{
			onDragged(
				(int)(((float)ASW * Input.mousePosition.x) / Screen.width)
				,(int)(ASH  - (((float)ASH * Input.mousePosition.y) / Screen.height))
		    );
			yield return null;
		}
	}
	
	void OnGUI () {
		onGUI();
	}

	virtual public void onAwake()
	{
	}
	
	virtual public void onStart()
	{
		// Runs once per instance; the static sizes it sets are then shared by CustomObject's
		// coordinate conversion.
		if(!bPrepare){
			Camera.mainCamera.aspect = (float)480/(float)281.25f;
			//縦の出力を基準の高さにします
			ASH = (int)Camera.mainCamera.orthographicSize * 2;
			//縦に合わせた横幅に出力
			ASW = (int)(ASH * Camera.mainCamera.aspect );
	
			//cx/cyの基準を設定します
			cx = ASW/2;
			cy = ASH/2;
			hW = cx;
			hH = cy;
			
			xScale = (float)Screen.width / ASW;
			yScale = (float)Screen.height / ASH;
	
			bPrepare = true;
		}
	}

	public bool isPrepared()
	{
		return bPrepare;
	}

	virtual public void onGUI()
	{
	}
	
	virtual public void onDraw()
	{
	}
	
	virtual public bool onPressed(int px,int py)
	{
		return false;
	}
	
	virtual public bool onDragged(int px,int py)
	{
		return false;
	}
	
	virtual public bool onReleased(int px,int py)
	{
		return false;
	}
}
