/*
 * Holds a cell's text result plus the numeric value, formatter section, color and flags that
 * describe how it was formatted.
 */
using Infragistics.Documents.Excel.CalcEngine;
using SectionType = Infragistics.Documents.Excel.CalcEngine.ValueFormatter.SectionType;

namespace Infragistics.Documents.Excel
{

	/// <summary>
	/// This class holds the result of a call to WorksheetRow.GetCellText.
	/// </summary>
	internal struct GetCellTextResult
	{
		public string Text;

		public double NumericValue;

		public SectionType FormattedAs;

		public string Color;

		public ValueFormatterFlags Flags;

		public GetCellTextResult(string text)
		{
			this.Text = text;
			// NaN marks that no number backs the text, and with FormattedAs set to Text both
			// IsFormatted properties report false.
			this.NumericValue = double.NaN;
			this.FormattedAs = SectionType.Text;
			this.Color = null;
			this.Flags = ValueFormatterFlags.None;
		}

		internal bool IsFormattedAsDate { get { return this.FormattedAs == SectionType.Date; } }

		internal bool IsFormattedAsNumber { get { return this.FormattedAs == SectionType.Number; } }
	}
}
