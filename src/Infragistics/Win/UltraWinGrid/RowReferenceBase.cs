/*
 * Resolves calc-network names for one grid row. The row's own name is the band's calc name
 * followed by the row's calc index in parentheses, and its parent is the reference of the row's
 * rows collection. A name looked up in the row resolves to one of three things: a cell, the rows
 * of a child band, or a missing-column reference. Summary names are passed on to the rows
 * collection.
 */
using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base of a row's reference: the band's name scoped by the row's index, under the reference of
	/// the row's rows collection; its items are the row's cells and child bands.
	/// </summary>
	internal abstract class RowReferenceBase : UltraGridRefBase
	{
		private UltraGridRow row;

		internal RowReferenceBase( UltraGridRow row ) : base( row.Layout, row )
		{
			this.row = row;
		}

		internal UltraGridRow Row
		{
			get { return this.row; }
		}

		internal override UltraGridBand BandContext
		{
			get { return this.row.Band; }
		}

		public override string ElementName
		{
			// For example, a band named Orders and a calc index of 3 give "Orders(3)".
			get { return this.row.Band.CalcReferenceName + "(" + RefUtils.GetRowCalcIndex( this.row ) + ")"; }
		}

		public override RefBase BaseParent
		{
			get { return this.row.ParentCollection.CalcReference; }
		}

		public override string AbsoluteName
		{
			get
			{
				// The rows collection's own reference is skipped, so the path goes straight from
				// its parent to this row.
				RefBase rowsParent = this.row.ParentCollection.CalcReference.BaseParent;
				return rowsParent.AbsoluteName + "/" + this.ElementName;
			}
		}

		public override IUltraCalcReference FindItem( string name )
		{
			UltraGridColumn column = RefUtils.GetColumn( this.row.Band, name, false );
			if ( null == column )
				return RefUtils.CreateMissingColumnReference( this.row.Band, name );

			// A chaptered column resolves to the rows of the row's child band of that name, not to
			// a cell.
			if ( column.IsChaptered )
				return RefUtils.GetBandRowsReference( this.Layout, name, this.row.ChildBands[ name ].Rows );

			return RefUtils.GetCellReference( this.row, column );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			// A row holds only one item per name, so FindAll gives the same result as FindItem.
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return this.row.ParentCollection.CalcReference.FindSummaryItem( name );
		}

		public override bool IsDisposedReference
		{
			get { return ! this.row.IsStillValid; }
		}
	}
}
