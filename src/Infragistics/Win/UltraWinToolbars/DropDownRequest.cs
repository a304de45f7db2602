/*
 * Bundles the arguments of one drop down of a menu agent into a single object, so that the drop
 * down can be carried out later with exactly the values it was asked for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A delayed drop down of a menu agent, held by the <see cref="DropdownCloseupManager"/> until its timer elapses.
	/// </summary>
	internal class DropDownRequest
	{
		/// <summary>
		/// The fields are internal and not readonly, so code in the assembly reads them directly
		/// and may change a request before it is carried out.
		/// </summary>
		internal MenuAgentBase menuAgent;
		internal Control owningControl;
		internal Point point;
		internal Rectangle exclusionRect;
		internal DropDownPosition dropDownPosition;
		internal bool closeIfAlreadyOpen;
		internal bool alignRight;
		internal bool autocloseDropdown;
		internal SplitMonitorAction splitMonitorAction;
		internal bool showMiniToolbar;

		/// <summary>
		/// Copies each argument into the field of the same name without any checks, so a null agent
		/// or control is stored as given.
		/// </summary>
		internal DropDownRequest( MenuAgentBase menuAgent, Control owningControl, Point point, Rectangle exclusionRect,
			DropDownPosition dropDownPosition, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown,
			SplitMonitorAction splitMonitorAction, bool showMiniToolbar )
		{
			this.menuAgent = menuAgent;
			this.owningControl = owningControl;
			this.point = point;
			this.exclusionRect = exclusionRect;
			this.dropDownPosition = dropDownPosition;
			this.closeIfAlreadyOpen = closeIfAlreadyOpen;
			this.alignRight = alignRight;
			this.autocloseDropdown = autocloseDropdown;
			this.splitMonitorAction = splitMonitorAction;
			this.showMiniToolbar = showMiniToolbar;
		}
	}
}
