using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	#region ProgressBarFillUIElement Class
	/// <summary>
	/// Progress area element.
	/// </summary>
	public class ProgressBarFillUIElement : UIElement
	{
		#region Member Variables

		/// <summary>
		/// Created on first use by TextElement and then kept, so alignment, text and rotation set
		/// in InitAppearance carry over between layouts.
		/// </summary>
		private TextUIElement textElement;

		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Create a new ProgressBarFillUIElement with the specified parent.
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		public ProgressBarFillUIElement(ProgressBarUIElement parent)
			: base(parent)
		{
		}
		#endregion // Constructor

		#region Properties

		private TextUIElement TextElement
		{
			get
			{
				if (this.textElement == null)
				{
					// The fill uses its own text element type, so segmented styles can adjust
					// clipping while the text is drawn.
					this.textElement = new ProgressFillTextUIElement(this, string.Empty);
				}
				return this.textElement;
			}
		}

		#endregion // Properties

		#region Methods

		#region InitAppearance

		/// <summary>
		/// Initializes Appearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With no ProgressBarUIElement ancestor nothing is resolved and the appearance is left
			// as passed in.
			ProgressBarUIElement parentElement = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;
			if (parentElement == null)
				return;

			// Read the flags before ResolveFillAppearance, because that call may clear the bits it
			// has resolved.
			bool resolveTextHAlign = (requestedProps & AppearancePropFlags.TextHAlign) != 0;
			bool resolveTextVAlign = (requestedProps & AppearancePropFlags.TextVAlign) != 0;

			// resolve progress fill appearance
			if (parentElement.ProgressInfo != null)
				parentElement.ProgressInfo.ResolveFillAppearance(ref appearance, ref requestedProps);

			if (resolveTextHAlign)
				this.TextElement.TextHAlign = appearance.TextHAlign;

			if (resolveTextVAlign)
				this.TextElement.TextVAlign = appearance.TextVAlign;

			// Initialize the text
			if (string.Compare(parentElement.Text, this.TextElement.Text, false, CultureInfo.CurrentCulture) != 0)
				this.TextElement.Text = parentElement.Text;

			// Render the text vertically in case of a vertical progress bar.
			bool isVerticalProgress = (parentElement.ProgressInfo.Orientation == Orientation.Vertical);
			// Each flag is written only when it changes, so an unchanged value is never written
			// back.
			if (isVerticalProgress != this.TextElement.Vertical)
				this.TextElement.Vertical = isVerticalProgress;
			if (isVerticalProgress != this.TextElement.Rotated)
				this.TextElement.Rotated = isVerticalProgress;
			
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			// The single text child is rebuilt on each layout and covers the whole inside-borders
			// area; the fill's clip limits what shows.
			this.ChildElements.Clear();
			// adjust the progress fill element area to accomodate the text
			this.TextElement.Rect = this.RectInsideBorders;

			this.ChildElements.Add(this.TextElement);
		}

		#endregion // PositionChildElements

		#region Theme Drawing

		/// <summary>
		/// DrawTheme
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			ProgressBarUIElement parentElement = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;
			if (parentElement == null)
				return false;

			// Percent is an int from the parent bar; 100 means fully filled.
			return XPThemes.ProgressBar.DrawProgressBarFill(parentElement.ProgressInfo.Orientation, ref drawParams, this.Rect, drawParams.InvalidRect, parentElement.Percent, true);
		}

		#endregion // Theme Drawing

		#region GetProgressAreaRects
		/// <summary>
		/// Gets the unfilled area for segmented progress bars.
		/// </summary>
		internal Rectangle[] GetUnfilledAreaRects()
		{
			Rectangle progressRect = this.RectInsideBorders;
			Rectangle[] areaRects = this.GetProgressAreaRects(progressRect);

			if (areaRects == null || areaRects.Length == 0)
				return null;

			IProgressBarInfo progressInfo = this.ProgressInfo;
			bool isVertical = progressInfo != null && progressInfo.Orientation == Orientation.Vertical;

			// The filled part is the same segmentation applied to the shrunk ClipRectChildren, so
			// index i of both arrays refers to the same segment position.
			Rectangle[] fillRects = this.GetProgressAreaRects(this.ClipRectChildren);
			if (fillRects == null || fillRects.Length == 0)
			{
				// If there are no filled parts, all the area is unfilled
				return areaRects;
			}
			
			// now remove the filled area from the overall area.
			List<Rectangle> unfilledArea = new List<Rectangle>();

			for (int i = 0; i < areaRects.Length; i++)
			{
				// Segments past the end of the fill array are wholly unfilled.
				if (i >= fillRects.Length)
				{
					unfilledArea.Add(areaRects[i]);
				}
				else
				{
					// A fully filled segment equals its area rectangle and adds nothing.
					if (fillRects[i] != areaRects[i])
					{
						Rectangle emptyRect = areaRects[i];
						if (isVertical)
							emptyRect.Height -= fillRects[i].Height;
						else
						{
							emptyRect.Width -= fillRects[i].Width;
							// Horizontal fill grows from the left, so the empty part is moved to
							// end at the area's right edge.
							emptyRect.X = (areaRects[i].Right - emptyRect.Width);
						}

						unfilledArea.Add(emptyRect);
					}
				}
			}

			return unfilledArea.ToArray();
		}

		private Rectangle[] GetProgressAreaRects(Rectangle rect)
		{
			IProgressBarInfo progInfo = this.ProgressInfo;

			if (progInfo == null)
				return null;

			// Returns null when there is no ancestor bar.
			return this.GetProgressAreaRects(progInfo.Orientation, rect, progInfo.Style, progInfo);
		}

		/// <summary>
		/// Returns null for a zero-sized rect, a single rect for continuous styles, and otherwise
		/// one rect per segment with a 1 pixel gap on every side.
		/// </summary>
		private Rectangle[] GetProgressAreaRects(Orientation orientation, Rectangle rect, ProgressBarStyle style, IProgressBarInfo progInfo)
		{
			// if we don't have a region then just return an empty one
			if (rect.Width == 0 || rect.Height == 0)
				return null;

			if (style == ProgressBarStyle.Continuous ||
				style == ProgressBarStyle.Office2007Continuous)
			{
				return new Rectangle[] { rect };
			}
			else
			{
				if (orientation == Orientation.Vertical)
				{
					// figure out the width of the 'blocks'. 5 of these should
					// take up the entire width of the cell. this should work pretty
					// well for SANS SERIF fonts as well as our font. however, it also
					// means that the 'blocks' can not be smaller than their width so
					// a validation needs to be done.
					int segmentWidth = rect.Width;
					// The default segment length is 2/3 of the bar's thickness, capped at a fifth
					// of the length inside the borders. For example, width 15 and height 200 give
					// min(max(40,1),10) = 10.
					int segmentHeight = segmentWidth * 2 / 3;

					Rectangle clipRect = this.RectInsideBorders;
					segmentHeight = Math.Min(Math.Max(clipRect.Height / 5, 1), segmentHeight);

					if (progInfo != null && progInfo.SegmentWidth != -1)
					{
						// An explicit SegmentWidth overrides the derived size but is still at
						// least 3, so the 2 pixel inset below leaves at least 1 pixel.
						segmentHeight = progInfo.SegmentWidth;
						segmentHeight = Math.Max(segmentHeight, 3);
					}
					else
						segmentHeight = Math.Min(Math.Max(segmentHeight, 3), segmentWidth);

					// calculate how many segments can fit vertically
					int segments = rect.Height / segmentHeight;

					// calculate the remainder
					int remainder = rect.Height % segmentHeight;

					// determine whether need an extra area to represent
					// the remainder
					bool hasRemainder = remainder > 2 && (rect.Height == this.Parent.RectInsideBorders.Height || style == ProgressBarStyle.SegmentedPartial);

					// The leftover gets an extra segment only when it exceeds 2 pixels and the
					// rect is the full bar height, or the style is SegmentedPartial. A partial
					// fill under plain Segmented therefore shows only whole blocks.
					Rectangle[] areaRects;
					
					if (hasRemainder == true)
						areaRects = new Rectangle[segments + 1];
					else
						areaRects = new Rectangle[segments];

					// Segments are stacked upward from rect.Bottom. Index 0 is the lowest segment,
					// which matches the bottom-anchored fill.
					for (int i = 0; i < segments; ++i)
					{
                        // offset by one pixel on the top
                        areaRects[i] = new Rectangle(rect.X + 1, rect.Bottom - ((i + 1) * segmentHeight) + 1, segmentWidth - 2, segmentHeight - 2);

					}

					if (hasRemainder)
                        // offset by one pixel on the bottom
						areaRects[segments] = new Rectangle(rect.X + 1, rect.Top + 1, segmentWidth - 2, remainder - 2);

					return areaRects;
				}
				else
				{
					// figure out the width of the 'blocks'. 5 of these should
					// take up the entire width of the cell. this should work pretty
					// well for SANS SERIF fonts as well as our font. however, it also
					// means that the 'blocks' can not be smaller than their width so
					// a validation needs to be done.
					int segmentHeight = rect.Height;
					// The same rule turned sideways: width 200 and height 15 give a segment width
					// of 10 and 20 segments with no remainder.
					int segmentWidth = segmentHeight * 2 / 3;

					Rectangle clipRect = this.RectInsideBorders;
					segmentWidth = Math.Min(Math.Max(clipRect.Width / 5, 1), segmentWidth);

					if (progInfo != null && progInfo.SegmentWidth != -1)
					{
						segmentWidth = progInfo.SegmentWidth;
						segmentWidth = Math.Max(segmentWidth, 3);
					}
					else
						segmentWidth = Math.Min(Math.Max(segmentWidth, 3), segmentHeight);

					// calculate how many segments can fit horizontally
					int segments = rect.Width / segmentWidth;

					// calculate the remainder
					int remainder = rect.Width % segmentWidth;

					// determine whether need an extra area to represent
					// the remainder
					bool hasRemainder = remainder > 2 && (rect.Width == this.Parent.RectInsideBorders.Width || style == ProgressBarStyle.SegmentedPartial);

					// The same remainder rule as the vertical branch, but tested against the
					// parent's inside width.
					Rectangle[] areaRects;
					
					if (hasRemainder == true)
						areaRects = new Rectangle[segments + 1];
					else
						areaRects = new Rectangle[segments];

					for (int i = 0; i < segments; ++i)
					{
						// Segments run left to right from rect.X, each inset 1 pixel on every
						// side.
						areaRects[i] = new Rectangle(rect.X + (i * segmentWidth) + 1, rect.Y + 1, segmentWidth - 2, segmentHeight - 2);

					}

					if (hasRemainder)
                        // offset by one pixel
                        areaRects[segments] = new Rectangle(rect.X + (segments * segmentWidth) + 1, rect.Y + 1, remainder - 2, segmentHeight - 2);

					return areaRects;
				}
			}
		}
		#endregion // GetProgressAreaRects

		#endregion // Methods

		#region Overrides

		#region ClipSelf

		/// <summary>
		/// ClipSelf property
		/// </summary>
		protected override bool ClipSelf
		{
			// The fill draws only inside its Region, which for segmented styles is the set of
			// blocks.
			get { return true; }
		}
		#endregion // ClipSelf

		#region Region

		/// <summary>
		/// Returns a clipping region.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				ProgressBarUIElement parent = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;

				if (parent == null)
					return base.Region;

				// The region follows the filled rect, not the whole bar, so the unfilled part is
				// not painted.
				Rectangle progressRect = this.ClipRectChildren;
				// We don't want to create a region when we aren't doing segmented
				// or we end up with odd rendering.
				//
				if (parent.ProgressInfo.Style == ProgressBarStyle.Continuous ||
					parent.ProgressInfo.Style == ProgressBarStyle.Office2007Continuous)
					return new Region(progressRect);

				// create region from the individual rects
				Rectangle[] areaRects = this.GetProgressAreaRects(parent.ProgressInfo.Orientation, progressRect, parent.ProgressInfo.Style, parent.ProgressInfo);

				// An empty or zero-sized first segment gives an empty region rather than one built
				// from a degenerate rect.
				if (areaRects == null || areaRects.Length == 0 || areaRects[0].Width == 0 || areaRects[0].Height == 0)
					return new Region(Rectangle.Empty);

				Region rgn = new Region(areaRects[0]);

				for (int k = 1; k < areaRects.Length; k++)
				{
					// The segment rects are 1 pixel inset and should not overlap, so Xor adds each
					// one as Union would.
					rgn.Xor(areaRects[k]);
				}

				return rgn;
			}
		}

		#endregion // Region

		#region ClipChildren

		/// <summary>
		/// Whether the child elements are clipped. 
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		#endregion // ClipChildren

		#region ProgressInfo

		/// <summary>
		/// Returns null when the element is not yet under a ProgressBarUIElement.
		/// </summary>
		private IProgressBarInfo ProgressInfo
		{
			get
			{
				ProgressBarUIElement parentElement =
					this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;

				if (parentElement == null)
					return null;

				return parentElement.ProgressInfo;
			}
		}

		#endregion //ProgressInfo

		#region ClipRectChildren

		/// <summary>
		/// Computes the visible rectangle of the element.
		/// </summary>	
		protected override Rectangle ClipRectChildren
		{
			get
			{
				ProgressBarUIElement parent = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;
				if (parent == null || parent.ProgressInfo == null)
					return base.ClipRectChildren;

				Rectangle clipRect = this.RectInsideBorders;

				// return the whole rect if percent = 100
				if (parent.Percent == 100)
					return clipRect;

				// Below 100 the inside rect is cut down to the filled share. Percent comes from
				// the parent and is not clamped there.
				float percent = parent.Percent / 100f;
				IProgressBarInfo progInfo = parent.ProgressInfo;

				// based on the orientation, shrink the rect accordingly
				if (parent.ProgressInfo.Orientation == Orientation.Horizontal)
				{
					// Only the plain Segmented style snaps the fill to whole segments.
					// SegmentedPartial and the continuous styles use the exact proportion.
					if (parent.ProgressInfo.Style == ProgressBarStyle.Segmented &&
						percent < 1)
					{
						int segmentHeight = clipRect.Height;
						int w = segmentHeight * 2 / 3;
						// The default width must be computed exactly as GetProgressAreaRects does,
						// or the snapped fill will not line up with the drawn blocks.
						w = Math.Min(Math.Max(clipRect.Width / 5, 1), w);

						if (progInfo != null && progInfo.SegmentWidth != -1)
						{
							w = progInfo.SegmentWidth;
						}

						// Never set the segment size to 0.
						w = Math.Max(w, 1);

						// Example: width 200, 37% and segment width 10 give 74 px, so 7 whole
						// segments and a fill width of 70.
						int numSegments = (int)(clipRect.Width * percent) / w;
						clipRect.Width = numSegments * w;
					}
					else
					{
						clipRect.Width = (int)(clipRect.Width * percent);
					}
				}
				else
				{
					// Use the same logic as above but apply it to the vertical
					// orientation.
					//
					if (parent.ProgressInfo.Style == ProgressBarStyle.Segmented &&
						percent < 1)
					{
						int segmentWidth = clipRect.Width;
						int h = segmentWidth * 2 / 3;
						h = Math.Min(Math.Max(clipRect.Height / 5, 1), h);

						if (progInfo != null && progInfo.SegmentWidth != -1)
						{
							h = progInfo.SegmentWidth;
						}

						// Never set the segment size to 0.
						h = Math.Max(h, 1);

						// Shrink the height by the filled segments and keep it flush with the bottom.
						int numSegments = (int)(clipRect.Height * percent) / h;
						h = h * numSegments;
						// Vertical fill is anchored to the bottom, so Y is moved up by the filled
						// height.
						clipRect.Y = clipRect.Bottom - h;
						clipRect.Height = h;
					}
					else
					{
						// We need to adjust the y so we're flush with the bottom.
						int newHeight = (int)(clipRect.Height * percent);
						clipRect.Y = clipRect.Bottom - newHeight;
						clipRect.Height = newHeight;
					}
				}

				// A zero or negative size, for example at 0%, or a negative percent, returns
				// Rectangle.Empty so nothing draws or hit-tests.
				if (clipRect.Width <= 0 || clipRect.Height <= 0)
					return Rectangle.Empty;

				return clipRect;
			}
		}

		#endregion //ClipRectChildren

		#region UIRole

        /// <summary>
        /// Role which the style provider uses to resolve the appearance of the fill area.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                ProgressBarUIElement progressBarElement = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;
                if (progressBarElement == null || progressBarElement.ProgressInfo == null)
                    return null;

                return progressBarElement.ProgressInfo.UIRoleFillArea;
            }
        }
		#endregion // UIRole

		#region Contains
		/// <summary>
		/// Returns true if the specified poitn is contained within this element.
		/// </summary>
		/// <param name="point">The element-relative point to test.</param>
		/// <param name="ignoreClipping">Optional parameter indicating if point testing should account for clipping when the element is positioned outside its parent element</param>
		/// <returns>True if the point is contained within the element.</returns>
		public override bool Contains(System.Drawing.Point point, bool ignoreClipping)
		{
			// ignoreClipping is not used; only the filled area counts
			Rectangle rect = this.ClipRectChildren;
			// Hit-testing uses the filled rect only, so points over the unfilled part fall through
			// to the parent bar.
			return rect.Contains(point);
		}
		#endregion Contains

		#endregion // Overrides
	}
    #endregion // ProgressBarFillUIElement Class
}
