namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// WinToolbars cancelable event args for events passing a toolbar.
	/// </summary>
	public class CancelableToolbarEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Stored as passed; a null toolbar is accepted and returned unchanged.
		/// </summary>
		private UltraToolbar toolbar;

		/// <summary>
		/// Initializes a new instance of the CancelableToolbarEventArgs class.
		/// </summary>
		/// <param name="toolbar">The toolbar associated with this event.</param>
		public CancelableToolbarEventArgs(UltraToolbar toolbar)
		{
			this.toolbar = toolbar;
		}

		/// <summary>
		/// Gets the toolbar associated with this event.
		/// </summary>
		public UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}
	}
}
