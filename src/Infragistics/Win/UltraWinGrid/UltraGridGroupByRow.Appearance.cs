using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridGroupByRow
	{
		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance of the group-by row: a selected row first takes the selected row settings; then
		/// the hot-tracked row appearance while the mouse is over the row, the column's group-by row appearance, the
		/// group-by row role (in the style's resolution order) and the layout's defaults.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags flags, bool hotTracking )
		{
			UltraGridBand band = this.BandInternal;

			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridGroupByRow ), flags );
			context.Role = StyleUtils.GetRole( band, StyleUtils.Role.GroupByRow, out context.ResolutionOrder );

			if ( this.Selected && band.SelectedAppearancesEnabledResolved )
			{
				context.IsSelected = true;
				band.ResolveAppearance( ref appData, ref context );
				context.IsSelected = false;
			}

			if ( hotTracking && 0 != context.UnresolvedProps )
				band.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.HotTrackRowAppearance, RoleState.HotTracked );

			if ( context.ResolutionOrder.UseStyleBefore )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			if ( context.ResolutionOrder.UseControlInfo && null != this.column && this.column.HasGroupByRowAppearance )
				this.column.GroupByRowAppearance.MergeData( ref appData, ref context.UnresolvedProps );

			if ( context.ResolutionOrder.UseStyleAfter )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			if ( 0 != context.UnresolvedProps )
				band.ResolveAppearance( ref appData, ref context );

			flags = context.UnresolvedProps;
		}

		#endregion // ResolveAppearance
	}
}
