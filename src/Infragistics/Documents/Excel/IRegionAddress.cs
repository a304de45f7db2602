/*
 * Empty interface; it declares no members, so it only marks the types that implement it.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IRegionAddress
	{
	}
}
