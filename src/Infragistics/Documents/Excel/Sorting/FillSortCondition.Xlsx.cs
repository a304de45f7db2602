using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Sorting
{
	// The condition of a file's sortCondition element as the load managers read it.
	public partial class FillSortCondition
	{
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
	}
}
