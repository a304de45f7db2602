namespace Infragistics.Documents.Excel
{
	// A formatting run of a paragraph of a shape's text, from a character of the paragraph on.
	internal class FormattedTextRun : FormattingRunBase
	{
		private readonly FormattedTextParagraph paragraph;
		private object roundTrip2007Properties;

		internal FormattedTextRun( FormattedTextParagraph paragraph, int firstFormattedCharInParagraph )
			: base( firstFormattedCharInParagraph )
		{
			this.paragraph = paragraph;
		}

		/// <summary>
		/// The index in the whole text of the run's first character.
		/// </summary>
		internal override int FirstFormattedCharAbsolute
		{
			get { return this.paragraph.StartIndex + this.FirstFormattedCharInOwner; }
		}

		internal FormattedTextParagraph Paragraph
		{
			get { return this.paragraph; }
		}

		/// <summary>
		/// The character properties of the .xlsx run as read, written back with it.
		/// </summary>
		internal object RoundTrip2007Properties
		{
			get { return this.roundTrip2007Properties; }
			set { this.roundTrip2007Properties = value; }
		}

		/// <summary>
		/// The text of the run: from its first character up to the next run's or the paragraph's end.
		/// </summary>
		internal string UnformattedString
		{
			get
			{
				string text = this.paragraph.UnformattedString;
				int start = System.Math.Min( this.FirstFormattedCharInOwner, text.Length );
				int end = System.Math.Min( this.paragraph.GetRunEnd( this ), text.Length );
				return end <= start ? string.Empty : text.Substring( start, end - start );
			}
		}

		internal WorkbookFontProxy GetFont( Workbook workbook )
		{
			return this.GetFontInternal( workbook );
		}

		/// <summary>
		/// Gives the run the font of the other run.
		/// </summary>
		internal void InitializeFrom( FormattedTextRun source, Workbook workbook )
		{
			if ( source.HasFont )
				this.GetFontInternal( workbook ).SetFontFormatting( source.GetFontInternal( workbook ) );
		}
	}
}
