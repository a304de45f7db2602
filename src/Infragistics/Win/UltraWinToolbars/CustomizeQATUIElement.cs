namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the menu item that opens the QAT customization dialog
	/// </summary>
	public class CustomizeQATUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets GetMenuUIElement reuse the element.
		/// </summary>
		internal CustomizeQATUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
