namespace Infragistics.Documents.Excel.CalcEngine
{
	internal interface IExcelCalcReferenceCollection
	{
	}
}
