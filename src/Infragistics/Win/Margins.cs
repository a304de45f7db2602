using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win
{
	/// <summary>
	/// Margin values with per-side defaults. A side that equals its default is neither serialized
	/// nor checked for negativity, so a negative default is always accepted even when negatives are
	/// otherwise disallowed.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Margins.MarginsTypeConverter))]
	public sealed class Margins : Infragistics.Shared.SubObjectBase, System.ICloneable, System.Runtime.Serialization.ISerializable
	{
		private int left;
		private int top;
		private int right;
		private int bottom;
		private int leftDefault;
		private int topDefault;
		private int rightDefault;
		private int bottomDefault;
		private bool allowNegativeMarginValues;
		private bool forceSerialization;

		public Margins()
		{
		}

		/// <summary>
		/// Each given value also becomes that side's default, so a new instance has nothing to
		/// serialize until a side is changed.
		/// </summary>
		public Margins( int left, int top, int right, int bottom, bool allowNegativeMarginValues )
		{
			this.left = this.leftDefault = left;
			this.top = this.topDefault = top;
			this.right = this.rightDefault = right;
			this.bottom = this.bottomDefault = bottom;
			this.allowNegativeMarginValues = allowNegativeMarginValues;
		}

		/// <summary>
		/// Full-state constructor used by Clone, so copies keep both the current values and the
		/// defaults.
		/// </summary>
		private Margins( int left, int top, int right, int bottom,
			int leftDefault, int topDefault, int rightDefault, int bottomDefault,
			bool allowNegativeMarginValues )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;

			this.leftDefault = leftDefault;
			this.topDefault = topDefault;
			this.rightDefault = rightDefault;
			this.bottomDefault = bottomDefault;

			this.allowNegativeMarginValues = allowNegativeMarginValues;
		}

		/// <summary>
		/// Deserialization constructor. Entries are matched by name, so missing or unknown entries
		/// are ignored. A side that was not written (because it equalled its default) takes its
		/// default unless the stream holds a value for it.
		/// </summary>
		private Margins( SerializationInfo info, StreamingContext context )
		{
			// The allowNegativeMarginValues flag is not among the serialized entries, so a
			// deserialized instance always has it false.
			foreach( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Left":
						this.left = (int)Utils.DeserializeProperty( entry, typeof(int), this.left );
						break;

					case "Top":
						this.top = (int)Utils.DeserializeProperty( entry, typeof(int), this.top );
						break;

					case "Right":
						this.right = (int)Utils.DeserializeProperty( entry, typeof(int), this.right );
						break;

					case "Bottom":
						this.bottom = (int)Utils.DeserializeProperty( entry, typeof(int), this.bottom );
						break;

					case "LeftDefault":
						this.leftDefault = (int)Utils.DeserializeProperty( entry, typeof(int), this.leftDefault );
						this.left = this.leftDefault;
						break;

					case "TopDefault":
						this.topDefault = (int)Utils.DeserializeProperty( entry, typeof(int), this.topDefault );
						this.top = this.topDefault;
						break;

					case "RightDefault":
						this.rightDefault = (int)Utils.DeserializeProperty( entry, typeof(int), this.rightDefault );
						this.right = this.rightDefault;
						break;

					case "BottomDefault":
						this.bottomDefault = (int)Utils.DeserializeProperty( entry, typeof(int), this.bottomDefault );
						this.bottom = this.bottomDefault;
						break;
				}
			}
		}

		/// <summary>
		/// Defaults are written first and unconditionally. Each side is written only when it
		/// differs from its default, matching ShouldSerializeX.
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "LeftDefault", this.leftDefault );
			Utils.SerializeProperty( info, "TopDefault", this.topDefault );
			Utils.SerializeProperty( info, "RightDefault", this.rightDefault );
			Utils.SerializeProperty( info, "BottomDefault", this.bottomDefault );

			if (this.ShouldSerializeLeft())
				Utils.SerializeProperty( info, "Left", this.left );

			if (this.ShouldSerializeTop())
				Utils.SerializeProperty( info, "Top", this.top );

			if (this.ShouldSerializeRight())
				Utils.SerializeProperty( info, "Right", this.right );

			if (this.ShouldSerializeBottom())
				Utils.SerializeProperty( info, "Bottom", this.bottom );
		}


		[LocalizedDescription("LD_Margins_P_Left")]
		[LocalizedCategory("LC_Data")]
		public int Left
		{
			get
			{
				return this.left;
			}

			set
			{
				// Assigning the current value is a no-op, with no validation and no change
				// notification.
				if ( this.left != value )
				{
					// Setting a side to its own default is allowed even when that default is
					// negative. Otherwise a negative value throws unless negatives are allowed.
					if ( value != this.leftDefault &&
						 !this.allowNegativeMarginValues &&
						 value < 0 )
					{
						throw new ArgumentOutOfRangeException( "Margins.Left", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );
					}

					this.left = value;
					this.NotifyPropChange( MarginsPropertyIds.Left );
				}
			}
		}

		/// <summary>
		/// Determines if the <b>Left</b> property should be serialized.
		/// </summary>
		/// <returns><b>True</b> if the <b>Left</b> property should be serialized.</returns>
		public bool ShouldSerializeLeft()
		{
			return this.left != this.leftDefault;
		}

		/// <summary>
		/// Resets the <b>Left</b> property to its default state.
		/// </summary>
		public void ResetLeft()
		{
			// Goes through the setter, so a change notification is raised when the value actually
			// changes.
			this.Left = this.leftDefault;
		}




		[LocalizedDescription("LD_Margins_P_Top")]
		[LocalizedCategory("LC_Data")]
		public int Top
		{
			get
			{
				return this.top;
			}

			set
			{
				if ( this.top != value )
				{
					if ( value != this.topDefault &&
						 !this.allowNegativeMarginValues &&
						 value < 0 )
					{
						throw new ArgumentOutOfRangeException( "Margins.Top", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );
					}

					this.top = value;
					this.NotifyPropChange( MarginsPropertyIds.Top );
				}
			}
		}

		/// <summary>
		/// Determines if the <b>Top</b> property should be serialized.
		/// </summary>
		/// <returns><b>True</b> if the <b>Top</b> property should be serialized.</returns>
		public bool ShouldSerializeTop()
		{
			return this.top != this.topDefault;
		}

		/// <summary>
		/// Resets the <b>Top</b> property to its default state.
		/// </summary>
		public void ResetTop()
		{
			this.Top = this.topDefault;
		}




		[LocalizedDescription("LD_Margins_P_Right")]
		[LocalizedCategory("LC_Data")]
		public int Right
		{
			get
			{
				return this.right;
			}

			set
			{
				if ( this.right != value )
				{
					if ( value != this.rightDefault &&
						 !this.allowNegativeMarginValues &&
						 value < 0 )
					{
						throw new ArgumentOutOfRangeException( "Margins.Right", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );
					}

					this.right = value;
					this.NotifyPropChange( MarginsPropertyIds.Right );
				}
			}
		}

		/// <summary>
		/// Determines if the <b>Right</b> property should be serialized.
		/// </summary>
		/// <returns><b>True</b> if the <b>Right</b> property should be serialized.</returns>
		public bool ShouldSerializeRight()
		{
			return this.right != this.rightDefault;
		}

		/// <summary>
		/// Resets the <b>Right</b> property to its default state.
		/// </summary>
		public void ResetRight()
		{
			this.Right = this.rightDefault;
		}




		[LocalizedDescription("LD_Margins_P_Bottom")]
		[LocalizedCategory("LC_Data")]
		public int Bottom
		{
			get
			{
				return this.bottom;
			}

			set
			{
				if ( this.bottom != value )
				{
					if ( value != this.bottomDefault &&
						 !this.allowNegativeMarginValues &&
						 value < 0 )
					{
						throw new ArgumentOutOfRangeException( "Margins.Bottom", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );
					}

					this.bottom = value;
					this.NotifyPropChange( MarginsPropertyIds.Bottom );
				}
			}
		}

		/// <summary>
		/// Determines if the <b>Bottom</b> property should be serialized.
		/// </summary>
		/// <returns><b>True</b> if the <b>Bottom</b> property should be serialized.</returns>
		public bool ShouldSerializeBottom()
		{
			return this.bottom != this.bottomDefault;
		}

		/// <summary>
		/// Resets the <b>Bottom</b> property to its default state.
		/// </summary>
		public void ResetBottom()
		{
			this.Bottom = this.bottomDefault;
		}



		/// <summary>
		/// Force serialization of this object.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[DefaultValue( false )]
		public bool ForceSerialization
		{
			get
			{
				// This returns true only when forcing is on and nothing differs from the defaults,
				// meaning the flag has to be persisted for the object to be written at all.
				if (this.forceSerialization)
					return !this.ShouldSerializeInternal();

				return false;
			}

			set
			{
				this.forceSerialization = value;
			}
		}





		
		
		
		[Browsable( false )]
		public int Height
		{
			get
			{
				// This is the vertical total of the margins, for example top 2 plus bottom 3 gives
				// 5.
				return this.top + this.bottom;
			}
		}

		
		
		
		
		[Browsable( false )]
		public int Width
		{
			get
			{
				return this.left + this.right;
			}
		}

		
		
		
		
		
		/// <summary>
		/// With addMargins true the rectangle grows outward by the margins; with false it shrinks
		/// inward. For example, (10,10,100,50) with all sides at 5 shrinks to (15,15,90,40).
		/// Shrinking can produce a negative width or height.
		/// </summary>
		public Rectangle AdjustRect( Rectangle rect, bool addMargins )
		{
			if (addMargins)
			{
				rect.X -= this.Left;
				rect.Width += this.Left + this.Right;
				rect.Y -= this.Top;
				rect.Height += this.Top + this.Bottom;
			}
			else
			{
				rect.X += this.Left;
				rect.Width -= this.Left + this.Right;
				rect.Y += this.Top;
				rect.Height -= this.Top + this.Bottom;
			}

			return rect;
		}

		#region ICloneable Members

		/// <summary>
		/// Returns a copy of the Margins object.
		/// </summary>
		/// <returns>A copy of the Margins object.</returns>
		public object Clone() 
		{
          return new Margins( this.left, this.top, this.right, this.bottom, this.leftDefault, this.topDefault, this.rightDefault, this.bottomDefault, this.allowNegativeMarginValues );
		}

		#endregion  // ICloneable Members

		
		
		
		/// <summary>
		/// Resets all values to their defaults.
		/// <seealso cref="ResetRight"/>
		/// <seealso cref="ResetBottom"/>
		/// <seealso cref="ResetLeft"/>
		/// <seealso cref="ResetTop"/>
		/// </summary>
		public void Reset() 
		{
			// Each reset goes through its setter, so a notification is raised for every side that
			// changes.
			this.Left = this.leftDefault;
			this.Right = this.rightDefault;
			this.Top = this.topDefault;
			this.Bottom = this.bottomDefault;
		}

		
		
		
		/// <summary>
		/// Returns true if any of the individual values are not in their default state.
		/// <seealso cref="ShouldSerializeRight"/>
		/// <seealso cref="ShouldSerializeBottom"/>
		/// <seealso cref="ShouldSerializeLeft"/>
		/// <seealso cref="ShouldSerializeTop"/>
		/// </summary>
		public bool ShouldSerialize()
		{
			// Forcing takes precedence over the per-side default checks.
			if (this.forceSerialization)
				return true;

			return this.ShouldSerializeInternal();
		}

		private bool ShouldSerializeInternal()
		{
			return this.ShouldSerializeLeft() ||
					this.ShouldSerializeTop() ||
					this.ShouldSerializeRight() ||
					this.ShouldSerializeBottom();
		}

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString() 
		{
			return string.Format( "Left = {0}, Top = {1}, Right = {2}, Bottom = {3}", this.Left, this.Top, this.Right, this.Bottom );
		}
 
		/// <summary>
		/// Compare 2 Margins objects.
		/// </summary>
		public override bool Equals( object obj )
		{
			// The is-check already rejects null, so the null test that follows is never reached by
			// a null value.
			if ( ( obj is Margins ) == false )
				return false;

			if ( obj == null )
				return false;

			Margins margins2 = (Margins)obj;

			// Only the current values are compared; defaults and the negative-value flag are
			// ignored.
			return (	this.left == margins2.left &&
						this.top == margins2.top &&
						this.right == margins2.right &&
						this.bottom == margins2.bottom );
		}
 
		/// <summary>
		/// The hash comes from the base class, not from the compared fields.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode(); 
		}
		
				
		
