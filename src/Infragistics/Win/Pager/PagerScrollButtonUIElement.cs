#region Using directives

using System.Windows.Forms;


using Infragistics.Shared;

using RoleState = Infragistics.Win.AppStyling.RoleState;

#endregion // Using directives

namespace Infragistics.Win.Pager
{
	/// <summary>
	/// PagerScrollButtonUIElement class.
	/// </summary>
	public class PagerScrollButtonUIElement : ScrollButtonUIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PagerScrollButtonUIElement"/> class.
		/// </summary>
        /// <param name="pagerElement">Pager UI element</param>
        public PagerScrollButtonUIElement( PagerUIElement pagerElement )
            : base( pagerElement, ScrollButton.Up )
        {
        }

        /// <summary>
        /// Found by walking up to the nearest PagerUIElement ancestor rather than the constructor
        /// argument, so it follows whatever pager the element is currently parented under. The cast
        /// assumes such an ancestor exists; with none, the null result is dereferenced.
        /// </summary>
        private PagerInfo Pager
        {
            get
            {
                return ((PagerUIElement)this.GetAncestor( typeof( PagerUIElement ) )).PagerInfo;
            }
        }

        #region ButtonStyle

        /// <summary>
        /// Returns the ui style for the scroll button elements which are child elements of this element.
        /// </summary>
        public override Infragistics.Win.UIElementButtonStyle ButtonStyle
        {
            get
            {
                PagerInfo pager = this.Pager;

                // With no pager info attached, the button falls back to the ordinary scroll button
                // style.
                if ( pager == null )
                    return base.ButtonStyle;

                return pager.ButtonStyleResolved;
            }
        }

        #endregion // ButtonStyle

        #region InitAppearance

        /// <summary>
        /// Resolves the appearance for this element.
        /// </summary>
        /// <param name="appearance">Reference to the structure that contains a collection of appearance properties. Typically passed by reference so that the object properties can be overriden.</param>
        /// <param name="requestedProps">Structure containing flags indicating which properties are requested.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            PagerInfo pager = this.Pager;

            // The pager resolves first so its values take priority; the base call afterwards only
            // fills properties still requested.
            if ( pager != null )
                pager.ResolveScrollButtonAppearance( this.ScrollButtonType, this.ButtonState, ref appearance, ref requestedProps );

            base.InitAppearance( ref appearance, ref requestedProps );
        }
        
        #endregion // InitAppearance

        #region OnScrollButtonClicked
        
        /// <summary>
        /// Invoked when the scroll button is clicked (or the mouse is captured)
        /// </summary>
        /// <returns>True to terminate the AutoFire.</returns>
        protected override bool ButtonClick()
        {
            PagerInfo pager = this.Pager;

            if ( pager == null )
                return base.ButtonClick();

            // The pager decides how far to scroll; returning false keeps auto-fire running while
            // the button is held.
            pager.ProcessScrollButtonClick( this );

            return false;
        }
        
        #endregion // OnScrollButtonClicked
        
        #region AutoScrollOnMouseEnter

        /// <summary>
        /// Indicates whether to autoscroll the parent's content when the mouse enters the scroll button.
        /// </summary>
        protected override bool AutoScrollOnMouseEnter
        {
            get
            {
                System.Windows.Forms.Control control = base.Control;

                // There is a repaint problem while in the product in design mode.
                // When a certain mouse sequence occurs it starts scrolling without the mouse captured.
                //
                if ( control != null && control.Site != null && control.Site.DesignMode )
                    return false;

                PagerInfo pager = this.Pager;
                if ( pager == null )
                    return base.AutoScrollOnMouseEnter;

                return pager.AutoScroll;
            }
        }

        #endregion // AutoScrollOnMouseEnter
        
		#region UIRole

		/// <summary>
		/// Returns the UIRole for this element (if it has one).
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				PagerInfo pager = this.Pager;
                
				// Without a pager there is no role, so app styling leaves this button unstyled.
				if ( pager != null )
                {
					return pager.GetRoleFromScrollButtonType( this.ScrollButtonType );
                }

				return null;
			}
		}
		#endregion //UIRole
	}
}
