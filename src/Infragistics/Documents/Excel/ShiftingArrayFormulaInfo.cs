using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Class for storing references of an <see cref="ArrayFormula"/> formula, which will be shifted,
	/// and the new calculated values.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// When the workbook uses manual calculation, all the array formula cells and their calculated values are stored
	/// so they can be restored after the shift.
	/// </para>
	/// </remarks>
	internal class ShiftingArrayFormulaInfo
	{
		/// <summary>
		/// Null unless the workbook was in manual calculation mode when this was built. Keys are
		/// the cell addresses from before the shift.
		/// </summary>
		private readonly Dictionary<WorksheetCellAddress, ExcelCalcValue> _calculatedValues;
		private readonly WorksheetRegion _region;

		public ShiftingArrayFormulaInfo(ArrayFormula arrayFormula)
		{
			this._region = arrayFormula.CellRange;
			Workbook workbook = arrayFormula.Workbook;
			// Values are captured only in manual mode. In any other mode, or with no workbook,
			// Reapply only reapplies the formula.
			if (workbook != null && workbook.CalculationMode == CalculationMode.Manual)
			{
				this._calculatedValues = new Dictionary<WorksheetCellAddress, ExcelCalcValue>();
				foreach (WorksheetCell worksheetCell in this._region)
				{
					// The value is read before the shift, while it still sits at its old address.
					this._calculatedValues.Add(worksheetCell.Address, worksheetCell.Row.GetCellCalcReference(worksheetCell.ColumnIndexInternal).Value);
				}
			}
		}

		public void Reapply(CellShiftOperation shiftOperation, ArrayFormula arrayFormula)
		{
			// The formula is reapplied first, so the cells have formula objects that can receive
			// the stored values.
			arrayFormula.ApplyTo(this._region);
			if (this._calculatedValues != null)
			{
				Dictionary<WorksheetCellAddress, ExcelCalcValue>.Enumerator enumerator2 = this._calculatedValues.GetEnumerator();
				try
				{
					while (enumerator2.MoveNext())
					{
						KeyValuePair<WorksheetCellAddress, ExcelCalcValue> current = enumerator2.Current;
						WorksheetCellAddress address = current.Key;
                        // Each stored key is an address from before the shift. It is moved by the
                        // same operation to find the cell that now holds that value.
                        ShiftAddressResult shiftResult = shiftOperation.ShiftCellAddress(ref address);
						WorksheetRow row2 = this._region.Worksheet.Rows[address.RowIndex];
						SingleTargetFormula formula = row2.GetCellCalcReference(address.ColumnIndex).Formula;
						// A cell with no formula after the reapply keeps no stored value; its
						// saved value is dropped.
						if (formula != null)
						{
							formula.CalculatedValue = current.Value;
						}
					}
				}
				finally
				{
					enumerator2.Dispose();
				}
			}
		}
	}
}

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The single target component member in an <see cref="ArrayFormula"/>.
	/// </summary>
	internal sealed class ArrayInteriorFormula : SingleTargetFormula, IRegionBlockingSingleCellComponent
	{
		private readonly ArrayFormula _arrayFormula;

		internal ArrayInteriorFormula(ArrayFormula arrayFormula)
			: base(arrayFormula)
		{
			this._arrayFormula = arrayFormula;
		}

		IRegionBlockingValue IRegionBlockingSingleCellComponent.OwningValue
		{
			get
			{
				return this._arrayFormula;
			}
		}

		#region FormulaBase Overrides

		/// <summary>
		/// The clone stays tied to the same owning ArrayFormula, not to a copy of it.
		/// </summary>
		internal override Formula Clone()
		{
			return new ArrayInteriorFormula(this._arrayFormula);
		}

		/// <summary>
		/// Interior cells have no tokens of their own, so evaluation uses the owning array
		/// formula's tokens.
		/// </summary>
		internal override Formula FormulaOwningTokensToEvaluate
		{
			get
			{
				return this._arrayFormula;
			}
		}

		internal override bool IsArrayInteriorFormula
		{
			get
			{
				return true;
			}
		}
		#endregion //FormulaBase Overrides

		#region Base class overrides

		// The calc engine expects to find sparse array
		// entries in the owner -  the ArrayFormula

		/// <summary>
		/// Returns true if our cell contains the primary owning value as far
		/// as Excel reference calcs are concerned.
		/// </summary>
		public override bool IsTargetThePrimaryOwnerOfValue
		{
			get
			{
				CellCalcReference targetCell = this.TargetReference as CellCalcReference;

				// Only the top-left cell of the array range is the primary owner. The result is
				// false when the target is not a cell or the range is null.
				if (targetCell != null
					&& this._arrayFormula.CellRange != null
					&& targetCell.Row.Index == this._arrayFormula.CellRange.FirstRow)
					return targetCell.ColumnIndex == this._arrayFormula.CellRange.FirstColumnInternal;

				return false;
			}
		}
		#endregion //Base class overrides	
    
		#region Properties

		public ArrayFormula ArrayFormula
		{
			get
			{
				return this._arrayFormula;
			}
		}
		#endregion Properties
	}
}
