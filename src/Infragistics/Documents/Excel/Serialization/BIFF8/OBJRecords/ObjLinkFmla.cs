namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The formula of the cell an object is linked to ([MS-XLS] ObjLinkFmla).
	/// </summary>
	internal sealed class ObjLinkFmla
	{
		public ObjFmla fmla;
	}
}
