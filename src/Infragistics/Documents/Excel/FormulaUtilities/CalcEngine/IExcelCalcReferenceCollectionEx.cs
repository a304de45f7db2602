using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	// The references a calc reference depends on (its predecessors) or refers to, enumerated as IExcelCalcReference
	// (as SingleTargetFormula and the reference collections implement it).
	internal interface IExcelCalcReferenceCollectionEx : IExcelCalcReferenceCollection, IEnumerable<IExcelCalcReference>
	{
	}
}
