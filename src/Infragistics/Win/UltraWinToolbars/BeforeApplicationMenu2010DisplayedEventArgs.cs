using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The BeforeApplicationMenu2010Displayed event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeApplicationMenu2010Displayed"/> event is generated before an Application Menu is displayed.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsManager.BeforeApplicationMenu2010Displayed"/>
	/// <seealso cref="UltraToolbarsManager.AfterApplicationMenu2010Displayed"/>
	public class BeforeApplicationMenu2010DisplayedEventArgs : CancelEventArgs
	{
		private PopupToolBase activeContentTool;

		/// <summary>
		/// Initializes a new instance of the BeforeApplicationMenu2010DisplayedEventArgs class.
		/// </summary>
		public BeforeApplicationMenu2010DisplayedEventArgs(PopupToolBase activeContentTool)
		{
			// May be null; stored without a check.
			this.activeContentTool = activeContentTool;
		}

		/// <summary>
		/// Gets or sets the Tool that will be displayed when the Application Menu first appears.
		/// </summary>
		/// <value>
		/// This property can be set to a new member from the ApplicationMenu.Tools collection if you want to change which menu is displayed when the Application Menu first expands.
		/// </value>
		public PopupToolBase ActiveContentTool
		{ 
			get { return this.activeContentTool; }
			// A handler may swap in a different popup tool; the value is not checked against the
			// ApplicationMenu tools here.
			set { this.activeContentTool = value; }
		}
	}

	/// <summary>
	/// The BeforeApplicationMenu2010Closed event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeApplicationMenu2010Closed"/> event is generated before an Application Menu is closed.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsManager.BeforeApplicationMenu2010Closed"/>
	/// <seealso cref="UltraToolbarsManager.AfterApplicationMenu2010Closed"/>
	public class BeforeApplicationMenu2010ClosedEventArgs : CancelEventArgs
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the BeforeApplicationMenu2010ClosedEventArgs class.
		/// </summary>
		public BeforeApplicationMenu2010ClosedEventArgs()
		{
		}

		#endregion // Constructor
	}
}
