using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Provides a control that can be used to display and edit a currency value.
    /// </summary>
    /// <remarks>	
    /// <p class="body">The <b>UltraCurrencyEditor</b> control is used to display and edit a currency value.  To format the display value, it is usually used in conjunction with the <see cref="UltraWinMaskedEdit.InputMask"/>. For more information about the use of input masks, see <see cref="Infragistics.Win.UltraWinMaskedEdit.MaskInput"/>.
    /// </p>
    /// </remarks>
    /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.MaskInput"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraCurrencyEditor.InputMask"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraPercentEditor"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraNumericEditor"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraDateTimeEditor"/>
    /// <seealso cref="Infragistics.Win.EditorWithMask"/>
    /// <seealso cref="Infragistics.Win.EditorWithMask.InputMask"/>
    /// <seealso cref="Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit"/>
    [ ToolboxItem(true) ]
	[ ToolboxBitmap(typeof(Infragistics.Win.UltraWinEditors.UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCurrencyEditor.png") ]
    [ Infragistics.Shared.ProductLicense("UltraCurrencyEditor") ]
    [ LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider)) ]
	[Designer("Infragistics.Win.UltraWinEditors.UltraNumericEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    [ DefaultProperty("Value") ]
    [ DefaultEvent("ValueChanged") ]
    [ LocalizedDescription("LD_UltraCurrencyEditor") ]
	[ System.ComponentModel.DefaultBindingProperty("Value") ]
    public class UltraCurrencyEditor : UltraNumericEditorBase, Infragistics.Shared.IUltraLicensedComponent, IEditType
	{
        #region Constants
        
        /// <summary>
        /// These defaults decide what the ShouldSerialize and Reset methods treat as unchanged;
        /// MinValue and MaxValue start unbounded.
        /// </summary>
        private const decimal defaultMinValue = decimal.MinValue;
        private const decimal defaultMaxValue = decimal.MaxValue;
        private const decimal defaultValue = decimal.Zero;

        private static readonly object EVENT_VALUEOBJECTCHANGED = new object();
        
        #endregion //Constants

		#region ValueObjectChanged Event

		/// <summary>
		/// Event fired when the <see cref="UltraNumericEditor.ValueObject"/> property is changed.
		/// </summary>
		[ LocalizedDescription("LD_UltraNumericEditorBase_E_ValueChanged") ]
		public event System.EventHandler ValueObjectChanged
		{ 
			add
			{						
				this.Events.AddHandler(EVENT_VALUEOBJECTCHANGED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_VALUEOBJECTCHANGED, value);
			}
		}

		#endregion // ValueObjectChanged Event

		#region Private Vars

		private Infragistics.Shared.UltraLicense				license = null;

        // For perf reasons, keep track of currently set min and max values.
        //
        protected decimal controlMinValue = defaultMinValue;
        /// <summary>
        /// Kept as fields so range checks avoid going through the property getters.
        /// </summary>
        protected decimal controlMaxValue = defaultMaxValue;

        /// <summary>
        /// Null is tracked separately from editorValue, so a zero value and an empty editor can be
        /// told apart.
        /// </summary>
        private bool valueIsNull = false;
        
        #endregion //Private Vars

		#region Constructor/Destructor/Finalizers

        /// <summary>
        /// Creates a new instance of an UltraCurrencyEditor control.
        /// </summary>
        public UltraCurrencyEditor() 
        {
			// Add a license validation step to the editor.
			//
            try
            {
				// A missing license file is swallowed, leaving license null; any other validation
				// failure still propagates out of the constructor.
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraCurrencyEditor), this) as Infragistics.Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
        }
        #endregion //Constructor/Destructor/Finalizers

        #region Public Properties
        /// <summary>
        /// Sets or gets the current value in the editor as a decimal value.
        /// </summary>
        /// <returns>
        /// If the control is not in edit mode, returns the value stored in the editor as a decimal value.
        /// If the control is in edit mode, returns the text being edited in the editor, as a decimal value.
        /// This can be useful when calling the validate method in edit mode to determine if the text being edited is currently a valid value that can be stored in the editor.
        /// </returns>
        /// <exception cref="System.Exception">If the value being set does not fall between <b>MaxValue</b> and <b>MinValue</b>.</exception>
        /// <seealso cref="ValueObject"/>
        /// <seealso cref="MinValue"/>
        /// <seealso cref="MaxValue"/>
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_Value") ]			
		[ LocalizedCategory("LC_Data") ]
		[ Bindable(true) ]
		public decimal Value
		{
			get
			{
                // Null and DBNull both read as zero, so this property cannot tell an empty editor
                // from a zero value; use ValueObject for that.
                object o = Editor.GetDataFilteredDestinationValue( ValueObject, ConversionDirection.OwnerToEditor, EditorOwner, this );
                if ( null == o || o is System.DBNull )
					return decimal.Zero;

				return Convert.ToDecimal( o, this.FormatProvider  );
			}
			set
			{
                // Verify the min and max value.
                //
                if ( !this.IsValueWithinMinMaxRange( value ) )
                    throw new Exception( Infragistics.Shared.SR.GetString( "LE_V2_Exception_4" ) );

                // The range check above runs on the raw decimal before any data filter converts
                // it.
                object newValue = Editor.GetDataFilteredDestinationValue( value, ConversionDirection.EditorToOwner, 
                    this.EditorOwner, this );
                
                // Remember whether the value was null and then reset valueIsNull member var 
                // because below we are comparing the new value with Value property
                // which will now not return null.
                // 
                bool originalValueIsNull = this.valueIsNull;

                // Cleared before the comparison below, since Value would otherwise keep reporting
                // zero for a null editor.
                this.valueIsNull = false;

                if ( this.Editor.IsInEditMode )
				{
                    // While the editor is raising its own value change, only the stored value is
                    // updated, so the editor is not written back to mid-notification.
                    if ( !this.isProcessingEditorValueChanged )
					{	
                        this.ValueObject = newValue;
					}							
					else
					{
                        this.editorValue = newValue;
					}
						
					// In edit mode the value is stored without the change notification, element
					// refresh or select-all flag of the path below.
					return;
				}

                // The comparison and the second range check use the unfiltered decimal, while
                // ValueObject receives the filtered value.
                decimal currentValue = Convert.ToDecimal( value, this.FormatProvider );

                // Also check whether valueIsNull has changed, since in that case the editor
                // value has actually changed.
                // 
                if ( currentValue != this.Value || originalValueIsNull != this.valueIsNull )
                {
                    if (!this.IsValueWithinMinMaxRange(currentValue))
                        throw new Exception(Infragistics.Shared.SR.GetString("LE_V2_Exception_4"));

                    // This tells the editor to select all of the text the next time it displays it.
                    //
                    this.selectAllInGotFocus = true;

                    this.ValueObject = newValue;

                    if ( this.Editor.IsInEditMode && !this.isProcessingEditorValueChanged )
                        this.Editor.Value = this.editorValue;

					// Also invalidate the child elements because the text is actually being set,
					// and may need to be redrawn with a different appearance.
					//
					if ( null != this.UIElement )
					{
						this.UIElement.DirtyChildElements( true );
						this.UIElement.VerifyChildElements( true );
					}

                    // Notified last, after the element has been rebuilt with the new text.
                    this.NotifyPropChange( PropertyID.Value );
                }
			}
		}

        /// <summary>
		/// Returns or sets the minimum allowable value for an UltraCurrencyEditor. 
        /// </summary>
        /// <value>The minimum value that this control can contain.</value>
        /// <remarks>	
        /// <p class="body">This property specifies the minimum value that the UltraCurrencyEditor can contain.</p>
        /// <p class="body">This property allows you to guarantee that the value provided will fall within a specified range. If a user attempts to enter a value below the Minimum value, the control will throw an exception.</p>
        /// <p class="body">This property can be set in the designer and can also be set and retrieved via code.
        /// </p>
        /// </remarks>
        /// <seealso cref="MaxValue"/>
        /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraCurrencyEditor.Value"/>
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_MinValue") ]
		[ LocalizedCategory("LC_Behavior") ]
		public decimal MinValue
        {
			get 
            {
                return this.controlMinValue;
			}
			set 
            {
                if ( value != this.controlMinValue )
                {
                    this.controlMinValue = value;
                    this.NotifyPropChange( PropertyID.MinValue );
                }

                // Marked as explicitly set even when the value is unchanged; only ResetMinValue
                // clears the flag, and MaxValue keeps no such flag.
                this.isMinValueExplicitlySet = true;
			}
        }

        /// <summary>
        /// Returns or sets the maximum allowable value for an UltraCurrencyEditor. 
        /// </summary>
        /// <value>The maximum value that this control can contain.</value>
        /// <remarks>	
        /// <p class="body">This property specifies the maximum value that the UltraCurrencyEditor can contain.</p>
        /// <p class="body">This property allows you to guarantee that the value provided will fall within a specified range. If a user attempts to enter a value above the Maximum value, the control will throw an exception.</p>
        /// <p class="body">This property can be set in the designer and can also be set and retrieved via code.
        /// </p>
        /// </remarks>
        /// <seealso cref="MinValue"/>
        /// <seealso cref="UltraCurrencyEditor.Value"/>
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_MaxValue") ]
		[ LocalizedCategory("LC_Behavior") ]
		public decimal MaxValue
        {
			get 
            {
                return this.controlMaxValue;
			}
			set 
            {
                // Neither limit checks the current value, and MinValue is not compared with
                // MaxValue, so setting a range can leave the stored value outside it.
                if ( value != this.controlMaxValue )
                {
                    this.controlMaxValue = value;
                    this.NotifyPropChange( PropertyID.MaxValue );
                }
			}
        }

        /// <summary>
        /// Returns or sets the value as a System.Object.
        /// </summary>
        /// <value>The value stored in the editor.</value>
        /// <exception cref="System.Exception">If the value being set is outside the range of values specified by <b>MaxValue</b> and <b>MinValue</b> or if the value can't be converted to a numeric value.</exception>
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        [ Browsable( false ) ]
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_ValueObject") ]
		[ LocalizedCategory("LC_Data") ]
		[ Bindable( true ) ]
		public object ValueObject
		{
			get 
            {
                if ( this.valueIsNull )
                    return null;

                return this.editorValue;
			}
			set 
            {
				// The incoming value is filtered owner-to-editor for validation, then back
				// editor-to-owner, but the unfiltered value is what gets stored below.
				object convertedValue = Editor.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, EditorOwner, this );

                // If the value is non-null, convert it to decimal value. All numeric types can directly
                // be convertible to decimal value.
                //
                if ( null != convertedValue && !( convertedValue is System.DBNull ) )
                {
                    // Convert to a decimal number
                    convertedValue = Convert.ToDecimal( convertedValue, this.FormatProvider  );

                    // After Convert.ToDecimal the type is always decimal, so a value that cannot
                    // be converted throws from the conversion before reaching this check.
                    if ( !Infragistics.Win.Utilities.IsNumericType( convertedValue.GetType( ) ) )
                        throw new Exception( Infragistics.Shared.SR.GetString("LER_UltraCurrencyEditor_Exception_ValueObject") );

                    // If ValueObject is outside of bounds then throw an exception
                    if (!this.IsValueWithinMinMaxRange(convertedValue))
                        throw new Exception( Infragistics.Shared.SR.GetString("LE_UltraCurrencyEditor_P_ValueObjectOutOfRange"));
                }

                convertedValue = Editor.GetDataFilteredDestinationValue( convertedValue, ConversionDirection.EditorToOwner, EditorOwner, this );
              
                // Null and DBNull take this path: the element is dirtied and ValueObject notified
                // before editorValue is cleared, then ValueChanged fires only outside edit mode.
                if ( null == value || value is System.DBNull )
                {
                    // If the value is already null then we don't have to do anything.
                    //
                    if ( this.valueIsNull )
                        return;

                    this.valueIsNull = true;

					// UIElement is used without a null check here, unlike the Value setter.
					this.UIElement.DirtyChildElements( true );

                    this.NotifyPropChange( PropertyID.ValueObject );
                    this.editorValue = null;

                    // Fire the value changed event only if in non-edit mode.
                    //
					if ( this.Editor.IsInEditMode )
					{
						this.Editor.Value = null;
					}
					else
						this.FireValueChanged( new EventArgs( ) );
                
                    return;
                }

                try
                {

                    if ( null == value || value is System.DBNull )
                    {
                        this.valueIsNull = true;
                    }
	                else
	                {
                        // The previous value is kept so that, outside edit mode, ValueChanged
                        // fires only when the new value differs by object.Equals; a boxed int 5
                        // and decimal 5 count as different.
                        object currentValue = this.editorValue;
                        this.editorValue = value;
                        this.valueIsNull = false;
                        
	                    if( this.Editor.IsInEditMode)
	                    {
	                        if ( !this.isProcessingEditorValueChanged )
	                            this.Editor.Value = value;
	                    }
	                    else
	                    {
		                    bool isDifferent;

                            isDifferent = !object.Equals(currentValue, value);

	                        if ( isDifferent )
	                            this.FireValueChanged( EventArgs.Empty ); 
	                    }
                    }

                    this.NotifyPropChange( PropertyID.ValueObject );
                }
                catch (Exception )
                {
					// Any exception from the assignment, including one thrown by a ValueChanged
					// handler, is replaced by this generic conversion error and the original
					// exception is lost.
					throw new Exception( Infragistics.Shared.SR.GetString("LER_UltraCurrencyEditor_Exception_ValueObject") );
				}
			}
		}

		/// <summary>
		/// Returns or sets the amount by which the value will change when the spinner is clicked.
		/// </summary>
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_SpinIncrement") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DefaultValue( null ) ]
		public decimal? SpinIncrement
		{
			get
			{
				object val = this.GetEditor( ).SpinIncrement;
				// Null means no explicit step is set; any stored value is converted to decimal on
				// read.
				return null == val ? null : Convert.ToDecimal( val );
			}
			set
			{
                EditorWithMask editor = this.GetEditor( );

                object prevSpinIncrement = editor.SpinIncrement;

                // An unchanged increment, including null to null, returns early so no notification
                // is raised.
                if ( ( null == prevSpinIncrement && null == value ) ||
                     ( null != prevSpinIncrement && value == Convert.ToDecimal( prevSpinIncrement ) ) )
                    return;

                editor.SpinIncrement = value;

				// A separate editor copy, when present, is kept in step so both apply the same
				// step.
				if ( this.HasExternalEditor )
					this.EditorCopy.SpinIncrement = value;

				this.NotifyPropChange( UltraWinMaskedEdit.PropertyIds.SpinIncrement );
			}
		}

		#endregion //Public Properties

		#region Protected Properties

		/// <summary>
		/// Used to get the object that ownes the editor.  Normally this will return the object itself but for certain objects such as the UltraGridBand, the editor is owned by the embeddable object.
		/// </summary>
		protected internal override NumericEditorOwnerBase Owner
		{ 
			get
			{
				// Created lazily, so the owner exists even if CreateEmbeddableEditorOwner has not
				// run yet.
				if ( null == this.embeddableOwner )
					this.embeddableOwner = new CurrencyEditorOwner( this ); 
				
				return this.embeddableOwner; 
			}
		}

		#endregion Protected Properties

        #region Protected Internal Properties

		#region InternalValue

		/// <summary>
		/// Returns the ol' EditorValue of the masked editor.
		/// </summary>
		/// <remarks>
		/// This is used in the UltraCalc where we don't want to pass in the transformed values.
        /// This also permits a null value to be set unlike the 'value' property which throws
        /// an exception.  
		/// </remarks>
		protected internal override object InternalValue 
        {    
            get
            {
                return this.ValueObject;
            }    
            
            set
            {
                // Unlike Value, this setter accepts null, which only sets the null flag without
                // refreshing the element or raising events.
                value = Editor.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, 
                    EditorOwner, this );

				// A null value simply makes the value of the editor become null.
				// 
				if ( null == value || value is System.DBNull )
                {
					if ( this.valueIsNull )
						return;

					this.valueIsNull = true;
					return;
				}
				else
				{
                    // Convert the value to decimal.
                    //
                    decimal val = Convert.ToDecimal( value, FormatProvider );

                    // If the editor is currently displaying an out of range value, bring it back
                    // into range before setting the new value.
                    
                    if ( val < this.controlMinValue )
                    {
                        if ( this.Value < this.controlMinValue )
                            this.Value = this.controlMinValue;
                    }
                    else
                    {
                        if ( val > this.controlMaxValue )
                        {
                            if ( this.Value > this.controlMaxValue )
                                this.Value = this.controlMaxValue;
                        }
                    }

                    // Value performs the range check, so an out-of-range value throws here after
                    // any correction above.
                    this.Value = val;
				}
            }
        }

		#endregion // InternalValue
        #region InternalMinValue/InternalMaxValue

        /// <summary>
        /// Used internally by the UW Calculator.
        /// </summary>
        protected internal override object InternalMinValue
        {
            get { return this.MinValue; }
        }

        /// <summary>
        /// Used internally by the UW Calculator.
        /// </summary>
        protected internal override object InternalMaxValue
        {
            get { return this.MaxValue; }
        }

        #endregion // InternalMinValue/InternalMaxValue
		
		#endregion // Protected Internal Properties

		#region Private Properties

        // Gets the decimal value from the editor value.
        //
        internal decimal DecimalValue 
        {
            get
            {
                // A null editorValue converts to zero here, so a null editor reads as zero.
                return Convert.ToDecimal( this.editorValue, this.FormatProvider );
            }
        }

		#endregion // Private Properties

		#region Protected Methods

		#region OnValueChanged

		/// <summary>
		/// Called when the value has changed.
		/// </summary>
		/// <param name="args">EventArgs containing the value. Call this.GetEditInfo() to get the edit info object being edited in the editor.</param>
		protected override void OnValueChanged( System.EventArgs args )
		{
			// reset the valueIsNull variable if the editor is valid and doesn't have null value
			if ( this.Editor.IsValid && null != this.Editor.Value )
				this.valueIsNull = false;

			base.OnValueChanged( args );
		}

		#endregion // OnValueChanged

		#region FireValueChanged

		/// <summary>
		/// Fires the ValueChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected internal override void FireValueChanged( EventArgs e )
		{
			// ValueChanged handlers run before ValueObjectChanged handlers, which receive the same
			// event args.
			base.FireValueChanged( e );
			( this.Events[EVENT_VALUEOBJECTCHANGED] as EventHandler )?.Invoke( this, e );
		}

		#endregion // FireValueChanged

		#endregion //Protected Methods

		#region Public Methods

        #region ResetValue/ResetMinValue/ResetMaxValue
        /// <summary>
        /// Resets the value of the editor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetValue()
        {
            // Do this instead of setting the value to 0 so the 'dirty' flag does not
            // trigger the Serialization process.
            //
            this.editorValue = decimal.Zero;
            
            // Writing the field directly avoids the change notification that would mark the
            // control as modified; mainElement is used without a null check.
            this.mainElement.DirtyChildElements();
        }
        
        /// <summary>
        /// Resets the min value of the editor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetMinValue()
        {
            this.controlMinValue = defaultMinValue;
            
            this.mainElement.DirtyChildElements();
            
            // Cleared after the reset so MinValue counts as not set explicitly again.
            this.isMinValueExplicitlySet = false;
        }
        
        /// <summary>
        /// Resets the max value of the editor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetMaxValue()
        {
            this.controlMaxValue = defaultMaxValue;
            
            this.mainElement.DirtyChildElements();
        }
        #endregion //ResetValue/ResetMinValue/ResetMaxValue

        #region ShouldSerializeXXX methods

        /// <summary>
        /// Returns true if the value should be serialized.
        /// </summary>
        /// <returns></returns>
		protected bool ShouldSerializeValue()
        {
            // A null editor reads as zero through DecimalValue, so it is not serialized either.
            return this.DecimalValue != decimal.Zero;
        }

        /// <summary>
        /// Returns true if the MinValue should be serialized.
        /// </summary>
        /// <returns></returns>
		protected bool ShouldSerializeMinValue()
        {
            return this.controlMinValue != defaultMinValue;
        }

        /// <summary>
        /// Returns true if the MaxValue should be serialized.
        /// </summary>
        /// <returns></returns>
		protected bool ShouldSerializeMaxValue()
        {
            return this.controlMaxValue != defaultMaxValue;
        }
        #endregion //ShouldSerializeXXX methods

        // UltraCurrencyEditor needs to use CurrencyEditorOwner instead of NumericEditorOwner.
        //
		#region CreateEmbeddableEditorOwner

		/// <summary>
		/// Used to create the editor owner for the editor.
		/// </summary>
		protected internal override void CreateEmbeddableEditorOwner( )
		{
			// Replaces any owner already created by the lazy Owner getter.
			this.embeddableOwner = new CurrencyEditorOwner( this );
		}

		#endregion // CreateEmbeddableEditorOwner

        #endregion Methods

		#region Hidden/Browsable(false)/NonSerialized Properties

		#region About

		/// <summary>
		/// <b>For backward compatibility only. Do not use this property.</b>
		/// </summary>
		[ DesignOnly( true ) ]
		[ LocalizedDescription("LD_UltraCurrencyEditor_P_About") ]
		[ LocalizedCategory("LC_Design") ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ ParenthesizePropertyName( true )]
		[ Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public object About 
        {
			get { return null;  }
		}

		#endregion //About

		#region License
		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get { return this.license; }
		}
		#endregion // IUltraLicensedComponent.License

		#endregion //Hidden/Browsable(false)/NonSerialized Properties

		#region OnEditorCreated

		/// <summary>
		/// Called when the editor is created.
		/// </summary>
		/// <param name="editor"><see cref="Infragistics.Win.EmbeddableEditorBase"/> being created.</param>
        /// <param name="controlEditor">Indicates whether this editor is a control editor.  Set this to false if the designer or a collection owns this editor, otherwise set it to true.  This is called by the control if this is true.</param>
        protected override void OnEditorCreated( EmbeddableEditorBase editor, bool controlEditor )
		{
			base.OnEditorCreated( editor, controlEditor );
		}

		#endregion //OnEditorCreated

		#region IEditType

		Type IEditType.EditType 
		{ 
			get 
			{
				// Always return decimal type.
				//
				return typeof( decimal );
			} 
        }

		#endregion //IEditType

        #region CreateComponentRole

		/// <summary>
		/// Creates and returns a <see cref="ComponentRole"/> for the associated component.
		/// </summary>
		/// <returns>A <see cref="ComponentRole"/> instance</returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraCurrencyEditor );
		}

        #endregion // CreateComponentRole
	}
}
