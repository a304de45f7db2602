namespace Infragistics.Documents.Excel
{
	internal interface ISortable
	{
	}
}
