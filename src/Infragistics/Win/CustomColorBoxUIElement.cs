/*
 * Lays out and runs the color palette of a CustomColorBox control: a grid of color buckets built
 * from the control's ColorBoxes and, when custom colors are not displayed, optional Automatic and
 * Transparent buttons above the grid and a More Colors button below it. Focus and selection are
 * stored twice, as the child element and as its CustomColor, because PositionChildElements
 * rebuilds the children and then uses the stored CustomColor to find the matching new element
 * again. Arrow keys move focus through ShiftFocus, and ProcessFocusedElement, ShowColorPicker and
 * the child elements' mouse handlers report the chosen color through the control's
 * FireColorChanged. SelectedColor calls VerifyChildElements before its lookups, because the search
 * runs over the current child elements.
 */
#region Using directives

using System;
using Infragistics.Win;


namespace Infragistics.Win
{
    using System.Windows.Forms;
    using System.Drawing;

#endregion Using directives

	/// <summary>Represents the main element of the <see cref="CustomColorBox"/> control</summary>
	public class CustomColorBoxUIElement : ControlUIElementBase
	{
		/// <summary>
		/// The three special buttons are created lazily, kept in fields so each layout pass reuses
		/// them, and disposed in OnDispose.
		/// </summary>
		private CustomColorBoxHotTrackingButtonUIElement showMoreColorsButton;
		private CustomColorBoxChildElement focusedElement;
		private CustomColorBoxHotTrackingButtonUIElement[] colorElements;
		private CustomColorBoxAutomaticTrackingButtonUIElement automaticButton;
		/// <summary>
		/// The CustomColor of the focused element, kept so focus can be found again after the
		/// children are rebuilt.
		/// </summary>
		private CustomColor focusedColor;
		private CustomColorBoxChildElement selectedElement;
		private CustomColor selectedColor;
		private CustomColorBoxSpecialButtonUIElement transparentColorElement;

		/// <summary>Constructs a new instance of CustomColorBoxUIElement</summary>
        /// <param name="colorChooser">CustomColorBox control which the UIElement will draw</param>
        public CustomColorBoxUIElement( CustomColorBox colorChooser )
            : base(colorChooser, colorChooser )
		{
		}

		/// <summary>
		/// Fills colorElements with one element per ColorBox and sets the grid rectangles; originY
		/// is the height the special buttons take up above the grid.
		/// </summary>
		private void PositionAndSizeColorBuckets ( bool ShowCustomColors, UIElementsCollection oldElements, int originY )
		{
			CustomColor[]	customColorBoxes		= this.CustomColorBox.ColorBoxes;
			this.colorElements						= new CustomColorBoxHotTrackingButtonUIElement[ customColorBoxes.Length ];

			for ( int i = 0 ; i < customColorBoxes.Length ; i++ )
			{
				// Reuses an old element that has the same type and CustomColor, so its button
				// state survives the layout pass; when nothing matches, a new element is created.
				CustomColorBoxHotTrackingButtonUIElement elementMatchingBox = UIElement.ExtractExistingElement( oldElements, typeof( CustomColorBoxHotTrackingButtonUIElement ), true, customColorBoxes[ i ] ) as CustomColorBoxHotTrackingButtonUIElement;

				// Buckets from index 48 on can be customized (right-click or Enter opens the color
				// picker); the earlier ones are fixed palette colors.
				bool isCustomColor = ( i >= 48 );

				if ( null == elementMatchingBox )
				{
					elementMatchingBox = new CustomColorBoxHotTrackingButtonUIElement( this, customColorBoxes[ i ], isCustomColor );
				}
				else
				{
					elementMatchingBox.Initialize( customColorBoxes[ i ], isCustomColor );
				}
				
				this.colorElements[i]				= elementMatchingBox;
			}

			// The custom layout places 64 buckets and the standard one 40, so ColorBoxes must have
			// at least that many entries.
			if ( ShowCustomColors )
			{
				int bucket = 0;
				int left = 4;
				int top = 4 + originY;

				for ( int row = 0; row < 8; row++ )
				{
					for ( int col = 0; col < 8; col++ )
					{
						// The custom layout uses an 8x8 grid of 24-pixel cells; for example,
						// bucket 10 (row 1, col 2) gets x = 2*24+4 = 52 and y = 24+4+originY = 28.
						Rectangle rcRow = new Rectangle(col*24 + left, row*24 + top, 24, 24);
						this.colorElements[bucket].Rect = rcRow;
						bucket += 1;
					}
				}
			}
			else
			{
				int bucket = 0;
				int left = 3;
				int top = 2 + originY;
				for ( int row = 0; row < 5; row++ )
				{
					for ( int col = 0; col < 8; col++ )
					{
						// The standard layout uses 5 rows of 8 cells of 18 pixels; for example,
						// bucket 19 (row 2, col 3) gets x = 57 and y = 38+originY, and the grid
						// ends at 2+5*18 = 92+originY.
						Rectangle rcRow = new Rectangle(col*18+left, row*18+top, 18, 18);
						this.colorElements[bucket].Rect = rcRow;
						bucket += 1;
					}
				}
			}

			// Focus the first element on setting the colors. Do this only if the colors
			// are set for the first time.
			// 
			if ( null == oldElements && null == this.focusedElement )
				this.FocusElement( this.colorElements[0] );
		}

