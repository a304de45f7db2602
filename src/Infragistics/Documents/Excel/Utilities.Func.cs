using System.IO;
using System.Text;

namespace Infragistics.Documents.Excel
{
	// The member of the library's helper class that writes the sheet part of a reference in formula text.
	internal static partial class Utilities
	{
		#region CreateReferenceString

		/// <summary>
		/// Gets the sheet part of a reference as a formula writes it, ending in '!': the worksheet ("Sheet1!"),
		/// or the first and last worksheets of a 3D span ("Sheet1:Sheet3!"), preceded by the external workbook
		/// in brackets when its file name is given ("[Book2.xlsx]Sheet1!", a path before the bracket). The whole
		/// part is put in single quotes, with its own quotes doubled, when a name could not be read without them.
		/// </summary>
		internal static string CreateReferenceString( string workbookFileName, string firstWorksheetName )
		{
			return Utilities.CreateReferenceString( workbookFileName, firstWorksheetName, null );
		}

		internal static string CreateReferenceString( string workbookFileName, string firstWorksheetName, string lastWorksheetName )
		{
			StringBuilder text = new StringBuilder();
			bool needsQuotes = false;

			if ( string.IsNullOrEmpty( workbookFileName ) == false )
			{
				string directory = Path.GetDirectoryName( workbookFileName );
				string fileName = Path.GetFileName( workbookFileName );
				if ( string.IsNullOrEmpty( directory ) == false )
				{
					text.Append( directory );
					if ( directory.EndsWith( Path.DirectorySeparatorChar.ToString() ) == false )
						text.Append( Path.DirectorySeparatorChar );

					needsQuotes = true;
				}

				text.Append( '[' ).Append( fileName ).Append( ']' );
				needsQuotes |= Utilities.IsQuotedSheetName( fileName );
			}

			text.Append( firstWorksheetName );
			needsQuotes |= Utilities.IsQuotedSheetName( firstWorksheetName );

			if ( lastWorksheetName != null && lastWorksheetName != firstWorksheetName )
			{
				text.Append( ':' ).Append( lastWorksheetName );
				needsQuotes |= Utilities.IsQuotedSheetName( lastWorksheetName );
			}

			if ( needsQuotes )
				return "'" + text.ToString().Replace( "'", "''" ) + "'!";

			return text.Append( '!' ).ToString();
		}

		// A name is written bare only when it is made of letters, digits, underscores and periods, does not
		// start with a digit or period, and cannot be read as a cell reference (A1 or R1C1 form).
		private static bool IsQuotedSheetName( string name )
		{
			if ( string.IsNullOrEmpty( name ) )
				return true;

			if ( char.IsDigit( name[ 0 ] ) || name[ 0 ] == '.' )
				return true;

			foreach ( char c in name )
			{
				if ( char.IsLetterOrDigit( c ) == false && c != '_' && c != '.' )
					return true;
			}

			return Utilities.LooksLikeA1Reference( name ) || Utilities.LooksLikeR1C1Reference( name );
		}

		// Letters (a column) followed by digits (a row): A1, XFD1048576.
		private static bool LooksLikeA1Reference( string name )
		{
			int i = 0;
			while ( i < name.Length && i < 3 && Utilities.IsAsciiLetter( name[ i ] ) )
				i++;

			if ( i == 0 || i == name.Length )
				return false;

			for ( int j = i; j < name.Length; j++ )
			{
				if ( char.IsDigit( name[ j ] ) == false )
					return false;
			}

			return true;
		}

		// R, C, Rn, Cn or RnCn.
		private static bool LooksLikeR1C1Reference( string name )
		{
			string upper = name.ToUpperInvariant();
			int i = 0;

			if ( i < upper.Length && upper[ i ] == 'R' )
			{
				i++;
				while ( i < upper.Length && char.IsDigit( upper[ i ] ) )
					i++;
			}

			if ( i < upper.Length && upper[ i ] == 'C' )
			{
				i++;
				while ( i < upper.Length && char.IsDigit( upper[ i ] ) )
					i++;
			}

			return i > 0 && i == upper.Length;
		}

		private static bool IsAsciiLetter( char c )
		{
			return ( c >= 'A' && c <= 'Z' ) || ( c >= 'a' && c <= 'z' );
		}

		#endregion // CreateReferenceString
	}
}
