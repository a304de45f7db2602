/*
 * Supplies the package part names and the content type for BMP image parts in spreadsheet,
 * presentation and word-processing documents. A flag fixed at construction chooses the ".bmp" or
 * ".dib" base part name for each document kind. The content type is "image/bmp" either way.
 * GetFormat looks only at a file name's extension, so its result does not depend on the instance
 * it is called on.
 */
using Infragistics.Imaging;
using System;
using System.IO;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal sealed class BmpPartManager : ImagePartManagerBase
	{
		/// <summary>
		/// Two shared instances differ only in the file extension used, ".bmp" or ".dib".
		/// </summary>
		public static readonly BmpPartManager BmpInstance = new BmpPartManager(false);
		public static readonly BmpPartManager DibInstance = new BmpPartManager(true);

		public const string ContentTypeValue = "image/bmp";

		public const string BaseExcelPartNameValue = "/xl/media/image.bmp";
		public const string BasePowerPointPartNameValue = "/ppt/media/image.bmp";
		public const string BaseWordPartNameValue = "/word/media/image.bmp";

		public const string BaseDibExcelPartNameValue = "/xl/media/image.dib";
		public const string BaseDibPowerPointPartNameValue = "/ppt/media/image.dib";
		public const string BaseDibWordPartNameValue = "/word/media/image.dib";

		private readonly bool _isDib;

		/// <summary>
		/// Private, so the two static instances are the only ones.
		/// </summary>
		private BmpPartManager(bool isDib)
		{
			this._isDib = isDib;
		}

		public override string BaseExcelPartName
		{
			// With _isDib true this yields "/xl/media/image.dib". The PowerPoint and Word getters
			// follow the same rule.
			get { return this._isDib ? BaseDibExcelPartNameValue : BaseExcelPartNameValue; }
		}

		public override string BasePowerPointPartName
		{
			get { return this._isDib ? BaseDibPowerPointPartNameValue : BasePowerPointPartNameValue; }
		}

		public override string BaseWordPartName
		{
			get { return this._isDib ? BaseDibWordPartNameValue : BaseWordPartNameValue; }
		}

		/// <summary>
		/// Sealed and independent of _isDib, so DIB parts are also labelled "image/bmp".
		/// </summary>
		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		public override ImageFormat GetFormat(string partFileName)
		{
			// The extension check ignores case, so "IMAGE.DIB" is read as Dib and any other
			// extension as Bmp.
			return Path.GetExtension(partFileName).ToLowerInvariant() == ".dib" ? ImageFormat.Dib : ImageFormat.Bmp;
		}
	}
}
