/*
 * Turns a wildcard pattern into an anchored regular expression: '*' becomes ".*", '?' becomes '.',
 * '#' becomes "\d", "[set]" and "[!set]" become character classes, and other regex metacharacters
 * are escaped. Each Convert call builds a private instance whose Parse walks the pattern and hands
 * bracket bodies to ParseSet; both append to the shared _regex and may set _error, which Convert
 * turns into an Exception. For example "a*[!0-9]#.txt" becomes "^a.*[^0-9]\d\.txt$".
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal class WildcardToRegexConverter
{
    /// <summary>
    /// Characters outside a set, and all characters inside one, are checked against this list and
    /// get a backslash prefix when found; '-' is not listed, so a range like "0-9" passes through
    /// unchanged.
    /// </summary>
    private const string REGEX_SPECIAL_CHARS = "[]{}()\\.+*?^$|";

    private string _wildcard;
    private StringBuilder _regex;
    private string _error;

    #region Constructor
    private WildcardToRegexConverter( string wildcard )
    {
        _wildcard = wildcard;
        _regex = new StringBuilder( wildcard.Length );
    }
    #endregion
    /// <summary>
    /// Returns null instead of throwing when the pattern is empty or has an invalid set, so callers
    /// must check the result before use.
    /// </summary>
    public static Regex Convert( string wildcard, bool ignoreCase )
    {
        string regex;
        RegexOptions options;
        Exception error;

        Convert( wildcard, out regex, out options, out error );

        // Ignore argument exceptions, simply return null.
        //
        if ( error == null )
        {
            if ( ignoreCase )
                options |= RegexOptions.IgnoreCase;

            return new Regex( regex, options );
        }

        return null;
    }

    #region Convert
    public static void Convert( string wildcard, out string regex, out RegexOptions options, out Exception error )
    {
        // An empty or null pattern is rejected before any instance is created, with a localized
        // message as the error text.
        if ( wildcard == null || wildcard.Length == 0 )
        {
            options = RegexOptions.None;
            regex = null;
            error = new Exception( Infragistics.Shared.WinResourceLoader.GetString( "Filter_WildCardEmpty" ) );
            return;
        }

        WildcardToRegexConverter instance = new WildcardToRegexConverter( wildcard );

        instance.Parse();

        // A pattern that yields no regex text, such as one that is only an unclosed '[', falls to
        // the error branch even when _error is still null.
        if ( instance._error == null && instance._regex.Length > 0 )
        {
            // Anchoring at both ends makes the regex match the whole input, so "a*" matches "abc"
            // but not "xabc".
            regex = '^' + instance._regex.ToString() + '$';
            // Singleline lets the '.' produced by '?' and '*' match newlines as well, so a
            // multi-line value is tested as one string.
            options = RegexOptions.ExplicitCapture | RegexOptions.Singleline;
            error = null;
        }
        else
        {
            error = new Exception( instance._error );
            options = RegexOptions.None;
            regex = null;
        }
    }
    #endregion
    #region Parse
    private enum ParseState { Initial, Bracket }
    private void Parse()
    {
        ParseState state = ParseState.Initial;
        int si = -1;   // index of the opening '[', -1 outside []

        StringBuilder regex = _regex;
        string wildcard = _wildcard;
        int length = wildcard.Length;

        for ( int i = 0; i < length; i++ )
        {
            char ch = wildcard[ i ];

            // A ']' only closes a set while inside one; outside a set it is escaped and matched
            // literally by the last branch.
            if ( ParseState.Bracket == state && ']' == ch )
            {
                ParseSet( 1 + si, i - 1 );
                state = ParseState.Initial;
            }
            else if ( ParseState.Initial == state && '[' == ch )
            {
                si = i;
                state = ParseState.Bracket;
            }
            else if ( ParseState.Initial == state && '#' == ch )
            {
                regex.Append( "\\d" );
            }
            else if ( ParseState.Initial == state && '?' == ch )
            {
                regex.Append( '.' );
            }
            else if ( ParseState.Initial == state && '*' == ch )
            {
                regex.Append( ".*" );
            }
            else if ( ParseState.Initial == state )
            {
                if ( REGEX_SPECIAL_CHARS.IndexOf( ch ) >= 0 )
                {
                    regex.Append( '\\' );
                }
                
                regex.Append( ch );
            }
        }
    }
    #endregion
    /// <summary>
    /// si and ei are inclusive bounds of the set body; for "[]" si is greater than ei, and this
    /// empty set is reported as an error.
    /// </summary>
    private void ParseSet( int si, int ei )
    {
        StringBuilder regex = _regex;
        string wildcard = _wildcard;
        int lengthOfSet;

        lengthOfSet = regex.Length;

        regex.Append( '[' );

        if ( si > ei )
        {
            _error = Infragistics.Shared.WinResourceLoader.GetString( "Filter_WildCard_InvalidCharClass" );
            return;
        }

        // A leading '!' negates the set and becomes '^' in the class, so "[!ab]" turns into
        // "[^ab]".
        if ( '!' == wildcard[ si ] )
        {
            // Empty negation "[!]" is an error
            //
            if ( si == ei )
            {
                _error = Infragistics.Shared.WinResourceLoader.GetString( "Filter_WildCard_InvalidCharClass" );
                return;
            }

            regex.Append( '^' );
            ++si;    // Skip that char
        }

        for ( int i = si; i <= ei; i++ )
        {
            char ch = wildcard[ i ];

            // Escaping inside the class keeps a literal '^' or ']' from changing the meaning of
            // the set.
            if ( REGEX_SPECIAL_CHARS.IndexOf( ch ) >= 0 )
            {
                regex.Append( '\\' );
            }

            regex.Append( ch );
        }

        regex.Append( ']' );
    }
}
