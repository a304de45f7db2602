/*
 * Three public choices, numbered from zero; an unset field reads as Zero.
 */
namespace Infragistics.Documents.Excel.Sparklines
{
	public enum SparklineDisplayBlanksAs
	{
		Zero,
		Span,
		Gap,
	}
}
