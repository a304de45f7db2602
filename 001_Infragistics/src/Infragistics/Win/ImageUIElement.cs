using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that draws the image it is given (or its appearance's image when given none).
	/// </summary>
	public class ImageUIElement : ImageUIElementBase
	{
		private Image image;

		/// <summary>Creates the element with its image.</summary>
		public ImageUIElement(UIElement parent, Image image) : base(parent)
		{
			this.image = image;
		}

		/// <summary>The image drawn.</summary>
		public override Image Image
		{
			get { return this.image ?? base.Image; }
			set
			{
				if (value != this.image)
				{
					this.image = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>The size the image takes.</summary>
		public Size ScaledImageSize
		{
			get { return this.ImageRect.Size; }
		}

		private bool renderGrayScaleDisabledImages = true;
		private bool drawBorderShadow;
		private Color borderShadowColor = SystemColors.ControlDark;
		private int borderShadowDepth;

		/// <summary>True draws the image gray when the element is disabled.</summary>
		public bool RenderGrayScaleDisabledImages
		{
			get { return this.renderGrayScaleDisabledImages; }
			set { this.renderGrayScaleDisabledImages = value; }
		}

		/// <summary>True draws a shadow below and right of the image.</summary>
		public bool DrawBorderShadow
		{
			get { return this.drawBorderShadow; }
			set { this.drawBorderShadow = value; }
		}

		/// <summary>The colour of the image's shadow.</summary>
		public Color BorderShadowColor
		{
			get { return this.borderShadowColor; }
			set { this.borderShadowColor = value; }
		}

		/// <summary>How far the shadow is offset, in pixels.</summary>
		public int BorderShadowDepth
		{
			get { return this.borderShadowDepth; }
			set { this.borderShadowDepth = value; }
		}

		private bool shadowed;
		private bool reserveShadowSpace;

		/// <summary>True draws the image's silhouette as a shadow two pixels below and right of it.</summary>
		public bool Shadowed
		{
			get { return this.shadowed; }
			set { this.shadowed = value; }
		}

		/// <summary>True when the element's owner sized it with room for the image's shadow.</summary>
		public bool ReserveShadowSpace
		{
			get { return this.reserveShadowSpace; }
			set { this.reserveShadowSpace = value; }
		}

		/// <summary>Draws the shadows (when asked for), then the image.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.Image;

			if (this.shadowed && this.Enabled && image != null)
			{
				Rectangle rect = this.GetImageRect(image, this.RectInsideBorders);

				if (!rect.IsEmpty)
				{
					rect.Offset(2, 2);

					ColorMatrix silhouette = new ColorMatrix(new float[][] {
						new float[] { 0, 0, 0, 0, 0 },
						new float[] { 0, 0, 0, 0, 0 },
						new float[] { 0, 0, 0, 0, 0 },
						new float[] { 0, 0, 0, 0.3f, 0 },
						new float[] { 0.5f, 0.5f, 0.5f, 0, 1 } });

					using (ImageAttributes attributes = new ImageAttributes())
					{
						attributes.SetColorMatrix(silhouette);
						drawParams.Graphics.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
					}
				}
			}

			if (this.drawBorderShadow && this.borderShadowDepth > 0 && image != null)
			{
				Rectangle rect = this.GetImageRect(image, this.RectInsideBorders);

				if (!rect.IsEmpty)
				{
					rect.Offset(this.borderShadowDepth, this.borderShadowDepth);

					using (SolidBrush brush = new SolidBrush(this.borderShadowColor))
						drawParams.Graphics.FillRectangle(brush, rect);
				}
			}

			base.DrawImage(ref drawParams);
		}
	}
}
