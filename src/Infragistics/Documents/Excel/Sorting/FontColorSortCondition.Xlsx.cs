using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Sorting
{
	// The condition of a file's sortCondition element as the load managers read it.
	public partial class FontColorSortCondition
	{
		/// <summary>
		/// The condition of a sortCondition element: the font colour of the differential format with the id.
		/// </summary>
		internal static FontColorSortCondition CreateFontColorSortCondition( WorkbookLoadManager loadManager, uint? dxfId, SortDirection sortDirection )
		{
			WorksheetCellFormatData dxf = FillSortCondition.GetDxf( loadManager, dxfId );
			WorkbookColorInfo colorInfo = dxf != null ? dxf.Font.ColorInfo : null;
			return colorInfo != null ? new FontColorSortCondition( colorInfo, sortDirection ) : null;
		}
	}
}
