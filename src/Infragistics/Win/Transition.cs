using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws one frame of an element's change from its old image to its new one.
	/// </summary>
	public abstract class Transition
	{
		/// <summary>
		/// Draws the frame at <paramref name="progress"/> (0 the old image, 1 the new one) into
		/// the rectangle.
		/// </summary>
		public abstract void DrawFrame(Graphics graphics, Rectangle rect, Image oldImage, Image newImage, double progress, AlphaBlendMode alphaBlendMode);
	}

	/// <summary>
	/// A transition that fades the old image out and the new image in.
	/// </summary>
	public sealed class FadeTransition : Transition
	{
		/// <summary>The one fade transition.</summary>
		public static readonly FadeTransition Instance = new FadeTransition();

		private FadeTransition()
		{
		}

		/// <summary>Draws the old image, then the new image with the opacity of the progress.</summary>
		public override void DrawFrame(Graphics graphics, Rectangle rect, Image oldImage, Image newImage, double progress, AlphaBlendMode alphaBlendMode)
		{
			progress = Math.Max(0, Math.Min(1, progress));
			if (alphaBlendMode == AlphaBlendMode.Disabled || oldImage == null)
			{
				Image image = progress < 0.5 && oldImage != null ? oldImage : newImage;
				if (image != null)
					graphics.DrawImage(image, rect);
				return;
			}

			graphics.DrawImage(oldImage, rect);
			if (newImage == null || progress <= 0)
				return;
			using (ImageAttributes attributes = new ImageAttributes())
			{
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = (float)progress;
				attributes.SetColorMatrix(matrix);
				graphics.DrawImage(newImage, rect, 0, 0, newImage.Width, newImage.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
