namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UI element for the header of the QAT customize menu
	/// </summary>
	public class QatCustomizeHeaderUIElement : PopupMenuItemUIElement
	{
		/// <summary>
		/// Adds no behaviour; the distinct type lets the header reuse its element.
		/// </summary>
		internal QatCustomizeHeaderUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}
	}
}
