namespace Infragistics.Documents.Excel
{
	// How much room a border line takes at the edge of a row - a thin line, a medium one (the medium styles and the
	// slanted dash-dot) or a thick one (thick, and double, which is drawn with three lines' room).
	internal enum BorderThickness
	{
		Thin,
		Medium,
		Thick,
	}

	internal static class CellBorderLineStyleExtensions
	{
		/// <summary>
		/// The room the border line takes.
		/// </summary>
		internal static BorderThickness GetThickness( this CellBorderLineStyle style )
		{
			switch ( style )
			{
				case CellBorderLineStyle.Thick:
				case CellBorderLineStyle.Double:
					return BorderThickness.Thick;

				case CellBorderLineStyle.Medium:
				case CellBorderLineStyle.MediumDashDot:
				case CellBorderLineStyle.MediumDashDotDot:
				case CellBorderLineStyle.MediumDashed:
				case CellBorderLineStyle.SlantedDashDot:
					return BorderThickness.Medium;

				default:
					return BorderThickness.Thin;
			}
		}
	}
}
