using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Sorting
{
	// A sort condition by a colour (the cell's fill or its font colour).
	internal interface IColorSortCondition
	{
		TResult Accept<TArg, TResult>( IColorSortConditionVisitor<TArg, TResult> visitor, TArg arg );
	}
}
