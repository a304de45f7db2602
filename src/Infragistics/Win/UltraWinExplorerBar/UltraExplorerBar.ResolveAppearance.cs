/*
 * Resolves appearances for the control area, the navigation overflow button area, the quick
 * customize button and the navigation splitter, and also covers binary saving, opening and closing
 * the navigation pane flyout, scrollbar setup, splitter dragging, reattaching container controls
 * and property resets. Each resolver follows the same pipeline: it merges the application style
 * and the control's own appearance in the order given by GetResolutionOrder, then fills in
 * view-style defaults. Each explicit default fills a property only when its bit is still in
 * requestedProps and the property has not been set, and then clears that bit. Later steps
 * therefore only supply what earlier steps left open. ConfigureScrollBar depends on the
 * resetScrollBarMetrics flag that ResetScrollbarMetrics raises, and the drag handlers act only in
 * the Outlook navigation pane style.
 */
namespace Infragistics.Win.UltraWinExplorerBar {
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;

    using Infragistics.Win.AppStyling;

    public partial class UltraExplorerBar
    {
        #region Public Methods

        #region ResetProp Methods

        /// <summary>
        /// Resets the group header's context menu.
        /// </summary>
        public void ResetGroupHeaderContextMenu()
        {
            this.groupHeaderContextMenu = null;
        }

        /// <summary>
        /// Resets the group item area's context menu.
        /// </summary>
        public void ResetGroupItemAreaContextMenu()
        {
            this.groupItemAreaContextMenu = null;
        }

        /// <summary>
        /// Resets the item context menu.
        /// </summary>
        public void ResetItemContextMenu()
        {
            this.itemContextMenu = null;
        }

        /// <summary>
        /// Resets the navigation context menu.
        /// </summary>
        public void ResetNavigationContextMenu()
        {
            this.navigationContextMenu = null;
        }

        /// <summary>
        /// Resets the other context menu.
        /// </summary>
        public void ResetOtherContextMenu()
        {
            this.otherContextMenu = null;
        }

        #endregion // ResetProp Methods


        #region SaveAsBinary

        /// <summary>
        /// Saves the current configuration to the specified stream in binary form.
        /// </summary>
        /// <param name="stream">A Stream type stream, that serializable control information is written to.</param>
        public void SaveAsBinary( System.IO.Stream stream )
        {
            // The stream is not closed here, so the caller keeps ownership of it and must dispose
            // it.
            this.SaveAsBinaryHelper( stream );
        }

        /// <summary>
        /// Saves the current configuration to a file in binary form.
        /// </summary>
        /// <param name="filename">A string value containing the path (relative or fully qualified) to the file that serializable control information is written to.</param>
        public void SaveAsBinary( string filename )
        {
            // FileMode.Create makes a new file or truncates an existing one, so any earlier
            // content at this path is replaced.
            System.IO.FileStream stream = 
                new System.IO.FileStream( filename, System.IO.FileMode.Create, System.IO.FileAccess.Write );
            
            // The try/finally closes the file even when serialization throws, so no open handle is
            // left on the file.
            try
            {
                this.SaveAsBinaryHelper( stream );
            }
            finally
            {
                stream.Close();
            }
        }

        #endregion // SaveAsBinary

        #region AppStylist Support  (ResolveAppearance)
        //  ===========================================================================
        /// <summary>
		/// <see cref="Infragistics.Win.AppStyling.UIRole.ControlArea"/>
        /// Resolves the Appearance for the specified state.
        /// </summary>
        /// <param name="appearance"><see cref="Infragistics.Win.AppearanceData"/> structure that needs to be populated with the resolved appearance.</param>
        /// <param name="requestedProps">Specifies the properties that need to be resolved.</param>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            //	Get the appStyleResolutionOrder. Valid values are UseStyleBefore, UseControlInfo
            //	and UseStyleAfter. The order of this setting matters, so if UseStyleBefore
            //	comes before UseControlInfo in the setting, it will give us the resolved
            // 	value accordingly.
            ResolutionOrderInfo appStyleResolutionOrder = StyleUtils.GetResolutionOrder(this);

            // A resolution order can enable the style merge before the control data, after it, or
            // both. With UseStyleBefore the application style is merged first, and UseControlInfo
            // then sees only the bits still left in requestedProps.
            if (appStyleResolutionOrder.UseStyleBefore)
            {
	            StyleUtils.MergeAppearanceFromApplication(
                    this, ref appearance, ref requestedProps,
                    StyleUtils.Role.ControlArea,
                    RoleState.Normal);
            }

