#region Using directives

using Infragistics.Win.UltraWinEditors.UltraWinCalc;
using Infragistics.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

#endregion

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// A Windows UltraCalculatorDropDown object.<br></br>
	/// <p class="body">The <see cref="UltraCalculatorDropDown"/> object allows the user to insert a variety of numeric values using the popup numeric calculator.  The value dispalyed in the text area of the <see cref="UltraCalculatorDropDown"/> displays the formatted result of the calculator's computation.</p>    	
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraCalculatorDropDown is an object that was made using the EmbeddableEditorObject. This allows the UltraCalculatorDropDown to be both a pop up calculator in a text box or an embedded calculator in a grid.</p>
	/// </remarks>
	/// <seealso cref="UltraCalculatorDropDown.Editor"/>	
	[Designer("Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDownDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCalculatorDropDown.png")]
	[DefaultEvent("ValueChanged")]
	[DefaultProperty("Buttons")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
    [LocalizedDescription("LD_UltraCalculatorDropDown")]
	public class UltraCalculatorDropDown : EditorWithTextDropDownControlBase, IProvidesEmbeddableEditor, IUltraLicensedComponent
    {
		#region Private Members
		private System.ComponentModel.Container components = null;
		private UltraLicense license;
		private bool autoCloseUpOnEquals = false;
		private const CalculatorDropDownStyle defaultCalculatorDropDownStyle = CalculatorDropDownStyle.ResetToZero;
		/// <summary>
		/// These values must stay equal to the dropDownSize initializer, because serialization and
		/// reset compare against them.
		/// </summary>
		private readonly Size defaultDropDownSize = new Size(256, 210);
		protected CalcDropDownHost calcDropDownHostValue = null;
		private CalculatorDropDownStyle calculatorDropDownStyle = CalculatorDropDownStyle.ResetToZero;
		private Size dropDownSize = new Size(256, 210);
		#endregion

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraCalculatorDropDown_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About
		{
			// This always returns null. The attached editor shows the About dialog at design time.
			get { return null; }
		}

		#endregion //About

		#region IUltraLicensedComponent

		UltraLicense IUltraLicensedComponent.License
		{
			// This is null when license validation failed in the constructor.
			get { return this.license; }
		}

		#endregion //IUltraLicensedComponent

		#region Infrastructure

        #region Events

		#region Constants
		/// <summary>
		/// Each object is used only as a unique key into Events. Handlers live in that list, not in
		/// delegate fields, so unsubscribed events cost no storage.
		/// </summary>
		private static readonly object EVENT_BEFOREBUTTONCLICKED = new object();
		private static readonly object EVENT_BEFORECALCULATEPENDING = new object();
		private static readonly object EVENT_AFTERCALCULATEPENDING = new object();
		private static readonly object EVENT_AFTERCALCULATIONCOMPLETE = new object();

		private static readonly object EVENT_BEFORECALCULATEIMMEDIATE = new object();
		private static readonly object EVENT_AFTERCALCULATEIMMEDIATE = new object();

		private static readonly object EVENT_DEFAULTCALCULATIONFAIL = new object();
		
		private static readonly object EVENT_BEFOREACTIONBUTTONPRESSED = new object();
		private static readonly object EVENT_AFTERACTIONBUTTONPRESSED = new object();

		private static readonly object EVENT_AFTERBUTTONCLICKED = new object();
		#endregion //Constants

		#region BeforeButtonClicked

		/// <summary>
		/// Occurs before a calculator button is clicked.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_BeforeButtonClicked")]
        [LocalizedCategory("LC_Action")]
        public event BeforeButtonClickedEventHandler BeforeButtonClicked
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFOREBUTTONCLICKED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFOREBUTTONCLICKED, value);
			}
		}
				
		#endregion //BeforeButtonClicked
		
		#region AfterCalculationComplete

		/// <summary>
		/// Occurs after a calculation has completed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_AfterCalculationComplete")]
        [LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculationComplete
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERCALCULATIONCOMPLETE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERCALCULATIONCOMPLETE, value);
			}
		}
				
		#endregion //AfterCalculationComplete

		#region BeforeCalculatePending

		/// <summary>
		/// Occurs before a pending calculation is performed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_BeforeCalculatePending")]
        [LocalizedCategory("LC_Action")]
        public event BeforeCalculatePendingEventHandler BeforeCalculatePending
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFORECALCULATEPENDING, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFORECALCULATEPENDING, value);
			}
		}
				
		#endregion //BeforeCalculatePending
		
		#region AfterCalculatePending

		/// <summary>
		/// Occurs after a pending calculation is performed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_AfterCalculatePending")]
        [LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculatePending
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERCALCULATEPENDING, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERCALCULATEPENDING, value);
			}
		}
				
		#endregion //AfterCalculatePending

		#region BeforeCalculateImmediate

		/// <summary>
		/// Occurs before an immediate calculation is performed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_BeforeCalculateImmediate")]
        [LocalizedCategory("LC_Action")]
        public event BeforeCalculateImmediateEventHandler BeforeCalculateImmediate
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFORECALCULATEIMMEDIATE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFORECALCULATEIMMEDIATE, value);
			}
		}
				
		#endregion //BeforeCalculateImmediate
		
		#region AfterCalculateImmediate

		/// <summary>
		/// Occurs after an immediate calculation is performed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_AfterCalculateImmediate")]
        [LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculateImmediate
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERCALCULATEIMMEDIATE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERCALCULATEIMMEDIATE, value);
			}
		}
				
		#endregion //AfterCalculateImmediate
		
		#region DefaultCalculationFail

		/// <summary>
		/// Occurs when the default calculation fails.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_DefaultCalculationFail")]
        [LocalizedCategory("LC_Action")]
        public event BeforeDefaultCalculationFailEventHandler DefaultCalculationFail
		{
			add
			{
				this.Events.AddHandler(EVENT_DEFAULTCALCULATIONFAIL, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_DEFAULTCALCULATIONFAIL, value);
			}
		}
				
		#endregion //DefaultCalculationFail

		#region BeforeActionButtonPressed

		/// <summary>
		/// Occurs before an action button of the calculator is pressed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_BeforeActionButtonPressed")]
        [LocalizedCategory("LC_Action")]
        public event BeforeCalculateImmediateEventHandler BeforeActionButtonPressed
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFOREACTIONBUTTONPRESSED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFOREACTIONBUTTONPRESSED, value);
			}
		}
				
		#endregion //BeforeActionButtonPressed
		
		#region AfterActionButtonPressed

		/// <summary>
		/// Occurs after an action button of the calculator has been pressed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_AfterActionButtonPressed")]
        [LocalizedCategory("LC_Action")]
        public event EventHandler AfterActionButtonPressed
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERACTIONBUTTONPRESSED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERACTIONBUTTONPRESSED, value);
			}
		}
				
		#endregion //AfterActionButtonPressed

		#region AfterButtonClicked
		/// <summary>
		/// A calculator button has been clicked or activated via arrowkeyes and is armed and ready for activation (pressing the space bar)
		/// </summary>
        [LocalizedDescription("LD_UltraCalculator_E_AfterButtonClicked")]
        [LocalizedCategory("LC_Action")]
        public event CalculatorButtonEventHandler AfterButtonClicked
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERBUTTONCLICKED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERBUTTONCLICKED, value);
			}
		}



		#endregion

		#region On<EventName> Methods

		/// <summary>
		/// This has the (sender, e) shape so it can be attached as a handler to calculator events.
		/// It re-raises them from this control with this control as the sender.
		/// </summary>
		internal void OnAfterCalculationComplete( object sender, EventArgs e )
		{
			this.OnAfterCalculationComplete( e );
		}

		/// <summary>
		/// Raises the AfterCalculationComplete event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected internal virtual void OnAfterCalculationComplete( EventArgs e )
		{
			EventHandler eventHandler = ( EventHandler )this.Events[ EVENT_AFTERCALCULATIONCOMPLETE ];

			if ( eventHandler != null )
			{
				// A null argument is rejected only when a handler is attached. With no
				// subscribers, null passes silently. The same rule applies in each On method
				// below.
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnBeforeButtonClicked( object sender, OnBeforeButtonClickedEventArgs e )
		{
			this.OnBeforeButtonClicked( e );
		}
		/// <summary>
		/// Raises the BeforeButtonClicked event.
		/// </summary>
		/// <param name="e">The arguments used during the before button clicked event</param>
		protected internal virtual void OnBeforeButtonClicked( OnBeforeButtonClickedEventArgs e )
		{
			BeforeButtonClickedEventHandler eventHandler = ( BeforeButtonClickedEventHandler )this.Events[ EVENT_BEFOREBUTTONCLICKED ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnBeforeCalculatePending( object sender, OnCalculatePendingEventArgs e )
		{
			this.OnBeforeCalculatePending( e );
		}
		protected internal virtual void OnBeforeCalculatePending( OnCalculatePendingEventArgs e )
		{
			BeforeCalculatePendingEventHandler eventHandler = ( BeforeCalculatePendingEventHandler )this.Events[ EVENT_BEFORECALCULATEPENDING ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnAfterCalculatePending( object sender, EventArgs e )
		{
			this.OnAfterCalculatePending( e );
		}
		protected internal virtual void OnAfterCalculatePending( EventArgs e )
		{
			EventHandler eventHandler = ( EventHandler )this.Events[ EVENT_AFTERCALCULATEPENDING ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnBeforeCalculateImmediate( object sender, OnCalculateImmediateEventArgs e )
		{
			this.OnBeforeCalculateImmediate( e );
		}
		protected internal virtual void OnBeforeCalculateImmediate( OnCalculateImmediateEventArgs e )
		{
			BeforeCalculateImmediateEventHandler eventHandler = ( BeforeCalculateImmediateEventHandler )this.Events[ EVENT_BEFORECALCULATEIMMEDIATE ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnAfterCalculateImmediate( object sender, EventArgs e )
		{
			this.OnAfterCalculateImmediate( e );
		}
		/// <summary>
		/// Raises the AfterCalculateImmediate event.
		/// </summary>
		/// <param name="e">The arguments used during the immediate calculation event</param>
		protected internal virtual void OnAfterCalculateImmediate( EventArgs e )
		{
			EventHandler eventHandler = ( EventHandler )this.Events[ EVENT_AFTERCALCULATEIMMEDIATE ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnBeforeActionButtonPressed( object sender, OnCalculateImmediateEventArgs e )
		{
			this.OnBeforeActionButtonPressed( e );
		}
		/// <summary>
		/// Raises the BeforeActionButtonPressed event.
		/// </summary>
		protected internal virtual void OnBeforeActionButtonPressed( OnCalculateImmediateEventArgs e )
		{
			// This shares the delegate type of BeforeCalculateImmediate but keeps its own key, so
			// the two handler lists stay separate.
			BeforeCalculateImmediateEventHandler eventHandler = ( BeforeCalculateImmediateEventHandler )this.Events[ EVENT_BEFOREACTIONBUTTONPRESSED ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		internal void OnAfterActionButtonPressed( object sender, EventArgs e )
		{
			this.OnAfterActionButtonPressed( e );
		}
		protected internal virtual void OnAfterActionButtonPressed( EventArgs e )
		{
			EventHandler eventHandler = ( EventHandler )this.Events[ EVENT_AFTERACTIONBUTTONPRESSED ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		/// <summary>
		/// Forwards the DefaultCalculationFail notification.
		/// </summary>
		private void OnDefaultCalculationFail(object sender, OnDefaultCalculationFailEventArgs e )
		{
			// The sender is dropped, and subscribers see this control as the sender.
			this.OnDefaultCalculationFail( e );
		}
		/// <summary>
		/// Raises the DefaultCalculationFail event.
		/// </summary>
		protected internal virtual void OnDefaultCalculationFail(OnDefaultCalculationFailEventArgs e )
		{
			BeforeDefaultCalculationFailEventHandler eventHandler = ( BeforeDefaultCalculationFailEventHandler )this.Events[ EVENT_DEFAULTCALCULATIONFAIL ];

			if ( eventHandler != null )
			{
				if ( null == e )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_9"),
						SR.GetString("LE_V2_Exception_10") );

				eventHandler( this, e );
			}
		}
		/// <summary>
		/// Called when the AfterButtonClicked event is called.  
		/// </summary>
		/// <param name="e">The arguments used during the AfterButtonClicked event</param>
		protected internal virtual void OnAfterButtonClicked( CalculatorButtonEventArgs e )
		{
			// Unlike the other raisers, this one passes e to the handlers without a null check.
			CalculatorButtonEventHandler eventHandler = ( CalculatorButtonEventHandler )this.Events[ EVENT_AFTERBUTTONCLICKED ];

			if ( eventHandler != null )
			{
				eventHandler( this, e );
			}
		}
		#endregion //On<EventName> Methods
		
		#endregion //Events 

		#region CalcDropDownHost

		internal CalcDropDownHost CalcDropDownHost
		{
            get
            {
				// The host is created lazily on first access, so any property below that forwards
				// to the calculator creates it, including designer reads and ShouldSerialize
				// calls.
				if (this.calcDropDownHostValue == null)
				{
					this.calcDropDownHostValue = new CalcDropDownHost(this);
				}

                // Apply the current zoom factor to the dropdown size.
                Size currentDropDownSize = this.dropDownSize;
                // Math.Round rounds halves to even by default. For example, 256 x 210 at zoom 1.25
                // gives 320 x 262.5, which becomes 320 x 262.
                currentDropDownSize.Width = (int)Math.Round((double)(currentDropDownSize.Width * this.ZoomFactor));
                currentDropDownSize.Height = (int)Math.Round((double)(currentDropDownSize.Height * this.ZoomFactor));
                this.calcDropDownHostValue.Size = currentDropDownSize;

				return this.calcDropDownHostValue;
            }
		}

		#endregion //CalcDropDownHost

		#region UIElement

		/// <summary>
		/// Returns the main UI element (UltraCalculatorDropDownUIElement).
		/// </summary>
		/// <remarks>
		/// <p class="body">The UIElement property returns the top-level UIElement of the control (the UltraCalculatorDropDownUIElement), which is primarily useful for determining the specific user interface item under the mouse. For example, in a MouseDown event, you can retrieve the element that was hit by looking at the UIElement's ElementFromPoint method and passing it the mouse coordinates.</p>
		/// </remarks>
		[Browsable( false )]
        [LocalizedDescription("LD_UltraTextEditor_P_UIElement")]
        [LocalizedCategory("LC_Misc")]
		public UIElement UIElement{ get { return this.ControlUIElement; } }

		#endregion //UIElement
		
		#region AutoCloseUpOnEquals

		/// <summary>
		/// Returns or sets a value which indicates whether the calculator will automatically close up the drop down list of the equals key is pressed.
		/// </summary>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_AutoCloseUpOnEquals")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoCloseUpOnEquals
		{
			get
			{
				return this.autoCloseUpOnEquals;
			}
			set
			{
				this.autoCloseUpOnEquals = value;
			}
		}
		#endregion //AutoCloseUpOnEquals

		#region CalculatorDropDownStyle

		/// <summary>
		/// Returns or sets a value which indicates whether or not pressing a key to open a dropdown will start the calculator with the current value or reset it to 0.		
		/// </summary>
        [LocalizedDescription("LDR_UltraCalculator_P_CaclulatorDropDownStyle")]
        [LocalizedCategory("LC_Appearance")]
        public CalculatorDropDownStyle CalculatorDropDownStyle
		{
			get
			{
				return this.calculatorDropDownStyle;
			}
			set
			{
				this.calculatorDropDownStyle = value;
			}
		}

		#endregion //CalculatorDropDownStyle

		#region CaclulatorDropDownStyle

        /// <summary>
        /// Returns or sets a value which indicates whether or not pressing a key to open a dropdown will start the calculator with the current value or reset it to 0.		
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [LocalizedDescription("LDR_UltraCalculator_P_CaclulatorDropDownStyle")]
        [LocalizedCategory("LC_Appearance")]
        public CaclulatorDropDownStyle CaclulatorDropDownStyle
        {
            get
            {
                // Every value other than ResetToZero maps to KeepCurrentValue, in both directions.
                if (this.CalculatorDropDownStyle == CalculatorDropDownStyle.ResetToZero)
                {
                    return CaclulatorDropDownStyle.ResetToZero;
                }
                return CaclulatorDropDownStyle.KeepCurrentValue;
            }
            set
            {
                // Any value other than ResetToZero is stored as KeepCurrentValue.
                if (value == CaclulatorDropDownStyle.ResetToZero)
                {
                    this.CalculatorDropDownStyle = CalculatorDropDownStyle.ResetToZero;
                }
                else
                    this.CalculatorDropDownStyle = CalculatorDropDownStyle.KeepCurrentValue;
            }
        }

		#endregion //CaclulatorDropDownStyle

		#region Buttons

		/// <summary>
		/// Gets the buttons collection
		/// </summary>
		/// <remarks>
		/// <p class="body">The buttons property sets which buttons will be visible when the calculator is open. These buttons can take many combinations when wanting to limit the user's double entry errors. Please see the CalculatorButtons enum for more combinations</p>
		/// </remarks>
        [LocalizedDescription("LDR_UltraCalculatorDropDown_P_Buttons")]
        [LocalizedCategory("LC_Appearance")]
        [Editor(typeof(System.Drawing.Design.UITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public CalculatorButtonCollection Buttons
		{
			get
			{
				// This returns the calculator's own collection, so changes to it act on the live
				// drop-down calculator.
				return this.CalcDropDownHost.UltraCalculator.Buttons;
			}
		}

		#endregion //Buttons

		#region AutoDetectDecimalSymbol

		/// <summary>
		/// Returns or sets whether the decimal symbol is automatically filled in when the value changes
		/// </summary>
        /// <remarks>
        /// <para class="body">When the AutoDetectDecimalSymbol is true then the DecimalSymbol will be filled in with the currently selected culture. If it is false then you can manually set the  DecimalSymbol.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraCalculator_P_AutoDetectDecimalSymbol")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoDetectDecimalSymbol
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.AutoDetectDecimalSymbol;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.AutoDetectDecimalSymbol = value;
			}
		}

		/// <summary>
		/// Retrieves value indicating whether the AutoDetectDecimalSymbol property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAutoDetectDecimalSymbol()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeAutoDetectDecimalSymbol();
		}

		/// <summary>
		/// Resets the AutoDetectDecimalSymbol property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoDetectDecimalSymbol()
		{
			this.CalcDropDownHost.UltraCalculator.ResetAutoDetectDecimalSymbol( );
		}
		#endregion //AutoDetectDecimalSymbol

		#region AutoDetectGroupSymbol

		/// <summary>
		/// Returns or sets whether the group symbol is automatically filled in when the value changes
		/// </summary>
        /// <remarks>
        /// <para class="body">When the AutoDetectGroupSymbol is true then the GroupSymbol will be filled in with the currently selected culture. If it is false then you can manually set the GroupSymbol.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraCalculator_P_AutoDetectGroupSymbol")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoDetectGroupSymbol
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.AutoDetectGroupSymbol;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.AutoDetectGroupSymbol = value;
			}
		}

		/// <summary>
		/// Retrieves value indicating whether the AutoDetectGroupSymbol property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAutoDetectGroupSymbol()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeAutoDetectGroupSymbol();
		}
		#endregion //AutoDetectGroupSymbol

		#region ShouldSerializeAutoCloseUpOnEquals

		/// <summary>
		/// Indicates whether the property should be serialized.
		/// </summary>
		/// <returns>True if the property has been changed from its default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAutoCloseUpOnEquals()
		{
			// The default is false, so the property is written only when it is true.
			return this.AutoCloseUpOnEquals;
		}

		#endregion //ShouldSerializeAutoCloseUpOnEquals

		#region ShouldSerializeCaclulatorDropDownStyle

        /// <summary>
        /// Indicates whether the property should be serialized.
        /// </summary>
        /// <returns>True if the property has been changed from its default value.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCaclulatorDropDownStyle()
        {
            // The legacy-named property shares its state with CalculatorDropDownStyle, so both
            // serialize or reset together.
            return this.ShouldSerializeCalculatorDropDownStyle();
        }

        #endregion //ShouldSerializeCaclulatorDropDownStyle

        #region ResetCaclulatorDropDownStyle

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCaclulatorDropDownStyle()
        {
            this.ResetCalculatorDropDownStyle();
        }

        #endregion //ResetCaclulatorDropDownStyle

        #region ShouldSerializeCalculatorDropDownStyle

        /// <summary>
        /// Indicates whether the property should be serialized.
        /// </summary>
        /// <returns>True if the property has been changed from its default value.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorDropDownStyle()
		{
			// ResetToZero is both the field's initial value and the reset value, so only
			// KeepCurrentValue, or any other value, is serialized.
			if ( this.CalculatorDropDownStyle != CalculatorDropDownStyle.ResetToZero )
				return true;

			return false;
		}

		#endregion //ShouldSerializeCalculatorDropDownStyle

		#region ResetCalculatorDropDownStyle

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorDropDownStyle()
		{
			this.CalculatorDropDownStyle = CalculatorDropDownStyle.ResetToZero;
		}
		#endregion //ResetCalculatorDropDownStyle

		#region ResetAutoCloseUpOnEquals

		/// <summary>
		/// Resets the property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoCloseUpOnEquals()
		{
			// This matches the field's initial false, so after a reset
			// ShouldSerializeAutoCloseUpOnEquals returns false.
			this.AutoCloseUpOnEquals = false;
		}

		#endregion //ResetAutoCloseUpOnEquals

		#region ResetAutoDetectGroupSymbol

		/// <summary>
		/// Resets the AutoDetectGroupSymbol property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoDetectGroupSymbol()
		{
			this.CalcDropDownHost.UltraCalculator.ResetAutoDetectGroupSymbol( );
		}
		#endregion //ResetAutoDetectGroupSymbol

		#region ShouldSerializeCalculatorMemoryDisplayText		
        /// <summary>
		/// Retrieves value indicating whether the DisplayMemoryText property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorMemoryDisplayText()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeMemoryDisplayText();
		}
		#endregion //ShouldSerializeCalculatorMemoryDisplayText

		#region ResetCalculatorMemoryDisplayText
		/// <summary>
        /// Resets the MemoryDisplayText property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorMemoryDisplayText()
		{
			this.CalcDropDownHost.UltraCalculator.ResetMemoryDisplayText( );
		}
		#endregion //ResetCalculatorMemoryDisplayText

		#region CalculatorMemoryDisplayText

		/// <summary>
		/// Returns or sets the memory display text
		/// </summary>
		/// <remarks>
		/// <p class="body">The memory display text is the text that is shown on the dropdown when the memory of the calculator has been filled with a number. This is done by pressing a memory key or use the MemoryAdd/MemoryStore methods of the calculator.</p>
		/// </remarks>
        [LocalizedDescription("LDR_UltraCalculatorDropDown_P_CalculatorMemoryText")]
        [LocalizedCategory("LC_Appearance")]
        public string CalculatorMemoryDisplayText
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.MemoryDisplayText;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.MemoryDisplayText = value;
			}
		}

		#endregion //CalculatorMemoryDisplayText

		#region ShouldSerializeCalculatorShowCustomButtons		
        /// <summary>
		/// Retrieves value indicating whether the ShowCustomButtons property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		public bool ShouldSerializeCalculatorShowCustomButtons()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeShowCustomButtons();
		}
		#endregion //ShouldSerializeCalculatorShowCustomButtons

		#region ResetCalculatorShowCustomButtons
		/// <summary>
        /// Resets the ShowCustomButtons property to the default value.
		/// </summary>
		public void ResetCalculatorShowCustomButtons()
		{
			this.CalcDropDownHost.UltraCalculator.ResetShowCustomButtons( );
		}
		#endregion //ResetCalculatorShowCustomButtons

		#region CalculatorShowCustomButtons

		/// <summary>
		/// Returns or sets if the custom buttons will be shown
		/// </summary>
        [LocalizedDescription("LDR_UltraCalculatorDropDown_P_CalculatorShowCustomButtons")]
        [LocalizedCategory("LC_Appearance")]
        public bool CalculatorShowCustomButtons
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.ShowCustomButtons;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.ShowCustomButtons = value;
			}
		}

		#endregion //CalculatorShowCustomButtons

		#region CalculatorAppearance

		/// <summary>
		/// Returns or sets the Appearance object used to display the calculator portion of the UltraCalculatorDropDown
		/// </summary>
		/// <remarks>
		/// <p class="body">The appearance contains the settings needed to customize how the calculator looks. The ButtonAppearance and the EditAppearance are independent, but still need to set this appearance to be visible</p>
		/// </remarks>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_CalculatorAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase CalculatorAppearance
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.Appearance;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.Appearance = value;
			}
		}
		#endregion //CalculatorAppearance

		#region CalculatorButtonHotTrackingAppearance

		/// <summary>
		/// Returns or sets the Appearance object used to display the hottracking buttons on the calculator
		/// </summary>
		/// <remarks>
		/// <p class="body">The appearance contains the settings needed to customize the hot tracking effect when the mouse hovers over the buttons</p>
		/// </remarks>
		/// <returns>The customized appearance.</returns>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_CalculatorButtonHotTrackingAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase CalculatorButtonHotTrackingAppearance
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.ButtonHotTrackingAppearance;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.ButtonHotTrackingAppearance = value;
			}
		}
		#endregion //CalculatorButtonHotTrackingAppearance

		#region CalculatorButtonAppearance

		/// <summary>
		/// Returns or sets the Appearance object used to display the calculator button of the UltraCalculatorDropDown
		/// </summary>
		/// <remarks>
		/// <p class="body">The appearance contains the settings needed to customize how the calculator looks. The ButtonAppearance and the EditAppearance are independent, but still need to set this appearance to be visible</p>
		/// </remarks>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_CalculatorButtonAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase CalculatorButtonAppearance
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.ButtonAppearance;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.ButtonAppearance = value;
			}
		}
		#endregion //CalculatorButtonAppearance

		#region CalculatorEditAppearance

		/// <summary>
		/// Returns or sets the Appearance object used to display the calculator button of the UltraCalculatorDropDown
		/// </summary>
		/// <remarks>
		/// <p class="body">The appearance contains the settings needed to customize how the calculator looks. The ButtonAppearance and the EditAppearance are independent, but still need to set this appearance to be visible</p>
		/// </remarks>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_CalculatorEditAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase CalculatorEditAppearance
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.EditAppearance;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.EditAppearance = value;
			}
		}
		#endregion //CalculatorEditAppearance

		#region HasCalculatorButtonHotTrackingAppearance
		/// <summary>
		/// Used for serializations.  Returns true of the
		/// ButtonHotTracking Appearance has been set.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		internal bool HasCalculatorButtonHotTrackingAppearance
		{
			get { return this.CalcDropDownHost.UltraCalculator.HasButtonHotTrackingAppearance; }
		}
		#endregion HasCalculatorButtonHotTrackingAppearance

		#region HasCalculatorButtonAppearance
		/// <summary>
		/// Used for serializations.  Returns true of the
		/// Button Appearance has been set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		internal bool HasCalculatorButtonAppearance
		{
			get { return this.CalcDropDownHost.UltraCalculator.HasButtonAppearance; }
		}
		#endregion HasCalculatorButtonAppearance

		#region HasCalculatorAppearance
		/// <summary>
		/// Used for serializations.  Returns true of the
		/// Appearance has been set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		internal bool HasCalculatorAppearance
		{
			get { return this.CalcDropDownHost.UltraCalculator.HasAppearance; }
		}
		#endregion HasCalculatorAppearance

		#region HasCalculatorEditAppearance
		/// <summary>
		/// Used for serializations.  Returns true of the
		/// EditAppearance Appearance has been set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		internal bool HasCalculatorEditAppearance
		{
			get { return this.CalcDropDownHost.UltraCalculator.HasEditAppearance; }
		}
		#endregion //HasCalculatorEditAppearance

		#region ShouldSerializeCalculatorButtonAppearance

		/// <summary>
		/// Retrieves value indicating whether the ButtonAppearance property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorButtonAppearance()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeButtonAppearance();
		}
		#endregion //ShouldSerializeCalculatorButtonAppearance

		#region ShouldSerializeCalculatorButtonHotTrackingAppearance

		/// <summary>
		/// Retrieves value indicating whether the CalculatorButtonHotTrackingAppearance property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorButtonHotTrackingAppearance()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeButtonHotTrackingAppearance();
		}
		#endregion //ShouldSerializeCalculatorButtonHotTrackingAppearance

		#region CalculatorAppearance

		/// <summary>
		/// Retrieves value indicating whether the Appearance property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorAppearance()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeAppearance();
		}
		#endregion //CalculatorAppearance

		#region ShouldSerializeCalculatorEditAppearance

		/// <summary>
		/// Retrieves value indicating whether the EditAppearance property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCalculatorEditAppearance()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeEditAppearance();
		}

		#endregion //ShouldSerializeCalculatorEditAppearance

		#region ResetCalculatorAppearance

		/// <summary>
		/// Resets the ButtonAppearance property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorAppearance()
		{
			this.CalcDropDownHost.UltraCalculator.ResetAppearance( );
		}
		#endregion //ResetCalculatorAppearance		

		#region ResetCalculatorButtonAppearance

		/// <summary>
		/// Resets the ButtonAppearance property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorButtonAppearance()
		{
			this.CalcDropDownHost.UltraCalculator.ResetButtonAppearance( );
		}
		#endregion //ResetCalculatorButtonAppearance		

		#region ResetCalculatorButtonHotTrackingAppearance

		/// <summary>
		/// Resets the ButtonAppearance property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorButtonHotTrackingAppearance()
		{
			this.CalcDropDownHost.UltraCalculator.ResetButtonHotTrackingAppearance( );
		}
		#endregion //ResetCalculatorButtonHotTrackingAppearance		

		#region ResetCalculatorEditAppearance

		/// <summary>
		/// Resets the ButtonAppearance property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalculatorEditAppearance()
		{
			this.CalcDropDownHost.UltraCalculator.ResetEditAppearance( );
		}
		#endregion //ResetCalculatorEditAppearance		

		#region CalculatorShowMemoryButtons

		/// <summary>
		/// Returns or sets if the memory buttons will be shown
		/// </summary>
        [LocalizedDescription("LDR_UltraCalculatorDropDown_P_CalculatorShowMemoryButtons")]
        [LocalizedCategory("LC_Appearance")]
        public bool CalculatorShowMemoryButtons
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.ShowMemoryButtons;
			}
			set
			{

				this.CalcDropDownHost.UltraCalculator.ShowMemoryButtons = value;
			}
		}

		#endregion //CalculatorShowMemoryButtons
		
		#region ShouldSerializeCalculatorShowMemoryButtons		
        /// <summary>
		/// Retrieves value indicating whether the ShowMemoryButtons property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		public bool ShouldSerializeCalculatorShowMemoryButtons()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeShowMemoryButtons();
		}
		#endregion //ShouldSerializeCalculatorShowMemoryButtons

		#region ResetCalculatorShowMemoryButtons
		/// <summary>
        /// Resets the ShowMemoryButtons property to the default value.
		/// </summary>
		public void ResetCalculatorShowMemoryButtons()
		{
			this.CalcDropDownHost.UltraCalculator.ResetShowMemoryButtons( );
		}
		#endregion //ResetCalculatorShowMemoryButtons		



		#region ResetDecimalSymbol
		/// <summary>
		/// Resets the DecimalSymbol property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDecimalSymbol()
		{
			this.CalcDropDownHost.UltraCalculator.ResetDecimalSymbol( );
		}
		#endregion //ResetDecimalSymbol		

		#region ShouldSerializeDecimalSymbol
		/// <summary>
		/// Retrieves value indicating whether the DecimalSymbol property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDecimalSymbol()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeDecimalSymbol();
		}
		#endregion //ShouldSerializeDecimalSymbol

		#region DecimalSymbol

		/// <summary>
		/// Gets / sets the character used as the decimal separator.
		/// </summary>
        /// <remarks>
        /// <para class="body">You can configure the decimal symbol with this property, or you can set the <see cref="AutoDetectDecimalSymbol"/> to true to have the NumericEditors determine this in terms of localization</para>
        /// </remarks>
		[LocalizedDescription("LDR_UltraCalculator_P_DecimalSymbol")]
		[LocalizedCategory("LC_Appearance")]
		public string DecimalSymbol
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.DecimalSymbol;
			}
			set
			{
				// The setter throws only at design time, while auto-detection is on and the
				// control is not initializing. Values restored during initialization and values
				// set at run time are passed through to the calculator.
				if ( this.AutoDetectDecimalSymbol && this.DesignMode && !this.isInitializing )
					throw new Exception( SR.GetString( "LE_UltraCalculator_Exception_DecimalSymbol" ) );

				this.CalcDropDownHost.UltraCalculator.DecimalSymbol = value;
			}
		}
		#endregion //DecimalSymbol
		
		#region ResetDigitGrouping
		/// <summary>
		/// Resets the DigitGrouping property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDigitGrouping()
		{
			this.CalcDropDownHost.UltraCalculator.ResetDigitGrouping( );
		}
		#endregion //ResetDigitGrouping		

		#region ShouldSerializeDigitGrouping
		/// <summary>
		/// Retrieves value indicating whether the DigitGrouping property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDigitGrouping()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeDigitGrouping();
		}
		#endregion //ShouldSerializeDigitGrouping

		#region DigitGrouping

		/// <summary>
		/// Gets / sets a value which determines whether digit grouping will be used to group the whole part of the number into groups of N digits delimited by the GroupSymbol (where N is determined by the GroupSize property).
		/// </summary>
		/// <remarks>
		/// <p class="body">Digit grouping means that the whole number will be grouped into groups of N digits (as specified with the GroupSize property) with each group separated by the GroupSymbol. The DigitGrouping property determines whether or not this feature is turned on. When it is on and you resize the calculator, it will resize the buttons. </p>
		/// </remarks>
        [LocalizedDescription("LDR_UltraCalculator_P_DigitGrouping")]
        [LocalizedCategory("LC_Appearance")]
        public bool DigitGrouping
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.DigitGrouping;
			}
			set
			{
				this.CalcDropDownHost.UltraCalculator.DigitGrouping = value;
			}
		}
		#endregion //DigitGrouping

		#region ShouldSerializeDropDownSize
		/// <summary>
		/// Retrieves value indicating whether the DropDownSize property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDropDownSize()
		{
			// This compares the unscaled size against the 256 x 210 default, so zoom never makes
			// the property serialize.
			return ( this.DropDownSize.Height != defaultDropDownSize.Height ||
				this.DropDownSize.Width != defaultDropDownSize.Width );
		}
		#endregion //ShouldSerializeDropDownSize

		#region DropDownSize

		/// <summary>
		/// Gets /sets the dimensions to use when sizing the dropdown portion of the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">Sets the size of the control when the calculator drops down.</p>
		/// </remarks>
        [Localizable(true)]
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_DropDownSize")]
        [LocalizedCategory("LC_Behavior")]
        public Size DropDownSize
		{
			get
			{
				return this.dropDownSize;
			}
		    set
		    {
		        // No scaling or validation is done here. The zoom factor is applied when
		        // CalcDropDownHost is next read.
		        this.dropDownSize = value;
		    }
		}
		#endregion DropDownSize

		#region ResetDropDownSize

		/// <summary>
		/// Resets the DropDownSize property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownSize()
		{
			// This uses the same 256 x 210 as the field's initial value, so after a reset
			// ShouldSerializeDropDownSize returns false.
			this.DropDownSize = this.defaultDropDownSize;
		}
		#endregion //ResetDropDownSize		

		#region ResetGroupSize
		/// <summary>
		/// Resets the GroupSize property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGroupSize()
		{
			this.CalcDropDownHost.UltraCalculator.ResetGroupSize( );
		}
		#endregion //ResetGroupSize		

		#region ShouldSerializeGroupSize
		/// <summary>
		/// Retrieves value indicating whether the GroupSize property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeGroupSize()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeGroupSize();
		}
		#endregion //ShouldSerializeGroupSize

		#region GroupSize

		/// <summary>
		/// Gets / sets the number of digits to group together when using DigitGrouping.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the  number of digits is invalid (smaller than 0), then the appropriate value is determined from the culture and used. In virtually all cultures the group size is 3. </p>
		/// </remarks>
        [LocalizedDescription("LD_UltraCalculatorDropDown_P_GroupSize")]
        [LocalizedCategory("LC_Behavior")]
        public int GroupSize
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.GroupSize;
			}
			set
			{
				// This is passed unchanged. The remarks state that values below 0 fall back to the
				// culture's group size.
				this.CalcDropDownHost.UltraCalculator.GroupSize = value;
			}
		}
		#endregion //GroupSize

		#region ResetGroupSymbol
		/// <summary>
		/// Resets the GroupSymbol property to the default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGroupSymbol()
		{
			this.CalcDropDownHost.UltraCalculator.ResetGroupSymbol( );
		}
		#endregion //ResetGroupSymbol		

		#region ShouldSerializeGroupSymbol
		/// <summary>
		/// Retrieves value indicating whether the GroupSymbol property has changed from the default value.
		/// </summary>
		/// <returns>A value indicating whether the property value has changed from the default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeGroupSymbol()
		{
			return this.CalcDropDownHost.UltraCalculator.ShouldSerializeGroupSymbol();
		}
		#endregion //ShouldSerializeGroupSymbol

		#region GroupSymbol
		/// <summary>
		/// Gets / sets the character used as the group separator when using DigitGrouping. This is normally the comma for countries using the dot/comma style and a space for countries using the dot/point style.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can configure the group symbol with this property, or you can set the  AutoDetectGroupSymbol to true to have the NumericCalculators determine this in terms of localization</p>
		/// </remarks>
		[LocalizedDescription("LDR_UltraCalculator_P_DecimalSymbol")]
		[LocalizedCategory("LC_Appearance")]
		public string GroupSymbol
		{
			get
			{
				return this.CalcDropDownHost.UltraCalculator.GroupSymbol;
			}
			set
			{
				// This follows the same rule as DecimalSymbol. It throws only at design time, with
				// AutoDetectGroupSymbol on, outside initialization.
				if ( this.AutoDetectGroupSymbol && this.DesignMode && !this.isInitializing )
					throw new Exception( SR.GetString( "LE_UltraCalculator_Exception_GroupSymbol" ) );

				this.CalcDropDownHost.UltraCalculator.GroupSymbol = value;
			}
		}
		#endregion //GroupSymbol

		#region Editor

		/// <summary>
		/// Returns a reference to the embeddable editor that provides the editing functionality for this control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override EmbeddableEditorBase Editor
		{
			get
			{
				return this.ProvidedEditor;
			}
		}
		#endregion //Editor

		#region CreateEditorWithText

		/// <summary>
		/// Used to construct an instance of EditorWithText object that will be owned by this control.
		/// </summary>
		/// <returns>A <see cref="EditorWithText"/> object.</returns>
		protected override EditorWithText CreateEditorWithText()
		{
			// This editor is owned by this control and used when it runs stand-alone.
			return new CalcDropDownEditor( this );
		}

		/// <summary>
		/// Used to construct an instance of EditorWithText object that will be used in a non-owning context.
		/// </summary>
		/// <param name="owner">The owner of the editor</param>
		/// <returns>A <see cref="EditorWithText"/> object.</returns>
		/// <seealso cref="EmbeddableEditorBase.IsInEditMode"/>	
		protected override EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
		{
			// This is the variant used when another owner embeds the editor, for example a grid
			// cell.
			return new CalcDropDownEditor( owner, this );
		}

		#endregion //CreateEditorWithText

		#endregion //Infrastructure

		#region Constructor	
	
		/// <summary>
		/// The license is validated before InitializeComponent, so license is already set or null
		/// when the components container is created.
		/// </summary>
		public UltraCalculatorDropDown( )
		{
			// Validate the license.  Do it this way to prevent the designer from showing a messageBox.
			try
			{
				// The "as" cast leaves license null if Validate returns something other than an
				// UltraLicense. Only FileNotFoundException is swallowed, which also leaves license
				// null. Any other validation exception propagates out of the constructor.
				this.license = LicenseManager.Validate( typeof( UltraCalculatorDropDown ), this ) as UltraLicense;
			}
				// Catch the FileNotFoundException when the UltraCalculator has no license.
			catch ( System.IO.FileNotFoundException ) { }

			// This call is required by the ControlDesigner.
			InitializeComponent();
		}
		#endregion // Constructor
		
		#region PublicMethods

		#region Get Calculator Value

		/// <summary>
		/// Returns the value currently displayed by the calculator.
		/// </summary>
		[LocalizedDescription("LDR_UltraCalculatorDropDown_P_CalculatorDisplayValue")]
		[LocalizedCategory("LC_Appearance")]
		[Browsable( false )]
		public decimal CalculatorDisplayValue
		{
			// This is the raw decimal from the calculator, not the formatted text shown in the
			// field.
			get { return this.CalcDropDownHost.UltraCalculator.DisplayValue; }
		}

		#endregion // Get Calculator Value
		

		#region CloseUp
		/// <summary>
		/// close the dropdown which will cancel out of any changes the user made to the calculator if cancel is initially set to false
		/// </summary>
		/// <param name="cancel">if false the calculator's display value will be applied to the editor's value property</param>
		/// <seealso cref="EmbeddableEditorBase.IsInEditMode"/>
		/// <seealso cref="EmbeddableEditorBase.OwnerDraw"/>
		public void CloseUp( bool cancel )
		{
			// The calculator's raw decimal DisplayValue is written to the editor before the editor
			// closes, so the value is in place when the close-up runs. With cancel true, the
			// editor value is left unchanged.
			if ( !cancel )
			{
				// Use the calculator's display value (not the formatted value) as the value to be assigned.
				this.ControlEditor.Value = this.CalcDropDownHost.UltraCalculator.DisplayValue;
			}
			// The editor's CloseUp runs after any value assignment, with or without cancel.
			this.ControlEditor.CloseUp();
		}
		#endregion CloseUp

		#region PushButton
		/// <summary>
		/// activates the button whose key matches the passed in value
		/// </summary>
		/// <param name="key">the key path of a given button</param>
		/// <seealso cref="ButtonBase.Key"/>	
		public void PushButton( string key )
		{
			// The key is passed through unchanged. What happens with an unknown key is up to the
			// calculator.
			this.CalcDropDownHost.UltraCalculator.PushButton(key);		
		}
		#endregion PushButton

		#region IsDroppedDown
		/// <summary>
		///  returns true if the list portion of the control is dropped down and visible
		/// </summary>
		[Browsable( false )]
		public bool IsDroppedDown
		{
			get
			{
				// This reflects the editor's state, not the host control's visibility.
				return this.ControlEditor.IsDroppedDown;
			}
		}
		#endregion IsDroppedDown		

		#region CalculatorClear
		/// <summary>
		/// Resets the active operand, intermediate operand, resets the lastoperator, sets the calculation as isNew
		/// </summary>
		public void CalculatorClear()
		{
			this.CalcDropDownHost.UltraCalculator.Clear();
		}
		#endregion CalculatorClear

		#region CalculatorClearEntry
		/// <summary>
		/// Clears the active operand
		/// </summary>
		public void CalculatorClearEntry()
		{		
			this.CalcDropDownHost.UltraCalculator.ClearEntry();
		}
		#endregion CalculatorClearEntry

		#region CalculatorBackspace
		/// <summary>
		/// treats the display value as a string and removes the last character to give the illusion of a backspace
		/// </summary>
		public void CalculatorBackspace()
		{
			this.CalcDropDownHost.UltraCalculator.BackSpace();
		}
		#endregion CalculatorBackspace

		#region CalculatorMemoryAdd
		/// <summary>
		/// Get the number currently dislayed, adds it to whatever is currently in memory
		/// </summary>
		public void CalculatorMemoryAdd()
		{
			this.CalcDropDownHost.UltraCalculator.MemoryAdd();
		}
		#endregion CalculatorMemoryAdd

		#region CalculatorMemoryAdd
		/// <summary>
		/// Adds the passed in  number dislayed to whatever is currently in memory
		/// </summary>
		/// <param name="number">The number to be added to the memory</param>
		public void CalculatorMemoryAdd(decimal number)
		{
			// The number is passed straight to the calculator's memory, with no validation here.
			this.CalcDropDownHost.UltraCalculator.MemoryAdd(number);
		}
		#endregion CalculatorMemoryAdd

		#region CalculatorMemoryRecall
		/// <summary>
		/// Retrieves the values currently stored in memory
		/// </summary>
		public void CalculatorMemoryRecall()
		{
			this.CalcDropDownHost.UltraCalculator.MemoryRecall();
		}
		#endregion CalculatorMemoryRecall

		#region CalculatorMemoryStore
		/// <summary>
		/// Stores the value currently displayed into the the memory of the calculator
		/// </summary>
		public void CalculatorMemoryStore()
		{
			this.CalcDropDownHost.UltraCalculator.MemoryStore();
		}
		#endregion CalculatorMemoryStore

		#region MemoryStore
		/// <summary>
		/// Stores the passed number into the the memory of the calculator
		/// </summary>
		/// <param name="number">The number to be stored into the memory of the calculator</param>
		public void CalculatorMemoryStore(decimal number)
		{
			this.CalcDropDownHost.UltraCalculator.MemoryStore(number);
		}
		#endregion CalculatorMemoryStore

		#region MemoryClear
		/// <summary>
		/// Clears the contents of the UltraCalculatorDropDown's MemoryStore
		/// </summary>
		public void CalculatorMemoryClear()
		{
			this.CalcDropDownHost.UltraCalculator.MemoryClear();
		}
		#endregion MemoryClear		
		#endregion //PublicMethods

		#region ProtectedMehtods

		#region OnBeforeDropDown
		/// <summary>
		/// Called before the dropdown is displayed
		/// </summary>
		/// <param name="args">Returns via it's cancel property whether or not to cancel the operation</param>
		protected override void OnBeforeDropDown(CancelEventArgs args)
		{
			// Copy the UseOsThemes setting over to the child calculator.
			if(this.CalcDropDownHost != null)
			{
				// This copies the theme setting at every drop-down, so a UseOsThemes change made
				// while the drop-down is closed is picked up on the next open.
				this.CalcDropDownHost.UseOsThemes = this.UseOsThemes;
				if(this.CalcDropDownHost.UltraCalculatorDropDown != null)
					this.CalcDropDownHost.UltraCalculatorDropDown.UseOsThemes = this.UseOsThemes;
			}

			base.OnBeforeDropDown (args);
		}
		#endregion OnBeforeDropDown

		#region CreateOwner
		/// <summary>
		/// Creates the object used to manage the owner of the embeddable editor object.
		/// </summary>
		/// <returns>A new <see cref="EmbeddableEditorOwnerBase"/> object</returns>
		protected override EmbeddableEditorOwnerBase CreateOwner()
		{
			return new UltraCalculatorDropDownOwnerInfo(this);
		}
		#endregion //CreateOwner

		#region OnBeginInit
		/// <summary>
		/// Prepares the control for initialization.
		/// </summary>
		protected override void OnBeginInit()
		{
			// The inner calculator is put into initialization before the base class, so values
			// restored while initializing reach it.
			ISupportInitialize calcDropDownAsInitialize = this.CalcDropDownHost.UltraCalculator;

			if (calcDropDownAsInitialize != null)
				calcDropDownAsInitialize.BeginInit();

			base.OnBeginInit();
		}
		#endregion //OnBeginInit

		#region OnEndInit
		/// <summary>
		/// Signals the object that initialization is complete.
		/// </summary>
		protected override void OnEndInit()
		{
			// The calculator finishes initializing before the base EndInit runs, mirroring the
			// order in OnBeginInit.
			ISupportInitialize calcDropDownAsInitialize = this.CalcDropDownHost.UltraCalculator;
			
			if (calcDropDownAsInitialize != null)
				calcDropDownAsInitialize.EndInit();
				
			base.OnEndInit();
		}
		#endregion //OnEndInit

		#region Dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only a host that was actually created is disposed. Clearing the field means a
				// second Dispose call skips it, but a later CalcDropDownHost access would build a
				// new one.
				if ( null != this.calcDropDownHostValue )
				{
					this.calcDropDownHostValue.Dispose( );
					this.calcDropDownHostValue = null;
				}
			}
			// The base Dispose runs in both paths, after the host is released.
			base.Dispose( disposing );
		}
		#endregion //Dispose

		#region CreateComponentRole

		/// <summary>
		/// Creates AppStyleRole object in which this component's AppStyling properties will be resolved.
		/// You can subclass the role manager to provide context specific roles.
		/// </summary>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraCalculatorDropDown );
		}

		#endregion // CreateComponentRole

		#region GetChildControlsInterestedInZoomChange

		/// <summary>
		/// Returns the UltraCalculator and UltraCalculatorDropDown child controls that need to be notified of zoom changes.
		/// </summary>
		protected override List<IUltraControlElement> GetChildControlsInterestedInZoomChange( )
		{
			List<IUltraControlElement> list = new List<IUltraControlElement>( );

			// The host is listed before its inner calculator, so zoom changes reach the container
			// first. Each access also resizes the host for the current zoom.
			list.Add( this.CalcDropDownHost );
			list.Add( this.CalcDropDownHost.UltraCalculator );

			return list;
		}

		#endregion // GetChildControlsInterestedInZoomChange

		#endregion //ProtectedMehtods

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
