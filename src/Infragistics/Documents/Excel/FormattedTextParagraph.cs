using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A paragraph of a shape's text: a line with its alignment and formatting runs.
	/// </summary>
	public class FormattedTextParagraph
	{
		#region Member Variables

		private readonly FormattedText owner;
		private string unformattedString;
		private HorizontalTextAlignment alignment = HorizontalTextAlignment.Left;

		// The runs in the order of their first characters (indexes in the paragraph).
		private readonly List<FormattingRunBase> formattingRuns = new List<FormattingRunBase>();

		#endregion // Member Variables

		#region Constructor

		internal FormattedTextParagraph( FormattedText owner, string unformattedString )
		{
			this.owner = owner;
			this.unformattedString = unformattedString ?? string.Empty;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// How the paragraph's lines are aligned in the shape.
		/// </summary>
		public HorizontalTextAlignment Alignment
		{
			get { return this.alignment; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.alignment = value;
			}
		}

		/// <summary>
		/// The index of the paragraph's first character in the whole text.
		/// </summary>
		internal int StartIndex
		{
			get { return this.owner == null ? 0 : this.owner.GetStartIndex( this ); }
		}

		/// <summary>
		/// The text of the paragraph.
		/// </summary>
		public string UnformattedString
		{
			get { return this.unformattedString; }
			set { this.unformattedString = value ?? string.Empty; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the run in the order of the runs' first characters; a run already starting at the same character is
		/// replaced.
		/// </summary>
		internal void AddFormattingRun( FormattedTextRun run )
		{
			int index = 0;
			while ( index < this.formattingRuns.Count && this.formattingRuns[ index ].FirstFormattedCharInOwner < run.FirstFormattedCharInOwner )
				index++;

			if ( index < this.formattingRuns.Count && this.formattingRuns[ index ].FirstFormattedCharInOwner == run.FirstFormattedCharInOwner )
				this.formattingRuns[ index ] = run;
			else
				this.formattingRuns.Insert( index, run );
		}

		/// <summary>
		/// The formatting runs of the paragraph (whose fonts are made in the workbook when asked for).
		/// </summary>
		internal List<FormattingRunBase> GetFormattingRuns( Workbook workbook )
		{
			return this.formattingRuns;
		}

		// The index in the paragraph after the run's last character (the next run's first one or the paragraph's end).
		internal int GetRunEnd( FormattedTextRun run )
		{
			int index = this.formattingRuns.IndexOf( run );
			if ( 0 <= index && index + 1 < this.formattingRuns.Count )
				return this.formattingRuns[ index + 1 ].FirstFormattedCharInOwner;

			return this.unformattedString.Length;
		}

		#endregion // Methods
	}
}
