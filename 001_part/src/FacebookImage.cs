/*
 * Wraps the ImageFB prefab and passes picture loading to its _FacebookImage component: prepare
 * sets the user id and calls getPicture, then update is polled until the component reports
 * completion.
 */
using System;
using UnityEngine;

public class FacebookImage : CustomObject
{
	public _FacebookImage _tex;
	public	bool	bComplete;
	// コンストラクタ
	public FacebookImage()
	{
		setObject("ImageFB");
		_tex = GetComponent<_FacebookImage>();
	}

	// 削除
	public override void destroy()
	{
		base.destroy();

		UnityEngine.Object.Destroy( _tex );
	}

	// 画像取得委譲
	public void prepare( string userid, bool bGoogle = false )
	{
		_tex.userid = userid;
		obj.SetActive( true );
		if(bGoogle){
			_tex.setGoogle(true);
		}
		_tex.getPicture();
	}

	// 更新
	public bool	update()
	{
		if( _tex.bComplete && !bComplete )
		{
			bComplete = true;
		}
		return bComplete;
	}
}
