namespace Infragistics.Documents.Excel
{
	// The values of a font. A value not set holds its "unset" marker: Default for the defaultable values, null for the
	// colour and the name, a negative height.
	public interface IWorkbookFont
	{
		ExcelDefaultableBoolean Bold { get; set; }

		WorkbookColorInfo ColorInfo { get; set; }

		/// <summary>
		/// The height of the font in twips (1/20 point).
		/// </summary>
		int Height { get; set; }

		ExcelDefaultableBoolean Italic { get; set; }

		string Name { get; set; }

		ExcelDefaultableBoolean Strikeout { get; set; }

		FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle { get; set; }

		FontUnderlineStyle UnderlineStyle { get; set; }
	}
}
