using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row as the provider of the text and appearance of the elements it hands its text to (the text of a cell
	/// shown on a cell button: the row's text of the cell's column).
	/// </summary>
	public partial class UltraGridRow
	{
		#region IUIElementProvider

		UIElementBorderStyle IUIElementProvider.GetBorderStyle( UIElement element )
		{
			return UIElementBorderStyle.None;
		}

		Cursor IUIElementProvider.GetCursor( UIElement element )
		{
			return null;
		}

		Border3DSide IUIElementProvider.GetBorderSides( UIElement element )
		{
			return Border3DSide.All;
		}

		void IUIElementProvider.InitElementAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		#endregion // IUIElementProvider

		#region IUIElementTextProvider

		/// <summary>
		/// The text of the cell whose element holds the text element.
		/// </summary>
		string IUIElementTextProvider.GetText( DependentTextUIElement element )
		{
			UltraGridColumn column = element.GetContext( typeof( UltraGridColumn ), true ) as UltraGridColumn;
			return null != column ? this.GetCellText( column ) : string.Empty;
		}

		bool IUIElementTextProvider.IsMultiLine( DependentTextUIElement element )
		{
			return false;
		}

		bool IUIElementTextProvider.WrapText( DependentTextUIElement element )
		{
			return ( (IUIElementTextProvider)this ).IsMultiLine( element );
		}

		void IUIElementTextProvider.GetTextPadding( DependentTextUIElement element, ref Size padding )
		{
		}

		bool IUIElementTextProvider.IsVertical( DependentTextUIElement element )
		{
			return false;
		}

		void IUIElementTextProvider.AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect )
		{
		}

		HotkeyPrefix IUIElementTextProvider.HotkeyPrefix( DependentTextUIElement element )
		{
			return HotkeyPrefix.None;
		}

		#endregion // IUIElementTextProvider
	}
}