            // The control's own Appearance takes part only when one has been created and the
            // resolution order allows control information; otherwise only the style and the
            // defaults below apply.
            if (this.HasAppearance && 
                appStyleResolutionOrder.UseControlInfo == true)
				this.Appearance.MergeData(ref appearance, ref requestedProps);

            // Check after control and style
            if (appStyleResolutionOrder.UseStyleAfter)
            {
                StyleUtils.MergeAppearanceFromApplication(
                    this, ref appearance, ref requestedProps,
                    StyleUtils.Role.ControlArea,
                    RoleState.Normal);
            }

            // Set the color properties to appropriate values if the appearance doesn't override
            // those properties in case of specific view style.
            //
            if ( this.IsViewStyleExplorerBar )
            {
                // The ExplorerBar view style takes its two back colors and its gradient style from
                // the themed helpers, so the default background follows the current theme.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, UltraExplorerBarUtility.GetThemedBackgroundGradient( this ) );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, 
                    AppearancePropFlags.BackColor2, UltraExplorerBarUtility.GetThemedBackgroundGradient2( this ) );

                // This is the pattern every default block uses: the value is written only when the
                // caller still wants the property and nothing has set it, and clearing the bit
                // marks it resolved. For example, if the app style already set BackGradientStyle,
                // HasPropertyBeenSet is true and the themed style is skipped.
                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) 
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = UltraExplorerBarUtility.GetThemedBackgroundGradientStyle( this );
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
            else if ( this.IsViewStyleXP )
            {
                // The XP branch also supplies the disabled back colors, so a disabled control
                // keeps the same light-to-control gradient.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, SystemColors.ControlLightLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, 
                    AppearancePropFlags.BackColor2, SystemColors.Control );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColorDisabled, SystemColors.ControlLightLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, 
                    AppearancePropFlags.BackColorDisabled2, SystemColors.Control );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) 
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    // A horizontal gradient is the default for both XP and VisualStudio2005,
                    // unless something earlier supplied a gradient style.
                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
            else if ( this.IsViewStyleVisualStudio2005 )
            {
                // The VisualStudio2005 defaults come from the shared color table, taking its light
                // and dark item-area gradient colors.
                VisualStudio2005ColorTable colors = VisualStudio2005ColorTable.Colors;

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, colors.ToolboxItemAreaGradientLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, colors.ToolboxItemAreaGradientDark );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) 
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }

        	// This is the general fallback for any view style: a BackColor still unresolved here
        	// comes from the control's BackColor property. View styles without a branch above
        	// (such as Office2003 or Office2007) get their background here.
        	if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) 
        		&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ))
        	{
        		appearance.BackColor = this.BackColor;

        		requestedProps &= ~AppearancePropFlags.BackColor;
        	}

        	// ForeColor has no view-style default, so an unresolved ForeColor always comes from
        	// the control's ForeColor.
        	if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) 
        		&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ))
        	{
        		appearance.ForeColor = this.ForeColor;

        		requestedProps &= ~AppearancePropFlags.ForeColor;
        	}

            // Check for BorderColor, BorderColor3DBase and BorderAlpha properties as well.
            //
            if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor )
                && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
            {
                // The border color is picked by view style. XP, Office2003 and Office2007 each
                // have their own color, and any other style falls back to WindowText.
                if ( this.IsViewStyleXP )
                    appearance.BorderColor = UltraExplorerBarUtility.XPHighlightLightColor;
                else if ( this.IsViewStyleOffice2003 )
                    appearance.BorderColor = Office2003Colors.OutlookNavPaneBorder;
                else if ( this.IsViewStyleOffice2007 )
                    appearance.BorderColor = Office2007ColorTable.Colors.ExplorerBarBorderColor;
                else
                    appearance.BorderColor = SystemColors.WindowText;

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase )
                && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
            {
                // BorderColor3DBase defaults to the system Control color for every view style.
                appearance.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.BorderAlpha )
                && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
            {
                // If nothing supplied BorderAlpha, the border is drawn fully opaque.
                appearance.BorderAlpha = Alpha.Opaque;
                requestedProps &= ~AppearancePropFlags.BorderAlpha;
            }
        }

		/// <summary>
		/// <see cref="Infragistics.Win.AppStyling.UIRole.NavigationOverflowButtonArea"/>
		/// Resolves the Appearance for the specified state.
		/// </summary>
        /// <param name="appearance"><see cref="Infragistics.Win.AppearanceData"/> structure that needs to be populated with the resolved appearance.</param>
        /// <param name="requestedProps">Specifies the properties that need to be resolved.</param>
		public void ResolveNavigationOverflowButtonAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            //	Get the appStyleResolutionOrder. Valid values are UseStyleBefore, UseControlInfo
            //	and UseStyleAfter. The order of this setting matters, so if UseStyleBefore
            //	comes before UseControlInfo in the setting, it will give us the resolved
            // 	value accordingly.
			ResolutionOrderInfo appStyleResolutionOrder = StyleUtils.GetResolutionOrder(this);
			
			// This uses the same before, control, after ordering as ResolveAppearance, but with
			// the NavigationOverflowButtonArea role and the control's
			// NavigationOverflowButtonAreaAppearance.
			if( appStyleResolutionOrder.UseStyleBefore )
			{
				StyleUtils.MergeAppearanceFromApplication( 
					this, ref appearance, ref requestedProps,
					StyleUtils.Role.NavigationOverflowButtonArea,
					RoleState.Normal );
			}

			// The control-level overflow area appearance is merged only when one exists and the
			// resolution order includes control information.
			if( appStyleResolutionOrder.UseControlInfo && 
				this.HasNavigationOverflowButtonAreaAppearance )
				this.NavigationOverflowButtonAreaAppearance.MergeData( ref appearance, ref requestedProps );

			if( appStyleResolutionOrder.UseStyleAfter )
			{
				StyleUtils.MergeAppearanceFromApplication( 
					this, ref appearance, ref requestedProps,
					StyleUtils.Role.NavigationOverflowButtonArea,
					RoleState.Normal );
			}

            // Set the appearance values here if they haven't been specified by the appstylist.
            //
            if ( this.IsViewStyleExplorerBar || this.IsViewStyleOffice2003 )
            {
                // ExplorerBar and Office2003 share the same header gradient colors. They differ
                // only in gradient direction and in whether a border color is set.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneGroupHeaderGradientLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneGroupHeaderGradientDark );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle )
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    // If the gradient style is still open, ExplorerBar gets Horizontal and
                    // Office2003 gets Vertical.
                    appearance.BackGradientStyle = this.IsViewStyleExplorerBar
                        ? GradientStyle.Horizontal : GradientStyle.Vertical;

                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                // Only Office2003 adds a default border color here; ExplorerBar leaves BorderColor
                // to the caller or other sources.
                if ( this.IsViewStyleOffice2003 )
	                UltraExplorerBarUtility.SetAppearanceColor(
    	                ref appearance, ref requestedProps, AppearancePropFlags.BorderColor,
        	            Office2003Colors.OutlookNavPaneBorder );
            }
            else if ( this.IsViewStyleXP )
            {
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, SystemColors.ControlLightLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, SystemColors.Control );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle )
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
            else if ( this.IsViewStyleOffice2000 )
            {
                // Office2000 uses a flat Control background with a ControlDarkDark border and no
                // second color or gradient style.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, SystemColors.Control );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BorderColor, SystemColors.ControlDarkDark );
            }
            else if ( this.IsViewStyleOffice2007 )
            {
                // Office2007 puts the dark color in BackColor and the light one in BackColor2, the
                // reverse of the Office2003 branch, and pairs them with a glass gradient.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) 
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37Bright;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
		}

		/// <summary>
		/// <see cref="Infragistics.Win.AppStyling.UIRole.NavigationOverflowQuickCustomizeButton"/>
		/// Resolves the Appearance for the specified state.
		/// </summary>
		public void ResolveNavigationOverflowQuickCustomizeButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking)
		{	
			// Resolution is delegated to the group class's shared helper, passing null for the
			// group and this control as the owner, with isHotTracking forwarded as is.
			UltraExplorerBarGroup.ResolveNavigationOverflowButtonAppearanceHelper( 
				ref appearance, ref requestedProps, 
				null, 
				isHotTracking,
				false, false, false, this, null, true );
		}

		/// <summary>
		/// <see cref="Infragistics.Win.AppStyling.UIRole.NavigationSplitter"/>
		/// Resolves the Appearance for the specified state.
		/// </summary>
        /// <param name="appearance"><see cref="Infragistics.Win.AppearanceData"/> structure that needs to be populated with the resolved appearance.</param>
        /// <param name="requestedProps">Specifies the properties that need to be resolved.</param>
        public void ResolveNavigationSplitterAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            //	Get the appStyleResolutionOrder. Valid values are UseStyleBefore, UseControlInfo
            //	and UseStyleAfter. The order of this setting matters, so if UseStyleBefore
            //	comes before UseControlInfo in the setting, it will give us the resolved
            // 	value accordingly.
            ResolutionOrderInfo appStyleResolutionOrder = StyleUtils.GetResolutionOrder(this);

            // This is the same resolution sequence again, using the NavigationSplitter role and
            // NavigationSplitterAppearance.
            if (appStyleResolutionOrder.UseStyleBefore)
            {
				StyleUtils.MergeAppearanceFromApplication( 
                    this, ref appearance, ref requestedProps,
                    StyleUtils.Role.NavigationSplitter,
                    RoleState.Normal );
            }

			if( appStyleResolutionOrder.UseControlInfo && 
                this.HasNavigationSplitterAppearance )
				this.NavigationSplitterAppearance.MergeData( ref appearance, ref requestedProps );

            // After the style merge, only the bits still set in requestedProps are open to the
            // view-style defaults below.
            if (appStyleResolutionOrder.UseStyleAfter == true)
            {
				StyleUtils.MergeAppearanceFromApplication( 
                    this, ref appearance, ref requestedProps,
                    StyleUtils.Role.NavigationSplitter,
                    RoleState.Normal );
            }

            // Set the appearance values here if they haven't been specified by the appstylist.
            //
            if ( this.IsViewStyleExplorerBar || this.IsViewStyleOffice2003 )
            {
                // ExplorerBar and Office2003 both use the Office2003 splitter gradient with a
                // vertical direction; only Office2003 adds its pane border color.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneSplitterGradientLight );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneSplitterGradientDark );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle )
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                if ( this.IsViewStyleOffice2003 )
                    UltraExplorerBarUtility.SetAppearanceColor(
                        ref appearance, ref requestedProps, AppearancePropFlags.BorderColor,
                        Office2003Colors.OutlookNavPaneBorder );
            }
            else if ( this.IsViewStyleXP )
            {
                // XP draws the splitter as a vertical Control-to-ControlDarkDark gradient.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, SystemColors.Control );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, SystemColors.ControlDarkDark );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle )
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
            }
            else if ( this.IsViewStyleOffice2000 )
            {
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, SystemColors.Control );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BorderColor, SystemColors.ControlDarkDark );
            }
            else if ( this.IsViewStyleOffice2007 )
            {
                // Office2007 uses its own splitter gradient (dark first), a GlassTop50Bright style
                // and the explorer bar border color.
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneSplitterGradientDark );

                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneSplitterGradientLight );

                if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle )
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                UltraExplorerBarUtility.SetAppearanceColor(
                    ref appearance, ref requestedProps, AppearancePropFlags.BorderColor,
                    Office2007ColorTable.Colors.ExplorerBarBorderColor );
            }

            // ForeColor gets a default in every view style: Office2003 and Office2007 use their
            // splitter dark-square colors, and all other styles use ControlDarkDark.
            if ( this.IsViewStyleOffice2003 )
                UltraExplorerBarUtility.SetAppearanceColor(
                    ref appearance, ref requestedProps, AppearancePropFlags.ForeColor,
                    Office2003Colors.OutlookNavPaneSplitterDarkSquare );
            else if ( this.IsViewStyleOffice2007 )
                UltraExplorerBarUtility.SetAppearanceColor(
                    ref appearance, ref requestedProps, AppearancePropFlags.ForeColor,
                    Office2007ColorTable.Colors.OutlookNavPaneSplitterDarkSquare );
            else
                UltraExplorerBarUtility.SetAppearanceColor(
                    ref appearance, ref requestedProps, AppearancePropFlags.ForeColor,
                    SystemColors.ControlDarkDark );
        }

        #endregion //AppStylist Support  (ResolveAppearance)

        /// <summary>
        /// Shows the NavigationPaneFlyout UIElement.
        /// </summary>
        /// <returns>True if the flyout is displayed, otherwise false.</returns>
		public bool ShowNavigationPaneFlyout()
		{
			// The location starts at the control's origin and is shifted horizontally. Without
			// right-to-left, it moves to the right edge (x = Width). With right-to-left, it moves
			// left by the resolved flyout width, so the flyout opens to the left of the control.
			Point location = Point.Empty;

			if ( this.RightToLeft != RightToLeft.Yes )
				location.Offset( this.Width, 0 );
			else
			{
				// For example, a flyout 200 wide in right-to-left layout gives x = -200, so the
				// flyout's right edge lines up with the control's left edge.
				Size paneFlyoutSize = this.NavigationPaneFlyoutSizeResolved;
				location.Offset(-paneFlyoutSize.Width, 0);
			}

			// Set the location .y value to the bottom of the current active
			// group header
			//
			GroupUIElement groupElem = this.NavigationCurrentGroupAreaUIElement;
			// If there is no current group area or header element, Y stays at 0 and the flyout is
			// aligned with the control's top.
			if (null!= groupElem)
			{
				UltraExplorerBarGroupHeaderUIElement headerElem = groupElem.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement))
					as UltraExplorerBarGroupHeaderUIElement;

				if (null != headerElem)
				{
					Rectangle rect = headerElem.Rect;
					location.Y = rect.Bottom;
				}
			}

            // The conditions are checked only after the location is computed. The flyout is then
            // shown with the second argument true, which differs from the overload that takes a
            // caller-supplied point.
            this.VerifyConditionsForNavigationPaneFlyoutMethods();

            return this.NavigationPaneExpansionManager.ShowNavigationPaneFlyout(location, true);
		}

        /// <summary>
        /// Shows the NavigationPaneFlyout UIElement.
        /// </summary>
        /// <param name="location">Location in the parent to show the pane.</param>
        /// <returns>True if the flyout is displayed, otherwise false.</returns>
		public bool ShowNavigationPaneFlyout(Point location)
		{
            // The caller's point is passed through unchanged, with false as the second argument
            // instead of the true used by the parameterless overload.
            this.VerifyConditionsForNavigationPaneFlyoutMethods();

            return this.NavigationPaneExpansionManager.ShowNavigationPaneFlyout(location, false);
		}

        /// <summary>
        /// Closes the navigation flyout.
        /// </summary>
        public void CloseNavigationPaneFlyout()
        {
            // The parameterless overload closes without cancelling.
            this.CloseNavigationPaneFlyout(false);
        }

        /// <summary>
        /// Closes the navigation flyout.
        /// </summary>
        /// <param name="cancel">If true we close the pane flyout without saving the resource info.</param>
        public void CloseNavigationPaneFlyout(bool cancel)
        {
            this.VerifyConditionsForNavigationPaneFlyoutMethods();

            // The argument is inverted before it is passed on: cancel = true passes false, and
            // cancel = false passes true.
            this.NavigationPaneExpansionManager.CloseNavigationPaneFlyout(cancel == false);
        }


		#endregion // Public Methods

		#region Internal Methods / Properties

		internal void BumpItemHeightVersion()
		{
			this.itemHeightVersion ++;
		}

        internal void BumpItemPositionsVersion()
        {
            this.itemPositionsVersion++;
        }

		/// <summary>
		/// Does nothing when NeedScrollBar is false. Otherwise it creates the vertical scrollbar on
		/// first use and recalculates its range whenever resetScrollBarMetrics is set.
		/// </summary>
		internal void ConfigureScrollBar()
		{
			if ( this.NeedScrollBar )
			{
				// create the scrollbar if it is not there
				//
				if ( this.scrollBar == null )
				{
					// The scrollbar is built against this control's Appearances collection. Its
					// Scroll and ValueChanged events go to the control's handlers, so scrolling
					// drives the control's position.
					this.scrollBar = new Infragistics.Win.UltraWinScrollBar.ScrollBarInfo( this, System.Windows.Forms.Orientation.Vertical, this.Appearances );

					this.scrollBar.Scroll += this.ScrollHandler;
					this.scrollBar.ValueChanged += this.ScrollValueChangedHandler;

					this.scrollBar.SmallChange = 1;

					// Raising the reset flag right after creation means the metrics block below
					// initializes the new scrollbar in the same call.
					this.ResetScrollbarMetrics();
					this.SetScrollBarStyle();

					// Update the scroll bar to the previously set value.
					if (this.scrollBarLook != null)
						this.scrollBar.ScrollBarLook = this.scrollBarLook;
						
				}
				else if ( this.Scrollbars == ScrollbarStyle.Default )
				{
					// When the scrollbar already exists, it is re-enabled only for the Default
					// scrollbar style.
					this.scrollBar.Enabled = true;
				}

				if (this.resetScrollBarMetrics)
				{
					// The usable height is the area inside the borders minus the resolved margins,
					// and it sets how much of the groups' total height can be shown at once.
					Rectangle rect = this.ControlUIElement.RectInsideBorders;
					rect = UltraExplorerBarUtility.RectMinusMargins( rect, this.MarginsResolved );

					int clientWidth = Math.Max( this.Height, 0 );

                    // The maximum is the hidden height, clamped at 0. For example, a ScrollHeight
                    // of 500 with a usable height of 300 gives a maximum of 200, and content that
                    // fits gives 0.
                    scrollBar.Initialize(0,
                        Math.Max(0, VisibleGroupsManager.ScrollHeight - rect.Height),
                        SCROLLBAR_SMALL_CHANGE,
                        clientWidth);

					// The stored position is clamped to the new maximum before it is applied. With
					// the maximum of 200 above, a previous position of 250 becomes 200, which
					// keeps the value in range.
					this.scrollPosition = Math.Min( this.scrollPosition, scrollBar.Maximum );
					this.scrollBar.Value = this.scrollPosition;
					// Clearing the flag means later calls skip the recalculation until
					// ResetScrollbarMetrics is called again.
					this.resetScrollBarMetrics = false;


				}
            }
        }

		internal void DirtyChildElements()
		{
			this.DirtyChildElements(true); 
		}

		internal void DirtyChildElements(bool invalidate)
		{
			// Before the control element exists there are no child elements to dirty, so the call
			// is ignored.
			if (this.controlUIElement != null)
				this.controlUIElement.DirtyChildElements(invalidate);
		}

		internal void DisplayDesignerDialog(DesignerDialogTab initialTab)
		{
			try
			{
				// Container controls are taken out of the designer selection before the dialog
				// opens.
				this.RemoveContainerControlsFromSelection();

				// The flag stays true only while the modal dialog is open; the finally block
				// resets it however the dialog ends.
				this.isDisplayingDesignerDialog = true;

				DesignerDialog dlg = new DesignerDialog(this, initialTab);
				dlg.ShowDialog( this.FindForm() );
			}
			catch(Exception)
			{
			}
			finally
			{
				this.isDisplayingDesignerDialog = false;
			}
		}

		/// <summary>
		/// Turns off editing within the control.
		/// </summary>
		internal void ExitEditMode()
		{
			// The active group takes precedence: the active item's edit mode is ended only when no
			// group is active.
			if ( this.ActiveGroup != null )
			{
				this.ExitEditMode( this.ActiveGroup );
			}
			else if ( this.ActiveItem != null )
			{
				this.ExitEditMode( this.ActiveItem );
			}
		}

		internal int GetScrollBarWidth()
		{
			// An existing ScrollBarLook is used if one has been allocated. The width is then
			// resolved from it, the control and the component role.
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook sbLook = this.GetScrollBarLookIfAllocated();

			return Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( this, sbLook, this.ComponentRole );
		}

        /// <summary>
        /// Internal method used to set the ActiveGroup without any 'IsActive' notifications.
        /// </summary>
        /// <param name="group"></param>
        internal void InternalSetSelectedGroup( UltraExplorerBarGroup group )
        {
            // The field is assigned directly, which bypasses the property setter and its
            // notifications.
            this.selectedGroup = group;
        }

        /// <summary>
        /// Show the load layout dialog.
        /// </summary>
        internal void LoadLayout()
        {
            // The layout load dialog is shown modally, owned by this control.
            LoadSaveDialog dlg = new LoadSaveDialog( this, LoadSaveDialogType.Load );
            dlg.ShowDialog( this );
        }
        
		internal void OnDragSplitterBegin()
		{
			// Splitter dragging applies only to the Outlook navigation pane style; in other styles
			// the begin and end calls leave draggingSplitterBar unchanged.
			if (!this.IsOutlookNavigationPaneStyle)
				return;

			this.draggingSplitterBar = true;
		}

		internal void OnDragSplitterEnd()
		{
			if (!this.IsOutlookNavigationPaneStyle)
				return;

			this.draggingSplitterBar = false;
		}

		internal void OnDragSplitterMove(Point clientMousePosition)
		{
			// Ignored outside the Outlook navigation pane style, or when there are no visible
			// groups to move across the splitter.
			if ( false == this.IsOutlookNavigationPaneStyle || 0 == this.VisibleGroups.Count )
				return;

			// Convert the point into screen coordinates
			Point point = this.PointToScreen( clientMousePosition );

			NavigationSplitterBarUIElement splitter = this.NavigationSplitterBarUIElement;

			if (splitter != null)
			{
				// The splitter rectangle and the pointer are both converted to screen coordinates,
				// so the above/below test compares like with like.
				Rectangle splitterRect = RectangleToScreen( splitter.Rect );

				bool	changed = false;
				bool	down = false;

                Rectangle rectInsideBorders = UltraExplorerBarUtility.RectMinusMargins(this.UIElement.RectInsideBorders, MarginsResolved);

				if (point.Y < splitterRect.Top)
				{
					down = false;

					// Dragging up can only reveal another header if some visible group is still
					// hidden. That group is the one at index NavigationGroupHeaderCount, and the
					// pointer must move past a full header height of it before anything changes.
					if (this.Metrics.NavigationPane.NavigationGroupHeaderCount < this.VisibleGroupsManager.VisibleGroups.Count)
					{
                        var visibleGroups = this.VisibleGroupsManager.VisibleGroups;
						int headerHeight = this.Metrics.Header.GetHeight((UltraExplorerBarGroup)visibleGroups[this.Metrics.NavigationPane.NavigationGroupHeaderCount], rectInsideBorders.Width);

						changed = point.Y < splitterRect.Top - headerHeight;
					}
				}
				else if (point.Y > splitterRect.Bottom)
				{
					down = true;

					// Dragging down needs at least one shown header. The threshold is the height
					// of the last shown header, at index count - 1.
					if (this.Metrics.NavigationPane.NavigationGroupHeaderCount > 0)
					{
						int headerHeight = this.Metrics.Header.GetHeight(
                            (UltraExplorerBarGroup)this.VisibleGroupsManager.VisibleGroups[this.Metrics.NavigationPane.NavigationGroupHeaderCount - 1],
                            rectInsideBorders.Width);

						// For example, with the splitter bottom at 300 and a last header 25 high,
						// the layout is recalculated only once the pointer passes 325.
						changed = point.Y > splitterRect.Bottom + headerHeight;
					}
				}

				if (changed)
				{
					int headersShown = 0;

					// The start point is held below the current group area's minimum height plus
					// the splitter height, so dragging cannot squeeze the current group area below
					// that minimum.
					int verticalPoint = Math.Max(rectInsideBorders.Top + NavigationCurrentGroupAreaMinHeight + this.Metrics.NavigationPane.SplitterHeight,
						clientMousePosition.Y);

					if (down)
					{
						// When dragging down, one header height is subtracted so the count drops
						// by one header at the pointer position.
						verticalPoint -= this.Metrics.Header.GetHeight(this.VisibleGroups[0], rectInsideBorders.Width);
					}

					// loop through visible groups and total the headers that fit
					// above the overflow button area.
					for (int i = 0; i < this.VisibleGroups.Count; i++)
					{
						int headerHeight = this.Metrics.Header.GetHeight(this.VisibleGroups[i], rectInsideBorders.Width);
						// In the ExplorerBar view style each header takes one extra pixel in this
						// fit test.
						if (this.IsViewStyleExplorerBar)
							headerHeight+=1;

						// Include the overflow button area of the NavigationPane itself
						if (verticalPoint + headerHeight + this.Metrics.NavigationPane.NavigationOverflowButtonAreaHeight > rectInsideBorders.Bottom)
							break;

						headersShown++;

						verticalPoint += headerHeight;
					}

					// if all the groups fit then reset the NavigationMaxHeaders 
					// to the default.
					if (headersShown == this.VisibleGroups.Count)
					{
						// When every visible group fits, the maximum is set to -1 instead of the
						// count.
						this.NavigationMaxGroupHeaders = -1;
						return;
					}

					this.NavigationMaxGroupHeaders = headersShown;
				}
			}
		}

		internal  void ProcessOrphanedContainerControls()
		{
			// The controls are copied to a zero-based array first because the loop may remove
			// controls from this.Controls, and that must not change the sequence being enumerated.
			Array controls = Array.CreateInstance(typeof(object),new int[]{this.Controls.Count},new int[1]);
			this.Controls.CopyTo(controls,0);

			IEnumerator controlsEnum = controls.GetEnumerator();
			try
			{
                while (controlsEnum.MoveNext() == true)
                {
                    Control control = (Control)controlsEnum.Current;
                    UltraExplorerBarContainerControl containerControlParent = control as UltraExplorerBarContainerControl;
                    if (containerControlParent != null)
                    {
                        bool added = false;
                        foreach (UltraExplorerBarGroup group in this.Groups)
                        {
                            // First choice: a group whose own serialized container is this
                            // control, in which case the container is just reattached to that
                            // group.
                            if (group.ShouldSerializeContainer() == true && group.Container == containerControlParent)
                            {
                                added = true;
                                group.AttachContainerControl();
                                break;
                            }
                        }

                        if (added == false)
                        {
                            // Didn't find the group, so look for the group this container last belonged to.
                            UltraExplorerBarGroup group = null;
                            // Otherwise the group the container last belonged to is tried, by key
                            // first and then by index. The group is accepted only if it does not
                            // already have its own container and the index is within range.
                            if (containerControlParent.LastGroupKey.Length > 0
                                && this.Groups.Exists(containerControlParent.LastGroupKey)
                                && this.Groups[containerControlParent.LastGroupKey].ShouldSerializeContainer() == false)
                                group = this.Groups[containerControlParent.LastGroupKey];

                            if (group == null
                                && containerControlParent.LastGroupIndex > -1
                                && containerControlParent.LastGroupIndex < this.Groups.Count
                                && this.Groups[containerControlParent.LastGroupIndex].ShouldSerializeContainer() == false)
                                group = this.Groups[containerControlParent.LastGroupIndex];

                            if (group != null)
                            {

                                // The group is switched to the ControlContainer style so that the
                                // container it receives is used.
                                if (group.SettingsResolved.Style != GroupStyle.ControlContainer)
                                    group.Settings.Style = GroupStyle.ControlContainer;

                                group.Container = containerControlParent;
                                added = true;
                            }
                        }

                        if (added == false)
                        {
                            // A container no group will take is uninitialized, removed, and
                            // destroyed through the designer host when one is available.
                            containerControlParent.Initialize(null, null);

                            IDesignerHost igIDH = this.DesignerHost;
                            // IgnoreContainerControlRemoval is raised only around this removal and
                            // cleared in finally, even if removal or destruction throws.
                            this.IgnoreContainerControlRemoval = true;
                            try
                            {
                                this.Controls.Remove(containerControlParent);
                                if (igIDH != null)
                                {
                                    igIDH.DestroyComponent(containerControlParent);
                                }
                            }
                            finally
                            {
                                this.IgnoreContainerControlRemoval = false;
                            }
                        }
                    }
                }
			}
			finally
			{
				// The enumerator is disposed only if it implements IDisposable, which Array's
				// enumerator is not guaranteed to do.
				IDisposable disposable = controlsEnum as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}

		internal void Reset( bool resetImagelists)
		{
            // Resets each serializable property through its own Reset method; the image lists are
            // reset only when the caller asks.
            this.ResetAcceptsFocus();
            this.ResetAnimationEnabled();
            this.ResetAnimationSpeed();
            this.ResetAppearance();
            this.ResetAppearances();
            this.ResetBorderStyle();
            this.ResetColumnCount();
            this.ResetColumnSpacing();
            this.ResetGroups();
            this.ResetGroupSettings();
            this.ResetGroupSpacing();
            if (resetImagelists)
            {
                this.ResetImageListLarge();
                this.ResetImageListSmall();
            }
            this.ResetImageSizeLarge();
            this.ResetImageSizeSmall();
            this.ResetImageTransparentColor();
            this.ResetItemSettings();
            this.ResetMargins();
            this.ResetScrollbars();
            this.ResetShowDefaultContextMenu();
            this.ResetStateButtonCheckStyle();
            this.ResetStyle();
            this.ResetText();
            this.ResetUseLargeGroupHeaderImages();
            this.ResetViewStyle();
			this.ResetNavigationOverflowButtonAreaAppearance();
			this.ResetNavigationSplitterAppearance();
            this.ResetNavigationMaxGroupHeaders();
            this.ResetNavigationAllowGroupReorder();
            this.ResetNavigationCurrentGroupAreaMinHeight();
            this.ResetNavigationOverflowButtonAreaVisible();

            // Nav pane
            this.ResetNavigationPaneFlyoutMaximumSize();
            this.ResetNavigationPaneFlyoutMinimumSize();
            this.ResetNavigationPaneExpansionThreshold();
            this.ResetNavigationPaneExpansionMode();
            this.ResetNavigationPaneExpandedState();
            this.ResetNavigationContextMenu();
            this.ResetNavigationCurrentGroupAreaHeaderVisible();
	        this.ResetNavigationOverflowButtonAreaVisible();
            this.ResetNavigationPaneFlyoutSize();
		}

		/// <summary>
		/// Method to reset the scrollbar metrics to default.
		/// </summary>
		internal void ResetScrollbarMetrics()
		{
			// This only sets a flag; the scrollbar range and value are recalculated on the next
			// ConfigureScrollBar call that needs a scrollbar.
			this.resetScrollBarMetrics = true;
		}

        /// <summary>
        /// Show the save layout dialog.
        /// </summary>
        internal void SaveLayout()
        {
            // The layout save dialog is shown modally, like LoadLayout, owned by this control.
            LoadSaveDialog dlg = new LoadSaveDialog( this, LoadSaveDialogType.Save );
            dlg.ShowDialog( this );
        }


		#endregion // Internal Methods / Properties
    }
}
