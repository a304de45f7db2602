/*
 * Works out the appearance a tree node is drawn with: its body, its label editor and its expansion
 * indicator. Each resolver fills an AppearanceData and clears bits in a requested-properties mask
 * as properties are settled. The resolution order comes from the owning control's UltraTreeRole,
 * or is control-only when there is none. Application-styling role states are applied before and/or
 * after the control's own settings. Control settings are merged from the most specific source to
 * the most general: the node's Override, then the override from GetNodesOverride, then the
 * control's per-level override, then the control's Override. Hard-coded defaults come last and
 * only fill properties that are still requested and not yet set.
 */
namespace Infragistics.Win.UltraWinTree
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Notifications;
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    public partial class UltraTreeNode : KeyedSubObjectBase, ISerializable, ICloneable, IComparable, ISelectableItem, IDeserializationCallback, INotificationBadgeProvider
    {
        /// <summary>
        /// Resolves the node body for the states passed in, in a fixed order: hot-tracked, active,
        /// selected, expanded, then always normal. Each state runs the same three steps (style
        /// before, control, style after) as allowed by the resolution order, so a state handled
        /// earlier gets the first chance at every property. For example, a node that is hot-tracked
        /// and selected runs the HotTracked steps, then the Selected steps, then the Normal steps.
        /// Defaults and the control's client-area appearance then fill whatever is still requested.
        /// </summary>
        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isActive, bool isSelected, bool isExpanded)
		{
			ResolutionOrderInfo resInfo;
			UIRole				uiRole;
			RoleState			roleState;

			// UTRole is null when there is no owning control or its ComponentRole is not an
			// UltraTreeRole; either way resolution falls back to control-only and uiRole stays
			// null.
			UltraTreeRole UTRole = this.owningControl != null ? this.owningControl.ComponentRole as UltraTreeRole : null;

			resInfo = UTRole != null
					? UTRole.GetResolutionOrderInfo()
					: new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

			uiRole = UTRole != null
					? UTRole.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNode))
					: null;

			roleState = RoleState.Normal;
			// Under the WindowsVista display style, the border default values further down become
			// transparent.
			bool isVistaStyle = this.owningControl != null && 
							  this.owningControl.DisplayStyleResolved == UltraTreeDisplayStyle.WindowsVista;

			if (isHotTracking)
            {
				roleState		= RoleState.HotTracked;

                // state before control
				if (resInfo.UseStyleBefore)
					ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                // control          
                if (resInfo.UseControlInfo)
				    this.ResolveHotTrackingNodeAppearance(ref appData, ref requestedProps);

                // state after control
				if (resInfo.UseStyleAfter)
					ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}

			if (isActive)
			{
				roleState		= RoleState.Active;

                // state before control
                if (resInfo.UseStyleBefore)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                // control
                if (resInfo.UseControlInfo)				
					this.ResolveActiveNodeAppearance(ref appData, ref requestedProps);

                // state after control
                if (resInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}
			if (isSelected)
			{
				roleState		= RoleState.Selected;

                // state before control
                if (resInfo.UseStyleBefore)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                // control
                if (resInfo.UseControlInfo)
					this.ResolveSelectedNodeAppearance(ref appData, ref requestedProps);

                // state after control
                if (resInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}

			if (isExpanded )
			{
        
				roleState = RoleState.Expanded;

                // state before control
                if (resInfo.UseStyleBefore)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                // control
                if (resInfo.UseControlInfo)
					this.ResolveExpandedNodeAppearance(ref appData, ref requestedProps);
           
                // state after control
                if (resInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}

			// The normal, stateless pass runs whatever flags were passed, after every
			// state-specific pass.
			roleState = RoleState.Normal;

            // state before control
            if (resInfo.UseStyleBefore)
                ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

            // control
            if (resInfo.UseControlInfo)
				this.ResolveStatelessNodeAppearance(ref appData, ref requestedProps);
           
            // state after control
            if (resInfo.UseStyleAfter)
                ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

            // BackGradientStyle and BackColor are settled here, before the client-area merge, so
            // that merge is no longer asked for them and the node's background defaults to
            // transparent with no gradient.
            AppearancePropFlags	propId = 0;

            propId = AppearancePropFlags.BackGradientStyle;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.BackColor;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.BackColor = System.Drawing.Color.Transparent;
                requestedProps &= ~propId;
            }

            // These two flag bits, given by raw value, are also taken out of the mask before the
            // client-area appearance is merged.
            requestedProps = requestedProps & ~(AppearancePropFlags)0x1000;

            requestedProps = requestedProps & ~(AppearancePropFlags)0x800000000;

            // With no owning control this step is skipped and only the hard-coded defaults below
            // apply.
            if (null != owningControl)
                owningControl.ResolveClientAreaAppearance(ref appData, ref requestedProps, false);

            // This fallback comes after the client-area merge, so a fore color from the control's
            // client area is used ahead of ControlText.
            propId = AppearancePropFlags.ForeColor;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {

                appData.ForeColor = System.Drawing.SystemColors.ControlText;
                requestedProps &= ~propId;
            }



            // With the WindowsVista style BorderColor3DBase defaults to transparent; otherwise it
            // is the system Control color.
            propId = AppearancePropFlags.BorderColor3DBase;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.BorderColor3DBase = isVistaStyle ? System.Drawing.Color.Transparent : System.Drawing.SystemColors.Control;

                requestedProps &= ~propId;
            }



            // Text and image default to left horizontal and middle vertical alignment when nothing
            // earlier supplied them.
            propId = AppearancePropFlags.TextHAlign;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.TextHAlign = HAlign.Left;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.TextVAlign;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.TextVAlign = VAlign.Middle;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.ImageHAlign;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.ImageHAlign = HAlign.Left;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.ImageVAlign;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps &= ~propId;
            }



            // With the WindowsVista style BorderColor defaults to transparent; otherwise it is the
            // tree's default border color.
            propId = AppearancePropFlags.BorderColor;

            if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
            {
                appData.BorderColor = isVistaStyle ? System.Drawing.Color.Transparent : UltraTree.defaultBorderColor;
                requestedProps &= ~propId;
            }
		}


        /// <summary>
        /// Merges NodeAppearance from the node's Override, then the GetNodesOverride result, then
        /// the control's override for this node's level, then the control's Override. It sets no
        /// defaults, so anything unresolved stays in the mask for the caller. ResolveAppearance,
        /// ResolveLabelEditAppearance and ResolveExpansionIndicatorAppearance all call it for the
        /// stateless layer.
        /// </summary>
        internal void ResolveStatelessNodeAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			Override activeOverride = this.GetNodesOverride();

			if (this.HasOverride && this.Override.HasNodeAppearance)
				this.Override.NodeAppearance.MergeData(ref appData, ref requestedProps);

			if (activeOverride != null && activeOverride.HasNodeAppearance)
				activeOverride.NodeAppearance.MergeData(ref appData, ref requestedProps);

			if (this.owningControl != null)
			{
				// HasNodeLevelOverride is tested first, so NodeLevelOverrides is indexed only for
				// a level that has an override.
				if (this.owningControl.HasNodeLevelOverride(this.level) && this.owningControl.NodeLevelOverrides[this.level].HasNodeAppearance)
					this.owningControl.NodeLevelOverrides[this.level].NodeAppearance.MergeData(ref appData, ref requestedProps);					

				if (this.owningControl.HasOverride && this.owningControl.Override.HasNodeAppearance)
					this.owningControl.Override.NodeAppearance.MergeData(ref appData, ref requestedProps);
			}
		}
 
		/// <summary>
		/// Resolves the final labelEdit appearance settings for this node
		/// </summary>
		/// <param name="appData">The AppearanceData to merge the settings into</param>
		/// <param name="requestedProps">The properties requested</param>
		public void ResolveLabelEditAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo resolutionOrderInfo;
			UIRole				uiRole;

			UltraTreeRole UTRole = this.owningControl != null ? this.owningControl.ComponentRole as UltraTreeRole : null;

			resolutionOrderInfo = UTRole != null
				? UTRole.GetResolutionOrderInfo()
				: new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

			uiRole		 =	UTRole != null
				? UTRole.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNode))
				: null;

			// Label editing uses the single EditMode role state and does not combine it with
			// hot-track, selected or other states.
			RoleState roleState = RoleState.EditMode;

			// state before control
			if (resolutionOrderInfo.UseStyleBefore)
				ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

            // control          
            if (resolutionOrderInfo.UseControlInfo)
			{
				// LabelEditAppearance is searched through the same four override layers, in the
				// same order, as the node appearance.
				Override overideTemp = this.GetNodesOverride();

				if (this.HasOverride && this.Override.HasLabelEditAppearance)
					this.Override.LabelEditAppearance.MergeData(ref appData, ref requestedProps);

				if (overideTemp != null && overideTemp.HasLabelEditAppearance)
					overideTemp.LabelEditAppearance.MergeData(ref appData, ref requestedProps);

				if (this.owningControl != null)
				{
					if (this.owningControl.HasNodeLevelOverride(this.level) && this.owningControl.NodeLevelOverrides[this.level].HasLabelEditAppearance)
						this.owningControl.NodeLevelOverrides[this.level].LabelEditAppearance.MergeData(ref appData, ref requestedProps);					

					if (this.owningControl.HasOverride && this.owningControl.Override.HasLabelEditAppearance)
						this.owningControl.Override.LabelEditAppearance.MergeData(ref appData, ref requestedProps);
				}
			}

            // state after control
            if (resolutionOrderInfo.UseStyleAfter)
                ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

			AppearancePropFlags propId = 0;

			// BackColor, ForeColor, BorderColor and BorderColor3DBase get their editor defaults
			// here. They are cleared from the mask before the node appearance is merged further
			// down, so that merge is no longer asked for them.
			propId = AppearancePropFlags.BackColor;

			if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
			{
				appData.BackColor = System.Drawing.SystemColors.Window;
				requestedProps &= ~propId;
			}

			propId = AppearancePropFlags.ForeColor;

			if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
			{
				appData.ForeColor = System.Drawing.SystemColors.WindowText;
				requestedProps &= ~propId;
			}

			propId = AppearancePropFlags.BorderColor;

			if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
			{
				// The control's own Appearance BorderColor is used only when control info is in
				// use and that appearance has BorderColor explicitly set.
				if ( resolutionOrderInfo.UseControlInfo
					&& null != this.owningControl 
					&& this.owningControl.HasAppearance 
					&& this.owningControl.Appearance.HasPropertyBeenSet( propId ) )
				{
					appData.BorderColor = this.owningControl.Appearance.BorderColor;
					requestedProps &= ~propId;
				}

				// If the branch above did not supply a border color, the tree's default border
				// color is used.
				if ( 0 != ( requestedProps & propId ) )
				{
					appData.BorderColor = UltraTree.defaultBorderColor;
					requestedProps &= ~propId;
				}
			}

			propId = AppearancePropFlags.BorderColor3DBase;

			if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
			{
				appData.BorderColor3DBase = System.Drawing.SystemColors.Control;
				requestedProps &= ~propId;
			}

            // control          
            if (resolutionOrderInfo.UseControlInfo)
                this.ResolveStatelessNodeAppearance(ref appData, ref requestedProps);
            
            // This default comes after the node appearance merge, so a gradient style from the
            // node appearance is kept.
            propId = AppearancePropFlags.BackGradientStyle;

			if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
			{
				appData.BackGradientStyle = GradientStyle.None;
				requestedProps &= ~propId;
			}

			// The control's Appearance is merged last for whatever is still requested, for example
			// a font that no label-edit or node appearance supplied.
			if ( resolutionOrderInfo.UseControlInfo )
			{
                if ( null != this.owningControl &&
                     this.owningControl.HasAppearance )
                    this.owningControl.Appearance.MergeData(ref appData, ref requestedProps);    
            
			}

            propId = AppearancePropFlags.ForeColor;

            if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
            {
                appData.ForeColor = System.Drawing.SystemColors.ControlText;
                requestedProps &= ~propId;
            }

            // Alignment defaults match those used for the node body: left horizontally, middle
            // vertically.
            propId = AppearancePropFlags.TextHAlign;

            if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
            {
                appData.TextHAlign = HAlign.Left;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.TextVAlign;

            if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
            {
                appData.TextVAlign = VAlign.Middle;
                requestedProps &= ~propId;
            }



            propId = AppearancePropFlags.ImageHAlign;

            if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
            {
                appData.ImageHAlign = HAlign.Left;
                requestedProps &= ~propId;
            }

            propId = AppearancePropFlags.ImageVAlign;

            if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps &= ~propId;
            }
		}

        /// <summary>
        /// Resolves the expansion indicator using the TreeNodeExpansionIndicator role. The state
        /// passes run in this order: HotTrackExpanded (expanded and under the mouse), HotTracked
        /// (under the mouse), Expanded, then Normal. In its control step each pass offers the
        /// owner's image for that state and takes it only if the image is non-null and Image is
        /// still requested. For example, a collapsed node under the mouse is first offered the
        /// collapsed hot-tracked image, and the collapsed image only if Image is still requested
        /// afterwards.
        /// </summary>
        internal void ResolveExpansionIndicatorAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, 
            bool isMouseOver)
		{
			// An empty mask returns immediately, without reading the role or touching appData.
			if ( 0 == (int)requestedProps )
				return;

			ResolutionOrderInfo resolutionOrderInfo;
			UIRole				uiRole;

			UltraTreeRole UTRole = this.owningControl != null ? this.owningControl.ComponentRole as UltraTreeRole : null;

			resolutionOrderInfo = UTRole != null
				? UTRole.GetResolutionOrderInfo()
				: new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

			uiRole				= UTRole != null
				? UTRole.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNodeExpansionIndicator))
				: null;

			// The expanded state is read from the node itself rather than passed in by the caller.
			bool isExpanded	= this.Expanded;

			RoleState roleState;

			if ( isExpanded && isMouseOver )
			{
				roleState = RoleState.HotTrackExpanded;

				// state before control
				if ( resolutionOrderInfo.UseStyleBefore )
					ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

				// control
				if ( resolutionOrderInfo.UseControlInfo &&
					null != this.owningControl &&
					0 != ( requestedProps & AppearancePropFlags.Image) )
				{
					Image image = this.owningControl.ExpansionIndicatorImageExpandedHotTrackedResolved;

					if ( null != image )
					{
						appData.Image = image;
						requestedProps &= ~AppearancePropFlags.Image;
					}
				}
               
                // state after control
                if (resolutionOrderInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}

			if ( isMouseOver )
			{
				roleState = RoleState.HotTracked;

				// state before control
				if ( resolutionOrderInfo.UseStyleBefore )
					ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

				// control
				if (resolutionOrderInfo.UseControlInfo &&
					null != this.owningControl &&
					0 != ( requestedProps & AppearancePropFlags.Image) )
				{
					Image image = this.owningControl.ExpansionIndicatorImageCollapsedHotTrackedResolved;

					if ( null != image )
					{
						appData.Image = image;
						requestedProps &= ~AppearancePropFlags.Image;
					}
				}
               
                // state after control
                if (resolutionOrderInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
			}

			if ( isExpanded )
			{
				roleState = RoleState.Expanded;

				// state before control
				if (resolutionOrderInfo.UseStyleBefore)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

				// control
				if (resolutionOrderInfo.UseControlInfo &&
					null != this.owningControl &&
					0 != ( requestedProps & AppearancePropFlags.Image) )
				{
					Image image = this.owningControl.ExpansionIndicatorImageExpandedResolved;

					if ( null != image )
					{
						appData.Image = image;
						requestedProps &= ~AppearancePropFlags.Image;
					}
				}                

                // state after control
                if (resolutionOrderInfo.UseStyleAfter)
                    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
            }

			// AlphaLevel is assigned unconditionally from the owner, whatever the earlier passes
			// set.
			appData.AlphaLevel = this.owningControl.expansionIndicatorAlpha;

			// set the image alphas to transparent as well if the owner alpha is set to 0
			if ( 0 == this.owningControl.expansionIndicatorAlpha )
			{
				appData.ImageAlpha = Alpha.Transparent;
				appData.ForegroundAlpha = Alpha.Transparent;
				appData.BorderAlpha = Alpha.Transparent;
				appData.ThemedElementAlpha = Alpha.Transparent;
			}

            roleState = RoleState.Normal;

			// Without an owning control, the tree's static default colors and connector style are
			// used instead.
			Color expansionIndicatorColorResolved = null != this.owningControl ? this.owningControl.ExpansionIndicatorColorResolved : UltraTree.defaultExpansionIndicatorColor;
			Color nodeConnectorColorResolved = null != this.owningControl ? this.owningControl.NodeConnectorColorResolved : UltraTree.defaultNodeConnectorColor;
			NodeConnectorStyle nodeConnectorStyleResolved = null != this.owningControl ? this.owningControl.NodeConnectorStyleResolved : UltraTree.defaultNodeConnectorStyle;

			// These run before the Normal-state styling and node appearance, so the control's
			// expansion indicator and connector colors outrank them for the Normal state. A color
			// set by an earlier state pass is kept.
			this.ResolveExpansionIndicatorForeColor( ref appData, ref requestedProps, expansionIndicatorColorResolved );
			this.ResolveExpansionIndicatorBorderColor( ref appData, ref requestedProps, nodeConnectorColorResolved, nodeConnectorStyleResolved );

            // state before control
            if (resolutionOrderInfo.UseStyleBefore)
                ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

            // control
            if (resolutionOrderInfo.UseControlInfo)
            {
				// The collapsed image is offered only when the node is not expanded; expanded
				// images were handled in the state passes above.
				if ( !isExpanded && null != this.owningControl &&
					0 != ( requestedProps & AppearancePropFlags.Image) )
				{
					Image image = this.owningControl.ExpansionIndicatorImageCollapsedResolved;

					if ( null != image )
					{
						appData.Image = image;
						requestedProps &= ~AppearancePropFlags.Image;
					}
				}

				// The node appearance is merged using a copy of the mask reduced to the foreground
				// flags, so it can supply only those. The recombination keeps every non-foreground
				// bit as it was and keeps a foreground bit only if the merge left it unresolved.
				// For example, if ForeColor is among the foreground flags and the node appearance
				// supplies it, only the ForeColor bit is cleared.
				AppearancePropFlags propsUnresolvedBefore = requestedProps & ApplicationStylingUtilities.ForegroundPropFlags;
				AppearancePropFlags foreColorPropsRequested = propsUnresolvedBefore;

                this.ResolveStatelessNodeAppearance(ref appData, ref foreColorPropsRequested);

				// Only clear the ForeColor and ForegroundAlpha if the appearance has set those.
				requestedProps = ( requestedProps & ~ApplicationStylingUtilities.ForegroundPropFlags )
					| ( propsUnresolvedBefore & foreColorPropsRequested );
            }

			// state after control
			if (resolutionOrderInfo.UseStyleAfter)
                ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

			AppearancePropFlags propId = 0;

			// The indicator's background defaults to transparent so the node background shows
			// through.
			propId = AppearancePropFlags.BackColor;

			if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
			{
				appData.BackColor = System.Drawing.Color.Transparent;
				requestedProps &= ~propId;
			}

			//
			// Foreground is drawn to have full row select arrow color contrast with node's selected back
			// color.
			//
			propId = AppearancePropFlags.ForeColor;

			if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
			{
				if ( null != this.owningControl 
					 && this.owningControl.HasAppearance 
					 && this.owningControl.Appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					// A one-bit local mask limits the merge to ForeColor; if it is zero
					// afterwards, the control's appearance supplied the color.
					AppearancePropFlags requestedProp = AppearancePropFlags.ForeColor;
					this.owningControl.Appearance.MergeData( ref appData, ref requestedProp );

					if ( 0 == requestedProp )
						requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				// HighlightText is used only when the control is in full row select mode and the
				// node is drawn selected; otherwise ControlText is used.
				if ( 0 != ( requestedProps & propId ) )
				{
					if (this.owningControl.IsInFullRowSelectMode && ShouldDrawSelected)				
						appData.ForeColor = System.Drawing.SystemColors.HighlightText;
					else				
						appData.ForeColor = System.Drawing.SystemColors.ControlText;
				}

				requestedProps &= ~propId;
			}

			propId = AppearancePropFlags.ForeColorDisabled;

			if ((0 != (requestedProps & propId)) && false == appData.HasPropertyBeenSet(propId))
			{
				// A disabled indicator defaults to the system ControlDark color.
				appData.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
				requestedProps &= ~propId;
			}
		}

		/// <summary>
		/// Uses the resolved indicator color for ForeColor. An empty color leaves ForeColor
		/// requested, so later passes and defaults can still supply it.
		/// </summary>
		private void ResolveExpansionIndicatorForeColor( ref AppearanceData appData,
			ref AppearancePropFlags requestedProps, Color expansionIndicatorColorResolved )
		{
			AppearancePropFlags pid = AppearancePropFlags.ForeColor;

			if ( ( 0 != ( requestedProps & pid ) ) && !appData.HasPropertyBeenSet( pid ) && !expansionIndicatorColorResolved.IsEmpty )
			{
				appData.ForeColor = expansionIndicatorColorResolved;
				requestedProps &= ~pid;
			}
		}

		/// <summary>
		/// For Inset or Raised connector styles the border is ControlDark whatever the connector
		/// color is. Other styles use the resolved connector color. In both cases BorderColor
		/// leaves the mask.
		/// </summary>
		private void ResolveExpansionIndicatorBorderColor( ref AppearanceData appData,
			ref AppearancePropFlags requestedProps, Color nodeConnectorColorResolved, NodeConnectorStyle nodeConnectorStyleResolved )
		{
			AppearancePropFlags pid = AppearancePropFlags.BorderColor;

			if ( ( 0 != ( requestedProps & pid ) ) && !appData.HasPropertyBeenSet( pid ) )
			{
				if ( NodeConnectorStyle.Inset == nodeConnectorStyleResolved
					|| NodeConnectorStyle.Raised == nodeConnectorStyleResolved )
				{
					appData.BorderColor = System.Drawing.SystemColors.ControlDark;
				}
				else
				{
					appData.BorderColor = nodeConnectorColorResolved;
				}

				requestedProps &= ~pid;
			}
		}


        /// <summary>
        /// Merges ActiveNodeAppearance through the same four override layers as the stateless
        /// appearance. It sets no defaults, so unresolved properties pass on to the later state
        /// passes in ResolveAppearance.
        /// </summary>
        internal void ResolveActiveNodeAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			Override activeOverride = this.GetNodesOverride();

			if (this.HasOverride && this.Override.HasActiveNodeAppearance)
				this.Override.ActiveNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (activeOverride != null && activeOverride.HasActiveNodeAppearance)
				activeOverride.ActiveNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (this.owningControl != null)
			{
				if (this.owningControl.HasNodeLevelOverride(this.level) && this.owningControl.NodeLevelOverrides[this.level].HasActiveNodeAppearance)
					this.owningControl.NodeLevelOverrides[this.level].ActiveNodeAppearance.MergeData(ref appData, ref requestedProps);					

				if (this.owningControl.HasOverride && this.owningControl.Override.HasActiveNodeAppearance)
					this.owningControl.Override.ActiveNodeAppearance.MergeData(ref appData, ref requestedProps);
			}
        }

        /// <summary>
        /// Merges SelectedNodeAppearance through the four override layers, then adds defaults that
        /// depend on the display style. Default adds none. Standard uses Highlight and
        /// HighlightText. WindowsVista uses a vertical back gradient and a two-color border,
        /// choosing between focused and unfocused colors.
        /// </summary>
        internal void ResolveSelectedNodeAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			Override selectedOverride = this.GetNodesOverride();

			if (this.HasOverride && this.Override.HasSelectedNodeAppearance)
				this.Override.SelectedNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (selectedOverride != null && selectedOverride.HasSelectedNodeAppearance)
				selectedOverride.SelectedNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (this.owningControl != null)
			{
				if (this.owningControl.HasNodeLevelOverride(this.level) && this.owningControl.NodeLevelOverrides[this.level].HasSelectedNodeAppearance)
					this.owningControl.NodeLevelOverrides[this.level].SelectedNodeAppearance.MergeData(ref appData, ref requestedProps);					

				if (this.owningControl.HasOverride && this.owningControl.Override.HasSelectedNodeAppearance)
					this.owningControl.Override.SelectedNodeAppearance.MergeData(ref appData, ref requestedProps);
			}				

			AppearancePropFlags propId = 0;

			// Without a control the node is treated as Standard and gets highlight defaults.
			UltraTreeDisplayStyle displayStyle = this.Control != null ? this.Control.DisplayStyleResolved : UltraTreeDisplayStyle.Standard;
			switch (displayStyle)
			{
				case UltraTreeDisplayStyle.Default:
					break;
				case UltraTreeDisplayStyle.Standard:
				{
					propId = AppearancePropFlags.BackColor;

					if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
					{
						appData.BackColor = System.Drawing.SystemColors.Highlight;
						requestedProps &= ~propId;
					}

					propId = AppearancePropFlags.ForeColor;

					if ((0 != (requestedProps & propId)) && !appData.HasPropertyBeenSet(propId))
					{
						appData.ForeColor = System.Drawing.SystemColors.HighlightText;
						requestedProps &= ~propId;
					}
				}
					break;
				case UltraTreeDisplayStyle.WindowsVista:
				{
					// Whether the tree contains focus selects between the focused and no-focus
					// color pairs for each property below.
					bool treeHasFocus = this.Control.ContainsFocus;

					if ((0 != (requestedProps & AppearancePropFlags.BackColor))
						&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					{
						appData.BackColor = treeHasFocus ?
							WindowsVistaColorTable.Colors.TreeNodeSelectedBackColorLight :
							WindowsVistaColorTable.Colors.TreeNodeSelectedNoFocusBackColorLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
					if ((0 != (requestedProps & AppearancePropFlags.BackColor2))
						&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
					{
						appData.BackColor2 = treeHasFocus ?
							WindowsVistaColorTable.Colors.TreeNodeSelectedBackColorDark :
							WindowsVistaColorTable.Colors.TreeNodeSelectedNoFocusBackColorDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}
					if ((0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
						&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
					{
						// A vertical gradient blends BackColor (the light color) into BackColor2
						// (the dark color) unless a gradient style was already set.
						appData.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
					if ((0 != (requestedProps & AppearancePropFlags.BorderColor))
						&& !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
					{
						// BorderColor takes the outer selected border color and BorderColor2 the
						// inner one, each only if still requested and unset.
						appData.BorderColor = treeHasFocus ?
							WindowsVistaColorTable.Colors.TreeNodeSelectedBorderColorOuter :
							WindowsVistaColorTable.Colors.TreeNodeSelectedNoFocusBorderColorOuter;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					if ((0 != (requestedProps & AppearancePropFlags.BorderColor2))
						&& !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
					{
						appData.BorderColor2 = treeHasFocus ?
							WindowsVistaColorTable.Colors.TreeNodeSelectedBorderColorInner :
							WindowsVistaColorTable.Colors.TreeNodeSelectedNoFocusBorderColorInner;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}
					break;
				}
			}			
		}
	}
}
