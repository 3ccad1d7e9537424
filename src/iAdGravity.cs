/// <summary>
/// iAd位置
/// </summary>
public enum iAdGravity
{
	/// <summary>
	/// TOP is 0 and the default.
	/// </summary>
	TOP,
	BOTTOM,
}
