using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// AdjustableUIElement representing a Splitter.
    /// </summary>
    public class SplitterUIElement : AdjustableUIElement
    {
        private UIRoleCache roleCache;

        /// <summary>
        /// Creates a new SplitterUIElement instance.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="vertical">Indicates whether to create the splitter oriented vertically or horizontally.</param>
        public SplitterUIElement(UIElement parent, bool vertical)
            : base(parent, vertical, !vertical)
        {
        }

        #region SupportsUpDownAdjustmentsFromPoint

        /// <summary>
        /// Returns whether up/down adjustments are supported at the specified point.
        /// </summary>
        public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
        {
            if (this.SupportsUpDownAdjustments)
                return this.PointInElement(point, false);

            return false;
        }
		#endregion //SupportsUpDownAdjustmentsFromPoint

		#region SupportsLeftRightAdjustmentsFromPoint

        /// <summary>
        /// Returns whether left/right adjustments are supported at the specified point.
        /// </summary>
        public override bool SupportsLeftRightAdjustmentsFromPoint(Point point)
        {
            if (this.SupportsLeftRightAdjustments)
                return this.PointInElement(point, false);

            return false;
        }
		#endregion //SupportsLeftRightAdjustmentsFromPoint

		#region BorderStyle

        /// <summary>
        /// Returns border type always resolved as raised.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Raised;
            }
        }
        #endregion //BorderStyle

		#region BorderSides

        /// <summary>
        /// Depending on whether left/right or up/down adjustment is supported, returns borders accordingly.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                if ( this.SupportsLeftRightAdjustments )
                {
                    if ( this.SupportsUpDownAdjustments )
                        return Border3DSide.All;

                    // For a left-right splitter, borders are drawn only on the two long edges.
                    return Border3DSide.Left | Border3DSide.Right;
                }

                return Border3DSide.Top | Border3DSide.Bottom;
            }
        }
        #endregion //BorderSides

		#region GetAdjustmentRange

		/// <summary>
		/// Called to determine the range of a drag operation in a IAdjustableUIElement.
		/// </summary>
		/// <param name="point">Mouse point</param>
		/// <param name="range">UIElementAdjustmentRangeParams range parameters.</param>
        public override void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range )
		{
			range = new UIElementAdjustmentRangeParams();

            Rectangle rect = this.Rect;
            Rectangle parentRect = this.Parent.Rect;

            if (this.SupportsUpDownAdjustmentsFromPoint(point))
			{
				// determine the amount from the top of our rect to the top of the parents rect  we can 
				// adjust up with a negative value 
				range.maxDeltaUp = parentRect.Top - rect.Top;


				// determine the amount from the bottom of our rect to the bottom of the parents rect  we can 
				// adjust down with a positive value 
				range.maxDeltaDown = parentRect.Bottom - rect.Bottom;


				// get the range which is used to drag up or down
				range.upDownAdjustmentBar.Width = parentRect.Width;

				// Make the adjustment bar's height not go into the bottom
				// line of the splitter element
				//
				range.upDownAdjustmentBar.Height = rect.Height - 3;

				range.upDownAdjustmentBar.Offset( parentRect.Left, rect.Top + 1 );	// Make this rect one pixel lower to avoid clearing our border
			}			
			if (this.SupportsLeftRightAdjustmentsFromPoint(point))
			{
				// determine the amount from the left of our rect to the left of the parents rect  we can 
				// adjust left with a negative value 
				range.maxDeltaLeft = parentRect.Left - rect.Left;


				// determine the amount from the right of our rect to the right of the parents rect  we can 
				// adjust right with a positive value 
				range.maxDeltaRight = parentRect.Right - rect.Right;


				// get the range which is used to drag left or right
				range.leftRightAdjustmentBar.Height = parentRect.Height;

				range.leftRightAdjustmentBar.Width  = rect.Width - 3;

				 // For a left-right drag the bar is also shifted one pixel down from the parent's
				 // top while keeping the full parent height, so it extends one pixel past the
				 // parent's bottom.
				 range.leftRightAdjustmentBar.Offset( rect.Left + 1, parentRect.Top + 1 );	// Offset by one pixel to avoid clearing our border 
			}
		}
		#endregion //GetAdjustmentRange

		#region PointInAdjustableArea

        /// <summary>
        /// Returns true if the point onto which this element is hit is in adjustable area.
        /// </summary>
        public override bool PointInAdjustableArea(Point point)
        {
            return this.PointInElement(point, false);
        }
		#endregion //PointInAdjustableArea

		#region Rect

        /// <summary>
        /// Adjustment event is fired when done.
        /// </summary>
        public override Rectangle Rect
        {
            get
            {
                return this.rectValue;
            }
            set
            {
                // The delta is measured from the old origin before base.Rect replaces it. For
                // example, a move from (10,0) to (25,0) gives a delta of (15,0).
                Rectangle oldRect = this.Rect;
                Point delta = new Point(value.Left - oldRect.Left, value.Top - oldRect.Top);

                base.Rect = value;

                // notify of the adjust
                this.OnElementAdjusted(delta);
            }
        }
		#endregion //Rect

        #region GetAdjustableCursor
        /// <summary>
		/// Returns cursor to display when mouse is over this element.
        /// </summary>
        /// <param name="point">Point at which mouse is over this element.</param>
		/// <returns>Cursor to display when the mouse is over this element.</returns>
        public override Cursor GetAdjustableCursor(Point point)
        {
            if (this.SupportsLeftRightAdjustmentsFromPoint(point))
                return Infragistics.Win.AppStyling.StyleUtilities.GetCursor( 
					this, AppStyling.RoleState.Normal, Cursors.VSplit );

            if (this.SupportsUpDownAdjustmentsFromPoint(point))
				return Infragistics.Win.AppStyling.StyleUtilities.GetCursor( 
					this, AppStyling.RoleState.Normal, Cursors.HSplit ); 

            return null;
        }
        #endregion

        #region ApplyAdjustment
        /// <summary>
        /// This function is used to perform the final actions after the element has been 
        /// adjusted. Since the delta can be positive or negative the final actions might vary.
        /// This is usually not the time to allow the user to cancel the operation since the 
        /// new metrics should already have been previewed. This is just a final time to perform
        /// whatever actions should be made during the new metrics.
        /// </summary>
		/// <param name="delta">Amount by which to move this <see cref="SplitterUIElement"/>.</param>
        public override void ApplyAdjustment(Point delta)
        {
            Rectangle rect = this.Rect;
            rect.Offset(delta);
            // Writing rectValue directly bypasses the Rect setter, so ApplyAdjustment does not
            // raise OnElementAdjusted.
            this.rectValue = rect;

            this.Parent.Invalidate(false);
        }
        #endregion

        #region InitAppearance

        /// <summary>
        /// The function which will initialize an appearance structure based on the properties in this element
        /// The properties which are being resolved must be set in requestedProps or they will be ignored.  
        /// For inherited elements this function will be called and the element will be given 
        /// the opportunity to put in its values first.  Then the base element version is called where the 
        /// control and other elements are given a chance to fill in the properties they want.
        /// </summary>
        /// <param name="appearance">The AppearanceData structure which will be filled out with the resolved property values</param>
        /// <param name="requestedProps">Flags which indicate the properties which are to be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // if the back color is requested then default it here to the control background color
            if ((AppearancePropFlags.BackColor & requestedProps) != 0)
            {
                // This sets BackColor unconditionally whenever it is requested, even if it was
                // already set, unlike SpinButtonUIElement.
                appearance.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }
        #endregion

		#region DefaultThickness

        /// <summary>
        /// Returns default thickness from the SplitterUIElement.
        /// </summary>
        public virtual int DefaultThickness
        {
            get
            {
                return 7;
            }
        }
        #endregion //DefaultThickness

        #region UIRole

        /// <summary>
        /// Returns a <see cref="AppStyling.UIRole"/> instance.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                if ( this.roleCache.IsEmpty )
                    this.roleCache = new UIRoleCache( this, "SplitterBar" );

                return this.roleCache.Role;
            }
        }
        #endregion // Role
    }
}
