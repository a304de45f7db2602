using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of a cell, named by its column under its row's reference. Its value is the
	/// cell's value; a value the column's formula calculates is written to the cell.
	/// </summary>
	internal class CellReference : FormulaTargetRefBase
	{
		private UltraGridCell cell;

		internal CellReference( UltraGridCell cell ) : base( cell.Column.Layout, cell )
		{
			this.cell = cell;
		}

		internal UltraGridCell Cell
		{
			get { return this.cell; }
		}

		internal override UltraGridColumn ColumnContext
		{
			get { return this.cell.Column; }
		}

		internal override FormulaRefBase ContainingFormulaRef
		{
			get { return this.cell.Column.CalcReference; }
		}

		public override string ElementName
		{
			get { return this.cell.Column.FormulaHolder.ReferenceName; }
		}

		public override RefBase BaseParent
		{
			get { return this.cell.Row.CalcReference; }
		}

		public override UltraCalcValue Value
		{
			get { return new UltraCalcValue( this.cell.Row.GetCellValue( this.cell.Column ) ); }
			set
			{
				RowReference rowReference = this.cell.Row.CalcReference as RowReference;
				object cellValue = null != value ? value.GetResolvedValue( ) : null;
				if ( null != rowReference )
					rowReference.inCellReferenceValueSet = true;
				try
				{
					this.cell.Row.dataChangedViaCalcManager = true;
					this.cell.Value = cellValue;
				}
				finally
				{
					this.cell.Row.dataChangedViaCalcManager = false;
					if ( null != rowReference )
						rowReference.inCellReferenceValueSet = false;
				}
			}
		}

		public override bool IsDisposedReference
		{
			get { return this.cell.Disposed || ! this.cell.Row.IsStillValid; }
		}
	}
}
