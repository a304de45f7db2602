/*
 * Three public choices, numbered from zero; Individual is the default value.
 */
namespace Infragistics.Documents.Excel.Sparklines
{
	public enum SparklineAxisMinMax
	{
		Individual,
		Group,
		Custom,
	}
}
