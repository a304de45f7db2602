using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Shows a band's filter UI for a column in place of the grid's filter drop down.
	/// </summary>
	public interface IFilterUIProvider
	{
		/// <summary>
		/// Shows the filter UI of the column's filter over the rows, next to the screen rectangle; the list holds the
		/// filter values the grid loaded.
		/// </summary>
		void Show( ColumnFilter columnFilter, RowsCollection rows, Rectangle exclusionRect, ValueList list );
	}
}
