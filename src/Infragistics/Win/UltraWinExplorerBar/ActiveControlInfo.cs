using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Security.Permissions;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Small object that holds the currently active control and the group containing it.
	/// </summary>
	internal class ActiveControlInfo
	{
		private Control activeControl;
		private UltraExplorerBarGroup groupContainingActiveControl;

		/// <summary>
		/// Returns the currently active ActiveControl
		/// </summary>
		public Control ActiveControl { get { return this.activeControl; } }
		
		
		/// <summary>
		/// Gets the group containing the currently active <see cref="ActiveControlInfo.ActiveControl"/>.
		/// </summary>
		public UltraExplorerBarGroup GroupContainingActiveControl { get { return this.groupContainingActiveControl; } }
		
		/// <summary>
		/// Resets the active control and its group.
		/// </summary>
		public void Reset(
			)
		{
			// Passing null for both values clears the data, because SetData accepts only a matched
			// pair.
			this.SetData( null, null );
		}

		/// <summary>
		/// Sets the active control and its group.
		/// </summary>
		/// <param name="activeControl">Currently active ActiveControl</param>
		/// <param name="groupContainingActiveControl">UltraExplorerBarGroup containing the control</param>
		public void SetData(
			Control activeControl,
			UltraExplorerBarGroup groupContainingActiveControl
			)
		{
			// A group without a control leaves the current data unchanged
			if ( activeControl == null && groupContainingActiveControl != null )
				return;

			// A control without a group leaves the current data unchanged
			if ( activeControl != null && groupContainingActiveControl == null )
				return;

			// Reached only when both values are null or both are set, so the control and its group
			// are always either both present or both absent.
			this.activeControl = activeControl;
			this.groupContainingActiveControl = groupContainingActiveControl;
		}
	}
}
