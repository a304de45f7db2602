namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Implemented by a form owned by the toolbars manager's form to say whether a click in it ends the manager's
	/// active tool (and releases its capture).
	/// </summary>
	public interface IOwnedFormToolbarsShouldDeactivateActiveTool
	{
		/// <summary>
		/// Whether a click in the form deactivates the manager's active tool.
		/// </summary>
		bool ShouldDeactivateActiveTool { get; }
	}
}
