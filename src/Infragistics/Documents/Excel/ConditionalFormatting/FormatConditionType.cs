/*
 * Kinds of conditional format rule, from cell values and expressions to colour scales, data bars
 * and icon sets.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionType
	{
		TimePeriod,
		DuplicateValues,
		Errors,
		Expression,
		IconSets,
		Average,
		Blanks,
		ColorScale,
		DataBar,
		NoBlanks,
		NoErrors,
		CellValue,
		Rank,
		TextString,
		UniqueValues,
		NonBlank,
		NotContainsErrors,
		ContainsErrors,
		AboveAverage,
		BelowAverage,
		Blank,
	}
}
