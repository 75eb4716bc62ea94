//画质 (effects only at the top quality, (int)>=100)
public enum QUALITY
{
	HIGH = 100
}
