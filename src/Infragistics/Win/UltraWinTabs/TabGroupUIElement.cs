#region Using directives

using System;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.AppStyling;

#endregion Using directives

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Groups all the tabs together
	/// </summary>
	#region TabGroupUIElement Class

	public class TabGroupUIElement : UIElement
	{
		#region Member Variables

		private TabManager tabManager;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TabGroupUIElement"/> instance.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="tabManager">The tab manager.</param>
		public TabGroupUIElement( UIElement parent, TabManager tabManager )
			: base( parent )
		{
			this.tabManager = tabManager;
			// The manager becomes the primary context, which is how child elements find it through
			// GetContext.
			this.PrimaryContext = tabManager;
		}

		#endregion Constructor

		#region Properties

		#region TabManager

		/// <summary>
		/// The TabManager
		/// </summary>
		public TabManager TabManager
		{
			get { return this.tabManager; }
		}

		#endregion TabManager

		#endregion Properties

		#region Base Class Overrides

		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return this.TabManager.GetRole( TabManager.TabRole.ItemArea );
			}
		}

		#endregion UIRole

		#region OnMouseMove

		/// <summary>
		/// Handles the case where the mouse has moved over the UI element
		/// </summary>
		/// <param name="e">Specifies mouse event information</param>
		/// <remarks>If you override this method, you must call base.OnMouseMove to ensure that the UltraTabControl.MouseMove event is raised</remarks>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove( e );

			// Mouse moves are handed to the manager only while this element holds the capture, for
			// example during a drag.
			if (null != this.tabManager &&
				!this.tabManager.Disposed &&
				this.HasCapture )
			{
				// If we still have the capture let the TabManager handle it
				this.tabManager.MouseMoveTabGroup( e );
			}
		}

		#endregion OnMouseMove

		#region OnCaptureAborted

		/// <summary>
		/// Invoked when the element or cell loses capture for any reason
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// make sure the base class does whatever it does in this regard.
			base.OnCaptureAborted();

			if (null != this.tabManager)
				this.tabManager.ElementCaptureAborted( this );
		}

		#endregion OnCaptureAborted

		#region OnMouseUp

		/// <summary>
		/// Called when the mouse has been released
		/// <seealso cref="UIElement.MouseUp"/>
		/// </summary>
		/// <param name="e">Specifies mouse event information</param>
		/// <returns>True if the event has been consumed</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// let our base handle it.
			bool retVal = base.OnMouseUp( e );

			if (null != this.tabManager &&
				!this.tabManager.Disposed &&
				this.tabManager.MouseUpTabGroup( e ) )
				return true;

			return retVal;
		}

		#endregion OnMouseUp

        #region CancelCaptureOnEscape

        public override bool CancelCaptureOnEscape
        {
            get
            {
                // Escape cancels the capture according to the drag manager's setting whenever a
                // manager exists.
                if (this.tabManager != null)
                    return this.tabManager.DragManager.CancelOnEscape;

                return base.CancelCaptureOnEscape;
            }
        }

        #endregion //CancelCaptureOnEscape

        #endregion Base Class Overrides

        #region Methods

        #region Public Methods

        #region AddButtons

        private Rectangle AddButtons(UIElementsCollection oldElements, Rectangle workRect)
		{
			#region Read only Variables

			bool showCloseButton       = this.tabManager.ShowCloseButton( null );  

			bool showTabScrollButton   = this.tabManager.IsScrollButtonNeeded();
			bool showTabListButton     = this.tabManager.ShowTabListButton;
			NewTabButtonLocation showNewTabButton = this.tabManager.NewTabButtonLocationResolved;
			bool shouldShowNewTabButton = showNewTabButton != NewTabButtonLocation.None;

			#endregion Read only Variables
			
			#region Early return

			// With no tab displayed, the close, scroll and list buttons are pointless; the new-tab
			// button can still be shown.
			if ( null == this.tabManager.FirstDisplayedTabItem )
			{
				showCloseButton		 = false;
				showTabScrollButton  = false;
				showTabListButton    = false;
			}

			if ( showCloseButton == false &&
				 showTabScrollButton == false &&
				 showTabListButton == false &&
				 shouldShowNewTabButton == false )
				return workRect;
			
			#endregion Early Retrun
			
			#region Read only Variables

			Size buttonSize      = this.tabManager.ButtonSize;
			TabOrientation orientation = this.tabManager.TabOrientationResolved;
			VAlign alignment  = this.tabManager.ButtonAlignment;
			Rectangle groupRect	 = this.Rect;

			#endregion Read only Variables
				
			#region CloseButton

			if (showCloseButton)
			{
				TabCloseButtonUIElement btnElement =
					UIElement.ExtractExistingElement(oldElements, typeof(TabCloseButtonUIElement), true) as TabCloseButtonUIElement;

				if (null == btnElement )
					btnElement = new TabCloseButtonUIElement( this );

				// Each GetButtonRectangle call carves the button out of workRect, so the order
				// close, new-tab, scroll, list decides which button sits nearest the edge.
				btnElement.Rect                   = GetButtonRectangle( buttonSize, orientation, ref workRect, alignment, groupRect, false );
				btnElement.ToolTipItem			  = this.tabManager.ToolTipProvider;

				this.ChildElements.Add( btnElement );
			}
			#endregion CloseButton

			#region NewTab Button

			// Now we only want to do the NewTab button if we should
			if ( shouldShowNewTabButton )
			{
				switch (showNewTabButton)
				{
					case NewTabButtonLocation.Start:
					// Other locations are not placed here; only Start and RightAfterLastTab get a
					// button in this method.
					case NewTabButtonLocation.RightAfterLastTab:
					{
						NewTabButtonUIElement btnElement =
							UIElement.ExtractExistingElement(oldElements, typeof(NewTabButtonUIElement), true) as NewTabButtonUIElement;

						if (null == btnElement )
							btnElement = new NewTabButtonUIElement( this );

						// The button size is read again from the manager, because the scroll
						// branch below can change buttonSize in place.
						buttonSize = this.tabManager.ButtonSize;

						// The new-tab button is kept square and no taller than the remaining area;
						// for example ButtonSize 18 with a workRect height of 14 gives a 14x14
						// button.
						int dim = Math.Min( buttonSize.Height, workRect.Height );
						Size btnSize = new Size( dim, dim );
				
						btnElement.Rect                   = GetButtonRectangle( btnSize, orientation, ref workRect, alignment, groupRect, showNewTabButton == NewTabButtonLocation.Start );
						btnElement.ToolTipItem			  = this.tabManager.ToolTipProvider;

						this.ChildElements.Add( btnElement );
						break;
					}

					default:
						break;
				}
			}
			#endregion NewTab Button

			#region ScrollButton

			if (showTabScrollButton)
			{	
				TabScrollButtonUIElement btnElement =
					UIElement.ExtractExistingElement(oldElements, typeof(TabScrollButtonUIElement), true) as TabScrollButtonUIElement;

				bool multiRow   = this.tabManager.IsMultiRowTabStyle;
				bool horizontal = this.tabManager.IsVerticalTab;
								
				if (multiRow)
					horizontal = !horizontal;

				Orientation dir = horizontal ? Orientation.Horizontal : Orientation.Vertical;

				if ( null == btnElement )
					btnElement = new TabScrollButtonUIElement( dir, this );
				else
					btnElement.Reset( dir );

				ScrollButtonTypes spinButtonTypes = this.tabManager.ScrollButtonTypesResolved;
				// The scroll button type flags are mapped one by one onto the spin button flags;
				// when no flag is set, typesToDisplay stays 0.
				SpinButtonTypes typesToDisplay = 0;

				if ((spinButtonTypes & ScrollButtonTypes.FirstLast) != 0)
					typesToDisplay |= SpinButtonTypes.FirstOrLast;

				if ((spinButtonTypes & ScrollButtonTypes.NextPrevious) != 0)
					typesToDisplay |= SpinButtonTypes.NextOrPreviousItem;

				if ((spinButtonTypes & ScrollButtonTypes.NextPagePreviousPage) != 0)
					typesToDisplay |= SpinButtonTypes.NextOrPreviousPage;

				// One side of the button is replaced by the scroll area size; which side depends
				// on both the multi-row style and whether the tabs are vertical.
				if (multiRow)
				{
					if (this.tabManager.IsVerticalTab)
						buttonSize.Width = this.tabManager.ScrollButtonAreaSize.Height;
					else
						buttonSize.Height = this.tabManager.ScrollButtonAreaSize.Height;
				}
				else if ( this.tabManager.IsVerticalTab )
					buttonSize.Height	= this.tabManager.ScrollButtonAreaSize.Width;
				else
					buttonSize.Width	= this.tabManager.ScrollButtonAreaSize.Width;


				btnElement.SpinButtonTypes    = typesToDisplay;
				btnElement.Rect               = GetButtonRectangle( buttonSize, orientation, ref workRect, alignment, groupRect );
				// Dirty any dups so they get adjusted later for the TabScrollElement's oversized child rects logic
				btnElement.DirtyChildElements();

				this.ChildElements.Add( btnElement );
			}
			#endregion ScrollButton

			#region TabListButton

			if (showTabListButton)
			{
				TabListButtonUIElement btnElement =
					UIElement.ExtractExistingElement(oldElements, typeof(TabListButtonUIElement), true) as TabListButtonUIElement;

				if (null == btnElement )
					btnElement = new TabListButtonUIElement( this );

				buttonSize = this.tabManager.ButtonSize;

				btnElement.Rect                   = GetButtonRectangle( buttonSize, orientation, ref workRect, alignment, groupRect );
				btnElement.ToolTipItem			  = this.tabManager.ToolTipProvider;

				this.ChildElements.Add( btnElement );
			}
			#endregion TabListButton

			return workRect;
		}
		
		#endregion AddButtons
		
		#region GetButtonRectangle

		#region Converted to method overload

		/// <summary>
		/// This overload calls the full version with no extent padding.
		/// </summary>
		private static Rectangle GetButtonRectangle( Size bitmapSize, TabOrientation tabOrientation, ref Rectangle workRect, VAlign alignment, Rectangle alignmentRect, bool atStart = false )
		{
			return GetButtonRectangle(bitmapSize, tabOrientation, ref workRect, alignment, alignmentRect, 0, atStart); 
		}

		#endregion Converted to method overload
		
	
		/// <summary>
		/// Returns the rectangle of the tab close or scroll button
		/// </summary>
		/// <param name="bitmapSize">Width of the bitmap</param>
		/// <param name="tabOrientation">Tab orientation value</param>
		/// <param name="workRect">Tab client area rectangle</param>
		/// <param name="alignment">Close button alignment</param>
		/// <param name="alignmentRect">Based off which the button will be aligned</param>
		/// <param name="extentPadding">Padding added to both sides of the button's extent</param>
		/// <param name="atStart">Indicates whether the button should be positioned at the end or at the start of tabitem collection</param>
		/// <returns>Returns the calculated rectangle</returns>

		#region Changed to Internal 

		internal static Rectangle GetButtonRectangle( Size bitmapSize, TabOrientation tabOrientation, 
			ref Rectangle workRect, VAlign alignment, Rectangle alignmentRect, int extentPadding, bool atStart = false )
		{						
			// Default and Bottom keep the edge-anchored position; any other alignment moves the
			// button relative to alignmentRect.
			bool hAlign = 
				alignment == VAlign.Default ||
				alignment == VAlign.Bottom;

			switch (tabOrientation)
			{
				case TabOrientation.TopLeft:
				default:
				{
					if (atStart)
					{
						Rectangle rect = new Rectangle( workRect.Left, workRect.Bottom - bitmapSize.Height,
														bitmapSize.Width, bitmapSize.Height );
						
						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X += extentPadding;
						// bitmapSize is a local copy here, so widening it only changes how much is
						// taken from workRect. For example a width of 16 with padding 2 takes 20
						// pixels while the button itself stays 16 wide.
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						// A button placed at the start also moves workRect's origin, so the space
						// left for tabs begins after the button.
						workRect.Width -= bitmapSize.Width;
						workRect.X += bitmapSize.Width;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle(workRect.Right - bitmapSize.Width, workRect.Bottom - bitmapSize.Height,
								bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X -= extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.Width -= bitmapSize.Width;
						return rect;
					}
				}
				case TabOrientation.TopRight:
				{
					// In this orientation start and end are mirrored, so by default the button
					// goes on the left side of workRect.
					if (!atStart)
					{
						Rectangle rect = new Rectangle(workRect.Left, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X += extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.X += bitmapSize.Width;
						workRect.Width -= bitmapSize.Width;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle(workRect.Right - bitmapSize.Width, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X -= extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.Width -= bitmapSize.Width;
						return rect;
					}
				}
				case TabOrientation.BottomLeft:
				{
					if (!atStart)
					{
						Rectangle rect = new Rectangle( workRect.Right - bitmapSize.Width, workRect.Top,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X -= extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.Width -= bitmapSize.Width;

						return rect;

					}
					else
					{
						Rectangle rect = new Rectangle( workRect.Left, workRect.Top,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X += extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.Width -= bitmapSize.Width;
						workRect.X += bitmapSize.Width;
						return rect;
					}
				}
				case TabOrientation.BottomRight:
				{
					if (!atStart)
					{
						Rectangle rect = new Rectangle( workRect.Left, workRect.Top,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X += extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.X += bitmapSize.Width;
						workRect.Width -= bitmapSize.Width;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle( workRect.Right - bitmapSize.Width, workRect.Top,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.X -= extentPadding;
						bitmapSize.Width += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustVAlign( alignment, ref rect, alignmentRect );

						workRect.Width -= bitmapSize.Width;
						return rect;
					}
				}
				case TabOrientation.LeftBottom:
				{
					if ( !atStart )
					{
						Rectangle rect = new Rectangle(workRect.Right - bitmapSize.Width, workRect.Top,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y += extentPadding;
						bitmapSize.Height += extentPadding * 2;

						// For vertical tabs the vertical alignment is turned into a horizontal
						// one: Middle becomes Center and any other value Left (Right for the
						// right-side orientations).
						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Left : HAlign.Center, ref rect, alignmentRect );

						workRect.Y += bitmapSize.Height;
						workRect.Height -= bitmapSize.Height;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle( workRect.Right - bitmapSize.Width, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y -= extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Left : HAlign.Center, ref rect, alignmentRect );

						workRect.Height -= bitmapSize.Height;
						return rect;
					}
				}
				case TabOrientation.LeftTop:
				{
					if ( !atStart )
					{
						Rectangle rect	= new Rectangle(workRect.Right - bitmapSize.Width, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y -= extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Left : HAlign.Center, ref rect, alignmentRect );

						workRect.Height -= bitmapSize.Height;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle(workRect.Right - bitmapSize.Width, workRect.Top,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y += extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Left : HAlign.Center, ref rect, alignmentRect );

						workRect.Y += bitmapSize.Height;
						workRect.Height -= bitmapSize.Height;
						return rect;
					}
				}
				case TabOrientation.RightBottom:
				{
					if (!atStart)
					{
						Rectangle rect = new Rectangle( workRect.Left, workRect.Top,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y += extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Right : HAlign.Center, ref rect, alignmentRect );

						workRect.Y += bitmapSize.Height;
						workRect.Height -= bitmapSize.Height;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle(workRect.Left, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y -= extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Right : HAlign.Center, ref rect, alignmentRect );

						workRect.Height -= bitmapSize.Height;
						return rect;
					}
				}
				case TabOrientation.RightTop:
				{
					if (!atStart)
					{
						Rectangle rect = new Rectangle(workRect.Left, workRect.Bottom - bitmapSize.Height,
										bitmapSize.Width, bitmapSize.Height );

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y -= extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Right : HAlign.Center, ref rect, alignmentRect );

						workRect.Height -= bitmapSize.Height;
						return rect;
					}
					else
					{
						Rectangle rect = new Rectangle(workRect.Left, workRect.Top,
										bitmapSize.Width, bitmapSize.Height);

						// Allow for the extent padding to be added to the extent of the button, updating the location as well
						rect.Y += extentPadding;
						bitmapSize.Height += extentPadding * 2;

						if (!hAlign)
							DrawUtility.AdjustHAlign( alignment != VAlign.Middle ? HAlign.Right : HAlign.Center, ref rect, alignmentRect );

						workRect.Y += bitmapSize.Height;
						workRect.Height -= bitmapSize.Height;
						return rect;
					}
				}
			}
		}
		
		#endregion Changed to Internal 

		#endregion GetButtonRectangle

		#endregion Public Methods

		#region Private/Internal Methods

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			// The children are taken out as oldElements and the collection is cleared, so existing
			// elements can be picked out of oldElements and reused instead of being recreated.
			this.childElementsCollection		= null;

			TabManager manager = this.TabManager;

			// The inner rectangle is used so that the children do not overlap the borders.
			Rectangle clipRect = this.RectInsideBorders;	//this is important because it uses the borders also.
        
			Rectangle rect = clipRect;

			// Check for tab area margins
			Margins areaMargins = manager.TabAreaMargins;

			if (areaMargins != null)
				rect = areaMargins.AdjustRect( rect, false );

			// A rectangle left empty after the margins stops layout here, and no children are
			// added.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			
			#region Early return

			// With no visible tabs and no new-tab button there is nothing to lay out, so the
			// children collection is left empty.
			if ( this.TabManager.TabProvider.VisibleTabsCount < 1 &&
				 this.tabManager.NewTabButtonLocationResolved == NewTabButtonLocation.None )
				 return;

			#endregion Early return

			#region Read only Variables

			TabOrientation tabOrientation = manager.TabOrientationResolved;

			int selectedTabIncrease       = manager.SelectTabHeightIncrease;

			// The line height is counted only when the client edge is displayed; zero skips both
			// the edge line and the area edge element.
			int lineHeight = manager.DisplayTabClientEdge
				? manager.TabLineHeight
				: 0;

			Rectangle tabLineRect = Rectangle.Empty;
			Rectangle tabAreaEdgeRect = Rectangle.Empty;

			#endregion Read only Variables

			#region Separate Client Area and Clienet Edge

			Rectangle workRect = rect;

			if (lineHeight > 0)
			{
				switch (tabOrientation)
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						workRect.Y		+= lineHeight;
						workRect.Height -= lineHeight;
						// The edge line sits on the side facing the page; in the margin cases the
						// line is moved past the margin and that margin strip becomes the area
						// edge rectangle.
						tabLineRect	= new Rectangle( clipRect.Left, clipRect.Top, clipRect.Width, lineHeight );

						if ( areaMargins != null )
						{
							tabAreaEdgeRect = tabLineRect;
							tabAreaEdgeRect.Height = areaMargins.Top;
							tabLineRect.Y += areaMargins.Top;
						}

						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						workRect.Width -= lineHeight;
						tabLineRect	= new Rectangle( clipRect.Right - lineHeight, clipRect.Top, lineHeight, clipRect.Height ); 
						if ( areaMargins != null )
						{
							tabLineRect.X = tabLineRect.X - areaMargins.Right;
							tabAreaEdgeRect = tabLineRect;
							tabAreaEdgeRect.Width = areaMargins.Right;
							tabAreaEdgeRect.X = tabLineRect.Right;
						}
						break;

					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					default:
						workRect.Height	-= lineHeight;
						tabLineRect		= new Rectangle( clipRect.Left, clipRect.Bottom - lineHeight, clipRect.Width, lineHeight );
						if ( areaMargins != null )
						{
							tabLineRect.Y = tabLineRect.Y - areaMargins.Bottom;
							tabAreaEdgeRect = tabLineRect;
							tabAreaEdgeRect.Height = areaMargins.Bottom;
							tabAreaEdgeRect.Y = tabLineRect.Bottom;
						}
						break;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						workRect.X		+= lineHeight;
						workRect.Width	-= lineHeight;
						tabLineRect		= new Rectangle( clipRect.Left, clipRect.Top, lineHeight, clipRect.Height );
						if ( areaMargins != null )
						{
							tabAreaEdgeRect = tabLineRect;
							tabAreaEdgeRect.Width = areaMargins.Left;
							tabLineRect.X += areaMargins.Left;
						}
						break;
				}
			}
	
			#endregion Separate Client Area and Client Edge

			#region Add the close and scroll buttons; shrink wrkork rect

            workRect = this.AddButtons(oldElements, workRect);

            bool isVerticalTab = this.tabManager.IsVerticalTab;

            // Only the extent along the tabs is copied from workRect; the depth keeps rect's
            // value, so the rows still include the strip kept for the edge line.
            if (isVerticalTab)
            {
                rect.Y = workRect.Y;
                rect.Height = workRect.Height;
            }
            else
            {
                rect.X = workRect.X;
                rect.Width = workRect.Width;
            }

            #endregion Add the close and scroll buttons; shrink wrkork rect

            if (rect.Width > 0 && rect.Height > 0)
            {

                #region Layout tabs
			
                #region Read only Variables

                Rectangle topRow           = Rectangle.Empty;
                Point topRowOffset         = Point.Empty;

                // Each row is made tall enough for the line and for the selected tab's extra
                // height. For example a row of 20, a line of 2 and an increase of 2 give 24.
                int rowHeight = manager.TabRowHeight + lineHeight + selectedTabIncrease;

                int interRowSpacing        = manager.InterRowSpacingResolved;

                #endregion Read only Variables
			
                #region Get Top Row rect and offset

                switch (tabOrientation)
                {
                    case TabOrientation.BottomLeft:
                    case TabOrientation.BottomRight:
                        topRow        = new Rectangle( rect.Left, rect.Top, rect.Width, rowHeight );
                        // Rows step by the row height plus spacing minus the line and the
                        // increase, so they overlap by those amounts. With the numbers above and a
                        // spacing of 0, each row is 20 further on. The rows on top, left and right
                        // step in the opposite direction.
                        topRowOffset  = new Point( 0, rowHeight + interRowSpacing - lineHeight - selectedTabIncrease );
                        break;

                    case TabOrientation.LeftTop:
                    case TabOrientation.LeftBottom:
                        topRow        = new Rectangle( rect.Right - rowHeight, rect.Top, rowHeight, rect.Height );
                        topRowOffset  = new Point( -(rowHeight + interRowSpacing - lineHeight - selectedTabIncrease), 0 );
                        break;

                    case TabOrientation.TopLeft:
                    case TabOrientation.TopRight:
                    default:
                        topRow        = new Rectangle( rect.Left, rect.Bottom - rowHeight, rect.Width, rowHeight );
                        topRowOffset  = new Point( 0, -(rowHeight + interRowSpacing - lineHeight - selectedTabIncrease) );
                        break;

                    case TabOrientation.RightTop:
                    case TabOrientation.RightBottom:
                        topRow        = new Rectangle( rect.Left, rect.Top, rowHeight, rect.Height );
                        topRowOffset  = new Point( rowHeight + interRowSpacing - lineHeight - selectedTabIncrease, 0 );
                        break;
                }

                #endregion Get Top Row rect and offset
			
                #region Position Tab Rows

                #region Set up Variables

                // Calc the rects for the visible rows first
                int count = this.ChildElements.Count; // the starting point where we should insert the row elements
                // The start tab is found for each visible row; once the tabs run out the remaining
                // slots stay null.
                int visibleRowCount = this.TabManager.VisibleTabRowCount;

                TabRowUIElement[] newRows = new TabRowUIElement[visibleRowCount];
                ITabItem[] startTabs = new ITabItem[visibleRowCount];

                ITabItem rowFirstTab = this.TabManager.FirstDisplayedTabItem;
                int x = 0;

                // fill the array with the visible row start tab items
                for (; x < visibleRowCount; x++)
                {
                    startTabs[x] = rowFirstTab;

                    if (null != rowFirstTab)
                        rowFirstTab = this.tabManager.GetFirstTabOnNextRow(rowFirstTab);
                }

                #endregion //Set up Variables

                // Find the rows based off the start tab in on each row
                if (null != oldElements)
                {
                    for (x = 0; x < visibleRowCount; x++)
                    {
                        if (null != startTabs[x])
                        {
                            for (int i = 0; i < oldElements.Count; i++)
                            {
                                TabRowUIElement tabRow = oldElements[i] as TabRowUIElement;

                                if (null != tabRow)
                                {

                                    // A row that starts with the same tab is reused in the same
                                    // slot, and its old entry is cleared so it is not taken a
                                    // second time.
                                    if (tabRow.FirstDisplayedTabItem == startTabs[x])
                                    {
                                        oldElements[i] = null; newRows[x] = tabRow; break;
                                    }
                                }
                            }
                        }
                    }
                }

                // now loop thru again and create new rows where needed
                for (x = 0; x < visibleRowCount; x++)
                {
                    ITabItem tab = startTabs[x];

                    // A null start tab means there are no more rows, so nothing after it is laid
                    // out.
                    if (null == tab)
                        break;

                    TabRowUIElement tabRow = newRows[x];

                    if (null == tabRow && null != oldElements)
                    {
                        tabRow = UIElement.ExtractExistingElement(oldElements, typeof(TabRowUIElement), true) as TabRowUIElement;
                    }

                    if (null == tabRow)
                    {
                        tabRow = this.CreateTabRowUIElement();
                    }

                    // Reinitialize the tab row - there is special handling for buttons
                    // in tab rows that have about to be layed out.
                    tabRow.Initialize(tab);

                    tabRow.Rect = topRow;
                    // Rows are inserted at the index counted before they were added, which places
                    // them ahead of the buttons in the children collection; each row goes in at
                    // that same index, so later rows come before earlier ones.
                    this.ChildElements.Insert(count, tabRow);
                    topRow.Offset(topRowOffset);
                }
                #endregion Position Tab Rows
            }

			#endregion Layout tabs
			
			#region Create/Reuse TabLineElement

			if (lineHeight > 0)
			{
				TabLineUIElement tabLine =
					UIElement.ExtractExistingElement(oldElements, typeof(TabLineUIElement), true) as TabLineUIElement;

				if (null == tabLine )
					tabLine = new TabLineUIElement( this, this.TabManager );

				tabLine.Rect = tabLineRect;
				this.ChildElements.Add( tabLine );
			}

			#endregion Create/Reuse TabLineElement

			#region Create/Reuse TabClientAreaEdgeUIElement

			// The area edge element exists only when a margin on the edge side produced a
			// non-empty strip.
			if ( tabAreaEdgeRect.Width > 0 && tabAreaEdgeRect.Height > 0 )
			{
				TabClientAreaEdgeUIElement tabAreaEdgeElement = 
					UIElement.ExtractExistingElement( oldElements, typeof( TabClientAreaEdgeUIElement ), true ) as TabClientAreaEdgeUIElement;

				if( null == tabAreaEdgeElement )
					tabAreaEdgeElement = new TabClientAreaEdgeUIElement( this, this.TabManager );

				tabAreaEdgeElement.Rect = tabAreaEdgeRect;
				this.ChildElements.Add( tabAreaEdgeElement );
			}
			#endregion Create/Reuse TabClientAreaEdgeUIElement
		}

		#endregion PositionChildElements

		#region InitAppearance

		/// <summary>
		/// Initializes the UIElement's appearance.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure being used to resolve the element's appearance</param>
		/// <param name="requestedProps">An instance of the AppearancePropFlags enumeration indicating which property/properties need to be resolved</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The tab provider's defaults are applied first; the transparency below is only filled
			// in when the provider left it unset.
			tabManager.TabProvider.ResolveDefaultAppearance(ref appearance, ref requestedProps);

			#region Arrange colors

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
			{
				TabStyle tabStyle = this.tabManager.StyleResolved;

				// Themed backgrounds are made transparent for every style except the property page
				// styles.
				switch (tabStyle)
				{
					case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:
						break;

					default:
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
						break;
				}
			}

			#endregion Arrange colors

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region CreateTabRowUIElement

		/// <summary>
		/// Creates a new TabRowUIElement
		/// </summary>
		/// <returns>The new TabRowUIElement</returns>
		protected virtual TabRowUIElement CreateTabRowUIElement()
		{
			return new TabRowUIElement( this );
		}

		#endregion CreateTabRowUIElement

		#endregion Internal Methods

		#endregion Methods
	}

    #endregion TabGroupUIElement Class
}
