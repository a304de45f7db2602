using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the quick customize tools' menu agents. Their popup shows the tools that did
	/// not fit on the toolbar (the bumped tools, on a toolbar of their own at the popup's top)
	/// above the menu's items.
	/// </summary>
	internal abstract class QuickCustomizeAgentBase : PopupToolAgentBase
	{
		#region Member Variables

		private UltraToolbar bumpedToolsToolbar;
		private UltraToolbarsDockArea bumpedToolsDockArea;

		#endregion // Member Variables

		#region Constructor

		protected QuickCustomizeAgentBase(QuickCustomizeToolBase quickCustomizeTool)
			: base(quickCustomizeTool)
		{
		}

		#endregion // Constructor

		#region Properties

		internal QuickCustomizeToolBase QuickCustomizeTool
		{
			get { return this.PopupTool as QuickCustomizeToolBase; }
		}

		/// <summary>
		/// The toolbar of the tools that did not fit on the quick customize tool's toolbar, while
		/// the popup is open.
		/// </summary>
		protected internal override UltraToolbar BumpedToolsToolbar
		{
			get { return this.bumpedToolsToolbar; }
		}

		/// <summary>
		/// The dock area that holds the bumped tools toolbar in the popup.
		/// </summary>
		internal UltraToolbarsDockArea BumpedToolsDockArea
		{
			get { return this.bumpedToolsDockArea; }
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
		/// A popup with the bumped tools toolbar, when tools were bumped, above the menu's items.
		/// </summary>
		protected internal override PopupControlBase GetPopupControl()
		{
			this.ReleaseBumpedTools();

			QuickCustomizePopupControl popupControl = new QuickCustomizePopupControl(this);
			Size size = this.MenuItems.Count > 0 ? this.CalculateRequiredDropDownSize() : Size.Empty;

			QuickCustomizeToolBase tool = this.QuickCustomizeTool;
			UltraToolbar bumpedToolbar = tool != null && tool.Toolbar != null ? tool.Toolbar.GetBumpedToolsToolbar() : null;

			if (bumpedToolbar != null)
			{
				Size dockSize = bumpedToolbar.GetMetrics(new Size(PopupMenuAgent.POPUP_TOOLBAR_DEFAULT_WIDTH, 0), Size.Empty).Size;

				UltraToolbarsDockArea dockArea = new UltraToolbarsDockArea(DockStyle.None);
				dockArea.Size = dockSize;
				dockArea.ToolbarsManager = this.ToolbarsManager;
				dockArea.AddToolbar(bumpedToolbar, 0, 0);
				bumpedToolbar.InternalSetFloatingSize(dockSize);

				int border = this.Metrics.MenuBorderThickness;
				dockArea.Location = new Point(border, border);

				size.Width = Math.Max(size.Width, dockSize.Width + 2 * border);
				size.Height += dockSize.Height + (size.Height == 0 ? 2 * border : 0);

				popupControl.Controls.Add(dockArea);

				this.bumpedToolsToolbar = bumpedToolbar;
				this.bumpedToolsDockArea = dockArea;
			}

			popupControl.Size = size;
			return popupControl;
		}

		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if (toolbarsManager != null)
				toolbarsManager.ResolvePopupAppearance(this.PopupTool, this.UIRole, ref appearance, ref requestedProps);
		}

		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			base.OnPopupClosed(sender, e);
			this.ReleaseBumpedTools();
		}

		protected override void OnDispose()
		{
			this.ReleaseBumpedTools();
			base.OnDispose();
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Disposes the bumped tools toolbar and its dock area of the last popup.
		/// </summary>
		private void ReleaseBumpedTools()
		{
			if (this.bumpedToolsDockArea != null)
			{
				this.bumpedToolsDockArea.Dispose();
				this.bumpedToolsDockArea = null;
			}

			if (this.bumpedToolsToolbar != null)
			{
				this.bumpedToolsToolbar.Dispose();
				this.bumpedToolsToolbar = null;
			}
		}

		#endregion // Methods
	}
}
