namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IEG_FillModeProperties
	{
	}
}
