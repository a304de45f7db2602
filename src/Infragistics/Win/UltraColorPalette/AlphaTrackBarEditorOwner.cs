/*
 * Supplies the alpha-channel trackbar of the color palette. It sets the value range to 0–255 and
 * reads the current value from the A component of the palette's Color. It also draws the thumb and
 * track images. The thumb is an ellipse over a checkerboard, filled with the palette color at the
 * current alpha. The track is a strip of segments whose alpha rises along its length, each blended
 * onto white. That strip is cached until its size or the palette color changes; a vertical track
 * is drawn horizontally and then rotated.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraColorPalette.UIElements;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraColorPalette
{
	internal class AlphaTrackBarEditorOwner : ColorPaletteTrackBarEditorOwnerBase
	{
		private const int minA = 0;
		internal const int maxA = 255;
		/// <summary>
		/// Palette color the cached track image was built from. GetTrackImage compares it with the
		/// current color, so changing the palette color forces a rebuild.
		/// </summary>
		private Color lastTrackColor = Color.Empty;

		public AlphaTrackBarEditorOwner(UltraColorPalette colorPalette) : base(colorPalette) { }

		#region Base Overrides

		#region GetEditor
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return ColorPalette.AlphaTrackBarEditor;
		}

		#endregion //GetEditor

		#region GetEditorElement
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
            UIElement u = ((IUltraControlElement)ColorPalette).MainUIElement;
			if (u == null)
				return null;

			// The editor element is found in two steps: the alpha slider element under the
			// control's main element, then the editor's embeddable element type beneath it. Null
			// is returned if either lookup fails.
			u = u.GetDescendant(typeof(AlphaSliderUIElement));
			if ( u == null )
				return null;

			Type t = this.GetEditor(ownerContext).GetEmbeddableElementType();
			return u.GetDescendant(t) as EmbeddableUIElementBase;
		}

		#endregion //GetEditorElement
		#region GetMaxValue

		public override object GetMaxValue(object ownerContext)
		{
			return AlphaTrackBarEditorOwner.maxA;
		}

		#endregion //GetMaxValue

		#region GetMinValue

		public override object GetMinValue(object ownerContext)
		{
			return AlphaTrackBarEditorOwner.minA;
		}

		#endregion //GetMinValue

		#region GetThumbImage + GetTrackImage
		protected override Image GetThumbImage(Size size, bool focused)
		{
			Bitmap thumbImage = new Bitmap(size.Width, size.Height);

			using (Graphics g = Graphics.FromImage(thumbImage))
			{
				Rectangle rect = new Rectangle(Point.Empty, size);
				g.FillEllipse(this.ColorPalette.CheckerboardBrushLarge, rect);
				// GetValue boxes a byte, so this unboxing cast matches its type.
				byte A = (byte)this.GetValue(null);

				Color alpha = Color.FromArgb(A, this.ColorPalette.Color);

				using (Brush b = new SolidBrush(alpha))
				{
					g.FillEllipse(b, rect);
				}

				rect = new Rectangle(Point.Empty, size);
				ColorPickerUtils.DrawSelectorBorders(g, rect, focused, true);
			}
			return thumbImage;
		}

		private byte GetAFromPoint(PointF p, RectangleF trackRect)
		{
			TrackBarEditor editor = this.ColorPalette.AlphaTrackBarEditor;
			bool horizontal = editor.Orientation == System.Windows.Forms.Orientation.Horizontal;

			return GetAFromPoint(p, trackRect, horizontal);
		}
		private byte GetAFromPoint(PointF p, RectangleF trackRect, bool horizontal = true)
		{
			float percent = ColorPickerUtils.GetPercentageFromPoint(ref p, ref trackRect, horizontal);
			// The percentage is clamped to 0..1, so the result spans 0..255 and fractions are
			// truncated; 0.5 gives 127.
			return (byte)(percent * 255);
		}

		protected override Image GetTrackImage(Size size)
		{
			// The image is rebuilt when none exists yet, when the requested size differs, or when
			// the palette color no longer matches lastTrackColor.
			if (this.trackImage == null || this.trackImage.Size != size || this.ColorPalette.Color != this.lastTrackColor)
			{
				this.trackImage = this.GenerateTrackImage(size);
				this.lastTrackColor = this.ColorPalette.Color;
			}

			return this.trackImage;
		}

		#endregion //GetThumbImage + GetTrackImage

		#region GetValue
		public override object GetValue(object ownerContext)
		{
			TrackBarEditor editor = (TrackBarEditor)this.GetEditor(ownerContext);
			Color color = this.ColorPalette.Color;
			byte A = color.A;
			return A;
		}

		#endregion //GetValue
		#endregion //Base Overrides

		#region GenerateTrackImage
		private Image GenerateTrackImage(Size size)
		{
			// A taller-than-wide size is swapped so the gradient is always laid out along the
			// width. The rotation at the end restores the requested orientation.
			bool rotateIt = size.Height > size.Width;
			if (rotateIt)
				size = new Size(size.Height, size.Width);

			Bitmap bmp = new Bitmap(size.Width, size.Height);

			using (Graphics g = Graphics.FromImage(bmp))
			{
				int minValue = AlphaTrackBarEditorOwner.minA;
				int maxValue = AlphaTrackBarEditorOwner.maxA;

				ColorPaletteMetrics metrics = this.ColorPalette.Metrics;
				// The track is inset by half the trackbar thickness at each end, so segment
				// positions map to alpha relative to this inner rectangle.
				Rectangle rectTrack = new Rectangle(metrics.TrackbarThickness / 2, 0, size.Width - metrics.TrackbarThickness, size.Height);

				if (!rectTrack.IsEmpty)
				{
					g.FillRectangle(this.ColorPalette.CheckerboardBrushSmall, rectTrack);
					int range = maxValue - minValue;
					float len = rectTrack.Width;
					// There is one segment per alpha step, but never more segments than pixels. A
					// 100 px track gives 100 segments of 1 px; a 510 px track gives 255 segments
					// of 2 px.
					float numOfSegments = Math.Min(range, len);
					float segmentWidth = len / numOfSegments;

					float top = rectTrack.Top;
					float height = rectTrack.Height;

					for (int i = 0; i < numOfSegments; i++)
					{
						float left = rectTrack.Left + segmentWidth * i;
						RectangleF r = new RectangleF(left, top, segmentWidth, height);

						PointF location = r.Location;
						// Each segment takes its alpha from its left edge, measured against
						// rectTrack horizontally.
						byte newA = GetAFromPoint(location, rectTrack, true);

						rectTrack.Y--;

						// The palette color's RGB at this alpha is flattened onto white, so each
						// segment is painted as an opaque color.
						Color alpha = Color.FromArgb(newA, this.ColorPalette.Color);

						// Blend 
						Color blended = ColorPickerUtils.AlphaBlend(Color.White, alpha);

						using (Brush b = new SolidBrush(blended))
							g.FillRectangle(b, r);
					}
				}
			}

			// Rotate270 turns the horizontal strip back into the tall shape that was asked for.
			if (rotateIt)
				bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);

			return bmp;
		}

		#endregion //GenerateTrackImage
	}
}
