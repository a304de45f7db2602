using System.Globalization;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	// The sort by the font colour of the cells (ECMA-376 Part 1, 18.3.1.92, sortBy="fontColor"). The cells with the
	// colour come first (Ascending) or last (Descending); the others keep their order among themselves.

	/// <summary>
	/// A sort condition that orders the cells by whether their font has a colour.
	/// </summary>
	public partial class FontColorSortCondition : SortCondition, IColorSortCondition
	{
		private readonly WorkbookColorInfo fontColorInfo;

		/// <summary>
		/// A condition that puts the cells whose font has the colour first (Ascending) or last (Descending).
		/// </summary>
		public FontColorSortCondition( WorkbookColorInfo fontColorInfo, SortDirection sortDirection = SortDirection.Ascending )
			: base( sortDirection )
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull( fontColorInfo, "fontColorInfo" );
			this.fontColorInfo = fontColorInfo;
		}

		/// <summary>
		/// Gets the font colour the cells are sorted by.
		/// </summary>
		public WorkbookColorInfo FontColorInfo
		{
			get { return this.fontColorInfo; }
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.fontColor; }
		}

		internal override int CompareCells( WorksheetRow rowX, short columnX, WorksheetRow rowY, short columnY, CultureInfo culture, bool caseSensitive )
		{
			return SortCondition.CompareByMatch(
				object.Equals( rowX.GetResolvedCellFormat( columnX ).FontColorInfoResolved ?? WorkbookColorInfo.Automatic, this.fontColorInfo ),
				object.Equals( rowY.GetResolvedCellFormat( columnY ).FontColorInfoResolved ?? WorkbookColorInfo.Automatic, this.fontColorInfo ),
				this.SortDirection );
		}

		// The cells are compared by their font colour, not by their values.
		internal override int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			return 0;
		}

		TResult IColorSortCondition.Accept<TArg, TResult>( IColorSortConditionVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitFontColorSortCondition( this, arg );
		}
	}
}
