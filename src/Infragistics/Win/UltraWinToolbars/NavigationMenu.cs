using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The navigation menu of the 2010 application menu (the back stage): the column of tools at
	/// its left. A popup tool of the menu shows its contents in the back stage's content area
	/// while it is the menu's <see cref="ActiveContentTool"/>.
	/// </summary>
	[Serializable]
	public class NavigationMenu : ApplicationMenuAreaBase
	{
		#region Constants

		// The narrowest the navigation menu gets.
		private const int MinNavigationMenuWidth = 132;

		#endregion // Constants

		#region Member Variables

		private PopupToolBase activeContentTool;

		#endregion // Member Variables

		#region Constructors

		internal NavigationMenu(ApplicationMenu2010 applicationMenu)
			: base(applicationMenu)
		{
		}

		/// <summary>
		/// Creates the navigation menu from its serialized values.
		/// </summary>
		protected NavigationMenu(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The application menu the navigation menu belongs to.
		/// </summary>
		[Browsable(false)]
		public ApplicationMenu2010 ApplicationMenu2010
		{
			get { return this.FileMenu as ApplicationMenu2010; }
		}

		/// <summary>
		/// The popup tool whose contents the back stage's content area shows, or null.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PopupToolBase ActiveContentTool
		{
			get
			{
				// A tool that left the menu is no longer its content tool.
				if (this.activeContentTool != null && this.activeContentTool.Disposed)
					this.activeContentTool = null;

				return this.activeContentTool;
			}
			set
			{
				if (this.activeContentTool == value)
					return;

				this.activeContentTool = value;

				UIElement element = this.UIElement;
				if (element != null)
					element.DirtyChildElements();
			}
		}

		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (toolbarsManager == null)
					return null;

				return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.ApplicationMenu2010NavigationMenu);
			}
		}

		internal override Border3DSide BorderSides
		{
			get { return Border3DSide.Right; }
		}

		internal override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		internal override MenuItemsCollection MenuItems
		{
			get { return this.ApplicationMenu2010.MenuAgent.MenuItems; }
		}

		internal override int FirstItemIndex
		{
			get { return this.ApplicationMenu2010.MenuAgent.GetFirstItemIndex(this); }
		}

		internal override int DefaultMinWidth
		{
			get { return MinNavigationMenuWidth; }
		}

		internal override bool DefaultShowTooltips
		{
			get { return true; }
		}

		internal override bool DefaultUseLargeImages
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
				return toolbarsManager != null && toolbarsManager.UseLargeImagesOnMenuResolved;
			}
		}

		/// <summary>
		/// The element that shows the navigation menu in the open back stage, or null.
		/// </summary>
		protected override UIElement UIElement
		{
			get
			{
				ApplicationMenu2010 applicationMenu = this.ApplicationMenu2010;

				if (applicationMenu == null || !applicationMenu.HasMenuAgent)
					return null;

				PopupControlBase popupControl = applicationMenu.MenuAgent.PopupControl;

				if (popupControl == null || popupControl.IsDisposed)
					return null;

				return popupControl.ControlElement.GetDescendant(typeof(NavigationMenuAreaUIElement), this);
			}
		}

		#endregion // Properties

		#region Methods

		protected internal override UIElement GetUIElement(UIElement parent)
		{
			UIElement element = this.UIElement;

			if (element != null && element.Parent == parent)
				return element;

			return new NavigationMenuAreaUIElement(parent, this);
		}

		internal override void ResolveAppearance(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveRoleAndSettingsAppearance(role, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Hooks up the tools of the menu after deserialization.
		/// </summary>
		internal void HookupAllSubObjects()
		{
			this.Initialize(this.FileMenu);

			if (this.HasTools)
				this.HookupTools();
		}

		/// <summary>
		/// Draws the navigation menu's right edge in the 2010 style: a line that bends towards the
		/// menu at its top and bottom ends.
		/// </summary>
		internal static void DrawCurvedEdge(ref UIElementDrawParams drawParams, Rectangle rect, Color borderColor)
		{
			if (rect.Width <= 0 || rect.Height <= 0 || borderColor.IsEmpty)
				return;

			int x = rect.Right - 1;
			int curve = Math.Min(8, rect.Height / 4);

			using (Pen pen = new Pen(borderColor))
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddBezier(x - curve, rect.Top, x, rect.Top, x, rect.Top, x, rect.Top + curve);
				path.AddLine(x, rect.Top + curve, x, rect.Bottom - 1 - curve);
				path.AddBezier(x, rect.Bottom - 1 - curve, x, rect.Bottom - 1, x, rect.Bottom - 1, x - curve, rect.Bottom - 1);

				SmoothingMode oldMode = drawParams.Graphics.SmoothingMode;
				drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				drawParams.Graphics.DrawPath(pen, path);
				drawParams.Graphics.SmoothingMode = oldMode;
			}
		}

		public override string ToString()
		{
			return string.Empty;
		}

		#endregion // Methods

		#region NavigationMenuAccessibleObject

		/// <summary>
		/// MSAA object for the navigation menu; its children are the menu's tools.
		/// </summary>
		public class NavigationMenuAccessibleObject : AccessibleObjectWrapper
		{
			private readonly NavigationMenu navigationMenu;

			/// <summary>
			/// Creates the accessible object of the navigation menu.
			/// </summary>
			public NavigationMenuAccessibleObject(NavigationMenu navigationMenu)
			{
				this.navigationMenu = navigationMenu;
			}

			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.navigationMenu.UIElement;

					if (element == null || element.Control == null)
						return Rectangle.Empty;

					return element.Control.RectangleToScreen(element.Rect);
				}
			}

			public override AccessibleObject GetChild(int index)
			{
				if (!this.navigationMenu.HasTools || index < 0 || index >= this.navigationMenu.Tools.Count)
					return null;

				return this.navigationMenu.Tools[index].AccessibilityObject;
			}

			public override int GetChildCount()
			{
				return this.navigationMenu.HasTools ? this.navigationMenu.Tools.Count : 0;
			}

			public override string Name
			{
				get { return "NavigationMenu"; }
				set { }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.MenuPopup; }
			}

			public override AccessibleStates State
			{
				get { return this.navigationMenu.UIElement != null ? AccessibleStates.None : AccessibleStates.Invisible; }
			}
		}

		#endregion // NavigationMenuAccessibleObject
	}
}
