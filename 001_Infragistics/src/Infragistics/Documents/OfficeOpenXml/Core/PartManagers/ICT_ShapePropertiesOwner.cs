namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface ICT_ShapePropertiesOwner
	{
	}
}
