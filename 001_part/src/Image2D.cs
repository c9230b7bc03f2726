using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A sprite of an atlas on its own GameObject, drawn at the game's 1024x600 top-left coordinates
/// with an anchor and a depth. The art is missing: its size comes from Resources/imagesize.txt
/// (atlas, name, width, height, tab-separated; the line "*  *  w  h" gives the size of the rest).
/// </summary>
public class Image2D : CustomObject
{
	public static exAtlas	staticAtlas;
	public static int		nCurrentAtlasIndex = -1;

	// Depth of the front layer (smaller z is nearer the camera).
	public static float depth = -1.0f;

	public static exPlane.Anchor RIGHT	= exPlane.Anchor.TopRight;
	public static exPlane.Anchor CENTER	= exPlane.Anchor.TopCenter;
	// x at which fillScreen starts.
	public static int FILL = 0;

	// Atlas numbers named by the option screen.
	public const int IMG_CTRLING		= 4;
	public const int IMG_SCORENUMBER	= 39;

	static Dictionary<string, int[]> sizes;

	public exPlane	sprite;
	public float	width, height;

	public Image2D()
	{
	}

	public Image2D(int nAtlas, string strName, bool bLocalePath = true)
	{
		setSprite(new GameObject(strName), null);
		setTexture(nAtlas, strName);
	}

	public Image2D(Texture2D tex, int w, int h)
	{
		setSprite(new GameObject("texture"), null);
		setSize(w, h);
		sprite.gameObject.renderer.material.mainTexture = tex;
	}

	public static Image2D createEmpty(int w, int h)
	{
		Image2D img = new Image2D();
		img.setSprite(new GameObject("empty"), null);
		img.setSize(w, h);
		return img;
	}

	/// <summary>
	/// Takes o as this image's object, with p (or a new exSprite) as its plane; hidden until drawn.
	/// </summary>
	public void setSprite(GameObject o, exPlane p)
	{
		obj = o;
		sprite = (p != null) ? p : o.AddComponent<exSprite>();
		sprite.anchor = exPlane.Anchor.TopLeft;
		position = obj.transform.localPosition;
		rotate = obj.transform.localRotation;
		scale = obj.transform.localScale;
		orgScale = scale;
		obj.SetActive(false);
	}

	public void setTexture(int nAtlas, string strName)
	{
		exSprite s = (exSprite)sprite;
		s.atlasName = nAtlas.ToString();
		s.spriteName = strName;
		int[] size = getSize(nAtlas, strName);
		setSize(size[0], size[1]);
	}

	public void setSize(float w, float h)
	{
		width = w;
		height = h;
		sprite.width = w;
		sprite.height = h;
	}

	static int[] getSize(int nAtlas, string strName)
	{
		if (sizes == null)
		{
			sizes = new Dictionary<string, int[]>();
			foreach (string line in File.ReadAllLines(AppContext.BaseDirectory + "Resources/imagesize.txt"))
			{
				string[] f = line.Split('\t');
				if (f.Length < 4) continue;
				sizes[f[0] + "\t" + f[1]] = new int[] { int.Parse(f[2]), int.Parse(f[3]) };
			}
		}
		int[] size;
		if (sizes.TryGetValue(nAtlas + "\t" + strName, out size)) return size;
		return sizes["*\t*"];
	}

	public float getWidth()		{ return width; }
	public float getHeight()	{ return height; }

	public Image2D draw()
	{
		show();
		return this;
	}

	public Image2D draw(float x, float y)
	{
		show();
		setPosition(x, y);
		return this;
	}

	public Image2D draw(float x, float y, float z)
	{
		show();
		setPosition(x, y, z);
		return this;
	}

	public Image2D draw(float x, float y, exPlane.Anchor anchor)
	{
		sprite.anchor = anchor;
		return draw(x, y);
	}

	public void drawFlipX(float x, float y)
	{
		((exSprite)sprite).flipX = true;
		draw(x, y);
	}

	public void drawFlipY(float x, float y, bool bFlip)
	{
		((exSprite)sprite).flipY = bFlip;
		draw(x, y);
	}

	public void drawImageAlpha(float x, float y, float a)
	{
		setAlpha255(a);
		draw(x, y);
	}

	public void drawImageColor(float x, float y, uint c)
	{
		setColor(c);
		draw(x, y);
	}

	public void drawOriginalColor(float x, float y)
	{
		setColor(0xffffffffu);
		draw(x, y);
	}

	// c is 0xAARRGGBB.
	public void setColor(uint c)
	{
		Color col = sprite.color;
		col.r = (float)((c >> 16) & 0xff) / 255;
		col.g = (float)((c >> 8) & 0xff) / 255;
		col.b = (float)(c & 0xff) / 255;
		col.a = (float)((c >> 24) & 0xff) / 255;
		sprite.color = col;
	}

	public void setAlpha255(float a)
	{
		Color col = sprite.color;
		col.a = a / 255;
		sprite.color = col;
	}

	/// <summary>
	/// Shows only the w x h part of the image from its corner.
	/// </summary>
	public void setClipping(int x, int y, int w, int h)
	{
		sprite.width = w;
		sprite.height = h;
	}

	public void setkikoClipping(int x, int y, int w, int h)
	{
		setClipping(x, y, w, h);
	}
}
