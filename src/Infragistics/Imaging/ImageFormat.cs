using System;

namespace Infragistics.Imaging
{
	/// <summary>
	/// The format of an image kept by a document. The identifiers of the formats GDI+ knows are those
	/// of <see cref="System.Drawing.Imaging.ImageFormat"/>, so they compare equal to an image's RawFormat;
	/// a device-independent bitmap (.dib) is told apart from a .bmp file by an identifier of its own.
	/// </summary>
	public sealed class ImageFormat
	{
		public static readonly Guid BmpGuid = System.Drawing.Imaging.ImageFormat.Bmp.Guid;
		public static readonly Guid DibGuid = new Guid("6a8f1c2e-3b4d-4e5f-8a9b-0c1d2e3f4a5b");
		public static readonly Guid EmfGuid = System.Drawing.Imaging.ImageFormat.Emf.Guid;
		public static readonly Guid GifGuid = System.Drawing.Imaging.ImageFormat.Gif.Guid;
		public static readonly Guid JpegGuid = System.Drawing.Imaging.ImageFormat.Jpeg.Guid;
		public static readonly Guid MemoryBmpGuid = System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid;
		public static readonly Guid PngGuid = System.Drawing.Imaging.ImageFormat.Png.Guid;
		public static readonly Guid TiffGuid = System.Drawing.Imaging.ImageFormat.Tiff.Guid;
		public static readonly Guid WmfGuid = System.Drawing.Imaging.ImageFormat.Wmf.Guid;

		public static readonly ImageFormat Bmp = new ImageFormat(BmpGuid, "Bmp");
		public static readonly ImageFormat Dib = new ImageFormat(DibGuid, "Dib");
		public static readonly ImageFormat Emf = new ImageFormat(EmfGuid, "Emf");
		public static readonly ImageFormat Gif = new ImageFormat(GifGuid, "Gif");
		public static readonly ImageFormat Jpeg = new ImageFormat(JpegGuid, "Jpeg");
		public static readonly ImageFormat MemoryBmp = new ImageFormat(MemoryBmpGuid, "MemoryBmp");
		public static readonly ImageFormat Png = new ImageFormat(PngGuid, "Png");
		public static readonly ImageFormat Tiff = new ImageFormat(TiffGuid, "Tiff");
		public static readonly ImageFormat Wmf = new ImageFormat(WmfGuid, "Wmf");

		private readonly Guid _guid;
		private readonly string _name;

		private ImageFormat(Guid guid, string name)
		{
			_guid = guid;
			_name = name;
		}

		public Guid Guid
		{
			get { return _guid; }
		}

		public override bool Equals(object obj)
		{
			ImageFormat other = obj as ImageFormat;
			return other != null && other._guid == _guid;
		}

		public override int GetHashCode()
		{
			return _guid.GetHashCode();
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
