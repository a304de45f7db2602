using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel.Serialization
{
	// Written from its implementation (WorkbookSaveManager's ColorSortConditionVisitorProxy): a visitor of the colour
	// sort conditions.
	internal interface IColorSortConditionVisitor<TArg, TResult>
	{
		TResult VisitFillSortCondition( FillSortCondition value, TArg arg );

		TResult VisitFontColorSortCondition( FontColorSortCondition value, TArg arg );
	}
}
