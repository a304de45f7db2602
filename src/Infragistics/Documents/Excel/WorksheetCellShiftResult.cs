/*
 * Bundles a cell shift's CellShiftResult with the list of worksheet tables it modified; both
 * fields are set only by the constructor.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	struct WorksheetCellShiftResult
	{
		#region Member Variables

		internal readonly CellShiftResult Result;
		internal readonly List<WorksheetTable> TablesModified;

		#endregion //Member Variables

		#region Constructor
		internal WorksheetCellShiftResult(CellShiftResult result, List<WorksheetTable> tablesModified)
		{
			this.Result = result;
			this.TablesModified = tablesModified;
		}
		#endregion //Constructor
	}
}
