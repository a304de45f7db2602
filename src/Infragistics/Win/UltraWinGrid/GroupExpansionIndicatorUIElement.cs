using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;


namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An object that represents the expand indicator of the GroupHeader UI element
	/// </summary>
	public class GroupExpansionIndicatorUIElement : ExpansionIndicatorUIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public GroupExpansionIndicatorUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion Constructor

		#region IsOpen
		/// <summary>
		///  Indicates whether the group is expanded or not
		/// </summary>
		public override bool     IsOpen
		{
			get
			{
				// The group comes from the parent's context, so it is null whenever the parent
				// carries no GroupHeader.
				UltraGridGroup group = this.Group;

				if ( group != null )
					return group.Expanded;

				// With no group to ask, the indicator reports itself as open rather than
				// collapsed.
				return true;
			}
		}
		#endregion IsOpen

		#region Toggle
		/// <summary>
		/// Performs the expand or collapse functionality
		/// </summary>
		protected override void Toggle()
		{
			// Unlike IsOpen, this assumes a group is present; without a GroupHeader in the parent
			// context the Band lookup throws.
			UltraGridGroup group = this.Group;
			UltraGridLayout layout = group.Band.Layout;

            // Clicks on a disabled indicator change nothing.
            if ( this.Enabled )
			{
                // Make sure that we cannot collapse this while in edit mode.
                if (!layout.ExitEditModeHelper(true, true))
                    return;

				// The expanded state is flipped only after edit mode has been left; if leaving
				// edit mode is refused, the group keeps its current state.
				group.Expanded = !group.Expanded;
			}
		}
		#endregion Toggle

		#region InitAppearance

		/// <summary>
		/// Initializes an AppearanceData structure with the appropriate properties
		/// </summary>
		/// <param name="appearance">The AppearanceData to be initialized</param>
		/// <param name="requestedProps">The properties that need to be resolved</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{	
			UltraGridGroup group = this.Group;
			UltraGridBand band = group.Band;			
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
					// The Expanded role state is resolved before Normal so expanded-specific
					// values claim their properties first; Normal only fills what is still
					// requested.
					if ( this.IsOpen == true)
					{
						role.ResolveAppearance( ref appearance,
							ref requestedProps, RoleState.Expanded );
					}

					role.ResolveAppearance( ref appearance,
						ref requestedProps, RoleState.Normal );
				}
			}

			// CanExpand picks between the enabled and the disabled system colours below.
			bool oppositeEnabled = this.CanExpand;

			// if the backcolor hasn't been set already use a system color
			// depending on whether the group can be expanded
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = oppositeEnabled ? SystemColors.Window : SystemColors.Control;
				// Each fallback clears its flag with XOR, which is only correct because the flag
				// was just tested as set; clearing stops later resolvers from overwriting the
				// value.
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			// if the forecolor hasn't been set already use a system color
			// depending on whether the group can be expanded
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = oppositeEnabled ? SystemColors.WindowText : SystemColors.ControlDark;
				requestedProps ^= AppearancePropFlags.ForeColor;
			}

			RowConnectorStyle connectorStyle = layout.RowConnectorStyleResolved;
			
			// Raised and Inset connectors draw their own shading, so the border takes ControlDark
			// instead of the connector colour.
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
				// For every other connector style the border matches the row connector lines, so
				// the indicator blends with them.
				appearance.BorderColor = layout.RowConnectorColorResolved;
				requestedProps ^= AppearancePropFlags.BorderColor;
			}
		}
		#endregion InitAppearance

		#region Public Properties

		#region Group

		/// <summary>
		/// Returns the associated UltraGridGroup instance 
		/// </summary>
		public UltraGridGroup Group
		{
			get
			{
				// The parent element, not this one, carries the GroupHeader context.
				GroupHeader groupHeader = this.Parent.GetContext( typeof( GroupHeader) ) as GroupHeader;

				if ( groupHeader == null )
					return null;

				return groupHeader.Group;
			}
		}
		
		#endregion Group

		#region UIRole

		/// <summary>
		/// Returns the Role associated with this expansion indicator element
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// Throws if no group is found, as Group returns null in that case.
				return StyleUtils.GetRole(this.Group.Band, StyleUtils.Role.GroupExpansionIndicator);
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
				UltraGridBand band = this.Group.Band;

				object cachedValue;
				// The resolved border style is cached per band, so the role lookup runs once until
				// the cache is cleared; base.BorderStyle is the fallback when the role gives none.
				if (false == StyleUtils.GetCachedPropertyVal(band, StyleUtils.CachedProperty.BorderStyleGroupExpansionIndicator, out cachedValue))
					cachedValue = StyleUtils.CacheBorderStylePropertyValue(band, StyleUtils.CachedProperty.BorderStyleGroupExpansionIndicator, StyleUtils.Role.GroupExpansionIndicator, UIElementBorderStyle.Default, base.BorderStyle);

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
            // Touch enlargement applies only when clipping is ignored; clipped hit tests fall
            // through to the normal rectangle.
            if (this.AreTouchMetricsEnabled && ignoreClipping)
            {
                Size optimalTouchElementSize = TouchUtilities.GetTouchElementSize(this.Control, TouchElementSizes.Optimal);
                Rectangle valueRect = this.Rect;
                // The hit area is the optimal touch size centred on the element's centre.
                Rectangle adjustedValueRect = new Rectangle(valueRect.X + valueRect.Width / 2 - optimalTouchElementSize.Width / 2,
                    valueRect.Y + valueRect.Height / 2 - optimalTouchElementSize.Height / 2,
                    optimalTouchElementSize.Width, optimalTouchElementSize.Height);
                return adjustedValueRect.Contains(point);
            }

            return base.Contains(point, ignoreClipping);
        }
		#endregion Contains
        
		#endregion Public Properties

		#region Base class overrides

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse down action is performed on this element.
		/// </summary>
		/// <param name="e">The mouse event args.</param>
		/// <param name="adjustableArea">True if the specified point is in the 'adjustable area' of an element or  one of its adjustable ancestor elements, false otherwise.</param>
		/// <param name="captureMouseForElement">An element to which the mouse events will be delivered if processing was not exclusively handled by this element.</param>
        /// <returns>True if the mouse down action was performed.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Always reports the mouse down as handled, whatever the base call returns, so the
			// press does not pass on to the header beneath.
			base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
			return true;
		}

		#endregion OnMouseDown

		#endregion Base class overrides

	}
}
