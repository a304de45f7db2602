using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu agent of a popup control container tool: it drops down a popup that holds the
	/// tool's control, inside the menu's border.
	/// </summary>
	internal class PopupControlContainerAgent : PopupToolAgentBase
	{
		#region Constructor

		internal PopupControlContainerAgent(ToolBase tool)
			: base((PopupToolBase)tool)
		{
		}

		#endregion // Constructor

		#region Properties

		internal PopupControlContainerToolBase PopupControlTool
		{
			get { return this.PopupTool as PopupControlContainerToolBase; }
		}

		/// <summary>
		/// The control the popup shows, or null.
		/// </summary>
		internal Control ContainedControl
		{
			get
			{
				PopupControlContainerToolBase tool = this.PopupControlTool;
				return tool != null ? tool.Control : null;
			}
		}

		internal override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
				return toolbarsManager != null ? StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.PopupMenu) : null;
			}
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>
		/// A popup the size of the contained control and the menu's border around it, with the
		/// control placed inside the border.
		/// </summary>
		protected internal override PopupControlBase GetPopupControl()
		{
			PopupMenuControl popupControl = PopupMenuControl.Create(this);
			Control containedControl = this.ContainedControl;
			int border = this.Metrics.MenuBorderThickness;

			if (containedControl == null)
			{
				popupControl.Size = new Size(2 * border, 2 * border);
				return popupControl;
			}

			popupControl.Size = new Size(containedControl.Width + 2 * border, containedControl.Height + 2 * border);
			containedControl.Location = new Point(border, border);
			popupControl.Controls.Add(containedControl);
			containedControl.Visible = true;

			return popupControl;
		}

		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if (toolbarsManager != null)
				toolbarsManager.ResolvePopupAppearance(this.PopupTool, this.UIRole, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// The contained control leaves the closed popup, so it is not disposed with it.
		/// </summary>
		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			Control containedControl = this.ContainedControl;

			if (containedControl != null && this.PopupControl != null && containedControl.Parent == this.PopupControl)
			{
				containedControl.Visible = false;
				this.PopupControl.Controls.Remove(containedControl);
			}

			base.OnPopupClosed(sender, e);
		}

		#endregion // Base Class Overrides
	}
}
