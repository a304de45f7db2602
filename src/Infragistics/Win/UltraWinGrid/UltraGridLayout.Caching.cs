using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Band, child band and row caches

		/// <summary>
		/// Starts caching the values of the bands and rows that do not change while the rows are
		/// laid out; calls nest, and each is matched by a call to EndCaching.
		/// </summary>
		internal void BeginCaching( )
		{
			this.cacheListenerCount++;
		}

		/// <summary>
		/// Ends a BeginCaching; the cached values are dropped when the outermost one ends.
		/// </summary>
		internal void EndCaching( )
		{
			if ( this.cacheListenerCount > 0 )
				this.cacheListenerCount--;

			if ( 0 == this.cacheListenerCount )
			{
				this.cachedBandData = null;
				this.cachedChildBandsData = null;
				this.cachedRowData = null;
			}
		}

		/// <summary>
		/// Whether the values of the bands and rows are being cached.
		/// </summary>
		internal bool IsCachingBandInfo
		{
			get { return this.cacheListenerCount > 0; }
		}

		/// <summary>
		/// The values cached for each row while caching.
		/// </summary>
		internal Dictionary<UltraGridRow, CachedRowInfo> CachedRowData
		{
			get
			{
				if ( null == this.cachedRowData )
					this.cachedRowData = new Dictionary<UltraGridRow, CachedRowInfo>( );

				return this.cachedRowData;
			}
		}

		#endregion // Band, child band and row caches

		#region Cached cell appearance

		/// <summary>
		/// Forgets the appearance resolved for the last cell, so the next cell resolves its own.
		/// </summary>
		internal void DirtyCachedCellAppearanceData( )
		{
			this.lastResolvedCellRow = null;
			this.lastResolvedCellColumn = null;
			this.lastResolvedCellFlags = 0;
			this.lastResolvedHotTrackingRow = false;
			this.lastResolvedHotTrackingCell = false;
		}

		#endregion // Cached cell appearance
	}
}
