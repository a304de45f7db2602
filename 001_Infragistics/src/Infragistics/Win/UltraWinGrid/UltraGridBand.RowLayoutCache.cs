using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		private int rowLayoutCacheVersion;

		#region DirtyRowLayoutCachedInfo

		/// <summary>
		/// Marks what the band and its groups cached from the row layout as stale: they check
		/// RowLayoutCacheVersion and rebuild on their next use. The tab order follows the row
		/// layout's navigation order, so it is built again too.
		/// </summary>
		internal void DirtyRowLayoutCachedInfo( )
		{
			this.rowLayoutCacheVersion++;
			this.DirtyTabOrderedColumns( );
		}

		/// <summary>
		/// Bumped by DirtyRowLayoutCachedInfo.
		/// </summary>
		internal int RowLayoutCacheVersion
		{
			get { return this.rowLayoutCacheVersion; }
		}

		#endregion // DirtyRowLayoutCachedInfo
	}
}
