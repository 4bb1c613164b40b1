namespace UIMarker
{
	/// <summary>
	/// The colour of a target marker.
	/// </summary>
	public enum UITargerMarkerColor
	{
		yellow,
		red,
		green
	}
}
