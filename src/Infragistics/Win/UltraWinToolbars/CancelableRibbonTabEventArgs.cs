namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// WinToolbars cancelable event args for events passing a RibbonTab.
	/// </summary>
	public class CancelableRibbonTabEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Stored as passed; a null tab is accepted and returned unchanged.
		/// </summary>
		private RibbonTab tab;

		/// <summary>
		/// Initializes a new instance of the CancelableRibbonTabEventArgs class.
		/// </summary>
		/// <param name="tab">The RibbonTab associated with this event.</param>
		public CancelableRibbonTabEventArgs(RibbonTab tab)
		{
			this.tab = tab;
		}

		/// <summary>
		/// Gets the RibbonTab associated with this event.
		/// </summary>
		public RibbonTab Tab
		{
			get { return this.tab; }
		}
	}
}
