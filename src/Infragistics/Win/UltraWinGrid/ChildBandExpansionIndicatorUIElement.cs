using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An object that represents the expand indicator of the ChildBandHeader UI element
	/// </summary>
	public class ChildBandExpansionIndicatorUIElement : ExpansionIndicatorUIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public ChildBandExpansionIndicatorUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion Constructor

        #region IsOpen

        /// <summary>
        /// Indicates whether the ChildBand is expanded or not
        /// </summary>
        public override bool IsOpen
        {
            get
            {
                // Reads CollapsedResolved rather than Expanded, so the shown state can differ from
                // the flag that Toggle flips; throws if no child band is in the parent context.
                return !this.ChildBand.CollapsedResolved;
            }
        }
        #endregion IsOpen

        #region Toggle

        /// <summary>
        /// Perform the expand or collapse functionality
        /// </summary>
        protected override void Toggle()
        {
			UltraGridChildBand childBand = this.ChildBand;
			UltraGridLayout layout = childBand.Band.Layout;

			// A disabled indicator ignores the click.
			if ( this.Enabled )
			{
                // If we are in edit mode, then we shouldn't allow expanding/collapsing
                // of rows because cards depend on expanded state of child rows.
                // 
                if ( !layout.ExitEditModeHelper( true, true ) )
					return;

				// Flips the Expanded flag itself, not the resolved state read by IsOpen.
				childBand.Expanded = !childBand.Expanded;
			}
        }
        #endregion Toggle

		#region CanExpand

		/// <summary>
		/// Returns true if we can (allowed to) expand or collapse the ui element
		/// </summary>
		protected override bool CanExpand	
		{
			get
			{
				// Whether child bands may collapse is decided by the layout's current view style.
				ViewStyleBase view = this.ChildBand.Band.Layout.ViewStyleImpl;

				return view.CanCollapseChildBands();
			}
		}

		#endregion CanExpand

		#region InitAppearance
		/// <summary>
		/// Initializes an AppearanceData structure with the appropriate properties
		/// </summary>
		/// <param name="appearance">The AppearanceData to be initialized</param>
        /// <param name="requestedProps">The properties that need to be resolved</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			UltraGridChildBand childBand = this.ChildBand;
			UltraGridBand band = childBand.Band;			
			UltraGridLayout layout = band.Layout;

			// Cache the resolution order
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(layout);

			// get the role
			//
			UIRole role = this.UIRole;

			// try to resolve the role
			//
			if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
			{
				if ( role != null )
				{
					// Expanded is resolved first so its values take priority; Normal then fills
					// only the properties still requested.
					if ( this.IsOpen == true)
					{
						role.ResolveAppearance( ref appearance,
							ref requestedProps, RoleState.Expanded );
					}

					role.ResolveAppearance( ref appearance,
						ref requestedProps, RoleState.Normal );
				}
			}

			// This CanExpand comes from the view style and decides the system colour fallbacks
			// below.
			bool oppositeEnabled = this.CanExpand;
			
            		// if the backcolor hasn't been set already use a system color
			// depending on whether the child band can be expanded
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
                appearance.BackColor = oppositeEnabled ? SystemColors.Window : SystemColors.Control;
                // XOR clears the flag, which is correct only because it was just confirmed set.
                requestedProps ^= AppearancePropFlags.BackColor;
			}

			// if the forecolor hasn't been set already use a system color
			// depending on whether the child band can be expanded
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
                appearance.ForeColor = oppositeEnabled ? SystemColors.WindowText : SystemColors.ControlDark;
                requestedProps ^= AppearancePropFlags.ForeColor;
			}

			RowConnectorStyle connectorStyle = layout.RowConnectorStyleResolved;
			
			// Raised and Inset connectors use ControlDark for the border; other styles take the
			// connector colour.
			if ( connectorStyle == RowConnectorStyle.Raised || connectorStyle == RowConnectorStyle.Inset )
			{
				if ( ( requestedProps & AppearancePropFlags.BorderColor ) !=0 )
				{
					appearance.BorderColor = SystemColors.ControlDark;
					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
				// Only resolve the border color from the row connector if the border style is not raised or inset.
				//
			else if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = layout.RowConnectorColorResolved;
				requestedProps ^= AppearancePropFlags.BorderColor;
			}
		}
		#endregion InitAppearance

		#region Public Properties

		#region ChildBand

		/// <summary>
		/// Returns the associated UltraGridChildBand instance 
		/// </summary>
		public UltraGridChildBand ChildBand
		{
			get
			{
				// Null when the parent has no UltraGridChildBand context; every other member here
				// dereferences the result without checking.
				return this.Parent.GetContext( typeof( UltraGridChildBand)) as UltraGridChildBand;
			}
		}
		#endregion ChildBand

		#region UIRole

		/// <summary>
		/// Returns the Role associated with this expansion indicator element
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.ChildBand.Band, StyleUtils.Role.ChildBandExpansionIndicator);
			}
		}
		#endregion UIRole

		#region BorderStyle

		/// <summary>
		/// The border style of the element.
		/// </summary>
		/// <remarks>
		/// <para class="body">Setting this value to Default or setting the style to a role that has a Default border style will give the element no border.</para>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGridBand band = this.ChildBand.Band;

				object cachedValue;
				// Cached per band under a key for child band indicators, so it does not collide
				// with the group indicator's cached value.
				if (false == StyleUtils.GetCachedPropertyVal(band, StyleUtils.CachedProperty.BorderStyleChildBandExpansionIndicator, out cachedValue))
					cachedValue = StyleUtils.CacheBorderStylePropertyValue(band, StyleUtils.CachedProperty.BorderStyleChildBandExpansionIndicator, StyleUtils.Role.ChildBandExpansionIndicator, UIElementBorderStyle.Default, base.BorderStyle);

				return (UIElementBorderStyle)cachedValue;
			}
		}
		#endregion BorderStyle

		#region Contains
		/// <summary>
		/// Returns true if the specified point is contained in the element. The clipping region passed in will be tested if 'clip' is true.
		/// </summary>
		/// <param name="point">The point to test.</param>
        /// <param name="ignoreClipping">The clipping region to be tested if clip is true.</param>
		/// <returns>True if the specified point is contained in the element.</returns>
		/// <remarks>
		/// <para class="body">
		/// The default implementation uses the element's Rect property to determine if it contains the specified point.
		/// </para>
        /// </remarks>
        public override bool Contains(Point point, bool ignoreClipping)
        {
            // Only unclipped hit tests get the larger touch area.
            if (this.AreTouchMetricsEnabled && ignoreClipping)
            {
                Size optimalTouchElementSize = TouchUtilities.GetTouchElementSize(this.Control, TouchElementSizes.Optimal);
                Rectangle valueRect = this.Rect;
                // The touch-sized area is centred on the element's centre.
                Rectangle adjustedValueRect = new Rectangle(valueRect.X + valueRect.Width / 2 - optimalTouchElementSize.Width / 2,
                    valueRect.Y + valueRect.Height / 2 - optimalTouchElementSize.Height / 2,
                    optimalTouchElementSize.Width, optimalTouchElementSize.Height);
                return adjustedValueRect.Contains(point);
            }

            return base.Contains(point, ignoreClipping);
        }
		#endregion Contains
        #endregion Public Properties
    }
}
