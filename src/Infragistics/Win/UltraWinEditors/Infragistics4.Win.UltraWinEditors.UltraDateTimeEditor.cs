#region Using directives

using Infragistics.Shared;
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Reflection;
using Infragistics.Win.AppStyling;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.Touch;
using System.Drawing.Design;
using System.Security;
using Infragistics.Shared.Serialization;
using System.Runtime.CompilerServices;

#endregion // Using directives

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// The UltraDateTimeEditor is a masked-edit control that displays an editable calendar and clock or spinner for inputting dates, times or both.
    /// </summary>
    /// <remarks>
    /// <img src="images/UltraDateTimeEditor_Object_Model.gif"/>
    /// </remarks>

	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraDateTimeEditor.png")]
	[ProductLicense("UltraDateTimeEditor")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[Designer("Infragistics.Win.UltraWinEditors.UltraDateTimeEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[DefaultProperty("DateTime")]
	[DefaultEvent("ValueChanged")]
	[LocalizedDescription("LD_UltraDateTimeEditor")]
	[DefaultBindingProperty("Value") ]
	public class UltraDateTimeEditor : UltraWinEditorMaskedControlBase, 
	IProvidesEmbeddableEditor,
		Infragistics.Shared.IUltraLicensedComponent,
		IEditType
	{
		#region Private Members

		// defaults ==================================================
		//
		private const UIElementBorderStyle		defaultBorderStyle						= UIElementBorderStyle.Default;
		private const ButtonAlignment			defaultDropDownButtonAlignment			= ButtonAlignment.Right;
		private const ButtonAlignment			defaultSpinButtonAlignment				= ButtonAlignment.Right;
		private const ButtonDisplayStyle		defaultDropDownButtonDisplayStyle		= ButtonDisplayStyle.Always;
		private const ButtonDisplayStyle		defaultSpinButtonDisplayStyle			= ButtonDisplayStyle.Never;
		private const EmbeddableElementDisplayStyle defaultDisplayStyle				= EmbeddableElementDisplayStyle.Default;
		private System.DateTime					defaultMinDate							= new System.DateTime(1753, 1, 1);
		private System.DateTime					defaultMaxDate							= new System.DateTime(9998, 12, 31);
		private const MaskMode					defaultDataMode							= MaskMode.Raw;
		private const MaskMode					defaultDisplayMode						= MaskMode.IncludeBoth;
		private const MaskMode					defaultClipMode							= MaskMode.IncludeLiterals;
		private const UIElementButtonStyle		defaultButtonStyle						= UIElementButtonStyle.Default;
		private const DropDownListAlignment		defaultDropDownCalendarAlignment		= DropDownListAlignment.Right;
		private const bool						defaultNullable							= true;
		private const char						defaultPromptChar						= '_';
		private const InvalidTextBehavior		defaultInvalidTextBehavior				= InvalidTextBehavior.RevertToLastValidValue;
		private const AutoFillDate				defaultAutoFillDate						= AutoFillDate.None;
		private const AutoFillTime				defaultAutoFillTime						= AutoFillTime.None;
		internal const int						defaultTextPadding						= 4;
        
		// private and internal ======================================
		//
		private static readonly object			EVENT_VALUECHANGED						= new object();
		private static readonly object			EVENT_BEFOREDROPDOWN					= new object();
		private static readonly object			EVENT_AFTERDROPDOWN						= new object();
		private static readonly object			EVENT_AFTERCLOSEUP						= new object();
		private static readonly object			EVENT_BEFOREENTEREDITMODE				= new object();
		private static readonly object			EVENT_BEFOREEXITEDITMODE				= new object();
		private static readonly object			EVENT_AFTERENTEREDITMODE				= new object();
		private static readonly object			EVENT_AFTEREXITEDITMODE					= new object();

		private Infragistics.Shared.UltraLicense license						= null;
		private System.DateTime					minDate;
		private System.DateTime					maxDate;
		private System.DateTime					dateTime						= System.DateTime.Today;
		private UIElement						mainElement						= null;
		private DateTimeEditorOwner				embeddableOwner					= null;
		private UIElementBorderStyle			borderStyle						= UIElementBorderStyle.Default;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private PropertyChangedEventHandler	propChangedEventHandler				= null;
		private EmbeddableElementDisplayStyle	displayStyle					= defaultDisplayStyle;
		private MaskMode						dataMode						= defaultDataMode;
		private MaskMode						displayMode						= defaultDisplayMode;
		private MaskMode						clipMode						= defaultClipMode;
		private string							inputMask						= null;
		private System.IFormatProvider			formatProvider					= null;
		private string							formatString					= null;

		private AppearanceHolder				controlAppearance				= null;
		private AppearanceHolder				buttonAppearance				= null;
		private AppearanceHolder				dropdownAppearance				= null;
		private ButtonAlignment					dropDownButtonAlignment			= defaultDropDownButtonAlignment;
		private ButtonAlignment					spinButtonAlignment				= defaultSpinButtonAlignment;
		private ButtonDisplayStyle				dropDownButtonDisplayStyle		= defaultDropDownButtonDisplayStyle;
		private ButtonDisplayStyle				spinButtonDisplayStyle			= defaultSpinButtonDisplayStyle;
		private UIElementButtonStyle			buttonStyle						= defaultButtonStyle;
		private DropDownListAlignment			dropdownCalendarAlignment		= defaultDropDownCalendarAlignment;
		protected EmbeddableEditorBase			embeddableEditor				= null;
		protected EmbeddableEditorBase			embeddableEditorCopy			= null;

		private object							controlValue					= System.DateTime.Today;
		private string							nullText						= string.Empty;
		private bool							nullable						= defaultNullable;
		private char							promptChar						= defaultPromptChar;
		private bool							firstDraw						= true;
		private object							lastValidValue					= System.DateTime.Today;
		private System.Windows.Forms.Form		parentForm						= null;
		private bool							wasDateValidWhenLastExitingEditMode = true;

		// Keep track of the date while entering edit mode. If revert last value is done on Leave,
		// it will revert to the original on enter value rather than lastValidValue.
		// This fixes the issue with the SPIN buttons not working.
		// 
		private object							lastOnEnterDate					= System.DateTime.Today;

		private InvalidTextBehavior				invalidTextBehavior				= defaultInvalidTextBehavior;

		private Color backColorInternal = System.Drawing.Color.Empty;

		// DateTimeIncrement to match other editors 
		private DateTimeIncrement				dateTimeIncrement				= null;

		// Dropdown style, includes the nonfunctional DropDownList setting
		private const DropDownStyle defaultDropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
		private DropDownStyle dropdownStyle = defaultDropDownStyle;

		private SpinButtonIntervalSettings			spinButtonIntervalSettings	= null;

		/// <summary>
		/// Object that represents the null text appearance.
		/// <p class="body">This member is used to get or set the null text appearance.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">When a control is unbound or, if it is bound, contains a null value, null text will be displayed as the value of the editor element. An appearance can optionally be associated with the editor element to alter its appearance when in this condition.</p>
		/// </remarks>
		private AppearanceHolder controlNullTextAppearance = null;
		
		// messages ==================================================
		//
		private EventHandler					valueChangedEventHandler		= null;
		private System.ComponentModel.CancelEventHandler	beforeDropDownEventHandler		= null;
		private EventHandler					afterDropDownEventHandler		= null;
		private EventHandler					afterCloseUpEventHandler		= null;
		private System.ComponentModel.CancelEventHandler	beforeEnterEditModeEventHandler	= null;
		private BeforeExitEditModeEventHandler	beforeExitEditModeEventHandler	= null;
		private EventHandler					afterEnterEditModeEventHandler	= null;
		private EventHandler					afterExitEditModeEventHandler	= null;

		private KeyEventHandler					editorKeyDownEventHandler		= null;
		private KeyPressEventHandler			editorKeyPressEventHandler		= null;
		private KeyEventHandler					editorKeyUpEventHandler			= null;
		#endregion Private Members

		#region Events
		/// <summary>
		/// Occurs when the value in the control changes
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_ValueChanged")]
		#region ValueChanged
		public event EventHandler ValueChanged
		{
			add
			{
				this.Events.AddHandler(EVENT_VALUECHANGED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_VALUECHANGED, value);
			}
		}
		#endregion ValueChanged

		/// <summary>
		/// Occurs when the dropdown is about to be opened.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_BeforeDropDown")]
		#region BeforeDropDown
		public event CancelEventHandler BeforeDropDown
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFOREDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFOREDROPDOWN, value);
			}
		}
		#endregion BeforeDropDown

		/// <summary>
		/// Occurs after the DropDown is opened.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_AfterDropDown")]
		#region AfterDropDown
		public event EventHandler AfterDropDown
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERDROPDOWN, value);
			}
		}
		#endregion AfterDropDown

		/// <summary>
		/// Occurs after the DropDown closes. Note that this would be called even if the drop down portion wasn't opened because all this event represents is the exiting a single press drop button click.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_AfterCloseUp")]
		#region AfterCloseUp
		public event EventHandler AfterCloseUp
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERCLOSEUP, value);
			}
		}
		#endregion AfterCloseUp

		/// <summary>
		/// Occurs when the editor is about to enter edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_BeforeEnterEditMode")]
		#region BeforeEnterEditMode
		public event CancelEventHandler BeforeEnterEditMode
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFOREENTEREDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFOREENTEREDITMODE, value);
			}
		}
		#endregion BeforeEnterEditMode

		/// <summary>
		/// Occurs when the editor is about to exit edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_BeforeExitEditMode")]
		#region BeforeExitEditMode
		public event BeforeExitEditModeEventHandler BeforeExitEditMode
		{
			add
			{
				this.Events.AddHandler(EVENT_BEFOREEXITEDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_BEFOREEXITEDITMODE, value);
			}
		}
		#endregion BeforeExitEditMode

		/// <summary>
		/// Occurs after the editor has entered edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_AfterEnterEditMode")]
		#region AfterEnterEditMode
		public event EventHandler AfterEnterEditMode
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTERENTEREDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTERENTEREDITMODE, value);
			}
		}
		#endregion AfterEnterEditMode

		/// <summary>
		/// Occurs after the editor has exited edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_E_AfterExitEditMode")]
		#region AfterExitEditMode
		public event EventHandler AfterExitEditMode
		{
			add
			{
				this.Events.AddHandler(EVENT_AFTEREXITEDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_AFTEREXITEDITMODE, value);
			}
		}
		#endregion AfterExitEditMode
		#endregion Events

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraDateTimeEditor"/> class.
		/// </summary>
		public UltraDateTimeEditor()
		{
			// Validation failure through a missing file is tolerated; license simply stays null.
			try 
			{
				// Get the license
				//
				this.license = LicenseManager.Validate(typeof(UltraDateTimeEditor), this) as Infragistics.Shared.UltraLicense; 
			}
			catch (System.IO.FileNotFoundException)
			{
				// Missing valid registration causes a FileNotFoundException
				// which is ignored here.
				//
			}

			this.TabNavigation = this.DefaultTabNavigation;

			this.SetStyle( ControlStyles.Selectable, true );

			// Initialize all members
			//
			this.minDate		= this.defaultMinDate;
			this.maxDate		= this.defaultMaxDate;
			// This must come after the limits are set, since DefaultDateTime depends on minDate
			// and maxDate.
			this.dateTime		= this.DefaultDateTime;
			this.controlValue	= this.dateTime;

			this.mainElement	= new UltraDateTimeEditorUIElement( this );
			this.embeddableOwner = new DateTimeEditorOwner( this );

			// set up the handlers
			//
			this.DateTimeEditor.ValueChanged				+= this.ValueChangedEventHandler;
			this.DateTimeEditor.BeforeDropDown				+= this.BeforeDropDownEventHandler;
			this.DateTimeEditor.AfterCloseUp					+= this.AfterCloseUpEventHandler;
			this.DateTimeEditor.AfterDropDown				+= this.AfterDropDownEventHandler;
			this.DateTimeEditor.BeforeEnterEditMode			+= this.BeforeEnterEditModeEventHandler;
			this.DateTimeEditor.BeforeExitEditMode			+= this.BeforeExitEditModeEventHandler;
			this.DateTimeEditor.AfterEnterEditMode			+= this.AfterEnterEditModeEventHandler;
			this.DateTimeEditor.AfterExitEditMode			+= this.AfterExitEditModeEventHandler;

			this.DateTimeEditor.KeyDown += EditorKeyDownEventHandler;
			this.DateTimeEditor.KeyPress += EditorKeyPressEventHandler;
			this.DateTimeEditor.KeyUp += EditorKeyUpEventHandler;

			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Overridden. Returns the main UIElement of the control
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.mainElement as UltraDateTimeEditorUIElement; }
		}

		/// <summary>
		/// Gets associated embeddable editor for this control.
		/// </summary>
		protected internal virtual DateTimeEditor DateTimeEditor
		{
			get
			{
                // Created lazily, not during disposal; once Disposing is true this returns null,
                // and callers in the setters would fail.
                if (this.embeddableEditor == null && !this.Disposing)
                {
                    this.embeddableEditor = new DateTimeEditor();

                    ((EditorWithMask)this.embeddableEditor).TabNavigation = this.TabNavigation;
                    base.OnEditorCreated(this.embeddableEditor, true);
                }

				return this.embeddableEditor as DateTimeEditor;
			}
		}

		/// <summary>
		/// Gets associated embeddable editor for the Printable layout.
		/// <remarks>
		/// Even though we are printing this real editor we need to 
		/// use a copy so we can print on any thread
		/// </remarks>
		/// </summary>
		protected internal virtual DateTimeEditor DateTimeEditorCopy
		{
			get
			{
				// No copy is created during disposal, so callers can get null here.
				if (this.Disposing)
					return null;

				if (this.embeddableEditorCopy == null)
				{
					// The printable copy is cloned from the live editor and keeps its own state,
					// so every later property change must also be pushed to it (the
					// HasExternalEditor branches).
					this.embeddableEditorCopy = this.DateTimeEditor.Clone(this.Owner) as DateTimeEditor;
					//Initialize the editor so it can be used without entering edit mode
					this.OnEditorCreated(this.embeddableEditorCopy, false);
				}
				
				return this.embeddableEditorCopy as DateTimeEditor;							
			}	

		}

		/// <summary>
		/// Returns/sets the DateTimeEditorOwner object associated with the control.
		/// </summary>
		internal DateTimeEditorOwner Owner
		{
			get
			{
				if (this.embeddableOwner == null)
					this.embeddableOwner = new DateTimeEditorOwner(this);
		
				return this.embeddableOwner;
			}
		}


		/// <summary>
		/// Gets the owner for the embeddable element.
		/// </summary>
		protected internal override EmbeddableEditorOwnerBase GetOwner()
		{
			return this.Owner;
		} 

		#endregion Overrides

		#region Public Properties

		#region MinDate
		// Min Date Property
		//
		/// <summary>
		/// Returns or sets the minimum date and time that can be selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property assigns or gets the smallest date and time that can be selected in the control. This value must be less than the value assigned to <b>MaxDate</b> and can be anywhere from 00:00, January 1 of the year 1753 to 23:59:59, December 31 of the year 9999. The default value, which can be obtained by calling the <b>ResetMinDate</b> method, is 00:00, January 1 of the year 1753.</p>
		/// <p class="body">The major benefit of this property is the fact that it can be used to preset the minimum value to be entered by the end user.</p>
		/// <p class="body">When a <b>DateTimeEditor</b> has focus, pressing PAGE DOWN will change the value of the control to be equal to the value to the Minimum date and time.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_MinDate")]
		[LocalizedCategory("LC_Behavior")]
		public System.DateTime MinDate
		{
			get
			{
				return this.minDate;
			}
			set
			{
				// The value is compared with the current MaxDate before it is stored, so narrowing
				// both limits has to be done in the right order. For example, to move from
				// 1753..9998 to 2000..2001, set MaxDate first if the new MinDate would not be
				// below the old MaxDate.
				if (this.minDate != value )
				{
					// if the value is larger than ( or equal to ) MaxDate then
					// throw an exception
					if ( value >= this.MaxDate )
					{
						throw new Exception(SR.GetString("LER_UltraDateTimeEditor_Exception_MinDate"));
					}					
					
					// The lower floor is 1753-01-01, taken from defaultMinDate. The current
					// dateTime is not re-clamped, so it may end up outside the new range.
					if (value < defaultMinDate)
					{		
						throw new Exception(SR.GetString("LER_UltraDateTimeEditor_Exception_DateOutOfRange"));
					}
				
					this.minDate = value;
					this.NotifyPropChange(PropertyID.MinDate);
				}
			}
		}

		/// <summary>
		/// Resets <b>MinDate</b> to its default value.
		/// </summary>
		/// <seealso cref="MinDate"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMinDate()
		{
			this.MinDate = this.defaultMinDate;
			this.mainElement.DirtyChildElements();
		}
		#endregion MinDate

		#region MaxDate
		// Max Date Property
		//
		/// <summary>
		/// Returns or sets the maximum date and time that can be selected.
		/// </summary>
		/// <remarks>
        /// <p class="body">This property assigns or gets the largest date and time that can be selected in the control. This value must be greater than the value assigned to <b>MinDate</b> and can be anywhere from 00:00, January 1 of the year 1753 to 23:59:59, December 31 of the year 9999. The default value, which can be obtained by calling <b>ResetMaxDate</b>, is 23:59:59, December 31 of the year 9998.</p>
        /// <p class="body">The major benefit of this property is the fact that it can be used to preset the maximum value to be entered by the end user.</p>
        /// <p class="body">When a <b>DateTimeEditor</b> has focus, pressing PAGE UP will change the value of the control to be equal to the value of the Maximum date and time.</p>
        /// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_MaxDate")]
		[LocalizedCategory("LC_Behavior")]
		public System.DateTime MaxDate
		{
			get
			{
				return this.maxDate;
			}
			set
			{
				if (this.maxDate != value )
				{
					// if the value is less than ( or equal to ) MinDate then
					// this is not allowed so throw an exception
					if (value <= this.MinDate )
					{
						throw new Exception(SR.GetString("LER_UltraDateTimeEditor_Exception_MaxDate"));
					}
					
					if (value > defaultMaxDate)
					{		
						throw new Exception(SR.GetString("LER_UltraDateTimeEditor_Exception_DateOutOfRange"));
					}

					this.maxDate = value;
					this.NotifyPropChange(PropertyID.MaxDate);
				}
			}
		}

		/// <summary>
		/// Resets <b>MaxDate</b> to its default value.
		/// </summary>
		/// <seealso cref="MaxDate"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxDate()
		{
			this.MaxDate = this.defaultMaxDate;
			this.mainElement.DirtyChildElements();
		}
		#endregion MaxDate

		#region DropDownButtonDisplayStyle
		// Drop Down Button Display Style Property
		//
		/// <summary>
		/// Returns or sets a value indicating when the DropDown button should be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines whether to allow the use to expand the calendar to enter a date or time. Click on the <see cref="UltraDateTimeEditor"/> topic for a list of values.</p>
		/// <p class="body">A setting of <b>Never</b> removes the dropdown button from the control. By default the dropdown button is displayed as part of the control as well as when it is active. A setting of <b>OnlyWhenFocused</b> makes the dropdown button appear only when the control has focus. This property can also be set to a value of <b>WhenNeeded</b>, which allows the dropdown button to automatically become visible when the editor has focus or the mouse is over the control.</p>
		/// </remarks>
		/// <seealso cref="DropDownButtonAlignment"/>
        [LocalizedDescription("LD_UltraDateTimeEditor_P_DropDownButtonDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonDisplayStyle DropDownButtonDisplayStyle
		{
			get
			{
				return this.dropDownButtonDisplayStyle;
			}
			set
			{
				if ( this.dropDownButtonDisplayStyle != value )
				{
					this.dropDownButtonDisplayStyle = value;
					this.DateTimeEditor.DropDownButtonDisplayStyle = value;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.DropDownButtonDisplayStyle = value;
					
					this.mainElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.DropDownButtonDisplayStyle);
				}
			}
		}

		/// <summary>
		/// Resets the drop down button display style property to its default value.
		/// </summary>
		/// <seealso cref="DropDownButtonDisplayStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownButtonDisplayStyle()
		{
			this.DropDownButtonDisplayStyle = UltraDateTimeEditor.defaultDropDownButtonDisplayStyle;
			this.mainElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the dropdown button should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="DropDownButtonDisplayStyle"/>
		protected bool ShouldSerializeDropDownButtonDisplayStyle()
		{
			return this.dropDownButtonDisplayStyle != UltraDateTimeEditor.defaultDropDownButtonDisplayStyle;
		}
		#endregion DropDownButtonDisplayStyle

		#region SpinButtonDisplayStyle
		// Spin Button Display Style Property
		//
		/// <summary>
		/// Returns or sets the display style of the spin buttons .
		/// </summary>
		/// <remarks>
		/// <p class="body">This propert determines whether to allow the user to increment or decrement date or time values. Click on the <see cref="UltraDateTimeEditor"/> topic for a list of values.</p>
		/// <p class="body">A setting of OnRight places the spin buttons just to the right of the default text edit portion of the control. By default, the dropdown button is placed to the right of the default text edit portion of the control and the spin buttons are placed to the left of the button. This can be altered by utilizing the <see cref="SpinButtonAlignment"/> and <see cref="DropDownButtonAlignment"/> properties. This property can also be set to a value of <b>OnlyWhenFocused</b>, whick causes the spin buttons to appear only when the control has focus.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_SpinButtonDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonDisplayStyle SpinButtonDisplayStyle
		{
			get
			{
				return this.spinButtonDisplayStyle;
			}
			set
			{
				if ( this.spinButtonDisplayStyle != value )
				{
					this.spinButtonDisplayStyle = value;
					this.DateTimeEditor.SetSpinButtonDisplayStyle( value );

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.SetSpinButtonDisplayStyle( value );
					
					this.mainElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.SpinButtonDisplayStyle);
				}
			}
		}

		/// <summary>
		/// Resets the spin button display style property to its default value.
		/// </summary>
		/// <seealso cref="SpinButtonDisplayStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonDisplayStyle()
		{
			this.spinButtonDisplayStyle = UltraDateTimeEditor.defaultSpinButtonDisplayStyle;
			this.mainElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns a Boolean value specifying whether  the spin button should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="SpinButtonDisplayStyle"/>
		protected bool ShouldSerializeSpinButtonDisplayStyle()
		{
			return this.spinButtonDisplayStyle != UltraDateTimeEditor.defaultSpinButtonDisplayStyle;
		}
		#endregion SpinButtonDisplayStyle

		#region ButtonStyle
		// Button Style Property
		//
		/// <summary>
		/// Returns or sets the visual style of the button 
		/// </summary>
		/// <seealso cref="SpinButtonDisplayStyle"/>
		/// <seealso cref="DropDownButtonDisplayStyle"/>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				if ( this.buttonStyle != value )
				{
					this.buttonStyle = value;
					this.mainElement.DirtyChildElements(true);
					this.NotifyPropChange(PropertyID.ButtonStyle);
				}
			}
		}

		/// <summary>
		/// Resets the button style property to its default value.
		/// </summary>
		/// <seealso cref="ButtonStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonStyle()
		{
			this.buttonStyle = UltraDateTimeEditor.defaultButtonStyle;
			this.mainElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the button style should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="ButtonStyle"/>
		protected bool ShouldSerializeButtonStyle()
		{
			return this.buttonStyle != UltraDateTimeEditor.defaultButtonStyle;
		}

		#endregion ButtonStyle

		#region DropDownButtonAlignment
		// Drop Down Button Alignment Property
		//
		/// <summary>
		/// Returns or sets the button alignment to the left 
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>Left</b> will cause the dropdown button to appear on the left side of the control's text-edit area as long as both the dropdown and spin buttons are visible. A value of <b>Right</b> will cause the dropdown buttons to appear on the right side of the control's text-edit area. Note that this will also cause both spin buttons and the dropdown button to appear on the same side of the control (either Left or Right).</p>
		/// <p class="body">By default the spin button and the dropdown button are displayed on opposite sides of the text-edit area of the control. This can be changed by setting <b>DropDownButtonAlignment</b> and/or <see cref="SpinButtonAlignment"/> properties.</p>
		/// </remarks>
		/// <seealso cref="SpinButtonAlignment"/>
		/// <seealso cref="DropDownButtonDisplayStyle"/>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_DropDownButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonAlignment DropDownButtonAlignment
		{
			get
			{
				return this.dropDownButtonAlignment;
			}
			set
			{
				if ( this.dropDownButtonAlignment != value )
				{
					this.dropDownButtonAlignment = value;
					this.DateTimeEditor.DropDownButtonAlignment = value;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.DropDownButtonAlignment = value;
					
					this.mainElement.DirtyChildElements(true);

					this.NotifyPropChange( PropertyID.DropDownButtonAlignment );
				}
			}
		}

		/// <summary>
		/// Resets the drop down button alignment property to its default value.
		/// </summary>
		/// <seealso cref="DropDownButtonAlignment"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownButtonAlignment()
		{
			this.DropDownButtonAlignment = UltraDateTimeEditor.defaultDropDownButtonAlignment;
		}
		/// <summary>
		/// Returns a Boolean value specifying whether the drop down button alignment should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="DropDownButtonAlignment"/>
		protected bool ShouldSerializeDropDownButtonAlignment()
		{
			return this.dropDownButtonAlignment != UltraDateTimeEditor.defaultDropDownButtonAlignment;
		}
		#endregion DropDownButtonAlignment
	
		#region SpinButtonAlignment
		// Spin Button Alignment Property
		//
		/// <summary>
		/// Returns or sets the button alignment of the spin button.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>Left</b> will cause the spin buttons to appear on the left side of the control's text-edit area. A value of <b>Right</b> will cause the spin buttons to appear on the right side of the control's text-edit area as long as both buttons are visible. If the <see cref="DropDownButtonAlignment"/> is also set to Right in this situation then both spin buttons and the dropdown button will appear on the right side of the control.</p>
		/// <p class="body">By default the spin button and the dropdown button are displayed on opposite sides of the text-edit area of the control. This can be changed by setting <see cref="DropDownButtonAlignment"/> and/or <b>SpinButtonAlignment</b> properties.</p>
		/// </remarks>
		/// <seealso cref="DropDownButtonAlignment"/>
		/// <seealso cref="SpinButtonDisplayStyle"/>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_SpinButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonAlignment SpinButtonAlignment
		{
			get
			{
				return this.spinButtonAlignment;
			}
			set
			{
				if ( this.spinButtonAlignment != value )
				{
					this.spinButtonAlignment = value;
					this.DateTimeEditor.SpinButtonAlignment = value;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.SpinButtonAlignment = value;
					
					this.mainElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.SpinButtonAlignment);
				}
			}
		}

		/// <summary>
		/// Resets the spin button alignment property to its default value.
		/// </summary>
		/// <seealso cref="SpinButtonAlignment"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonAlignment()
		{
			this.SpinButtonAlignment = UltraDateTimeEditor.defaultSpinButtonAlignment;
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the spin button alignment should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="SpinButtonAlignment"/>
		protected bool ShouldSerializeSpinButtonAlignment()
		{
			return this.spinButtonAlignment != UltraDateTimeEditor.defaultSpinButtonAlignment;
		}
		#endregion SpinButtonAlignment
	
		#region UIElement
		// UIElement
		//
		/// <summary>
		/// Returns the control's main UI Element
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>UIElement</b> is the control's root UI element. It provides access to the entire tree of user interface (UI) elements for the UltraDateTimeEditor.</p>
		/// <p class="body">Getting an object reference to the UIElement enables you to manipulate and control the user interface of an UltraDateTimeEditor programmatically. This is also the starting point for retrieving all user interface elements.</p>
		/// <p class="body">The UIElement property is the main property for working with elements at run time. Once you've obtained a reference to an element, you can use any of the properties, methods, and events available on it to work with the element. These properties can be used to programmatically read and set element attributes, such as alignment, color, size, font, style, and more; or to perform actions, such as: refreshing the UI, getting descendants, or accessing element specific information.</p>
		/// <p class="body">More information on using UI Elements can be found in our User Interface element documentation.</p>
		/// </remarks>
		[Browsable(false)]
		public UltraDateTimeEditorUIElement UIElement
		{
			get
			{
				return this.mainElement as UltraDateTimeEditorUIElement;
			}
		}

		#endregion UIElement

		#region DisplayStyle
		// Display Style Property
		//
		/// <summary>
		/// Returns or sets the display style for the control
		/// </summary>
		/// <remarks>
		/// <p class="body">The display style can be set as either <b>Standard</b>, which draws the calendar with a standard Windows appearance, or <b>OfficeXP</b>, which causes the calendar to draw with the look of Excel.</p>
		/// </remarks>
		/// <seealso cref="BorderStyle" />
		/// <seealso cref="ButtonStyle" />
		/// <seealso cref="SpinButtonIntervalSettings" />
		/// <seealso cref="DisplayStyle" />
		[LocalizedDescription("LD_UltraDateTimeEditor_P_DisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}
			set
			{
				if ( value != this.displayStyle )
				{
					this.displayStyle = value;

					StyleUtils.DirtyCachedPropertyVals( this );
					
					// After changing the style, the cached height value can be invalid.
					//
					this.AutoSizeControl();

					this.NotifyPropChange(PropertyID.DisplayStyle);
				}
			}
		}

		internal bool IsDesignMode =>
			this.DesignMode;

		#region DisplayStyleResolved
		/// <summary>
		/// Returns the DisplayStyle property's resolved value. This is for internal use only.
		/// </summary>
		internal EmbeddableElementDisplayStyle DisplayStyleResolved
		{
			get
			{
				object propVal;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.DisplayStyle, out propVal ) )
					propVal = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.DisplayStyle, Infragistics.Win.AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle ( this.ComponentRole ), this.DisplayStyle, EmbeddableElementDisplayStyle.Default, EmbeddableElementDisplayStyle.Standard );

				return ( EmbeddableElementDisplayStyle )propVal;
			}
		}
		#endregion DisplayStyleResolved
		#endregion DisplayStyle

		#region BorderStyleResolved
		/// <summary>
		/// Returns the resolved border stle ( based on control properties and system metrics ). This is for internal use only.
		/// </summary>
		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				return StyleUtils.GetResolvedBorderStyle( this, StyleUtils.GetMainRole( this ), this.borderStyle, UIElementBorderStyle.Inset );
			}
		}
		#endregion BorderStyleResolved

		#region ButtonStyleResolved
		internal UIElementButtonStyle ButtonStyleResolved
		{
			get 
			{
				return StyleUtils.GetResolvedButtonStyle( this, StyleUtils.GetMainRole( this ), this.buttonStyle, UIElementButtonStyle.Button3D );
			}
		}
		#endregion ButtonStyleResolved

		#region DefaultTabNavigation
		protected override MaskedEditTabNavigation DefaultTabNavigation
		{
			get { return MaskedEditTabNavigation.NextControl; }
		}
		#endregion //DefaultTabNavigation

		#region MaskInput
		// Mask Input Property
		//
		/// <summary>
		/// Returns or sets the input mask used to alter the format of the displayed text.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows quick transitions to preset editing environments. For detailed information about masks, see the <see href="53bubfxj.htm">Masked Editing Support</see> topic under the UltraWinMaskedEdit heading.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_MaskInput")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(MaskTypeConverter))]
		[Editor(typeof(MaskUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string MaskInput
		{
			get
			{
				return this.inputMask;
			}
			set
			{
				if ( this.inputMask != value)
				{
					this.inputMask = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.MaskInput);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="MaskInput"/> to its default value.
		/// </summary>
		/// <seealso cref="MaskInput"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaskInput()
		{
			this.inputMask = null;
			this.mainElement.DirtyChildElements();
		}

		#region ShouldSerializeMaskInput
		/// <summary>
		/// Returns a boolean value indicading of the MaskInput should be serialized.
		/// </summary>
		/// <returns>True if the MaskInput should be serialized.</returns>
		protected bool ShouldSerializeMaskInput()
		{
			return this.inputMask != null;
		}
		#endregion ShouldSerializeMaskInput

		#endregion MaskInput

		#region MaskDataMode (Obsolete)
		// Mask Data Mode
		//
		/// <summary>
		/// Obsolete.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is now obsolete and should not be used. It was created for the Masked Editor controls which now use the DataText property to access the data text. The original version of this property is no longer being supported.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("This property is no longer supported and will be removed in a future version of control.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public MaskMode MaskDataMode
		{
			get
			{
				return this.dataMode;
			}
			set
			{
				if (this.dataMode != value )
				{
					this.dataMode = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.DataMode);
				}
			}
		}
		#endregion MaskDataMode

		#region MaskDisplayMode
		// Mask Display Mode
		//
		/// <summary>
		/// Returns or sets the mask display as it relates to literals.
		/// </summary>
		/// <remarks>
		/// <p class="body">If left at the default of <b>IncludeBoth</b>, all literals will be displayed as part of the control. A setting of <b>IncludePromptChars</b> displays all literals except for the user-entered literals. A value of <b>ExcludeAll</b> does not display any literals, and a setting of <b>IncludeLiterals</b> displays both the literals set by the user as well as prompt literals. In this situation, this property will return a value of <b>IncludeBoth</b>.</p>
		/// <p class="body">For detailed information about literal characters in masked edit controls, see the <see href="53bubfxj.htm">Masked Editing Support</see> topic under the UltraWinMaskedEdit heading.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_MaskDisplayMode")]
		[LocalizedCategory("LC_Behavior")]
		public MaskMode MaskDisplayMode
		{
			get
			{
				return this.displayMode;
			}
			set
			{
				if (this.displayMode != value )
				{
					this.displayMode = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.DisplayMode);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="MaskDisplayMode"/> to its default value.
		/// </summary>
		/// <seealso cref="MaskDisplayMode"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaskDisplayMode()
		{
			this.displayMode = UltraDateTimeEditor.defaultDisplayMode;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating if the MaskDisplayMode should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeMaskDisplayMode()
		{
			return this.displayMode != UltraDateTimeEditor.defaultDisplayMode;
		}
		#endregion MaskDisplayMode

		#region MaskClipMode
		// Mask Clip Mode
		//
		/// <summary>
		/// Returns or sets the mask clip mode as it related to literals.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property applies to the value of the control and signifies how the value is returned. Click on the <see cref="UltraDateTimeEditor"/> topic for descriptions of available modes.</p>
		/// <p class="body">Is your control has a mask property setting of <b>"###-####"</b>, a value of 1234567 would appear in the editor as "123-4567". The text property of the control would then return "123-4567". If this property were set to <b>IncludeBoth</b>, the return value of the <b>Value</b> property would also be "123-4567". However, if set to <b>IncludeDataOnly</b>, only the "1234567" would be returned.</p>
		/// <p class="body">For more information about literals and masked editing, see in the <see href="53bubfxj.htm">Masked Editing Support</see> topic under the UltraWinMaskedEdit heading.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_MaskClipMode")]
		[LocalizedCategory("LC_Behavior")]
		public MaskMode MaskClipMode
		{
			get
			{
				return this.clipMode;
			}
			set
			{
				if (this.clipMode != value )
				{
					this.clipMode = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.ClipMode);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="MaskClipMode"/> to its default value.
		/// </summary>
		/// <seealso cref="MaskClipMode"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaskClipMode()
		{
			this.clipMode = Infragistics.Win.UltraWinEditors.UltraDateTimeEditor.defaultClipMode;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating if the MaskClipMode should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeMaskClipMode()
		{
			return this.clipMode != UltraDateTimeEditor.defaultClipMode;
		}
		#endregion MaskClipMode

		#region FormatProvider
		// Format Provider Property
		//
		/// <summary>
		/// Returns or sets a format provider, which allows the use of culture-sensitive date display.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used when displaying dates to specify language differences in the format of the value of the control.</p>
		/// <p class="body">The format provider should be set to an instance of an IFormatProvider, such as System.Globalization.CultureInfo.</p>
		/// <p class="body">
		/// <b>Code Example</b>
		/// The following sets the value of the FormatProvider property to a french C# instance of the CultureInfo class; assuming that this.ultraDateTimeEditor is an UltraDateTimeEditor object:
		/// </p>
		/// <p class="code">C#</p>
		/// <p class="body">
		/// this.ultraDateTimeEditor.FormatProvider = new System.Globalization.CultureInfo("fr-CA", false);
		/// </p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraDateTimeEditor_P_FormatProvider")]
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(Infragistics.Win.Design.FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(FormatProviderTypeConverter))]		
		public IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				if ( object.ReferenceEquals(this.formatProvider, value) == false)
				{
					this.formatProvider = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.FormatProvider);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="FormatProvider"/> to its default value.
		/// </summary>
		/// <seealso cref="FormatProvider"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatProvider()
		{
			this.formatProvider = null;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating if the FormatProvider should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized</returns>
		protected bool ShouldSerializeFormatProvider()
		{
			return this.formatProvider != null;
		}
		#endregion FormatProvider

		#region FormatString
		// Format String Property
		//
		/// <summary>
		/// Returns or sets a string representing the format with which to display the date value.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>FormatString</b> should follow the standard FormatString property syntax which consists of a string representing the format to be used when displaying the date value. Various symbols can be used to represent the different portions of the date and should be padded with specific characters to represent things such as how many words of padding should be used.</p>
		/// <p class="body">More information on using the FormatString property can be found by refering to the Format string syntax in Help. Also you can read an article that describes it: <see href="50xxdnue.htm">Masked Edit Overview</see></p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_FormatString")]
		[LocalizedCategory("LC_Behavior")]
		public string FormatString
		{
			get
			{
				return this.formatString;
			}
			set
			{
				if (this.formatString != value)
				{
					this.formatString = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.FormatString);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="FormatString"/> to its default value.
		/// </summary>
		/// <seealso cref="FormatString"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatString()
		{
			this.formatString = null;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating if the FormatString should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeFormatString()
		{
			return this.formatString != null;
		}
		#endregion FormatString

		#region DefaultSize
		/// <summary>
		/// Returns the default size for the control
		/// </summary>
		[Browsable(false)]
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size( EditorWithTextDropDownControlBase.defaultDropDownBasedControlWidth, EditorWithTextDropDownControlBase.defaultDropDownBasedControlHeight );
			}
		}
		#endregion DefaultSize

		#region Value
		// Value Property
		//
		/// <summary>
		/// Returns or sets the control's value
		/// </summary>
		/// <remarks>
		/// <p class="body">This property assigns or gets a date as an object. This property will return a value of <b>{NULL}</b> if the <b>ResetValue</b> has been called and the DateTime property was not reset to its default value. Setting the control's value will cause the text display to be updated if value is valid datetime and Nullable is True.</p>
		/// </remarks>
		[ LocalizedDescription( "LD_UltraDateTimeEditor_P_Value" ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		[ TypeConverter( typeof(StringConverter) ) ]
		[ Bindable( BindableSupport.Yes ) ]
		public Object Value
		{
			get
			{
				if ( this.controlValue == null || this.controlValue == System.DBNull.Value )
					return null;

				return this.DateTime;
			}
			set
			{
				// While in edit mode the value goes straight to the embedded editor and is stored
				// unconverted; no range check, data filtering or ValueChanged happens here,
				// because the editor raises its own change notification.
				if (this.DateTimeEditor.IsInEditMode)
				{
					this.DateTimeEditor.Value = value;
					this.controlValue = value;
					
					return;
				}
				
				bool revertToLastValid = true;

				
				// Outside edit mode the incoming value is first run through the editor's data
				// filter (owner to editor), so the equality test below compares the converted
				// value, not the raw one.
				value = this.DateTimeEditor.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.Owner, this );

				// Setting the same value again is a no-op: no notification, no ValueChanged and no
				// repaint.
				if ( ! object.Equals( value, this.controlValue ) )
				{
					// Need to select all in OnGotFocus.
					//
					this.selectAllInGotFocus = true;

					// Null and DBNull are both accepted as "empty", but only when Nullable is
					// true; otherwise the setter throws and controlValue keeps its old value.
					if ( value == null || value == System.DBNull.Value )
					{
						if ( ! this.Nullable )
							throw new Exception( SR.GetString("LER_UltraDateTimeEditor_Exception_ValueNotNullable") );

						this.controlValue = value;
						this.NotifyPropChange(PropertyID.Value);
					}
					else if ( value is System.DateTime )
					{
						// InternalSetDateTime throws when the date is outside MinDate..MaxDate, so
						// an out-of-range DateTime leaves both dateTime and controlValue
						// unchanged.
						this.InternalSetDateTime( (System.DateTime)value );
						this.controlValue = this.dateTime;

						this.NotifyPropChange(PropertyID.Value);
					}
					else if ( value is string )
					{
						string dtString = value as string;

						if (dtString != null)
						{
							// An empty string on a nullable control is treated as null by
							// re-entering this setter; on a non-nullable control it falls through
							// to parsing and fails.
							if (dtString.Length == 0 && this.nullable)
							{
								this.Value = null;
								return;
							}
						}

						System.DateTime newDateTime = this.dateTime;
						try
						{
							// Parsing uses FormatProvider, which may be null (current culture); a
							// parse failure is swallowed and the control keeps its current value
							// without raising ValueChanged.
							newDateTime = DateTime.Parse( dtString, this.FormatProvider );
						}
						catch
						{
							revertToLastValid = false;
						}

						if ( revertToLastValid )
						{
							// A parsed string is still range-checked, so a well-formed date
							// outside MinDate..MaxDate throws from here rather than being
							// reverted.
							this.InternalSetDateTime( newDateTime );
							this.controlValue = this.dateTime;

							this.NotifyPropChange( PropertyID.Value );
						}
					}

					// revertToLastValid stays true for any value that is not a string, so values
					// of other types (neither null, DateTime nor string) still raise ValueChanged
					// and repaint even though nothing was stored.
					if ( revertToLastValid && !this.DateTimeEditor.IsInEditMode )
					{
						this.OnValueChanged( EventArgs.Empty );
					}

					if ( this.mainElement != null )
					{
						this.mainElement.DirtyChildElements(true);
						this.Update();
					}
				}
			}
		}
		#endregion Value
		
		#region Nullable
		// Nullable Property
		//
		/// <summary>
		/// Returns or sets a value indicating whether the user can specify that no value is explicitly set to the UltraTimeEditor
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the control can only contain dates. Setting <b>Nullable</b> to True will cause the Date and Time displayed in the control to be blank if not value is entered and no valid default value exists.</p>
		/// <p class="body">This property of a control is similar to previous versions of the UltraTimeEditor control, where the control existed in either a checked or an unchecked state. By default the <b>UltraTimeEditor</b> begins with no value, or the equivalent of an unchecked state in the earlier version and the user is then obligated to enter a valid value.</p>
		/// </remarks>
		[ LocalizedDescription( "LD_UltraNumericEditor_P_Nullable" )]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public bool Nullable
		{
			get
			{
				return this.nullable;
			}
			set
			{
				if ( value != this.nullable )
				{
					this.nullable = value;

					// Turning Nullable off forces controlValue back to the current dateTime, so an
					// empty control becomes non-empty and Value no longer returns null.
					if (!this.nullable )
						this.controlValue = this.dateTime;

					this.mainElement.DirtyChildElements(true);
					this.NotifyPropChange(PropertyID.Nullable);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="Nullable"/> to its default value.
		/// </summary>
		/// <seealso cref="Nullable"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullable()
		{
			// Only the field is reset; unlike the Nullable setter, this neither notifies nor
			// repaints.
			this.nullable = true;
		}

		/// <summary>
		/// Returns a boolean value indicating of the Nullable should be serialized.
		/// </summary>
		/// <returns>True f the value should be serialized.</returns>
		protected bool ShouldSerializeNullable()
		{
			return this.nullable != true;
		}
		#endregion Nullable

		#region NullText
		// Null Text Property
		//
		/// <summary>
		/// Returns or sets the text displayed when the UltraTimeEditor has no value.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property specifies what text appears in the control when no value exists for the control.</p>
		/// </remarks>
		[ LocalizedDescription( "LD_UltraNumericEditor_P_NullText" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public string NullText
		{
			get
			{
				return this.nullText; 
			}
			set
			{
				if ( value != this.nullText )
				{

					this.nullText = value;
			
					this.NotifyPropChange(PropertyID.NullText);
				}
			}
		}

		/// <summary>
		/// Resets <see cref="NullText"/> to its default value.
		/// </summary>
		/// <seealso cref="NullText"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullText()
		{
			this.nullText = string.Empty;

			if ( this.controlValue == null || this.controlValue == System.DBNull.Value )
				this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating whether to serialize NullText.
		/// </summary>
		/// <returns>True to serialize the value.</returns>
		protected bool ShouldSerializeNullText()
		{
			return this.nullText != string.Empty;
		}
		#endregion NullText
		
		#region PromptChar
		// Prompt Char's Property
		//
		/// <summary>
		/// Returns or sets the character that serves as a placeholder character.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_PromptChar")]
		[LocalizedCategory("Appearance")]
		public char PromptChar
		{
			get { return this.promptChar; }
			set
			{
				if (value != this.promptChar)
				{
					// A null char is normalized to a space before validation.
					if (value == '\0')
						value = ' ';

					if (!EditorWithMask.IsValidPromptChar(value))
						throw new Exception(SR.GetString("LE_V2_Exception_16"));

					this.promptChar = value;

					this.UIElement.DirtyChildElements();

					this.NotifyPropChange(Infragistics.Win.UltraWinMaskedEdit.PropertyIds.PromptChar);
				}

			}
		}

		/// <summary>
		/// Resets the PromptChar to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPromptChar()
		{
			this.promptChar = defaultPromptChar;

			this.UIElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating whether the PromptChar should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializePromptChar()
		{
			return this.PromptChar != defaultPromptChar;
		}

		#endregion PromptChar

		#region IsInEditMode
		/// <summary>
		/// Returns a boolean value indicating whether the control is in edit mode.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInEditMode
		{
			get
			{
				if ( this.IsDesignMode )
					return false;

				return this.DateTimeEditor.IsInEditMode;
			}
		}
		#endregion IsInEditMode

		#region Editor
		/// <summary>
		/// Gets the embeddable editor being used for the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual EmbeddableEditorBase Editor
		{
			get
			{
				return this.DateTimeEditor;
			}
		}
		#endregion Editor
		
		#region InvalidTextBehavior
		/// <summary>
		/// Specifies behavior of the control when the text in the editor is not a valid value to be inserted. 
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_InvalidTextBehavior")]
		[LocalizedCategory("LC_Behavior")]
		public InvalidTextBehavior InvalidTextBehavior
		{
			get
			{
				return this.invalidTextBehavior;
			}
			set
			{
				if (value != this.invalidTextBehavior)
				{
					this.invalidTextBehavior = value;

					this.NotifyPropChange(PropertyID.InvalidTextBehavior);
				}
			}
		}

		#region ShouldSerializeInvalidTextBehavior
		/// <summary>
		/// Returns true if InvalidTextBehavior property has been set to a non-default value.
		/// </summary>
		protected bool ShouldSerializeInvalidTextBehavior()
		{
			return this.invalidTextBehavior != defaultInvalidTextBehavior;
		}
		#endregion //ShouldSerializeInvalidTextBehavior

		#region ResetInvalidTextBehavior
		/// <summary>
		/// Resets the InvalidTextBehavior to its default value.
		/// </summary>
		/// <seealso cref="InvalidTextBehavior"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetInvalidTextBehavior()
		{
			this.invalidTextBehavior = defaultInvalidTextBehavior;
		}
		#endregion //ResetInvalidTextBehavior

		#endregion InvalidTextBehavior
		
		#region AutoFillDate
		/// <summary>
		/// Specifies how missing date portions are filled.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_AutoFillDate")]
		[LocalizedCategory("LC_Behavior")]
		public AutoFillDate AutoFillDate
		{
			get
			{
				return this.DateTimeEditor.AutoFillDate;
			}
			set
			{
				if (this.DateTimeEditor.AutoFillDate != value)
				{
					if (!Enum.IsDefined(typeof(AutoFillDate), value))
						throw new System.ComponentModel.InvalidEnumArgumentException("AutoFillDate", (int)value, typeof(AutoFillDate));

					this.DateTimeEditor.AutoFillDate = value;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.AutoFillDate = value;
				}
			}
		}

		#region ShouldSerializeAutoFillDate
		/// <summary>
		/// Returns false if property value is the default value.
		/// </summary>
		protected bool ShouldSerializeAutoFillDate()
		{
			return this.AutoFillDate != AutoFillDate.None;
		}
		#endregion //ShouldSerializeAutoFillDate

		#region ResetAutoFillDate
		/// <summary>
		/// Resets property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoFillDate()
		{
			this.AutoFillDate = AutoFillDate.None;
		}
		#endregion //ResetAutoFillDate
		#endregion AutoFillDate

		#region AutoFillTime
		/// <summary>
		/// Specifies how missing time portions are filled.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_AutoFillTime")]
		[LocalizedCategory("LC_Behavior")]
		public AutoFillTime AutoFillTime
		{
			get
			{
				return this.DateTimeEditor.AutoFillTime;
			}
			set
			{
				if (this.DateTimeEditor.AutoFillTime != value)
				{
					if (!Enum.IsDefined(typeof(AutoFillTime), value))
						throw new System.ComponentModel.InvalidEnumArgumentException("AutoFillTime", (int)value, typeof(AutoFillTime));

					this.DateTimeEditor.AutoFillTime = value;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.AutoFillTime = value;
				}
			}
		}

		#region ShouldSerializeAutoFillTime
		/// <summary>
		/// Returns false if property value is the default value.
		/// </summary>
		protected bool ShouldSerializeAutoFillTime()
		{
			return this.AutoFillTime != AutoFillTime.None;
		}
		#endregion //ShouldSerializeAutoFillTime

		#region ResetAutoFillTime
		/// <summary>
		/// Resets property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoFillTime()
		{
			this.AutoFillTime = AutoFillTime.None;
		}
		#endregion //ResetAutoFillTime
		#endregion AutoFillTime

		#region BackColorInternal

		/// <summary>
		/// Returns/sets the BackColor of the ultra datetime editor. The difference between this property and the toolbox BackColor property is that this property accounts for differences in disable-look/enabled-look.
		/// </summary>
		[Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DefaultValue(typeof(Color), ""), DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Visible)]
		public Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				if ( value != this.backColorInternal )
				{
					this.backColorInternal = value;
					this.SyncBackColor();
				}
			}
		}
		#endregion BackColorInternal

		#region UltraComboEditor Compatibility
		// Methods so all the editors support the same interface
		//

		/// <summary>
		/// Causes the UltraDateTimeEditor to drop down the DropDown portion if the UltraDateTimeEditor is currently in edit mode.
		/// </summary>
		/// <remarks>
		/// If the UltraDateTimeEditor is not in edit mode the control will first enter 
		/// edit mode and then attempt to drop down the DropDown portion of the control. If the UltraDateTimeEditor is already dropped down this 
		/// Method will have no effect.
		/// </remarks>
		/// <returns>A boolean value indicating whether the DropDown was successfully dropped down.</returns>
		public bool DropDown( )
		{
			// Call this to ensure that we are hooked up to the container
			// (if there is one).
			this.Focus();
			
			// make sure we are in edit mode
			if (!this.DateTimeEditor.IsInEditMode)
				return false;
			
			return this.DateTimeEditor.DropDown();
		}
      
		/// <summary>
		/// Attempts to close the DropDown portion of the UltraDateTimeEditor.
		/// </summary>
		/// <remarks>
		/// This method can be used to exit the DropDown portion of the UltraDateTimeEditor programmatically. This method has no effect when not in edit mode 
		/// so can be safely called all the time. 
		/// </remarks>
		public void CloseUp( )
		{
			// make sure in edit mode
			if ( !this.DateTimeEditor.IsInEditMode )
				return;

			this.DateTimeEditor.CloseUp();
		}

		#endregion UltraComboEditor Compatibility

		#endregion Public Properties

		#region IProvidesEmbeddableEditor interface

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				IProvidesEmbeddableEditor _this = this;

				// The interface hands out the copy, not the live editor, so external hosts never
				// share the control's edit state.
				return _this != null ? this.DateTimeEditorCopy : null;
			}
		}

		#endregion IProvidesEmbeddableEditor interface
		// implementation ============================================
		//
		#region Private Methods

		private void HookParentForm()
		{
			// hook up so we get activated or deactivated
			//
			this.UnhookParentForm();

			// Unhooking runs first and this check after it, so a disposed control ends with no
			// form subscriptions.
			if ( this.Disposing || this.IsDisposed )
				return;

			// only bother if we are parented
			Form form = TextEditorControlBase.GetParentForm(this);

			if ( form != null )
			{
				this.parentForm = form;

				this.parentForm.Activated += new EventHandler(this.OnFormActivate);
				this.parentForm.Deactivate += new EventHandler(this.OnFormDeactivate);
				// The form's Disposed event is watched so the subscription is dropped and the form
				// is not kept referenced by this control.
				this.parentForm.Disposed += new EventHandler(this.OnFormDisposed);
			}
		}

		/// <summary>
		/// Unhooks we are listening to the form events.
		/// </summary>
		private void UnhookParentForm()
		{
			if ( this.parentForm != null )
			{
				this.parentForm.Activated -= new EventHandler(this.OnFormActivate);
				this.parentForm.Deactivate -= new EventHandler(this.OnFormDeactivate);
				this.parentForm.Disposed -= new EventHandler(this.OnFormDisposed);
				this.parentForm = null;
			}
		}

		/// <summary>
		/// Is called from the protected OnCreateControl method to 
		/// allow derived class to perform any necessary initialization
		/// based upon the final value of the WndReproc member variable
		/// </summary>
		protected override void OnCreateControl()
		{
			// Attach event handler to our own event
			this.PropertyChanged += this.PropertyChangedHandler;

			this.AutoSizeControl( );

			this.HookParentForm();

			base.OnCreateControl();

			// setup the backcolor for the control
			//
			this.SyncBackColor( );
		}

		/// <summary>
		/// Releases the resources used by the control and unhooks the parent form notifications.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Finalizer-path calls do nothing, not even base.Dispose(false); all cleanup happens
			// only for disposing == true.
			if ( !disposing )
				return;

			// make sure we are unhooked if we are being disposed
			//
			this.UnhookParentForm();

			// Clean up spinButtonIntervalSettings
			//
			if ( this.spinButtonIntervalSettings != null )
			{
				this.spinButtonIntervalSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				this.spinButtonIntervalSettings = null;
			}

			// Both editors are disposed here, so property setters must not run afterwards;
			// DateTimeEditor returns null while Disposing.
			if ( this.embeddableEditor != null && ! this.embeddableEditor.Disposed )
				this.embeddableEditor.Dispose();
			if (this.embeddableEditorCopy != null && !this.embeddableEditorCopy.Disposed )
				this.embeddableEditorCopy.Dispose();
			
			if (!this.mainElement.Disposed)
				this.mainElement.Dispose();

			// Unhook our own event handler to our own event
			this.PropertyChanged -= this.PropertyChangedHandler;

			this.propChangedEventHandler		= null;

			base.Dispose( disposing );
		}

		/// <summary>
		/// Paints the control within the provided Graphics object.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// The first paint is the earliest point where the element tree exists, so
			// AlwaysInEditMode is applied here rather than in the constructor.
			if (this.firstDraw)
			{
				this.firstDraw = false;

				if (this.AlwaysInEditMode && !this.DateTimeEditor.IsInEditMode)
					this.EnterEditMode();
			}
		}

		internal bool InternalIsInputKey(Keys keyData)
		{
			return this.IsInputKey(keyData);
		}

		/// <summary>
		/// Overridden. Used to indicate that certain keys should be treated as input keys rather than accelerators and passed to the control's window rather than handled at the form level. This overridable method is the same as the public static IsInputKey method. 
		/// </summary>
		/// <param name="keyData">A Keys representing the key to be processed.</param>
		/// <returns>True if the specified key is processed, false otherwise.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// The Shift+Tab key to exit edit mode (if the combo is dropped down) in
			// the Shift-Tab TabNavigation fails.
			// 
			if ( DropDownStyle.DropDown == this.DropDownStyle && this.DateTimeEditor.IsDroppedDown && ( Keys.Tab == keyData || ( Keys.Tab | Keys.Shift ) == keyData ) )
				return true;

			return this.DateTimeEditor.IsInputKey( keyData );
		}

		#region IsInputChar

		///<summary>
		/// Returns a boolean indicating whether the character should be processed as an input character on the control.
		/// By default this method will return false if the Alt key is pressed so that user defined input keys can still work.
		/// </summary>
		/// <param name="charCode">The character to test.</param>
		/// <returns>
		/// <b>true</b> if the character type represented by the charCode is input character for this control. <b>false</b> otherwise.
		///</returns>
		protected override bool IsInputChar(char charCode)
		{
			//Don't treat the char as an input char if the Alt key is pressed since this will
			//interfere with ALT keyboard navigation and ALT+digit accelerators.
			if ( ( ModifierKeys & Keys.Alt ) == Keys.Alt )
				return false;
			
			return true;
		}

		#endregion //IsInputChar

		/// <summary>
		/// Called when the control gets focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			if ( ! this.DateTimeEditor.IsInEditMode )
			{	
				DateTimeEditorUIElement dateTimeEditorUIElement = this.mainElement.GetDescendant(typeof(DateTimeEditorUIElement)) as DateTimeEditorUIElement;
				if (dateTimeEditorUIElement != null)
					this.DateTimeEditor.EnterEditMode(dateTimeEditorUIElement );
			}

			base.OnGotFocus (e);
		}

		/// <summary>
		/// Called when the control is entered.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			// If we are in side the OnBeforeExitEditMode and we are preventing the exiting of
			// the edit mode, then we need to set this static member to null so we don't prevent
			// the exiting of the edit mode in any other control from exiting edit mode.
			// 
			if ( this == EmbeddableEditorBase.pendingCanceledEditModeControl )
				EmbeddableEditorBase.pendingCanceledEditModeControl = null; 

			this.mainElement.DirtyChildElements( true );

			// Verify the child elements so the appearances may be resolved by the UI elements
			// before the editor associates with it so anything depending upon the editor will
			// get a fully initialized ui element.
			//
			this.mainElement.VerifyChildElements( true );

			if ( this.mainElement.ChildElements.Count == 0 )
				this.Update( );

			DateTimeEditorUIElement dateTimeEditorUIElement = this.mainElement.GetDescendant(typeof(DateTimeEditorUIElement)) as DateTimeEditorUIElement;
			if (dateTimeEditorUIElement != null)
				this.DateTimeEditor.EnterEditMode(dateTimeEditorUIElement );

			base.OnEnter (e);

			// Save the current date
			//
			this.lastOnEnterDate = this.Value;
			// These are saved after EnterEditMode and base.OnEnter, so they hold the value as it
			// stood when edit mode began.
			this.lastValidValue = this.controlValue;
		}

		/// <summary>
		/// Called when the control is left.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{

			// With AlwaysInEditMode set, the editor is never exited here; OnBeforeExitEditMode
			// would cancel the exit anyway.
			if ( ! this.AlwaysInEditMode && this.DateTimeEditor.IsInEditMode )
				this.DateTimeEditor.ExitEditMode( false, true );

			// Auto correct the date based on the invalid text behavior.
			//
			this.AutoCorrectDate();

			// Done after we've determined whether the value was valid.
			//
			this.mainElement.DirtyChildElements( true );

			base.OnLeave( e );
		}

		/// <summary>
		/// Auto corrects an invalid date based on the InvalidTextBehavior
		/// </summary>
		private void AutoCorrectDate()
		{
			try
			{
				// Once edit mode has already been exited (for example by OnLeave), the editor can
				// no longer report validity. The flag recorded in OnBeforeExitEditMode is used
				// instead.
				bool wasValid = this.DateTimeEditor.IsInEditMode == false
					? this.wasDateValidWhenLastExitingEditMode
					: this.DateTimeEditor.IsValid;

				if ( false == wasValid )
				{
					// Any behaviour not handled by the switch corrects to today, since newValue
					// keeps its initial DateTime.Today.
					object newValue = DateTime.Today;
					DateTime dt = DateTime.Today;

					switch ( this.InvalidTextBehavior )
					{
						case InvalidTextBehavior.RevertToLastValidValue:
							newValue = this.lastValidValue;
							break;
						case InvalidTextBehavior.RevertToOriginalValueOnEnter:
							newValue = this.lastOnEnterDate;
							break;
						// ResetToNull returns without touching the value, so whatever the editor
						// committed is kept.
						case InvalidTextBehavior.ResetToNull:
							return;
					}
					// When the reverted value is null or DBNull, dateTime falls back to today, but
					// controlValue still becomes that null. The control therefore ends up empty
					// while dateTime holds today.
					if ( newValue is DateTime )
						dt = (DateTime)newValue;

					// This can throw when today or the saved value lies outside MinDate..MaxDate.
					// The catch below swallows that, leaving the value uncorrected.
					this.InternalSetDateTime( dt );
					this.controlValue = newValue;

					// This copies the corrected value back into the editor so the displayed text
					// matches; it is needed because OnValidating can run while still in edit mode.
					if ( this.DateTimeEditor.IsInEditMode )
						this.DateTimeEditor.Value = this.controlValue;
				}
			} 
			catch
			{
			}
		}

		/// <summary>
		/// Called when the control is causing validation.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);

			if ( e.Cancel )
				return;

			// If the control loses focus through tabbing or shift tabbing, it is in edit mode at
			// that point still. It gets exited out of edit mode in the OnLeave. Because of that
			// during OnValidating, it's still in edit mode. That's why the AutoCorrectDate call
			// is placed here.
			// 
			this.AutoCorrectDate( );
		}
        
		/// <summary>
		/// Overridden. Causes this control to raise the KeyDown event if it is an input key as determined by a call to IsInputKey.
		/// </summary>
		/// <param name="e">A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			if ( e.Handled )
				return;
 
			// Only input keys are re-raised to the owner, the same filter the editor uses, so
			// accelerator keys are not reported twice.
			if (this.IsInputKey(e.KeyData))
				this.Owner.RaiseKeyDown(e);
		}

		/// <summary>
		/// Overridden. Causes this control to raise the KeyUp event if it is an input key as determined by a call to IsInputKey.
		/// </summary>
		/// <param name="e">A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);

			if ( e.Handled )
				return;

			if (this.IsInputKey(e.KeyData))
				this.Owner.RaiseKeyUp(e);
		}

		/// <summary>
		/// Raises the KeyPress event when the control has input focus and key character is not a control character.
		/// </summary>
		/// <param name="e">An EventArgs containing the keypress data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if ( e.Handled )
				return;

			this.Owner.RaiseKeyPress(e);
		}
		#endregion  Overridden Methods and Properties

		#region Public Properties and Methods

		/// <summary>
		/// Returns or sets the border style for the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the border around the editor is a 3D style and will give the appearance of being sunken. This setting can be changed by using this propert to set the border to another predefined style.</p>
		/// <p class="body">Setting the <b>BorderStyle</b> to <b>None</b> or <b>Default</b> will cause the editor to have a border that is either uknown at design time or unknown at run time. This value should not be set in the designer.</p>
		/// </remarks>
		/// <seealso cref="DropDownButtonAlignment"/>
		/// <seealso cref="SpinButtonAlignment"/>
		/// <seealso cref="DropDownButtonDisplayStyle"/>
		/// <seealso cref="SpinButtonDisplayStyle"/>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="ButtonStyle"/>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if ( value != this.borderStyle )
				{
					this.borderStyle = value;
					this.NotifyPropChange(PropertyID.BorderStyle);
				}
			}
		}

		/// <summary>
		/// Resets the border style to its default value.
		/// </summary>
		/// <seealso cref="BorderStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.borderStyle = UIElementBorderStyle.Default;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns a boolean value indicating whether the border style should serialize.
		/// </summary>
		/// <returns>True to serialize the value.</returns>
		/// <seealso cref="BorderStyle"/>
		protected bool ShouldSerializeBorderStyle()
		{
			return this.borderStyle != UIElementBorderStyle.Default;
		}

		#region DateTime
		// Date Time Property
		//
		/// <summary>
		/// Returns or sets the date and time represented by the control
		/// </summary>
		/// <remarks>
		/// <p class="body">This property will always return a valid DateTime value. If the control has no value, the control will force the Date and Time to be equal to its MinDate property. If the host does not check the control's  IsDateValid property on exit, Date and Time  will remain unchanged from their last valid value when the date is invalid.</p>
		/// <p class="body">
		/// <b>Examples</b>
		/// The following would set the Date and Time of the control to be December 8, 2002, 3:09 PM; assuming that this.ultraDateTimeEditor is an UltraDateTimeEditor object:
		/// </p>
		/// <p class="code">C#</p>
		/// <p class="body">
		/// 	this.ultraDateTimeEditor.DateTime = new System.DateTime( 2002, 12, 8, 15, 09, 0, DateTimeKind.Unspecified);
		/// </p>
		/// </remarks>
		/// <seealso cref="MinDate" />
		/// <seealso cref="MaxDate" />
		[LocalizedDescription("LD_UltraDateTimeEditor_P_DateTime")]
		[LocalizedCategory("LC_Data")]
		[Bindable(BindableSupport.Yes)]
		public System.DateTime DateTime
		{
			get
			{
				// For an empty control the getter reports MinDate only when Nullable is true; a
				// non-nullable control with a null controlValue returns the stored dateTime
				// instead.
				if ( this.controlValue == null || this.controlValue == System.DBNull.Value)
				{
					if (this.Nullable)
						return this.MinDate;
				}

				return this.dateTime;
			}
			set
			{
				// The editor is updated first, before the range check below, so in edit mode an
				// out-of-range value reaches the editor even though the setter then throws.
				if ( this.DateTimeEditor.IsInEditMode )
					this.DateTimeEditor.Value = value;

				// subsequent sets only change the datetimepicker when they are different
				if ( this.dateTime != value || this.controlValue == null )
				{
					// The check is inclusive at both ends: MinDate and MaxDate themselves are
					// accepted.
					if ( value < this.minDate || value > this.maxDate )
					{
						throw new System.ArgumentException( SR.GetString("LE_V2_Exception_5"));
					}

					this.InternalSetDateTime( value );
					this.controlValue = this.dateTime;

					if ( this.mainElement != null )
					{
						this.mainElement.DirtyChildElements(true);
						this.Update();
					}

					// While editing, ValueChanged comes from the editor's own notification
					// instead, so it is not raised twice.
					if ( !this.DateTimeEditor.IsInEditMode )
						this.FireValueChanged(new System.EventArgs());

					this.NotifyPropChange(PropertyID.DateTime);
				}
			}
		}

		#region IsDateValid
		// Is Date Valid Property
		//
		/// <summary>
		/// Returns a boolean indicating whether the current value represents a valid date/time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDateValid
		{
			get
			{
				if ( this.DateTimeEditor.IsInEditMode )
					return this.DateTimeEditor.IsValid;

				return true;
			}
		}
		#endregion IsDateValid
		#endregion DateTime

		#region DropDownCalendarAlignment
		// Drop Down Calendar Alignment Property
		//
		/// <summary>
        /// Returns or sets the side of the control to which the dropdown calendar is aligned.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines how the dropdown calendar will be displayed when the dropdown portion of the control is expanded.</p>
		/// <p class="body">By default the dropdown calendar appears aligned with the right side of the control. This can be changed to appear aligned with the left side of the control by setting this property to <b>Left</b>.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_DropDownCalendarAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public DropDownListAlignment DropDownCalendarAlignment
		{
			get
			{
				return this.dropdownCalendarAlignment;
			}
			set
			{
				if ( this.dropdownCalendarAlignment != value )
				{
					this.dropdownCalendarAlignment = value;
					this.DateTimeEditor.DropDownListAlignment = this.dropdownCalendarAlignment;

					if ( this.HasExternalEditor )					
						this.DateTimeEditorCopy.DropDownListAlignment = this.dropdownCalendarAlignment;
					
					this.NotifyPropChange(PropertyID.DropDownCalendarAlignment);
				}
			}
		}

		/// <summary>
		/// Resets the drop down calendar alignment property to its default value.
		/// </summary>
		/// <seealso cref="DropDownCalendarAlignment"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownCalendarAlignment()
		{
			this.dropdownCalendarAlignment = UltraDateTimeEditor.defaultDropDownCalendarAlignment;
		}

		/// <summary>
		/// Returns a boolean value indicating  whether the drop down calendar alignment should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="DropDownCalendarAlignment"/>
		protected bool ShouldSerializeDropDownCalendarAlignment()
		{
			return this.dropdownCalendarAlignment != UltraDateTimeEditor.defaultDropDownCalendarAlignment;
		}
		#endregion DropDownCalendarAlignment

		// Used with SpinIncrement to match other editors.
		//
		private DateTimeIncrement DateTimeIncrementInternal
		{
			get
			{
				if (this.dateTimeIncrement == null)
				{
					this.dateTimeIncrement = new DateTimeIncrement();

					// NOTE: The DateTimeIncrement class doesn't provide a way to initialize it's subproperties
					// like a couple of the other editors so we don't have to hook up the event handlers that 
					// this control does. Also, we can never reach this spot when we have an initialized SpinIncrement
					// so we don't have to hook up handlers to the SpinIncrement's SubObjectPropChange event either.
				}

				return this.dateTimeIncrement;
			}
		}


		#region SpinIncrement
		// Added to match other editors
		//
		/// <summary>
		/// Returns or sets the custom increment to be used for spinning the days, hours and minutes by means of spin button or spin operation.
		/// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_SpinIncrement")]
		[TypeConverter(typeof(DateTimeIncrementTypeConverter))]
		[LocalizedCategory("LC_Behavior")]
		public DateTimeIncrement SpinIncrement
		{
			get
			{
				object increment = this.GetEditor().SpinIncrement;

				// With no increment on the editor, a lazily created local default is returned, so
				// the getter never returns null.
				return increment != null ? (DateTimeIncrement)increment : this.DateTimeIncrementInternal;
			}
			set
			{
				EditorWithMask editor = this.GetEditor();

				object oldIncrement = editor.SpinIncrement;

				// This comparison should handle both these cases correctly
				// oldValue==null, newValue!=null and
				// oldValue==null, newValue==null
				if (
					(oldIncrement != null && !((DateTimeIncrement)oldIncrement).Equals(value)) 
					||
					(oldIncrement == null && value != null && !value.IsZero))
				{
					editor.SpinIncrement = value;

					if (this.HasExternalEditor)					
						this.DateTimeEditorCopy.SpinIncrement = value;

					this.NotifyPropChange( Infragistics.Win.UltraWinMaskedEdit.PropertyIds.SpinIncrement );
				}
			}
		}

		/// <summary>
		/// Resets the spin button increment property to its default value.  The default value for spin button increment is a Nothing reference.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinIncrement()
		{
			this.GetEditor().SpinIncrement = null;

			if (this.HasExternalEditor)					
				this.DateTimeEditorCopy.SpinIncrement = null;

			if (this.dateTimeIncrement != null)
				this.dateTimeIncrement.Reset();
		}

		/// <summary>
		/// Determines if the spin increment property should be serialized.
		/// </summary>
		/// <returns>True to serialize the property.</returns>
		protected bool ShouldSerializeSpinIncrement()
		{
			return this.SpinIncrement != null && !this.SpinIncrement.IsZero;
		}
		#endregion SpinIncrement

		#endregion Public Properties and Methods

		#region Private/Internal Methods Properties

		#region DefaultDateTime
		// Default Date Time Property
		//
		internal System.DateTime DefaultDateTime
		{
			get
			{
				// This falls back to MinDate when today lies outside the range, so the default is
				// always within MinDate..MaxDate.
				if ( System.DateTime.Today >= this.minDate && System.DateTime.Today <= this.maxDate )
					return System.DateTime.Today;
				else
					return this.minDate;
			}
		}
		#endregion DefaultDateTime
		

		/// <summary>
		/// Enter edit mode
		/// </summary>
		internal override bool EnterEditMode()
		{
			if ( this.IsDesignMode )
				return false;

			if (this.UIElement == null)
				return false;

            this.UIElement.VerifyChildElements();

			DateTimeEditorUIElement dateTimeEditorUIElement = this.UIElement.GetDescendant(typeof(DateTimeEditorUIElement)) as DateTimeEditorUIElement;
			if (dateTimeEditorUIElement == null)
				return false;

			return this.DateTimeEditor.EnterEditMode(dateTimeEditorUIElement );
		}
		
		internal void OnAppStyleChanged( )
		{
			this.SyncBackColor( );
			this.AutoSizeControl( );
		}

		private void SyncBackColor( )
		{
			this.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor( 
				StyleUtils.GetMainRole( this ), StyleUtils.GetResolutionOrder( this ), this.HasAppearance ? this.Appearance : null, this.backColorInternal );
		}

		#endregion Private/Internal Methods Properties

		#region Reset Methods


		/// <summary>
		/// Resets <see cref="DateTime"/> to its default value.
		/// </summary>
		/// <seealso cref="DateTime"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateTime()
		{
			// This bypasses InternalSetDateTime and raises no change notification; the value is
			// always within range because DefaultDateTime is.
			this.dateTime = this.DefaultDateTime;
			this.controlValue = this.dateTime;

			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Resets <see cref="DisplayStyle"/> to its default value.
		/// </summary>
		/// <seealso cref="DisplayStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDisplayStyle()
		{
			this.displayStyle = UltraDateTimeEditor.defaultDisplayStyle;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Resets <see cref="MaskDataMode"/> to its default value.
		/// </summary>
		/// <seealso cref="MaskDataMode"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaskDataMode()
		{
			this.dataMode = UltraDateTimeEditor.defaultDataMode;
			this.mainElement.DirtyChildElements();
		}


		
		/// <summary>
		/// Resets <see cref="Value"/> to its default value.
		/// </summary>
		/// <seealso cref="Value"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValue()
		{
			this.dateTime = this.DefaultDateTime;
			this.controlValue = this.dateTime;

			this.mainElement.DirtyChildElements();
		}

		#endregion Reset Methods

		#region Shoud Serialize Methods

		/// <summary>
		/// Returns a Boolean value specifying whether the minimum date should serialize.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="MinDate"/>
		protected bool ShouldSerializeMinDate()
		{
			return this.minDate != this.defaultMinDate;
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the date time property should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="DateTime"/>
		protected bool ShouldSerializeDateTime()
		{
			// DefaultDateTime depends on today, so whether DateTime is serialized can change from
			// one day to the next.
			return this.dateTime != this.DefaultDateTime;
		}
		/// <summary>
		/// Returns a Boolean value specifying whether the maximum date should serialize.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeMaxDate()
		{
			return this.maxDate != this.defaultMaxDate;
		}
		/// <summary>
		/// Returns a Boolean value specifying whether the display style should serialize.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="DisplayStyle"/>
		protected bool ShouldSerializeDisplayStyle()
		{
			return this.displayStyle != defaultDisplayStyle;
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the MaskDataMode should serialize.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="MaskDataMode"/>
		protected bool ShouldSerializeMaskDataMode()
		{
			return this.dataMode != UltraDateTimeEditor.defaultDataMode;
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the Value should serialize.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		/// <seealso cref="Value"/>
		protected bool ShouldSerializeValue()
		{
			// An empty value is always serialized, since the default (a date) differs from null.
			if ( this.controlValue == null || this.controlValue == System.DBNull.Value )
				return true;

			return this.ShouldSerializeDateTime();
		}

		#endregion Should Serialize Methods



		internal override bool ShouldAutoSizeHeight(out int height)
		{
			// Calculate the height of the control based on the font
			// specified on the control.
			//
			height = 0;
			
			if ( ! this.AutoSize )
				return false;

			Font font = this.Font;
			Font tmpFont = null;
			AppearanceData tmpAppearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontName | AppearancePropFlags.Image | 
				AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic 
				| AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout 
				| AppearancePropFlags.FontSize;

			this.ResolveAppearance( ref tmpAppearance, ref flags );
			tmpFont = tmpAppearance.CreateFont( font );
			if ( null != tmpFont )
				font = tmpFont;

			// Make sure there is enough space to accomodate the images in the appearance.
			//
			int minImageHeight = 0;

			Image image = tmpAppearance.GetImage(this.ImageList);
			// 2 px of margin around an appearance image; the final height is the larger of text
			// height and image height.
			if (image != null)
				minImageHeight = image.Height + 2;

			// The cached graphics must be released in the finally block, together with the
			// temporary font, even if measuring throws.
			Graphics graphics = this.EditorOwner.GetCachedGraphics(this);
			try
			{
				// "Wj" is measured to cover both ascender and descender height. For example, a 13
				// px text height plus 4 padding gives 17, plus 2 for Office2000, plus the top and
				// bottom border widths.
				SizeF sizeF = DrawUtility.MeasureString(graphics, "Wj", font);
				Size size = sizeF.ToSize();
				height = size.Height;
				height += 4;

				if (EmbeddableElementDisplayStyle.Office2000 == this.DisplayStyleResolved)
					height += 2;

				height = Math.Max(height, minImageHeight);

				if (Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this))
				{
					int touchFriendlyHeight = this.InternalEditor.GetMinimumTouchFriendlyHeight(this.Owner, null);
					height = Math.Max(height, touchFriendlyHeight);
				}

				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(this.BorderStyleResolved, Border3DSide.All, this.mainElement);
				height += borderWidths.Bottom + borderWidths.Top;

				return true;
			}
			finally
			{
				if (null != tmpFont)
					tmpFont.Dispose();

				this.EditorOwner.ReleaseCachedGraphics(graphics);
			}
		}

		#region Event Handlers

		private void OnFormActivate(  object sender, EventArgs e )
		{
			OnFormActivate(e);
		}

		/// <summary>
		/// Handles the form activate notifcation. Check the enabled state of the control.
		/// </summary>
		protected internal void OnFormActivate(  EventArgs e )
		{
			// we've change the enabled states of our controls
			// 
			if ( this.mainElement != null )
				this.mainElement.DirtyChildElements(true);
		}

		private void OnFormDeactivate(  object sender, EventArgs e )
		{
			OnFormDeactivate( e );
		}

		/// <summary>
		/// Handles the form deactivate notifcation. Check the back color state of the control.
		/// </summary>
		protected internal void OnFormDeactivate(  EventArgs e )
		{
			// we've change the enabled states of our controls
			// 
			if ( this.mainElement != null )
				this.mainElement.DirtyChildElements(true);
		}

		private void OnFormDisposed(  object sender, EventArgs e )
		{
			this.UnhookParentForm();
		}
		#endregion Event Handlers

		#region Appearances

		#region Appearance

		
		/// <summary>
		/// Returns or sets the appearance used by the control.
		/// </summary>
		[ LocalizedDescription("LD_UltraDateTimeEditor_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Visible) ]
		public AppearanceBase Appearance
		{
			get
			{
				if (this.controlAppearance == null)
				{
					this.controlAppearance = new AppearanceHolder();
					this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.controlAppearance.Collection = this.Appearances;

				return this.controlAppearance.Appearance;
			}
			set 
			{
				if ( this.controlAppearance == null || ! this.controlAppearance.HasAppearance || 
					( object.ReferenceEquals(value, this.controlAppearance.Appearance) == false ) )
				{
					if ( this.controlAppearance == null )
					{
						this.controlAppearance = new AppearanceHolder();
						this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.controlAppearance.Collection = this.Appearances;

					this.controlAppearance.Appearance = value;

					this.mainElement.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the control has an appearance set
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public bool HasAppearance
		{
			get 
			{
				return ( this.controlAppearance != null );
			}
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the Appearance should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance ? this.controlAppearance.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the appearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				// This is computed before Reset, because afterwards the font and image information
				// is gone and the resize need could not be detected.
				bool controlIsSized = null != controlAppearance && 
					( controlAppearance.Appearance.ShouldSerializeFontData() || 
					controlAppearance.Appearance.Image != null );

				this.controlAppearance.Reset();

				// If the font is changed then the control needs to be resized.
				//
				if ( controlIsSized )
					this.AutoSizeControl();

				this.ControlUIElement.DirtyChildElements();
			}
		}

		/// <summary>
		/// Specifies the sub object prop change event handler for the appearance
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler 
		{ 
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#region ResolveButtonAppearance

		/// <summary>
		/// Merges the values contained in the specified AppearanceData object with those of the control's ButtonAppearance object.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure to resolve</param>
		/// <param name="requestedProps">Flags indicating requested props or output flags based on which properties were actually merged to the AppearanceData structure.</param>
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// merge in the button appearance
			//
			if (this.HasButtonAppearance )
			{
				this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// Set the default appearance border color, alignment and image alignment.
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~ AppearancePropFlags.BorderColor3DBase;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~ AppearancePropFlags.TextHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~ AppearancePropFlags.TextVAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps &= ~ AppearancePropFlags.ImageHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~ AppearancePropFlags.ImageVAlign;
			}

			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}
        #endregion ResolveButtonAppearance

		#region ResolveDropDownAppearance
		/// <summary>
		/// Merges the values contained in the specified AppearanceData object with those of the control's DropDownAppearance object.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure to resolve</param>
		/// <param name="requestedProps">Flags indicating requested props or output flags based on which properties were actually merged to the AppearanceData structure.</param>
		public void ResolveDropDownAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// merge in the dropdown appearance
			//
			if (this.HasDropDownAppearance )
			{
				this.DropDownAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// Retrieve item appearance's backcolor, forecolor and cursor.
			//
			AppearanceData itemAppData = new AppearanceData( );
			AppearancePropFlags itemAppPropFlags =
				AppearancePropFlags.BackColor | 
				AppearancePropFlags.ForeColor |
				AppearancePropFlags.Cursor;

			this.ResolveAppearance( ref itemAppData, ref itemAppPropFlags );
			
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor )
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
				&& 0 == ( itemAppPropFlags & AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = itemAppData.BackColor;
				requestedProps &= ~ AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor )
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
				&& 0 == ( itemAppPropFlags & AppearancePropFlags.BackColor ) )
			{
				appearance.ForeColor = itemAppData.ForeColor;
				requestedProps &= ~ AppearancePropFlags.ForeColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.Cursor )
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
			{
				appearance.Cursor = itemAppData.Cursor;
				requestedProps &= ~ AppearancePropFlags.Cursor;
			}

			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}
        #endregion ResolveDropDownAppearance

		/// <summary>
		/// Merges the values contained in the specified AppearanceData object with those of the control's appearance.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure to resolve.</param>
		/// <param name="requestedProps">Flags indicating requested props or output flags based on which properties were actually merged to the AppearanceData structure.</param>
		public void ResolveAppearance( ref AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( ref appearance, ref requestedProps, false );
		}

		/// <summary>
		/// Merges the values contained in the specified AppearanceData object with those of the control's appearance and, optionally, its NullTextAppearance object.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure to resolve.</param>
		/// <param name="requestedProps">Flags indicating requested props or output flags based on which properties were actually merged to the AppearanceData structure.</param>
		/// <param name="includeNullTextAppearance"></param>
		public void ResolveAppearance( ref AppearanceData appearance, 
			ref Infragistics.Win.AppearancePropFlags requestedProps, bool includeNullTextAppearance )
		{
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
			UIRole mainRole = StyleUtils.GetMainRole( this );

			// merge in the null text appearance
			//
			if ( includeNullTextAppearance )
			{
				WinEditorsControlRole cr = StyleUtils.GetComponentRole(this) as WinEditorsControlRole;
				UIRole nullTextRole = cr.GetRole("NullText");
				if ((resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
					&& nullTextRole != null)
					nullTextRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

				if ( this.HasNullTextAppearance )
					this.NullTextAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// Use the resolution order to resolve the appearance.
			//
			if ((resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter) && null != mainRole)
			{
				if (StyleUtils.IsHottracking(this))
					mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
				if (this.ReadOnly)
					mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.ReadOnly);
			}

			if ( resolutionOrder.UseStyleBefore && null != mainRole )
				mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if ( this.HasAppearance && resolutionOrder.UseControlInfo )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			if ( resolutionOrder.UseStyleAfter && null != mainRole )
				mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Set the default appearance border color, alignment and image alignment.
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~ AppearancePropFlags.BorderColor3DBase;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~ AppearancePropFlags.TextHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~ AppearancePropFlags.TextVAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~ AppearancePropFlags.ImageHAlign;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~ AppearancePropFlags.ImageVAlign;
			}

			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}

		#region ResolveRemainingFontSettings

		internal void ResolveRemainingFontSettings( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// For fonts, we need to pass in each font property individually,
			// since the font name may be requested but not the size and we
			// want to ensure font name comes from the text-editor
			//
			if ( 0 != (requestedProps & AppearancePropFlags.FontSize ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontSize; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontSize;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.FontName )  && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontName; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.FontBold ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontBold; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontBold;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.FontItalic ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontItalic; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontItalic;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.FontStrikeout ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontStrikeout ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontStrikeout; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontStrikeout;
			}


			if ( 0 != (requestedProps & AppearancePropFlags.FontUnderline )  && ! appData.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
			{
				AppearancePropFlags tempFlags = AppearancePropFlags.FontUnderline; 
				this.ResolveControlAppearance( ref appData, ref tempFlags );
				requestedProps &= ~AppearancePropFlags.FontUnderline;
			}
		}

		#endregion ResolveRemainingFontSettings

		#region ResolveControlAppearance


		internal void ResolveControlAppearance( ref Infragistics.Win.AppearanceData appData, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// Use the resolution order to resolve the appearance.
			//
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
			UIRole mainRole = StyleUtils.GetMainRole( this );

			if ( resolutionOrder.UseStyleBefore && null != mainRole )
				mainRole.ResolveAppearance( ref appData, ref requestedProps, RoleState.Normal );

			if ( this.HasAppearance && resolutionOrder.UseControlInfo )
				this.Appearance.MergeData( ref appData, ref requestedProps );

			if ( resolutionOrder.UseStyleAfter && null != mainRole )
				mainRole.ResolveAppearance(ref appData, ref requestedProps, RoleState.Normal);

			if ( 0 != (requestedProps & AppearancePropFlags.BackColor  )  && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				if ( this.ReadOnly )
					appData.BackColor = SystemColors.Control;
				else
					appData.BackColor = SystemColors.Window;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BackColorDisabled ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				appData.BackColorDisabled = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BorderColor )  && ! appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ImageBackground ) && ! appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
			{
				if (appData.ImageBackground == null)
					appData.ImageBackground = this.BackgroundImage;

				requestedProps &= ~AppearancePropFlags.ImageBackground;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.Cursor )  && ! appData.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
			{
				if (appData.Cursor == null)
					appData.Cursor = this.Cursor;

				requestedProps &= ~AppearancePropFlags.Cursor;
			}

		}

		#endregion ResolveControlAppearance
		#endregion Appearance

		#region ButtonAppearance

		/// <summary>
		/// Returns or sets the appearance used by the ButtonAppearance.
		/// </summary>
		[ LocalizedDescription("LD_UltraDateTimeEditor_P_ButtonAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Visible) ]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				if (this.buttonAppearance == null)
				{
					this.buttonAppearance = new AppearanceHolder();
					this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearance.Collection = this.Appearances;

				return this.buttonAppearance.Appearance;
			}
			set 
			{
				if ( this.buttonAppearance == null || ! this.buttonAppearance.HasAppearance || 
					( object.ReferenceEquals(value, this.buttonAppearance.Appearance) == false ) )
				{
					if ( this.buttonAppearance == null )
					{
						this.buttonAppearance = new AppearanceHolder();
						this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearance.Collection = this.Appearances;

					this.buttonAppearance.Appearance = value;

					this.mainElement.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the control has a ButtonAppearance set
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public bool HasButtonAppearance
		{
			get 
			{
				return ( this.buttonAppearance != null );
			}
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the ButtonAppearance should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeButtonAppearance()
		{
			return this.HasButtonAppearance ? this.buttonAppearance.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the ButtonAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetButtonAppearance()
		{
			if ( this.HasButtonAppearance )
			{				
				this.buttonAppearance.Reset();

				this.ControlUIElement.DirtyChildElements();
			}
		}

		#endregion ButtonAppearance

		#region DropDownAppearance
		/// <summary>
		/// Returns or sets the appearance used by the DropDownAppearance.
		/// </summary>
		[ LocalizedDescription("LD_UltraDateTimeEditor_P_DropDownAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Visible) ]
		public AppearanceBase DropDownAppearance
		{
			get
			{
				if (this.dropdownAppearance == null)
				{
					this.dropdownAppearance = new AppearanceHolder();
					this.dropdownAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.dropdownAppearance.Collection = this.Appearances;

				return this.dropdownAppearance.Appearance;
			}
			set 
			{
				if ( this.dropdownAppearance == null || ! this.dropdownAppearance.HasAppearance || 
					( object.ReferenceEquals(value, this.dropdownAppearance.Appearance) == false ) )
				{
					if ( this.dropdownAppearance == null )
					{
						this.dropdownAppearance = new AppearanceHolder();
						this.dropdownAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.dropdownAppearance.Collection = this.Appearances;

					this.dropdownAppearance.Appearance = value;

					this.mainElement.Invalidate();
				}
			}
		}

		/// <summary>
		/// Indicates whether the control has a DropDownAppearance set
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public bool HasDropDownAppearance
		{
			get 
			{
				// The public getter always creates a holder, so this is always true, and checking
				// it allocates the DropDownAppearance holder.
				return ( this.DropDownAppearance != null );
			}
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the DropDownAppearance should be serialized.
		/// </summary>
		/// <returns>True if the value should be serialized.</returns>
		protected bool ShouldSerializeDropDownAppearance()
		{
			return this.HasDropDownAppearance ? this.DropDownAppearance.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the DropDownAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDropDownAppearance()
		{
			if ( this.HasDropDownAppearance )
			{				
				this.DropDownAppearance.Reset();

				this.ControlUIElement.DirtyChildElements();
			}
		}

		#endregion DropDownAppearance
		#endregion Appearances

		#region OnSubObjectPropChanged

		/// <summary>
		/// This member is called whenever a property of a sub object (an <see cref="Infragistics.Win.AppearanceBase">Appearance</see>, <see cref="ButtonAppearance">ButtonAppearance</see>, <see cref="DropDownAppearance">DropDownAppearance</see> or the <see cref="SpinButtonIntervalSettings">SpinButtonIntervalSettings</see>) is modified or the sub object is swapped for a new object.  Its primary purpose is to trigger a repaint of the control so the user can see the results of modifying properties of sub objects.  When overriding this member, <b>always</b> call the base member at the beginning of the procedure.
		/// </summary>
		/// <param name="propChangeInfo">Provides information on the source of the property change, the property ID and any extended information passed along with the event.</param>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			if ( this.Created )
			{
				// This can call AutoSizeControl twice for one font or image change: once from the
				// id search and again from the direct PropId check.
				if ( null != propChangeInfo.FindPropId( AppearancePropIds.FontData ) ||
					null != propChangeInfo.FindPropId( AppearancePropIds.Image ) ) 
					this.AutoSizeControl();

				this.mainElement.DirtyChildElements(true);

				// Font change handling
				// an existing control's font has changed
				// 
				if ( (AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData ||
					(AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.Image )
				{
					this.AutoSizeControl();					
				}

				if ( propChangeInfo.Source == this.Appearance ||
					propChangeInfo.Source == this.ButtonAppearance )
				{
					if ( propChangeInfo.PropId is AppearancePropIds )
						this.NotifyPropChange( (AppearancePropIds)(propChangeInfo.PropId) );
				}
			}

			// This runs even before the control is created, so interval settings reach both the
			// editor and its copy early.
			if ( this.spinButtonIntervalSettings != null && propChangeInfo.Source == this.spinButtonIntervalSettings )
			{
				this.DateTimeEditor.SpinButtonIntervalSettings.InitializeFrom(this.spinButtonIntervalSettings);

				if ( this.HasExternalEditor )
					this.DateTimeEditorCopy.SpinButtonIntervalSettings.InitializeFrom(this.spinButtonIntervalSettings);
	
				if (this.ControlUIElement != null)
					this.ControlUIElement.DirtyChildElements();
			}
		}
		#endregion OnSubObjectPropChanged

		#region OnPropChanged

		/// <summary>
		/// Holds the property changed event handler
		/// </summary>
		protected PropertyChangedEventHandler PropertyChangedHandler 
		{ 
			get
			{
				if (this.propChangedEventHandler == null)
					this.propChangedEventHandler = new PropertyChangedEventHandler( this.OnPropChanged );

				return this.propChangedEventHandler;
			}
		}

		// Called when there is a propChange notification for the control
		//
		private void OnPropChanged( object sender, PropertyChangedEventArgs args )
		{
			this.OnPropChanged( args );
		}

		/// <summary>
		/// Called when a property change occurs in the editor.
		/// </summary>
		/// <param name="args">Provides information on the property that was changed and what the changed value was.</param>
		protected virtual void OnPropChanged(PropertyChangedEventArgs args)
		{
			if ( args.ChangeInfo.PropId is PropertyID )
			{
				PropertyID propId = (PropertyID)args.ChangeInfo.PropId;

				if ( PropertyID.DisplayStyle == propId
					|| PropertyID.ImageTransparentColor == propId )
					StyleUtils.DirtyCachedPropertyVals( this );
			}

			this.mainElement.DirtyChildElements(true);
		}

		#endregion OnPropChanged

		// Value Changed handler
		//
		/// <summary>
		/// Holds the value changed event handler
		/// </summary>
		protected EventHandler ValueChangedEventHandler 
		{ 
			get
			{
				if (this.valueChangedEventHandler == null)
					this.valueChangedEventHandler = new EventHandler( this.OnValueChanged );

				return this.valueChangedEventHandler;
			}
		}

		// Called when the value changes
		//
		private void OnValueChanged( object sender, EventArgs args )
		{
			this.OnValueChanged( args );
		}

		/// <summary>
		/// Called when the value changes.
		/// </summary>
		/// <remarks>
		/// This method calls the OnTextChanged method, as well as the FireValueChanged method to inform the owning object that the text has been changed.
		/// </remarks>
		/// <param name="args">Provides information on the value change.</param>
		protected virtual void OnValueChanged( EventArgs args )
		{
			// TextChanged fires on every editor change, even for an invalid partial date that
			// raises no ValueChanged.
			base.OnTextChanged( new EventArgs() );

			if ( ! this.DateTimeEditor.IsInEditMode )
			{
				this.FireValueChanged( args );
				return;
			}

			// An invalid, partially typed date raises no ValueChanged and leaves controlValue
			// untouched; only a complete, valid value is committed.
			if ( this.DateTimeEditor.IsValid )
			{
				bool yearSectHasFourDigits = true;

				if (this.DateTimeEditor.Value == null || this.DateTimeEditor.Value == DBNull.Value)
				{
					this.controlValue = null;
					this.lastValidValue = null;
				}
				else
				{
					foreach (SectionBase section in this.DateTimeEditor.Sections)
					{
						YearSection yearSect = section as YearSection;
						if (yearSect != null)
						{
							string text = yearSect.GetText();
							// A year typed with fewer digits than the mask allows is still valid
							// for the editor, but is not recorded as lastValidValue. For example,
							// with a "yyyy" mask, typing "20" gives 2 < 4, so a later revert falls
							// back to the previous full date.
							if (text != null && text.Length < this.NumberOfMaskPositionsInYearPortionOfMask)
								yearSectHasFourDigits = false;

							break;
						}
					}

					// A non-DateTime editor value is stored as DefaultDateTime in dateTime but as
					// null in controlValue, so the control reads as empty.
					this.dateTime = this.DateTimeEditor.Value is DateTime ? (DateTime)this.DateTimeEditor.Value : this.DefaultDateTime;
					this.controlValue = this.DateTimeEditor.Value is DateTime ? this.dateTime : null;

					// Only remember the value as the last valid one when the year portion has been fully entered.
					if (yearSectHasFourDigits)
						this.lastValidValue = this.dateTime;
				}

				this.FireValueChanged(args);
			}
		}

		internal int NumberOfMaskPositionsInYearPortionOfMask
		{
			get
			{
				string mask;

				if ( null != this.MaskInput && this.MaskInput.Length > 0 )
					mask = this.MaskInput;
				else
				{
					mask = this.DateTimeEditor.CalcDefaultDateMask(this.FormatProvider);
				}

				// Determine how many digits the year section of the date formatted string
				// has based on the mask or calculated default mask.
				if (mask.IndexOf("yyyy") >= 0)
					return 4;
				else if (mask.IndexOf("yyy") >= 0)
					return 3;
				else if (mask.IndexOf("yy") >= 0)
					return 2;
				else if (mask.IndexOf("y") >= 0)
					return 1;

				return 0;
			}
		}

		#region BeforeDropDown
		private void OnBeforeDropDown(object sender, CancelEventArgs args)
		{
			this.OnBeforeDropDown( args );
		}
		
		/// <summary>
		/// Called when the dropdown is about to open.
		/// </summary>
		/// <remarks>
		/// This method calls the FireBeforeDropDown method to inform the owning object that the dropdown is about to open.
		/// </remarks>
		/// <param name="args">Provides a CancelEventArgs object which allows the user the ability to cancel the event.  The Cancel property should be set to True to cancel the event.</param>
		protected virtual void OnBeforeDropDown(CancelEventArgs args)
		{
			this.FireBeforeDropDown( args );
		}

		#endregion BeforeDropDown

		#region AfterDropDown
		private void OnAfterDropDown(object sender, EventArgs args)
		{
			this.OnAfterDropDown( args );
		}
		
		/// <summary>
		/// Called after the dropdown is opened.
		/// </summary>
		/// <remarks>
		/// This method calls the FireAfterDropDown method to inform the owning object that the dropdown has been opened.
		/// </remarks>
		/// <param name="args">Contains no useful information.</param>
		protected virtual void OnAfterDropDown(EventArgs args)
		{
			this.FireAfterDropDown( args );
		}

		#endregion AfterDropDown

		#region AfterCloseUp
		private void OnAfterCloseUp(object sender, EventArgs args)
		{
			this.OnAfterCloseUp( args );
		}
		
		/// <summary>
		/// Called after the dropdown closes.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this event to determine if a value has been selected from the dropdown. Note that this would be called even if the drop down portion wasn't opened because all this event represents is the exiting a single press drop button click.</p>
		/// <p class="body">This method calls the FireAfterCloseUp method to inform the owning object that the dropdown has closed.</p>
		/// </remarks>
		/// <param name="args">Contains no useful information.</param>
		protected virtual void OnAfterCloseUp(EventArgs args)
		{
			this.FireAfterCloseUp( args );
		}

		#endregion AfterCloseUp

		#region BeforeEnterEditMode
		private void OnBeforeEnterEditMode(object sender, CancelEventArgs args)
		{
			this.OnBeforeEnterEditMode( args );
		}
		
		/// <summary>
		/// Called when the editor is about to enter edit mode.
		/// </summary>
		/// <remarks>
		/// This method calls the FireBeforeEnterEditMode method to inform the owning object that the editor is about to enter edit mode.
		/// </remarks>
		/// <param name="args">Provides a CancelEventArgs object which allows the user the ability to cancel the event.  The Cancel property should be set to True to cancel the event.</param>
		protected virtual void OnBeforeEnterEditMode(CancelEventArgs args)
		{
			this.FireBeforeEnterEditMode( args );
		}
		#endregion BeforeEnterEditMode

		#region BeforeExitEditMode
		private void OnBeforeExitEditMode(object sender, BeforeExitEditModeEventArgs args)
		{
			this.OnBeforeExitEditMode( args );

			if ( ! args.Cancel )
				this.ApplyCachedTextSelection( sender as EmbeddableEditorBase, false );
		}
		
		/// <summary>
		/// Called when the editor is about to exit edit mode.
		/// </summary>
		/// <remarks>
		/// 	<p class="body"><b>Note:</b> You cannot cancel leaving edit mode while AlwaysInEditMode is set to true.</p>
		/// This method calls the FireBeforeExitEditMode method to inform the owning object that the editor is about to exit edit mode.
		/// </remarks>
		/// <param name="args">Provides a BeforeExitEditModeEventArgs object which allows the user to be informed of the reason why edit mode was ended, and allows the user the ability to cancel the event by setting the Cancel property to True.</param>
		protected virtual void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
		{
			// With AlwaysInEditMode set, exit is always cancelled before user handlers run, and
			// wasDateValidWhenLastExitingEditMode is not updated.
			if ( this.AlwaysInEditMode )
			{
				args.Cancel = true;
				return;
			}
			
			this.FireBeforeExitEditMode( args );
			
			// This is recorded after user handlers have run, so a handler that fixes the text
			// affects the result. AutoCorrectDate reads it once the editor has already left edit
			// mode.
			this.wasDateValidWhenLastExitingEditMode = this.DateTimeEditor.IsValid;
		}
		#endregion BeforeExitEditMode

		#region AfterEnterEditMode
		private void OnAfterEnterEditMode(object sender, EventArgs args)
		{
			// If the AllowTextSelection is Default then make the selection stay on getting activated
			// and also prevent the caret from moving on keyboard input.
			// 
			this.ApplyCachedTextSelection( sender as EmbeddableEditorBase, true );

			this.OnAfterEnterEditMode( args );
		}
		
		/// <summary>
		/// Called after the editor has entered edit mode.
		/// </summary>
		/// <remarks>
		/// This method calls the FireAfterEnterEditMode method to inform the owning object that the editor has entered edit mode.
		/// </remarks>
		/// <param name="args">Contains no useful information.</param>
		protected virtual void OnAfterEnterEditMode(EventArgs args)
		{
			this.FireAfterEnterEditMode( args );
		}
		#endregion AfterEnterEditMode

		#region AfterExitEditMode
		private void OnAfterExitEditMode(object sender, EventArgs args)
		{
			this.OnAfterExitEditMode( args );
		}
		
		/// <summary>
		/// Called after the editor has exited edit mode.
		/// </summary>
		/// <remarks>
		/// This method calls the FireAfterExitEditMode method to inform the owning object that the editor has exited edit mode.
		/// </remarks>
		/// <param name="args">Contains no useful information.</param>
		protected virtual void OnAfterExitEditMode(EventArgs args)
		{
			this.FireAfterExitEditMode( args );
		}
		#endregion AfterExitEditMode

		#region FireEvents

		#region FireValueChanged
		internal protected virtual void FireValueChanged( System.EventArgs e )
		{
			EventHandler eh = (EventHandler)this.Events[EVENT_VALUECHANGED];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireValueChanged

		#region FireBeforeDropDown
		internal protected virtual void FireBeforeDropDown( CancelEventArgs e )
		{
			CancelEventHandler eh = (CancelEventHandler)this.Events[EVENT_BEFOREDROPDOWN];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireBeforeDropDown

		#region FireAfterDropDown
		internal protected virtual void FireAfterDropDown( EventArgs e )
		{
			EventHandler eh = (EventHandler)this.Events[EVENT_AFTERDROPDOWN];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireAfterDropDown

		#region FireAfterCloseUp
		internal protected virtual void FireAfterCloseUp( EventArgs e )
		{
			EventHandler eh = (EventHandler)this.Events[EVENT_AFTERCLOSEUP];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireAfterCloseUp

		#region FireBeforeEnterEditMode
		internal protected virtual void FireBeforeEnterEditMode( CancelEventArgs e )
		{
			CancelEventHandler eh = (CancelEventHandler)this.Events[EVENT_BEFOREENTEREDITMODE];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireBeforeEnterEditMode

		#region FireBeforeExitEditMode
		internal protected virtual void FireBeforeExitEditMode( BeforeExitEditModeEventArgs e )
		{
			BeforeExitEditModeEventHandler eh = (BeforeExitEditModeEventHandler)this.Events[EVENT_BEFOREEXITEDITMODE];

			if( null == eh )
				return;

			eh( this, e );

			// Only allow one control at any given time to keep the flag so if some other control is
			// preventing the exiting of the edit mode then don't.
			// This is required to work around the issue where the focus moves during the OnBeforeExitEditMode
			// then the focus goes to where it needs. This code allows two transition of focus, one when 
			// the focus moves and the edit mode is exited and another transition from the control that 
			// canceled the exiting of the edit mode.
			// 
			if ( e.Cancel )
			{
				// Only one control may hold a cancelled exit at a time. A second control that
				// tries to cancel while another holds the claim has its cancel overridden, so
				// focus cannot be trapped between two controls.
				if ( null != EmbeddableEditorBase.pendingCanceledEditModeControl && this != EmbeddableEditorBase.pendingCanceledEditModeControl )
				{
					e.Cancel = false;
					return;
				}

				EmbeddableEditorBase.pendingCanceledEditModeControl = this;

				// If exiting is canceled, we still want to select the active element when the focus returns.
				// If we don't do the following selection, we won't get the selection if the clicked element
				// is not an editor element.
				// 
				if ( ! this.Disposing && ! this.IsDisposed && this.IsHandleCreated )
					base.BeginInvoke( new System.Windows.Forms.MethodInvoker( this.Select ) );
			}
		}
		#endregion FireBeforeExitEditMode

		#region FireAfterEnterEditMode
		internal protected virtual void FireAfterEnterEditMode( EventArgs e )
		{
			EventHandler eh = (EventHandler)this.Events[EVENT_AFTERENTEREDITMODE];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireAfterEnterEditMode

		#region FireAfterExitEditMode
		internal protected virtual void FireAfterExitEditMode( EventArgs e )
		{
			EventHandler eh = (EventHandler)this.Events[EVENT_AFTEREXITEDITMODE];

			if( null != eh )
				eh( this, e );
		}
		#endregion FireAfterExitEditMode

		#endregion FireEvents

		#region EventHandlers
		#region BeforeEnterEditModeEventHandler

		/// <summary>
		/// Holds the before enter edit mode event handler
		/// </summary>
		protected CancelEventHandler BeforeEnterEditModeEventHandler 
		{ 
			get
			{
				if (this.beforeEnterEditModeEventHandler == null)
					this.beforeEnterEditModeEventHandler = new CancelEventHandler( this.OnBeforeEnterEditMode );

				return this.beforeEnterEditModeEventHandler;
			}
		}

		#endregion BeforeEnterEditModeEventHandler

		#region BeforeExitEditModeEventHandler

		/// <summary>
		/// Holds the before exit edit mode event handler
		/// </summary>
		protected BeforeExitEditModeEventHandler BeforeExitEditModeEventHandler 
		{ 
			get
			{
				if (this.beforeExitEditModeEventHandler == null)
					this.beforeExitEditModeEventHandler = new BeforeExitEditModeEventHandler( this.OnBeforeExitEditMode );

				return this.beforeExitEditModeEventHandler;
			}
		}

		#endregion BeforeExitEditModeEventHandler

		#region AfterEnterEditModeEventHandler

		/// <summary>
		/// Holds the after enter edit mode event handler
		/// </summary>
		protected EventHandler AfterEnterEditModeEventHandler 
		{ 
			get
			{
				if (this.afterEnterEditModeEventHandler == null)
					this.afterEnterEditModeEventHandler = new EventHandler( this.OnAfterEnterEditMode );

				return this.afterEnterEditModeEventHandler;
			}
		}

		#endregion AfterEnterEditModeEventHandler

		#region AfterExitEditModeEventHandler

		/// <summary>
		/// Holds the after exit edit mode event handler
		/// </summary>
		protected EventHandler AfterExitEditModeEventHandler 
		{ 
			get
			{
				if (this.afterExitEditModeEventHandler == null)
					this.afterExitEditModeEventHandler = new EventHandler( this.OnAfterExitEditMode );

				return this.afterExitEditModeEventHandler;
			}
		}
		#endregion AfterExitEditModeEventHandler

		#region BeforeDropDownEventHandler

		/// <summary>
		/// Holds the before drop down event handler
		/// </summary>
		protected CancelEventHandler BeforeDropDownEventHandler 
		{ 
			get
			{
				if (this.beforeDropDownEventHandler == null)
					this.beforeDropDownEventHandler = new CancelEventHandler( this.OnBeforeDropDown );

				return this.beforeDropDownEventHandler;
			}
		}

		#endregion BeforeDropDownEventHandler

		#region AfterDropDownEventHandler

		/// <summary>
		/// Holds the after drop down event handler
		/// </summary>
		protected EventHandler AfterDropDownEventHandler 
		{ 
			get
			{
				if (this.afterDropDownEventHandler == null)
					this.afterDropDownEventHandler = new EventHandler( this.OnAfterDropDown );

				return this.afterDropDownEventHandler;
			}
		}

		#endregion AfterDropDownEventHandler

		#region AfterCloseUpEventHandler

		/// <summary>
		/// Holds the after close up event handler
		/// </summary>
		protected EventHandler AfterCloseUpEventHandler 
		{ 
			get
			{
				if (this.afterCloseUpEventHandler == null)
					this.afterCloseUpEventHandler = new EventHandler( this.OnAfterCloseUp );

				return this.afterCloseUpEventHandler;
			}
		}

		#endregion AfterCloseUpEventHandler

		#region EditorKeyDownEventHandler

		/// <summary>
		/// Holds the key down event handler
		/// </summary>
		protected KeyEventHandler EditorKeyDownEventHandler 
		{ 
			get
			{
				if (this.editorKeyDownEventHandler == null)
					this.editorKeyDownEventHandler = new KeyEventHandler( this.OnEditorKeyDown );

				return this.editorKeyDownEventHandler;
			}
		}

		#endregion EditorKeyDownEventHandler

		#region EditorKeyPressEventHandler

		/// <summary>
		/// Holds the key press event handler
		/// </summary>
		protected KeyPressEventHandler EditorKeyPressEventHandler 
		{ 
			get
			{
				if (this.editorKeyPressEventHandler == null)
					this.editorKeyPressEventHandler = new KeyPressEventHandler( this.OnEditorKeyPress );

				return this.editorKeyPressEventHandler;
			}
		}

		#endregion EditorKeyPressEventHandler

		#region EditorKeyUpEventHandler

		/// <summary>
		/// Holds the key up event handler
		/// </summary>
		protected KeyEventHandler EditorKeyUpEventHandler 
		{ 
			get
			{
				if (this.editorKeyUpEventHandler == null)
					this.editorKeyUpEventHandler = new KeyEventHandler( this.OnEditorKeyUp );

				return this.editorKeyUpEventHandler;
			}
		}

		#endregion EditorKeyUpEventHandler
		#endregion //EventHandlers

		private void OnEditorKeyDown( object sender, KeyEventArgs args )
		{
			this.OnEditorKeyDown( args );
		}

		/// <summary>
		/// Called after the KeyDown event occurs in the control.
		/// </summary>
		/// <remarks>
		/// This method calls the OnKeyDown method which allows any owning objects to be notified as soon as a KeyDown occurs in the control.
		/// </remarks>
		/// <param name="args">Provides information on which key was pressed as well as other information.</param>
		protected virtual void OnEditorKeyDown( KeyEventArgs args )
		{
			// manually resolve tab into form calls
			if (args.KeyCode == Keys.Tab && (args.KeyData == Keys.Tab || args.KeyData == (Keys.Shift | Keys.Tab)) )
			{
				// Close the dropdown on Tab.
				//
				if ( this.DateTimeEditor.IsDroppedDown )
					this.CloseUp( );

				bool forward = true;
				// Direction is read from the live modifier state, not from args, since both key
				// forms were accepted above.
				if ( (Control.ModifierKeys & Keys.Shift) == Keys.Shift )
					forward = false;
				
				this.SetFocusToNextControl(forward);
				args.Handled = true;
			}

			// Call the actual OnKeyDown since derived controls may use OnKeyDown
			// instead of paying attention to the KeyDown event.
			this.OnKeyDown(args);
		}


		private void OnEditorKeyPress( object sender, KeyPressEventArgs args )
		{
			this.OnEditorKeyPress( args );
		}

		/// <summary>
		/// Called after the KeyPress event occurs in the control.
		/// </summary>
		/// <remarks>
		/// This method calls the OnKeyPress method which allows any owning objects to be notified as soon as a KeyPress occurs in the control.
		/// </remarks>
		/// <param name="args">Provides information on which key was pressed as well as other information.</param>
		protected virtual void OnEditorKeyPress( KeyPressEventArgs args )
		{
			this.OnKeyPress(args);
		}

		private void OnEditorKeyUp( object sender, KeyEventArgs args )
		{
			this.OnEditorKeyUp( args );
		}

		/// <summary>
		/// Called after the KeyUp event occurs in the control.
		/// </summary>
		/// <remarks>
		/// This method calls the OnKeyUp method which allows any owning objects to be notified as soon as a KeyUp occurs in the control.
		/// </remarks>
		/// <param name="args">Provides information on which key was pressed as well as other information.</param>
		protected virtual void OnEditorKeyUp( KeyEventArgs args )
		{
			this.OnKeyUp(args);
		}

        /// <summary>
        /// Gets or sets object that can be used to obtain more information about an object at design time.
        /// </summary>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor))]
		[ParenthesizePropertyName(true)]
        [DesignOnly(true)]
		public object About
		{
			get 
			{
				return null;
			}
		}

		#region License

		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get { return this.license;	}
		}

		#endregion License

		/// <summary>
		/// Returns/sets the BackColor of the ultra date time editor. The difference between this property and the toolbox BackColor property is that this property accounts for differences in disable-look/enabled-look.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;

				// Apply the back color on to the Appearance instance.
				//
				this.Appearance.BackColor = value;
			}
		}

		/// <summary>
		/// Returns/sets the background image of the control.
		/// </summary>
		[Browsable(false), EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;

				// Apply the background image on to the Appearance instance.
				//
				this.Appearance.ImageBackground = value;
			}
		}

		/// <summary>
		/// Returns/sets the Forecolor of the ultra datetime editor. The difference between this property and the regular ForeColor property is that this property accounts for differences in disabled-look/enabled-look.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;

				// Apply the fore color on to the Appearance instance.
				//
				this.Appearance.ForeColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets the cursor to show when the mouse is over the control
		/// </summary>
		[Browsable(false), EditorBrowsable( EditorBrowsableState.Never  )]
		public override Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;

				// Apply the cursor on to the Appearance instance.
				//
				this.Appearance.Cursor = value;
			}
		}

		#region Abstracts

		// Implementations of the masked control base members.
		internal protected override EditorWithMask GetEditor()
		{
			return DateTimeEditor;
		}

		internal protected override MaskMode GetMaskDisplayMode()
		{
			return this.MaskDisplayMode;
		}

		internal protected override bool GetNullable()
		{
			return this.Nullable;
		}
		internal protected override string GetNullText()
		{
			return this.NullText;
		}

		internal protected override object GetValue()
		{
			return this.Value;
		}

		internal protected override void SetValue(object newVal)
		{
			this.Value = newVal;
		}

		internal protected override UIElement GetUIElement()
		{
			return this.UIElement;
		}
		#endregion // Abstracts

		/// <summary>
		/// Sets the date time value of this control
		/// </summary>
		/// <param name="newVal"></param>
		internal void InternalSetDateTime( DateTime newVal )
		{
			// This is the only range gate for the stored date; callers rely on it throwing before
			// dateTime changes.
			if ( newVal < this.MinDate || newVal > this.MaxDate )
				throw new ArgumentException( SR.GetString("LER_UltraDateTimeEditor_DateTimeOutOfRange_Exception") );

			this.dateTime = newVal;
		}

		#region IProvidesEmbeddableEditor Members

		/// <summary>
		/// Returns true if the control's editor has been created.
		/// </summary>
		protected override bool HasInternalEditor
		{
			get { return this.embeddableEditor != null; }
		}

		/// <summary>
		/// Returns the copy of the editor used outside of the control.
		/// </summary>
		protected override EmbeddableEditorButtonBase ExternalEditor
		{
			get { return this.DateTimeEditorCopy; }
		}

		/// <summary>
		/// Returns true if the copy of the editor used outside of the control has been created.
		/// </summary>
		protected override bool HasExternalEditor
		{
			get { return this.embeddableEditorCopy != null; }
		}

		#region IEditType Implementation

		/// <summary>
		/// Indicates the data type that is stored in the control's value property. This property is informational only.
		/// </summary>
        /// <remarks>This property returns the <b>Type</b> of data that the control's editor contain. For example, an Edit control contains string data, hence this 
		/// property returns <EM>System.String</EM>. For a CheckedListBox control, the return value of this property is an Array. For more details on return values of 
		/// this property please refer to the documentation for individual controls.</remarks>
		Type IEditType.EditType
		{
			get { return typeof(System.DateTime); }
		}

		protected override ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraDateTimeEditor);
		}

		#endregion //IEditType Implementation

		#endregion // IProvidesEmbeddableEditor Members

		#region DropDownStyle

		/// <summary>
		/// Returns or sets the drop down style
		/// </summary>
		/// <remarks>
        /// <p class="body">The DropDownList setting of the drop down style property does not affect the <b>UltraDateTimeEditor</b> control. The control will always behave as though set to <b>DropDown</b> and the user will always be able to edit the value in the masked edit editor.</p>
        /// </remarks>
		[LocalizedDescription("LD_UltraComboEditor_P_DropDownStyle")]
		[LocalizedCategory("LC_Behavior")]
		public virtual DropDownStyle DropDownStyle
		{
			get { return this.dropdownStyle; }
			set
			{
				if ( this.dropdownStyle != value )
				{
					if (!Enum.IsDefined(typeof(DropDownStyle), value))
						throw new System.ComponentModel.InvalidEnumArgumentException("DropDownStyle", (int)value, typeof(DropDownStyle));

					this.dropdownStyle = value;

					// Exit edit mode so we can renter it
					//
					if ( this.Editor.IsInEditMode )
						this.Editor.ExitEditMode( true, true );

					if (this.mainElement != null)
						this.mainElement.DirtyChildElements( true );

					this.NotifyPropChange( PropertyID.DropDownStyle );
				}
			}
		}

		/// <summary>
		/// Resets the drop down style property to its default value.
		/// </summary>
		/// <seealso cref="DropDownStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownStyle()
		{
			this.DropDownStyle = defaultDropDownStyle;
		}

		/// <summary>
		/// Returns a boolean value indicating whether to serialize the property.
		/// </summary>
		/// <returns>True to serialize the drop down style.</returns>
		protected bool ShouldSerializeDropDownStyle()
		{
			return this.dropdownStyle != defaultDropDownStyle;
		}
		#endregion //DropDownStyle

		#region ResolveSelectedTextAppearance
		internal bool ResolveSelectedTextAppearance( ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			// The Appearance should show like a regular TextBox when it's closed
			this.ResolveAppearance(ref appearance, ref requestedProps);

			// Highlight colors apply only when focused, closed, not in DropDown style and not
			// Vista-styled. The default DropDown style therefore never highlights.
			if (!this.Focused || DropDownStyle.DropDown == this.DropDownStyle ||
				this.DateTimeEditor.IsDroppedDown ||
				EmbeddableElementDisplayStyle.WindowsVista == this.DisplayStyleResolved)
			{
				return false;
			}

			appearance.BackColor = System.Drawing.SystemColors.Highlight;
			requestedProps &= ~AppearancePropFlags.BackColor;

			appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
			requestedProps &= ~AppearancePropFlags.ForeColor;

			return true;
		}
		#endregion // ResolveSelectedTextAppearance

		#region SpinButtonIntervalSettings
		/// <summary>
		/// Specifies the interval settings of the spin buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to specify the spinning interval and spinning interval units for the control. Whenever spinning occurs, the value of the spinned component (day, minute, second, etc) gets incremented or decremented by the interval specified by the spinning interval subproperty. Spin interval units specifies whether the control should base <b>SpinInterval</b> on calendar units or timespan units. Click on the <see cref="UltraDateTimeEditor"/> topic for a list of values.</p>
		/// <p class="body">
		/// <b>Code Example</b>
		/// Here is an example of horizontal spinning in action with calendar spin units and time span units:
		/// </p>
		/// <p class="code">C#</p>
		/// <p class="body">
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.SpinInterval = 10;<br />
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.SpinIntervalUnit = SpinIntervalUnit.Days;<br />
		/// <br />
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.VisibleSpinIntervalComponents = VisibleSpinIntervalComponents.Hours | VisibleSpinIntervalComponents.Minutes;<br />
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.SpinIntervalHours = 5;<br />
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.SpinIntervalMinutes = 10;<br />
		/// this.ultraDateTimeEditor.SpinButtonIntervalSettings.SpinIntervalUnit = SpinIntervalUnit.TimeSpanUnits;
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_SpinButtonIntervalSettings")]
		[LocalizedCategory("LC_Behavior")]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SpinButtonIntervalSettings SpinButtonIntervalSettings
		{
			get 
			{
				if (this.spinButtonIntervalSettings == null)
				{
					this.spinButtonIntervalSettings = new SpinButtonIntervalSettings();
					spinButtonIntervalSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
				}

				return this.spinButtonIntervalSettings;
			}
		}

		/// <summary>
		/// Returns a bool indicating whether the spin button interval should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSpinButtonIntervalSettings() 
		{ 
			if (this.spinButtonIntervalSettings != null)
				return spinButtonIntervalSettings.ShouldSerialize(); 
			else
				return false;
		}

		/// <summary>
		/// Resets the spin button interval property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonIntervalSettings() 
		{
			if (this.spinButtonIntervalSettings != null)
				this.spinButtonIntervalSettings.Reset();
		}
		#endregion //SpinButtonIntervalSettings
		
		// Initialize SpinButtonIntervalSettings on embeddable editor
		//
		protected override void OnEditorCreated(EmbeddableEditorBase editor, bool controlEditor) 
		{
			base.OnEditorCreated(editor, controlEditor);

			EditorWithMask editorMask = editor as EditorWithMask;

			if (editorMask != null && this.spinButtonIntervalSettings != null)
				editorMask.SpinButtonIntervalSettings.InitializeFrom(this.spinButtonIntervalSettings);
		}


		#region NullTextAppearance

		/// <summary>
		/// Returns or sets the appearance used to display the control's null text.
		/// </summary>
		/// <remarks>
		/// <p class="body">When a control's value is null, the control will display the text contained in the NullText property, provided that one has been set. This value can also be modified by using the <b>NullTextAppearance</b> to set different colors or fonts for the text.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDateTimeEditor_P_NullTextAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NullTextAppearance
		{
			get
			{
				if (this.controlNullTextAppearance == null)
				{
					this.controlNullTextAppearance = new AppearanceHolder();
					this.controlNullTextAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.controlNullTextAppearance.Collection = this.Appearances;
				}

				this.controlNullTextAppearance.Collection = this.Appearances;

				return this.controlNullTextAppearance.Appearance;
			}
			set
			{
				if (this.controlNullTextAppearance == null ||
					!this.controlNullTextAppearance.HasAppearance ||
					(object.ReferenceEquals(value, this.controlNullTextAppearance.Appearance) == false))
				{
					if (this.controlNullTextAppearance == null)
					{
						this.controlNullTextAppearance = new AppearanceHolder();
						this.controlNullTextAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.controlNullTextAppearance.Collection = this.Appearances;

					this.controlNullTextAppearance.Appearance = value;
					this.NotifyPropChange(PropertyID.NullTextAppearance);

					this.ControlUIElement.Invalidate();

				}
			}
		}

		/// <summary>
		/// Indicates whether the control's NullTextAppearance has been set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasNullTextAppearance
		{
			get
			{
				return this.controlNullTextAppearance != null;
			}
		}

		/// <summary>
		/// Returns a Boolean value specifying whether the NullTextAppearance should be serialized.
		/// </summary>
		/// <returns> True if the value should be serialized.</returns>
		/// <seealso cref="NullTextAppearance"/>
		protected bool ShouldSerializeNullTextAppearance()
		{
			return this.HasNullTextAppearance ? this.controlNullTextAppearance.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets <see cref="NullTextAppearance"/> to its default value.
		/// </summary>
		/// <seealso cref="NullTextAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNullTextAppearance()
		{
			if (this.HasNullTextAppearance)
			{
				bool controlIsSized = (null != controlNullTextAppearance &&
					(controlNullTextAppearance.Appearance.ShouldSerializeFontData() ||
					controlNullTextAppearance.Appearance.Image != null));

				this.controlNullTextAppearance.Reset();

				// If the font is changed then the control needs to be resized.
				if (controlIsSized)
					this.AutoSizeControl();

				this.ControlUIElement.DirtyChildElements();

				NotifyPropChange(PropertyID.NullTextAppearance);
			}
		}


		#endregion NullTextAppearance
	}
}
