namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum ThresholdComparison
	{
		GreaterOrEqual,
		Greater,
		GreaterEqual,
	}
}
