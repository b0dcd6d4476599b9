public enum RegionADPEnum
{
	/// <summary>
	/// Explicit numbers fix each region's integer value regardless of declaration order.
	/// </summary>
	USA = 0,
	HELL = 1,
	CHINA = 2,
}
