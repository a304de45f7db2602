using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The base class element that represents the square area where the vertical
	/// and horizontal scrollbars meet.
	/// </summary>
	public class ScrollbarIntersectionUIElement : UIElement
	{
        #region Member Variables

        /// <summary>
        /// Built on first use by VerifyRoleCache; an empty cache means it has not been resolved
        /// yet.
        /// </summary>
        private UIRoleCache roleCache;

        #endregion //Member Variables

        #region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">UI elements parent UIElement</param>
		public ScrollbarIntersectionUIElement(UIElement parent) : base(parent)
		{
		}
        #endregion Constructor


        #region Methods (Protected)
        #region InitAppearance

        /// <summary>
		/// Called by Windows Forms when elements must update their appearance data.
		/// </summary>
		/// <param name="appearance">Appearance to be modified when this method returns.</param>
		/// <param name="requestedProps">Bitflag containing values indicating which appearance properties need to be resolved.</param>
		/// <remarks>This method is called by Windows Forms when elements must update their appearance data. That is, when they must determine what colors, border styles, fonts, etc. should be applied when drawing the element. Windows Forms passes in the instance of the <see cref="AppearanceData"/> structure that must be updated along with a set of flags indicating which properties need to be resolved.</remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            VerifyRoleCache();
            ComponentRole role = this.roleCache.Component;
            // With no component role, only control-level appearance is resolved.
            ResolutionOrderInfo ro = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
            
            // Style settings are applied before or after the control's own settings according to
            // the resolution order; properties resolved earlier are not overwritten by later
            // steps.
            if(ro.UseStyleBefore)
                this.roleCache.Role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (ro.UseControlInfo)
			{
				this.ResolveControlAppearance(ref appearance, ref requestedProps);
			}

            if(ro.UseStyleAfter)
                this.roleCache.Role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Any back color still unresolved falls back to the system control color, so the
            // corner is never left without one.
            if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
                appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
        }
		#endregion InitAppearance

        #region UIRole

        /// <summary>
        /// Returns the UIRole associated with the UIElement.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                this.VerifyRoleCache();
                return this.roleCache.Role;
            }
        }
        #endregion //UIRole

        #region ResolveControlAppearance

        /// <summary>
		/// Called by Appearance code to resolve the control-level appearance.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// 
		protected virtual void ResolveControlAppearance(ref AppearanceData appData
			, ref AppearancePropFlags requestedProps)
		{
		}
		#endregion ResolveControlAppearance

        #region VerifyRoleCache

        private void VerifyRoleCache()
        {
            if (this.roleCache.IsEmpty)
            {
                // Created lazily because the component role may not be available when the element
                // is constructed.
                this.roleCache = new UIRoleCache(this.GetComponentRole(), "ScrollBarIntersection");
            }
        }
        #endregion //VerifyRoleCache
        #endregion //Methods (Protected)
    }
}
