namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using Infragistics.Shared;
	using NativeWindowMethods = Infragistics.Win.NativeWindowMethods;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.Pager;
	using static Infragistics.Win.UltraWinToolbars.Ribbon;

	/// <summary>
	/// UltraToolbarsManager component.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
		Infragistics.Shared.IUltraLicensedComponent,
		System.ComponentModel.ISupportInitialize, Infragistics.Win.UltraWinToolbars.IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, System.Windows.Forms.IMessageFilter, Infragistics.Win.IImageListProvider, Infragistics.Win.UltraWinToolbars.IPopupItemProvider, Infragistics.Win.UltraWinToolbars.IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, Infragistics.Win.IValidatorClient, System.Configuration.IPersistComponentSettings, Infragistics.Win.IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		internal void ReparentControl( Control control, Control newParent, ToolBase rootTool, Point location )
		{
			if ( this.DesignMode )
				return;
			
			if ( this.IsDisposed || this.isDisposing )
			{
				if ( this.dockWithinContainer == null && newParent == null )
					return;
			}

			if ( control != null && control.IsDisposed )
				return;
			
			bool reparenting = newParent != null;
			UltraToolbarsManager.MdiTabStopHelper mdiTabStopHelper = null;
			
			try
			{
				Control oldParent = ToolbarsManagerUtilities.GetParent( control );

				// If the new parent is the same as the old parent,
				// then skip all of this.
				//
				if (oldParent == newParent)
					return;

				if ( reparenting == false )
				{
					UltraToolbarsManager tbMgrMdiParent;
					if ( this.MdiParentManagerInternal == null || this.IsMdiMerged == false )
						tbMgrMdiParent = this;
					else
						tbMgrMdiParent = this.MdiParentManagerInternal;

					mdiTabStopHelper = MdiTabStopHelper.PrepareTabStops( tbMgrMdiParent.DockWithinContainer as System.Windows.Forms.Form );

					control.Visible		= false;
				}

				if ( oldParent != null )
				{
					// Move the focus off the control before it is removed from its parent.
					//
					Control oldParentParent = ToolbarsManagerUtilities.GetParent( oldParent );
					if ( oldParentParent != null )
					{
						IContainerControl oldParentParentContainerControl = ToolbarsManagerUtilities.GetContainerControl( oldParentParent );
						if ( oldParentParentContainerControl != null )
						{
							if ( oldParentParentContainerControl.ActiveControl == control ||
								control.Contains( oldParentParentContainerControl.ActiveControl ) )
							{
								try
								{
									oldParentParentContainerControl.ActiveControl = oldParent;
								}
								catch( System.Security.SecurityException )
								{
								}
							}
						}
					}

					ToolbarsManagerUtilities.SetParent(control, null);
				}

				if ( control != null && control.IsDisposed )
					return;

				if ( reparenting == false )
				{
					control.Visible = false;
					newParent = rootTool == null ? this.GetParentForHiddenContainedControls( ) : rootTool.UnderlyingTool.ToolbarsManager.GetParentForHiddenContainedControls( );
				}

				if ( newParent != null )
				{
					if ( reparenting )
						newParent.SuspendLayout();

					Form newParentForm = FindFormHelper( newParent );
					if ( reparenting && newParentForm != null )
						newParentForm.SuspendLayout();

					// Set the Dock to none because otherwise in certain cases this control can be
					// made huge as if it was docked or anchored.
					//
					control.Dock = DockStyle.None;

					// Make sure the handle is created before the control is reparented.
					if ( !control.IsHandleCreated )
					{
						IntPtr hWnd = control.Handle;
						control.CreateControl();
					}
					
					control.Location = location;
					
					ToolbarsManagerUtilities.SetParent( control, newParent );

					// Set the Visible property of the control to true again after reparenting 
					// because hidden controls are hidden by reparenting them.
					// 
					if ( reparenting )
						control.Visible = null == rootTool || rootTool.VisibleResolved;

					// When changing parent, if the control is a tree
					// refresh its tooltip window's parent handle.
					// 
					if ( control is TreeView )
						NativeWindowMethods.ResetTreeTooltips( control as TreeView );

					if ( reparenting == false )
						return;

					if ( null != newParentForm )
					{
						bool performLayout = newParent is UltraPagerContentControl;

						newParent.ResumeLayout( performLayout );

						newParentForm.ResumeLayout(false);

						if ( this.toolbarBeingDragged != null || this.isInMdiChildActivate || this.isInitializingDockAreasAfterBecommingInactiveMdiChild
							|| false == ShouldActivateToolControlAndForm( rootTool ) )
							return;

						bool activatingFormInReparentPrevious = this.activatingFormInReparent;
						this.activatingFormInReparent = true;
						try
						{
							Form formToActivate = newParentForm.IsMdiChild ? newParentForm.MdiParent : newParentForm;
							ToolbarsManagerUtilities.ActivateForm( formToActivate );
						}
						finally
						{
							this.activatingFormInReparent = activatingFormInReparentPrevious;
						}
					}
					else
					{
						bool performLayout = newParent is UltraPagerContentControl;

						newParent.ResumeLayout( performLayout );
					}
				}
				else
					control.Parent = null;
			}
			finally
			{
				if ( mdiTabStopHelper != null )
					mdiTabStopHelper.Restore();
			}
		}

		internal void RepositionToolbar( UltraToolbar toolbar, DockedPosition newDockPosition, int newDockRow, int newDockColumn, bool exclusiveOnRow, bool resetUserDragPosition )
		{
			if ( resetUserDragPosition )
				toolbar.TargetPositionInDockedRow = 0;


			if ( newDockPosition != toolbar.DockedPosition )
			{
				toolbar.InternalSetDockedRow( newDockRow );
				toolbar.InternalSetDockedColumn( newDockColumn );
				toolbar.DockedPosition = newDockPosition;
			}
			else
			{
				if ( this.dockAreaToolbarsInitialized )
				{
					if ( toolbar.DockedPosition != DockedPosition.Floating )
					{
						UltraToolbarsDockArea dockArea = this.dockAreas[(int)toolbar.DockedPosition];

						if ( dockArea != null )
						{
							dockArea.RepositionToolbar( toolbar, newDockRow, newDockColumn, exclusiveOnRow );
							dockArea.ControlElement.DirtyChildElements( );
						}
					}
				}
			}
		}

		internal static MenuMergeType ResolveMergeType( ToolBase parentTool, ToolBase childTool )
		{
			MenuMergeType mergeType = childTool.SharedProps.MergeType;

			if ( MenuMergeType.Default == mergeType )
				mergeType = parentTool.SharedProps.MergeType;

			if ( MenuMergeType.Default == mergeType )
				mergeType = childTool.DefaultMergeType;

			return mergeType;
		}

		internal void ResolveDockAreaAppearance( UltraToolbarsDockArea dockArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Infragistics.Win.AppStyling.UIRole dockAreaRole = dockArea.UIRole;

			if (dockArea.DockedPosition == DockedPosition.Floating && false == dockArea.IsAutoHideRibbon)
            {
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);

                // if the floating window has the PopupControlContainer tool then we need to set 
                // the docarea appeareance so that  popup menu that has that control is the only
                // thing that will be visible in the container
                UltraToolbarBase toolbar = null;
                if (dockArea.IsControlContainerHostForPopupMenu)
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = System.Drawing.Color.Transparent;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                }
                else
                {
                    if (resolutionOrder.UseStyleBefore)
                        dockAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

                    //The popup control container popups as a window where the title bar is not displayed
                    //So we need to look at the parent popup menu to get the needed info for the appearance

                    if (dockArea.DockRows.Count > 0 && dockArea.DockRows[0].Toolbars.Count > 0)
                        toolbar = dockArea.DockRows[0].Toolbars[0];

                    if (toolbar == null)
                        ResolvePopupAppearance(null, dockAreaRole, ref appearance, ref requestedProps);
                    else if (toolbar.ToolbarType == ToolbarType.Popup && toolbar is UltraToolbar)
                        ResolvePopupAppearance(((UltraToolbar)toolbar).TearawayToolOwner, dockAreaRole, ref appearance, ref requestedProps);
                    else
                        ResolveToolbarAppearance(toolbar, ref appearance, ref requestedProps);

                    if (resolutionOrder.UseStyleAfter)
                        dockAreaRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
                }
            }
			else
				this.ResolveDockAreaAppearanceHelper( dockAreaRole, dockArea.DockedPosition, ref appearance, ref requestedProps );
		}

		private void ResolveDockAreaAppearanceHelper( Infragistics.Win.AppStyling.UIRole role, DockedPosition dockedPosition, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);

			if ( resolutionOrder.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if ( resolutionOrder.UseControlInfo )
            {
                if (dockedPosition == DockedPosition.Left ||
                    dockedPosition == DockedPosition.Right)
                {
                    if (this.HasDockAreaVerticalAppearance)
                        this.DockAreaVerticalAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (this.HasDockAreaAppearance)
                    this.DockAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

			if ( resolutionOrder.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// If we get here and either backcolor/backcolor2/gradientstyle has not been resolved and there
			// is a color table, default to the color table 

			// Backcolor
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0
				&& appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) == false 
				&& this.MSColors != null )
			{
                if (this.HasRibbon && this.Ribbon.IsOffice2013StyleBackStageOpen)
                    appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010ContentAreaBackGroundColor;
                else
                    appearance.BackColor = MSColors.DockAreaGradientDark;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Backcolor2
			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0
				&& appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) == false 
				&& this.MSColors != null )
			{
				appearance.BackColor2 = MSColors.DockAreaGradientLight;

				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			// BackGradientStyle
			if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0
				&& appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) == false 
				&& this.MSColors != null )
			{
                if (this.HasRibbon && this.Ribbon.IsOffice2013StyleBackStageOpen)
                    appearance.BackGradientStyle = GradientStyle.None;
                else
				    appearance.BackGradientStyle = GradientStyle.Horizontal;

				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			// BackGradientAlignment
			if ( ( requestedProps & AppearancePropFlags.BackGradientAlignment ) != 0
				&& appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) == false 
				&& this.MSColors != null )
			{
				appearance.BackGradientAlignment = GradientAlignment.Form;

				requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
			}

            ResolveAppearance(role, ref appearance, ref requestedProps);
		}
		internal void RestoreMenus( )
		{
			if ( this.cachedParentMenu != IntPtr.Zero )
			{
				try
				{
					this.lastRestoredParentMenu = this.cachedParentMenu;

					NativeWindowMethods.SetMenuApi( this.FindContainer().Handle, this.cachedParentMenu );

					// Dirty the child elements instead of the entire control element.
					// We are repositioning and resizing in ControlElement.PositionChildElements
					// and so if we invalidated the entire control element it will cause us to
					// loop indefinetely.
					//
					this.DirtyChildElements( );
				}
				catch
				{
					// Catching all here because if the window is closed by the user, 
					// we will get an exception from Parent.Bounds within FindContainer().
				}

				this.cachedParentMenu = IntPtr.Zero;
			}

			this.cachedMdiChildWindowState = FormWindowState.Normal;

			if ( this.systemMenu != null )
			{
				this.systemMenu = null;

				if ( this.ActiveTool != null && this.ActiveTool.UnderlyingTool is SystemActionTool )
					this.ActiveTool = null;
			}

			if ( this.systemMenuImage != null )
			{
				this.systemMenuImage.Dispose( );
				this.systemMenuImage = null;
			}

			if ( this.systemMenuImageStream != null )
			{
				this.systemMenuImageStream.Close( );
				this.systemMenuImageStream = null;
			}
		}
		protected internal virtual void SerializationHelper( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeAppearance( ) )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAppearances( ) )
				Utils.SerializeProperty( info, "Appearances", this.appearances );

			if ( this.ShouldSerializeDockAreaAppearance( ) )
				Utils.SerializeProperty( info, "DockAreaAppearance", this.dockAreaAppearanceHolder );

			if ( this.ShouldSerializeDockAreaVerticalAppearance( ) )
				Utils.SerializeProperty( info, "DockAreaVerticalAppearance", this.dockAreaVerticalAppearanceHolder );

			if ( this.ShouldSerializeHorizontalToolbarGrabHandleAppearance( ) )
				Utils.SerializeProperty( info, "HorizontalToolbarGrabHandleAppearance", this.horizontalToolbarGrabHandleAppearanceHolder );

			if ( this.ShouldSerializeVerticalToolbarGrabHandleAppearance( ) )
				Utils.SerializeProperty( info, "VerticalToolbarGrabHandleAppearance", this.verticalToolbarGrabHandleAppearanceHolder );

			if ( this.ShouldSerializeHorizontalToolbarGrabHandleWidth( ) )
				Utils.SerializeProperty( info, "HorizontalToolbarGrabHandleWidth", this.horizontalToolbarGrabHandleWidth );

			if ( this.ShouldSerializeVerticalToolbarGrabHandleHeight( ) )
				Utils.SerializeProperty( info, "VerticalToolbarGrabHandleHeight", this.verticalToolbarGrabHandleHeight );

			if ( this.ShouldSerializeAlwaysShowMenusExpanded( ) )
				Utils.SerializeProperty( info, "AlwaysShowMenusExpanded", this.alwaysShowMenusExpanded );

			if ( this.ShouldSerializeFloatingToolbarFadeDelay( ) )
				Utils.SerializeProperty( info, "FloatingToolbarFadeDelay", this.floatingToolbarFadeDelay );

			if ( this.ShouldSerializeFormDisplayStyle( ) )
				Utils.SerializeProperty( info, "FormDisplayStyle", this.formDisplayStyle );

			if ( this.ShouldSerializeImageTransparentColor( ) )
				Utils.SerializeProperty( info, "ImageTransparentColor", this.imageTransparentColor );

			if ( this.ShouldSerializeLockToolbars( ) )
				Utils.SerializeProperty( info, "LockToolbars", this.lockToolbars );

			if ( this.ShouldSerializeMdiMergeable( ) )
				Utils.SerializeProperty( info, "MdiMergeable", this.mdiMergeable );

			if ( this.ShouldSerializeMenuAnimationStyle( ) )
				Utils.SerializeProperty( info, "MenuAnimationStyle", this.menuAnimationStyle );

			if ( this.ShouldSerializeMenuSettings( ) )
				Utils.SerializeProperty( info, "MenuSettings", this.menuSettings );

			if ( this.ShouldSerializeMergedTools( ) )
				Utils.SerializeProperty( info, "MergedTools", this.mergedTools );

			if ( this.ShouldSerializeOptionSets( ) )
				Utils.SerializeProperty( info, "OptionSets", this.optionSets );

			if ( this.ShouldSerializeRibbon() )
				Utils.SerializeProperty(info, "Ribbon", this.ribbon);

			if ( this.rightAlignedMenus != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "RightAlignedMenus", this.rightAlignedMenus );
			
			if ( this.ShouldSerializeShowFontNamesInFont( ) )
				Utils.SerializeProperty( info, "ShowFontNamesInFont", this.showFontNamesInFont );

			if ( this.ShouldSerializeShowFullMenusDelay( ) )
				Utils.SerializeProperty( info, "ShowFullMenusDelay", this.showFullMenusDelay );

			if ( this.ShouldSerializeShowMenuShadows( ) )
				Utils.SerializeProperty( info, "ShowMenuShadows", this.showMenuShadows );

			if ( this.ShouldSerializeShowQuickCustomizeButton( ) )
				Utils.SerializeProperty( info, "ShowQuickCustomizeButton", this.showQuickCustomizeButton );

			if ( this.ShouldSerializeShowShortcutsInToolTips( ) )
				Utils.SerializeProperty( info, "ShowShortcutsInToolTips", this.showShortcutsInToolTips );

			if ( this.ShouldSerializeShowToolTips( ) )
				Utils.SerializeProperty( info, "ShowToolTips", this.showToolTips );

			if ( this.ShouldSerializeStyle( ) )
				Utils.SerializeProperty( info, "Style", this.style );

			if ( this.ShouldSerializeToolbars( ) )
				Utils.SerializeProperty( info, "Toolbars", this.toolbars );

			if ( this.ShouldSerializeTools( ) )
				Utils.SerializeProperty( info, "Tools", this.tools );

			if ( this.ShouldSerializeToolbarSettings( ) )
				Utils.SerializeProperty( info, "ToolbarSettings", this.toolbarSettings );

			if ( this.ShouldSerializeUseLargeImagesOnMenu( ) )
				Utils.SerializeProperty( info, "UseLargeImagesOnMenu", this.useLargeImagesOnMenu );

			if ( this.ShouldSerializeUseLargeImagesOnToolbar( ) )
				Utils.SerializeProperty( info, "UseLargeImagesOnToolbar", this.useLargeImagesOnToolbar );

			if ( this.RuntimeCustomizationOptions != RuntimeCustomizationOptions.All )
				Utils.SerializeProperty( info, "RuntimeCustomizationOptions", this.runtimeCustomizationOptions );

			if ( this.ShouldSerializeToolTipDisplayStyle( ) )
				Utils.SerializeProperty( info, "ToolTipDisplayStyle", this.toolTipDisplayStyle );

			if ( ToolbarTransitionAreas.Default != this.transitionAreas )
				Utils.SerializeProperty( info, "TransitionAreas", this.transitionAreas );

			if ( false == this.autoGenerateKeyTips )
				Utils.SerializeProperty( info, "AutoGenerateKeyTips", this.autoGenerateKeyTips );

			if ( false == this.office2007UICompatibility )
				Utils.SerializeProperty( info, "Office2007UICompatibility", this.office2007UICompatibility );

			if ( this.ShouldSerializeMiniToolbar( ) )
				Utils.SerializeProperty( info, "MiniToolbar", this.miniToolbar );

			if ( this.ShouldSerializeNavigationToolbar( ) )
				Utils.SerializeProperty( info, "NavigationToolbar", this.navigationToolbar );

			if ( DefaultableBoolean.Default != this.touchEnabled )
				Utils.SerializeProperty( info, "TouchEnabled", this.touchEnabled );

			if ( ToolSortingPrecedence.None != this.toolSortingPrecedence )
				Utils.SerializeProperty( info, "ToolSortingPrecedence", this.toolSortingPrecedence );

            if ( this.ShouldSerializeNotificationBadgeSettings() )
				Utils.SerializeProperty( info, "NotificationBadgeSettings", this.notificationBadgeSettings );

            if (this.ShouldSerializeMultiMonitorDropDownBehavior())
                Utils.SerializeProperty( info, "MultiMonitorDropDownBehavior", this.multiMonitorDropDownBehavior);
        }

		internal static bool ShouldSetAppearanceProperty( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags appearanceProperty )
		{
			return false == appearance.HasPropertyBeenSet( appearanceProperty ) 
				&& ( (requestedProps & appearanceProperty ) == appearanceProperty );
		}

		internal bool ShouldDisplayInsertionPoint( ToolBase tool, UIElement element )
		{
			if ( this.Customizing && this.CustomizeDialog.ShouldDisplayInsertionPoint( tool, element ) )
				return true;

			if ( this.IsToolBeingDragged( ) )
			{
				if ( null == tool || this.ToolBeingDragged != tool )
				{
					if ( false == this.ToolDragPointInfo.IsOverNoDropZone &&
						null != this.ToolDragPointInfo.VToolContainingInsertionPoint )
					{
						return this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement == element;
					}
				}
			}

			return false;
		}

		internal bool ShouldIncludeResizeArea( DockedPosition position )
		{
			// Only hide on the full-screen window. Otherwise, we should always show the resize
			// area.
			// 
			if ( DockedPosition.Bottom != position )
				return true;

			if ( FormWindowState.Maximized != this.FormWindowState )
				return true;

			Form form = this.FindForm( );
			
			if ( null == form )
				return true;

			return form.IsMdiChild || !IsFullScreen( form.Bounds );
		}

		internal bool ShouldScaleImage( Size imageSize, Size requiredSize )
		{
			if ( imageSize == requiredSize )
				return true;

			if ( imageSize.Width > requiredSize.Width && imageSize.Height > requiredSize.Height )
				return true;

			if ( requiredSize == this.ImageSizeLargeResolved )
			{
				Size sizeSmall = this.ImageSizeSmallResolved;

				if ( imageSize.Width <= sizeSmall.Width && imageSize.Height <= sizeSmall.Height )
					return true;
			}
			
			return false;
		}
		
		internal bool ShowSystemMenu( bool showApplicationMenuIfVisible, Form form )
		{
			if ( this.HasRibbon )
			{
				if ( null != form && FormWindowState.Minimized == form.WindowState )
				{
					Rectangle logicalScreenRect = form.RectangleToScreen( new Rectangle( Point.Empty, form.Size ) );
					this.CaptionSystemMenu.DropDown( form, logicalScreenRect.Location, logicalScreenRect, DropDownPosition.AboveExclusionRect, false, true, this.RightAlignedMenusResolved, true, null );
					return true;
				}
				else if ( RibbonDisplayMode.AutoHide == this.ribbon.DisplayModeResolved )
				{
					return false;
				}
				else if (showApplicationMenuIfVisible && this.Ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
				{
					this.Ribbon.ApplicationMenu.MenuAgent.DropDown();
					
					return true;
				}
				else if ( this.Ribbon.IsSystemMenuVisibleInCaption( true ) ||
					( false == showApplicationMenuIfVisible && this.Ribbon.IsCaptionAreaVisible ) )
				{
					SystemMenuTool systemMenuTool = this.CaptionSystemMenu;
					UIElement systemMenuElement = systemMenuTool == null ? null : systemMenuTool.UIElement;

					Control parentControl = null;
					
					Rectangle rect = Rectangle.Empty;

					
					if ( systemMenuElement != null )
					{
						parentControl = systemMenuElement.Control;
						rect = systemMenuElement.Rect;
					}
					else
					{
						UIElement element = this.Ribbon.GetRibbonElement(typeof(RibbonCaptionAreaUIElement));
						if (element != null)
						{
							parentControl = element.Control;
							rect = element.RectInsideBorders;
							rect.Width = RibbonMetrics.SystemMenuIconSize.Width;
						}
					}
					
					if (parentControl != null && parentControl.IsHandleCreated)
					{
						if (systemMenuTool == null)
							return false;

						rect = parentControl.RectangleToScreen( rect );
						Point location = systemMenuTool.GetDropDownPoint( rect );
						systemMenuTool.DropDown( parentControl, location, rect, DropDownPosition.BelowExclusionRect, false, true, this.RightAlignedMenusResolved, true, null );
						
						return true;
					}
				}			
			}

			return false;
		}

		internal void RefreshGlass( )
		{
			if ( this.Initializing || this.Loading )
			{
				this.delayedRefreshGlassRequired = true;
				return;
			}

			System.Windows.Forms.Form form = this.DockWithinContainer as System.Windows.Forms.Form;

			if ( null != form && form.IsHandleCreated )
			{
				if ( this.IsGlassSupportedResolved )
				{
					// In Office 2010 and Office 2013 style without a visible tab area, fall through
					// so that the glass is extended into the navigation toolbar or the caption instead.
					if ( this.HasRibbon && this.Ribbon.IsOnGlassArea &&
						( ( this.StyleResolved != Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010 &&
						this.StyleResolved != Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013 ) ||
						this.Ribbon.IsTabAreaVisible ) )
					{
						this.ExtendGlassIntoRibbon( form.Handle );
					}
					else if( this.HasNavigationToolbar && this.NavigationToolbar.IsOnGlassArea )
					{
						this.ExtendGlassIntoNavigationToolbar( form.Handle );
					}
					else if( ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea( this.FormDisplayStyleResolved ) )
						this.ExtendGlassIntoCaption( form.Handle );
					else
						this.RemoveGlass( form.Handle );
				}
				else
					this.RemoveGlass( form.Handle );

				this.UpdateFormRegion();
			}
		}

		internal void VerifyActiveMdiChildHasChanged( System.Windows.Forms.Form previousActiveMdiChild )
		{
			// Checks the mdi child window state when the active mdi child on the mdi parent
			// is still the previous one or when there is no active mdi child any more.
			// 
			System.Windows.Forms.Form ownerForm = this.DockWithinContainer as System.Windows.Forms.Form;

			if ( null != ownerForm && ownerForm.IsMdiContainer )
			{
				System.Windows.Forms.Form newActiveMdiChild = ownerForm.ActiveMdiChild;

				if ( null != previousActiveMdiChild && false == previousActiveMdiChild.IsDisposed && 
					false == previousActiveMdiChild.Disposing && ownerForm.ActiveMdiChild == previousActiveMdiChild )
				{
					this.CheckMdiChildWindowState( );
					return;
				}

				if ( null == newActiveMdiChild )
				{
					this.CheckMdiChildWindowState( );
				}
			}
		}

		internal void VerifyFloatingWindowVisibility( bool show )
		{
			this.ShowFloatingWindows( show );
		}

		
		protected virtual bool ActivateForm()
		{
			Form form = this.FindForm();
			if ( null == form )
				return false;

			ToolbarsManagerUtilities.ActivateForm( form );
			return true;
		}
	}
}
