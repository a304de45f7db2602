/*
 * A one-cell piece that gives, through OwningValue, the IRegionBlockingValue whose blocked cells
 * it is part of.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	internal interface IRegionBlockingSingleCellComponent
	{
		IRegionBlockingValue OwningValue { get; }
	}
}
