namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the menu item that opens the ribbon customization dialog
	/// </summary>
	public class CustomizeRibbonUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets GetMenuUIElement reuse the element.
		/// </summary>
		internal CustomizeRibbonUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
