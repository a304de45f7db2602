using System;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A value of the calculation engine: a number, text, a boolean, a date, an error, an array, a group of
	/// arrays, or a reference to cells, whose value is read through the reference.
	/// </summary>
	/// <remarks>
	/// Conversions follow Excel's rules: an empty value is 0, false or empty text; dates are serial numbers
	/// (ECMA-376 Part 1, with the 1900 leap-year day that never was); text converts to a number when
	/// it parses as one; a boolean is 1 or 0.
	/// </remarks>
	public class ExcelCalcValue : IComparable
	{
		#region Member Variables

		// A shared value that holds nothing; it is never changed.
		internal static readonly ExcelCalcValue Empty = new ExcelCalcValue();

		// Serial dates: 31-Dec-9999 and 1-Jan-100 bound the OLE dates .NET converts.
		private const double MaxOaDate = 2958466;
		private const double MinOaDate = -657435;

		// The 1904 date system counts from 1-Jan-1904, 1462 days after the 1900 system's day 0.
		private const double OffsetFor1904DateSystem = 1462;

		private object value;
		private bool isDynamicReference;

		// The context of the reference the value was read through (the formula and number stack that
		// asked for it); set by the references.
		internal CalculationContext CalculationContext;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a value that holds nothing.
		/// </summary>
		public ExcelCalcValue()
			: this( null )
		{
		}

		/// <summary>
		/// Creates a value. An exception becomes the error it stands for.
		/// </summary>
		public ExcelCalcValue( object value )
		{
			// An exception becomes the error it stands for; a two-dimensional array of values (an array
			// result) is held as an array.
			Exception exception = value as Exception;
			ExcelCalcValue[ , ] values = value as ExcelCalcValue[ , ];
			if ( exception != null )
				this.value = ExcelCalcValue.GetErrorValue( exception );
			else if ( values != null )
				this.value = new ArrayProxy( values );
			else
				this.value = value;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets the value as it is held: a reference is not read.
		/// </summary>
		public object Value
		{
			get { return this.value; }
		}

		/// <summary>
		/// Gets whether the value is a reference (or its value is read through one).
		/// </summary>
		public bool IsReference
		{
			get { return this.value is IExcelCalcReference; }
		}

		internal bool IsDynamicReference
		{
			get { return this.isDynamicReference; }
			set { this.isDynamicReference = value; }
		}

		/// <summary>
		/// Gets whether the value is an error.
		/// </summary>
		public bool IsError
		{
			get { return ExcelCalcValue.IsErrorHelper( this.GetResolvedValue( false ) ); }
		}

		/// <summary>
		/// Gets whether the value is empty.
		/// </summary>
		public bool IsNull
		{
			get { return ExcelCalcValue.IsNullHelper( this.GetResolvedValue( false ) ); }
		}

		/// <summary>
		/// Gets whether the value is text.
		/// </summary>
		public bool IsString
		{
			get { return ExcelCalcValue.IsStringHelper( this.GetResolvedValue( false ) ); }
		}

		/// <summary>
		/// Gets whether the value is a boolean.
		/// </summary>
		public bool IsBoolean
		{
			get { return ExcelCalcValue.IsBooleanHelper( this.GetResolvedValue( false ) ); }
		}

		/// <summary>
		/// Gets whether the value is a date.
		/// </summary>
		public bool IsDateTime
		{
			get { return this.GetResolvedValue( false ) is DateTime; }
		}

		/// <summary>
		/// Gets whether the value is an array: an array constant, the result of an array operation, or the
		/// cells of a region read through its reference.
		/// </summary>
		public bool IsArray
		{
			get { return this.GetResolvedValue( false ) is ArrayProxy; }
		}

		/// <summary>
		/// Gets whether the value is a group of arrays (the areas of a union or of a reference to several sheets).
		/// </summary>
		public bool IsArrayGroup
		{
			get { return this.GetResolvedValue( false ) is ArrayProxy[]; }
		}

		// Whether the value held is itself an array, not read through a reference.
		internal bool IsArrayRaw
		{
			get { return this.value is ArrayProxy; }
		}

		// The culture and workbook of the calculation the value takes part in.
		internal CultureInfo Culture
		{
			get
			{
				ExcelCalcNumberStack numberStack = this.CalculationContext.NumberStack;
				if ( numberStack != null && numberStack.Culture != null )
					return numberStack.Culture;

				return CultureInfo.CurrentCulture;
			}
		}

		internal Workbook Workbook
		{
			get
			{
				ExcelCalcNumberStack numberStack = this.CalculationContext.NumberStack;
				if ( numberStack != null )
					return numberStack.Workbook;

				return null;
			}
		}

		#endregion // Properties

		#region Methods

		#region GetErrorValue

		// An exception as the error it stands for: a calc error keeps its value; a division by zero is #DIV/0!,
		// other arithmetic failures #NUM!, anything else (a failed cast too) #VALUE!.
		private static ExcelCalcErrorValue GetErrorValue( Exception e )
		{
			UltraCalcErrorException calcErrorException = e as UltraCalcErrorException;
			if ( calcErrorException != null && calcErrorException.Value != null )
				return calcErrorException.Value;

			if ( e is DivideByZeroException )
				return new ExcelCalcErrorValue( ExcelCalcErrorCode.Div, e.Message, e );

			if ( e is ArithmeticException )
				return new ExcelCalcErrorValue( ExcelCalcErrorCode.Num, e.Message, e );

			return new ExcelCalcErrorValue( ExcelCalcErrorCode.Value, e.Message, e );
		}

		#endregion // GetErrorValue

		#region GetResolvedValue

		/// <summary>
		/// Gets the value, read through references.
		/// </summary>
		public object GetResolvedValue()
		{
			return this.GetResolvedValue( true, false );
		}

		internal object GetResolvedValue( bool willUseValueInCalculations )
		{
			return this.GetResolvedValue( willUseValueInCalculations, false );
		}

		internal object GetResolvedValue( bool willUseValueInCalculations, bool raiseExceptionOnError )
		{
			ExcelCalcValue current = this;

			// References to references are followed until a value is reached.
			while ( current.value is IExcelCalcReference )
			{
				IExcelCalcReference reference = (IExcelCalcReference)current.value;
				// The reference is read in the context of the calculation that holds this value (its formula
				// owner, whether the value is used), so that it can register as a dynamic reference.
				RefBase refBase = reference as RefBase;
				if ( refBase != null && this.CalculationContext.NumberStack != null )
				{
					CalculationContext context = this.CalculationContext;
					context.WillUseValueInCalculations = willUseValueInCalculations;
					refBase.CalculationContext = context;
				}

				ExcelCalcValue underlyingValue = reference.Value;
				if ( underlyingValue == null )
					return null;

				current = underlyingValue;
			}

			object result = current.value;

			if ( raiseExceptionOnError )
			{
				ExcelCalcErrorValue errorValue = result as ExcelCalcErrorValue;
				if ( errorValue != null )
					errorValue.RaiseException();
			}

			return result;
		}

		#endregion // GetResolvedValue

		#region Type tests

		internal static bool IsErrorHelper( object resolvedValue )
		{
			return resolvedValue is ExcelCalcErrorValue;
		}

		internal static bool IsNullHelper( object resolvedValue )
		{
			return resolvedValue == null || resolvedValue is DBNull;
		}

		internal static bool IsStringHelper( object resolvedValue )
		{
			if ( resolvedValue is string )
				return true;

			IConvertible convertible = resolvedValue as IConvertible;
			return convertible != null && convertible.GetTypeCode() == TypeCode.String;
		}

		internal static bool IsBooleanHelper( object resolvedValue )
		{
			return resolvedValue is bool;
		}

		#endregion // Type tests

		#region ToReference

		/// <summary>
		/// Gets the reference the value holds; a value that is no reference gives the #REF! reference.
		/// </summary>
		internal IExcelCalcReference ToReference()
		{
			IExcelCalcReference reference = this.value as IExcelCalcReference;
			if ( reference != null )
				return reference;

			ExcelCalcErrorValue errorValue = this.value as ExcelCalcErrorValue;
			if ( errorValue != null )
				errorValue.RaiseException();

			return ExcelReferenceError.Instance;
		}

		#endregion // ToReference

		#region ToErrorValue

		/// <summary>
		/// Gets the error the value holds or reads through a reference; null when it is no error.
		/// </summary>
		public ExcelCalcErrorValue ToErrorValue()
		{
			return this.GetResolvedValue( false ) as ExcelCalcErrorValue;
		}

		#endregion // ToErrorValue

		#region ToArrayProxy

		internal ArrayProxy ToArrayProxy()
		{
			return this.ToArrayProxy( true );
		}

		/// <summary>
		/// Gets the value as an array: an array is itself, the first area of a group, and any other value a
		/// 1x1 array holding it.
		/// </summary>
		internal ArrayProxy ToArrayProxy( bool willUseValueInCalculations )
		{
			object resolvedValue = this.GetResolvedValue( willUseValueInCalculations );

			ArrayProxy array = resolvedValue as ArrayProxy;
			if ( array != null )
				return array;

			ArrayProxy[] group = resolvedValue as ArrayProxy[];
			if ( group != null && group.Length > 0 )
				return group[ 0 ];

			ExcelCalcValue[ , ] values = new ExcelCalcValue[ 1, 1 ];
			values[ 0, 0 ] = this.IsReference ? new ExcelCalcValue( resolvedValue ) : this;
			return new ArrayProxy( values );
		}

		internal ArrayProxy[] ToArrayProxyGroup()
		{
			return this.ToArrayProxyGroup( true );
		}

		/// <summary>
		/// Gets the value as a group of arrays: a group is itself, any other value a group of one array.
		/// </summary>
		internal ArrayProxy[] ToArrayProxyGroup( bool willUseValueInCalculations )
		{
			ArrayProxy[] group = this.GetResolvedValue( willUseValueInCalculations ) as ArrayProxy[];
			if ( group != null )
				return group;

			return new ArrayProxy[] { this.ToArrayProxy( willUseValueInCalculations ) };
		}

		#endregion // ToArrayProxy

		#region ToDouble

		/// <summary>
		/// Gets the value as a number; throws when it has none.
		/// </summary>
		public double ToDouble()
		{
			double result;
			Exception exception;
			if ( this.ToDoubleHelper( this.GetResolvedValue( true, true ), out result, this.Culture, out exception ) )
				return result;

			throw exception ?? new InvalidCastException();
		}

		/// <summary>
		/// Gets the value as a number; false when it has none.
		/// </summary>
		public bool ToDouble( out double result )
		{
			Exception exception;
			return this.ToDoubleHelper( this.GetResolvedValue(), out result, this.Culture, out exception );
		}

		internal bool ToDoubleHelper( object resolvedValue, out double result, IFormatProvider provider, out Exception exception )
		{
			exception = null;

			if ( resolvedValue is double )
			{
				result = (double)resolvedValue;
				return true;
			}

			if ( ExcelCalcValue.IsNullHelper( resolvedValue ) )
			{
				result = 0;
				return true;
			}

			string text = resolvedValue as string;
			if ( text != null )
			{
				if ( double.TryParse( text, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result ) )
					return true;

				// Text that is a date or time gives its serial number, as Excel's value conversion does.
				DateTime parsedDate;
				if ( DateTime.TryParse( text, provider, DateTimeStyles.NoCurrentDateDefault, out parsedDate ) )
				{
					double? serial = ExcelCalcValue.DateTimeToExcelDate( this.Workbook, parsedDate );
					if ( serial.HasValue )
					{
						result = serial.Value;
						return true;
					}
				}

				exception = new FormatException();
				result = 0;
				return false;
			}

			if ( resolvedValue is DateTime )
			{
				double? serial = ExcelCalcValue.DateTimeToExcelDate( this.Workbook, (DateTime)resolvedValue );
				if ( serial.HasValue == false )
				{
					exception = new ArgumentOutOfRangeException();
					result = 0;
					return false;
				}

				result = serial.Value;
				return true;
			}

			if ( resolvedValue is TimeSpan )
			{
				result = ExcelCalcValue.TimeOfDayToExcelDate( (TimeSpan)resolvedValue, true );
				return true;
			}

			if ( resolvedValue is ExcelCalcErrorValue )
			{
				exception = new UltraCalcErrorException( (ExcelCalcErrorValue)resolvedValue );
				result = 0;
				return false;
			}

			IConvertible convertible = resolvedValue as IConvertible;
			if ( convertible != null )
			{
				try
				{
					result = convertible.ToDouble( provider );
					return true;
				}
				catch ( Exception e )
				{
					exception = e;
				}
			}

			result = 0;
			return false;
		}

		#endregion // ToDouble

		#region ToDecimal, ToInt, ToInt32, ToInt64

		/// <summary>
		/// Gets the value as a decimal; throws when it has no number.
		/// </summary>
		public decimal ToDecimal()
		{
			double number = this.ToDouble();
			if ( number > (double)decimal.MaxValue || number < (double)decimal.MinValue || double.IsNaN( number ) )
				throw new OverflowException();

			return (decimal)number;
		}

		/// <summary>
		/// Gets the number of the value with its fraction dropped toward zero.
		/// </summary>
		public int ToInt()
		{
			return this.ToInt32();
		}

		/// <summary>
		/// Gets the number of the value with its fraction dropped toward zero.
		/// </summary>
		public int ToInt32()
		{
			return checked( (int)Math.Truncate( this.ToDouble() ) );
		}

		/// <summary>
		/// Gets the number of the value with its fraction dropped toward zero.
		/// </summary>
		public long ToInt64()
		{
			return checked( (long)Math.Truncate( this.ToDouble() ) );
		}

		#endregion // ToDecimal, ToInt, ToInt32, ToInt64

		#region ToBoolean

		/// <summary>
		/// Gets the value as a boolean: a number is true when not 0, the text TRUE or FALSE in any case is
		/// that value, other text is an error.
		/// </summary>
		public bool ToBoolean()
		{
			object resolvedValue = this.GetResolvedValue( true, true );

			if ( resolvedValue is bool )
				return (bool)resolvedValue;

			if ( ExcelCalcValue.IsNullHelper( resolvedValue ) )
				return false;

			string text = resolvedValue as string;
			if ( text != null )
			{
				bool result;
				if ( bool.TryParse( text, out result ) )
					return result;

				throw new FormatException();
			}

			return this.ToDouble() != 0;
		}

		/// <summary>
		/// Gets whether the value counts as TRUE, without throwing: a logical value is itself, a number is TRUE
		/// when not 0, the text TRUE or FALSE (any case) is that value and other text that reads as a number is
		/// that number; an error, an empty value and other text are FALSE.
		/// </summary>
		internal bool IsTrue( IFormatProvider provider )
		{
			object resolvedValue = this.GetResolvedValue( true, false );

			if ( resolvedValue is bool )
				return (bool)resolvedValue;

			if ( ExcelCalcValue.IsErrorHelper( resolvedValue ) || ExcelCalcValue.IsNullHelper( resolvedValue ) )
				return false;

			string text = resolvedValue as string;
			if ( text != null )
			{
				bool result;
				if ( bool.TryParse( text, out result ) )
					return result;
			}

			double number;
			Exception exception;
			return this.ToDoubleHelper( resolvedValue, out number, provider, out exception ) && number != 0;
		}

		#endregion // ToBoolean

		#region ToDateTime

		/// <summary>
		/// Gets the value as a date; throws when it is none.
		/// </summary>
		public DateTime ToDateTime()
		{
			DateTime dateTime;
			if ( this.ToDateTimeHelper( this.Culture, out dateTime, false, false ) == false )
				throw new InvalidCastException();

			return dateTime;
		}

		internal bool ToDateTimeHelper( IFormatProvider provider, out DateTime dateTime, bool useTryParseForString = true, bool allowZero = false )
		{
			object resolvedValue = this.GetResolvedValue( true, true );

			if ( resolvedValue is DateTime )
			{
				dateTime = (DateTime)resolvedValue;
				return true;
			}

			double serial;
			Exception exception;
			if ( this.ToDoubleHelper( resolvedValue, out serial, provider, out exception ) )
			{
				// allowZero lets a serial number from 0 up to 1 be a time of the day before the first date.
				DateTime? result = ExcelCalcValue.ExcelDateToDateTime( this.Workbook, serial, allowZero && serial >= 0 && serial < 1 );
				if ( result.HasValue )
				{
					dateTime = result.Value;
					return true;
				}

				dateTime = DateTime.MinValue;
				return false;
			}

			string text = resolvedValue as string;
			if ( useTryParseForString && text != null )
				return DateTime.TryParse( text, provider, DateTimeStyles.None, out dateTime );

			dateTime = DateTime.MinValue;
			return false;
		}

		#endregion // ToDateTime

		#region ToString

		/// <summary>
		/// Gets the value as text.
		/// </summary>
		public override string ToString()
		{
			return this.ToStringHelper( this.GetResolvedValue(), this.Culture );
		}

		internal string ToStringHelper( object resolvedValue, IFormatProvider provider )
		{
			// Excel writes booleans in capitals; a date is its serial number.
			if ( resolvedValue is bool )
				return (bool)resolvedValue ? "TRUE" : "FALSE";

			if ( resolvedValue is DateTime )
			{
				double serial;
				Exception exception;
				if ( this.ToDoubleHelper( resolvedValue, out serial, provider, out exception ) )
					return serial.ToString( provider );
			}

			if ( resolvedValue == null || resolvedValue is DBNull )
				return string.Empty;

			IConvertible convertible = resolvedValue as IConvertible;
			if ( convertible != null )
				return convertible.ToString( provider );

			return resolvedValue.ToString();
		}

		#endregion // ToString

		#region Comparisons

		/// <summary>
		/// Gets whether the two values are equal by Excel's rules: text without regard to case; an empty value
		/// equals empty text and FALSE; a boolean never equals a number or text; numbers by their value.
		/// </summary>
		public static bool AreValuesEqual( ExcelCalcValue x, ExcelCalcValue y )
		{
			if ( x == null )
				return y == null;

			if ( y == null )
				return false;

			object resolvedX = x.GetResolvedValue();
			object resolvedY = y.GetResolvedValue();

			if ( ExcelCalcValue.IsStringHelper( resolvedX ) && ExcelCalcValue.IsStringHelper( resolvedY ) )
				return string.Compare( resolvedX.ToString(), resolvedY.ToString(), x.Culture, CompareOptions.IgnoreCase ) == 0;

			if ( ExcelCalcValue.IsNullHelper( resolvedX ) || ExcelCalcValue.IsNullHelper( resolvedY ) )
			{
				object other = ExcelCalcValue.IsNullHelper( resolvedX ) ? resolvedY : resolvedX;
				if ( ExcelCalcValue.IsNullHelper( other ) )
					return true;

				if ( other is string )
					return ( (string)other ).Length == 0;

				if ( other is bool )
					return (bool)other == false;
			}

			if ( ExcelCalcValue.IsBooleanHelper( resolvedX ) != ExcelCalcValue.IsBooleanHelper( resolvedY ) )
				return false;

			if ( ExcelCalcValue.IsStringHelper( resolvedX ) != ExcelCalcValue.IsStringHelper( resolvedY ) )
				return false;

			if ( ExcelCalcValue.IsErrorHelper( resolvedX ) || ExcelCalcValue.IsErrorHelper( resolvedY ) )
			{
				ExcelCalcErrorValue errorX = resolvedX as ExcelCalcErrorValue;
				ExcelCalcErrorValue errorY = resolvedY as ExcelCalcErrorValue;
				return errorX != null && errorY != null && errorX.Code == errorY.Code;
			}

			double numberX, numberY;
			Exception exception;
			if ( x.ToDoubleHelper( resolvedX, out numberX, x.Culture, out exception ) &&
				y.ToDoubleHelper( resolvedY, out numberY, y.Culture, out exception ) )
				return numberX == numberY;

			return string.Equals( x.ToStringHelper( resolvedX, x.Culture ), y.ToStringHelper( resolvedY, y.Culture ) );
		}

		/// <summary>
		/// Gets whether the value equals the other by Excel's rules (see <see cref="AreValuesEqual"/>).
		/// </summary>
		public bool IsSameValue( ExcelCalcValue value )
		{
			return ExcelCalcValue.AreValuesEqual( this, value );
		}

		int IComparable.CompareTo( object value )
		{
			return this.CompareTo( (ExcelCalcValue)value );
		}

		/// <summary>
		/// Compares the value with another in Excel's sort order: numbers, then text (without regard to case),
		/// then booleans (FALSE before TRUE).
		/// </summary>
		public int CompareTo( ExcelCalcValue value )
		{
			if ( object.ReferenceEquals( this, value ) )
				return 0;

			if ( value == null )
				return 1;

			return ExcelCalcValue.CompareToHelper( this, this.GetResolvedValue(), value, value.GetResolvedValue() );
		}

		/// <summary>
		/// Compares two values in Excel's sort order (see the instance <see cref="CompareTo(ExcelCalcValue)"/>);
		/// a null value comes first.
		/// </summary>
		public static int CompareTo( ExcelCalcValue x, ExcelCalcValue y )
		{
			if ( object.ReferenceEquals( x, y ) )
				return 0;

			if ( x == null )
				return -1;

			return x.CompareTo( y );
		}

		internal static int CompareToHelper( ExcelCalcValue x, object resolvedXValue, ExcelCalcValue y, object resolvedYValue )
		{
			CultureInfo culture = x.Culture;

			bool isXBoolean = ExcelCalcValue.IsBooleanHelper( resolvedXValue );
			bool isYBoolean = ExcelCalcValue.IsBooleanHelper( resolvedYValue );
			if ( isXBoolean != isYBoolean )
				return isXBoolean ? 1 : -1;

			if ( isXBoolean )
				return ( (bool)resolvedXValue ).CompareTo( (bool)resolvedYValue );

			bool isXText = ExcelCalcValue.IsStringHelper( resolvedXValue );
			bool isYText = ExcelCalcValue.IsStringHelper( resolvedYValue );
			if ( isXText != isYText )
				return isXText ? 1 : -1;

			if ( isXText )
				return string.Compare( x.ToStringHelper( resolvedXValue, culture ), y.ToStringHelper( resolvedYValue, culture ), culture, CompareOptions.IgnoreCase );

			double numberX, numberY;
			Exception exception;
			if ( x.ToDoubleHelper( resolvedXValue, out numberX, culture, out exception ) &&
				y.ToDoubleHelper( resolvedYValue, out numberY, culture, out exception ) )
				return numberX.CompareTo( numberY );

			return string.Compare( x.ToStringHelper( resolvedXValue, culture ), y.ToStringHelper( resolvedYValue, culture ), culture, CompareOptions.IgnoreCase );
		}

		#endregion // Comparisons

		#region Dates

		/// <summary>
		/// Gets the serial number of the date in the workbook's date system; null for a date before the first
		/// serial date. The 1900 system counts 29-Feb-1900 as a day, so dates from 1-Mar-1900 are one more
		/// than their OLE date.
		/// </summary>
		internal static double? DateTimeToExcelDate( Workbook workbook, DateTime dateValue )
		{
			if ( dateValue.Ticks == 0 )
				return null;

			double serial;
			try
			{
				serial = dateValue.ToOADate();
			}
			catch ( OverflowException )
			{
				return null;
			}

			if ( ExcelCalcValue.Is1904DateSystem( workbook ) )
			{
				serial -= OffsetFor1904DateSystem;
				return serial < 0 ? null : serial;
			}

			if ( dateValue < new DateTime( 1900, 3, 1 ) )
				serial -= 1;

			if ( serial <= 0 )
				return null;

			return serial;
		}

		/// <summary>
		/// Gets the date of the serial number in the workbook's date system; null when it is out of range.
		/// </summary>
		internal static DateTime? ExcelDateToDateTime( Workbook workbook, double excelDate, bool allowDateBeforeMinimum = false )
		{
			bool is1904 = ExcelCalcValue.Is1904DateSystem( workbook );
			if ( is1904 )
				excelDate += OffsetFor1904DateSystem;

			if ( excelDate >= MaxOaDate || excelDate <= MinOaDate )
				return null;

			DateTime result;
			try
			{
				result = DateTime.FromOADate( excelDate );
			}
			catch ( ArgumentException )
			{
				return null;
			}

			if ( is1904 == false && excelDate >= 0 && result < new DateTime( 1900, 3, 1 ) )
				result = result.AddDays( 1 );

			DateTime first = is1904 ? new DateTime( 1904, 1, 1 ) : new DateTime( 1900, 1, 1 );
			if ( allowDateBeforeMinimum == false && result < first )
				return null;

			return result;
		}

		/// <summary>
		/// Gets the time as a fraction of a day; without useDayInfo whole days are dropped.
		/// </summary>
		internal static double TimeOfDayToExcelDate( TimeSpan timeValue, bool useDayInfo = false )
		{
			double result = timeValue.TotalDays;
			if ( useDayInfo == false && result >= 1 )
				result %= 1;

			return result;
		}

		private static bool Is1904DateSystem( Workbook workbook )
		{
			return workbook != null && workbook.DateSystem == DateSystem.From1904;
		}

		#endregion // Dates

		#endregion // Methods
	}
}
