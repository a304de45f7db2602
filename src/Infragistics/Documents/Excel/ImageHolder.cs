using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Documents.Excel
{
	// An image read from an image part, decoded once and kept on the part's data, with the format it was stored in, so
	// that it is written back in that format.
	internal sealed class ImageHolder
	{
		private readonly Image _image;
		private readonly ImageFormat _preferredFormat;

		public ImageHolder(Image image, ImageFormat preferredFormat)
		{
			_image = image;
			_preferredFormat = preferredFormat;
		}

		public Image Image
		{
			get { return _image; }
		}

		/// <summary>
		/// The format of the image part the image was read from.
		/// </summary>
		public ImageFormat PreferredFormat
		{
			get { return _preferredFormat; }
		}
	}
}
