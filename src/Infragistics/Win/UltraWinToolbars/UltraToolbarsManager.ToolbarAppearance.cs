/*
 * Supplies the toolbars manager's context-menu extender properties for Controls and NotifyIcons,
 * its image list choice, post-deserialization syncing of container tools, the toolbar appearance
 * resolution chain, the routing of sub-object property changes, and the IToolbarsManager members.
 * Context menus are tracked per component in ContextMenuUltras, each entry pairing a key with a
 * ContextMenuStrip whose Opening event is hooked to OnContextMenuPopup. Appearance is resolved by
 * passing one AppearanceData and a set of requested-property flags through a fixed sequence of
 * sources: app-style roles, the toolbar's own appearances, its settings, the manager's settings,
 * and finally ResolveToolbarAppearanceDefaults. Whether the role is consulted before or after the
 * control's own appearances depends on the ResolutionOrderInfo flags. Sub-object change
 * notifications are mapped to PropertyIds and forwarded, and they also move floating toolbar
 * windows.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security.Permissions;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars.Design;

using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;

#endregion // Using directives


namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,

											IUltraLicensedComponent,
											ISupportInitialize,
											IToolsCollectionOwner,
											IExtenderProvider,
											IMessageFilter,
											IImageListProvider,
											IPopupItemProvider,
											IToolbarsManager,
											ICodeDomSerializableEX,
											ICodeDomSerializable,
											IValidatorClient,
											System.Configuration.IPersistComponentSettings,
											IHandleUserPreferenceChanged,
											INotificationBadgeSettingsOwner
	{
		#region GetContextMenuUltra
		/// <summary>
		/// Gets the context menu for the specified component if set.
		/// </summary>
		/// <param name="component">A <see cref="System.ComponentModel.Component"/> to check if has a context menu.</param>
		/// <returns>The key to the context menu for the component.</returns>
		[ DefaultValue( null ) ]
		[TypeConverter( typeof( ContextMenuUltraConverter ) )]
		[ LocalizedDescription("LD_UltraToolbarsManager_M_GetContextMenuUltra") ]
		[ LocalizedCategory("LC_Behavior") ]
		public string GetContextMenuUltra( System.ComponentModel.Component component )
		{
			// Returns null when the component has no entry. Otherwise it casts the stored entry to
			// ContextMenuUltraData and returns its key.
			if ( !this.ContextMenuUltras.Contains( component ) )
				return null;

			return ((ContextMenuUltraData)this.ContextMenuUltras[ component ]).Key;
		}
		#endregion // GetContextMenuUltra

		#region SetContextMenuUltra
		/// <summary>
		/// Sets the context menu of the specified component.
		/// </summary>
		/// <param name="component"><see cref="Component"/> to provide the extended property for.</param>
		/// <param name="menuKey">The key of the context menu for the component.</param>
		public void SetContextMenuUltra(System.ComponentModel.Component component, string menuKey)
		{
			// The ArgumentNullException carries no parameter name.
			if (component == null)
				throw new ArgumentNullException();

			// CanExtend accepts only Controls and NotifyIcons, so any other component raises
			// ArgumentException.
			if (!((IExtenderProvider)this).CanExtend(component))
				throw new ArgumentException("component");

			// A null key, an empty key or NoneLiteral means the menu should be cleared. For
			// example, a menuKey of "" gives removeExtensionProp = true.
			bool removeExtensionProp = string.IsNullOrEmpty(menuKey) || menuKey == UltraToolbarsManager.NoneLiteral;

			ContextMenuUltraData contextMenuUltraData = null;

			if (this.ContextMenuUltras.Contains(component))
				contextMenuUltraData = (ContextMenuUltraData)this.ContextMenuUltras[component];

			// With an existing entry, a clear request removes it and disposes its menu. Any other
			// key only renames the entry, and the same ContextMenuStrip is kept.
			if (contextMenuUltraData != null)
			{
				if (removeExtensionProp)
				{
					this.ContextMenuUltras.Remove( component );

					if ( null != contextMenuUltraData.Menu )
					{
						// Opening is unhooked before Dispose so that the disposed strip keeps no
						// handler pointing back at this manager.
						contextMenuUltraData.Menu.Opening -= new System.ComponentModel.CancelEventHandler( this.OnContextMenuPopup);
						contextMenuUltraData.Menu.Dispose( );
					}
				}
				else
				{
					contextMenuUltraData.Key = menuKey;
				}
			}
			else
			{
				// With no existing entry, a clear request does nothing at all.
				if (!removeExtensionProp)
				{
					// In design mode popup stays null, so the stored entry has a null Menu and the
					// component's ContextMenuStrip is set to null.
					ContextMenuStrip popup = null;

					// Only create the ContextMenuStrip if we are not in design mode.
					//
					if ( !this.IsDesignMode )
					{
						popup = new ContextMenuStrip();
						popup.Opening += new CancelEventHandler( this.OnContextMenuPopup );
					}

					// Add the newly-created ContextMenuStrip to the Hashtable.
					//
					this.ContextMenuUltras.Add( component, new ContextMenuUltraData( menuKey, popup ) );


					// Exceptions from assigning ContextMenuStrip are swallowed. The entry added
					// above stays in ContextMenuUltras either way.
					try
					{
						// For Controls, set the ContextMenuStrip property.
						//
						Control c = component as Control;

						if ( null != c )
						{
							// The Control case is tested first. The NotifyIcon cast runs only for
							// components that are not Controls.
							c.ContextMenuStrip = popup;
						}
						else
						{
							// For NotifyIcon objects, set the ContextMenuStrip property.
							//
							NotifyIcon ni = component as NotifyIcon;
							if ( null != ni )
								ni.ContextMenuStrip = popup;
						}
					}
					catch
					{
					}
				}
			}
		}
		#endregion SetContextMenuUltra

		#region IExtenderProvider Members

		/// <summary>
		/// Any Control, Form included, or any NotifyIcon can take the extender properties. Every
		/// other object is refused.
		/// </summary>
		bool IExtenderProvider.CanExtend(object extendee)
		{
			if (extendee is System.Windows.Forms.NotifyIcon)
				return true;

			return (extendee is Control);
		}


		#endregion

		#region IImageListProvider Members

		/// <summary>
		/// Order of choice: when touch metrics are on, the touch-small list, then the touch-large
		/// list, each only if it holds images. After that comes the small list if it has images,
		/// and otherwise the large list. For example, with touch on, an empty touch-small list and
		/// a touch-large list of 3 images, the touch-large list is returned.
		/// </summary>
		ImageList IImageListProvider.ImageList
		{
			get
			{
				// Use the touch image lists if touch metrics are enabled.
				// 
				// ----------------------------------------------------------------------------------
				if ( this.TouchMetricsEnabledResolved )
				{
					ImageList ts = this.imageListTouchSmall;
					if ( null != ts && ts.Images.Count > 0 )
						return ts;

					ImageList tl = this.imageListTouchLarge;
					if ( null != tl && tl.Images.Count > 0 )
						return tl;
				}
				// ----------------------------------------------------------------------------------

				// Only return the small image list if it has any images otherwise return the large image list.
				// 
				if ( null != imageListSmall && imageListSmall.Images.Count > 0 )
					return imageListSmall;

				// Returned even if it is null or empty. No further fallback follows.
				return imageListLarge;
			}
		}

		#endregion

		#region ICodeDomSerializableEX Members

		/// <summary>
		/// After designer deserialization, walks every tool and calls SyncControlWithName on each
		/// ControlContainerTool and PopupControlContainerTool. Other tool types are passed over.
		/// </summary>
		void ICodeDomSerializableEX.AfterDeserializationCompleted( IDesignerSerializationManager manager )
		{
			ToolEnumerator enumerator = this.Tools.GetEnumerator();

			try
			{
				while ( enumerator.MoveNext( ) )
				{
					ToolBase tool = enumerator.Current;

					// PopupControlContainerTool is tested only when the tool is not a
					// ControlContainerTool.
					ControlContainerTool controlContainerTool = tool as ControlContainerTool;
					if (controlContainerTool != null)
						controlContainerTool.SyncControlWithName( );
					else
					{
						PopupControlContainerTool popupControlContainerTool = tool as PopupControlContainerTool;
						if (popupControlContainerTool != null)
							popupControlContainerTool.SyncControlWithName( );
					}
				}
			}
			finally
			{
				// Disposal sits in finally so the enumerator is released even when a
				// SyncControlWithName call throws.
				IDisposable disposable = enumerator;

				if ( disposable != null )
					disposable.Dispose();
			}
		}

		/// <summary>
		/// This callback and the ICodeDomSerializable callbacks below have empty bodies. No work is
		/// done around serialization, and none is done after deserialization beyond the tool
		/// syncing above.
		/// </summary>
		void ICodeDomSerializableEX.AfterSerializationCompleted( IDesignerSerializationManager manager )
		{
			
		}

		void ICodeDomSerializable.AfterDeserialize( IDesignerSerializationManager manager )
		{
			
		}

		void ICodeDomSerializable.AfterSerialize( CodeDomSerializationInfo serializationInfo )
		{
			
		}

		void ICodeDomSerializable.BeforeSerialize( CodeDomSerializationInfo serializationInfo )
		{
			
		}

		#endregion

		#region ResolveToolbarAppearance

		/// <summary>
		/// Resolves the appearance of the specified toolbar.
		/// </summary>
		/// <param name="toolbar">UltraToolbar whose appearance is to be resolved.</param>
		/// <param name="appearance">AppearanceData object to be resolved.</param>
		/// <param name="requestedProps">Properties of the toolbar appearance that are to be resolved.</param>
        public void ResolveToolbarAppearance(UltraToolbarBase toolbar, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // A popup-menu control-container host toolbar only gets a Transparent BackColor and a
            // BackGradientStyle of None, each when requested and not already set. It then returns
            // early, so no role, settings, manager appearance or defaults are consulted. A flag
            // that was requested but already set stays in requestedProps.
            if (toolbar != null && toolbar.ToolbarType == ToolbarType.ControlContainerHostForPopupMenu)
            {
                AppearancePropFlags testflag = AppearancePropFlags.BackColor;
                if ((requestedProps & testflag) != 0)
                {

                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = System.Drawing.Color.Transparent;
                        // Clearing the flag marks BackColor as resolved for the caller.
                        requestedProps &= ~testflag;
                    }

                }
                
                testflag = AppearancePropFlags.BackGradientStyle;
                if ((requestedProps & testflag) != 0)
                {
                    if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~testflag;
                    }
                }

                return;
            }

            // Sources are consulted in this order: role (style-before), task-pane active caption,
            // docked or floating appearance, the toolbar's Settings appearance, manager
            // ToolbarSettings docked or floating, manager ToolbarSettings.Appearance, role
            // (style-after), and then the defaults. Each step receives the flags left by the steps
            // before it.
            ToolbarType toolbarType = ToolbarType.Standard;
            // UseStyleBefore, UseControlInfo and UseStyleAfter decide whether the app-style role
            // runs before the control's own appearance objects, whether those objects are merged
            // at all, and whether the role runs after them.
            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);
            UIRole mainRole;

            // With a null toolbar, the manager-level ToolbarBase role is used. Style-before is
            // applied here because the toolbar-only block below, which does its own style-before,
            // is skipped.
            if (toolbar == null)
            {
                mainRole = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarBase);

                if (resOrder.UseStyleBefore == true)
                    mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }
            else
            {
                mainRole = toolbar.UIRole;
            }

            if (toolbar != null)
            {
                toolbarType = toolbar.ToolbarType;
                // Only a TaskPaneHeader whose owning task pane toolbar is active takes this path.
                // It resolves the role in the Active state, then the caption appearances, then
                // style-after in the Active state, and then hard-coded caption colours.
                if (toolbarType == ToolbarType.TaskPaneHeader &&
                    toolbar.OwningTaskPaneToolbar != null &&
                    this.IsTaskPaneToolbarActive(toolbar.OwningTaskPaneToolbar))
                {
                    if (resOrder.UseStyleBefore == true)
                        mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

                    if (resOrder.UseControlInfo == true)
                    {
                        // The underlying task pane toolbar's ActiveCaptionAppearance is merged
                        // before the owning toolbar's own ActiveCaptionAppearance.
                        if (toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar != null)
                        {
                            if (toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar.HasActiveCaptionAppearance)
                                toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);
                        }

                        if (toolbar.OwningTaskPaneToolbar.HasActiveCaptionAppearance)
                            toolbar.OwningTaskPaneToolbar.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);
                    }

                    if (resOrder.UseStyleAfter == true)
                        mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);


                    MicrosoftColorTable msColors = this.MSColors;

                    AppearancePropFlags testflag = AppearancePropFlags.BackColor;
                    // Office2000 skips this step. Otherwise a colour-table colour is used, or the
                    // XP highlight under OfficeXP. The flag is cleared even when neither branch
                    // assigns a colour, so the later steps do not fill BackColor.
                    if (this.StyleResolved != ToolbarStyle.Office2000 &&
                        ShouldSetAppearanceProperty(ref appearance, ref requestedProps, testflag))
                    {
                        if (msColors != null)
                            appearance.BackColor = msColors.TaskPaneActiveCaptionLight;
						else if (StyleResolved == ToolbarStyle.OfficeXP)
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;

                        requestedProps &= ~testflag;
                    }


                    // BackColor2 and the gradient style are set only when a colour table exists.
                    if (msColors != null)
                    {
                        testflag = AppearancePropFlags.BackColor2;
                        if (ShouldSetAppearanceProperty(ref appearance, ref requestedProps, testflag))
                        {
                            appearance.BackColor2 = msColors.TaskPaneActiveCaptionDark;
                            requestedProps &= ~testflag;
                        }

                        testflag = AppearancePropFlags.BackGradientStyle;
                        if (ShouldSetAppearanceProperty(ref appearance, ref requestedProps, testflag))
                        {
							// WindowsVista gives a glass-top gradient. Every other style gives a
							// plain vertical gradient.
							switch ( StyleResolved )
							{
								case ToolbarStyle.WindowsVista:
									appearance.BackGradientStyle = GradientStyle.HorizontalWithGlassTop50;
									break;
								default:
									appearance.BackGradientStyle = GradientStyle.Vertical;
									break;
							}

                            requestedProps &= ~testflag;
                        }
                    }
                }//    toolbar.ToolbarType == ToolbarType.TaskPaneHeader



                // This runs for every non-null toolbar, so an active task-pane header is resolved
                // in the Active role state and then again in the Normal state.
                if ( resOrder.UseStyleBefore == true )
                    mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

                #region Resolve Docked/Floating Appearance

                // MiniToolbars skip the docked and floating appearances entirely.
                if ( !( toolbar is MiniToolbar ) )
                {
                    if ( toolbar.IsFloating )
                    {
                        // A floating popup with a tearaway owner or root toolbars is handed to
                        // ResolvePopupAppearance. After style-after the method returns, so the
                        // settings appearances, the manager settings and
                        // ResolveToolbarAppearanceDefaults are all skipped for it.
                        if ( toolbarType == ToolbarType.Popup &&
                            ( toolbar.TearawayToolOwnerInternal != null || toolbar.RootToolbars != null ) )
                        {
                            this.ResolvePopupAppearance( toolbar.TearawayToolOwnerInternal, mainRole,
                                ref appearance, ref requestedProps, false, toolbar.IsBumpedToolsToolbar );

                            if ( resOrder.UseStyleAfter == true )
                                mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

                            return;
                        }

                        // Floating toolbars merge FloatingAppearance and docked ones merge
                        // DockedAppearance. Both are merged only when control info is in use.
                        if ( resOrder.UseControlInfo == true && toolbar.FloatingAppearance != null )
                            toolbar.FloatingAppearance.MergeData( ref appearance, ref requestedProps );
                    }
                    else if ( resOrder.UseControlInfo == true && toolbar.DockedAppearance != null )
                        toolbar.DockedAppearance.MergeData( ref appearance, ref requestedProps );
                }

                #endregion // Resolve Docked/Floating Appearance

                #region Resolve Settings Appearance

                // The toolbar's own Settings appearance is merged before the manager-wide
                // ToolbarSettings floating or docked appearance.
                if ( resOrder.UseControlInfo == true )
                {
                    if ( toolbar.SettingsInternal != null && toolbar.SettingsInternal.HasAppearance )
                        toolbar.SettingsInternal.Appearance.MergeData( ref appearance, ref requestedProps );

                    if ( !( toolbar is MiniToolbar ) )
                    {
                        if ( toolbar.IsFloating )
                        {
                            if ( this.ToolbarSettings.HasFloatingAppearance )
                                this.ToolbarSettings.FloatingAppearance.MergeData( ref appearance, ref requestedProps );
                        }
                        else if ( this.ToolbarSettings.HasDockedAppearance )
                            this.ToolbarSettings.DockedAppearance.MergeData( ref appearance, ref requestedProps );
                    }
                }

                #endregion // Resolve Settings Appearance
            }

            // MiniToolbars skip the manager's ToolbarSettings.Appearance. A null toolbar is not a
            // MiniToolbar, so it does receive it.
            if ( !( toolbar is MiniToolbar ) && resOrder.UseControlInfo == true )
                this.ResolveToolbarAppearanceManagerSettings( ref appearance, ref requestedProps );

            if ( resOrder.UseStyleAfter == true )
                mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // The defaults always come last, after both role passes, and fill whatever flags
            // remain.
            this.ResolveToolbarAppearanceDefaults( toolbar, ref appearance, ref requestedProps );
        }

		/// <summary>
		/// Merges ToolbarSettings.Appearance only when HasAppearance reports that one exists.
		/// </summary>
		internal void ResolveToolbarAppearanceManagerSettings( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			#region Settings Appearance    

			// Since we are considering toolbar's appearance first now before the 
			// manager's appearance and the defaults, we need to resolve the manager's
			// appearance here.
			// 
			if ( this.ToolbarSettings.HasAppearance )
				this.ToolbarSettings.Appearance.MergeData( ref appearance, ref requestedProps );

			#endregion    //Settings Appearance
		}

		/// <summary>
		/// Fills the remaining flags: first the manager's Appearance, then the toolbar's
		/// ResolveDefaultAppearance, then hard-coded values chosen by style, toolbar type and
		/// orientation. Each property is set only when it is requested and not already set, and
		/// every value that is set also has its flag cleared.
		/// </summary>
		internal void ResolveToolbarAppearanceDefaults( 
			UltraToolbarBase toolbar,
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			// A null toolbar is treated as a Standard toolbar that is not a main menu and has no
			// tearaway owner.
			ToolbarType toolbarType	= ToolbarType.Standard;
			bool isMainMenu			= false;
			ToolBase tearawayToolOwner = null;
			ToolbarStyle styleResolved = this.StyleResolved;

			if ( null != toolbar )
			{
				toolbarType = toolbar.ToolbarType;
				isMainMenu = toolbar.IsMainMenuBarInternal;
				tearawayToolOwner = toolbar.TearawayToolOwnerInternal;
			}

            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);

			// The manager's own Appearance is merged before the toolbar's default appearance.
			if (resOrder.UseControlInfo == true &&  HasAppearance)
				this.Appearance.MergeData( ref appearance, ref requestedProps );

            #region MIGRATED
			// Resolve the appearance from the toolbar itself.
			// 
			if ( null != toolbar )
				toolbar.ResolveDefaultAppearance( ref appearance, ref requestedProps ); 
			#endregion

			#region Initialize Appearance To Nice Values

			MicrosoftColorTable msColors = this.MSColors;

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// Non-Office2000 popup menus use the dropped-menu back colour. OfficeXP takes it
				// from XPItemColor and the other styles take it from the colour table.
				if ( this.IsNonOffice2000Style && toolbarType == ToolbarType.Popup )
				{
					if ( this.StyleResolved == ToolbarStyle.OfficeXP )
						appearance.BackColor = Infragistics.Shared.XPItemColor.MenuDroppedBackColor;
					else
						appearance.BackColor = msColors.MenuDroppedBackColor;

				}
				else
				{
					if ( null != msColors )
					{
						// Under ScenicRibbon the main menu starts light and ends dark. The other
						// styles start dark and end light, and BackColor2 further below mirrors
						// this.
						if ( isMainMenu )
						{
							if ( styleResolved == ToolbarStyle.ScenicRibbon )
								appearance.BackColor = msColors.MainMenuBarGradientLight;
							else
								appearance.BackColor = msColors.MainMenuBarGradientDark;
						}
						else if ( toolbarType == ToolbarType.Tearaway && tearawayToolOwner != null && 
							// We also need to take into account the popup-menus merged as sub-menus tools 
							// since they create their tearaway tools as PopupControlContainerToolBase 
							// as well.
							// 
							tearawayToolOwner is PopupControlContainerToolBase )
							appearance.BackColor = msColors.FloatingControlContainerToolbar;
						else
							appearance.BackColor = msColors.ToolbarGradientLight;
					}
					else if ( styleResolved == ToolbarStyle.OfficeXP && ! isMainMenu )
						appearance.BackColor = LightenColor( this.DefaultBackColor ); 
					else
						appearance.BackColor = this.DefaultBackColor;
				}

				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

				// NOTE: Preserving old behavior.
				if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 && 
					! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
				{
					appearance.BorderColor3DBase = this.DefaultBackColor;
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{
				if ( null != msColors )
				{
					// BackColor2, the gradient style and the alignment all need a colour table.
					// They also skip tearaway toolbars owned by a PopupControlContainerToolBase,
					// leaving those flags unresolved.
					if ( toolbarType != ToolbarType.Tearaway || tearawayToolOwner == null || 
						// We also need to take into account the popup-menus merged as sub-menus tools since they
						// create their tearaway tools as PopupControlContainerToolBase as well.
						// 
						!( tearawayToolOwner is PopupControlContainerToolBase ) )
					{
						if ( isMainMenu )
						{
							// A vertical main menu leaves BackColor2 unresolved with its flag
							// still set. toolbar cannot be null here because isMainMenu is only
							// true for a non-null toolbar.
							if ( ! toolbar.IsVertical )
							{
								if ( styleResolved == ToolbarStyle.ScenicRibbon )
									appearance.BackColor2 = msColors.MainMenuBarGradientDark;
								else 
									appearance.BackColor2 = msColors.MainMenuBarGradientLight;

								requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
							}
						}
						else
						{
							// Other toolbars pair ToolbarGradientDark with the
							// ToolbarGradientLight chosen for BackColor.
							appearance.BackColor2 = msColors.ToolbarGradientDark;
							requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
						}
					}
				}
			}

			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
			{
				// The `as` cast yields null for any other toolbar or for no toolbar. Only a
				// QuickAccessToolbar placed above the ribbon gets a transparent background.
				QuickAccessToolbar quickAccessToolbar = toolbar as QuickAccessToolbar;
				if (quickAccessToolbar != null && quickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon)
				{
					appearance.BackColorAlpha = Alpha.Transparent;
					requestedProps &= ~AppearancePropFlags.BackColorAlpha;
				}
			}

			if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				if ( null != msColors )
				{
					if ( toolbarType != ToolbarType.Tearaway || tearawayToolOwner == null || 
						// We also need to take into account the popup-menus merged as sub-menus tools since they
						// create their tearaway tools as PopupControlContainerToolBase as well.
						// 
						!( tearawayToolOwner is PopupControlContainerToolBase ) )
					{
						if ( isMainMenu )
						{
							// Horizontal main menus: WindowsVista gives GlassTop37Bright,
							// ScenicRibbon or Office2010 give Vertical, Office2013 gives None, and
							// any other style gives Horizontal. Vertical main menus keep the flag.
							if ( ! toolbar.IsVertical )
							{
								if ( styleResolved == ToolbarStyle.WindowsVista )
								{
									appearance.BackGradientStyle = GradientStyle.GlassTop37Bright;
								}
								else if ( styleResolved == ToolbarStyle.ScenicRibbon || styleResolved == ToolbarStyle.Office2010 )
									appearance.BackGradientStyle = GradientStyle.Vertical;
								else if ( styleResolved == ToolbarStyle.Office2013)
									appearance.BackGradientStyle = GradientStyle.None;
								else 
									appearance.BackGradientStyle = GradientStyle.Horizontal;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
							}
						}
						else
						{
							// Non-main-menu vertical toolbars get a horizontal gradient (a
							// glass-right one under WindowsVista). Horizontal toolbars and a null
							// toolbar get a vertical gradient (a glass-top one under
							// WindowsVista).
							if ( null != toolbar && toolbar.IsVertical )
							{
								if ( styleResolved == ToolbarStyle.WindowsVista )
									appearance.BackGradientStyle = GradientStyle.VerticalWithGlassRight50;
								else
									appearance.BackGradientStyle = GradientStyle.Horizontal;
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
							}
							else
							{
								if ( styleResolved == ToolbarStyle.WindowsVista )
									appearance.BackGradientStyle = GradientStyle.HorizontalWithGlassTop50;
								else
									appearance.BackGradientStyle = GradientStyle.Vertical;
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
							}
						}
					}
				}
			}

			if ( ( requestedProps & AppearancePropFlags.BackGradientAlignment ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) )
			{
				if ( null != msColors )
				{
					if ( toolbarType != ToolbarType.Tearaway || tearawayToolOwner == null || 
						// We also need to take into account the popup-menus merged as sub-menus tools since they
						// create their tearaway tools as PopupControlContainerToolBase as well.
						// 
						!( tearawayToolOwner is PopupControlContainerToolBase ) )
					{
						if ( isMainMenu )
						{
							if ( ! toolbar.IsVertical )
							{
								// Horizontal main menus align to the element under WindowsVista,
								// ScenicRibbon and Office2010, and to the client under any other
								// style. Non-main-menu toolbars always align to the element.
								switch ( styleResolved )
								{
									case ToolbarStyle.WindowsVista:
									case ToolbarStyle.ScenicRibbon:
									case ToolbarStyle.Office2010:
										appearance.BackGradientAlignment = GradientAlignment.Element;
										break;
									default:
										appearance.BackGradientAlignment = GradientAlignment.Client;
										break;
								}
								
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientAlignment;
							}
						}
						else
						{
							appearance.BackGradientAlignment = GradientAlignment.Element;
							requestedProps = requestedProps & ~AppearancePropFlags.BackGradientAlignment;
						}
					}
				}
			}
        
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				// WindowsVista forces white text. Every other style uses DefaultForeColor.
				if ( styleResolved == ToolbarStyle.WindowsVista )
					appearance.ForeColor = Color.White;
				else
					appearance.ForeColor = this.DefaultForeColor;

				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			#endregion // Initialize Appearance To Nice Values
		}

		#endregion
		#region Infrastructure

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Sub-object property change notification handler.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler	SubObjectPropChangeHandler
		{
			// The delegate is created on first use and cached in the field, so every caller hooks
			// and unhooks the same instance.
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion // SubObjectPropChangeHandler

        #region ChildToolbarPropChangeHandler

		internal protected Infragistics.Shared.SubObjectPropChangeEventHandler ChildToolbarPropChangeHandler
        {
            get
            {
                // Cached in the same way, so the child-toolbar handler instance stays the same
                // across calls.
                if (null == this.childToolbarPropChangeHandler)
                    this.childToolbarPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnChildToolbarPropChanged);

                return this.childToolbarPropChangeHandler;
            }
        }
        #endregion // ChildToolbarPropChangeHandler

		#region OnSubObjectPropChanged

		/// <summary>
		/// Handles property change notifications from sub-objects. Derived classes should override this method (if necessary) to process 
		/// property changed notifications from subobjects such as appearances.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property change notification.</param>
		protected virtual void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// Notifications are ignored until Initialized. Dirtying the child elements is further
			// suppressed while loading, while the active MDI child manager is changing, and while
			// disposing, but forwarding still happens.
			if ( this.Initialized )
			{
				if ( !this.Loading && !this.isActiveMdiChildManagerChanging && ! this.IsDisposed && !this.IsDisposing )
					this.DirtyChildElements();

				// The source object is matched against each owned sub-object in turn, and the
				// first match picks the PropertyIds value. The Has... checks keep the appearance
				// holders from being dereferenced before they exist. A source that matches nothing
				// is not forwarded.
				if ( propChangeInfo.Source == this.toolbarSettings )
					this.NotifyPropChange( PropertyIds.ToolbarSettings, propChangeInfo );
				else if ( propChangeInfo.Source == this.menuSettings )
					this.NotifyPropChange( PropertyIds.MenuSettings, propChangeInfo );
				else if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
					this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );
				else if ( propChangeInfo.Source == this.appearances )
					this.NotifyPropChange( PropertyIds.Appearances, propChangeInfo );
				else if ( this.HasDockAreaAppearance && propChangeInfo.Source == this.dockAreaAppearanceHolder.RootAppearance )
					this.NotifyPropChange( PropertyIds.DockAreaAppearance, propChangeInfo );
				else if ( this.HasDockAreaVerticalAppearance && propChangeInfo.Source == this.dockAreaVerticalAppearanceHolder.RootAppearance )
					this.NotifyPropChange( PropertyIds.DockAreaVerticalAppearance, propChangeInfo );
				else if ( this.HasHorizontalToolbarGrabHandleAppearance && propChangeInfo.Source == this.horizontalToolbarGrabHandleAppearanceHolder.RootAppearance )
					this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleAppearance, propChangeInfo );
				else if ( this.HasVerticalToolbarGrabHandleAppearance && propChangeInfo.Source == this.verticalToolbarGrabHandleAppearanceHolder.RootAppearance )
					this.NotifyPropChange( PropertyIds.VerticalToolbarGrabHandleAppearance, propChangeInfo );
				else if ( propChangeInfo.Source == this.toolbars )
				{
					// We need to move the floating toolbar windows around as well when their location changes.
					// 
					this.NotifyPropChange( PropertyIds.Toolbars, propChangeInfo );
					// For toolbar changes, a FloatingLocation change nested in the notification
					// moves the floating window whose Toolbar is that toolbar. The search stops at
					// the first match.
					if ( null != this.floatingWindows )
					{
						PropChangeInfo floatingLocPCI = propChangeInfo.FindPropId( PropertyIds.FloatingLocation );

						UltraToolbar toolbar = null != floatingLocPCI 
							? floatingLocPCI.Source as UltraToolbar : null;

						if ( null != toolbar )
						{
							foreach ( FloatingToolbarWindowBase fw in this.floatingWindows )
							{
								Infragistics.Win.UltraWinToolbars.UltraToolbar ft = fw.Toolbar;
								if ( ft == toolbar )
								{
									fw.Location = toolbar.FloatingLocation;
									break;
								}
							}
						}
					}
				}
				else if ( propChangeInfo.Source == this.tools )
					this.NotifyPropChange( PropertyIds.Tools, propChangeInfo );
				else if ( propChangeInfo.Source == this.optionSets )
					this.NotifyPropChange( PropertyIds.OptionSets, propChangeInfo );
				else if ( propChangeInfo.Source == this.mergedTools )
					this.NotifyPropChange( PropertyIds.MergedTools, propChangeInfo );
				else if ( propChangeInfo.Source == this.ribbon )
					this.NotifyPropChange( PropertyIds.Ribbon, propChangeInfo );
				else if ( propChangeInfo.Source == this.miniToolbar )
                    this.NotifyPropChange( PropertyIds.MiniToolbar, propChangeInfo );
                else if (propChangeInfo.Source == this.navigationToolbar)
                    this.NotifyPropChange( PropertyIds.NavigationToolbar, propChangeInfo );
                else if (propChangeInfo.Source == this.notificationBadgeSettings)
                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChangeInfo);

			}
		}
		#endregion OnSubObjectPropChanged

        #region OnChildToolbarPropChanged
        /// <summary>
        /// Called when a property change occurs for any child toolbars.
        /// </summary>
        /// <param name="propChangeInfo"></param>
		protected internal virtual void OnChildToolbarPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
        {
        }
		#endregion // OnChildToolbarPropChanged

		#endregion // Infrastructure

		#region IToolbarsManager Members

		/// <summary>
		/// Reports CurrentFormDisplayStyle.
		/// </summary>
		FormDisplayStyle IToolbarsManager.FormDisplayStyle
		{ 
			get
			{
				return this.CurrentFormDisplayStyle;
			}
		}

		/// <summary>
		/// The form counts as active when DrawCaptionAsActive is true.
		/// </summary>
		bool IToolbarsManager.IsFormActive
		{
			get
			{
				return this.DrawCaptionAsActive;
			}
		}

        /// <summary>
        /// Handlers for these interface events are kept in the component's Events list under
        /// EVENT_DISPOSED, EVENT_FORMDISPLAYSTYLECHANGED and EVENT_FORMACTIVATIONCHANGED.
        /// </summary>
        event System.EventHandler IToolbarsManager.Disposed
        {
            add { this.Events.AddHandler(EVENT_DISPOSED, value); }
            remove { this.Events.RemoveHandler(EVENT_DISPOSED, value); }
        }

        event System.EventHandler IToolbarsManager.FormDisplayStyleChanged
        {
            add { this.Events.AddHandler(EVENT_FORMDISPLAYSTYLECHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_FORMDISPLAYSTYLECHANGED, value); }
        }

        event System.EventHandler IToolbarsManager.FormActivationChanged
        {
            add { this.Events.AddHandler(EVENT_FORMACTIVATIONCHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_FORMACTIVATIONCHANGED, value); }
        }

		/// <summary>
		/// When FromForm finds no manager for the form, Standard is returned. Otherwise that
		/// manager's FormDisplayStyleResolved is returned.
		/// </summary>
		FormDisplayStyle IToolbarsManager.GetFormDisplayStyle( System.Windows.Forms.Form mdiCildForm )
		{
			UltraToolbarsManager toolbarsManager = UltraToolbarsManager.FromForm( mdiCildForm );
			return null == toolbarsManager ? FormDisplayStyle.Standard : toolbarsManager.FormDisplayStyleResolved;
		}


		#endregion IToolbarsManager Members
    }

}
