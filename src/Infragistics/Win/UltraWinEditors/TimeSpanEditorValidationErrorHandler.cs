namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Handles the time span editor's ValidationError event.
	/// </summary>
	public delegate void TimeSpanEditorValidationErrorHandler(object sender, TimeSpanEditorValidationErrorEventArgs e);
}
