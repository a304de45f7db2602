namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The clipboard format of a picture object ([MS-XLS] FtCf).
	/// </summary>
	internal sealed class FtCf
	{
		public PictureClipboardFormat format;
	}
}
