namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the menu item that moves the QAT above or below the ribbon
	/// </summary>
	public class QuickAccessToolbarPositionUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets GetMenuUIElement reuse the element.
		/// </summary>
		internal QuickAccessToolbarPositionUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
