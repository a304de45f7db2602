/*
 * Gives get and set access to an object's shape properties.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface ICT_ShapePropertiesOwner
	{
		CT_ShapeProperties SpPr { get; set; }
	}
}
