/// <summary>Number fonts of DataInfo.getNumber (atlas 10 + value).</summary>
public enum Number
{
	NUMBER_3x5 = 3,	// the small digits of the stone counts
}
