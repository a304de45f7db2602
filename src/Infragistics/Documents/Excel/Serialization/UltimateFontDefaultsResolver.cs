namespace Infragistics.Documents.Excel.Serialization
{
	// The last resolver of a font, after that of the DrawingML run properties, which hands it what the run properties
	// leave unset: the values still not set take those of the workbook's Normal style (the
	// default font), and where that sets none either, the values of a cell without any format (WorksheetCellFormatData's
	// defaults: the workbook's default font name and height, not bold, italic or struck out, no underline, baseline,
	// automatic colour).

	/// <summary>
	/// Gives the values a font does not set those of the workbook's Normal style.
	/// </summary>
	internal sealed class UltimateFontDefaultsResolver : IWorkbookFontDefaultsResolver
	{
		internal static readonly UltimateFontDefaultsResolver Instance = new UltimateFontDefaultsResolver();

		private UltimateFontDefaultsResolver()
		{
		}

		public void ResolveDefaults( WorkbookFontData font )
		{
			if ( font == null )
				return;

			// A style's format resolves its values to the defaults of a cell without any format; without a workbook a
			// format of no workbook gives those defaults.
			Workbook workbook = font.Workbook;
			IWorkbookFontDefaultsResolver normalFormat = workbook != null
				? workbook.Styles.NormalStyle.StyleFormatInternal
				: new WorksheetCellFormatData( null, WorksheetCellFormatType.StyleFormat );

			normalFormat.ResolveDefaults( font );
		}
	}
}
