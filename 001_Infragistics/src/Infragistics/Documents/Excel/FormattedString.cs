using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (IFormattedStringOwner, the chart text, the cell values the loaders make of rich text
	// strings): the public form of a string that may carry formatting. Only its text is written here; the formatting
	// of its portions and its owners come with the formatted-string model of the later stages.

	/// <summary>
	/// A string that may carry formatting on portions of its text.
	/// </summary>
	public class FormattedString
	{
		#region Member Variables

		private readonly StringElement element;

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

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the text of the string without its formatting.
		/// </summary>
		public string UnformattedString
		{
			get { return this.element.UnformattedString; }
		}

		#endregion // Properties

		#region Methods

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
