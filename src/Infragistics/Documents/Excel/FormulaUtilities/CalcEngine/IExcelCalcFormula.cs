/*
 * Declares what the calc engine needs from a formula: its text, the reference it belongs to and
 * its target, its fixed references, and a separate set of dynamic references that can be added one
 * at a time, counted and cleared of stale entries.
 */
using Infragistics;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal interface IExcelCalcFormula
	{
		bool AddDynamicReference(IExcelCalcReference reference);
		IExcelCalcReference BaseReference { get; }
		IExcelCalcReferenceCollection DynamicReferences { get; }
		ExcelCalcValue Evaluate(IExcelCalcReference reference);
		string FormulaString { get; }
		IExcelCalcReferenceCollection References { get; }
		RefBase TargetReference { get; }
		int GetDynamicReferenceCount();
		void ClearStaleDynamicReferences(ExcelCalcEngine calcEngine);
	}
}
