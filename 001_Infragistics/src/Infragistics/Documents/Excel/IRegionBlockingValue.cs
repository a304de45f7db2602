namespace Infragistics.Documents.Excel
{
	internal interface IRegionBlockingValue
	{
	}
}
