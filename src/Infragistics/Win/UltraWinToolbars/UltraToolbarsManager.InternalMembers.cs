namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Win.AppStyling;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Component for adding, managing, and controlling toolbars on a form. 
    /// </summary>
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, System.Windows.Forms.IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        #region Internal

        internal int SettingsSequence
        {
            get { return this.settingsSequence; }
        }
        internal SystemMenuTool SystemMenu
        {
            get
            {
                // No system menu is offered while the customize dialog is open.
                if (this.Customizing) 
                    return null;

                Form form = this.ActiveMdiChildForm;

                // `&&` binds tighter than `||`. The menu is therefore withheld when there is no
                // active MDI child, or when that child has none of control box, minimize box or
                // maximize box.
                if (form == null || !form.ControlBox && !form.MinimizeBox && !form.MaximizeBox)
                    return null;

                return this.systemMenu;
            }
        }
        internal EditorWithText TextEditor
        {
            get
            {
                // Editor events are hooked only when the editor is created, so handlers are
                // attached once.
                if (this.textEditor == null)
                {
                    this.textEditor = new EditorWithText();
                    this.HookEditorEvents(this.textEditor);
                }

                return this.textEditor;
            }
        }

        internal Size ToggleOffice2007CompatibilityButtonSize
        {
            get
            {
                // Only need to calc this once and then cache the value.
				if (toggleOffice2007UICompatibiltySize.IsEmpty)
				{
					Size enabledSize  = this.CalculateDesignerButtonSize(Shared.SR.GetString("EnableOffice2007UICompatibility"));
					Size disabledSize = this.CalculateDesignerButtonSize(Shared.SR.GetString("DisableOffice2007UICompatibility"));

					// Return the max of the two (Width and Height)
					this.toggleOffice2007UICompatibiltySize = new Size(Math.Max(enabledSize.Width, disabledSize.Width), Math.Max(enabledSize.Height, disabledSize.Height));
				}

                return this.toggleOffice2007UICompatibiltySize;
            }
        }

        internal static string ToolbarCloseButtonToolTipText { get { return Shared.SR.GetString("ToolbarCloseButtonToolTip"); } }

        internal ToolbarListMenuAgent ToolbarListMenuAgent
        {
            get
            {
                if (this.toolbarListMenuAgent == null)
                    this.toolbarListMenuAgent = new ToolbarListMenuAgent(this);

                return this.toolbarListMenuAgent;
            }
        }

		#region TLRibbonCustomizer Changes

        internal ToolBase ToolBeingCustomized
        {
            get { return this.toolBeingCustomized; }
            set
            {
                // The old tool is kept so it can be repainted without the customize highlight once
                // the new value is stored.
                ToolBase oldTool = this.toolBeingCustomized;

                // A requested tool is replaced by null when the dialog forbids tool customization,
                // or when the tool sits in a ribbon group or the application menu area and the
                // customizer cannot affect the ribbon. Everything below then works with null.
                if (value != null && this.customizeDialog != null && !this.customizeDialog.AllowToolCustomization)
                    value = null;
				// Only need to block the operation if those tools can't be customized.
				if (value != null && value.OwnerIsRibbonGroup && !this.CanCustomizerAffectRibbon)
					value = null;
				if (value != null && value.OwnerIsApplicationMenuArea && !this.CanCustomizerAffectRibbon)
                    value = null;
               

                // Stored before invalidation, so the repaint of both tools sees the new selection.
                this.toolBeingCustomized = value;

                if (this.toolBeingCustomized != null && this.toolBeingCustomized.UIElement != null)
                    this.toolBeingCustomized.UIElement.Invalidate(false);

                if (oldTool != null && oldTool.UIElement != null)
                    oldTool.UIElement.Invalidate(false);
                // The dialog is told about the value left after the checks above, which may be
                // null, along with the current mouse position in screen coordinates.
                if (customizeDialog != null)
                    customizeDialog.OnNewCustomizeToolSelected(value, System.Windows.Forms.Control.MousePosition);
            }
        }
		#endregion //TLRibbonCustomizer Changes
        internal ToolBase ToolBeingDragged
        {
            get { return this.toolBeingDragged; }
        }
        internal UltraToolbar ToolbarBeingDragged
        {
            get { return this.toolbarBeingDragged; }
        }
        internal ToolBase ToolBeingEdited
        {
            get
            {
                // While merged into an MDI parent, edit state lives on the parent manager.
                if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
                {
                    return this.MdiParentManagerInternal.ToolBeingEdited;
                }

                return this.toolBeingEdited;
            }
        }
        internal ToolBase ToolBeingResized
        {
            get { return this.toolBeingResized; }
        }
        internal UltraToolbarBase ToolbarWithCapture
        {
            // Null when the capture owner is a RibbonGroup or is not a toolbar.
            get { return this.toolOwnerWithCapture as UltraToolbarBase; }
        }
        internal ToolBase ToolDrawnAsActive
        {
            get
            {
                // A forced tool takes precedence over the real active tool for drawing.
                if (this.ToolForcedToDrawAsActive != null)
                    return this.ToolForcedToDrawAsActive;

                return this.ActiveTool;
            }
        }
        internal ToolBase ToolEnteringEditMode
        {
            get { return this.toolEnteringEditMode; }
            set { this.toolEnteringEditMode = value; }
        }
        internal ToolBase ToolForcedToDrawAsActive
        {
            get { return this.toolForcedToDrawAsActive; }
            set
            {
                // Casting to object forces a reference comparison. Assigning the same tool again
                // then leaves its flag alone.
                if (this.toolForcedToDrawAsActive == value)
                    return;
                
                // Reset the property on the previous tool
                if ( this.toolForcedToDrawAsActive != null )
                    this.toolForcedToDrawAsActive.ForceDrawAsActive = false;

                this.toolForcedToDrawAsActive = value;

                // Set the property on the new tool
                if ( this.toolForcedToDrawAsActive != null )
                    this.toolForcedToDrawAsActive.ForceDrawAsActive = true;
            }
        }
        internal int ToolLayoutVersion
        {
            get { return this.toolLayoutVersion; }
        }
        internal int ToolMetricsVersion
        {
            get { return this.toolMetricsVersion; }
        }
        internal object ToolOwnerWithCapture
        {
            get 
            {
                // When this manager has an MDI parent manager, capture is read from and stored on
                // the parent, so parent and children share a single capture owner.
                if ( this.mdiParentManager != null )
                    return this.mdiParentManager.ToolOwnerWithCapture;

                return this.toolOwnerWithCapture; 
            }
            set 
            {
                if ( this.mdiParentManager != null )
                {
                    UltraToolbarsManager manager = null;
                    
                    if ( value is RibbonGroup )
                        manager = ((RibbonGroup)value).ToolbarsManager;
                    else if ( value is UltraToolbarBase )
                        manager = ((UltraToolbarBase)value).ToolbarsManager;

                    this.mdiParentManager.ToolOwnerWithCapture = value;

                    return;
                }

                // While AllowToolbarCaptureRelease is false, a request to release capture is
                // ignored and the current owner keeps it.
                if ( value == null && this.AllowToolbarCaptureRelease == false )
                    return;

                // The previous owner is read before the field is overwritten, because the release
                // and notification steps below act on it.
                UltraToolbarBase lastToolbarWithCapture = this.toolOwnerWithCapture as UltraToolbarBase;
                RibbonGroup lastGroupWithCapture    = this.toolOwnerWithCapture as RibbonGroup;
                object      lastProvider            = this.toolOwnerWithCapture;

                if ( value == null )
                {
                    // Releasing capture puts HideNonRecentlyUsedItems back to true and closes any
                    // submenus the previous owner left open.
                    this.HideNonRecentlyUsedItems = true;

                    if ( lastToolbarWithCapture != null )
                    {
                        lastToolbarWithCapture.IsMenuAnimationActive = true;

                        lastToolbarWithCapture.CloseOpenSubmenuTools( null );
                    }
                    else if ( lastGroupWithCapture != null )
                        lastGroupWithCapture.CloseAllOpenSubmenus( null );
                }
                else
                {
                    UltraToolbarBase toolbar = value as UltraToolbarBase;

                    // A bumped-tools toolbar never takes capture; the request returns without
                    // changing the current owner.
                    if ( toolbar != null && toolbar.IsBumpedToolsToolbar )
                        return;
                }

                this.toolOwnerWithCapture = value;

                // Reset the auto drop down flag so the extended menu isn't shown
                // when the capture is released.
                if ( this.toolOwnerWithCapture is UltraToolbarBase )
                    ((UltraToolbarBase)this.toolOwnerWithCapture).AutoDropDownMode = false;

                // Accessibility clients are told the menu ended only when the owner really
                // changes. Setting the same owner again, or a value rejected above, raises no
                // event. When lastProvider is a toolbar it is the same object as
                // lastToolbarWithCapture.
                if ( this.toolOwnerWithCapture != lastProvider )
                {
                    if ( lastProvider is UltraToolbarBase )
                    {
                        // Notify system menu end.
						lastToolbarWithCapture.AccessibilityNotifyClientsInternal(AccessibleEvents.SystemMenuEnd, -1 /* -1 means the menu */);
                    }
                    else if ( lastProvider is RibbonGroup )
                    {
                        ((RibbonGroup)lastProvider).AccessibilityNotifyClients( AccessibleEvents.SystemMenuEnd, -1 /* -1 means the menu */ );
                    }
                }
            }
        }

        internal ToolBase ToolWithFocus
        {
            get
            {
                // Precedence: the tool in edit mode comes first, then the focused item of an open
                // ribbon popup menu. If that popup has no focused item, the result is null without
                // falling back to the ribbon. Next come the ribbon's own focused item and an
                // active container tool whose control has focus on a bumped-tools toolbar. Last is
                // the active tool, and only while something holds capture.
                if (this.toolBeingEdited != null)
                    return this.toolBeingEdited;

                RibbonMenuAgentBase menuAgent;

                if (this.CurrentPopupControl != null)
                {
                    menuAgent = this.CurrentPopupControl.MenuAgent as RibbonMenuAgentBase;

                    if (menuAgent != null)
                    {
                        if (menuAgent.ItemWithFocus == null)
                            return null;

                        return menuAgent.ItemWithFocus.Context as ToolBase;
                    }
                }

				if (this.HasRibbon && this.Ribbon.ItemWithFocus != null)
                    return this.Ribbon.ItemWithFocus.Context as ToolBase;

                ControlContainerTool containerTool = this.activeTool as ControlContainerTool;

                if (containerTool != null && ToolbarsManagerUtilities.ContainsFocus(containerTool) && containerTool.OwningToolbarInternal != null && containerTool.OwningToolbarInternal.IsBumpedToolsToolbar)
                    return containerTool;

                return this.toolOwnerWithCapture == null ? null : this.activeTool;
            }
        }
        internal Infragistics.Win.ToolTip ToolTip
        {
            get
            {
                if (this.toolTip == null)
                {
                    this.toolTip = new Infragistics.Win.ToolTip(this.DockWithinContainer, this.ComponentRole);
                }

                return this.toolTip;
            }
        }
        internal static Hashtable ToolTypes
        {
            get
            {
                // Shared by every manager in the process; 15 is only the initial capacity.
                if (toolTypes == null)
                    toolTypes = new Hashtable(15);

                return toolTypes;
            }
        }
        /// <summary>
        /// Resolved indication of whether large images should be used on toolbars
        /// </summary>
        internal bool UseLargeImagesOnToolbarResolved
        {
            get
            {
                // While merged into an MDI parent, the parent manager's setting wins over this
                // manager's own.
                if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
                {
                    return this.MdiParentManagerInternal.UseLargeImagesOnToolbarResolved;
                }

                return this.UseLargeImagesOnToolbar;
            }
        }
        internal bool UseLargeImagesOnMenuResolved
        {
            get
            {
                if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
                {
                    return this.MdiParentManagerInternal.UseLargeImagesOnMenuResolved;
                }

                return this.UseLargeImagesOnMenu;
            }
        }
        internal Blend GradientBlend
        {
            // "Visual Studio 2005 style" bar background
            get 
            {
                // Built only for the Visual Studio 2005 style with themes active, and null
                // otherwise. It is built once and then reused.
                if (this.StyleResolved == ToolbarStyle.VisualStudio2005 && this.ThemesActive)
                {
                    if (null == this.gradientBlend)
                    {
                        this.gradientBlend = new Blend();

                        // Each factor is the share of the end colour at the matching position. The
                        // end colour is 0% at the start, 10% halfway, 35% at 60%, and full from
                        // 95% to the edge.
                        float[] factors = new float[] { 0.0F, 0.1F, 0.35F, 1.0F, 1.0F };
                        float[] positions = new float[] { 0.0F, 0.5F, 0.6F, 0.95F, 1.0F };

                        this.gradientBlend.Factors = factors;
                        this.gradientBlend.Positions = positions;
                    }

                    return this.gradientBlend;
                }

                return null;
            }
        }

        #region TabbedMdiManagerEnabledChangedHandler
		/// <summary>
		/// MDI Manager Enabled changing handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnTabbedMdiManagerEnabledChanging(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// MDI Manager Enabled changed handler. Refreshes the form region and elements of the affected managers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabbedMdiManagerEnabledChanged(object sender, System.EventArgs e )
        {
            Infragistics.Win.UltraWinTabs.ITabbedMdiManager manager = sender as Infragistics.Win.UltraWinTabs.ITabbedMdiManager;
            
            if ( manager != null )
            {
                System.Windows.Forms.Form form = this.FindForm();

                if(form == null)
                    return;

                if(form.IsMdiChild && this.mdiParentManager == null)
                {
                    // this needs to be an mdi child
                    if ( this.ribbon != null )
                        this.ribbon.Metrics.Dirty( Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetricsFlags.CaptionAreaHeight );

                    this.UpdateFormRegion();
                    this.DirtyAllElements();
                    
                    
                }
                else if(form.IsMdiContainer)
                {
                    // this needs to be an mdi parent

                    System.Windows.Forms.Form [] mdiChildren = form.MdiChildren;

                    for(int i = 0; i < mdiChildren.Length; i++)
                    {
                        System.Windows.Forms.Form childForm = mdiChildren[i];
                        UltraToolbarsManager childManager = UltraToolbarsManager.FromForm( childForm );
                        if(childManager != null)
                        {
							if (childManager.ribbon != null)
								childManager.ribbon.Metrics.Dirty( Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetricsFlags.CaptionAreaHeight );

                            childManager.UpdateFormRegion();
                            childManager.DirtyAllElements();
                        }
                    }
                }
            }
        }

        #endregion //TabbedMdiManagerEnabledChangedHandler
        /// <summary>
        /// Returns whether operating system themes are in use by the application.
        /// </summary>
        internal bool ThemesActive
        {
            get
            {   
                // OS themes count only when the resolved setting allows them, the platform
                // supports them and a theme is active. The application-level themed flag then
                // decides.
                if ( this.UseOsThemesResolved && XPThemes.ThemesSupported && XPThemes.IsThemeActive )
                    return XPThemes.AppControlsThemeThemed;

                return false;
            }
        }
        internal MicrosoftColorTable MSColors
        {
            get
            {
                ToolbarStyle style = this.StyleResolved;

                // Unlike the other resolved properties, this defers to the MDI parent manager
                // whenever one exists, not only when merged. StyleResolved is read first but
                // unused on that path.
                if (this.MdiParentManagerInternal != null)
                    return this.MdiParentManagerInternal.MSColors;

                if (style == ToolbarStyle.Office2003)
                    return Office2003ColorTable.Colors;
                else if (style == ToolbarStyle.VisualStudio2005)
                    return VisualStudio2005ColorTable.Colors;
                else if (style == ToolbarStyle.Office2007)
                    return Office2007ColorTable.Colors;
                else if (style == ToolbarStyle.WindowsVista)
                    return WindowsVistaColorTable.Colors;
                else if (style == ToolbarStyle.ScenicRibbon)
                    return ScenicRibbonColorTable.Colors;
                else if (style == ToolbarStyle.Office2010)
                    return Office2010ColorTable.Colors;
                else if (style == ToolbarStyle.Office2013)
                    return Office2013ColorTable.Colors;
                
                // Styles without a table here, such as Office2000 and OfficeXP, get null.
                return null;
            }
        }
        internal Blend CheckColumnGradientBlend
        {
            // "Visual Studio 2005 style" check column background
            get 
            {
                // Returns null when the current style has no colour table. Once built, the blend
                // is reused across later style changes.
                if (null != this.MSColors)
                {
                    if (null == this.checkColumnGradientBlend)
                    {
                        this.checkColumnGradientBlend = new Blend();

                        // The end colour is 0% at the start, 10% at 29%, and full from 49% onward.
                        float[] factors = new float[] { 0.0F, 0.1F, 1.0F, 1.0F };
                        float[] positions = new float[] { 0.0F, 0.29F, 0.49F, 1.0F };

                        this.checkColumnGradientBlend.Factors = factors;
                        this.checkColumnGradientBlend.Positions = positions;
                    }

                    return this.checkColumnGradientBlend;
                }

                return null;
            }
        }
        #region SupportsOffice2007ViewStyle
        internal bool SupportsOffice2007ViewStyle
        {
            get
            {
                // Without a license all options are considered available.
                Infragistics.Shared.LicenseOptions lo = license == null ? (Infragistics.Shared.LicenseOptions)int.MaxValue : license.LicenseOptions;

                return (Infragistics.Shared.LicenseOptions.Office2007UI == (lo & Infragistics.Shared.LicenseOptions.Office2007UI));
            }
        }
        #endregion //SupportsOffice2007ViewStyle
        #region ActiveToolHasControlWithFocus
        internal bool ActiveToolHasControlWithFocus
        {
            get
            {
                ToolBase activeTool = this.ActiveTool;

                if (activeTool != null)
                    return activeTool.HasControlWithFocus;

                return false;
            }
        }
        #endregion // ActiveToolHasControlWithFocus
        #region CachedToolsList




        internal List<ToolBase> CachedToolsList
        {
            get
            {
                // The list is rebuilt and sorted only when the Tools version has changed. Between
                // rebuilds the same list instance is returned, so changing it would change the
                // cache every caller sees.
                if (this.cachedToolsVersion != this.Tools.Version)
                {
                    this.cachedTools = new List<ToolBase>(this.Tools.Count);
                    foreach (ToolBase tool in this.Tools)
                        this.cachedTools.Add(tool);

                    this.cachedTools.Sort(ToolListComparer.Instance);

                    this.cachedToolsVersion = this.Tools.Version;
                }

                return this.cachedTools;
            }
        }
        #endregion CachedToolsList
        #region CanInitializeRoundedForm
        private bool CanInitializeRoundedForm
        {
            get
            {
                // In the designer the initialization needs to be delayed.
                if (!this.Initializing)
                    return true;

                // During initialisation, the rounded form waits until the designer has finished
                // loading and the container has a window handle.
                IDesignerHost designer = this.DesignerHost;

                if (designer != null && designer.Loading)
                    return false;

                if (this.dockWithinContainer == null 
                    || !this.dockWithinContainer.IsHandleCreated)
                    return false;

                return true;
            }
        }
        #endregion //CanInitializeRoundedForm
        #region ContextMenuUltras
        private Hashtable ContextMenuUltras
        {
            get
            {
                if (this.contextMenuUltras == null)
                    this.contextMenuUltras = new Hashtable();

                return this.contextMenuUltras;
            }
        }
        #endregion

        #region IsDockWithinContainerBeingDesigned
        private bool IsDockWithinContainerBeingDesigned
        {
            get
            {
                if (this.dockWithinContainer == null)
                    return false;

                ISite site = this.dockWithinContainer.Site;

                if (site == null)
                    return false;

                return site.DesignMode;
            }
        }
		#endregion //IsDockWithinContainerBeingDesigned

		#region QuickToolCustomizer
		internal Design.QuickToolCustomizer QuickToolCustomizer
		{
			get
			{
				if (this.quickToolCustomizer == null)
					this.quickToolCustomizer = new Design.QuickToolCustomizer();

				return this.quickToolCustomizer;
			}
		}
		#endregion //QuickToolCustomizer

		#region LastActiveTaskPane
        // The last active task pane is invalidated when it changes, and the new one
        // is invalidated as well if the form is active.
        // 
        private UltraTaskPaneToolbar LastActiveTaskPane
        {
			get
			{
				return this.lastActiveTaskPane;
			}
			set
			{
				this.InvalidateActiveTaskPaneToolbar( );

				this.lastActiveTaskPane = value;

				if ( null != value && this.IsFormActiveInternal ) 
					this.InvalidateActiveTaskPaneToolbar( );
			}
        }
		#endregion // LastActiveTaskPane

		#region MdiParentHandle
		private IntPtr MdiParentHandle
		{
			get
			{
				// IntPtr.Zero when there is no subclasser or it is not a NativeWindow.
				return this.mdiParentSubClasser is NativeWindow
					? ((NativeWindow)this.mdiParentSubClasser).Handle
					: IntPtr.Zero;
			}
		}
		#endregion // MdiParentHandle

		#region MenuAccessKeysUnderlined
		private static bool MenuAccessKeysUnderlined
		{
			get
			{
				// Read from the system once per process and cached, so later changes to this
				// Windows setting are not picked up here.
				if ( null == menuAccessKeysUnderlinedCache )
					menuAccessKeysUnderlinedCache =  SystemInformation.MenuAccessKeysUnderlined ;

				return menuAccessKeysUnderlinedCache.Value ;
			}
		}
		#endregion // MenuAccessKeysUnderlined

		#region PreferredViewStyle
		// Need to return the viewstyle that is meant to be used for the current ToolbarStyle.
		//
		private ViewStyle PreferredViewStyle
		{
			get
			{
				ToolbarStyle style = this.StyleResolved;

				// WindowsVista and any style not listed map to the default view style.
				switch (style)
				{
					case ToolbarStyle.Office2000:
						return ViewStyle.Office2000;
					case ToolbarStyle.Office2003:
						return ViewStyle.Office2003;
					case ToolbarStyle.VisualStudio2005:
						return ViewStyle.VisualStudio2005;
					case ToolbarStyle.OfficeXP:
						return ViewStyle.OfficeXp;
					case ToolbarStyle.Office2007:
						return ViewStyle.Office2007;
					case ToolbarStyle.ScenicRibbon:
						return ViewStyle.ScenicRibbon;
                    case ToolbarStyle.Office2010:
                        return ViewStyle.Office2010;
                    case ToolbarStyle.Office2013:
                        return ViewStyle.Office2013;
					case ToolbarStyle.WindowsVista:
					default:
						return ViewStyle.Default;
				}
			}
		}
		#endregion //PreferredViewStyle

        #region Settings
        private UltraToolbarsManager.UltraToolbarsManagerApplicationSettings Settings
        {
            get
            {
                // Create only as needed
                if (this.settings == null)
                    this.settings = new UltraToolbarsManager.UltraToolbarsManagerApplicationSettings(this, this.settingsKey);

                return settings;
            }
        }
        #endregion Settings

		#region PreventMdiParentPaintProcessing




		private bool PreventMdiParentPaintProcessing
        {
            get
            {
                // Any one of the three pending operations suppresses MDI parent paint processing.
                if ( this.setRedrawPending || this.isInMdiChildActivate || this.processingSysCommand )
                    return true;

                return false;
            }
        }

		#endregion //PreventMdiParentPaintProcessing

		#region ToolbarPagerControlList
        private Hashtable ToolbarPagerControlList
        {
            get
            {
                if (this.toolbarPagerControlsList == null)
                    this.toolbarPagerControlsList = new Hashtable(10);

                return toolbarPagerControlsList;
            }
        }
        #endregion ToolbarPagerControlList

        #region ToolTipDisplayModeDelayTimer

        private System.Windows.Forms.Timer ToolTipDisplayModeDelayTimer
        {
            get
            {
                if (this.toolTipDisplayModeDelayTimer == null)
                {
                    // The timer starts disabled and its Tick handler is attached only once, when
                    // the timer is created.
                    this.toolTipDisplayModeDelayTimer = Utilities.CreateTimer(); ;
                    this.toolTipDisplayModeDelayTimer.Enabled = false;
                    this.toolTipDisplayModeDelayTimer.Tick += new EventHandler(this.ToolTipDisplayModeDelayTimerExpired);
                }

                return this.toolTipDisplayModeDelayTimer;
            }
        }
        #endregion ToolTipDisplayModeDelayTimer

        #region CalculateBorderWidths
        internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style )
        {
            return this.CalculateBorderWidths( style, Border3DSide.All );
        }

        internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, Border3DSide sides)
        {
			return DrawUtility.CalculateBorderWidths(style, sides, this.UseFlatModeResolved);
        }
        #endregion //CalculateBorderWidths

        #region CreateRestorePoint

        /// <summary>
        /// Creates a restore point from the current settings. 
        /// </summary>
        /// <remarks>
        /// <p class="body"><see cref="UltraToolbarsManager.LoadCustomizations()"/> method or <see cref="UltraToolbarsManager.ResetCustomizations()"/> method can be used to revert to the settings that existed as of the snapshot.</p>
        /// </remarks>
        public void CreateRestorePoint() 
        {
            // Synchronous; returns after the snapshot is written.
            this.CreateRestorePoint( false );
        }

		/// <summary>
        /// Try and create the restore point is background thread if the asynchronous argument is true.
        /// </summary>
        /// <param name="asynchronous">Indicating whether the restore point job should be done in the background.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public void CreateRestorePoint( bool asynchronous )
        {
			// The snapshot is taken on a new thread. If the thread cannot be created or started,
			// it is taken synchronously on the calling thread instead.
			if (asynchronous)
			{
				try
				{
					Thread newThread = new Thread(new ThreadStart(this.CreateRestorePointHelper));
					newThread.Start();
				}
				catch
				{
					this.CreateRestorePointHelper();
				}
			}
			else
				this.CreateRestorePointHelper();
        }

        private void CreateRestorePointHelper()
        {
            // Any previous snapshot stream is closed before a new one replaces it; only one
            // restore point is kept.
            if (this.HasRestorePoint)
            {
                this.restorePointStream.Close();
                this.restorePointStream.Dispose();
            }

            if (this.ribbon != null)
            {
                foreach (RibbonTab tab in this.ribbon.Tabs)
                {
                    // Tabs are marked as stock even when they have no groups; only the group loop
                    // is skipped.
                    tab.IsStockItem = true;

                    if (false == tab.HasGroups)
                        continue;

                    foreach (RibbonGroup group in tab.Groups)
                    {
                        group.IsStockItem = true;
                    }
                }
            }

            // Each ribbon customization on every tool instance is moved into the stock value, and
            // the customized value is reset to its default. The saved snapshot holds these values
            // as stock, and they no longer count as customizations afterwards.
            foreach (ToolBase tool in this.Tools)
            {
				// Move the customized ribbon data into the stock data that gets serialized.
				//

                foreach (ToolBase instance in tool.SharedProps.ToolInstances)
                {
                    if (instance.RibbonCustomizedSmallImage != null)
                    {
                        instance.RibbonCustomizedStockSmallImage = instance.RibbonCustomizedSmallImage;
                        instance.RibbonCustomizedSmallImage = null;
                    }

                    if (instance.RibbonCustomizedLargeImage != null)
                    {
                        instance.RibbonCustomizedStockLargeImage = instance.RibbonCustomizedLargeImage;
                        instance.RibbonCustomizedLargeImage = null;
                    }

                    if (instance.ShouldSerializeRibbonCustomizedPreferredSize())
                    {
                        instance.InstanceProps.PreferredSizeOnRibbon = instance.RibbonCustomizedPreferredSize;
                        instance.RibbonCustomizedPreferredSize = RibbonToolSize.Default;
                    }

                    if (instance.ShouldSerializeRibbonCustomizedMinimumSize())
                    {
                        instance.InstanceProps.MinimumSizeOnRibbon = instance.RibbonCustomizedMinimumSize;
                        instance.RibbonCustomizedMinimumSize = RibbonToolSize.Default;
                    }

                    if (instance.ShouldSerializeRibbonCustomizedVisibility())
                    {
                        instance.InstanceProps.Visible = instance.RibbonCustomizedVisibility;
                        instance.RibbonCustomizedVisibility = DefaultableBoolean.Default;
                    }

                    instance.IsStockItem = true;
                }
            }


            // The snapshot is written only after the stock flags and values above are set, so it
            // includes them.
            this.restorePointStream = new MemoryStream();
            this.SaveAsBinary(this.restorePointStream, true);

            // if there is an active mdi child then make sure its manager also gets a restore point
            if (this.activeMdiChildManager != null)
            {
                // The active MDI child's manager gets its own restore point by recursion. Other
                // MDI children do not.
                this.activeMdiChildManager.CreateRestorePointHelper();
            }


        }
        #endregion //CreateRestorePoint

		#region Customize

		/// <summary>
		/// Displays the customize dialog.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown when the <see cref="UltraToolbarsManager.DockWithinContainer"/> property has not been set, or when <see cref="UltraToolbarsManager.EnforceOffice2007Resolution"/> is enabled outside of design mode.</exception>
		/// <remarks>
		/// <p class="body">This method displays the customize dialog box which contains the Toolbars, Commands and Options tabs.</p>
		/// <p class="body">The Toolbars tab contains a list of toolbars in the current session and a list of built-in toolbars that were not used in the current session. This tab enables you to open a hidden toolbar, close an open toolbar, and create a new, custom toolbar.</p>
		/// <p class="body">The Commands tab enables you to add or remove buttons to and from the UI or create new items such as popup menu objects.</p>
		/// <p class="body">The Options tab lists several UI related property settings and offers some additional things such as enabling the Show Full Menus after a delay and Reset Customizations.
		/// </p>
		/// </remarks>
		public void Customize( )
		{
			if ( null == this.DockWithinContainer )
				throw new InvalidOperationException( Shared.SR.GetString("LE_V2_Exception_104") );

			// Customizing is disabled while Office2007 resolution is enforced, except in the designer
			// where the customize dialog offers a button to toggle the compatibility.
			//
			if ( this.EnforceOffice2007Resolution && !this.IsDesignMode )
				throw new InvalidOperationException( Shared.SR.GetString("ChangeUseCustomizeWhenCompatibilityIsEnabled") );

			// If creating the dialog throws, dlg stays null. The event then fires with a null
			// dialog and the method returns without entering customize mode.
			CustomizeDialog dlg = null;

			try
			{
				dlg = this.CreateCustomizeDialog( );
			}
			catch 
			{
				// Fire the event with a null dialog so listeners know that the
				// dialog could not be displayed.
				// 
				BeforeDisplayCustomizeDialogEventArgs catchArgs = new BeforeDisplayCustomizeDialogEventArgs( null );
				this.FireEvent( ToolbarEventIds.BeforeDisplayCustomizeDialog, catchArgs );
			}
			
			if ( dlg != null )
			{
				if ( this.DesignMode )
				{
					// The customize dialog should not use app styling in the design mode.
					// 
					dlg.UseAppStyling = false;
				}
				else
				{
					dlg.UseAppStyling = this.ComponentRole.Enabled;
				}

				// Set before the try so that the outer finally always disposes it and clears the
				// field.
				customizeDialog = dlg.ToolCustomizer;
			    bool isSuspended = false;
			    // The fade delay is saved so the fade timer is refreshed afterwards only if the
			    // dialog changed it.
			    int prevDelay = this.floatingToolbarFadeDelay;
			    // Any edit in progress ends before customize mode begins.
			    this.ForceExitEditMode( );
			    try
			    {
			        this.customizing = true;

			        this.RefreshStatusBar();

					this.DockWithinContainer.SuspendLayout( );
					// Tell the docks to repaint themselves differently while in customize mode
					for (int i = 0; i < 4; i++)
					{
						if (this.dockAreas[i] != null)
							this.dockAreas[i].OnBeginCustomizing();
					}
					this.DockWithinContainer.ResumeLayout( true );
					// Set only after every dock area has entered customize mode. The finally block
					// then calls OnEndCustomizing only when OnBeginCustomizing ran.
					isSuspended = true;

					this.NotifyCustomizeModeChange( );

					// Turn any current capture off so we can display an active hot tool border
					this.toolOwnerWithCapture = null;

					// Clear the active tool so the hot tool effect doesn't show.
					//
					this.InternalSetActiveTool( null, true, true );
					this.DirtyChildElements();

			        dlg.StartPosition = FormStartPosition.CenterParent;

			        BeforeDisplayCustomizeDialogEventArgs e = new BeforeDisplayCustomizeDialogEventArgs( dlg );
			        this.FireEvent( ToolbarEventIds.BeforeDisplayCustomizeDialog, e );
			        // Returning here still runs the outer finally, so customize mode is undone and
			        // the dialog disposed even though it was never shown.
			        if (e.Cancel) // Don't display the dialog if cancel is input
			            return;

			        try
			        {
			            // If subscribing or asserting throws, the error is swallowed. The dialog
			            // is then shown without the activation listener, and the assert is
			            // reverted only if it was made.
			            bool asserted = false;

			            try
			            {
			                SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

			                if ( Utilities.CanAssert )
			                    permission.Assert( );

			                asserted = true;

			                // listen to application wide activation so we can force an exit of the customize dialog
			                DropDownManager.ActivationChanged += new DropDownManager.ActivationChangedEventHandler( this.OnActivationChanged );
			            }
			            catch
			            {
			            }
			            finally
			            {
			                if( asserted )
			                    System.Security.CodeAccessPermission.RevertAssert( );
			            }

			            dlg.ExcludedShortcuts = e.ExcludedShortcuts;

			            MouseHook += new UltraToolbarsManager.MouseHookEventHandler( this.OnMouseHookMessageReceived );

			            this.customizeDialog.OnEnterCustomizeMode( this );

			            try
			            {
			                // (The designer wrapped the modal dialog in a native message filter mode of
			                // the core's Utilities, which the core here has not; the manager's message
			                // filter sees the dialog's messages as it does at run time.)
			                //
			                // Use the UI service to show the dialog when one is available.
			                // 
			                System.Windows.Forms.Design.IUIService uiService 
			                    = this.GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;

			                // A host-supplied IUIService shows the dialog when one exists.
			                // Otherwise the dialog is shown modally over the container from
			                // FindContainer.
			                if ( null != uiService )
			                {
			                    uiService.ShowDialog( dlg );
			                }
			                else
			                {
			                    dlg.ShowDialog( this.FindContainer() );
			                }
			            }
			            catch
			            {
			            }

			            this.customizeDialog.OnExitCustomizeMode();

			            this.FireEvent( ToolbarEventIds.AfterCustomizeDialogClosed, new System.EventArgs() );
			        }
			        finally
			        {
			            // make sure we turn off the activation listener
			            DropDownManager.ActivationChanged -= new DropDownManager.ActivationChangedEventHandler( this.OnActivationChanged );

			            MouseHook -= new UltraToolbarsManager.MouseHookEventHandler( this.OnMouseHookMessageReceived );
			        }
			    }
			    finally
			    {
			        // Runs on every path after the dialog was created, including a cancelled
			        // display. It restores the normal mode, selection, dock painting, submenus and
			        // status bar.
			        this.customizing = false;
			        this.toolBeingCustomized	= null;
			        this.menuItemBeingCustomized = null;

					if ( null != this.customizeDialog )
						this.customizeDialog.Dispose( );

			        this.customizeDialog = null;

					if (isSuspended)
					{
						this.DockWithinContainer.SuspendLayout();
						// Tell the docks to repaint themselves normally again
						for (int i = 0; i < 4; i++)
						{
							if (this.dockAreas[i] != null)
								this.dockAreas[i].OnEndCustomizing();
						}
						this.DockWithinContainer.ResumeLayout(true);
					}

					this.NotifyCustomizeModeChange( );

			        this.CloseAllOpenToolbarSubmenus();

			        this.DirtyChildElements();

			        this.RefreshStatusBar();

			        if (this.floatingToolbarFadeDelay != prevDelay && ! this.DesignMode)
			        {
			            this.CheckFloatingToolbarFadeTimerState();
			            this.NotifyFloatingWindowsOfToolbarFadeTimerChange();
			        }

					// The form is disposed last, after its ToolCustomizer was disposed above.
					if ( null != dlg )
					    dlg.Dispose( );
			    }
			}
		}
		#endregion //Customize

        #region FromContainer
        /// <summary>
        /// Returns the toolbarsmanager for the specified container.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This method allows you to access an UltraToolbarsManager through its container without a direct reference to that manager.
        /// </p>
        /// </remarks>
        /// <param name="container">A container or window form object of type System.Windows.Forms.Control</param>
        /// <returns>Returns an UltraToolbarsManager</returns>
        /// <seealso cref="UltraToolbarsManager.FromForm"/>
        public static UltraToolbarsManager FromContainer(System.Windows.Forms.Control container)
        {
            // Only direct children are searched. The first dock area whose manager docks within
            // this same container wins, and a null container or no match gives null.
            if (container != null)
            {
                if (container.Controls.Count > 0)
                {
                    UltraToolbarsDockArea dockArea = null;

                    foreach (System.Windows.Forms.Control control in container.Controls)
                    {
                        dockArea = control as UltraToolbarsDockArea;
                        if (dockArea != null && dockArea.ToolbarsManager != null
                            && dockArea.ToolbarsManager.DockWithinContainer == container)
                        {
                            return dockArea.ToolbarsManager;
                        }

                    } // foreach (System.Windows.Forms.Control control in container.Controls)

                } // if (container.Controls.Count > 0)

            } // if (container != null)

            return null;
        }
        #endregion //FromContainer

        #region FromForm
        /// <summary>
        /// Returns the toolbarsmanager for the specified form.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method allows you to access an UltraToolbarsManager through a form without a direct reference to that manager.</p>
        /// </remarks>
        /// <param name="form">A form object of type System.Windows.Forms.Form</param>
        /// <returns>Returns an UltraToolbarsManager</returns>
        /// <seealso cref="UltraToolbarsManager.FromContainer"/>
        public static UltraToolbarsManager FromForm(System.Windows.Forms.Form form)
        {
            return UltraToolbarsManager.FromContainer(form);
        }
        #endregion

        #region GetCategories

        /// <summary>
        /// Returns a list of all the categories. Tools can have category strings assigned to them. This method can be called to get a list of all the categories on the tools in the Tools collection.
        /// </summary>
        /// <returns>List of category names (of type string).</returns>
        public string[] GetCategories()
        {
            List<string> list = new List<string>(this.Tools.Count);
            ToolsCollectionBase tools = this.Tools;
            do
            {
                foreach (ToolBase tool in tools)
                {
                    if (tool.IsHiddenByMdiMerge)
                        continue;

                    // Empty and null categories are dropped. Duplicates are removed with
                    // case-sensitive string equality, so "File" and "file" both appear. Names keep
                    // the order in which they are first met, and a manager with no categorised
                    // tools returns an empty array.
                    if (false == string.IsNullOrEmpty(tool.CategoryResolved) &&
                        false == list.Contains(tool.CategoryResolved))
                        list.Add(tool.CategoryResolved);
                }

                // Visits Tools first and then MergedTools, and stops after that. If MergedTools is
                // null, only Tools is read. If MergedTools is the same collection as Tools, the
                // `!=` test ends the loop after one pass, so nothing is read twice.
                tools = (tools != this.MergedTools) ? this.MergedTools : null;
            }
            while (null != tools);

            list.TrimExcess();

            return list.ToArray();
        }
        #endregion GetCategories

        #endregion
    }
}
