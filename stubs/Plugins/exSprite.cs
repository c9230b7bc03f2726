// Stands in for the ex2D plug-in's exSprite: a plane showing one sprite of an atlas.
public class exSprite : exPlane
{
	public string atlasName;
	public string spriteName;
	public bool flipX;
	public bool flipY;
}
