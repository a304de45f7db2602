using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing;
using System.Windows.Forms;				 
using System.Drawing.Imaging;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	#region ImageGlyphInfo

	/// <summary>
	/// A generic <see cref="GlyphInfoBase"/> class that uses a single <see cref="Image"/> to
	/// store the images for each possible glyph state.
	/// </summary>
	[Serializable]
	public class ImageGlyphInfo : GlyphInfoBase, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Initializes a new <see cref="ImageGlyphInfo"/>.
		/// </summary>
		/// <param name="glyphType">The type of the glyph object.</param>
		/// <param name="glyphSize">The size of each glyph in the combined glyph image.</param>
		/// <param name="combinedGlyphImage">An image that represents all of the possible glyphs that could be shown for this entire object.</param>
		public ImageGlyphInfo(GlyphType glyphType, Size glyphSize, Bitmap combinedGlyphImage)
			: this(glyphType, glyphSize, combinedGlyphImage, Shared.SR.GetString("ImageGlyphInfo_Default_Description"))
		{
		}

		/// <summary>
		/// The image is laid out as 5 state columns by RowCount value rows, each cell being
		/// GlyphSize; for example 13 by 13 cells give a 65 by 39 check box image.
		/// </summary>
		private Image combinedGlyphImage;

		/// <summary>
		/// Initializes a new <see cref="ImageGlyphInfo"/> with a description.
		/// </summary>
		/// <param name="glyphType">The type of the glyph object.</param>
		/// <param name="glyphSize">The size of each glyph in the combined glyph image.</param>
		/// <param name="combinedGlyphImage">An image that represents all of the possible glyphs that could be shown for this entire object.</param>
		/// <param name="description">Description used for design-time purposes.</param>
		public ImageGlyphInfo(GlyphType glyphType, Size glyphSize, Bitmap combinedGlyphImage, string description)
			: base(glyphType, glyphSize, description)
		{
			// The size check depends on GlyphType and GlyphSize, which the base constructor has
			// already set.
			this.InitializeFrom(combinedGlyphImage);
		}

		/// <summary>
		/// Empty until first use and then cached; it is never reset, since GlyphSize is only set
		/// when the object is built.
		/// </summary>
		private Rectangle glyphRect = Rectangle.Empty;

		#region ISerializable Members

		/// <summary>
		/// Initializes a new deserialization constructor for a <b>ImageGlyphInfo</b>.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ImageGlyphInfo(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			SerializationInfoEnumerator e = info.GetEnumerator();
			while (e.MoveNext())
			{
				SerializationEntry de = e.Current;
				switch (de.Name)
				{
					// The base constructor ran first, so type and size are known when the image
					// size is checked.
					case "CombinedGlyphImage":
						Image img = (Image)Utils.DeserializeObjectProperty(de);
						this.InitializeFrom(img);
						break;
					default:
						// the remaining properties are read by the base class
						break;
				}
			}
		}
		#endregion ISerializable Members

		private Rectangle GlyphRect
		{
			get
			{
				// The cell origin is always 0,0 and is used as the single glyph bitmap area.
				if (this.glyphRect.IsEmpty)
					this.glyphRect = new Rectangle(0, 0, this.GlyphSize.Width, this.GlyphSize.Height);

				return this.glyphRect;
			}
		}

		internal int RowCount
		{
			get
			{
				switch (this.GlyphType)
				{
					// Unknown glyph types are treated as check boxes, with three rows.
					default:
					case GlyphType.CheckBox:
						return 3;
					case GlyphType.RadioButton:
						return 2;
				}
			}
		}

		internal Image CombinedGlyphImage
		{
			get
			{
				// With no image given, an all transparent strip of the full size is made on first
				// use, so drawing and saving never see null.
				if (this.combinedGlyphImage == null)
				{
					this.combinedGlyphImage = new Bitmap(this.GlyphSize.Width * visualStateCount, this.GlyphSize.Height * this.RowCount);
					Graphics g = Graphics.FromImage(this.combinedGlyphImage);
					try
					{
						g.Clear(Color.Transparent);
					}
					finally
					{
						g.Dispose();
					}
				}
				return this.combinedGlyphImage;
			}
		}		

		internal void InitializeFrom(Image combinedGlyphImage)
		{
			// A null image is accepted and stays null until the lazy getter makes a blank one.
			Size expectedSize = new Size(this.GlyphSize.Width * visualStateCount, this.GlyphSize.Height * this.RowCount);
			if (combinedGlyphImage != null && (combinedGlyphImage.Size.Width != expectedSize.Width || combinedGlyphImage.Size.Height != expectedSize.Height))
			{
				string throwMsg = string.Format("The specified image is the wrong size. The correct image size is {0}. The actual image size is {1}.", expectedSize.ToString(), combinedGlyphImage.Size.ToString());
				throw new System.ArgumentException(throwMsg, "combinedGlyphImage");
			}
			this.combinedGlyphImage = combinedGlyphImage;
		}

		/// <summary>
		/// Returns a <see cref="Bitmap"/> image of size GlyphSize that represents the glyph for the specified state.
		/// </summary>
		/// <param name="buttonState">The glyph state to return the image for.</param>
		/// <returns>An image representing the glyph for the specified state.</returns>
		public Bitmap GetGlyphImage(UIElementButtonState buttonState)
		{
			Rectangle storageRect = this.GetStorageRect(buttonState);
			Bitmap glyphImage = new Bitmap(this.GlyphSize.Width, this.GlyphSize.Height);
			Graphics g = Graphics.FromImage(glyphImage);
			try
			{
				g.Clear(Color.Transparent);
				// The chosen cell is copied to origin 0,0 of a new bitmap; the caller owns and
				// must dispose of the result.
				g.DrawImage(this.CombinedGlyphImage, this.GlyphRect, storageRect, GraphicsUnit.Pixel);
			}
			finally
			{
				g.Dispose();
			}
			return glyphImage;
		}

		/// <summary>
		/// Saves the specified image to a file.
		/// </summary>
		/// <param name="fileName">The location of the image.</param>
		public void SaveCombinedImage(string fileName)
		{
			// Always saved as BMP, whatever the file extension.
			this.CombinedGlyphImage.Save(fileName, ImageFormat.Bmp);
		}		

		internal static Size CalculateGlyphSizeFromCombinedGlyphImage(GlyphType glyphType, Bitmap combinedGlyphImage)
		{
			// Must match the visualStateCount field and RowCount; the three places are kept in
			// step by hand.
			int visualStateCount = 5;
			int rows;
			switch (glyphType)
			{
				default:
				case GlyphType.CheckBox:
					rows = 3; 
					break;
				case GlyphType.RadioButton:
					rows = 2; 
					break;					
			}
			Size expectedCombinedGlyphSize = combinedGlyphImage.Size;
			// A width of 65 gives 13; a width of 66 is rejected.
			int widthMod = expectedCombinedGlyphSize.Width % visualStateCount;
			if (widthMod != 0)
			{
				string throwMsg = string.Format("The specified image is not a valid width. The width must be evenly divisible by the number of visual states for the glyph: ({0})", visualStateCount.ToString());
				throw new System.ArgumentException(throwMsg, "combinedGlyphImage");
			}
			int heightMod = expectedCombinedGlyphSize.Height % rows;
			if (heightMod != 0)
			{
				string throwMsg = string.Format("The specified image is not a valid height. The width must be evenly divisible by the number of value states for the glyph: ({0})", rows.ToString());
				throw new System.ArgumentException(throwMsg, "combinedGlyphImage");
			}
			// Example: a 65 by 39 check box strip gives a 13 by 13 glyph.
			int calcedWidth = combinedGlyphImage.Size.Width / visualStateCount;
			int calcedHeight = combinedGlyphImage.Size.Height / rows;
			return new Size(calcedWidth, calcedHeight);
		}

		internal static Bitmap CombineGlyphImages(Size glyphSize, GlyphType glyphType, Image[,] images)
		{
			int visualStateCount = 5; // disabled, normal, mouse over, mouse down, mouse down and over

			int rows;
			switch (glyphType)
			{
				default:
				case GlyphType.CheckBox:
					rows = 3; // unchecked, checked, indeterminate
					break;
				case GlyphType.RadioButton:
					rows = 2; // unchecked, checked
					break;
			}

			// The array is indexed by row, then column, matching the layout of the strip.
			int totalRowCount = images.GetLength(0);
			int totalColCount = images.GetLength(1);

			if (totalRowCount != rows)
				throw new ArgumentException(string.Format("The images array contains an incorrect number of rows. {2}Actual rows: '{0}'{2}Expected rows: '{1}'", totalRowCount, rows, Environment.NewLine + "\t"));

			if (totalColCount != visualStateCount)
				throw new ArgumentException(string.Format("The images array contains an incorrect number of columns. {2}Actual columns: '{0}'{2}Expected columns: '{1}'", totalColCount, visualStateCount, Environment.NewLine + "\t"));

			Bitmap combinedImage = new Bitmap(glyphSize.Width * totalColCount, glyphSize.Height * totalRowCount);

			Rectangle destRect = new Rectangle(Point.Empty, glyphSize);

			try
			{
				Graphics g = Graphics.FromImage(combinedImage);
				try
				{
					g.Clear(Color.Transparent);

					for (int row = 0; row < totalRowCount; row++)
						for (int col = 0; col < totalColCount; col++)
						{
							Image img = images[row, col];
							// A null entry leaves its cell transparent.
							if (img != null)
							{
								if (img.Width != glyphSize.Width || img.Height != glyphSize.Height)
									throw new ArgumentException("All images in the images array must be the same size as specified by glyphSize.");

								Rectangle srcRect = GetStorageRect(row, col, glyphSize);
								// Despite the names, srcRect is the target cell in the combined
								// image and destRect is the whole source image.
								g.DrawImage(img, srcRect, destRect, GraphicsUnit.Pixel);
							}
						}
				}
				finally
				{
					g.Dispose();
				}
			}
			catch
			{
				// The partly built bitmap is disposed before the exception is rethrown, so nothing
				// leaks when an image is the wrong size.
				if (combinedImage != null)
					combinedImage.Dispose();
				throw;
			}
			return combinedImage;
		}

		private Rectangle GetStorageRect(UIElementButtonState buttonState)
		{
			int col = -1;
			int row = -1;
			// Order sets priority: Inactive wins over any mouse state, and MouseDownAndOver is
			// tested before its single flags MouseDown and MouseOver.
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
			{
				col = 0;
			}
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
			{
				col = 4;
			}
			else if ((buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown)
			{
				col = 3;
			}
			else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
			{
				col = 2;
			}
			else
			{
				col = 1;
			}
			// Indeterminate wins over checked.
			if ((buttonState & UIElementButtonState.Indeterminate) == UIElementButtonState.Indeterminate)
			{
				row = 2;
			}
			else if ((buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown)
			{
				row = 1;
			}
			else
			{
				row = 0;
			}
			// Radio buttons have no indeterminate row, so that state falls back to the unchecked
			// row.
			if (row >= this.RowCount)
				row = 0;
			Rectangle storageRect = GetStorageRect(row, col, this.GlyphSize);
			return storageRect;
		}

		private static Rectangle GetStorageRect(int row, int col, Size glyphSize)
		{
			// Example: row 1, column 3 with 13 by 13 cells starts at x 39, y 13.
			Rectangle storageRect = new Rectangle(glyphSize.Width * col, glyphSize.Height * row, glyphSize.Width, glyphSize.Height);
			return storageRect;
		}

		private void EraseGlyph(UIElementButtonState buttonState)
		{
			Rectangle storageRect = this.GetStorageRect(buttonState);
			Graphics g = Graphics.FromImage(this.CombinedGlyphImage);
			try
			{
				// The cell is filled with the window color, not cleared to transparent, so an
				// erased cell stays visible as that color.
				g.FillRectangle(SystemBrushes.Window, storageRect);
			}
			finally
			{
				g.Dispose();
			}
		}

		private void SetGlyphImage(UIElementButtonState buttonState, Bitmap glyph)
		{
			// A null glyph passes the check and leaves the cell erased.
			if (glyph != null && (glyph.Size.Width != this.GlyphSize.Width || glyph.Size.Height != this.GlyphSize.Height))
			{
				string throwMsg = string.Format("The specified image is the wrong size. The correct image size is {0}. The actual image size is {1}.", this.GlyphSize.ToString(), glyph.Size.ToString());
				throw new ArgumentException(throwMsg, "glyph");
			}
			this.EraseGlyph(buttonState);
			Rectangle storageRect = this.GetStorageRect(buttonState);
			if (glyph == null)
				return;
			Graphics g = Graphics.FromImage(this.CombinedGlyphImage);
			try
			{
				g.DrawImage(glyph, storageRect, this.GlyphRect, GraphicsUnit.Pixel);
			}
			finally
			{
				g.Dispose();
			}
		}

		/// <summary>
		/// Releases the resources used by the ImageGlyphInfo
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			// The combined image, including one made lazily by the getter, is disposed with this
			// object; a bitmap passed to the constructor is therefore owned here once accepted.
			if (this.combinedGlyphImage != null)
				this.combinedGlyphImage.Dispose();
		}

		/// <summary>
		/// Actually draws the glyph image.
		/// </summary>
		/// <param name="glyphDrawingInfo">The context that should be used to draw the glyph.</param>
		public override void DrawGlyph(GlyphDrawingInfo glyphDrawingInfo)
		{
			// The cell is taken straight from the shared strip, with no per state bitmap.
			Rectangle fromRect = this.GetStorageRect(glyphDrawingInfo.UIElementButtonState);

			DrawUtility.DrawImage(glyphDrawingInfo.Graphics,
				this.CombinedGlyphImage,
				glyphDrawingInfo.AlphaLevel,
				glyphDrawingInfo.DestRect,
				fromRect,
				glyphDrawingInfo.InvalidRect,
				null, false, glyphDrawingInfo.ColorRenderMode);
		}


		#region ISerializable Members

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Utils.SerializeProperty(info, "GlyphType", this.GlyphType);
			Utils.SerializeProperty(info, "GlyphSize", this.GlyphSize);
			// Reading the property here makes a blank strip if none exists, so the saved data
			// always holds an image.
			Utils.SerializeObjectProperty(info, "CombinedGlyphImage", this.CombinedGlyphImage);
			Utils.SerializeProperty(info, "Description", this.Description);
		}

		#endregion ISerializable Members

		/// <summary>
		/// Columns in the strip: disabled, normal, mouse over, mouse down, and mouse down and over.
		/// </summary>
		private static readonly int visualStateCount = 5;
	}
	#endregion ImageGlyphInfo
}
