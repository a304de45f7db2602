namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The app style properties of the tickmark settings, as the track bar editor's style property cache numbers them.
	/// </summary>
	internal enum StylePropertyIds
	{
		MajorTickmarksExtent = TrackBarEditor.CachedStyleProperties.MajorTickmarkExtent,
		MajorTickmarksLocation = TrackBarEditor.CachedStyleProperties.MajorTickmarkLocation,
		MajorTickmarksThickness = TrackBarEditor.CachedStyleProperties.MajorTickmarkThickness,
		MidpointExtent = TrackBarEditor.CachedStyleProperties.MidpointTickmarkExtent,
		MidpointLocation = TrackBarEditor.CachedStyleProperties.MidpointTickmarkLocation,
		MidpointThickness = TrackBarEditor.CachedStyleProperties.MidpointTickmarkThickness,
		MinorTickmarksExtent = TrackBarEditor.CachedStyleProperties.MinorTickmarkExtent,
		MinorTickmarksLocation = TrackBarEditor.CachedStyleProperties.MinorTickmarkLocation,
		MinorTickmarksThickness = TrackBarEditor.CachedStyleProperties.MinorTickmarkThickness
	}
}
