using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The BeforeToolDropdown events args.
	/// </summary>
    /// <seealso cref="UltraToolbarsManager.BeforeToolDropdown"/>
	public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		#region Private Members

		/// <summary>
		/// Held for handlers only; it plays no part in the cancel decision.
		/// </summary>
		private Control sourceControl;

		#endregion // Private Members

		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the BeforeToolDropdownEventArgs class.
		/// </summary>
		/// <param name="tool">The tool about to display its dropdown.</param>
		/// <param name="sourceControl">The Ultratoolbar instance whose BeforeToolDropdown event is being raised.</param>
		public BeforeToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool)
		{
			// Stored as given with no null check.
			this.sourceControl = sourceControl;
		}
		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Gets the Ultratoolbar instance firing the BeforeToolDropdown event.
		/// </summary>
		public Control SourceControl
		{
			get { return this.sourceControl; }
		} 
		#endregion // Public Properties
	}
}
