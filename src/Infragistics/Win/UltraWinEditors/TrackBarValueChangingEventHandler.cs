namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Handles a track bar's ValueObjectChanging event, raised before its value changes; the handler may replace the new value.
	/// </summary>
	public delegate void TrackBarValueChangingEventHandler(object sender, TrackBarValueChangingEventArgs e);
}
