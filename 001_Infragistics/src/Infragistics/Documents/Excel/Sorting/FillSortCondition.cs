using System.Globalization;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	// Written from its callers (the .xlsx sortCondition readers, which make it from the differential format the
	// condition names, and the save managers): the sort by the fill of the cells (ECMA-376 Part 1, 18.3.1.92,
	// sortBy="cellColor"). The cells with the fill come first (Ascending) or last (Descending); the others keep their
	// order among themselves.

	/// <summary>
	/// A sort condition that orders the cells by whether they have a fill.
	/// </summary>
	public class FillSortCondition : SortCondition, IColorSortCondition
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

		/// <summary>
		/// The condition of a sortCondition element: the fill of the differential format with the id.
		/// </summary>
		internal static FillSortCondition CreateFillSortCondition( WorkbookLoadManager loadManager, uint? dxfId, SortDirection sortDirection )
		{
			WorksheetCellFormatData dxf = FillSortCondition.GetDxf( loadManager, dxfId );
			return dxf != null && dxf.Fill != null ? new FillSortCondition( dxf.Fill, sortDirection ) : null;
		}

		/// <summary>
		/// The differential format a file's sort condition names by its id (null for none or an id out of range).
		/// </summary>
		internal static WorksheetCellFormatData GetDxf( WorkbookLoadManager loadManager, uint? dxfId )
		{
			if ( dxfId.HasValue == false || loadManager.Dxfs.Count <= dxfId.Value )
				return null;

			return loadManager.Dxfs[ (int)dxfId.Value ];
		}

		internal override int CompareCells( WorksheetRow rowX, short columnX, WorksheetRow rowY, short columnY, CultureInfo culture, bool caseSensitive )
		{
			return SortCondition.CompareByMatch(
				object.Equals( rowX.GetResolvedCellFormat( columnX ).Fill, this.fill ),
				object.Equals( rowY.GetResolvedCellFormat( columnY ).Fill, this.fill ),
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
