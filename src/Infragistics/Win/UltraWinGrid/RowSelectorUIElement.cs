using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row selector of a data row.
	/// </summary>
	public class RowSelectorUIElement : RowSelectorUIElementBase
	{
		internal RowSelectorUIElement( UIElement parent ) : base( parent )
		{
		}
	}
}
