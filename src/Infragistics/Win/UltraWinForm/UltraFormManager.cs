using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// 	<para class="body">
	/// This component is used to integrate forms and toolbars. Most of the business logic surrounding the added 
	/// functionality of the managed forms is contained in this component object.
	/// </para>
	/// </summary>
	/// <remarks>
	/// 	<para class="body"><img src="images/UltraFormManager.gif" width="100" height="100" border="0" alt="UltraWinForm.UltraFormManager component"/></para>
	/// </remarks>
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Infragistics.Shared.WebsiteLinkAttribute("UltraFormManager")]
	[ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraFormManager.png")]
	[ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
    [System.ComponentModel.Designer("Infragistics.Win.UltraWinForm.Design.UltraFormManagerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[DefaultProperty("FormDisplayStyle")]
	[LocalizedDescription("LD_UltraFormManager")]

	[DesignerSerializer(
        "Infragistics.Win.UltraWinForm.UltraFormManagerCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public partial class UltraFormManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolbarsManager, IHandleUserPreferenceChanged
    {
		/// <summary>
		/// Caches of the managed form's and the active MDI child's window state, so reads between
		/// state-change messages don't go back to the form.
		/// </summary>
		private System.Windows.Forms.FormWindowState cachedFormWindowState;
		private System.Windows.Forms.FormWindowState cachedMdiChildWindowState;
		private System.IntPtr cachedParentMenu = IntPtr.Zero;
		private UltraLicense license;

		/// <summary>
		/// Both caches hold 45 slots; ClearBitmapCache(true) empties them during Dispose, which is
		/// why the image streams are kept alongside the images.
		/// </summary>
		private Image[] cachedBitmaps = new Image[45];
		private System.IO.Stream[] cachedBitmapStreams = new System.IO.Stream[45];
		private bool initializing;
		private bool hookedIntoComponentChangeService;
		private bool showToolTips = true;
		private bool processingSysCommand;
		private bool formEventsAlreadyHooked;
		private bool loading;
		Size imageSizeSmall = new Size(16, 16);
        private System.ComponentModel.IContainer container;
        private AppearancesCollection appearances;
		private Form			 form;
		/// <summary>
		/// One slot per dock area; loops below always walk four entries and skip nulls, because a
		/// slot stays empty until CreateDockingAreas runs for a form.
		/// </summary>
		private UltraFormDockArea[] dockAreas = new UltraFormDockArea[4];
		private UltraFormManager mdiParentManager;
		private UltraFormManager activeMdiChildManager;
		private UltraFormManager newMdiChildInitializing;

        private object mdiClientSubClasser;
        private object formSubClasser;
		private bool regionSet;
        private bool isApplicationActive;

        private object mdiParentSubClasser;
        private bool setRedrawPending;
		private ToolTip toolTip;
		private Form nonManagedActiveMdiChildForm;
		private Font menuFont;
		private UserPreferenceChangedTracker userPreferenceChangedTracker;
		private Form onParentChangedForm;
		private bool containerSetOnAncestorForm;
		private bool designModeBeginInitCalled;
		private bool formLoadProcessingDone;
		private Form hookedActiveMdiChild;
		private bool isInMdiChildActivate;
		
		internal const ControlStyles DoubleBufferControlStyle = ControlStyles.OptimizedDoubleBuffer;

		private Blend gradientBlend;
		private int lastGlassExtensionHeight = -1;
		private bool isInDirtyChildElements;

		// MD 8/24/07 - 7.3 Performance
		private bool isMergingMdiChild;

		private ContainerControl hookedContainerControl;

		// WE CANNOT BE HOOKED TO MORE THAN ONE AT A TIME!
		private Form hookedMdiParent;

		// WE CANNOT BE HOOKED TO MORE THAN ONE AT A TIME!
		private UserControl hookedUserControl;

		// This can be for the form or the usercontrol we are hooked to.
		private Form hookedEndInitForm;

		private WmPaintEvents mdiParentInvalidateFlags;

		private IntPtr lastRestoredParentMenu = IntPtr.Zero;

		private bool isDisposed;

		// 9.1 - UIElement Style Support
		#region UIElement Style Support

		private FormStyleSettings formStyleSettings;

		#endregion //UIElement Style Support

		// MBS 1/3/07 - ControlBoxStyle
		// Cache the last hit, WM_NCHITTEST, result to use in WM_NCLBUTTONDOWN
		private int lastNCHitTestCode;
		
		// MBS 2/25/07 - NA2007 V2 Rounded Forms
		// Cache the last FormDisplayStyle that was used to synch the controls
		// We will sync again if the setting changes
		private FormDisplayStyle currentFormDisplayStyle = FormDisplayStyle.Standard;
		/// <summary>
		/// Held weakly so the cached display style never keeps a closed form from being collected.
		/// </summary>
		WeakReference formDisplayStyleForm;

		private ITabbedMdiManager tabbedMdiManager;

		// MBS 5/24/07 - RoundedFormPref
		// Cache the last value for CalcIsFormActive() calculated during a paint
		// operation so we can detect when it changes and force an invalidate
		private bool lastIsFormActive;

		// Added a short-term flag to allow for the form to draw using an active
		// state appearance
		private bool forceDrawCaptionAsActive;

		// Added a flag to force the SystemMenu to be recached after grid/tab resize
		private bool isSystemMenuDirty;

		// JM 5/2/08 - NA 2008 - vol 2 - Office12 formstyle toolbars
		// Cached Toolbar FormBorderStyle
		private Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle currentToolbarFormBorderStyle;

		// Keep track of when we are disposing
		private bool isDisposing;

		internal bool forceStandardDisplayStyle;

		#region Glass Support

		/// <summary>
		/// Set once glass has been extended into the frame; lastGlassExtensionHeight starts at -1
		/// so the first extension always differs from the cached height.
		/// </summary>
		private bool haveExtendedGlass;

		#endregion // Glass Support

		// MBS 2/12/07 - NA2007 V2
		// Cache whether or not we are in a Resize event
		private bool isInResize;

		// MBS 2/23/07 - NA2007 V2
		// Cache the type of the control serializing us, whether Form or UserControl
		private Type formBaseType;

		// Keep track if we have objects 
		private bool deserializedObjectsNeedToBeHookedUp;

		private Dictionary<Form, Object> maximizedMdiChildren;

		// MBS 5/7/08 - Refresh Glass Optimization
		// Delay the need to refresh the glass until the form is shown
		private bool delayedRefreshGlassRequired;


		// Flag to prevent the FormRegion for the parent form from being set following maximizing a MdiChild
		private bool preventSettingRoundedFormRegion;

		

		// Cache the last systemMenuCachedWindowState
		private System.Windows.Forms.FormWindowState systemMenuCachedWindowState;

        

		// We need to keep track of whether we already have the active mdichild
		// so that we don't unnecessarily repaint the form when the active mdi child is changed.
		private bool isActiveMdiChildManagerChanging;


		#region ControlBox

		// Added ability to specify custom button images
		// Cache the stream representing the image
		private System.Drawing.Image controlBoxImage;
		private System.IO.Stream controlBoxImageStream;

		// Cached bitmaps for the MDIChild ControlBox
		private System.Drawing.Image mdiChildControlBoxImage;
		private System.IO.Stream mdiChildControlBoxImageStream;

		private Dictionary<SystemButtonId, bool> suppressGlowDictionary;

		#endregion //ControlBox

		#region NA 2010 Vol1 - Glow Animation

		private FormGlowManager glowManager;
		#endregion //NA 2010 Vol1 - Glow Animation

        /// <summary>
        /// Background-only appearance flags, grouped so callers can test or copy just the fill of
        /// an appearance without touching its image or foreground.
        /// </summary>
        internal const AppearancePropFlags BackgroundProps =
            AppearancePropFlags.BackColor |
            AppearancePropFlags.BackColorAlpha |
            AppearancePropFlags.BackColorDisabled |
            AppearancePropFlags.BackColor2 |
            AppearancePropFlags.BackColorDisabled2 |
            AppearancePropFlags.BackGradientStyle |
            AppearancePropFlags.BackHatchStyle |
            AppearancePropFlags.BackGradientAlignment;

		internal const AppearancePropFlags ImageBackgroundProps = AppearancePropFlags.AllImageBackgroundProps;

		private System.Windows.Forms.Timer controlBoxTimer;
		private ShowSystemMenuInfo cachedShowSystemMenuInfo;
		private System.Windows.Forms.Timer minimizedMdiChildTimer;
		private bool updatingFormRegion;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		/// <summary>
		/// The hook delegate is kept in a field so it stays alive while hookHandle is installed; if
		/// the delegate were only a local, it could be collected while native code still calls it.
		/// </summary>
		private NativeWindowMethods.HookProc hookCallBack;
		private IntPtr hookHandle = IntPtr.Zero;
		
		/// <summary>
		/// UltraFormManager constructor
		/// </summary>
        public UltraFormManager()
		{
			// A missing license file is swallowed so the component can still be built; the license
			// field then stays null and IUltraLicensedComponent.License returns null.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraFormManager), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			this.Initialize();

			// These are static events, so they hold this instance alive until Dispose removes the
			// same handlers again.
			XPThemes.ThemeChanged += new EventHandler(this.OnThemeChanged);
			Office2007ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(this.OnOffice2007ColorSchemeChanged);
			Office2007ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(this.OnOffice2007ColorSchemeChanged);
            Office2010ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(this.OnOffice2010ColorSchemeChanged);
            Office2013ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler(this.OnOffice2013ColorSchemeChanged);
        }

        public UltraFormManager(System.ComponentModel.IContainer container)
            : this()
        {
            this.container = container;

			// A null container is allowed; the component is then simply not tracked by any
			// container.
			if (this.container != null)
				this.container.Add(this);
        }

		#region AboutDialog

		/// <summary>
		/// Displays an About dialog box.  Available at design-time from the Properties window to assist a developer 
		/// with information about the current version of the component.
		/// </summary>
		[ DesignOnly(true)]
		[LocalizedDescription("LD_UltraFormManager_P_About")]
		[ LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About { get { return null; } }

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion // AboutDialog
		
		// MD 8/24/07 - 7.3 Performance
		// This must be done, because the AppearancesCollection does not do it anymore.
		#region BeginUpdate

		/// <summary>
		/// Suspends property change notifications and invalidations, also on the dock areas.
		/// </summary>
		public override void BeginUpdate()
		{
			base.BeginUpdate();

			if ( this.dockAreas != null )
			{
				foreach ( UltraFormDockArea dockArea in this.dockAreas )
				{
					if ( dockArea != null )
						dockArea.BeginUpdate();
				}
			}
		}

		#endregion // BeginUpdate


		#region CreateComponentRole

		/// <summary>
		/// Returns a <see cref="ComponentRole"/> object that defines the UI elements provided by the component.
		/// </summary>
		/// <returns>The ComponentRole for the element.</returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraFormManagerRole( this );
		}

		#endregion // CreateComponentRole	

		#region ChangeControlsEnabledState

		/// <summary>
		/// This method is called when the Enabled state of the component changes.  It is necessary to update the Enabled states
		/// on new elements added to the component.
		/// </summary>
		protected override void ChangeControlsEnabledState()
		{
			this.SyncAssociatedObjectsEnabledState();
		}

		#endregion // ChangeControlsEnabledState	
    
		#region ChangeControlsVisibleState

		/// <summary>
		/// This method is called when the Visible state of the component changes.  It is necessary to update the Visible states
		/// on new elements added to the component.
		/// </summary>
		protected override void ChangeControlsVisibleState()
		{
			this.SyncAssociatedObjectsVisibleState();
		}

		#endregion // ChangeControlsVisibleState


		#region DirtyChildElements
		/// <summary>
		/// This method is used to dirty created elements, it must be overrident by the deriving classes and call base class at the end
		/// </summary>
		protected override void DirtyChildElements()
		{
			// Re-entrancy guard: dirtying dock areas can lead back here, and the flag stops that
			// from recursing.
			if (this.isInDirtyChildElements)
				return;

			this.isInDirtyChildElements = true;

			// 6.1 - UIElement Style Support
			this.FormStyleSettings.ResetCachedResolvedStyle();

			try
			{
				// Graphics caching wraps all dock-area dirtying so the areas can share one
				// graphics object; EndGraphicsCaching is in the finally block so the Begin/End
				// pair stays balanced even if a dock area throws.
				DrawUtility.BeginGraphicsCaching();

				// Skipped while updating; EndUpdate(true) calls this method again, so the dirtying
				// still happens once the batch ends.
				if ( this.form != null && false == this.IsUpdating )
				{
					for ( int i = 0; i < 4; i++ )
					{
						if ( null != this.dockAreas[i] )
							this.dockAreas[ i ].DirtyChildElements();
					}
				}
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();

				this.isInDirtyChildElements = false;
			}
		}
		#endregion //Base Class Overrides - DirtyChildElements


		#region Base Class Overrides - Dispose

		/// <summary>
		/// Overriddent disposes of the component when the form is closing.
		/// </summary>
		/// 
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// We were being disposed multiple times, so let's check if we are already doing so
				this.isDisposing = true;

				//RobA 12/4/2009
				if (this.controlBoxTimer != null)
				{
					this.controlBoxTimer.Stop();
					this.controlBoxTimer.Dispose();
					this.controlBoxTimer = null;
				}

                // Clear out the cached reference before we do anything that could fail
                this.SetNonManagedActiveMdiChildForm( null );
                
                // Subclasser teardown runs under an unmanaged-code assert; any failure is
                // swallowed so the rest of the disposal still runs.
                try
				{
					// this makes it so that those below can call Asserts inside protected blocks
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					if (Utilities.CanAssert)
						permission.Assert();

					DeactivateMdiSubClassers();
					DeactivateFormSubClasser(true);

					// Reverting right after the calls keeps the assert from covering later code;
					// if a call throws, the revert is skipped, and the assert is dropped when the
					// frame unwinds.
					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception)
				{
					
				}
                    
                // Failures while unhooking user-preference events are ignored so they cannot stop
                // the remaining cleanup.
                try
				{
					// these method contains calls to events
					DisposeUserPrefChanged();
				}
				catch
				{
                }

				this.ClearBitmapCache(true);

				this.UnhookFormEvents();

				this.UnhookDesignerEvents();
				this.UnhookEndInitForm();
				this.UnhookEndInitUserControl();

				// The form is unregistered before the reference is cleared, because unregistering
				// needs the form.
				if (null != this.form)
				{
					this.UnregisterForm();
					this.form = null;
				}

				// [SD 02/27/02]: Unhook into the theme changed event
				//
				XPThemes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
				Office2007ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(this.OnOffice2007ColorSchemeChanged);
				Office2007ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(this.OnOffice2007ColorSchemeChanged);
                Office2010ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(this.OnOffice2010ColorSchemeChanged);
                Office2013ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(this.OnOffice2013ColorSchemeChanged);


				// MBS 5/28/09 - NA9.2 CustomSkinSupport
				if (this.suppressGlowDictionary != null)
				{
					this.suppressGlowDictionary.Clear();
					this.suppressGlowDictionary = null;
				}

				if (this.tabbedMdiManager != null)
				{
					this.tabbedMdiManager.EnabledChanging -= new EventHandler(this.OnTabbedMdiManagerEnabledChanging);
					this.tabbedMdiManager.EnabledChanged -= new EventHandler(this.OnTabbedMdiManagerEnabledChanged);
					this.tabbedMdiManager = null;
				}

				// SSP 1/5/12 - 12.1 - Cell Level Support
				//
				if ( this.formStyleSettings != null )
					formStyleSettings.Metrics.UnhookUserPreferenceChanged( );


				this.isDisposed = true;
					
				//RobA 12/14/09 call this after we have unhooked all our events so that we don't get an exception when the form closes
				this.RemoveHook();
			}
			else
			{
				// On the finalizer path (disposing false) only the native hook is removed; managed
				// objects are left alone.
				this.RemoveHook();
			}

			// 9.1 - UIElement Style Support (moved outside of the above if statement)
			this.DisposeControlBoxImage();
			this.DisposeMdiChildControlBoxImage();

			// 9.1 - UIElement Style Support
			if (null != this.formStyleSettings)
			{
				this.formStyleSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.formStyleSettings.Dispose();
			}

			if (this.glowManager != null)
			{
				this.glowManager.Dispose();
				this.glowManager = null;
			}

			// The Disposed event is raised only after the base class has finished disposing, so
			// handlers see a fully disposed component.
			base.Dispose(disposing);

			if (disposing)
			{
				EventHandler eventHandler = (EventHandler)this.Events[UltraFormManager.EVENT_DISPOSED];

				if (null != eventHandler)
					eventHandler(this, EventArgs.Empty);
			}
		}

		#endregion //Base Class Overrides - Dispose


		#region EndUpdate

		/// <summary>
		/// Resumes update notifications, optionally invalidating the UI elements created by the component.
		/// </summary>
		public override void EndUpdate(bool invalidate)
		{
			base.EndUpdate(invalidate);

			if (invalidate)
			{
				// Metrics are dirtied before the child elements so the elements are rebuilt from
				// fresh measurements.
				if (formStyleSettings != null)
					formStyleSettings.DirtyAllMetrics();

				this.DirtyChildElements();
			}

			// Dock areas are resumed after the manager so their own invalidation runs once the
			// manager is no longer updating.
			if ( this.dockAreas != null )
			{
				foreach ( UltraFormDockArea dockArea in this.dockAreas )
				{
					if ( dockArea != null )
						dockArea.EndUpdate( invalidate );
				}
			}
		}

		#endregion // EndUpdate


		/// <summary>
		/// Called when the manager itself needs to be invalidated.
		/// </summary>
		protected override void InvalidateControls()
		{
			if (null == this.form)
				return;

			for (int i = 0; i < 4; i++)
			{
				if (null != this.dockAreas[i])
					this.dockAreas[i].Invalidate();
			}
		}


        #region OnPropertyChanged

        /// <summary>
        /// Called when a property that affect the whole component is changed.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e.ChangeInfo.Source == this)
			{
				// Pass this message on to the wrapper object saying that a manager property has changed
				if ( this.formStyleSettings != null )
					this.formStyleSettings.ProcessManagerPropertyChange(e.ChangeInfo);
				
				// A change to Style clears the cached style values and refreshes sibling
				// components, so they pick up the new preferred view style.
				if (e.ChangeInfo.PropId is FormStyleSettingsPropertyIds)
				{
					FormStyleSettingsPropertyIds propId = (FormStyleSettingsPropertyIds)e.ChangeInfo.PropId;

					switch (propId)
					{
						case FormStyleSettingsPropertyIds.Style:
							UltraFormStyleUtils.DirtyCachedPropertyVals(this);

							this.DirtyChildElements();
							this.RefreshPreferredViewStyleOnSiblingComponents();
							break;

						default:
							break;
					}
				}
				else if (e.ChangeInfo.PropId is UltraControlPropIds)
				{
					this.DirtyChildElements();

					UltraControlPropIds controlPropId = (UltraControlPropIds)e.ChangeInfo.PropId;

					// JM 6.5.08 - NA 2008 - vol 2 - Office12 formstyle toolbars
					// Synchronize the toolbar FormBorderStyle properties to Office12 if UseOsThemes or SupportThemes are false.
					// SynchronizeToolbarFormBorderStyle checks these properties so we don't need to duplicate the check.
					switch (controlPropId)
					{
						// SynchronizeToolbarFormBorderStyle checks these theme settings itself, so
						// the check is not repeated here.
						case UltraControlPropIds.UseOsThemes:
						case UltraControlPropIds.SupportThemes:
						{
							this.SynchronizeToolbarFormBorderStyle();
						}
						break;

						default:
							break;
					}
				}

			}

			base.OnPropertyChanged(e);
		}
        #endregion //OnPropertyChanged

        
        #region Site
        /// <summary>
		/// Returns or sets the location of the component.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				// When the component is removed in the designer, designer events are unhooked and
				// the form is unregistered before the site is cleared.
				if (null == value)
				{
					//Automatically unintialize when removing the component from the Designer
					//This will subsequently unregister the parent form
					this.UnhookDesignerEvents();
					this.UnregisterForm();
				}

				base.Site = value;

				if (null != value &&
					value.DesignMode)
				{
					IDesignerHost designerHost = value.GetService(typeof(IDesignerHost)) as IDesignerHost;

					// Only when the manager is added to an already-loaded design surface: the
					// first component is taken as the root container, and setup is posted with
					// BeginInvoke so it runs after the add has completed.
					if ( designerHost != null &&
						false == designerHost.Loading && 
						null != designerHost.Container &&
						0 < designerHost.Container.Components.Count )
					{
						Control containerForm = designerHost.Container.Components[0] as ContainerControl;

						if (containerForm != null)
						{
							containerForm.BeginInvoke(new MethodInvoker(this.OnManagerAddedAfterLoad));
						}
					}
				}
			}
		}

		#endregion //Site

		#region Visible

		/// <summary>
		/// Returns or sets a value indicating whether the control is displayed.
		/// </summary>
		/// <remarks>
		/// The border style of the form is synchronized whenever this property changes.
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraFormManager_P_Visible")]
        public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The border style is synchronized only on a real change, so setting the same
				// value does not reset the form's border.
				if (value != base.Visible)
				{
					base.Visible = value;

					this.SynchronizeFormBorderStyle(false);
				}
			}
		}
		#endregion //Visible

		#region Properties

		#region ActiveMdiChildManager

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
		internal UltraFormManager ActiveMdiChildManager
		{
			get { return this.activeMdiChildManager; }
			set
			{
				// A manager can never be its own active MDI child.
				if (value == this)
					throw new InvalidOperationException( SR.GetString("LE_V2_Exception_119") );

				// MD 8/24/07 - 7.3 Performance
				// Always turn off redrawing when setting the active mdi child, because when we set it to null, it
				// must be before a new mdi child is created. We must ensure there are not two calls to the form's mdi
				// parent's SetRedraw(true) on the same message pump run, because this can cause a new mdi
				// child to appear before the mdi parent has been painted to be ready for it.
				this.SetRedraw( false );
				try
				{
					UltraFormManager oldManager = this.activeMdiChildManager;
					this.InternalSetActiveMdiChildManager( value, false );

					if ( oldManager != null )
					{
						// The old child is detached only if it still points to this manager as its
						// parent; otherwise a newer parent link would be broken.
						if ( oldManager.MdiParentManagerInternal == this )
							oldManager.InternalSetMdiParentManager( null );

						oldManager.DirtyAllElements();
					}
				}
				finally
				{
					this.SetRedraw( true );
				}
			}
		}
		#endregion //ActiveMdiChildManager

		#region Appearances

		/// <summary>
		/// The collection of <see cref="Infragistics.Win.Appearance"/> objects used on this form.
		/// </summary>
        [LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraFormManager_P_Appearances")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances
		{
			get
			{
				// Created on first access and hooked to the sub-object change handler, so reading
				// the property is enough to allocate the collection.
				if (null == this.appearances)
				{
					// Provide null for the ImageListProvider
					this.appearances = new AppearancesCollection(null);
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				}

				return this.appearances;
			}
		}

        		/// <summary>
        /// Returns true if the object should be serialized
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            if (null != this.appearances && this.appearances.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the object to its default state
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetAppearances()
        {
            // Resetting unhooks the handler before dropping the collection; the next read creates
            // a new, empty one.
            if (null != this.appearances)
            {
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearances = null;
            }
        }

        #endregion //Appearances	

		#region Form

		/// <summary>
		/// Returns or sets the form managed by this component.
		/// </summary>
		/// <remarks>
		/// Normally there is no need to set this property since the component will automatically manage the form that is 
		/// the parent of the control.
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Form Form
		{
			get { return this.form; }
			set
			{
				if (value != form)
				{
					// A form set on an ancestor at design time cannot be replaced.
					if ( this.containerSetOnAncestorForm )
						throw new NotSupportedException( SR.GetString( "LE_V2_Exception_112" ) );

					if (null != value)
					{
						// [AS 5/9/02]
						// Added check to ensure that the form we are given is not already
						// managed by another form manager.
						try
						{
							this.VerifyNotAlreadyManaged( value );
						}
						catch
						{
							if ( this.DesignMode )
								return;

							throw;
						}
					}

					// The FindContainer can return null under certain circumstances.
					//
					Control container = this.FindContainer();

					// AS 1/19/07
					// Also get the hidden parent that we've created if any.
					//
					Control oldParent = this.GetParentForHiddenContainedControls();

					// When the hidden parent is the container itself, nothing needs to move.
					// Otherwise it is detached here and its controls are moved to the new
					// container below. A null oldParent is left as it is.
					if (oldParent == container)
						oldParent = null;
					else if (oldParent != null)
						oldParent.Parent = null;

					if (null != this.form)
					{
						this.UnhookFormEvents();

						// Destroy the UltraFormDockArea objects. These should be destroyed before the new form 
						// is assigned to the manager.
						//
						this.DestroyDockingAreas( );

						// AS 1/15/07
						// Also unregister the form first so that the glow manager is
						// updated to release the form.
						//
						this.UnregisterForm();

						// MBS 2/25/07 - NA2007 V2 Rounded Forms
						// If we are rounded then we need to reset the form before we set a new form
						// just in case the new form had different metrics - we need to clear the region
						if (this.IsFormRounded)
						{
                            // Don't allow ourselves to get in here while we are already resetting the border style
							bool oldSetting = this.forceStandardDisplayStyle;
							this.forceStandardDisplayStyle = true;
							try
							{
								// pass force = false because we don't need to dirty the controls since we are disposing
								this.SynchronizeFormBorderStyle(false);
							}
							finally
							{
								this.forceStandardDisplayStyle = oldSetting;
							}
						}

						// Form was not garbage collected
						this.form = null;
					}
					else if (false == this.initializing)
					{
						// AS 1/15/07
						// If we're not initializing and the form is null then we'll have to destroy
						// the dockareas when we setup the manager.
						//
						this.DestroyDockingAreas();
					}

					// If the hidden container from the old container is set as the
					// parent for the dockareas contained controls then reset it since we'll be
					// changing the parent.
					//
					for (int i = 0; i < this.dockAreas.Length; i++)
					{
						UltraFormDockArea dockArea = this.dockAreas[i];

						if (dockArea != null)
						{
							Control da_Parent = dockArea.GetParentForHiddenContainedControls(false);

							// Dock areas whose hidden parent is the one being discarded are
							// cleared, so they do not keep using a disposed control.
							if (da_Parent == oldParent)
								dockArea.ClearParentForHiddenContainedControls();
						}
					}

					this.InitializeForm( value );

					if (this.Initialized && value != null)
					{
                        this.CheckForFillControl(value);

						if (this.ShouldCreateDockingAreas)
							this.CreateDockingAreas(value);

						container = this.GetParentForHiddenContainedControls();
					}
					else if ( null != value )
					{
						container = this.FindContainer();
					}

					// AS 1/19/07
					// Transfer the hidden contained controls from the old parent to the new.
					//
					if (null != oldParent)
					{
						if (null != container)
						{
							container.SuspendLayout();

							// Children are moved from the last index down, because each reparent
							// removes the child from oldParent.Controls.
							for (int i = oldParent.Controls.Count - 1; i >= 0; i--)
							{
								Control child = oldParent.Controls[i];

								// AS 6/29/07
								child.Parent = container;
							}
							
							// Layout is resumed with false, so one layout pass runs later instead
							// of one per moved child.
							container.ResumeLayout(false);
						}

						oldParent.Dispose();
					}

					// If we have MDI Child Forms around but this manager hasn't handled
					// the shape of this form, we need to do it here.
					this.CheckIfMdiClientSubclasserNeeded( this.Form );

					if ( formStyleSettings != null )
						formStyleSettings.Metrics.Dirty( FormStyleSettings.UltraFormMetricsFlags.Form );


				// MBS 2/25/07 - NA2007 V2 Rounded Forms
				// Make sure we set the style as necessary for the new form
				this.SynchronizeFormBorderStyle(false);

				// The hook is installed only while the form's handle does not exist yet, so
				// hooking waits until the handle is created. A form that already has a handle
				// returns early, so neither InstallHook nor RemoveHook runs.
				if (value != null)
				{
					if (value.IsHandleCreated)
					{
						return;
					}
					else
					{
						// We need to defer hooking onto the form until after the handle is created.
						//
							this.InstallHook();
					}
				}
				else
				{
					this.RemoveHook();
				}
				}
			}
		}

		#endregion // Form

		#region ShouldSerializeForm
		/// <summary>
		/// Returns true if the object should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeForm()
		{
			return null != this.form;
		}
		#endregion //ShouldSerializeForm

		#region ResetForm

		/// <summary>
		/// Resets the form property to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetForm()
		{
			if (null != this.form)
				this.Form = null;
		}

		#endregion // ResetForm
		
		#region MdiParentManagerInternal

		/// <summary>
		/// Setting the parent also updates both parents' ActiveMdiChildManager: the old parent is
		/// cleared and the new one points to this manager.
		/// </summary>
		internal UltraFormManager MdiParentManagerInternal
		{
			get { return this.mdiParentManager; }
			set
			{
				if (value != this.mdiParentManager)
				{
					// 
					// ------------------------------------------------------------------			
					if ( value == this )
						throw new InvalidOperationException( SR.GetString("LE_V2_Exception_119") );
					// ------------------------------------------------------------------			

					if (null != this.mdiParentManager)
						this.mdiParentManager.ActiveMdiChildManager = null;

					if (null != value)
						value.ActiveMdiChildManager = this;
				}
			}
		}

		#endregion // MdiParentManagerInternal


		#region FormStyleSettings

		// 9.1 - UIElement Style Support
		#region FormStyleSettings

        /// <summary>
        /// Provides access to settings that enable and customize the UltraWinForm-specific windows messages.
        /// </summary>
        [LocalizedCategory( "LC_Behavior" ) ]
        [LocalizedDescription( "LD_UltraFormManager_P_FormStyleSettings" ) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FormStyleSettings FormStyleSettings
		{
			get
			{
				if (this.formStyleSettings == null)
				{
					// Created on first access; many getters in this class read this property, so
					// reading them also creates the settings object.
					this.formStyleSettings = new FormStyleSettings(this);
					this.formStyleSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
					
				return this.formStyleSettings;
			}
		}

		internal bool HasFormStyleSettings
		{
			get { return null != this.formStyleSettings; }
		}

		internal bool ShouldSerializeFormStyleSettings()
		{
			return this.HasFormStyleSettings &&
				this.formStyleSettings.ShouldSerialize();
		}


		#endregion //FormStyleSettings


		#endregion //UIElement Style Support


		#region ShowToolTips

		/// <summary>
		/// Returns or sets whether tooltips are shown for the minimize, maximize, and close buttons.
		/// </summary>
		/// <remarks>
		/// Tooltips will only be shown at run-time.
		/// </remarks>
		/// <seealso cref="ShouldSerializeShowToolTips()"/>
		/// <seealso cref="ResetShowToolTips()"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraFormManager_P_ShowToolTips")]
		public bool ShowToolTips
		{
			get { return this.showToolTips; }

			set
			{
				if (value != this.showToolTips)
				{
					this.showToolTips = value;
					this.NotifyPropChange(UltraFormManagerPropertyIds.ShowToolTips);
				}
			}
		}
		#endregion //ShowToolTips

		#region ShouldSerializeShowToolTips


		/// <summary>
		/// Returns true if the object should be serialized
		/// </summary>
		protected bool ShouldSerializeShowToolTips()
		{
			// Serialized only when the value differs from its default of true.
			return !this.showToolTips;
		}

		#endregion //ShouldSerializeShowToolTips

		#region ResetShowToolTips


		/// <summary>
		/// Resets ShowToolTips to its default value (True).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowToolTips()
		{
			this.ShowToolTips = true;
		}


		#endregion //ResetShowToolTips


		#endregion //Properties


		#region Methods

		#region ShouldCreateDockingAreas

		internal protected virtual bool ShouldCreateDockingAreas
		{
			get { return true; }
		}

		#endregion ShouldCreateDockingAreas


		#region ActiveMdiChildForm

		/// <summary>
		/// Returns the child form that is currently active.
		/// </summary>
		internal Form ActiveMdiChildForm
		{
			get
			{
				// Null when no form is managed; otherwise it is the form's active MDI child, which
				// may be null.
				Form childForm = this.form;

				if (childForm == null)
					return null;

				return childForm.ActiveMdiChild;
			}
		}

		#endregion ActiveMdiChildForm


		#region ContainersMdiParentFormManager

		/// <summary>
		/// Returns the form manager for the form that is the mainform managing the container form
		/// </summary>
		internal UltraFormManager ContainersMdiParentFormManager
		{
			get
			{
				// MD 2/5/10
				// Just resolve the form once because it might return a different value each time
				Form form = this.form;

				// Before the handle exists there is no reliable MDI parent to look up, so null is
				// returned.
				if (null == form ||
					form.IsHandleCreated == false)
					return null;

				Form mdiParent = FormManagerUtilities.GetMdiParent(form);

				if (mdiParent == null)
					return null;

				return FromForm(mdiParent);
			}
		}


		#endregion //ContainersMdiParentFormManager

		// MBS 7/7/07
		internal FormDisplayStyle CurrentFormDisplayStyle 
		{
			get { return this.currentFormDisplayStyle; }
		}

		#region DefaultBackColor + DefaultForeColor


		/// <summary>
		/// Returns the form's BackColor, or SystemColors.Control if there is no form.
		/// </summary>
		internal Color DefaultBackColor
		{
			get
			{
				if (null != this.form)
					return this.form.BackColor;

				return SystemColors.Control;
			}
		}


		/// <summary>
		/// Returns the form's ForeColor, or SystemColors.ControlText if there is no form.
		/// </summary>
		internal Color DefaultForeColor
		{
			get
			{
				if (null != this.form)
					return this.form.ForeColor;

				return SystemColors.ControlText;
			}
		}
		#endregion //DefaultBackColor + DefaultForeColor

		#endregion // Methods


		#region Private Properties And Methods

		#region DesignerHost
		internal System.ComponentModel.Design.IDesignerHost DesignerHost
		{
			get
			{
				return this.GetService( typeof(System.ComponentModel.Design.IDesignerHost) ) as System.ComponentModel.Design.IDesignerHost;
			}
		}
		#endregion //DesignerHost

		#region DesignModeBeginInitCalled
		internal bool DesignModeBeginInitCalled
		{
			get
			{
				return this.designModeBeginInitCalled;
			}
			set
			{
				// Set once only: later sets are ignored, and if a form is already assigned it is
				// then locked against replacement at design time.
				if (this.designModeBeginInitCalled)
					return;

				this.designModeBeginInitCalled = true;

				if (null != this.form)
				{
					// AS 3/14/07 JAB 1.0 Rev 3 Changes
					// Set containerSetOnAncestorForm when the form was set in design mode.
					//
					this.containerSetOnAncestorForm = true;
				}
			}
		}
		#endregion //DesignModeBeginInitCalled

		#region DesignModeMessageHook
		internal System.ComponentModel.Design.IDesignerEventService DesignerEventService
		{
			get
			{
				return this.GetService( typeof(System.ComponentModel.Design.IDesignerEventService) ) as System.ComponentModel.Design.IDesignerEventService;
			}
		}
		#endregion //DesignModeMessageHook

		#region DrawCaptionAsActive

		internal bool DrawCaptionAsActive
		{
			get
			{
				// We want to force the form to be drawn in an active state
				// even though it might not have focus. Check this boolean
				// before drawing.
				//
				if (this.forceDrawCaptionAsActive)
					return true;

				// If the form is not active, we don't want to draw the caption 
				// as active.
				if (false == this.IsFormActiveInternal)
					return false;

				// An active form still draws as inactive when the application itself is not
				// active.
				return this.IsApplicationActive;
			}
		}

		// Added a short-term flag to allow for the form to draw using an active
		// state appearance.  Never forget to unset this once you are done!
		//
		internal bool ForceDrawCaptionAsActive
		{
			get { return this.forceDrawCaptionAsActive; }
			set { this.forceDrawCaptionAsActive = value; }
		}

		#endregion // DrawCaptionAsActive

		#region CurrentFormWindowState
		/// <summary>
		/// Returns the cached WindowState of the managed form.
		/// </summary>
		internal FormWindowState CurrentFormWindowState
		{
			get { return cachedFormWindowState; }
		}
		#endregion //CurrentFormWindowState


		#region IsInitialized

		internal bool Initialized
		{
			get
			{
				return !this.initializing;
			}
		}

		// MBS 2/25/07 - NA2007 V2 
		internal bool Initializing
		{
			get { return this.initializing; }
		}
		#endregion // IsInitialized

		#region IsApplicationActive

		internal bool IsApplicationActive
		{
			get
			{
				return this.isApplicationActive;
			}
			set
			{
				if (this.isApplicationActive != value)
				{
					this.isApplicationActive = value;
					// The flag is flipped before invalidating so repaints read the new activation
					// state.
					this.InvalidateControls();

					// 6.1 - UIElement Style Support
					// Dirty the caption area element so we pick up active or inactive
					// appearances
					this.FormStyleSettings.DirtyUltraFormCaptionAreaElement();
				}
			}
		}

		#endregion // IsApplicationActive

		internal bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		#region IsDisposing

		internal bool IsDisposing
		{
			get { return this.isDisposing; }
		}

		#endregion //IsDisposing
        
        #region IsFormRounded

		/// <summary>
		/// Returns whether the form that this manager is associated with
		/// is displayed using the Rounded appearance
		/// </summary>
		internal bool IsFormRounded
		{
			get
			{
				// While the form is designed, use the resolved display style.
				//
                FormDisplayStyle displayStyle = 
					this.IsFormBeingDesigned ?
					this.FormStyleSettings.FormDisplayStyleResolved :
					this.CurrentFormDisplayStyle;

				if (displayStyle == FormDisplayStyle.Standard)
					return false;

				// If the form is a tabbed MdiChild, it will not be rounded
				return false == this.IsTabbedMdiChild;
			}
		}

		#endregion // IsFormRounded

		#region IsInherited

		internal bool IsInherited
		{
			get
			{
				System.ComponentModel.Design.IInheritanceService service = this.GetService(typeof(System.ComponentModel.Design.IInheritanceService)) as System.ComponentModel.Design.IInheritanceService;

				if (service != null)
				{
					System.ComponentModel.InheritanceAttribute inheritanceAttribute = service.GetInheritanceAttribute(this);
					if (inheritanceAttribute != null && inheritanceAttribute.Equals(System.ComponentModel.InheritanceAttribute.Inherited))
						return true;

				}
				return false;
			}
		}

		#endregion // IsInherited

		#region IsInResize

		internal bool IsInResize
		{
			get { return this.isInResize; }
		}

		#endregion // IsInResize

		#region Style
		internal bool IsNonOffice2000Style
		{
			get
			{
				return !(this.StyleResolved == UltraFormStyle.Office2000);
			}
		}

		internal bool IsTabbedMdi
		{
			get
			{
				// A child defers to its parent's answer. Otherwise the tabbed MDI manager is
				// looked up again on every read and the event subscriptions are moved when it
				// changes.
				if ( null != this.mdiParentManager )
					return mdiParentManager.IsTabbedMdi;

				// Code rewritten
				ITabbedMdiManager newTabbedMdiManager = null;

				if ( null != this.form )
				{
					Form parent = this.Form;

					if ( null != parent && parent.IsMdiChild )
						parent = parent.MdiParent;

                    if( null != parent && parent.IsMdiContainer )
						newTabbedMdiManager = Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager( parent );
				}

				// The old manager is unhooked before the new one is hooked, so this component is
				// never subscribed to two tabbed MDI managers at once.
				if( newTabbedMdiManager != this.tabbedMdiManager )
				{
					if( null != this.tabbedMdiManager )
					{
						this.tabbedMdiManager.EnabledChanging -= new EventHandler( this.OnTabbedMdiManagerEnabledChanging );
						this.tabbedMdiManager.EnabledChanged -= new EventHandler( this.OnTabbedMdiManagerEnabledChanged );
					}

					this.tabbedMdiManager = newTabbedMdiManager;

					if( null != this.tabbedMdiManager )
					{
						this.tabbedMdiManager.EnabledChanging += new EventHandler( this.OnTabbedMdiManagerEnabledChanging );
						this.tabbedMdiManager.EnabledChanged += new EventHandler( this.OnTabbedMdiManagerEnabledChanged );
					}
				}
				
				if( null != this.tabbedMdiManager )
					return this.tabbedMdiManager.Enabled;

				return false;
			}
		}
        
        // Added a convenience method that we can use from the designer level
		internal bool IsTabbedMdiChild
		{
			get
			{
				Form form = this.form;
				if (form == null)
					return false;

				if (!form.IsMdiChild)
					return false;

				return this.IsTabbedMdi;
			}
		}
		#endregion // Style Related

		// MD 6/22/07
		#region LastNCHitTestCode

		internal int LastNCHitTestCode
		{
			get { return this.lastNCHitTestCode; }
			set { this.lastNCHitTestCode = value; }
		}

		#endregion // LastNCHitTestCode

		#region Loading
        internal bool Loading
        {
            get
            {
                return this.loading;				
            }
        }
		#endregion // Loading

		#region MenuFont

		internal Font MenuFont
		{
			get
			{
				// Read from SystemInformation on first use and cached after that, so later system
				// font changes are not reflected here.
				if		( null==this.menuFont )
					this.menuFont = SystemInformation.MenuFont;
				
				return this.menuFont;
			}
		}
		#endregion // MenuFont

		#region NewMdiChildInitializing

		internal UltraFormManager NewMdiChildInitializing
		{
			get
			{
				return this.newMdiChildInitializing;
			}
		}

		#endregion // NewMdiChildInitializing

		#region ProcessingSysCommand

		internal bool ProcessingSysCommand
		{
			get { return this.processingSysCommand; }
			set
			{
				// Invalidations deferred while a system command runs are flushed whenever this
				// flag changes.
				this.processingSysCommand = value;
				this.ProcessPendingInvalidation( );
			}
		}

		#endregion ProcessingSysCommand

		#region RoundedFormBorderWidth
		int IToolbarsManager.RoundedFormBorderWidth
		{
			// Must always return 0 if Glass is used.
			get { return this.GetRoundedFormBorderWidth(FormWindowState.Normal); }
		}

		// MD 5/8/07 - RoundedFormPref
		// Renamed the property because of confusion with the interface version
		internal int RoundedFormBorderWidth
		{
			get { return this.GetRoundedFormBorderWidth(this.FormWindowState); }
		}

		// MD 5/8/07 - RoundedFormPref
		// Made non-static and changed param to a FormWindowState
		private int GetRoundedFormBorderWidth(FormWindowState windowState)
		{
			// Must always return 0 if Glass is used.
			if (this.FormStyleSettings.HasGlassArea)
				return 0;
			// MRS 1/21/08 - NA 2008 Vol 1 
			else if (this.StyleResolved == UltraFormStyle.Office2013 && windowState != FormWindowState.Maximized)
				return 1;
			else if (this.IsFormRounded)
			{
				Size frameBorderSize = XPThemes.FrameBorderSize;
				return frameBorderSize.Width;
			}
				
			return 0;
		}

		#endregion // RoundedFormBorderWidth

		// MD 5/8/07 - RoundedFormPref
		#region ShouldToolImagesReserveShadowSpace

		internal bool ShouldToolImagesReserveShadowSpace
		{
			get
			{
				return this.StyleResolved == UltraFormStyle.OfficeXP;
			}
		}

		#endregion // ShouldToolImagesReserveShadowSpace

		#region ShowToolTipsResolved
		internal bool ShowToolTipsResolved
		{
			get
			{
				// DesignMode testing was added to prevent the error at design-time
				// when using the OnControlRemovedAddedToComponent method.
				if (this.ShowToolTips)
					return !this.IsDesignMode;
				else
					return false;
			}
		}
		#endregion //ShowToolTipsResolved

		#region StyleResolved

		internal UltraFormStyle StyleResolved
		{
			get { return this.FormStyleSettings.StyleResolved; }
		}

		#endregion //StyleResolved

		#region ToolTip

		internal ToolTip ToolTip
		{
			get
			{
				// Created on first access with the current Form; it is not recreated if the form
				// changes later.
				if ( null == this.toolTip )
				{
					this.toolTip = new ToolTip( this.Form, this.ComponentRole );
				}

				return this.toolTip;
			}
		}

		#endregion ToolTip


		#endregion // Private Properties And Methods
	}
}
