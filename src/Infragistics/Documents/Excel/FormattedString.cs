using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A string that may carry formatting on portions of its text.
	/// </summary>
	public partial class FormattedString
	{
		#region Member Variables

		private StringElement element;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a formatted string with the text and no formatting.
		/// </summary>
		/// <exception cref="ArgumentNullException">unformattedString is null.</exception>
		public FormattedString( string unformattedString )
		{
			if ( unformattedString == null )
				throw new ArgumentNullException( "unformattedString" );

			this.element = new StringElement( unformattedString );
		}

		/// <summary>
		/// Creates a formatted string over a formatted string element read from a file (a rich text cell value of the
		/// shared string table); the fonts of its runs are the workbook's.
		/// </summary>
		internal FormattedString( Workbook workbook, FormattedStringElement element )
		{
			if ( element == null )
				throw new ArgumentNullException( "element" );

			this.element = element;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the text of the string without its formatting.
		/// </summary>
		public string UnformattedString
		{
			get { return this.element.UnformattedString; }
		}

		/// <summary>
		/// Gets the string element that holds the text (and the formatting runs, once it is a formatted string element).
		/// </summary>
		internal StringElement Element
		{
			get { return this.element; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Makes the element that holds the text a formatted string element with the same text, so formatting runs can
		/// be added to it (the readers fill a comment's text run by run); returns that element.
		/// </summary>
		internal FormattedStringElement ConvertToFormattedStringElement()
		{
			if ( ( this.element is FormattedStringElement ) == false )
				this.element = new FormattedStringElement( this.element.UnformattedString );

			return (FormattedStringElement)this.element;
		}

		/// <summary>
		/// Returns the text of the string without its formatting.
		/// </summary>
		public override string ToString()
		{
			return this.UnformattedString;
		}

		#endregion // Methods
	}
}
