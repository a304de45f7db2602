using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A range of a column's cells, from the row of one reference to the row of the other (for example
	/// [Price](0):[Price](4), or relative rows around the row a formula is calculated for). It is resolved for a
	/// rows collection and the row of the formula into the range of the cells of the two end rows.
	/// </summary>
	internal class RangeReference : UltraGridRefBase
	{
		private UltraGridColumn column;
		private RefParser fromParser;
		private RefParser toParser;
		private RefTuple fromTuple;
		private RefTuple toTuple;

		internal RangeReference( UltraGridColumn column, RefParser fromParser, RefParser toParser, RefTuple fromTuple, RefTuple toTuple )
			: base( column.Layout, column )
		{
			this.column = column;
			this.fromParser = fromParser;
			this.toParser = toParser;
			this.fromTuple = fromTuple;
			this.toTuple = toTuple;
		}

		/// <summary>
		/// The column whose cells the range holds.
		/// </summary>
		internal UltraGridColumn Column
		{
			get { return this.column; }
		}

		public override string ElementName
		{
			get { return this.fromParser.ToString( ) + ":" + this.toParser.ToString( ); }
		}

		public override RefBase BaseParent
		{
			get { return this.column.CalcReference.BaseParent; }
		}

		public override bool IsRange
		{
			get { return true; }
		}

		public override bool IsDisposedReference
		{
			get { return this.column.Disposed; }
		}

		/// <summary>
		/// The range of the column's cells in the rows: from the row the from end names to the row the to end names
		/// (a relative end counts from the row context, an end that names all rows takes the first or the last row),
		/// in the order of the rows. An error reference when the rows hold no such row.
		/// </summary>
		internal IUltraCalcReference GetResolvedRangeReference( RowsCollection rows, UltraGridRow rowContext )
		{
			UltraGridRow fromRow = this.GetEndRow( rows, rowContext, this.fromTuple, true );
			UltraGridRow toRow = this.GetEndRow( rows, rowContext, this.toTuple, false );

			if ( null == fromRow || null == toRow )
				return new UltraCalcReferenceError( this.ElementName, Infragistics.Shared.SR.GetString( "LER_Calc_InvalidReference", this.ElementName ) );

			if ( rows.IndexOf( fromRow ) > rows.IndexOf( toRow ) )
			{
				UltraGridRow swap = fromRow;
				fromRow = toRow;
				toRow = swap;
			}

			RefBase from = RefUtils.GetCellReference( fromRow, this.column ) as RefBase;
			RefBase to = RefUtils.GetCellReference( toRow, this.column ) as RefBase;

			if ( null == from || null == to )
				return new UltraCalcReferenceError( this.ElementName, Infragistics.Shared.SR.GetString( "LER_Calc_InvalidReference", this.ElementName ) );

			return new RefRange( from, to );
		}

		private UltraGridRow GetEndRow( RowsCollection rows, UltraGridRow rowContext, RefTuple tuple, bool isFrom )
		{
			if ( null == rows || rows.Count == 0 )
				return null;

			switch ( tuple.Scope )
			{
				case RefTuple.RefScope.Index:
					return RefUtils.GetRow( rows, tuple.ScopeIndex );

				case RefTuple.RefScope.RelativeIndex:
					if ( null == rowContext || rowContext.ParentCollection != rows )
						return null;

					return RefUtils.GetRow( rows, RefUtils.GetRowCalcIndex( rowContext ) + tuple.ScopeIndex );

				default:
					return isFrom ? rows[ 0 ] : rows[ rows.Count - 1 ];
			}
		}
	}
}
