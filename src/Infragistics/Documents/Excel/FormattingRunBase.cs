using System;

namespace Infragistics.Documents.Excel
{
	// A formatting run of a rich text string: the font from a character of the string on (up to the next run's first
	// character). The run's font is made when it is first asked for.

	/// <summary>
	/// The base of the formatting runs of a formatted string.
	/// </summary>
	internal abstract class FormattingRunBase
	{
		#region Member Variables

		private int firstFormattedCharInOwner;
		private WorkbookFontProxy font;

		#endregion // Member Variables

		#region Constructor

		protected FormattingRunBase( int firstFormattedCharInOwner )
		{
			this.firstFormattedCharInOwner = firstFormattedCharInOwner;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The index in the string of the first character the run formats.
		/// </summary>
		internal int FirstFormattedCharInOwner
		{
			get { return this.firstFormattedCharInOwner; }
			set { this.firstFormattedCharInOwner = value; }
		}

		/// <summary>
		/// Whether the run's font has been made.
		/// </summary>
		/// <summary>
		/// The index of the run's first character in the whole text (a run of a part of a text counts from the
		/// part's start).
		/// </summary>
		internal virtual int FirstFormattedCharAbsolute
		{
			get { return this.firstFormattedCharInOwner; }
		}

		internal bool HasFont
		{
			get { return this.font != null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The hash code of the run's font value (0 while the run has no font).
		/// </summary>
		public override int GetHashCode()
		{
			return this.font == null || this.font.Element == null ? 0 : this.font.Element.GetHashCode();
		}

		/// <summary>
		/// The font of the run, made (with no value set) when it is first asked for.
		/// </summary>
		internal WorkbookFontProxy GetFontInternal( Workbook workbook )
		{
			if ( this.font == null )
				this.font = new WorkbookFontProxy( new WorkbookFontData( workbook ) );

			return this.font;
		}

		#endregion // Methods
	}
}
