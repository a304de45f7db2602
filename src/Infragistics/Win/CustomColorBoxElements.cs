namespace Infragistics.Win
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Represents a <see cref="CustomColor"/> auto tracking button in the <see cref="CustomColorBox"/>.
	/// </summary>
	public class CustomColorBoxAutomaticTrackingButtonUIElement: CustomColorBoxSpecialButtonUIElement
	{
		/// <summary>
		/// Initializes a new instance of <see cref="CustomColorBoxAutomaticTrackingButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
		/// <param name="color">Custom color to be represented by the new object.</param>
		public CustomColorBoxAutomaticTrackingButtonUIElement( UIElement parent, System.Drawing.Color color ) : this( parent, new CustomColor( color ) )
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CustomColorBoxAutomaticTrackingButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
		/// <param name="color">Custom color to be represented by the new object.</param>
		public CustomColorBoxAutomaticTrackingButtonUIElement( UIElement parent, CustomColor color ) : base( parent, color, false )
		{
			this.ToolTip = Infragistics.Shared.SR.GetString("CustomColorToolTipAutomaticColor");
		}
	}

	/// <summary>
	/// Represents <see cref="CustomColor"/> with no color in the <see cref="CustomColorBox"/>.
	/// </summary>
	public class CustomColorBoxSpecialButtonUIElement : CustomColorBoxChildElement
	{
		private ColorBoxUIElement colorBox;
		private string toolTipText;

		/// <summary>
		/// Initializes a new instance of <see cref="CustomColorBoxSpecialButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
		/// <param name="color">Custom color to be represented by the new object.</param>
		public CustomColorBoxSpecialButtonUIElement( UIElement parent, System.Drawing.Color color ) : this(parent, new CustomColor(color), false)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CustomColorBoxSpecialButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
		/// <param name="color">Custom color to be represented by the new object.</param>
		/// <param name="isCustomizable">Boolean value indicating whether the user can change the color.</param>
		public CustomColorBoxSpecialButtonUIElement( UIElement parent, CustomColor color, bool isCustomizable ) : base(parent, color, isCustomizable)
		{
		}

		/// <summary>
		/// MouseUp Event Handler. Processes a mouse up message.
		/// </summary>
		/// <param name="e">Contains a <b>MouseButtons</b> value indicating which mouse button was clicked.</param>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Focus moves to this button before the event is raised, so handlers that read the
			// focused color already see this button.
			this.CustomColorBoxUIElement.FocusElement ( this );
			this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged ( this.Color );
			base.OnMouseUp (e);
			return true;
		}

		/// <summary>
		/// Position child elements relative to the parent element
		/// </summary>
		protected override void PositionChildElements()
		{
			// Child elements are rebuilt on every layout pass; the color swatch is cached in a
			// field and added again each time rather than extracted from the old collection.
			this.ChildElements.Clear();

			base.PositionChildElements();

			if ( this.colorBox == null )
			{
				this.colorBox = new ColorBoxUIElement ( this );
				this.colorBox.AppearanceResolutionCallback = new ResolveAppearanceCallback ( this.OnResolveColorBoxAppearance );
			}

			// The swatch color is copied on every pass, so a color changed after construction
			// still shows.
			this.colorBox.Color = this.Color;
			Rectangle buttonRect = this.Rect;

			// The swatch is a fixed 12x12 square inset 6 pixels from the left and 5 from the top
			// of the button, whatever the button's size.
			this.colorBox.Rect = new Rectangle( buttonRect.Left + 6, buttonRect.Top + 5, 12, 12 );

			this.ChildElements.Add(this.colorBox);
		}

		internal override string ToolTipText
		{
			get
			{
				// A null tooltip falls back to the button text, while an empty string is kept and
				// shows no tip.
				if (this.toolTipText == null)
					return this.Text;
				else
					return toolTipText;
			}
		}

		/// <summary>
		/// Used to get or set the tooltip text of the element.
		/// </summary>
		public string ToolTip
		{
			get
			{
				return this.toolTipText;
			}
			set
			{
				this.toolTipText = value;
			}
		}

		private void OnResolveColorBoxAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Transparent cannot be shown as a fill, so it is drawn as a green and white
			// backward-diagonal hatch instead; each property set here is removed from
			// requestedProps so later resolution does not overwrite it.
			if ( this.Color == System.Drawing.Color.Transparent )
			{
				appearance.BackColor = System.Drawing.Color.Green;
				requestedProps &= ~AppearancePropFlags.BackColor;

				appearance.BackColor2 = System.Drawing.Color.White;
				requestedProps &= ~AppearancePropFlags.BackColor2;

				appearance.BackHatchStyle = Infragistics.Win.BackHatchStyle.BackwardDiagonal;
				requestedProps &= ~AppearancePropFlags.BackHatchStyle;
			}

			// The ControlDark border is used only when the border color was requested and nothing
			// earlier in resolution has set it.
			if( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = System.Drawing.SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}			
		}

	}

	/// <summary>
	/// Represents a <see cref="CustomColorBoxHotTrackingButtonUIElement"/> in the <see cref="CustomColorBox"/>.
	/// </summary>
	public class CustomColorBoxHotTrackingButtonUIElement : CustomColorBoxChildElement
	{
		#region CustomColorBoxHotTrackingButtonUIElement
		/// <summary>
		/// Initializes a new instance of <see cref="CustomColorBoxHotTrackingButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
		public CustomColorBoxHotTrackingButtonUIElement( CustomColorBoxUIElement parent )
            : this(parent, null)
		{
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CustomColorBoxHotTrackingButtonUIElement"/>.
        /// </summary>
        /// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
        /// <param name="color">Color</param>
        /// <param name="customizable">Boolean value indicating whether the user can change the color.</param>
        public CustomColorBoxHotTrackingButtonUIElement(CustomColorBoxUIElement parent, CustomColor color, bool customizable)
            : base(parent, color, customizable)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CustomColorBoxHotTrackingButtonUIElement"/>.
        /// </summary>
        /// <param name="parent"><see cref="UIElement"/> that is the parent to the newly created object.</param>
        /// <param name="color">Color</param>
        public CustomColorBoxHotTrackingButtonUIElement(CustomColorBoxUIElement parent, CustomColor color)
            : this(parent, color, false)
		{
		}

        /// <summary>
        /// Draws the focus rectangle for this element if needed
        /// </summary>
        /// <param name="drawParams">Provides parameters/cache for drawing the UIElements</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
			// The focus rectangle is drawn only in the Window display style, one pixel outside the
			// element's bounds.
			if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Window )
				drawParams.DrawFocusRectangle( System.Drawing.Rectangle.Inflate( this.Rect, 1, 1 ) );
        }

		/// <summary>
		/// Called to draw the foreground of this UIElement
		/// </summary>
        /// <param name="drawParams">Provides parameters/cache for drawing the UIElements</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
			base.DrawForeground ( ref drawParams );

			if ( this.HasColor )
			{
				System.Drawing.SolidBrush	brush = drawParams.CreateSolidBrush(this.Color);
				System.Drawing.Rectangle	rcColor = this.Rect;

				// Window style insets the rect in steps. With a 24x24 bucket it is 22x22 for the
				// selection frame, 20x20 for the inset border and 16x16 for the fill.
				if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Window )
				{
					// Before filling the rect, draw a rectangle around it and
					// inset it to give the appearance of depth
					//
					rcColor.Inflate( -1, -1 );

					if ( this.CustomColorBoxUIElement.SelectedElement == this )
						drawParams.DrawBorders( Win.UIElementBorderStyle.Solid, Border3DSide.All, System.Drawing.SystemColors.WindowFrame, rcColor, drawParams.InvalidRect );

					rcColor.Inflate( -1, -1 );

					drawParams.DrawBorders( Win.UIElementBorderStyle.Inset, Border3DSide.All, System.Drawing.SystemColors.Control, rcColor, drawParams.InvalidRect );

					rcColor.Inflate( -2, -2 );

					drawParams.AdjustForDrawing( ref rcColor );

					drawParams.Graphics.FillRectangle( brush, rcColor );
				}
				else
				{
					drawParams.AdjustForDrawing( ref rcColor );

					// Other styles shrink the fill by 3 pixels on every side. Width and height are
					// then reduced by one because DrawRectangle draws one pixel past the given
					// size.
					rcColor.Inflate( -3, -3 );

					drawParams.Graphics.FillRectangle( brush, rcColor );


					int width = rcColor.Width;
					rcColor.Width = width - 1;

					int height = rcColor.Height;
					rcColor.Height = height - 1;

					// The ColorBoxBorder should be removed for non 2007 display styles 
					if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.Office2007)
						drawParams.Graphics.DrawRectangle( drawParams.GetPen( DrawCache.PenType.ControlDark, System.Drawing.SystemColors.ControlDark ), rcColor );

					else
					{
						// If the element is hottracked or selected, then we need to draw the 2-color border
						//
						if (this.IsMouseOver || this.IsSelectedElement)
						{
							// The two-color border uses the element rect inset by 2, not the
							// shrunken fill rect, so it frames the swatch outside its edge.
							Rectangle borderRect = this.Rect;
							borderRect.Inflate(-2, -2);
							drawParams.DrawBorders(UIElementBorderStyle.TwoColor, Border3DSide.All, borderRect);
						}
						else
							drawParams.Graphics.DrawRectangle(drawParams.GetPen(DrawCache.PenType.Solid, Office2007ColorTable.Colors.ColorBoxBorder), rcColor);
					}

				}

				// The brush comes from CreateSolidBrush and is disposed here once the fill is
				// finished.
				brush.Dispose();
			}

			// DrawsFocusRect is true only while the control has focus and this is its focused
			// element.
			if ( this.DrawsFocusRect )
				this.DrawFocus( ref drawParams );
		}

		/// <summary>
		/// MouseUp Event Handler. Processes a mouse up message.
		/// </summary>
		/// <param name="e">Contains a <b>MouseButtons</b> value indicating which mouse button was clicked.</param>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Whether invoked programmatically or by user, set the focus to the current element.
			//
			this.CustomColorBoxUIElement.FocusElement( this );

			if ( HasColor )
			{
				// A right click on a customizable bucket opens the picker starting from the
				// bucket's color. The changed event is then raised with the bucket's Color as read
				// after the picker returns.
				if ( ( e.Button == System.Windows.Forms.MouseButtons.Right ) && IsCustomizable )
				{
						this.ShowColorPicker ( this.Color );
						this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged ( this.Color );
				}
				else
				{
					this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged( this.Color, e );
				}
			}
			else
			{
				// A bucket with no color, such as "more colors", always opens the picker, seeded
				// with the control's current color, and reports the result.
				this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged (
					ShowColorPicker ( this.CustomColorBoxUIElement.CustomColorBox.Color )
					);
			}

			base.OnMouseUp (e);

			return true;
		}

		/// <summary>
		/// Property: DrawsFocusRect (bool)
		/// </summary>
		/// <remarks>
		/// When the element is used for focus specifically, this property should return true.
		/// this fixes a problem in drawing the focus rect.
		/// </remarks>
		protected override bool DrawsFocusRect { get { return ( this == this.CustomColorBoxUIElement.FocusedElement ); } }

		#region GetToolTipText

		private string GetToolTipText()
		{
			// Window style shows no tooltips; an empty string suppresses them.
			if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Window )
				return "";

			if ( !this.HasColor )
				return Infragistics.Shared.SR.GetString("CustomColorToolTipMoreColors");

			int bucket = this.CustomColorBoxUIElement.GetIndexOfColorBucket( this );

			// Named tooltip resources exist only for buckets 0 through 39, the 5x8 standard grid.
			// Other indexes, and -1 for an element not in the grid, get no tip.
			if ( bucket < 0 || bucket > 39 )
				return "";

			// The resource key is built by appending the bucket index to a prefix read from
			// resources; for example, bucket 7 becomes the prefix followed by "7".
			string toolTipFormat = Infragistics.Shared.SR.GetString( "LDR_CustomColorBoxHotTrackElement_Tip" ) + bucket;			
			return Infragistics.Shared.SR.GetString( toolTipFormat );
		}

		#endregion // GetToolTipText

		#region HasColor

		private bool HasColor 
		{ 
			get 
			{ 
				if ( this.CustomColor != null )
				{
					System.Drawing.Color clr = CustomColor.Color;

					// Color.Empty means the button has no color, as with "more colors"; it is not
					// a color that can be drawn.
					if ( !clr.IsEmpty )
						return true;
				}

				return false;
			} 
		}

		#endregion // HasColor

		#region Invalidate

		/// <summary>
		/// Invalidates the control area the element represents.
		/// </summary>
		/// <param name="update">Specifies whether the pending changes to the area should be applied immediately.</param>
		public override void Invalidate(bool update)
		{
			// Only Window style inflates the invalidated area by one pixel, to cover the focus
			// rectangle drawn just outside Rect.
			if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.Window)
			{
				base.Invalidate(update);
				return;
			}

			// If the control being updated is an UltraControlBase and is updating, don't do anything.
			System.Windows.Forms.Control control = this.Control;
			UltraControlBase ultraBaseControl = control as UltraControlBase;
			if (ultraBaseControl != null && ultraBaseControl.IsUpdating)
				return;

			if (control != null)
			{
				Rectangle invalidateRect = this.DrawingRect;
				Size invRectSize = invalidateRect.Size;
				// An empty drawing rect would invalidate nothing, so the call is skipped.
				if (!invRectSize.IsEmpty)
				{
						this.Control.Invalidate( Rectangle.Inflate( invalidateRect, 1, 1 ) );

						if ( update )
							Control.Update();
				}
			}
		}

		#endregion // Invalidate

		/// <summary>
		/// Gets the tooltip text of the element.
		/// </summary>
		internal override string ToolTipText
		{
            get
            {
                return GetToolTipText();
            }
		}

		#endregion // CustomColorBoxHotTrackingButtonUIElement

		/// <summary>
		/// Initializes the appearance resolver
		/// </summary>
        /// <param name="appearanceData">Appearance to be overriden</param>
        /// <param name="requestedProps">Properties to be overriden</param>
        /// <remarks>
        /// <para class="body">
        /// This method is overriden by Office2007 drop down buttons. Initializes the draw params with the correct color. This allows scheming, since the appearance
        /// is a build in appearance of the element.
        /// </para>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Office2007 ribbon-style color buttons draw their own hot-tracked or selected border
			// in DrawForeground. Their normal back color and borders are suppressed below, and
			// only the border colors are supplied here.
			if ( buttonStyle == UIElementButtonStyle.Office2007RibbonButton && this.HasColor )
			{
				System.Drawing.Color borderColor =     System.Drawing.Color.Empty;
				System.Drawing.Color border2Color = System.Drawing.Color.Empty;

				// Hot tracking takes priority over selection when both apply.
				if ( this.IsMouseOver )
				{
					borderColor = Office2007ColorTable.Colors.ColorBoxHotTrackedBorder1;
					border2Color = Office2007ColorTable.Colors.ColorBoxHotTrackedBorder2;
				}
				else if ( this.IsSelectedElement )
				{
					borderColor = Office2007ColorTable.Colors.ColorBoxSelectedBorder1;
					border2Color = Office2007ColorTable.Colors.ColorBoxSelectedBorder2;
				}

				if ( !borderColor.IsEmpty
					&& ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor 
					&& !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					appearanceData.BorderColor = borderColor;
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( !border2Color.IsEmpty
					&& ( requestedProps & AppearancePropFlags.BorderColor2 ) == AppearancePropFlags.BorderColor2 
					&& !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				{
					appearanceData.BorderColor2 = border2Color;
					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}
			}

			base.InitAppearance ( ref appearanceData, ref requestedProps );
        }

        /// <summary>
        /// Draws the backcolor
        /// </summary>
        /// <param name="drawParams">Provides parameters/cache for drawing the UIElements</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

            if (buttonStyle == UIElementButtonStyle.Office2007RibbonButton && this.HasColor)
                return;

            base.DrawBackColor(ref drawParams);
        }

        /// <summary>
        /// Draws the borders
        /// </summary>
        /// <param name="drawParams">Provides parameters/cache for drawing the UIElements</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

            if (buttonStyle == UIElementButtonStyle.Office2007RibbonButton && this.HasColor)
                return;

            base.DrawBorders(ref drawParams);
        }

		private bool IsSelectedElement
		{
			get
			{
				// Colorless buttons never count as selected, even if they are SelectedElement.
				if (this.HasColor)
					return this.CustomColorBoxUIElement.SelectedElement == this;

				return false;
			}
		}
	}
}
