using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		/// <summary>
		/// Whether the band's override or the layout's override holds the appearance, or the role
		/// has an appearance for the state.
		/// </summary>
		internal bool HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex index, StyleUtils.Role role, RoleState state )
		{
			ResolutionOrderInfo order;
			UIRole uiRole = StyleUtils.GetRole( this, role, out order );
			return this.HasBLOverrideAppearance( index, uiRole, order, state );
		}

		/// <summary>
		/// Whether an override holds the appearance (when the resolution order uses the control's
		/// settings) or the role has an appearance for the state (when it uses the style).
		/// </summary>
		internal bool HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex index, UIRole role, ResolutionOrderInfo order, RoleState state )
		{
			if ( order.UseControlInfo )
			{
				if ( null != this.overrideObj && this.overrideObj.HasAppearance( index ) )
					return true;

				if ( null != this.layout && this.layout.HasOverride && this.layout.Override.HasAppearance( index ) )
					return true;
			}

			return ( order.UseStyleBefore || order.UseStyleAfter ) && null != role && role.HasAppearance( state );
		}

		/// <summary>
		/// Merges the appearance of the band's override, then the layout's override, into the
		/// requested properties.
		/// </summary>
		internal void MergeBLOverrideAppearances( ref AppearanceData appData, ref AppearancePropFlags flags, UltraGridOverride.OverrideAppearanceIndex index )
		{
			if ( 0 == flags )
				return;

			if ( null != this.overrideObj && this.overrideObj.HasAppearance( index ) )
				this.overrideObj.GetAppearance( index ).MergeData( ref appData, ref flags );

			if ( 0 != flags && null != this.layout && this.layout.HasOverride && this.layout.Override.HasAppearance( index ) )
				this.layout.Override.GetAppearance( index ).MergeData( ref appData, ref flags );
		}

		/// <summary>
		/// Merges the overrides' appearance and the role's appearance for the state, in the
		/// resolution order: the style before the overrides, the overrides, the style after them.
		/// </summary>
		internal void MergeBLOverrideAppearances( ref AppearanceData appData, ref AppearancePropFlags flags, UltraGridOverride.OverrideAppearanceIndex index,
			UIRole role, ResolutionOrderInfo order, RoleState state )
		{
			if ( order.UseStyleBefore )
				StyleUtils.ResolveAppearance( role, state, ref appData, ref flags );

			if ( order.UseControlInfo )
				this.MergeBLOverrideAppearances( ref appData, ref flags, index );

			if ( order.UseStyleAfter )
				StyleUtils.ResolveAppearance( role, state, ref appData, ref flags );
		}

		internal void MergeBLOverrideAppearances( ref AppearanceData appData, ref AppearancePropFlags flags, UltraGridOverride.OverrideAppearanceIndex index,
			StyleUtils.Role role, RoleState state )
		{
			ResolutionOrderInfo order;
			UIRole uiRole = StyleUtils.GetRole( this, role, out order );
			this.MergeBLOverrideAppearances( ref appData, ref flags, index, uiRole, order, state );
		}

		internal void MergeBLOverrideAppearances( ref AppearanceData appData, ref ResolveAppearanceContext context, UltraGridOverride.OverrideAppearanceIndex index, RoleState state )
		{
			this.MergeBLOverrideAppearances( ref appData, ref context.UnresolvedProps, index, context.Role, context.ResolutionOrder, state );
		}

		/// <summary>
		/// As the overload, with the given role in place of the context's, in the context's resolution order.
		/// </summary>
		internal void MergeBLOverrideAppearances( ref AppearanceData appData, ref ResolveAppearanceContext context, UltraGridOverride.OverrideAppearanceIndex index, UIRole role, RoleState state )
		{
			this.MergeBLOverrideAppearances( ref appData, ref context.UnresolvedProps, index, role, context.ResolutionOrder, state );
		}
	}
}
