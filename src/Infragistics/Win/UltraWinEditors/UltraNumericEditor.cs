using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing.Design;
using System.Drawing;
using System.Globalization;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// An editor to display and edit integer, double or decimal values.
	/// </summary>
	/// <remarks>
	///     <para class="body">The <b>UltraNumericEditor</b> can be used to display or edit values of type <b>int</b>, <b>double</b> or <b>decimal</b>. You can set its functionality to read-only, and you can apply input masks to specify the formatting for numeric values. </para>
	///     <para class="caution"><b>Caution:</b> When the <see cref="UltraTextEditorBase.Text"/> property is set by the user at design-time, it may not always be converted to its actual value. This will set the <see cref="UltraTextEditorBase.TextChanged"/> to <b>true</b> at design-time, which will cause this property to be serialized to the design-time code. Please use the <see cref="UltraNumericEditor.Value"/> property to set the value at design-time.</para>
	/// </remarks>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraNumericEditor.png")]
	[Infragistics.Shared.ProductLicense( "UltraNumericEditor" )]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[Designer("Infragistics.Win.UltraWinEditors.UltraNumericEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	[LocalizedDescriptionAttribute("LD_UltraNumericEditor")]
	[DefaultBindingProperty("Value")]
		public class UltraNumericEditor : UltraNumericEditorBase,Infragistics.Shared.IUltraLicensedComponent, IEditType
	{
		// Default values:
		private const Infragistics.Win.UltraWinEditors.NumericType					defaultNumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;		
		/// <summary>
		/// The default range is the full Int32 range, so an Integer editor accepts any int until
		/// MinValue or MaxValue is narrowed.
		/// </summary>
		private const int															defaultMinValue = -2147483648;
		private const int															defaultMaxValue = 2147483647;
		private const int															defaultValue = 0;

		private const bool															defaultNullable = false;
		
		private Infragistics.Shared.UltraLicense									license;


		private NumericType															numericType = defaultNumericType;

		/// <summary>
		/// These are kept as object because they may hold int, double or decimal, depending on how
		/// they were set.
		/// </summary>
		protected object															controlMinValue = defaultMinValue;
		protected object															controlMaxValue = defaultMaxValue;

		private bool																nullable = defaultNullable;
		private string																nullText = string.Empty;

		/// <summary>
		/// Initializes a new instance of the UltraNumericEditor class.
		/// </summary>
		/// <remarks>
		/// <para class="body">An UltraNumericEditor object can be used as a container or created programmatically. Its Value property can be set to a number of type <b>int</b>, <b>double</b> or <b>decimal</b>. When its NumericType property is set to <b>Integer</b> (the default value), the TypeOfData property returns a value of <b>Int32</b>; if NumericType is set to <b>Double</b>, TypeOfData returns a value of <b>Double</b>. The range of valid values that can be set is restricted by the MaxValue and MinValue properties. The numeric value displayed in the edit area can be formatted using an input mask, by setting the MaskInput property.</para>
		/// </remarks>
		public UltraNumericEditor()
		{
			try
			{
				// A missing license file is tolerated, and license then stays null.
				this.license = LicenseManager.Validate(typeof(UltraNumericEditor), this) as Infragistics.Shared.UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			
		}

		#region NumericType

		/// <summary>
		/// Returns or sets the type of the number.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, the NumericType property of an UltraNumericEditor object is <b>Integer</b>, so that its TypeOfData property returns a value of <b>Int32</b>. If you set the NumericType property to <b>Double</b>, the TypeOfData property returns a value of <b>Double</b>. In contrast to the Double data type and the
		/// corresponding NumericType.Double enumerated value, the Int32 data type restricts the valid input to integers between -2,147,483,648  and 2,147,483,647.</para>
		/// <para class="body"><b>Note:</b> When the NumericType property is set to <b>Integer</b>, the UltraNumericEditor object still accepts numbers with a decimal fraction part as an input; they are converted to integers.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditor_P_NumericType")]
		[LocalizedCategory("LC_Behavior")]
		[RefreshProperties(RefreshProperties.All)]
		public NumericType NumericType
		{
			get
			{
				return this.numericType;
			}
			set
			{
				if (this.numericType != value )
				{
					// While the control is initializing the mask is not checked, because
					// NumericType and MaskInput can be restored in either order. A check at that
					// point could reject a pair that is valid once both are set.
					if (!this.IsInitializing &&
						this.MaskInput != null &&
						this.MaskInput.Length > 0 )
					{
						Type type = typeof(int);

						if ( value == NumericType.Double )
							type = typeof(double);
						else if ( value == NumericType.Decimal )
							type = typeof(decimal);

						// The current mask is checked against the new type before the new type is
						// stored. If the check throws, NumericType stays unchanged.
						if ( false == Infragistics.Win.EditorWithMask.IsMaskValidForDataType(type,this.MaskInput,this.FormatProvider as CultureInfo) )
							throw new ArgumentException( SR.GetString("LER_UltraNumericEditor_NumericType_Exception"));
					}

					this.numericType = value;
					// The layout is rebuilt because the embedded editor's data type follows
					// NumericType.
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange( PropertyID.NumericType );
				}
			}
		}
		#endregion NumericType

		#region MaskInput

		/// <summary>
		/// Input mask to format the displayed number.
		/// The type of the number should match the type specified in the NumericType property.
		/// </summary>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_MaskInput")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverterAttribute( typeof(MaskTypeConverter) )]
		[Editor( typeof( MaskUITypeEditor ), typeof(UITypeEditor) )]
		public override string MaskInput
		{
			get
			{
				return base.MaskInput;
			}
			set
			{
				// we will reset the maskinput if this string is empty or null.
				//
				if ( value == null || value.Length == 0 )
				{
					// A null or empty mask restores the default mask rather than storing an empty
					// one.
					this.ResetMaskInput();
					return;
				}

				// we don't to these checks on initialization because the numeric type
				// can be set after the mask and we don't want to generate false negatives
				//
				if ( false == this.IsInitializing )
				{
					Type checkType = typeof(int);

					if (this.NumericType == NumericType.Double)
						checkType = typeof(double);
					else if (this.NumericType == NumericType.Decimal)
						checkType = typeof(decimal);

					if (false == Infragistics.Win.EditorWithMask.IsMaskValidForDataType(
						checkType,
						value,
						this.FormatProvider as CultureInfo))
					{
						throw new ArgumentException( SR.GetString("LER_UltraNumericEditor_MaskInput_Exception") );
					}
				}

				base.MaskInput = value;
			}
		}
		#endregion MaskInput

		#region Value
		/// <summary>
		/// Returns or sets the value.
		/// </summary>
		[TypeConverter(typeof(StringConverter))]
		[LocalizedDescription("LD_UltraNumericEditor_P_Value")]
		[LocalizedCategory("LC_Data")]
		[Bindable(true)]
		public object Value
		{
			get
			{
				// When the edit control is not in edit mode, convert the stored value
				// to the type specified by NumericType.
				//
				if ( ! this.EditorWithMask.IsInEditMode )
				{
					if ( editorValue != System.DBNull.Value && editorValue != null )
					{
						try
						{
							if ( NumericType.Double == this.NumericType &&
								typeof(double) != editorValue.GetType() )
							{
								return System.Convert.ToDouble( editorValue );
							}
							else if ( NumericType.Integer == this.NumericType &&
								typeof(int) != editorValue.GetType() )
							{
								return System.Convert.ToInt32( editorValue );
							}
							else if ( NumericType.Decimal == this.NumericType &&
								typeof(decimal) != editorValue.GetType() )
							{
								return System.Convert.ToDecimal( editorValue );
							}
						}
						catch {}
					}
				}
				
				return this.editorValue;
			}
			
			set
			{
				// A value the editor raises while in edit mode is stored directly: the editor has
				// checked it. A value set from outside goes through the conversion and range check.
				if ( this.Editor.IsInEditMode && this.isProcessingEditorValueChanged )
				{
					// The value came from the editor, so it is not pushed back into it. This stops
					// the change from looping back and forth.
					this.editorValue = value;
					return;
				}

				// Only a real change continues past this point. The Equals test is exact by type,
				// so an int 5 does not equal a double 5.0 and counts as a change.
				if ( ( null == value && editorValue != null ) ||
					( null != value && ! value.Equals( editorValue ) ) )
				{
				
					if ( value is string )
					{
						// If the value is an empty string and we are in nullable mode,
						// we need to treat that as a null value.
						//
						if( (string)value == string.Empty && this.Nullable )
						{
							value = null;
						}
						else
						{
                            object convertedValue;

                            // The parser throws on text it cannot read, so the
                            // InvalidCastException below is reached only on a false return.
                            if ( ! this.ConvertStringToNumericValue( value as string, out convertedValue ) )
                                throw new InvalidCastException( SR.GetString( "LER_Exception_1", value.GetType( ).ToString( ) ) ); //Specified value type %1 is invalid. It must be of type System.String, System.Int32, or System.Double.
							
							value = convertedValue;
						}
					}
					
					// Make sure that the value is within the minvalue and maxvalue range.
					//
					if ( ! this.IsValueWithinMinMaxRange( value ) )
					{
						throw new Exception( SR.GetString("LE_V2_Exception_4") );
					}

					// The value is stored only after the range check passes. A value that fails
					// the check leaves the previous value in place.
					this.editorValue = value;
					// The next time the control gets focus, all of its text is selected.
					this.selectAllInGotFocus = true;
					
					// fire value changed
					if ( ! this.Editor.IsInEditMode )
					{
						this.FireValueChanged( new EventArgs( ) );
					}
					else
					{
						if ( !this.isProcessingEditorValueChanged )
							this.Editor.Value = this.editorValue;
					}
					
					// The layout is rebuilt and verified straight away, so the new value is shown
					// without waiting for a paint.
					if ( null != this.UIElement )
					{
						this.UIElement.DirtyChildElements( true );
						this.UIElement.VerifyChildElements( true );
					}

					this.NotifyPropChange( PropertyID.Value );
				}
			}
		}
		#endregion Value	

		#region MinValue
		/// <summary>
		/// Returns or sets the minimum value.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the value of the object to which the UltraNumericEditor object is data-bound is numeric and its data range is restricted, the values of the MaxValue and MinValue properties should correspond to the boundaries of the said data range.</para>
		/// <para class="body">If you try to set the Value property of an UltraNumericEditor object to a value that is beyond the range between the values of the MinValue and MaxValue properties, the assignment will fail and a <see cref="System.Exception"/> exception will be raised.</para>
		/// </remarks>
		[TypeConverter(typeof(StringConverter))]
		[LocalizedDescription("LD_UltraNumericEditor_P_MinValue")]
		[LocalizedCategory("LC_Behavior")]
		public object MinValue
		{
			get
			{
				return this.controlMinValue;
			}
			set
			{
				// This compares references, not numbers. A boxed number is a new object, so
				// setting the same number again still runs the body.
				if (value != this.controlMinValue)
				{
					if (value is string)
					{
                        object convertedValue;

                        // A string bound is parsed by the same rules as Value. Under Integer,
                        // "2.5" becomes 2.
                        if ( ! this.ConvertStringToNumericValue( value as string, out convertedValue ) )
                            throw new InvalidCastException( SR.GetString( "LER_Exception_2", value.GetType( ).ToString( ) ) ); //Specified value type %1 is invalid. It must be of type System.String, System.Int32, or System.Double.
						
						value = convertedValue;
						
					}
					

					this.controlMinValue = value;
					this.NotifyPropChange( PropertyID.MinValue );
				}

				// When MinValue is being set on the control by the user, we don't want to set it internally
				// equal to this.controlMinValue which would do whatever is correct in that case.
				//
				this.isMinValueExplicitlySet = true;
			}
		}
		#endregion MinValue

		#region MaxValue
		/// <summary>
		/// Returns or sets the maximum value.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the value of the object to which the UltraNumericEditor object is data-bound is numeric and its data range is restricted, the values of the MaxValue and MinValue properties should correspond to the boundaries of the said data range.</para>
		/// <para class="body">If you try to set the Value property of an UltraNumericEditor object to a value that is beyond the range between the values of the MinValue and MaxValue properties, the assignment will fail and a <see cref="System.Exception"/> exception will be raised.</para>
		/// </remarks>
		[TypeConverter(typeof(StringConverter))]
		[LocalizedDescription("LD_UltraNumericEditor_P_MaxValue")]
		[LocalizedCategory("LC_Behavior")]
		public object MaxValue
		{
			get
			{
				return this.controlMaxValue;
			}
			set
			{
				// This compares references, not numbers, so the same number assigned again as a
				// new boxed object is treated as a change.
				if (value != this.controlMaxValue)
				{
					if (value is string)
					{
                        object convertedValue;

                        if ( ! this.ConvertStringToNumericValue( value as string, out convertedValue ) )
                            throw new InvalidCastException( SR.GetString( "LER_Exception_3", value.GetType( ).ToString( ) ) ); //Specified value type %1 is invalid. It must be of type System.String, System.Int32, or System.Double.
						
						value = convertedValue;
						
					}
					

					this.controlMaxValue = value;
					this.NotifyPropChange( PropertyID.MaxValue );
				}
			}
		}

		#endregion MaxValue

		#region Nullable

		/// <summary>
		/// Determines whether UltraNumericEditor can display or return <b>DBNull.Value</b> as value.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the Nullable property is set to <b>True</b>, its Value property can be set to or return a value of <b>System.DBNull.Value</b>.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditor_P_Nullable")]
		[LocalizedCategory("LC_Behavior")]
		[RefreshProperties( RefreshProperties.Repaint )]
		public bool Nullable
		{
			get
			{
				return this.nullable;
			}
			set
			{
				if (value !=this.nullable)
				{
					this.nullable = value;

					// If the value of the control is null and the Nullable property is set to false
					// then initialize the value.
					//
					if ( ! this.nullable )
					{						
						// When Nullable is turned off, an empty value must be replaced. The
						// replacement goes through Value, so it is range-checked and raises
						// ValueChanged.
						if ( this.editorValue == null || this.editorValue == System.DBNull.Value )
						{
							// If the value 0 is within min/max range set the value to 0 otherwise
							// set it to the min value.
							//
							if ( this.IsValueWithinMinMaxRange( 0 ) )
								this.Value = 0;
							else
								this.Value = this.MinValue;
						}
					}

					this.mainElement.DirtyChildElements( true );
					this.NotifyPropChange( PropertyID.Nullable );
				}
			}
		}
		#endregion Nullable
		
		#region NullText
		/// <summary>
		/// Determines the string that is displayed when the UltraNumericEditor object has no value.		
		/// </summary>
		/// <remarks>
		/// <para class="body">If the Nullable property is set to <b>True</b>, the Value property could be assigned a value of <b>System.DBNull.Value</b>. You can specify the string to display to the user as a representation of that value, instead of the actual <b>DBNull.Value</b>, which can only be displayed if an UltraTextEditor is bound to a database field containing a NULL value.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditor_P_NullText")]
		[LocalizedCategory("LC_Appearance")]
		public string NullText
		{
			get
			{
				return this.nullText;
			}
			set
			{
				if (value != this.nullText)
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyID.NullText );
				}
			}
		}
		#endregion NullText


        /// <summary>
        /// Allowed type: int or double.
        /// Gets / sets the SpinIncrement. If the user clicks either the up or the down spin button, then this property specifies the amount by which the embedded editor's value should be incremented / decremented. For example: If the editor's  <see cref="Value"/> is set to 0 and the SpinIncrement is set to 10, then clicking on the up spin button will increase the Value by the specified SpineIncrement which in this case is 10.
        /// The allowed types are int and double. Getting / setting to any other type will result in type casting exception.
        /// <seealso cref="EditorWithMask.SpinButtonDisplayStyle"/>
        /// </summary>
        [DefaultValue(null)]
        [TypeConverter(typeof(StringConverter))]
		[LocalizedDescription("LD_UltraNumericEditor_P_SpinIncrement")]
		[LocalizedCategory("LC_Behavior")]
		public object SpinIncrement
		{
			get
			{
				return this.GetEditor().SpinIncrement;
			}
			set
			{
				EditorWithMask editor = this.GetEditor();

				if ( value != editor.SpinIncrement )
				{
					if (value is string)
					{
						// An empty string clears the spin increment to null instead of being
						// parsed.
						if (((string)value) == string.Empty)
						{
							value = null;
						}
						else
						{
                            object convertedValue;

                            if ( ! this.ConvertStringToNumericValue( value as string, out convertedValue ) )
                                throw new InvalidCastException( SR.GetString( "LER_Exception_4", value.GetType( ).ToString( ) ) ); //Specified value type %1 is invalid. It must be of type System.String, System.Int32, or System.Double.
							
							value = convertedValue;
							
						}
					}
				
					editor.SpinIncrement = value;

                    // A separate editor copy, when one exists, is kept in step so that both
                    // editors spin by the same amount.
                    if ( this.HasExternalEditor )
                        this.EditorCopy.SpinIncrement = value;

					this.NotifyPropChange( UltraWinMaskedEdit.PropertyIds.SpinIncrement );
				}

			}
		}
		#region ResetMethods

		/// <summary>
		/// Resets the NumericType property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNumericType()
		{
			this.numericType = defaultNumericType;
			this.mainElement.DirtyChildElements();
		}
		
		/// <summary>
		/// Resets the Value property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValue()
		{
			// The value is written to the field directly. No range check is made and no
			// ValueChanged event is raised.
			this.editorValue = defaultValue;
			this.mainElement.DirtyChildElements();
		}
        
		/// <summary>
		/// Resets the MinValue property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMinValue()
		{
			this.controlMinValue = defaultMinValue;
			this.mainElement.DirtyChildElements();

			// The min value is no longer explicitly set by the user, so it may
			// be assigned again when the editor type changes.
			//
			this.isMinValueExplicitlySet = false;
		}
        
		/// <summary>
		/// Resets the MaxValue property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxValue()
		{
			this.controlMaxValue = defaultMaxValue;
			this.mainElement.DirtyChildElements();
		}
        
		/// <summary>
		/// Resets the Nullable property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullable()
		{
			this.nullable = defaultNullable;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Resets the NullText property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullText()
		{
			this.nullText = string.Empty;
			this.mainElement.DirtyChildElements();
		}
		#endregion ResetMethods

		#region ShouldSerializeMethods

		/// <summary>
		/// Determines weather Numeric type of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeNumericType()
		{
			return (this.numericType != defaultNumericType);
		}
        
		/// <summary>
		/// Determines weather value of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeValue()
		{
			// A null or DBNull value is always serialized, so a cleared value survives a designer
			// round trip.
			if (editorValue == null || editorValue == System.DBNull.Value)
			{
				return true;
			}
			// The value is converted to Int32 only for the Integer type. The Double and
			// Decimal branches compare their own converted value with zero, so 0.5 is
			// serialized.
			if (this.NumericType == NumericType.Integer)
			{
				return Convert.ToInt32(editorValue, FormatProvider) != 0;
			}
			else if (this.NumericType == NumericType.Double)
			{
				Double dblVal = Convert.ToDouble(editorValue, FormatProvider);
				Double zeroVal = Convert.ToDouble(0, FormatProvider);
				
				return (dblVal != zeroVal);
			}
			else if (this.NumericType == NumericType.Decimal)
			{
				decimal decVal = Convert.ToDecimal(editorValue, FormatProvider);
				decimal zeroVal = Convert.ToDecimal(0, FormatProvider);
				
				return (decVal != zeroVal);
			}
			return true;	
		}
		
		/// <summary>
		/// Determines weather MinValue of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeMinValue()
		{
			// The minimum is converted to Int32 only for the Integer type, so a bound outside the
			// Int32 range throws OverflowException only there.
			if (this.NumericType == NumericType.Integer)
			{
				return (Convert.ToInt32(this.controlMinValue, FormatProvider) != defaultMinValue);
			}
			else if (this.NumericType == NumericType.Double)
			{
				double defIntVal = Convert.ToDouble(defaultMinValue, FormatProvider);
				
				return (Convert.ToDouble(this.controlMinValue, FormatProvider) != defIntVal);
			}
			else if (this.NumericType == NumericType.Decimal)
			{
				// For Decimal the full value is compared, so a minimum of -2147483648.5 differs
				// from the default and is serialized.
				decimal defIntVal = Convert.ToDecimal(defaultMinValue, FormatProvider);
				decimal val = Convert.ToDecimal(this.controlMinValue, FormatProvider);

				return (defIntVal != val);
			}
			return true;
		}
		
		/// <summary>
		/// Determines weather MaxValue of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeMaxValue()
		{
			// The same conversion rules as ShouldSerializeMinValue apply here, using the default
			// maximum.
			if (this.NumericType == NumericType.Integer)
			{
				return (Convert.ToInt32(this.controlMaxValue, FormatProvider) != defaultMaxValue);
			}
			else if (this.NumericType == NumericType.Double)
			{
				double defIntVal = Convert.ToDouble(defaultMaxValue, FormatProvider);
				
				return (Convert.ToDouble(this.controlMaxValue, FormatProvider) != defIntVal);
			}
			else if (this.NumericType == NumericType.Decimal)
			{
				decimal defIntVal = Convert.ToDecimal(defaultMaxValue, FormatProvider);
				decimal val = Convert.ToDecimal(this.controlMaxValue, FormatProvider);
				
				return (defIntVal != val);
			}
			return true;
		}

        
		/// <summary>
		/// Determines weather Nullable property of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeNullable()
		{
			return (this.nullable != defaultNullable);
		}
		/// <summary>
		/// Determines weather NullText property of NumericEditor has been set to desired value.
		/// </summary>
		protected bool ShouldSerializeNullText()
		{
			return (this.nullText != string.Empty);
		}
		#endregion ShouldSerializeMethods

		#region  Base class overrides        

		/// <summary>
		/// ConvertStringToNumericValue
		/// </summary>
		/// <param name="stringVal"></param>
		/// <param name="objectValue">out param cannot be null</param>
		/// <returns>returns false if not (we do not check if val is within minval and maxval)</returns>
		protected internal override bool ConvertStringToNumericValue(string stringVal, out object objectValue)
		{
			//parse the string
			//
            if ( this.NumericType == NumericType.Decimal )
            {
                if ( this.FormatProvider != null )
                    objectValue = decimal.Parse( stringVal, this.FormatProvider );
                else
                    objectValue = decimal.Parse( stringVal );
            }
            else
            {
                // Parse throws FormatException or OverflowException on bad text instead of
                // returning false. Callers see that exception.
                if ( this.FormatProvider != null )
                    objectValue = double.Parse( stringVal, this.FormatProvider );
                else
                    objectValue = double.Parse( stringVal );
            }

			//note that it may be possible to set a number so large as to hit an overflow
			//exception or cast it down to int so large as to hit overflow exception
			//
			if ( null == objectValue )
				return false;
					
			//check for integer
			//
			if ( NumericType.Integer == this.NumericType )
			{
				// Convert.ChangeType rounds halves to the nearest even number, so "2.5" gives 2
				// and "3.5" gives 4. It throws OverflowException beyond the Int32 range.
				objectValue = Convert.ChangeType( objectValue, typeof( int ) );
			}

			if ( null == objectValue )
				return false;

            return true;
		}

        
		/// <summary>
		/// Checks to see if the Value falls within the MinValue and MaxValue ranges
		/// </summary>
		/// <returns></returns>
		protected internal override bool IsValueWithinMinMaxRange( object val )
		{
			// An empty value always counts as in range, whether or not the editor is nullable.
			if ( null == val || val == DBNull.Value )
				return true;

			// Only do the minmax check if we have a numeric value.
			//
			if (this.DataFilter != null &&
				val.GetType() != typeof(int) &&
				val.GetType() != typeof(double))
				return true;

			// The bounds and the value are all compared as double. For example, with a range of 0
			// to 10, the value 10.0 passes and 10.5 fails.
			double dblValue =	Convert.ToDouble(this.InternalMinValue, this.FormatProvider);
			double maxVal =		Convert.ToDouble(this.InternalMaxValue, this.FormatProvider);
			double valDouble =	Convert.ToDouble(val, this.FormatProvider);

			IComparable min = dblValue;
			IComparable max = maxVal;
			IComparable value = valDouble;			
			
			if ( null == min && null == max )
				return true;

			// Both ends are inclusive, so a value equal to MinValue or MaxValue is accepted.
			if (value.CompareTo(min) >= 0 &&
				value.CompareTo(max) <= 0)
				return true;

			return false;
		}


		/// <summary>
		/// Creates an Embeddable Editor owner object for the control to be used in exporting. Created each time it is requested.
		/// </summary>
		protected internal override void CreateEmbeddableEditorOwner( )
		{
			// A new owner replaces the previous one each time this runs.
			this.embeddableOwner = new NumericEditorOwner( this );
		}

        internal int CompareValues(object arg1, object arg2)
		{
			IComparable obj1 = arg1 as IComparable;
			IComparable obj2 = arg2 as IComparable;

			// If either argument is not IComparable, the two are reported as equal.
			if (obj1 == null || obj2 == null)
				return 0;

			return obj1.CompareTo(obj2);
		}
		#endregion  Base class overrides        


		#region Properites Overridden by derived classes

        /// <summary>
        /// Returns an object reference to the object that contains all the properties and methods of the EmbeddableEditorOwner.
        /// </summary>
        protected internal override NumericEditorOwnerBase Owner
        {
            get
            {
                // The owner is created on first use and then reused.
                if ( null == this.embeddableOwner )
                    this.embeddableOwner = new NumericEditorOwner( this );

                return embeddableOwner;
            }
        }


        /// <summary>
		/// Wrapper object tha is used to set and get the value from the ultranumeedit.
		/// </summary>
		protected internal override object InternalValue
		{
			get
			{
				return this.Value;
			}
			set
			{
				this.Value = value;
			}
		}

		/// <summary>
		/// Wrapper object tha is used to set and get the minvalue from the ultranumeedit.
		/// </summary>
		protected internal override object InternalMinValue
		{
			get
			{
				return this.MinValue;
			}
		}
		
		/// <summary>
		/// Wrapper object tha is used to set and get the maxvalue from the ultranumeedit.
		/// </summary>
		protected internal override object InternalMaxValue
		{
			get
			{
				return this.MaxValue;
			}
		}
		/// <summary>
		/// Invokes the Infragistics About Form.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraNumericEditor_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName(true)]
		[Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof(UITypeEditor) )]		
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion // Properites Overridden by derived classes


		#region IUltraLicensedComponent
		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}
		#endregion IUltraLicensedComponent

		#region Retrieves Property
		
		protected internal override bool GetNullable()
		{
			return this.Nullable;
		}
		
		protected internal override string GetNullText()
		{
			return this.NullText;
		}
		
		protected internal override object GetValue()
		{
			return this.Value;
		}
		#endregion

		#region IEditType Members

		Type IEditType.EditType
		{
			get
			{
				// Only Double maps to double here. Every other NumericType reports int.
				return ( this.NumericType == NumericType.Double ) ? typeof( double ) : typeof( int );
			}
		}

		#endregion //IEditType Members

		#region CreateComponentRole
		
		/// <summary>
		/// Creates the role instance to use with this control.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraNumericEditor );
		}
		#endregion
	}

	/// <summary>
	/// Used by the EmbeddableEditorBase to get information from the object that owns the embeddable editor.
	/// </summary>
	/// <remarks>
	/// <para class="body">The EmbeddableEditorBase can be embedded in other controls, such as an UltraGridCell . These other objects
	/// do not know about the functionality of the EmbeddableEditorBase and do have some properties which define information
	/// that is critical to the editor. The owner object is required to implement the properties on the EmbeddableEditorOwnerBase.
	/// An EmbeddableEditorBase uses this object to retrieve information about itself from its owner.</para>
	/// </remarks>
	public class NumericEditorOwner : NumericEditorOwnerBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="control"></param>
		public NumericEditorOwner( UltraNumericEditor control ) : base( control )
		{
			// The base constructor runs before this check, so it receives the argument before null
			// is tested.
			if ( control == null )
			{
				throw new ArgumentException( SR.GetString ("LE_V2_Exception_3") );
			}	
			this.control = control;
		}
		#endregion //Constructor

		#region  Base class overrides

		/// <summary>
		/// Returns the data type.
		/// </summary>
		/// <returns></returns>
		public override System.Type GetDataType( object ownerContext )
		{
			UltraNumericEditor transControl = this.control as UltraNumericEditor;
			if ( transControl.NumericType == NumericType.Integer)
					return typeof(int);
			else if ( transControl.NumericType == NumericType.Double)
				return typeof(double);
			else if ( transControl.NumericType == NumericType.Decimal)
				return typeof(decimal);
			
			// This is the fallback for a NumericType value not listed above.
			return typeof(int);
		}


		/// <summary>
		/// Gets the image list to use when displaying images in the EmbeddableEditor.
		/// </summary>
		/// <returns></returns>		
		public override System.Windows.Forms.ImageList GetImageList( object ownerContext )
		{
			return this.control.ImageList;
		}


		/// <summary>
		/// Gets whether a NULL value is allowed.
		/// </summary>
		/// <returns></returns>
		public override bool IsNullable( object ownerContext )
		{
			UltraNumericEditor control = 
				this.control as UltraNumericEditor ;

			// If the control is not an UltraNumericEditor, the base owner's answer is used.
			if ( null == control )
				return base.IsNullable( ownerContext );

			return control.Nullable;
		}

		
		/// <summary>
		/// Gets text to display to the user when the value is set to NULL (IsNullable true and Value == DBNull.Value ).
		/// </summary>
		/// <returns></returns>
		public override bool GetNullText( object ownerContext, out string nullText )
		{
			UltraNumericEditor control = 
				this.control as UltraNumericEditor ;

			if ( null == control )
				return base.GetNullText( ownerContext, out nullText );

			nullText = control.NullText;
			return true;
		}
		#endregion  Base class overrides

	
	}
	
	/// <summary>
	/// Used by the UltraNumericEditor to render.
	/// </summary>
	public class UltraNumericEditorUIElement : ControlUIElementBase
	{
		private bool mouseOver;

		#region Constructor

		public UltraNumericEditorUIElement( UltraNumericEditorBase ultraNumericEditor ) 
			: base(ultraNumericEditor,ultraNumericEditor )
		{
		}		
		#endregion // Constructor

		#region Overridden Properties and Methods
		protected override void PositionChildElements()
		{
			UltraNumericEditorBase numEditor = this.Control as UltraNumericEditorBase;
			// The spin button style is reset before layout, so the child element is built with the
			// current setting.
			numEditor.ResetEditorSpinButtonDisplayStyle();

			// Save off the children collection, since it will get cleared in a second. This is needed so we can call ExtractExistingElement 
			// and keep the current element if possible.
			UIElementsCollection previousChildElements = this.childElementsCollection;
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			EditorWithMaskEmbeddableUIElement maskEmbeddableUIElement = (EditorWithMaskEmbeddableUIElement)UIElement.ExtractExistingElement(
				previousChildElements,
				typeof( EditorWithMaskEmbeddableUIElement ),
				true
			);

			// Get the editor from the UltraNumericEditor itself, which is the owner of its editor.
			EditorWithMaskEmbeddableUIElement embeddableElement = numEditor.Editor.GetEmbeddableElement(
				this,
				numEditor.Owner,
				numEditor,
				true, 
				false,
				true,
				maskEmbeddableUIElement
			) as EditorWithMaskEmbeddableUIElement;

			// The editor fills the whole area inside the border.
			embeddableElement.Rect = this.RectInsideBorders;
			this.ChildElements.Add( embeddableElement );
		}
		
		/// <summary>
		/// Used to initialize the appearance for the UltraNumericEditorUIElement element
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraNumericEditorBase ultraNumericEditor = (UltraNumericEditorBase)this.Control;

			ultraNumericEditor.ResolveAppearance(ref appearance, ref requestedProps);

			// This appearance should override the control appearance
			base.InitAppearance (ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Called before a control receives WM_LBUTTONDOWN/WM_LBUTTONDBLCLK/WM_RBUTTONDOWN/
		/// WM_RBUTTONDBLCLK/WM_MBUTTONDOWN/WM_MBUTTONDBLCLK.
		/// </summary>
		/// <param name="msgInfo">
		/// Contains containers for the message parameters and return value.
		/// Note that <see cref="MouseMessageInfo.ReturnValue"/> and <see cref="MouseMessageInfo.Message"/> could
		/// be empty if the function was not called in response to a specific message.
		/// </param>
		/// <returns>
		/// Returns true if the message should be consumed and not passed on to the control. Returns
		/// false by default.
		/// </returns>
		protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			return base.OnPreMouseDown(ref msgInfo);
		}

		internal bool IsMouseOverElement
		{
			get
			{
				bool isChildEmbeddableElementHotTracking = false;

				if ( null != this.EmbeddableElement )
					isChildEmbeddableElementHotTracking = this.EmbeddableElement.IsHotTracking;

				// The element counts as hot when the mouse is over it or over its embedded editor
				// element.
				return this.mouseOver || isChildEmbeddableElementHotTracking;
			}
		}

		/// <summary>
		/// Used to be notified when the mouse cursor enters the bounds of this element. Notification
		/// only occurs when the enter is over a portion of the element that is NOT covered by
		/// child elements.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Notes to Inheritors: </b>Remember to call the base class implementation of this method.
		/// </para>
		/// </remarks>
		protected internal override void OnMouseEnter()
		{
			UltraNumericEditorBase numEditor = this.Control as UltraNumericEditorBase;
			this.mouseOver = true;

			// The children are rebuilt only when mouse entry changes what is shown, such as spin
			// buttons that appear on mouse enter.
			if (numEditor.SpinButtonDisplayStyle == Infragistics.Win.ButtonDisplayStyle.OnMouseEnter ||
				numEditor.AlwaysInEditMode)
				this.DirtyChildElements();

			base.OnMouseEnter();
		}
		
		/// <summary>
		/// Used to be notified when the mouse cursor leaves the bounds of this element. Notification
		/// only occurs when the leave is from a portion of the element that is NOT covered by
		/// child elements.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Notes to Inheritors: </b>Remember to call the base class implementation of this method.
		/// </para>
		/// </remarks>
		protected internal override void OnMouseLeave()
		{
			UltraNumericEditorBase numEditor = this.Control as UltraNumericEditorBase;
			this.mouseOver = false;

			// The same condition as OnMouseEnter applies, so that elements shown on entry are
			// removed on leave.
			if (numEditor.SpinButtonDisplayStyle == Infragistics.Win.ButtonDisplayStyle.OnMouseEnter ||
				numEditor.AlwaysInEditMode)
				this.DirtyChildElements();

			base.OnMouseLeave();
		}

		#endregion // Overridden Properties and Methods

		#region Properties

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// No border is drawn at this level.
				return UIElementBorderStyle.None;		
			}
		}

		public override Border3DSide BorderSides 
		{
			get
			{
				return Border3DSide.All;
			}
		}


		internal EmbeddableUIElementBase EmbeddableElement
		{
			get
			{
				return this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
			}
		}
		#endregion // Properties
	
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				WinEditorsControlRole role = this.GetComponentRole() as WinEditorsControlRole;

				// The control's own role is used when one exists. Otherwise the base role applies.
				if (null != role)
					return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.GetMainRole(role.ComponentType));

				return base.UIRole;
			}
		}

        
		#region BackColor



		
		/// <summary>
		/// Draws the background color
		/// </summary>
		/// <param name="drawParams">An instance of the UIElementDrawParams structure</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			//Do Nothing.
		}
	
		#endregion BackColor

		/// <summary>
		/// The RightToLeft setting to use for this element.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return this.Control.RightToLeft; }
		}
	}
	
}
