using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	public partial class FormattedString
	{
		#region Properties

		/// <summary>
		/// The object whose text the string is (a chart's text area), told when the string changes; null for none.
		/// </summary>
		internal IFormattedStringOwner Owner { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The fonts of the formatting runs of the string that set a font, in the order of the runs.
		/// </summary>
		internal IEnumerable<FormattedStringFont> GetFormattingRuns()
		{
			FormattedStringElement formatted = this.Element as FormattedStringElement;
			if ( formatted == null || formatted.FormattingRuns == null )
				yield break;

			foreach ( FormattingRunBase run in formatted.FormattingRuns )
			{
				if ( run.HasFont )
					yield return new FormattedStringFont( run.GetFontInternal( null ) );
			}
		}

		/// <summary>
		/// The font of the characters from <paramref name="startIndex"/> on, <paramref name="length"/> of them; what is
		/// set on it formats those characters, and the characters after them keep the font they had.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The range is not inside the string.</exception>
		public FormattedStringFont GetFont( int startIndex, int length )
		{
			int textLength = this.UnformattedString.Length;
			if ( startIndex < 0 || textLength <= startIndex )
				throw new System.ArgumentOutOfRangeException( "startIndex" );
			if ( length < 1 || textLength < startIndex + length )
				throw new System.ArgumentOutOfRangeException( "length" );

			this.ConvertToFormattedStringElement();
			FormattedStringElement formatted = (FormattedStringElement)this.Element;
			List<FormattingRunBase> runs = formatted.FormattingRuns;
			int endIndex = startIndex + length;

			// The characters after the range keep the font in effect at its end.
			if ( endIndex < textLength )
				this.GetOrAddRun( formatted, endIndex );

			FormattingRunBase startRun = this.GetOrAddRun( formatted, startIndex );

			// The range takes one font: runs that started inside it go.
			runs.RemoveAll( run => startIndex < run.FirstFormattedCharInOwner && run.FirstFormattedCharInOwner < endIndex );

			return new FormattedStringFont( startRun.GetFontInternal( null ) );
		}

		/// <summary>
		/// The formatting runs of the string, in the order of their first characters.
		/// </summary>
		internal FormattedStringRun[] GetFormattingRunsInternal()
		{
			FormattedStringElement formatted = this.Element as FormattedStringElement;
			if ( formatted == null || formatted.FormattingRuns == null )
				return new FormattedStringRun[ 0 ];

			List<FormattedStringRun> runs = new List<FormattedStringRun>();
			foreach ( FormattingRunBase run in formatted.FormattingRuns )
			{
				FormattedStringRun stringRun = run as FormattedStringRun;
				if ( stringRun != null )
					runs.Add( stringRun );
			}

			return runs.ToArray();
		}

		// The run that starts at the character, made with the font in effect there when there is none.
		private FormattingRunBase GetOrAddRun( FormattedStringElement formatted, int firstChar )
		{
			List<FormattingRunBase> runs = formatted.FormattingRuns;
			int index = 0;
			FormattingRunBase previous = null;
			for ( ; index < runs.Count; index++ )
			{
				if ( runs[ index ].FirstFormattedCharInOwner == firstChar )
					return runs[ index ];

				if ( runs[ index ].FirstFormattedCharInOwner > firstChar )
					break;

				previous = runs[ index ];
			}

			// The run has a font of its own (the one in effect there, or none set), so its characters keep their look.
			FormattedStringRun run = new FormattedStringRun( formatted, firstChar );
			WorkbookFontProxy font = run.GetFontInternal( null );
			if ( previous != null && previous.HasFont )
				font.SetFontFormatting( previous.GetFontInternal( null ) );

			runs.Insert( index, run );
			return run;
		}

		#endregion // Methods
	}
}
