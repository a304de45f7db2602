namespace Infragistics.Documents.Excel
{
	public enum CellReferenceMode
	{
		A1,
		R1C1,
		Absolute,
	}
}
