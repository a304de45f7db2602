namespace Infragistics.Documents.Excel.Serialization
{
	// Used by the .xlsx table part manager, the .xls AUTOFILTER12 record and the save manager: a filter
	// by colour (FillFilter, FontColorFilter) - whether it filters by the cell's fill or by its font colour, and the
	// visit the save manager makes the filter's differential format with.
	internal interface IColorFilter
	{
		bool IsCellColorFilter { get; }

		TResult Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument);
	}
}
