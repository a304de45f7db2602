namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How formulas name cells. The values are those of the .xls file's reference mode ([MS-XLS] CalcRefMode, fRefA1:
	/// 1 for A1, 0 for R1C1).
	/// </summary>
	public enum CellReferenceMode
	{
		A1 = 1,
		R1C1 = 0,
		Absolute = 2,
	}
}
