namespace Infragistics.Documents.Excel.Filtering
{
	internal interface IFilterable
	{
	}
}
