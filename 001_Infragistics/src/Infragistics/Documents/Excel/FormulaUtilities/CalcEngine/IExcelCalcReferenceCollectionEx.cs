namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal interface IExcelCalcReferenceCollectionEx
	{
	}
}
