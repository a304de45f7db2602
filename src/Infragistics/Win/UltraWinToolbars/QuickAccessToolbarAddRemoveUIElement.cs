namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the menu item that adds or removes a tool from the QAT
	/// </summary>
	public class QuickAccessToolbarAddRemoveUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets GetMenuUIElement reuse the element.
		/// </summary>
		internal QuickAccessToolbarAddRemoveUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
