using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A complex number of the engineering functions, written as text "x+yi" or "x+yj" (COMPLEX, IM...).
	/// </summary>
	internal struct ComplexNumber
	{
		#region Member Variables

		public readonly double Real;
		public readonly double Imaginary;

		// The letter of the imaginary unit the number was written with: i or j.
		public readonly char Suffix;

		#endregion // Member Variables

		#region Constructor

		public ComplexNumber( double real, double imaginary, char suffix )
		{
			this.Real = real;
			this.Imaginary = imaginary;
			this.Suffix = suffix;
		}

		#endregion // Constructor

		#region Properties

		public double Modulus
		{
			get { return Math.Sqrt( this.Real * this.Real + this.Imaginary * this.Imaginary ); }
		}

		public double Argument
		{
			get { return Math.Atan2( this.Imaginary, this.Real ); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Reads the complex number of a value: a number, or text "x", "yi", "x+yi", "x-yj" (the letter i
		/// or j). Gives the error value to return instead when the value is no complex number: the value's
		/// own error, or #NUM!.
		/// </summary>
		public static ExcelCalcValue TryParse( ExcelCalcValue value, CultureInfo culture, out ComplexNumber number )
		{
			number = new ComplexNumber( 0, 0, 'i' );

			if ( value.IsError )
				return new ExcelCalcValue( value.ToErrorValue() );

			if ( value.IsBoolean )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			if ( value.IsString == false )
			{
				double real;
				if ( value.ToDouble( out real ) == false )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

				number = new ComplexNumber( real, 0, 'i' );
				return null;
			}

			if ( ComplexNumber.TryParse( value.ToString().Trim(), culture, out number ) == false )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			return null;
		}

		private static bool TryParse( string text, CultureInfo culture, out ComplexNumber number )
		{
			number = new ComplexNumber( 0, 0, 'i' );
			if ( text.Length == 0 )
				return true;

			const NumberStyles Styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;

			double real;
			char last = text[ text.Length - 1 ];
			if ( last != 'i' && last != 'j' )
			{
				if ( double.TryParse( text, Styles, culture, out real ) == false )
					return false;

				number = new ComplexNumber( real, 0, 'i' );
				return true;
			}

			// The imaginary part starts at the last sign that is not the first character and not the sign
			// of an exponent.
			string body = text.Substring( 0, text.Length - 1 );
			int split = -1;
			for ( int i = body.Length - 1; i > 0; i-- )
			{
				if ( ( body[ i ] == '+' || body[ i ] == '-' ) && body[ i - 1 ] != 'e' && body[ i - 1 ] != 'E' )
				{
					split = i;
					break;
				}
			}

			string realText = split < 0 ? null : body.Substring( 0, split );
			string imaginaryText = split < 0 ? body : body.Substring( split );

			real = 0;
			if ( realText != null && double.TryParse( realText, Styles, culture, out real ) == false )
				return false;

			double imaginary;
			if ( imaginaryText.Length == 0 || imaginaryText == "+" )
				imaginary = 1;
			else if ( imaginaryText == "-" )
				imaginary = -1;
			else if ( double.TryParse( imaginaryText, Styles, culture, out imaginary ) == false )
				return false;

			number = new ComplexNumber( real, imaginary, last );
			return true;
		}

		/// <summary>
		/// Writes the number as COMPLEX does: the parts to 15 significant digits, a part of 0 left out, an
		/// imaginary part of 1 or -1 written as the letter alone.
		/// </summary>
		public string ToString( CultureInfo culture )
		{
			double real = ComplexNumber.Clean( this.Real );
			double imaginary = ComplexNumber.Clean( this.Imaginary );

			if ( imaginary == 0 )
				return real.ToString( "G15", culture );

			string imaginaryText;
			if ( imaginary == 1 )
				imaginaryText = string.Empty;
			else if ( imaginary == -1 )
				imaginaryText = "-";
			else
				imaginaryText = imaginary.ToString( "G15", culture );

			if ( real == 0 )
				return imaginaryText + this.Suffix;

			string sign = imaginary > 0 ? "+" : string.Empty;
			return real.ToString( "G15", culture ) + sign + imaginaryText + this.Suffix;
		}

		// Rounds away the last bits of a part, so that e.g. the imaginary part of IMEXP(i*pi) is 0.
		private static double Clean( double value )
		{
			if ( Math.Abs( value ) < 1e-15 )
				return 0;

			return double.Parse( value.ToString( "G15", CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
		}

		public static ComplexNumber operator +( ComplexNumber a, ComplexNumber b )
		{
			return new ComplexNumber( a.Real + b.Real, a.Imaginary + b.Imaginary, a.Suffix );
		}

		public static ComplexNumber operator -( ComplexNumber a, ComplexNumber b )
		{
			return new ComplexNumber( a.Real - b.Real, a.Imaginary - b.Imaginary, a.Suffix );
		}

		public static ComplexNumber operator *( ComplexNumber a, ComplexNumber b )
		{
			return new ComplexNumber( a.Real * b.Real - a.Imaginary * b.Imaginary, a.Real * b.Imaginary + a.Imaginary * b.Real, a.Suffix );
		}

		public static ComplexNumber operator /( ComplexNumber a, ComplexNumber b )
		{
			double denominator = b.Real * b.Real + b.Imaginary * b.Imaginary;
			return new ComplexNumber( ( a.Real * b.Real + a.Imaginary * b.Imaginary ) / denominator,
				( a.Imaginary * b.Real - a.Real * b.Imaginary ) / denominator, a.Suffix );
		}

		public ComplexNumber Exp()
		{
			double factor = Math.Exp( this.Real );
			return new ComplexNumber( factor * Math.Cos( this.Imaginary ), factor * Math.Sin( this.Imaginary ), this.Suffix );
		}

		public ComplexNumber Ln()
		{
			return new ComplexNumber( Math.Log( this.Modulus ), this.Argument, this.Suffix );
		}

		public ComplexNumber Pow( double power )
		{
			double modulus = Math.Pow( this.Modulus, power );
			double argument = this.Argument * power;
			return new ComplexNumber( modulus * Math.Cos( argument ), modulus * Math.Sin( argument ), this.Suffix );
		}

		#endregion // Methods
	}
}
