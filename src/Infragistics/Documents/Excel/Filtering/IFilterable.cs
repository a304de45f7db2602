/*
 * Gives a filter access to its filter and its column index.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	internal interface IFilterable
	{
		Filter Filter { get; }
		short ColumnIndex { get; }
	}
}
