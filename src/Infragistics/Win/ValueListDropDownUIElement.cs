using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	/// <summary>
	/// UIElement which represent any ValueListDropDown region
	/// </summary>
	public class ValueListDropDownUIElement : ControlUIElementBase
	{
		private ValueListDropDown owningControl = null;

		#region Constructor

		internal ValueListDropDownUIElement( ValueListDropDown owningControl, IUltraControl ultraControl )
            :
            base(owningControl, ultraControl)
		{
			this.owningControl = owningControl;
		}

		#endregion // Constructor

		#region Properties

        #region BorderStyle
		/// <summary>
		/// Rounded border for the Office display styles, solid otherwise.
		/// </summary>

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// With no owner the border falls back to solid.
				IValueListOwner owner = this.owningControl.ValueListOwner;

				if ( owner != null )
				{
					switch(owner.DisplayStyle)
					{
						case EmbeddableElementDisplayStyle.Office2007:
						case EmbeddableElementDisplayStyle.ScenicRibbon:
						case EmbeddableElementDisplayStyle.Office2010:
						case EmbeddableElementDisplayStyle.Office2013:
							return UIElementBorderStyle.Rounded1;
					}
				}

				return UIElementBorderStyle.Solid;
			}
		}
        #endregion // BorderStyle

		#region IsBorderThemed

		private bool IsBorderThemed
		{
			get
			{
				// Rounded Office borders are always drawn by the element, never by the theme.
				if ( UIElementBorderStyle.Rounded1 == this.BorderStyle )
					return false;

				IUltraControl uctl = UltraControl;
				if ( null == uctl || ! uctl.SupportThemes || ! XPThemes.IsThemeActive )
					return false;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = ValueListDropDownAppearanceManager.BorderPropFlags 
                    | AppearancePropFlags.ThemedElementAlpha;
				this.InitAppearance( ref appData, ref flags );
				
				// A theme that is active but made fully transparent through the appearance counts
				// as unthemed.
				if ( Alpha.Transparent == appData.ThemedElementAlpha )
					return false;

				return true;
			}
		}		

		#endregion // IsBorderThemed

		#region DrawTheme	
	
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			if ( !this.IsBorderThemed )
				return false;

			// Draw the back color and image background.
			this.DrawBackColor( ref drawParams );
			this.DrawImageBackground( ref drawParams );			

			// Draw the themed background.
			//
			return XPThemes.TreeView.DrawBackground( true, ref drawParams, this.Rect, drawParams.InvalidRect );
		}

		#endregion // DrawTheme

		#region ClipChildren

		protected override bool ClipChildren { get { return true; } }

		#endregion //ClipChildren
		#region InitAppearance
		/// <summary>
		/// Sets up the appearance structure passed by setting the property values
		/// and turning the appropriate Flag in AppearancePropFlags.
		/// </summary>

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			IValueListOwner owner = this.owningControl.ValueListOwner;

			bool isOfficeStyle = false;

			if ( owner != null )
			{
				switch(owner.DisplayStyle)
				{
					case EmbeddableElementDisplayStyle.Office2007:
					case EmbeddableElementDisplayStyle.ScenicRibbon:
					case EmbeddableElementDisplayStyle.Office2010:
					case EmbeddableElementDisplayStyle.Office2013:
						isOfficeStyle = true;
						break;
				}
			}

			// The Office styles keep both border and background properties; the other styles
			// resolve only the border and leave a transparent background.
			if ( isOfficeStyle )
			{
				// Set supported flags first -- let the appearance override our settings
				AppearancePropFlags supportedFlags = ValueListDropDownAppearanceManager.BorderPropFlags | 
					ValueListDropDownAppearanceManager.BackgroundPropFlags;

				requestedProps = requestedProps & supportedFlags;
			}
			else
			{
				// Otherwise the element's background is transparent.
				appearance.BackColor = Color.Transparent;

				// Set supported flags first -- let the appearance override our settings
				AppearancePropFlags borderFlag = ValueListDropDownAppearanceManager.BorderPropFlags;

				requestedProps = requestedProps & borderFlag;
			}

			// Call the method on the manager so the logic can be shared
            owningControl.AppearanceManager.ResolveValueListAppearance( ref appearance, requestedProps );

			ValueListDropDownAppearanceManager.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps );

		}
		#endregion InitAppearance
		#region PositionChildElements
	
		/// <summary>
		/// Positions child elements of this UIElement. Derived classes	must
		/// overrride it to create childelements and children of childelements etc
		/// and position them.
		/// This method will be called after the rect for this UIElement
		/// is set and before the first draw.
		/// </summary>
		protected override void PositionChildElements() 
		{
			UIElementsCollection childElements	= this.ChildElements;

			// clear out any existing elements
			this.childElementsCollection = null;

			Rectangle rectInsideBorders = this.RectInsideBorders;

            // Decided from the height inside the borders, so the width reserved for the scroll bar
            // matches the list that is actually shown.
            bool needsVerticalScrollbar = owningControl.ScrollManager.NeedsVerticalScrollbar(rectInsideBorders.Height);

			Rectangle valueListItemsContainerRect = rectInsideBorders;

			// Get the scrollbar width off the owning control if one is hooked in
			int verticalScrollBarWidth;
            if ( null != this.owningControl )
            {
                ValueListDropDownScrollManager sm = this.owningControl.ScrollManager;
                if ( null != sm )
                {
                    Infragistics.Win.UltraWinScrollBar.ScrollBarLook look = 
                        sm.HasVScrollBarInfo ? sm.VScrollBarInfo.GetScrollBarLookIfAllocated( ) : null;
                    verticalScrollBarWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( this.owningControl,
                        look, this.owningControl.ComponentRole );
                }
                else
                {
                    verticalScrollBarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( this.owningControl );
                }
            }
            else
            {
                verticalScrollBarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( this.Control );
            }

			// The scroll bar takes its width from the right side of the item container.
			if ( needsVerticalScrollbar )
				valueListItemsContainerRect.Width -= verticalScrollBarWidth;

			ValueListItemContainerUIElement valueListItemContainer
				= UIElement.ExtractExistingElement(childElements,
					typeof(ValueListItemContainerUIElement), true)
					as ValueListItemContainerUIElement;

			if (valueListItemContainer == null)
				valueListItemContainer = new ValueListItemContainerUIElement(this);

			valueListItemContainer.Rect = valueListItemsContainerRect;

			ChildElements.Add(valueListItemContainer);


			// add the scroll bar but only if we need it
			if (needsVerticalScrollbar)
			{
				// Get the scroll bar info from the owning control
				Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo = 
						this.owningControl.ScrollManager.VScrollBarInfo;

				Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarUIElement
					= UIElement.ExtractExistingElement( 
						childElements, 
						typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement), 
						true ) as Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement;

				if ( scrollBarUIElement == null ) 
					scrollBarUIElement = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement( this, scrollBarInfo );

				Rectangle scrollbarRect = rectInsideBorders;

				scrollbarRect.Width = verticalScrollBarWidth;
				// Placed directly after the narrowed container so the two together fill the inside
				// width.
				scrollbarRect.X = valueListItemsContainerRect.Right;

				scrollBarUIElement.Rect = scrollbarRect;

				ChildElements.Add( scrollBarUIElement );
			}
		}

		#endregion PositionChildElements

        #region DrawBackColor

        /// <summary>
        /// Overridden. Erases the background if there is one.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
			IValueListOwner owner = this.owningControl.ValueListOwner;

			if ( owner == null )
				return;

			// Only erase the background for the Office display styles.
			//
			switch(owner.DisplayStyle)
			{
				case EmbeddableElementDisplayStyle.Office2007:
				case EmbeddableElementDisplayStyle.ScenicRibbon:
				case EmbeddableElementDisplayStyle.Office2010:
				case EmbeddableElementDisplayStyle.Office2013:
					base.DrawBackColor( ref drawParams );
					break;
			}
        }

		#endregion // DrawBackColor

		#region DrawImageBackground

        /// <summary>
        /// Overridden. Does not draw an image background.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
			// Don't draw image background for ValueListDropDown
			//
        }

		#endregion // DrawImageBackground

		#region SupportsVerticalMousePanning

		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				return this.owningControl.ScrollManager.NeedsVerticalScrollbar( this.RectInsideBorders.Height );
			}
		}
		#endregion // SupportsVerticalMousePanning

		#region OnMousePanVertical

		protected override void OnMousePanVertical( int delta )
		{
			if ( 0 != delta )
			{
				// Dragging down (positive delta) scrolls one step up, and the reverse, whatever
				// the size of the delta.
				int ticks = delta > 0 ? -1 : 1;

				this.owningControl.ScrollManager.DoDragScroll( ticks );
			}
		}

		#endregion // OnMousePanVertical

		#region OnCaptureAborted

		// Stops any mouse panning in progress.
		//
		internal protected override void OnCaptureAborted( )
		{
			UIElement.StopPanning( );
		}

		#endregion // OnCaptureAborted

		#region UIRole

		/// <summary>
		/// Returns the UIRole for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return this.GetUIRole( "ValueList" );
			}
		}

        #endregion // UIRole

        #region TextRenderingMode
        internal override TextRenderingMode TextRenderingMode
        {
            get
            {
                IValueListOwner owner = this.owningControl.ValueListOwner;
                IUltraControlElement uce = owner != null ? owner.Control as IUltraControlElement : null;

                if (uce == null)
                    return base.TextRenderingMode;

                // Text in the list is drawn with the same rendering mode as the owner's main
                // element, when the owner has one.
                ControlUIElementBase cue = uce.MainUIElement;

                if (cue != null)
                    return cue.TextRenderingMode;

                return base.TextRenderingMode;
            }
        }

        #endregion //TextRenderingMode

        #region RightToLeft
        // We need to base our RTL off our control because
        // we will have an owner that owns our control.
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                return Control.RightToLeft;
            }
        }
        #endregion
        internal bool ControlRectangeIsScaledDown { get { return this.RectangleIsScaledDown; } }

        #endregion Properties
    }
}
