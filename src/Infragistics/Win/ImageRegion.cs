using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	/// <summary>
	/// The shape of an image: the region of its pixels that are not of the transparent color.
	/// A button or window shaped by an image uses <see cref="Region"/> as its outline and
	/// <see cref="GetBorderRegion"/> for the rings of its border.
	/// </summary>
	public class ImageRegion : IDisposable
	{
		private Image shapeImage;
		private bool[,] mask;
		private Region region;
		private Color transparentColor;
		private Size shapeSize;

		/// <summary>
		/// The shape of <paramref name="image"/>, leaving out the pixels of <paramref name="transparentColor"/>;
		/// with <see cref="Color.Transparent"/> the fully transparent pixels are left out.
		/// </summary>
		public ImageRegion(Image image, Color transparentColor) : this(image, transparentColor, image != null ? image.Size : Size.Empty)
		{
		}

		/// <summary>
		/// The shape of <paramref name="image"/> stretched to <paramref name="size"/>, leaving out its fully
		/// transparent pixels.
		/// </summary>
		public ImageRegion(Image image, Size size) : this(image, Color.Transparent, size)
		{
		}

		/// <summary>
		/// The shape of <paramref name="image"/> stretched to <paramref name="size"/>, leaving out the pixels
		/// of <paramref name="transparentColor"/>.
		/// </summary>
		public ImageRegion(Image image, Color transparentColor, Size size)
		{
			this.shapeImage = image;
			this.transparentColor = transparentColor;
			this.shapeSize = size;
			this.Build();
		}

		private void Build()
		{
			Image image = this.shapeImage;
			Size size = this.shapeSize;

			if (image == null || size.Width <= 0 || size.Height <= 0)
			{
				this.mask = new bool[0, 0];
				this.region = new Region(Rectangle.Empty);
				return;
			}

			using (Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Transparent);
					g.DrawImage(image, new Rectangle(Point.Empty, size));
				}

				this.mask = new bool[size.Width, size.Height];
				bool byAlpha = this.transparentColor.A == 0;
				int transparentArgb = this.transparentColor.ToArgb();

				for (int y = 0; y < size.Height; y++)
				{
					for (int x = 0; x < size.Width; x++)
					{
						Color pixel = bitmap.GetPixel(x, y);
						this.mask[x, y] = byAlpha ? pixel.A != 0 : pixel.A != 0 && pixel.ToArgb() != transparentArgb;
					}
				}
			}

			this.region = RegionFromMask(this.mask);
		}

		// Drops the region (RegionDestroyed), builds it again from the shape image and size, and raises RegionCreated.
		private void Rebuild()
		{
			if (this.RegionDestroyed != null)
				this.RegionDestroyed(this, EventArgs.Empty);

			if (this.region != null)
				this.region.Dispose();

			this.Build();

			if (this.RegionCreated != null)
				this.RegionCreated(this, EventArgs.Empty);
		}

		/// <summary>Raised after the region is built again for a new shape image or size.</summary>
		public event EventHandler RegionCreated;

		/// <summary>Raised before the region is dropped for a new shape image or size.</summary>
		public event EventHandler RegionDestroyed;

		/// <summary>The size the shape image is stretched to; setting it builds the region again.</summary>
		public Size ShapeSize
		{
			get { return this.shapeSize; }
			set
			{
				if (value != this.shapeSize)
				{
					this.shapeSize = value;
					this.Rebuild();
				}
			}
		}

		/// <summary>The color of the pixels left out of the shape; setting it builds the region again.</summary>
		public Color TransparentColor
		{
			get { return this.transparentColor; }
			set
			{
				if (value != this.transparentColor)
				{
					this.transparentColor = value;
					this.Rebuild();
				}
			}
		}

		/// <summary>
		/// The image the shape was taken from.
		/// </summary>
		public Image ShapeImage
		{
			get { return this.shapeImage; }
			set
			{
				if (value != this.shapeImage)
				{
					this.shapeImage = value;
					this.Rebuild();
				}
			}
		}

		/// <summary>
		/// The region of the shape, relative to the image's top left corner.
		/// </summary>
		public Region Region
		{
			get { return this.region; }
		}

		/// <summary>
		/// The ring of the shape <paramref name="level"/> pixels in from its edge: the pixels of the shape
		/// shrunk by <paramref name="level"/> that touch its outside on the top or left (<paramref name="topLeft"/>)
		/// or on the bottom or right. The caller disposes the region.
		/// </summary>
		public Region GetBorderRegion(byte level, bool topLeft)
		{
			bool[,] shape = this.mask;
			for (int i = 0; i < level; i++)
				shape = Erode(shape);

			int width = shape.GetLength(0);
			int height = shape.GetLength(1);
			bool[,] ring = new bool[width, height];

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (!shape[x, y])
						continue;

					ring[x, y] = topLeft
						? !IsSet(shape, x - 1, y) || !IsSet(shape, x, y - 1)
						: !IsSet(shape, x + 1, y) || !IsSet(shape, x, y + 1);
				}
			}

			return RegionFromMask(ring);
		}

		/// <summary>
		/// Disposes the region; the shape image belongs to the caller.
		/// </summary>
		public void Dispose()
		{
			if (this.region != null)
			{
				this.region.Dispose();
				this.region = null;
			}
		}

		private static bool IsSet(bool[,] mask, int x, int y)
		{
			return x >= 0 && y >= 0 && x < mask.GetLength(0) && y < mask.GetLength(1) && mask[x, y];
		}

		// A pixel stays when it and its four neighbours are in the shape.
		private static bool[,] Erode(bool[,] mask)
		{
			int width = mask.GetLength(0);
			int height = mask.GetLength(1);
			bool[,] result = new bool[width, height];

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					result[x, y] = mask[x, y] && IsSet(mask, x - 1, y) && IsSet(mask, x + 1, y) && IsSet(mask, x, y - 1) && IsSet(mask, x, y + 1);
				}
			}

			return result;
		}

		// One rectangle per run of set pixels in a row.
		private static Region RegionFromMask(bool[,] mask)
		{
			Region result = new Region(Rectangle.Empty);
			int width = mask.GetLength(0);
			int height = mask.GetLength(1);

			for (int y = 0; y < height; y++)
			{
				int x = 0;
				while (x < width)
				{
					if (!mask[x, y])
					{
						x++;
						continue;
					}

					int start = x;
					while (x < width && mask[x, y])
						x++;

					result.Union(new Rectangle(start, y, x - start, 1));
				}
			}

			return result;
		}
	}
}
