using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The rows of a rows collection that are fixed, on top of the collection's rows or at its bottom as the
	/// band's FixedRowStyle says, in the order they were fixed in (or moved to). Rows that left the collection
	/// are dropped when the collection's version was bumped.
	/// </summary>
	public class FixedRowsCollection : IEnumerable
	{
		private RowsCollection rows;
		private List<UltraGridRow> list = new List<UltraGridRow>( );
		private int version;
		private int verifiedVersion;

		internal FixedRowsCollection( RowsCollection rows )
		{
			this.rows = rows;
		}

		/// <summary>
		/// True when the rows are fixed on top, false when they are fixed at the bottom.
		/// </summary>
		public bool TopFixed
		{
			get { return FixedRowStyle.Bottom != this.rows.Band.FixedRowStyleResolved; }
		}

		/// <summary>
		/// The number of fixed rows.
		/// </summary>
		public int Count
		{
			get
			{
				this.Verify( );
				return this.list.Count;
			}
		}

		/// <summary>
		/// The fixed row at the index.
		/// </summary>
		public UltraGridRow this[ int index ]
		{
			get
			{
				this.Verify( );
				return this.list[ index ];
			}
		}

		/// <summary>
		/// Fixes the row, after the rows fixed before it; a row already fixed stays where it is.
		/// </summary>
		public void Add( UltraGridRow row )
		{
			if ( null == row )
				throw new ArgumentNullException( "row" );

			if ( row.ParentCollection != this.rows )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_247" ), "row" );

			if ( !this.list.Contains( row ) )
				this.list.Add( row );
		}

		/// <summary>
		/// Unfixes the row.
		/// </summary>
		public void Remove( UltraGridRow row )
		{
			this.list.Remove( row );
		}

		/// <summary>
		/// True when the row is fixed.
		/// </summary>
		public bool Contains( UltraGridRow row )
		{
			this.Verify( );
			return this.list.Contains( row );
		}

		/// <summary>
		/// Moves the fixed row to the index among the fixed rows (the last place when the index is past it).
		/// </summary>
		internal void Move( UltraGridRow row, int newIndex )
		{
			if ( !this.list.Remove( row ) )
				return;

			this.list.Insert( Math.Max( 0, Math.Min( newIndex, this.list.Count ) ), row );
		}

		/// <summary>
		/// Marks the fixed rows for checking: rows no longer in the rows collection are dropped on the next use.
		/// </summary>
		internal void BumpFixedRowsCollectionVersion( )
		{
			this.version++;
		}

		private void Verify( )
		{
			if ( this.verifiedVersion == this.version )
				return;

			this.verifiedVersion = this.version;
			this.list.RemoveAll( row => row.ParentCollection != this.rows || !row.IsStillValid );
		}

		/// <summary>
		/// The fixed rows in order.
		/// </summary>
		public IEnumerator GetEnumerator( )
		{
			this.Verify( );
			return this.list.ToArray( ).GetEnumerator( );
		}
	}
}
