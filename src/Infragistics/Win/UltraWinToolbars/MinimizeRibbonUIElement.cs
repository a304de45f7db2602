namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the menu item that toggles whether the ribbon is minimized
	/// </summary>
	public class MinimizeRibbonUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets GetMenuUIElement reuse the element.
		/// </summary>
		internal MinimizeRibbonUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
