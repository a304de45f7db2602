using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel.Serialization
{
	// A visitor of the colour sort conditions (implemented by WorkbookSaveManager's ColorSortConditionVisitorProxy).
	internal interface IColorSortConditionVisitor<TArg, TResult>
	{
		TResult VisitFillSortCondition( FillSortCondition value, TArg arg );

		TResult VisitFontColorSortCondition( FontColorSortCondition value, TArg arg );
	}
}
