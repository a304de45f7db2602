namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The tokens of a formula of an object ([MS-XLS] Rgce), as the formula they make.
	/// </summary>
	internal sealed class Rgce
	{
		public Formula formula;
	}
}
