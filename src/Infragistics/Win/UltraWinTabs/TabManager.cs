using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.IGControls;


namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// This class is used internally by controls that support ITabItemCollection such as UltraTabControl and 
	/// UltraTabbedMdiManager. Provides navigation, drawing and interaction capabilities for all tab-related controls.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class can be thought of as the driving engine for tab-related controls -- the logic
	/// that realizes the appearance and behavior that we associate with tabs. All of the work of locating tab items
	/// on the correct area of the control, where to position and how to scroll tabs, etc. is performed by the tab
	/// manager.</para>
	/// <para class="body">There are two levels of control at which one can choose to operate with respect to tab
	/// items. The tab item collection itself provides management for all of the tabs net effect that a tab control
	/// represents. At a higher level is the tab manager. While member of all of the tab-related controls, it's 
	/// motion is to free the control from the responsibility of managing the visual logic. The create, drawing and
	/// update functions of most controls are delegated to the Tab Manager.</para>
	/// </remarks>
    [ComVisible(false)]
	public partial class TabManager : SubObjectBase, IToolTipItem
	{
        #region Private Members

        private ITabProvider    tabProvider;
        private ITabItem        selectedTabItem;
        private ITabItem        hotTrackTabItem;

		private ITabItem		firstDisplayedTabItem;
        private int             firstDisplayedTabItemIndex;

		private Font			metricsFont;

		private UIElement		tabGroupUIElement;
        private uint            tabAreaSizeVersion;

        private bool            inVerifyMetrics;

		private List<ITabItem>	firstVisibleTabsOnRowArray;
        private Image           cachedTabButtonImage;

        private System.IO.Stream cachedTabButtonImageStream;

		private bool			isDragPending;

		private TabDragManager	dragManager;
		
		private bool			skipCaptureNotification;
    
        private ScrollBarInfo	scrollBarInfo;
        private ResolveAppearanceCallback scrollTrackAppearanceCallback;
        private ResolveAppearanceCallback scrollThumbAppearanceCallback;
        private ResolveAppearanceCallback scrollBarAppearanceCallback;
        private bool inInitializeScrollBar;

		private bool			isStartingDrag;

		private IGContextMenu		tabListContextMenu;
		private EventHandler	tabListContextMenuClickEventHandler;
		private Hashtable		tabListMenuItemImages;

		private bool			cachedScrollButtonsRequired;

		// Cached metrics that are recalculated when the metrics are verified.
		//
		private Size	cachedTabAreaSize;
		private Size	cachedMaxAvailableSize;
		private int		cachedVisibleTabCount;
		private int		cachedTabRowHeight;
		private int		cachedTabRowsVisible;
		private int		cachedTabRowsTotal;
		private int		cachedTabsPerRow;
		private int		cachedTabCount;

		private bool	cachedIsFixedSize;
		private Size	cachedFixedSize;
		private Size	cachedScrollButtonAreaSize;
		private Size	cachedRequiredTabAreaSize;
		private Size	cachedAvailableTabAreaSize;
		private int		cachedCompressedImageExtent;
		private int		cachedCompressedSelectedExtent;
		private ITabItem cachedLastMetricsRowFirstTab;
		private ITabItem cachedLastMetricsRowLastTab;
		private int		cachedScrollTrackExtent;
		private UIElementBorderWidths cachedBorderWidths;
		private GdiDrawStringFlags cachedDrawStringFlags;
		private bool	cachedCanFitAllTabsInView;


        internal const int CloseButtonPadding = 2;

		private ITabItem	tabPendingMiddleClickClose;

		public const int TabWidthDefault = -1;
		public const int TabHeightDefault = -1;
		public const int		MaxTabWidthDefault		= 0;
		public const int		MinTabWidthDefault		= 0;
		public const int		ScrollTrackExtentDefault= 0;
		public const ScrollArrowStyle ScrollArrowStyleDefault = ScrollArrowStyle.VisualStudio;

		private const int MinTabExtent					= 6;

		private const int DefaultSingleRowScrollTrackExtent = 32;

        private const TabCloseButtonAlignment DefaultTabCloseButtonAlignment = TabCloseButtonAlignment.AfterContent;

        private const TabCloseButtonVisibility DefaultTabCloseButtonVisibility = TabCloseButtonVisibility.Always;

		private uint metricsVersion = 1;
		private bool tabListDirty = true;

        private Rectangle dragBounds = Rectangle.Empty;
        private Point dragTabOffset = Point.Empty;

        #endregion //Private Members
    
		#region Constructor
		/// <summary>
		/// TabManager constructor. Creates a TabManager instance.
		/// </summary>
		/// <param name="tabProvider">Which comes from the Tab Item Provider.</param>
		public TabManager( ITabProvider tabProvider )
		{
			// When no provider is passed in, the manager itself may be the provider.
			if ( tabProvider == null )
			{
				// Without a provider argument, the manager must itself implement ITabProvider.
				// Otherwise construction fails, so tabProvider is never null afterwards.
				this.tabProvider = this as ITabProvider;

				if ( this.tabProvider == null )
					throw new ArgumentNullException( "tabProvider" );
			}
			else
			{
				this.tabProvider = tabProvider;
			}
		}
		#endregion //Constructor	
    
		#region Delegates
        
		/// <summary>
		/// A method that will be called when the <see cref="SelectedTabItem"/> is about to change.
		/// </summary>
		/// <param name="sender">Initiator of the event.</param>
		/// <param name="e"><see cref="SelectedTabItemChangingEventArgs"/> for the event.</param>
		public delegate void SelectedTabItemChangingEventHandler( object sender, SelectedTabItemChangingEventArgs e );

		/// <summary>
		/// A method that will be called after the <see cref="SelectedTabItem"/> has changed.
		/// </summary>
		/// <param name="sender">Initiator of the event.</param>
		/// <param name="e"><see cref="SelectedTabItemChangedEventArgs"/> for the event.</param>
		public delegate void SelectedTabItemChangedEventHandler( object sender, SelectedTabItemChangedEventArgs e );

		/// <summary>
		/// A method that will be called before a tab is moved within the collection of visible tabs.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user uses the left mouse button to drag a tab from
		/// one position to another. It is also generated when programmatically <see cref="ITabItemCollection.Move"/>
		/// a tab.</para>
		/// </remarks>
		/// <param name="sender">Initiator of the event.</param>
		/// <param name="e"><see cref="TabItemMovingEventArgs"/> for the event.</param>
		public delegate void TabItemMovingEventHandler( object sender, TabItemMovingEventArgs e );

		/// <summary>
		/// A method that will be called after a tab has been moved within the collection of visible tabs.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user uses the left mouse button to drag a tab from
		/// one position to another. It is also generated when programmatically <see cref="ITabItemCollection.Move"/>
		/// a tab.</para>
		/// </remarks>
		/// <param name="sender">Initiator of the event.</param>
		/// <param name="e"><see cref="TabItemMovedEventArgs"/> for the event.</param>
		public delegate void TabItemMovedEventHandler( object sender, TabItemMovedEventArgs e );

		#endregion //Delegates
    
		#region Events
		/// <summary>
		/// Occurs when the <see cref="SelectedTabItem"/> is about to be changed.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The selected tab should not be changed from within the event handler
		/// unless it is cancelled.</para>
		/// </remarks>
		public event SelectedTabItemChangingEventHandler SelectedTabItemChanging;

		/// <summary>
		/// Occurs when the <see cref="SelectedTabItem"/> has been changed.
		/// </summary>
		public event SelectedTabItemChangedEventHandler SelectedTabItemChanged;

		/// <summary>
		/// Occurs before a tab is moved within the collection of visible tabs.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user uses the left mouse button to drag a tab from
		/// one position to another. It is also generated when programmatically <see cref="ITabItemCollection.Move"/>
		/// a tab.</para>
		/// </remarks>
		public event TabItemMovingEventHandler TabItemMoving;

		/// <summary>
		/// Occurs after a tab has been moved within the collection of visible tabs.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user uses the left mouse button to drag a tab from
		/// one position to another. It is also generated when programmatically <see cref="ITabItemCollection.Move"/>
		/// a tab.</para>
		/// </remarks>
		public event TabItemMovedEventHandler TabItemMoved;

		/// <summary>
		/// Occurs before the displayed set of tabs in a tab bar changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user clicks on one of the scroll buttons or if they
		/// set the <see cref="UltraTabPageControl"/>.<see cref="UltraTab.Control"/> to a control that does not currently
		/// have the input focus.</para>
		/// <para class="note"><b>Note:</b>Changing the <see cref="FirstDisplayedTabItem"/> will not generate any
		/// events.</para>
		/// </remarks>
		public event TabScrollingEventHandler TabScrolling;

		/// <summary>
		/// Occurs after the displayed set of tabs in a tab bar changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is generated when the user clicks on one of the scroll buttons.</para>
		/// <para class="note"><b>Note:</b>Changing the <see cref="FirstDisplayedTabItem"/> will not generate any
		/// events.</para>
		/// </remarks>
		public event TabScrolledEventHandler TabScrolled;

		#endregion //Events

		#region Dispose
        /// <summary>
        /// Performs the necessary actions when the object
        /// is being disposed. Derived classes will override
        /// this method and call base class implementation
        /// after performing derived class-specific tasks.
        /// </summary>
		protected override void OnDispose()
		{
			if (this.metricsFont != null)
			{
				this.metricsFont.Dispose();
				this.metricsFont = null;
			}

			// The image is disposed before its stream is closed. If the image was read from that
			// stream, GDI+ needs the stream open for as long as the image lives.
			if (this.cachedTabButtonImage != null)
			{
				this.cachedTabButtonImage.Dispose();
				this.cachedTabButtonImage = null;
			}

			if (this.cachedTabButtonImageStream != null)
			{
				this.cachedTabButtonImageStream.Close();
				this.cachedTabButtonImageStream = null;
			}

			if (this.dragManager != null)
			{
				this.dragManager.Dispose();
				this.dragManager = null;
			}

			// Menu items are disposed and the Popup handler detached before the menu itself is
			// disposed.
			if (this.tabListContextMenu != null)
			{
				this.DisposeTabListMenuItems(false);
				this.tabListContextMenu.Popup -= new EventHandler(this.OnTabListContextMenuPopup);
				this.tabListContextMenu.Dispose();
				this.tabListContextMenu = null;
			}
		}
		#endregion //Dispose
	
		#region Properties
        #region Private/Internal Properties

		#region FirstDisplayedTabItem		
		/// <summary>
		/// Gets/sets the <see cref="ITabItem"/> that is currently the first tab displayed in the tab area.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used when the tabs exceed the available area for displaying them. It
		/// determines which tab is the first one displayed. This is used in conjunction with the 
		/// <see cref="ScrollButtons"/>. For more information see the <i>Scroll Buttons</i> topic.</para>
		/// <para class="note"><b>Note:</b>If the <see cref="FirstDisplayedTabItem"/> is not visible, this property
		/// will be updated when the tab is once again made visible.</para>
		/// </remarks>
		public ITabItem FirstDisplayedTabItem
		{
			get 
			{
				// The first displayed tab is chosen lazily as the first visible tab. The cached
				// index is only updated when one is found. With no visible tabs the getter returns
				// null and leaves the old index as it was.
				if (this.firstDisplayedTabItem == null)
				{
					this.firstDisplayedTabItem = this.FirstVisibleTabItem;

					if (this.firstDisplayedTabItem != null)
						this.firstDisplayedTabItemIndex = this.firstDisplayedTabItem.Index;
				}
				else
					this.VerifyFirstDisplayedTabItem();				 

				return this.firstDisplayedTabItem; 
			}

			set 
			{
				// Assignments go through the same initialization path as scrolling, tagged as
				// ScrollType.Other.
				this.InitializeFirstDisplayedTabItem(value, ScrollType.Other, 0, false);
			}
		}
		#endregion //FirstDisplayedTabItem

		#region FirstSelectableTabItem
		/// <summary>
		/// Property: returns the first visible and enabled item in the tab list.
		/// </summary>
		public ITabItem FirstSelectableTabItem
		{
			get
			{
				// A visible, enabled tab is preferred. Failing that, the first visible but
				// disabled tab is returned, and null only when no tab is visible. Every entry in
				// Tabs must be an ITabItem for the Visible check to work.
				ITabItem result = null;

				int count = this.tabProvider.Tabs.Count;

				IList tabs = this.tabProvider.Tabs;

				for ( int i = 0; i < count; i++ )
				{
					ITabItem tm = tabs[i] as ITabItem;
					
					if ( tm.Visible )
					{
						if ( tm.Enabled )
							return tm;
						else if ( result == null )
							result = tm;
					}
				}
				return result;
			}

		}
		#endregion //FirstSelectableTabItem

		#region FirstVisibleTabItem
		/// <summary>
		/// Property: returns the first visible tab in the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">If no tabs are visible this property will return <b>null</b>.</para>
		/// </remarks>
		public ITabItem FirstVisibleTabItem
		{
			get
			{
				int count = this.tabProvider.Tabs.Count;

				IList tabs = this.tabProvider.Tabs;

				for ( int i = 0; i < count; i++ )
				{
					ITabItem tm = tabs[i] as ITabItem;

					if ( tm.Visible )
						return tm;
				}
				return null;
			}
		}
		#endregion //FirstVisibleTabItem
		
		#region HotTrackTabItem
		/// <summary>
		/// This is usually used for notifying that mouse is hovering over the tab.
		/// Returns the tab that is currently hot tracked by the tab manager.
		/// </summary>
		public ITabItem HotTrackTabItem
		{
			get { return this.hotTrackTabItem; }
		}	
		#endregion //HotTrackTabItem
        
		#region IsDragging
        /// <summary>
        /// Indicates whether a tab is currently being dragged.
        /// </summary>
        public bool IsDragging
        {
            get 
            { 
				return this.dragManager != null && this.dragManager.IsDragging;
            }
        }
        #endregion //IsDragging
        
		#region LastSelectableTabItem
		/// <summary>
		/// Property: returns the last visible and enabled item in the tab list.
		/// </summary>
		public ITabItem LastSelectableTabItem
		{
			get
			{
				// This mirrors FirstSelectableTabItem but scans from the end.
				ITabItem result = null;

				int count = this.tabProvider.Tabs.Count;

				IList tabs = this.tabProvider.Tabs;

				for ( int i = count - 1; i >= 0 ; i-- )
				{
					ITabItem tm = tabs[i] as ITabItem;
					
					if ( tm.Visible )
					{
						if ( tm.Enabled )
							return tm;
						else if ( result == null )
							result = tm;
					}
				}
				return result;
			}
		}
		#endregion //LastSelectableTabItem
		
		#region LastVisibleTabItem
		/// <summary>
		/// Property: returns the last visible tab in the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">If no tabs are visible this property will return <b>null</b>.</para>
		/// </remarks>
		public ITabItem LastVisibleTabItem
		{
			get
			{
				int count = this.tabProvider.Tabs.Count;

				IList tabs = this.tabProvider.Tabs;

				for ( int i = count - 1; i >= 0; i-- )
				{
					ITabItem tm = tabs[i] as ITabItem;
					
					if ( tm.Visible )
						return tm;
				}
				return null;
			}
		}
		#endregion //LastVisibleTabItem
		
		#region MultiRowSelectionStyleResolved
		/// <summary>
		/// Determines how the tabs will re-position themselves when a tab from a lower row becomes selected.
		/// </summary>
		public MultiRowSelectionStyle MultiRowSelectionStyleResolved
		{
			get
			{
				MultiRowSelectionStyle style = this.tabProvider.MultiRowSelectionStyle;

				if ( style == MultiRowSelectionStyle.Default )
				{
					// Only PropertyPage swaps rows on selection. Every other style highlights the
					// tab in place.
					if ( this.StyleResolved == TabStyle.PropertyPage )
						style = MultiRowSelectionStyle.SwapRow;
					else
						style = MultiRowSelectionStyle.HighlightTab;

				}

				return style;
			}
		}
		#endregion //MultiRowSelectionStyleResolved
        
		#region ScrollArrowStyleResolved
		/// <summary>
		/// Returns the 3d styling for the scroll arrows.
		/// </summary>
		public ScrollArrowStyle ScrollArrowStyleResolved
		{
			get
			{
				ScrollArrowStyle scrollArrowStyle = this.TabProvider.ScrollArrowStyle;
				if (scrollArrowStyle != ScrollArrowStyle.Default)
					return scrollArrowStyle;

				if (this.StyleResolved == TabStyle.VisualStudio)
					return ScrollArrowStyle.VisualStudio;

				return ScrollArrowStyle.Standard;
			}
		}
		#endregion //ScrollArrowStyleResolved
        
		#region ScrollButtonAreaSize
        /// <summary>
        /// If the scroll buttons are being displayed, this indicates the area 
        /// reserved for the scroll buttons. Otherwise this value is <see cref="Size.Empty"/>.
        /// </summary>
		public virtual Size ScrollButtonAreaSize
		{
			get 
			{ 
				this.VerifyMetrics();
                
				// When scroll buttons are not required, the result is Empty even if a size is
				// still cached.
				if ( !this.cachedScrollButtonsRequired )
					return Size.Empty;
                
				return this.cachedScrollButtonAreaSize;
			}
		}
		#endregion //ScrollButtonAreaSize
		
		#region ScrollButtonTypesResolved
		/// <summary>
		/// Indicates which scroll buttons should be displayed within the tab area when scrolling is required.
		/// </summary>
		public ScrollButtonTypes ScrollButtonTypesResolved
		{
			get
			{
				ScrollButtonTypes buttonTypes = this.TabProvider.ScrollButtonTypes;

				if (buttonTypes != ScrollButtonTypes.Default)
					return buttonTypes;

				return ScrollButtonTypes.NextPrevious;
			}
		}
		#endregion //ScrollButtonTypesResolved

		#region ScrollButtonStyleResolved

		/// <summary>
		/// Returns the resolved button style for the scroll buttons in the tab area.
		/// </summary>
		public virtual UIElementButtonStyle ScrollButtonStyleResolved
		{
			get
			{
				UIElementButtonStyle style = this.tabProvider.ScrollButtonStyle;

				if ( style == UIElementButtonStyle.Default )
				{
					// When a thumb is shown, the scroll buttons use a soft button look. Otherwise
					// they are borderless popups.
					if ( (this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) != 0 )
						style = UIElementButtonStyle.ButtonSoft;
					else
						style = UIElementButtonStyle.PopupSoftBorderless;
				}

				return style;
			}
		}
		#endregion //ScrollButtonStyleResolved

		#region SelectedTabItem
		/// <summary>
		/// The currently selected tab item.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property gets and sets the currently selected tab item. This is the tab whose <see cref="ITabItem"/>
		/// control is being used to fill the client area.</para>
		/// <para class="note"><b>Note:</b> If the currently selected tab is no longer visible and another tab is selected, the previous
		/// tab is restored as the selected tab when it becomes visible again.</para>
		/// </remarks>
		public ITabItem SelectedTabItem
		{
			get
			{
				// if the selected tab is not visible or no longer in the tabs collection, clear it
				if (null != this.selectedTabItem)
				{
					int index = this.selectedTabItem.Index;
					if ( !this.selectedTabItem.Visible 
						|| index < 0 
						|| index >= this.TabProvider.Tabs.Count
						|| this.TabProvider.Tabs[ index ] != this.selectedTabItem )
						this.selectedTabItem = null;
				}

				// If the selected tab is null, resolve the selected tab again
				if (null == this.selectedTabItem)
					this.SelectedTabItem = this.DefaultSelectedTabItem;

				return this.selectedTabItem; 
			}

			set
			{
				if (value != this.selectedTabItem)
				{
					// Metrics are verified before anything else. This keeps the compressed extents
					// used a few lines below current for the layout the new selection lands in.
					this.VerifyMetrics();

					// fire the SelectedTabChanging event
					if (null != this.SelectedTabItemChanging)
					{
						SelectedTabItemChangingEventArgs args = new SelectedTabItemChangingEventArgs(value);
						SelectedTabItemChanging(this, args);
						if (args.Cancel)
							return;
					}

					ITabItem oldValue = this.selectedTabItem;

					this.selectedTabItem = value;

					// In the compressed single-row layout only the selected tab gets the wider
					// selected extent. The previous tab shrinks back to the image extent and the
					// new tab grows, so the total row width stays consistent.
					if ( this.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowCompressed )
					{
						this.ResetTabItemExtent( oldValue, this.cachedCompressedImageExtent );
						this.ResetTabItemExtent( value, this.cachedCompressedSelectedExtent );
					}

					// When the element is in the middle of drawing, its children are dirtied
					// without invalidating, so no repaint is requested while a paint is still
					// running.
					if (null != this.tabGroupUIElement)
						this.tabGroupUIElement.DirtyChildElements( !this.tabGroupUIElement.IsDrawing );                    

					// Calculate which row is really selected in mult-row tab style
					this.RepositionTabAfterSelection();
                
					// fire the SelectedTabChanged event
					if (null != this.SelectedTabItemChanged)
						this.SelectedTabItemChanged(this, new SelectedTabItemChangedEventArgs(value, oldValue));
				}
			}
		}
		#endregion // SelectedTabItem

		#region TabAreaSize
		/// <summary>
		/// Returns the size of the area being used to display visible tabs.
		/// </summary>
		public virtual Size TabAreaSize
		{
			get 
			{ 
				this.VerifyMetrics();                

				return this.cachedTabAreaSize;
			}
		}
		#endregion //TabAreaSize
		
		#region TabButtonStyleResolved
		/// <summary>
		/// Indicates whether buttons will be drawn in the default Windows style, 3Dvisual effects, or flat style.
		/// </summary>
		public virtual UIElementButtonStyle TabButtonStyleResolved
		{
			get 
			{ 
				UIElementButtonStyle buttonStyle = this.tabProvider.TabButtonStyle;

				if ( buttonStyle == UIElementButtonStyle.Default )
					buttonStyle = UIElementButtonStyle.Button3D;

				return buttonStyle;
			}
		}
		#endregion //TabButtonStyleResolved
        
		#region TabOrientationResolved
		/// <summary>
		/// Use this property to get the orientation of the tabs.
		/// </summary>
		public TabOrientation TabOrientationResolved
		{
			get
			{
				TabOrientation orientation = this.TabProvider.TabOrientation;

				// if the orientation is the default one set it to top left 
				// which actually represents 12 o'clock
				if (TabOrientation.Default == orientation)
					return TabOrientation.TopLeft;

				return orientation;
			}
		}
		#endregion //TabOrientationResolved
	
		#region TabPageBorderStyle
		/// <summary>
		/// Returns border style of the tab page
		/// </summary>
        public UIElementBorderStyle TabPageBorderStyle
        {
			get 
			{ 
				// Styles not listed below keep a Solid border.
				UIElementBorderStyle borderStyle = UIElementBorderStyle.Solid;

				TabStyle style = this.StyleResolved;

				switch ( style )
				{
					case TabStyle.Standard		:
					case TabStyle.PropertyPage	:
						borderStyle = UIElementBorderStyle.Raised;
						break;
					case TabStyle.Flat			:
						borderStyle = UIElementBorderStyle.RaisedSoft;
						break;
					case TabStyle.StateButtons	:
					case TabStyle.VisualStudio	:
						borderStyle = UIElementBorderStyle.None;
						break;
				}

				return borderStyle;
			}
		}
		#endregion //TabPageBorderStyle
	
		#region TextOrientationResolved
		/// <summary>
		/// Returns the resolved orientation to determine how to render the text of the tabs.
		/// </summary>
		public TextOrientation TextOrientationResolved
		{
			get
			{
				TextOrientation orientation = this.tabProvider.TextOrientation;

				switch ( orientation )
				{
					// For Default, tabs on the top or bottom get horizontal text. Tabs on the left
					// are turned 270 degrees and tabs on the right 90 degrees.
					case TextOrientation.Default:
					{
						switch (this.TabOrientationResolved)
						{
							case TabOrientation.TopLeft:
							case TabOrientation.TopRight:
								return TextOrientation.Horizontal;
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								return TextOrientation.Horizontal;
							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								return TextOrientation.HorizontalPlus270;
							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								return TextOrientation.HorizontalPlus90;
						}

						break;
					}
					case TextOrientation.Horizontal :
					case TextOrientation.HorizontalPlus90 :
					case TextOrientation.HorizontalPlus180:
					case TextOrientation.HorizontalPlus270:
					{
						// explicitly set orientations are used as they are
						return orientation;
					}
					// Each DefaultPlus value adds its angle to the Default result for the same
					// side, wrapping at 360. Worked example: a left side with DefaultPlus90 gives
					// 270 + 90 = 360, which is Horizontal. A right side with DefaultPlus180 gives
					// 90 + 180 = 270.
					case TextOrientation.DefaultPlus90:
					{
						switch (this.TabOrientationResolved)
						{
							case TabOrientation.TopLeft:
							case TabOrientation.TopRight:
								return TextOrientation.HorizontalPlus90;
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								return TextOrientation.HorizontalPlus90;
							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								return TextOrientation.Horizontal;
							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								return TextOrientation.HorizontalPlus180;
						}

						break;
					}
					case TextOrientation.DefaultPlus180:
					{
						switch (this.TabOrientationResolved)
						{
							case TabOrientation.TopLeft:
							case TabOrientation.TopRight:
								return TextOrientation.HorizontalPlus180;
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								return TextOrientation.HorizontalPlus180;
							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								return TextOrientation.HorizontalPlus90;
							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								return TextOrientation.HorizontalPlus270;
						}

						break;
					}
					case TextOrientation.DefaultPlus270:
					{
						switch (this.TabOrientationResolved)
						{
							case TabOrientation.TopLeft:
							case TabOrientation.TopRight:
								return TextOrientation.HorizontalPlus270;
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								return TextOrientation.HorizontalPlus270;
							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								return TextOrientation.HorizontalPlus180;
							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								return TextOrientation.Horizontal;
						}

						break;
					}
				}

				// A tab orientation none of the cases recognize ends up here with horizontal text.
				return TextOrientation.Horizontal;
			}
		}
		#endregion //TextOrientationResolved
	
		#region TabRowCount
		/// <summary>
		/// Specifies the number of required tab rows. This value may be used in conjuction with the <see cref="TabRowHeight"/> for calculating the exact amount
		/// or area needed to display the tabs.
		/// </summary>
		public int TabRowCount
		{
			get
			{
				this.VerifyMetrics();

				return this.cachedTabRowsTotal;
			}
		}
		#endregion //TabRowCount
		
		#region TabRowHeight
		/// <summary>
		/// Returns a value indicating the height of the tabs.
		/// </summary>
		public virtual int TabRowHeight
		{
			get 
			{
				this.VerifyMetrics();
                
				return this.cachedTabRowHeight;
			}
		}
		#endregion //TabRowHeight
		
		#region VisibleTabRowCount
		/// <summary>
		/// Property: returns how many tab rows are visible.
		/// </summary>
		public int VisibleTabRowCount
		{
			get
			{
				this.VerifyMetrics();

				return this.cachedTabRowsVisible;
			}
		}
		#endregion //VisibleTabRowCount

		#endregion // Private/Internal Properties

		#region Internal Properties
		#region CloseButtonLocationResolved
		internal TabCloseButtonLocation CloseButtonLocationResolved
		{
			get
			{
				TabCloseButtonLocation closeLocation = this.CloseButtonLocation;

				// A Default location resolves to None, while the base CloseButtonLocation itself
				// returns HeaderArea.
				if (closeLocation == TabCloseButtonLocation.Default)
					closeLocation = TabCloseButtonLocation.None;

				return closeLocation;
			}
		}
		#endregion //CloseButtonLocationResolved

		#region InterRowSpacingResolved

		internal int InterRowSpacingResolved
		{
			get
			{
				// Row spacing applies only to multi-row layouts. An explicit value is ignored in
				// single-row layouts.
				if (!this.IsMultiRowTabStyle)
					return 0;

				DefaultableInteger interRowSpacing = this.TabProvider.InterRowSpacing;

				if ( false == interRowSpacing.IsDefault )
					return interRowSpacing.Value;

				// Among the styles, only StateButtons has a non-zero default gap between rows.
				if (this.StyleResolved == TabStyle.StateButtons)
					return 6;
				else
					return 0;
			}
		}
		#endregion //InterRowSpacingResolved
        
		#region InterTabSpacingResolved

		/// <summary>
		/// Returns a value indicating the spacing between tab items.
		/// </summary>
		public int InterTabSpacingResolved
		{
			get 
			{
				DefaultableInteger interTabSpacing = this.TabProvider.InterTabSpacing;

				if ( interTabSpacing.IsDefault == false )
					return interTabSpacing.Value;

				TabStyle style = this.StyleResolved;

				switch ( style )
				{
					case TabStyle.StateButtons	:
						return 6;

					case TabStyle.Excel :
						return -1;

					case TabStyle.Wizard :
						return -8;

					case TabStyle.Office2003 :
						return -1;

					case TabStyle.PropertyPage2003	:
						// Access the field instead of the property because we know this will be resolved
						return -(int)(TabUtilities.CalculatePropertyPage2003TabWidth( this.cachedTabRowHeight ) * .85 );				        

					case TabStyle.VisualStudio2005 :
						return -1;

					case TabStyle.Office2007Ribbon :
						return 5;

					case TabStyle.Office2010Ribbon :
						return 2;
				}

				return 0;
			}
		}
		#endregion //InterTabSpacingResolved
        
		#region IsInitiatingDrag
		internal bool IsInitiatingDrag
		{
			get { return this.isStartingDrag; }
		}
		#endregion //IsInitiatingDrag

		#region MetricsFont
		internal Font MetricsFont
		{
			get
			{
				// The manager owns this font. It is created from the provider on demand and
				// disposed in OnDispose and DirtyFont.
				if ( this.metricsFont == null )
					this.metricsFont = this.tabProvider.CreateMetricsFont();

				return this.metricsFont;
			}
		}
		#endregion //MetricsFont

		#region ScrollBarInfo
		// The scroll bar info is also needed for positioning when scroll buttons
		// are displayed, so it is created regardless of whether the scrollbar is displayed.
		//
		internal ScrollBarInfo ScrollBarInfo
		{
			get 
			{ 
				// The scroll bar info is built once, on first access. Its callbacks, Scroll
				// handler and flags are all set before InitializeScrollBar runs, so that
				// initialization sees a fully configured object. If CreateScrollBarInfo returns
				// null, the next access tries again.
				if ( this.scrollBarInfo == null )
				{
					this.scrollBarInfo = this.CreateScrollBarInfo();

					if ( this.scrollBarInfo != null )
					{
						this.scrollBarInfo.ScrollBarLook.ScrollBarArrowStyle = ScrollBarArrowStyle.None;
						this.scrollBarInfo.ScrollBarLook.ThumbAppearanceCallback = this.ScrollThumbAppearanceCallback;
						this.scrollBarInfo.ScrollBarLook.TrackAppearanceCallback = this.ScrollTrackAppearanceCallback;
						this.scrollBarInfo.ScrollBarLook.AppearanceCallback = this.ScrollBarAppearanceCallback;
						this.scrollBarInfo.Scroll += new ScrollEventHandler( this.OnScrollBarScroll );

						// We should allow disabling on the scroll bar info because the tabs may not require it.
						//
						this.scrollBarInfo.AutoDisable = true;

						this.scrollBarInfo.ForceMouseOverBorders = true; 

						this.InitializeScrollBar();
					}
				}
			
				return scrollBarInfo;
			}
		}
		#endregion //ScrollBarInfo

		#region ScrollButtonCount
		/// <summary>
		/// It represents the total number of buttons (prev, next) that are displayed when scrolling tabs.
		/// It waa created for the ScrollButtonAreaSize.
		/// </summary>
		internal int ScrollButtonCount
		{
			get
			{
				this.VerifyMetrics();
                
				if ( !this.cachedScrollButtonsRequired )
					return 0;

				ScrollButtonTypes sbt = this.ScrollButtonTypesResolved;

				int numberOfButtons = 0;
				// Each check requires every bit of the pair to be set, and each full pair adds two
				// buttons. Worked example: FirstLast together with NextPrevious gives 4.
				if ( (sbt & ScrollButtonTypes.FirstLast) == ScrollButtonTypes.FirstLast )
					numberOfButtons += 2;
				if ( (sbt & ScrollButtonTypes.NextPrevious) == ScrollButtonTypes.NextPrevious )
					numberOfButtons += 2;
				if ( (sbt & ScrollButtonTypes.NextPagePreviousPage) == ScrollButtonTypes.NextPagePreviousPage )
					numberOfButtons += 2;

				return numberOfButtons; 

			}
		}
		#endregion //ScrollButtonCount
		
		#region ScrollThumbButtonStyle
		internal UIElementButtonStyle ScrollThumbButtonStyle
		{
			get { return this.ScrollButtonStyleResolved; }
		}
		#endregion //ScrollThumbButtonStyle
            
		#region StyleResolved
		/// <summary>
		/// This method determines what style the default tabs will have.
		/// </summary>
        internal protected TabStyle StyleResolved
		{
			get
			{
				TabStyle style = this.tabProvider.Style;

				// An unset style resolves to PropertyPage, which also makes SwapRow the default
				// multi-row selection style.
				if ( style == TabStyle.Default )
					style = TabStyle.PropertyPage;

				// We need to handle the high contrast case and not draw special
				// control region for the ribbon styles.
				//
				if (style == TabStyle.Office2007Ribbon || style == TabStyle.Office2010Ribbon)
				{
					if (Utilities.IsHighContrast)
						return TabStyle.Flat;
				}

				return style;
			}
		}
		#endregion //StyleResolved

		#region TabGroupElement
		internal UIElement TabGroupElement { get { return this.tabGroupUIElement; } }
		#endregion //TabGroupElement

		#region TabListContextMenu
		private IGContextMenu TabListContextMenu
		{
			get
			{
				if (null == this.tabListContextMenu)
				{
					// The Popup handler is attached only when the menu is created, which matches
					// the single detach in OnDispose.
					this.tabListContextMenu = new IGContextMenu();
					this.tabListContextMenu.Popup += new EventHandler(this.OnTabListContextMenuPopup);
				}

                // Touch metrics and style are applied again on every access, so changes made since
                // the menu was created take effect.
                this.tabListContextMenu.TouchMetricsEnabled = this.TouchMetricsEnabled;
                this.tabListContextMenu.Style = this.TabListContextMenuStyle;

				return this.tabListContextMenu;
			}
		}
		#endregion //TabListContextMenu
        
        internal bool UsesTabHighlightElement
        {
            get { return this.StyleResolved == TabStyle.Office2007Ribbon; }
        }
		#endregion // Internal Properties

		#region Protected Properties

        #region AdjustSelectedTabItemZOrder
        /// <summary>
        /// Returns indicator of whether the Selected TabItem should bring the Control/Element associated with the TabItem to the top of the z-order.
        /// </summary>
		protected internal virtual bool AdjustSelectedTabItemZOrder
        {
            get { return true; }
        }
        #endregion //AdjustSelectedTabItemZOrder

		#region AllowClose
		/// <summary>
		/// Deprecated. Use ShowCloseButton.
		/// </summary>
		[System.Obsolete("The AllowClose property has been deprecated. You should use or override the CanCloseTab method.", false)]
		protected internal bool AllowClose
		{
			get { return this.tabProvider.ShowCloseButton; }
		}

		#endregion //AllowClose

        #region CloseButtonLocation
        /// <summary>
        /// Controls where the close buttons will display.
        /// </summary>
		protected virtual TabCloseButtonLocation CloseButtonLocation
		{
			get { return TabCloseButtonLocation.HeaderArea; }
		}
		#endregion //CloseButtonLocation

		#region DefaultSelectedTabItem
		/// <summary>
		/// Retrieves the tab item that will be selected by default.
		/// </summary>
		/// <returns>Returns the tab item that the Tab Manager should select by default.</returns>
		protected virtual ITabItem	DefaultSelectedTabItem
		{
			get { return null; }
		}
		#endregion //DefaultSelectedTabItem
        
		#region DragManager
		/// <summary>
		/// Returns an instance of the drag manager.
		/// </summary>
		protected internal TabDragManager DragManager
		{
			get 
			{ 
				// A drag manager that has been disposed is replaced on the next access rather than
				// returned.
				if ( this.dragManager == null || this.dragManager.Disposed )
					this.dragManager = this.CreateDragManager();

				return dragManager;
			}
		}
		#endregion //DragManager

        #region ButtonAlignment
		/// <summary>
		/// Virtual property that determines the alignment of tab-related buttons 
		/// (such as the tab list button) relative to the area where the tabs are displayed.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> This property is virtual and may vary depending on the specific object that's using the TabManager.
		/// </para>
		/// </remarks>
		protected internal virtual VAlign ButtonAlignment { get { return VAlign.Default; } }

		#endregion //ButtonAlignment

		#region MaximumSizeToFitAdjustment
		/// <summary>
		/// This should be overriden by derived classes that need to adjust the client area to get the true area available for tab items. 
		/// This would usually be overridden by the tabManager derivatives to ensure that if a maximum area needs to fit the tabs, that the scroll buttons are taken into consideration, for example.
		/// </summary>
		protected virtual int MaximumSizeToFitAdjustment
		{
			get { return 0 ; }
		}
		#endregion MaximumSizeToFitAdjustment

		#region NewTabButtonLocation
		/// <summary>
		/// Controls where the new tab button is displayed.
		/// </summary>
		protected internal virtual NewTabButtonLocation NewTabButtonLocation { get { return Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None; } }

		internal NewTabButtonLocation NewTabButtonLocationResolved 
		{
			get 
			{
				// Both checks use cachedVisibleTabCount, so they reflect the last metrics pass.
				if ( 0 == this.cachedVisibleTabCount && false == this.ShowNewTabButtonWithoutTabs )
					return Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None;
				
				NewTabButtonLocation location = this.NewTabButtonLocation;

				if ( Infragistics.Win.UltraWinTabs.NewTabButtonLocation.AfterTabs == location && 0 == this.cachedVisibleTabCount )
				{
					if ( this.ShowNewTabButtonWithoutTabs )
					{
						// With no tabs, an AfterTabs button is placed by ButtonAlignment: Default
						// or Bottom go to Start, Top goes to End. Any other alignment hides the
						// button.
						VAlign align = this.ButtonAlignment;

						switch ( align )
						{
							case VAlign.Default:
							case VAlign.Bottom:
								return Infragistics.Win.UltraWinTabs.NewTabButtonLocation.Start;
							case VAlign.Top:
								return Infragistics.Win.UltraWinTabs.NewTabButtonLocation.End;
						}
					}

					return Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None;
				}

				return location;
			}
		}
		#endregion NewTabButtonLocation
        
		#region ScrollTrackExtentResolved
		protected internal int ScrollTrackExtentResolved
		{
			get 
			{ 
				this.VerifyMetrics();

				return this.cachedScrollTrackExtent;
			}
		}
		#endregion //ScrollTrackExtentResolved
		
		#region ShowNewTabButtonWithoutTabs
		/// <summary>
		/// Property: Indicates that we want to display the new tab button, even when there are no tabs visible.
		/// </summary>
		protected internal virtual bool ShowNewTabButtonWithoutTabs { get { return false; } }
		#endregion //ShowNewTabButtonWithoutTabs
		
		#region ShowPartialTabs
		/// <summary>
		/// Used internally. Indicates whether partial tabs are displayed in a single row tab-per-row tab area.
		/// </summary>
		protected internal virtual bool ShowPartialTabs { get { return true; } }
		#endregion //ShowPartialTabs
        
		#region ShowTabSeparators
        /// <summary>
        /// Returns a value indicating whether tab separators will be drawn between the tab items.
        /// </summary>
		protected internal virtual bool ShowTabSeparators
		{
            get 
			{ 
                // Check whether optional tab separators are displayed.
                if (this.TabProvider.ShowButtonSeparators == false)
					return false;

				// Check if the style of the tab control is a button style..
				if ( this.TabProvider.Style != TabStyle.StateButtons )
					return false;

				return true;
			}
		}
		#endregion //ShowTabSeparators

		#region ShowTabSeparatorsResolved
		/// <summary>
		/// Returns a Boolean indicating whether tabs should display separators. Calls the UI function 
		/// <see cref="UltraTabsCommonProps.ShowTabSeparators"/> to make the determination.
		/// </summary>
		/// <see cref="ShowTabSeparators"/>
		protected internal bool ShowTabSeparatorsResolved
		{
			get
			{
				// Separators are only drawn when there is a positive gap between tabs. Zero or
				// negative spacing, such as the Excel default of -1, never shows them. The
				// StateButtons default of 6 does.
				if ( this.InterTabSpacingResolved > 0 )
					return this.ShowTabSeparators;
				else
					return false;
			}
		}
		#endregion //ShowTabSeparatorsResolved
        
		#region ShowTabListButton
		/// <summary>
		/// Specifies whether or not to display the special drop-down button that allows the user to select a given tab by name.
		/// </summary>
		/// <remarks>
		/// <para class="body">Used internally. Indicates whether the default tab list button will be displayed. This button moves
		/// with the tab list when in multi row mode but stays at the end of the single tab row when in that tab layout 
		/// style. This is:
		/// <br></br>
		/// <b>NOTE: Currently single row fixed size tab layouts do not support the tab list button.</b></para>
		/// </remarks>
		protected internal virtual bool ShowTabListButton { get { return false; } }
		#endregion //ShowTabListButton

		#region TabBorderSides
		/// <summary>
		/// Returns the sizes of the tab borders.
		/// </summary>
		protected internal virtual Border3DSide TabBorderSides
		{
            get
            {
				Border3DSide retValue = Border3DSide.All;

				switch ( this.StyleResolved )
				{
					// Wizard tabs get no border at all and StateButtons get all four sides. Other
					// styles leave open the side facing the page, so top-oriented tabs have no
					// bottom border.
					case TabStyle.Wizard:
						retValue = 0;
						return retValue;
					case TabStyle.StateButtons:
						return retValue;
				}

				switch ( this.TabOrientationResolved )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
						retValue = Border3DSide.Left | Border3DSide.Top  | Border3DSide.Right ;
						break;
					case TabOrientation.BottomRight:
					case TabOrientation.BottomLeft:
						retValue = Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom ;
						break;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						retValue = Border3DSide.Left | Border3DSide.Top  | Border3DSide.Bottom ;
						break;
					case TabOrientation.RightTop: 
					case TabOrientation.RightBottom:
						retValue = Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom ;
						break;
				}

				return retValue;
            }
		}
		#endregion //TabBorderSides

		#region TabBorderWidths
		/// <summary>
		/// Returns a UIElementBorderWidths containing the border widths of the tab area.
		/// </summary>
		protected internal virtual UIElementBorderWidths TabBorderWidths
		{
			get
			{
				this.VerifyMetrics();
                
				return this.cachedBorderWidths; 
			}
		}
		#endregion //TabBorderWidths

		#region TabItemSeparatorColor

		/// <summary>
		/// Used internally. Returns the color used for the tab separators.
		/// </summary>
		protected virtual Color TabItemSeparatorColor
		{
			get
			{
				if ( this.TabProvider.Style == TabStyle.Office2010Ribbon )
					return Office2010ColorTable.Colors.TabItemSeparatorColor;

				return SystemColors.WindowFrame; 
			}
		}
		#endregion //TabItemSeparatorColor
		
		#region TabItemSeparatorColor2

		/// <summary>
		/// Used internally. Returns the color used for the tab separators.
		/// </summary>
		protected virtual Color TabItemSeparatorColor2
		{
			get
			{
				if ( this.TabProvider.Style == TabStyle.Office2010Ribbon )
					return Office2010ColorTable.Colors.TabItemSeparatorColor2;

				return SystemColors.WindowFrame; 
			}
		}
		#endregion //TabItemSeparatorColor2

		#region TabProvider
		protected internal ITabProvider TabProvider { get { return this.tabProvider; } }
		#endregion TabProvider
		
		#region TextRenderingMode
		/// <summary>
		/// Used internally. Indicates how text values will be rendered.
		/// </summary>
		protected virtual TextRenderingMode TextRenderingMode { get { return Infragistics.Win.TextRenderingMode.Default; } }
		#endregion //TextRenderingMode

		#region ToolTipProvider
		/// <summary>
		/// Returns an interface from which to query the tool tip information.
		/// </summary>
		protected internal virtual IToolTipItem ToolTipProvider
		{
			get { return this; }
		}
		#endregion //ToolTipProvider

		#region UsesTabGroups
		/// <summary>
		/// Returns whether the Tab Item Provider supports grouping.
		/// </summary>
		protected virtual bool UsesTabGroups { 
			get { return false; } 
		}
		#endregion //UsesTabGroups

		#endregion // Protected Properties
        #region Private Properties
		#region FirstVisibleTabsPerRow
		private List<ITabItem> FirstVisibleTabsOnRowArray
		{
			get
			{
				if ( null == this.firstVisibleTabsOnRowArray )
					this.firstVisibleTabsOnRowArray = new List<ITabItem>();

				return this.firstVisibleTabsOnRowArray;
			}
		}
		#endregion //FirstVisibleTabsPerRow

		#region InvertScrollBarValues
		// Indicates whether the scroll bar values need to be reversed for the
		// current tab orientation.
		bool InvertScrollBarValues
		{
			get
			{
				bool isMultiRow = this.IsMultiRowTabStyle;

				switch( this.TabOrientationResolved )
				{
					// The TopLeft case breaks out of the switch, so it falls to the final return
					// and inverts only in multi-row layouts.
					case TabOrientation.TopLeft:
						break;
					case TabOrientation.TopRight:
						return true;
					case TabOrientation.BottomLeft:
						return false;
					case TabOrientation.BottomRight:
						return !isMultiRow;
					case TabOrientation.LeftTop:
						return isMultiRow;
					case TabOrientation.LeftBottom:
						return true;
					case TabOrientation.RightTop:
						return false;
					case TabOrientation.RightBottom:
						return !isMultiRow;
				}

				return isMultiRow;
			}
		}
		#endregion //InvertScrollBarValues
        
		#region IsFixedSize
		/// <summary>
		/// This is an internal method for deciding which method to use to assign tabs to placement slots.
		/// </summary>
        internal bool IsFixedSize
        {
            get
            {
				TabLayoutStyle tabLayoutStyle = this.TabProvider.TabLayoutStyle;

				if ( tabLayoutStyle == TabLayoutStyle.SingleRowFixed || tabLayoutStyle == TabLayoutStyle.MultiRowFixed )
					return true;

				return false;
            }
        }
		#endregion //IsFixedSize
		
		#region IsMultiRowTabStyle
		/// <summary>
		/// Returns a value indicating whether the TabLayoutStyle is any of the multi row tab layout styles.
		/// </summary>
		internal bool IsMultiRowTabStyle
		{
			get
			{
				TabLayoutStyle tabLayoutStyle = this.tabProvider.TabLayoutStyle;
                switch (tabLayoutStyle)
                {
                    case TabLayoutStyle.MultiRowCompressed:
                    case TabLayoutStyle.MultiRowFixed:
                    case TabLayoutStyle.MultiRowStandard:
                    case TabLayoutStyle.MultiRowTabsPerRow:
                        return true;
                    default:
                        return false;
                }
			}
		}
		#endregion //IsMultiRowTabStyle

		#region AreScrollButtonsRequired
        
		private DefaultableBoolean AreScrollButtonsRequired
		{
			get
			{
				TabScrollButtons tabScrollButtons =  this.TabProvider.ScrollButtons;

				switch ( tabScrollButtons )
				{
					case TabScrollButtons.None:
						return DefaultableBoolean.False;

					case TabScrollButtons.Automatic:
						break;

					case TabScrollButtons.Always:
					// Any unrecognized TabScrollButtons value is treated the same as Always.
					default:
						return DefaultableBoolean.True;
				}
			
				// With Automatic, a resolved type set of no buttons means there is nothing to
				// show, so the answer is False.
				if ( this.ScrollButtonTypesResolved == 0 )
					return DefaultableBoolean.False;

				switch ( this.TabProvider.TabLayoutStyle )
				{
					case TabLayoutStyle.SingleRowTabsPerRow:
					{
						// This relies on cachedVisibleTabCount, so it is only meaningful after
						// metrics have been verified. Worked example: 5 visible tabs with
						// TabsPerRow of 4 needs scroll buttons.
						if ( this.cachedVisibleTabCount > this.tabProvider.TabsPerRow  )
							return DefaultableBoolean.True;

						return DefaultableBoolean.False;
					}

					case TabLayoutStyle.MultiRowTabsPerRow:
					{
						// The capacity is tabs per row times the visible rows. Worked example:
						// TabsPerRow 4 and MaxVisibleTabRows 2 hold 8 tabs, so a 9th visible tab
						// requires scroll buttons.
						if ( this.cachedVisibleTabCount > this.tabProvider.TabsPerRow * this.tabProvider.MaxVisibleTabRows )
							return DefaultableBoolean.True;

						return DefaultableBoolean.False;
					}
				}

				// Every other layout returns Default. The decision is then left to the caller
				// rather than being settled from the properties alone.
				return DefaultableBoolean.Default;
			}
		}
		#endregion //AreScrollButtonsRequired

		#region ScrollTrackAppearanceCallback
        /// <summary>
        /// The delegate used to retrieve an Appearance as needed for the scrolling track.
		/// </summary>
		private ResolveAppearanceCallback ScrollTrackAppearanceCallback
		{ 
			get
			{
                // The delegate is created once and reused each time the scroll bar look is set up.
                if ( null == this.scrollTrackAppearanceCallback )
                    this.scrollTrackAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollTrackAppearance );

                return this.scrollTrackAppearanceCallback;
			}
		}
		#endregion //ScrollTrackAppearanceCallback
		
		#region ScrollThumbAppearanceCallback
        /// <summary>
        /// The delegate used to retrieve an Appearance as needed for the scrolling thumb.
		/// </summary>
		private ResolveAppearanceCallback ScrollThumbAppearanceCallback
		{ 
			get
			{
                if ( null == this.scrollThumbAppearanceCallback )
                    this.scrollThumbAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollThumbAppearance );

                return this.scrollThumbAppearanceCallback;
			}
		}
		#endregion //ScrollThumbAppearanceCallback
        
		#region ScrollBarAppearanceCallback
        /// <summary>
        /// The delegate used to retrieve an Appearance for the scroll bar
		/// </summary>
		private ResolveAppearanceCallback ScrollBarAppearanceCallback
		{ 
			get
			{
                if ( null == this.scrollBarAppearanceCallback )
                    this.scrollBarAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollBarAppearance );

                return this.scrollBarAppearanceCallback;
			}
		}
		#endregion //ScrollBarAppearanceCallback
        
		#region TabListContextMenuClickEventHandler
		private EventHandler TabListContextMenuClickEventHandler
		{
			get
			{
				if (null == this.tabListContextMenuClickEventHandler)
					this.tabListContextMenuClickEventHandler = new EventHandler(this.OnTabListContextMenuClick);

				return this.tabListContextMenuClickEventHandler;
			}
		}
		#endregion //TabListContextMenuClickEventHandler
        
		#region TabListMenuItemImageTable
		private Hashtable TabListMenuItemImageTable
		{
			get
			{
				if (null == this.tabListMenuItemImages)
					this.tabListMenuItemImages = new Hashtable(10);

				return this.tabListMenuItemImages;
			}
		}
		#endregion //TabListMenuItemImageTable

		#endregion //Private Properties

        #endregion //Properties

        #region Methods
        #region Public Methods
		#region CancelDrag
		/// <summary>
		/// Cancels any active drag operation.
		/// </summary>
		public void CancelDrag()
		{
			// The pending flag is cleared first so that a mouse move arriving later cannot start a
			// drag.
			this.isDragPending = false;

			if ( this.IsDragging )
			{
				this.DragManager.CancelDrag();                
			}

			// Release the mouse capture held by the tab area.
			//
			if ( null != this.tabGroupUIElement && false == this.tabGroupUIElement.Disposed )
			{
				// Capture is released only when the tab area element holds it, so capture held by
				// other elements is left alone.
				if ( this.tabGroupUIElement.ControlElement.ElementWithMouseCapture == this.tabGroupUIElement )
					this.tabGroupUIElement.ControlElement.TerminateCapture();
			}

            if (null != this.tabGroupUIElement)
				this.tabGroupUIElement.DirtyChildElements( true );
		}
		#endregion //CancelDrag
        
		#region CreateTabAreaUIElement
		/// <summary>
		/// This creates a UIElement parent for tab rendering logic. This is used primarily by the Luxury controls that have much more logic behind what is a standard collection
		/// of UltraTabs.
		/// </summary>
		/// <param name="parentElement"></param>
		/// <returns></returns>
		public UIElement CreateTabAreaUIElement(UIElement parentElement)
		{
			this.tabGroupUIElement = this.CreateNewTabAreaElement( parentElement );

			return this.tabGroupUIElement;
		}
		#endregion CreateTabAreaUIElement

        #region Dirty
        /// <summary>
        /// Marks the cached metrics and/or the tab list as dirty and optionally invalidates the tab area.
        /// </summary>
        /// <param name="invalidate">Indicates whether the dirty metrics of the TabManager will cause any UIElements known by the TabManager to be dirty, causing them to redraw when necessary.</param>
        /// <param name="tabListChanged">Indicates whether the tab list has been changed, or the visibility of tabs has been changed.</param>
        /// <param name="dirtyAllMetrics">Indicates whether all cached metrics should be redetermined when next referenced.</param>
        public void Dirty(bool invalidate, bool tabListChanged, bool dirtyAllMetrics)
        {
            // Bumping the version makes every cached metric be worked out again the next time it
            // is referenced.
            if (dirtyAllMetrics)
                this.metricsVersion++;

            if (tabListChanged)
                this.tabListDirty = true;

            if (invalidate && null != this.tabGroupUIElement && !this.tabGroupUIElement.Disposed)
            {
                ControlUIElementBase controlElement = this.tabGroupUIElement.ControlElement;

                // When a control element exists, its whole element tree is dirtied and the method
                // returns. Only the tab area element is dirtied when there is none.
                if (controlElement != null)
                {
                    controlElement.DirtyChildElements(invalidate);
                    return;
                }

                this.tabGroupUIElement.DirtyChildElements(invalidate);
            }
        }
		#endregion Dirty
        
		#region DirtyFont
		/// <summary>
		/// Used internally. Set the text metrics to a dirty state so that text will be re-sized
		/// when it is next painted.
		/// </summary>
		public void DirtyFont()
		{
			// The font is disposed and cleared so that MetricsFont creates a new one from the
			// provider. All metrics are then dirtied because text sizes depend on it.
			if ( this.metricsFont != null )
			{
				this.metricsFont.Dispose();
				this.metricsFont = null;
			}
			
			this.Dirty( true, false, true );
		}
		#endregion DirtyFont

		#region DirtyTabItem
		/// <summary>
		/// Set the tab item to a dirty state so that values will be re-calculated when next referenced.
		/// </summary>
		/// <param name="tab">Tab Item to dirty</param>
		/// <param name="invalidate">Boolean indicating whether the UI element, if any, related to the tab item should be invalidated.</param>
		/// <param name="dirtyTextMetrics">Boolean indicating whether the cached value for the text extent should be cleared.</param>
		/// <param name="dirtyImageMetrics">Boolean indicating whether the cached value for the image extent should be cleared.</param>
		public void DirtyTabItem( ITabItem tab, bool invalidate, bool dirtyTextMetrics, bool dirtyImageMetrics )
		{
			// A null tab is rejected before anything else runs, so none of the metrics,
			// invalidation or first-displayed checks below see a null tab.
			if ( tab == null )
				throw new ArgumentNullException( "tab" );

			// Per-tab cached sizes are kept in the tab's Tag. A tab whose Tag is not a
			// TabItemMetrics has nothing cached here to clear, but the invalidate and
			// first-displayed steps below still run for it.
			TabItemMetrics metrics = tab.Tag as TabItemMetrics;

			if ( metrics != null )
			{
				if ( dirtyTextMetrics )
				{
					metrics.TextSize = Size.Empty;
					metrics.HasText = DefaultableBoolean.Default;
				}

				if ( dirtyImageMetrics )
				{
					metrics.ImageSize = Size.Empty;
					metrics.HasImage = DefaultableBoolean.Default;
				}

				// The display size depends on both the text and image sizes, so it is cleared
				// whenever either is. The tab list is also flagged so the row layout is worked out
				// again with the new size.
				if ( dirtyTextMetrics || dirtyImageMetrics )
				{
					metrics.DisplaySize = Size.Empty;
					this.tabListDirty = true;
				}
			}

			if ( invalidate )
			{
				UIElement element = this.GetUIElement( tab );

				if ( element != null )
				{
					// When a size changed, the neighbouring tabs may move, so the whole tab area
					// is dirtied. When only the appearance changed, repainting this one tab's
					// element is enough.
					if ( ( dirtyTextMetrics || dirtyImageMetrics ) && null != this.tabGroupUIElement )
						this.tabGroupUIElement.DirtyChildElements( true );
					else
						element.Invalidate();
				}
			}

			// If the first displayed tab has just been hidden, scrolling would otherwise start
			// from a tab that is not shown. It is re-verified so a visible tab takes its place.
			if ( tab == this.firstDisplayedTabItem && !tab.Visible )
				this.VerifyFirstDisplayedTabItem();
		}
		#endregion DirtyTabItem

		#endregion //Public Methods
        #endregion //Methods

	}
}
