using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Resolving the appearances of the column's cells, filter operators and mask literals, and the cache of the
	/// cells' resolved appearance.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region Fields

		// The last resolved appearance of the column's cells, and of its selected cells, valid while
		// the band's cell appearance cache version stays the one they were built with.
		private AppearanceCache cellAppearanceCache;
		private AppearanceCache selectedCellAppearanceCache;
		private int lastVerifiedCellAppearanceCacheVersion = -1;

		#endregion // Fields

		#region ResolveAppearance

		/// <summary>
		/// Merges the column's appearance into the unresolved properties: its header's appearance for a
		/// header, else its cell appearance. A cell resolved on its own then takes the rest from the
		/// band.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			if ( context.ResolutionOrder.UseControlInfo )
			{
				if ( typeof( HeaderBase ) == context.ObjectType )
				{
					if ( this.IsHeaderAllocated && this.Header.HasAppearance )
						this.Header.Appearance.MergeData( ref appData, ref context.UnresolvedProps );
				}
				else if ( this.HasCellAppearance )
					this.cellAppearanceHolder.Appearance.MergeData( ref appData, ref context.UnresolvedProps );
			}

			if ( 0 == context.UnresolvedProps )
				return;

			if ( typeof( UltraGridCell ) == context.ObjectType && context.IsCellOnly && null != this.band )
				this.band.ResolveAppearance( ref appData, ref context );
		}

		#endregion // ResolveAppearance

		#region ResolveFilterOperatorAppearance

		/// <summary>
		/// Merges the appearance of the column's filter operator: the column's own, then the band's and
		/// the layout's override (and the application style's filter operator role).
		/// </summary>
		internal void ResolveFilterOperatorAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( this.HasFilterOperatorAppearance )
				this.filterOperatorAppearanceHolder.Appearance.MergeData( ref appData, ref flags );

			if ( 0 != flags && null != this.band )
				this.band.MergeBLOverrideAppearances( ref appData, ref flags,
					UltraGridOverride.OverrideAppearanceIndex.FilterOperatorAppearance, StyleUtils.Role.FilterOperator, RoleState.Normal );
		}

		#endregion // ResolveFilterOperatorAppearance

		#region ResolveMaskLiteralsAppearance

		/// <summary>
		/// Merges the column's appearance of the literals of its mask while a cell is edited.
		/// </summary>
		internal void ResolveMaskLiteralsAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( this.HasMaskLiteralsAppearance )
				this.maskLiteralsAppearanceHolder.Appearance.MergeData( ref appData, ref flags );
		}

		#endregion // ResolveMaskLiteralsAppearance

		#region SetCachedCellAppearance

		/// <summary>
		/// Keeps the appearance resolved for the column's cells (selected or not) with the properties
		/// it was resolved for, until the band's cell appearance cache version changes.
		/// </summary>
		internal void SetCachedCellAppearance( bool selected, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( null == this.band )
				return;

			this.VerifyCellAppearanceCacheVersion( );

			AppearanceCache cache = new AppearanceCache( );
			cache.data = appData;
			cache.unresolvedProps = requestedProps;

			if ( selected )
				this.selectedCellAppearanceCache = cache;
			else
				this.cellAppearanceCache = cache;

			this.lastVerifiedCellAppearanceCacheVersion = this.band.CellAppearanceCacheVersion;
		}

		#endregion // SetCachedCellAppearance
	}
}
