#region Using directives

using Infragistics.Win.Misc.UltraWinNavigationBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



#endregion Using directives

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// UIElement object that represents the container that houses the LocationListItem objects.
    /// </summary>
    /// <remarks>
    /// <para class="body">This object implements auto-positioning and modification of LocationListItem objects as follows:
    /// <ol>
    /// <li>The first time that Position is called, it creates the LocationListItem elements, and adds them as
    /// child elements.</li>
    /// <li>On the subsequent calls to Position, it attempts to retain as many of the LocationListItems as possible,
    /// reusing the existing child elements. If the number of LocationListItems should grow or shrink, it removes, and adds LocationListItemUIElements
    /// as needed.</li>
    /// </ol>
    /// </para>
    /// <remarks class="note">This element's positioning is driven off the <see cref="NavigationBarLocation.Locations"/> collection.</remarks>
    /// </remarks>
    public class LocationListItemContainerUIElement : NavigationBarUIElementBase
    {
        /// <summary>
        /// Initializes a new <see cref="LocationListItemContainerUIElement"/>
        /// </summary>
        /// <param name="parentElement">Parent UIElement.</param>
        /// <param name="parentLocation">UltraNavigationBarLocation for which LocationListItemContainerUIElement is being created.</param>
        public LocationListItemContainerUIElement( UIElement parentElement, UltraNavigationBarLocation parentLocation )
            : base( parentElement )
        {
            this.PrimaryContext = parentLocation;
        }

        /// <summary>
        /// The <see cref="UltraNavigationBarLocation"/> object who's <see cref="NavigationBarLocation.Locations"/> are being
        /// used to position the child LocationListItems.
        /// </summary>
        public UltraNavigationBarLocation ParentLocation
        {
            get
            {
                return this.PrimaryContext as UltraNavigationBarLocation;
            }
        }

        #region Base Class Override properties

        /// <summary>
        /// Returns the <see cref="UltraNavigationBar"/> associated with this element.
        /// </summary>
        public override UltraNavigationBar NavigationBar
        {
            get
            {
                // The navigation bar is reached through the drop-down list control that hosts this
                // element; under any other control it is null.
                UltraWinNavigationBar.UltraLocationsDropDownListControl ctl = this.Control as UltraWinNavigationBar.UltraLocationsDropDownListControl;
                if ( ctl == null )
                    return null;
                return ctl.NavigationBar;
            }
        }

        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get
            {
                return UltraNavigationBarApplicationStylingRole.NavigationBarLocationsDropDownList;
            }
        }

        #region UltraNavigationBar Changes



        /// <summary>
        /// Returns an <see cref="UIRole"/> instance that can be used to resolve appearance data, or null if the element does not have an associated
        /// role.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Default is null. Can be overriden by derived elements that have an associated role.</para>
        /// </remarks>
        /// <seealso cref="UltraNavigationBarScrollButtonUIElement"/>
        /// <seealso cref="UltraNavigationBarSlideButtonUIElement"/>
        /// <seealso cref="UltraNavigationBarStatusDotUIElement"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // No role is returned, so appearance comes only from InitAppearance.
                return null;


            }
        }



        #endregion // UltraNavigationBar Changes

        #endregion //Base Class Override properties

        #region Base Class Method Override

        /// <summary>
        /// Initializes the <see cref="AppearanceData"/> and Required AppearancePropFlags
        /// By default sets appearance.FontData properties to the corresponding properties on
        /// UltraControlBase and appearance.ForeColor to SystemColors.ControlText.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> to be initialized.</param>
        /// <param name="requestedProps"><see cref="AppearancePropFlags"/> value that represents Required AppearancePropFlags</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UltraNavigationBar navBar = this.NavigationBar;

            // With no navigation bar, no appearance is resolved and the defaults are left as they
            // are.
            if ( navBar != null )
                navBar.AppearanceManager.ResolveLocationsDropDownListAppearance( this.ParentLocation, ref appearance, ref requestedProps );
        }

        /// <summary>
        /// Causes the child elements of this element to be positioned.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Attempt to get an exiting collection.
            UIElementsCollection extantChildCollection = this.ChildElements;

            // Null out the ChildElements to cause it to get re-allocated when needed.
            this.childElementsCollection = null;

            UltraNavigationBar navBar = this.NavigationBar;

            UltraWinNavigationBar.UltraLocationsDropDownListControl locationsDropDownListControl = this.Control as UltraWinNavigationBar.UltraLocationsDropDownListControl;

            UltraNavigationBarLocation location = this.ParentLocation;         
         
            // Assinging variable here so we only have to get "visible" collection once.
            NavigationBarLocationsCollection.VisibleLocationsCollection visibleCollection = location.Locations.VisibleMembers;

            // Assigining variable here so we only hit the Property once.
            List<UltraNavigationBarLocation> visibleLocations = visibleCollection.VisibleMembersForDropDownList;

            int locationCount = visibleLocations.Count;

            // Get the overall NavBar metrics.
            UltraWinNavigationBar.NavigationBarMetrics metrics = navBar.Metrics;

            // Get the area within the borders of this element.
            Rectangle rectInsideBorder = this.RectInsideBorders;

            // Get the rect inside the borders which is where the items will be positioned.
            Rectangle locationsAreaRect = rectInsideBorder;

            // Inflating by the negative padding shrinks the area on every side; a padding of 2 by
            // 3 takes 4 pixels off the width and 6 off the height.
            locationsAreaRect.Inflate( UltraWinNavigationBar.NavigationBarMetrics.LocationsDropDownListPadding.Width * -1,
                UltraWinNavigationBar.NavigationBarMetrics.LocationsDropDownListPadding.Height * -1 );

            // Initialize the count of non visible locations, since we need to adjust the drop down items depdnent on whether the non-visible
            // items appear at the top of the list.
            int nonVisibleLocationsCount = location.IsRootLocation ? metrics.NonVisibleSelectedLocations.Count : 0;

            int locationItemHeight = metrics.LocationListItemHeight;

            // Get the ScrollPosition from the DropDownList control so we start at the correct item index.
            int startingScrollPosition = locationsDropDownListControl.ScrollManager.ScrollPosition;


            int horizSepHeight = 2;

            // Add the vertical separator 
            LocationListItemContainerSeparatorUIElement vertSep = UIElement.ExtractExistingElement( extantChildCollection, typeof(LocationListItemContainerSeparatorUIElement), true ) as LocationListItemContainerSeparatorUIElement;

            if ( vertSep == null )
                vertSep = new LocationListItemContainerSeparatorUIElement( this, Orientation.Vertical );
            else
                vertSep.Initialize( Orientation.Vertical );

            Rectangle vertSepRect = locationsAreaRect;

            vertSepRect.X += metrics.LocationsListItemContainerVerticalSeparatorOffset; ;
            // The vertical separator is 2 pixels wide to match the two 1 pixel lines its
            // DrawBackColor draws side by side.
            vertSepRect.Width = horizSepHeight;

            vertSep.Rect = vertSepRect;

            this.ChildElements.Add( vertSep );

            // Rows start at the scroll position, so scrolled-off items get no element at all; if
            // the position is at or past locationCount the loop never runs and only the vertical
            // separator is added.
            for ( int i = startingScrollPosition; i < locationCount; i++ )
            {
                UltraNavigationBarLocation currentLocation = visibleLocations[ i ];

                // Hidden parent entries occupy the first nonVisibleLocationsCount indexes of the
                // list. With a count of 3, indexes 0 to 2 are in range and index 2 is the last
                // one, so the horizontal separator follows it.
                bool isInNonvisibleLocationsRange = nonVisibleLocationsCount > 0 ? i < nonVisibleLocationsCount : false;
                bool isLastNonVisibleLocation = isInNonvisibleLocationsRange ? i == nonVisibleLocationsCount - 1 : false;

                LocationListItemUIElement locationElement = UIElement.ExtractExistingElement( extantChildCollection, typeof(LocationListItemUIElement), true ) as LocationListItemUIElement;

                // Create it if it doesn't exist.
                if ( locationElement == null )
                    locationElement = new LocationListItemUIElement( this, currentLocation, isInNonvisibleLocationsRange );
                else
                    locationElement.Initialize( currentLocation, isInNonvisibleLocationsRange );


                Size itemSize = new Size( locationsAreaRect.Width, locationItemHeight );

                Rectangle itemRect = locationsAreaRect;

                itemRect.Height = itemSize.Height;

                // Position the element.
                locationElement.Rect = itemRect;

                // Add the new item element.
                this.ChildElements.Add( locationElement );

                // Rows stack with no gap, each starting exactly one item height below the previous
                // one.
                locationsAreaRect.Y += itemSize.Height;

                if ( isLastNonVisibleLocation )
                {
                    // Add the separator
                    LocationListItemContainerSeparatorUIElement horizSep = UIElement.ExtractExistingElement( extantChildCollection, typeof(LocationListItemContainerSeparatorUIElement), true ) as LocationListItemContainerSeparatorUIElement;

                    if ( horizSep == null )
                        horizSep = new LocationListItemContainerSeparatorUIElement( this, Orientation.Horizontal );
                    else
                        horizSep.Initialize( Orientation.Horizontal );

                    Margins margins = UltraWinNavigationBar.NavigationBarMetrics.LocationsDropDownListHorizontalSeparatorPadding;						

                    Rectangle sepRect = locationsAreaRect;

                    sepRect.Y += margins.Top;
                    sepRect.Height = horizSepHeight;

                    horizSep.Rect = sepRect;

                    this.ChildElements.Add( horizSep );

                    // After the separator, rows move down by its 2 pixel height plus the full
                    // vertical margin. With Top 3 and Bottom 3, the next row starts 8 pixels below
                    // the last hidden entry and the line sits 3 pixels into that gap.
                    locationsAreaRect.Y += ( sepRect.Height + margins.Height );
                }

                // Stops once the next full row would reach the bottom of the inner rect, so a
                // partly visible row is never laid out. The test runs after the row is added, so
                // at least one row is placed even when the list is shorter than one item.
                if ( locationsAreaRect.Y + locationItemHeight >= rectInsideBorder.Bottom )
                    break;
            }
        }

        /// <summary>
        /// Draws the background color of an element.
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing the background color.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // Do nothing since we want the back color/image to be the last thing drawn.
        }

        /// <summary>
        /// Returns a flag of whether or not to continue the search in the children of this element when looking for a particular type
        /// </summary>
        /// <param name="type">The requested type of an element.</param>
        /// <param name="contexts">The contexts that serve as filter criteria</param>
        /// <returns>A flag of whether or not to continue the search in the children of this element when looking for a particular type.</returns>
        protected override bool ContinueDescendantSearch( Type type, object[] contexts )
        {
            // Since we are using the child elements to pass out UltraNavigationBarLocation arguments since they belong to the
            // Locations collection of the location that is our PrimaryContext, we must not stop if we are looking for
            // a LocationUIElementBase.
            if ( contexts != null )
            {
                for ( int i = 0; i < contexts.Length; i++ )
                {
                    UltraNavigationBarLocation locationAssignment = contexts[ i ] as UltraNavigationBarLocation;

                    // A location whose parent is this element's ParentLocation is one of the items
                    // shown here, so the search must go on into the children to reach its element
                    // even when the base class would stop.
                    if ( locationAssignment != null && locationAssignment.Parent == this.ParentLocation )
                        return true;
                }
            }

            // Any other context, or a null array, falls back to the base rule.
            return base.ContinueDescendantSearch( type, contexts );
        }




        #endregion // Base Class Method Override
    }

    public class LocationListItemContainerSeparatorUIElement : NavigationBarUIElementBase
    {
        public LocationListItemContainerSeparatorUIElement( LocationListItemContainerUIElement parentElement, Orientation orientation )
            : base( parentElement )
        {
            this.Initialize( orientation );
        }

        public void Initialize( Orientation orientation )
        {
            this.PrimaryContext = orientation;
        }

        #region Base Class Override properties

        /// <summary>
        /// Returns the <see cref="UltraNavigationBar"/> associated with this element.
        /// </summary>
        public override UltraNavigationBar NavigationBar
        {
            get
            {
                // Asks the parent container, which in turn gets it from the drop-down list
                // control; a separator under any other parent has no navigation bar and draws
                // nothing.
                LocationListItemContainerUIElement tempLocElement = this.parentElement as LocationListItemContainerUIElement;

                if ( tempLocElement == null )
                    return null;

                return tempLocElement.NavigationBar;
            }
        }

        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get
            {
                return UltraNavigationBarApplicationStylingRole.NavigationBarLocationsDropDownList;
            }
        }

        #region UltraNavigationBar Changes



        /// <summary>
        /// Returns an <see cref="UIRole"/> instance that can be used to resolve appearance data, or null if the element does not have an associated
        /// role.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Default is null. Can be overriden by derived elements that have an associated role.</para>
        /// </remarks>
        /// <seealso cref="UltraNavigationBarScrollButtonUIElement"/>
        /// <seealso cref="UltraNavigationBarSlideButtonUIElement"/>
        /// <seealso cref="UltraNavigationBarStatusDotUIElement"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return null;


            }
        }



        #endregion // UltraNavigationBar Changes

        /// <summary>
        /// Gets the <see cref="Orientation"/> of this instance.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                // The orientation is kept as the PrimaryContext, so anything other than a boxed
                // Orientation reads as Vertical.
                Object orientation = this.PrimaryContext;

                if ( !( orientation is Orientation ) )
                    return Orientation.Vertical;

                return (Orientation)orientation;
            }
        }

        #endregion //Base Class Override properties

        #region Base Class Method Overrides

        /// <summary>
        /// Draws the background color of an element.
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing the background color.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            UltraNavigationBar navBar = this.NavigationBar;

            if ( navBar == null )
                return;

            bool isVertical = this.Orientation == Orientation.Vertical;				

            AppearanceData appearance = drawParams.AppearanceData;
            AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

            // Initialize the appearance via our shortcut method
            InitAppearance( ref appearance, ref requestedProps );

            Color sep1Clr, sep2Clr;

            // Both colors come from the resolved back color, which gives the two lines a look that
            // follows the list's background.
            VistaColorScheme._LocationsDropDownList.GetSeparatorColors(appearance.BackColor, out sep1Clr, out sep2Clr);

            Rectangle bounds = this.RectInsideBorders;
            
            Point p1 = bounds.Location;

            // The line runs along the left edge when vertical and the top edge when horizontal;
            // Bottom and Right are exclusive, hence the minus one.
            Point p2 = isVertical ? new Point( p1.X, bounds.Bottom - 1 ) : new Point( bounds.Right - 1, p1.Y );
				
            // draw the main line
            using ( Pen sep2Pen = new Pen( sep2Clr ) )
            {
                drawParams.Graphics.DrawLine( sep2Pen, p1, p2 );
            }
            
            // make the 2nd line one pixel down or to the right
            int xOffset = isVertical ? 1 : 0;
            int yOffset = isVertical ? 0 : 1;

            // The second line is shifted one pixel right for vertical and one pixel down for
            // horizontal, so the pair fills the 2 pixel separator rect.
            p1.Offset( xOffset, yOffset );
            p2.Offset( xOffset, yOffset );

            using ( Pen sep1Pen = new Pen( sep1Clr ) )
            {
                drawParams.Graphics.DrawLine( sep1Pen, p1, p2 );
            }
        }

        #endregion //Base Class Override Methods		
    }
}
