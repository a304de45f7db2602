namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>Handles the event that asks whether a tool is offered in the tools editor.</summary>
	internal delegate void FilterToolEventHandler(object sender, FilterToolEventArgs e);
}
