namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// WinToolbars cancelable event args for events passing a RibbonGroup.
	/// </summary>
	public class CancelableRibbonGroupEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Stored as passed; a null group is accepted and returned unchanged.
		/// </summary>
		private RibbonGroup group;

		/// <summary>
		/// Initializes a new instance of the CancelableRibbonGroupEventArgs class.
		/// </summary>
		/// <param name="group">The RibbonGroup associated with this event.</param>
		public CancelableRibbonGroupEventArgs(RibbonGroup group)
		{
			this.group = group;
		}

		/// <summary>
		/// Gets the RibbonGroup associated with this event.
		/// </summary>
		public RibbonGroup Group
		{
			get { return this.group; }
		}
	}
}
