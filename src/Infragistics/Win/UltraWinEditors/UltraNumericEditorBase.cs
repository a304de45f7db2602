using System;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Design;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win.Touch;

using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// UltraNumericEditorBase is an abstract class which defines the basic functionality
	/// for an embeddable editor with numeric characteristics.
	/// </summary>

	[ ToolboxItem( false ) ]
	public class UltraNumericEditorBase : UltraWinEditorMaskedControlBase, IProvidesEmbeddableEditor
	{
		#region Member Variables

		private const UIElementBorderStyle		defaultBorderStyle = UIElementBorderStyle.Default;
		private const EmbeddableElementDisplayStyle defaultDisplayStyle = EmbeddableElementDisplayStyle.Default;
		private const ButtonAlignment			defaultSpinButtonAlignment = ButtonAlignment.Right;
		private const ButtonDisplayStyle		defaultSpinButtonDisplayStyle = ButtonDisplayStyle.Never;
		private const MaskMode					defaultDataMode = MaskMode.Raw;
		private const MaskMode					defaultDisplayMode = MaskMode.IncludeBoth;
		private const MaskMode					defaultClipMode = MaskMode.IncludeLiterals;
		private const UIElementButtonStyle		defaultButtonStyle = UIElementButtonStyle.Default;
		private const char						defaultPromptChar = '_';
		internal const int						defaultTextPadding = 4;

		/// <summary>
		/// Holder for the main element that this control uses.
		/// </summary>
		protected UIElement						mainElement;
		/// <summary>
		/// Holder for the embeddableOwner that this control returns as an owner implementation if asked.
		/// </summary>
		protected NumericEditorOwnerBase		embeddableOwner;

		private UIElementBorderStyle borderStyle;
		private Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private PropertyChangedEventHandler propChangedEventHandler;
		private EmbeddableElementDisplayStyle		displayStyle;
		private ButtonAlignment						spinButtonAlignment;
		private ButtonDisplayStyle					spinButtonDisplayStyle;

		private MaskMode							dataMode;
		private MaskMode							displayMode;
		private MaskMode							clipMode;

		private string		  						inputMask;
		private IFormatProvider						formatProvider;
		private string		                        formatString;

		private AppearanceHolder					controlAppearance;
		private AppearanceHolder					buttonAppearance;

		private UIElementButtonStyle				buttonStyle;

		/// <summary>
		/// Holder for the value that the Owner's (and thus the embeddableEditor's) has
		/// </summary>
		protected object						editorValue;
		/// <summary>
		/// Holder for the lastValidValue that this textbox has
		/// </summary>
		protected object						lastValidValue;

		/// <summary>
		/// Holds the timer which is used to return the focus to a control that has 
		/// just failed validation.
		/// </summary>
		private Timer							takeFocusTimer;

		private static bool						isValidating = false;
		private char							promptChar = defaultPromptChar;

		/// <summary>
		/// Holds information on whether or not we are executing code within the EditorValueChanged event.
		/// Used to prevent unecessary code parsing valid strings.
		/// </summary>
		internal bool							isProcessingEditorValueChanged = false;

		private bool							firstDraw = true;

		/// <summary>
		/// Holds the form that this control is sited on.  We track this 
		/// so we can respond to the form's Activated and Deactivate events.
		/// </summary>
		private Form							parentForm = null;

		/// <summary>
		/// Holds if the min value has been explicitly set(for the Ultra Numeric Editor)
		/// </summary>
		internal bool							isMinValueExplicitlySet;

		/// <summary>
		/// Holds the internal backcolor
		/// </summary>
		private Color							backColorInternal = Color.Empty;

		private bool							ignoreOnLeave;

		private SpinButtonIntervalSettings		spinButtonIntervalSettings;

		/// <summary>
		/// Holder for the embeddable editor created by the control.
		/// </summary>
		protected EmbeddableEditorBase			embeddableEditor;
		/// <summary>
		/// Holder for the copy of the editor that is handed out through IProvidesEmbeddableEditor.
		/// </summary>
		protected EmbeddableEditorBase			embeddableEditorCopy;

		private System.EventHandler								valueChangedEventHandler;
		private System.ComponentModel.CancelEventHandler		beforeEnterEditModeEventHandler;
		private BeforeExitEditModeEventHandler					beforeExitEditModeEventHandler;
		private System.EventHandler								afterEnterEditModeEventHandler;
		private System.EventHandler								afterExitEditModeEventHandler;

		private static readonly object EVENT_VALUECHANGED = new object();
		private static readonly object EVENT_BEFOREENTEREDITMODE = new object();
		private static readonly object EVENT_BEFOREEXITEDITMODE = new object();
		private static readonly object EVENT_AFTERENTEREDITMODE = new object();
		private static readonly object EVENT_AFTEREXITEDITMODE = new object();
		private static readonly object EVENT_VALIDATIONFAILED = new object();
		#endregion Member Variables
		#region Events

		/// <summary>
		/// Occurs when the value of the control changes.
		/// </summary>
		[LocalizedDescription("LD_UltraNumericEditorBase_E_ValueChanged")]
		public event System.EventHandler            ValueChanged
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

        /// <summary>
        /// Occurs before the embeddable editor enters edit mode. 
        /// </summary>
        [LocalizedDescription("LD_UltraNumericEditorBase_E_BeforeEnterEditMode")]
        public event System.ComponentModel.CancelEventHandler    BeforeEnterEditMode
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

        /// <summary>
        /// Occurs before the embeddable editor exits edit mode. 
        /// </summary>
        [LocalizedDescription("LD_UltraNumericEditorBase_E_BeforeExitEditMode")]
        public event BeforeExitEditModeEventHandler    BeforeExitEditMode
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

        /// <summary>
        /// Occurs after the embeddable editor enters edit mode. 
        /// </summary>
        [LocalizedDescription("LD_UltraNumericEditorBase_E_AfterEnterEditMode")]
        public event System.EventHandler            AfterEnterEditMode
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

        /// <summary>
        /// Occurs after the embeddable editor exits edit mode. 
        /// </summary>
        [LocalizedDescription("LD_UltraNumericEditorBase_E_AfterExitEditMode")]
        public event System.EventHandler            AfterExitEditMode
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
		
		/// <summary>
		/// The ValidationError event is fired when the user's input is not valid for the specified value type.
		/// </summary>
		[LocalizedDescription("LD_UltraNumericEditorBase_E_ValidationError")]
		public event			ValidationErrorEventHandler ValidationError
		{
			add	{ this.Events.AddHandler( EVENT_VALIDATIONFAILED, value ); }
			remove	{ this.Events.RemoveHandler( EVENT_VALIDATIONFAILED, value ); }
		}

		/// <summary>
		/// Delegate definition for the event that is fired when the embeddable editor fails validation.
		/// </summary>
		public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);


		#endregion Events

		#region Constructor

		/// <summary>
		/// Initializes an instance of the embeddable editor.
		/// </summary>
        [ ToolboxItem( false ) ]
		public UltraNumericEditorBase()
		{
			this.displayMode = defaultDisplayMode;
			this.clipMode = defaultClipMode;
			this.editorValue = 0;
			this.lastValidValue = 0;
			this.promptChar = defaultPromptChar;

			SetStyle( ControlStyles.Selectable, true );

			this.mainElement = new UltraNumericEditorUIElement( this );

			this.CreateEmbeddableEditorOwner();
      
			// hook the event handlers
			//
            this.Editor.ValueChanged				+=  this.ValueChangedEventHandler;
            this.Editor.BeforeEnterEditMode			+=  this.BeforeEnterEditModeEventHandler;
			this.Editor.BeforeExitEditMode			+=  this.BeforeExitEditModeEventHandler;
			this.Editor.AfterEnterEditMode			+=  this.AfterEnterEditModeEventHandler;
			this.Editor.AfterExitEditMode			+=  this.AfterExitEditModeEventHandler;

			// Mark transparent controls with SupportsTransparentBackColor
			// 
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
		}
		#endregion Constructor
		#region Base overrides
		
		/// <summary>
		/// The control's ui element(main element to be drawn)
		/// </summary>
		protected override Infragistics.Win.ControlUIElementBase ControlUIElement
		{
			get { return (UltraNumericEditorUIElement) this.mainElement; }
		}
		/// <summary>
		/// Holder for a readonly version of the editor if the control has an embeddable 
		/// editor set on it.
		/// </summary>
		protected internal virtual EditorWithMask EditorCopy
		{
			get
			{
				// Obtain the effective editor on the control. In the designer mode,
				// if the control has an EmbeddableEditorButton in it, then the
				// EmbeddableEditorButton's Editor gets used at runtime. 
				// Code that uses the Editor at design time needs to do this and 
				// if it uses the 'Editor' property instead, it will get incorrect
				// editor.
				//
				if ( this.Disposing )
					return null;

			// The copy is created lazily from the internal editor with this control's owner. Its
			// existence is what HasExternalEditor reports, so asking for EditorCopy turns on
			// syncing to the copy.
			if ( null == this.embeddableEditorCopy )
			{
				this.embeddableEditorCopy = this.Editor.Clone(this.Owner );
				this.OnEditorCreated( this.embeddableEditorCopy, false );
			}

			return this.embeddableEditorCopy as EditorWithMask;
			}
		}

		/// <summary>
		/// Routine to create the owner the editor will use to talk to this control 
		/// through.  Should be ovewritten by subclasses to return a null value as
		/// this is the default editor.
		/// </summary>
		protected internal virtual NumericEditorOwnerBase Owner
		{
			get 
			{
				if ( null == this.embeddableOwner )
				{
					this.embeddableOwner = new NumericEditorOwnerBase( this );
				}

				return this.embeddableOwner;
			}
		}

		/// <summary>
		/// Overriden. Returns the editor owner.
		/// </summary>
		/// <returns></returns>
		protected internal override EmbeddableEditorOwnerBase GetOwner( )
		{
			return this.Owner;
		}

		internal UltraNumericEditorUIElement ControlElement
			{
			get
			{
				return this.mainElement as UltraNumericEditorUIElement;
			}
		}

		/// <summary>
		/// The find replace manager needs this in order to set the value of the control after a replacement
		/// </summary>
		protected internal virtual object InternalValue
		{
			get 
			{
				return this.editorValue;
			}
			set
			{
				this.editorValue = value;
			}
		}
		
		/// <summary>
		/// Returns the minimum value that has been set in this control.
		/// </summary>
		protected internal virtual object InternalMinValue
		{
			get
			{ 
				return null;
			}
		}

		/// <summary>
		/// Returns the maximum value that has been set in this control.
		/// </summary>
		protected internal virtual object InternalMaxValue
		{
			get
			{ 
				return null;
			}
		}

		internal EditorWithMask EditorWithMask
		{
			get 
			{
				return this.Editor as EditorWithMask;
			}
		}
		#endregion Base overrides
		#region Properties

		#region UIElement

		/// <summary>
		/// Returns the main element which is exposed for tooling support purposes
		/// </summary>
		[Browsable( false )]
		public UltraNumericEditorUIElement UIElement
		{
			get { return this.mainElement as UltraNumericEditorUIElement; }
		}

		
		#endregion UIElement

		#region DisplayStyle

		/// <summary>
		/// Returns or sets the display style for this embeddable editor.  This will affect
		/// the way the editor will draw when not in edit mode.
		/// </summary>
		/// <remarks><p class="body">The property is used to specify the way the control will draw when not in edit mode.<p>If it is set to standard then the control will draw using the specified UIElementBorderStyle property.  This means that by default we will place an Inset border around the editor to differentiate it from the surrounding area.</p><p>If the DisplayStyle property is set to either WindowsVista it will check to see if the windows Vista UXTheme (visual styles) is in affect and if so will attempt to draw using the environment first.  If visual styles are not presently enabled in the system we will fallback to drawing in a standard mode the draws in the same way as Microsoft Office 2007 style switches and list boxes.</p><p class="body">If the DisplayStyle property is set to EditorButton then the control will draw the maskededit with a single border around the editing area.</p></p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_DisplayStyle")]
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
                    StyleUtils.DirtyCachedPropertyVals(this);
					this.NotifyPropChange( PropertyID.DisplayStyle );
				}
			}
		}

		#endregion DisplayStyle

		#region SpinButtonDisplayStyle

		/// <summary>
		/// Returns/Sets the way the spinbutton will display.
		/// </summary>
		/// <remarks><p class="body">Returns/Sets the way the spinbutton will display.</p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_SpinButtonDisplayStyle")]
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
					this.ResetEditorSpinButtonDisplayStyle();
					this.mainElement.DirtyChildElements( true );
					this.NotifyPropChange( PropertyID.SpinButtonDisplayStyle );
				}
			}
		}

		#endregion SpinButtonDisplayStyle

		#region ButtonStyle

		/// <summary>
		/// Gets or sets the UIElementButtonStyle for this control when it is in edit mode.
		/// </summary>
		/// <remarks><p class="body">ButtonStyle determines the UIStyle for this control when it is in edit mode.  By default it will draw with the DotNet style which will match the ImageButton Ideal.</p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set 
			{
				if ( this.buttonStyle != value )
				{
					this.buttonStyle = value;
					this.mainElement.DirtyChildElements( true );
					this.NotifyPropChange( PropertyID.ButtonStyle );
				}
			}
		}

		#endregion ButtonStyle

		#region SpinButtonAlignment

		/// <summary>
		/// Returns/Sets the alignment of the spinbutton on the combo.
		/// </summary>
		/// <remarks><p class="body">Returns/Sets the alignment of the spinbutton on the combo.</p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_SpinButtonAlignment")]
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
					this.ResetEditorSpinButtonDisplayStyle();
					this.mainElement.DirtyChildElements( true );
					this.NotifyPropChange( PropertyID.ButtonAlignment );
				}
			}
		}
		#endregion SpinButtonAlignment

		#region Mask

		/// <summary>
		/// Masking rules for input and display.
		/// </summary>
		/// <remarks>
        ///     <para class="body">If the MaskInput property is not set then any input character typed into the masked edit 
		///     will be displayed. The MaskInput constists of characters from the following table.</para>
		///	    <table border="1" cellspacing="0" cellpadding="3" width="80%" >
		///     <tr>
		///     <td width="20%"><b>Character</b></td>
		///     <td width="80%"><b>Description</b></td>
		///     </tr>
		///     <tr>
		///     <td>0</td>
		///     <td>Optional decimal digit (0-9)</td>
		///     </tr>
		///     <tr>
		///     <td>9</td>
		///     <td>Optional digit or space</td>
		///     </tr>
		///     <tr>
		///     <td>#</td>
		///     <td>Optional decimal digit, space, plus sign or minus sign <b>(Character only available if the OutlookDesktopDeluxe preset is enabled)</b></td>
		///     </tr>
		///     <tr>
		///     <td>?</td>
		///     <td>Optional alphabetic character (a-z, A-Z)</td>
		///     </tr>
		///     <tr>
		///     <td>a</td>
		///     <td>Optional alphanumeric character (a-z, A-Z, 0-9)</td>
		///     </tr>
		///     <tr>
		///     <td>&amp;</td>
		///     <td>Optional graphic character (all item in ASCII range 32-126)</td>
		///     </tr>
		///     <tr>
		///     <td>C</td>
		///     <td>Optional graphic character, including spaces</td>
		///     </tr>
		///     <tr>
		///     <td>L</td>
		///     <td>Optional character A-Z (mapped to upper case)</td>
		///     </tr>
		///     <tr>
		///     <td>?</td>
		///     <td>Optional character a-z (mapped to lower case)</td>
		///     </tr>
		///     <tr>
		///     <td>$</td>
		///     <td>Currency symbol placeholder which gets replaced with the currency symbol depending on the culture. Applicable to numeric editors only.</td>
		///     </tr>
		///     <tr>
		///     <td>.</td>
		///     <td>Decimal symbol</td>
		///     </tr>
		///     <tr>
		///     <td>,</td>
		///     <td>Character Grouping symbol</td>
		///     </tr>
		///     <tr>
		///     <td>:</td>
		///     <td>Time separator</td>
		///     </tr>
		///     <tr>
		///     <td>\</td>
		///     <td>Literal character separator to use the character immediately following as part of the display string</td>
		///     </tr>
		///     <tr>
		///     <td>[or]</td>
		///     <td>Characters used to delineate an Optional input group<b>(Not available in a outlook desktop deluxe control)</b></td>
		///     </tr>
		///     <tr>
		///     <td>other characters</td>
		///     <td>literal character</td>
		///     </tr>
		///     </table>
		///     <p class="body">Alternatively you can also use the "Mask" properties under "Behavior" category in the property grid to help you build a Mask
		///     by selecting the kind of character to show up at that position.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_MaskInput")]
		[LocalizedCategory("LC_Behavior")]
		[Editor( typeof(MaskUITypeEditor), typeof(System.Drawing.Design.UITypeEditor) )]
		[TypeConverter(typeof(MaskTypeConverter))]
		public virtual string MaskInput 
		{
			get
			{
				return this.inputMask;
			}

			set
			{
				if ( this.inputMask != value )
				{
					this.inputMask = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.MaskInput );
				}
			}
		}
		
		/// <summary>
		/// DataMode is used to when determining the stored data value.
		/// </summary>
		/// <remarks>
		///     <para class="body">MaskMode is used to when determining the stored data value.</para>
		///     <para class="body">If set to Raw (default) then the value of the text object is just the raw text. 
		///     The text raw text value includes all text(except for prompt characters characters) in the edit control 
		///     regardless of the masking rules.</para>	
		///     <para class="body">If set to MaskCharacter the value of the text object is composed of the those text values that were input
		///     according to the masking rules.</para>
		///     <para class="body">For example, if the user typed "123" into a string with a value of 
		///     "CCxxxa" and the MaskMode was set to Masked, the raw data value would be "__123" but the 
		///     value of the text object would be "123".</para>
		///     <para class="note"><b>Note:</b> For checking the data value for either MaskMode or DisplayMode it is recommended that 
		///     you use the ValueText and Text properties.
		///     </para>
		/// </remarks>
		[System.Obsolete("This property is no longer supported and will be removed in a future version of control.")]
		[ Browsable( false ), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]		
		public UltraWinMaskedEdit.MaskMode MaskDataMode 
		{
			get
			{
				return this.dataMode;
			}

			set
			{
				if ( this.dataMode != value )
				{
					this.dataMode = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.DataMode );
				}
			}
		}		
		
		/// <summary>
		/// DisplayMode is used to when determining the displayed text value.
		/// </summary>
		/// <remarks>
		///     <para class="body">MaskMode is used to determine the displayed text value in the masked edit.</para>
		///     <para class="body">If the mode is set to IncludeBoth (default) then the both the mask literals and 
		///     prompt characters are displayed along with the text input by the user. The text raw text 
		///     value includes mask literals and prompt characters meaning it the raw text value and the text vaue are
		///     equivalent.</para>
		///     <para class="body">If the mode is set to Raw then the just text input by the user is displayed.</para>
		///     <para class="body">If the mode is set to MaskCharacter then just the mask literal characters are displayed.</para>
		///     <para class="note"><b>Note:</b> For checking the data value for either MaskMode or DisplayMode it is recommended that 
		///     you use the ValueText and Text properties.
		///     </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_MaskDisplayMode")]
		[LocalizedCategory("LC_Behavior")]
		public MaskMode MaskDisplayMode 
		{
			get
			{
				return this.displayMode;
			}

			set
			{
				if ( this.displayMode != value )
				{
					this.displayMode = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.DisplayMode );
				}
			}
		}		
		
		/// <summary>
		/// ClipMode determines what the Text property is set to.
		/// </summary>
		/// <remarks>
		///     <para class="body">MaskMode is used to determine the value of the Text Proerty</para>
		///     <para class="body">If the clip mode is set to IncludeLiterals then the value of the Text Property will include 
		///     Mask Literals additionally entered by the user (though not ones already in the Mask).
		///     For instance given the mask <b>(999) 999-9999</b> and a user input of just digits e.g. 9999999999,
		///     the value of the Text will be <b>(999) 999-9999</b>.</para>
		///     <para class="body">If the clip mode is set to Raw then the value of the Text Proerty will consist of the user input 
		///     pasted into the masked edit.	For instance given the mask <b>(999) 999-9999</b> and a user input of just
		///     digits e.g. 9999999999, the value of the Text will be <b>9999999999</b>.</para>
		///     <para class="body">If the clip mode is set to MaskCharacter then the value of the Text Proerty will consist of the user and mask
		///     literal characters only (mask literal characters which have already been entered in the edit box will not be considered).
		///     For instance given the mask <b>(999) 999-9999</b> and a user input of just
		///     digits e.g. 9999999999, the value of the Text will be <b>() -</b></para>
		///     <para class="note"><b>Note:</b> For checking the data value for either MaskMode or DisplayMode it is recommended that 
		///     you use the ValueText and Text properties.
		///     </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_MaskClipMode")]
		[LocalizedCategory("LC_Behavior")]
		public MaskMode MaskClipMode 
		{
			get
			{
				return this.clipMode;
			}

			set
			{
				if ( this.clipMode != value )
				{
					this.clipMode = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.ClipMode );
				}
			}
		}
		
		#endregion Mask

		#region NumericFormat

		/// <summary>
		/// Gets or sets IFormatProvider based on culture info for the given culture
		/// </summary>
		/// <remarks><p class="body">Specifies an IFormatProvider that will be used for the actual display of the value.  If not meaning will be taken from the current culture that the thread is running under.</p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_FormatProvider")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Behavior")]
		[Editor( typeof(FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor) )]
		[TypeConverter(typeof(FormatProviderTypeConverter))]
		public IFormatProvider FormatProvider 
		{
			get
			{
				return this.formatProvider;
			}

			set
			{
				if ( this.formatProvider != value )
				{
					this.formatProvider = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.FormatProvider );
				}
			}
		}
		
		/// <summary>
		/// The format string to apply to number type values to control the final formatting.  Does not affect the text value, just the final display formatting.
		/// </summary>
		/// <remarks><p class="body">The FormatString only applies when the control is not in edit mode and is used to define the way it will display the value.  The format string is based on the NumberFormatInfo in System.DataTime and is simply passed through a call to ToString(formatString,currentFormatProvider).</p></remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_FormatString")]
		[LocalizedCategory("LC_Behavior")]
		public string FormatString 
		{
			get
			{
				return this.formatString;
			}

			set
			{
				if ( this.formatString != value )
				{
					this.formatString = value;
					this.mainElement.DirtyChildElements(  );
					this.NotifyPropChange( PropertyID.FormatString );
				}
			}
		}
		#endregion	    				

		#region Size

		/// <summary>
		/// Overriden. Returns the default size of the control.
		/// </summary>
		[ Browsable( false ) ]
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size( TextEditorControlBase.defaultTextBasedControlWidth, TextEditorControlBase.defaultTextBasedControlHeight );
			}
		}
		#endregion Properties related to Size
		#region PromptChar

		/// <summary>
		/// Gets or sets the character which is displayed in edit mode to show an empty mask character position
		/// </summary>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_PromptChar")]
		[LocalizedCategory("Appearance")]
		public char PromptChar
		{
			get
			{
				return this.promptChar;
			}

			set
			{
				if ( value != this.promptChar )
				{
					// A zero character is stored as a space, and any other value must pass
					// IsValidPromptChar or the setter throws.
					if ( 0 == value )
						value = ' ';
   
					if ( !EditorWithMask.IsValidPromptChar( value ) )
						throw new Exception( SR.GetString( "LE_V2_Exception_16" ) );

					this.promptChar = value;
					this.UIElement.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.PromptChar );
				}
			}
		}
		#endregion PromptChar

		#region IsInEditMode
		/// <summary>
		/// Is the control in Edit mode?  True if yes, false if no.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsInEditMode
		{
			get 
			{
				if ( this.IsDesignMode )
					return false;                

				return this.Editor.IsInEditMode;
			}
		}
		#endregion IsInEditMode

		#region Editor

		/// <summary>
		/// Returns the embeddable editor used by the control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual EmbeddableEditorBase Editor
		{
			get
			{
				// While disposing, no editor is created, so callers can receive null.
				if ( null != this.embeddableEditor  ||  this.Disposing )
					return this.embeddableEditor as EditorWithMask;
				
				// if no editor has been assigned to the control, then create a default editor.
				this.embeddableEditor = new EditorWithMask();

				this.OnEditorCreated( this.embeddableEditor, true );

				return this.embeddableEditor;        			
			}
		}

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				return this.EditorCopy;
			}
		}
		#endregion Editor

		#endregion Properties

		#region Overridden Methods and Event Handlers
		#region OnCreateControl

		/// <summary>
		/// Overrided in order to rebind events we have hooked by setting up the container.
		/// </summary>
		protected override void OnCreateControl(  )
		{
			this.PropertyChanged += this.PropertyChangedHandler;

			this.AutoSizeControl();

			
			this.HookParentForm();

			base.OnCreateControl();

			this.SyncBackColor();
		}

		#endregion OnCreateControl

		#region Dispose

		/// <summary>
		/// Cleans up the control's resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Event handlers on sub-objects and the parent form are removed before the editors are
			// disposed, so notifications cannot reach a half-disposed control.
			if ( disposing )
			{
				// Unhook the events.
				//
				if ( null != this.spinButtonIntervalSettings )
				{
					this.spinButtonIntervalSettings.SubObjectPropChanged -= new Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
					this.spinButtonIntervalSettings = null;
				}

				this.UnhookParentForm();

				// dispose of the editor
				//
				if ( null != this.embeddableEditor && !this.embeddableEditor.Disposed )
				{
					this.embeddableEditor.Dispose();
				}

				if ( null != this.embeddableEditorCopy && !this.embeddableEditorCopy.Disposed )
				{
					this.embeddableEditorCopy.Dispose();
				}

                if (null != this.mainElement && !this.mainElement.Disposed)
                    this.mainElement.Dispose();

                this.PropertyChanged -= this.PropertyChangedHandler;
                this.propChangedEventHandler = null;
			}

			base.Dispose( disposing );
		}
		#endregion // Dispose

		#region OnPaint
		/// <summary>
		/// Paints the UltraNumericEditorBase
		/// </summary>
		/// <param name="e">The paint event arguments.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// if this is the first paint then enter edit mode by default
			if ( this.firstDraw )
			{
				this.firstDraw = false;

				if ( this.AlwaysInEditMode )
				{
					// try and enter edit mode
					if ( !this.Editor.IsInEditMode )
						this.EnterEditMode();
				}
			}
		}
		#endregion OnPaint

		#region IsInputKey

		/// <summary>
		/// Routine to determine if the key is an input key (wanted to input) 
		/// 
		/// If this returns true an KeyDown triggers OnKeyDown, 
		/// otherwise it triggers processing by the parent container.
		/// </summary>
		/// <param name="keyData">The key to check for input status.</param>
		/// <returns></returns>
		protected override bool IsInputKey( Keys keyData )
		{
			return this.Editor.IsInputKey( keyData );
		}

		#endregion IsInputKey

		#region IsInputChar

		/// <summary>
		/// Overriden. Determines if the specified character is a valid input character.
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		protected override bool IsInputChar( char charCode )
		{
			// On a form when using access keys to navigate between controls, if an
			// alpha character is mapped to an access key, then it should navigate to
			// the control when the access key is pressed.
			//
			if ( ( Control.ModifierKeys & Keys.Alt ) == Keys.Alt )
				return false;

			return true;
		}

		#endregion

		#region OnEnabledChanged
		/// <summary>
		/// Overriden to force the buttondisplaystyle to re-evaluate itself
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// if we draw spin buttons on mouseover we need to change something to turn them off
			//
			if ( this.spinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter || this.spinButtonDisplayStyle == ButtonDisplayStyle.Always )
				this.UIElement.DirtyChildElements();
		}
		#endregion OnEnabledChanged

		#region OnEnter

		/// <summary>
		/// Overriden. Goes into edit mode.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnter(EventArgs e)
		{
			// Entering this control satisfies a pending cancelled exit, so the static slot is
			// released for other controls.
			if ( EmbeddableEditorBase.pendingCanceledEditModeControl == this )
				EmbeddableEditorBase.pendingCanceledEditModeControl = null;

			// if we're in the middle of validating, we need to bail out since we don't want
			// to try and enter edit mode at this point.
			if (isValidating)
			{
				base.OnEnter( e );
				return;
			}

			EditorWithMaskEmbeddableUIElement elem = this.mainElement.GetDescendant(typeof(EditorWithMaskEmbeddableUIElement)) as EditorWithMaskEmbeddableUIElement;

			if ( elem != null )
			{
				this.Editor.EnterEditMode( elem );
			}
			else
			{
				// The embeddable element may not exist yet, for example before the first layout.
				// The child elements are verified once and the lookup is retried; if it still
				// fails, edit mode is not entered.
				this.mainElement.VerifyChildElements( true );
				elem = this.mainElement.GetDescendant(typeof(EditorWithMaskEmbeddableUIElement)) as EditorWithMaskEmbeddableUIElement;

				if ( elem != null )
					this.Editor.EnterEditMode( elem );
			}

			// Store the last valid value of the editor
			if ( this.Editor.IsInEditMode && this.Editor.IsValid)
				this.lastValidValue = this.editorValue;

			base.OnEnter( e );
		}

		#endregion OnEnter

		#region OnLeave

		/// <summary>
		/// Overriden. Exits edit mode.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLeave(EventArgs e)
		{
			// While a refocus is pending, or while ValidationError handlers run (ignoreOnLeave), a
			// leave must not exit edit mode or fire validation again. Otherwise a handler that
			// moves focus would re-enter this method.
			if ( isValidating || this.ignoreOnLeave )
			{
				base.OnLeave( e );
				return;
			}

			// Tracks whether the ValidationError event asked to keep the focus on the control.
			//
			bool retainFocus = false;

			if ( this.Editor.IsInEditMode )
			{
				string endingEditTextChanged = null;


				if ( !this.Editor.IsValid )
				{
					ValidationErrorEventArgs args = this.ValidationFailedHelper();

					if ( args.RetainFocus )
						retainFocus = true;
                    
					endingEditTextChanged = this.Editor.CurrentEditText;
				}

				//  if alwaysineditmode property is true dont exit edit mode even on lost focus
				//
				if ( !this.AlwaysInEditMode && !retainFocus )
                    this.Editor.ExitEditMode(false, true);

				// The editor text is captured before ExitEditMode, because exiting can revert
				// invalid text. TextChanged is raised only when the visible Text differs from what
				// the user had typed.
				if ( null != endingEditTextChanged && !endingEditTextChanged.Equals( this.Text ) )
					base.OnTextChanged( new System.EventArgs() );
			}

			// Done outside the edit mode check so the spin buttons don't remain
			// highlighted after the editor has lost focus.
			//
			if ( !retainFocus )
				this.mainElement.DirtyChildElements( true );

			// The leave always records the current editorValue as the last valid value, including
			// after a failed validation. ValidationFailedHelper reports this value as the
			// fallback.
			this.lastValidValue = this.editorValue;
			
			base.OnLeave( e );

			// The refocus is deferred by a 50 ms timer rather than done inline, because focus is
			// still moving away while OnLeave runs. isValidating is set after base.OnLeave so the
			// base leave processing still ran normally.
			if ( retainFocus )			
			{				
				if ( null != this.takeFocusTimer )
				{
					this.takeFocusTimer.Tick -= new System.EventHandler(this.OnTakeFocusTimerTick);
					this.takeFocusTimer.Dispose();
				}

				this.takeFocusTimer = Utilities.CreateTimer();
				this.takeFocusTimer.Tick += new System.EventHandler(this.OnTakeFocusTimerTick);
				this.takeFocusTimer.Interval = 50; //   50 milli-seconds
				this.takeFocusTimer.Enabled = true;

				isValidating = true;
			}
		}

		/// <summary>
		/// Runs once on the timer started by OnLeave after a failed validation asked to retain
		/// focus. The timer field is cleared first so a second tick, or the check in OnValidating,
		/// sees no pending refocus.
		/// </summary>
		private void OnTakeFocusTimerTick(object sender, EventArgs e)
		{
			if ( null == this.takeFocusTimer )
				return;

			this.takeFocusTimer.Tick -= new System.EventHandler(this.OnTakeFocusTimerTick);
			this.takeFocusTimer.Stop();
			this.takeFocusTimer.Dispose();
			this.takeFocusTimer = null;

			try
			{
				try
				{
					Form parentForm = TextEditorControlBase.GetParentForm( this );

					// Focus is only pulled back when the control's form is the active form, so a
					// failed validation never steals activation from another window.
					if (parentForm != null &&
						// We only want to focus back our control if it's in the currently
						// active form.
						parentForm == Form.ActiveForm)
					{				
						this.Focus();
					}
				}
				catch
				{
				}
			}
			finally
			{
				// isValidating is static, so while this refocus is pending every instance skips
				// edit-mode entry in OnEnter and the leave logic in OnLeave. It must be reset here
				// even when Focus throws, or all numeric editors stay stuck in that state.
				isValidating = false;
			}
		}

		#endregion OnLeave		

		#region OnKeyDown

		/// <summary>
		/// Overriden. Forwards the event to the masked edit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown( e );			
			if ( e.Handled )
				return;

            if ( this.IsInputKey(e.KeyData) )
                this.Owner.RaiseKeyDown( e );

		}
		#endregion //OnKeyDown		

		#region OnKeyUp

		/// <summary>
		/// Overriden. Forwards the event to the masked edit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp( e );

			if ( this.IsInputKey( e.KeyData ) )
			{
				this.Owner.RaiseKeyUp( e );
			}	        
		}	
		#endregion	// OnKeyUp

		#region OnKeyPress

		/// <summary>
		/// Overriden. Raises the edit control's KeyPress event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress( e );
			if ( e.Handled )
				return;

            //  just forward the event again. If needed custom code can be written
            //  in the controls code to handle this and manipulate various properties
            //  of the numeric editor before and after the key press occurs (this is
            //  how code is done in the grid cell.
            //
            this.Owner.RaiseKeyPress( e );
		}
		#endregion OnKeyPress

		#region OnValidating
		/// <summary>
		/// OnValidating override for the MaskedEdit
		/// </summary>
		/// <param name="e">System provided arguments to the cancel event.</param>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Return focus to the control if a timer is pending to 'take focus back' to this control
			if ( null != this.takeFocusTimer && this.takeFocusTimer.Enabled )
			{
				if ( null != this.takeFocusTimer )
				{
					// The timer is only stopped, not cleared, so OnTakeFocusTimerTick can still
					// unhook itself if a tick was already queued.
					if ( isValidating )
						isValidating = false;

					this.takeFocusTimer.Stop();
				}

				e.Cancel = true;
				return;
			}

			// Validation is checked again here because focus can change without OnLeave taking the
			// invalid path, for example when AlwaysInEditMode is set. Cancel only when a handler
			// asked to retain focus.
			if ( this.Editor.IsInEditMode && !this.Editor.IsValid )
			{
                ValidationErrorEventArgs args = this.ValidationFailedHelper();
				if ( args.RetainFocus )
				{
					e.Cancel = true;
					return;
				}
			}

			base.OnValidating (e);
		}
		#endregion OnValidating

		#region BorderStyle 
		/// <summary>
		/// controls the style of the border drawn around the control when not in edit mode
		/// </summary>
		[ LocalizedDescription("LD_UltraNumericEditorBase_P_BorderStyle") ]
		[ LocalizedCategory("LC_Appearance") ]
		public UIElementBorderStyle BorderStyle 
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if( value != this.borderStyle )
				{
					this.borderStyle = value;
					this.mainElement.DirtyChildElements( );
					this.NotifyPropChange( PropertyID.BorderStyle );
				}
			}
		}
		#endregion BorderStyle 
		#endregion Overridden Methods and Event Handlers

		#region Internal and Protected Methods

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		internal UIElementBorderStyle BorderStyleResolved
		{
			get{ return StyleUtils.GetResolvedBorderStyle( this, StyleUtils.GetMainRole( this ), this.borderStyle, UIElementBorderStyle.Inset ); }
		}

		internal UIElementButtonStyle ButtonStyleResolved
		{
			get{ return StyleUtils.GetResolvedButtonStyle( this, StyleUtils.GetMainRole( this ), this.buttonStyle, UIElementButtonStyle.Button3D); }
		}

		internal EmbeddableElementDisplayStyle DisplayStyleResolved
		{ 
			get 
			{ 
				object val;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.DisplayStyle, out val ) )
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.DisplayStyle,
						Infragistics.Win.AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle( this.ComponentRole ),
						this.DisplayStyle, 
						EmbeddableElementDisplayStyle.Default, 
						EmbeddableElementDisplayStyle.Standard );

				return (EmbeddableElementDisplayStyle)val; 
			} 
		}

		internal override bool EnterEditMode()
		{
			if (this.IsDesignMode)
				return false;

			// if theres no uielement then we aren't drawn yet so toss theere
			if ( null == this.UIElement)
				return false;

			// ensure the delemant of the display has been hooked up before we enter edit mode
			this.UIElement.VerifyChildElements( );

			EditorWithMaskEmbeddableUIElement elem = this.UIElement.GetDescendant(typeof(EditorWithMaskEmbeddableUIElement)) as EditorWithMaskEmbeddableUIElement;

			if ( elem == null)
				return false;

			return this.Editor.EnterEditMode( elem );
		}

		internal void OnAppStyleChanged( )
		{
			this.SyncBackColor();
            this.AutoSizeControl();
		}

		private void SyncBackColor()
		{
			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetMainRole( this );
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
			// The control's BackColor is derived from role, resolution order, Appearance and the
			// internal color. It is recomputed on creation and whenever the app style changes.
			this.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor(role, resolutionOrder, this.HasAppearance ? this.Appearance : null, this.backColorInternal);
		}

		#region ResetDisplayProperty

		/// <summary>
		/// Returns the BorderStyle property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBorderStyle() 
		{
			this.borderStyle = UIElementBorderStyle.Default;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Returns the property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDisplayStyle() 
		{				
			this.displayStyle = EmbeddableElementDisplayStyle.Default;
			this.mainElement.DirtyChildElements( );
		}

		#endregion ResetDisplayProperty

		#region ResetButtonDisplayProperty

		/// <summary>
		/// Returns the SpinButtonDisplayStyle property to its default value, which is Never.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSpinButtonDisplayStyle() 
		{
			this.spinButtonDisplayStyle = defaultSpinButtonDisplayStyle;
			this.ResetEditorSpinButtonDisplayStyle();
			this.mainElement.DirtyChildElements( );
		}

        /// <summary>
        /// Resets the UIElementButtonStyle property back to default.
        /// </summary>
        /// <exclude />
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonStyle() 
		{
			this.buttonStyle = UIElementButtonStyle.Default;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Returns the SpinButtonAlignment property back to default which is Right
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSpinButtonAlignment() 
		{
			this.spinButtonAlignment = ButtonAlignment.Right;
			this.ResetEditorSpinButtonDisplayStyle();
			this.mainElement.DirtyChildElements( );
		}

		#endregion ResetButtonDisplayProperty

		#region ResetMask

		/// <summary>
		/// Resets the MaskInput property to its default value, which is an empty string.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaskInput() 
		{
			this.inputMask = null;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Resets the DataMode property to its default value, which is Raw.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaskDataMode() 
		{
			this.dataMode = UltraWinMaskedEdit.MaskMode.Raw;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Resets the DisplayMode property to its default value, which is IncludeBoth.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaskDisplayMode() 
		{
			this.displayMode = defaultDisplayMode;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Resets the ClipMode property to its default value, which is IncludeLiterals.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaskClipMode() 
		{
			this.clipMode = defaultClipMode;
			this.mainElement.DirtyChildElements( );
		}
		#endregion ResetMask

		#region ResetIFormatProvider

		/// <summary>
		/// Resets the IFormatProvider property to its default value, which is a null reference expression
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetFormatProvider() 
		{
			this.formatProvider = null;
			this.mainElement.DirtyChildElements( );
		}

		/// <summary>
		/// Resets the FormatString property to its default value, which is a null reference expression
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetFormatString() 
		{
			this.formatString = null;
			this.mainElement.DirtyChildElements( );
		}

		#endregion ResetIFormatProvider		
	
		#region ResetPromptChar

		/// <summary>
		/// Resets the PromptChar property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPromptChar()
		{
			this.promptChar = defaultPromptChar;
			this.UIElement.DirtyChildElements();
		}
		#endregion ResetPromptChar		
		#region ShouldSerialize

		/// <summary>
		/// Method which determines if the control should serialize the BorderStyle property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeBorderStyle( ) 
		{
			return this.borderStyle != UIElementBorderStyle.Default;
		}
		/// <summary>
		/// Method which determines if the control should serialize the Display Style property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeDisplayStyle( ) 
		{
			return this.displayStyle != EmbeddableElementDisplayStyle.Default;
		}

		/// <summary>
		/// Method which determines if the control should serialize the SpinButton Display Style property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeSpinButtonDisplayStyle( ) 
		{
			return this.spinButtonDisplayStyle != ButtonDisplayStyle.Never;
		}

		/// <summary>
		/// Method which determines if the control should serialize the property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeButtonStyle( ) 
		{
			return this.buttonStyle != UIElementButtonStyle.Default;
		}

		/// <summary>
		/// Method which determines if the control should serialize the SpinButtonAlignment property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeSpinButtonAlignment( ) 
		{
			return this.spinButtonAlignment != ButtonAlignment.Right;
		}

		/// <summary>
		/// Method which determines if the control should serialize the MaskInput property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeMaskInput( ) 
		{
			return this.inputMask != null;
		}

		/// <summary>
		/// Method which determines if the control should serialize the MaskDataMode property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeMaskDataMode( ) 
		{
			return this.dataMode != MaskMode.Raw;
		}

		/// <summary>
		/// Method which determines if the control should serialize the MaskDisplayMask property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeMaskDisplayMode( ) 
		{
			return this.displayMode != MaskMode.IncludeBoth;
		}

		/// <summary>
		/// Method which determines if the control should serialize the MaskClipMask property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeMaskClipMode( ) 
		{
			return this.clipMode != MaskMode.IncludeLiterals;
		}

		/// <summary>
		/// Method which determines if the control should serialize the IFormatProvider property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeFormatProvider( ) 
		{
			return this.formatProvider != null;
		}
		
		/// <summary>
		/// Method which determines if the control should serialize the FormatString property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeFormatString( ) 
		{
			return this.formatString != null;
		}

		/// <summary>
		/// Method which determines if the control should serialize the PromptChar property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializePromptChar( ) 
		{
			return this.PromptChar != defaultPromptChar;
		}
		#endregion ShouldSerialize

		#region ApplyAutoSize
		/// <summary>
		/// Height is one text line measured with "Wj" (an ascender and a descender) plus 4 pixels
		/// of padding, raised to the touch minimum when touch metrics are on, plus top and bottom
		/// border widths. For example, a 15 px line with 1 px borders gives 15 + 4 + 2 = 21.
		/// </summary>
		internal override bool ShouldAutoSizeHeight( out int height )
		{
			height = 0;

			if ( !this.AutoSize )
				return false;

			// Use the actual uielements for determining the proper height so that even
			// if there is no text in the control, it still keeps a sensible height.
			//
			Font font = this.Font;			
			Font scaledFont = null;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags requestedProps = AppearancePropFlags.FontName 
				| AppearancePropFlags.Image
				| AppearancePropFlags.FontBold
				| AppearancePropFlags.FontItalic
				| AppearancePropFlags.FontUnderline
				| AppearancePropFlags.FontStrikeout
				| AppearancePropFlags.FontSize;

			this.ResolveAppearance( ref appData, ref requestedProps );

			// CreateFont may return null when no font property was resolved, and then the control
			// font is used. Only a font created here is disposed in the finally block.
			scaledFont = appData.CreateFont( font );

			if ( null != scaledFont )
				font = scaledFont;

			int textHeightPreferred = 0;
			
			Image image = appData.GetImage( this.ImageList );                

			// The cached graphics must always be released, so both the measure and the border math
			// sit inside the try.
			Graphics g = this.EditorOwner.GetCachedGraphics( this );

			try
			{
				SizeF sizeF = DrawUtility.MeasureString( g, "Wj", font );
				Size size = sizeF.ToSize( );
				height = size.Height;

				// Factor in the text padding.                            
				height += defaultTextPadding;

				height = Math.Max( height, textHeightPreferred );

				bool isTouchEnabled = TouchProviderManager.AreTouchMetricsEnabled( this );
				if ( isTouchEnabled )
				{
					int minTouchFriendlyHeight = this.InternalEditor.GetMinimumTouchFriendlyHeight( this.Owner, null );
					height = Math.Max( height, minTouchFriendlyHeight );
				}
                
				// Factor in the borders around the control.
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(
					this.BorderStyleResolved, Border3DSide.All, this.mainElement );
				height += borderWidths.Bottom + borderWidths.Top;				
			}
			finally
			{
				if ( null != scaledFont )
					scaledFont.Dispose( );

				this.EditorOwner.ReleaseCachedGraphics( g );
			}

			return true;
		}
		#endregion ApplyAutoSize

		internal void ResetEditorSpinButtonDisplayStyle()
		{
            // Spin buttons stay visible in the designer, while the control has focus, or while in
            // edit mode, even when the display style is OnMouseEnter and the mouse is away.
            bool keepButtonsDisplayed = this.DesignMode || this.ContainsFocus || this.Editor.IsInEditMode;
            //
            // if we're only drawing spin buttons when the mouse is over the control and we're not currently
            // in design mode (we always want to see them there) don't draw.
            // We also need to not remove the buttons if we're in edit mode.
            //
            if (spinButtonDisplayStyle == ButtonDisplayStyle.Never ||
                (spinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && !this.ControlElement.IsMouseOverElement && !keepButtonsDisplayed))
            {
                this.EditorWithMask.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.None;

                if (this.HasExternalEditor)
                    this.EditorCopy.SpinButtonDisplayStyle = this.EditorWithMask.SpinButtonDisplayStyle;
            }
                // if the control is in edit mode we show the spin buttons because they might tab out of edit mode
            else if (spinButtonDisplayStyle == ButtonDisplayStyle.Always ||
                (spinButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter && (this.ControlElement.IsMouseOverElement || keepButtonsDisplayed)))
            {
                if (spinButtonAlignment == ButtonAlignment.Left)
                {
                    this.EditorWithMask.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnLeft;

                    // don't flip the state of the external editor if we're in edit mode since the UI wouldn't refresh
                    if (this.HasExternalEditor && !this.EditorCopy.IsInEditMode)
                        this.EditorCopy.SpinButtonDisplayStyle = this.EditorWithMask.SpinButtonDisplayStyle;

                }
                else if (spinButtonAlignment ==
                    ButtonAlignment.Right)
                {
                    this.EditorWithMask.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
                    if (this.HasExternalEditor && !this.EditorCopy.IsInEditMode)
                        this.EditorCopy.SpinButtonDisplayStyle = this.EditorWithMask.SpinButtonDisplayStyle;
                }
            }
        }

		/// <summary>
		/// Converts the given string to a numeric value. The base implementation does not convert.
		/// </summary>
		protected internal virtual bool ConvertStringToNumericValue(string stringVal, out object objectValue)
		{
			objectValue = null;
			return false;
		}

		// Returns a value that indicates if the given value is somewhere between the
		// InternalMinValue and the InternalMaxValue.
		//		
		protected internal virtual bool IsValueWithinMinMaxRange( object val )
		{
			// The base class returns null for both limits, so every value counts as in range
			// unless a subclass supplies them.
			IComparable minVal = this.InternalMinValue as IComparable;
			IComparable maxVal = this.InternalMaxValue as IComparable;
			IComparable inputVal = val as IComparable;

			// if both minVal and maxVal are null then its valid.
			//
			if ( null == minVal && null == maxVal )
				return true;

			// When exactly one limit is set, CompareTo is called against null. Under the
			// IComparable convention any instance compares greater than null, so a missing minimum
			// passes and a missing maximum fails.
			if (inputVal.CompareTo(minVal) >= 0 && inputVal.CompareTo(maxVal) <= 0)
				return true;

			// if the number is not in the range return such
			//
			return false;
		}


		/// <summary>
		/// Create an embeddable editor owner that will live in the control.  Only use when needed so 
		/// we have one editor per control.  If one is already created, don't create a new one.
		/// </summary>
		protected internal virtual void CreateEmbeddableEditorOwner()
		{}

		#region OnFormActivate / Deactivate

		private void OnFormActivate( object sender, EventArgs e )
		{
			this.OnFormActivate( e );
		}

		/// <summary>
		/// Called when the parent form of the numeric editor containing this control is activated.
		/// </summary>
		/// <param name="e"></param>
		protected internal void OnFormActivate( EventArgs e )
		{
			if ( this.mainElement != null )
			{
				this.mainElement.DirtyChildElements( true );
			}            
		}

		private void OnFormDeactivate( object sender, EventArgs e )
		{
			this.OnFormDeactivate( e );
		}

		/// <summary>
		/// Called when the parent form of the numeric editor containing this control is deactivated.
		/// </summary>
		/// <param name="e"></param>
		protected internal void OnFormDeactivate( EventArgs e )
		{
			if ( this.mainElement != null )
			{
				this.mainElement.DirtyChildElements( true );
			}            
		}

		#endregion OnFormActivate / Deactivate

		#endregion Internal and Protected Methods

		#region Appearance

		#region Public

		/// <summary>
		/// Appearance for Control used for all states
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraNumericEditorBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.controlAppearance )
				{
					this.controlAppearance = new AppearanceHolder();
					this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.controlAppearance.Collection = this.Appearances;
                return this.controlAppearance.Appearance;
			}

			set
			{
				// Assignment goes through even when the value is unchanged if no appearance is
				// held yet, so the holder is created and bound to the Appearances collection.
				if ( null == this.controlAppearance || !this.controlAppearance.HasAppearance || value != this.controlAppearance.Appearance )
				{
					if ( null == this.controlAppearance )
					{
						this.controlAppearance = new AppearanceHolder();
						this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.controlAppearance.Collection = this.Appearances;
					this.controlAppearance.Appearance = value;
					this.mainElement.Invalidate( );
				}
			}
		}

		/// <summary>
		/// Returns whether an Appearance object exists (has been allocated).
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				return this.controlAppearance != null;
			}
		}

		/// <summary> 
		/// Used by the designer to decide whether to persist the appearance property
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			if ( this.HasAppearance )
				return this.controlAppearance.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the Appearance of the specified type.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				// Whether to auto-size is decided before the reset, since after the reset the font
				// and image data are already gone.
				bool shouldAutoSize = this.Appearance.ShouldSerializeFontData() ||
					this.Appearance.Image != null;

				this.controlAppearance.Reset( );

				if ( shouldAutoSize )
					this.AutoSizeControl();

				this.ControlUIElement.DirtyChildElements();
			}
		}

		#endregion //Public

		#region Private/Internal
		/// <summary>
		/// Gets a handler to assign to objects encapuslated for appearance purposes to respond to property changes
		/// </summary>
		protected Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
	
		#endregion //Private/Internal

		#endregion Appearance		
		
		#region ResolveImageAppearance / ResolveTextAppearance

		/// <summary>
		/// Resolves the ImageAppearance
		/// </summary>
		/// <param name="appearance">The appearance structure to resolve into.</param>
		/// <param name="requestedProps">A list of custom structure members to resolve for</param>
		public void ResolveButtonAppearance ( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// if we have an imageappearance use it in our resolution
			if ( this.HasButtonAppearance )
				this.ButtonAppearance.MergeData( ref appearance, ref requestedProps);

			// handle the special case for the text align properties
			if ( (requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( (requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( (requestedProps & AppearancePropFlags.ImageHAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( (requestedProps & AppearancePropFlags.ImageVAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}					

			// and then fallback to our control properties
			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance for the control.
		/// </summary>
		/// <param name="appearance">The appearance structure to resolve into.</param>
		/// <param name="requestedProps">A list of custom structure members to resolve for</param>
		public void ResolveAppearance ( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetMainRole( this );
			// Hot-tracked and read-only role states are resolved ahead of the normal state, so
			// they take precedence for the properties they set.
			if ( ( resolutionOrder.UseStyleBefore | resolutionOrder.UseStyleAfter ) && role != null )
			{
				if ( StyleUtils.IsHottracking( this ) )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

				if ( this.ReadOnly )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.ReadOnly );
			}

			// Resolution order decides whether the application style wins over the control
			// Appearance (style before) or only fills gaps left by it (style after).
			if ( resolutionOrder.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// If we have appearance use it in our resolution
			//
			if ( this.HasAppearance && resolutionOrder.UseControlInfo)
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			if ( resolutionOrder.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Handle the special case for the border color3d base
			//
			if ( (requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase))
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			// Handle the special case for the text align properties
			//
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				// Numeric text defaults to right alignment. The button resolution centres text
				// instead.
				appearance.TextHAlign = HAlign.Right;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 && 
				! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			// and then fallback to our control properties
			ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}

		internal void ResolveRemainingFontSettings( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps )
		{
			// Each font attribute is resolved from the control appearance separately, with a
			// single-flag mask, so only properties still missing are filled.
			if ( (requestedProps & AppearancePropFlags.FontSize) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontSize))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontSize;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontSize;
			}

			if ( (requestedProps & AppearancePropFlags.FontName) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontName))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontName;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			if ((requestedProps & AppearancePropFlags.FontBold) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontBold))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontBold;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontBold;
			}

			if ((requestedProps & AppearancePropFlags.FontItalic) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontItalic))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontItalic;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontItalic;
			}

			if ((requestedProps & AppearancePropFlags.FontStrikeout) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontStrikeout ))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontStrikeout;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontStrikeout;
			}

			if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ))
			{
				AppearancePropFlags flag = AppearancePropFlags.FontUnderline;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps &= ~AppearancePropFlags.FontUnderline;
			}
		}

		internal void ResolveControlAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
			Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetMainRole( this );

			if ( resolutionOrder.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appData, ref requestedProps, RoleState.Normal );			

			// Let the appearance resolve first
			if ( this.HasAppearance && resolutionOrder.UseControlInfo)
				this.Appearance.MergeData( ref appData, ref requestedProps );

			if ( resolutionOrder.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appData, ref requestedProps, RoleState.Normal );

			// backcolor
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ))
			{
				if ( this.ReadOnly )
					appData.BackColor = System.Drawing.SystemColors.Control;
				else
					appData.BackColor = System.Drawing.SystemColors.Window;
					
				requestedProps &= ~( AppearancePropFlags.BackColor );
			}

			// backcolor disabled
			if ((requestedProps & AppearancePropFlags.BackColorDisabled) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ))
			{
				appData.BackColorDisabled = System.Drawing.SystemColors.Control;					
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			// bordercolor
			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ))
			{
				appData.BorderColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// Background image
			if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ))
			{
				if ( null == appData.ImageBackground )
					appData.ImageBackground = this.BackgroundImage;
				requestedProps &= ~AppearancePropFlags.ImageBackground;
			}

			// cursor
			if ((requestedProps & AppearancePropFlags.Cursor) != 0 && appData.HasPropertyBeenSet( AppearancePropFlags.Cursor ))
			{
				if ( null == appData.Cursor)
					appData.Cursor = this.Cursor;
				requestedProps &= ~AppearancePropFlags.Cursor;
			}
		}		
		#endregion// ResolveControlAppearance

		#region ImageAppearance

		#region Public
		/// <summary>
		/// Button Appearance
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraNumericEditorBase_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				if ( null == this.buttonAppearance )
				{
					this.buttonAppearance = new AppearanceHolder();
					this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.buttonAppearance.Collection = this.Appearances;
                return this.buttonAppearance.Appearance;
			}
			set
			{
				if ( null == this.buttonAppearance || !this.buttonAppearance.HasAppearance || value != this.buttonAppearance.Appearance )
				{
					if ( null == this.buttonAppearance )
					{
						this.buttonAppearance = new AppearanceHolder();
						this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearance.Collection = this.Appearances;
					this.buttonAppearance.Appearance = value;
					this.mainElement.Invalidate( );
				}
			}
		}

		/// <summary>
		/// Returns whether an Appearance object exists (has been allocated).
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasButtonAppearance
		{
			get
			{
				return this.buttonAppearance != null;
			}
		}

		/// <summary> 
		/// Used by the designer to decide whether to persist the appearance property
		/// </summary>
		protected bool ShouldSerializeButtonAppearance()
		{
			if ( this.HasButtonAppearance )
				return this.buttonAppearance.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the ButtonAppearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonAppearance()
		{
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearance.Reset( );
				this.ControlUIElement.DirtyChildElements();
			}
		}
		#endregion //Public
		#endregion ImageAppearance
		#region Private
		#region OnSubObjectPropChanged

		/// <summary> 
		/// Property change notifications from sub objects. Derived class can override this to
		/// listen to the change notifications from properties like Appearance and
		/// Column and its properties such as Band, and take further action.
		/// </summary>
		/// <param name="propChangeInfo">Contains information about the change</param>
		protected virtual void OnSubObjectPropChanged(Shared.PropChangeInfo propChangeInfo)
		{			
			if ( this.Created )
			{
				// If the font or image has changed then re-size the control.
				//
				if ( null != propChangeInfo.FindPropId( AppearancePropIds.FontData ) ||
					null != propChangeInfo.FindPropId( AppearancePropIds.Image ) )
				{
					this.AutoSizeControl( );
				}
							
				this.mainElement.DirtyChildElements( true );

				if ( AppearancePropIds.FontData == (AppearancePropIds)propChangeInfo.PropId ||
					AppearancePropIds.Image == (AppearancePropIds)propChangeInfo.PropId )
				{
					this.AutoSizeControl( );
				}
				
				// Only appearance properties of this control's own appearances are re-raised as
				// this control's property changes.
				if (  ( propChangeInfo.Source == this.Appearance || 
					propChangeInfo.Source == this.ButtonAppearance ) && 				
					( propChangeInfo.PropId is AppearancePropIds ) )
				{
					this.NotifyPropChange( propChangeInfo.PropId );
				}
			}

			// When the spin button interval settings change, set the interval properties
			// in the editor and the external editor if there is one.
			//
			if ( null != this.spinButtonIntervalSettings && propChangeInfo.Source == this.spinButtonIntervalSettings )
			{
				this.EditorWithMask.SpinButtonIntervalSettings.InitializeFrom( this.spinButtonIntervalSettings );

				if ( this.HasExternalEditor )
					this.EditorCopy.SpinButtonIntervalSettings.InitializeFrom( this.spinButtonIntervalSettings );

				if ( null != this.ControlUIElement )
					this.ControlUIElement.DirtyChildElements( );
			}
		}
		#endregion // OnSubObjectPropChanged

		#region PropertyChangedHandler
		/// <summary>
		/// A handler which is hooked up to the property changed event and handles updating the embeddable
		/// ui elements when certain properties are changed.
		/// </summary>
		protected PropertyChangedEventHandler PropertyChangedHandler
		{
			get 
			{ 
				if (null == this.propChangedEventHandler)
					this.propChangedEventHandler = new PropertyChangedEventHandler(this.OnPropChanged);

				return this.propChangedEventHandler;
			}
		}

		private void OnPropChanged(object sender, PropertyChangedEventArgs args)
		{
			this.OnPropChanged(args);
		}

		/// <summary>
		/// Called when [prop changed].
		/// </summary>
		/// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnPropChanged(PropertyChangedEventArgs args)
		{
			if ( args.ChangeInfo.PropId is PropertyID )
			{
				PropertyID id = (PropertyID)(args.ChangeInfo.PropId);
				if ( PropertyID.DisplayStyle == id || PropertyID.ImageTransparentColor == id )
				{
					StyleUtils.DirtyCachedPropertyVals( this );
				}
			}

			this.mainElement.DirtyChildElements( true );
		}
		#endregion //PropertyChangedHandler

		#region ValueChanged
		/// <summary>
		/// Handler for the valuechanged event.
		/// </summary>
		protected System.EventHandler ValueChangedEventHandler
		{
			get
			{ 
				if ( null == this.valueChangedEventHandler )
					this.valueChangedEventHandler = new System.EventHandler(this.OnValueChanged);

				return this.valueChangedEventHandler;
			}
		}
		/// <summary>
		/// Handles the editor's ValueChanged notification.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnValueChanged(object sender, EventArgs args)
		{
			this.OnValueChanged(args);
		}
		/// <summary>
		/// Raises ValueChanged event
		/// </summary>
		/// <param name="args">Empty event args</param>
		protected virtual void OnValueChanged(EventArgs args) 
		{ 
			// isProcessingEditorValueChanged stays true across both events so value setters
			// reached from handlers can skip reparsing the text. The finally block clears it even
			// when a handler throws.
			try
			{
				// set this flag true to prevent double-parsing when BaseValue property is set
				this.isProcessingEditorValueChanged = true;

                // The pattern for setting text is to fire TextChanged before ValueChanged, not after.
                base.OnTextChanged(new System.EventArgs());

				// only update the value if it is valid
				if (this.Editor.IsValid)
				{
					this.InternalValue = this.Editor.Value;

					this.FireValueChanged( args );
				}
			}
			finally
			{
				this.isProcessingEditorValueChanged = false;
			}
		}		
		/// <summary>
		/// raises the ValueChanged event to any listeners that are attached.
		/// </summary>
        protected internal virtual void FireValueChanged(EventArgs e)
        {
			System.EventHandler eventHandler = (System.EventHandler)this.Events[ EVENT_VALUECHANGED ];
			if (eventHandler != null)
			{
				eventHandler( this, e );
			}
		}
		#endregion ValueChanged

        #region BeforeEnterEditMode / BeforeExitEditMode
		/// <summary>
		/// Handler for BeforeEnterEditMode event.
		/// </summary>
		protected System.ComponentModel.CancelEventHandler BeforeEnterEditModeEventHandler
		{
			get
			{ 
				if ( null == this.beforeEnterEditModeEventHandler )
					this.beforeEnterEditModeEventHandler = new CancelEventHandler(this.OnBeforeEnterEditMode);

				return this.beforeEnterEditModeEventHandler;
			}
		}

        private void OnBeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs args)
        {
            this.OnBeforeEnterEditMode(args);
        }

        /// <summary>
        /// Raises BeforeEnterEditMode event
        /// </summary>
        /// <param name="args">Empty event args</param>
        protected virtual void OnBeforeEnterEditMode(System.ComponentModel.CancelEventArgs args)
        {
            this.FireBeforeEnterEditMode(args);
        }

		/// <summary>
		/// Handler for BeforeExitEditMode event.
		/// </summary>
		protected BeforeExitEditModeEventHandler BeforeExitEditModeEventHandler
		{
			get
			{ 
				if ( null == this.beforeExitEditModeEventHandler )
					this.beforeExitEditModeEventHandler = new BeforeExitEditModeEventHandler(this.OnBeforeExitEditMode);

				return this.beforeExitEditModeEventHandler;
			}
		}

        private void OnBeforeExitEditMode(object sender, BeforeExitEditModeEventArgs args)
        {
			this.OnBeforeExitEditMode( args );

			// The cached text selection is applied only when the exit really proceeds, so the
			// caret position is saved for the next entry.
			if ( ! args.Cancel && this.IsInEditMode )
			{
				this.ApplyCachedTextSelection( sender as EmbeddableEditorBase, false );
			}
		}

        /// <summary>
        /// Raises BeforeExitEditMode event
        /// </summary>
        /// <param name="args">Empty event args</param>
        protected virtual void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
        {
			// With AlwaysInEditMode the exit is always cancelled before any user handler runs, so
			// handlers never see those exits.
			if ( this.AlwaysInEditMode )
			{
				args.Cancel = true;
				return;
			}

			this.FireBeforeExitEditMode(args);
        }

		/// <summary>
		/// Handler for AfterEnterEditMode event.
		/// </summary>
		protected System.EventHandler AfterEnterEditModeEventHandler
		{
			get
			{ 
				if ( null == this.afterEnterEditModeEventHandler )
					this.afterEnterEditModeEventHandler = new EventHandler(this.OnAfterEnterEditMode);

				return this.afterEnterEditModeEventHandler;
			}
		}

        private void OnAfterEnterEditMode(object sender, System.EventArgs args)
        {
			// Set the cached selection.
			//
			this.ApplyCachedTextSelection( sender as EmbeddableEditorBase, true );

            this.OnAfterEnterEditMode(args);
        }

		
        /// <summary>
        /// Raises AfterEnterEditMode event
        /// </summary>
        /// <param name="args">Empty event args</param>
        protected virtual void OnAfterEnterEditMode(EventArgs args)
        {
            this.FireAfterEnterEditMode(args);
        }

		/// <summary>
		/// Handler for AfterExitEditMode event.
		/// </summary>
		protected System.EventHandler AfterExitEditModeEventHandler
		{
			get
			{ 
				if ( null == this.afterExitEditModeEventHandler )
					this.afterExitEditModeEventHandler = new EventHandler(this.OnAfterExitEditMode);

				return this.afterExitEditModeEventHandler;
			}
		}

        private void OnAfterExitEditMode(object sender, System.EventArgs args)
        {
            this.OnAfterExitEditMode(args);
        }

		/// <summary>
		/// Raises AfterExitEditMode event
		/// </summary>
		/// <param name="args">Empty event args</param>
		protected virtual void OnAfterExitEditMode(EventArgs args)
		{
            this.FireAfterExitEditMode(args);
		}

        /// <summary>
        /// raises the BeforeEnterEditMode event to any listeners that are attached.
        /// </summary>
        /// <param name="e"> Contains properties that indicate if the editor in the control should go into or out of edit mode.</param>
        protected internal virtual void FireBeforeEnterEditMode( System.ComponentModel.CancelEventArgs e )
        {
            System.ComponentModel.CancelEventHandler eventHandler = ( System.ComponentModel.CancelEventHandler )this.Events[ EVENT_BEFOREENTEREDITMODE ];

            if ( eventHandler != null )
                eventHandler( this, e );
        }
		
        /// <summary>
        /// raises the BeforeExitEditMode event to any listeners that are attached.
        /// </summary>
		/// <param name="e"> Contains properties that indicate if the editor in the control should go into or out of edit mode.</param>
		protected internal virtual void FireBeforeExitEditMode( BeforeExitEditModeEventArgs e )
        {
			BeforeExitEditModeEventHandler eventHandler = ( BeforeExitEditModeEventHandler )this.Events[ EVENT_BEFOREEXITEDITMODE ];

			if( eventHandler == null )
				return;

			eventHandler( this, e );
			
			// When exiting edit mode is cancelled, the control that cancelled it
			// needs to take the focus back.
			//
			if ( e.Cancel )
			{
				// Only allow canceling one control.
				// 
				if ( null != EmbeddableEditorBase.pendingCanceledEditModeControl
					&& EmbeddableEditorBase.pendingCanceledEditModeControl != this )
				{
					e.Cancel = false;
					return;
				}

				// Save the control so we can later focus it 
				EmbeddableEditorBase.pendingCanceledEditModeControl = this;

				// BeginInvoke needs a live handle, so the select is skipped on a disposing or
				// handle-less control. The pending slot is still set and is cleared in OnEnter.
				if ( !this.Disposing && !this.IsDisposed && this.IsHandleCreated )
					this.BeginInvoke( new MethodInvoker( this.Select ) );
			}
        }

        /// <summary>
        /// raises the AfterEnterEditMode event to any listeners that are attached.
        /// </summary>
        /// <param name="e"> Empty event args</param>
        protected internal virtual void FireAfterEnterEditMode(EventArgs e)
        {
            System.EventHandler eventHandler = (System.EventHandler)this.Events[ EVENT_AFTERENTEREDITMODE ];

            if (eventHandler != null)
                eventHandler( this, e );
        }

		/// <summary>
		/// raises the AfterExitEditMode event to any listeners that are attached.
		/// </summary>
        /// <param name="e"> Empty event args</param>
        protected internal virtual void FireAfterExitEditMode(EventArgs e)
		{
            System.EventHandler eventHandler = (System.EventHandler)this.Events[ EVENT_AFTEREXITEDITMODE ];

            if (eventHandler != null)
                eventHandler( this, e );
        }	
        #endregion BeforeEnterEditMode / BeforeExitEditMode


        /// <summary>
		/// raises the ValidationError event to any listeners that are attached.
		/// </summary>
		/// <param name="e">Contains info about the event and allows certain actions to be
		/// performed.</param>
		/// <remarks><para class="body">The Beep property in the ValidationEventArgs you receive can be set to false if you do not
		/// want the default beep behavior to occur when the user's input is not valid.  The default behavior is true.
		/// </para>
		/// <para class="body">The RetainFocus property in the ValidationEventArgs you receive can be set to true if you do not want the
		/// embeddable editor to exit edit mode.  This can be used in cases where you would like to prevent the user from exiting edit mode without a 
		/// valid value in the editor.
		/// </para>
		/// </remarks>
		protected internal virtual void FireValidationError( ValidationErrorEventArgs e )
		{		
			// Fire the event
			ValidationErrorEventHandler eventHandler = ( ValidationErrorEventHandler )this.Events[ EVENT_VALIDATIONFAILED ];

			if( eventHandler != null )
				eventHandler( this, e );
		}

		#endregion Private

		#region Ultra Specific/Not Browsed

		/// <summary>
		/// Override to hide
		/// </summary>
		[ Browsable(false), EditorBrowsable( EditorBrowsableState.Never ) ]
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// BackColor, BackgroundImage, ForeColor and Cursor are mirrored into Appearance,
				// which creates it on first set and makes these values take part in appearance
				// resolution.
				this.Appearance.BackColor = value;
			}
		}

		/// <summary>
		/// Overrided to hide
		/// </summary>
		[ Browsable(false), EditorBrowsable( EditorBrowsableState.Never ) ]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
				this.Appearance.ImageBackground = value;
			}
		}

		/// <summary>
		/// Override to hide
		/// </summary>
		[ Browsable(false), EditorBrowsable( EditorBrowsableState.Never ) ]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				this.Appearance.ForeColor = value;
			}
		}

		/// <summary>
		/// Override to hide
		/// </summary>
		[ Browsable(false), EditorBrowsable( EditorBrowsableState.Never ) ]
		public override Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
				this.Appearance.Cursor = value;
			}
		}

		#endregion Ultra Specific

		#region Abstract property mapping methods


		/// <summary>
		/// Returns the editorWithMask
		/// </summary>
		/// <returns></returns>
		protected internal override EditorWithMask GetEditor()
		{
			return this.EditorWithMask;
		}

		/// <summary>
		/// Returns the mask display mode to the base class
		/// </summary>
		/// <returns></returns>
		protected internal override MaskMode GetMaskDisplayMode()
		{
			return this.MaskDisplayMode;
		}

		/// <summary>
		/// Returns the value of nullable
		/// </summary>
		/// <returns></returns>
		protected internal override bool GetNullable()
		{
			return false;
		}

		/// <summary>
		/// Returns the value of nulltext
		/// </summary>
		/// <returns></returns>
		protected internal override string GetNullText()
		{
			return String.Empty;
		}

		/// <summary>
		/// Routine to get the value of this editor
		/// </summary>
		/// <returns></returns>
		protected internal override object GetValue()
		{
			return this.InternalValue;
		}

		/// <summary>
		/// Routine to set the value of this editor
		/// </summary>
		/// <returns></returns>
		protected internal override void SetValue(object newVal)
		{
			this.InternalValue = newVal;
		}

		/// <summary>
		/// Returns the UIElement of the control
		/// </summary>
		/// <returns></returns>
		protected internal override UIElement GetUIElement()
		{
			return this.UIElement;
		}	
		#endregion // Abstract method driving properties

		#region TextChanged Event

		/// <summary>
		/// Hidden TextChanged event that forwards to the base control's event.
		/// </summary>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
		public new event System.EventHandler TextChanged
		{
			add 
			{ 
				base.TextChanged += value; 
			}
			remove  
			{ 
				base.TextChanged -= value; 
			}
		}
		#endregion TextChanged Event

		#region EmbeddableEditorCopy

		/// <summary>
		/// Returns true if there is an internal editor object created. The internal editor object
		/// may or may not get used if the control has an embeddable editor button in it.
		/// </summary>
		protected override bool HasInternalEditor
		{
			get { return null != this.embeddableEditor; }
		}

		/// <summary>
		/// Returns the external editor if the control hosts an embeddable editor button. If
		/// the control doesn't host an embeddable editor button or the control is in the designer,
		/// it'll return the internal editor.
		/// </summary>
		protected override EmbeddableEditorButtonBase ExternalEditor
		{
			get 
			{
				return this.EditorCopy;
			}
		}
		
		/// <summary>
		/// Returns true if the control hosts an embeddable editor button.
		/// </summary>
		protected override bool HasExternalEditor
		{
			get { return null != this.embeddableEditorCopy; }
		}
		#endregion //EmbeddableEditorCopy

		#region HookParentForm, UnhookParentForm

		private void HookParentForm()
		{
			// Unhook the parent form if we've already hooked it.
			//
			this.UnhookParentForm();
			
			// Don't hook the parent form when the control is being disposed.
			if (this.Disposing || this.IsDisposed)
				return;

			Form parent = TextEditorControlBase.GetParentForm( this );

			if ( parent != null )
			{
				this.parentForm = parent;
				// Save the parent form so we can unhook the events when we are disposed.
				//
				parent.Activated	+=  new System.EventHandler(this.OnFormActivate);
				parent.Deactivate	+=  new System.EventHandler(this.OnFormDeactivate);
				parent.Disposed		+=  new System.EventHandler(this.OnFormDisposed);
			}
		}
		
		private void UnhookParentForm()
		{
			if (this.parentForm != null)
			{
				this.parentForm.Activated	-=  new System.EventHandler(this.OnFormActivate);
				this.parentForm.Deactivate	-=  new System.EventHandler(this.OnFormDeactivate);
				this.parentForm.Disposed	-=  new System.EventHandler(this.OnFormDisposed);

				this.parentForm = null;

			}
		}

		private void OnFormDisposed(object sender, EventArgs e)
		{
			// Unhook the parent form when it is being disposed
			//
			this.UnhookParentForm();
		}

        /// <summary>
        /// Method ValidationFailedHelper
        /// Called when validation of the embeddable editor fails.
        /// </summary>		
        private ValidationErrorEventArgs ValidationFailedHelper()
        {
			// The event args carry the last valid value and the raw edit text, so a handler can
			// restore or inspect the input.
			ValidationErrorEventArgs e = new ValidationErrorEventArgs(this.lastValidValue,this.Editor.CurrentEditText);

			bool prev = this.ignoreOnLeave;

			// ignoreOnLeave is saved and restored rather than set to false, so nested failures
			// inside a handler do not re-enable leave processing early.
			try
			{
				this.ignoreOnLeave = true;
				this.FireValidationError( e );
			}
			finally
			{
				this.ignoreOnLeave = prev;
			}


			// The beep plays after the handlers run, so a handler can suppress it by setting Beep
			// to false.
			if (e.Beep == true) 
			{
				System.Media.SystemSounds.Beep.Play();
			}

			return e;			
		}
		#endregion HookParentForm	

		#region SpinButtonIntervalSettings
		/// <summary>
		/// Returns the settings that control the intervals used by the spin buttons.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraNumericEditorBase_P_SpinButtonIntervalSettings")]
		[LocalizedCategory("LC_Behavior")]
		public SpinButtonIntervalSettings SpinButtonIntervalSettings
		{
			get
			{
				if ( null == this.spinButtonIntervalSettings )
				{
					this.spinButtonIntervalSettings = new SpinButtonIntervalSettings( );
					this.spinButtonIntervalSettings.SubObjectPropChanged += new Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.spinButtonIntervalSettings;
			}
		}

		/// <summary>
		/// Method which determines if the control should serialize the SpinButtonIntervalSettings property.  Used by the PropertyGrid
		/// </summary>
		protected bool ShouldSerializeSpinButtonIntervalSettings()
		{
			return null != this.spinButtonIntervalSettings && this.spinButtonIntervalSettings.ShouldSerialize( );
		}

		/// <summary>
		/// Returns the SpinButtonIntervalSettings property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonIntervalSettings()
		{
			if ( null != this.spinButtonIntervalSettings )
				this.spinButtonIntervalSettings.Reset( );
		}
		#endregion // SpinButtonIntervalSettings

		/// <summary>
		/// Called when the editor is created.
		/// </summary>
		/// <param name="editor">Created editor.</param>
		/// <param name="controlEditor">Whether this is an interal editor.</param>
		protected override void OnEditorCreated( EmbeddableEditorBase editor, bool controlEditor )
		{
			base.OnEditorCreated( editor, controlEditor );

			EditorWithMask maskedEditor = editor as EditorWithMask;

			// Process our SpinButtonIntervalSettings.
			//
			if ( null != maskedEditor && null != this.spinButtonIntervalSettings )
			{
				// A newly created editor copies the current interval settings, so a copy cloned
				// after they were set starts in sync.
				maskedEditor.SpinButtonIntervalSettings.InitializeFrom( this.spinButtonIntervalSettings );
			}
		}
	}
}
