// Stands in for the ex2D plug-in's exSoftClip: a width x height rectangle, centred on its
// position, outside which its planes are not shown (UnityHost.Engine.ScreenText applies it).
using System.Collections.Generic;

public class exSoftClip : exPlane
{
	public List<exPlane> planes = new List<exPlane>();

	// The real plug-in rebuilds clipped meshes here; with nothing drawn the list itself is enough.
	public void UpdateClipList()
	{
	}

	public void UpdateClipInfo()
	{
	}
}
