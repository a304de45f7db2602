namespace Infragistics.Documents.Excel
{
	// The members of the library's helper class that the formula and calculation code calls.
	internal static partial class Utilities
	{
		/// <summary>
		/// Gets whether the format is one of the Excel 97-2003 (.xls, BIFF8) formats.
		/// </summary>
		internal static bool Is2003Format( WorkbookFormat format )
		{
			return Workbook.IsXlsxFormat( format ) == false;
		}

		/// <summary>
		/// Gets whether a resolved value of a calculation (a cell's value, a reference's value) is empty.
		/// </summary>
		internal static bool IsNullResolved( object value )
		{
			return value == null || value is System.DBNull;
		}

		/// <summary>
		/// Makes the regular expression of a criterion with Excel's wildcards, matched against the whole text without
		/// regard to case: * stands for any characters, ? for one character, and ~ makes the next character (*, ?
		/// or ~) stand for itself. hasWildcards tells whether the text held a wildcard that is not escaped.
		/// </summary>
		internal static System.Text.RegularExpressions.Regex CreateWildcardRegex( string text, out bool hasWildcards )
		{
			hasWildcards = false;
			System.Text.StringBuilder pattern = new System.Text.StringBuilder( "^" );

			for ( int i = 0; i < text.Length; i++ )
			{
				char c = text[ i ];

				if ( c == '~' && i + 1 < text.Length && ( text[ i + 1 ] == '*' || text[ i + 1 ] == '?' || text[ i + 1 ] == '~' ) )
				{
					i++;
					pattern.Append( System.Text.RegularExpressions.Regex.Escape( text[ i ].ToString() ) );
				}
				else if ( c == '*' )
				{
					hasWildcards = true;
					pattern.Append( ".*" );
				}
				else if ( c == '?' )
				{
					hasWildcards = true;
					pattern.Append( "." );
				}
				else
				{
					pattern.Append( System.Text.RegularExpressions.Regex.Escape( c.ToString() ) );
				}
			}

			pattern.Append( "$" );
			return new System.Text.RegularExpressions.Regex( pattern.ToString(),
				System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant );
		}
	}
}
