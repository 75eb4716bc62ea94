//画质 (effects only at the top quality, HIGH)
public enum QUALITY
{
	/// <summary>
	/// Sole member; default(QUALITY) is 0, which is not a named value.
	/// </summary>
	HIGH = 100
}
