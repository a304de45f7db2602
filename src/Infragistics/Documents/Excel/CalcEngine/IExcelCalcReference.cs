/*
 * Declares the members a calc reference exposes: its formula, a reference collection, an untyped
 * context, an enumerable flag, its current value and a subset test against another reference.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal interface IExcelCalcReference
	{
		IExcelCalcFormula Formula { get; }
		IExcelCalcReferenceCollection References { get; }
		/// <summary>
		/// Typed as object, so callers must cast it themselves.
		/// </summary>
		object Context { get; }
		bool IsEnumerable { get; }
		ExcelCalcValue Value { get; }
		bool IsSubsetReference(IExcelCalcReference inReference);
	}
}
