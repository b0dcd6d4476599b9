/// <summary>
/// Three named regions with explicit values zero through two.
/// </summary>
public enum RegionADPEnum
{
	USA = 0,
	HELL = 1,
	CHINA = 2,
}
