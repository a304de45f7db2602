using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the quick customize tools: the button at the end of a toolbar (or of the
	/// Quick Access Toolbar) that drops down the menu to add or remove the toolbar's buttons.
	/// The tool belongs to its toolbar and is not in any tools collection of the manager.
	/// </summary>
	internal abstract class QuickCustomizeToolBase : PopupMenuTool
	{
		#region Member Variables

		private readonly UltraToolbarBase toolbar;

		#endregion // Member Variables

		#region Constructor

		protected QuickCustomizeToolBase(UltraToolbarBase toolbar)
			: base("QuickCustomize_" + (toolbar != null ? toolbar.Key : string.Empty))
		{
			this.toolbar = toolbar;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The toolbar the tool customizes.
		/// </summary>
		internal UltraToolbarBase Toolbar
		{
			get { return this.toolbar; }
		}

		/// <summary>
		/// Where the open popup stands relative to the tool; below it while nothing is open.
		/// </summary>
		internal DropDownLocation DropDownLocation
		{
			get
			{
				UIElement element = this.UIElement;
				Control popupControl = this.IsMenuAgentCreated ? this.MenuAgent.PopupControl : null;

				if (element == null || element.Control == null || popupControl == null || popupControl.IsDisposed)
					return DropDownLocation.Below;

				Rectangle toolRect = element.Control.RectangleToScreen(element.Rect);
				Rectangle popupRect = popupControl.Bounds;

				if (popupRect.Top >= toolRect.Bottom - 1)
					return DropDownLocation.Below;

				if (popupRect.Bottom <= toolRect.Top + 1)
					return DropDownLocation.Above;

				if (popupRect.Left >= toolRect.Right - 1)
					return DropDownLocation.Right;

				return DropDownLocation.Left;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Drops the popup down at the screen point, as for a click on the tool.
		/// </summary>
		internal void ShowPopup(Point screenPoint)
		{
			UIElement element = this.UIElement;
			Control owner = element != null ? element.Control : null;

			if (owner == null || owner.IsDisposed || owner.Disposing)
				return;

			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			bool rightAligned = toolbarsManager != null ? toolbarsManager.RightAlignedMenusResolved : SystemInformation.RightAlignedMenus;
			Rectangle exclusionRect = new Rectangle(screenPoint.X - 1, screenPoint.Y - 1, 1, 1);

			this.DropDown(owner, screenPoint, exclusionRect, DropDownPosition.BelowExclusionRect, false, true, rightAligned, true, null);
		}

		#endregion // Methods
	}
}
