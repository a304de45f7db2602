/*
 * Represents a single-target formula used for named references. It can be built from an encoded
 * reference mode and formula type, copied from another named-reference formula, or rebuilt from
 * any single-target formula's postfix tokens. When rebuilding, each token is cloned and, if the
 * source formula sits on a worksheet, then passed through a 3D token converter.
 */
using System;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// NamedReferenceFormula defines the formula that will be used by a WorkbookReference instance
	/// </summary>
	internal class NamedReferenceFormula : SingleTargetFormula
	{
		// Pass in the reference mode so we pick up the correct tokens found in the extended reference token.
		//
		#region NamedReferenceFormula(byte creationCellReferenceModeEncoded, FormulaType type)
		internal NamedReferenceFormula(byte creationCellReferenceModeEncoded, FormulaType type)
			: base(creationCellReferenceModeEncoded, type)
		{
		}
		#endregion NamedReferenceFormula(byte creationCellReferenceModeEncoded, FormulaType type)

		#region NamedReferenceFormula(NamedReferenceFormula formula)
		internal NamedReferenceFormula(NamedReferenceFormula formula)
			: base(formula, false)
		{
		}
		#endregion NamedReferenceFormula(NamedReferenceFormula formula)

		// Now create the reference tokens based on the current reference mode.
		//
		#region NamedReferenceFormula(SingleTargetFormula formula)
		internal NamedReferenceFormula(SingleTargetFormula formula)
			: base((byte)formula.Workbook.CellReferenceMode, FormulaType.SingleCellRef)
		{
			FormulaContext context = new FormulaContext(formula.Workbook, formula);

			// The converter is null when the source has no sheet or is not on a worksheet, so
			// tokens are only cloned.
			To3DTokenConverter converter = formula.Sheet != null && formula.Sheet.Type == SheetType.Worksheet ?
				To3DTokenConverter.Initialize(context) : null;

			FormulaToken[] list = new FormulaToken[formula.PostfixTokenList.Length];

			for (int i = 0; i < list.Length; i++)
			{
				FormulaToken token = formula.PostfixTokenList[i];

				// Cloning first means the converter works on copies, leaving the source formula's
				// token list as it was.
				FormulaToken clone = token.Accept<FormulaToken>(CloneTokenVisitor.Instance);

				if (null != converter)
					clone = clone.Accept<FormulaToken>(converter);

				list[i] = clone;
			}

			// Reset runs only after every token has been converted with the same initialized
			// context.
			if (converter != null)
				converter.Reset();

			this.PostfixTokenList = list;
		}
		#endregion NamedReferenceFormula(SingleTargetFormula formula)

		#region BASE CLASS OVERRIDES
		internal override Formula Clone()
		{
			return new NamedReferenceFormula(this);
		}
        #endregion // BASE CLASS OVERRIDES

		#region RefreshInCalcNetwork
		internal override void RefreshInCalcNetwork()
		{
			RefBase targetReference = this.TargetReference;
			// This skips a missing target, or one now holding a different formula, so a stale
			// formula never replaces the current one.
			if (null != targetReference && targetReference.Formula == this)
				targetReference.SetFormula(this, false, true, false);
		}
		#endregion // RefreshInCalcNetwork
	}
}
