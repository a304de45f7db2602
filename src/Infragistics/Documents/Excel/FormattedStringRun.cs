namespace Infragistics.Documents.Excel
{
	// A formatting run of a rich string, from a character of the string on (up to the next run's first
	// character).
	internal class FormattedStringRun : FormattingRunBase
	{
		private readonly FormattedStringElement element;

		internal FormattedStringRun( FormattedStringElement element, int firstFormattedCharInOwner )
			: base( firstFormattedCharInOwner )
		{
			this.element = element;
		}

		/// <summary>
		/// The text of the run: from its first character up to the next run's first one or the string's end.
		/// </summary>
		internal string UnformattedString
		{
			get
			{
				string text = this.element.UnformattedString ?? string.Empty;
				int start = System.Math.Min( this.FirstFormattedCharInOwner, text.Length );
				int end = text.Length;

				int index = this.element.FormattingRuns.IndexOf( this );
				if ( 0 <= index && index + 1 < this.element.FormattingRuns.Count )
					end = System.Math.Min( this.element.FormattingRuns[ index + 1 ].FirstFormattedCharInOwner, text.Length );

				return end <= start ? string.Empty : text.Substring( start, end - start );
			}
		}

		internal WorkbookFontProxy GetFont( Workbook workbook )
		{
			return this.GetFontInternal( workbook );
		}
	}
}