        /// <summary>
        /// Called when a mouse left button down message is received
        /// </summary>
        /// <param name="msgInfo">Mouse message containing information about the mouse message</param>
        protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
        {
			// If the control doesn't have focus already, set the focus to the control.
			// It must have focus for keyboard operations to work.
			//
			if ( ! this.CustomColorBox.Focused )
                this.CustomColorBox.Focus();

			return base.OnPreMouseDown( ref msgInfo );
        }

		/// <summary>
		/// Position child elements relative to the parent element
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old collection is detached so that PositionAndSizeColorBuckets can extract
			// reusable elements from it while ChildElements is filled again.
			UIElementsCollection oldChildElements	= this.childElementsCollection;
			this.childElementsCollection			= null;


			// First remove the more colors button before repositioning of the
			// elements to avoid extract duplicates.
			//
			if ( null != oldChildElements && null != this.showMoreColorsButton )
				oldChildElements.Remove( this.showMoreColorsButton );


			// In custom-colors mode only the 64-bucket grid is shown; the Automatic, Transparent
			// and More Colors buttons are not added.
			if ( this.CustomColorBox.DisplaysCustomColors )
			{
				this.PositionAndSizeColorBuckets( true, oldChildElements, 0 );
			}
			else
			{
				// Each special button shown above the grid pushes it down by 24 pixels.
				int nOriginY = 0;

				if ( this.CustomColorBox.ShowAutomaticColorButton )
					nOriginY += 24;

				if ( this.CustomColorBox.ShowTransparentColorResolved )
					nOriginY += 24;
				
				this.PositionAndSizeColorBuckets( false, oldChildElements, nOriginY );

				CustomColorBoxSpecialButtonUIElement	automaticButton	= this.AutomaticButton;
				// 92 is the bottom of the 40-bucket grid with no special buttons. With both
				// special buttons, Automatic sits at y=2, Transparent at y=26, the grid covers
				// y=50 to 140, and More Colors is placed at 92+24+24 = 140.
				int										top				= 92;
				int										specialsTop		= 2;

				if ( this.CustomColorBox.ShowAutomaticColorButton )
				{
					top				+= 24;
					automaticButton.Rect			= new Rectangle(  3, specialsTop, 144, 23 );
					automaticButton.Text			= Infragistics.Shared.SR.GetString( "LDR_CustomColorBoxUIElement_Automatic" );
					specialsTop						+= 24;

					this.ChildElements.Add(automaticButton);
				}

				if ( this.CustomColorBox.ShowTransparentColorResolved )
				{
					CustomColorBoxSpecialButtonUIElement	transparentButton	= this.TransparentColorElement;

					transparentButton.Text	= Infragistics.Shared.SR.GetString( "LDR_CustomColorBoxUIElement_Transparent" );
					transparentButton.Rect	= new Rectangle(  3, specialsTop, 143, 23 );
					this.ChildElements.Add(transparentButton);
					top						+= 24;
					specialsTop				+= 24;
				}

				this.ShowMoreColorsButton.Rect = new Rectangle( 3, top, 144, 23 );
				this.ShowMoreColorsButton.Text = Infragistics.Shared.SR.GetString( "LDR_CustomColorBoxUIElement_MoreColors" );
				this.ChildElements.Add( this.ShowMoreColorsButton );
			}

