/*
 * An empty interface with no members, so it serves only as a marker type.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal interface ILegacyShapeData
	{
	}
}
