// Stands in for the ex2D plug-in's exPlane: a flat 2D plane with an anchor, a size and a colour;
// like the real one it brings a Renderer along. Nothing is drawn.
using UnityEngine;

public class exPlane : MonoBehaviour
{
	// The short names are the code's aliases of the same anchors.
	public enum Anchor
	{
		TopLeft = 0,
		TopCenter,
		TopRight,
		MidLeft,
		MidCenter,
		MidRight,
		BotLeft,
		TL = TopLeft,
		TC = TopCenter,
		TR = TopRight,
		MC = MidCenter,
		eLT = TopLeft,
		eCT = TopCenter,
		eCC = MidCenter,
		eRC = MidRight,
	}

	public Anchor anchor = Anchor.MidCenter;
	public float width;
	public float height;
	public Color color = Color.white;

	void Awake()
	{
		if(gameObject.renderer == null) gameObject.AddComponent<Renderer>();
	}
}
