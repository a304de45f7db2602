namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The clipboard format of a picture object: the cf field of its FtCf ([MS-XLS] FtCf).
	/// </summary>
	internal enum PictureClipboardFormat : ushort
	{
		EnhancedMetafile = 0x0002,
		Bitmap = 0x0009,
		Unspecified = 0xFFFF,
	}
}
