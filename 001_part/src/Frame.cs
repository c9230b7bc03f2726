/*
 * Animation event handlers that reset or increment one cell of DataInfo.nFrameCount, indexed by
 * the event's string parameter parsed as an int and by its int parameter.
 */
using UnityEngine;

public class Frame : MonoBehaviour
{
	// アニメーションイベント: フレームカウントを初期化
	public void InitFrameCount(AnimationEvent Anievent)
	{
		DataInfo.nFrameCount[int.Parse(Anievent.stringParameter), Anievent.intParameter] = 0;
	}

	// アニメーションイベント: フレームカウントを進める
	public void IncrementFrameCount(AnimationEvent Anievent)
	{
		int nIdx = int.Parse(Anievent.stringParameter);
		DataInfo.nFrameCount[nIdx, Anievent.intParameter]++;
	}
}
