using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of a column, named by the column's key under its band; it carries the column's
	/// formula, whose values go to the column's cells.
	/// </summary>
	internal class ColumnReference : FormulaRefBase
	{
		private UltraGridColumn column;

		internal ColumnReference( UltraGridColumn column ) : base( column.Layout, column )
		{
			this.column = column;
		}

		internal UltraGridColumn Column
		{
			get { return this.column; }
		}

		public override string ElementName
		{
			get { return this.column.FormulaHolder.ReferenceName; }
		}

		public override RefBase BaseParent
		{
			get { return this.column.Band.CalcReference; }
		}

		public override bool IsDisposedReference
		{
			get { return this.column.Disposed || null == this.column.Band || ! this.column.Band.IsStillValid; }
		}
	}
}
