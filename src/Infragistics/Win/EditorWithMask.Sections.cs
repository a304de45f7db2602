using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// The masked editor's work on the sections of a parsed mask: putting text and values in, reading
	/// them back in a mask mode, validation and the culture's characters.
	/// </summary>
	public partial class EditorWithMask
	{
		#region Constants

		internal const char DEFAULT_PROMPT_CHAR = '_';
		internal const char DEFAULT_PAD_CHAR = ' ';
		internal const char LOW_LINE_CHAR = '_';
		internal const MaskMode DEFAULT_DATA_MODE = MaskMode.Raw;
		internal const MaskMode DEFAULT_DISPLAY_MODE = MaskMode.IncludeLiterals;
		internal const MaskMode DEFAULT_CLIP_MODE = MaskMode.Raw;
		internal const int DEFAULT_PADDING = 1;
		internal const int DEFAULT_CARET_WIDTH_IN_INSERT_MODE = 1;
		internal const int DEFAULT_CARET_INTERVAL = 500;

		#endregion // Constants

		#region MaskCache

		/// <summary>
		/// The key of a parsed mask in <see cref="ParsedMaskCache"/>: the mask and the format provider.
		/// </summary>
		internal struct MaskCache : IEquatable<MaskCache>
		{
			private string mask;
			private IFormatProvider formatProvider;

			internal MaskCache( string mask, IFormatProvider formatProvider )
			{
				this.mask = mask;
				this.formatProvider = formatProvider;
			}

			public bool Equals( MaskCache other )
			{
				return this.mask == other.mask && object.Equals( this.formatProvider, other.formatProvider );
			}

			public override bool Equals( object obj )
			{
				return obj is MaskCache && this.Equals( (MaskCache)obj );
			}

			public override int GetHashCode( )
			{
				return ( null != this.mask ? this.mask.GetHashCode( ) : 0 ) ^ ( null != this.formatProvider ? this.formatProvider.GetHashCode( ) : 0 );
			}
		}

		#endregion // MaskCache

		#region Text

		/// <summary>
		/// Puts the text into the sections: each literal of the mask is matched where the text has it,
		/// each edit position takes the next character that fits it (prompt and pad characters leave the
		/// position empty). Returns the number of characters the mask accepted.
		/// </summary>
		internal static int SetText( SectionsCollection sections, string text, char promptChar, char padChar )
		{
			if ( null == sections )
				return 0;

			EraseAllChars( sections );

			if ( null == text || text.Length == 0 )
				return 0;

			int matched = 0;
			int pos = 0;

			for ( int s = 0; s < sections.Count && pos < text.Length; s++ )
			{
				SectionBase section = sections[s];

				if ( section is LiteralSection )
				{
					string literal = section.GetText( MaskMode.IncludeLiterals );

					if ( null != literal && string.CompareOrdinal( text, pos, literal, 0, literal.Length ) == 0 )
						pos += literal.Length;

					continue;
				}

				if ( section is NumberSection )
				{
					// a number takes its run of digits (and a sign) at once
					NumberSection number = (NumberSection)section;
					int start = pos;

					if ( pos < text.Length && ( text[pos] == '-' || text[pos] == number.MinusSignChar || text[pos] == '+' || text[pos] == number.PlusSignChar ) )
						pos++;

					int digits = 0;

					while ( pos < text.Length && digits < number.NumberOfDigits
						&& ( char.IsDigit( text[pos] ) || text[pos] == promptChar || text[pos] == padChar || text[pos] == number.CommaChar ) )
					{
						if ( char.IsDigit( text[pos] ) )
							digits++;

						pos++;
					}

					string numberText = text.Substring( start, pos - start ).Replace( promptChar.ToString( ), "" ).Replace( padChar.ToString( ), "" ).Replace( number.CommaChar.ToString( ), "" );

					number.SetText( numberText );
					matched += digits;
					continue;
				}

				for ( int i = 0; i < section.DisplayChars.Count && pos < text.Length; i++ )
				{
					DisplayCharBase dc = section.DisplayChars[i];

					if ( !dc.IsEditable )
					{
						if ( text[pos] == dc.Char )
							pos++;

						continue;
					}

					char c = text[pos];

					if ( c == promptChar || c == padChar )
					{
						pos++;
						continue;
					}

					if ( dc.MatchChar( c ) )
					{
						dc.Char = dc.Filter( c );
						matched++;
						pos++;
					}
					else
					{
						// the character does not fit the position: skip it and try the next one
						pos++;
						i--;
					}
				}
			}

			return matched;
		}

		/// <summary>
		/// The text of the sections in the mask mode, with the given prompt and pad characters.
		/// </summary>
		internal static string GetText( SectionsCollection sections, MaskMode maskMode, char promptChar, char padChar )
		{
			if ( null == sections )
				return string.Empty;

			StringBuilder sb = new StringBuilder( );

			for ( int s = 0; s < sections.Count; s++ )
			{
				SectionBase section = sections[s];
				NumberSection number = section as NumberSection;

				if ( null != number && number.IsNegative && maskMode != MaskMode.Raw )
				{
					// the sign goes in front of the first digit
					StringBuilder digits = new StringBuilder( );
					bool signed = false;

					for ( int i = 0; i < number.DisplayChars.Count; i++ )
					{
						DisplayCharBase dc = number.DisplayChars[i];
						char c = dc.GetChar( maskMode, promptChar, padChar );

						if ( !signed && char.IsDigit( dc.Char ) )
						{
							digits.Append( number.MinusSignChar );
							signed = true;
						}

						if ( c != '\0' )
							digits.Append( c );
					}

					sb.Append( digits.ToString( ) );
					continue;
				}

				for ( int i = 0; i < section.DisplayChars.Count; i++ )
				{
					DisplayCharBase dc = section.DisplayChars[i];
					char c = dc.GetChar( maskMode, promptChar, padChar );

					if ( c != '\0' )
						sb.Append( c );

					DigitChar digit = dc as DigitChar;

					if ( null != digit && digit.HasComma && digit.ShouldIncludeComma( maskMode ) )
						sb.Append( section.CommaChar );
				}
			}

			return sb.ToString( );
		}

		/// <summary>
		/// The text of the sections in the mask mode with the prompt and pad characters of the mask info.
		/// </summary>
		internal static string GetText( SectionsCollection sections, MaskMode maskMode, MaskInfo maskInfo )
		{
			char promptChar = null != maskInfo ? maskInfo.PromptChar : DEFAULT_PROMPT_CHAR;
			char padChar = null != maskInfo ? maskInfo.PadChar : DEFAULT_PAD_CHAR;

			return GetText( sections, maskMode, promptChar, padChar );
		}

		/// <summary>
		/// Empties every edit position.
		/// </summary>
		internal static void EraseAllChars( SectionsCollection sections )
		{
			if ( null == sections )
				return;

			for ( int s = 0; s < sections.Count; s++ )
			{
				EditSectionBase section = sections[s] as EditSectionBase;

				if ( null != section )
					section.EraseAllChars( );

				NumberSection number = section as NumberSection;

				if ( null != number )
					number.SetNumberSign( false );
			}
		}

		internal static int GetTotalNumberOfDisplayChars( SectionsCollection sections )
		{
			int count = 0;

			if ( null != sections )
			{
				for ( int s = 0; s < sections.Count; s++ )
					count += sections[s].DisplayChars.Count;
			}

			return count;
		}

		/// <summary>
		/// The display char at the position counted over all sections; null past the end.
		/// </summary>
		internal static DisplayCharBase GetDisplayCharAtPosition( SectionsCollection sections, int position )
		{
			if ( null == sections || position < 0 )
				return null;

			for ( int s = 0; s < sections.Count; s++ )
			{
				int count = sections[s].DisplayChars.Count;

				if ( position < count )
					return sections[s].DisplayChars[position];

				position -= count;
			}

			return null;
		}

		/// <summary>
		/// The first section of the given type.
		/// </summary>
		internal static SectionBase GetSection( SectionsCollection sections, Type sectionType )
		{
			if ( null != sections )
			{
				for ( int s = 0; s < sections.Count; s++ )
				{
					if ( sectionType.IsInstanceOfType( sections[s] ) )
						return sections[s];
				}
			}

			return null;
		}

		internal static bool IsSectionNumeric( SectionBase section )
		{
			return section is NumberSection || section is FractionPart;
		}

		#endregion // Text

		#region Validation

		/// <summary>
		/// True when every edit section holds valid input.
		/// </summary>
		internal static bool ValidateAllSections( SectionsCollection sections, bool loosingFocus )
		{
			if ( null == sections )
				return true;

			for ( int s = 0; s < sections.Count; s++ )
			{
				EditSectionBase section = sections[s] as EditSectionBase;

				if ( null != section && !section.ValidateSection( loosingFocus ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// True when the input is valid; else the error names the first section that is not.
		/// </summary>
		internal static bool IsInputValid( SectionsCollection sections, out string errorString )
		{
			errorString = null;

			if ( null == sections )
				return true;

			for ( int s = 0; s < sections.Count; s++ )
			{
				EditSectionBase section = sections[s] as EditSectionBase;

				if ( null != section && !section.ValidateSection( false ) )
				{
					errorString = Infragistics.Shared.SR.GetString( "LE_MaskedEdit_InvalidInput" );
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True for the data types a masked editor edits.
		/// </summary>
		internal static bool SupportsDataType( Type type )
		{
			type = Utilities.GetUnderlyingType( type );

			if ( null == type )
				return false;

			return type == typeof( string ) || type == typeof( DateTime ) || type == typeof( object ) || Utilities.IsNumericType( type );
		}

		/// <summary>
		/// True when a value of the type can be made from the mask: dates need a date or time part,
		/// numbers a number section, strings any mask.
		/// </summary>
		internal static bool IsMaskValidForDataType( Type type, string mask, IFormatProvider formatProvider )
		{
			type = Utilities.GetUnderlyingType( type );

			if ( null == type || null == mask )
				return false;

			InputMaskParser parser = new InputMaskParser( formatProvider );
			parser.Analyze( mask );

			if ( type == typeof( DateTime ) )
				return parser.IsDateOrTimeInMask;

			if ( Utilities.IsNumericType( type ) )
				return null != GetSection( parser.Sections, typeof( NumberSection ) ) && !parser.IsDateOrTimeInMask;

			return true;
		}

		internal static bool IsValidPromptChar( char c )
		{
			return c != '\0' && !char.IsControl( c );
		}

		#endregion // Validation

		#region Values

		/// <summary>
		/// The value of the sections as the mask info's data type: the text in the data mode for
		/// strings, the number for numeric types, the date for dates; null (or DBNull) when empty.
		/// </summary>
		internal static object GetDataValue( MaskInfo maskInfo )
		{
			SectionsCollection sections = maskInfo.Sections;
			Type type = Utilities.GetUnderlyingType( maskInfo.DataType );
			string raw = GetText( sections, MaskMode.Raw, maskInfo );

			if ( null == raw || raw.Length == 0 )
				return null;

			if ( type == typeof( DateTime ) )
				return GetDateTimeValue( sections );

			if ( null != type && Utilities.IsNumericType( type ) )
			{
				decimal number = 0;
				bool negative = false;
				NumberSection numberSection = GetSection( sections, typeof( NumberSection ) ) as NumberSection;
				FractionPart fraction = GetSection( sections, typeof( FractionPart ) ) as FractionPart;

				// A mask of digit characters without a number section (###-##) holds the number's digits as text.
				if ( null == numberSection && null == fraction )
					return Convert.ChangeType( raw, type, CultureInfo.InvariantCulture );

				if ( null != numberSection )
				{
					decimal value;

					if ( numberSection.ParseToInt( out value ) )
						number = value;

					negative = numberSection.IsNegative;
				}

				if ( null != fraction )
				{
					decimal part = (decimal)fraction.GetFractionValue( );
					number = negative ? number - part : number + part;
				}

				return Convert.ChangeType( number, type, CultureInfo.InvariantCulture );
			}

			return GetText( sections, maskInfo.DataMode, maskInfo );
		}

		/// <summary>
		/// Puts the value into the sections: dates part by part, numbers into the number and fraction,
		/// anything else as text.
		/// </summary>
		internal static void SetDataValue( SectionsCollection sections, Type dataType, object value, MaskInfo maskInfo )
		{
			EraseAllChars( sections );

			if ( null == value || value is DBNull )
				return;

			if ( value is DateTime )
			{
				DateTime date = (DateTime)value;

				for ( int s = 0; s < sections.Count; s++ )
				{
					SectionBase section = sections[s];

					if ( section is YearSection )
					{
						YearSection year = (YearSection)section;
						year.SetText( ( year.NumberOfDigits == 2 ? date.Year % 100 : date.Year ).ToString( CultureInfo.InvariantCulture ) );
					}
					else if ( section is MonthSection )
						( (MonthSection)section ).SetText( date.Month.ToString( CultureInfo.InvariantCulture ) );
					else if ( section is DaySection )
						( (DaySection)section ).SetText( date.Day.ToString( CultureInfo.InvariantCulture ) );
					else if ( section is HourSection )
					{
						bool twelveHour = null != GetSection( sections, typeof( AMPMSection ) );
						int hour = date.Hour;

						if ( twelveHour )
							hour = hour % 12 == 0 ? 12 : hour % 12;

						( (HourSection)section ).SetText( hour.ToString( CultureInfo.InvariantCulture ) );
					}
					else if ( section is MinuteSection )
						( (MinuteSection)section ).SetText( date.Minute.ToString( CultureInfo.InvariantCulture ) );
					else if ( section is SecondSection )
						( (SecondSection)section ).SetText( date.Second.ToString( CultureInfo.InvariantCulture ) );
					else if ( section is AMPMSection )
					{
						AMPMSection ampm = (AMPMSection)section;
						ampm.SetText( date.Hour < 12 ? ampm.AMValue : ampm.PMValue );
					}
				}

				return;
			}

			if ( Utilities.IsNumericType( value.GetType( ) ) &&
				( null != GetSection( sections, typeof( NumberSection ) ) || null != GetSection( sections, typeof( FractionPart ) ) ) )
			{
				decimal number = Convert.ToDecimal( value, CultureInfo.InvariantCulture );
				NumberSection numberSection = GetSection( sections, typeof( NumberSection ) ) as NumberSection;
				FractionPart fraction = GetSection( sections, typeof( FractionPart ) ) as FractionPart;

				if ( null != numberSection )
				{
					numberSection.SetText( NumberSection.DecimalToString( Math.Abs( decimal.Truncate( number ) ) ) );
					numberSection.SetNumberSign( number < 0 );
				}

				if ( null != fraction )
					fraction.SetFractionValue( (double)( Math.Abs( number ) - Math.Abs( decimal.Truncate( number ) ) ) );

				return;
			}

			char promptChar = null != maskInfo ? maskInfo.PromptChar : DEFAULT_PROMPT_CHAR;
			char padChar = null != maskInfo ? maskInfo.PadChar : DEFAULT_PAD_CHAR;

			SetText( sections, value.ToString( ), promptChar, padChar );
		}

		/// <summary>
		/// The date and time of the date parts (today's date and midnight for parts the mask lacks).
		/// </summary>
		internal static DateTime GetDateTimeValue( SectionsCollection sections )
		{
			DateTime today = DateTime.Today;

			YearSection yearSection = GetSection( sections, typeof( YearSection ) ) as YearSection;
			MonthSection monthSection = GetSection( sections, typeof( MonthSection ) ) as MonthSection;
			DaySection daySection = GetSection( sections, typeof( DaySection ) ) as DaySection;
			HourSection hourSection = GetSection( sections, typeof( HourSection ) ) as HourSection;
			MinuteSection minuteSection = GetSection( sections, typeof( MinuteSection ) ) as MinuteSection;
			SecondSection secondSection = GetSection( sections, typeof( SecondSection ) ) as SecondSection;
			AMPMSection ampmSection = GetSection( sections, typeof( AMPMSection ) ) as AMPMSection;

			int year = null != yearSection ? yearSection.GetYear( ) : today.Year;
			int month = null != monthSection ? monthSection.ToInt( ) : today.Month;
			int day = null != daySection ? daySection.ToInt( ) : today.Day;
			int hour = null != hourSection ? hourSection.ToInt( ) : 0;
			int minute = null != minuteSection ? minuteSection.ToInt( ) : 0;
			int second = null != secondSection ? secondSection.ToInt( ) : 0;

			if ( null != ampmSection )
			{
				hour = hour % 12;

				if ( ampmSection.IsPMValue )
					hour += 12;
			}

			return new DateTime( year, month, day, hour, minute, second );
		}

		/// <summary>
		/// A two-digit year as a four-digit one, by the calendar's two-digit year limit.
		/// </summary>
		internal static int ConvertToFourYear( int year, IFormatProvider formatProvider )
		{
			if ( year >= 100 )
				return year;

			return GetDateTimeFormatInfo( formatProvider ).Calendar.ToFourDigitYear( year );
		}

		#endregion // Values

		#region Culture

		internal static DateTimeFormatInfo GetDateTimeFormatInfo( IFormatProvider formatProvider )
		{
			DateTimeFormatInfo info = null != formatProvider ? formatProvider.GetFormat( typeof( DateTimeFormatInfo ) ) as DateTimeFormatInfo : null;

			return null != info ? info : CultureInfo.CurrentCulture.DateTimeFormat;
		}

		private static NumberFormatInfo GetNumberFormatInfo( IFormatProvider formatProvider )
		{
			NumberFormatInfo info = null != formatProvider ? formatProvider.GetFormat( typeof( NumberFormatInfo ) ) as NumberFormatInfo : null;

			return null != info ? info : CultureInfo.CurrentCulture.NumberFormat;
		}

		/// <summary>
		/// The culture's character for a mask's placeholder: '.' the decimal separator (the currency one
		/// with <paramref name="currency"/>), ',' the group separator, '$' the currency symbol, '+' and
		/// '-' the signs, '/' and ':' the date and time separators.
		/// </summary>
		internal static char GetCultureChar( char c, IFormatProvider formatProvider, bool currency )
		{
			NumberFormatInfo number = GetNumberFormatInfo( formatProvider );
			string text = null;

			switch ( c )
			{
				case '.':
					text = currency ? number.CurrencyDecimalSeparator : number.NumberDecimalSeparator;
					break;
				case ',':
					text = currency ? number.CurrencyGroupSeparator : number.NumberGroupSeparator;
					break;
				case '$':
					text = number.CurrencySymbol;
					break;
				case '+':
					text = number.PositiveSign;
					break;
				case '-':
					text = number.NegativeSign;
					break;
				case '/':
					text = GetDateTimeFormatInfo( formatProvider ).DateSeparator;
					break;
				case ':':
					text = GetDateTimeFormatInfo( formatProvider ).TimeSeparator;
					break;
			}

			return string.IsNullOrEmpty( text ) ? c : text[0];
		}

		internal static char GetCultureChar( char c, IFormatProvider formatProvider )
		{
			return GetCultureChar( c, formatProvider, false );
		}

		internal static char GetCultureChar( char c, MaskInfo maskInfo )
		{
			return GetCultureChar( c, null != maskInfo ? maskInfo.FormatProvider : null, false );
		}

		/// <summary>
		/// The eras of the culture's calendar, and the calendar's type.
		/// </summary>
		internal static List<EraSection.EraInfo> GetCultureEras( IFormatProvider formatProvider, out Type calendarType )
		{
			DateTimeFormatInfo info = GetDateTimeFormatInfo( formatProvider );
			Calendar calendar = info.Calendar;
			List<EraSection.EraInfo> eras = new List<EraSection.EraInfo>( );

			calendarType = calendar.GetType( );

			// The calendar gives no era boundaries here: each era spans the calendar's supported range.
			foreach ( int era in calendar.Eras )
				eras.Add( new EraSection.EraInfo( info.GetEraName( era ), era, info.GetAbbreviatedEraName( era ),
					info.GetAbbreviatedEraName( era ), calendar.MinSupportedDateTime, calendar.MaxSupportedDateTime ) );

			return eras;
		}

		/// <summary>
		/// The font of the owner's resolved appearance (the default font without one).
		/// </summary>
		internal static Font GetBaseFont( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			System.Windows.Forms.Control control = null != owner ? owner.GetControl( ownerContext ) : null;

			return null != control ? control.Font : System.Windows.Forms.Control.DefaultFont;
		}

		#endregion // Culture
	}
}
