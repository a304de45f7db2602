namespace Infragistics.Documents.Excel.CalcEngine
{
	// The references of a formula or of a region; callers enumerate it (foreach over IExcelCalcReference).
	internal interface IExcelCalcReferenceCollection : System.Collections.IEnumerable
	{
	}
}
