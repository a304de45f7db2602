namespace Infragistics.Documents.Excel
{
	// The values of A1 and R1C1 are those of the .xls REFMODE record (fRefA1: 1 for A1, 0 for R1C1).
	public enum CellReferenceMode
	{
		A1 = 1,
		R1C1 = 0,
		Absolute = 2,
	}
}
