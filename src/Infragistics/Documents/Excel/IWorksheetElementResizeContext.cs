/*
 * Declares an internal context whose single flag reports whether it has hidden changes.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetElementResizeContext
	{
		bool HasHiddenChanges { get; }
	}
}
