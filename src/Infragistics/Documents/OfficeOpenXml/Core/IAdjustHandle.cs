/*
 * A marker interface: it declares no members, so implementing it only tags a type.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IAdjustHandle
	{
	}
}
