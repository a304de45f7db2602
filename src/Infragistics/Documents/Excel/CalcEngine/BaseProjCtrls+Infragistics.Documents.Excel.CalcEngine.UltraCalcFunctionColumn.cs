/*
 * Returns the one-based column number of the formula's own cell when called without arguments, or
 * of the start of a reference argument; references it cannot place give #REF!.
 */
using System.Collections.ObjectModel;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionColumn : BuiltInFunctionBase
	{
		/// <summary>
		/// Sentinel for contexts that have no single column; real column numbers are at least 1, so
		/// it cannot clash with one.
		/// </summary>
		const int ReferenceErrorIndex = -1;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int columnNumber;
			if (argumentCount == 0)
			{
				columnNumber = GetColumnNumberFromReference( numberStack.FormulaOwner );
			}
			else
			{
				ExcelCalcValue item = numberStack.Pop();
				// Errors pass through unchanged; other non-references give #VALUE!.
				if (!item.IsReference)
				{
					if (item.IsError)
						return item;

					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				columnNumber = GetColumnNumberFromReference( item.ToReference() );
			}

			if (columnNumber == ReferenceErrorIndex)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			return new ExcelCalcValue(columnNumber);
		}



		/// <summary>
		/// Tests the context's kind in turn: a cell or temporary cell gives its own column, and a
		/// region or a one-region collection gives its first column. Anything else, including a
		/// collection of several regions, gives ReferenceErrorIndex. A region whose first column
		/// index is 2 yields 3.
		/// </summary>
		private static int GetColumnNumberFromReference( IExcelCalcReference reference )
		{
			CellCalcReference cellRef = reference.Context as CellCalcReference;
			if (cellRef != null)
				return cellRef.ColumnIndex + 1;

			WorksheetRegion region = reference.Context as WorksheetRegion;
			if (region != null)
				return region.FirstColumn + 1;

			ReadOnlyCollection<WorksheetRegion> regions = reference.Context as ReadOnlyCollection<WorksheetRegion>;
			if (regions != null)
			{
				if (regions.Count != 1)
					return ReferenceErrorIndex;

				return regions[0].FirstColumn + 1;
			}

			TempCellCalcReference tempRef = reference.Context as TempCellCalcReference;
			if (tempRef != null)
				return tempRef.ColumnIndex + 1;

			return ReferenceErrorIndex;
		}

		public override string Name
		{
			get { return "column"; }
		}


		public override int MinArgs
		{
			get { return 0; }
		}

        public override int MaxArgs
        {
            get { return 1; }
        }

		// This formula only uses the reference, it does not use any of the values within the reference.
		// It should not dereference it.
		internal override bool WillParameterBeDereferenced( int parameterIndex )
		{
			return false;
		}
	}
}
