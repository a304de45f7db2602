namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The parsed formula of an ObjFmla ([MS-XLS] ObjectParsedFormula).
	/// </summary>
	internal sealed class ObjectParsedFormula
	{
		public uint unused;
		public Rgce rgce;
	}
}
