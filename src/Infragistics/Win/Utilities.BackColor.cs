using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	internal partial class Utilities
	{
		/// <summary>
		/// Resolves the back colour a control paints with from its role, its appearance (in the role's resolution
		/// order) and the back colour set on the control itself.
		/// </summary>
		internal static Color ResolveControlBackColor( UIRole role, ResolutionOrderInfo order, AppearanceBase appearance, Color backColorInternal )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;

			if ( role != null && order.UseStyleBefore )
				role.ResolveAppearance( ref appData, ref flags, RoleState.Normal );

			if ( appearance != null && order.UseControlInfo )
				appearance.MergeData( ref appData, ref flags );

			if ( role != null && order.UseStyleAfter )
				role.ResolveAppearance( ref appData, ref flags, RoleState.Normal );

			return ResolveControlBackColor( ref appData, backColorInternal );
		}

		/// <summary>
		/// Returns the resolved appearance's back colour, or the back colour set on the control when the
		/// appearance has none.
		/// </summary>
		internal static Color ResolveControlBackColor( ref AppearanceData appData, Color backColorInternal )
		{
			if ( !appData.BackColor.IsEmpty )
				return appData.BackColor;

			return backColorInternal;
		}
	}
}
