using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The single target component member in an <see cref="WorksheetDataTable"/>.
	/// </summary>
	internal sealed class DataTableInteriorFormula : SingleTargetFormula, IRegionBlockingSingleCellComponent
	{
		private readonly WorksheetDataTable _dataTable;

		internal DataTableInteriorFormula(WorksheetDataTable dataTable) :
			base(dataTable)
		{
			this._dataTable = dataTable;
            // Starts with a numeric zero, so the cell has a value before the table is calculated.
            this.CalculatedValue = new ExcelCalcValue(0.0);
        }

		IRegionBlockingValue IRegionBlockingSingleCellComponent.OwningValue
		{
			get
			{
				return this._dataTable;
			}
		}

        #region FormulaBase Overrides

        /// <summary>
        /// The clone shares the same WorksheetDataTable.
        /// </summary>
        internal override Formula Clone()
		{
			return new DataTableInteriorFormula(this._dataTable);
		}

		internal override bool IsDataTableInteriorFormula
		{
			get
			{
				return true;
			}
		}
		#endregion //FormulaBase Overrides

		#region Base class overrides

		// The calc engine expects to find sparse formula data table
		// entries in the owner -  the WorksheetDataTable

		/// <summary>
		/// Returns true if our cell contains the primary owning value as far
		/// as Excel reference calcs are concerned.
		/// </summary>
		public override bool IsTargetThePrimaryOwnerOfValue
		{
			get
			{
				CellCalcReference targetCell = this.TargetReference as CellCalcReference;

				WorksheetRegion region = this._dataTable.InteriorCells;

				// Only the top-left interior cell counts as the primary owner. The result is false
				// when the interior region is null or the target is not a cell.
				if (targetCell != null
					&& region != null
					&& targetCell.Row.Index == region.FirstRow)
					return targetCell.ColumnIndex == region.FirstColumnInternal;

				return false;
			}
		}
		#endregion //Base class overrides	

		#region Properties

		public WorksheetDataTable DataTable
		{
			get
			{
				return this._dataTable;
			}
		}
		#endregion // Properties
	}
}
