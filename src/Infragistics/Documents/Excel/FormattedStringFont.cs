namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The font of a run of a formatted string: the values it sets for the characters of the run.
	/// </summary>
	public class FormattedStringFont : IWorkbookFont
	{
		private readonly WorkbookFontProxy _font;

		internal FormattedStringFont( WorkbookFontProxy font )
		{
			_font = font;
		}

		public ExcelDefaultableBoolean Bold
		{
			get { return _font.Bold; }
			set { _font.Bold = value; }
		}

		public WorkbookColorInfo ColorInfo
		{
			get { return _font.ColorInfo; }
			set { _font.ColorInfo = value; }
		}

		/// <summary>
		/// The height of the font in twips (1/20 point); negative while not set.
		/// </summary>
		public int Height
		{
			get { return _font.Height; }
			set { _font.Height = value; }
		}

		public ExcelDefaultableBoolean Italic
		{
			get { return _font.Italic; }
			set { _font.Italic = value; }
		}

		public string Name
		{
			get { return _font.Name; }
			set { _font.Name = value; }
		}

		public ExcelDefaultableBoolean Strikeout
		{
			get { return _font.Strikeout; }
			set { _font.Strikeout = value; }
		}

		public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { return _font.SuperscriptSubscriptStyle; }
			set { _font.SuperscriptSubscriptStyle = value; }
		}

		public FontUnderlineStyle UnderlineStyle
		{
			get { return _font.UnderlineStyle; }
			set { _font.UnderlineStyle = value; }
		}
	}
}
