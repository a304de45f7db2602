using System;
using System.Collections;
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Shared;
using System.Security.Permissions;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabInfo class

    /// <summary>
    /// Class used to specify the tab settings and items used by tab aware objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TabInfo : TabManager, ITabProvider
    {
        #region Constants

        private const int DefaultIndex = -1;

        #endregion //Constants

        #region Private Members

        private TabSettings         settings;
        private TabItemsCollection  tabs;
        private Control             control;
        private System.Drawing.Font _baseFont;
		private System.Drawing.Size _availableSize = System.Drawing.Size.Empty;

		#endregion //Private Members

		#region Constructor

		/// <summary>
        /// Constructor.
        /// </summary>
        public TabInfo() : base(null)
        {
        }

        #endregion //Constructor
        
        #region ITabProvider Members

        bool ITabProvider.AllowTabMoving
        {
            get
            {
                // Tabs can only be moved at design time, meaning when the associated control is
                // sited in a designer.
                if (this.AssociatedControl != null &&
                    this.AssociatedControl.Site != null &&
                    this.AssociatedControl.Site.DesignMode)
                    return true;

                return false;
            }
        }

        bool ITabProvider.AutoSelect
        {
            get { return this.settings.AutoSelectResolved; }
        }

        int ITabProvider.AutoSelectDelay
        {
            get { return this.settings.AutoSelectDelay; }
        }

        System.Drawing.Text.HotkeyPrefix ITabProvider.HotkeyPrefix
        {
            get { return this.settings.HotkeyPrefix; }
        }

        bool ITabProvider.HotTrack
        {
            get { return this.settings.HotTracking; }
        }

        ImageList ITabProvider.ImageList
        {
            get { return this.settings.ImageList; }
        }

        Size ITabProvider.ImageSize
        {
            get { return this.settings.ImageSize; }
        }

        Color ITabProvider.ImageTransparentColor
        {
            get { return System.Drawing.Color.Transparent; }
        }

        Infragistics.Win.DefaultableInteger ITabProvider.InterRowSpacing
        {
            get { return Infragistics.Win.DefaultableInteger.Default; }
        }

        Infragistics.Win.DefaultableInteger ITabProvider.InterTabSpacing
        {
            get { return this.settings.InterTabSpacing; }
        }

        Size ITabProvider.MaxAvailableTabAreaSize
        {
            get { return this.AvailableSize;  }
        }

        int ITabProvider.MaxTabWidth
        {
            get { return this.settings.MaxTabWidth;  }
        }

        int ITabProvider.MaxVisibleTabRows
        {
            get { return 1; }
        }

        int ITabProvider.MinTabWidth
        {
            get { return 0; }
        }

        MultiRowSelectionStyle ITabProvider.MultiRowSelectionStyle
        {
            get { return MultiRowSelectionStyle.SwapRow; }
        }

        ScaleImage ITabProvider.ScaleImages
        {
            get { return this.settings.ScaleImages; }
        }

        TabScrollButtons ITabProvider.ScrollButtons
        {
            get { return this.settings.ScrollButtons; }
        }

        ScrollButtonTypes ITabProvider.ScrollButtonTypes
        {
            get { return ScrollButtonTypes.NextPrevious;  }
        }

        ScrollArrowStyle ITabProvider.ScrollArrowStyle
        {
            get { return this.settings.ScrollArrowStyle;  }
        }

        UIElementButtonStyle ITabProvider.ScrollButtonStyle
        {
            get { return this.settings.ButtonStyle; }
        }

        int ITabProvider.ScrollTrackExtent
        {
            get { return 0; }
        }

        bool ITabProvider.ShowButtonSeparators
        {
            get { return this.settings.ShowButtonSeparators; }
        }

        bool ITabProvider.ShowCloseButton
        {
            get { return this.settings.ShowCloseButton; }
        }

        bool ITabProvider.ShowFocus
        {
            get { return false; }
        }

        bool ITabProvider.ShowToolTips
        {
            get { return this.settings.ShowToolTips; }
        }

        TabStyle ITabProvider.Style
        {
            get { return this.settings.TabStyleResolved;  }
        }

        UIElementButtonStyle ITabProvider.TabButtonStyle
        {
            get { return this.settings.TabButtonStyle; }
        }

        TabLayoutStyle ITabProvider.TabLayoutStyle
        {
            get 
            { 
                switch ( this.settings.TabSizingResolved )
                {
                    case TabSizing.Compressed:
                        return TabLayoutStyle.SingleRowCompressed;
                    case TabSizing.SizeToFit:
                        return TabLayoutStyle.SingleRowSizeToFit;
                    case TabSizing.JustifyFill:
                        return TabLayoutStyle.SingleRowJustified;
                    case TabSizing.Fixed:
                        return TabLayoutStyle.SingleRowFixed;
                    case TabSizing.TabsPerRow:
                        return TabLayoutStyle.SingleRowTabsPerRow; 
                    default:
                        return TabLayoutStyle.SingleRowAutoSize;
                }
            }
        }

        TabOrientation ITabProvider.TabOrientation
        {
            get 
            {
                switch ( this.settings.TabLocation )
                {
                    case TabLocation.Right:
                        return TabOrientation.RightTop;
                    case TabLocation.Bottom:
                        return TabOrientation.BottomLeft;
                    case TabLocation.Left:
                        return TabOrientation.LeftBottom;
                    default:
                        return TabOrientation.TopLeft;
                }
            }
        }

        Size ITabProvider.TabPadding
        {
            get { return this.settings.Padding; }
        }

        IList ITabProvider.Tabs
        {
            get { return this.Tabs; }
        }

        Size ITabProvider.TabSize
        {
            get { return new Size( this.settings.TabWidth, this.settings.TabHeight ); }
        }

        int ITabProvider.TabsPerRow
        {
            get { return this.settings.TabsPerRow; }
        }

        TextOrientation ITabProvider.TextOrientation
        {
            get { return (TextOrientation)this.settings.CaptionOrientation; }
        }

        int ITabProvider.VisibleTabsCount
        {
            get { return this.Tabs.VisibleItemsCount; }
        }

        System.Drawing.Font ITabProvider.CreateMetricsFont()
        {
            // A font set through BaseFont takes priority, then the font of the associated control,
            // then the default control font.
            System.Drawing.Font font = this._baseFont;

            if ( font == null && 
                this.AssociatedControl != null )
                font = this.AssociatedControl.Font;

            if ( font == null )
                font = System.Windows.Forms.Control.DefaultFont;

            // A clone is returned so that the caller can dispose it without affecting the source
            // font.
            return font.Clone() as System.Drawing.Font;
        }

        void ITabProvider.ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveTabItemAreaAppearance( ref appearance, ref requestedProps );
        }

        void ITabProvider.ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            this.ResolveTabItemAreaAppearance( ref appearance, ref requestedProps );
        }

        void ITabProvider.ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        void ITabProvider.ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        /// <summary>
        /// Hot is only set when hot tracking is on. Hot and Selected are combined, so a selected
        /// tab under the mouse reports both.
        /// </summary>
        TabState ITabProvider.GetTabItemState( ITabItem tab )
        {
            TabState state = TabState.Normal;

            if ( ( this.Settings.HotTracking && tab == this.HotTrackTabItem ) )
                state |= TabState.Hot;

            if ( tab == this.SelectedTabItem )
                state |= TabState.Selected;

            return state;
        }

        Control ITabProvider.GetMarshallingControl()
        {
            return this.control;
        }

		/// <summary>
		/// This assumes that an associated control has been set.
		/// </summary>
		AccessibleObject ITabProvider.GetTabParentAccessibleObject()
		{
			if (this.control.IsAccessible)
				return this.control.AccessibilityObject;
			return null;
		}

		#endregion //ITabProvider Members

		#region Properties

		#region Public Properties

		#region Settings

		/// <summary>
        /// Returns or sets a <see cref="Infragistics.Win.UltraWinTabs.TabSettings"/> object that contains settings related to the Ultratabs pop-up control.
        /// </summary>
        [LocalizedDescription("LD_TabInfo_P_Settings")]
        [LocalizedCategory("LC_Appearance")]
        public TabSettings Settings 
        { 
            get 
            {
                // A TabSettings object is created on first access and hooked for change
                // notifications. As a result, Settings never returns null from the getter,
                // although the setter accepts null.
                if ( this.settings == null )
                {
                    this.settings = new TabSettings();
                    this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.settings; 
            }

            set
            {
                if ( this.settings == value )
                    return;

                // The handler is removed from the old settings before the new settings are hooked,
                // so the old object stops notifying this instance.
                if ( this.settings != null )
                    this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.settings = value;

                if ( this.settings != null )
                    this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                this.NotifyPropChange( TabPropertyIds.Settings );
            }
        }

        /// <summary>
        /// Returns true if properties contain non-default settings.
        /// </summary>
        public bool ShouldSerializeSettings()
        {
            // Only a settings object that already exists can need serializing; reading the
            // Settings property would create one.
            if ( this.settings != null )
                return this.settings.ShouldSerialize();
            
            return false;
        }

        /// <summary>
        /// Resets the Settings object to its default state.
        /// </summary>
        public void ResetSettings()
        {
            if ( this.settings == null )
                return;

            this.settings.Reset();

            this.NotifyPropChange(TabPropertyIds.Settings);
        }
		#endregion //Settings

		#region Tabs

		/// <summary>
		/// Returns the collection of items for the associated object.		
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("LD_TabInfo_P_Tabs"),
		LocalizedCategory("LC_Collection")]
		public TabItemsCollection Tabs
		{
			get
			{
				// The collection is created on first access and hooked so that its changes reach
				// OnSubObjectPropChanged.
				if (this.tabs == null)
				{
					this.tabs = new TabItemsCollection(this);
					this.tabs.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.tabs;
			}

		}

		/// <summary>
		/// Returns true if the collection contains any items, false otherwise.
		/// </summary>
		public bool ShouldSerializeTabs()
		{
			if (this.tabs != null)
				return this.tabs.Count > 0;
			else
				return false;
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void ResetTabs()
		{
			if (this.tabs != null)
				this.tabs.Clear();
		}
		#endregion Tabs	
		#region AvailableSize
		/// <summary>
		/// Returns or sets the available size that the tab object has to use.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Size AvailableSize
		{
			get { return this._availableSize; }
			set
			{
				if ( this._availableSize == value )
					return;

				this._availableSize = value;
				// A change in the available size marks the layout dirty. Setting the same size
				// again does nothing.
				this.Dirty(true, false, true);
			}
		}

		#endregion//AvailableSize
		#region AssociatedControl

		/// <summary>
        /// Sets the control that will use this TabInfo object to determine its texts, etc
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Control AssociatedControl
        {
            get 
            {
                return this.control; 
            }

            set
            {
                if ( this.control == value )
                    return;

                this.control = value;

                // The metrics font depends on the associated control when no base font is set, so
                // a change of control invalidates it.
                this.DirtyFont();
            }
        }

		#endregion //AssociatedControl	
	
		#region BaseFont

		/// <summary>
        /// Returns or sets the base font used by the tabs.  This is generally the font used to display the captions of the tabs.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public System.Drawing.Font BaseFont 
        {
            get 
            {
                return this._baseFont;
            }

            set
            {
                if ( this._baseFont == value )
                    return;

                this._baseFont = value;

                this.DirtyFont();
            }
        }

		#endregion //BaseFont
		#endregion //Public Properties	
	
		#endregion //Properties

		#region Methods

		#region Public Methods
		#region GetFirstVisibleTab
		/// <summary>
		/// Gets the first visible <see cref="ITabItem" />.
		/// </summary>
		/// <param name="ensureTabIsEnabled";>TRUE to test for the first enabled item, FALSE to return the first enabled or disabled item</param>
		/// <returns>A <br>Tab Item</br> object.</returns>
		public ITabItem GetFirstVisibleTab(bool ensureTabIsEnabled)
		{
			// When ensureTabIsEnabled is true, disabled tabs are skipped. The first tab that is
			// both visible and, if required, enabled is returned; with no such tab, null is
			// returned.
			for ( int i = 0; i < this.Tabs.Count; i++ )
			{
				ITabItem tab = this.Tabs[i];

				if ( ensureTabIsEnabled && false == tab.Enabled )
					continue;
				
				if ( tab.Visible )
					return tab;
			}

			return null;
		}
		#endregion  // GetFirstVisibleTab
	
		#region GetLastVisibleTab
		/// <summary>
		/// Gets the last visible <see cref="ITabItem" />.
		/// </summary>
		/// <param name="ensureTabIsEnabled";>TRUE to test for the last enabled item, FALSE to return the last enabled or disabled item</param>
		/// <returns>A <br>tab</br> object.</returns>
		public ITabItem GetLastVisibleTab(bool ensureTabIsEnabled)
		{
			for ( int i = this.Tabs.Count - 1; i >= 0; i-- )
			{
				ITabItem tab = this.Tabs[i];

				if ( ensureTabIsEnabled && false == tab.Enabled )
					continue;
				
				if ( tab.Visible )
					return tab;
			}

			return null;
		}
		#endregion  // GetLastVisibleTab
	
		#region GetNextVisibleTab
		/// <summary>
		/// Gets the next visible <see cref="ITabItem" /> after the given tab item.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem" /> whose sibling item will be returned.</param>
		/// <param name="ensureTabIsEnabled";>TRUE to test for the next enabled item, FALSE to return the next enabled or disabled item</param>
		/// <returns>A <br>tab</br> object.</returns>
		public ITabItem GetNextVisibleTab(ITabItem tab, bool ensureTabIsEnabled)
		{
			if ( null == tab )
				return null;

			// A tab that is not in the collection gives an index of -1 and the method returns
			// null.
			int tabIndex = this.Tabs.IndexOf( tab );
			if ( tabIndex >= 0 )
			{
				// The search moves forward from the tab just after the given one and never wraps
				// around. Null is returned at the end of the list.
				for ( int i = tabIndex + 1; i < this.Tabs.Count; i++ )
				{
					ITabItem sib = this.Tabs[i];

					if ( ensureTabIsEnabled && false == sib.Enabled )
						continue;

					if ( sib.Visible )
						return sib;
				}
			}

			return null;
		}
		#endregion  // GetNextVisibleTab
	
		#region GetPreviousVisibleTab
		/// <summary>
		/// Gets the previous visible <see cref="ITabItem" /> before the given tab item.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem" /> whose previous sibling item will be returned.</param>
		/// <param name="ensureTabIsEnabled";>TRUE to test for the previous enabled item, FALSE to return the previous enabled or disabled item</param>
		/// <returns>A <br>tab</br> object.</returns>
		public ITabItem GetPreviousVisibleTab(ITabItem tab, bool ensureTabIsEnabled)
		{
			if ( null == tab )
				return null;

			int tabIndex = this.Tabs.IndexOf( tab );
			if ( tabIndex >= 0 )
			{
				// The search walks backwards from the tab just before the given one and never
				// wraps around. Null is returned at the start of the list.
				for ( int i = tabIndex - 1; i >= 0; i-- )
				{
					ITabItem sib = this.Tabs[i];

					if ( ensureTabIsEnabled && false == sib.Enabled )
						continue;

					if ( sib.Visible )
						return sib;
				}
			}

			return null;
		}
		#endregion // GetPreviousVisibleTab

		#region ResolveTabItemAreaAppearance
		/// <summary>
		/// Resolves the appearance for the tab item area.
		/// </summary>
		/// <param name="appearance">AppearanceData object to resolve into</param>
		/// <param name="requestedProps">The requested AppearanceData properties that need resolving</param>
		public virtual void ResolveTabItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( this.Settings.HasTabAreaAppearance )
				this.Settings.TabAreaAppearance.MergeData( ref appearance, ref requestedProps );
		}
		#endregion //ResolveTabItemAreaAppearance
	
		#region Reset
		/// <summary>
		/// Restores all property values to their defaults.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void Reset()
		{
			if ( this.settings != null )
				this.settings.Reset();

			if ( this.tabs != null )
				this.tabs.Clear();

			// The associated control, base font and size are reset through their setters, so each
			// reset raises the same dirtying that a normal change would.
			this.AssociatedControl = null;
			this.BaseFont = null;
			this.AvailableSize = Size.Empty;
		}
		#endregion  // Reset

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the object contains non-default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerialize()
		{
			if (this.ShouldSerializeSettings() ||
				this.ShouldSerializeTabs() ||
				this.ShouldSerializeTag())
				return true;
			else
				return false;
		}
		#endregion // ShouldSerialize

		#region SelectTab
		/// <summary>
		/// Selects a tab based on the offset from the currently selected tab.
		/// </summary>
		/// <param name="direction">The direction to travel to reach the tab to be selected.</param>
		public void SelectTab( SelectTabDirection direction )
		{
			ITabItem curSelectedTab = this.SelectedTabItem;

			// With nothing selected, every direction falls back to the first visible enabled tab.
			if ( curSelectedTab == null )
				direction = SelectTabDirection.FirstVisibleTab;

			switch ( direction )
			{
				case SelectTabDirection.FirstVisibleTab:
					this.SelectedTabItem = this.GetFirstVisibleTab( true );
					break;

				case SelectTabDirection.NextVisibleTab:
					// At the end of the list the next tab is null, so the selection is set to null
					// rather than wrapping.
					this.SelectedTabItem = this.GetNextVisibleTab( curSelectedTab, true );
					break;

				case SelectTabDirection.PreviousVisibleTab:
					this.SelectedTabItem = this.GetPreviousVisibleTab( curSelectedTab, true );
					break;

				case SelectTabDirection.LastVisibleTab:
					this.SelectedTabItem = this.GetLastVisibleTab( true );
					break;
			}
		}
		#endregion //SelectTab
		#region Sort
		/// <summary>
		/// Sorts all tabs using a specific comparer.
		/// </summary>
		/// <param name="comparer">The comparer to use to compare objects. A null value will cause all tabs to be unsorted.</param>
		public void Sort(IComparer comparer)
		{
            this.Tabs.Sort(comparer);
		}
		#endregion //Sort
		#endregion Public Methods

		#endregion // Methods

        #region Base class overrides

        #region OnSubObjectPropChanged
        /// <summary>
        /// Handles property change notifications from other components
        /// </summary>
        /// <param name="propChange">Information about the property change</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
			// A change in tab sizing can make some tabs fall out of view, so all items are checked
			// again before the layout is dirtied.
			if (propChange.FindPropId(TabPropertyIds.TabSizing) != null)
				this.VerifyAllItemsInView();

			this.Dirty(true, false, false);
            
            if ( this.tabs == propChange.Source )
            {
                // A direct change to the collection, one with no trigger, dirties the whole
                // layout. A change passed up from an item only dirties what line 732 covers.
                if ( propChange.Trigger == null )
                    this.Dirty( true, true, true );

                this.NotifyPropChange( TabPropertyIds.Tabs, propChange );      
            }
            else if ( this.settings == propChange.Source )
            {
                // A direct settings change with no trigger dirties the layout without the second
                // flag that collection changes set.
                if ( propChange.Trigger == null )
                    this.Dirty( true, false, true );

                this.NotifyPropChange( TabPropertyIds.Settings, propChange );      
            }

            base.OnSubObjectPropChanged (propChange);
        }
        #endregion OnSubObjectPropChanged
        #endregion Base class overrides

    }
	#endregion //TabInfo class

	#region TabItemButtonUIElement

	/// <summary>
	/// Button UIElement used for individual tab items.
	/// </summary>
	public class TabItemButtonUIElement : ImageAndTextButtonExUIElement
	{
		#region Member Variables

		private ITabItem  tabItem;
		private TabManager tabManager;
		private System.Windows.Forms.Timer timer;

		private TabCloseButtonUIElement closeBtnElement;
		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TabItemButtonUIElement"/> 
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent of the new instance.</param>
		/// <param name="tab">Associated <see cref="ITabItem"/></param>
		/// <param name="tabManager">Owner <see cref="TabManager"/></param>
		public TabItemButtonUIElement(UIElement parent, ITabItem tab, TabManager tabManager) : base(parent)
		{
			this.tabManager = tabManager;
			this.TabItem = tab;

			// The button is a two-state toggle, and its pressed state stands for the selected tab.
			this.ButtonType = UIElementButtonType.Toggle;
			this.ThreeState = false;
		}

		#endregion //Constructor

		#region Public Properties

		#region TabItem
		/// <summary>
		/// Linked <see cref="ITabItem"/> object.
		/// </summary>
		public ITabItem TabItem
		{
			get { return this.tabItem; }
			set
			{
				if ( this.tabItem == value )
					return;

				this.tabItem = value;
				
				this.PrimaryContext = value;

				// Child elements are not dirtied while the element is drawing, so changing the tab
				// item during a paint cannot invalidate the layout mid-draw.
				if ( false == this.IsDrawing )
					this.DirtyChildElements();
			}
		}
		#endregion //TabItem
		#region TabManager
		/// <summary>
		/// Associated <see cref="TabManager"/>.
		/// </summary>
		public TabManager TabManager { get { return this.tabManager; } }
		#endregion //TabManager

		#region ButtonStyle

		/// <summary>
		/// Returns the button style for the tab displayed by this element.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.tabManager.TabButtonStyleResolved;
			}
		}
		#endregion //ButtonStyle

		#region CancelCaptureOnEscape

		/// <summary>
		/// Returns a boolean indicating whether mouse capture for this element should be released when the Escape key is pressed.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				return false;
			}
		}

		#endregion //CancelCaptureOnEscape

		#region WantsMouseHoverNotification
		/// <summary>
		/// Determines whether the mouse hover notification that is used to determine whether the element is truncated, is supported.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				return true;
			}
		}
		#endregion //WantsMouseHoverNotification	
	    
		#region Enabled
		/// <summary>
		/// Gets/set whether the element is enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is a virtual property overriden from the base class to take into account the <see cref="ITabItem"/> Enabled property.</p>
		/// </remarks>
		public override bool Enabled
		{
			get 
			{
				// An element that is disabled by its base setting stays disabled. An enabled
				// element follows its tab item, and with no tab item it reports disabled.
				bool enabled = base.Enabled;

				if ( enabled )
				{
					ITabItem item = this.TabItem;

					if ( null != item )
						return item.Enabled;

					// if the item is null, we don't want this to be enabled.
					// For one thing, we don't want the tooltip displayed
					return false;
				}

				return enabled;
			}
			set { base.Enabled = value; }			
		}
		#endregion //Enabled	
	
		#region CanClickButton

		/// <summary>
		/// Gets a value indicating whether a button element can be clicked.
		/// </summary>
		protected internal override bool CanClickButton
		{
			get 
			{
				// A click is only allowed on a tab that is not already selected, so clicking the
				// selected tab does not toggle it off.
				if ( false == base.CanClickButton )
					return false;

				ITabItem tabItem = this.TabItem;
				if ( tabItem != null && tabItem != this.tabManager.SelectedTabItem )
					return true;

				return false;
			}
		}

		#endregion //CanClickButton

		#region BorderSides
		/// <summary>
		/// Returns the Border3DSides that indicates which sides the borders are drawn on.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return this.tabManager.TabBorderSides;
			}
		}
		#endregion //BorderSides

		#region DrawsFocusRect

		/// <summary>
		/// Determines whether the element should draw a focus rect when it has focus.
		/// </summary>
		/// <remarks>
		/// This boolean property checks the ShowFocus property of the tab provider and, if it is true, returns whether the tab is active; otherwise it returns false.
		/// </remarks>
		protected override bool DrawsFocusRect
		{
			get 
			{
				if ( this.tabManager.TabProvider.ShowFocus )
					return ( this.tabManager.GetTabItemState( this.tabItem ) & TabState.Active ) == TabState.Active;

				return false;
			}
		}
		#endregion //DrawsFocusRect	
    
		#region UIRole (Infragistics.Win.UltraWinTabs.TabItemButtonUIElement)

		/// <summary>
		/// Returns the role set on the UIElement.
		/// </summary>
		/// <remarks>
		/// <p class="body">The returned value indicates the behavior and appearance of the UIElement.</p>
		/// </remarks>
		public override UIRole UIRole
		{
			get { return this.TabManager.GetTabItemRole(this.tabItem); }
		}

		#endregion //UIRole (Infragistics.Win.UltraWinTabs.TabItemButtonUIElement)

		#endregion //Public Properties

		#region Private Properties

		private TabCloseButtonUIElement CloseBtnElement
		{
			get 
			{ 
				if ( this.closeBtnElement == null )
					this.closeBtnElement = new TabCloseButtonUIElement( this );

				return this.closeBtnElement;
			}
		}

		#endregion //Private Properties

		#region Base Class Overrides

		#region ChildElementRect
		/// <summary>
		/// Returns the <see cref="System.Drawing.Rectangle"/> that child elements will be positioned in.
		/// </summary>
		/// <value>By default, the ChildElementRect is the same rectangle of this UIElement minus its padding which is specified using the base <see cref="UIElement.Padding"/> property.</value>
		/// <remarks>
		/// By default, the child element rect is inset by the the padding amount specified in the <see cref="UIElement.Padding"/> property.
		/// </remarks>
		protected override System.Drawing.Rectangle ChildElementRect
		{
			get
			{
				// initialize the childRect to the rectangle used by the child element
				//
				Rectangle childRect = base.ChildElementRect;

				TabManager mgr = this.TabManager;

				// When a close button is shown, the text and image area shrinks by the button
				// size. The button is placed with a spacing of 2 inside the padded rectangle,
				// using the same call that PositionChildElements makes.
				if ( mgr != null && mgr.CanShowCloseButton( this.TabItem ) )
				{
					// remove margins
					//
					mgr.RemoveTabPadding( ref childRect );

					// get the close button rectangle, which reduces the child rect
					TabGroupUIElement.GetButtonRectangle( 
						mgr.ButtonSize,
						mgr.GetCloseButtonTabOrientation( this.TabItem ),
						ref childRect,
						mgr.ButtonAlignment,
						childRect,
						2,
						false );
				}

				return childRect;
			}
		}
		#endregion //ChildElementRect

		#region Infragistics.Win.UIElement Members

		#region DrawFocus

		/// <summary>
		/// Draws the focus indicator for the element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> structure that contains information to assist in drawing.</param>
		/// <seealso cref="UIElementDrawParams"/>
		/// <seealso cref="DrawFocusRectangle"/>
		// Inset the focus rectangle so it doesn't get clipped.
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			// The focus rectangle is drawn 2 pixels inside the button borders on every side. For
			// example, a 60x20 inner rectangle gives a 56x16 focus rectangle.
			Rectangle clipRect = this.RectInsideButtonBorders;
			clipRect.Inflate( new Size(-2, -2 ) );
		
			drawParams.DrawFocusRectangle( clipRect );		
		}
		#endregion  // DrawFocus	
	    
		#region GetBorderWidths
		/// <summary>
		/// Returns the border widths for the element.
		/// </summary>
		/// <param name="style">The <see cref="Infragistics.Win.UIElementBorderStyle"/> to use in determining the border widths.</param>
		/// <param name="sides">Array of four integers, one for each side of the button</param>
		/// <returns>The border widths for the element in a structure of type <see cref="Infragistics.Win.UIElementBorderWidths"/>.</returns>
		/// <remarks>
		/// <p class="body">This method is sensitive to the <see cref="Infragistics.Win.UIElementBorderStyle"/> enumeration that is passed in. If the enumeration indicates <b>Dashed</b>/<b>Dotted</b> borders, the element will check the value of the <see cref="Infragistics.Win.UIElement.Padding"/> to determine the base border widths.</p>
		/// <seealso cref="Infragistics.Win.UIElementBorderStyle"/>
		/// <seealso cref="Infragistics.Win.UIElementBorderWidths"/>
		/// </remarks>
		public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			// The manager's border widths apply only while the manager is alive; after it is
			// disposed, the base widths are used.
			if ( !this.tabManager.Disposed )
				return this.tabManager.TabBorderWidths;

			return base.GetBorderWidths(style, sides);
		}
		#endregion // GetBorderWidths
	
		#region InitAppearance

		/// <summary>
		/// Sets the appropriate options on the AppearanceData that is passed to it through the ref reference parameter.
		/// </summary>
		/// <param name="appearance">A <see cref="Infragistics.Win.AppearanceData"/> structure</param>
		/// <param name="requestedProps">A unique integer value which includes what values we are interested in getting from the appearance object</param>
		/// <remarks>
		/// <p class="body">In this method, the element first asks the tab item for its appearance based on its state, translates the alignments for vertical or rotated text and then forwards the call onto the base class.</p>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ITabItem tabItem = this.TabItem;

			if ( tabItem != null )
			{
				TabState state = this.tabManager.GetTabItemState( tabItem );

				// The appearance is resolved for the current hot or selected state before the
				// alignments are translated. The translation therefore works on the final
				// alignment values for that state.
				tabItem.ResolveAppearance( state, ref appearance, ref requestedProps );
	
				// This is to fix the issue where the text and images do not align appropriately
				// when using rotated or vertical text
				TabManager tm = this.TabManager;
				if (tm != null)
				{
					bool vertical      = tm.IsVerticalText;
					bool rotated	   = tm.IsRotatedText;
					HAlign textHAlign  = appearance.TextHAlign;
					VAlign textVAlign  = appearance.TextVAlign;
					HAlign imageHAlign = appearance.ImageHAlign;
					VAlign imageVAlign = appearance.ImageVAlign;

					// Text and image alignments are translated the same way so that they stay
					// consistent when the text is vertical or rotated. PositionChildElements
					// repeats this translation for the child element.
					TabManager.TranslateAlignment( ref textHAlign, ref textVAlign, vertical, rotated );
					TabManager.TranslateAlignment( ref imageHAlign, ref imageVAlign, vertical, rotated ); 

					appearance.TextHAlign   = textHAlign;
					appearance.TextVAlign   = textVAlign;
					appearance.ImageHAlign  = imageHAlign;
					appearance.ImageVAlign  = imageVAlign;
				}
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion //InitAppearance

		#region OnMouseEnter
		/// <summary>
		/// Processes a mouse enter transition for this element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The UIElement calls this method when the mouse pointer enters its area. This method first forwards the call onto base class, then starts a timer that will be used to autoselect the tab if TabInfo.AutoSelect is set to true and finally notifies the TabManager object that the mouse has entered.</p>
		/// </remarks>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			// The auto-select timer starts on every enter and is stopped on leave, on a
			// check-state change and on dispose. Each of these paths calls StopTimer first, so at
			// most one timer is ever running.
			this.StartTimer();

			if ( false == this.tabManager.Disposed )
			{
				// Notifications and redraws are skipped once the manager is disposed, although the
				// timer is still started and stopped.
				this.tabManager.MouseEnterTab( this.TabItem );

				if ( this.tabManager.TabProvider.HotTrack )
				{
					// A redraw is only requested when hot tracking is on, and never while the
					// element is painting.
					if ( false == this.IsDrawing )
						this.DirtyChildElements();
				}
			}
		}

		#endregion //OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Processes a mouse leave transition for this element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The UIElement calls this method when the mouse pointer leaves its area. This method first forwards the call onto base class, then stops the timer used to autoselect the tab if TabInfo.AutoSelect is set to true and finally notifies the TabManager object that the mouse has left.</p>
		/// </remarks>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.StopTimer();

			if ( false == this.tabManager.Disposed )
			{
				this.tabManager.MouseLeaveTab( this.TabItem );

				if ( this.tabManager.TabProvider.HotTrack )
				{
					if ( false == this.IsDrawing )
						this.DirtyChildElements();
				}
			}
		}

		#endregion //OnMouseLeave

		#region StartTimer

		/// <summary>
		/// Start the timer used for the 'AutoSelect' functionality.
		/// If the current tab item has already been selected, no timer is required.
		/// </summary>
		private void StartTimer()
		{
			// If we already have a timer running, stop it first.
			//
			this.StopTimer();

			// If we don't have a valid tab, exit early.
			//
			if ( this.TabItem == null || this.tabManager.Disposed )
				return;

			// If the control does not support AutoSelect, quit.
			//
			if ( false == this.tabManager.TabProvider.AutoSelect )
				return;

			// Auto-select is skipped while a tab drag is in progress, so hovering over a tab
			// during a drag never changes the selection.
			if ( this.tabManager.IsDragging )
				return;

			// Setup the timer.
			//
			this.timer = Utilities.CreateTimer();
			this.timer.Tick += new EventHandler(this.OnTimerTick);
			int interval = this.tabManager.TabProvider.AutoSelectDelay;
			// A delay of zero or less is raised to one millisecond, because a Windows Forms timer
			// rejects an interval below one. For example, an AutoSelectDelay of 0 becomes 1 and
			// -50 becomes 1.
			if ( interval < 1 ) 
				interval = 1;
			this.timer.Interval = interval;
			this.timer.Start();
		}

		#endregion //StartTimer

		#region OnTimerTick

		/// <summary>
		/// Called when the AutoSelect timer has expired.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void OnTimerTick(object sender, EventArgs e)
		{
			// Stop the timer since it only gets used once per mouse enter.
			// 
			this.StopTimer();

			// If the control has been disposed, we don't need to update
			//
			if (this.Control == null || this.Control.IsDisposed)
				return;

			// Without a tab manager, or while dragging, we don't need to update.
			if (this.tabManager == null || this.tabManager.IsDragging)
				return;

			// Select the tab.
			this.tabManager.AutoSelectTab(this.TabItem);
		}

		#endregion //OnTimerTick

		#region StopTimer

		/// <summary>
		/// StopTimer
		/// </summary>
		private void StopTimer()
		{
			if (this.timer == null)
				return;

			// Stop the timer.
			//
			this.timer.Stop();

			// Cleanup the timer.
			//
			this.timer.Tick -= new EventHandler(this.OnTimerTick);
	 
			this.timer.Dispose();
			this.timer = null;
		}

		#endregion //StopTimer

		#region OnDispose
		/// <summary>
		/// Disposes of this object.
		/// </summary>
		protected override void OnDispose()
		{
			// Stop the timer.
			this.StopTimer();

			// Release is forwarded to the base class once the timer is stopped, so the tick handler
			// is unhooked before the element goes away.
			base.OnDispose();
		}
		#endregion //OnDispose	    

		#region OnMouseHover
		/// <summary>
		/// Called when the mouse is hovering over the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method will notify the associated <see cref="TabManager"/> that the mouse is hovering over an item... this allows the TabManager to display the ToolTip (not for individual tabs but for the whole TabManager)</p>
		/// </remarks>
		protected internal override void OnMouseHover()
		{			
			ITabItem tabItem = this.TabItem;

			// don't bother raising the event if the mouse is not over a valid tab
			//
			if ( null != tabItem && false == this.tabManager.Disposed )
			{
				//  The truncated state of a tabs text is determined by checking the text
				//  lengths.  For a more complicated tab that can also contain a close
				//  button, the MouseHover identification of truncated text should 
				//  happen on the element that contains all three: text, image, and
				//  close button.
				//
				bool textTruncated = ( null == tabItem.Text || tabItem.Text.Length == this.ImageAndTextElement.TextElement.CharactersRendered );

				this.tabManager.MouseHoverTab( this, tabItem, textTruncated );
			}
		}
		#endregion //OnMouseHover	    
	    
		#region OnCheckStateChanged
		
		/// <summary>
		/// Called when the check state changes.
		/// </summary>	
		/// <remarks>
		/// <p class="body">This method will ensure that the timer used for the <b>AutoSelect</b> functionality has been stopped since the check state has changed. It will then verify that the element is enabled and go on to notify the TabManager object that the tab item has been clicked.</p>
		/// </remarks>
		protected override void OnCheckStateChange()
		{
			// Stopping the timer here keeps a pending auto-select from firing after the tab has
			// already changed through a click.
			this.StopTimer();

			// TabClick is only sent for an enabled element. Enabled also reports false when there
			// is no tab item.
			if ( this.Enabled )
				this.tabManager.TabClick( this.TabItem );

			base.OnCheckStateChange();
		}		
		#endregion //OnCheckStateChanged

		#region DrawBorders
		/// <summary>
		/// Draws the borders for the element.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if ( 
				this.tabManager.DrawTabBorders( this.TabItem, ref drawParams ) == false )
				base.DrawBorders( ref drawParams );
		}
		#endregion // DrawBorders
        
		#region OnDoubleClick
		/// <summary>
		/// Processes the DoubleClick action for the element.
		/// </summary>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			ITabItem tabItem = this.TabItem;

			if ( tabItem != null && false == this.tabManager.Disposed )
				this.tabManager.DoubleClickTab( this, tabItem );

			base.OnDoubleClick( adjustableArea );
		}
		#endregion // OnDoubleClick
	    
		#region OnMouseMove

		/// <summary>
		/// Handles the mouse move notification.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <remarks>
		/// This method handles a MouseMove notification for the element by first forwarding the call onto the base class and then notifying the <see cref="TabManager"/> if the element is attached to a tab item. The TabManager exposes this information through an event and through virtual override method calls.
		/// </remarks>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			ITabItem tabItem = this.TabItem;

			if ( tabItem != null && false == this.tabManager.Disposed )
				this.tabManager.MouseMoveTab( this, tabItem, e );
		}
		#endregion // OnMouseMove
        
		#region OnMouseUp

		/// <summary>
		/// Handles the mouse up notification.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <returns>True if the element handled the mouse up notification.</returns>
		/// <remarks>
		/// This method handles a MouseUp notification for the element by first forwarding the call onto the base class and then notifying the <see cref="TabManager"/> if the element is attached to a tab item. The TabManager exposes this information through an event and through virtual override method calls.
		/// </remarks>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			bool handled = base.OnMouseUp( e );

			ITabItem tabItem = this.TabItem;

			if ( tabItem != null && false == this.tabManager.Disposed )
			{
				// A true result from the manager marks the mouse up as handled, even when the base
				// handling did not.
				if( this.tabManager.MouseUpTab( this, tabItem, e ) )
					return true;
			}

			return handled;
		}
		#endregion // OnMouseUp	    

		#region OnClick
	    
		/// <summary>
		/// Processes the Click action for the element
		/// </summary>
		/// <remarks>
		/// <p class="body">This method first forwards the call onto the base class and then calls the <see cref="TabManager"/> object's ClickTab method</p>
		/// </remarks>
		protected internal override void OnClick() 
		{
			base.OnClick();

			ITabItem tabItem = this.TabItem;

			if ( tabItem != null && false == this.tabManager.Disposed )
				this.tabManager.ClickTab( this, tabItem );
		}
		#endregion //OnClick

		#region OnMouseDown
		/// <summary>
		/// Handles the mouse down notification.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <returns>True if the element handled the mouse down notification or if the adjustableArea element should be prevented from receiving the message.</returns>
		/// <remarks>
		/// <p class="body">This method handles a MouseDown notification for the element by first notifying the TabManager if the element is attached to a valid tab item and then forwarding the call onto the base class. The TabManager exposes this information through an event and through virtual override method calls.</p>
		/// </remarks>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			ITabItem tabItem = this.TabItem;

			// The manager gets first refusal on a mouse down. If it handles the press, the base
			// button never sees it, so the toggle state does not change.
			if ( tabItem != null && false == this.tabManager.Disposed )
				if( this.tabManager.MouseDownTab( this, tabItem, e ) )
					return true;
			
			// AfterMouseDownTab is only asked about visible tabs, and only when the manager did
			// not already handle the press.
			if ( tabItem != null && tabItem.Visible && this.tabManager.AfterMouseDownTab( this, tabItem, e ) ) 
				return true;

			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
		}
		#endregion  // OnMouseDown

		#region PositionChildElements
		/// <summary>
		/// Adjusts the position and size of child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			TabManager tm = this.TabManager;
			ITabItem tabItem = this.TabItem;

			if ( tabItem != null && tm != null )
			{
				ImageAndTextUIElementEx imageAndText = this.ImageAndTextElement;

				if (imageAndText != null)
				{
					bool											   vertical = tm.IsVerticalText;
					bool											    rotated = tm.IsRotatedText;
					bool									    compressedTabs = tm.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowCompressed;
					TabState												state = tm.GetTabItemState( tabItem );
					bool												   selected = (state & TabState.Selected) != 0;
					AppearanceData											   appearance = new AppearanceData();
					AppearancePropFlags									requestedProps = AppearancePropFlags.AllRender;
					tabItem.ResolveAppearance( state, ref appearance, ref requestedProps );

					HAlign textHAlign  = appearance.TextHAlign;
					VAlign textVAlign  = appearance.TextVAlign;
					HAlign imageHAlign = appearance.ImageHAlign;
					VAlign imageVAlign = appearance.ImageVAlign;

					TabManager.TranslateAlignment( ref textHAlign, ref textVAlign, vertical, rotated );
					TabManager.TranslateAlignment( ref imageHAlign, ref imageVAlign, vertical, rotated ); 
				
					ImageList imageList = tm.GetImageList( tabItem );

					imageAndText.Image = appearance.GetImage( imageList );
					imageAndText.ImageElement.ColorMaps = tm.GetImageColorMapTable( tabItem, appearance.Image );
					imageAndText.ScaledImageSize = tm.TabProvider.ImageSize;
					imageAndText.ScaleImage = tm.TabProvider.ScaleImages;
					imageAndText.UseTextPlacement = false;

					// In compressed layout only the selected tab shows its caption; every other
					// tab shows just its image.
					if ( compressedTabs && false == selected )
						imageAndText.Text = null;
					else
						imageAndText.Text = tabItem.Text;
					
					imageAndText.TextHAlign  = textHAlign;
					imageAndText.TextVAlign  = textVAlign;
					imageAndText.ImageHAlign = imageHAlign;
					imageAndText.ImageVAlign = imageVAlign;
					
					// Rendered characters are counted here so that OnMouseHover can compare the
					// count with the text length.
					imageAndText.TextElement.TrackCharactersRendered = true;
					imageAndText.TextElement.FocusableMouseButtons = MouseButtons.Left;
	
					imageAndText.RotateText = rotated;
					imageAndText.Vertical = vertical;
					imageAndText.HotkeyPrefix = tm.TabProvider.HotkeyPrefix;
					imageAndText.MultiLine = true;
				}
			}

			base.PositionChildElements();

			// The close button is positioned after the base layout and then added as an extra
			// child. As a result, the layout of the image and text is not affected by the button.
			if ( tabItem != null && tm != null && tm.ShowCloseButton( tabItem ) )
			{
				// The button rectangle is worked out from the base child rect with the tab padding
				// removed, not from the overridden ChildElementRect, which already has the close
				// button area taken out.
				Rectangle childRect = base.ChildElementRect;
				tm.RemoveTabPadding( ref childRect );

				Rectangle buttonRect = TabGroupUIElement.GetButtonRectangle(
					tm.ButtonSize, 
					tm.GetCloseButtonTabOrientation( tabItem ),
					ref childRect,
					tm.ButtonAlignment,
					childRect, 
					2,
					false );

				// Adjust the offset for the buttons in case they have 3d border.
				//
				Size offset = DrawCache.GetButtonImageOffset( this.ButtonState, this.ButtonStyle, this.ButtonType );
				buttonRect.Offset( offset.Width, offset.Height );

				this.CloseBtnElement.Rect = buttonRect;
				this.ChildElements.Add( this.CloseBtnElement );
			}
		}
		#endregion  // PositionChildElements
	    
		#region OnCaptureAborted
		/// <summary>
		/// Notification method used to notify an element when mouse capture has been aborted.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method checks to see if the element has a valid <see cref="TabManager"/> object reference and calls its <see cref="TabManager.ElementCaptureAborted"/> method if it does.</p>
		/// </remarks>
		protected internal override void OnCaptureAborted()
		{
			base.OnCaptureAborted();

			if ( null != this.tabManager )
				this.tabManager.ElementCaptureAborted( this );
		}
		#endregion //OnCaptureAborted	    

		#region OnButtonStateChanged
		/// <summary>
		/// Notification method used to notify an element when its state has changed.
		/// </summary>
		// Override this so we can dirty the entire strip if we are converting
		// from an unselected tab to a selected tab where our paint is dependent
		// on the same tab chunk and the element of the close button.
		protected override void OnButtonStateChange()
		{
			// A tab counts as pressed exactly when it is the manager's selected tab. When that
			// differs from the element's current pressed state, the whole parent strip is redrawn,
			// because neighbouring tabs and the close button share painted areas with this one.
			bool newStateButtonDown = this.TabManager != null && 
				this.TabManager.SelectedTabItem == this.tabItem;
			if (Parent != null && 
				newStateButtonDown != this.IsStateButtonDown)
				this.Parent.DirtyChildElements( true );

			base.OnButtonStateChange();
		}
		#endregion //OnButtonStateChanged
		#endregion Base Class Overrides

		#endregion //Infragistics.Win.UIElement Members
	}

	#endregion //TabItemButtonUIElement

	#region TabItemsCollection

	/// <summary>
    /// Collection class to hold ITabItem objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)),
    ListBindable(false)]
    public class TabItemsCollection : DisposableObjectCollectionBase, IList, ICollection
    {
        #region Private Members

        private TabInfo tabInfo;
        /// <summary>
        /// The default capacity of 5 applies when the single-argument constructor is used.
        /// </summary>
        private int     initialCapacity = 5;
        
        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tabInfo">The associated collection of <see cref="TabInfo"/> objects.</param>
        public TabItemsCollection(TabInfo tabInfo)
        {
            // A collection always belongs to a TabInfo, so null is rejected.
            if ( tabInfo == null )
                throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_158") );

            this.tabInfo = tabInfo;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tabInfo">The associated collection of <see cref="TabInfo"/> objects.</param>
        /// <param name="initialCapacity">The initial capacity of the collection.</param>
        public TabItemsCollection(TabInfo tabInfo, int initialCapacity) : this(tabInfo)
        {
            this.initialCapacity = initialCapacity;
        }
        #endregion //Constructor    
	
		#region IList Members

		int IList.Add(object value)
		{
			// A value that is not an ITabItem becomes null and is rejected with
			// ArgumentNullException.
			return this.Add(value as ITabItem);
		}

		void IList.Insert(int index, object value)
		{
			this.Insert(value as ITabItem, index );
		}

		void IList.Remove(object value)
		{
			this.Remove(value as ITabItem);
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return this.List[index]; }
			// This indexer replaces the item directly, without the null and duplicate checks that
			// Insert applies and without a change notification.
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Returns the <see cref="TabInfo" /> instance that this collection is associated with.
		/// </summary>
		[Browsable(false)]
		public TabInfo TabInfo
		{
			get { return this.tabInfo; }
		}

		bool IList.Contains(object value)
		{
			return base.Contains( value );
		}
		#endregion
	    
		#region Public Properties
		#region IsReadOnly
		/// <summary>
		/// Determines if the collection is read only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion //IsReadOnly	
	
		#region InitialCapacity
		/// <summary>
		/// Overrides the base InitialCapacity, to allow for 5 items by default.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}
		#endregion //InitialCapacity	
	
		#region this[ int index ]
		/// <summary>
		/// Returns a <see cref="Infragistics.Win.UltraWinTabs.ITabItem"/> object at the specified index within this collection.
		/// </summary>
		public ITabItem this[ int index ]
		{
			get { return this.GetItem ( index ) as ITabItem; }
		}
		#endregion //this[ int index ]	
	
		#region VisibleItemsCount
		/// <summary>
		/// Returns the number of visible items in the collection
		/// </summary>
		[Browsable(false)]
		public int VisibleItemsCount
		{
			get
			{
				int count = 0;

				// The visible tabs are counted on every call, so the cost grows with the number of
				// tabs.
				foreach(ITabItem item in this)
				{
					if (item.Visible == true)
						count++;
				}

				return count;
			}
		}
		#endregion //VisibleItemsCount
		#endregion //Public Properties
	
		#region Methods
		#region Public Methods
		#region Clear
		/// <summary>
        /// Removes all the items from the collection.
        /// </summary>
        public void Clear()
        {
            this.List.Clear();
            this.NotifyPropChange( TabPropertyIds.TabItem );
        }
		#endregion  // Clear

		#region IndexOf
		/// <summary>
        /// Returns the index of the specified item in the collection
        /// </summary>
        /// <param name="item">The item to find in the collection</param>
        /// <returns>The zero-based index of the item if it can be found, -1 otherwise</returns>
        public int IndexOf( ITabItem item )
        {
            return base.IndexOf (item);
        }
		#endregion //IndexOf	
	
		#region Contains
		/// <summary>
        /// Indicates whether the specified item is contained in the collection
        /// </summary>
        /// <param name="item">The item whose presence in the collection to test for</param>
        /// <returns>True if the item is found, false otherwise</returns>
        public bool Contains( ITabItem item ) 
        {
            return base.Contains ( item );
        }
		#endregion //Contains	
	
		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified array, starting at a particular array index.
		/// </summary>
		/// <param name="itemArray">The array to copy elements to</param>
		/// <param name="arrayIndex">The index within the array to which to start copying elements</param>
		/// <exception cref="ArgumentNullException">The array is a null reference.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The index is less than zero.</exception>
		/// <exception cref="ArgumentException">The array is multidimensional. -or-The number of elements in the collection exceeds the available space from the index to the end of the destination array.</exception>
		public void CopyTo( ITabItem[] itemArray, int arrayIndex )
		{
			base.CopyTo (itemArray, arrayIndex);
		}
		#endregion //CopyTo	
    
		#region Add
		/// <summary>
        /// Adds a new instance of ITabItem to the collection
        /// </summary>
        /// <param name="tab">Tab item to add to the collection</param>
        /// <returns>The index at which the item was added</returns>
        public int Add(ITabItem tab)
        {
            int index = this.InternalInsertTab( tab, this.Count );

            this.NotifyPropChange( TabPropertyIds.TabItem );

            return index;
        }
		#endregion  // Add

		#region AddRange
		/// <summary>
		/// Adds a range of ITabItem objects to the collection.
		/// </summary>
		/// <param name="tabs">The ITabItem objects to add.</param>
		public void AddRange(ITabItem[] tabs)
		{
			// The tabs are all inserted first and a single notification is raised afterwards. A
			// null entry throws part way through, and the tabs already inserted by then remain in
			// the collection.
			foreach ( ITabItem tab in tabs )
				this.InternalInsertTab( tab, this.Count );

			this.NotifyPropChange( TabPropertyIds.TabItem );
		}
		#endregion  // AddRange

		#region Remove
		/// <summary>
		/// Removes the specified object from the collection.
		/// </summary>
		/// <param name="tab">The tab to remove from the collection.</param>
		public void Remove( ITabItem tab )
		{
			this.List.Remove( tab );
			this.NotifyPropChange( TabPropertyIds.TabItem );
		}
		#endregion  // Remove

		#region RemoveAt
		/// <summary>
		/// Removes the tab at the specified index from the collection.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			// Removal goes through Remove so that the change notification is raised. An index out
			// of range fails in the indexer.
			this.Remove( this[ index ] );
		}
		#endregion  // RemoveAt

		#region Insert
		/// <summary>
		/// Inserts the given tab at the requested location
		/// </summary>
		/// <param name="tab">The tab to insert</param>
		/// <param name="index">The insertion location</param>
		public void Insert( ITabItem tab, int index )
		{
			this.InternalInsertTab( tab, index );
			this.NotifyPropChange( TabPropertyIds.TabItem );
        }
		#endregion  // Insert

		#region InternalInsertTab
		/// <summary>
		/// Inserts the tab at the given insertion point
		/// </summary>
		/// <param name="tab">The tab to insert</param>
		/// <param name="index">Insertion location.</param>
		private int InternalInsertTab( ITabItem tab, int index )
		{
			if ( null == tab )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_159"));

			// A tab that is already in the collection is not added twice; its existing index is
			// returned instead, and Add still raises a notification.
			if ( this.Contains(tab) )
				return this.IndexOf(tab);

			// An index past the end appends the tab and a negative index inserts it at the front.
			// For example, with 3 tabs, index 10 becomes 3 and index -2 becomes 0.
			if ( index > this.Count )
				index = this.Count;

			else if ( index < 0 )
				index = 0;


			this.List.Insert( index, tab );
			
			return index;
		}
		#endregion //InsertTab
		#endregion //Public Methods	

		#region Protected Methods

		#region OnSubObjectPropChanged
		/// <summary>
		/// Handles property change notifications from other components.
		/// </summary>
		/// <param name="propChange">Describes the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// From the child TabItem.
			if ( propChange.Source is ITabItem )
			{
				// A change from a child tab is passed up as a TabItem change, with the original
				// change attached as the trigger.
				this.NotifyPropChange( TabPropertyIds.TabItem, propChange );
			}

			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged	
    
		#endregion //Protected Methods

        #region Internal Methods

        #region Sort
        /// <summary>
        /// Sorts the TabItemsCollection
        /// </summary>
        /// <param name="sortComparer">Comparer to be used for the sorting</param>
        internal void Sort(System.Collections.IComparer sortComparer)
        {
            // A null comparer passes straight through to List.Sort.
            this.List.Sort(sortComparer);
        }
        #endregion Sort

        #endregion Internal Methods

        #endregion //Methods
    }

	#endregion //TabItemsCollection
}