#region MarginsTypeConverter 
	/// <summary>
	/// Summary description for MarginsTypeConverter.
	/// </summary>
	public sealed class MarginsTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returns whether this object supports properties, using the specified context.</summary>
		/// <returns>true if GetPropertiesSupported is supported; otherwise, false.</returns>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
            return true;
		}

		/// <summary>
		/// Get collection of properties.
        /// If you do not override this method, you can enable type converters to offer type properties in the Properties window by calling the GetPropertiesSupported(ITypeDescriptorContext) method and returning true.
        /// A type can also offer properties by overriding the GetProperties method of the TypeDescriptor class and then implementing the ICustomTypeDescriptor interface. 
		/// </summary>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		/// <param name="value">A component to retrieve the collection of properties from.</param>
		/// <param name="attributes">An array of attributes to use as a filter. This can be a null reference.</param>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Exposes only the four sides, ordered Left, Top, Right, Bottom. For a non-Margins
			// value this returns null.
			PropertyDescriptorCollection properties = null;
			if ( value is Margins )
			{
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties( value );
				int count = 0;
				// The array is sized for the four side properties. Any unfilled slot stays null.
				PropertyDescriptor[] descriptors = new PropertyDescriptor[ 4 ];
				foreach( PropertyDescriptor descriptor in props)
				{
					switch (descriptor.Name)
					{
						case "Left" :
						case "Top" :
						case "Right" :
						case "Bottom" :
						{
							descriptors[count] = descriptor;
							++count;
							break;
						}
					}
				}
				properties = new PropertyDescriptorCollection( descriptors ).Sort( new string[] { "Left", "Top", "Right", "Bottom" } );
			}
			return properties;				
		}  

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		/// <param name="destinationType">A System.Type that represents the type you want to convert to.</param>
		/// <returns>true if this converter can perform the converstion; otherwise, false.</returns>
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if ( typeof(string) == destinationType )
				return true;
			
			return base.CanConvertTo( context, destinationType );
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
		/// <param name="value">The value object to convert.</param>
		/// <param name="destinationType">The type to convert the value object to.</param>
		/// <returns>An object that represents the converted value.</returns>
		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if (typeof(string) == destinationType && value is Margins) 
			{
				if (culture == null) 
				{
					culture = System.Globalization.CultureInfo.CurrentCulture;
				}

				// The culture's list separator is used, so text written under one culture may not
				// parse under another. For example, with "," the output is "1, 2, 3, 4".
				string sep = culture.TextInfo.ListSeparator;
				Margins margins = (Margins)value;

				return string.Format( "{0}{4} {1}{4} {2}{4} {3}", margins.Left, margins.Top, margins.Right, margins.Bottom, sep );
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		/// <param name="sourceType">A System.Type that represents the type you want to convert from.</param>
		/// <returns>true if this converter can perform the converstion; otherwise, false.</returns>
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if ( typeof(string) == sourceType )
				return true;
			
			return base.CanConvertFrom( context, sourceType );
		}
	
		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">A type descriptor context object that you can use to obtain information about a component, such as its properties and events.</param>
		/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
		/// <param name="value">The object to convert.</param>
		/// <returns>An object that represents the converted value.</returns>
		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if ( value is string )
			{
				if (culture == null) 
				{
					culture = System.Globalization.CultureInfo.CurrentCulture;
				}

				string sep = culture.TextInfo.ListSeparator;

				string str = ((string)value).Trim();
				// Whitespace-only input becomes null rather than a Margins.
				if ( str.Length == 0 )
				{
					return null;
				}
				else
				{
					// Only the first character of the separator is used for splitting. Exactly
					// four parts are required, or an ArgumentException is thrown.
					string[] strArr = str.Split( sep[0] );

                    if (strArr.Length != 4)
                        throw new ArgumentException(SR.GetString("LE_ArgumentException_188", str, sep));					

					TypeConverter intTypeConverter = TypeDescriptor.GetConverter( typeof(int) );

					int[] intArr = new int[ 4 ];

					for( int i = 0; i < intArr.Length; ++i )
						intArr[i] = (int)intTypeConverter.ConvertFromString( strArr[i] );

					// The parsed values also become the defaults, and negatives are disallowed.
					// Since value equals default, though, the constructor itself does not reject
					// negatives.
					Margins margins = new Margins( intArr[0], intArr[1], intArr[2], intArr[3], false );

					return margins;
				}
			}
			return base.ConvertFrom( context, culture, value );
		}
	}
		#endregion // MarginsTypeConverter 

		
		
		
	}
}
