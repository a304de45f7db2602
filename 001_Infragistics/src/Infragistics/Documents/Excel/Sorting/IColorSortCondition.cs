using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Sorting
{
	// Written from its callers (the save managers, which give each colour sort condition the differential format it
	// is saved with): a sort condition by a colour (the cell's fill or its font colour).
	internal interface IColorSortCondition
	{
		TResult Accept<TArg, TResult>( IColorSortConditionVisitor<TArg, TResult> visitor, TArg arg );
	}
}
