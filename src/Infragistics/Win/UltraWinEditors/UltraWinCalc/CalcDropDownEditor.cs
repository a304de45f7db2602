using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// CalcDropDownEditor
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>CalcDropDownEditor</b> is the object used by Calculator when displaying CalcDropDown UI Elements.</p>
	/// </remarks>
	public class CalcDropDownEditor : EditorWithTextAndDropDownBase, IEmbeddableTextBoxListener
	{
		UltraCalculatorDropDown ultraCalculatorDropDown;
		private bool lastKeyDownCausedCloseUp = false;
		private bool createdDropdownControl = false;

		internal const string AppStylingSharedObjectName = "CalcDropDownEditor";

		#region Constructors
		/// <summary>
		/// Initializes a new <b>CalcDropDownEditor</b>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The DefaultOwner of the new EmbeddableEditorBase will be NULL.</p>
		/// </remarks>
		public CalcDropDownEditor() : base()
		{		
			this.ultraCalculatorDropDown = new UltraCalculatorDropDown();
			// Only a drop-down this editor created itself is disposed by it; one passed in is left
			// to its creator.
			this.createdDropdownControl = true;
		}

		/// <summary>
		/// Initializes a new <b>CalcDropDownEditor</b>
		/// </summary>
		/// <param name="control">The control to use as the dropdown editor</param>
		/// <remarks>
		/// <p class="body">The DefaultOwner of the new EmbeddableEditorBase will be NULL.</p>
		/// </remarks>
		public CalcDropDownEditor(UltraCalculatorDropDown control)
		{
			if (control == null)
			{
				// A null drop-down is rejected up front because nearly every member reaches the
				// calculator through it.
				throw new Exception(Shared.SR.GetString("LER_CalcDropDownEditor_ControlParameterCannotBeNull"));
			}

			this.ultraCalculatorDropDown = control;
		}

		/// <summary>
		/// Initializes a new <b>CalcDropDownEditor</b>
		/// </summary>
		/// <param name="defaultOwner">The editor's default owner</param>
		/// <param name="control">The control to use as the dropdown editor</param>
		public CalcDropDownEditor(EmbeddableEditorOwnerBase defaultOwner, UltraCalculatorDropDown control)
			: base(defaultOwner)
		{
			if (control == null)
			{
				throw new Exception(Shared.SR.GetString("LER_CalcDropDownEditor_ControlParameterCannotBeNull"));
			}

			this.ultraCalculatorDropDown = control;
		}
		#endregion Constructors

		#region Overridden methods
		#region ShouldCommitControlToDropValue

		/// <summary>
		/// Returns whether the value of the dropped down calculator should be committed.
		/// </summary>
		protected override bool ShouldCommitControlToDropValue
		{
			get
			{
				return this.UltraCalculatorDropDown.CalcDropDownHost.ShouldCommitControlValue();
			}
		}

		#endregion ShouldCommitControlToDropValue
		
		#region CreateEmbeddableUIElement

		/// <summary>
		/// A method for cerating an embeddable ui element.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="owner">The owner of this editor.</param>
		/// <param name="ownerContext">The context of this editor as defined by the owner.</param>
		/// <param name="includeEditElements">True if the UIElement should include editing elements.</param>
		/// <param name="reserveSpaceForEditElements">True if the UIElement should leave space for editing elements.</param>
		/// <param name="drawOuterBorders">True to draw the outer borders for the UIElement.</param>
		/// <param name="isToolTip">True if the UIElement is part of a tooltip.</param>
		/// <returns>An embeddable ui element.</returns>
		protected override EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			return new EmbeddableCalcDropDownUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		#endregion CreateEmbeddableUIElement

		#region DoDropDown

		/// <summary>
		/// Overridden. Drops the associated embeddable element.
		/// </summary>
		/// <returns>True if the drop down portion was actually dropped. False if it was not.</returns>
		protected override bool DoDropDown()
		{
			// The host is attached before dropping down so that a drop-down shared by cloned
			// editors reports back to the editor that opened it.
			this.UltraCalculatorDropDown.CalcDropDownHost.AttachToCalcDropDownEditor(this);
			return base.DoDropDown();
		}

		#endregion DoDropDown

		#region InitControlToDropValue

		/// <summary>
		/// Sets up the control with the data needed for drop down to begin
		/// </summary>
		protected override void InitControlToDropValue()
		{
			//Reset the calculator
			this.UltraCalculatorDropDown.CalcDropDownHost.ResetControl();
			// The calculator is cleared on every drop-down, so values never carry over from an
			// earlier edit.
			this.Calculator.Clear();
			if (this.UltraCalculatorDropDown.CaclulatorDropDownStyle == CaclulatorDropDownStyle.KeepCurrentValue)
			{
				try
				{
					// Parsing only checks that the text is a number; the value is then re-entered
					// one character at a time as if typed. For "-12.5" the sign is skipped
					// and "+/-" is applied afterward.
					decimal currentValue = decimal.Parse(this.TextBox.Text);
					for (int buttonIndex = this.TextBox.Text.StartsWith("-") ? 1 : 0; buttonIndex < this.TextBox.Text.Length; buttonIndex++)
						this.Calculator.PushButton(this.TextBox.Text[buttonIndex].ToString());

					if (this.TextBox.Text.StartsWith("-"))
						this.Calculator.PushButton("+/-");
				}
				catch 
				{
					// Text that cannot be parsed or keyed in leaves the calculator empty instead
					// of failing the drop-down.
					this.Calculator.Clear();
				}
			}
		}
		#endregion InitControlToDropValue
		#region GetEmbeddableElementType
		/// <summary>
		/// Returns the Type of the EmbeddableUIElementBase
		/// </summary>
		/// <returns>The Type of EmbeddableUIElementBase which this editor uses.  In this case it is <b>EmbeddableCalcDropDownUIElement</b>.</returns>
		public override System.Type GetEmbeddableElementType()
		{
			return typeof(EmbeddableCalcDropDownUIElement);
		}
        #endregion GetEmbeddableElementType
		#region OnDispose
		/// <summary>
		///   Called to dispose of any resources associated with the current
		///   instance of the EmbeddableEditorBase object.
		/// </summary>
		protected override void OnDispose()
		{
			if (createdDropdownControl && this.ultraCalculatorDropDown != null)
			{
				this.ultraCalculatorDropDown.Dispose();
			}
			base.OnDispose();
		}
		#endregion OnDispose
		#region IsInputKey
		/// <summary>
		/// Returns true if the specified key is an input key.
		/// </summary>
		/// <param name="keyData">Keys.</param>
		/// <returns>true if the specified key is an input key, otherwise false.</returns>
		public override bool IsInputKey( Keys keyData )
		{
			if (this.IsInEditMode == false)
				return false;

			// While closed, Enter and Escape are left to the owner so they can commit or cancel
			// the edit.
			if (this.IsDroppedDown == false)
			{
				if (keyData == Keys.Return ||
					keyData == Keys.Escape)
					return false;
			}
			return this.Calculator.InternalIsInputKey( keyData );
		}
		#endregion IsInputKey
		#region Value
		/// <summary>
		/// Gets/sets the Value of the Editor
		/// </summary>
		public override object Value
		{
			get
			{
				// The value can be read only in edit mode; otherwise this throws.
				if (this.IsInEditMode == false)
					throw new System.ArgumentException(Shared.SR.GetString("LE_ArgumentException_15"));
																	  
				string errorString = null;
				bool isValidConversion;
				object retValue = GetDataFilteredDestinationValue(Infragistics.Win.ConversionDirection.EditorToOwner,  out isValidConversion, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext, out errorString);
								    
				if (isValidConversion == false)
				{
					// When the conversion fails and no data filter takes over, the raw editor
					// value is returned instead of throwing.
					if (this.DataFilter == null || this.CanHandleConversionInternal(Infragistics.Win.ConversionDirection.EditorToOwner) != DefaultableBoolean.True)
					{
						if (this.EditorValue != null)
							return this.EditorValue;
					}
									
					if (errorString == null)
						throw new System.Exception(Shared.SR.GetString("LE_Exception_140"));
					else
						throw new Exception(errorString);
				}
				else
					return retValue;
			}

			set
			{
				base.Value = value;
			}
		}
		#endregion Value
		#region CanRenderType
		/// <summary>
		/// Returns True if this editor can render data of the specified type
		/// </summary>
		/// <param name="type">The type of data to check.</param>
		/// <returns>True if the editor can render data of the specified type otherwise false.</returns>
		public override bool CanRenderType(Type type)
		{			  
			if (this.DataFilter != null)
				return true;
																					
			if (null != type)
			{
				// Same type list as CanEditType; any type whose converter reaches decimal is also
				// accepted. A data filter accepts every type.
				if (typeof(decimal) == type ||
					typeof(int) == type ||
					typeof(long) == type ||
					typeof(float) == type ||
					typeof(double) == type ||
					typeof(string) == type)
				{
					return true;
				}

				TypeConverter converter = TypeDescriptor.GetConverter(type);

				if ( converter != null && converter.CanConvertTo( typeof(decimal) ) )
				{
					return true;
				}
			}

			return false;
		}
		#endregion CanRenderType
		#region CanEditType
		/// <summary>
		/// Returns True if the editor can edit the specified type.
		/// </summary>
		/// <param name="type">The type of data to check.</param>
		/// <returns>True if the editor can edit the specified type, otherwise false. </returns>
		public override bool CanEditType(Type type)
		{
			if (this.DataFilter != null)
				return true;
							  
			if (null != type)
			{
				if (typeof(decimal) == type ||
					typeof(int) == type ||
					typeof(long) == type ||
					typeof(float) == type ||
					typeof(double) == type ||
					typeof(string) == type)
				{
					return true;
				}

				TypeConverter converter = TypeDescriptor.GetConverter(type);

				if ( converter != null && converter.CanConvertTo( typeof(decimal) ) )
				{
					return true;
				}
			}

			return false;
		}
		#endregion CanEditType
		#region ControlToDrop
		/// <summary>
		/// Gets the control to drop
		/// </summary>
		protected override System.Windows.Forms.Control ControlToDrop
		{
			get
			{
				return this.UltraCalculatorDropDown.CalcDropDownHost;
			}
		}
		#endregion ControlToDrop
		#region ControlToDropValue
		/// <summary>
		/// Gets the value needed from the control its dropped to determine the value.
		/// </summary>
		protected override object ControlToDropValue
		{
			get
			{
				return this.Calculator.DisplayValue;
			}
		}
		#endregion ControlToDropValue
		#region UltraCalculatorDropDown
		/// <summary>
		/// Gets the UltraCalculatorDropDown control associated with this editor.
		/// </summary>
		protected UltraCalculatorDropDown UltraCalculatorDropDown
		{
			get
			{
				return this.ultraCalculatorDropDown;
			}
		}
		#endregion UltraCalculatorDropDown
		#region Calculator
		/// <summary>
		/// Gets the UltraCalculator control inside this editor.
		/// </summary>
		protected UltraCalculator Calculator
		{
			get
			{
				return UltraCalculatorDropDown.CalcDropDownHost.UltraCalculator;
			}
		}
		#endregion Calculator
		#region KeyDown
		void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
		{
			// Keys go to the calculator only while it is dropped down and the key is one it takes.
			if ( this.IsDroppedDown && this.Calculator.InternalIsInputKey(e.KeyData) )
			{
				this.Calculator.ProcessKeyDown(e.KeyData);
				// The AutoCloseUpOnEquals property determines whether the DropDown control 
				// will automatically close up once the equals key was pressed
				if ((e.KeyData == Keys.Return ||
					(e.KeyData == Keys.Oemplus && this.UltraCalculatorDropDown.AutoCloseUpOnEquals==true)))
				{
					// Set so the KeyPress that follows this closing key is swallowed and does not
					// reach the text box.
					this.lastKeyDownCausedCloseUp = true;
					this.CloseUp();
				}
				e.Handled = true;
			}
		}
		#endregion KeyDown
		#region KeyPress
		void IEmbeddableTextBoxListener.OnKeyPress(KeyPressEventArgs e)
		{
			if ( this.IsDroppedDown)
				e.Handled = true;
			if (this.lastKeyDownCausedCloseUp)
			{
				this.lastKeyDownCausedCloseUp = false;
				e.Handled = true;
			}
		}
		#endregion KeyPress


		#endregion Overridden methods

		#region Methods
		#region Clone
		/// <summary>
		/// Copies the state of this editor into a new instance so that it can be assigned to another element.
		/// </summary>
		/// <param name="defaultOwner">The default owner for the cloned editor.</param>
		/// <returns>A clone of this editor.</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			// The clone shares this editor's drop-down control and does not own it, so disposing
			// the clone leaves the control alive.
			CalcDropDownEditor clonedEditor = new CalcDropDownEditor(defaultOwner, this.ultraCalculatorDropDown);
			clonedEditor.InitializeFrom(this);
			
			return clonedEditor;
		}
		#endregion Clone
		#region GetAutoConvertedDestinationValue
		/// <summary>
		/// Performs built-in conversions of values.
		/// </summary>
		/// <param name="direction">The direction of the conversion.</param>
		/// <param name="sourceVal">The value to convert.</param>
		/// <param name="destinationType">The type of value we want to convert to.</param>
		/// <param name="isValidConversion">True if the conversion was performed.</param>
		/// <param name="owner">The EmbeddableEditorOwner associated with this element</param>
		/// <param name="ownerContext">The context for the EmbeddableEditorOwner associated with this element</param>
		/// <returns>The converted value or Null if the return value should not be used.</returns>
		protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, System.Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext) 			
		{
			if ( direction == ConversionDirection.EditorToOwner )
			{
				object retVal = sourceVal;
				isValidConversion = true;

				if ( retVal != null )
				{
					try
					{
						// Editor values go to the owner as decimal when the text parses; otherwise
						// the original value is passed on and still counts as a valid conversion.
						retVal = decimal.Parse(retVal.ToString());
					}
					catch
					{
						
					}
				}
				
				return retVal;
			}
			else
				return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
		}
		#endregion GetAutoConvertedDestinationValue
		#endregion Methods
	}
}
