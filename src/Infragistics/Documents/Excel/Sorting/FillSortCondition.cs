using System.Globalization;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	// The sort by the fill of the cells (ECMA-376 Part 1, 18.3.1.92, sortBy="cellColor"). The cells with the fill
	// come first (Ascending) or last (Descending); the others keep their order among themselves.

	/// <summary>
	/// A sort condition that orders the cells by whether they have a fill.
	/// </summary>
	public partial class FillSortCondition : SortCondition, IColorSortCondition
	{
		private readonly CellFill fill;

		/// <summary>
		/// A condition that puts the cells with the fill first (Ascending) or last (Descending).
		/// </summary>
		public FillSortCondition( CellFill fill, SortDirection sortDirection = SortDirection.Ascending )
			: base( sortDirection )
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull( fill, "fill" );
			this.fill = fill;
		}

		/// <summary>
		/// Gets the fill the cells are sorted by.
		/// </summary>
		public CellFill Fill
		{
			get { return this.fill; }
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.cellColor; }
		}

		internal override int CompareCells( WorksheetRow rowX, short columnX, WorksheetRow rowY, short columnY, CultureInfo culture, bool caseSensitive )
		{
			return SortCondition.CompareByMatch(
				object.Equals( rowX.GetResolvedCellFormat( columnX ).FillResolved, this.fill ),
				object.Equals( rowY.GetResolvedCellFormat( columnY ).FillResolved, this.fill ),
				this.SortDirection );
		}

		// The cells are compared by their fill, not by their values.
		internal override int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			return 0;
		}

		TResult IColorSortCondition.Accept<TArg, TResult>( IColorSortConditionVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitFillSortCondition( this, arg );
		}
	}
}
