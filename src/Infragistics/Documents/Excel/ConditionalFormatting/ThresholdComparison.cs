namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	// The .xls reader names "greater than or equal" GreaterOrEqual and the .xlsx code GreaterEqual: one value under
	// two names, so that a threshold read from one format is written as the same comparison to the other.
	public enum ThresholdComparison
	{
		GreaterOrEqual,
		Greater,
		GreaterEqual = GreaterOrEqual,
	}
}
