namespace Infragistics.Documents.Excel
{
	// The font values a cell with this format shows, through the style and the defaults where the format does not set
	// them.
	internal partial class WorksheetCellFormatData
	{
		internal bool FontBoldResolved
		{
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontBold ) == ExcelDefaultableBoolean.True; }
		}

		internal bool FontItalicResolved
		{
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontItalic ) == ExcelDefaultableBoolean.True; }
		}

		internal bool FontStrikeoutResolved
		{
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontStrikeout ) == ExcelDefaultableBoolean.True; }
		}

		internal FontSuperscriptSubscriptStyle FontSuperscriptSubscriptStyleResolved
		{
			get { return (FontSuperscriptSubscriptStyle)this.GetResolvedValue( CellFormatValue.FontSuperscriptSubscriptStyle ); }
		}

		internal FontUnderlineStyle FontUnderlineStyleResolved
		{
			get { return (FontUnderlineStyle)this.GetResolvedValue( CellFormatValue.FontUnderlineStyle ); }
		}
	}
}
