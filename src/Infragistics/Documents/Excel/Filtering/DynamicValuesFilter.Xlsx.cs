namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The filter of a dynamicFilter element as the .xlsx load manager reads it, or of an AUTOFILTER12 record as the .xls
	// load manager reads it (its bounds are serial dates in both).
	public abstract partial class DynamicValuesFilter : Filter
	{
		/// <summary>
		/// The filter of a dynamicFilter element of a transitional file, whose dates are serial numbers of the loaded
		/// workbook's date system.
		/// </summary>
		internal static DynamicValuesFilter CreateDynamicValuesFilter(WorkbookLoadManager loadManager, IFilterable owner, ST_DynamicFilterType type, double? val, double? maxVal)
		{
			Workbook workbook = loadManager != null ? loadManager.Workbook : null;
			DateTime? valDate = null;
			DateTime? maxValDate = null;
			if (val.HasValue)
				valDate = ExcelCalcValue.ExcelDateToDateTime(workbook, val.Value);
			if (maxVal.HasValue)
				maxValDate = ExcelCalcValue.ExcelDateToDateTime(workbook, maxVal.Value);

			return CreateDynamicValuesFilter(owner, type, val, valDate, maxValDate);
		}
	}
}
