using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 0618
#pragma warning disable 1591

namespace Infragistics.Win.Printing
{
	#region PreviewRulerAreaIntersectionUIElement

	/// <summary>
	/// Intersection element between the horizontal and vertical ruler areas.
	/// </summary>
	public class PreviewRulerAreaIntersectionUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PreviewRulerAreaIntersectionUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent UIElement.</param>
		public PreviewRulerAreaIntersectionUIElement(UltraPrintPreviewControlUIElement parent)
            :  base(parent)
		{
		}

		/// <summary>
		/// Overridden. Called to initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">Appearance object passed by reference.</param>
		/// <param name="requestedProps">Flags determining which properties values should be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The true flag asks the control to resolve the appearance for the intersection corner
			// rather than for a ruler area; anything the control resolves is cleared from
			// requestedProps before the base fills in the rest.
			UltraPrintPreviewControl control = this.Control as UltraPrintPreviewControl;

			if (control != null)
				control.ResolveRulerAreaAppearance(ref appearance, ref requestedProps, true);
			
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Returns the UIElement's <see cref="Infragistics.Win.AppStyling.UIRole"/>
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				return Infragistics.Win.Misc.StyleUtils.GetRole(this.Control as UltraControlBase, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRulerAreaIntersection); 
			}
		}
	}
	#endregion //PreviewRulerAreaIntersectionUIElement

	#region PreviewRulerAreaUIElement
	
	/// <summary>
	/// Element class that serves as the base for the <see cref="UltraPrintPreviewControl"/> horizontal and vertical ruler areas.
	/// </summary>
	public class PreviewRulerAreaUIElement : UIElement
	{
		/// <summary>
		/// Created lazily and reused across layouts so the same child element instance is re-added
		/// each time rather than recreated.
		/// </summary>
		PreviewPageRulerUIElement currentPageRulerElement;
		private bool				  isVertical;

		/// <summary>
		/// Initializes a new instance of the <see cref="PreviewRulerAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		/// <param name="isVertical">Indicates whether this is element is vertical or horizontal.</param>
        public PreviewRulerAreaUIElement(UltraPrintPreviewControlUIElement parent, bool isVertical)
            : base(parent)
        {
			this.isVertical = isVertical;
        }

		private PreviewPageRulerUIElement CurrentPageRulerElement
		{
			get
			{
				if (this.currentPageRulerElement == null)
					this.currentPageRulerElement = new PreviewPageRulerUIElement(this);

				return this.currentPageRulerElement;
			}
		}

		internal bool IsVertical
		{
			get
			{
				return this.isVertical;
			}
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get
			{
				return this.Control as UltraPrintPreviewControlBase;
			}
		}

		/// <summary>
		/// Called to initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">Appearance object passed by reference. </param>
		/// <param name="requestedProps">Flags passed in indicating what property values are required. The UIElement
		/// should set on this reference the properties it resolves in this method so the base UIElement
		/// method doesn't resolve them all for that element.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPrintPreviewControl control = this.Control as UltraPrintPreviewControl;

			if (control != null)
				control.ResolveRulerAreaAppearance(ref appearance, ref requestedProps, false);
			
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Overridden. Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt on every layout pass; an early return below leaves the area
			// with no ruler.
			this.ChildElements.Clear();

			// Get the inside borders rect and exit if its definitely invalid.
			Rectangle rect = this.RectInsideBorders;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			UltraPrintPreviewControlBase control = this.PreviewControl;

			// With no pages there is no current page rectangle to align the ruler with.
			if ( control == null || control.PageCount == 0 )
				return;

			// Use the method of the metrics to get the current page rect.
			//
			Rectangle currentPage = control.Metrics.GetCurrentPageRect(false);

			// The local flag is the inverse of the field: when this area is horizontal (field
			// false), the ruler spans the area's full height and takes the page's horizontal
			// position, and the reverse for a vertical area.
			bool isVertical = !this.IsVertical;
			
			if ( isVertical )
			{
				// Inset by 3 pixels on each side along the cross axis, so a 30 pixel tall area
				// gives a ruler 24 pixels tall starting 3 pixels down.
				currentPage.Y		= this.Rect.Y + 3;
				currentPage.Height	= this.Rect.Height - 6;
			}
			else
			{
				currentPage.X		= this.Rect.X + 3;
				currentPage.Width	= this.Rect.Width - 6;
			}

			// Position and add the page ruler element.
			//
			this.CurrentPageRulerElement.Rect = currentPage;
			this.ChildElements.Add( this.CurrentPageRulerElement );
		}

		/// <summary>
		/// Returns the UIElement's <see cref="Infragistics.Win.AppStyling.UIRole"/>
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				return Infragistics.Win.Misc.StyleUtils.GetRole(this.PreviewControl, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRulerArea); 
			}
		}
	}

	#endregion // PreviewRulerAreaUIElement

	#region PreviewPageRulerUIElement

	/// <summary>
	/// Element class that is used to display the actual ruler for a specific <see cref="UltraPreviewPageInfo"/>.
	/// </summary>
	public class PreviewPageRulerUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PreviewPageRulerUIElement"/> class
		/// with the specified parent.
		/// </summary>
		/// <param name="parent"></param>
		public PreviewPageRulerUIElement(PreviewRulerAreaUIElement parent) : base(parent)
		{
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get
			{
				return this.Control as UltraPrintPreviewControlBase;
			}
		}

		/// <summary>
		/// Overridden. To init appearance.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPrintPreviewControl control = this.PreviewControl as UltraPrintPreviewControl;
			if (control != null)
				control.ResolveRulerAppearance(ref appearance, ref requestedProps);

			base.InitAppearance (ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Overridden. Paints the foreground.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraPrintPreviewControlBase previewControl = (PreviewControl);

			// Exit if the control is not available.
			// 
			if (null == previewControl)
				return;

            // Same inversion as in the ruler area: "vertical" here is true for the horizontal
            // ruler, and every metrics call below is made with that inverted flag.
            bool vertical = !((PreviewRulerAreaUIElement)this.Parent).IsVertical;

			int marginExt1 = previewControl.Metrics.GetMarginExtent(vertical, true);
			int marginExt2 = previewControl.Metrics.GetMarginExtent(vertical, false);
			int visiblePageExt = previewControl.Metrics.GetVisiblePageExtent(vertical);

			Color c = drawParams.AppearanceData.BorderColor;
			// If border color is empty then use black.
			//
			if ( c.IsEmpty )
				c = System.Drawing.Color.Black;

			RectangleF rect = this.RectInsideBorders;

			RectangleF intersection = RectangleF.Intersect( rect, drawParams.InvalidRect );

			Graphics g		= drawParams.Graphics;
			Font font		= drawParams.Font;
			SolidBrush b	= Utilities.CreateSolidBrush( c );

			// Checked before any drawing or clip change, so an early return leaves the graphics
			// clip untouched; the brush created above is not disposed on this path.
			int pageExtInch = previewControl.Metrics.GetRulerPageExtentInHundredthsOfAnInch(vertical);

			// If the page extent is 0, get outta here...
			//
			if ( pageExtInch <= 0 )
				return;

			RulerInfo rulerInfo = previewControl.Metrics.RulerInfo;

			// Calculate the text sizes.
			// 
			if ( !rulerInfo.IsTextSizeCalculated )
				rulerInfo.CalculateTextSizes(font, g);

			// Save the original clip
			//
			Region origClip = g.Clip;

			RulerTextMarker [] textMarkers;
			if (!vertical)
				textMarkers = rulerInfo.TextMarkersVert;
			else
				textMarkers = rulerInfo.TextMarkersHorz;

			RulerLineMarker lineMarker = rulerInfo.GetLineMarkerInfo(vertical);

			float x = rect.Left;
			float y = rect.Top;
			if (vertical)
			{
				x += lineMarker.SingleMarkerExtent;
                // The label row runs through the middle of the ruler's cross axis and starts one
                // marker extent in, so label i is centred at the end of marker i.
                y += rect.Height / 2f;
			}
			else
			{
				y += lineMarker.SingleMarkerExtent;
                x += rect.Width / 2f;
			}

            // GenericDefault is a shared instance; its flags are changed here and it is disposed
            // in the finally block below.
            StringFormat format = StringFormat.GenericDefault;

			// Remove the fit black box flag.
			//
			format.FormatFlags &= ~StringFormatFlags.FitBlackBox;

			// Add TrailingSpaces and NoClip flags.
			//
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip;

			int spacing = 0;

			// Find out the right spacing.
			//
			bool textWithinMarker;

			int lastCharCount = 0;

			// Searches for the smallest label step: spacing goes 1, 2, 3 ... until every labelled
			// marker's text is no wider than spacing marker extents plus 3 pixels. Example: with
			// 20 pixel markers and 45 pixel labels, spacing 1 allows 23 and spacing 2 allows 43,
			// so spacing ends at 3 (allows 63).
			do
			{
				textWithinMarker = true;

				spacing++;

				// Widen the text marker spacing until the space in each of the metrics is enough
				// to fit the text.
				// 
				for (int i = 0; i < textMarkers.Length; i++)
				{
					// Only every spacing-th marker (1-based) carries a label, so only those widths
					// are tested.
					if ( (i + 1) % spacing != 0 )
						continue;

					SizeF textSize = textMarkers[i].TextSize;
					float width = textSize.Width;

					if ( width > lineMarker.SingleMarkerExtent * spacing + 3 )
					{
						textWithinMarker = false;
						break;
					}
				}
			}
            while ( !textWithinMarker );

			try
			{
				for(int counter = 0; counter < textMarkers.Length; counter++)
				{
					// Only every spacing-th marker gets a text.
					// 
					if ( (counter + 1) % spacing == 0 )
					{
						SizeF textSize = textMarkers[counter].TextSize;
    
						float textWidth			= textSize.Width;
						float textHeight		= textSize.Height;
						float textX				= x - textWidth / 2;
						float textY				= y - textHeight / 2;
					
						string text				= textMarkers[counter].Text;

						RectangleF textRect		= new RectangleF( textX, textY, textWidth, textHeight );

						RectangleF rect2		= textRect;

						// For the vertical ruler the label is rotated, so its containment test
						// uses the rectangle with width and height swapped about the same centre.
						if ( !vertical )
						{
							rect2 = new RectangleF( x - textHeight / 2, 
								y - textWidth / 2, 
								textHeight, 
								textWidth );
						}

                        // Ensure that all characters fit on the clip region.
                        // 
                        if ( rect.Contains( rect2 ) && intersection.IntersectsWith( rect2 ) )
                        {
                            // Two separate copies of the transform are read: one is rotated and
                            // applied, the other is kept to restore afterwards; both are disposed
                            // below.
                            Matrix origMatrix = vertical ? null : g.Transform;
                            Matrix rotatedMatrix = vertical ? null : g.Transform;

                            if (!vertical)
                            {
                                // Rotates 270 degrees about the label's centre so vertical-ruler
                                // text reads bottom to top without moving its centre point.
                                rotatedMatrix.RotateAt(270, new PointF(textX + textWidth / 2f, textY + textHeight / 2f), MatrixOrder.Prepend);
                                g.Transform = rotatedMatrix;
                            }

                            // Draw the text.
                            // 
                            DrawUtility.DrawString(g, text, font, b,
                                textX, textY, DrawUtility.GetGdiDrawStringFlags(this));

                            // Calculate the character ranges that fit in the specified metrics space.
                            // 
                            if (text.Length != lastCharCount)
                            {
                                format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, text.Length) });

                                lastCharCount = text.Length;
                            }

                            // Measured under the same rotated transform as the draw, so the
                            // excluded regions cover the rotated text.
                            Region[] regions = g.MeasureCharacterRanges(text, font, textRect, format);

                            foreach (Region region in regions)
                            {
                                g.ExcludeClip(region);
                                region.Dispose();
                            }

                            // Reset the transforms to the original
                            // 
                            if (origMatrix != null)
                            {
                                g.Transform = origMatrix;
                                origMatrix.Dispose();
                            }

                            if (rotatedMatrix != null)
                                rotatedMatrix.Dispose();
                        }
					}

					// The label position advances one marker extent per marker, whether or not
					// that marker got a label.
					if (vertical)
						x += lineMarker.SingleMarkerExtent;
                    else
                        y += lineMarker.SingleMarkerExtent;
                }
			}
			finally
			{
				if ( format != null )
					format.Dispose();
			}

			// Draw the line markers.
			//
			int numMarkers = rulerInfo.GetMarkersCount(vertical, pageExtInch);

			PointF topLeft = new PointF( rect.X, rect.Y );
			PointF bottomRight;
			
			if (vertical)
			{
				bottomRight = new PointF( topLeft.X,
							rect.Bottom );
			}
			else
			{
				bottomRight = new PointF( rect.Right,
							topLeft.Y );
			}
			
			// Each marker is split into equal sub-steps, one per entry in Lines. Example: a 40
			// pixel marker with 8 lines gives 5 pixel steps; 3 pixels or less skips all tick
			// lines.
			float spacingLocal = lineMarker.SingleMarkerExtent / lineMarker.Lines.Length;

			Pen darkPen		= Pens.Black;
			Pen lightPen	= Pens.Black;

			// Lines flagged true draw with the smaller inset emLong, so they are 2 pixels longer
			// than the others. Example: a 20 pixel ruler gives insets of 8 and 9, so ticks 4 and 2
			// pixels long.
			float emLong		= ( ( !vertical ? rect.Width : rect.Height ) - 4 ) / 2;
			float emShort		= ( ( !vertical ? rect.Width : rect.Height ) - 2 ) / 2;

			// If can't draw the short ones, don't even bother.
			//
			if ( spacingLocal > 3 )
			{
				for ( int marker = 0; marker < numMarkers; marker++ )
				{
					PointF pt1 = topLeft;
					PointF pt2 = bottomRight;

					if ( vertical )
					{
						// Each marker's ticks start from its marker origin; the first tick sits
						// one sub-step past it.
						pt1.X = pt2.X = topLeft.X + marker * lineMarker.SingleMarkerExtent;
					}
					else
					{
						pt1.Y = pt2.Y = topLeft.Y + marker * lineMarker.SingleMarkerExtent;
					}

					// Go thru pixel intervals and draw the markers for each.
					//
					for ( int pixait = 0; pixait < lineMarker.Lines.Length; pixait++ )
					{
						bool inMargin = lineMarker.Lines[ pixait ];

						float em = inMargin ? emLong : emShort;

						if ( vertical )
						{
							pt1.X += spacingLocal;
							pt2.X += spacingLocal;

							pt1.Y = topLeft.Y + em;
							pt2.Y = bottomRight.Y - em;

						}
						else
						{
							pt1.Y += spacingLocal;
							pt2.Y += spacingLocal;

							pt1.X = topLeft.X + em;
							pt2.X = bottomRight.X - em;

						}

						// A tick is drawn only if it lies wholly inside the ruler, so partial
						// ticks at the ends are dropped.
						if ( rect.Contains( RectangleF.FromLTRB( pt1.X, pt1.Y, pt2.X, pt2.Y ) ) )
							g.DrawLine( inMargin ? darkPen : lightPen,
								pt1.X, pt1.Y,
								pt2.X, pt2.Y );
					}
				}
			}

			if ( b != null )
				b.Dispose();

			// Restore the clip region.
			//
			if (origClip != null)
			{
				// Restores the clip saved before the labels, undoing every label exclusion.
				g.Clip = origClip;
				origClip.Dispose();
			}

		}

		/// <summary>
		/// Overridden, Specifies whether this element clips it's child elements.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the UIElement's <see cref="Infragistics.Win.AppStyling.UIRole"/>
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				return Infragistics.Win.Misc.StyleUtils.GetRole(this.PreviewControl, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRuler); 
			}
		}

		public override Region Region
		{
			get
			{
				// A new Region is created on every read, and this code does not dispose it.
				return new Region(this.ClipRect);
			}
		}

	}
	#endregion // PreviewPageRulerUIElement
}
