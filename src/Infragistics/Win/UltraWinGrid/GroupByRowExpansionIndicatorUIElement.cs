using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UI element for the expansion indicator.
    /// </summary>
    public class GroupByRowExpansionIndicatorUIElement : ExpansionIndicatorUIElement
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent element</param>
		public GroupByRowExpansionIndicatorUIElement( UIElement parent ) : base( parent )
		{
		}
        #endregion //Constructor

		#region InitAppearance

		/// <summary>
		/// Overridden. Initializes an appearance with inheritable appearance properties.
		/// </summary>
		/// <param name="appearance">An UltraGridAppearance object that contains appearance properties. Changes made to this object are reflected in the object this method is invoked on.</param>
		/// <param name="requestedProps">Indicates the properties that have not been resolved or initialized.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The layout may be null when no group by row is found in the parent chain;
			// GetResolutionOrder receives that null as is.
			UltraGridLayout layout = this.GroupByRow != null	? this.GroupByRow.Layout : null;
			ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder( layout );

			UIRole uiRole = this.UIRole;

			// Role appearance is applied only when the resolution order uses styling at all.
			if ( null != uiRole && ( roi.UseStyleBefore || roi.UseStyleAfter ) )
			{
				// Expanded is resolved first, so its values win and Normal only fills properties
				// still left in the flags.
				if ( this.IsOpen )
					uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Expanded );
				
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
			}
			
			// Fallback to system colors for whatever the role and earlier resolution left unset.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = System.Drawing.SystemColors.Control;
				// remove the flag since it is now resolved
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = System.Drawing.SystemColors.ControlText;
				// remove the flag since it is now resolved
				requestedProps ^= AppearancePropFlags.ForeColor;
			}


			// Clears the remaining listed flags without assigning values, so later resolution will
			// not fill them for this element.
			requestedProps &= ~(AppearancePropFlags)0x800041C0L;
		}

		#endregion //InitAppearance

        #region GroupByRow
        
        /// <summary>
        /// Retrieves the group by row for the element
        /// </summary>
        public UltraGridGroupByRow GroupByRow
        {
            // Searches up from the parent element, so the indicator needs a group by row somewhere
            // in its ancestor chain.
            get{ return (UltraGridGroupByRow)this.Parent.GetContext(typeof(UltraGridGroupByRow), true ); }
        }
        #endregion //GroupByRow
        #region IsOpen

        /// <summary>
        /// Returns true if the group by row is currently expanded.
        /// </summary>
        public override bool IsOpen
        {
            get
            {
                // Uses ShowAsExpanded, which may differ from Expanded, so the drawn state matches
                // what is shown.
                return this.GroupByRow.ShowAsExpanded;
            }
        }
        #endregion //IsOpen

        #region Toggle

        /// <summary>
        /// Toggles the expansion indicator's current state.
        /// </summary>
        protected override void Toggle()
        {
            UltraGridGroupByRow referenceRow = this.GroupByRow;

            // Leaves any active cell edit before collapsing, so the edited cell is not hidden
            // while still in edit mode.
            referenceRow.Layout.ExitEditModeHelper(true, true);

			// Toggles from the displayed state, not from Expanded, so one click always flips what
			// the user sees.
			referenceRow.Expanded = !referenceRow.ShowAsExpanded;
		}
        #endregion //Toggle

        #region CanExpand

        /// <summary>
        /// Always returns true since a group by row can be expanded.
        /// </summary>
        protected override bool CanExpand
        {
            get
            {
                return true;
            }
        }
        #endregion //CanExpand

		#region DrawChildBorders

		/// <summary>
		/// Gets a value determining how the border should 
		/// be drawn using the <see cref="System.Windows.Forms.ControlPaint"/> methods.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGridBand referenceBand = this.GroupByRow.BandInternal;

				object cachedPropertyVal;

				// The resolved border style is cached on the band; it is computed and stored only
				// on the first miss.
				if ( false == StyleUtils.GetCachedPropertyVal( referenceBand, StyleUtils.CachedProperty.BorderStyleGroupByExpansionIndicator, out cachedPropertyVal ) )
				{
					// Default is the value treated as unset, and Raised is used when styling
					// supplies nothing else.
					cachedPropertyVal = StyleUtils.CacheBorderStylePropertyValue( referenceBand, StyleUtils.CachedProperty.BorderStyleGroupByExpansionIndicator, StyleUtils.Role.GroupByExpansionIndicator,
						UIElementBorderStyle.Default, UIElementBorderStyle.Raised );
				}

				return (UIElementBorderStyle)cachedPropertyVal;
			}
		}
		#endregion //DrawChildBorders

        #region UIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> that is applicable to the element
        /// </summary>
        /// <remarks>
        /// The default implementation determines if the role applies based on the 
        /// <see cref="UIElement.ElementRole"/> which is a legacy mechanism 
        /// to assign a pseudo UIRole to an element.
        /// </remarks>            
        public override UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.GroupByRow.BandInternal, StyleUtils.Role.GroupByExpansionIndicator);
            }
        }

        #endregion //UIRole

	}
}
