using System;
using System.Globalization;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Edit section for a whole number: a run of digit positions (with the group separators of the mask
	/// between them) that fills from the right, carries a sign when the minimum is negative, and spins
	/// by one between <see cref="MinValue"/> and <see cref="MaxValue"/>. The date and time parts
	/// (month, day, year, hour, minute, second) derive from it.
	/// </summary>
	public class NumberSection : EditSectionBase
	{
		#region Private Members

		private int digits;
		private decimal minValue;
		private decimal maxValue;
		private bool isNegative;
		private SignDisplayType signType = SignDisplayType.ShowWhenNegative;
		private bool ignoreStrictSignChecking;

		/// <summary>
		/// The minimum last converted together with the fraction part that follows this section (a
		/// negative minimum of -0.5 has no negative whole part, but still lets the number take a sign).
		/// </summary>
		internal decimal lastConvertedMinValWithFractionPart;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// A number of <paramref name="digits"/> digit positions, from 0 to the largest value they hold.
		/// </summary>
		internal NumberSection( int digits )
		{
			this.digits = digits;
			this.minValue = 0;
			this.maxValue = (decimal)Math.Pow( 10, digits ) - 1;

			for ( int i = 0; i < digits; i++ )
				this.DisplayChars.Add( new DigitChar( this ) );
		}

		/// <summary>
		/// A number laid out as the mask's pattern: each 'n' a digit position, a ',' a group separator
		/// drawn after the digit before it.
		/// </summary>
		internal NumberSection( string pattern )
		{
			DigitChar last = null;

			foreach ( char c in pattern )
			{
				if ( c == ',' )
				{
					if ( null != last )
						last.HasComma = true;

					continue;
				}

				last = new DigitChar( this );
				this.DisplayChars.Add( last );
				this.digits++;
			}

			this.minValue = 0;
			this.maxValue = (decimal)Math.Pow( 10, this.digits ) - 1;
		}

		/// <summary>
		/// A copy's shell: its display chars are cloned from the source by InternalCopy.
		/// </summary>
		private NumberSection( )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of digit positions.
		/// </summary>
		internal int NumberOfDigits
		{
			get { return this.digits; }
		}

		/// <summary>
		/// The smallest value the section accepts.
		/// </summary>
		internal decimal MinValue
		{
			get { return this.minValue; }
			set { this.minValue = value; }
		}

		/// <summary>
		/// The largest value the section accepts.
		/// </summary>
		internal decimal MaxValue
		{
			get { return this.maxValue; }
			set { this.maxValue = value; }
		}

		/// <summary>
		/// True when the number carries a minus sign.
		/// </summary>
		internal bool IsNegative
		{
			get { return this.isNegative; }
		}

		/// <summary>
		/// When the sign is shown.
		/// </summary>
		internal SignDisplayType SignType
		{
			get { return this.signType; }
			set { this.signType = value; }
		}

		/// <summary>
		/// True lets a sign be typed anywhere in the number, not only in front of its digits.
		/// </summary>
		internal bool IgnoreStrictSignChecking
		{
			get { return this.ignoreStrictSignChecking; }
			set { this.ignoreStrictSignChecking = value; }
		}

		/// <summary>
		/// Numbers fill from the right.
		/// </summary>
		public override Orientation Orientation
		{
			get { return Orientation.RightToLeft; }
		}

		internal override bool SupportsSpinning
		{
			get { return true; }
		}

		#endregion // Properties

		#region Sign

		/// <summary>
		/// Sets or clears the minus sign; refused (false) when the section takes no negative values.
		/// </summary>
		internal bool SetNumberSign( bool negative )
		{
			if ( negative && this.minValue >= 0 && this.lastConvertedMinValWithFractionPart >= 0 )
				return false;

			this.isNegative = negative;

			return true;
		}

		#endregion // Sign

		#region Text

		/// <summary>
		/// Puts the digits of the text into the digit positions from the right; a leading minus sign
		/// makes the number negative. Characters that are not digits are skipped.
		/// </summary>
		public override void SetText( string text )
		{
			if ( null == text )
				text = string.Empty;

			text = text.Trim( );

			bool negative = false;

			if ( text.Length > 0 && ( text[0] == this.MinusSignChar || text[0] == '-' ) )
			{
				negative = true;
				text = text.Substring( 1 );
			}
			else if ( text.Length > 0 && ( text[0] == this.PlusSignChar || text[0] == '+' ) )
				text = text.Substring( 1 );

			int n = text.Length - 1;

			for ( int i = this.DisplayChars.Count - 1; i >= 0; i-- )
			{
				DisplayCharBase dc = this.DisplayChars[i];

				if ( !dc.IsEditable )
					continue;

				while ( n >= 0 && !char.IsDigit( text[n] ) )
					n--;

				dc.Char = n >= 0 ? text[n--] : '\0';
			}

			this.isNegative = negative && ( this.minValue < 0 || this.lastConvertedMinValWithFractionPart < 0 );
		}

		/// <summary>
		/// The digits, with the minus sign in front when negative and the mode includes more than the raw
		/// digits.
		/// </summary>
		internal override string GetText( MaskMode maskMode )
		{
			string text = base.GetText( maskMode );

			if ( this.isNegative && null != text && text.Trim( ).Length > 0 )
				return this.MinusSignChar + text.TrimStart( );

			return text;
		}

		/// <summary>
		/// True when the string, without its pad and prompt characters, is a number within the section's
		/// range; the string is given back as that number.
		/// </summary>
		public override bool ValidateString( ref string str )
		{
			str = StripOutPadPromptCharacters( str, this );

			if ( str.Length == 0 )
				return true;

			decimal num;

			if ( !decimal.TryParse( str, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out num ) )
				return false;

			if ( num < this.minValue || num > this.maxValue )
				return false;

			str = DecimalToString( num );

			return true;
		}

		/// <summary>
		/// True when every filled position holds a digit and the number lies in the section's range.
		/// </summary>
		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			for ( int i = 0; i < this.DisplayChars.Count; i++ )
			{
				DisplayCharBase dc = this.DisplayChars[i];

				if ( !dc.IsEditable )
					continue;

				if ( dc.Char == '\0' )
				{
					if ( dc.Required )
						return false;

					continue;
				}

				if ( !dc.MatchChar( dc.Char ) )
					return false;
			}

			decimal value;

			if ( !this.ParseToInt( out value ) )
				return true;

			return value >= this.minValue && value <= this.maxValue;
		}

		#endregion // Text

		#region Values

		/// <summary>
		/// The number the digits (and sign) form; false when no digit is filled.
		/// </summary>
		internal bool ParseToInt( out decimal value )
		{
			StringBuilder sb = new StringBuilder( this.DisplayChars.Count );

			for ( int i = 0; i < this.DisplayChars.Count; i++ )
			{
				DisplayCharBase dc = this.DisplayChars[i];

				if ( dc.IsEditable && char.IsDigit( dc.Char ) )
					sb.Append( dc.Char );
			}

			if ( sb.Length == 0 )
			{
				value = 0;
				return false;
			}

			value = decimal.Parse( sb.ToString( ), NumberStyles.None, CultureInfo.InvariantCulture );

			if ( this.isNegative )
				value = -value;

			return true;
		}

		/// <summary>
		/// The number as an int, 0 when no digit is filled.
		/// </summary>
		internal int ToInt( )
		{
			decimal value;

			if ( !this.ParseToInt( out value ) )
				return 0;

			return (int)value;
		}

		/// <summary>
		/// The text without the pad and prompt characters of the section's mask (a space and an
		/// underscore without one), trimmed.
		/// </summary>
		internal static string StripOutPadPromptCharacters( string str, SectionBase section )
		{
			if ( null == str )
				return string.Empty;

			MaskInfo maskInfo = null != section ? section.MaskInfo : null;
			char padChar = null != maskInfo ? maskInfo.PadChar : ' ';
			char promptChar = null != maskInfo ? maskInfo.PromptChar : '_';

			StringBuilder sb = new StringBuilder( str.Length );

			foreach ( char c in str )
			{
				if ( c != padChar && c != promptChar )
					sb.Append( c );
			}

			return sb.ToString( ).Trim( );
		}

		/// <summary>
		/// The whole number as invariant digits.
		/// </summary>
		internal static string DecimalToString( decimal value )
		{
			return decimal.Truncate( value ).ToString( "0", CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// The number's digits padded with leading zeros to the given count.
		/// </summary>
		internal static string PadNumber( long value, int digits )
		{
			return value.ToString( CultureInfo.InvariantCulture ).PadLeft( digits, '0' );
		}

		#endregion // Values

		#region Spinning

		internal override bool CanSpin( bool up )
		{
			if ( null != this.MaskInfo && null != this.MaskInfo.MaskEditor && this.MaskInfo.MaskEditor.SpinWrappingAllowed )
				return true;

			decimal value;

			if ( !this.ParseToInt( out value ) )
				return true;

			return up ? value < this.maxValue : value > this.minValue;
		}

		/// <summary>
		/// Moves the number one up or down, or to its limit with <paramref name="setLimit"/>.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			return this.Spin( up, setLimit, this.minValue, this.maxValue );
		}

		/// <summary>
		/// Moves the number one up or down (an empty number starts at the bound it moves away from), or
		/// to its limit with <paramref name="setLimit"/>, within the given bounds.
		/// </summary>
		internal bool Spin( bool up, bool setLimit, decimal minValue, decimal maxValue )
		{
			decimal value;
			decimal newValue;

			if ( setLimit )
				newValue = up ? maxValue : minValue;
			else if ( this.ParseToInt( out value ) )
				newValue = value + ( up ? decimal.One : decimal.MinusOne );
			else
				newValue = up ? minValue : maxValue;

			return this.Spin( up, setLimit, newValue, minValue, maxValue );
		}

		/// <summary>
		/// Sets the spun value; outside the bounds it wraps around when the editor allows spin wrapping,
		/// else it stops at the bound.
		/// </summary>
		internal virtual bool Spin( bool up, bool setLimit, decimal val, decimal minValue, decimal maxValue )
		{
			if ( val < minValue || val > maxValue )
			{
				bool wrap = null != this.MaskInfo && null != this.MaskInfo.MaskEditor && this.MaskInfo.MaskEditor.SpinWrappingAllowed;

				if ( wrap )
					val = val < minValue ? maxValue : minValue;
				else
					val = val < minValue ? minValue : maxValue;
			}

			this.isNegative = val < 0;
			this.SetText( DecimalToString( Math.Abs( val ) ) );
			this.isNegative = val < 0;

			return true;
		}

		#endregion // Spinning

		#region Clone

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			NumberSection copy = new NumberSection( );
			this.InternalCopy( copy );
			copy.InitSectionsCollection( sections );

			return copy;
		}

		internal override void InternalCopy( SectionBase dest )
		{
			NumberSection number = (NumberSection)dest;

			number.digits = this.digits;
			number.minValue = this.minValue;
			number.maxValue = this.maxValue;
			number.isNegative = this.isNegative;
			number.signType = this.signType;
			number.ignoreStrictSignChecking = this.ignoreStrictSignChecking;
			number.lastConvertedMinValWithFractionPart = this.lastConvertedMinValWithFractionPart;

			base.InternalCopy( dest );
		}

		#endregion // Clone
	}
}
