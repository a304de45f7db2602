	/*
	 * Provides the internal resolved properties and helper methods of the tab control base class.
	 * Collaborators such as the tab manager, tab provider, verbs holder and visible-tabs wrapper
	 * are created on first access and cached in fields. Style-related values are resolved from
	 * explicit settings, style-cache entries and the view style, and geometry such as the header
	 * rectangle and page border sides is derived from them. PerformAction checks the key mapping
	 * against the current state and raises a cancelable PerformingAction event, a second time if
	 * the action is translated. It then moves the active or selected tab and raises
	 * PerformedAction. Appearance resolution merges sources in order, and each step clears the
	 * request flags it satisfied so later sources fill only what remains.
	 */
	#region Using directives

	using System;
	using Infragistics.Win.UltraWinTabs;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.AppStyling.Runtime;
	using Infragistics.Shared;
	using System.IO;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win.Notifications;

	#endregion Using directives

namespace Infragistics.Win.UltraWinTabControl 
{
	#region UltraTabControlBase

	/// <summary>
	/// Base class for the <see cref="UltraTabControl"/> and <see cref="UltraTabStripControl"/>.
	/// </summary>
	public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, System.ComponentModel.ISupportInitialize, INotificationBadgeSettingsOwner
	{
		#region UltraTabControl Properties

		#region Private UltraTabControl Properties

        /// <summary>
        /// Default collapses to None, so no close button location is resolved unless a concrete
        /// location was assigned; every other value passes through unchanged.
        /// </summary>
        private Infragistics.Win.UltraWinTabs.TabCloseButtonLocation CloseButtonLocationResolved
        {
            get
            {
                if (TabCloseButtonLocation.Default == this.closeButtonLocation)
                    return TabCloseButtonLocation.None;
                else
                    return this.closeButtonLocation;
            }
        }

		/// <summary>
		/// Returns the handler used to listen for property changes of sub objects.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Created on first access and cached, so every later read returns the same delegate
			// bound to OnSubObjectPropChanged.
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		internal bool Initializing
		{
			get { return this.initializing; }
		}

        /// <summary>
        /// Simply the negation of the initializing flag; there is no separate state for a control
        /// that has never begun initialization.
        /// </summary>
        internal bool Initialized 
        { 
            get { return false == this.initializing; }
        }

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		/// <summary>
		/// Only the tab strip subclass can report bound, and only while its DataSource is non-null;
		/// a plain tab control is never bound.
		/// </summary>
		internal bool IsBound
		{
			get
			{
				UltraTabStripControl tabStrip = this as UltraTabStripControl;

				if ( tabStrip != null && tabStrip.DataSource != null )
					return true;

				return false;
			}
		}

		internal Infragistics.Win.UltraWinTabs.TabManager TabManager
		{
			get 
			{
				// Created once; the six manager events (selection changing and changed, item
				// moving and moved, scrolling and scrolled) are subscribed only in this branch, so
				// each handler is attached exactly once. TabProvider is read first so the provider
				// exists before the manager is constructed.
				if ( this.tabManager == null )
				{
					Infragistics.Win.UltraWinTabs.ITabProvider tp = this.TabProvider;				

					this.tabManager = new TabControlTabManager( this );

					tabManager.SelectedTabItemChanged += new Infragistics.Win.UltraWinTabs.TabManager.SelectedTabItemChangedEventHandler( this.OnManagerSelectedTabItemChanged );
					tabManager.SelectedTabItemChanging += new Infragistics.Win.UltraWinTabs.TabManager.SelectedTabItemChangingEventHandler( this.OnManagerSelectedTabItemChanging );					
					this.tabManager.TabItemMoved += new Infragistics.Win.UltraWinTabs.TabManager.TabItemMovedEventHandler( this.OnManagerTabItemMoved );
					this.tabManager.TabItemMoving += new Infragistics.Win.UltraWinTabs.TabManager.TabItemMovingEventHandler( this.OnManagerTabItemMoving );
					this.tabManager.TabScrolled += new Infragistics.Win.UltraWinTabs.TabScrolledEventHandler( this.OnManagerTabScrolled );
					this.tabManager.TabScrolling += new Infragistics.Win.UltraWinTabs.TabScrollingEventHandler( this.OnManagerTabScrolling );
				}

				return this.tabManager;
			}
		}

		internal System.Drawing.Rectangle TabPageRect
		{
			get
			{
				// Before the window handle exists the page rectangle is Empty; afterwards it is
				// recalculated on every read rather than cached.
				if ( false == this.IsHandleCreated )
					return System.Drawing.Rectangle.Empty;

				return this.CalculateTabPageRect();
			}
		}
		
		internal DesignTimeVerbsHolder DesignTimeVerbs
		{
			get
			{
				// Created on first access and kept for the control's lifetime.
				if ( this.designTimeVerbs == null )
					this.designTimeVerbs = new DesignTimeVerbsHolder(this);

				return this.designTimeVerbs;
			}
		}

		internal int DesignTimeLiteralFontHeight
		{
			get
			{
				// A cached value below 1 means the height has not been measured yet. The measured
				// height is stored once and reused on later reads.
				if ( this.designTimeLiteralFontHeight < 1 )
				{
					Graphics g = null;

					try               
					{
						// A cached Graphics may be unavailable outside the designer. The exception
						// is swallowed there but rethrown in design mode.
						g = DrawUtility.GetCachedGraphics( null );
					}
					catch ( System.Exception ) // when not loaded within VS.
					{
						if ( this.IsDesignMode )
							throw;
					}

					// Without a Graphics the fallback 20 is returned without caching, so
					// measurement is retried on the next read.
					if ( g == null )
						return 20; // Just in case.

					// Measuring "Wy" covers both a tall capital and a descender; Size.Ceiling
					// rounds up, so a measured height of 16.3 becomes 17, and 2 pixels of padding
					// make the cached value 19.
					Size size = Size.Ceiling ( DrawUtility.MeasureString( g, "Wy", this.DesignTimeLiteralFont,
						DrawUtility.GetGdiDrawStringFlags( this ) ) );				

					// The shared Graphics is released before the result is stored, since it is not
					// needed after measuring.
					DrawUtility.ReleaseCachedGraphics( g );

					this.designTimeLiteralFontHeight = size.Height + 2;
				}

				return this.designTimeLiteralFontHeight;
			}
		}
		
		internal Font DesignTimeLiteralFont	
		{
			get
			{
				// A 10-point font in the generic sans-serif family, created once and reused for
				// all design-time literal text.
				if ( this.designTimeLiteralFont == null )
					this.designTimeLiteralFont = new Font( System.Drawing.FontFamily.GenericSansSerif.Name, 10.0f ); 

				return this.designTimeLiteralFont;
			}
		}

		internal MicrosoftColorTable MSColors
		{
			get
			{
				// Only two view styles have a shared color table; every other view style yields
				// null, so callers must check the view style first, as ResolveClientAreaAppearance
				// does before reading ToolBorder.
				ViewStyle vs = this.ViewStyleResolved;

                if (vs == ViewStyle.Office2003)
                    return Office2003ColorTable.Colors;
                else if (vs == ViewStyle.VisualStudio2005)
                    return VisualStudio2005ColorTable.Colors;
                else
                    return null;
			}
		}

		internal Image NotePageEarMarkTopLeft
		{
			get
			{				
				return this.GetCachedImage( CachedImageIndex.NotePageEarMarkTopLeft );
			}
		}

		internal Image NotePageEarMarkTopRight
		{
			get
			{
				return this.GetCachedImage( CachedImageIndex.NotePageEarMarkTopRight );
			}
		}

		internal string Page_X_of_X_Text
		{
			get
			{
				UltraTab tab = this.SelectedTab;

				// With no selected tab, a design-time UltraTabControl shows the shared page text;
				// every other case returns an empty string.
				if ( null == tab )
				{
					if ( this.DesignMode && this is UltraTabControl )
						return SR.GetString("SharedPageText");
					else
						return string.Empty;
				}

				// The format string is loaded from resources once and cached in the field.
				if ( null == this.pageNumberFormatString )
					this.pageNumberFormatString = SR.GetString("PageNumberText");

				// The index is zero-based, so one is added; for the third of five tabs the format
				// receives 3 and 5.
				return string.Format( this.pageNumberFormatString, tab.Index + 1, this.Tabs.Count );
			}
		}
		
		internal System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// NotePage style draws a border on all four sides regardless of orientation or
				// tabs.
				if ( this.StyleResolved == UltraTabControlStyle.NotePage )
					return Border3DSide.All;

				UIElementBorderStyle tabPageBorderStyle = this.TabManager.TabPageBorderStyle;

				// Returning 0 means no sides at all when the tab page border style is None.
				if ( tabPageBorderStyle == UIElementBorderStyle.None )
					return 0;

				// With no visible tabs there is no header to meet, so all four sides are bordered.
				if ( this.Tabs.VisibleTabsCount < 1 )
					return Border3DSide.All;

				Border3DSide tabPageBorderSides = Border3DSide.All;

				// The side that faces the tab header is removed; for BottomLeft this leaves Left,
				// Top and Right. Default and any unlisted orientation are treated as tabs on top.
				switch ( this.TabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						tabPageBorderSides &= ~Border3DSide.Bottom;
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						tabPageBorderSides &= ~Border3DSide.Left;
						break;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						tabPageBorderSides &= ~Border3DSide.Right;
						break;

					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					case TabOrientation.Default:
					default:

						tabPageBorderSides &= ~Border3DSide.Top;
						break;
				}

				return tabPageBorderSides;
			}
		}

		/// <summary>
		/// Returns the width of the client border according to the StyleResolved.
		/// </summary>
		internal int BorderWidth
		{
			get
			{
				int width = 0;

				// Widths are 1 for the listed bordered styles, 0 for Panel, InboxTab and Flat, and
				// 2 for the property page styles, ThemeAware and any style not listed.
				switch ( this.StyleResolved )
				{
					case UltraTabControlStyle.StateButtons:
					case UltraTabControlStyle.Standard:
					case UltraTabControlStyle.ButtonFace:
					case UltraTabControlStyle.OfficeXP55Style:
					case UltraTabControlStyle.NotePage:		
  
						width = 1;
						break;

					case UltraTabControlStyle.Panel:
					case UltraTabControlStyle.InboxTab:
					case UltraTabControlStyle.Flat:
						break;

					case UltraTabControlStyle.PropertyPage:
					case UltraTabControlStyle.PropertyPage2003:
					case UltraTabControlStyle.PropertyPageSelected:
					case UltraTabControlStyle.ThemeAware:
					default:
						width = 2;
						break;
				}				

				return width;
			}
		}

		/// <summary>
		/// Returns true if the current style supports drawing themed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Some styles, as well as the controls themselves have control over their UseOsThemes property. This property exposes the control and style aspects in conjunction with the XpThemes helper to determine if theming should be used.</p>
		/// </remarks>
		internal bool DrawTabThemed
		{
			get
			{
				// All five conditions must hold. Only PropertyPage and PropertyPageSelected
				// qualify; PropertyPage2003 never draws themed here.
				return ( this.StyleResolved == UltraTabControlStyle.PropertyPage || 
					this.StyleResolved == UltraTabControlStyle.PropertyPageSelected ) &&
					this.UseOsThemesResolved && 
					XPThemes.ThemesSupported &&
					XPThemes.IsThemeActive &&
					XPThemes.AppControlsThemeThemed;
			}
		}

		internal bool HotTrackResolved
		{
			get { return this.UseHotTrackingResolved; }
		}

		internal bool UseHotTrackingResolvedWithoutDesignModeCheck
		{
			get
			{
				// The style cache is consulted first. On a miss, UseHotTracking is resolved
				// against Default with UseHotTrackingDefault as the fallback, stored, and then
				// used.
				object val;
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.UseHotTracking, out val ) )	
				{
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.UseHotTracking, 
						this.UseHotTracking, DefaultableBoolean.Default, this.UseHotTrackingDefault );
				}

				// Only an exact True counts. False, Default or any other resolved value gives
				// false.
				return DefaultableBoolean.True == (DefaultableBoolean) val;
			}
		}

		internal bool UseHotTrackingResolved
		{		
			get
			{				
                // Adds the design-mode check, so hot tracking is always off in the designer even
                // when the style resolves it to True.
                if (true == this.UseHotTrackingResolvedWithoutDesignModeCheck)
                {
                    return false == this.DesignMode;
                }

				return false;
			}
		}

		internal Color ImageTransparentColorResolved
		{
			get
			{
				object val;
				// Same cache pattern as hot tracking. Color.Transparent serves both as the "unset"
				// value and as the fallback, so an unset color resolves to Transparent.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ImageTransparentColor, out val ) )	
				{
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.ImageTransparentColor, 
						this.ImageTransparentColor, Color.Transparent, Color.Transparent );
				}

				return (System.Drawing.Color)val;
			}
		}

		internal ScrollArrowStyle ScrollArrowStyleUnresolved
		{
			get
			{
				object val;
				// Default is passed as both the unset value and the fallback, so Default can still
				// come back from here; that is why this is the unresolved value.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ScrollArrowStyle, out val ) )	
				{
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.ScrollArrowStyle, 
						this.ScrollArrowStyle, ScrollArrowStyle.Default, ScrollArrowStyle.Default );
				}

				return (Infragistics.Win.UltraWinTabs.ScrollArrowStyle)val;
			}
		}

		internal UIElementButtonStyle TabButtonStyleUnresolved
		{
			get
			{
				object val;
				// Button style is resolved through the tab item role of this control, so the
				// cached value reflects role-level styling as well as the TabButtonStyle property.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.TabButtonStyle, out val ) )	
				{
					val = StyleUtils.CacheButtonStylePropertyValue( this, StyleUtils.CachedProperty.TabButtonStyle, 
						StyleUtils.GetTabItemRole(this), this.TabButtonStyle, UIElementButtonStyle.Default );
				}

				return (UIElementButtonStyle)val;
			}
		}

		internal int TabHeaderAreaExtent
		{
			get
			{
				// The result is the thickness of the header band across the tabs: the tab area
				// width for vertical orientations and its height otherwise.
				int width = 0;

				switch ( this.StyleResolved )
				{
					// These three styles report no header extent, so TabHeaderAreaRect becomes
					// Empty for them.
					case UltraTabControlStyle.Panel:
					case UltraTabControlStyle.InboxTab:
					case UltraTabControlStyle.ThemeAware:
						break;

					default:
						
						// An empty control in the designer reserves one line of the design-time
						// literal font instead of asking the tab manager.
						if ( this.IsDesignMode && this.Tabs.Count < 1 )
							return this.DesignTimeLiteralFontHeight;

						Size size = this.TabManager.TabAreaSize;
						if ( this.IsVerticalTabOrientation )
							width = size.Width;
						else
							width = size.Height;

						break;
				}				

				return width;
			}
		}

		internal bool IsVerticalTabOrientation
		{
			get
			{
				// Reads the field directly, so Default and the top and bottom orientations are all
				// horizontal.
				switch ( this.tabOrientation )
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return true;
				}

				return false;
			}
		}

		internal NavigationStyle NavigationStyleResolved
		{
			get
			{
				// An explicit setting wins. Otherwise multi-row layout with SwapRow selection, or
				// the StateButtons style, resolves to Activate, and everything else resolves to
				// AutoSelect.
				if ( this.navigationStyle != NavigationStyle.Default )				
					return this.navigationStyle;				

				if ( this.IsMultiRow && 
					this.TabManager.MultiRowSelectionStyleResolved == Infragistics.Win.UltraWinTabs.MultiRowSelectionStyle.SwapRow )
				{					
					return NavigationStyle.Activate;
				}

				if ( this.StyleResolved == UltraTabControlStyle.StateButtons )
					return NavigationStyle.Activate;

				return NavigationStyle.AutoSelect;
			}
		}

		internal System.Drawing.Rectangle TabHeaderAreaRect
		{
			get
			{
				int extent = this.TabHeaderAreaExtent;

				// A zero extent, as for Panel or InboxTab, yields an empty header rectangle.
				if ( extent < 1 )
					return System.Drawing.Rectangle.Empty;

				Size controlSize = this.ClientSize;

				// The band lies along the edge the tabs sit on, in client coordinates. With a
				// 300x200 client and extent 24, BottomLeft gives (0,176,300,24) and RightTop gives
				// (276,0,24,200). Math.Max keeps the origin at 0 when the client is smaller than
				// the extent.
				switch( this.tabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return new Rectangle( 0, Math.Max( 0, controlSize.Height - extent), controlSize.Width, extent );
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						return new Rectangle( 0, 0, extent, controlSize.Height);
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return new Rectangle( Math.Max( 0, controlSize.Width - extent ), 0, extent, controlSize.Height);
				}

				// Top orientations, Default and anything unlisted take the strip along the top
				// edge.
				return new Rectangle( 0, 0, controlSize.Width, extent );
			}
		}

		internal System.Windows.Forms.Control SharedControlBeingReparented
		{
			get { return this.sharedControlBeingReparented; }
			set { this.sharedControlBeingReparented = value; }
		}

		internal bool ConvertingInboxTab
		{
			get { return this.convertingInboxTab; }
			set { this.convertingInboxTab = value; }
		}
		
		internal UltraTabControlStyle DefaultStyleForCurrentViewStyle
		{
			get
			{
				// The view style picks the style: PropertyPage2003 for two view styles and
				// Office2007Ribbon for one. OfficeXP and every unlisted view style fall back to
				// PropertyPage.
				switch ( this.ViewStyleResolved )
				{
					case ViewStyle.Office2003:
					case ViewStyle.VisualStudio2005:
						return UltraTabControlStyle.PropertyPage2003;
					case ViewStyle.OfficeXP:
						return UltraTabControlStyle.PropertyPage;
					case ViewStyle.Office2007:
						return UltraTabControlStyle.Office2007Ribbon;
				}

				return UltraTabControlStyle.PropertyPage;
			}
		}

		#endregion Private UltraTabControl Properties

		#endregion UltraTabControl Properties

		#region MRU Properties

		internal VisibleTabsCollectionWrapper VisibleTabsWrapper
		{
			get 
			{ 
				// Created on first access and cached for reuse.
				if ( this.visibleTabsWrapper == null )						
					this.visibleTabsWrapper = new VisibleTabsCollectionWrapper( this ); 

				return this.visibleTabsWrapper;
			}
		}

		internal Infragistics.Win.UltraWinTabs.ITabProvider TabProvider
		{
			get { 

                // The provider is created once; TabManager reads this before constructing the
                // manager.
                if (this.tabProvider == null)
				    this.tabProvider = new TabControlTabProvider(this);

				return this.tabProvider; 
			}
		}


		internal bool UseMnemonicsResolved
		{
			get
			{
				// Explicit True or False is honored. Default means mnemonics are on, except for a
				// bound tab strip, where they are off.
				switch ( this.useMnemonics )
				{
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False:
						return false;
					default:
						if  ( this is UltraTabStripControl && ((UltraTabStripControl)this).IsBound )
							return false;

						return true;
				}
			}
		}

		#endregion MRU Properties

		internal bool DelayedInitializePerformed
		{
			get { return this.delayedInitializePerformed; }
		}

		internal bool DesignModeBeginInitCalled
		{
			get
			{
				return this.designModeBeginInitCalled;
			}
			set
			{
				// Any assignment, even false, sets the flag to true. Only the first assignment
				// marks the existing tabs as Inherited; later assignments do nothing.
				if ( false == this.designModeBeginInitCalled )
				{
					this.designModeBeginInitCalled = true;

					// And mark all the tabs as inherited.
					if ( this.tabs != null )
					{
						foreach ( UltraTab tab in this.Tabs )					
							tab.Inherited = true;
					}
				}
			}
		}

		#region Methods

		#region Public Methods

        #region LoadTabOrderFromBinary

        /// <summary>
        /// Deserializes the <see cref="VisibleTabs"/> from a stream to 
        /// preserve the tab order and location.
        /// </summary>
        /// <param name="stream">The stream to use when saving.</param>
        public void LoadTabOrderFromBinary(Stream stream)
        {
            // Delegates to LoadFromBinary with the caller's stream.
            this.LoadFromBinary(stream);
        }

        #endregion //LoadTabOrderFromBinary

        #region SaveTabOrderAsBinary

        /// <summary>
        /// Serializes the <see cref="VisibleTabs"/> to a stream to 
        /// preserve the tab order and location
        /// </summary>
        /// <param name="stream">The stream to use when saving.</param>
        public void SaveTabOrderAsBinary(Stream stream)
        {
            // Delegates to SaveAsBinary with the caller's stream.
            this.SaveAsBinary(stream);
        }
        #endregion //SaveTabOrderAsBinary

		/// <summary>
		/// Performs the specified action.
		/// </summary>
		/// <param name="actionCode">The action to be performed.</param>
		/// <returns>If the action was performed this method will return true, otherwise false. </returns>
		public virtual bool PerformAction( UltraTabControlAction actionCode )
		{
            // An action not allowed in the current state returns false before any event is raised.
            if(false == this.KeyActionMappings.IsActionAllowed( actionCode, this.CurrentState ) )
            {
                return false;
            }

            // Call the event and give user a chance to cancel the action. 
            PerformingActionEventArgs performingActionArgs = new PerformingActionEventArgs( actionCode );
            this.RaiseEvent(UltraTabControlEventId.PerformingAction, performingActionArgs);
            if (performingActionArgs.Cancel)
                return false;

            // Translate navigation action based on various properties and then see 
            // if the user has canceled the more concrete action.
            // 
            UltraTabControlAction origActionCode = actionCode;
            // Translation may turn a general navigation action into a more concrete one. When it
            // does, a second PerformingAction is raised for the concrete action, and cancelling
            // either event aborts.
            actionCode = this.TranslateNavigationAction(actionCode);
            if ( actionCode != origActionCode ) 
            {
                performingActionArgs = new PerformingActionEventArgs(actionCode);
                this.RaiseEvent(UltraTabControlEventId.PerformingAction, performingActionArgs);
                if (performingActionArgs.Cancel)
                    return false;
            }
            
            bool activate = false;
            bool actionPerformed = false;
            UltraTab tabToMakeActive = null;
            
            // Keyboard navigation cases only move ActiveTab, while Select cases set activate so
            // SelectedTab changes. The Select next and previous tab cases pass an extra true
            // argument that the keyboard variants omit.
            switch ( actionCode )
			{    
                case UltraTabControlAction.KeyboardNavigateNextPage:
                    
                    tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnNextPage( this.ActiveTab ) as UltraTab;
                    break;

                case UltraTabControlAction.KeyboardNavigatePrevPage:

                    tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnPreviousPage( this.ActiveTab ) as UltraTab;
                    break;

                case UltraTabControlAction.KeyboardNavigateFirstTab:

                    tabToMakeActive = this.VisibleTabs.FirstSelectableTab;
                    break;

                case UltraTabControlAction.KeyboardNavigateLastTab:

                    tabToMakeActive = this.VisibleTabs.LastSelectableTab;
                    break;

                case UltraTabControlAction.KeyboardNavigateNextTab:

                    tabToMakeActive = this.VisibleTabs.GetNextSelectableTab( this.ActiveTab );
                    break;

                case UltraTabControlAction.KeyboardNavigatePrevTab:

					tabToMakeActive = this.VisibleTabs.GetPreviousSelectableTab( this.ActiveTab );
                    break;

				case UltraTabControlAction.KeyboardNavigateNextRow:

					tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnNextRow( this.ActiveTab ) as UltraTab;
                    break;

				case UltraTabControlAction.KeyboardNavigatePrevRow:

					tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnPreviousRow( this.ActiveTab ) as UltraTab;
                    break;

                case UltraTabControlAction.SelectNextPage:

                    tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnNextPage( this.ActiveTab ) as UltraTab;
                    activate = true;
                    break;

                case UltraTabControlAction.SelectPrevPage:

					tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnPreviousPage( this.ActiveTab ) as UltraTab;
                    activate = true;
                    break;

                case UltraTabControlAction.SelectFirstTab:

					tabToMakeActive = this.VisibleTabs.FirstSelectableTab;
                    activate = true;
                    break;

                case UltraTabControlAction.SelectLastTab:

					tabToMakeActive = this.VisibleTabs.LastSelectableTab;
                    activate = true;
                    break;

                case UltraTabControlAction.SelectNextTab:

					tabToMakeActive = this.VisibleTabs.GetNextSelectableTab( this.ActiveTab, true );
                    activate = true;
                    break;

                case UltraTabControlAction.SelectPrevTab:
                    
					tabToMakeActive = this.VisibleTabs.GetPreviousSelectableTab( this.ActiveTab, true );					
                    activate = true;
                    break;


				case UltraTabControlAction.SelectNextRow:

					tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnNextRow( this.ActiveTab ) as UltraTab;
                    activate = true;
                    break;

				case UltraTabControlAction.SelectPrevRow:

					tabToMakeActive = this.TabManager.GetCorrespondingTabItemOnPreviousRow( this.ActiveTab ) as UltraTab;
                    activate = true;
                    break;

                case UltraTabControlAction.SelectActiveTab:

                    tabToMakeActive = this.ActiveTab;
                    activate = true;
                    break;

                case UltraTabControlAction.CloseActiveTab:

					// Closing counts as performed only if the tab is no longer visible afterwards;
					// if it stays visible the action reports false.
					UltraTab tabToClose = this.ActiveTab;
                    if ( tabToClose != null )
                    {
                        tabToClose.Close();
                        actionPerformed = false == tabToClose.Visible;
                    }

                    break;
            }           
			
            // A null target, for example at the end of the tabs, leaves actionPerformed false. A
            // target equal to the current tab is also not performed.
            if ( null != tabToMakeActive )
            {
                if ( false != activate )
                {
					if ( tabToMakeActive != this.SelectedTab )
					{
						// The property is read back after the assignment, so an assignment that
						// did not take effect reports false.
						this.SelectedTab = tabToMakeActive;

						actionPerformed = tabToMakeActive == this.SelectedTab;
                    }
                }
                else
                {
					if ( tabToMakeActive != this.ActiveTab ) 
					{
						this.ActiveTab = tabToMakeActive;

						actionPerformed = tabToMakeActive == this.ActiveTab;
					}
				}
            }     

            // PerformedAction is raised for the concrete action first, then again for the original
            // action when translation changed it.
            if ( actionPerformed )
            {
                this.RaiseEvent(UltraTabControlEventId.PerformedAction,  new PerformedActionEventArgs( actionCode ) );
                if ( actionCode != origActionCode )
                    this.RaiseEvent(UltraTabControlEventId.PerformedAction, new PerformedActionEventArgs( origActionCode ) );
            }
            
            return actionPerformed;		
		}
        
        /// <summary>
        /// Resets the order of the visible tabs to the initial order in which they were added.
        /// </summary>
        public void RestoreTabOrder()
        {
            // Sorting the visible tabs with this comparer puts them back in the order they were
            // added.
            this.VisibleTabs.Sort(new RestoreTabOrderSortComparer());
        }

		/// <summary>
		/// Resolves the appearance agregious of which objects are taking part, and what the status of their properties is.
		/// </summary>
		/// <param name="appearance">Reference variable that contains properties set by the user, or blank if nothing has been set.</param>
		/// <param name="requestedProps">As input indicttes which properties are already resolved.</param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Passing null as the tab resolves the default tab appearance not tied to any
			// particular tab.
			this.ResolveDefaultTabAppearance( null, ref appearance, ref requestedProps );
		}

		/// <summary>
        /// Resolves the appearance of the specified object.
		/// </summary>
		/// <param name="appearance">The resolved appearance of the object taking into account the relative precedence of all sources.</param>
		/// <param name="requestedProps">Used to indicate which specific properties the caller is interested in. This parameter is a combination of enum's designed to let the caller choose the desired properties and the resolution method used.</param>
		public void ResolveClientAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Merge the appearance of the selected tab, then the client area appearance of 
			// the tab control, and then let the selected tab resolve the rest.
			//
			UltraTab tab = this.SelectedTab;

			// With a selected tab the order is: the tab's client area appearance (only when the
			// resolution order uses control info), then the control's client area appearance and
			// the orientation role, then a view style adjustment, and finally the tab's
			// Selected-state resolution fills what remains.
			if ( null != tab )
			{
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
				if ( tab.HasClientAreaAppearance && resolutionOrder.UseControlInfo )
					tab.ClientAreaAppearance.MergeData( ref appearance, ref requestedProps );				
            
				StyleUtils.ResolveAppearance( this, this.HasClientAreaAppearance ? this.ClientAreaAppearance : null,
					this.IsVerticalTabOrientation ? StyleUtils.Role.TabPageVerticalOrientation : StyleUtils.Role.TabPageHorizontalOrientation,
					Infragistics.Win.AppStyling.RoleState.Normal, ref appearance, ref requestedProps );

				if ( ViewStyle.Office2003 == this.ViewStyleResolved )
				{
					this.AdjustAppearancePropertiesForTabOrientation( System.Drawing.SystemColors.Control,
						System.Drawing.SystemColors.ControlLightLight, ref appearance, ref requestedProps );

					// Border color is filled only if it is still requested and unset. Its request
					// bit is then cleared so the tab's later resolution does not override it.
					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) &&
						false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = this.MSColors.ToolBorder;
						requestedProps &= ~ AppearancePropFlags.BorderColor;
					}
				}

				tab.ResolveAppearance( ref appearance, ref requestedProps, TabState.Selected, true );
			}
			else
			{
				// Without a selected tab, the control's appearance and orientation role come first
				// and the default tab appearance fills the rest.
				StyleUtils.ResolveAppearance( this, this.HasClientAreaAppearance ? this.ClientAreaAppearance : null,
					this.IsVerticalTabOrientation ? StyleUtils.Role.TabPageVerticalOrientation : StyleUtils.Role.TabPageHorizontalOrientation,
					Infragistics.Win.AppStyling.RoleState.Normal, ref appearance, ref requestedProps );

				this.ResolveDefaultTabAppearance( null, ref appearance, ref requestedProps );
			}
		}

		/// <summary>
		/// Each default below applies only if its property is still requested and not yet set, then
		/// clears that request bit. BorderColor and BorderColor3DBase are derived from BackColor,
		/// so the BackColor step must run before them.
		/// </summary>
		internal void ResolveTabHeaderAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{			
			// Get the appearance from the role
			StyleUtils.ResolveAppearance( this, this.HasTabHeaderAreaAppearance ? this.TabHeaderAreaAppearance : null, 
				StyleUtils.GetItemAreaRole( this ), RoleState.Normal, ref appearance, ref requestedProps );
            
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				 false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{					
                // Office2007 uses the color table's header area color; every other view style
                // falls back to the control's BackColor.
                if (ViewStyle.Office2007 == this.ViewStyleResolved)
                {
                    appearance.BackColor = Office2007ColorTable.Colors.TabHeaderAreaBackColor;
                }
                else
                {
				    appearance.BackColor = this.BackColor;
                }

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{					
				appearance.ForeColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}												 			

			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && 
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{				
				// The border is a darker shade of whatever back color has been resolved so far.
				appearance.BorderColor = Infragistics.Win.DrawUtility.Dark(appearance.BackColor);
				requestedProps &= ~ AppearancePropFlags.BorderColor;
			}

			if ( false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
				0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ) )
			{
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.TextTrimming ) && 
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextTrimming ) )
			{				
				appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientAlignment ) && 
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) )
			{
				appearance.BackGradientAlignment = GradientAlignment.Container;
				requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ImageBackgroundStyle ) && 
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStyle ) )
			{
				appearance.ImageBackgroundStyle = ImageBackgroundStyle.Tiled;
				requestedProps &= ~AppearancePropFlags.ImageBackgroundStyle;
			}
		}

        /// <summary>
        /// Scrolls the tab area by one step.
        /// </summary>
        /// <param name="scrollType">The kind of scrolling to perform.</param>
        public void Scroll(Infragistics.Win.UltraWinTabs.ScrollType scrollType)
        {
			// Calls are ignored while initializing, disposing, disposed or before the handle
			// exists. Otherwise the tabs scroll by exactly one step.
			if ( this.Initializing || this.Disposing || this.IsDisposed || false == this.IsHandleCreated )
				return;

            this.TabManager.ScrollTabs(scrollType, 1);
        }

		/// <summary>
		/// Returns a tab given a point in the display area of the tab header.
		/// </summary>
		/// <param name="point">The point to locate the tab at in client coordinates.</param>
		/// <returns>Returns the tab at the specified point in client coordinates; if there is no tab at the point, this method returns null.</returns>
		public UltraTab TabFromPoint(Point point)
		{
			// If we are initializing the control then the tab manager may not be usable yet.
			//
			if ( this.Initializing || this.Disposing || this.IsDisposed || 
				false == this.IsHandleCreated || this.TabManager.FirstDisplayedTabItem == null )
				return null;
            
            // The element tree is brought up to date before hit testing, so the element found
            // matches the current layout.
            this.UIElement.VerifyChildElements(true);
            
            UIElement element = this.UIElement.ElementFromPoint(point);

            // The context is searched up the element chain for a tab item. A hit that is not an
            // UltraTab, or no element at all, yields null.
            return element != null ? element.GetContext(typeof(Infragistics.Win.UltraWinTabs.ITabItem), true) as UltraTab : null;
		}
		#endregion Public Methods

		#region Private Methods

		#region OnBeginInit
		/// <summary>
		/// Called when initialization starts.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}
		#endregion

		#region OnEndInit
		/// <summary>
		/// Called when initialization has completed.
		/// </summary>
		protected virtual void OnEndInit()
		{

		}
		#endregion

		internal UltraTabPageControl CreateTabPage(UltraTab tab)
		{
			// No page is created before initialization finishes or while the control is disposing;
			// callers receive null.
			if ( false == this.Initialized )
				return null;

			if ( this.IsDisposed || this.Disposing )
				return null;

			UltraTabPageControl result = null;
            
			// if the control is being serialized at design-time then
			// we have to call the IDesignerHost interface to instantiate
			// the object
			System.ComponentModel.Design.IDesignerHost host = null;
			// When a designer host is available the page is created through it, so it becomes a
			// designer component. A null tab requests the shared controls page instead of a
			// regular tab page.
			if (null != (host = this.GetService( typeof(System.ComponentModel.Design.IDesignerHost ) ) as System.ComponentModel.Design.IDesignerHost ) )
			{
				if ( null == tab )
					result = host.CreateComponent( typeof( UltraTabSharedControlsPage ) ) as UltraTabPageControl;
				else
					result = host.CreateComponent( typeof( UltraTabPageControl ) ) as UltraTabPageControl;
			}
			else
			{
				if ( null == tab )
					result = new UltraTabSharedControlsPage( );
				else
					result = new UltraTabPageControl( );
			}

			// The tab is attached before the tab control, and only for regular pages.
			if ( null != tab )
				result.InitializeTab( tab );

			result.InitializeTabControl( this );

			// Shared pages need to be visible in design mode for the services to
			// be available in their context (site).
			//
			if ( false == this.delayedInitializePending && 
				( false == this.DesignMode && null != tab && tab != this.SelectedTab ) )
			{				
				result.Visible = false;
			}

			// The page is sized to TabPageRect, which is Empty until the control's handle exists.
			this.ResizeTabPage(result, this.TabPageRect);

			return result;
		}

        /// <summary>
        /// Creates designer tranasaction used to notify designer architecture of design-time change.
        /// </summary>
        /// <returns>A reference to the DesignerTransaction interface.</returns>
        internal DesignerTransaction CreateTransaction()
        {
            return this.CreateTransaction(null);
        }

        /// <summary>
        /// Creates designer tranasaction used to notify designer architecture of design-time change.
        /// </summary>
        /// <param name="description">A description of the designer transaction we're about to open.</param>
        /// <returns>A reference to the DesignerTransaction interface.</returns>
        internal DesignerTransaction CreateTransaction(string description)
        {
            // Outside a designer there is no host, so the result is null and no change
            // notification is sent.
            System.ComponentModel.Design.IDesignerHost designerHost = this.GetService( typeof(IDesignerHost ) ) as IDesignerHost;

            DesignerTransaction transactionObj = null;

            if (designerHost != null)
            {
                // An empty or null description creates an unnamed transaction.
                if (description != null && description.Length > 0)
                    transactionObj = designerHost.CreateTransaction(description);
                else
                    transactionObj = designerHost.CreateTransaction();

                // The design environment is notified only when a transaction was actually created.
                if (transactionObj != null)
                    this.NotifyDesignEnvironmentOfChange();
            }

        	return transactionObj;
        }

		/// <summary>
		/// Used to scroll the SelectedTab until it's in view.
		/// </summary>
		internal void EnsureSelectedTabIsInView()
		{
			// Does nothing when no tab is selected.
			if ( this.SelectedTab != null )
				this.SelectedTab.EnsureTabInView();
		}

		internal string GetNewTabText()
		{
			// The default text format is loaded from resources once and cached.
			if ( this.defaultTabText == null )			
				this.defaultTabText = SR.GetString("DefaultTabText");
			
			int iCounter = 1;			
			
			string newTabText;

			// Counters 1, 2, 3 and so on are tried until the formatted text matches no existing
			// tab. For an example format "Page {0}" with tabs "Page 1" and "Page 2", the result is
			// "Page 3".
			while (true)
			{
				newTabText = this.defaultTabText;

				// We'll try to format this, but give up if the format string has issues.
				try
				{
					newTabText = string.Format(newTabText, iCounter.ToString());
				}
				catch (System.FormatException)
				{
					// A format string that string.Format rejects produces an empty tab text
					// instead of an exception.
					return "";
				}

				bool existingTabFound = false;

				// Comparison uses string equality, so it is exact and case-sensitive, and every
				// tab in Tabs is checked on each attempt.
				foreach ( UltraTab tab in this.Tabs )
				{					
					// compare the loop value with the current tab data
					if ( tab.Text == newTabText )
					{
						existingTabFound = true;
						break;
					}
				}

				// keep going until we find an unused text value
				if ( !existingTabFound )
					break;				

				iCounter ++;
				
			}
			return newTabText;
		}
		
		#endregion Private Methods

		#endregion Methods
	}
   
	#endregion // UltraTabControlBase
}
