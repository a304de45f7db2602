namespace Infragistics.Win.CalcEngine
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Text;

    using Infragistics.Documents.Core;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.CalcEngine;


    /// <summary>
    ///  Represents the value of an <see cref="UltraCalcManager"/> <see cref="IUltraCalcReference"/>
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>UltraCalcValue</b> class represents the value of an <see cref="UltraCalcManager"/> <see cref="IUltraCalcReference"/> and can be a string, number, boolean, DateTime, or a reference.</p>
    /// </remarks>
	public class UltraCalcValue : IComparable, IConvertible
	{
        /// <summary>
        /// Shared instance whose value is null. The class has no setter, but Initialize is internal
        /// and could replace its contents, so callers must not pass this instance to it.
        /// </summary>
        internal static readonly UltraCalcValue Empty = new UltraCalcValue();


        #region Private Var

        private object value = null;

        #endregion Private Var	
    
        #region ToReference

        /// <summary>
        /// The flag and the out error are not used here. The error is always null, so a caller that
        /// gets a null reference from this overload cannot tell why from errorValue.
        /// </summary>
        private IUltraCalcReference ToReference(bool willUseValueInCalculations, out UltraCalcErrorValue errorValue)
        {
            errorValue = null;
            // An error value raises its exception from the helper instead of coming back as a
            // reference error.
            return this.ToReferenceHelper();
        }

        #endregion ToReference

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraCalcValue with a specified value.
        /// </summary>
        /// <param name="value">The value of an <see cref="UltraCalcValue"/></param>
        /// <remarks>
        ///  <p class="body">This constructor initializes a new instance of a UltraCalcValue. The value's data type can be a string, number, boolean, or DateTime.
        ///  The UltraCalcValue.Value property can be used to get and set the value of an UltraCalcValue.
		/// </p>
        /// </remarks>
		public UltraCalcValue(object value)
		{
            this.Initialize(value);
		}

        /// <summary>
        /// Wraps an exception as an error value before storing it, so every later conversion sees a
        /// spreadsheet-style error instead of the raw exception.
        /// </summary>
        internal void Initialize(object value)
        {
            // if the value is an exception, we need to initialize the 
            // value to be the appropriate error, so if clients request
            // to get an object value, or a boolean, for example, they 
            // will get the appropriate item.
            //
            if (value is Exception)
            {
                this.ExceptionHandler((Exception)value);
                return;
            }

            this.value = value;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalcValue"/> class.
		/// </summary>
		/// <remarks>
		/// <p class="body">Initializes a new instance of <see cref="UltraCalcValue"/> with no value.</p>
		/// </remarks>
		public UltraCalcValue() 
            : this(null)
		{
		}

        ///<summary>
        /// Returns the value converted to an integer.
        /// </summary>
        ///<remarks>
        /// <p class="body">The <b>ToInt</b> method converts the value of an <b>UltraCalcValue</b> to an integer.</p>
        ///</remarks>
		public int ToInt()  
		{
            return this.ToInt(this.Culture);
		}

        ///<summary>
        /// Returns the value converted to an integer using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        ///<remarks>
        /// <p class="body">The <b>ToInt</b> method converts the value of an <b>UltraCalcValue</b> to an integer.</p>
        ///</remarks>
		public int ToInt(IFormatProvider provider)  
		{
            // Goes through decimal, so non-numeric text follows the decimal conversion rules. The
            // explicit cast drops the fraction toward zero, for example 2.9 gives 2 and -2.9 gives
            // -2. A decimal outside the int range throws OverflowException.
            decimal value = this.ToDecimal(provider);
            return (int)value;
		}
		#endregion Constructor

        #region ExceptionHandler
        /// <summary>
        /// Maps an exception type to an error code. The order matters: DivideByZeroException
        /// derives from ArithmeticException, so it must be tested first to get Div instead of Num.
        /// </summary>
        private void ExceptionHandler(Exception e)
        {
            if (e is UltraCalcErrorException)
            {
                // The wrapped error value is used as it is, so its code and message are kept.
                this.value = ((UltraCalcErrorException)e).Value;
                return;
            }
            else if (e is DivideByZeroException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Div, e.Message, e);
                return;
            }
            else if (e is ArithmeticException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Num, e.Message, e);
                return;
            }
            else if (e is InvalidCastException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value, e.Message, e);
                return;
            }
            else if (e is FormatException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value, e.Message, e);
                return;
            }
            else if (e is UltraCalcValueException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value, e.Message, e);
                return;
            }
            else if (e is UltraCalcNumberException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Num, e.Message, e);
                return;
            }

            // Any exception type not listed here becomes a Value error.
            this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value, e.Message, e);
        }

        #endregion ExceptionHandler

        #region ToReference

        /// <summary>
        /// Returns the value as a reference.
        /// </summary>
        /// <returns>Returns the <see cref="IUltraCalcReference"/> if the data is a reference. If the data is <b>not</b> a reference, the return value will be a <see cref="Infragistics.Win.CalcEngine.UltraCalcReferenceError"/>.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToReference</b> method converts the value of an <b>UltraCalcValue</b> to a reference.</p>
        /// </remarks>
        public IUltraCalcReference ToReference()
        {
            UltraCalcErrorValue valueAsErrorValue;
            // A null reference falls back to a reference error, so this public method never
            // returns null.
            IUltraCalcReference reference = this.ToReference(true, out valueAsErrorValue);

            if (reference != null)
                return reference;

            return CreateReferenceError();
        }

        internal IUltraCalcReference ToReference(bool willUseValueInCalculations)
        {
            UltraCalcErrorValue ignored;
            return this.ToReference(willUseValueInCalculations, out ignored);
        }
        #endregion //ToReference

        #region ToReferenceHelper
        private IUltraCalcReference ToReferenceHelper()
        {
            // A UCReference wrapper is unwrapped before the interface test.
            if (value is UCReference)
            {
                return ((UCReference)value).Reference;
            }

            if (value is IUltraCalcReference)
            {
                return (IUltraCalcReference)value;
            }

            // A stored error value makes RaiseException throw, so the reference-error return below
            // is never reached for errors.
            if (value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)value).RaiseException();
            }

            return CreateReferenceError();
        }

        private static IUltraCalcReference CreateReferenceError()
        {
			return new UltraCalcReferenceError(SR.GetString("Value_UCErrorCode_Reference"), SR.GetString("Error_InvalidReference"));
        }
        #endregion // ToReferenceHelper

        #region ToErrorValue
        /// <summary>
        /// Returns the value as an error.
        /// </summary>
        /// <returns>Returns the <see cref="UltraCalcErrorValue"/> if the data is an error. If the data is <b>not</b> an error, the return value will be <b>null</b>.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToErrorValue</b> method converts the value of an <b>UltraCalcValue</b> to an error. This method is used to determine if the <b>UltraCalcValue</b> returned by an Evaulate operation is
        /// an error.</p>
        /// </remarks>
        public UltraCalcErrorValue ToErrorValue()
        {
            // Resolves through any reference chain, so an error held by a referenced cell is also
            // returned.
            object value = GetResolvedValue();
			
			UltraCalcErrorValue errorValue = value as UltraCalcErrorValue;

            return errorValue;
        }
        #endregion ToErrorValue

        #region ToString
		/// <summary>
		/// Converts the value to a string.
		/// </summary>
		/// <returns>Returns a string representation of the value of an <b>UltraCalcValue</b>.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToString</b> method converts the value of an <b>UltraCalcValue</b> to a <b>String</b>.</p>
		/// </remarks>
		public override string ToString()  
		{
            return this.ToString(this.Culture);
		}
		#endregion ToString

        #region IsReference
        /// <summary>
        /// Indicates if the value is a reference.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is a reference.</p>
        /// </remarks>
		public bool IsReference
		{
			get
			{
				// Only a stored reference counts. A resolved value that merely came from a
				// reference is not tested here.
				if (!(this.value is IUltraCalcReference))
					return false;

                // If the reference is broken/invalid, then we need to return false.
                // 
                UltraCalcErrorValue errorValue;
                IUltraCalcReference reference = this.ToReference(false, out errorValue);
                if (null == reference)
                    return false;

                return true;
			}
		}
        #endregion IsReference

        #region IsError
        /// <summary>
        /// Indicates if the value is an error value.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is an error value.</p>
        /// </remarks>
		public bool IsError
        {
			get
			{
                // Passes false for willUseValueInCalculations, so this is only a test and the
                // value is not used in a calculation.
                object value = this.GetResolvedValue(false);

                return UltraCalcValue.IsErrorHelper(value);
			}
		}

        internal static bool IsErrorHelper( object resolvedValue )
        {
            return (resolvedValue is UltraCalcErrorValue);
        }

        #endregion IsError

        #region IsNull

        /// <summary>
        /// Indicates if the value is null.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is <b>null</b>.</p>
        /// </remarks>
        public bool IsNull
        {
            get
            {
                object value = this.GetResolvedValue(false);
                return UltraCalcValue.IsNullHelper(value);
            }
        }

        /// <summary>
        /// Null and DBNull are always null. An empty string counts as null only when Excel value
        /// compatibility is off.
        /// </summary>
        internal static bool IsNullHelper(object resolvedValue)
        {
            if (Utilities.IsNullResolved(resolvedValue))
                return true;

            // With Excel value compatibility on, an empty string stays a string and is not treated
            // as null.
            if (UltraCalcValue.UseExcelValueCompatibility)
            {
                return false;
            }

            if (resolvedValue is string)
            {
                return ((string)resolvedValue).Length == 0;
            }

            return false;
        }
        #endregion IsNull

        #region IsDBNull

        /// <summary>
        /// Indicates if the value is null.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is <b>DBNull</b>.</p>
        /// </remarks>
        public bool IsDBNull
        {
            get
            {
                object value = this.GetResolvedValue(false);
                return value == DBNull.Value;
            }
        }
        #endregion IsNull

        #region IsString
		/// <summary>
		/// Indicates if the value is a string.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is a string.</p>
		/// </remarks>
		public bool IsString
		{
			get
			{
                object value = this.GetResolvedValue(false);
                return IsStringHelper(value);
			}
		}

        internal static bool IsStringHelper(object resolvedValue)
        {
            if (resolvedValue is string)
                return true;

            // Covers IConvertible types other than string that report TypeCode.String.
            if (resolvedValue is IConvertible)
                return TypeCode.String == ((IConvertible)resolvedValue).GetTypeCode();

            return false;
        }
        #endregion IsString

        #region IsBoolean
		/// <summary>
		/// Indicates if the value is of type boolean.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is a boolean.</p>
		/// </remarks>
		public bool IsBoolean
		{
			get
			{
                object value = this.GetResolvedValue(false);
                return IsBooleanHelper(value);
			}
		}

        internal static bool IsBooleanHelper( object resolvedValue )
        {
            if (resolvedValue is IConvertible)
                return TypeCode.Boolean == ((IConvertible)resolvedValue).GetTypeCode();

            return false;
        }
        #endregion IsBoolean

        #region IsDateTime
		/// <summary>
		/// Indicates if the value is a DateTime value.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates if the value of an <b>UltraCalcValue</b> is is a DateTime value.</p>
		/// </remarks>
		public bool IsDateTime
		{
			get
			{
                object value = this.GetResolvedValue(false);

                if (value is IConvertible)
					return TypeCode.DateTime == ((IConvertible)value).GetTypeCode();

				return false;
			}
		}
        #endregion IsDateTime

        #region Value

        /// <summary>
        /// Returns the value.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>Value</b> property returns the value of an <b>UltraCalcValue</b>.</p>
        /// </remarks>
        public object Value 
        {
            get
            {
                return this.value;
            }
        }
        #endregion Value

        #region AreValuesEqual

        /// <summary>
        /// Compares two <see cref="UltraCalcValue"/> items to determine if they are equal.
        /// </summary>
		public static bool AreValuesEqual(UltraCalcValue x, UltraCalcValue y)
		{
			if (null == x)
				return null == y;

			if (null == y)
				return false;

            // Both sides are resolved once up front. The IsString and IsBoolean calls further down
            // resolve again.
            object resolvedXValue = x.GetResolvedValue();
            object resolvedYValue = y.GetResolvedValue();

            if (UltraCalcValue.UseExcelValueCompatibility)
            {
                // Text equality ignores case in Excel mode, so "abc" matches "ABC". A mismatch
                // still falls through to the later checks.
                if (x.IsString && y.IsString)
                {
                    string stringX = resolvedXValue.ToString();
                    string stringY = resolvedYValue.ToString();
                    if (0 == StringUtilities.StringCompare(
                        stringX, stringY, x.Culture, CompareOptions.IgnoreCase))
                        return true;
                }
            }

            if (resolvedXValue is IComparable && resolvedYValue is IComparable)
            {
                // Types must match exactly, so an int and a double holding the same number are
                // compared numerically further down instead.
                if (resolvedXValue.GetType() == resolvedYValue.GetType())
                {
                    return 0 == ((IComparable)resolvedXValue).CompareTo(resolvedYValue);
                }
            }

			if (UltraCalcValue.UseExcelValueCompatibility)
			{
				// In formula service sheets a null value is the same as 
				// empty string and false.
				//
				if (resolvedXValue == null)
				{
                    // In Excel mode a null on the left matches null, an empty string, or false on
                    // the other side.
                    if (resolvedYValue != null
                        && (
                            (!(resolvedYValue is string) || (string)resolvedYValue != string.Empty)
                            && (!(resolvedYValue is bool) || (bool)resolvedYValue)
                           ))
                    {
                        // there is no match
                    }
                    else
					    return true;
				}
                else if (resolvedYValue == null)
                {
                    if (resolvedXValue is string && (string)resolvedXValue == string.Empty ||
                        resolvedXValue is bool && !((bool)resolvedXValue))
                        return true;
                }

                // After the null cases, a boolean never equals a non-boolean, and a string never
                // equals a non-string, in Excel mode.
                if (x.IsBoolean != y.IsBoolean)
                    return false;

                if (x.IsString != y.IsString)
                    return false;
			}

            double xNumber, yNumber;
            // Numeric equality is tried before comparing strings, so "1.0" and 1 are equal when
            // both parse.
            if (x.ToDouble(out xNumber) && y.ToDouble(out yNumber))
                return xNumber == yNumber;

            // Last resort is an ordinal, culture-free comparison of the string forms.
            return String.Equals(x.ToString(), y.ToString());
        }

        #endregion AreValuesEqual

        #region CompareTo

        int IComparable.CompareTo(object value)
        {
            // The cast throws InvalidCastException if the argument is not an UltraCalcValue.
            return this.CompareTo((UltraCalcValue)value);
        }

        /// <summary>
        /// Compares the object to another object
        /// </summary>
        public int CompareTo(UltraCalcValue value)
        {
            return CompareTo(this, value);
        }

        /// <summary>
        /// Compares one <see cref="UltraCalcValue"/> to another.
        /// </summary>
        public static int CompareTo(UltraCalcValue x, UltraCalcValue y)
        {
            // Reference equality, so the same instance compares equal without being resolved.
            if (x == y)
                return 0;

            // A null value sorts before any value that is not null.
            if (null == x)
                return -1;

            if (null == y)
                return 1;

            return UltraCalcValue.CompareToHelper(
				x, x.GetResolvedValue(), 
                y, y.GetResolvedValue());
        }

        internal static int CompareToHelper(
			UltraCalcValue x, object resolvedXValue, 
			UltraCalcValue y, object resolvedYValue)
        {
            // The culture of x is used for both operands.
            CultureInfo originalCulture = x.Culture;

            if (UltraCalcValue.UseExcelValueCompatibility)
            {
                #region Excel Compatibility

                // Excel sort order is booleans above text, and text above numbers. Each type test
                // returns as soon as exactly one side has that type.
                bool isXBoolean = UltraCalcValue.IsBooleanHelper(resolvedXValue);
                bool isYBoolean = UltraCalcValue.IsBooleanHelper(resolvedYValue);
                if (isXBoolean && !isYBoolean)
                    return 1;
                if (isYBoolean && !isXBoolean)
                    return -1;

                bool isXText = UltraCalcValue.IsStringHelper(resolvedXValue);
                bool isYText = UltraCalcValue.IsStringHelper(resolvedYValue);
                if (isXText && !isYText)
                    return 1;
                if (isYText && !isXText)
                    return -1;

                if (isXText && isYText)
                {
                    string textX = x.ToStringHelper(resolvedXValue, originalCulture);
                    string textY = y.ToStringHelper(resolvedYValue, originalCulture);
                    // Text against text uses a culture-sensitive comparison that is
                    // case-insensitive. This matches the case-insensitive test used by
                    // AreValuesEqual.
                    return StringUtilities.StringCompare(
                        textX, textY, originalCulture, CompareOptions.IgnoreCase);
                }

                #endregion // Excel Compatibility
            }

            // Try converting to double before, since a default Excel worksheet
            // has a necessary balance of number and text, and with comparisons,
            // Excel converts numbers to text with rounding.
            double xNum, yNum;
            Exception exception;
            if (x.ToDoubleHelper(resolvedXValue, out xNum, originalCulture, out exception) &&
                y.ToDoubleHelper(resolvedYValue, out yNum, originalCulture, out exception))
            {
                // Both numbers are rounded to their displayed value before comparing, so values
                // that differ only beyond the displayed precision compare as equal.
                xNum = MathUtilities.RoundToExcelDisplayValue(xNum);
                yNum = MathUtilities.RoundToExcelDisplayValue(yNum);

                return xNum.CompareTo(yNum);
            }

            // Used only when a side cannot convert to double. Types must match for their own
            // CompareTo to be used.
            if (resolvedXValue != null
                && resolvedYValue != null
                && resolvedXValue.GetType() == resolvedYValue.GetType()
                && resolvedXValue is IComparable)
            {
                return ((IComparable)resolvedXValue).CompareTo(resolvedYValue);
            }

            string stringX = x.ToStringHelper(resolvedXValue, originalCulture);
            string stringY = y.ToStringHelper(resolvedYValue, originalCulture);
            return String.Compare(stringX, stringY);
        }

        #endregion CompareTo

        #region IsSameValue

        /// <summary>
        /// Indicates if the value is the same as the specified value.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method compares the specified <see cref="UltraCalcValue"/> with the object instance and returns true if the values are the same.</p>
        /// </remarks>
        public bool IsSameValue(UltraCalcValue value)
        {
            return UltraCalcValue.AreValuesEqual(this, value);
        }
        #endregion // IsSameValue

        #region IsTrue
        internal bool IsTrue(IFormatProvider provider)
        {
            // Does not throw for error values, and an error counts as false.
            object resolvedValue = this.GetResolvedValue(true, false);

            if (resolvedValue is bool)
                return (bool)resolvedValue;

			if (UltraCalcValue.IsErrorHelper(resolvedValue))
                return false;

            if ( UltraCalcValue.IsNullHelper( resolvedValue ) )
                return false;

            if (UltraCalcValue.IsStringHelper(resolvedValue))
            {
                string textValue = ToStringHelper(resolvedValue, provider);

                bool boolValue;
                // Text is true only for "True" or "False", in any case, per Boolean.TryParse.
                // Other text is then tried as a number.
                if (Boolean.TryParse(textValue, out boolValue))
                    return boolValue;
            }

            double asDouble;
            Exception exceptionIgnored;
            if (this.ToDoubleHelper(resolvedValue, out asDouble, provider, out exceptionIgnored))
            {
                // Any non-zero number is true. NaN is also true, because NaN != 0.
                return asDouble != 0;
            }

            return false;
        }
        #endregion // IsTrue

        #region GetResolvedValue
        public object GetResolvedValue()
        {
            return this.GetResolvedValue(true, false);
        }
        #endregion // GetResolvedValue

        #region ToDouble
		/// <summary>
		/// Converts the value to a double.
		/// </summary>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a double.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToDouble</b> method converts the value of an <b>UltraCalcValue</b> to a double.</p>
		/// </remarks>
		public double ToDouble()  
		{
            return this.ToDouble(this.Culture);
		}

		/// <summary>
		/// Converts the value to a double using a specified format provider.
		/// </summary>
		/// <param name="provider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a double.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToDouble</b> method converts the value of an <b>UltraCalcValue</b> to a double.</p>
		/// </remarks>
		public double ToDouble(IFormatProvider provider)  
		{
			double result;
			Exception exception;
			if (this.ToDouble(out result, provider, out exception))
				return result;

			// The helper can fail without setting an exception, for example for a non-convertible
			// object, so InvalidCastException is used then.
			throw exception ?? new InvalidCastException();
        }

        public bool ToDouble(out double result)
        {
            Exception ignored;
            return this.ToDouble(out result, this.Culture, out ignored);
        }

        private bool ToDouble(out double result, IFormatProvider provider, out Exception exception)
        {
            object resolvedValue = this.GetResolvedValue();
            return this.ToDoubleHelper(
                resolvedValue, out result, provider, out exception );
        }

        internal bool ToDoubleHelper(
            object resolvedValue, out double result, IFormatProvider provider, out Exception exception )
        {
            exception = null;

			// A stored double is returned before any culture handling.
			if (resolvedValue is double)
			{
				result = (double)resolvedValue;
				return true;
            }

            // Null, DBNull, and an empty string when compatibility is off, all convert to 0.
            if ( UltraCalcValue.IsNullHelper( resolvedValue ) )
            {
                result = 0;
                return true;
            }

            string stringValue = resolvedValue as string;
            if (null != stringValue)
            {
                // Text is parsed only through MathUtilities, never through IConvertible, so
                // unparsable text fails with a FormatException.
                if (MathUtilities.DoubleTryParse(stringValue, provider, out result))
                    return true;

                exception = new FormatException();
                return false;
            }

            if (UltraCalcValue.UseExcelValueCompatibility
                && resolvedValue is DateTime)
            {
                // In Excel mode a date becomes its serial number. A date with no serial number
                // fails with ArgumentOutOfRangeException.
                double? doubleDate = UltraCalcValue.DateTimeToExcelDate((DateTime)resolvedValue);
                if (!doubleDate.HasValue)
                {
                    exception = new ArgumentOutOfRangeException();
                    result = 0;
                    return false;
                }

                result = doubleDate.Value;
                return true;
            }

            try
            {
                // Outside Excel mode a DateTime never converts to double. This is a plain failure
                // and no exception is set.
                if (!UltraCalcValue.UseExcelValueCompatibility && resolvedValue is DateTime)
                {
                    result = 0;
                    return false;
                }

                if (resolvedValue is IConvertible)
                {
                    // May throw, for example on overflow or for a char. The catch turns that into
                    // a false return and passes the exception back.
                    result = ((IConvertible)resolvedValue).ToDouble(provider);
                    return true;
                }

                result = 0;
                return false;
            }
            catch (Exception e)
            {
                exception = e;
                result = 0;
                return false;
            }
        }
        #endregion ToDouble

        #region ToDateTime
		/// <summary>
		/// Converts the value to a DateTime.
		/// </summary>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a DateTime.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToDateTime</b> method converts the value of an <b>UltraCalcValue</b> to a DateTime.</p>
		/// </remarks>
		public DateTime ToDateTime()  
		{
            return this.ToDateTime(this.Culture);
		}

		/// <summary>
		/// Converts the value to a DateTime using a specified format provider.
		/// </summary>
		/// <param name="provider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a DateTime.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToDateTime</b> method converts the value of an <b>UltraCalcValue</b> to a DateTime.</p>
		/// </remarks>
		public DateTime ToDateTime(IFormatProvider provider)  
        {
            DateTime dateTime;

            // Passes false for useTryParseForString, so text goes through IConvertible.ToDateTime
            // and bad text throws instead of returning false.
            if (!this.ToDateTimeHelper(provider, out dateTime, false))
                throw new InvalidCastException();

            return dateTime;
        }

        internal bool ToDateTimeHelper(IFormatProvider provider, out DateTime dateTime, bool useTryParseForString = true, bool allowZero = false)
        {
            // Raises on error values, so an error propagates as an exception.
            object value = this.GetResolvedValue(true, true);

            if (value is DateTime)
            {
                dateTime = (DateTime)value;
                return true;
            }

            double dateValue;
            Exception e;
            if (UltraCalcValue.UseExcelValueCompatibility &&
                this.ToDouble(out dateValue, provider, out e))
            {
                // allowZero lets a serial value in the range 0 up to 1 map to a time on the
                // minimum day instead of being rejected as before 1900.
                DateTime? dt = UltraCalcValue.ExcelDateToDateTime(
                    dateValue, true, allowZero && dateValue >= 0 && dateValue < 1);

                if (!dt.HasValue)
                {
                    dateTime = DateTime.MinValue;
                    return false;
                }

                dateTime = dt.Value;
                return true;
            }

            // Outside Excel mode a long is treated as DateTime ticks, which matches the ticks
            // returned by ToInt64.
            if (value is long)
            {
                try
                {
                    dateTime = new DateTime((long)value);
                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    dateTime = DateTime.MinValue;
                    return false;
                }
            }

            if (useTryParseForString && value is String)
                return DateTime.TryParse((String)value, provider, DateTimeStyles.None, out dateTime);

            if (value is IConvertible)
            {
                // May throw InvalidCastException or FormatException, for example for a double or
                // unparsable text.
                dateTime = ((IConvertible)value).ToDateTime(provider);
                return true;
            }

            dateTime = DateTime.MinValue;
            return false;
	    }
		#endregion ToDateTime

		#region ToSingle
		/// <summary>
		/// Converts the value to a float.
		/// </summary>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a float.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToSingle</b> method converts the value of an <b>UltraCalcValue</b> to a float.</p>
		/// </remarks>
		public float ToSingle()  
		{
            return this.ToSingle(this.Culture);
		}

		/// <summary>
		/// Converts the value to a float using a specified format provider.
		/// </summary>
		/// <param name="provider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a float.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToSingle</b> method converts the value of an <b>UltraCalcValue</b> to a float.</p>
		/// </remarks>
		public float ToSingle(IFormatProvider provider)  
		{
            // Narrowing to float loses precision. A double too large for float becomes infinity.
            return (float)this.ToDouble(provider);
		}
		#endregion ToSingle

        #region ToBoolean
		/// <summary>
		/// Converts the value to a bool.
		/// </summary>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a bool.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToBoolean</b> method converts the value of an <b>UltraCalcValue</b> to a bool.</p>
		/// </remarks>
		public bool ToBoolean()  
		{
            return this.ToBoolean(this.Culture);
		}

		/// <summary>
		/// Converts the value to a bool using a specified format provider.
		/// </summary>
		/// <param name="provider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Returns the value of an <b>UltraCalcValue</b> as a bool.</returns>
		/// <remarks>
		/// <p class="body">The <b>ToBoolean</b> method converts the value of an <b>UltraCalcValue</b> to a bool.</p>
		/// </remarks>
		public bool ToBoolean(IFormatProvider provider)  
		{
            // A stored error raises its exception here instead of counting as false.
            object resolvedValue = this.GetResolvedValue(true, true);

            if (resolvedValue is bool)
                return (bool)resolvedValue;

            if (UltraCalcValue.IsNullHelper(resolvedValue))
                return false;

            string stringValue = resolvedValue as string;
            if (null != stringValue)
            {
                bool b;
                if (Boolean.TryParse(stringValue, out b))
                    return b;

                // In Excel mode text that is not a boolean is an error. Otherwise it falls through
                // and is tried as a number.
                if (UltraCalcValue.UseExcelValueCompatibility)
                {
                    throw new FormatException();
                }
            }

			return this.ToDouble(provider) != 0;
        }
		#endregion ToBoolean

        #region ToInt32

        /// <summary>
        /// Converts the value to an int.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as an int.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt32</b> method converts the value of an <b>UltraCalcValue</b> to an int.</p>
        /// </remarks>
        public int ToInt32()
        {
            return this.ToInt32(this.Culture);
        }

        /// <summary>
        /// Converts the value to an int using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as an int.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt32</b> method converts the value of an <b>UltraCalcValue</b> to an int.</p>
        /// </remarks>
        public int ToInt32(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (int)value;
        }
        #endregion // ToInt32

        #region ToInt16

        /// <summary>
        /// Converts the value to a short.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a short.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt16</b> method converts the value of an <b>UltraCalcValue</b> to a short.</p>
        /// </remarks>
        public short ToInt16()
        {
            return this.ToInt16(this.Culture);
        }

        /// <summary>
        /// Converts the value to a short using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a short.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt16</b> method converts the value of an <b>UltraCalcValue</b> to a short.</p>
        /// </remarks>
        public short ToInt16(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (short)value;
        }
        #endregion // ToInt16

        #region ToString

        /// <summary>
        /// Converts the value to a string using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns a string representation of the value of an <b>UltraCalcValue</b>.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToString</b> method converts the value of an <b>UltraCalcValue</b> to a <b>String</b>.</p>
        /// </remarks>
        public string ToString(IFormatProvider provider)
        {
            object resolvedValue = this.GetResolvedValue();
            return this.ToStringHelper(resolvedValue, provider);
        }

        internal string ToStringHelper( object resolvedValue, IFormatProvider provider )
        {
            if (UltraCalcValue.UseExcelValueCompatibility)
            {
                if (resolvedValue is bool)
                {
                    bool boolValue = (bool)resolvedValue;
                    // Excel shows booleans in upper case, so true becomes TRUE.
                    return boolValue.ToString(provider).ToUpper();
                }

                double doubleValue;
                Exception exceptionIgnored;
                // In Excel mode a date is shown as its serial number. A date with no serial number
                // falls through to IConvertible formatting.
                if (resolvedValue is DateTime &&
                    this.ToDoubleHelper(resolvedValue, out doubleValue, provider, out exceptionIgnored))
                    return doubleValue.ToString(provider);
            }

            if (resolvedValue is IConvertible)
                return ((IConvertible)resolvedValue).ToString(provider);

            if (resolvedValue is UltraCalcErrorValue)
                return ((UltraCalcErrorValue)resolvedValue).ToString();

			if (resolvedValue is UltraCalcErrorException)
				return ((UltraCalcErrorException)resolvedValue).ToString();

            // Null becomes an empty string. DBNull is IConvertible and was already handled above.
            if (resolvedValue == null)
                return "";

            return resolvedValue.ToString();
        }
        #endregion // ToString

        #region ToByte

        /// <summary>
        /// Converts the value to a byte.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a byte.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToByte</b> method converts the value of an <b>UltraCalcValue</b> to a byte.</p>
        /// </remarks>
        public byte ToByte()
        {
            return this.ToByte(this.Culture);
        }

        /// <summary>
        /// Converts the value to a byte using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a byte.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToByte</b> method converts the value of an <b>UltraCalcValue</b> to a byte.</p>
        /// </remarks>
        public byte ToByte(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (byte)value;
        }
        #endregion // ToByte

        #region ToChar

        /// <summary>
        /// Converts the value to a char.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a char.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToChar</b> method converts the value of an <b>UltraCalcValue</b> to a char.</p>
        /// </remarks>
        public char ToChar()
        {
            return this.ToChar(this.Culture);
        }

        /// <summary>
        /// Converts the value to a char using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a char.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToChar</b> method converts the value of an <b>UltraCalcValue</b> to a char.</p>
        /// </remarks>
        public char ToChar(IFormatProvider provider)
        {
            object value = this.GetResolvedValue(true, true);
            // Numeric types such as double throw InvalidCastException in their ToChar.
            if (value is IConvertible)
                return ((IConvertible)value).ToChar(provider);

            throw new InvalidCastException();
        }
        #endregion // ToChar

        #region ToInt64

        /// <summary>
        /// Converts the value to a long.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a long.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt64</b> method converts the value of an <b>UltraCalcValue</b> to a long.</p>
        /// </remarks>
        public long ToInt64()
        {
            return this.ToInt64(this.Culture);
        }

        /// <summary>
        /// Converts the value to a long using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a long.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToInt64</b> method converts the value of an <b>UltraCalcValue</b> to a long.</p>
        /// </remarks>
        public long ToInt64(IFormatProvider provider)
        {
            // Outside Excel mode a DateTime returns its ticks. In Excel mode it goes through its
            // serial number instead.
            if (!UltraCalcValue.UseExcelValueCompatibility )
            {
                object value = this.GetResolvedValue(true, true);
                if (value is DateTime)
                {
                    DateTime dt = (DateTime)value;
                    return dt.Ticks;
                }
            }

            decimal decimalValue = this.ToDecimal( provider );
            // The fraction is dropped toward zero. A decimal out of range throws
            // OverflowException.
            return (long)decimalValue;
        }
        #endregion // ToInt64

        #region ToUInt64
        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            // The cast throws OverflowException for negative values, except those between -1 and
            // 0, which truncate to 0.
            return (ulong)value;
        }
        #endregion // ToUInt64

        #region ToSByte
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (sbyte)value;
        }
        #endregion // ToSByte

        #region ToUInt16
        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (ushort)value;
        }
        #endregion // ToUInt16

        #region ToUInt32
        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            decimal value = this.ToDecimal(provider);
            return (uint)value;
        }
        #endregion // ToUInt32

        #region ToDecimal

        /// <summary>
        /// Converts the value to a decimal.
        /// </summary>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a decimal.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToDecimal</b> method converts the value of an <b>UltraCalcValue</b> to a decimal.</p>
        /// </remarks>
        public decimal ToDecimal()
        {
            return this.ToDecimal(this.Culture);
        }

        public bool ToDecimal(out decimal result)
        {
            Exception ignored;
            return this.ToDecimalHelper(out result, this.Culture, out ignored);
        }

        /// <summary>
        /// Converts the value to a decimal using a specified format provider.
        /// </summary>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>Returns the value of an <b>UltraCalcValue</b> as a decimal.</returns>
        /// <remarks>
        /// <p class="body">The <b>ToDecimal</b> method converts the value of an <b>UltraCalcValue</b> to a decimal.</p>
        /// </remarks>
        public decimal ToDecimal(IFormatProvider provider)
        {
            decimal result;
            Exception exception;
            if (this.ToDecimalHelper(out result, provider, out exception))
                return result;

            if (null == exception)
                throw new InvalidCastException();

            throw exception;
        }

        private bool ToDecimalHelper(out decimal result, IFormatProvider provider, out Exception exception)
        {
            exception = null;

            // Raises on error values, so an error becomes an exception instead of 0.
            object resolvedValue = this.GetResolvedValue(true, true);

            if ( UltraCalcValue.IsNullHelper( resolvedValue ) )
            {
                result = 0;
                return true;
            }

            if (UltraCalcValue.UseExcelValueCompatibility && resolvedValue is DateTime)
            {
                double? doubleDate = UltraCalcValue.DateTimeToExcelDate((DateTime)resolvedValue);
                if (!doubleDate.HasValue)
                {
                    exception = new ArgumentOutOfRangeException();
                    result = 0;
                    return false;
                }

                result = (decimal)doubleDate.Value;
                return true;
            }

            if (resolvedValue is IConvertible)
            {
                try
                {
                    result = ((IConvertible)resolvedValue).ToDecimal(provider);
                    return true;
                }
                catch (FormatException e)
                {
                    // Excel mode retries unparsable text with the MathUtilities parser before
                    // giving up.
                    if (UltraCalcValue.UseExcelValueCompatibility
                        && resolvedValue is string)
                    {
                        string resolvedText = resolvedValue as string;
                        decimal resultFromDouble;
                        if (null != resolvedText && MathUtilities.DecimalTryParse(resolvedText, provider, out resultFromDouble))
                        {
                            result = resultFromDouble;
                            return true;
                        }
                    }
                    // The original FormatException is kept for the caller to rethrow. Other
                    // exceptions, such as OverflowException, are not caught here and propagate.
                    exception = e;
                    result = 0;
                    return false;
                }
            }

            // A value that is not IConvertible fails with no exception. The public overload then
            // throws InvalidCastException.
            result = 0;
            return false;
        }

        #endregion // ToDecimal

		#region DateTime Conversion

		#region DateTimeToExcelDate

		/// <summary>
		/// Converts a standard .Net DateTime to a number that represents a serial value in an Excel Date Time.
		/// </summary>
		/// <returns>A number that represents a serial value in a Excel Date Time.</returns>
		public static double? DateTimeToExcelDate( System.DateTime dateValue )
		{
			return UltraCalcValue.DateTimeToExcelDate( dateValue, true ); 
		}

		/// <summary>
		/// Converts a standard .Net DateTime to a number that represents a serial value in an Excel Date Time.
		/// </summary>
		/// <returns>A number that represents a serial value in an Excel Date Time.</returns>
		public static double? DateTimeToExcelDate(System.DateTime dateValue, bool shouldCorrect1900Dates)
		{
            return DateTimeToExcelDate(dateValue, shouldCorrect1900Dates, false);
		}

		/// <summary>
		/// adjustFor1904System is not used in this body.
		/// </summary>
		internal static double? DateTimeToExcelDate(System.DateTime dateValue, bool shouldCorrect1900Dates, bool adjustFor1904System)
		{
			// Return null if the time is 0 because DateTime.ToOADate would actually return
			// a number.
			// 
			if (0 == dateValue.Ticks)
				return null;

			double dateResult;
			try
			{
				dateResult = dateValue.ToOADate();
			}
			catch
			{
				return null;
			}

            if (shouldCorrect1900Dates)
			{
				// Excel counts 29 February 1900, which never existed. Dates before 1 March 1900
				// are one day lower in Excel, so 1 January 1900 becomes 1 instead of 2.
				if (dateValue < new DateTime(1900, 3, 1))
				{	
					// To correct a known Microsoft error, subtract one day from .Net's result
					//
					dateResult = dateResult - 1.0;
				}
            }

            // Zero and negative serial values, which are dates before 1900 after the correction,
            // have no Excel serial value.
            if ( 0 == dateResult )
            {
                return null;
            }

            if (dateResult < 0)
                return null;
            else
            {
                return dateResult;
            }
		}

		#endregion // DateTimeToExcelDate

		#region ExcelDateToDateTime

		/// <summary>
		/// This constant is not used in the code shown.
		/// </summary>
		private const double OffsetFor1904DateSystem = 1462;

		// Maximum date is 31-Dec 9999
		private const double MaxOaDate = 2958466;

		// Minimum date is 1-Jan 100
		private const double MinOaDate = -657435;

		/// <summary>
		/// Converts a number that represents a serial value in an Excel Date Time to a standard .Net DateTime.
		/// </summary>
		/// <returns>A DateTime or null if the number is not valid. </returns>
		public static System.DateTime? ExcelDateToDateTime( double excelDate )
		{
			return UltraCalcValue.ExcelDateToDateTime( excelDate, true ); 
		}

		/// <summary>
		/// Converts a number that represents a serial value in an Excel Date Time to a standard .Net DateTime.
		/// </summary>
		/// <returns>A DateTime or null if the number is not valid. </returns>
		public static System.DateTime? ExcelDateToDateTime(double excelDate, bool shouldCorrect1900Dates)
		{
			return ExcelDateToDateTime(excelDate, shouldCorrect1900Dates, false);
		}

		internal static DateTime? ExcelDateToDateTime(double excelDate, bool shouldCorrect1900Dates, bool allowDateBeforeMinimum)
		{
			// Both bounds are exclusive, so the exact limits also return null.
			if (excelDate >= UltraCalcValue.MaxOaDate || excelDate <= UltraCalcValue.MinOaDate)
				return null;

			bool correct1900Dates = shouldCorrect1900Dates;

			DateTime? dateTimeResult = null;
			try
			{
				dateTimeResult = Infragistics.Win.CalcEngine.Utilities.DateTimeFromOADate(excelDate);
			}
			catch
			{
				return null;
			}

			// The shift is applied only for non-negative serial values, matching the subtraction
			// done in DateTimeToExcelDate. For example 1 maps to 1 January 1900.
			if (correct1900Dates
				// dates before 01/01/1900 are off by 1 as well, so check for that too
				&& excelDate >= 0)
			{
				if (dateTimeResult < new DateTime(1900, 3, 1))
				{
					DateTime adjusted = dateTimeResult.Value.AddDays(1.0);
					dateTimeResult = adjusted;
				}
			}

			// With the correction, serial value 0 gives 31 December 1899, which is rejected here
			// unless allowDateBeforeMinimum is true.
			if (!allowDateBeforeMinimum && dateTimeResult < new DateTime(1900, 1, 1))
				return null;

			return dateTimeResult;
		}

		#endregion // ExcelDateToDateTime

		#region ExcelDateToTimeOfDay

		/// <summary>
		/// Converts a Excel Date to a TimeSpan representing just the time of day part of the time.
		/// </summary>
		/// <param name="excelDate">The serial value in an Excel Date Time.</param>
		/// <param name="useDayInfo">True to keep the day part as well.</param>
		/// <returns>A TimeSpan.</returns>
		public static TimeSpan ExcelDateToTimeOfDay( double excelDate, bool useDayInfo = false )
		{
			// Only non-negative values drop their whole days. For example 2.75 becomes 0.75, which
			// is 18 hours. A negative value is kept as a negative TimeSpan.
			if ( !useDayInfo && excelDate >= 0 )
				excelDate %= 1d;
			
			try
			{
				return TimeSpan.FromDays( excelDate );
			}
			catch
			{
				// Values outside the TimeSpan range give zero instead of throwing.
				return TimeSpan.Zero;
			}
		}

		#endregion // ExcelDateToTimeOfDay

		#region TimeOfDayToExcelDate

		/// <summary>
		/// Returns the TimeSpan converted to number of days Time value is equal to zero.
		/// </summary>
		/// <param name="timeValue">The time to convert.</param>
		/// <param name="useDayInfo">True to keep whole days as well.</param>
		/// <returns>A number representing the proportion of the time to a day.</returns>
		public static double TimeOfDayToExcelDate( TimeSpan timeValue, bool useDayInfo = false )
		{
			double result = timeValue.TotalDays;
			// Only values of 1 day or more wrap. For example 1.5 days becomes 0.5, and negative
			// values are kept.
			if ( !useDayInfo && result >= 1 )
				result %= 1;

			return result;
		}

		#endregion // TimeOfDayToExcelDate

		#endregion // DateTime Conversion

        #region GetResolvedValue
        internal object GetResolvedValue(bool willUseValueInCalculations)
        {
            return GetResolvedValue(willUseValueInCalculations, false);
        }

        internal object GetResolvedValue(bool willUseValueInCalculations, bool raiseExceptionOnError)
        {
			return this.GetResolvedValue( this, willUseValueInCalculations, raiseExceptionOnError );
        }

        /// <summary>
        /// Walks a chain of references recursively. A reference that returns null gives null, and a
        /// cycle would not end.
        /// </summary>
        private object GetResolvedValue(UltraCalcValue originalValue, bool willUseValueInCalculations, bool raiseExceptionOnError)
        {
            if (this.value is IUltraCalcReference)
            {
                UltraCalcErrorValue errorValue;
                IUltraCalcReference reference = this.ToReference(willUseValueInCalculations, out errorValue);
                // In practice ToReference either returns a reference or throws for an error, so
                // errorValue is null here.
                if (null == reference)
                    return errorValue;

                UltraCalcValue underlyingValue = reference.Value;
                if (null == underlyingValue)
                    return null;

                return underlyingValue.GetResolvedValue(originalValue, willUseValueInCalculations, raiseExceptionOnError);
            }

            object result = this.value;

            // Only the final resolved value is checked for an error. The reference steps throw on
            // their own.
            if (raiseExceptionOnError)
            {
                UltraCalcErrorValue errorValue = result as UltraCalcErrorValue;
                if (null != errorValue)
                    errorValue.RaiseException();
            }

            return result;
        }
        #endregion // GetResolvedValue

		#region UseExcelValueCompatibility
		private static bool useExcelFormulaCompatibility = false;

		/// <summary>
		/// Indicates if Excel value and function compatibility is enabled or disabled.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static bool UseExcelFormulaCompatibility
		{
			get
			{
				return UltraCalcValue.useExcelFormulaCompatibility;
			}
			// Sets the value and function flags together. Setting either field directly leaves
			// this property out of step.
			set
			{
				UltraCalcValue.useExcelFormulaCompatibility = value;
				UltraCalcValue.UseExcelValueCompatibility = value;
				UltraCalcValue.UseExcelFunctionCompatibility = value;
			}
		}

        /// <summary>
        /// Indicates if Excel value compatibility is enabled or not.
        /// </summary>
		public static bool UseExcelValueCompatibility = false;

		/// <summary>
		/// Indicates if Excel function compatibility is enabled or not.
		/// </summary>
		public static bool UseExcelFunctionCompatibility = false;
        #endregion // UseExcelValueCompatibility

        #region Culture
        internal CultureInfo Culture
        {
            get
            {
                // Excel mode follows the current thread culture. Otherwise parsing and formatting
                // are culture-invariant, so "1.5" always parses.
                if ( UltraCalcValue.UseExcelValueCompatibility )
                    return Utilities.CurrentCulture;

                return CultureInfo.InvariantCulture;
            }
        }
        #endregion // Culture

        #region IConvertible Members

        public TypeCode GetTypeCode()
        {
            // Error values and references that are not convertible report Empty.
            object value = this.GetResolvedValue(false);
            if (null == value || !(value is IConvertible))
                return TypeCode.Empty;

            return ((IConvertible)value).GetTypeCode();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            object value = this.GetResolvedValue(true, true);
            if (value is IConvertible)
                return ((IConvertible)value).ToType(conversionType, provider);

            throw new InvalidCastException();
        }

        #endregion // IConvertible Members
    }
}
