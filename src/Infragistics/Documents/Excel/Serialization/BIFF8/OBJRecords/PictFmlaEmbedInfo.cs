namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The class name of an embedded object of an object's formula ([MS-XLS] PictFmlaEmbedInfo).
	/// </summary>
	internal sealed class PictFmlaEmbedInfo
	{
		public string strClass;
	}
}
