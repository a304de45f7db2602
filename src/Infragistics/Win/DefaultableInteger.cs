using System;


namespace Infragistics.Win
{

    /// <summary>
	/// A structure of boolean and int value's that can be 
	/// enumerated. Usefull for UIElement's that can toggle 
	/// their status.
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter( typeof(Infragistics.Win.Design.DefaultableIntegerTypeConverter) )]
	public struct DefaultableInteger : IComparable, IFormattable, IConvertible 
	{
		/// <summary>
		/// Unset and zero share integerValue 0; only this flag tells them apart.
		/// </summary>
		private bool     hasValueBeenSet;
		private int          integerValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultableInteger"/> using the specified <see cref="System.Int32"/> value.
		/// </summary>
		/// <param name="value">Value to wrap.</param>
		public DefaultableInteger( int value ) 
		{
			hasValueBeenSet = true;
			integerValue = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultableInteger"/> using the specified default <see cref="DefaultableInteger"/> value.
		/// </summary>
		/// <param name="value">Value to wrap.</param>
		public DefaultableInteger( DefaultableInteger value ) 
		{
			this.hasValueBeenSet = value.hasValueBeenSet;
			this.integerValue = value.integerValue;
		}
    
        /// <summary>
        /// Indicates if the structure is uninitialized
        /// </summary>
		// Marked with DesignerSerializationVisibility.Hidden
		// so the designers using this type don't serialize this property
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        public bool IsDefault
        {
            // The property is read-only; the only way to reach the unset state is new
            // DefaultableInteger(), Default, or parsing a null or empty string.
            get { return !this.hasValueBeenSet; }
        }

		/// <summary>
		/// Value of the DefaultableInteger instance or the default system value if not set.
		/// </summary>
		// Marked with DesignerSerializationVisibility.Hidden
		// so the designers using this type don't serialize this property
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public int Value
		{
			get { return this.integerValue; }
		}

		/// <summary>
		/// Compares one <see cref="DefaultableInteger"/> to another.
		/// </summary>
		public int CompareTo( object value )
		{
			// An unset value sorts before any set one; two set values, or two unset ones, compare
			// by integerValue.
			if ( value is Infragistics.Win.DefaultableInteger )
			{
				if ( this.hasValueBeenSet != ((DefaultableInteger)value).hasValueBeenSet )
				{
					if ( this.hasValueBeenSet )
						return 1;
					else
						return -1;
				}
				else 
					return this.integerValue.CompareTo( ((DefaultableInteger)value).integerValue );
			}
			else
			{
				// An unset value is below any non-DefaultableInteger, including null; a set value
				// is above anything that is not an int.
				if ( !this.hasValueBeenSet )
					return -1;

				if ( !( value is int ) )
					return 1;

				return this.integerValue.CompareTo( (int)value );
			}
		}

		/// <summary>
		/// Constructs Integer.
		/// </summary>
		public static DefaultableInteger FromInteger(int value)
		{
			return new DefaultableInteger(value);
		}

		
		/// <summary>
		/// Constructs Integer.
		/// </summary>
		public static DefaultableInteger Parse(string s) 
		{

			// A null or empty string yields the unset value rather than throwing; any other
			// invalid text still makes int.Parse throw.
			if( null == s || s.Length < 1 )
				return new DefaultableInteger();
			return new DefaultableInteger(int.Parse(s));
		}
		
		/// <summary>
		/// Constructs Integer.
		/// </summary>	
		public static DefaultableInteger Parse(string s, IFormatProvider provider) 
		{
			if( null == s || s.Length < 1 )
				return new DefaultableInteger();
			return new DefaultableInteger(int.Parse(s,provider));
		}

		/// <summary>
		/// Constructs Integer.
		/// </summary>	
		public static DefaultableInteger Parse(string s, System.Globalization.NumberStyles style, IFormatProvider provider) 
		{
			if( null == s || s.Length < 1 )
				return new DefaultableInteger();
			return new DefaultableInteger(int.Parse(s,style,provider));
		}

		/// <summary>
		/// Constructs Integer.
		/// </summary>	

		public static DefaultableInteger Parse(string s, System.Globalization.NumberStyles style) 
		{
			if( null == s || s.Length < 1 )
				return new DefaultableInteger();
			return new DefaultableInteger(int.Parse(s,style));
		}

		/// <summary>
		/// Overrides default Equals for semantic reasons, two default Integers are not equal
		/// using this semantic.
		/// </summary>
		public override bool Equals( object obj ) 
		{
			// Unset and set are never equal, even when both hold 0; against a plain int the flag
			// is ignored, so an unset value equals 0.
			if ( obj is Infragistics.Win.DefaultableInteger  )
			{
				if ( ((Infragistics.Win.DefaultableInteger)obj).hasValueBeenSet != this.hasValueBeenSet  )
					return false;

				return this.integerValue == ((DefaultableInteger)obj).integerValue;
			}
			if ( obj is int )
				return (int)this == (int)obj;
			return false;
		}


		/// <summary>
		/// Overrides GetHashCode. Calls GetHashCode on the underlying value.
		/// </summary>
		public override int GetHashCode() 
		{
			// Hashes only the number, so an unset value and a set 0 collide; this is allowed
			// because Equals treats them as unequal.
			return this.integerValue.GetHashCode();
		}

		/// <summary>
		/// Returns a string representation of the wrapped value or String.Empty if the value hasn't been set.
		/// </summary>
		public override string ToString() 
		{
			if ( this.IsDefault )
				return String.Empty;

			return this.integerValue.ToString();
		}

		/// <summary>
		/// Equality overload.
		/// </summary>
		public static bool operator ==( DefaultableInteger x, Infragistics.Win.DefaultableInteger y ) 
		{
			if ( x.hasValueBeenSet == y.hasValueBeenSet )
				return x.integerValue == y.integerValue;
			else 
				return false;
		}
	    
		/// <summary>
		/// Inequality overload.
		/// </summary>
		public static bool operator !=( DefaultableInteger x, Infragistics.Win.DefaultableInteger y ) 
		{
			return !(x == y);
		}

		/// <summary>
		/// Adds two Integers together. If both operands are uninitialized, the result is uninitialized.
		/// </summary>
		public static DefaultableInteger operator +( DefaultableInteger a, Infragistics.Win.DefaultableInteger b ) 
		{
			// An unset value takes part as 0 when only one side is set, so 5 + unset gives a set
			// 5. Overflow wraps under default unchecked arithmetic.
			if ( a.IsDefault && b.IsDefault )
                return new DefaultableInteger();
		    
			return new DefaultableInteger(a.integerValue + b.integerValue);
		}

		/// <summary>
		/// Subtracts two Integers. If both operands are uninitialized, the result is uninitialized.
		/// </summary>
		public static DefaultableInteger operator -( DefaultableInteger a, Infragistics.Win.DefaultableInteger b ) 
		{
			if ( a.IsDefault && b.IsDefault )
				return new DefaultableInteger();
		    
			return new DefaultableInteger(a.integerValue - b.integerValue);
		}

		/// <summary>
		/// Multiplies two Integers using the times operator. If both operands are uninitialized, the result is uninitialized.
		/// </summary>
		public static DefaultableInteger operator *( DefaultableInteger a, Infragistics.Win.DefaultableInteger b ) 
		{
			if ( a.IsDefault && b.IsDefault )
				return new DefaultableInteger();
		    
			return new DefaultableInteger(a.integerValue * b.integerValue);
		}

		/// <summary>
		/// Divides two Integers. If both operands are uninitialized, the result is uninitialized.
		/// </summary>
		public static DefaultableInteger operator /( DefaultableInteger a, Infragistics.Win.DefaultableInteger b ) 
		{
			if ( a.IsDefault && b.IsDefault )
				return new DefaultableInteger();
		    
			// Dividing a set value by an unset one divides by 0 and throws DivideByZeroException.
			return new DefaultableInteger(a.integerValue / b.integerValue);
		}

		/// <summary>
		/// Cast to an <see cref="System.Int32" />, uninitialized value will return the system default.
		/// </summary>
		public static implicit operator  int( DefaultableInteger value ) 
		{
			// Drops the set flag, so an unset value converts to 0.
			return value.integerValue;
		}

		/// <summary>
		/// Cast from int.
		/// </summary>
		public static implicit operator  DefaultableInteger( int value ) 
		{
			return new DefaultableInteger(value);
		}

		/// <summary>
		/// Default value of the structure, typically used to reset the value.
		/// </summary>
		public static DefaultableInteger Default 
		{
			get { return new DefaultableInteger(); }
		}
    
		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		public string ToString( string format )
		{
			return ToString( format, null );
		}
    
		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		public string ToString( IFormatProvider formatProvider )
		{
			return ToString( null, formatProvider );
		}

	    
		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		public string ToString( string format, IFormatProvider formatProvider )
		{
			// An unset value formats as an empty string whatever the format is.
			if ( this.IsDefault )
				return String.Empty;

			return this.integerValue.ToString( format, formatProvider );
		}
	
        #region IConvertible Members

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt64(provider);
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSByte(provider);
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDouble(provider);
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDateTime(provider);
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSingle(provider);
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToBoolean(provider);
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt32(provider);
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt16(provider);
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt16(provider);
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToByte(provider);
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToChar(provider);
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt64(provider);
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Int32;
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDecimal(provider);
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			// Only the DefaultableInteger and string targets keep the unset state; every other
			// conversion sees the number 0.
			if (conversionType == typeof(DefaultableInteger))
			{
				return new DefaultableInteger(this);
			}
			else if (conversionType == typeof(string))
			{
				return this.ToString(provider);
			}
			return ((IConvertible)this.integerValue).ToType(conversionType, provider);
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt32(provider);
		}

		#endregion
	}
	
}