			// The buckets are added after the buttons in every mode.
			this.ChildElements.AddRange( this.colorElements );

			// After a rebuild the stored element may no longer hold the selected CustomColor. Its
			// pressed state is cleared and the element that now holds SelectedColorBox is looked
			// up (null if none).
			if ( null != this.SelectedElement && this.SelectedElement.CustomColor != this.SelectedColorBox )
			{
				this.selectedElement.ButtonState &= ~UIElementButtonState.StateButtonDown;
				this.selectedElement = this.GetElementWithColorBox( this.SelectedColorBox );
			}

			// Focus is re-resolved in the same way, through FocusElement, so that hot-track state
			// and accessibility notifications stay consistent.
			if ( null != this.FocusedElement && this.FocusedElement.CustomColor != this.FocusedColorBox )
				this.FocusElement ( this.GetElementWithColorBox ( this.FocusedColorBox ) );
		}

		private CustomColorBoxHotTrackingButtonUIElement	ShowMoreColorsButton
		{
			get
			{
				if ( null == this.showMoreColorsButton )
				{
                    this.showMoreColorsButton = new CustomColorBoxHotTrackingButtonUIElement(this, this.CustomColorBox.MoreColorsItem, true);
                }
	
				return this.showMoreColorsButton;
			}
		}

		private CustomColorBoxAutomaticTrackingButtonUIElement AutomaticButton
		{
			get
			{
				if ( this.automaticButton == null )
					this.automaticButton = new CustomColorBoxAutomaticTrackingButtonUIElement( this, this.CustomColorBox.AutomaticColorItem );

				return this.automaticButton;
			}
		}

		internal CustomColorBox CustomColorBox
		{
			get
			{
				// The control this element was created for is always a CustomColorBox, so the cast
				// holds.
				return (CustomColorBox)this.Control;
			}
		}

		/// <summary>
		/// Moves keyboard focus to another child element, or clears it when newBucket is null.
		/// Calling it with the element that already has focus does nothing.
		/// </summary>
		internal void FocusElement( CustomColorBoxChildElement newBucket )
		{
			if ( this.focusedElement == newBucket )
				return;

			if ( null != this.focusedElement )
			{
				this.focusedElement.ButtonState &= ~UIElementButtonState.MouseOverElement;
				this.focusedElement.DirtyChildElements ( true );
			}

			this.focusedElement = newBucket;

			if ( null != this.focusedElement )
			{
				// If the left or right button is down, as during a click, the new element is shown
				// pressed and hovered; otherwise it is only hovered.
				if ( 0 != ( MouseButtons.Left & Control.MouseButtons ) || 0 != ( MouseButtons.Right & Control.MouseButtons ) )
					this.focusedElement.ButtonState |= UIElementButtonState.MouseDownAndOver;
				else
					this.focusedElement.ButtonState |= UIElementButtonState.MouseOver;

				this.focusedColor = this.focusedElement.CustomColor;
				this.focusedElement.DirtyChildElements ( true );
			}
			else
			{
				this.focusedColor = null;
			}

			// Accessibility clients get the Focus event even when focus was cleared, in which case
			// the color passed is null.
			this.CustomColorBox.InternalNotifyAccessibleClients( AccessibleEvents.Focus, this.focusedColor );
		}

		internal void ShowColorPicker()
		{
			// Only customizable buckets open the picker. Whatever the picker returns is passed on
			// to FireColorChanged.
			if ( null != this.focusedElement && this.focusedElement.IsCustomizable )
				this.CustomColorBox.FireColorChanged ( focusedElement.ShowColorPicker( this.focusedElement.CustomColor.Color ) );
		}

