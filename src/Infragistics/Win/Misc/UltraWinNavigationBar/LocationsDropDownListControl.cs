using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Shared.Serialization;
using DropDownFormBase = Infragistics.Win.DropDownManager.DropDownFormBase;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Main control for <see cref="UltraNavigationBar"/> locations drop-down list.
	/// </summary>
	[ ToolboxItem( false ), Browsable( false ) ]
	public class UltraLocationsDropDownListControl : UltraControlBase
	{
		#region Private Variables

		private UltraNavigationBar navigationBar; // The control owner.
		private UltraLocationsDropDownListControlUIElement mainElement; // The control's only UIElement.

		private UltraNavigationBarLocation parentLocation; // The location for which the control manages its children.
		private LocationsListScrollManager scrollManager; // Provides functionality for scrolling the list.

		private ShadowManager shadowManager;	// Draws shadows around the drop-down form.

		#endregion Private Variables

		#region Constructor

		internal UltraLocationsDropDownListControl( UltraNavigationBar navigationBar )
		{
			if ( navigationBar == null )
				throw new ArgumentNullException( "navigationBar" );

			this.navigationBar = navigationBar;
		}

		#endregion Constructor

		#region Base Overrides

		#region ControlUIElement

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( this.mainElement == null )
					this.mainElement = new UltraLocationsDropDownListControlUIElement( this, this.navigationBar );

				return this.mainElement;
			}
		}

		/// <summary>
		/// Gets a <see cref="UIElement"/> derived instance that was created for this instance of an Infragistics control.
		/// </summary>
		public UltraLocationsDropDownListControlUIElement UIElement
		{
			get
			{
				return ( this.mainElement != null ) ? this.mainElement : this.ControlUIElement as UltraLocationsDropDownListControlUIElement;
			}
		}

		#endregion ControlUIElement

		#region IsInputKey

        /// <summary>
		/// Returns whether the specified key is a regular input key or a special key that requires preprocessing. 
		/// Called during window message pre-processing to determine whether the given key should be 
		/// preprocessed or sent directly to the control. This method is overridden by a control and is triggered 
		/// by WM_GETDLGCODE messages..
		/// </summary>
		/// <param name="keyData">One of the Keys values.</param>
		/// <returns>true if the specified key is a regular input key; otherwise, false.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// Keys the owning bar's key action manager wants are claimed as input keys so they
			// reach OnKeyDown rather than being used for dialog navigation.
			bool handleKeyDown = this.NavigationBar.KeyActionManager.IsInputKey( keyData );

			if ( handleKeyDown )
				return true;

			return base.IsInputKey( keyData );
		}

		#endregion IsInputKey

		#region Keyboard & Mouse

		/// <summary>
		/// Keyboard events are forwarded to the owning bar without calling the base, so the bar
		/// alone decides what the keys do while the list is dropped down.
		/// </summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			this.navigationBar.InternalOnKeyDown( e );
		}

		protected override void OnKeyPress( KeyPressEventArgs e )
		{
			this.navigationBar.InternalOnKeyPress( e );
		}

		protected override void OnKeyUp( KeyEventArgs e )
		{
			this.navigationBar.InternalOnKeyUp( e );
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );

			// The wheel scrolls the list only while this control has focus.
			this.OnMouseWheelHelper( e, this.Focused );
		}

		#endregion Keyboard & Mouse

		#region ControlLayout (Shadows)

		internal void ShowShadows( )
		{
			// Shadows are drawn only when the control is hosted directly on a drop-down form;
			// otherwise the call does nothing.
			DropDownFormBase dropDownFormBase = this.Parent as DropDownFormBase;

			if ( dropDownFormBase == null )
				return;

			Rectangle baseRect = dropDownFormBase.Bounds;

            // A previous shadow is hidden and disposed first so repeated calls never leave two
            // shadow sets around the drop-down form.
            if ( this.shadowManager != null )
			{
				this.shadowManager.Hide( );
				this.shadowManager.Dispose( );
			}

            this.shadowManager = new ShadowManager( dropDownFormBase, baseRect, baseRect, true, true );

            this.shadowManager.Show( );
		}

		#endregion ControlLayout (Shadows)

		#region Dispose

		/// <summary>
		/// Releases the resources used by the <see cref="UltraControlBase"/>.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// Shadow and scroll managers are released after the base disposal; each field is
			// nulled so a second Dispose call does nothing.
			base.Dispose( disposing );

			if ( this.shadowManager != null )
			{
				this.shadowManager.Dispose( );
				this.shadowManager = null;
			}

			if ( this.scrollManager != null )
			{
				this.scrollManager.Dispose( );
				this.scrollManager = null;
			}
		}

		#endregion Dispose

		#endregion Base Overrides

		#region Methods

		#region Scroll

		internal bool BringIntoView( UltraNavigationBarLocation location )
		{
			UltraNavigationBarLocation parentLocation = this.ParentLocation;

			if ( parentLocation == null || location == null )
				return false;

			LocationsListScrollManager scrollManager = this.ScrollManager;

			// If the list doesn't need scrolling, there is nothing to do.
			if ( this.NeedsScrollbar == false )
				return true;

			int scrollPosition = scrollManager.ScrollPosition;

			int maxCount = parentLocation.MaximumDropDownItemsResolved;
			// Last index inside the viewport. With position 5 and 8 visible items this is 12.
			int maxPosition = scrollPosition + maxCount - 1;

			List<UltraNavigationBarLocation> visibleSiblings = parentLocation.Locations.VisibleMembers.VisibleMembersForDropDownList;

			// Is this item in the list?
			// If not, leave.
			int locationIndex = visibleSiblings.IndexOf( location );

			if ( locationIndex < 0 )
				return false;

			// Is this item already within the scroll viewport?
			// If yes, leave.
			if ( locationIndex >= scrollPosition && locationIndex <= maxPosition )
				return true;

			// Scroll to bring this item in the scroll position and return true.
			int newScrollPosition = scrollPosition;

			// If its above, scroll up.
			if ( locationIndex < scrollPosition )
				newScrollPosition = locationIndex;

			// If its below, scroll down.
			if ( locationIndex > maxPosition )
				newScrollPosition = locationIndex - maxCount + 1;

			// Call this instead of manipulating the scroll collections.
			scrollManager.Scroll( newScrollPosition );

			return true;
		}

		internal bool Scroll( ref UltraNavigationBarLocation activeLocation, ScrollEventType eventType )
		{
			UltraNavigationBarLocation parentLocation = this.ParentLocation;

			if ( parentLocation == null )
				return false;

			LocationsListScrollManager scrollManager = this.ScrollManager;

			int scrollPosition = scrollManager.ScrollPosition;

			int maxCount = parentLocation.MaximumDropDownItemsResolved;
			int maxPosition = scrollPosition + maxCount - 1;

			List<UltraNavigationBarLocation> visibleSiblings = parentLocation.Locations.VisibleMembers.VisibleMembersForDropDownList;
			// A null active location starts from index 0; an active location not in the list gives
			// -1, which the clamp turns into 0 and thus always counts as a change.
			int locationIndex = activeLocation == null ? 0 : visibleSiblings.IndexOf( activeLocation );

			int newIndex = locationIndex;
			int newScrollPosition = scrollPosition;

			switch ( eventType )
			{
				case ScrollEventType.LargeDecrement:
				case ScrollEventType.LargeIncrement:
					bool decrement = eventType == ScrollEventType.LargeDecrement;
					bool increment = !decrement;

					// Paging first jumps to the edge of the current viewport when the active item
					// sits on the opposite edge; only then does it move a whole page. For example
					// with 10 visible items at scroll position 20, an active index of 20 moves to
					// 29, while an active index of 25 moves to 35.
					if ( increment && locationIndex == scrollPosition )
						newIndex = scrollPosition + maxCount - 1;
					else if ( decrement && locationIndex == maxPosition )
						newIndex = scrollPosition;
					else
						newIndex = decrement ? locationIndex - maxCount : locationIndex + maxCount;
					break;
				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
					// A single step moves the active index by one item.
					newIndex = eventType == ScrollEventType.SmallDecrement ? locationIndex - 1 : locationIndex + 1;
					break;
				// Thumb events leave the active index unchanged here and so only report success.
				case ScrollEventType.ThumbPosition:
				case ScrollEventType.ThumbTrack:
					break;
				case ScrollEventType.First:
				case ScrollEventType.Last:
					bool scrollToStart = eventType == ScrollEventType.First;
					newIndex = scrollToStart ? 0 : visibleSiblings.Count - 1;
					break;
			}

			// Clamp into 0..Count-1 so a page step past either end lands on the first or last
			// item; with an empty list this yields 0, which the change check below then compares
			// against.
			newIndex = Math.Min( newIndex, visibleSiblings.Count - 1 );
			newIndex = Math.Max( newIndex, 0 );

			// Do not change the active location if it hasn't changed.
			if ( newIndex != locationIndex )
			{
				// The new active location is handed back through the ref parameter, so callers see
				// it even when bringing it into view fails.
				activeLocation = visibleSiblings[ newIndex ];
				return this.BringIntoView( activeLocation );	// Make sure the active location in within the scroll viewport.
			}

			return true;
		}

		#endregion Scroll

		#region OnMouseWheelHelper

		internal void OnMouseWheelHelper( MouseEventArgs e, bool focused )
		{
			HandledMouseEventArgs handledArgs = e as HandledMouseEventArgs;

			// A wheel message already marked handled by someone else is ignored, and a list that
			// fits without a scroll bar never scrolls.
			bool canScroll = ( handledArgs == null || handledArgs.Handled == false ) ? this.NeedsScrollbar : false;

			if ( canScroll & focused )
			{
				// One wheel notch is 120 units of Delta, so a Delta of 240 gives 2 notches; deltas
				// of less than 120 either way give 0 notches, which still count as a small step in
				// the direction of the sign of Delta.
				int notches = e.Delta / 120;
				// More than three notches in one message switches to a page step; exactly three or
				// fewer moves a single item per message regardless of the notch count.
				bool largeScroll = Math.Abs( notches ) > 3;

				ScrollEventType scrollEventType;

				// A positive delta (wheel rolled away from the user) scrolls toward the top of the
				// list, hence Decrement for a non-negative delta.
				if ( largeScroll == false )
					scrollEventType = e.Delta >= 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
				else
					scrollEventType = notches >= 0 ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement;

				this.ScrollManager.Scroll( scrollEventType );
			}
		}

		#endregion OnMouseWheelHelper

		#endregion Methods

		#region Properties
		#region Public Properties
		#region NavigationBar

		/// <summary>
		/// Gets the owner of this instance of <see cref="UltraLocationsDropDownListControl"/>.
		/// </summary>
		public UltraNavigationBar NavigationBar
		{
			get
			{
				return this.navigationBar;
			}
		}

		#endregion NavigationBar
	
		#region ParentLocation

		/// <summary>
		/// Gets the location whose children are displayed in the locations drop-down list. Value is <b>null</b> unles the drop-down list is visible.
		/// </summary>
		public UltraNavigationBarLocation ParentLocation
		{
			get
			{
				return this.parentLocation;
			}
		}

		#endregion ParentLocation


		#endregion Public Properties

		#region Non-Public Properties

		#region NeedsScrollbar

		// Returns whether the list control needs to display the vertical scroll bar.
		//
		internal bool NeedsScrollbar
		{
			get
			{
				UltraNavigationBarLocation location = this.ParentLocation;
				if ( location == null || location.HasLocations == false )
					return false;

				int maxCount = location.MaximumDropDownItemsResolved;
				return ( location.Locations.VisibleCountForDropDownList > maxCount );
			}
		}

		#endregion NeedsScrollbar

		#region ScrollManager

		internal LocationsListScrollManager ScrollManager
		{
			get
			{
				if ( this.scrollManager == null )
					this.scrollManager = new LocationsListScrollManager( this );

				return this.scrollManager;
			}
		}

		#endregion ScrollManager

		#endregion Non-Public Properties
		#endregion Properties

		#region Internal Methods

		#region SetParentLocation

		internal void SetParentLocation( UltraNavigationBarLocation value )
		{
			this.parentLocation = value;

			// The scroll range is recomputed only when there is a parent location; clearing it
			// just resets the position.
			this.ScrollManager.Initialize( value != null );

			// The element is rebuilt only when there is something to show; with a null parent,
			// PositionChildElements would return without adding children anyway.
			if ( this.parentLocation != null )
				this.UIElement.DirtyChildElements( true );
		}

		#endregion SetParentLocation

		#endregion Internal Methods
	}

	#region UltraLocationsDropDownListControlUIElement

	/// <summary>
	/// The main UIElement for <see cref="UltraLocationsDropDownListControl"/>.
	/// </summary>
	public class UltraLocationsDropDownListControlUIElement : ControlUIElementBase
	{
		#region Private Variables

		private UltraLocationsDropDownListControl locationsDropDownListControl;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraLocationsDropDownListControlUIElement"/> class.
		/// </summary>
		/// <param name="locationsDropDownListControl"><see cref="UltraLocationsDropDownListControl"/> Instance in which the current element appears.</param>
		/// <param name="navigationBar"><see cref="UltraNavigationBar"/> Instance.</param>
		public UltraLocationsDropDownListControlUIElement( UltraLocationsDropDownListControl locationsDropDownListControl, UltraNavigationBar navigationBar )
			: base( locationsDropDownListControl, navigationBar )
		{
			this.locationsDropDownListControl = locationsDropDownListControl;
		}

		#endregion Constructor

		#region Base Overrides

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// If no parent location, leave.
			UltraNavigationBarLocation location = this.locationsDropDownListControl.ParentLocation;

			if ( location == null )
				return;

			UIElementsCollection oldChildElements = this.ChildElements;

			// Dropping the collection makes ChildElements create a fresh one, while the old list
			// is kept so an existing scroll bar element can be reused.
			this.childElementsCollection = null;

			#region Calculate Rects

			Rectangle allContentsArea = this.RectInsideBorders;

			bool needsScrollbar = this.locationsDropDownListControl.NeedsScrollbar;

			UltraNavigationBar owner = this.NavigationBar;

			LocationsListScrollManager scrollManager = this.locationsDropDownListControl.ScrollManager;
			// The width is resolved even when no scroll bar is shown; it is subtracted from the
			// item area only when one is needed.
			int scrollBarWidth = UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( this.Control, scrollManager == null || scrollManager.HasScrollBarInfo == false ? null : scrollManager.VScrollBarInfo.GetScrollBarLookIfAllocated( ), owner.ComponentRole );

			#region Location List Item Container - Locations Elements

			LocationListItemContainerUIElement locationsElement = new LocationListItemContainerUIElement( this, location );
			Rectangle locationRect = allContentsArea;

			if ( needsScrollbar )
				locationRect.Width -= scrollBarWidth;

			locationsElement.Rect = locationRect;

			this.ChildElements.Add( locationsElement );

			#endregion Location List Item Container - Locations Elements

			#region UIElement - ScrollBar
			if ( needsScrollbar )
			{
				UltraWinScrollBar.ScrollBarInfo scrollInfo = this.locationsDropDownListControl.ScrollManager.VScrollBarInfo;

				UltraWinScrollBar.ScrollBarUIElement scrollBar = UIElement.ExtractExistingElement( oldChildElements, typeof( UltraWinScrollBar.ScrollBarUIElement ), true ) as UltraWinScrollBar.ScrollBarUIElement;

				// A reused element is replaced if it is not vertical, because this list only
				// scrolls vertically.
				if ( scrollBar == null || scrollBar.Orientation != Orientation.Vertical )
					scrollBar = new UltraWinScrollBar.ScrollBarUIElement( this, scrollInfo );

				Rectangle scrollbarRect = allContentsArea;

				scrollbarRect.Width = scrollBarWidth;
				// The scroll bar sits immediately to the right of the narrowed item area.
				scrollbarRect.X = scrollbarRect.X + locationRect.Width;

				scrollBar.Rect = scrollbarRect;

				this.ChildElements.Add( scrollBar );
			}
			#endregion UIElement - ScrollBar

			#endregion Calculate Rects

		}

		#endregion PositionChildElements

		#region NavigationBar

		/// <summary>
		/// Returns the NavigationBar in which the element resides.
		/// </summary>
		public UltraNavigationBar NavigationBar
		{
			get
			{
				return this.UltraControl as UltraNavigationBar;
			}
		}

		#endregion NavigationBar

		#region BorderStyle

		/// <summary>
		/// Returns the border style UIElementBorderStyle.Solid.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}

		/// <summary>
		/// Returns the border side All.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}

		#endregion BorderStyle

		#region InitAppearance
		/// <summary>
		/// Initializes the specified AppearanceData based on the properties requested.
		/// </summary>
		/// <param name="appearance">AppearanceData</param>
		/// <param name="requestedProps">Requested Properties</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraNavigationBar navigationBar = this.NavigationBar;

			if ( navigationBar == null )
				return;

			// Only the background and border properties listed in AppearancePropFlags are resolved
			// here; other requested properties are left for other resolvers.
			requestedProps &= AppearancePropFlags;

			navigationBar.AppearanceManager.ResolveLocationsDropDownListAppearance( null, ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region DrawImageBackground

		/// <summary>
		/// Suppresses drawing of the background image.
		/// </summary>
		/// <param name="drawParams">UIElement Draw params</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion DrawImageBackground

		#region DefaultToolTipDisplayStyle

		/// <summary>
		/// Returns the default tooltip display style.
		/// </summary>
		protected override ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get
			{
				return ToolTipDisplayStyle.Default;
			}
		}

		#endregion DefaultToolTipDisplayStyle

		#endregion Base Overrides

		#region Properties

		#region AppearancePropFlags

		internal static AppearancePropFlags AppearancePropFlags
		{
			get
			{
				return AppearancePropFlags.BackColor |
					AppearancePropFlags.BorderColor |
					AppearancePropFlags.AlphaLevel |
					AppearancePropFlags.BackColorAlpha |
					AppearancePropFlags.BackColor2 |
					AppearancePropFlags.BackGradientStyle |
					AppearancePropFlags.BackHatchStyle | 
					AppearancePropFlags.BackGradientAlignment;
			}
		}

		#endregion AppearancePropFlags

		#region Non-Public Properties

		#region LocationElements

		internal List<LocationListItemUIElement> LocationElements
		{
			get
			{
				LocationListItemContainerUIElement locationsContainerElement = this.GetDescendant( typeof( LocationListItemContainerUIElement ) ) as LocationListItemContainerUIElement;

				UIElementsCollection childElements = locationsContainerElement == null ? null : locationsContainerElement.ChildElements;

				int count = childElements == null ? 0 : childElements.Count;
				List<LocationListItemUIElement> list = new List<LocationListItemUIElement>( count );

				for ( int i = 0; i < count; i++ )
				{
					LocationListItemUIElement element = childElements[ i ] as LocationListItemUIElement;

					if ( element != null )
						list.Add( element );
				}

				return list;
			}
		}

		#endregion LocationElements

		#region AccessibleElements

		internal List<UIElement> AccessibleElements
		{
			get
			{
				LocationListItemContainerUIElement locationsContainerElement = this.GetDescendant( typeof( LocationListItemContainerUIElement ) ) as LocationListItemContainerUIElement;

				UIElementsCollection childElements = locationsContainerElement == null ? null : locationsContainerElement.ChildElements;

				int count = childElements == null ? 0 : childElements.Count;
				List<UIElement> list = new List<UIElement>( count );

				for ( int i = 0; i < count; i++ )
				{
					LocationListItemUIElement element = childElements[ i ] as LocationListItemUIElement;

					if ( element != null )
						list.Add( element );
				}

				// The scroll bar, when present, is listed after all item elements.
				ScrollBarUIElement scrollBarElement = this.GetDescendant( typeof( ScrollBarUIElement ) ) as ScrollBarUIElement;

				if ( scrollBarElement != null )
					list.Add( scrollBarElement );

				return list;
			}
		}

		#endregion AccessibleElements

		#region LocationListItemElementFromPoint

		internal LocationListItemUIElement LocationListItemElementFromPoint( Point point )
		{
			UIElement lastElement = this.ElementFromPoint( point );
			LocationListItemUIElement locationElement = null;

			// Walks up from the element under the point so a hit on any child part of an item
			// still returns that item; null if no item is hit.
			while ( lastElement != null )
			{
				locationElement = lastElement as LocationListItemUIElement;

				if ( locationElement != null )
					break;

				lastElement = lastElement.Parent;
			}

			return locationElement;
		}

		#endregion LocationListItemElementFromPoint

		#endregion Non-Public Properties

		#endregion Properties

		#region Mouse Panning & Styling

		#region Mouse Panning - SupportsVerticalMousePanning & OnMousePanVertical

		/// <summary>
		/// Determines if the element supports vertical panning using the middle mouse button.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				return this.locationsDropDownListControl.NeedsScrollbar;
			}
		}

		/// <summary>
		/// Called when the panning is active and the mouse moves. Scrolls the list
		/// by one item in the direction of the panning.
		/// </summary>
		protected override void OnMousePanVertical( int delta )
		{
			if ( delta != 0 )
			{
				LocationsListScrollManager manager = this.locationsDropDownListControl.ScrollManager;
				// Panning scrolls one item per move event regardless of how far the mouse moved;
				// upward panning (negative delta) scrolls toward the top.
				ScrollEventType currscrollevnttype = delta < 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;

				manager.Scroll( currscrollevnttype );
			}
		}

		#endregion Mouse Panning - SupportsVerticalMousePanning & OnMousePanVertical

		#region UIRole

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraNavigationBarRole uiRoleCollection = this.NavigationBar == null ? null : this.NavigationBar.ComponentRole as UltraNavigationBarRole;
				return uiRoleCollection == null ? null : uiRoleCollection.FromRoleId( UltraNavigationBarApplicationStylingRole.NavigationBarLocationsDropDownList );
			}
		}

		#endregion UIRole

		#endregion
	}

	#endregion UltraLocationsDropDownListControlUIElement

	
	#region LocationsListScrollManager Class

	// Provides functionality for scrolling the list.
	//
	internal class LocationsListScrollManager
	{
		private UltraLocationsDropDownListControl listControl;
		private ScrollBarInfo vScrollBar;

		#region Constructor

		internal LocationsListScrollManager( UltraLocationsDropDownListControl listControl )
		{
			this.listControl = listControl;

			this.Initialize( true );
		}

		#endregion Constructor

		#region Initialize
		internal void Initialize( bool recalculateMetrics )
		{
			// The position is reset to the top every time a parent location is set or cleared,
			// before the range is recomputed.
			this.VScrollBarInfo.Value = 0;
			
			if ( recalculateMetrics )
				this.RecalculateMetrics( );
		}
		#endregion Initialize

		#region VScrollBarInfo

		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if ( null == this.vScrollBar )
				{
					this.vScrollBar = new ScrollBarInfo( this.listControl, Orientation.Vertical, this.listControl.NavigationBar.Appearances );

					this.vScrollBar.Scroll += new ScrollEventHandler( this.OnVerticalScroll );
					this.vScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );
				}

				return this.vScrollBar;
			}
		}

		#endregion VScrollBarInfo

		#region HasScrollBarInfo

		internal bool HasScrollBarInfo
		{
			get
			{
				return null != vScrollBar;
			}
		}

		#endregion HasScrollBarInfo

		#region ScrollPosition

		internal int ScrollPosition
		{
			get
			{
				return this.VScrollBarInfo.Value;
			}
		}

		#endregion ScrollPosition

		#region RecalculateMetrics

		// Recalculates the scroll related metrics.
		//
		private void RecalculateMetrics( )
		{
			UltraNavigationBarLocation location = this.listControl.ParentLocation;

			if ( location == null )
				return;

			int actualItemCount = location.Locations.VisibleCountForDropDownList;
			int visibleItemCountNonDropDown = location.MaximumDropDownItemsResolved;

			ScrollBarInfo vScrollInfo = this.VScrollBarInfo;

			vScrollInfo.Minimum = 0;
			vScrollInfo.SmallChange = 1;
			// At least 1 so the scroll bar keeps a valid range even with zero or one item; with 12
			// items the maximum is 11.
			vScrollInfo.Maximum = Math.Max( 1, actualItemCount - 1 );

			// The amount by which PgUp and PgDn scroll bar keys change. 
			vScrollInfo.LargeChange = visibleItemCountNonDropDown;
		}

		#endregion RecalculateMetrics

		#region Event Handlers

		#region OnVerticalScroll

		// Handles the ThumbDrag and other relevant events on the vertical scrollbar.
		//
		private void OnVerticalScroll( object sender, ScrollEventArgs args )
		{
			int newValue = args.NewValue;
			this.VerifyScrollValue( ref newValue );

			// Writing the clamped value back into the event args makes the scroll bar adopt the
			// corrected value instead of the raw one.
			args.NewValue = newValue;

			this.DirtyControlElement( );
		}

		#endregion OnVerticalScroll

		#region OnScrollValueChanged

		// Handles the ValueChanged event on the scroll info objects.
		//
		private void OnScrollValueChanged( object sender, EventArgs args )
		{
			this.DirtyControlElement( );
		}

		#endregion OnScrollValueChanged

		#endregion Event Handlers

		#region Methods
		#region VerifyScrollValue

		// Verifies the given scroll value to make sure its not funny.
		//
		private void VerifyScrollValue( ref int value )
		{
			ScrollBarInfo vScrollInfo = this.VScrollBarInfo;
			// Clamp against MaximumDragValue rather than Maximum so the viewport never scrolls
			// past the last full page of items.
			value = Math.Min( value, vScrollInfo.MaximumDragValue );
			value = Math.Max( value, vScrollInfo.Minimum );
		}

		#endregion VerifyScrollValue

		#region Dispose

		public void Dispose( )
		{
			if ( this.vScrollBar != null )
			{
				// Handlers are detached before disposal so the scroll bar info no longer holds a
				// reference back to this manager.
				this.vScrollBar.Scroll -= new ScrollEventHandler( this.OnVerticalScroll );
				this.vScrollBar.ValueChanged -= new EventHandler( this.OnScrollValueChanged );

				this.vScrollBar.Dispose( );
				this.vScrollBar = null;
			}
		}

		#endregion Dispose

		#region Scroll

		public void Scroll( int scrollPosition )
		{
			this.VerifyScrollValue( ref scrollPosition );

			this.VScrollBarInfo.Value = scrollPosition;
		}

		// This is the dude that does the actual scrolling.
		//
		public void Scroll( ScrollEventType scrollEventType )
		{
			int scrollPosition = this.ScrollPosition;

			switch ( scrollEventType )
			{
				case ScrollEventType.SmallDecrement:
					scrollPosition -= 1;
					break;
				case ScrollEventType.SmallIncrement:
					scrollPosition += 1;
					break;
				case ScrollEventType.LargeDecrement:
					scrollPosition -= this.VScrollBarInfo.LargeChange;
					break;
				case ScrollEventType.LargeIncrement:
					scrollPosition += this.VScrollBarInfo.LargeChange;
					break;
				case ScrollEventType.ThumbPosition:
					break;
				case ScrollEventType.ThumbTrack:
					break;
				case ScrollEventType.First:
					scrollPosition = this.VScrollBarInfo.Minimum;
					break;
				case ScrollEventType.Last:
					// Last uses MaximumDragValue so the final page is shown full rather than
					// scrolling the last item to the top.
					scrollPosition = this.VScrollBarInfo.MaximumDragValue;
					break;
			}

			this.VerifyScrollValue( ref scrollPosition );

			this.VScrollBarInfo.Value = scrollPosition;
		}

		#endregion Scroll

		#region DirtyControlElement

		private void DirtyControlElement( )
		{
			// Both scroll events and value changes rebuild and repaint synchronously so the list
			// follows the scroll bar while the thumb is dragged.
			UIElement controlElement = this.listControl.UIElement;
			
			// Marks children dirty without recursing, then verifies immediately so the new item
			// positions are laid out before Refresh paints them.
			controlElement.DirtyChildElements( false );
			controlElement.VerifyChildElements( true );

			this.listControl.Refresh( );
		}

		#endregion DirtyControlElement

		#endregion Methods
	}
	#endregion LocationsListScrollManager Class
}
