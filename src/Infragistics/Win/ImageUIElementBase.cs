using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the elements that draw one image: the image of the element's appearance unless
	/// a subclass gives another, drawn at its size (or scaled into the element), placed by the
	/// appearance's image alignment or centred, with an optional colour remap table.
	/// </summary>
	public abstract class ImageUIElementBase : UIElement
	{
		private bool scaled;
		private bool centerImage;
		private bool maintainAspectRatio = true;
		private ColorMap[] colorMaps;
		private bool shadowed;
		private bool reserveShadowSpace;

		/// <summary>How far the shadow of a shadowed image stands below and right of it.</summary>
		internal const int ShadowDepth = 2;

		/// <summary>Creates the element.</summary>
		protected ImageUIElementBase(UIElement parent) : base(parent)
		{
		}

		/// <summary>The image drawn: the appearance's image by default.</summary>
		public virtual Image Image
		{
			get
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Image;
				this.InitAppearance(ref appearance, ref flags);
				return appearance.GetImage(null);
			}
			set { }
		}

		/// <summary>True to scale the image into the element.</summary>
		public bool Scaled
		{
			get { return this.scaled; }
			set { if (value != this.scaled) { this.scaled = value; this.Invalidate(); } }
		}

		/// <summary>True to centre the image in the element whatever the appearance's alignment.</summary>
		public bool CenterImage
		{
			get { return this.centerImage; }
			set { if (value != this.centerImage) { this.centerImage = value; this.Invalidate(); } }
		}

		/// <summary>True to keep the image's proportions when it is scaled.</summary>
		public bool MaintainAspectRatio
		{
			get { return this.maintainAspectRatio; }
			set { this.maintainAspectRatio = value; }
		}

		/// <summary>The colours replaced when the image is drawn, or null.</summary>
		public ColorMap[] ColorMaps
		{
			get { return this.colorMaps; }
			set { this.colorMaps = value; this.Invalidate(); }
		}

		/// <summary>True to draw a shadow below and right of the image.</summary>
		public bool Shadowed
		{
			get { return this.shadowed; }
			set { if (value != this.shadowed) { this.shadowed = value; this.Invalidate(); } }
		}

		/// <summary>True to keep room for the shadow even when none is drawn, so shadowed and plain images line up.</summary>
		public bool ReserveShadowSpace
		{
			get { return this.reserveShadowSpace; }
			set { this.reserveShadowSpace = value; }
		}

		/// <summary>True if the element is larger than the image in both directions.</summary>
		public bool IsRenderingAreaLargerThanImage
		{
			get
			{
				Image image = this.Image;
				Rectangle rect = this.RectInsideBorders;
				return image == null || (rect.Width >= image.Width && rect.Height >= image.Height);
			}
		}

		/// <summary>The rectangle the image is drawn in (element coordinates).</summary>
		public Rectangle ImageRect
		{
			get { return this.GetImageRect(this.Image, this.RectInsideBorders); }
		}

		/// <summary>The rectangle an image takes in the area, by the element's settings.</summary>
		protected Rectangle GetImageRect(Image image, Rectangle area)
		{
			if (image == null || area.Width <= 0 || area.Height <= 0)
				return Rectangle.Empty;

			Size size = image.Size;
			if (this.scaled)
			{
				if (!this.maintainAspectRatio)
					return area;
				double ratio = Math.Min((double)area.Width / size.Width, (double)area.Height / size.Height);
				size = new Size(Math.Max(1, (int)(size.Width * ratio)), Math.Max(1, (int)(size.Height * ratio)));
			}

			HAlign hAlign = HAlign.Center;
			VAlign vAlign = VAlign.Middle;
			if (!this.centerImage)
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
				this.InitAppearance(ref appearance, ref flags);
				hAlign = appearance.ImageHAlign == HAlign.Default ? HAlign.Center : appearance.ImageHAlign;
				vAlign = appearance.ImageVAlign == VAlign.Default ? VAlign.Middle : appearance.ImageVAlign;
			}

			int x = hAlign == HAlign.Left ? area.Left : hAlign == HAlign.Right ? area.Right - size.Width : area.Left + (area.Width - size.Width) / 2;
			int y = vAlign == VAlign.Top ? area.Top : vAlign == VAlign.Bottom ? area.Bottom - size.Height : area.Top + (area.Height - size.Height) / 2;
			return new Rectangle(x, y, size.Width, size.Height);
		}

		/// <summary>Lets a subclass move or resize the rectangle the image is drawn in.</summary>
		protected virtual void AdjustImageDisplayRect(ref Rectangle displayRect)
		{
		}

		/// <summary>The attributes the image is drawn with (the colour remap table); the caller disposes them.</summary>
		protected internal virtual ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
		{
			ImageAttributes attributes = new ImageAttributes();

			if (this.colorMaps != null && this.colorMaps.Length > 0)
				attributes.SetRemapTable(this.colorMaps);

			return attributes;
		}

		/// <summary>Draws the image.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.Image;
			if (image == null)
				return;
			Rectangle area = this.RectInsideBorders;
			if (this.shadowed || this.reserveShadowSpace)
			{
				area.Width -= ShadowDepth;
				area.Height -= ShadowDepth;
			}
			Rectangle rect = this.GetImageRect(image, area);
			this.AdjustImageDisplayRect(ref rect);
			if (rect.IsEmpty)
				return;
			ImageAttributes attributes = null;
			try
			{
				if (this.shadowed)
				{
					// The image's shape in a translucent grey, offset below and right.
					using (ImageAttributes shadow = new ImageAttributes())
					{
						shadow.SetColorMatrix(new ColorMatrix(new float[][]
						{
							new float[] { 0, 0, 0, 0, 0 },
							new float[] { 0, 0, 0, 0, 0 },
							new float[] { 0, 0, 0, 0, 0 },
							new float[] { 0, 0, 0, 0.3f, 0 },
							new float[] { 0.3f, 0.3f, 0.3f, 0, 1 },
						}));
						Rectangle shadowRect = rect;
						shadowRect.Offset(ShadowDepth, ShadowDepth);
						drawParams.DrawImage(image, shadowRect, this.scaled, shadow, false);
					}
				}

				attributes = this.GetImageAttributes(ref drawParams);
				drawParams.DrawImage(image, rect, this.scaled, attributes, !this.Enabled);
			}
			finally
			{
				if (attributes != null)
					attributes.Dispose();
			}
		}
	}
}
