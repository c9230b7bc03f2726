/*
 * Static drawing helpers around one shared canvas Image2D, which setColor tints and fillRect
 * stretches to paint solid rectangles, plus a CacheImage that draws named atlas images. setColor
 * recreates the canvas if releaseCanvas removed it, so the fill calls set the colour before
 * drawing; fillRect itself expects the canvas to exist.
 */
using UnityEngine;

public class Graphics2D
{
	//キャンバス
	private static Image2D canvas;
	private static Color color;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public static void init(){
		canvas = new Image2D(0,"canvas",true);
		
		color = new Color();
	}
	
	private static CacheImage ci = new CacheImage();

	/// <summary>
	/// Returns 0 when there is no canvas; otherwise returns the canvas depth truncated to an int.
	/// </summary>
	public static int getZ()
	{
		int ans = 0;
		if (canvas != null)
		{
			ans = (int) canvas.getZ();
		}
		return ans;
	}
	public static void setZ(float nZ)
	{
		if (canvas != null)
		{
			canvas.setZ(nZ);
		}
	}
	public static void setZ(int nZ)
	{
		if (canvas != null)
		{
			canvas.setZ(nZ);
		}
	}

	public static void releaseCanvas()
	{
		if (canvas != null)
		{
			canvas.destroy();
			canvas = null;
		}
	}

	public static void release()
	{
		// Only the image cache is released; the canvas remains until releaseCanvas.
		ci.release();
	}

	/// <summary>
	/// キャンバスの消し忘れを消す
	/// </summary>
	public static void clear()
	{
		canvas.hide();
	}

	public static void hideAll()
	{
		ci.hideAll();
	}
	
	
	/// <summary>
	/// 色の設定
	/// </summary>
	/// <param name="r">赤</param>
	/// <param name="g">緑</param>
	/// <param name="b">青</param>
	/// <param name="a">アルファ(不透明度)</param>
	public static void setColor(float r , float g , float b , float a){
		
		//キャンバスが削除されていたら…
		if(canvas == null){
			canvas = new Image2D(0,"canvas",true);
		}
		//描画色を設定
		color.r = r;
		color.g = g;
		color.b = b;
		color.a = a;
		canvas.sprite.color = color;
		
	}
	//色を数値で指定
	public static void setColor( uint c ){
		//キャンバスが削除されていたら…
		if( canvas == null ){
			canvas = new Image2D( 0 , "canvas" , true );
		}
		//描画色を設定
		color.r = (float)( ( c >> 16 ) & 0xff ) / 255;
		color.g = (float)( ( c >>  8 ) & 0xff ) / 255;
		color.b = (float)( ( c >>  0 ) & 0xff ) / 255;
		color.a = (float)( ( c >> 24 ) & 0xff ) / 255;
		canvas.sprite.color = color;
	}

	/// <summary>
	/// 四角を描く
	/// </summary>
	/// <param name="x">X座標</param>
	/// <param name="y">Y座標</param>
	/// <param name="w">幅</param>
	/// <param name="h">高さ</param>
	public static void fillRect(float x , float y , float w , float h){
		//画像を拡張して四角にします
		//固定バーを拡張した場合可笑しくならない様に設定
		canvas.setScale(w/32,h/32,1.0f);
		//描画
		canvas.draw(x,y);
	}

	/// <summary>
	/// Takes colour as 0xRRGGBB and alpha separately: c = 0x00FF00 with nAlpha 128 paints
	/// half-transparent green over the full virtual screen, starting at x = nXpos, at depth
	/// Image2D.depth.
	/// </summary>
	public static void	fillScreenAlpha( int c , int nXpos = 4 , int nAlpha = 255){
		//z値を設定
		setZ(Image2D.depth);
		//描画色を変更
		setColor((float)((c >> 16) & 0xff) / 255, (float)((c >> 8) & 0xff) / 255, (float)(c & 0xff) / 255, (float)nAlpha / 255);
		//四角を描きます。
		fillRect( nXpos , 0 , GameManager.ASW, GameManager.ASH);
	}
	
	/// <summary>
	/// Like fillScreenAlpha, but with alpha packed into the top byte of c, so 0x00RRGGBB paints
	/// fully transparent.
	/// </summary>
	public static void	fillScreen( uint c , int nXpos = 4 ){
		//z値を設定
		setZ( Image2D.depth );
		//描画色を変更
		setColor( c );		
		//四角を描きます。
		fillRect( nXpos , 0 , GameManager.ASW, GameManager.ASH );
	}

	/// <summary>
	/// 画像描画
	/// </summary>
	/// <returns>描画した画像</returns>
	/// <param name="nAtlas">Atlas番号</param>
	/// <param name="_strImg">画像名</param>
	/// <param name="x">X座標(中央基準)</param>
	/// <param name="y">Y座標(中央基準)</param>
	public static Image2D drawCacheImage(int nAtlas,string _strImg,float x,float y){
		//画像を描画
		return ci.draw(nAtlas,_strImg,x,y,true);
	}

	/// <summary>
	/// Each overload forwards to the shared cache with an extra true flag; this one also passes a
	/// depth.
	/// </summary>
	public static Image2D drawCacheImage(int nAtlas,string _strImg,float x,float y,float z){
		//画像を描画
		return ci.draw(nAtlas,_strImg,x,y,z,true);
	}

	public static Image2D drawCacheImage(int nAtlas,string _strImg,float x,float y,exPlane.Anchor anchor){
		//画像を描画
		return ci.draw(nAtlas,_strImg,x,y,anchor,true);
	}
}