		/// <summary>
		/// Only the four arrow keys are handled; any other key leaves focus unchanged. The
		/// control's Navigate chooses the neighbouring CustomColor of the focused one, and the
		/// descendant element that holds it receives focus.
		/// </summary>
		internal void ShiftFocus( Keys key )
		{
			switch ( key )
			{
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				{
					AccessibleNavigation accessibleNavigation;

					switch ( key )
					{
						case Keys.Left:
							accessibleNavigation = AccessibleNavigation.Left;
							break;
						case Keys.Up:
							accessibleNavigation = AccessibleNavigation.Up;
							break;
						case Keys.Right:
							accessibleNavigation = AccessibleNavigation.Right;
							break;
						case Keys.Down:
							accessibleNavigation = AccessibleNavigation.Down;
							break;
						default:
							return;
					}

					CustomColor navigatedBucket = this.CustomColorBox.Navigate( focusedColor, accessibleNavigation );

					// Navigate returns null when there is nothing to move to in that direction, so
					// focus stays where it is.
					if ( navigatedBucket == null )
						return;

					FocusElement( this.GetDescendant(typeof(CustomColorBoxChildElement), navigatedBucket ) as CustomColorBoxChildElement );
					break;
				}
			}
		}

		internal void ProcessFocusedElement()
		{
			if ( null == this.focusedElement )
				return;

			// A customizable bucket opens the picker, and its result is fired as the new color.
			if ( this.focusedElement.IsCustomizable )
			{
				// If the element doesn't already have a color, show the more colors dialog with the
				// current color of the color box as the starting color.
				// 
				System.Drawing.Color clr = this.focusedElement.Color;
				if ( clr.IsEmpty )
					this.CustomColorBox.FireColorChanged( this.focusedElement.ShowColorPicker( this.CustomColorBox.Color ) );
				else
					this.CustomColorBox.FireColorChanged( focusedElement.ShowColorPicker( this.focusedElement.Color ) );
			}
			else
			{
				// Fixed buckets and special buttons fire their own color without showing a dialog.
				this.CustomColorBox.FireColorChanged ( this.focusedElement.Color );
			}
		}

		internal CustomColor FocusedColorBox
		{
			get
			{
				return this.focusedColor;
			}
			set
			{
				if ( value == this.focusedColor )
					return;

				// If no child element holds the value, GetElementWithColorBox returns null and
				// focus is cleared.
				this.FocusElement( this.GetElementWithColorBox( value ) );
			}
		}

		internal CustomColor SelectedColorBox
		{
			get
			{
				return this.selectedColor;
			}

			// Moves the pressed state from the previous selection to the element that holds value,
			// notifies accessibility clients of the Selection event, and then focuses the same
			// value, so selecting a color also focuses it.
			set
			{
				if ( this.selectedColor == value )
					return;
				
				if ( null != this.selectedElement )
				{
					this.selectedElement.ButtonState &= ~UIElementButtonState.StateButtonDown;
					this.selectedElement.DirtyChildElements(true);
				}

				// A null box, or one whose color is empty, clears the selection.
				if ( value == null || value.Color.IsEmpty )
				{
					this.selectedColor = null;
					this.selectedElement = null;
				}
				else
				{
					this.selectedColor = value;
					this.selectedElement = this.GetElementWithColorBox( value );
				}

				if ( null != this.selectedElement )
				{
					this.selectedElement.ButtonState |= UIElementButtonState.StateButtonDown;
					this.selectedElement.DirtyChildElements ( true );
				}

				this.CustomColorBox.InternalNotifyAccessibleClients ( AccessibleEvents.Selection, this.selectedColor );
				this.FocusedColorBox = value;
			}
		}

		/// <summary>
		/// Maps a Color to a CustomColor. The first match wins, in this order: the Automatic item,
		/// the Transparent item, then the buckets.
		/// </summary>
		private CustomColor GetCustomColorBox( System.Drawing.Color value )
		{
			// The Automatic item is matched with Color equality, which also compares the name and
			// known-color state, not only the ARGB value.
			if ( this.CustomColorBox.ShowAutomaticColorButton && this.CustomColorBox.AutomaticColorItem.Color == value )
				return this.CustomColorBox.AutomaticColorItem;

			// The Transparent item is matched on alpha alone, so any color whose alpha equals the
			// Transparent item's alpha resolves to it.
			if ( this.CustomColorBox.ShowTransparentColorResolved && this.CustomColorBox.TransparentColorItem.Color.A == value.A )
				return this.CustomColorBox.TransparentColorItem;

			foreach ( CustomColor box in this.CustomColorBox.ColorBoxes )
			{
				// Buckets are compared by ToArgb, so a named color and an unnamed color with the
				// same ARGB value match.
				if ( box.Color.ToArgb() == value.ToArgb() )
					return box;
			}

			return null;
		}
		private CustomColorBoxChildElement GetElementWithColorBox( CustomColor value )
		{
			return this.GetDescendant(typeof(CustomColorBoxChildElement), value) as CustomColorBoxChildElement;
		}

