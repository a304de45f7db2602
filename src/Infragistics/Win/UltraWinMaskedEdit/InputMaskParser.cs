using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Parses an input mask into the sections of a masked edit.
	/// <list type="bullet">
	/// <item>'#' a digit, '9' an optional digit, '?' a letter, 'A' a letter or digit, 'a' an optional
	/// letter or digit, '&amp;' any character, 'C' any optional character; '&gt;' upper-cases and '&lt;'
	/// lower-cases the characters after it; '\' takes the next character as a literal. A run of these
	/// forms one display-chars section.</item>
	/// <item>'n' runs (with ',' group separators) a number; a '-' before it lets it take negative values,
	/// a '+' also shows the plus sign; '.' and an 'n' run after a number its fraction (in a mask with
	/// one such decimal point).</item>
	/// <item>'mm' month (minutes after an hour), 'dd' day, 'yy'/'yyyy' year, 'hh' hour, 'ss' second,
	/// 'tt' the AM/PM designator.</item>
	/// <item>"{LOC}" takes the separators ('.', ',', '/', ':', '$') from the culture; "{date}",
	/// "{time}", "{longtime}" stand for the culture's date and time masks, "{double:I.F[:c]}" and
	/// "{currency:I.F[:c]}" for a number of I integer and F fraction digits ('-'/'+' before I for the
	/// sign, ":c" with group separators).</item>
	/// <item>Every other character is a literal.</item>
	/// </list>
	/// </summary>
	internal class InputMaskParser
	{
		#region Private Members

		private IFormatProvider formatProvider;
		private SectionsCollection sections;
		private bool isDateOrTimeInMask;

		#endregion // Private Members

		#region Constructor

		internal InputMaskParser( IFormatProvider formatProvider )
		{
			this.formatProvider = formatProvider;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The sections of the mask last analyzed.
		/// </summary>
		internal SectionsCollection Sections
		{
			get { return this.sections; }
		}

		/// <summary>
		/// True when the mask last analyzed has a date or time part.
		/// </summary>
		internal bool IsDateOrTimeInMask
		{
			get { return this.isDateOrTimeInMask; }
		}

		#endregion // Properties

		#region Parse

		/// <summary>
		/// The sections of the mask; null when the mask has nothing to parse.
		/// </summary>
		internal static void Parse( string mask, out SectionsCollection sections, IFormatProvider formatProvider )
		{
			InputMaskParser parser = new InputMaskParser( formatProvider );
			parser.Analyze( mask );

			sections = null != parser.Sections && parser.Sections.Count > 0 ? parser.Sections : null;
		}

		#endregion // Parse

		#region Analyze

		/// <summary>
		/// Parses the mask into <see cref="Sections"/>.
		/// </summary>
		internal void Analyze( string mask )
		{
			this.sections = new SectionsCollection( );
			this.isDateOrTimeInMask = false;

			if ( null == mask || mask.Length == 0 )
				return;

			bool localized = false;

			if ( mask.StartsWith( "{LOC}", StringComparison.OrdinalIgnoreCase ) )
			{
				localized = true;
				mask = mask.Substring( 5 );
			}

			mask = this.ExpandTokens( mask, ref localized );

			bool allowFraction = CountDecimalPoints( mask ) == 1;
			FilterType filter = FilterType.Unchanged;
			DisplayCharsEditSection charsSection = null;
			LiteralSection literalSection = null;
			int i = 0;

			while ( i < mask.Length )
			{
				char c = mask[i];

				// number: optional sign, 'n' run with group separators
				if ( c == 'n' || ( ( c == '-' || c == '+' ) && i + 1 < mask.Length && mask[i + 1] == 'n' ) )
				{
					SignDisplayType signType = SignDisplayType.ShowWhenNegative;
					bool signed = false;

					if ( c != 'n' )
					{
						signed = true;

						if ( c == '+' )
							signType = SignDisplayType.ShowAlways;

						i++;
					}

					int start = i;

					while ( i < mask.Length && ( mask[i] == 'n' || ( mask[i] == ',' && i + 1 < mask.Length && mask[i + 1] == 'n' ) ) )
						i++;

					NumberSection number = new NumberSection( mask.Substring( start, i - start ) );

					if ( signed )
					{
						number.MinValue = -number.MaxValue;
						number.SignType = signType;
					}

					this.sections.Add( number );
					charsSection = null;
					literalSection = null;

					// fraction
					if ( allowFraction && i + 1 < mask.Length && mask[i] == '.' && mask[i + 1] == 'n' )
					{
						LiteralSection point = new LiteralSection( );
						this.sections.Add( point );
						point.DisplayChars.Add( this.CreateDecimalSeparator( point, localized ) );

						int fractionStart = ++i;

						while ( i < mask.Length && mask[i] == 'n' )
							i++;

						FractionPart fraction = new FractionPart( i - fractionStart );
						this.sections.Add( fraction );

						if ( signed )
							number.lastConvertedMinValWithFractionPart = number.MinValue;
					}

					continue;
				}

				// date and time parts
				EditSectionBase datePart = this.TryCreateDatePart( mask, ref i );

				if ( null != datePart )
				{
					this.isDateOrTimeInMask = true;
					this.sections.Add( datePart );
					charsSection = null;
					literalSection = null;
					continue;
				}

				// filters
				if ( c == '>' || c == '<' )
				{
					filter = c == '>' ? FilterType.UpperCase : FilterType.LowerCase;
					i++;
					continue;
				}

				// input characters
				DisplayCharBase inputChar = null;

				if ( null == charsSection )
					charsSection = new DisplayCharsEditSection( );

				switch ( c )
				{
					case '#':
						inputChar = new DigitChar( charsSection );
						inputChar.Required = true;
						break;
					case '9':
						inputChar = new DigitChar( charsSection );
						break;
					case '?':
						inputChar = new AlphaChar( charsSection );
						inputChar.Required = true;
						break;
					case 'A':
						inputChar = new AlphaNumericChar( charsSection );
						inputChar.Required = true;
						break;
					case 'a':
						inputChar = new AlphaNumericChar( charsSection );
						break;
					case '&':
						inputChar = new KeyboardAndForeignChar( charsSection );
						inputChar.Required = true;
						break;
					case 'C':
						inputChar = new KeyboardAndForeignChar( charsSection );
						break;
				}

				if ( null != inputChar )
				{
					if ( charsSection.DisplayChars.Count == 0 )
						this.sections.Add( charsSection );

					inputChar.FilterType = filter;
					charsSection.DisplayChars.Add( inputChar );
					literalSection = null;
					i++;
					continue;
				}

				// literals; an escaped one stays as written
				bool escaped = c == '\\' && i + 1 < mask.Length;

				if ( escaped )
					c = mask[++i];

				i++;
				charsSection = null;

				if ( null == literalSection )
				{
					literalSection = new LiteralSection( );
					this.sections.Add( literalSection );
				}

				string literal = localized && !escaped ? this.LocalizeLiteral( c ) : c.ToString( );

				foreach ( char lc in literal )
					literalSection.DisplayChars.Add( new LiteralChar( lc, literalSection ) );
			}
		}

		#endregion // Analyze

		#region Private Methods

		private CultureInfo Culture
		{
			get
			{
				CultureInfo culture = this.formatProvider as CultureInfo;
				return null != culture ? culture : CultureInfo.CurrentCulture;
			}
		}

		private NumberFormatInfo NumberFormat
		{
			get
			{
				NumberFormatInfo info = null != this.formatProvider ? this.formatProvider.GetFormat( typeof( NumberFormatInfo ) ) as NumberFormatInfo : null;
				return null != info ? info : this.Culture.NumberFormat;
			}
		}

		private DateTimeFormatInfo DateFormat
		{
			get
			{
				DateTimeFormatInfo info = null != this.formatProvider ? this.formatProvider.GetFormat( typeof( DateTimeFormatInfo ) ) as DateTimeFormatInfo : null;
				return null != info ? info : this.Culture.DateTimeFormat;
			}
		}

		private static int CountDecimalPoints( string mask )
		{
			int count = 0;

			for ( int i = 1; i + 1 < mask.Length; i++ )
			{
				if ( mask[i] == '.' && mask[i - 1] == 'n' && mask[i + 1] == 'n' )
					count++;
			}

			return count;
		}

		private DisplayCharBase CreateDecimalSeparator( LiteralSection section, bool localized )
		{
			char point = localized ? this.NumberFormat.NumberDecimalSeparator[0] : '.';
			return new LiteralChar( point, section );
		}

		/// <summary>
		/// The culture's text for a separator of a localized mask.
		/// </summary>
		private string LocalizeLiteral( char c )
		{
			switch ( c )
			{
				case '.':
					return this.NumberFormat.NumberDecimalSeparator;
				case ',':
					return this.NumberFormat.NumberGroupSeparator;
				case '$':
					return this.NumberFormat.CurrencySymbol;
				case '/':
					return this.DateFormat.DateSeparator;
				case ':':
					return this.DateFormat.TimeSeparator;
			}

			return c.ToString( );
		}

		/// <summary>
		/// Replaces the {date}, {time}, {longtime}, {double:...} and {currency:...} tokens by the masks
		/// they stand for; the date and time masks are localized.
		/// </summary>
		private string ExpandTokens( string mask, ref bool localized )
		{
			if ( mask.IndexOf( '{' ) < 0 )
				return mask;

			StringBuilder sb = new StringBuilder( );
			int i = 0;

			while ( i < mask.Length )
			{
				int close = mask[i] == '{' ? mask.IndexOf( '}', i ) : -1;

				if ( close < 0 )
				{
					sb.Append( mask[i++] );
					continue;
				}

				string token = mask.Substring( i + 1, close - i - 1 );
				string lower = token.ToLowerInvariant( );

				if ( lower == "date" )
				{
					sb.Append( DatePatternToMask( this.DateFormat.ShortDatePattern ) );
					localized = true;
				}
				else if ( lower == "time" )
				{
					sb.Append( DatePatternToMask( this.DateFormat.ShortTimePattern ) );
					localized = true;
				}
				else if ( lower == "longtime" )
				{
					sb.Append( DatePatternToMask( this.DateFormat.LongTimePattern ) );
					localized = true;
				}
				else if ( lower.StartsWith( "double:" ) || lower.StartsWith( "currency:" ) )
				{
					bool currency = lower.StartsWith( "currency:" );
					string[] parts = token.Substring( token.IndexOf( ':' ) + 1 ).Split( ':' );
					string digits = parts[0];
					bool groups = parts.Length > 1 && parts[1].ToLowerInvariant( ) == "c";
					string sign = string.Empty;

					if ( digits.StartsWith( "-" ) || digits.StartsWith( "+" ) )
					{
						sign = digits.Substring( 0, 1 );
						digits = digits.Substring( 1 );
					}

					string[] counts = digits.Split( '.' );
					int integerDigits = int.Parse( counts[0], CultureInfo.InvariantCulture );
					int fractionDigits = counts.Length > 1 ? int.Parse( counts[1], CultureInfo.InvariantCulture ) : 0;

					if ( currency )
						sb.Append( "$ " );

					sb.Append( sign );

					for ( int d = 0; d < integerDigits; d++ )
					{
						sb.Append( 'n' );

						int remaining = integerDigits - d - 1;

						if ( groups && remaining > 0 && remaining % 3 == 0 )
							sb.Append( ',' );
					}

					if ( fractionDigits > 0 )
					{
						sb.Append( '.' );
						sb.Append( 'n', fractionDigits );
					}

					localized = true;
				}
				else
					sb.Append( mask, i, close - i + 1 );

				i = close + 1;
			}

			return sb.ToString( );
		}

		/// <summary>
		/// A .NET date/time pattern as a mask: month, day, year, hour, minute, second and designator
		/// parts with the separators between them.
		/// </summary>
		private static string DatePatternToMask( string pattern )
		{
			StringBuilder sb = new StringBuilder( );
			int i = 0;

			while ( i < pattern.Length )
			{
				char c = pattern[i];
				int run = 1;

				while ( i + run < pattern.Length && pattern[i + run] == c )
					run++;

				switch ( c )
				{
					case 'M': sb.Append( "mm" ); break;
					case 'd': sb.Append( run > 2 ? string.Empty : "dd" ); break;
					case 'y': sb.Append( run <= 2 ? "yy" : "yyyy" ); break;
					case 'h':
					case 'H': sb.Append( "hh" ); break;
					case 'm': sb.Append( "mm" ); break;
					case 's': sb.Append( "ss" ); break;
					case 't': sb.Append( "tt" ); break;
					case '\'':
						int end = pattern.IndexOf( '\'', i + 1 );
						end = end < 0 ? pattern.Length : end;
						AppendPatternLiteral( sb, pattern.Substring( i + 1, end - i - 1 ) );
						run = end - i + 1;
						break;
					default:
						AppendPatternLiteral( sb, new string( c, run ) );
						break;
				}

				i += run;
			}

			return sb.ToString( ).Trim( );
		}

		/// <summary>
		/// A literal of a date/time pattern: its '/' and ':' are the culture's separators, any other
		/// character is escaped so that it shows as the pattern writes it.
		/// </summary>
		private static void AppendPatternLiteral( StringBuilder sb, string literal )
		{
			foreach ( char c in literal )
			{
				if ( c != '/' && c != ':' && !char.IsWhiteSpace( c ) )
					sb.Append( '\\' );

				sb.Append( c );
			}
		}

		/// <summary>
		/// The date or time section at the position, if the mask names one there.
		/// </summary>
		private EditSectionBase TryCreateDatePart( string mask, ref int i )
		{
			string rest = mask.Substring( i );

			if ( rest.StartsWith( "yyyy" ) )
			{
				i += 4;
				return new YearSection( true );
			}

			if ( rest.StartsWith( "yy" ) )
			{
				i += 2;
				return new YearSection( false );
			}

			if ( rest.StartsWith( "mm" ) )
			{
				i += 2;

				// minutes follow an hour
				for ( int s = this.sections.Count - 1; s >= 0; s-- )
				{
					if ( this.sections[s] is LiteralSection )
						continue;

					if ( this.sections[s] is HourSection )
						return new MinuteSection( );

					break;
				}

				return new MonthSection( );
			}

			if ( rest.StartsWith( "dd" ) )
			{
				i += 2;
				return new DaySection( );
			}

			if ( rest.StartsWith( "hh" ) )
			{
				i += 2;
				return new HourSection( );
			}

			if ( rest.StartsWith( "ss" ) )
			{
				i += 2;
				return new SecondSection( );
			}

			if ( rest.StartsWith( "tt" ) )
			{
				i += 2;

				DateTimeFormatInfo format = this.DateFormat;
				string am = format.AMDesignator;
				string pm = format.PMDesignator;

				if ( string.IsNullOrEmpty( am ) || string.IsNullOrEmpty( pm ) )
				{
					am = "AM";
					pm = "PM";
				}

				return new AMPMSection( am, pm );
			}

			return null;
		}

		#endregion // Private Methods
	}
}
