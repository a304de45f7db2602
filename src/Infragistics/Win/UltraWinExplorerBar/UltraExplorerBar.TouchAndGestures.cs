using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.IO;
using System.Windows.Automation.Provider;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;


using Infragistics.Win.Layout;
using Infragistics.Win.Touch;

using Infragistics.Win.Notifications;





namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBar Class	

	/// <summary>
	/// A control that is used to categorize a collection of objects in related groups. 
	/// </summary>
	public partial class UltraExplorerBar : 
		UltraControlBase, 
		IUltraLicensedComponent,
		IImageListProvider,
		ISupportInitialize,
		ICodeDomSerializableEX,
		ISelectionManager,
		IItemContainer,
		System.Configuration.IPersistComponentSettings,
		IValidatorClient,
		IGestureConsumer,
        INotificationBadgeSettingsOwner
	{
		#region Private Properties

		#region QuickCustomizeButtonAccessibleObjectInternal

		/// <summary>
		/// Returns the position of the quick customize button among the control's accessible
		/// children, or -1 when it is not one of them. This includes the case where the style is
		/// not OutlookNavigationPane and the object is null.
		/// </summary>
		private int GetQuickCustomizeAccessibleIndex()
		{
			for ( int i = 0; i < AccessibilityObject.GetChildCount(); i++ )
			{
				if ( AccessibilityObject.GetChild( i ) == this.QuickCustomizeButtonAccessibleObject )		
					return i;
			}

			return -1;
		}

		#endregion //QuickCustomizeButtonAccessibleObjectInternal

		#endregion //Private Properties

		#region Methods
		#region Protected

			#region AccessibilityNotifyClients

		/// <summary>
		/// Sends an accessibility client one or more events for this control.
		/// </summary>
		/// <param name="accEvent">The event to send.</param>
		/// <param name="childID">The identifier of the child control.</param>
		internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
		{
			// Notifications are skipped while disposing or before the handle exists, since there
			// is no window for accessibility clients to query.
			if ( this.IsDisposed || this.Disposing || !this.IsHandleCreated )
				return;

			// We should only send the focus notification if we have
			// the focus.
			//
			if (accEvent == AccessibleEvents.Focus && !this.Focused)
				return;	
            
			this.AccessibilityNotifyClients( accEvent, childID );
		}

			#endregion //AccessibilityNotifyClients

		#region CreateAccessibilityInstance
		/// <summary>
		/// Returns an instance of an AccessibleObject for a UltraExplorerBar control.
		/// </summary>
		/// <returns>The new accessibility instance</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new ExplorerBarAccessibleObject( this );
		}		
		#endregion //CreateAccessibilityInstance

		#region CreateExplorerBarItemAccessibilityInstance
		/// <summary>
		/// Returns an instance of an AccessibleObject for an UltraExplorerBarItem.
		/// </summary>
		/// <param name="item">The associated item</param>
		/// <returns>The new accessibility instance</returns>
		protected internal virtual AccessibleObject CreateExplorerBarItemAccessibilityInstance( UltraExplorerBarItem item )
		{
			return new UltraExplorerBarItem.ExplorerBarItemAccessibleObject( item ).AccessibleObject;			
		}		
		#endregion //CreateExplorerBarItemAccessibilityInstance

		#region QuickCustomizeButtonAccessibleObject

		/// <summary>
		/// Returns the navigation pane quick customize button accessibility object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject QuickCustomizeButtonAccessibleObject
		{
			// Created lazily and cached. If the button element does not exist yet the create
			// method returns null, so a later call tries again.
			get 
			{
				// If not outlook interface style return null.
				//
				if ( this.Style != UltraExplorerBarStyle.OutlookNavigationPane )
					return null;

				// Otherwise, create and cache the object.
				//
				if ( this.quickCustomizeButtonAccessibleObject == null )
					this.quickCustomizeButtonAccessibleObject = this.CreateQuickCustomizeButtonAccessibilityInstance();

				return this.quickCustomizeButtonAccessibleObject; 			
			}
		}

		/// <summary>
		/// Returns an instance of an AccessibleObject for the quick customize button.
		/// </summary>
		/// <returns>The new accessibility instance</returns>
		protected internal virtual AccessibleObject CreateQuickCustomizeButtonAccessibilityInstance()
		{
			// The accessible object wraps the UI element found at the time of creation. If that
			// element is not present, the result is null.
			NavigationOverflowQuickCustomizeButtonUIElement quickCustomizeButtonElement = 
				(NavigationOverflowQuickCustomizeButtonUIElement)this.UIElement.GetDescendant(
				typeof( NavigationOverflowQuickCustomizeButtonUIElement ) );

			if ( quickCustomizeButtonElement == null )
				return null;

			return 
				new NavigationQuickCustomizeButtonAccessibleObject(
				quickCustomizeButtonElement).AccessibleObject;
		}
		#endregion //QuickCustomizeButtonAccessibleObject

		#region SplitterBarAccessibleObject

		/// <summary>
		/// Retruns an instance of an AccessibleObject for the splitter bar.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject SplitterBarAccessibleObject
		{
			// Available only for OutlookNavigationPane; for other styles this returns null without
			// creating anything.
			get 
			{
				// If not outlook interface style return null.
				//
				if ( this.Style != UltraExplorerBarStyle.OutlookNavigationPane )
					return null;

				// Otherwise, create and cache the object.
				//				
				if ( this.splitterBarAccessibleObject == null )					
					this.splitterBarAccessibleObject = this.CreateSplitterBarAccessibilityInstance();
				
				return this.splitterBarAccessibleObject;				
			}
		}

		/// <summary>
		/// Returns an instance of an AccessibleObject for the navigation splitter bar
		/// </summary>
		protected internal virtual AccessibleObject CreateSplitterBarAccessibilityInstance()
		{
			UltraExplorerBarUIElement element = this.UIElement;

			if ( element == null )
				return null;
			
			NavigationSplitterBarUIElement splitterbarElement = 
				(NavigationSplitterBarUIElement)element.GetDescendant(
				typeof( NavigationSplitterBarUIElement ) );

			if ( splitterbarElement == null )
				return null;
			
			return 
				new NavigationSplitterBarAccessibleObject(
				splitterbarElement).AccessibleObject;
		}
		#endregion //SplitterBarAccessibleObject

		#region CreateScrollBarAccessibilityInstance

		/// <summary>
		/// Returns an instance of an AccessibleObject for the scroll bar.
		/// </summary>
		/// <returns>The new accessibility instance</returns>
		protected internal virtual AccessibleObject CreateScrollBarAccessibilityInstance()
		{
			if ( this.scrollBar != null )
				return this.ScrollBar.CreateAccessibilityInstance();
				
			return null;
		}

		#endregion CreateScrollBarAccessibilityInstance

		#region ScrollBarAccessibleObject

		/// <summary>
		/// Retruns an instance of an AccessibleObject for the scroll bar.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject ScrollBarAccessibleObject
		{
			// The scroll bar accessible object exists only for the ExplorerBar style. It stays
			// null until the scroll bar itself has been created.
			get 
			{
				// ExplorerBar style only
				//
				if ( this.Style != UltraExplorerBarStyle.ExplorerBar )
					return null;
				
				// Otherwise, create and cache the object.
				//				
				if ( this.scrollBarAccessibleObject == null )					
					this.scrollBarAccessibleObject = this.CreateScrollBarAccessibilityInstance();
				
				return this.scrollBarAccessibleObject;				
			}
		}
		#endregion //ScrollBarAccessibleObject

		#endregion // Protected
		
		#region Public

			#region IPersistComponentSettings.SaveComponentSettings|LoadComponentSettings|ResetComponentSettings

		/// <summary>
		/// Loads the settings
		/// </summary>
		public void LoadComponentSettings() 
		{
			// Settings are loaded from the preferred source first: binary for Binary format, XML
			// for Xml format. The other source is tried only when the first one fails. Any other
			// format value keeps the default preference for binary.
			bool success = false;
			bool doneBinary = false;
			bool doneXml = false;

			// if this is currently set to binary, then try to load settings
			// from Settings and then fall thru to an Xml file later
			bool preferSettings = true;
			
			switch (this.saveSettingsFormat)
			{
				case SaveSettingsFormat.Binary:
				{
					preferSettings = true;
					break;
				}
				case SaveSettingsFormat.Xml:
				{
					preferSettings = false;
					break;
				}
			}
			
			if ( preferSettings )
			{
				doneBinary = true;

				success = this.LoadComponentSettingsFromBinary();
			
				if ( !success && !doneXml )
				{
					this.LoadComponentSettingsFromXml( );
				}
			}
			else
			{
				doneXml = true;
				
				success = this.LoadComponentSettingsFromXml(  );

				if ( !success && !doneBinary )
				{
					this.LoadComponentSettingsFromBinary();
				}
            }            
		}

		/// <summary>
		/// Loads the properties from a binary base 64 encoded string
		/// </summary>
		private bool LoadComponentSettingsFromBinary()
		{
			bool success = false;

			byte[] buffer = this.Settings.BinaryData;

			// We couldn't get the settings
			if ( buffer == null || buffer.Length < 1 )
				return success;		// Exit Function
			
			MemoryStream mStream = new MemoryStream();

			// Put the settings into a memory stream
			mStream.Write( buffer, 0, buffer.Length );
			// The stream is rewound after writing so LoadFromBinary reads from the first byte.
			mStream.Position = 0;
			using(mStream){
			
				// Any exception while reading the stream is swallowed and reported as a failure,
				// which triggers the fallback to the other source.
				try
				{
					this.LoadFromBinary(mStream);
					success = true;
				}
				catch
				{
				}
			}
			return success;
		}    

		/// <summary>
		/// Resets the persisted settings
		/// </summary>
		public void ResetComponentSettings( ) 
		{
			this.Settings.Reset();  
		}

			#endregion //IPersistComponentSettings.SaveComponentSettings|LoadComponentSettings|ResetComponentSettings

			#region SaveSettings

		/// <summary>
		/// Indicates whether or not the component will save settings.
		/// Default value is false
		/// </summary>
		[ LocalizedCategory("LC_Serialization")]
		[ LocalizedDescription("LD_UltraExplorerBar_P_SaveSettings")]
		[ DefaultValue( false )]
		public bool SaveSettings
		{
			get 
			{
				return this.saveSettings;
			}
			set
			{
				this.saveSettings = value;
			}
		}

			#endregion //SaveSettings

			#region SettingsKey

		/// <summary>
		/// The key used when saving of loading settings.
		/// </summary>
		[ LocalizedCategory("LC_Serialization")]
		[ LocalizedDescription("LD_UltraExplorerBar_P_SettingsKey")]
		public string SettingsKey
		{
			get 
			{
				return this.settingsKey;
			}
			set
			{
				this.settingsKey = value;
			}
		}

			#endregion //SettingsKey

		#endregion //Public

		#endregion

		#region Properties

		#region Private Properties

		#region IsLeftMouseButtonDown

		internal bool IsLeftMouseButtonDown
		{
			get
			{
				// A pressed left button counts only while the control is on the active form, so a
				// click in another window does not register here.
				if (!Utilities.IsControlOnActiveForm(this))
					return false;
				return ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left);											
			}
		}
		#endregion //IsLeftMouseButtonDown

		#region LastHotTrackItem
		internal UltraExplorerBarItem LastHotTrackItem
		{
			get
			{
				return this.lastHotTrackItem;
			}
			set
			{
				this.lastHotTrackItem = value;
			}
		}
		#endregion //LastHotTrackItem

		#endregion //Private Properties
		
		#region Public Properties

		#endregion //Public Properties

		#endregion //Properties  

		#region Methods 

		#region Public Methods

			#region BeginUpdate
		/// <summary>
		/// Suspends the painting of the control until the EndUpdate method is called.
		/// </summary>
		public override void BeginUpdate()
		{
			base.BeginUpdate();

			// Suspends visible group verification while a batch of changes is made; EndUpdate
			// turns it back on and rebuilds the layout once.
			this.VisibleGroupsManager.SuspendVisibleGroupVerification = true;
		}

			#endregion // BeginUpdate

			#region EndUpdate
		/// <summary>
		/// Resumes painting after it has been suspended by using the BeginUpdate method.
		/// </summary>
		/// <param name="invalidate">Indicates whether the component should be invalidated after calling EndUpdate.</param>
		public override void EndUpdate(bool invalidate)
		{
			// Verification is switched back on before DirtyEverything, because that method relies
			// on VerifyVisibleGroups actually running.
			this.VisibleGroupsManager.SuspendVisibleGroupVerification = false;

			this.DirtyEverything(false);

			// Call the base class.
			base.EndUpdate(invalidate);
		}

			#endregion // EndUpdate

		#endregion // Public Methods
		#region Private Methods

		internal void DirtyEverything(bool invalidate)
		{
			// We have to make this call last because the Groups and the scrollbars need to be
			// dirtied by the DirtyChildElement call so that they will verify their sizes and positions.
			VisibleGroupsManager manager = this.VisibleGroupsManager;
			UIElement element = this.UIElement;

			manager.GroupPositionsDirty = true;

			manager.VisibleGroupsDirty = true;
			manager.VerifyVisibleGroups();

			ResetScrollbarMetrics();

			// Reexecute the verification so that we get the proper groupscollectionuielement
			// rect.
			manager.VisibleGroupsDirty = true;
			manager.VerifyVisibleGroups();

			// Child elements are dirtied last so they pick up the group and scrollbar sizes and
			// positions computed above.
			element.DirtyChildElements(invalidate);
		}

		/// <summary>
		/// Creates an UltraExplorerBarRole.
		/// </summary>
		/// <returns>The new UltraExplorerBarRole role.</returns>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraExplorerBarRole(this);
		}

		internal void OnApplicationStyleChanged()
		{
			this.VisibleGroupsManager.GroupPositionsDirty = true;
			this.VisibleGroupsManager.VisibleGroupsDirty = true;
			this.VisibleGroupsManager.VerifyVisibleGroups();
			this.UIElement.DirtyChildElements(true);
		}

		#region GetNavigationPaneExpansionButtonImage

		internal Bitmap GetNavigationPaneExpansionButtonImage( bool expanded )
		{
			// Since the image will be either rotated or not we only need 2 of them which is probably
			// better than storing it for each app style.
			//
			if ( this.navigationPaneExpansionButtonImages == null )
			{
				// The bitmaps are created lazily, one slot per direction: index 0 for the expanded
				// chevron and index 1 for the other.
				this.navigationPaneExpansionButtonImages = new Bitmap[2];
					// We need to keep the Image streams around in case the DPI setting changes.
					//
				this.navigationPaneExpansionButtonImageStreams = new Stream[2];
			}

			Type type = typeof( UltraExplorerBar );
			
			// Since we always return rotated versions of the button with RTL, set the expanded parameter to
			// the oppposite of what ia supposed to be to get the rotated version.
			//
			if ( this.RightToLeft == RightToLeft.Yes )
				expanded = ! expanded;

			// Return the corrst image based on the expanded flag.
			// Rotated image will have index 1.
			//
			if ( expanded )
			{
				if ( this.navigationPaneExpansionButtonImages[0] == null )
				{
					// We need to keep the Image streams around in case the DPI setting changes.
					//																
					this.navigationPaneExpansionButtonImageStreams[0] =
						type.Module.Assembly.GetManifestResourceStream( type, "chevron_left.bmp" );

					this.navigationPaneExpansionButtonImages[0] =
						System.Drawing.Image.FromStream( this.navigationPaneExpansionButtonImageStreams[0] ) as Bitmap;
				}
        
				return this.navigationPaneExpansionButtonImages[0];
			}
			
			if ( this.navigationPaneExpansionButtonImages[1] == null )
			{
				// We need to keep the Image streams around in case the DPI setting changes.
				//																
				this.navigationPaneExpansionButtonImageStreams[1] =
					type.Module.Assembly.GetManifestResourceStream( type, "chevron_right.bmp" );

				this.navigationPaneExpansionButtonImages[1] =
					System.Drawing.Image.FromStream( this.navigationPaneExpansionButtonImageStreams[1] ) as Bitmap;
			}
        
			return this.navigationPaneExpansionButtonImages[1];
		}

		#endregion //GetNavigationPaneExpansionButtonImage

		#region VerifyNavigationPaneExpandedState

		private void VerifyNavigationPaneExpandedState()
		{
			NavigationPaneExpansionMode expansionMode = this.NavigationPaneExpansionMode;
			
			// AlwaysExpanded overrides the stored expanded state. The field is also forced to
			// Expanded so later reads agree with what is shown.
			NavigationPaneExpandedState desiredPaneState = 
				expansionMode == NavigationPaneExpansionMode.AlwaysExpanded
				? NavigationPaneExpandedState.Expanded
				: this.NavigationPaneExpandedState;

			// Expand/collapse the overflow panel.
			//
			bool expanded = desiredPaneState == NavigationPaneExpandedState.Expanded;
			this.NavigationPaneExpansionManager.ExpandNavigationPane( expanded );

			// Always expand when always expanded.
			//
			if ( this.navigationPaneExpansionMode == NavigationPaneExpansionMode.AlwaysExpanded )
				this.navigationPaneExpandedState = NavigationPaneExpandedState.Expanded;
		}
			
		#endregion VerifyNavigationPaneExpandedState

		#region IItemContainer methods

		#region GroupFromPoint

		UltraExplorerBarGroup IItemContainer.GroupFromPoint( Point point )
		{
			return this.GroupFromPoint( point );
		}
		#endregion //GroupFromPoint

		#region ItemFromPoint

		UltraExplorerBarItem IItemContainer.ItemFromPoint( Point point )
		{
			return this.ItemFromPoint( point );
		}
		#endregion //ItemFromPoint

			#region ItemContainer


		internal IItemContainer ItemContainer
		{
			get
			{
				// When the navigation pane is collapsed, item and group hit testing goes to the
				// flyout container if one exists. Otherwise it stays with this control.
				return IsNavigationPaneCollapsed
					? this.NavigationPaneExpansionManager.FlyoutContainerControl ?? (IItemContainer)this
					: this;
			}
		}

        #endregion ItemContainer

			#region ToolTipDisplayStyle

		internal ToolTipDisplayStyle ToolTipDisplayStyle
		{
			get
			{
				// The Office2007 tooltip style is used only with the Office2007 view style.
				if (this.ViewStyleResolved != UltraExplorerBarViewStyle.Office2007)
					return ToolTipDisplayStyle.Default;
				return ToolTipDisplayStyle.Office2007;
			}
		}

			#endregion // ToolTipDisplayStyle

		#endregion // IItemContainer methods

		#region OnGroupsCollectionCleared

		/// <summary>
		/// Clearing the groups leaves no group or item for these references to point to, so they
		/// are dropped without raising events.
		/// </summary>
		internal void OnGroupsCollectionCleared()
		{
			// clear the activeitem, selectedgroup and activegroup if the 
			// groupscollection has been cleared.
			this.activeItem = null;
			this.selectedGroup = null;
			this.activeGroup = null;
		}

        #endregion //OnGroupsCollectionCleared

		#region IValidatorClient Explicit Implementation

		bool IValidatorClient.IsValidatorSupported
		{
			get { return true; }
        }

        #endregion //IValidatorClient Explicit Implementation

        #region Animation methods

        #region StopAnimation
        private void StopAnimation()
        {
            if (!this.IsAnimationActive)
                return;

            // A pending animation is dropped so it does not start after the one being stopped.
            if (this.IsAnimationPending)
                this.animationPending = false;

            this.EndAnimation(true);
        } 
        #endregion //StopAnimation

        #region EndAnimation
        private void EndAnimation(bool cleanup)
        {
            // The type is read before the switch because it is set to None below, after the
            // post-animation tasks have run.
            AnimationTypes animationType = this.animationType;

            switch (animationType)
            {
                case AnimationTypes.ListbarSlideUp:
                case AnimationTypes.ListbarSlideDown:
                    {
                        this.PerformListbarPostAnimationTasks();
                        this.SelectedGroup.SetContainerControlVisibleStatus(true);
                        break;
                    }
                case AnimationTypes.ExplorerBarExpand:
                case AnimationTypes.ExplorerBarCollapse:
                    {
                        // Restores the scrollbar setting that was changed for the animation and
                        // forces group positions to be recomputed with it.
                        if (this.animationScrollbarsValueChanged)
                        {
                            this.scrollbars = this.animationScrollbarsValueOriginal;
                            this.VisibleGroupsManager.GroupPositionsDirty = true;
                        }

                        this.PerformExplorerBarPostAnimationTasks(this.animationGroup);

                        // Container resizes are ignored while a container group animates; this
                        // turns that back on once the animation has ended.
                        if (this.animationGroup.IsControlContainer)
                            this.animationGroup.IgnoreContainerControlResize = false;

                        break;
                    }
            }
            // Reset the type to none to make sure the last animation was completed and there are no more
            // items to be animated.
            //
            this.animationType = AnimationTypes.None;

            // The step counters are zeroed and cleanup is done only when the caller asks for it.
            // Without cleanup, only the animation type is reset.
            if (cleanup)
            {
                this.animationStepCurrent = 0;
                this.animationStepsInitial = 0;
                this.animationStepsTotal = 0;
                this.AnimationCleanup();
            }
        } 
        #endregion //EndAnimation

        #region BeginEndCacheGraphics
        /// <summary>
        /// To be used by callers of Animation cleanup to Begin/End graphics caching.
        /// </summary>
        /// <param name="expectedCount">This method must be called as many times as this number.</param>
        private void BeginEndCacheGraphics(bool begin, ref int counter, int? expectedCount = null)
        {
            // Each begin adds one to the caller's counter and each end takes one off. Ends are
            // ignored once the counter is zero, so extra end calls never unbalance DrawUtility's
            // graphics caching.
            if (begin)
            {
                DrawUtility.BeginGraphicsCaching();
                counter++;
            }
            else
            {
                if (counter > 0)
                {
                    DrawUtility.EndGraphicsCaching();
                    counter--;
                }
            }
		}
		#endregion //BeginEndCacheGraphics
		#endregion //Animation methods

        #region AdjustForTouchMode

        /// <summary>
        /// Returns the value that has been adjusted for touch mode (i.e. if IGestureConsumer.UseTouchActivationSize is
        /// true then returns the width adjusted by IGestureConsumer.TouchActivationWidthMultiplier
        /// </summary>
        /// <param name="extent">extent to adjust</param>
        /// <returns>the adjusted value</returns>
        internal int AdjustForTouchMode(int extent) { return this.AdjustForTouchMode(extent, padding: 0); }

        /// <summary>
        /// Returns the value that has been adjusted for touch mode (i.e. if IGestureConsumer.UseTouchActivationSize is
        /// true then returns the width adjusted by IGestureConsumer.TouchActivationWidthMultiplier
        /// </summary>
        /// <param name="extent">extent to adjust</param>
        /// <param name="padding">additional padding to add beyond touch mode resizing of the extent</param>
        /// <returns>the adjusted value</returns>
        internal int AdjustForTouchMode(int extent, int padding) { return this.AdjustForTouchMode(extent, true, padding); }

        /// <summary>
        /// Returns the value that has been adjusted for touch mode (i.e. if IGestureConsumer.UseTouchActivationSize is
        /// true then returns the width/height adjusted by IGestureConsumer.TouchActivationWidthMultiplier/Height
        /// </summary>
        /// <param name="extent">extent to adjust</param>
        /// <param name="padding">additional padding to add beyond touch mode resizing of the extent</param>
        /// <param name="adjustByWidth">true to use width values or false to use height values</param>
        /// <returns>the adjusted value</returns>
        internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
        {
            ControlUIElementBase mainElem = this.UIElement;

            if (mainElem != null)
                return mainElem.AdjustForTouchMode(extent, adjustByWidth, padding);

            // Without a main UI element, no touch scaling is applied and only the padding is
            // added.
            return extent + padding;
        }

        /// <summary>
        /// Returns the size that has been adjusted for touch mode (i.e. if IGestureConsumer.UseTouchActivationSize is
        /// true then returns the width/height adjusted by IGestureConsumer.TouchActivationWidthMultiplier/Height
        /// </summary>
        /// <param name="size">size to adjust</param>
        /// <returns>the adjusted value</returns>
        internal Size AdjustForTouchMode(Size size)
        {
            ControlUIElementBase mainElem = this.UIElement;

            if (mainElem != null)
                return mainElem.AdjustForTouchMode(size);

            return size;
        }

        #endregion //AdjustForTouchMode

        #region AreTouchMetricsEnabled

        /// <summary>
        /// Determines if the control should use touch aware metrics.
        /// </summary>
        internal bool AreTouchMetricsEnabled
        {
            get
            {
                ControlUIElementBase mainElem = this.UIElement;

                if (mainElem != null)
                    return mainElem.AreTouchMetricsEnabled;

                return false;
            }
        } 
        #endregion //AreTouchMetricsEnabled

        #region OnTouchProviderRegistrationChanged

        /// <summary>
        /// Invoked when a touch provider has been added or removed.
        /// </summary>
        protected internal override void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
            // A touch provider change can alter touch metrics, so the whole layout is rebuilt and
            // invalidated.
            this.DirtyEverything(true);

            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        } 
        #endregion //OnTouchProviderRegistrationChanged

        #region OnTouchProviderStateChange

        /// <summary>
        /// Invoked when touch provider options have changed.
        /// </summary>
        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            this.DirtyEverything(true);

            base.OnTouchProviderStateChange(invalidate);
        } 
        #endregion //OnTouchProviderStateChange
		
        #region DirtyChildElementRecursive

		private void DirtyChildElementRecursive( UIElement element )
		{
            // Each element is dirtied before its children are visited, so the whole subtree is
            // marked.
            element.DirtyChildElements();

			foreach( UIElement child in element.ChildElements )
			{
				this.DirtyChildElementRecursive( child );
			}
		}        

		#endregion //DirtyChildElementRecursive

		#region NavigationPaneExpansionButtonUIElementSize

		internal Size NavigationPaneExpansionButtonUIElementSize
		{
			get { return this.AdjustForTouchMode(NavigationPaneExpansionButtonUIElement.ElementSize); }
		}

		#endregion //NavigationPaneExpansionButtonUIElementSize
				
		#region IgnoreTouchMode

		/// <summary>
		/// When true, temporarily disables the touch max size calculation in <see cref="UltraExplorerBarGroup.VerifyItemSizes"/>.
		/// </summary>
		internal bool IgnoreTouchMode
		{
			get { return this.ignoreTouchMode; }
			set { this.ignoreTouchMode = value; }
		}

		#endregion //IgnoreTouchMode

		#endregion

		#endregion //Methods			

		#region Touch Input Support

		#region IGestureConsumer interface

		int IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
		{
			return GestureConsumer.ConvertItemsToScrollUnits(containerElement, orientation, items);
		}

		int IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
		{
			return GestureConsumer.ConvertPixelsToScrollUnits(containerElement, orientation, pixels);
		}

		GestureInfo IGestureConsumer.GetGestureInfo(Point clientPos)
		{
			return GestureConsumer.GetGestureInfo(this, clientPos);
		}

		bool IGestureConsumer.StartDragSelection( UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType )
		{
			return GestureConsumer.StartDragSelection(
				containerElement, modifierKeys, out initialSelection, out selectableItemType);
		}

		/// <summary>
		/// A disabled control takes no gestures, whatever the setting.
		/// </summary>
		bool IGestureConsumer.GesturesEnabled { get { return this.Enabled && this.GesturesEnabledResolved; } }

		bool IGestureConsumer.SupportsPressAndHold(Point clientPos)
		{
			return GestureConsumer.SupportsPressAndHold(this, clientPos);
		}

		SupportedPanningActions IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
		{
			return GestureConsumer.GetSupportedPanningActions(containerElement, clientPos);
		}

		bool IGestureConsumer.PerformDefaultAction(GestureEventArgs eventArgs)
		{
			return GestureConsumer.PerformDefaultAction(eventArgs);
		}

		void IGestureConsumer.StartGesture(Gesture gesture)
		{
			GestureConsumer.StartGesture(this, gesture);
		}

		void IGestureConsumer.RaiseEvent( GestureEventIds eventId, EventArgs eventArgs )
		{
			this.RaiseGestureEventInternal( eventId, eventArgs );
		}

		#endregion // IGestureConsumer interface

		#region GesturesEnabled

		/// <summary>
		/// Specifies whether gestures are enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraGrid_P_GesturesEnabled")]
		[LocalizedCategory("LC_Touch")]
		public DefaultableBoolean GesturesEnabled
		{
			get { return this.gesturesEnabled; }
			set
			{
				if (value != this.gesturesEnabled)
				{
					// Undefined enum values are rejected, but only when the value actually
					// changes.
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new InvalidEnumArgumentException("GesturesEnabled", (int)value, typeof(DefaultableBoolean));

					this.gesturesEnabled = value;
					this.NotifyPropChange(PropertyIds.GesturesEnabled);
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="GesturesEnabled"/> is not Default.
		/// </summary>
		/// <returns>True if not serialized otherwise false.</returns>
		protected bool ShouldSerializeGesturesEnabled()
		{
			return this.gesturesEnabled != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Clears the <see cref="GesturesEnabled"/> to <b>Default</b>.
		/// </summary>
		public void ResetGesturesEnabled()
		{
			this.GesturesEnabled = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns true for the gestures enabled meaning that the <see cref="GesturesEnabled"/> returns true and the <see cref="UltraControlBase.GesturesEnabled"/>
		/// is also true.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool GesturesEnabledResolved
		{
			get
			{
				// Default defers to the control-wide static UltraControlBase.GesturesEnabled; True
				// or False overrides it for this control only.
				return (this.gesturesEnabled == DefaultableBoolean.Default)
					? UltraControlBase.GesturesEnabled
					: this.gesturesEnabled == DefaultableBoolean.True;
			}
		}

		#endregion //GesturesEnabled

		#region OnGestureCompleted

		/// <summary>
		/// Invoked when a gesture has ended.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnGestureCompleted(GestureCompletedEventArgs e)
		{
			// Each gesture override calls the base, which raises the public event, only when that
			// event is enabled in the EventManager. Built-in handling after the check still runs.
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.GestureCompleted))
				base.OnGestureCompleted(e);
		}

		#endregion //OnGestureCompleted

		#region OnGestureQueryStatus

		/// <summary>
		/// Invoked to determine which gestures and panning actions the control supports at the specified location.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnGestureQueryStatus(GestureQueryStatusEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.GestureQueryStatus))
				base.OnGestureQueryStatus(e);
		}

		#endregion //OnGestureQueryStatus

		#region OnGestureStarting

		/// <summary>
		/// Invoked when a gesture is about to be started.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnGestureStarting(GestureStartingEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.GestureStarting))
				base.OnGestureStarting(e);

			// Cleared on every gesture start, so a pan cannot reuse a point from an earlier
			// gesture or from another style.
			this.prevTouchPoint = null;

			// Touch scrolling by items applies only to the styles that show one selected group at
			// a time. The ExplorerBar style leaves prevTouchPoint null.
			switch (this.Style)
			{
				case UltraExplorerBarStyle.OutlookNavigationPane:
				case UltraExplorerBarStyle.Listbar:
				case UltraExplorerBarStyle.Toolbox:
					UltraExplorerBarGroup activeGroup = this.SelectedGroup;

					if (activeGroup != null)
					{
						UIElement container = this.GetGroupGestureContainerUIElement(activeGroup);

						// Ensure that touch occurs on the group's container
						if (container != null)
						{
							if (container.Rect.Contains(e.Location))
							{
								this.prevTouchPoint = e.Location;
								return;
							}
						}
					}
					break;
			}
		}

		#endregion //OnGestureStarting

		#region OnPanGesture

		/// <summary>
		/// Invoked when the user moves the center point of his or her hand contact location by at least 20 device independent
		/// pixels after a touch interaction with a control has begun.
		/// </summary>
		/// <param name="e">Event offset parameters.</param>
		protected internal override void OnPanGesture(PanGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.PanGesture))
				base.OnPanGesture(e);

			// If a handler of the public PanGesture event marked it handled, the built-in item
			// scrolling is skipped.
			if (e.Handled)
				return;

			this.DoTouchScroll(e);
		}

		private void DoTouchScroll(PanGestureEventArgs e)
		{
			// we need a previous touch point to do the calculation
			if (this.prevTouchPoint != null)
			{
				Point loc = e.Location;
				Point prevTouchPoint = this.prevTouchPoint.Value;

				UltraExplorerBarGroup selectedGroup = this.SelectedGroup;
				int itemHeight;

				// With no items the height is int.MaxValue, so no drag distance can reach it and
				// an empty group never scrolls.
				if (selectedGroup.Items.Count > 0)
					itemHeight = selectedGroup.Items[0].Height;
				else
					itemHeight = int.MaxValue;

				// we only need a delta of 1 item for scrolling on items
				int deltaY = prevTouchPoint.Y - loc.Y;
				int deltaAbsY = Math.Abs(deltaY);

				int qtyItems = 0;

				// The quotient is only the sign of the drag, so one pan event scrolls at most one
				// item however far the finger moved. For example, with items 20 pixels high, a
				// drag from Y=100 to Y=55 gives deltaY 45, qtyItems 1 and one SmallIncrement. A
				// drag of 15 pixels gives qtyItems 0 and no scroll.
				if (deltaAbsY > 0 && deltaAbsY >= itemHeight)
					qtyItems = (deltaY / deltaAbsY);

				if (qtyItems != 0)
				{
					ScrollEventType scrollDir = qtyItems >= 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement;
					selectedGroup.DoVerticalScroll_Listbar(scrollDir);

					// We need to set the prevTouchPoint again so we start from this point again. 
					this.prevTouchPoint = loc;
					e.Handled = true;

					// We need to verify to update the location of the scrollbar at this point.
					selectedGroup.UIElement.VerifyChildElements();			
				}
			}
		}

		private UIElement GetGroupGestureContainerUIElement(UltraExplorerBarGroup group)
		{
            UIElement uiElement = selectedGroup.UIElementForEditing;

            if ( null != uiElement )
                uiElement = uiElement.GetDescendant( typeof( ItemAreaInnerUIElement ) );

            return uiElement;
		}

		#endregion //OnPanGesture

		#region OnZoomGesture

		/// <summary>
		/// Invoked when the user moves two contact points closer together or further apart.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnZoomGesture(ZoomGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.ZoomGesture))
				base.OnZoomGesture(e);
		}

		#endregion //OnZoomGesture

		#region OnPressAndHoldGesture

		/// <summary>
		/// Invoked when the user taps the screen and keeps his or her finger in the same location for approximately 1 second (without moving more than
		/// 5 device independent pixels).
		/// </summary>
		/// <param name="e">Event locaiton.</param>
		protected internal override void OnPressAndHoldGesture(PressAndHoldGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.PressAndHoldGesture))
				base.OnPressAndHoldGesture(e);
		}

		#endregion //OnPressAndHoldGesture

		#region OnPressAndTapGesture

		/// <summary>
		/// Invoked when the user presses his or her finger on the screen and then quickly taps with a second finger.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnPressAndTapGesture(PressAndTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.PressAndTapGesture))
				base.OnPressAndTapGesture(e);
		}

		#endregion //OnPressAndTapGesture

		#region OnRotateGesture

		/// <summary>
		/// Invoked when the user rotates two contact points around a logical center point.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnRotateGesture(RotateGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.RotateGesture))
				base.OnRotateGesture(e);
		}

		#endregion //OnRotateGesture

		#region OnTwoFingerTapGesture

		/// <summary>
		/// Invoked when the user taps the screen with two fingers at the same time.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal override void OnTwoFingerTapGesture(TwoFingerTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(UltraExplorerBarEventIds.TwoFingerTapGesture))
				base.OnTwoFingerTapGesture(e);
		}

		#endregion //OnTwoFingerTapGesture

		#region RaiseGestureEventInternal

		internal void RaiseGestureEventInternal(GestureEventIds eventId, EventArgs eventArgs)
		{
			// The event args are cast with "as", so args of the wrong type reach the handler as
			// null. Unknown ids are ignored.
			switch (eventId)
			{
				case GestureEventIds.GestureQueryStatus:
					this.OnGestureQueryStatus(eventArgs as GestureQueryStatusEventArgs);
					break;
				case GestureEventIds.GestureStarting:
					this.OnGestureStarting(eventArgs as GestureStartingEventArgs);
					break;
				case GestureEventIds.PanGesture:
					this.OnPanGesture(eventArgs as PanGestureEventArgs);
					break;
				case GestureEventIds.ZoomGesture:
					this.OnZoomGesture(eventArgs as ZoomGestureEventArgs);
					break;
				case GestureEventIds.RotateGesture:
					this.OnRotateGesture(eventArgs as RotateGestureEventArgs);
					break;
				case GestureEventIds.PressAndTapGesture:
					this.OnPressAndTapGesture(eventArgs as PressAndTapGestureEventArgs);
					break;
				case GestureEventIds.TwoFingerTapGesture:
					this.OnTwoFingerTapGesture(eventArgs as TwoFingerTapGestureEventArgs);
					break;
				case GestureEventIds.PressAndHoldGesture:
					this.OnPressAndHoldGesture(eventArgs as PressAndHoldGestureEventArgs);
					break;
				case GestureEventIds.GestureCompleted:
					this.OnGestureCompleted(eventArgs as GestureCompletedEventArgs);
					break;
			}
		}

		#endregion //RaiseGestureEventInternal

		#region UI stuff

		#region Navigation pane panning UI

		#region Images

		#region NavigationOverflowQuickCustomizeImageRightToLeft

		private Image NavigationOverflowQuickCustomizeImageRightToLeft
		{
			get
			{
				if (this.navigationOverflowQuickCustomizeImageRightToLeft == null)
				{
					// Mirrored from a clone so the normal image is left unchanged. The copy is
					// cached until DisposeDefaultButtonImages clears it.
					this.navigationOverflowQuickCustomizeImageRightToLeft = (Image)this.NavigationOverflowQuickCustomizeImage.Clone();
					this.navigationOverflowQuickCustomizeImageRightToLeft.RotateFlip(RotateFlipType.RotateNoneFlipX);
				}

				return this.navigationOverflowQuickCustomizeImageRightToLeft;
			}
		}

		#endregion //NavigationOverflowQuickCustomizeImageRightToLeft

		#region NavigationOverflowQuickCustomizeImageResolved

		internal Image NavigationOverflowQuickCustomizeImageResolved
		{
			get
			{
				return (this.RightToLeft == RightToLeft.Yes) ?
					this.NavigationOverflowQuickCustomizeImageRightToLeft :
					this.NavigationOverflowQuickCustomizeImage;
			}
		}

		#endregion //NavigationOverflowQuickCustomizeImageResolved

		#endregion //Images

		#endregion //Navigation pane panning UI

		#endregion //UI stuff

		#endregion //Touch Input Support

		#region Notifications

		#region NotificationBadgeSettings

		/// <summary>
		/// Returns an instance of <see cref="NotificationBadgeSettings"/> which allows you to customize the notification badges associated
		/// with each group in the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="NotificationBadgeSettings"/> class exposes members that allow you to customize how the notification badges are displayed
		/// for each group in the control. The <see cref="UltraExplorerBarGroup.Settings"/> property also provides a <see cref="NotificationBadgeSettings"/> 
		/// that allows you to set notification badge settings directly on each group; those settings specified at the <see cref="UltraExplorerBarGroup.Settings"/> 
		/// level override those specified here.
		/// </p>
		/// <seealso cref="UltraExplorerBarGroup.Settings"/>
		/// <seealso cref="UltraExplorerBarSettings.NotificationBadgeSettings"/>
		/// <seealso cref="NotificationBadgeSettings"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraExplorerBar_P_NotificationBadgeSettings")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new NotificationBadgeSettings();
					// The lazily created settings object is hooked to the sub-object change
					// handler, so badge changes are passed on to this control.
					this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.notificationBadgeSettings;
			}
			set
			{
				// The handler is moved from the old settings object to the new one so a replaced
				// object no longer reports changes here.
				if (this.notificationBadgeSettings != value)
				{
					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.notificationBadgeSettings = value;

					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Returns true if <see cref="NotificationBadgeSettings"/> have been customized at this level.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNotificationBadgeSettings
		{
			get { return null != this.notificationBadgeSettings; }
		}

		/// <summary>
		/// Returns true if <see cref="NotificationBadgeSettings"/> will be serialized.
		/// </summary>
		/// <returns>True if <see cref="NotificationBadgeSettings"/> will be serialized.</returns>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			// Serialized only if settings were created and hold non-default values; merely reading
			// the property creates an object that is not written out.
			return this.HasNotificationBadgeSettings && this.notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets <see cref="NotificationBadgeSettings"/> to their default values.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			// Setting the property to null unhooks the handler. The getter then creates fresh
			// default settings on next access.
			this.NotificationBadgeSettings = null;
		}

		#region INotificationBadgeSettingsOwner Members

		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			// Returns the field, not the property, so asking through the owner interface never
			// creates a settings object. The value can be null.
			get { return this.notificationBadgeSettings; }
		}

		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			// This is the top of the badge settings chain; groups override what is set here.
			get { return null; }
		}

		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get { return this.HasNotificationBadgeSettings; }
		}

		#endregion

		#endregion //NotificationBadgeSettings

		#endregion //Notifications

		#region Nav Pane downloaded images

		#region DisposeDefaultButtonImages

		private void DisposeDefaultButtonImages()
		{
			if (this.expansionButtonImage != null)
			{
				this.expansionButtonImage.Dispose();
				this.expansionButtonImage = null;
			}

			if (this.expansionButtonImageRotated != null)
			{
				this.expansionButtonImageRotated.Dispose();
				this.expansionButtonImageRotated = null;
			}

			if (this.navigationOverflowQuickCustomizeImage != null)
			{
				this.navigationOverflowQuickCustomizeImage.Dispose();
				this.navigationOverflowQuickCustomizeImage = null;
			}

			if (this.navigationOverflowQuickCustomizeImageRightToLeft != null)
			{
				this.navigationOverflowQuickCustomizeImageRightToLeft.Dispose();
				this.navigationOverflowQuickCustomizeImageRightToLeft = null;
			}
		}

		#endregion //DisposeDefaultButtonImages

		#region NotifyDpiChanged

		/// <summary>
		/// Reloads the cached images and metrics to reflect the current DPI setting.
		/// </summary>
		public override void NotifyDpiChanged()
		{
			base.NotifyDpiChanged();

			// Cached button images are disposed so they are rebuilt at the new DPI. Cached metrics
			// and the quick customize image size are also marked for recomputation.
			this.DisposeDefaultButtonImages();


			// Reloads the dimensions for this level.
			//
			if (this.metrics != null)
				this.metrics.ResetCachedMetrics();




            this.cachedNavigationQuickCustomizeButtonImageSizeDirty = true;
		}

		#endregion //NotifyDpiChanged

		#endregion //Nav Pane downloaded images

		#region CreateUIAutomationProvider

		/// <summary>
		/// Creates the UI Automation provider that exposes the functionality of the associated element.
		/// </summary>
		/// <param name="context">A context object that is passed to the constructor of the peer provider.</param>
		/// <returns>A UltraExplorerBar-specific peer provider or base implementation if none was returned.</returns>
		protected override IRawElementProviderFragment CreateUIAutomationProvider(object context)
		{
			// The control-specific provider is used only when the context is the control itself;
			// other contexts go to the base implementation.
			if (context == this)
				return new UltraExplorerBarUIAProviderStub(this).Provider;

			return base.CreateUIAutomationProvider(context);
		}
		#endregion //CreateUIAutomationProvider
	}

	#endregion //UltraExplorerBar Class
}
