/*
 * Draws the thin line under a ListView group header by supplying its appearance and its
 * application styling role. InitAppearance passes the requested properties to ResolveAppearance.
 * That method first applies the ListViewGroupHeaderLine style when the control's resolution order
 * uses styles. It then fills in theme-based defaults for whatever is still requested. The UIRole
 * property looks up the same role through the owning UltraListView.
 */
using System.Drawing;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// UI element for a control part.
	/// </summary>
	public class UltraListViewGroupHeaderLineUIElement : UIElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent <see cref="UIElement"/></param>
		public UltraListViewGroupHeaderLineUIElement(UltraListViewGroupUIElement parent)
			: base(parent) { }

        #region Base Overrides

        /// <summary>
        /// Initialize the appearance for this element.
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// Only the styling role and the fixed defaults below feed this element's appearance;
			// no control-level appearance object is consulted here.
			this.ResolveAppearance(ref appearance, ref requestedProps);
		}
        #endregion Base Overrides

		#region ResolveAppearance

        void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags flags)
        {
			UltraListView listView = this.Control as UltraListView;
			UltraListViewRole role = listView != null ? listView.ComponentRole as UltraListViewRole : null;
			// With no UltraListViewRole available, resolution falls back to a control-only order.
			ResolutionOrderInfo info = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
			UIRole uiRole = role != null ? role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewGroupHeaderLine)) : null;

            #region Apply Style Before

            // Style is applied for either a style-before or a style-after order, and always ahead
            // of the defaults, so a property the style resolves and clears from flags is left
            // alone by them.
            if (info.UseStyleBefore || info.UseStyleAfter)
                ApplicationStylingUtilities.ResolveAppearance(this.UIRole, RoleState.Normal, ref appearance, ref flags);

			#endregion //Apply Style Before

			#region Apply Defaults

			// Each default is set only while its flag is still requested, then the flag is cleared
			// to mark the property resolved.
			if ((flags & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
			{
				appearance.BackColor = XPThemes.ListView.GroupHeaderLineColor;
				flags &= ~AppearancePropFlags.BackColor;
			}

			if ((flags & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2)
			{
				appearance.BackColor2 = SystemColors.Window;
				flags &= ~AppearancePropFlags.BackColor2;
			}

			if ((flags & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle)
			{
				// Together with BackColor2, this makes the line blend from the themed line color
				// into the window color across its width.
				appearance.BackGradientStyle = GradientStyle.Horizontal;
				flags &= ~AppearancePropFlags.BackGradientStyle;
			}

			#endregion //Apply Defaults
		}

		#endregion //ResolveAppearance

		#region Base Overrides
			
			#region UIRole

		/// <summary>
		/// Gets the UIRole of this element. For an element to actually have
		/// a UIRole it must override this property and return an object.
		/// </summary>
		public override UIRole UIRole
		{
			get 
			{
				// Returns null when the element is not hosted in an UltraListView or the control's
				// component role is not an UltraListViewRole.
				UltraListView listView = this.Control as UltraListView;
				UltraListViewRole role = listView != null ? listView.ComponentRole as UltraListViewRole : null;
				return role != null ? role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewGroupHeaderLine)) : null;
			}
		}

			#endregion //UIRole
	
		#endregion //Base Overrides
	}
}
