// Stands in for the ex2D plug-in's exSpriteFont: a plane showing a line of text.
public class exSpriteFont : exPlane
{
	public string text = "";
}
