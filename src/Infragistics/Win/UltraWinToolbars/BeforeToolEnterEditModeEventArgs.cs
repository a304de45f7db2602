namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The BeforeToolEnterEditMode event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeToolEnterEditMode"/> event is generated when a <see cref="ToolbarTool"/> edit component is about to enter its edit mode.</p>
	/// </remarks>
    /// <seealso cref="UltraToolbarsManager.BeforeToolEnterEditMode"/>
    /// <seealso cref="BeforeToolExitEditModeEventArgs"/>
	public class BeforeToolEnterEditModeEventArgs : CancelableToolEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the BeforeToolEnterEditModeEventArgs class.
		/// </summary>
		/// <param name="editorTool">The tool containing the edit control.</param>
		public BeforeToolEnterEditModeEventArgs(ToolBase editorTool) : base(editorTool)
		{
		}
	}
}
