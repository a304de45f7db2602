/*
 * Which threshold of a colour scale a criterion sets: maximum, minimum or midpoint.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum ColorScaleCriterionThreshold
	{
		Maximum,
		Minimum,
		Midpoint,
	}
}
