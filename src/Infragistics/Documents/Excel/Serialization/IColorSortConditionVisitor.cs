/*
 * Declares a non-generic visitor interface that has no members.
 */
namespace Infragistics.Documents.Excel.Serialization
{
	internal interface IColorSortConditionVisitor
	{
	}
}
