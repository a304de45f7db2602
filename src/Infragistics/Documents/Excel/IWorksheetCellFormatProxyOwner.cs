/*
 * The owner a WorksheetCellFormatProxy calls, passing itself as sender: before and after format
 * values change, to check format options, and to get the adjacent format data used to resolve a
 * border value.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetCellFormatProxyOwner
	{
		WorksheetCellFormatData GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue);
		void OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options);
		void OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values);
		void VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions);
	}
}
