/*
 * Three public choices, numbered from zero; Line is the default value.
 */
namespace Infragistics.Documents.Excel.Sparklines
{
	public enum SparklineType
	{
		Line,
		Column,
		Stacked,
	}
}
