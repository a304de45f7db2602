namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_LineFillProperties
	{
	}
}
