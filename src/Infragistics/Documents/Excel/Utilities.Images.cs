using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Excel
{
	// The image helpers of the serialization.
	internal static partial class Utilities
	{
		/// <summary>
		/// Writes the image into the stream in the format.
		/// </summary>
		internal static void SaveImage( Image image, ImageFormat format, Stream stream )
		{
			image.Save( stream, format ?? image.RawFormat );
		}

		/// <summary>
		/// The image a link of a picture points at (a file), or null when it cannot be read.
		/// </summary>
		internal static Image LoadImageFromUri( Workbook workbook, Uri uri )
		{
			if ( uri == null || uri.IsAbsoluteUri == false || uri.IsFile == false || File.Exists( uri.LocalPath ) == false )
				return null;

			try
			{
				// The image is decoded from the bytes, so that the file is not held open.
				return Utilities.ToImage( File.ReadAllBytes( uri.LocalPath ) );
			}
			catch ( ArgumentException )
			{
				// Not an image.
				return null;
			}
		}

		/// <summary>
		/// The image of an image part as a bitmap (a background image).
		/// </summary>
		internal static Bitmap ToBitmap( ImageHolder imageHolder )
		{
			Bitmap bitmap = imageHolder.Image as Bitmap;
			if ( bitmap != null )
				return bitmap;

			return new Bitmap( imageHolder.Image );
		}

		/// <summary>
		/// The bitmap as an image in the format it is to be written in (a background image read from a file keeps its
		/// format): the image itself when the format is not given or is its own, else the image encoded in the format.
		/// </summary>
		internal static Image ToImage( Bitmap bitmap, ImageFormat preferredFormat )
		{
			if ( preferredFormat == null || preferredFormat.Guid == bitmap.RawFormat.Guid )
				return bitmap;

			using ( MemoryStream stream = new MemoryStream() )
			{
				bitmap.Save( stream, preferredFormat );
				return Utilities.ToImage( stream.ToArray() );
			}
		}

		// The image of the bytes; the stream stays open for the life of the image, as GDI+ reads from it.
		internal static Image ToImage( byte[] bytes )
		{
			return Image.FromStream( new MemoryStream( bytes ) );
		}

		/// <summary>
		/// A copy of the bitmap that does not share its pixels or its source (the stream it was read from may be
		/// closed), in its pixel format with its palette and resolution; null when the pixels cannot be copied so.
		/// </summary>
		internal static Bitmap DeepCopyBitmap( Bitmap source )
		{
			Rectangle bounds = new Rectangle( 0, 0, source.Width, source.Height );
			Bitmap copy = null;

			try
			{
				copy = new Bitmap( source.Width, source.Height, source.PixelFormat );
				copy.SetResolution( source.HorizontalResolution, source.VerticalResolution );

				if ( ( source.PixelFormat & PixelFormat.Indexed ) != 0 )
					copy.Palette = source.Palette;

				BitmapData sourceData = source.LockBits( bounds, ImageLockMode.ReadOnly, source.PixelFormat );
				try
				{
					BitmapData copyData = copy.LockBits( bounds, ImageLockMode.WriteOnly, source.PixelFormat );
					try
					{
						int rowLength = Math.Min( Math.Abs( sourceData.Stride ), Math.Abs( copyData.Stride ) );
						byte[] row = new byte[ rowLength ];

						for ( int y = 0; y < source.Height; y++ )
						{
							Marshal.Copy( IntPtr.Add( sourceData.Scan0, y * sourceData.Stride ), row, 0, rowLength );
							Marshal.Copy( row, 0, IntPtr.Add( copyData.Scan0, y * copyData.Stride ), rowLength );
						}
					}
					finally
					{
						copy.UnlockBits( copyData );
					}
				}
				finally
				{
					source.UnlockBits( sourceData );
				}

				return copy;
			}
			catch ( Exception ex ) when ( ex is ArgumentException || ex is ExternalException )
			{
				// The pixel format cannot be made or locked (e.g. an undefined format): the caller copies another way.
				if ( copy != null )
					copy.Dispose();

				return null;
			}
		}
	}
}
