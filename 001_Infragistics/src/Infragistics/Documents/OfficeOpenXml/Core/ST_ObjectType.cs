namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_ObjectType
	{
		Note,
		Button,
	}
}
