using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The area of a data row that holds its cells.
	/// </summary>
	public class RowCellAreaUIElement : RowCellAreaUIElementBase
	{
		internal RowCellAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Returns a cell element for a column position, reusing one of oldElems when there is one.
		/// </summary>
		/// <param name="oldElems">The existing elements that can be reused.</param>
		/// <returns>The cell element.</returns>
		protected override CellUIElementBase CreateCellUIElement( UIElementsCollection oldElems )
		{
			CellUIElement cellElement = ExtractExistingElement( oldElems, typeof( CellUIElement ), true ) as CellUIElement;

			return null == cellElement ? new CellUIElement( this ) : cellElement;
		}
	}
}
