using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A column's cells in one rows collection: the column's reference scoped to the rows.
	/// </summary>
	internal class NestedColumnReference : NestedReference
	{
		private UltraGridColumn column;

		internal NestedColumnReference( RowsCollection rows, UltraGridColumn column )
			: base( rows, column.CalcReference, column )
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
			get { return this.Rows.CalcReference; }
		}

		public override bool IsDisposedReference
		{
			get { return this.column.Disposed || this.Rows.CalcReference.IsDisposedReference; }
		}
	}
}
