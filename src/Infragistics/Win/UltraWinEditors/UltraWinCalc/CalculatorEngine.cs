#region usings

using System;
using System.Collections;
using System.Globalization;

using Infragistics.Shared;

using Microsoft.VisualBasic;

#endregion usings

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
    /// <summary>
    /// Represents the CalculatorEngine used to create new CalculatorEngine objects.
    /// <p class="body">The CalculatorEngine is used for dynamically changing calculator functionality, appearance, and operation.</p>
    /// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton"/>
    /// <seealso cref="Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorButtonPanel"/>
    public class CalculatorEngine
    {
        #region Member Variables
        /// <summary>
        /// Set by the pending and immediate calculations and read once at the end of PushButton, so
        /// AfterCalculationComplete fires at most once per button press. It is reset after every
        /// press.
        /// </summary>
        private bool calculationPerformed = false;

        /// <summary>
        /// Holds the entry stack, newest first. Index 0 is the value being entered or shown, index
        /// 1 the operator, index 2 the earlier operand. For example, after pressing 2, + and 3 it
        /// reads [3, +, 2]. Use the ButtonArrayList property so the list is created on first use.
        /// </summary>
        private ArrayList			buttonArrayList			= null;
		
		private bool				errorHasOccured			= false;

		/// <summary>
		/// Memory counts as empty when its key equals this value (see HasMemoryValue), so storing 0
		/// looks the same as MemoryClear.
		/// </summary>
		private const	string		MemoryValueButtonKey	= "0";

		/// <summary>
		/// Maximum length of the key typed so far. Further digit presses beep instead of appending
		/// (see IsCurrentValueAtMax).
		/// </summary>
		private const	int			DecimalStringCap		= 32;

		/// <summary>
		/// Recorded in PushButton's finally block, even when the press is cancelled or ignored. The
		/// next numeric press reads it through ShouldClearExistingText.
		/// </summary>
		private CalculatorButton	lastButtonPushed		= null;

		private string				decimalSymbol			= ".";
		private bool				autoDetectDecimalSymbol	= true;

		private string				groupSymbol				= ",";
		private bool				autoDetectGroupSymbol	= true;

        private int					groupSize				= 3;

        private bool				digitGrouping			= true;

        /// <summary>
        /// These two remember the last "=" operands so that pressing "=" again repeats the
        /// operation. For example, 2 + 3 = gives 5, and a second = gives 5 + 3 = 8. An empty Key on
        /// either one means there is nothing to repeat.
        /// </summary>
        private CalculatorButton	lastUsedPendingCalculationOperator = new CalculatorButton("", CalculatorButtonType.Operator);
        private CalculatorButton	lastPendingValue		= new CalculatorButton("", CalculatorButtonType.Numeric);

		private string				errorText				= "";

		private CalculatorButton	memoryValue				= new CalculatorButton(CalculatorEngine.MemoryValueButtonKey, CalculatorButtonType.Numeric);

		/// <summary>
		/// Sign the user asked for with +/-, as 1 or -1. It lets a negative sign be shown on a
		/// value that is still zero. It is set back to 1 by operators, by clearing and when a
		/// result is zero.
		/// </summary>
		private int					dummySignValue			= 1;

		#endregion Member Variables

		#region Events
		public event BeforeButtonClickedEventHandler			BeforeButtonClicked;

		public event EventHandler								AfterCalculationComplete;

		public event BeforeCalculatePendingEventHandler			BeforeCalculatePending;

		public event EventHandler								AfterCalculatePending;

		public event BeforeCalculateImmediateEventHandler		BeforeCalculateImmediate;

		public event EventHandler								AfterCalculateImmediate;

		public event BeforeDefaultCalculationFailEventHandler	DefaultCalculationFail;

		public event BeforeCalculateImmediateEventHandler		BeforeActionButtonPressed;

		public event EventHandler								AfterActionButtonPressed;

		public event CalculatorButtonEventHandler				AfterButtonClicked;
		#endregion Events

		#region Serialization Methods
		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeAutoDetectDecimalSymbol() { return this.AutoDetectDecimalSymbol != true; }

		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeAutoDetectGroupSymbol() { return this.AutoDetectGroupSymbol != true; }

		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeDigitGrouping() { return this.DigitGrouping != true; }

		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeGroupSize() { return this.GroupSize != 3; }

		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeDecimalSymbol()
		{
			// With auto-detect on, the getter ignores the stored symbol, so there is nothing worth
			// persisting.
			if ( this.AutoDetectDecimalSymbol )
				return false;

			NumberFormatInfo nfi = CultureInfo.CurrentCulture.GetFormat( typeof(NumberFormatInfo) ) as NumberFormatInfo;

			if ( null != nfi )
				return this.DecimalSymbol != nfi.NumberDecimalSeparator;

			return false;
		}

		/// <summary>
		/// Determines if the value should be serialized
		/// </summary>
		public bool ShouldSerializeGroupSymbol()
		{
			if ( this.AutoDetectGroupSymbol )
				return false;

			NumberFormatInfo nfi = CultureInfo.CurrentCulture.GetFormat( typeof(NumberFormatInfo) ) as NumberFormatInfo;

			if ( null != nfi )
				return this.GroupSymbol != nfi.NumberGroupSeparator;

			return false;
		}

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetDigitGrouping() { this.DigitGrouping = true; }

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetAutoDetectDecimalSymbol() { this.AutoDetectDecimalSymbol = true; }

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetAutoDetectGroupSymbol() { this.AutoDetectGroupSymbol = true; }

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetGroupSize() { this.GroupSize = 3; }

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetDecimalSymbol()
		{
			NumberFormatInfo nfi = CultureInfo.CurrentCulture.GetFormat( typeof(NumberFormatInfo) ) as NumberFormatInfo;

			this.decimalSymbol = ( nfi != null ) ? nfi.NumberDecimalSeparator : ".";
		}

		/// <summary>
		/// Resets the value to default
		/// </summary>
		public void ResetGroupSymbol()
		{
			NumberFormatInfo nfi = CultureInfo.CurrentCulture.GetFormat( typeof(NumberFormatInfo) ) as NumberFormatInfo;

			// Falls back to "." when no NumberFormatInfo is available. This is the same fallback
			// that ResetDecimalSymbol uses.
			this.groupSymbol = ( nfi != null ) ? nfi.NumberGroupSeparator : ".";
		}
		#endregion Serialization Methods

		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="CalculatorEngine"/>
		/// </summary>
		public CalculatorEngine() : base()
		{
		}
		#endregion Constructors

		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets/sets the <see cref="CalculatorEngine.GroupSymbol">thousands separator</see> that 
		/// will be used when the control processes the <see cref="CalculatorEngine.DisplayString">display text</see>.
		/// </summary>
		/// <remarks>
		/// When the CalculatorEngine processes the display text, the value of this property is inserted 
		/// between the digit groups. This value will be ignored if the <see cref="CalculatorEngine.AutoDetectGroupSymbol">AutoDetectGroupSymbol</see>
		/// property is true
		/// </remarks>
		public string GroupSymbol
		{
			get 
			{ 
				// The culture's currency separator is used, not the number separator. The
				// ShouldSerialize methods compare against the number separator.
				if( this.autoDetectGroupSymbol )
				{
					// use current user's culture info
					return NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator;
				}
                
				return groupSymbol;
			}
			set 
			{ 
				groupSymbol = value;
			}
		}

		/// <summary>
		/// Gets/sets a value indicating whether the <see cref="CalculatorEngine.GroupSymbol">thousands separator</see> will
		/// be taken from the thread's default NumberFormatInfo
		/// </summary>
		public bool AutoDetectGroupSymbol
		{
			get 
			{
				return this.autoDetectGroupSymbol;
			}
			set 
			{
				this.autoDetectGroupSymbol = value;
			}
		}

		/// <summary>
		/// Gets/sets the decimal symbol that will be used when the control processes the 
		/// <see cref="CalculatorEngine.DisplayString">display text</see>.
		/// </summary>
		/// <remarks>
		/// When the CalculatorEngine processes the display text, any instances of the '.' character will be 
		/// replaced by the value of this property. This value will be ignored if the <see cref="CalculatorEngine.AutoDetectDecimalSymbol">AutoDetectDecimalSymbol</see>
		/// property is true.
		/// </remarks>
		public string DecimalSymbol
		{
			get 
			{ 
				if( this.autoDetectDecimalSymbol )
				{
					// use current user's culture info
					return NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
				}
				return decimalSymbol;
			}
			set 
			{ 
				decimalSymbol = value;
			}
		}

		/// <summary>
		/// Gets/sets a value indicating whether the <see cref="CalculatorEngine.DecimalSymbol">decimal symbol</see> will
		/// be taken from the thread's default NumberFormatInfo
		/// </summary>
		public bool AutoDetectDecimalSymbol
		{
			get 
			{
				return this.autoDetectDecimalSymbol;
			}
			set 
			{
				this.autoDetectDecimalSymbol = value;
			}
		}

		/// <summary>
		/// The number of digits to be displayed before each group separator. Typically 3.
		/// </summary>
		/// <exception cref="ArgumentException"> is thrown when an attempt is made to set 
		/// <see cref="CalculatorEngine.GroupSize"/> to a negative integer.
		/// </exception>
		public int GroupSize
		{
			get { return this.groupSize; }
			set 
			{
				if ( value < 0 )
				{
					// Zero is allowed and turns grouping off in FormatDisplayString. Negative
					// values throw.
					throw new System.ArgumentException( Shared.SR.GetString( "LER_UltraWinCalculator_GroupSize_Exception" ) );
				}

				this.groupSize = value;
			}
		}

		/// <summary>
		/// The string that is displayed for the calculator.  The Display text can contain numeric, 
		/// decimal and thousands seperator characters.
		/// </summary>
		public string DisplayString
		{
			get
			{
				// Return the error text if the calculation fails.
				// 
				if ( this.errorHasOccured )
					return this.errorText;

				// the first numeric item in the button list is the value (or result) displayed on the 
				// calculator.
				for ( int i = 0; i < this.ButtonArrayList.Count; i++ )
				{
					// The list is newest first, so the first numeric item is the current entry, or
					// the result of the last calculation.
					if ( ((CalculatorButton)this.ButtonArrayList[ i ]).Type == CalculatorButtonType.Numeric )
						return FormatDisplayString( ((CalculatorButton)this.ButtonArrayList[ i ]).Key );
				}

				return "0" + this.DecimalSymbol;
			}
		}

		/// <summary>
		/// Gets/sets a value that indicates whether digit groups should be displayed.
		/// </summary>
		public bool DigitGrouping
		{ 
			get { return this.digitGrouping; }
			set { this.digitGrouping = value; }
		}

		/// <summary>
		/// The value contained in the calculator's screen in the form of a decimal.
		/// </summary>
		public decimal DisplayValue
		{
			get
			{
				decimal returnValue;

				try
				{
					// if we're showing a number or previous result, return its value
					if ( this.CurrentValue != null &&
						this.CurrentValue.Key.Length > 0 )
					{
						// Keys are always kept with '.' as the decimal point, whatever the display
						// symbol is. That is why they are parsed with the invariant
						// FormatProvider.
						returnValue = decimal.Parse( 
							this.CurrentValue.Key, 
							this.FormatProvider );
					}
					else
					{
						returnValue = decimal.Zero;
					}
				}
				catch
				{
					string curVal = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
					string prevVal = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
					string curOp = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

					// A key that does not parse puts the engine into the error state unless a
					// DefaultCalculationFail handler cancels it. The getter then returns zero
					// instead of throwing.
					FireCalculationFailEvent(
						SR.GetString( "LDR_UltraCalculator_Exception_UnableToConvertToDecimal" ),
						new string[]
							{
								curVal,
								prevVal
							},
							curOp );

					returnValue = decimal.Zero;
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Perform the CE action - clears the last number pushed and resets the calculator.
		/// </summary>
		public void ClearEntry()
		{
			// Does nothing when the top of the stack is an operator or the list is empty.
			if ( this.HasCurrentValue )
			{
				// clear the error state before clearing entry contents
				if ( this.errorHasOccured )
					this.ClearAll();

				this.CurrentValue.Key = "0";
			}

			this.dummySignValue = 1;
		}

		/// <summary>
		/// Performs the back-space action - backs up one character from the last number pushed.
		/// </summary>
		public void BackSpace()
		{
			if ( this.HasCurrentValue &&
				this.CurrentValue.Key.Length > 0 )
			{
				if ( this.CurrentValue.Key.Length == 1 )
				{
					this.CurrentValue.Key = "0";
				}
				else if ( this.CurrentValue.Key[ this.CurrentValue.Key.Length - 1] == '.' )
				{
					// Removes two characters, so the digit before the point goes with it. For
					// example, "12." becomes "1".
					this.CurrentValue.Key = this.CurrentValue.Key.Substring( 0, this.CurrentValue.Key.Length-2 );
				}
				else
				{
					this.CurrentValue.Key = this.CurrentValue.Key.Substring( 0, this.CurrentValue.Key.Length-1 );

					// If only a non-digit character such as the - sign is left, reset the value
					// and set the dummySignValue to 1.
					//
					if ( 1 == this.CurrentValue.Key.Length && !char.IsNumber( this.CurrentValue.Key, 0 ) )
					{
						this.CurrentValue.Key = "0";
						this.dummySignValue = 1;
					}
				}
			}
		}

		/// <summary>
		/// Performs the equivelent of pushing the clear button, resetting the calculator.
		/// </summary>
		public void ClearAll()
		{
			// clear the error state
			this.errorHasOccured = false;
			// The remembered "=" operands are cleared as well, so a later "=" cannot repeat a
			// calculation from before the clear.
			this.ButtonArrayList.Clear();
			this.ResetLastPendingOperators();
			this.dummySignValue = 1;
		}

		/// <summary>
		/// Adds the current value in the calculator engine's screen to the value contained in Memory.
		/// </summary>
		public void MemoryAdd()
		{
			if ( !this.HasCurrentValue )
				return;

			// Both keys are tried as decimal first. If either one fails, for example a double
			// result like "1E+30", the sum is done in double.
			bool parseAsDecimal = true;
			try
			{
				decimal dummyValue = decimal.Parse( this.CurrentValue.Key, this.FormatProvider );
				dummyValue = decimal.Parse( this.MemoryValue.Key, this.FormatProvider );
			}
			catch
			{
				parseAsDecimal = false;
			}

			try
			{
				// parse as double if constructing as decimal fails.
				if ( parseAsDecimal )
				{
					decimal number = 0;
					if ( this.CurrentValue != null &&
						this.CurrentValue.Key != "" )
						number = decimal.Parse( this.CurrentValue.Key,
							this.FormatProvider );
					this.MemoryAdd( number );
				}
				else
				{
					double number = double.Parse( this.CurrentValue.Key, this.FormatProvider );
					double memVal;
					if ( this.MemoryValue.Key != null &&
						this.MemoryValue.Key.Length > 0 )
						memVal = double.Parse( this.MemoryValue.Key,
							this.FormatProvider );
					else
						memVal = 0.0;
					memVal = memVal + number;
					this.MemoryValue.Key = memVal.ToString( this.FormatProvider );
				}

			}
			catch
			{
				string curVal = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
				string prevVal = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
				string curOp = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

				FireCalculationFailEvent(
					SR.GetString( "LDR_UltraCalculator_Exception_UnableToConvertToDecimal" ),
					new string[]
				{
					curVal,
					prevVal
				},
					curOp );
			}
		}

		/// <summary>
		/// Adds a value to the current value stored in Memory.
		/// </summary>
		/// <param name="number">The value to add.</param>
		public void MemoryAdd( decimal number )
		{
			try
			{
				decimal memVal = 0;
				// An empty key is treated as zero. A key that does not parse lands in the catch
				// block and raises the calculation-fail event.
				if ( this.MemoryValue.Key != "" )
					memVal = decimal.Parse( this.MemoryValue.Key,
						this.FormatProvider );

				memVal = memVal + number;

				// Formatted with the invariant culture, the same culture the reads use, so the
				// result parses back the same way.
				this.MemoryValue.Key = memVal.ToString( this.FormatProvider );
			}
			catch
			{
				string curVal = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
				string prevVal = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
				string curOp = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

				FireCalculationFailEvent(
					SR.GetString( "LDR_UltraCalculator_Exception_UnableToConvertToDecimal" ),
					new string[]
				{
					curVal,
					prevVal
				},
					curOp );
			}
		}

		/// <summary>
		/// Resets the memory value to "0".
		/// </summary>
		public void MemoryClear()
		{
			this.memoryValue.Key = CalculatorEngine.MemoryValueButtonKey;
		}

		/// <summary>
		/// The current calculator memory button.
		/// </summary>
		public CalculatorButton MemoryValue
		{
			get { return this.memoryValue; }
			set { this.memoryValue = value; }
		}

		/// <summary>
		/// Stores the current number in the screen as the calculator memory value.
		/// </summary>
		public void MemoryStore()
		{
			if ( this.HasCurrentValue )
			{
				// Does nothing when the top of the stack is an operator, so pressing MS right
				// after "+" keeps the old memory.
				this.memoryValue.Key = (string) this.CurrentValue.Key.Clone();
			}
		}

		/// <summary>
		/// Stores a number as the calculator memory value.
		/// </summary>
		/// <param name="number">The number to store.</param>
		public void MemoryStore( decimal number ) { this.memoryValue.Key = number.ToString( this.FormatProvider ); }

		/// <summary>
		/// Stores a string as the calculator's memory value.
		/// </summary>
		/// <param name="stringValue">The string to store.</param>
		public void MemoryStore( string stringValue ) { this.memoryValue.Key = stringValue; }

		/// <summary>
		/// Recalls the value from memory and displays it in the calculator engine's screen.
		/// </summary>
		public void MemoryRecall()
		{
			if ( this.HasCurrentValue )
			{
				this.CurrentValue.Key = (string) this.memoryValue.Key.Clone();
			}
			else
			{
				// With an operator on top, the recalled value is pushed as a new entry above it
				// and becomes the next operand.
				this.CurrentValue = new CalculatorButton( this.memoryValue.Key, CalculatorButtonType.Numeric );
			}
		}

		/// <summary>
		/// Determines if an error has occured in the calculator engine.
		/// </summary>
		public bool HasErrorOccurred { get { return this.errorHasOccured; } }

		/// <summary>
		/// Determines if a value is stored in the calculator engine's memory.
		/// </summary>
		public bool HasMemoryValue
		{ 
			get
			{
				string memValue = this.memoryValue == null ? string.Empty : this.memoryValue.Key;
				// Null, empty and "0" all count as no memory value.
				if ( !string.IsNullOrEmpty( memValue ) )
					return !string.Equals( this.memoryValue.Key, MemoryValueButtonKey );
				return false;
			}
		}

		/// <summary>
		/// Imitates clicking of a calculator button.
		/// </summary>
		public void PushButton( CalculatorButton calcButton )
		{
			// fire BeforeButtonClicked event
			OnBeforeButtonClickedEventArgs e = new OnBeforeButtonClickedEventArgs( calcButton );
			// Handlers may cancel the press or replace the button through e.Button. The engine
			// works on a copy, so later changes to the key do not reach the handler's object.
			this.OnBeforeButtonClicked( this, e );

			// cancel press if necessary
			if ( e.Cancel )
				return;

			try
			{
				CalculatorButton button = new CalculatorButton( e.Button.Key, e.Button.Type );

				// allow Action Buttons to fire even in the Error state							
				if ( this.errorHasOccured && button.Type != CalculatorButtonType.ActionButton )
				{
					return;
				}

				switch ( button.Type )
				{
					case CalculatorButtonType.Numeric:
						{
							// if a previous Action Button was pressed and a "clear text" action was selected then clear the button array list
							if ( ShouldClearExistingText )
							{
								this.ResetLastPendingOperators();
								this.ButtonArrayList.Clear();
							}

							if ( IsStringNumeric( button.Key ) || button.Key == "." )
							{
								if ( this.HasCurrentValue )
								{
									if ( this.CurrentValue.Key.Length > 1 )
									{
										char frontChar = this.CurrentValue.Key[ 0 ];
										// Removes a leading zero that has no decimal point. For
										// example, "05" becomes "5", while "0.5" is kept.
										if ( frontChar.ToString() == "0" && Strings.InStr( this.CurrentValue.Key, ".", Microsoft.VisualBasic.CompareMethod.Text ) == 0 )
											this.CurrentValue.Key = this.CurrentValue.Key.Substring( 1 );
									}

									// stop entry of multiple "." chars in the numeric string
									if ( button.Key == "." &&
										this.CurrentValue.Key.IndexOf( "." ) > -1 )
										return;

									// allow entry of multiple zeros into the text box
									// but only if a decimal point has been entered	
									if ( button.Key == "0" &&
										this.CurrentValue.Key.IndexOf( "0" ) == 0 &&
					                    this.CurrentValue.Key.IndexOf( "." ) == -1 &&
										this.CurrentValue.Key.IndexOf( "0" ) > -1 )
									{
											// Stops a second leading zero from being added to an
											// integer "0", so "00" is never entered.
											return;
									}

									// beep instead of appending once the value has reached its maximum length
									if ( this.IsCurrentValueAtMax )
									{
										System.Media.SystemSounds.Beep.Play();
									}
									else
									{
										this.CurrentValue.Key += button.Key;
									}
								}
								else
								{
									// There is no numeric entry on top (the list is empty or its
									// top is an operator), so this digit starts a new operand.
									this.ButtonArrayList.Insert( 0, button );
								}
							}

							break;
						}
					case CalculatorButtonType.ActionButton:
						{
							this.PerformActionButton( button );
							break;
						}
					case CalculatorButtonType.Operator:
						{
							this.dummySignValue = 1;

							// Chained operators work like this: 2 + 3 * first reduces to 5, then
							// pushes "*" on top of the result.
							if ( this.HasCurrentValue && this.ListHasOperator && this.HasPreviousValue )
							{
								this.PerformPendingCalculations();
							}
							else if ( this.ListHasOperator )
							{
								this.CurrentOperator = button;
								// Returns early so the remembered "=" operands are left as they
								// are.
								return;
							}

							if ( this.HasCurrentValue )
							{
								this.ButtonArrayList.Insert( 0, button );
							}

							// A new operator cancels any "=" repetition.
							this.ResetLastPendingOperators();
							break;
						}
					case CalculatorButtonType.OperatorImmediateAction:
						{
							if ( button != null )
							{
								if ( button.Key == "" )
									button.Key = "0";

								this.PerformImmediateCalculation( button.Key );
							}

							this.ResetLastPendingOperators();
							break;
						}
					case CalculatorButtonType.OperatorPerformImmediateThenPendingCalculations:
						{
							if ( button != null )
							{
								if ( button.Key == "" )
									button.Key = "0";

								this.PerformImmediateCalculation( button.Key );

								// Used for keys that act on the current value and then finish the
								// pending operation.
								if ( this.ListHasOperator )
									this.PerformPendingCalculations();
							}

							this.ResetLastPendingOperators();
							break;
						}
					case CalculatorButtonType.OperatorPerformPendingCalculations:
						{
							this.dummySignValue = 1;

							if ( this.ListHasOperator )
							{
								if ( this.HasCurrentValue &&
									this.IsStringNumeric( this.CurrentValue.Key ) &&
									this.ListHasOperator )
								{
									// Captures the operand and operator before
									// PerformPendingCalculations clears the list. A later bare "="
									// uses them.
									this.lastPendingValue = this.CurrentValue;
									this.lastUsedPendingCalculationOperator = this.CurrentOperator;
								}

								this.PerformPendingCalculations();
							}
							else if ( this.HasLastPendingOperators )
							{
								// Rebuilds the stack as [last operand, operator, result], so the
								// repeated "=" applies result op operand.
								this.ButtonArrayList.Insert( 0, this.lastUsedPendingCalculationOperator );
								this.ButtonArrayList.Insert( 0, this.lastPendingValue );

								this.PerformPendingCalculations();
							}
							break;
						}
				}

				// Checked here, once per press, after all the work for this button is done.
				if ( this.calculationPerformed )
					OnAfterCalculationComplete( this, new EventArgs() );
				this.calculationPerformed = false;
			}
			finally
			{
				// Runs even on the early returns above, so AfterButtonClicked fires for cancelled
				// and ignored presses too.
				lastButtonPushed = calcButton;
				this.OnAfterButtonClicked( new CalculatorButtonEventArgs( calcButton ) );
			}
		}

		#endregion Public Properties

		#region Protected/Non-Public Properties

		/// <summary>
		/// Checks to see if a string is numeric
		/// </summary>
		/// <param name="number">The number to check.</param>
		/// <returns>True if every character is a digit, '.', '-', '+' or 'E'.</returns>
		protected bool IsStringNumeric( string number )
		{
			// char-by-char comparison; IsNumeric and InStr do not consider locales, 
			// so "3,.53" would be considered numeric.	
			for ( int i = 0; i < number.Length; i++ )
			{
				// The check is one character at a time. Commas and culture symbols fail it, which
				// keeps a group separator out of keys.
				if ( !char.IsNumber( number, i ) && number[ i ] != '.' && number[ i ] != '-' && number[ i ] != '+' && number[ i ] != 'E' )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Converts a string to a representation used by the control.
		/// </summary>
		/// <param name="displayText">The text to format.</param>
		/// <returns>The formatted display text.</returns>
		protected virtual string FormatDisplayString( string displayText )
		{
			if ( this.IsStringNumeric( displayText ) )
			{
				// The index is into the raw key, which uses '.' as its decimal point.
				var decimalIndex = displayText.IndexOf( "." );

				// Add a 0 infront of a decimal point if one doesn't already exist
				if ( displayText == "" )
					displayText = "0" + DecimalSymbol;
				else if ( decimalIndex == -1 )
					displayText = displayText + this.DecimalSymbol; // add decimal symbol to end of the text if it isn't there
				else if ( decimalIndex == 0 )
					displayText = displayText.Insert( 0, "0" ); // add zero if string begins with "."
				// From here on, the text uses the display decimal symbol.
				displayText = displayText.Replace( ".", this.DecimalSymbol );

				// Handle digit grouping
				decimalIndex = displayText.IndexOf( this.DecimalSymbol );

				if ( this.GroupSize > 0 )
				{
					// Groups are inserted only when the integer part is longer than one group. The
					// length of the fraction plus the symbol is left out of the count.
					if ( this.DigitGrouping && displayText.Length > this.GroupSize + ( displayText.Length - decimalIndex ) )
					{
						// Inserts from right to left, so the positions still to be used do not
						// move. For example, "1234567." gets a separator at 4 and then at 1,
						// giving "1,234,567.".
						for ( int i = displayText.Length - ( displayText.Length - decimalIndex ) - this.GroupSize;
							i > 0;
							i -= this.GroupSize )
						{
							displayText = displayText.Insert( i, this.GroupSymbol );
						}
					}

					// if the number is signed and a grouping separator follows the sign
					// then remove the group separator.
					 if ( displayText.Length > 2 &&
                        ( displayText[ 0 ] == '-' || displayText[ 0 ] == '+' ) )
                    {
                        // The loop can place a separator right after a sign. For example,
                        // "-123456." becomes "-,123,456.", and this step turns it into
                        // "-123,456.".
                        if ( displayText[ 1 ].ToString( ) == this.GroupSymbol )
                        {
                            var sign = displayText[ 0 ];
							displayText = sign.ToString( )
								+ displayText.Substring( 2 );
                        }
                    }
				}

				// also handle Exceptions here if the decimal.parse fails
				try
				{
					// If this.dummySignValue is negative then add a negative sign to the display text.
					//
                    var negativeSign = NumberFormatInfo.CurrentInfo.NegativeSign;
					// The parse only acts as a gate. If the current key does not parse, the sign
					// is not added.
					var decVal = decimal.Parse(
						this.CurrentValue.Key,
						this.FormatProvider );

					// Adds the user's +/- sign to a value whose text has no negative sign yet,
					// such as zero after +/-. It also writes the sign into the key, so reading
					// DisplayString changes state.
					if ( this.dummySignValue < 0 &&
						Strings.InStr( displayText, negativeSign, CompareMethod.Text ) == 0 )
					{
						displayText = negativeSign + displayText;
						this.CurrentValue.Key = negativeSign + this.CurrentValue.Key;
					}
				}
				catch
				{
				}
			}

			return displayText;
		}

		/// <summary>
		/// Gets/sets the current calcuator Value.
		/// </summary>
		protected CalculatorButton CurrentValue
		{
			get
			{
				if ( this.HasCurrentValue )
					return (CalculatorButton) this.ButtonArrayList[ 0 ];

				// Without a numeric entry on top, this returns a new button that is not in the
				// list. Changing its Key has no lasting effect.
				return new CalculatorButton( "0", CalculatorButtonType.Numeric );
			}
			set
			{
				if ( this.HasCurrentValue )
				{
					this.ButtonArrayList[ 0 ] = value;
				}
				else
				{
					this.ButtonArrayList.Insert( 0, value );
				}
			}
		}

		/// <summary>
		/// Gets/sets the current calcuator operation.
		/// </summary>
		protected CalculatorButton CurrentOperator
		{
			get
			{
				if ( this.ListHasOperator )
					return (CalculatorButton) this.ButtonArrayList[ 1 ];
				else
					return null;
			}
			set
			{
				if ( this.ListHasOperator )
				{
					for ( int i = 0; i < this.ButtonArrayList.Count; i++ )
					{
						// Replaces the first operator found, which is the one nearest the top.
						if ( ( (CalculatorButton) this.ButtonArrayList[ i ] ).Type == CalculatorButtonType.Operator )
						{
							this.ButtonArrayList[ i ] = value;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets the previous calcuator value.
		/// </summary>
		protected CalculatorButton PreviousValue
		{
			get
			{
				if ( this.HasPreviousValue )
					return (CalculatorButton) this.ButtonArrayList[ 2 ];

				return new CalculatorButton( "0", CalculatorButtonType.Numeric );
			}
			set
			{
				if ( this.HasCurrentValue )
				{
					this.ButtonArrayList[ 2 ] = value;
				}
				else
				{
					this.ButtonArrayList.Insert( 2, value );
				}
			}
		}

		/// <summary>
		/// Determines if the calculator has a current value.
		/// </summary>
		protected bool HasCurrentValue
		{
			get
			{
				// True only when the newest item is numeric. An operator on top means the next
				// operand has not been started yet.
				if ( this.ButtonArrayList.Count > 0 &&
					( ( (CalculatorButton) this.ButtonArrayList[ 0 ] ).Type == CalculatorButtonType.Numeric ) )
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Determines if the calculator has a previous value.
		/// </summary>
		protected bool HasPreviousValue
		{
			get
			{
				// Counts numeric items, not positions. Two numbers anywhere in the list are
				// enough.
				int numericItems = 0;
				for ( int i = 0; i < this.ButtonArrayList.Count; i++ )
				{
					if ( ( (CalculatorButton) this.ButtonArrayList[ i ] ).Type == CalculatorButtonType.Numeric )
					{
						numericItems++;
						if ( numericItems == 2 )
							return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Determines if the List has an Operator in it.
		/// </summary>
		protected bool ListHasOperator
		{
			get
			{
				for ( int i = 0; i < this.ButtonArrayList.Count; i++ )
				{
					if ( ( (CalculatorButton) this.ButtonArrayList[ i ] ).Type == CalculatorButtonType.Operator )
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Returns the Button ArrayList or creates a new one if necessary.
		/// </summary>
		protected ArrayList ButtonArrayList
		{
			get
			{
				if ( this.buttonArrayList == null )
				{
					// button array list can only contain three items at any one time,
					// so initialize the list to the max size it could grow to.
					this.buttonArrayList = new ArrayList( 3 );
				}

				return this.buttonArrayList;
			}
		}

		/// <summary>
		/// Fires the calculate fail event and stops calculations
		/// </summary>
		/// <param name="errorMessage">Current error message.</param>
		/// <param name="values">String array containing key and previous key values.</param>
		/// <param name="operation">Last operation performed.</param>
		protected void FireCalculationFailEvent( string errorMessage, string[] values, string operation )
		{
			// The flag is set before the handler runs, so the handler sees the engine in the error
			// state. Cancelling clears the flag and drops the message.
			this.errorHasOccured = true;

			OnDefaultCalculationFailEventArgs e = new OnDefaultCalculationFailEventArgs( errorMessage, values, operation );
			this.OnDefaultCalculationFail( this, e );

			if ( !e.Cancel )
			{
				// The handler may rewrite the message. DisplayString shows this text while the
				// error lasts.
				this.errorText = e.ErrMsg;
			}
			else
			{
				this.errorHasOccured = false;
			}
		}

		#region Performing Calculations

		private void PerformActionButton( CalculatorButton button )
		{
			OnCalculateImmediateEventArgs e = new OnCalculateImmediateEventArgs( this.CurrentValue.Key, button.Key );
			OnBeforeActionButtonPressed( this, e );

			if ( !e.Cancel )
			{
				// In the error state, M+ and MS are skipped, while MR, MC, Backspace, C and CE
				// still run, so the user can recover.
				if ( !this.errorHasOccured )
				{
					// A handler may change the value through e.CurrentValue before the action
					// runs.
					this.CurrentValue.Key = e.CurrentValue;

					if ( button.Key == "M+" )
						this.MemoryAdd();
					else if ( button.Key == "MS" )
						this.MemoryStore();
				}

				if ( button.Key == "MR" )
					this.MemoryRecall();
				else if ( button.Key == "MC" )
					this.MemoryClear();
				else if ( button.Key == "Backspace" )
					this.BackSpace();
				else if ( button.Key == "C" )
					this.ClearAll();
				else if ( button.Key == "CE" )
					this.ClearEntry();

				OnAfterActionButtonPressed( this, new EventArgs() );
				return;
			}
			else
			{
				// A cancelled action still keeps a value the handler changed, and After fires only
				// in that case.
				if ( e.CurrentValue != this.CurrentValue.Key )
				{
					this.CurrentValue.Key = e.CurrentValue;

					OnAfterActionButtonPressed( this, new EventArgs() );
				}
			}
		}

		private void PerformPendingCalculations()
		{
			if ( this.ListHasOperator && this.HasCurrentValue && this.HasPreviousValue )
			{
				// Calculating with decimal values
				bool parseAsDecimal = true;
				// This first parse only chooses between decimal and double. Values that overflow
				// decimal fall back to double.
				decimal number;
				decimal prevNumber;
				try
				{
					number = decimal.Parse( this.CurrentValue.Key,
						this.FormatProvider );

					prevNumber = decimal.Parse( this.PreviousValue.Key,
						this.FormatProvider );
				}
				catch
				{
					parseAsDecimal = false;
				}

				bool cancelledByUser = false;

				// Empty operands count as zero both in the event arguments and in the calculation.
				if ( this.PreviousValue.Key == "" )
					this.PreviousValue.Key = "0";

				if ( this.CurrentValue.Key == "" )
					this.CurrentValue.Key = "0";

				OnCalculatePendingEventArgs eventArgs = new OnCalculatePendingEventArgs( this.CurrentValue.Key, this.PreviousValue.Key, this.CurrentOperator.Key );
				this.OnBeforeCalculatePending( this, eventArgs );
				cancelledByUser = eventArgs.Cancel;

				if ( !cancelledByUser )
				{
					try
					{
						// Handlers may replace the operands. Operands that are not numeric are
						// dropped silently, with no result and no error.
						if ( this.IsStringNumeric( eventArgs.CurrentValue ) &&
							this.IsStringNumeric( eventArgs.PreviousValue ) )
						{
							try
							{
								// the values come from the event arguments; parse them as decimal,
								// or as double if decimal conversion failed
								object calcValue = null;
								object prevValue = null;

								if ( parseAsDecimal )
								{
									calcValue = decimal.Parse( eventArgs.CurrentValue, this.FormatProvider );
									prevValue = decimal.Parse( eventArgs.PreviousValue, this.FormatProvider );
								}
								else
								{
									calcValue = double.Parse( eventArgs.CurrentValue, this.FormatProvider );
									prevValue = double.Parse( eventArgs.PreviousValue, this.FormatProvider );
								}

								switch ( this.CurrentOperator.Key )
								{
									case "/":						// Dividing
										// Dividing a decimal by zero throws. The inner catch turns
										// that into a calculation-fail event using the exception
										// message.
										if ( parseAsDecimal )
											calcValue = (decimal) prevValue / (decimal) calcValue;
										else
											calcValue = (double) prevValue / (double) calcValue;
										break;
									case "*":						// Multiplying
										if ( parseAsDecimal )
											calcValue = (decimal) prevValue * (decimal) calcValue;
										else
											calcValue = (double) prevValue * (double) calcValue;
										break;
									case "-":						// Subtracting
										if ( parseAsDecimal )
											calcValue = (decimal) prevValue - (decimal) calcValue;
										else
											calcValue = (double) prevValue - (double) calcValue;
										break;
									case "+":						// Adding
										if ( parseAsDecimal )
											calcValue = (decimal) prevValue + (decimal) calcValue;
										else
											calcValue = (double) prevValue + (double) calcValue;
										break;
								}

								// Reset button array list to empty state ( no buttons )
								this.ButtonArrayList.Clear();

								// Create new CalculatorButton and add it to the button array list
								string key;
								if ( !parseAsDecimal )
								{
									double calcValInDouble = (double) calcValue;
									// Written with the invariant culture so the key keeps '.' as
									// its decimal point.
									key = calcValInDouble.ToString( this.FormatProvider );
								}
								else
								{
									decimal calcValInDecimal = (decimal) calcValue;
									key = calcValInDecimal.ToString( this.FormatProvider );
								}
								CalculatorButton newButton = new CalculatorButton( key, CalculatorButtonType.Numeric );
								this.ButtonArrayList.Insert( 0, newButton );

								// set if a calculation was performed to true, for the AfterCalculationComplete event

								this.calculationPerformed = true;

								OnAfterCalculatePending( this, new EventArgs() );
							}
							catch ( Exception ex )
							{
								string currentValue = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
								string previousValue = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
								string currentOperator = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

								this.FireCalculationFailEvent(
									ex.Message,
									new string[]
									{
										currentValue,
										previousValue
									},
									currentOperator );
							}
						}
					}
					catch
					{
						string currentValue = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
						string previousValue = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
						string currentOperator = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

						FireCalculationFailEvent(
							SR.GetString( "LDR_UltraCalculator_Exception_UnableToConvertToDecimal" ),
							new string[]
					{
						currentValue,
						previousValue
					},
							currentOperator );
					}
				}
				else
				{
					// A cancelled calculation only replaces the stack when the handler changed the
					// current value. The new value becomes the single entry.
					if ( eventArgs.CurrentValue != this.CurrentValue.Key )
					{
						this.ButtonArrayList.Clear();
						CalculatorButton newButton = new CalculatorButton( eventArgs.CurrentValue, CalculatorButtonType.Numeric );
						this.ButtonArrayList.Insert( 0, newButton );

						// set the calculation performed flag for the AfterCalculationComplete event
						this.calculationPerformed = true;

						OnAfterCalculatePending( this, new EventArgs() );
					}
				}
			}
		}

		private void ResetLastPendingOperators()
		{
			// Clears the keys instead of replacing the objects. The "=" branch may have aliased
			// these fields to buttons in the list, so their keys are cleared in place.
			this.lastPendingValue.Key = "";
			this.lastUsedPendingCalculationOperator.Key = "";
		}

		private bool HasLastPendingOperators
		{
			get
			{
				// Both parts must be set for a bare "=" to repeat anything.
				return ( this.lastPendingValue.Key != "" &&
					this.lastUsedPendingCalculationOperator.Key != "" );
			}
		}

		private void PerformImmediateCalculation( string operation )
		{
			// If someone typed in a pending calculations operator followed by a + / -, that should not result
			// in an empty display line.
			//
			bool shouldDisplayLine = false;

			if ( this.HasCurrentValue )
			{
				// Default OnCalculateImmediateEventArgs.Cancel to false
				bool cancelledByUser = false;

				OnCalculateImmediateEventArgs eventArgs = new OnCalculateImmediateEventArgs( this.CurrentValue.Key, operation );
				this.OnBeforeCalculateImmediate( this, eventArgs );
				cancelledByUser = eventArgs.Cancel;

				if ( !cancelledByUser )
				{
					bool parseAsDecimal = true;

					// Get the current value string
					string calcValString = eventArgs.CurrentValue;

					// A value that is only the decimal symbol (the user typed just a point) is
					// treated as zero.
					if ( calcValString != null && ( calcValString.Trim( ) == "." || calcValString.Trim( ) == this.DecimalSymbol ) )
						calcValString = "0";

					try
					{
						// Test parse. For 1/x it also tries the division in decimal. Any failure
						// sends the calculation to double.
						decimal dummyValue = decimal.Parse( calcValString, this.FormatProvider );

						// for the reciprocal operator check that the division can be done as a decimal
						if ( operation == "1/x" )
							dummyValue = decimal.One / dummyValue;
					}
					catch ( Exception ex )
					{
						parseAsDecimal = false;

						if ( ex is DivideByZeroException )
						{
							// Check whether the current number in the calculator is zero.
							var numerator = Double.Parse

								( this.CurrentValue.Key

								// remove any grouping symbols from the number before parsing
								.Replace( ",", string.Empty )

								, FormatProvider );

							// When 1/x is applied to a nonzero value that decimal cannot invert,
							// double is used.
							if ( numerator != 0 )
							{
								parseAsDecimal = false; // we must not allow decimal to attempt this operation, throws decimal overflow exception
							}
						}
					}

					try
					{
				// A non-numeric value from a handler skips the operation, and no After event
				// fires.
				if ( this.IsStringNumeric( eventArgs.CurrentValue ) )
				{
					// Initialize the object to null
					object dummyValue = null;

					if ( parseAsDecimal )
						dummyValue = decimal.Parse( calcValString, this.FormatProvider );
					else
						dummyValue = double.Parse( calcValString, this.FormatProvider );

					switch ( operation )
					{
						case "sqrt":
							// Handle square root calcs using square root function
							double doubleSqrt;
							try
							{
								// Square root is always computed in double and then converted back
								// when working in decimal. A negative input gives NaN, and
								// converting NaN to decimal throws, which raises the fail event.
								doubleSqrt = double.Parse( eventArgs.CurrentValue, this.FormatProvider );

								doubleSqrt = System.Math.Sqrt
									( doubleSqrt );

								if ( parseAsDecimal )
									dummyValue = (decimal) doubleSqrt;
								else
									dummyValue = doubleSqrt;
							}
							catch ( Exception ex )
							{
								string currentValue = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
								string previousValue = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
								string currentOperator = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

								FireCalculationFailEvent(
									ex.Message,
									new string[]
									{
										currentValue,
										previousValue
									},
									currentOperator );
							}
							break;
						case "%":
							if ( parseAsDecimal )
							{
								try
								{
									// The percentage is taken of the previous operand. For
									// example, with 200 + 10 %, the value becomes 200 * 0.10 = 20.
									// Without a previous operand, PreviousValue is "0", so the
									// result is 0.
									decimal prevValue = Convert.ToDecimal( this.PreviousValue.Key, FormatProvider );

									decimal percentCalcValue = (decimal) dummyValue * .01m;

									dummyValue = prevValue * percentCalcValue;
								}
								catch
								{
									dummyValue = decimal.Zero;
								}
							}
							else
							{
								try
								{
									double prevValue = Convert.ToDouble( this.PreviousValue.Key, FormatProvider );

									double percentCalcValue = (double) dummyValue * .01;

									dummyValue = prevValue * percentCalcValue;
								}
								catch
								{
									dummyValue = 0.0;
								}
							}
							break;
						case "1/x":
							try
							{
								if ( parseAsDecimal )
									dummyValue = decimal.One / (decimal) dummyValue;
								else
									dummyValue = 1.0 / (double) dummyValue;
							}
							catch
							{
								// If the decimal division fails (for example on zero), it is
								// retried in double. 1.0 / 0 gives Infinity there instead of
								// throwing.
								parseAsDecimal = false;
								dummyValue = double.Parse( eventArgs.CurrentValue, this.FormatProvider );
								dummyValue = 1.0 / (double) dummyValue;

							}
							break;
						case "+/-":
							// The requested sign is tracked separately, because negating zero
							// leaves no visible sign in the key.
							this.dummySignValue = this.dummySignValue * -1;

							bool isCalcValueZero = false;

							if ( parseAsDecimal )
								isCalcValueZero = (decimal) dummyValue == 0;
							else
								isCalcValueZero = (double) dummyValue == 0;

							if ( isCalcValueZero )
							{
								// Keeps the key as zero instead of writing "-0".
								// FormatDisplayString then shows the sign from dummySignValue.
								shouldDisplayLine = true;
							}

							if ( parseAsDecimal )
								dummyValue = (decimal) dummyValue * decimal.MinusOne;
							else
								dummyValue = (double) dummyValue * -1;
							break;
					}

					// unless the current display line should be kept, store the result as the current value
					if ( !shouldDisplayLine )
					{
						// Set the current calcButton key to the calculation
						if ( parseAsDecimal )
						{
							// A zero result resets the requested sign, so a later display does not
							// prefix "-" to zero.
							this.dummySignValue = ( (decimal) dummyValue == decimal.Zero ) ? 1 : this.dummySignValue;
							this.CurrentValue.Key = ( (decimal) dummyValue ).ToString( this.FormatProvider );
						}
						else
						{
							this.dummySignValue = ( (double) dummyValue == 0 ) ? 1 : this.dummySignValue;
							this.CurrentValue.Key = ( (double) dummyValue ).ToString( this.FormatProvider );
						}
					}
					else if ( this.dummySignValue > 0 )
					{
						// Remove the sign added to the CurrentValue
						this.CurrentValue.Key = this.CurrentValue.Key.Replace( "-", string.Empty );
					}

					// set if a calculation was performed to true, for the AfterCalculationComplete event
					this.calculationPerformed = true;

					OnAfterCalculateImmediate( this, new EventArgs() );
				}
					}
					catch ( Exception ex )
					{
						string currentValue = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
						string previousValue = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
						string currentOperator = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;

						this.FireCalculationFailEvent(
							ex.Message,
							new string[]
								{
									currentValue,
									previousValue
								},
								currentOperator );
					}
				}
				else
				{
					// As in the pending case, a cancelled calculation applies only a value the
					// handler changed.
					if ( eventArgs.CurrentValue != this.CurrentValue.Key )
					{
						this.CurrentValue.Key = eventArgs.CurrentValue;

						// set the calculation performed flag for the AfterCalculationComplete event
						this.calculationPerformed = true;

						OnAfterCalculateImmediate( this, new EventArgs() );
					}
				}
			}
		}

		#endregion	// Performing Calculations

		#region Firing Events

		#region OnBeforeCalculatePending

		private void OnBeforeCalculatePending( object sender, OnCalculatePendingEventArgs e ) { this.OnBeforeCalculatePending( e ); }
		/// <summary>
		/// This method is called before pending calculations are evaluated. Referencing the properties of the argument is the preferred way of altering calculation values.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnBeforeCalculatePending( OnCalculatePendingEventArgs e )
		{
			if ( this.BeforeCalculatePending != null ) this.BeforeCalculatePending( this, e );
		}

		#endregion // OnBeforeCalculatePending

		#region OnAfterCalculatePending

		private void OnAfterCalculatePending( object sender, EventArgs e ) { this.OnAfterCalculatePending( e ); }
		/// <summary>
		/// This method is called after pending calculations are evaluated.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnAfterCalculatePending( EventArgs e )
		{
			if ( this.AfterCalculatePending != null ) this.AfterCalculatePending( this, e );
		}

		#endregion // OnAfterCalculatePending

		#region OnBeforeCalculateImmediate

		private void OnBeforeCalculateImmediate( object sender, OnCalculateImmediateEventArgs e ) { this.OnBeforeCalculateImmediate( e ); }
		/// <summary>
		/// This method is called before immediate calculations are evaluated. Referencing the properties of the argument is the preferred way of altering calculation values.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnBeforeCalculateImmediate( OnCalculateImmediateEventArgs e )
		{
			if ( this.BeforeCalculateImmediate != null ) this.BeforeCalculateImmediate( this, e );
		}

		#endregion // OnBeforeCalculateImmediate

		#region OnAfterCalculateImmediate

		private void OnAfterCalculateImmediate( object sender, EventArgs e ) { this.OnAfterCalculateImmediate( e ); }
		/// <summary>
		/// This method is called after immediate calculations are evaluated.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnAfterCalculateImmediate( EventArgs e )
		{
			if ( this.AfterCalculateImmediate != null ) this.AfterCalculateImmediate( this, e );
		}

		#endregion // OnAfterCalculateImmediate

		#region OnAfterCalculationComplete

		private void OnAfterCalculationComplete( object sender, EventArgs e ) { this.OnAfterCalculationComplete( e ); }
		/// <summary>
		/// This method is called after calculations are evaluated.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnAfterCalculationComplete( EventArgs e )
		{
			if ( this.AfterCalculationComplete != null ) this.AfterCalculationComplete( this, e );
		}

		#endregion // OnAfterCalculationComplete

		#region OnBeforeButtonClicked

		private void OnBeforeButtonClicked( object sender, OnBeforeButtonClickedEventArgs e ) { this.OnBeforeButtonClicked( e ); }
		/// <summary>
		/// This method is called before any Calculator button click. Referencing the properties of the argument is the preferred way of altering calculation values.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnBeforeButtonClicked( OnBeforeButtonClickedEventArgs e )
		{
			if ( this.BeforeButtonClicked != null ) this.BeforeButtonClicked( this, e );
		}

		#endregion // OnBeforeButtonClicked

		#region OnBeforeActionButtonPressed

		private void OnBeforeActionButtonPressed( object sender, OnCalculateImmediateEventArgs e ) { this.OnBeforeActionButtonPressed( e ); }
		/// <summary>
		/// This method is called before any action is performed. Referencing the properties of the argument is the preferred way of altering calculation values.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnBeforeActionButtonPressed( OnCalculateImmediateEventArgs e )
		{
			if ( this.BeforeActionButtonPressed != null ) this.BeforeActionButtonPressed( this, e );
		}

		#endregion // OnBeforeActionButtonPressed

		#region OnAfterActionButtonPressed

		private void OnAfterActionButtonPressed( object sender, EventArgs e ) { this.OnAfterActionButtonPressed( e ); }
		/// <summary>
		/// This method is called after a calculation action is complete.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnAfterActionButtonPressed( EventArgs e )
		{
			if ( this.AfterActionButtonPressed != null ) this.AfterActionButtonPressed( this, e );
		}

		#endregion // OnAfterActionButtonPressed

		#region OnDefaultCalculationFail

		private void OnDefaultCalculationFail( object sender, OnDefaultCalculationFailEventArgs e ) { this.OnDefaultCalculationFail( e ); }
		/// <summary>
		/// This method is called if an action results in an error.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnDefaultCalculationFail( OnDefaultCalculationFailEventArgs e )
		{
			if ( this.DefaultCalculationFail != null ) this.DefaultCalculationFail( this, e );
		}

		#endregion // OnDefaultCalculationFail

		#region OnAfterButtonClicked

		/// <summary>
		/// This method is called after any CalculatorButton is clicked.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnAfterButtonClicked( CalculatorButtonEventArgs e )
		{
			if ( this.AfterButtonClicked != null ) this.AfterButtonClicked( this, e );
		}

		#endregion // OnAfterButtonClicked

		#endregion	// Firing Events

		internal bool IsCurrentValueAtMax
		{
			get
			{
				// Counts every character in the key, including any sign and decimal point. For
				// example, "-0.5" has length 4.
				if ( this.CurrentValue.Key.Length >= DecimalStringCap )
				{
					return true;
				}
				return false;
			}
		}

		internal bool HandleParseError( string invalidText, out string errorMessage )
		{
			string curVal = ( null == this.CurrentValue ) ? string.Empty : this.CurrentValue.Key;
			string prevVal = ( null == this.PreviousValue ) ? string.Empty : this.PreviousValue.Key;
			string curOp = ( null == this.CurrentOperator ) ? string.Empty : this.CurrentOperator.Key;


			// Handlers may cancel the failure. The return value tells the caller whether the
			// engine is still in the error state.
			this.FireCalculationFailEvent( SR.GetString( "LDR_UltraCalculator_Exception_UnableToParse", invalidText ), new string[] { curVal, prevVal }, curOp );
			errorMessage = this.errorText;
			return this.errorHasOccured;
		}

		internal bool ShouldClearExistingText
		{
			get
			{
				if ( this.lastButtonPushed == null )
					return false;

				// These keys leave a finished value on screen, so the next digit replaces it
				// instead of appending.
				switch ( this.lastButtonPushed.Key )
				{
					case "M+":
					case "MR":
					case "MS":
					case "MC":
					case "%":
					case "sqrt":
					case "1/x":
					case "=":
						return true;
				}

				return false;
			}
		}
		#endregion	// Non-Public Properties

		#endregion	// Properties

		#region CalculatorEngine Private Members
		/// <summary>
		/// Keys are always parsed and written with the invariant culture. The culture symbols are
		/// applied only for display.
		/// </summary>
		internal System.IFormatProvider FormatProvider { get { return System.Globalization.CultureInfo.InvariantCulture; } }
		#endregion
	}
}
