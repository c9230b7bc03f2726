using UnityEngine;

using System.Text;

/// <summary>
/// Wraps one GameObject created from a Resources prefab and caches its local position, rotation and
/// scale. Every member except setObject assumes obj is already set.
/// </summary>
public class CustomObject
{
	//ゲームオブジェクト
	public GameObject	obj;

	/// <summary>
	/// Holds the z before the last setZ that changed it; setZ_prev restores this value.
	/// </summary>
	protected float pre_pos_z = 0;

	// 座標
	protected Vector3	position	= new Vector3();
	// 拡縮
	protected Vector3	scale		= new Vector3();
	// 元のサイズ
	protected Vector3	orgScale	= new Vector3();
	// 角度
	protected Quaternion rotate		= new Quaternion();



	// 名前文字列操作用バッファ
	protected static StringBuilder strNameBuilder = new StringBuilder(string.Empty);
	

	/// <summary>
	/// 文字列操作用バッファの操作を初期化する
	/// </summary>
	protected static void strNameClear()
	{
		// The buffer is static and shared by every subclass, so any text built in it must be
		// turned into a string before the next clear.
		int cnt = CustomObject.strNameBuilder.Length;
		CustomObject.strNameBuilder.Remove(0, cnt);
	}

	//オブジェクト削除
	public virtual void destroy(){
		// Deactivates first because Destroy only takes effect at the end of the frame.
		obj.SetActive(false);
		GameObject.Destroy(obj);
	}

	//オブジェクト非表示
	public virtual void hide(){
		if(obj.activeSelf){
			obj.SetActive(false);
		}
	}

	//オブジェクト表示
	public virtual void show(){
		if(!obj.activeSelf){
			obj.SetActive(true);
		}
	}

	//オブジェクト表示
	public bool	isShow(){
		return obj.activeSelf;
	}

	/// <summary>
	/// オブジェクトを設定する
	/// </summary>
	/// <param name="str">生成に使用するプレハブ名</param>
	public void	setObject( string str ){

		// The argument may itself have been built in this buffer (as in EffectParticle); it is
		// already a separate string, so clearing here is fine. The path becomes Prefabs/<str>.
		strNameClear();
		CustomObject.strNameBuilder.Append("Prefabs/").Append(str);

		//生成
		obj = Object.Instantiate((GameObject)Resources.Load(CustomObject.strNameBuilder.ToString()))as GameObject;

		//非表示
		obj.SetActive(false);

		//座標設定
		position = obj.transform.localPosition;
		rotate	 = obj.transform.localRotation;
		scale	 = obj.transform.localScale;
		// orgScale keeps the prefab's scale; setScale never changes it.
		orgScale = scale;

		pre_pos_z = position.z;
	}
	
	

	/// <summary>
	/// 拡縮を設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="z">Z</param>
	public void	setScale(float x,float y,float z){
		scale.x = x;
		scale.y = y;
		scale.z = z;
		obj.transform.localScale = scale;
	}

	/// <summary>
	/// 拡縮を設定
	/// </summary>
	/// <param name="s">X,Yを対象にします</param>
	public void	setScale(float s){
		// Scales X and Y uniformly and forces Z to 1.
		scale.x = s;
		scale.y = s;
		scale.z = 1.0f;
		obj.transform.localScale = scale;
	}

	/// <summary>
	/// 当該オブジェクトを返します
	/// </summary>
	public GameObject	getObject(){
		return obj;
	}

	
	/// <summary>
	/// 座標設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	public virtual void	setkikoPosition(float x,float y){
		// Unlike setPosition, this writes x and y as local coordinates without the cx/cy offset.
		position.x = x;
		position.y = y;
		obj.transform.localPosition = position;
	}

	public virtual void	setPosition(float x,float y){
		setPosition(x,y,position.z);
	}

	/// <summary>
	/// 座標設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="z">Z</param>
	public virtual void	setPosition(float x,float y,float z){
		// Input uses a top-left origin with y pointing down. For example, with cx 512 and cy 300,
		// (0,0) maps to local (-512, 300).
		position.x = x - GameManager.cx;
		position.y = GameManager.cy - y;
		position.z = z;
		
		obj.transform.localPosition = position;
	}

	/// <summary>
	/// 座標取得
	/// </summary>
	/// <returns>X座標</returns>
	public	virtual int			getPosX(){
		// Inverse of setPosition, truncated toward zero to an int.
		return (int)(obj.transform.localPosition.x + GameManager.cx);
	}
	
	/// <summary>
	/// 座標取得
	/// </summary>
	/// <returns>Y座標</returns>
	public	virtual int			getPosY(){
		return (int)(GameManager.cy - obj.transform.localPosition.y );
	}

	public	void			addZ( float z ){
		if( position.z == z ) {
			return;
		}
		// Does not update pre_pos_z, so setZ_prev ignores changes made here.
		position.z += z;
		obj.transform.localPosition = position;
	}

	public	void		setZ_prev(){
		position.z = pre_pos_z;
		obj.transform.localPosition = position;
	}
	public	void		setZ(float z){
		// An unchanged z returns early, so pre_pos_z keeps the older value.
		if( position.z == z ) {
			return;
		}
		pre_pos_z = position.z;
		position.z = z;
		obj.transform.localPosition = position;
	}


	public	float		getZ(){
		return position.z;
	}

	/// <summary>
	/// X方向へ回転
	/// </summary>
	/// <param name="z">回転</param>
	public void setRotateX( float z ){

		obj.transform.rotation = Quaternion.Euler(z,0,z);
	}
	
	/// <summary>
	/// Y方向へ回転
	/// </summary>
	/// <param name="z">回転</param>
	public void setRotateY( float z ){
		// Sets world rotation, replacing any earlier rotation.
		obj.transform.rotation = Quaternion.Euler(0,0,z);
	}


	/// <summary>
	/// オブジェクトのコンポーネントを取得する
	/// </summary>
	/// <returns>対象のコンポーネント</returns>
	public T GetComponent<T>() where T :Component
	{
		return obj.GetComponent<T>();
	}
}
