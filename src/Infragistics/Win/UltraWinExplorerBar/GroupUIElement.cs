using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region GroupUIElement

	/// <summary>
	/// GroupUIElement class
	/// </summary>
	public class GroupUIElement : UIElement
	{
		/// <summary>
		/// Horizontal gap, in pixels, left beside a scroll button in the Office2000 toolbox view.
		/// </summary>
		internal static readonly int SCROLL_BUTTON_PADDING = 2;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="group">Associated group.</param>
		public GroupUIElement( UIElement parent, UltraExplorerBarGroup group ) : base( parent )
		{
			this.InitializeElement( group );
		}

		/// <summary>
		/// Overrides DrawTheme
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Returning false lets the default, non-themed drawing run. Returning true means this
			// element handled the drawing.
			if ( null == this.ExplorerBar )
				return false;

			if ( ! this.ExplorerBar.ThemesActive )
				return false;			

			if ( this.ExplorerBar.IsViewStyleExplorerBar )
			{
				// we want to draw around group header 
				Rectangle rcBorders = this.RectInsideBorders;

				Rectangle rcNonThemedHeader = rcBorders;
				Rectangle rcThemedHeader    = rcBorders;

				// The header height is always measured, but it is cut off the themed area only
				// when the header is visible. With a hidden header, the theme covers the whole
				// group.
				rcNonThemedHeader.Height = this.ExplorerBar.Metrics.Header.GetHeight( this.Group, rcNonThemedHeader.Width );

				if ( this.Group.SettingsResolved.HeaderVisible )
				{
					rcThemedHeader.Y += rcNonThemedHeader.Height;
					rcThemedHeader.Height -= rcNonThemedHeader.Height;
				
					// Fill the group header before the theme is drawn because some themes
					// are transparent and let the background show through.
					//
					using ( SolidBrush backBrush = new SolidBrush( Color.Transparent ) )
						drawParams.Graphics.FillRectangle( backBrush, rcNonThemedHeader );
				}

				// While this group is being expanded or collapsed by the animation,
				// the animation draws it instead.
				//
				if ( this.ExplorerBar.AnimationGroup == this.Group
					&& ! this.ExplorerBar.IsAnimationPending )
				{
					// While an explorer-bar expand or collapse animation owns this group,
					// returning true suppresses all other drawing. A merely pending animation does
					// not suppress it.
					if ( this.ExplorerBar.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarCollapse
						|| this.ExplorerBar.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarExpand )
						return true;
				}

				// need to render the background of the group
				Rectangle rcClipRect = Rectangle.Intersect( drawParams.InvalidRect, rcThemedHeader );
                // Nothing to paint inside the invalid area. Returning true still stops the default
                // drawing.
                if ( rcClipRect.IsEmpty )
                    return true;

                // The theme rectangle grows by one pixel on each side. The clip rectangle was
                // taken before this, so painting stays within the invalid area.
                rcThemedHeader.Inflate( 1, 1 );
                return XPThemes.Explorer.DrawBackground( ThemedExplorer.BackgroundType.NormalGroup, ref drawParams,
                    rcThemedHeader, rcClipRect );
			}

			return false;
		}

		/// <summary>
		/// Overridden. Suppresses drawing of the background color of the element.
		/// </summary>
		/// <param name="drawParams">Draw parameters.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}
	
		/// <summary>
		/// Prevent resolving of the appearance here
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">Properties requested to be resolved</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) {}

		/// <summary>
		/// Returns the host control.
		/// </summary>
		public UltraExplorerBar ExplorerBar 
		{ 
			get 
			{
				// Returns null for a detached group, even if the control element itself hosts an
				// explorer bar.
				if ( null == this.Group || null == this.Group.ExplorerBar )
				{
					return null;
				}

				return this.ControlElement.UltraControl as UltraExplorerBar;
			} 
		}
		
		/// <summary>
		/// Returns or sets the Group object associated with this UI Element object
		/// </summary>
		public UltraExplorerBarGroup Group 
		{ 
			get 
			{ 
				return this.PrimaryContext as UltraExplorerBarGroup; 
			}
		}

		/// <summary>
		/// Initialize the element.
		/// </summary>
		/// <param name="group">Associated group.</param>
		internal void InitializeElement( UltraExplorerBarGroup group )
		{
			this.PrimaryContext           = group;
		}

		/// <summary>
		/// Returns the header element from the old elements if present, otherwise creates a new one.
		/// </summary>
		/// <param name="oldElements">Old elements.</param>
		/// <returns>Recycled or newly created UltraExplorerBarGroupHeaderUIElement element.</returns>
		private UltraExplorerBarGroupHeaderUIElement GetHeaderUIElement( UIElementsCollection oldElements )
		{
			UltraExplorerBarGroupHeaderUIElement result 
				= UIElement.ExtractExistingElement( oldElements, typeof( UltraExplorerBarGroupHeaderUIElement ), true )
                    as UltraExplorerBarGroupHeaderUIElement;

			if ( null == result )
				result = new UltraExplorerBarGroupHeaderUIElement( this );

			// Set on every layout because a recycled header can carry the Enabled state of an
			// earlier pass.
			result.Enabled = this.Group.EnabledResolved;
			return result;
		}

		/// <summary>
		/// Returns the item area outer element from the old elements if present, otherwise creates a new one.
		/// </summary>
		/// <param name="oldElements">Old elements.</param>
		/// <returns>Recycled or newly created ItemAreaOuterUIElement element.</returns>
		private ItemAreaOuterUIElement GetItemAreaOuterUIElement( UIElementsCollection oldElements )
		{
			ItemAreaOuterUIElement result = UIElement.ExtractExistingElement( oldElements, typeof( ItemAreaOuterUIElement ), true ) 
                    as ItemAreaOuterUIElement;

			if ( null == result )
				result = new ItemAreaOuterUIElement( this );

			return result;
		}

		private ListbarScrollButtonUIElement GetScrollButtonUIElement( UIElementsCollection oldElements, bool up )
		{
			ListbarScrollButtonUIElement result = UIElement.ExtractExistingElement( oldElements, 
				typeof( ListbarScrollButtonUIElement ), true ) as ListbarScrollButtonUIElement;

			// A recycled button may have been the other direction last time, so its type is always
			// reassigned.
			ScrollButton scrollButtonType = up ? ScrollButton.Up : ScrollButton.Down;
			if ( null == result )
				result = new ListbarScrollButtonUIElement( this, scrollButtonType );
			else
				result.ScrollButtonType = scrollButtonType;

			result.VerifyEnabledState( );

			return result;
		}

		/// <summary>
		/// Positions child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The previous children serve as a pool for recycling. Only elements re-added below
			// survive this layout; anything not extracted is dropped.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			// Requires the group to be attached, because ExplorerBar is dereferenced without a
			// null check.
			if ( this.ExplorerBar.CurrentStyleSupportsExpandableGroups )
			{
				this.PositionChildElementsExplorerBar( oldElements );
			}
			else
			{
				this.PositionChildElementsListbar( oldElements );
			}
		}

		private void PositionChildElementsExplorerBar( UIElementsCollection oldElements )
		{
			Rectangle rect = this.RectInsideBorders;
			Rectangle rectHeader = new Rectangle( 0, 0, 0, 0 );
			Rectangle rectItemAreaOuter = new Rectangle( 0, 0, 0, 0 );

			UltraExplorerBar ebar = this.ExplorerBar;

			// Header

			if ( this.Group.HeaderHeight > 0 )
			{
				UltraExplorerBarGroupHeaderUIElement header = this.GetHeaderUIElement( oldElements );

				rectHeader = rect;
				rectHeader.Height = this.Group.HeaderHeight;

				// When the viewstyle is set to toolbox then we can't have padding around the
				// headers.
				//
				if ( null != ebar && ebar.IsVisualStudio2005ToolboxStyle )
					rectHeader.Inflate( -2, 0 );

				header.Rect = rectHeader;

				// Position the header
				this.ChildElements.Add( header );
			}

			// Item Area Outer

			ItemAreaOuterUIElement itemAreaOuter = (ItemAreaOuterUIElement) UIElement.ExtractExistingElement( oldElements, typeof(ItemAreaOuterUIElement), true );
			if ( null == itemAreaOuter )
				itemAreaOuter = new ItemAreaOuterUIElement( this );

			rectItemAreaOuter = rect;
			// Uses the header height only, so the toolbox side inset does not change the item
			// area.
			rectItemAreaOuter.Y = rect.Top + rectHeader.Height;
			rectItemAreaOuter.Height -= rectHeader.Height;

			itemAreaOuter.Rect = rectItemAreaOuter;
			this.ChildElements.Add( itemAreaOuter );
		}

		private void PositionChildElementsListbar( UIElementsCollection oldElements )
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;

			bool isNavigationPane = explorerBar != null && explorerBar.IsOutlookNavigationPaneStyle;
			
			bool isPartOfFlyout = isNavigationPane ? this.IsOnNavigationPaneFlyout : false;

			UltraExplorerBarGroup group = this.Group;

			bool isGroupSelected = group != null ? group.Selected : false;

			int scrollBarWidth = null != explorerBar 
				? explorerBar.GetScrollBarWidth( )
				: ScaledSystemInformation.GetVerticalScrollBarWidth( explorerBar );

			Rectangle rect = this.RectInsideBorders;
			int buttonPadding = 0;
			// In the Office2000 toolbox view, leave padding beside the scroll button.
			//
			if ( explorerBar.IsViewStyleOffice2000 && UltraExplorerBarStyle.Toolbox == explorerBar.Style )
				buttonPadding = GroupUIElement.SCROLL_BUTTON_PADDING;

			ItemAreaOuterUIElement itemAreaOuter = null;
			// A selected group with a hidden header gives its whole rectangle to the item area.
			// Container visibility is left alone while an animation is active or pending.
			if ( isGroupSelected && ! group.SettingsResolved.HeaderVisible )
			{
				// Draw the item area outer spanning the group when this is the selected group and the header is not visible
				itemAreaOuter = this.GetItemAreaOuterUIElement( oldElements );
				itemAreaOuter.Rect = rect;
				this.ChildElements.Add( itemAreaOuter );
				if ( group.IsControlContainer && ! explorerBar.IsAnimationActive && ! explorerBar.IsAnimationPending )
					group.SetContainerControlVisibleStatus( true );
			}
			else
			{
				Rectangle rectHeader = Rectangle.Empty;

				// A group on the navigation pane flyout gets no header, so rectHeader stays empty
				// and its item area starts at the top.
				if ( ! isPartOfFlyout )
				{
					rectHeader = rect;

					if ( isNavigationPane )
						rectHeader.Height = explorerBar.Metrics.Header.GetHeight( group, rect.Width, ! this.IsInNavigationGroupHeaderArea );
                    else
                        rectHeader.Height = explorerBar.Metrics.Header.GetHeight(group, rect.Width);

					// Scroll buttons in the group header.
					//
					ScrollButtonUIElement scrollButton = null;
					// The selected group's header gets the up button, and the next visible group's
					// header gets the down button. isGroupSelected doubles as the "up" flag.
					if ( explorerBar.IsToolboxStyle && ScrollbarStyle.Never != explorerBar.Scrollbars 
						&& ( isGroupSelected || group.VisibleIndex == explorerBar.SelectedGroup.VisibleIndex + 1 ) )
					{
						rectHeader.Width -= scrollBarWidth + buttonPadding;

						scrollButton = this.GetScrollButtonUIElement( oldElements, isGroupSelected );
						scrollButton.Rect = new Rectangle( rectHeader.Right + buttonPadding, rectHeader.Top, 
							scrollBarWidth, rectHeader.Height );
					}

					UltraExplorerBarGroupHeaderUIElement headerEl = this.GetHeaderUIElement( oldElements );

					headerEl.Rect = rectHeader;

					// Keep the hotTracking flag on the header element synched up with the settings
					//
					headerEl.HotTracking = group.SettingsResolved.HotTracking;

					this.ChildElements.Add( headerEl );

					if ( null != scrollButton )
						this.ChildElements.Add( scrollButton );
				}

				// Only the selected group lays out an item area. In the navigation pane this
				// excludes a selected group drawn in the group header area.
				if ( ( ! isNavigationPane && isGroupSelected )
					|| ( isNavigationPane && isGroupSelected && ! this.IsInNavigationGroupHeaderArea ) )
				{
					// Height taken up by the header above the item area.
					//
					int ourHeaderHeight = rectHeader.Height;

					// In toolbox style the last visible selected group also shows a scroll button
					// below its items, so leave room for it.
					if ( explorerBar.IsToolboxStyle && isGroupSelected && group.IsLastVisibleGroup )
						ourHeaderHeight *= 2;

					// The top uses the single header height, and only the height uses the doubled
					// value.
					Rectangle rectItemOuterArea = new Rectangle( rect.Left, rect.Top + rectHeader.Height, 
						rect.Width, rect.Height - ourHeaderHeight );

					// In the navigation pane, when it is in expanded state, draw item area outer element otherwise
					// draw NavigationPaneCollapsedGroupAreaUIElement element.
					//
					bool paneCollapsed = explorerBar.IsNavigationPaneCollapsed;
					// A collapsed navigation pane shows the collapsed-area element instead of the
					// items, except on the flyout.
					if ( ! paneCollapsed || isPartOfFlyout )
					{
						itemAreaOuter = this.GetItemAreaOuterUIElement( oldElements );
						itemAreaOuter.Rect = rectItemOuterArea;
						this.ChildElements.Add( itemAreaOuter );
					}
					else
					{
						NavigationPaneCollapsedGroupAreaUIElement collapsedGroupAreaUI = null;

						collapsedGroupAreaUI = UIElement.ExtractExistingElement( oldElements,
							typeof( NavigationPaneCollapsedGroupAreaUIElement ), true )
							as NavigationPaneCollapsedGroupAreaUIElement;
						if ( null == collapsedGroupAreaUI )
							collapsedGroupAreaUI = new NavigationPaneCollapsedGroupAreaUIElement(this );

						collapsedGroupAreaUI.Rect = rectItemOuterArea;

						this.ChildElements.Add( collapsedGroupAreaUI );
					}

					// Add another scroll button element below the items to serve as the scroll down
					// arrow.
					// ===========================================================================================
					if ( explorerBar.IsToolboxStyle && ScrollbarStyle.Never != explorerBar.Scrollbars
						&& isGroupSelected && group.IsLastVisibleGroup )
					{
						ScrollButtonUIElement scrollButton = this.GetScrollButtonUIElement( oldElements, false );
						// Placed one pixel below the item area, in the same column and at the same
						// height as the header button.
						scrollButton.Rect = new Rectangle( rectHeader.Right + buttonPadding, 
							itemAreaOuter.Rect.Bottom + 1, scrollBarWidth, rectHeader.Height );
						this.ChildElements.Add( scrollButton );
					}
					// ===========================================================================================

					// Show the control container unless the pane is collapsed.
					if ( group.IsControlContainer && ! explorerBar.IsAnimationActive && ! explorerBar.IsAnimationPending )
					{
						bool visible = true;
						// The container is hidden only when the pane is collapsed and this element
						// is not on the flyout.
						if ( paneCollapsed && ! isPartOfFlyout )
							visible = false;

						group.SetContainerControlVisibleStatus( visible );
					}
				}
				else
				{
					// If there is a control container, make it invisible.
					if ( group.IsControlContainer 
						&& ! ( isNavigationPane && isGroupSelected && this.IsInNavigationGroupHeaderArea ) )
						group.SetContainerControlVisibleStatus( false );
				}
			}
		}

		internal bool IsInNavigationGroupHeaderArea
		{
			get
			{
				NavigationAreaUIElement navAreaUIElem = 
					this.GetAncestor( typeof( NavigationAreaUIElement ) ) as NavigationAreaUIElement;

				// Only the Outlook navigation pane style counts. In any other style this is false,
				// even under a NavigationAreaUIElement.
				return this.ExplorerBar.IsOutlookNavigationPaneStyle ? null != navAreaUIElem : false;
			}
		}

		internal bool IsPointInDropArea( bool top, Point point )
		{
			Rectangle headerTopRect = this.Rect;
			// Splits the element into top and bottom halves by integer division. Example: at
			// height 25 each half is 12 rows, so the middle row belongs to neither.
			int height = headerTopRect.Height / 2;
			Rectangle rectPart;
			if ( top )
				rectPart = new Rectangle( headerTopRect.Left, headerTopRect.Top, headerTopRect.Width, height );
			else
				rectPart = new Rectangle( headerTopRect.Left, headerTopRect.Bottom - height, headerTopRect.Width, height );
			
			return rectPart.Contains( point );
		}

		private bool IsOnNavigationPaneFlyout
		{
			get
			{
				NavigationPaneFlyoutContainerControlUIElement flyoutCtrlUIElement = 
					this.GetAncestor( typeof( NavigationPaneFlyoutContainerControlUIElement ) ) 
					as NavigationPaneFlyoutContainerControlUIElement;

				return null != flyoutCtrlUIElement;
			}
		}

		#region UIAutomation

		/// <summary>
		/// Overridden. Creates and returns the accessible object for this element.
		/// </summary>
		/// <returns>An AccessibleObject for this element.</returns>
		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// Nothing is cached here. UIAutomationProvider calls this on every read and always
			// gets the group's stub provider.
			return this.Group.GetUiaProviderStub().Provider;
		}

		/// <summary>
		/// Overridden. Gets the accessible object for this element.
		/// </summary>
		public override IRawElementProviderFragment UIAutomationProvider
		{
			get { return this.CreateUIAutomationProvider(); }
		}

		/// <summary>
		/// Overridden. Indicates whether this is an accessible element or a structural/invisible element.
		/// </summary>
		public override bool IsUiaElement { get { return true; } }

		#endregion UIAutomation
	}

	#endregion // GroupUIElement
}
