namespace PPTZHLantenor
{
	/// <summary>
	/// 长图拼接方向
	/// </summary>
	public enum ImageMergeOrientation
	{
		Horizontal,
		Vertical
	}
}
