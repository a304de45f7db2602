namespace Infragistics.Win.UltraWinScrollBar
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Infragistics.Win;

    using Infragistics.Win.AppStyling;


	/// <summary>
	/// Summary description for ScrollTrackUIElement.
	/// </summary>
	public class ScrollTrackUIElement : UIElement
	{
		// Child elements that need to be cached in the class
		private ScrollThumbUIElement	scrollThumbElement;
		private	ScrollTrackSubAreaUIElement scrollTrackLeftUp,   scrollTrackRightDown;

        #region Constructor
        /// <summary>
        /// Initializes the track element
        /// </summary>
        /// <param name="parent"></param>
        public ScrollTrackUIElement(ScrollBarUIElement parent) : base(parent)
        {
        }
        #endregion //Constructor

        #region Base Class Overrides

            #region PositionChildElements

        /// <summary>
        /// Repositions the child elements of the element
        /// </summary>
		protected override void PositionChildElements()
		{
			// The list is rebuilt on every layout; the thumb and both track areas are cached and
			// added again, not recreated.
			this.ChildElements.Clear();

			Rectangle trackRect = this.RectInsideBorders;

			ScrollBarInfo scrollInfo = this.ScrollInfo;

			// Don't add the thumb element if we aren't visible and enabled or if
			// the container area will be too small to accomodate it.
			//
			if( this.Enabled == false ||
				this.Disposed == true ||
				scrollInfo == null ||
				(scrollInfo.Orientation == Orientation.Vertical && trackRect.Height < this.StyleInfo.MinThumbHeightResolved) ||
				(scrollInfo.Orientation == Orientation.Horizontal && trackRect.Width < this.StyleInfo.MinThumbWidthResolved )  )
			{
				return;
			}
			else
    
			// Set the thumb rect and position the track areas beside it
			if ( scrollInfo != null )
			{
				// Add the thumb element
				if ( this.scrollThumbElement == null )
					this.scrollThumbElement = new ScrollThumbUIElement( this );
			
				// The thumb rectangle comes from the scroll info; the track areas are sized from
				// what is left on either side of it.
				Rectangle scrollThumbRect = scrollInfo.GetScrollThumbRect( trackRect );
			
				this.scrollThumbElement.Rect = scrollThumbRect;

				this.ChildElements.Add( this.scrollThumbElement );
                
                // The thumb is drawn with the "focus" look while the scrollbar shows focus
                // (the "focus"-drawing is implemented on the basis of the Timer, because it
                // solves the problem of "extra"-Focusrectangles drawing)
                // Start the timer for focus for this thumb if needed
                if ( scrollInfo.ShowsFocus )
                {
                    // Starting or stopping the focus timer here keeps the blink in step with
                    // ShowsFocus after every layout.
                    this.scrollThumbElement.StartTimer();
                }
                else
                {
                    // Timer should be stopped if it shouldn't be drawn with the "focus" style
					this.scrollThumbElement.StopTimer();
                }

                // Now initialize and position the track areas above and below the thumb
				bool horizontal = this.ScrollInfo.Orientation == Orientation.Horizontal;
					
				// Up or left track element
				ScrollButton direction = horizontal ? ScrollButton.Left : ScrollButton.Up;
			
				// If the track element already exists, then it was used previously for a different scrollbar and you only need to change 
				// its direction and whether it's a left or an right track sub-element. You don't need to create another one
				if( this.scrollTrackLeftUp == null )
					this.scrollTrackLeftUp = new ScrollTrackSubAreaUIElement( this, direction, true );
				else
					this.scrollTrackLeftUp.Reset(direction, true);
			
				// Repeat timing and priority are copied from the scroll info on every layout, so a
				// change there takes effect at the next layout.
				this.scrollTrackLeftUp.AutoRepeatDelay = scrollInfo.AutoRepeatDelay;
				this.scrollTrackLeftUp.PriorityScrolling = this.ScrollInfo.PriorityScrolling;

				if( horizontal )
				{
					// only add when the area's width > 0
					if ( scrollThumbRect.Left > trackRect.Left )
					{
						// Example: a track starting at x 17 with the thumb at x 60 gives an area
						// 43 wide that runs from 17.
						Size size = new Size( scrollThumbRect.Left - trackRect.Left, trackRect.Height );
						scrollTrackLeftUp.Rect = new Rectangle( trackRect.Location, size );

						this.ChildElements.Add( scrollTrackLeftUp );
					}
				}
				else
				{
                    // When the thumb touches the top, the area would be empty and is left out.
                    if (scrollThumbRect.Top > trackRect.Top)
                    {
                        Size size = new Size(trackRect.Width, scrollThumbRect.Top - trackRect.Top);
                        scrollTrackLeftUp.Rect = new Rectangle(trackRect.Location, size);

                        this.ChildElements.Add(scrollTrackLeftUp);
                    }
                }
				
				// Down or right track element
				direction = horizontal ? ScrollButton.Right : ScrollButton.Down;
			
				// If the track element already exists, then it was used previously for a different scrollbar and you only need to change 
				// its direction and whether it's a left or an right track sub-element. You don't need to create another one
				if( this.scrollTrackRightDown == null )
					this.scrollTrackRightDown = new ScrollTrackSubAreaUIElement( this, direction, false );
				else
					this.scrollTrackRightDown.Reset(direction, false);

				this.scrollTrackRightDown.AutoRepeatDelay = scrollInfo.AutoRepeatDelay;
				this.scrollTrackRightDown.PriorityScrolling = this.ScrollInfo.PriorityScrolling;

				if( horizontal )
				{
					if ( scrollThumbRect.Right < trackRect.Right )
					{
						// Example: a track ending at x 200 with the thumb ending at x 120 gives an
						// area 80 wide that starts at 120.
						Size size = new Size( trackRect.Right - scrollThumbRect.Right, trackRect.Height );
						Point location = new Point(scrollThumbRect.Right, trackRect.Top);
						scrollTrackRightDown.Rect = new Rectangle(location, size );

						this.ChildElements.Add( scrollTrackRightDown );
					}
				}
				else
				{
					if ( scrollThumbRect.Bottom < trackRect.Bottom )
					{
						Size size = new Size( trackRect.Width, trackRect.Bottom - scrollThumbRect.Bottom );
						Point location = new Point( trackRect.Left, scrollThumbRect.Bottom );
						scrollTrackRightDown.Rect = new Rectangle( location, size );

						this.ChildElements.Add( scrollTrackRightDown );
					}
				}
			}
		}
        #endregion //PositionChildElements

        #region InitAppearance

        /// <summary>
        /// Gets the appearance and requestedProps from the container scrollbar UIElement instance.
        /// </summary>
        /// <param name="appearance">The appearance to retrieve.</param>
        /// <param name="requestedProps">Property ids that indicate the name of properties that need to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.StyleInfo.ResolveAppearance(ScrollBarItem.Track, UIElementButtonState.None, ref appearance, ref requestedProps);
        }

        #endregion //InitAppearance

        #region DrawBackColor

        /// <summary>
        /// Draws the background color of the element.
        /// </summary>
        /// <param name="drawParams">Parameters to use when drawing</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			// The track is hatched unless a gradient style with a second back color is set, so an
			// explicit gradient is not covered.
			bool hatchTrack = true;

			switch (drawParams.AppearanceData.BackGradientStyle)
			{
				case GradientStyle.None:
				case GradientStyle.Default:
					break;
				default:
					if (drawParams.AppearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						hatchTrack = false;
					break;
			}

			if (hatchTrack)
			{
	            Color color = drawParams.AppearanceData.GetBackColor(this.Enabled);

	            if ( color != Color.Empty )
	            {
	                // ARGB values are compared because a system color and an equal literal color
	                // are not equal as Color values.
	                if (color.ToArgb() == SystemColors.Control.ToArgb())
	                {
	                    // We are going to lighten it by filling it with 50% brightness
	                    HatchBrush brush = drawParams.CreateHatchBrush(
	                        HatchStyle.Percent50,
	                        SystemColors.ControlLightLight,
	                        color);

	                    drawParams.Graphics.FillRectangle(
	                        brush,
	                        this.RectInsideBorders);

	                    brush.Dispose();
	                    // The hatch covers the whole inner area, so the base back color is
	                    // skipped.
	                    return;
	                }
	            }
			}

            base.DrawBackColor(ref drawParams);

			// The shadow is drawn after the base fill so that it lies on top.
			if ( this.StyleInfo.ViewStyleResolved == ScrollBarViewStyle.ScenicRibbon )
				ScrollTrackUIElement.DrawScenicRibbonScrollbarTrackShadow( ref drawParams, this.StyleInfo, this.RectInsideBorders );
        }


        	#region DrawScenicRibbonScrollbarTrackShadow

			internal static void DrawScenicRibbonScrollbarTrackShadow( ref UIElementDrawParams drawParams, ScrollBarStyleInfo styleInfo, Rectangle rectInsideBorders )
			{

				#region Get gradient rect
				Rectangle rect = rectInsideBorders;
				Rectangle originalInsideBorders = rectInsideBorders;

				int edge;
				LinearGradientMode gradientMode;
				// The shadow is a 3-pixel band that starts one pixel before the leading edge and
				// fades from 10% black to transparent across the bar.
				if ( styleInfo.Orientation == Orientation.Vertical )
				{
					edge = rect.X;
					rect.X = edge - 1;

					rect.Width = 3;
					originalInsideBorders.Width = 2;

					gradientMode = LinearGradientMode.Horizontal;
				}
				else
				{
					edge = rect.Y;
					rect.Y = edge - 1;

					rect.Height = 3;
					originalInsideBorders.Height = 2;

					gradientMode = LinearGradientMode.Vertical;
				}
				#endregion Get gradient rect

				LinearGradientBrush gradientBrush = new LinearGradientBrush( rect, Color.FromArgb( 25, Color.Black ), Color.FromArgb( 0, Color.Black ), gradientMode );
				try
				{
					drawParams.Graphics.FillRectangle( gradientBrush, rect );
				}
				finally 
				{
					if ( gradientBrush != null )
						gradientBrush.Dispose(); 
				}
			}

			#endregion DrawScenicRibbonScrollbarTrackShadow

		#endregion //DrawBackColor

		#region DrawTheme

        /// <summary>
        /// Draws using UX Themes
        /// </summary>
        /// <param name="drawParams">Parameters to use when drawing</param>
        /// <returns>True if the element was drawn with themes, false otherwise</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Otherwise drawing of the scroll thumb gets skipped in themed applications.
			//
			if ( this.Enabled && this.HasChildElements )
				return false;

			ScrollBarInfo scrollInfo = this.ScrollInfo;

			if (null == scrollInfo)
				return false;

			return XPThemes.ScrollBar.DrawScrollTrack(
					scrollInfo.Orientation,
					true,
					ref drawParams,
					this.Rect,
					drawParams.InvalidRect,
					UIElementButtonState.Inactive );
		}
        #endregion //DrawTheme
        #endregion //Base Class Overrides

        #region UIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> of the element
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> An element's <b>UIRole</b> expresses its semantic purpose in the UI, and
        /// it determines the default property values to retrieve from <see cref="Infragistics.Win.AppStyling.StyleManager"/>.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
		public override UIRole UIRole { get { return this.StyleInfo.GetRole(ScrollBarItem.Track); } }
        #endregion //UIRole

        #region Private Prop
        #region ScrollInfo
        /// <summary>
        /// Returns the ScrollBarInfo instance for the owner ultrascrollbar
        /// </summary>
        private ScrollBarInfo ScrollInfo
		{
			get
			{
				ScrollBarUIElement element = this.GetAncestor (typeof(ScrollBarUIElement)) as ScrollBarUIElement;
				return element.ScrollInfo;
			}
		}
		#endregion
		#region ScrollLook
        /// <summary>
        /// Gets the resolved ScrollBarLook instance
        /// </summary>
		private ScrollBarLook ScrollLook
		{
			get
			{
				ScrollBarUIElement element = this.GetAncestor (typeof(ScrollBarUIElement)) as ScrollBarUIElement;
				return element.ScrollLook;
			}
		}
		#endregion

        #region StyleInfo

        /// <summary>
        /// Returns the resolved ScrollBarStyleInfo instance for the scroll bar
        /// </summary>
        private ScrollBarStyleInfo StyleInfo
        {
            get
            {
                ScrollBarUIElement element = this.GetAncestor(typeof(ScrollBarUIElement)) as ScrollBarUIElement;
                return element.StyleInfo;
            }
        }

        #endregion //StyleInfo

        #endregion // Private Prop       

        
    }
}
