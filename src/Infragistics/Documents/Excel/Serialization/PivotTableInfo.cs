using System;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A pivot table of a worksheet kept for the round trip: the pivot table part as loaded (the cached xml structure)
	/// and the data of the pivot cache definition part it relates to, when there is one.
	/// </summary>
	internal class PivotTableInfo
	{
		private readonly object _pivotTableData;
		private readonly RoundTripControlData _pivotCacheDefinitionData;

		internal PivotTableInfo( object pivotTableData, RoundTripControlData pivotCacheDefinitionData )
		{
			_pivotTableData = pivotTableData;
			_pivotCacheDefinitionData = pivotCacheDefinitionData;
		}

		internal RoundTripControlData PivotCacheDefinitionData
		{
			get { return _pivotCacheDefinitionData; }
		}

		internal object PivotTableData
		{
			get { return _pivotTableData; }
		}
	}
}
