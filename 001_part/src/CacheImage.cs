/*
 * Caches Image2D objects by atlas index and image name: find() returns the first cached entry
 * matching both, otherwise creates the image, stores it in an _img record and returns it. The draw
 * overloads go through find, so repeated draws of one name reuse one image, and release() destroys
 * every cached image.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CacheImage
{
	public List<_img> imgCache;
	public CacheImage()
	{
		imgCache = new List<_img>();
	}
	public void release()
	{
		foreach (_img _i in imgCache)
		{
			_i.destroy();
		}
		imgCache.Clear();
	}
	public void hideAll()
	{
		foreach (_img _i in imgCache)
			_i.img.hide();
	}
	public Image2D find(int nAtlas, string strImgName, bool bLacalePath = true)
	{
		foreach (_img _i in imgCache)
		{
			if (_i.idxAtlas == nAtlas && _i.guid.CompareTo(strImgName) == 0)
			{
				return _i.img;
			}
		}
		_img _imgCache = new _img();
		// bLacalePath only matters when the image is first created; a later find with a different
		// value returns the cached image.
		_imgCache.img = new Image2D(nAtlas, strImgName, bLacalePath);
		_imgCache.idxAtlas = nAtlas;
		_imgCache.guid = strImgName;
		imgCache.Add(_imgCache);
		return _imgCache.img;
	}
	public Image2D draw(int nAtlas, string _strImg, float x, float y, bool bLacalePath = true)
	{
		Image2D img = find(nAtlas, _strImg, bLacalePath);
		return img.draw(x, y);
	}
	public Image2D draw(int nAtlas, string _strImg, float x, float y, float z, bool bLacalePath = true)
	{
		Image2D img = find(nAtlas, _strImg, bLacalePath);
		return img.draw(x, y, z);
	}
	public Image2D draw(int nAtlas, string _strImg, float x, float y,
											exPlane.Anchor anchor, bool bLacalePath = true)
	{
		Image2D img = find(nAtlas, _strImg, bLacalePath);
		return img.draw(x, y, anchor);
	}
}

public class _img
{
	public Image2D img;
	public string guid;
	public int idxAtlas;
	public _img()
	{
		idxAtlas = -1;
		img = null;
		guid = string.Empty;
	}
	public void destroy()
	{
		img.destroy();
	}
}
