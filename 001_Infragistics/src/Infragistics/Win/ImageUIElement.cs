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
		public Size ScaledImageSize
		{
			get { return this.ImageRect.Size; }
		}
	}
}
