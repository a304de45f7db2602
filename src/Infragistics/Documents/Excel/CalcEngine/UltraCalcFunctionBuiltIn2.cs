using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Char(expression)
	/// Returns the specified Unicode character.
	/// </summary>
	internal class UltraCalcFunctionChar : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function.
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		/// <returns></returns>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue value = numberStack.Pop();

			// if the value to the number is an error, return it
			// The error value was in the table
			if ( value.IsError )
				return new ExcelCalcValue( value.ToErrorValue() );

			// The number is used directly as a UTF-16 code unit; below 0 or above 65535 gives
			// #VALUE!.
			double ascii = Math.Truncate( value.ToDouble() );

			if ( ascii < 0 || ascii > 65535 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			return new ExcelCalcValue( Convert.ToChar( (int)ascii ) );
		}

		public override string Name
		{
			get
			{
				return "char";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// CODE(expression)
	/// Returns an integer representing the Unicode code point of the character 
	/// in a text string.
	/// </summary>
	internal class UltraCalcFunctionCode : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function.
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		/// <returns></returns>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue value = numberStack.Pop();

			if ( value.IsError )
				return new ExcelCalcValue( value.ToErrorValue() );

			string sValue = value.ToString();
			// An empty or null string gives 0 instead of failing on the index.
			if ( null == sValue || 0 == sValue.Length )
				return new ExcelCalcValue( 0 );

			// ASCII
			return new ExcelCalcValue( (int)sValue[0] );
		}

		public override string Name
		{
			get
			{
				return "code";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// FIXED(number,places,commas)
	/// Returns a number rounded to a specified number of decimal places. 
	/// You can specify that the total number of digits in the to-be-rounded 
	/// number must be between 1 and 255.
	/// </summary>
	internal class UltraCalcFunctionFixed : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function.
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		/// <returns></returns>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			double dValue = 0;
			int iPlaces = 2;
			bool bSuppressCommas = false;

			StringBuilder sb = new StringBuilder( 100 );

			// Optional arguments are popped from last to first: commas, then places, then the
			// number.
			if ( 2 < argumentCount )
			{
				ExcelCalcValue value = numberStack.Pop();
				// if the value to the number is an error, return it
				// The error value was in the table
				if ( value.IsError )
					return new ExcelCalcValue( value.ToErrorValue() );

				bSuppressCommas = value.ToBoolean();
			}

			if ( 1 < argumentCount )
			{
				ExcelCalcValue value = numberStack.Pop();
				// if the value to the number is an error, return it
				// The error value was in the table
				if ( value.IsError )
					return new ExcelCalcValue( value.ToErrorValue() );

				iPlaces = value.ToInt();
			}

			ExcelCalcValue valueNumber = numberStack.Pop();
			// if the value to the number is an error, return it
			// The error value was in the table
			if ( valueNumber.IsError )
				return new ExcelCalcValue( valueNumber.ToErrorValue() );

			dValue = valueNumber.ToDouble();

			// We need to get the max number of characters in the number
			// Decimal is the largest number.
			Decimal maxDecimal = Decimal.MaxValue;
			// The format needs one digit placeholder for each character in the largest decimal's
			// text, so that no integer part is cut off.
			int cMaxNumberofChars = MathUtilities.DecimalToStringNonScientific( maxDecimal, numberStack.Culture ).Length;

			for ( int i = 0; i < cMaxNumberofChars; i++ )
			{
				// Every placeholder is an optional '#' except the last, which is '0', so a value
				// below 1 still shows a leading zero.
				if ( i == cMaxNumberofChars - 1 )
					sb.Append( "0" );
				else
					sb.Append( "#" );
			}

			// Set the comma's in the number format if needed.
			if ( false == bSuppressCommas )
			{
				// iterate the number format and insert the comma
				// based on the number group information
				// Know that -4 will be the format for the number
				for ( int i = sb.Length - 4; i > 0; i = i - 3 )
				{
					sb.Insert( i, numberStack.Culture.NumberFormat.NumberGroupSeparator );
				}
			}

			// Positive places add a separator and that many '0' placeholders, so the .NET format
			// rounds to them. For zero or negative places the value is rounded by Round first. For
			// example, -2 turns 1234 into 1200.
			if( 0 < iPlaces)
			{
				sb.Append( numberStack.Culture.NumberFormat.NumberDecimalSeparator );

				// Set the decimal format if needed
				for ( int i = 0; i < iPlaces; i++ )
				{
					sb.Append( "0" );
				}
			}
			else
				dValue = UltraCalcFunctionRound.Round(dValue,iPlaces);


			string str = dValue.ToString( sb.ToString(), numberStack.Culture );

			// This falls back to "0" if formatting produced nothing.
			if ( null == str || 0 == str.Length )
				str = "0";

			return new ExcelCalcValue( str );
		}

		public override string Name
		{
			get
			{
				return "fixed";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Called to determine if intermediate result arrays may be used.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference">Wheter the intermediate 
		/// result array was created by getting all cells in region reference.</param>
		/// <returns></returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}
}
