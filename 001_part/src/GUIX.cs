/*
 * Builds a scroll view from separate scrollbars and two nested GUI groups, so each bar's style and
 * presence can be chosen. BeginScrollView shrinks the visible area for the bars it draws, reads
 * the new offset from them and opens the groups. EndScrollView closes both groups, so every Begin
 * needs one End in the same OnGUI pass.
 */
using UnityEngine;

/**
 * 拡張GUI
 */
public static class GUIX
{
	/// <summary>
	/// 拡張スクロールの開始
	/// </summary>
	/// <param name="position">画面上での見えているエリアの位置と大きさ</param>
	/// <param name="scrollPosition">スクロール開始位置</param>
	/// <param name="contentRect">スクロールするエリアの大きさ</param>
	/// <param name="useHorizontal">横スクロールを使用するならtrue</param>
	/// <param name="useVertical">縦スクロールを使用するならtrue</param>
	/// <param name="hStyle">横スクロール用のスタイル</param>
	/// <param name="vStyle">縦スクロール用のスタイル</param>
	/// <returns>スクロール状態</returns>
	public static Vector2 BeginScrollView(Rect position , Vector2 scrollPosition , Rect contentRect , bool useHorizontal , bool useVertical , GUIStyle hStyle , GUIStyle vStyle)
	{
		// x holds the horizontal bar's height and y the vertical bar's width, each taken from its
		// style's size for empty content.
		Vector2 sclBounds = new Vector2(
			hStyle.CalcSize(GUIContent.none).y ,
			vStyle.CalcSize(GUIContent.none).x );				// 横・縦スクロールバーの幅
		Rect viewRect = position;								
		if( useHorizontal )
		{
			viewRect.height -= sclBounds.x ;
		}
		if( useVertical )
		{
			viewRect.width  -= sclBounds.y ;
		}
		// For example, a 300×200 area with 15-pixel bars leaves a 285×185 view, and the horizontal
		// bar sits at y+185 with a width of 285.
		if( useHorizontal )
		{
			Rect sclRect = new Rect(
				position.x ,
				position.y + viewRect.height ,
				viewRect.width ,
				sclBounds.x );
			// The thumb spans the view width over a range from 0 to the content width, so the
			// value tops out at content width minus view width.
			scrollPosition.x = GUI.HorizontalScrollbar(
				sclRect ,
				scrollPosition.x ,
				viewRect.width ,
				0,
				contentRect.width );
		}
		if( useVertical )
		{
			Rect sclRect = new Rect(
				position.x + viewRect.width ,
				position.y ,
				sclBounds.y ,
				viewRect.height );
			scrollPosition.y = GUI.VerticalScrollbar(
				sclRect ,
				scrollPosition.y ,
				viewRect.height ,
				0 ,
				contentRect.height );
		}
		
		GUI.BeginGroup( viewRect );
		// The inner group is shifted by the negative offset, so content drawn in its own
		// coordinates scrolls inside the clipped outer group.
		contentRect.x = - scrollPosition.x;
		contentRect.y = - scrollPosition.y;
		GUI.BeginGroup( contentRect );
		
		return scrollPosition;
	}
	/// <summary>
	/// 拡張スクロールの開始(スタイルはデフォルトを利用)
	/// </summary>
	/// <param name="position">画面上での見えているエリアの位置と大きさ</param>
	/// <param name="scrollPosition">スクロール開始位置</param>
	/// <param name="contentRect">スクロールするエリアの大きさ</param>
	/// <param name="useHorizontal">横スクロールを使用するならtrue</param>
	/// <param name="useVertical">縦スクロールを使用するならtrue</param>
	/// <returns>スクロール状態</returns>
	public static Vector2 BeginScrollView(Rect position , Vector2 scrollPosition , Rect contentRect , bool useHorizontal , bool useVertical )
	{
		return BeginScrollView(
			position ,
			scrollPosition ,
			contentRect ,
			useHorizontal ,
			useVertical ,
			GUI.skin.horizontalScrollbar ,
			GUI.skin.verticalScrollbar );
	}
	/// <summary>
	/// 拡張スクロールの終了
	/// </summary>
	public static void EndScrollView()
	{
		GUI.EndGroup();
		GUI.EndGroup();
	}
}
