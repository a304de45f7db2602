using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// The image editor control. This part holds its bitmap helper (Appearance compares images with it);
	/// its other part gives the base class.
	/// </summary>
	public partial class UltraImageEditor
	{
		/// <summary>
		/// The ARGB value of every pixel of the bitmap, indexed [row, column] (row = y, column = x).
		/// </summary>
		public static int[,] ConvertBitmapToIntMatrix(Bitmap bitmap)
		{
			if (bitmap == null)
				throw new ArgumentNullException("bitmap");
			int width = bitmap.Width, height = bitmap.Height;
			int[,] matrix = new int[height, width];
			using (Bitmap argb = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(argb))
				{
					g.Clear(Color.Transparent);
					g.DrawImage(bitmap, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel);
				}
				BitmapData data = argb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				try
				{
					int[] row = new int[width];
					for (int y = 0; y < height; y++)
					{
						Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, width);
						for (int x = 0; x < width; x++)
							matrix[y, x] = row[x];
					}
				}
				finally
				{
					argb.UnlockBits(data);
				}
			}
			return matrix;
		}
	}
}
