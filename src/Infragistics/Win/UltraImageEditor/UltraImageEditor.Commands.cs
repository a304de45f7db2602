using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// The image editor's commands on the whole image (size, clear, flip, rotate, invert, move, clipboard), its view
	/// (magnification, pixel grid, transparent hatch) and the settings of its tools (brush, eraser, font, gradient).
	/// </summary>
	public partial class UltraImageEditor
	{
		#region Member Variables

		private bool autoFitMagnifiedView = true;
		private float magnificationLevel = 8f;
		private bool drawPixelGrid;
		private Color transparentHatchColor = Color.Transparent;
		private Font drawingFont;
		private GradientStyle drawingGradientStyle = GradientStyle.None;

		#endregion // Member Variables

		#region Events

		/// <summary>Occurs when <see cref="MagnificationLevel"/> changes.</summary>
		public event EventHandler MagnificationLevelChanged;

		/// <summary>Occurs when <see cref="DrawingFont"/> changes.</summary>
		public event DrawingFontChangedEventHandler DrawingFontChanged;

		/// <summary>Occurs when the colour select tool picks a pixel's colour as a drawing colour.</summary>
		public event ColorSelectedEventHandler ColorSelectColorChanged;

		#endregion // Events

		#region View

		/// <summary>Whether the magnified image takes the largest pixel size that fits the control.</summary>
		[DefaultValue(true)]
		public bool AutoFitMagnifiedView
		{
			get { return this.autoFitMagnifiedView; }
			set
			{
				if (value == this.autoFitMagnifiedView)
					return;

				this.autoFitMagnifiedView = value;
				this.RepaintMagView();
			}
		}

		/// <summary>The side, in screen pixels, of a pixel of the image while <see cref="AutoFitMagnifiedView"/> is off.</summary>
		public float MagnificationLevel
		{
			get { return this.autoFitMagnifiedView ? this.Zoom : this.magnificationLevel; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("value");

				if (value == this.magnificationLevel)
					return;

				this.magnificationLevel = value;
				this.RepaintMagView();

				if (null != this.MagnificationLevelChanged)
					this.MagnificationLevelChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Whether lines between the magnified pixels are drawn.</summary>
		[DefaultValue(false)]
		public bool DrawPixelGrid
		{
			get { return this.drawPixelGrid; }
			set
			{
				this.drawPixelGrid = value;
				this.RepaintMagView();
			}
		}

		/// <summary>The colour of the hatch over transparent pixels; Transparent shows none.</summary>
		public Color TransparentHatchColor
		{
			get { return this.transparentHatchColor; }
			set
			{
				this.transparentHatchColor = value;
				this.RepaintMagView();
			}
		}

		#endregion // View

		#region Tool settings

		/// <summary>The font text is drawn in.</summary>
		public Font DrawingFont
		{
			get { return null != this.drawingFont ? this.drawingFont : this.Font; }
			set
			{
				if (value == this.drawingFont)
					return;

				this.drawingFont = value;

				EditStateBase text;
				if (this.states.TryGetValue(ImageEditMode.DrawText, out text))
					((DrawTextState)text).SetFont(this.DrawingFont);

				if (null != this.DrawingFontChanged)
					this.DrawingFontChanged(this, new DrawingFontChangedEventArgs(this.DrawingFont));
			}
		}

		/// <summary>The gradient filled shapes are drawn with, from the shape's colour to the other drawing colour.</summary>
		[DefaultValue(GradientStyle.None)]
		public GradientStyle DrawingGradientStyle
		{
			get { return this.drawingGradientStyle; }
			set { this.drawingGradientStyle = value; }
		}

		private DrawBrushState BrushState
		{
			get { return (DrawBrushState)this.GetState(ImageEditMode.DrawBrush); }
		}

		/// <summary>The side (or diameter) in pixels of the brush of the <see cref="ImageEditMode.DrawBrush"/> tool.</summary>
		public int BrushSize
		{
			get { return this.BrushState.BrushSize; }
			set { this.BrushState.BrushSize = value; }
		}

		/// <summary>The shape of the brush of the <see cref="ImageEditMode.DrawBrush"/> tool.</summary>
		public BrushType BrushType
		{
			get { return this.BrushState.BrushType; }
			set { this.BrushState.BrushType = value; }
		}

		/// <summary>The side in pixels of the eraser of the <see cref="ImageEditMode.Erase"/> tool.</summary>
		public int EraseSize
		{
			get { return ((DrawBrushState)this.GetState(ImageEditMode.Erase)).BrushSize; }
			set { ((DrawBrushState)this.GetState(ImageEditMode.Erase)).BrushSize = value; }
		}

		/// <summary>
		/// The colour of a pixel of a gradient from <paramref name="argb1"/> to <paramref name="argb2"/> over <paramref name="rect"/>
		/// in the <see cref="DrawingGradientStyle"/> (horizontal, vertical or diagonal; any other style gives the first colour).
		/// </summary>
		internal int GetGradientColor(int argb1, int argb2, int x, int y, Rectangle rect)
		{
			double width = Math.Max(1, rect.Width - 1), height = Math.Max(1, rect.Height - 1);
			double dx = (x - rect.Left) / width, dy = (y - rect.Top) / height;
			double t;

			switch (this.drawingGradientStyle)
			{
				case GradientStyle.Horizontal:
					t = dx;
					break;
				case GradientStyle.Vertical:
					t = dy;
					break;
				case GradientStyle.ForwardDiagonal:
					t = (dx + dy) / 2;
					break;
				case GradientStyle.BackwardDiagonal:
					t = (1 - dx + dy) / 2;
					break;
				default:
					return argb1;
			}

			t = Math.Max(0, Math.Min(1, t));
			Color c1 = Color.FromArgb(argb1), c2 = Color.FromArgb(argb2);

			return Color.FromArgb(
				(int)Math.Round(c1.A + (c2.A - c1.A) * t), (int)Math.Round(c1.R + (c2.R - c1.R) * t),
				(int)Math.Round(c1.G + (c2.G - c1.G) * t), (int)Math.Round(c1.B + (c2.B - c1.B) * t)).ToArgb();
		}

		/// <summary>The colour select tool makes the pixel's colour the fore or back colour.</summary>
		internal void SelectColor(Point virtualPosition, ImageEditColorType colorType)
		{
			if (virtualPosition.X < 0 || virtualPosition.Y < 0 || virtualPosition.X >= this.image.GetLength(0) || virtualPosition.Y >= this.image.GetLength(1))
				return;

			Color color = Color.FromArgb(this.image[virtualPosition.X, virtualPosition.Y]);

			if (colorType == ImageEditColorType.BackColor)
				this.DrawingBackColor = color;
			else
				this.DrawingForeColor = color;

			if (null != this.ColorSelectColorChanged)
				this.ColorSelectColorChanged(this, new ColorSelectedEventArgs(color, colorType));
		}

		#endregion // Tool settings

		#region Image

		/// <summary>The width and height of the image in pixels.</summary>
		[Browsable(false)]
		public Size ImageSize
		{
			get { return new Size(this.image.GetLength(0), this.image.GetLength(1)); }
		}

		/// <summary>The rectangle of the image that the selection or text tool selects (or that is being marked); empty when there is none.</summary>
		[Browsable(false)]
		public Rectangle SelectionRectangle
		{
			get
			{
				SelectRectangleState select = this.state as SelectRectangleState;
				return null != select ? select.SelectionRectangle : Rectangle.Empty;
			}
		}

		/// <summary>Returns a copy of the image.</summary>
		public Bitmap GetImage()
		{
			return this.Image;
		}

		/// <summary>The colour of a pixel of the image.</summary>
		public Color GetPixel(int x, int y)
		{
			return Color.FromArgb(this.image[x, y]);
		}

		/// <summary>The image takes <paramref name="image"/> and its size, as an edit that can be undone.</summary>
		public void SetImage(Image image)
		{
			if (null == image)
				throw new ArgumentNullException("image");

			using (Bitmap bitmap = new Bitmap(image))
			{
				int[,] rows = ConvertBitmapToIntMatrix(bitmap);
				int[,] pixels = new int[bitmap.Width, bitmap.Height];

				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						pixels[x, y] = rows[y, x];

				this.CommitImage(pixels);
			}
		}

		/// <summary>
		/// Gives the image a new width and height: with <paramref name="keepImage"/> the pixels stay where they are (cut off or
		/// with transparent pixels added at the right and bottom), else the image is transparent. It can be undone.
		/// </summary>
		public void SetImageDimensions(int width, int height, bool keepImage)
		{
			if (width < 1)
				throw new ArgumentOutOfRangeException("width");
			if (height < 1)
				throw new ArgumentOutOfRangeException("height");

			int[,] pixels = new int[width, height];
			int transparent = Color.Transparent.ToArgb();

			for (int x = 0; x < width; x++)
				for (int y = 0; y < height; y++)
					pixels[x, y] = keepImage && x < this.image.GetLength(0) && y < this.image.GetLength(1) ? this.image[x, y] : transparent;

			this.CommitImage(pixels);
		}

		/// <summary>Sets every pixel of the image to <paramref name="color"/>.</summary>
		public void ClearImage(Color color)
		{
			this.Transform(delegate(int x, int y, int[,] source) { return color.ToArgb(); }, false);
		}

		/// <summary>Mirrors the image left to right.</summary>
		public void FlipHorizontally()
		{
			this.Transform(delegate(int x, int y, int[,] source) { return source[source.GetLength(0) - 1 - x, y]; }, false);
		}

		/// <summary>Mirrors the image top to bottom.</summary>
		public void FlipVertically()
		{
			this.Transform(delegate(int x, int y, int[,] source) { return source[x, source.GetLength(1) - 1 - y]; }, false);
		}

		/// <summary>Turns the image a quarter turn clockwise (its width and height swap).</summary>
		public void RotateRight()
		{
			this.Transform(delegate(int x, int y, int[,] source) { return source[y, source.GetLength(1) - 1 - x]; }, true);
		}

		/// <summary>Turns the image a quarter turn anticlockwise (its width and height swap).</summary>
		public void RotateLeft()
		{
			this.Transform(delegate(int x, int y, int[,] source) { return source[source.GetLength(0) - 1 - y, x]; }, true);
		}

		/// <summary>Inverts the colour of each pixel (each selected one while there is a selection), keeping its transparency.</summary>
		public void InvertColors()
		{
			SelectRectangleState select = this.state as SelectRectangleState;
			if (null != select && select.HasSelection)
			{
				select.InvertColors();
				return;
			}

			this.Transform(delegate(int x, int y, int[,] source) { return source[x, y] ^ 0x00FFFFFF; }, false);
		}

		/// <summary>
		/// Moves the image by <paramref name="dx"/> and <paramref name="dy"/> pixels: with <paramref name="wrap"/> what leaves one
		/// side comes in on the other, else the pixels left behind are transparent.
		/// </summary>
		public void OffsetImage(int dx, int dy, bool wrap)
		{
			int transparent = Color.Transparent.ToArgb();

			this.Transform(delegate(int x, int y, int[,] source)
			{
				int width = source.GetLength(0), height = source.GetLength(1);
				int sx = x - dx, sy = y - dy;

				if (wrap)
					return source[((sx % width) + width) % width, ((sy % height) + height) % height];

				return sx >= 0 && sy >= 0 && sx < width && sy < height ? source[sx, sy] : transparent;
			}, false);
		}

		private delegate int PixelTransform(int x, int y, int[,] source);

		private void Transform(PixelTransform transform, bool swapDimensions)
		{
			int width = this.image.GetLength(swapDimensions ? 1 : 0), height = this.image.GetLength(swapDimensions ? 0 : 1);
			int[,] pixels = new int[width, height];

			for (int x = 0; x < width; x++)
				for (int y = 0; y < height; y++)
					pixels[x, y] = transform(x, y, this.image);

			this.CommitImage(pixels);
		}

		#endregion // Image

		#region Clipboard

		/// <summary>Copies the image to the clipboard.</summary>
		public void CopyToClipboard()
		{
			using (Bitmap bitmap = this.GetImage())
				Clipboard.SetImage(bitmap);
		}

		/// <summary>Copies the image to the clipboard and clears it to transparent.</summary>
		public void CutToClipboard()
		{
			this.CopyToClipboard();
			this.ClearImage(Color.Transparent);
		}

		/// <summary>The image takes the clipboard's image, scaled to the image's size; nothing happens when the clipboard holds none.</summary>
		public void PasteFromClipboard()
		{
			if (!Clipboard.ContainsImage())
				return;

			using (Image pasted = Clipboard.GetImage())
			using (Bitmap scaled = new Bitmap(this.image.GetLength(0), this.image.GetLength(1)))
			{
				using (Graphics g = Graphics.FromImage(scaled))
				{
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
					g.DrawImage(pasted, new Rectangle(Point.Empty, scaled.Size));
				}

				this.SetImage(scaled);
			}
		}

		#endregion // Clipboard
	}
}
