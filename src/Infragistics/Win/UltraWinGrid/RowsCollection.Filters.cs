using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Column filters

		private ColumnFiltersCollection columnFilters;
		private int verifiedRowFiltersVersion = int.MinValue;

		/// <summary>
		/// The column filters of the rows themselves, which filter them when the band's row filter
		/// mode is SiblingRowsOnly.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ColumnFiltersCollection ColumnFilters
		{
			get
			{
				if ( null == this.columnFilters )
				{
					this.columnFilters = new ColumnFiltersCollection( this.Band );
					this.columnFilters.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnColumnFiltersChanged );
				}

				return this.columnFilters;
			}
		}

		/// <summary>
		/// Whether the rows' own column filters have been allocated.
		/// </summary>
		internal bool HasColumnFilters
		{
			get { return null != this.columnFilters; }
		}

		/// <summary>
		/// The filters that filter the rows: their own when the band filters sibling rows only,
		/// else the band's; null when those are not allocated.
		/// </summary>
		internal ColumnFiltersCollection ActiveColumnFilters
		{
			get
			{
				UltraGridBand band = this.Band;
				if ( RowFilterMode.SiblingRowsOnly == band.RowFilterModeResolved )
					return this.columnFilters;

				return band.HasColumnFilters ? band.ColumnFilters : null;
			}
		}

		/// <summary>
		/// The filters that filter the rows, allocated when they are not yet.
		/// </summary>
		internal ColumnFiltersCollection ActiveColumnFiltersForceAllocation
		{
			get
			{
				UltraGridBand band = this.Band;
				return RowFilterMode.SiblingRowsOnly == band.RowFilterModeResolved ? this.ColumnFilters : band.ColumnFilters;
			}
		}

		/// <summary>
		/// The number of the rows that the filters leave in.
		/// </summary>
		[Browsable( false )]
		public int FilteredInRowCount
		{
			get
			{
				int count = 0;
				foreach ( UltraGridRow row in this )
				{
					if ( !row.IsFilteredOut )
						count++;
				}
				return count;
			}
		}

		/// <summary>
		/// Whether any of the filters that filter the rows has conditions.
		/// </summary>
		internal bool AreAnyFiltersActive
		{
			get
			{
				ColumnFiltersCollection filters = this.ActiveColumnFilters;
				return null != filters && filters.IsAnyColumnFilterActive;
			}
		}

		/// <summary>
		/// Applies the filters again to the rows made so far when the rows' or the band's filters
		/// changed since they were last applied; the scroll counts above are dirtied.
		/// </summary>
		internal void EnsureFiltersEvaluated( )
		{
			UltraGridBand band = this.Band;
			if ( this.inEnsureFiltersEvaluated || null == band )
				return;

			int version = this.rowFiltersVersion + band.RowFiltersVersion;
			if ( version == this.verifiedRowFiltersVersion )
				return;

			this.inEnsureFiltersEvaluated = true;
			try
			{
				this.verifiedRowFiltersVersion = version;

				ColumnFiltersCollection filters = this.ActiveColumnFilters;
				UltraGridRow[] rows = this.UnSortedActualRows.ToArray( false, false );
				for ( int i = 0; i < rows.Length; i++ )
				{
					if ( null != rows[ i ] )
						rows[ i ].ApplyFilters( filters );
				}

				this.SparseArray.DirtyScrollCount( );
				this.DirtyParentRowScrollCount( false );
			}
			finally
			{
				this.inEnsureFiltersEvaluated = false;
			}
		}

		private void OnColumnFiltersChanged( PropChangeInfo propChange )
		{
			this.BumpRowFiltersVersion( );

			UltraGridLayout layout = this.Layout;
			if ( null != layout )
			{
				layout.BumpScrollableRowCountVersion( );
				layout.RowScrollRegions.DirtyAllVisibleRows( );
				layout.DirtyGridElement( );
			}

			this.NotifyPropChange( PropertyIds.ColumnFilters, propChange );
		}

		#endregion // Column filters
	}
}
