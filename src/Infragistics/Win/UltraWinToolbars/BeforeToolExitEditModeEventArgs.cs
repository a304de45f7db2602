namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The BeforeToolExitEditMode event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeToolExitEditMode"/> event is generated when a <see cref="ToolbarTool"/> edit component is about to exit its edit mode.</p>
	/// </remarks>
    /// <seealso cref="UltraToolbarsManager.BeforeToolExitEditMode"/>
    /// <seealso cref="BeforeToolEnterEditModeEventArgs"/>
	public class BeforeToolExitEditModeEventArgs : CancelableToolEventArgs
	{
		/// <summary>
		/// Read-only for handlers; only the constructor sets it.
		/// </summary>
		private bool forceExit;
		/// <summary>
		/// Only meaningful when forceExit is true, but the constructor stores it whatever forceExit
		/// is.
		/// </summary>
		private bool cancelingEditMode;
		/// <summary>
		/// Starts false, so the entered value is kept unless a handler asks for it to be restored.
		/// </summary>
		private bool restoreOriginalValue;

		/// <summary>
		/// Initializes a new instance of the BeforeToolExitEditModeEventArgs class.
		/// </summary>
		/// <param name="editorTool">The tool containing the edit control.</param>
		/// <param name="forceExit">Specifies whether the edit control is being forced to exit its edit mode.</param>
		/// <param name="cancelingEditMode">Specifies whether it is being forced to exit its edit mode as a result of the EditCancel key cancelling the edit mode. This is valid only if <i>forceExit</i> is true.</param>
		public BeforeToolExitEditModeEventArgs(ToolBase editorTool, bool forceExit, bool cancelingEditMode) : base(editorTool)
		{
			// Both flags are fixed here; a handler can change only Cancel and
			// RestoreOriginalValue.
			this.forceExit = forceExit;
			this.cancelingEditMode = cancelingEditMode;
		}

		/// <summary>
		/// Gets a value indicating whether the edit component is being forced to exit its edit mode in response to a programmatic execution of the Toolbars Manager's ExitEditMode method.
		/// </summary>
		public bool ForceExit
		{
			get { return this.forceExit; }
		}

		/// <summary>
		/// When ForceExit is true, gets a value indicating whether it is being forced to exit its edit mode as a result of the EditCancel key cancelling the edit mode.
		/// </summary>
		public bool CancelingEditMode
		{
			get { return this.cancelingEditMode; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the data entered in the edit control subsequent to it entering edit mode should be cancelled.
		/// </summary>
		public bool RestoreOriginalValue
		{
			get { return this.restoreOriginalValue; }
			set { this.restoreOriginalValue = value; }
		}
	}
}
