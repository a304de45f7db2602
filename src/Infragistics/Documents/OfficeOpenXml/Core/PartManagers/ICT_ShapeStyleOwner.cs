/*
 * Gives get and set access to an object's shape style.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface ICT_ShapeStyleOwner
	{
		CT_ShapeStyle Style { get; set; }
	}
}
