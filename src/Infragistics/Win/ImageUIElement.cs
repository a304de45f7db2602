using System;
using System.Drawing;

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
		/// <summary>
		/// Sets the image the element draws.
		/// </summary>
		protected void InitImageElement(Image image)
		{
			this.Image = image;
		}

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

		/// <summary>Draws the shadow (when asked for), then the image.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.Image;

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
