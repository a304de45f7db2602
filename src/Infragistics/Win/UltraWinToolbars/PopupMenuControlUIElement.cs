#pragma warning disable 108,114

using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;




	
		namespace Infragistics.Win.UltraWinToolbars
		{
		
		
			/// <summary>
/// Represents the root object for a <see cref="PopupMenuUIElement"/>.
/// </summary>
public class PopupMenuControlUIElement : ControlUIElementBase
{
	#region Constructors

                    internal PopupMenuControlUIElement(PopupControlBase popupControl) : base(popupControl, popupControl.ToolbarsManager)
                    {
                        this.PrimaryContext = popupControl;
                    }

	#endregion Constructors

	#region Base Class Overrides

     /// <summary>
     /// Returns whether touch metrics are enabled on the owning toolbars manager.
     /// </summary>
     public override bool AreTouchMetricsEnabled
     {
         get { return this.ToolbarsManager.TouchMetricsEnabledResolved; }
     }

     /// <summary>
     /// Returns the sides of the drop down that display borders.
     /// </summary>
     public override Border3DSide BorderSides
     {
         get { return this.MenuAgent.DropDownBorderSides; }
     }

     /// <summary>
     /// Returns the border style of the drop down.
     /// </summary>
     public override UIElementBorderStyle BorderStyle
     {
         get { return this.MenuAgent.DropDownBorderStyle; }
     }

     /// <summary>
     /// Returns the initial capacity of the child elements array.
     /// </summary>
     protected override int ChildElementArrayCapacity
     {
         get { return 5; }
     }

	#endregion Base Class Overrides

	#region Methods

     /// <summary>
     /// Draws the borders for this element.
     /// </summary>
     /// <param name="drawParams">An instance of a structure with various useful draw parameters</param>
     protected override void DrawBorders( ref UIElementDrawParams drawParams )
     {
         // Interrupted borders are drawn where the menu meets its exclusion area.
         if ( this.MenuAgent.DrawInterruptedBorders )
         {
             Control control = this.Control;

             // A disposed or closing control cannot map screen coordinates, so this case draws no
             // border.
             if (control == null ||
                 control.IsDisposed ||
                 control.Disposing)
             {
                 return;
             }

             // Convert the rectangle into client coordinates.
             Rectangle exclusionRect = control.RectangleToClient(this.MenuAgent.ExclusionRect);

             Point endPoint1 = Point.Empty;
             Point endPoint2 = Point.Empty;

             Rectangle rect = this.Rect;

             if (exclusionRect != Rectangle.Empty)
             {
                 // Rounded border styles start with all corners rounded.
                 Corners corners = DrawUtility.IsRoundedBorderStyle(this.BorderStyle)
                     ? Corners.All
                     : Corners.None;

                 UIElementBorderWidths borderWidths = this.GetBorderWidths(this.BorderStyle, this.BorderSides);

                 Rectangle borderBounds = rect;

                 bool isInterrupted = false;

                 // When the exclusion area sits directly above the menu, the two rectangles only
                 // touch, so the exclusion is grown by one pixel vertically to make the
                 // intersection non-empty. Without the inflate, Intersect would yield an empty
                 // size and no interruption would ever be found.
                 if (exclusionRect.Bottom == rect.Top)
                 {
                     exclusionRect.Inflate(0, 1);
                     rect.Intersect(exclusionRect);

                     if (!rect.Size.IsEmpty)
                     {
                         // The exclusion rect is located above our rect.
                         isInterrupted = true;
                         // The erase line is inset one pixel on the left and two on the right so
                         // it stays inside the border corners; for a shared span from x=10 to x=50
                         // the line runs from 11 to 48 on the top row.
                         endPoint1 = new Point(rect.Left + 1, rect.Top);
                         endPoint2 = new Point(rect.Right - 2, rect.Top);
                         // If the border's inner left edge lies at or past the exclusion's left
                         // edge, the corner opens into the exclusion area, so its rounding is
                         // removed by toggling it off the rounded set.
                         if (borderBounds.Left + borderWidths.Left >= exclusionRect.Left)
                         {
                             corners ^= Corners.TopLeft;
                         }
                         if (borderBounds.Right - borderWidths.Right <= exclusionRect.Right)
                         {
                             corners ^= Corners.TopRight;
                         }
                     }
                 }
                 else if (exclusionRect.Top == rect.Bottom)
                 {
                     exclusionRect.Inflate(0, 1);
                     rect.Intersect(exclusionRect);

                     if (!rect.Size.IsEmpty)
                     {
                         // The exclusion rect is located below our rect.
                         isInterrupted = true;
                         // Bottom - 1 is the last pixel row inside the rectangle, which is where
                         // the bottom border is drawn.
                         endPoint1 = new Point(rect.Left + 1, rect.Bottom - 1);
                         endPoint2 = new Point(rect.Right - 2, rect.Bottom - 1);
                         if (borderBounds.Left + borderWidths.Left >= exclusionRect.Left)
                         {
                             corners ^= Corners.BottomLeft;
                         }
                         if (borderBounds.Right - borderWidths.Right <= exclusionRect.Right)
                         {
                             corners ^= Corners.BottomRight;
                         }
                     }
                 }
                 else if (exclusionRect.Right == rect.Left)
                 {
                     // Horizontal adjacency needs a horizontal inflate for the same reason the top
                     // and bottom cases inflate vertically.
                     exclusionRect.Inflate(1, 0);
                     rect.Intersect(exclusionRect);

                     if (!rect.Size.IsEmpty)
                     {
                         // The exclusion rect is to the left of our rect.
                         isInterrupted = true;
                         endPoint1 = new Point(rect.Left, rect.Top + 1);
                         endPoint2 = new Point(rect.Left, rect.Bottom - 2);
                         if (borderBounds.Top + borderWidths.Top >= exclusionRect.Top)
                         {
                             corners ^= Corners.TopLeft;
                         }
                         if (borderBounds.Bottom - borderWidths.Bottom <= exclusionRect.Bottom)
                         {
                             corners ^= Corners.BottomLeft;
                         }
                     }
                 }
                 else if (exclusionRect.Left == rect.Right)
                 {
                     exclusionRect.Inflate(1, 0);
                     rect.Intersect(exclusionRect);

                     if (!rect.Size.IsEmpty)
                     {
                         // The exclusion rect is to the right of our rect.
                         isInterrupted = true;
                         endPoint1 = new Point(rect.Right - 1, rect.Top + 1);
                         endPoint2 = new Point(rect.Right - 1, rect.Bottom - 2);
                         if (borderBounds.Top + borderWidths.Top >= exclusionRect.Top)
                         {
                             corners ^= Corners.TopRight;
                         }
                         if (borderBounds.Bottom - borderWidths.Bottom <= exclusionRect.Bottom)
                         {
                             corners ^= Corners.BottomRight;
                         }
                     }
                 }

                 // The full border is always drawn first, and the erase line is then painted over
                 // it. Swapping these two steps would let the border overwrite the gap.
                 drawParams.DrawBorders(this.BorderStyle, this.BorderSides, corners,
                     drawParams.AppearanceData.BorderColor, drawParams.AppearanceData.BorderColor2, drawParams.AppearanceData.BorderColor3DBase, this.Rect, drawParams.InvalidRect);
                 
                 // No touching edge was found, so the normal border stands as drawn.
                 if (isInterrupted == false)
                     return;

                 // Draw over the border where it meets the exclusion area.
                 Pen linePen;

                 // The erase line must match the colour next to the border, and that colour comes
                 // from a different source under the OfficeXP style.
                 if (this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
                 {
                     linePen = drawParams.GetPen(DrawCache.PenType.Solid, XPItemColor.MenuIconArea);
                 }
                 else
                 {
                     linePen = drawParams.GetPen(DrawCache.PenType.Solid, this.ToolbarsManager.MSColors.MenuDroppedBackColor);
                 }

                 drawParams.Graphics.DrawLine(linePen, endPoint1, endPoint2);
                 return;
             }

             // Interrupted-border mode with an empty exclusion rect draws nothing at all, and the
             // base border is not used as a fallback.
             return;
         }

         base.DrawBorders(ref drawParams);
     }

     /// <summary>
     /// Initializes the <paramref name="appearance"/> using the resolved properties specified by <paramref name="requestedProps"/>.
     /// </summary>
     /// <param name="appearance">An <see cref="AppearanceData"/> reference.</param>
     /// <param name="requestedProps">The properties to be resolved in <paramref name="appearance"/>.</param>
     protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
     {
         // The ToolbarsManager can be null when the element is used at design time before the manager has been accessed.
         if ( this.ToolbarsManager != null )
         {
             this.ToolbarsManager.ResolvePopupAppearance(this.PopupControl.MenuAgent.PopupTool, this.UIRole, ref appearance, ref requestedProps);
         }

         // Made this call last so the default appearance could be overridden, if the DefaultAppearance is specified for the popup.
         base.InitAppearance(ref appearance, ref requestedProps);
     }

     /// <summary>
     /// Returns the UIRole of the menu agent.
     /// </summary>
     public override Infragistics.Win.AppStyling.UIRole UIRole
     {
     	get
     	{
     		MenuAgentBase menuAgent = this.MenuAgent;
     		if (menuAgent != null) 
			{
     			return menuAgent.UIRole;
			}

     		return null;
     	}
     }

        /// <summary>
        /// Positions the child elements of the element.
        /// </summary>
        protected override void PositionChildElements()
        {
            Rectangle sideStripRect = Rectangle.Empty;

            Rectangle insideBorders = this.RectInsideBorders;
            Rectangle nonClientRect = insideBorders;
            Rectangle tearawayRect = new Rectangle(0, nonClientRect.Y, 0, 0);

            // Remember the existing elements before the child elements are repositioned.
            UIElementsCollection existingElements = this.ChildElements;

            bool hasVisibleResizableItems = false;

            // The grip strip is reserved only when at least one resizable item is actually shown.
            // When non-recently-used items are hidden, an item counts only if it is recently used.
            if ( this.MenuAgent.AllowResizeResolved )
            {
                foreach ( MenuItemBase menuItem in this.MenuAgent.MenuItems )
                {
                    if ( menuItem.AllowResize &&
                        ( menuItem.RecentlyUsed || this.MenuAgent.HideNonRecentlyUsedItems == false ) )
                    {
                        hasVisibleResizableItems = true;
                        break;
                    }
                }
            }

            this.childElementsCollection = null;

            if ( hasVisibleResizableItems )
            {
                // This is the 11-pixel grip height, possibly scaled for touch mode.
                // InitializeResizeGrabHandle must use the same value, or the grip and the reserved
                // space will disagree.
                int newNonClientHeight = this.PopupControl.ToolbarsManager.AdjustHeightForTouchMode( 11, false );
                if ( this.MenuAgent.GrabHandleLocation == GrabHandleLocation.TopLeft ||
                     this.MenuAgent.GrabHandleLocation == GrabHandleLocation.TopRight )
                {
                    // A top grip moves the content down. A bottom grip only removes height.
                    nonClientRect.Y += newNonClientHeight;
                }

                nonClientRect.Height -= newNonClientHeight;
            }

            if ( this.MenuAgent.AllowTearaway )
            {
                PopupMenuTearawayStripUIElement tearaway = (PopupMenuTearawayStripUIElement)UIElement.ExtractExistingElement(existingElements, typeof(PopupMenuTearawayStripUIElement), true);
                if (tearaway == null)
                {
                    tearaway = new PopupMenuTearawayStripUIElement(this);
                }

                // Position the tear away strip.
                tearawayRect = nonClientRect;
                // Padding is applied on both sides, so the width shrinks by twice the padding;
                // with a padding of 2, a width of 100 becomes 96.
                tearawayRect.X += this.ToolbarsManager.Metrics.PaddingAroundMenuitem;
                tearawayRect.Width -= 2 * this.ToolbarsManager.Metrics.PaddingAroundMenuitem;
                tearawayRect.Y = nonClientRect.Y + this.ToolbarsManager.Metrics.PaddingAroundMenuitem;
                tearawayRect.Height = this.ToolbarsManager.Metrics.TearawayStripHeight;

                tearaway.Rect = tearawayRect;

                this.ChildElements.Add(tearaway);
            }
            else
            {
                // Reset the tearawayRect
                tearawayRect = new Rectangle( 0, nonClientRect.Y, 0, 0 );
            }

            // If this is a Tool bar popup style, the item area takes all the space.
            if (this.MenuAgent.PopupStyle == PopupStyle.Toolbar)
                return;

            // The side strip uses the full height below the tear-away strip. When it is hidden,
            // sideStripRect stays empty and its width of zero leaves the item area unshifted.
            PopupMenuSideStripUIElement sideStrip;

            // Position the side strip.
            if (this.MenuAgent.IsSideStripVisible)
            {
                sideStrip = (PopupMenuSideStripUIElement)UIElement.ExtractExistingElement(existingElements, typeof(PopupMenuSideStripUIElement), true);
                if (sideStrip == null)
                {
                    sideStrip = new PopupMenuSideStripUIElement(this);
                }

                sideStripRect = nonClientRect;
                sideStripRect.Y = tearawayRect.Bottom; // Position the side strip right below the tearaway stip.
                sideStripRect.Height = nonClientRect.Bottom - sideStripRect.Y; // The rest of the height is assigned to the side strip.
                sideStripRect.Width = this.MenuAgent.SideStripWidth;

                sideStrip.Rect = sideStripRect;

                this.ChildElements.Add(sideStrip);
            }

            // Position the item area.  It takes whatever is left after the side strip.
            PopupMenuItemAreaUIElement itemAreaElement = (PopupMenuItemAreaUIElement)UIElement.ExtractExistingElement(existingElements, typeof(PopupMenuItemAreaUIElement), true);
            if (itemAreaElement == null)
            {
                itemAreaElement = new PopupMenuItemAreaUIElement(this, this.MenuAgent);
            }
            else
            {
                // We need to update the PrimaryContext of the item area when it is reused because it may have been reused by another element
                // and then may come back out in the popup control.
                itemAreaElement.InitializeElement(this.MenuAgent);
            }

            Rectangle itemAreaRect = nonClientRect;
            itemAreaRect.Y = tearawayRect.Bottom;
            itemAreaRect.Height = nonClientRect.Bottom - itemAreaRect.Y;
            itemAreaRect.X += sideStripRect.Width;
            itemAreaRect.Width -= sideStripRect.Width;
            itemAreaElement.Rect = itemAreaRect;

            this.ChildElements.Add(itemAreaElement);

            if (hasVisibleResizableItems)
            {
                PopupMenuResizeHandleUIElement resizeHandleElement =
                    (PopupMenuResizeHandleUIElement)UIElement.ExtractExistingElement(existingElements, typeof(PopupMenuResizeHandleUIElement), true);

                if (resizeHandleElement == null)
                {
                    resizeHandleElement = new PopupMenuResizeHandleUIElement(this, this.PopupControl);
                    // Set only when the grip is first created. A reused grip keeps the value it
                    // already has.
                    resizeHandleElement.ForceUpdateOnAdjustment = true;
                }

                this.InitializeResizeGrabHandle(resizeHandleElement, insideBorders);
                this.ChildElements.Add(resizeHandleElement);
            }
        }

        /// <summary>
        /// Sizes the grip to the full inner width and the touch-adjusted 11-pixel height, then
        /// places it at the top or bottom edge.
        /// </summary>
        private void InitializeResizeGrabHandle(PopupMenuResizeHandleUIElement resizeHandleElement, Rectangle dropDownRectInsideBorder)
        {
            Rectangle rect = dropDownRectInsideBorder;
            rect.Height = this.PopupControl.ToolbarsManager.AdjustHeightForTouchMode(11, false);

            resizeHandleElement.MinimumSize = this.PopupControl.MinimumDropDownSize;
            resizeHandleElement.MaximumSize = this.PopupControl.MaximumDropDownSize;

            // When the minimum and maximum widths are equal, only the height can change, so a
            // corner grip becomes a plain top or bottom grip. In this case a Left or Right
            // location leaves the grip's previous location unchanged.
            if (resizeHandleElement.MinimumSize.Width == resizeHandleElement.MaximumSize.Width)
            {
                switch (this.MenuAgent.GrabHandleLocation)
                {
                    case GrabHandleLocation.BottomLeft:
                    case GrabHandleLocation.BottomRight:
                        resizeHandleElement.GrabHandleLocation = GrabHandleLocation.Bottom;
                        break;

                    case GrabHandleLocation.TopLeft:
                    case GrabHandleLocation.TopRight:
                        resizeHandleElement.GrabHandleLocation = GrabHandleLocation.Top;
                        break;
                }
            }
            else
            {
                resizeHandleElement.GrabHandleLocation = this.MenuAgent.GrabHandleLocation;
            }

            switch (resizeHandleElement.GrabHandleLocation)
            {
                case GrabHandleLocation.Top:
                case GrabHandleLocation.TopLeft:
                case GrabHandleLocation.TopRight:
                    rect.Y = dropDownRectInsideBorder.Top;
                    break;

                case GrabHandleLocation.Bottom:
                case GrabHandleLocation.BottomLeft:
                case GrabHandleLocation.BottomRight:
                    rect.Y = dropDownRectInsideBorder.Bottom - rect.Height;
                    break;

                case GrabHandleLocation.Left:
                case GrabHandleLocation.Right:
                // Side and unknown locations fall back to the bottom edge.
                default:
                    rect.Y = dropDownRectInsideBorder.Bottom - rect.Height;
                    break;
            }

            resizeHandleElement.Rect = rect;
        }

	#endregion Methods

	#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the UltraToolbarsManager instance.
		/// </summary>
        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.MenuAgent.ToolbarsManager; }
        }

		#endregion Public Properties

		#region Private Properties

			#region MenuAgent

                    internal MenuAgentBase MenuAgent
                    {
                        get { return this.PopupControl.MenuAgent; }
                    }

			#endregion MenuAgent

			#region PopupControl

            internal PopupControlBase PopupControl
            {
                // This is null if PrimaryContext is not a popup control, and then MenuAgent and
                // ToolbarsManager would throw.
                get { return this.PrimaryContext as PopupControlBase; }
            }

			#endregion PopupControl

		#endregion Private Properties

	#endregion Properties

		}

	/// <summary>
	/// Represents an area that displays the menu items and optionally the descriptions of the <see cref="MenuItemBase"/>
	/// instances associated with a menu.
	/// </summary>
	/// <remarks>
	/// <p class="body">This element contains a list of <see cref="MenuItemUIElementBase"/>-derived element instances
	/// that represent each <see cref="MenuItemBase"/> instance associated with the menu.
	/// </p>
	/// </remarks>
	public sealed class PopupMenuItemAreaUIElement : MenuItemAreaUIElement
	{
		#region Member Variables

		private System.Windows.Forms.AccessibleObject accessibilityObject;

		#endregion Member Variables

		#region Constructor

			internal PopupMenuItemAreaUIElement( UIElement parent, MenuAgentBase menuAgent ) : base( parent, menuAgent )
			{
				this.PrimaryContext = menuAgent;
			}

		#endregion Constructor

		#region Base Class Overrides

			#region AccessibilityInstance

		// Uses a cached AccessibleObject
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
			{
				get
				{
					// The accessible object is created once and reused, so all accessibility
					// clients see a single stable instance.
					if ( this.accessibilityObject == null )
					{
						this.accessibilityObject = new UIElementAccessibleObject( this, System.Windows.Forms.AccessibleRole.Grouping ).AccessibleObject;
					}

					return this.accessibilityObject;
				}
			}

			#endregion AccessibilityInstance

			#region DrawBackColor

			// Also draw the back color of the icon area.
			protected override void DrawBackColor( ref UIElementDrawParams drawParams )
			{
			    // The icon-column colour must be painted after the base back colour, or the base
			    // fill would cover it.
			    base.DrawBackColor( ref drawParams );

			    ToolbarsManagerUtilities.DrawIconAreaBackColor( ref drawParams, false, drawParams.InvalidRect, this.RectInsideBorders, this.MenuAgent, this );
			}

			#endregion DrawBackColor

			#region DrawImageBackground

			protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
			{
				base.DrawImageBackground( ref drawParams );

				// Also draw the back color of the icon area.
				if ( drawParams.AppearanceData.ImageBackground != null )
					ToolbarsManagerUtilities.DrawIconAreaBackColor( ref drawParams, false, drawParams.InvalidRect, this.RectInsideBorders, this.MenuAgent, this );

				ToolbarsManagerUtilities.DrawIconAreaImageBackground( ref drawParams, false, this.Enabled, drawParams.InvalidRect, this.RectInsideBorders, this.MenuAgent, this );
			}

			#endregion DrawImageBackground

			#region InitAppearance

		// Call the MenuAgent method to resolve the UIRole and properties together.
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.MenuAgent.ResolveMenuAppearance( ref appearance, ref requestedProps, this );
		}

			#endregion InitAppearance

			#region IsAccessibleElement

			/// <summary>
			/// Returns true since this element is accessible.
			/// </summary>
			public override bool IsAccessibleElement
			{
				get { return true; }
			}

			#endregion IsAccessibleElement

			#region OnMouseEnter

		// We need to notify the DropdownCloseupManager of the mouse enter event in order to prevent delay-hiding of the dropdown off a 
		// split popup tool.
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			UltraToolbarsManager ultraToolbarsManager = this.ToolbarsManager;

			// ToolbarsDropdownCloseupManager is used only for ApplicationMenu.
			if ( ultraToolbarsManager != null && this.MenuAgent.IsParentLeftApplicationMenu )
			{
				ultraToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest();
				ultraToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( this.MenuAgent );
			}
		}

			#endregion OnMouseEnter

		#endregion Base Class Overrides

		#region Private Properties

			#region PopupControl

                    internal PopupControlBase PopupControl
                    {
                        get { return this.Control as PopupControlBase; }
                    }

			#endregion PopupControl

			#region ToolbarsManager

            internal UltraToolbarsManager ToolbarsManager
            {
                get { return this.PopupControl.ToolbarsManager; }
            }
            #endregion ToolbarsManager

		#endregion Private Properties

		#region Internal Methods

			#region InitializeElement

		/// <summary>
		/// Initializes the element for reuse in a popup.
		/// </summary>
		/// <param name="menuAgent">The controlling <see cref="MenuAgentBase"/>.</param>
		internal void InitializeElement( MenuAgentBase menuAgent )
		{
			this.PrimaryContext = menuAgent;
		}

			#endregion InitializeElement

		#endregion Internal Methods

		#region Private Methods

			#region RefreshControlContainerHostRegion

		private void RefreshControlContainerHostRegion()
		{
			// get the popup menu agent
			PopupMenuAgent agent = (PopupMenuAgent)this.GetContext( typeof(PopupMenuAgent) );

			// if there is no agent then exit
			if ( agent == null )
				return;

			// get the popup menu tool
			PopupMenuTool popupMenuTool = agent.PopupTool as PopupMenuTool;

			// if there is not popup menu tool or no container host exists then exit
			if ( popupMenuTool == null || popupMenuTool.ControlContainerHost == null )
				return;

			// clear the existing region
			popupMenuTool.ControlContainerHost.Region = null;

			Region region = null;

			// loop all the children elements
			foreach ( var child in this.ChildElements )
			{
				// if not a control container then continue
				ControlContainerToolMenuItemUIElement element = child as ControlContainerToolMenuItemUIElement;
				if ( element == null )
					continue;

				// Each control container item positions its control and adds its own bounds to the
				// shared region, which starts out null.
				element.PositionContainedControl( ref region );
			}

			// if there is not any region then exit
			if ( region == null )
				return;

			// reset the popup menu tool container host region
			popupMenuTool.ControlContainerHost.Region = region;
		}

			#endregion RefreshControlContainerHostRegion

			#region PositionChildElements

		protected override void PositionChildElements()
		{
			// Items are laid out before the container region is refreshed, because the region is
			// built from the positioned item elements.
			PositionMenuItems( this.MenuAgent.MenuItems, this.MenuAgent.GetFirstItemIndex( this ) );

			// refresh the control container region
			this.RefreshControlContainerHostRegion();
			
		}

			#endregion PositionChildElements

		#endregion Private Methods
	}

	/// <summary>
	/// Represents the image area of the <see cref="PopupMenuItemUIElement"/> and <see cref="PopupMenuSubItemUIElement"/> items.
	/// </summary>
	public class PopupMenuItemImageAreaUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="PopupMenuItemImageAreaUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public PopupMenuItemImageAreaUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion // Constructor

		#region Base class overrides

			#region BorderStyle

		/// <summary>
		/// Gets the <see cref="UIElementBorderStyle"/> for this element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The PopupMenuItemAreaUIElement draws the borders for this element
				return UIElementBorderStyle.None;
			}
		}

			#endregion // BorderStyle

			#region DrawBackColor

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// With an item in its normal state, the base back colour is used unchanged.
			if ( ! this.MenuItem.DrawAsActive &&
				 ! this.MenuItem.DrawAsPressed )
			{
				base.DrawBackColor( ref drawParams );
				return;
			}

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle;

			if ( this.MenuItem.DrawAsPressed )
			{
				appearance.BackHatchStyle = BackHatchStyle.Percent50;
				appearance.BackColor2 = Color.White;
				appearance.BackGradientStyle = GradientStyle.None;
				// For a pressed item the hatch, second colour and gradient are fixed here and
				// removed from the request, so that ResolveAppearance will not replace them.
				unchecked { flags &= ~ (AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle); }
			}

			this.MenuItem.ResolveAppearance( ref appearance, ref flags, false );

			// Adjust the rect to make sure the active and pressed background entirely covers the item border.
			Rectangle rect = this.Rect;
			// The fill is grown one pixel on each side to cover the item border, and clipped to
			// the parent's inner rect.
			rect.Inflate( 1, 1);

			drawParams.DrawBackColor(ref appearance, this.Parent.RectInsideBorders, rect, true);
		}

			#endregion // DrawBackColor

			#region InitAppearance

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The AppStyling is handled in MenuItemBase.ResolveAppearance
			this.MenuItem.ResolveAppearance( ref appearance, ref requestedProps, false );
		}

			#endregion // InitAppearance

        #region MenuItem

        /// <summary>
        /// Returns the <see cref="MenuItemBase"/> represented by the parent <see cref="PopupMenuItemUIElement"/>.
        /// </summary>
        internal MenuItemBase MenuItem
        {
            get
            {
                // MenuItem and ToolbarsManager return null when this element has no
                // PopupMenuItemUIElement ancestor. PositionChildElements and DrawBackColor use
                // MenuItem without a null check.
                PopupMenuItemUIElement element = this.GetAncestor( typeof( PopupMenuItemUIElement ) ) as PopupMenuItemUIElement;
                if ( element != null )
                    return element.MenuItem;

                return null;
            }
        }

        #endregion MenuItem

        #region ToolbarsManager

        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                PopupMenuItemUIElement element = this.GetAncestor( typeof( PopupMenuItemUIElement ) ) as PopupMenuItemUIElement;
                if ( element != null )
                    return element.ToolbarsManager;

                return null;
            }
        }
        #endregion ToolbarsManager

            #region PositionChildElements

		protected override void PositionChildElements()
		{
			UIElementsCollection existing = this.ChildElements;
			this.childElementsCollection = null;

			// The image is padded because the hot state elements are scaled by 1 pixel in all directions
			bool addPaddingToImage = this.MenuItem.MenuAgent.ShouldShowAddRemoveCheckColumn( this.MenuItem );

			// Items that show their state as a check mark get only a check mark element, and only
			// while pressed. They never show an image.
			if ( this.MenuItem.DrawStateUsingCheckmark )
			{
				if (  this.MenuItem.DrawAsPressed )
				{
					CheckMarkUIElement checkMark = (CheckMarkUIElement)UIElement.ExtractExistingElement(existing, typeof(CheckMarkUIElement), true);
					if ( checkMark == null )
					{
						checkMark = new CheckMarkUIElement( this, this.ToolbarsManager );
					}
					checkMark.Initialize( this.MenuItem.DrawAsActive );
					Rectangle checkMarkRect = this.RectInsideBorders;

					Size imageSize = this.MenuItem.MenuAgent.GetImageSize( MenuItem );
					checkMarkRect.Height = imageSize.Height;
					checkMarkRect.Width = imageSize.Width;

					// The element is centred within the inner area; an inner width of 24 and an
					// image width of 16 gives an X offset of 4.
					checkMarkRect.X += ( RectInsideBorders.Width - checkMarkRect.Width ) / 2;
					checkMarkRect.Y += ( RectInsideBorders.Height - checkMarkRect.Height ) / 2;

					// Without the add/remove check column, the glyph is grown one pixel on each
					// side for the hot border.
					if ( ( this.MenuItem.DrawAsActive && ! addPaddingToImage ) || ( this.MenuItem.DrawAsPressed && ! addPaddingToImage ) )
						checkMarkRect.Inflate( 1, 1 );

					checkMark.Rect = checkMarkRect;
					this.ChildElements.Add( checkMark );
				}
			}
			else if ( this.MenuItem.DisplayImage )
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

				this.MenuItem.ResolveAppearance( ref appData, ref flags, this.MenuItem.DrawAsActive );

				// No element is added when there is no image or when the image cannot be resolved
				// from the image list.
				if ( appData.Image != null )
				{
					Image image = appData.GetImage( this.MenuItem.ImageList );
					if ( image != null )
					{
						ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( existing, typeof( ImageUIElement ), true );
						if ( imageElement == null )
						{
							imageElement = new ImageUIElement( this, image );
						}
						else
						{
							imageElement.Image = image;
						}
						// The pressed state takes priority over the active state when choosing the
						// image border.
						if ( this.MenuItem.DrawAsPressed && ! this.MenuItem.MenuAgent.ShouldShowAddRemoveCheckColumn( this.MenuItem ) )
							imageElement.BorderStyle = UIElementBorderStyle.InsetSoft;
						else if ( this.MenuItem.DrawAsActive && ! addPaddingToImage)
							imageElement.BorderStyle = UIElementBorderStyle.RaisedSoft;
						else
							imageElement.BorderStyle = UIElementBorderStyle.None;

						// Apply the ScaledImage property of the tool to the image as well.
						imageElement.Scaled = this.ToolbarsManager.ShouldScaleImage( image.Size,
							this.MenuItem.MenuAgent.GetImageBaseSize( this.MenuItem ) );
						if ( null != this.MenuItem.Tool )
						{	
							// Also pass along disabled color remap related information.
							imageElement.ColorMaps = this.MenuItem.Tool.GetColorRemapTable( appData.Image, false, false );
						}
						
						Rectangle imageRect = this.RectInsideBorders;

						Size imageSize = this.MenuItem.MenuAgent.GetImageSize( MenuItem );
						imageRect.Height = imageSize.Height;
						imageRect.Width = imageSize.Width;

						imageRect.X += ( RectInsideBorders.Width - imageRect.Width ) / 2;
						imageRect.Y += ( RectInsideBorders.Height - imageRect.Height ) / 2;

						if ( ( this.MenuItem.DrawAsActive && ! addPaddingToImage ) ||
							( this.MenuItem.DrawAsPressed && ! addPaddingToImage ) )
							imageRect.Inflate( 1, 1 );

						imageElement.CenterImage = true;
						imageElement.Rect = imageRect;
						this.ChildElements.Add( imageElement );
					}
				}
			}
		}

			#endregion // PositionChildElements
		#endregion // Base class overrides
	}

}
