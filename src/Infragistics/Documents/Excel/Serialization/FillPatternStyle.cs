/*
 * The patterns a cell fill can take: none, solid, gray shades, stripes and crosshatches.
 */
namespace Infragistics.Documents.Excel.Serialization
{
	public enum FillPatternStyle
	{
		/// <summary>
		/// With this style the .xls save writes no full fill colours.
		/// </summary>
		None,
		Solid,
		Gray12percent,
		Gray50percent,
		Gray75percent,
		Gray25percent,
		HorizontalStripe,
		VerticalStripe,
		ReverseDiagonalStripe,
		DiagonalStripe,
		DiagonalCrosshatch,
		ThickDiagonalCrosshatch,
		ThinHorizontalStripe,
		ThinVerticalStripe,
		ThinReverseDiagonalStripe,
		ThinDiagonalStripe,
		ThinHorizontalCrosshatch,
		ThinDiagonalCrosshatch,
		Gray6percent,
	}
}
