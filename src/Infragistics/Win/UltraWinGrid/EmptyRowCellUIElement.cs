using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A cell of the empty rows that fill the grid below its last row: it shows no value, only
	/// the empty row's appearance.
	/// </summary>
	public class EmptyRowCellUIElement : CellUIElementBase
	{
		/// <summary>
		/// Creates the cell element in the empty row's cell area.
		/// </summary>
		public EmptyRowCellUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// An empty row's cell has no editor element.
		/// </summary>
		internal override void PositionChildElementsHelper( UltraGridColumn column, UltraGridRow row, RowScrollRegion rsr, ColScrollRegion csr )
		{
			this.ChildElements.Clear();
		}
	}
}
