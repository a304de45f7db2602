using System.IO;

using Infragistics.Imaging;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// The encoded bytes of an image part, with their format.
	/// </summary>
	internal class ImageData : IRelationshipData
	{
		private readonly ImageFormat _format;
		private readonly byte[] _data;

		public ImageData(ImageFormat format, byte[] data)
		{
			_format = format;
			_data = data;
		}

		/// <summary>
		/// Reads the stream from its current position to its end.
		/// </summary>
		public ImageData(ImageFormat format, Stream stream)
			: this(format, stream.StreamToArray())
		{
		}

		public byte[] Data
		{
			get { return _data; }
		}

		public ImageFormat Format
		{
			get { return _format; }
		}

		/// <summary>
		/// An object the code that uses the image keeps with it (the decoded image).
		/// </summary>
		public object Tag { get; set; }

		public void Save(Stream stream)
		{
			stream.Write(_data, 0, _data.Length);
		}
	}
}
