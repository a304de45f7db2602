using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Bands' versions

		/// <summary>
		/// Makes every band compute its fixed headers again.
		/// </summary>
		internal void BumpFixedHeadersVerifyVersion( )
		{
			if ( null == this.bands )
				return;

			foreach ( UltraGridBand band in this.bands )
			{
				if ( null != band )
					band.BumpFixedHeadersVerifyVersion( );
			}
		}

		/// <summary>
		/// Makes every band merge its cells again.
		/// </summary>
		internal void BumpMergedCellVersion( )
		{
			if ( null == this.bands )
				return;

			foreach ( UltraGridBand band in this.bands )
			{
				if ( null != band )
					band.BumpMergedCellVersion( );
			}
		}

		/// <summary>
		/// Makes the rows of every sorted band sort (and group) again, after the way their values
		/// compare changed.
		/// </summary>
		internal void BumpSortVersionNumber( )
		{
			if ( null == this.bands )
				return;

			bool sorted = false;
			foreach ( UltraGridBand band in this.bands )
			{
				if ( null != band && band.HasSortedColumns )
				{
					band.SortedColumns.BumpSortVersion( );
					band.BumpGroupByHierarchyVersion( );
					sorted = true;
				}
			}

			if ( sorted )
				this.DirtyGridElement( true );
		}

		/// <summary>
		/// Makes the columns of the band (of every band when band is null) choose their default
		/// editors again.
		/// </summary>
		internal void BumpVerifyEditorVersionNumber( UltraGridBand band )
		{
			if ( null != band )
			{
				foreach ( UltraGridColumn column in band.Columns )
					column.DirtyDefaultEditor( );

				return;
			}

			if ( null == this.bands )
				return;

			foreach ( UltraGridBand b in this.bands )
			{
				if ( null != b )
					this.BumpVerifyEditorVersionNumber( b );
			}
		}

		#endregion // Bands' versions

		#region Fixed rows

		/// <summary>
		/// Makes the fixed rows collections gather their rows again, after the fixed row settings
		/// changed.
		/// </summary>
		internal void BumpFixedRowsCollectionsVersion( )
		{
			this.fixedRowsCollectionsVersion++;

			this.BumpGrandVerifyVersion( );
			this.DirtyGridElement( true );
		}

		#endregion // Fixed rows
	}
}
