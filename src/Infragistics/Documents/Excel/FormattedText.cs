using System.Text;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The text of a shape: paragraphs (one a line) with formatting runs, and how it is aligned in the shape.
	/// </summary>
	// The paragraphs follow one another with one line break ("\n") between them; a paragraph's start is its first
	// character's index in the whole text.
	public class FormattedText
	{
		#region Member Variables

		private readonly FormattedTextParagraphCollection paragraphs;
		private VerticalTextAlignment verticalAlignment = VerticalTextAlignment.Top;
		private HorizontalTextAlignment? horizontalAlignment;
		private CT_TextBodyProperties roundTrip2007Properties;
		private Sheet sheet;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Empty text (no paragraph).
		/// </summary>
		public FormattedText()
		{
			this.paragraphs = new FormattedTextParagraphCollection( this );
		}

		/// <summary>
		/// The text, a paragraph for each of its lines (split at "\r\n", "\n" and "\r").
		/// </summary>
		public FormattedText( string text )
			: this()
		{
			if ( text == null )
				return;

			foreach ( string line in text.Replace( "\r\n", "\n" ).Replace( '\r', '\n' ).Split( '\n' ) )
				this.paragraphs.Add( line );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The paragraphs of the text.
		/// </summary>
		public FormattedTextParagraphCollection Paragraphs
		{
			get { return this.paragraphs; }
		}

		/// <summary>
		/// Where the text stands between the top and bottom of the shape.
		/// </summary>
		public VerticalTextAlignment VerticalAlignment
		{
			get { return this.verticalAlignment; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.verticalAlignment = value;
			}
		}

		/// <summary>
		/// The alignment the paragraphs of the text take by default (the .xlsx list style's), or null.
		/// </summary>
		internal HorizontalTextAlignment? HorizontalAlignment
		{
			get { return this.horizontalAlignment; }
			set { this.horizontalAlignment = value; }
		}

		/// <summary>
		/// The body properties of the .xlsx text as read, written back with it.
		/// </summary>
		internal CT_TextBodyProperties RoundTrip2007Properties
		{
			get { return this.roundTrip2007Properties; }
			set { this.roundTrip2007Properties = value; }
		}

		/// <summary>
		/// The sheet of the shape the text is in (null when the shape left its sheet).
		/// </summary>
		internal Sheet Sheet
		{
			get { return this.sheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The text of the paragraphs, with a line break between two paragraphs.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			for ( int i = 0; i < this.paragraphs.Count; i++ )
			{
				if ( i > 0 )
					text.Append( FormattedText.ParagraphSeparator );

				text.Append( this.paragraphs[ i ].UnformattedString );
			}

			return text.ToString();
		}

		internal void SetSheet( Sheet sheet )
		{
			this.sheet = sheet;
		}

		// The index in the whole text of the paragraph's first character.
		internal int GetStartIndex( FormattedTextParagraph paragraph )
		{
			int startIndex = 0;
			foreach ( FormattedTextParagraph current in this.paragraphs )
			{
				if ( current == paragraph )
					break;

				startIndex += current.UnformattedString.Length + FormattedText.ParagraphSeparator.Length;
			}

			return startIndex;
		}

		private const string ParagraphSeparator = "\n";

		#endregion // Methods
	}
}
