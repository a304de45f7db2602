using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The part of the formula of a cell (or a name) in a shift of cells: see Formula.Shift.cs.
	internal partial class SingleTargetFormula
	{
		/// <summary>
		/// The references of the formula changed in a shift: the cell (or name) that owns it sets it again, so the
		/// calculation network takes its new references and it is calculated again. A formula of a shared formula
		/// group stays in its group.
		/// </summary>
		internal override void OnReferencesShifted()
		{
			RefBase targetReference = this.TargetReference;
			if ( targetReference != null && targetReference.Formula == this )
				targetReference.SetFormula( this, false, true, true );
		}
	}
}
