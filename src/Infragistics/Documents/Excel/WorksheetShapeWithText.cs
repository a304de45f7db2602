namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A shape that shows text (the predefined shapes but lines).
	/// </summary>
	public abstract class WorksheetShapeWithText : WorksheetShape
	{
		private FormattedText text;

		internal WorksheetShapeWithText()
		{
		}

		internal WorksheetShapeWithText( bool initializeDefaults )
			: base( initializeDefaults )
		{
		}

		/// <summary>
		/// Takes over the shape (see WorksheetShape), its text too when it has text.
		/// </summary>
		internal WorksheetShapeWithText( WorksheetShape shape )
			: base( shape )
		{
			WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;
			if ( shapeWithText != null )
				this.text = shapeWithText.text;
		}

		/// <summary>
		/// The text shown in the shape, or null.
		/// </summary>
		public FormattedText Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>
		/// The margins between the shape's edges and its text, in twips, as an .xls drawing gives them (dxTextLeft,
		/// dyTextTop, dxTextRight, dyTextBottom; null where it gives none).
		/// </summary>
		internal double? LeftMargin { get; set; }

		internal double? TopMargin { get; set; }

		internal double? RightMargin { get; set; }

		internal double? BottomMargin { get; set; }

		/// <summary>
		/// The text of a shape is written with the shape style the .xlsx drawing writer gives shapes (its font
		/// reference: the theme's minor font in the theme's first light colour): a font of the text that sets no name or
		/// colour takes those.
		/// </summary>
		internal override void ResolveFontDefaults( WorkbookFontData font )
		{
			if ( font.Name == null && font.Workbook != null )
				font.Name = font.Workbook.MinorFontName;

			if ( font.ColorInfo == null )
				font.ColorInfo = new WorkbookColorInfo( WorkbookThemeColorType.Light1 );
		}
	}
}
