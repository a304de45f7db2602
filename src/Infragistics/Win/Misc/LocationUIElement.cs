using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Class used to represent the visual elements of a <see cref="UltraNavigationBarLocation"/>
	/// </summary>
	public class LocationUIElement : NavigationBarUIElementBase
	{
		#region Member Variables
		/// <summary>
		/// This field is static, so one hot-tracked button is shared by every LocationUIElement and
		/// every bar in the process.
		/// </summary>
		internal static LocationButtonUIElementBase hotTrackingButton;
		private List<LocationButtonUIElementBase> buttonElements;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="location"></param>
		public LocationUIElement( UIElement parentElement, UltraNavigationBarLocation location ) : base(parentElement)
		{
			this.Initialize( location );
		}
		#endregion Constructor

		#region Properties

		#region Location

		/// <summary>
		/// Returns the location associated with the element.
		/// </summary>
		public UltraNavigationBarLocation Location
		{
			get
			{
				return this.PrimaryContext as UltraNavigationBarLocation;
			}
		}

		#endregion //Location

		#region HotTrackingState
		internal LocationUIState HotTrackingState
		{
			get 
			{
				// if the parent bar has an expaned location then we don't need to draw
                UltraNavigationBar bar = this.NavigationBar;
                // While any location is expanded, no location shows hot tracking.
                if (bar != null && bar.ExpandedLocation != null)
					return LocationUIState.Normal;

                // The shared button counts only when it belongs to this element, compared by
                // reference. Any non-text button reports as drop-down hot tracked.
                if ( hotTrackingButton != null && object.ReferenceEquals(hotTrackingButton.LocationElement, this))
                {
					if (hotTrackingButton is LocationTextButtonUIElement)
						return LocationUIState.TextButtonHotTracked;
					else
						return LocationUIState.DropDownButtonHotTracked;
                }

                return LocationUIState.Normal;
			}
		}
		#endregion HotTrackingState

		#region PressedState
		internal LocationUIState PressedState
		{
			get
			{
				// if this location is the expanded one then draw it pressed
                UltraNavigationBar bar = this.NavigationBar;

                // The expanded location is matched by its location object, not by the element, so
                // a re-created element still draws pressed.
                if(bar != null && object.ReferenceEquals(bar.ExpandedLocation, this.Location))
                    return LocationUIState.Pressed;

                if(null != this.buttonElements )
                {
					for( int i = 0; i < this.buttonElements.Count; i++ )
					{
						LocationButtonUIElementBase button = this.buttonElements[i];
						bool isMouseDownAndOver = button.IsMouseDownAndOver;

						if( isMouseDownAndOver )
							return LocationUIState.Pressed;
					}
                }                

				return LocationUIState.Normal;
			}
		}
		#endregion PressedState

		#region DropDownPopupLocation
		/// <summary>
		/// Gives a screen point just below the drop-down button, shifted right by the metric
		/// offset. Without a drop-down button it gives the point below the whole element with no
		/// shift. For example, a button at (100,20) that is 24 high, with an offset of 3, gives
		/// (103,44).
		/// </summary>
		internal Point DropDownLocation
		{
			get
			{
				UltraNavigationBar navigationBar = this.NavigationBar;

				if (navigationBar == null)
					return Point.Empty;

				LocationDropDownButtonUIElement dropDownElement = this.GetDescendant(typeof(LocationDropDownButtonUIElement)) as LocationDropDownButtonUIElement;
				Rectangle locationRect = dropDownElement != null ? dropDownElement.ScreenRect : this.ScreenRect;
				int xOffset = dropDownElement != null ? navigationBar.Metrics.LocationsDropDownListHorizontalOffset : 0;
				int yOffset = locationRect.Height;

				Point location = locationRect.Location;
				location.Offset(xOffset, yOffset);

				return location;
			}
		}
		#endregion DropDownLocation

		#region RoleId
		internal override UltraNavigationBarApplicationStylingRole RoleId
		{
			get 
			{
				// we won't use this
				return UltraNavigationBarApplicationStylingRole.NavigationBarButton;
			}
		}
		#endregion RoleId

		#region UIRole
		/// <summary>
		/// Returns the role used to resolve the style for this element.
		/// </summary>
		public override UIRole UIRole
		{
			// Returning null keeps application styling from resolving a role for this element.
			get 
			{
				// we don't want to support styling roles on the element
				return null;
			}
		}
		#endregion //UIRole

		#endregion Properties

		#region Methods

        #region Initialize
        /// <summary>
        /// Initializes the element
        /// </summary>
        /// <param name="location"></param>
        public void Initialize(UltraNavigationBarLocation location)
        {
            this.PrimaryContext = location;
        }
        #endregion //Initialize

        #region DrawBackColor
        /// <summary>
		/// Overridden. Do nothing.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// In this version we don't want these elements to get the back color drawn. by the base.
		}
		#endregion DrawBackColor

		#region DrawImageBackground
		/// <summary>
		/// Overridden. Do nothing.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// In this version we don't want these elements to get the back color drawn. by the base.
		}
		#endregion DrawImageBackground

		#region OnMouseEnter
		/// <summary>
		/// Called when the mouse moves over the element.
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			base.OnMouseEnter();

			// get the location
			UltraNavigationBarLocation location = this.Location;

			UltraNavigationBar navigationBar = this.NavigationBar;
			UltraNavigationBarLocation expandedLocation = navigationBar != null
				? navigationBar.ExpandedLocation
				: null;

			// When another location is already open, moving onto this one opens this one at its
			// drop-down point. Entering the open location itself changes nothing.
			if ( expandedLocation != null && expandedLocation != location )
			{
				// compute the point at which it needs to be displayed
				Point location2 = this.DropDownLocation;

				// tell the navigation bar to expand the location
				navigationBar.ExpansionManager.ExpandLocation( location, location2 );
			}
		}
		#endregion //OnMouseEnter

		#region OnMouseEnterOrLeave
		internal void OnMouseEnterOrLeave( LocationButtonUIElementBase elementBeingEntered, LocationButtonUIElementBase elementBeingLeft )
		{
			// Don't hot track if the location is expanded since the hot-tracking
			// will be oddly indexed since the locations are not 0 based at that time
			//
			if (this.NavigationBar != null && this.NavigationBar.ExpandedLocation == null)
				LocationUIElement.SetHighlightedLocation(elementBeingEntered, elementBeingLeft);
		}
		#endregion OnMouseEnterOrLeave

		#region OnButtonStateChange
		/// <summary>
		/// Every button of the location is redrawn, because the location's state depends on the
		/// state of any of its buttons.
		/// </summary>
		internal void OnButtonStateChange( LocationButtonUIElementBase locationButton )
		{
			// we need to update the location fragment because the state is based on the button
			// state
			this.InvalidateButtonElements();
		}

		private void InvalidateButtonElements()
		{
			if ( null != this.buttonElements )
			{
				for ( int i = 0; i < this.buttonElements.Count; ++i )
				{
					this.buttonElements[i].DirtyChildElements(true);
				}
			}
		}
		#endregion OnButtonStateChange

		#region PositionElements
		#region PositionChildElements
		protected override void PositionChildElements( )
        {
			// Get the child elements before we replace the collections just incase this is
			// a regeneration due to a drag fragment caching the regions.
			//
			UIElementsCollection oldElements = this.ChildElements;

			// Clearing the collection makes ChildElements build a fresh one. The previous children
			// stay in oldElements so they can be extracted and reused.
			this.childElementsCollection = null;

            UltraNavigationBarLocation location = this.Location;
            Rectangle rect = this.RectInsideBorders;
            LocationTextButtonUIElement textButton = null;
            LocationDropDownButtonUIElement dropDownButton = null;

			this.buttonElements = new List<LocationButtonUIElementBase>(2);

			int textButtonWidth = 0;
			int dropDownButtonWidth = 0;

			location.GetButtonSize(out textButtonWidth, out dropDownButtonWidth);

			// A width of zero leaves that button out of the layout entirely.
			bool displayTextButton = textButtonWidth > 0;
			bool displayDropDownButton = dropDownButtonWidth > 0;

			if (displayTextButton == true)
			{
				Rectangle buttonRect = rect;
				buttonRect.Width = textButtonWidth;

				textButton = UIElement.ExtractExistingElement(oldElements, typeof(LocationTextButtonUIElement), true) as LocationTextButtonUIElement;

				if (textButton == null)
					textButton = new LocationTextButtonUIElement(this);

				textButton.Rect = buttonRect;
				this.ChildElements.Add(textButton);
				this.buttonElements.Add(textButton);
			}
			if (displayDropDownButton == true)
			{
				Rectangle buttonRect = rect;
				// The drop-down sits right after the text width. For example, widths 80 and 15
				// give [x, x+80) and [x+80, x+95). With no text button it starts at x.
				buttonRect.X += textButtonWidth;
				buttonRect.Width = dropDownButtonWidth;

				dropDownButton = UIElement.ExtractExistingElement(oldElements, typeof(LocationDropDownButtonUIElement), true) as LocationDropDownButtonUIElement;

				if (dropDownButton == null)
					dropDownButton = new LocationDropDownButtonUIElement(this);

				dropDownButton.Rect = buttonRect;
				this.ChildElements.Add(dropDownButton);
				this.buttonElements.Add(dropDownButton);
			}
        }
		#endregion PositionChildElements
		#endregion PositionElements

		#region SetHighlightedLocation

		/// <summary>
		/// Records the hot button and tells the bar when the hovered location changes.
		/// </summary>
		private static void SetHighlightedLocation( LocationButtonUIElementBase elementBeingEntered, LocationButtonUIElementBase elementBeingLeft )
		{
			// if the new item being entered is the one for the root region then treat it as null
			if (elementBeingEntered is LocationTextButtonUIElement)
			{
				UltraNavigationBarLocation location = elementBeingEntered.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation;

				// The text button of the root location is never hot tracked, and entering it
				// counts as entering nothing.
				if (location != null && location.IsRootLocation)
					elementBeingEntered = null;
			}

			hotTrackingButton = elementBeingEntered;

			// The bar is taken from the entered element, or from the left element when nothing is
			// entered.
			UltraNavigationBar bar = elementBeingEntered != null 
				? elementBeingEntered.Control as UltraNavigationBar
				: elementBeingLeft != null 
					? elementBeingLeft.Control as UltraNavigationBar
					: null;

			if (bar != null)
			{
				// determine if the new location is the same as the previous one
				UltraNavigationBarLocation previousLocation = elementBeingLeft != null
					? elementBeingLeft.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation
					: null;

				UltraNavigationBarLocation newLocation = elementBeingEntered != null
					? elementBeingEntered.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation
					: null;

				// only if they are different do we need to notify the bar
				if (newLocation != previousLocation)
					bar.SetActiveLocationHelper(newLocation, true, true);
			}
		}
		#endregion //SetHighlightedLocation

		#region ClearHighlightedLocation

		/// <summary>
		/// Only the shared hot button is cleared here. The bar's active location is left untouched.
		/// </summary>
		internal static void ClearHighlightedLocation()
		{
			LocationUIElement.hotTrackingButton = null;
		}
		#endregion //ClearHighlightedLocation

		#endregion Methods
	}
}
