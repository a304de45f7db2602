namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	internal interface IEG_AnchorVisitor
	{
	}
}