		internal System.Drawing.Color SelectedColor
		{
			get
			{
				if ( this.SelectedColorBox == null )
					return System.Drawing.Color.Empty;
		
				return this.SelectedColorBox.Color;
			}

			set
			{
				if ( value == this.SelectedColor )
					return;
		
				// The lookups below search the current child elements, so they must be positioned
				// first.
				this.VerifyChildElements();

				// When several boxes hold the same color, the focused box is preferred over the
				// first match that GetCustomColorBox would return.
				if ( this.FocusedColorBox != null && value == this.FocusedColorBox.Color )
					this.SelectedColorBox = this.FocusedColorBox;
				else
					this.SelectedColorBox = this.GetCustomColorBox( value );
			}
		}

		internal CustomColorBoxChildElement FocusedElement
		{
			get
			{
				// Returns null while the control lacks input focus, although the field keeps its
				// value; the hot-tracking buttons use this to draw the focus rectangle only while
				// the control is focused.
				if ( !this.Control.Focused )
					return null;

				return this.focusedElement;
			}
		}


		internal CustomColorBoxChildElement	SelectedElement
		{
			get
			{
				return this.selectedElement;
			}
		}

		internal int GetIndexOfColorBucket( CustomColorBoxHotTrackingButtonUIElement element )
		{
            // Returns -1 for elements outside the grid, such as the More Colors button; the
            // tooltip lookup relies on this.
            return System.Array.IndexOf<CustomColorBoxHotTrackingButtonUIElement>(this.colorElements, element);
        }

        /// <summary>
        /// Called when being disposed
        /// </summary>
        protected override void OnDispose()
        {
            // These buttons are owned by this element rather than rebuilt in each layout pass, so
            // they are disposed here.
            if ( null != this.showMoreColorsButton )
            {
                this.showMoreColorsButton.Dispose();
                this.showMoreColorsButton = null;
            }

			if ( null != this.automaticButton )
			{
                this.automaticButton.Dispose();
                this.automaticButton = null;
			}

			if ( null != this.transparentColorElement )
			{
                this.transparentColorElement.Dispose();
                this.transparentColorElement = null;
			}

            base.OnDispose();
        }

        /// <summary>
        /// OnLostFocus override. Clears the hot tracked state of the focused element and invalidates it.
        /// </summary>
        protected override void OnLostFocus()
        {
			if ( null != this.focusedElement )
			{
                // The hover state of the focused element is cleared so it no longer looks
                // hot-tracked while the control has no focus; the element itself stays stored and
                // gets its state back in OnGotFocus.
                this.focusedElement.ButtonState &= ~UIElementButtonState.MouseOverElement;
				this.focusedElement.Invalidate();
			}

            base.OnLostFocus();
        }

        /// <summary>
        /// OnGotFocus override. Sets the hot tracked state of the focused element and invalidates it.
        /// </summary>
        protected override void OnGotFocus()
        {
			if ( null != this.focusedElement )
			{
				// The same check as in FocusElement: the element shows as pressed if a mouse
				// button is down when focus arrives.
				if ( 0 != ( MouseButtons.Left & Control.MouseButtons ) || 0 != ( MouseButtons.Right & Control.MouseButtons ) )
					this.focusedElement.ButtonState |= UIElementButtonState.MouseDownAndOver;
				else
					this.focusedElement.ButtonState |= UIElementButtonState.MouseOver;
				
				this.focusedElement.Invalidate();
			}

			base.OnGotFocus();
		}

        private CustomColorBoxSpecialButtonUIElement TransparentColorElement
        {
            get
            {
                // The Transparent button cannot be customized, so clicking it fires the
                // Transparent item's color directly.
                if (this.transparentColorElement == null)
                    this.transparentColorElement = new CustomColorBoxSpecialButtonUIElement(this, this.CustomColorBox.TransparentColorItem, false);

                return this.transparentColorElement;
            }
        }

        ///<summary>
        /// Determines the direction that text and controls are read off the window
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                // Layout direction follows the hosting control's RightToLeft setting.
                return this.Control.RightToLeft;
            }
        }
    }

}
