using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of a popup menu's own items that are not menu items (the scroll buttons and the
	/// chevron that shows the full menu): an element that shows an image in its middle.
	/// </summary>
	public abstract class PopupMenuSpecialItemUIElement : UIElement
	{
		#region Constructor

		internal PopupMenuSpecialItemUIElement(UIElement parent)
			: base(parent)
		{
		}

		#endregion // Constructor

		#region Properties

		internal MenuAgentBase MenuAgent
		{
			get
			{
				PopupControlBase popupControl = this.Control as PopupControlBase;
				return popupControl != null ? popupControl.MenuAgent : null;
			}
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				MenuAgentBase menuAgent = this.MenuAgent;
				return menuAgent != null ? menuAgent.ToolbarsManager : null;
			}
		}

		/// <summary>
		/// Whether the menu's icon area shows behind the item.
		/// </summary>
		internal virtual bool DrawIconArea
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the item is drawn as active (hot tracked).
		/// </summary>
		protected internal virtual bool DrawAsActive
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The element that shows the item's image within the rectangle, or null.
		/// </summary>
		protected internal virtual ImageUIElementBase GetImageElement(UIElementsCollection oldElements, Rectangle rectParent)
		{
			return null;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.DrawAsActive ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			MenuAgentBase menuAgent = this.MenuAgent;

			if (menuAgent != null)
				menuAgent.ResolveMenuAppearance(ref appearance, ref requestedProps, this);
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			ImageUIElementBase imageElement = this.GetImageElement(oldElements, this.RectInsideBorders);

			if (imageElement != null)
				this.ChildElements.Add(imageElement);
		}

		#endregion // Methods
	}
}
