using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraColorPalette;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Windows control that provides functionality for selecting colors.
	/// </summary>
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraColorPicker.png")]
	[Designer("Infragistics.Win.UltraWinEditors.UltraColorPickerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[DefaultEvent("ColorChanged")]
	[DefaultProperty("Color")]
	[ProductLicense("UltraColorPicker")]
	[LocalizedDescription("LD_UltraColorPicker")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraColorPicker : EditorWithTextDropDownControlBase, Infragistics.Win.IProvidesEmbeddableEditor, Infragistics.Shared.IUltraLicensedComponent
	{
        #region Private Members

		private static readonly object EVENT_COLORWIN32CHANGED = new object();
		private static readonly object EVENT_COLOROLECHANGED = new object();
		private static readonly object EVENT_COLORHTMLCHANGED = new object();
		private static readonly object EVENT_COLORCOLORCHANGED = new object();

		private Infragistics.Shared.UltraLicense license;
		private System.Drawing.Color colorValue = System.Drawing.SystemColors.Control;
		private System.Drawing.Color defaultColorValue = System.Drawing.SystemColors.Control;
		private bool allowEmpty = true;

		private System.ComponentModel.Container components = null;

		private System.Drawing.Color lastValidColor = System.Drawing.SystemColors.Control;

		private ColorPickerEditorStyle style = ColorPickerEditorStyle.Default;
        private Infragistics.Win.UltraColorPalette.UltraPaletteInfo paletteInfo;
        private System.ComponentModel.IContainer componentContainer;

        #endregion // Private Members

        #region Properties

        #region Public Properties

        #region About

		[LocalizedDescription("LD_UltraColorPicker_P_About")]
		[LocalizedCategory("LC_Design")]
		[ParenthesizePropertyName(true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignOnly(true)]
		public object About
		{
			get
			{
				return null;
			}
		}

		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}
        #endregion

        #region Editor
        /// <summary>
        /// Returns the editor that is used to provide the embedded functionality.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Infragistics.Win.EmbeddableEditorBase Editor
		{
			get
			{
				return this.ProvidedEditor;
			}
		}

        #endregion

        #region Color
		[Bindable(true)]
		[LocalizedDescription("LD_UltraColorPicker_P_Color")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Color Color
		{
			get 
			{
				// When empty is not allowed, an empty stored value reads back as the resolved
				// default rather than Color.Empty, so callers never see Empty in that case.
				if (this.colorValue == System.Drawing.Color.Empty && !this.AllowEmpty )
				{
					return this.DefaultColorResolved;
				}

				// System colors cannot be shown by the palette style, so in that style a stored
				// system color reads back as the resolved default. Other styles return it
				// unchanged.
				if (this.colorValue.IsSystemColor)
				{
					if ( this.StyleResolved == ColorPickerEditorStyle.ColorPalette )
					{
						return this.DefaultColorResolved;
					}
				}

				return this.colorValue;
			}
			set
			{
				// Equal values return before any events fire, so assigning the current color is a
				// no-op. The comparison is against the raw stored value, not the resolved getter
				// result.
				if (value == this.colorValue)
					return;

				System.Drawing.Color newColor = value;

				// The incoming value is normalized with the same rules the getter applies, so the
				// stored field already holds the resolved color in most cases.
				if (value == System.Drawing.Color.Empty)
				{
					if ( !this.AllowEmpty )
					{
						newColor = this.DefaultColorResolved;
					}
				}
				else if (value.IsSystemColor)
				{
					if (this.StyleResolved == ColorPickerEditorStyle.ColorPalette)
					{
						newColor = this.DefaultColorResolved;
					}
				}

				this.colorValue = newColor;

				// Skip this path if we are already in the process of entering edit mode.
				//
				if (this.ColorPickerEditor.IsInEditMode == false)
				{
					// A programmatic assignment is not a user edit, so Modified is cleared before
					// the change events fire.
					this.Modified = false;
					this.OnTextChanged(new EventArgs());

					this.FireValueChanged(EventArgs.Empty);
					this.OnAllColorChanged();
				}
				else
					this.ColorPickerEditor.Value = newColor;

				// Dirtying the child elements makes the swatch and text repaint for the new color
				// in either mode.
				this.ControlUIElement.DirtyChildElements();
			}
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int ColorOle
		{
			// All three alternate forms derive from the resolved Color getter, so they reflect the
			// empty and system-color fallbacks and never the raw field.
			get { return ColorTranslator.ToOle(this.Color); }
			set { this.Color = ColorTranslator.FromOle(value); }		
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string ColorHtml
		{
			get { return ColorTranslator.ToHtml(this.Color); }
			// ColorTranslator.FromHtml throws on strings it cannot parse, and the exception
			// propagates from this setter.
			set { this.Color = ColorTranslator.FromHtml(value); }
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int ColorWin32
		{
			get{ return ColorTranslator.ToWin32( this.Color );}
			set{ this.Color = ColorTranslator.FromWin32(value); }
		}
        #endregion

        #region DefaultColor
		[LocalizedDescription("LD_UltraColorPicker_P_DefaultColor")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Color DefaultColor 
		{
			get 
			{
				// While in edit mode the editor owns these settings, so reads and writes go to it.
				// The local field is copied into the editor only when edit mode is entered.
				if ( this.ColorPickerEditor.IsInEditMode == false )
					return this.defaultColorValue;

				return this.ColorPickerEditor.DefaultColor;
			}
			set
			{
				if ( this.ColorPickerEditor.IsInEditMode == false )
					this.defaultColorValue = value;
				else
					this.ColorPickerEditor.DefaultColor = value;

				this.ControlUIElement.DirtyChildElements();
			}
		}
        #endregion

        #region AllowEmpty
		[LocalizedDescription("LD_UltraColorPicker_P_AllowEmpty")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowEmpty 
		{
			get 
			{
				// Same split as DefaultColor: the field is used outside edit mode and the editor
				// inside it.
				if (this.ColorPickerEditor.IsInEditMode == false)
					return this.allowEmpty;

				return this.ColorPickerEditor.AllowEmpty;
			}
			set
			{
				if (this.ColorPickerEditor.IsInEditMode == false)
					this.allowEmpty = value;
				else
					this.ColorPickerEditor.AllowEmpty = value;

				this.ControlUIElement.DirtyChildElements();
			}
		}
        #endregion

        #region CustomColors
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Infragistics.Win.CustomColor[] CustomColors
		{
			get{ return this.ColorPickerEditor.CustomColors; }
			set{ this.ColorPickerEditor.CustomColors = value; }
		}
        #endregion

        #region UIElement
		/// <summary>
		/// Gets the UI element that is responsible for the rendering of the editor element.
		/// </summary>
		[LocalizedDescription("LD_UltraTextEditor_P_UIElement")]
		[LocalizedCategory("LC_Misc")]
		[Browsable(false)]
		public Infragistics.Win.UIElement UIElement 
		{
			get
			{
				return this.ControlUIElement;
			}
		}
        #endregion

        #region Text

        /// <summary>
        /// Overridden - Specifies the text associated with the control.
        /// </summary>
		public override string Text
		{
			get
			{
				// The live edit text is valid only once edit mode is fully entered. During entry
				// the text is not stable, so the formatted display string is used instead.
				if ( this.ControlEditor.IsInEditMode &&
					!this.ControlEditor.IsEnteringEditMode )
				{
					string value = this.ControlEditor.CurrentEditText; 

					// Caches the current edit text in the base control so both paths report the
					// same string.
					this.SetText(value);

					return value;
				}
				else
				{
					// We should use the data filter when formatted for display i.e. when not in edit mode.
					//
					return this.GetDisplayStrFromColor(this.colorValue);
				}
			}
			set
			{
				// If we're entering edit mode we need to not process the text
				// as certain actions (i.e. calling value) would exit the edit mode state
				// and then revert back to the old value.
				if (this.ControlEditor.IsInEditMode &&
					!this.ControlEditor.IsEnteringEditMode)
				{
					// With a data filter, the editor expects a Color rather than raw text, so the
					// string is parsed first. Without one, the editor converts the text itself.
					if (this.DataFilter != null)
						this.ControlEditor.Value = Infragistics.Win.ColorPickerEditor.ColorFromString(value, this.DefaultColorResolved, this.AllowEmpty );
					else
						this.ControlEditor.Value = value;
				}
				else
				{
					// ColorFromString falls back to the resolved default and honors AllowEmpty.
					// For example, typed text that cannot be parsed does not leave an invalid
					// color in the field.
					System.Drawing.Color color = Infragistics.Win.ColorPickerEditor.ColorFromString(value, this.DefaultColorResolved, this.AllowEmpty );

					// Events fire only on an actual change, matching the Color setter.
					if ( this.colorValue != color )
					{
						this.colorValue = color;

						this.Modified = false;
						this.OnTextChanged(new EventArgs());

						this.FireValueChanged(EventArgs.Empty);
						this.OnAllColorChanged();

						if (this.UIElement != null)
							this.UIElement.DirtyChildElements();
					}
				}
			}
		}
        #endregion

        #endregion Public Properties

        #region Protected Properties



        #endregion Protected Properties

        #region Internal Properties

        #region ColorPickerEditor

        // Cached off the casted editor instance so we could refer to the ColorPickerEditor
        // rather than the ControlEditor when appropriate.
        //
        private ColorPickerEditor ColorPickerEditor
        {
            // This is null if the control editor is some other editor type. Every member below
            // assumes it is a ColorPickerEditor.
            get { return this.ControlEditor as ColorPickerEditor; }
        }
        #endregion
        #region StyleResolved
		internal ColorPickerEditorStyle StyleResolved
		{
			get
			{
				// Resolution order: the explicit Style first, then the editor-wide DefaultStyle,
				// and finally ColorPalette when both are Default.
				if (this.Style != ColorPickerEditorStyle.Default )
					return this.style;
					
				if ( ColorPickerEditor.DefaultStyle != ColorPickerEditorStyle.Default )
                    return ColorPickerEditor.DefaultStyle;

                return ColorPickerEditorStyle.ColorPalette;

			}
		}
        #endregion

        #region DefaultColorResolved
		internal System.Drawing.Color DefaultColorResolved
		{
			get
			{
				// We should only return the default color (red) when not using one 
				// of the other styles (ColorPalette or SpecifiedPalette) that can be 
				// wrapped and the default color is a system color. Since the VS style doesn't wrap
				// we should return the color as specified by the user.
				//
				switch( this.StyleResolved )
				{
					// The VisualStudio style can show system colors, so it returns DefaultColor as
					// is, even when that is a system color.
					case ColorPickerEditorStyle.VisualStudio:
						return this.DefaultColor;
					case ColorPickerEditorStyle.ColorPalette:
						break;
				}

				// Palette and other styles cannot display a system color, so a system-color
				// default is replaced by Red. Any other default is returned unchanged.
				System.Drawing.Color c = this.DefaultColor;

				if ( !c.IsSystemColor )
					return this.DefaultColor;

				return System.Drawing.Color.Red;
			}
		}
        #endregion
        #endregion Internal Properties

        #region Private Properties

        #region ComponentContainer
        /// <summary>
        /// Created lazily so PaletteInfo can own its default instance. Code that must not create it
        /// reads the field componentContainer directly.
        /// </summary>
        private System.ComponentModel.IContainer ComponentContainer
        {
            get
            {
                if (this.componentContainer == null)
                    this.componentContainer = new Container();

                return this.componentContainer;
            }
        }

        #endregion


        #endregion Private Properties

        #endregion  // Properties

        #region Events

        #region ColorWin32Changed

		/// <summary>
		/// Occurs when the Value of the ColorWin32 property changes. 
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraColorPicker_E_ColorChanged")]
		public event System.EventHandler ColorWin32Changed
		{
			add{ this.Events.AddHandler( EVENT_COLORWIN32CHANGED, value ); }
			remove{ this.Events.RemoveHandler( EVENT_COLORWIN32CHANGED, value ); }
		}
        #endregion

        #region ColorOleChanged
		/// <summary>
		/// Occurs when the Value of the ColorOle property changes. 
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraColorPicker_E_ColorChanged")]
		public event System.EventHandler ColorOleChanged
		{
			add { this.Events.AddHandler( EVENT_COLOROLECHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_COLOROLECHANGED, value ); }
		}
        #endregion

        #region ColorHtmlChanged
		/// <summary>
		/// Occurs when the Value of the ColorHtml property changes. 
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraColorPicker_E_ColorChanged")]
		public event System.EventHandler ColorHtmlChanged
		{
			add { this.Events.AddHandler( EVENT_COLORHTMLCHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_COLORHTMLCHANGED, value ); }
		}
        #endregion

        #region ColorChanged
		/// <summary>
		/// Occurs when the Value of the Color property changes. 
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraColorPicker_E_ColorChanged")]
		public event System.EventHandler ColorChanged 
		{
			add { this.Events.AddHandler( EVENT_COLORCOLORCHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_COLORCOLORCHANGED, value ); }
		}
        #endregion

        #region SelectionChangeCommitted
		/// <summary>
		/// Not applicable to this control.
		/// </summary>
		[Browsable( false )]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This event is no longer supported and will be removed in a future version of control.", false)]
		public override event System.EventHandler SelectionChangeCommitted;
        #endregion

        #region SelectionChanged
		/// <summary>
		/// Not applicable to this control.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This event is no longer supported and will be removed in a future version of control.", false)]
		public override event System.EventHandler SelectionChanged;
        #endregion

        #endregion // Events

        #region Methods

        

        #region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraColorPicker"/> class.
		/// </summary>
		public UltraColorPicker()
		{
			// A missing license file is tolerated, and the control runs with a null license. Other
			// licensing exceptions still propagate from the constructor.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraColorPicker), this) as Infragistics.Shared.UltraLicense;
			}
			catch(System.IO.FileNotFoundException) {}
			
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}
        #endregion


        #region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion Dispose

        #region InitializeComponent
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion

        #region CreateEditorWithText

		
		/// <summary>
		/// Creates a instance ColorPickerEditor
		/// </summary>
		/// <returns>An instance of <see cref="ColorPickerEditor"/></returns>
		protected override Infragistics.Win.EditorWithText CreateEditorWithText()
		{
			return new Infragistics.Win.ColorPickerEditor ();
		}

		/// <summary>
		/// Creates a instance ColorPickerEditor given an owner
		/// </summary>
		/// <returns>An instance of <see cref="ColorPickerEditor"/></returns>
		protected override Infragistics.Win.EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
		{
			return new Infragistics.Win.ColorPickerEditor(owner);
		}
        #endregion

        #region CreateOwner
		/// <summary>
		/// Creates an owner
		/// </summary>
		/// <returns>An instance of <see cref="ColorPickerEditor"/></returns>
		protected override Infragistics.Win.EmbeddableEditorOwnerBase CreateOwner()
		{
			return new ColorPickerControlOwnerInfo(this);
		}

        #endregion

        #region OnValueChanged

		/// <summary>
		/// Called when [value changed].
		/// </summary>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		/// <!-- Infragistics Version 1 Method Override:  OnValueChanged(); -->
		protected override void OnValueChanged(EventArgs args)
		{
			string strColor = string.Empty;
			// The cast in the try silently keeps the old color when the editor value is not a
			// Color. The display-text cast that follows is not guarded, so it would throw in that
			// case.
			if (this.ControlEditor.IsValid && this.ControlEditor.Value != null )
			{
				try
				{
					this.colorValue = (System.Drawing.Color)this.ControlEditor.Value;
				}
				catch
				{
				}

				this.SetText (this.GetDisplayStrFromColor((System.Drawing.Color)this.ControlEditor.Value ));
			}

			// Clearing the text maps to Empty, or to DefaultColor when empty is not allowed. This
			// uses the unresolved DefaultColor, unlike the Color setter.
			if (this.ControlEditor.CurrentEditText.Length == 0)
			{
				this.ControlEditor.Value = ! this.AllowEmpty ? this.DefaultColor : System.Drawing.Color.Empty;

				if (this.UIElement != null)
					this.UIElement.DirtyChildElements();
			}

			this.OnTextChanged( new System.EventArgs() );
			// Unlike the property setters, changes that arrive through the editor are user edits,
			// so Modified is set.
			this.Modified = true;

			// lastValidColor suppresses repeated change events while edit text changes without
			// changing the color. For example, typing "Re" then "Red" fires only once the parsed
			// color differs.
			if ( this.lastValidColor != this.colorValue )
			{
				this.FireValueChanged(args);
				this.OnAllColorChanged();

				this.lastValidColor = this.colorValue;
			}
		}

        #endregion // OnValueChanged

        #region InternalSetValue
		/// <summary>
		/// Internal routine for setting the value of the control
		/// </summary>
		/// <param name="newVal">The new value of the control</param>
		/// <returns>bool indicating if the value is valid</returns>
		internal override bool InternalSetValue(object newVal)
		{
			// Non-Color values are rejected without changing state, including null.
			if ( !(newVal is System.Drawing.Color) )
				return false;

			System.Drawing.Color dVal = (System.Drawing.Color)newVal;

			// No normalization and no events happen on this path, unlike the Color setter.
			if ( this.IsInEditMode)
				this.ControlEditor.Value = dVal;
			else
				this.colorValue = dVal;

			return true;
		}

        #endregion InternalSetValue

        #region InternalgetValue

		/// <summary>
		/// Internal routine for getting value of the control
		/// </summary>
		/// <param name="val">Returns the value of the control</param>
		/// <returns>bool indicating if the value is valid</returns>
		internal override bool InternalGetValue(out object val)
		{
			if ( this.IsInEditMode)
				val = this.ControlEditor.Value;
			else
				val = this.colorValue;

			return true;
		}

        #endregion InternalgetValue

		#region CreateComponentRole
		/// <summary>
		/// Creates a new instance of <see cref="WinEditorsControlRole"/>.
		/// </summary>
		/// <returns>A new ComponentRole instance.</returns>
		protected override AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraColorPicker);
		}
		#endregion //CreateComponentRole

        #region OnAllColorChanged
		private void OnAllColorChanged()
		{
			// One EventArgs instance is shared across all four events, which always fire together
			// in this fixed order.
			EventArgs args = new EventArgs();

			this.OnColorChanged(this, args);
			this.OnColorHtmlChanged(this, args);
			this.OnColorOleChanged(this, args);
			this.OnColorWin32Changed(this, args);

		}

        #endregion OnAllColorChanged

        #region OnColorChanged, OnColorHtmlChanged, OnColorOleChanged, OnColorWin32Changed

		private void OnColorChanged( object sender, System.EventArgs e )
		{		
			this.OnColorChanged(e);
		}

		/// <summary>
		/// Called when Color is changed.
		/// Raised the ColorChanged event.
		/// </summary>
		/// <param name="e">An EventsArgs containing the data</param>
		protected void OnColorChanged ( System.EventArgs e )
		{
			EventHandler handler = (System.EventHandler)this.Events[EVENT_COLORCOLORCHANGED];
			if (handler != null)
				handler(this,e);
		}


		private void OnColorHtmlChanged( object sender, System.EventArgs e )
		{
			this.OnColorHtmlChanged(e);
		}

		/// <summary>
		/// Called when ColorHtml is changed.
		/// Raises the ColorHtmlChanged event.
		/// </summary>
		/// <param name="e">An EventsArgs containing the data</param>
		protected void OnColorHtmlChanged ( System.EventArgs e )
		{
			EventHandler handler = (System.EventHandler)this.Events[EVENT_COLORHTMLCHANGED];
			if (handler != null)
				handler(this,e);
		}


		private void OnColorOleChanged( object sender, System.EventArgs e )
		{
			this.OnColorOleChanged(e);
		}

		/// <summary>
		/// Called when ColorOle is changed.
		/// Raises the ColorOleChanged event.
		/// </summary>
		/// <param name="e">An EventsArgs containing the data</param>
		protected void OnColorOleChanged ( System.EventArgs e )
		{
			EventHandler handler = (System.EventHandler)this.Events[EVENT_COLOROLECHANGED];
			if (handler != null)
				handler(this,e);
		}


		private void OnColorWin32Changed( object sender, System.EventArgs e )
		{
			this.OnColorWin32Changed(e);
		}

		/// <summary>
		/// Called when ColorWin32 is changed.
		/// Raises the ColorWin32Changed event.
		/// </summary>
		/// <param name="e">An EventsArgs containing the data</param>
		protected void OnColorWin32Changed ( System.EventArgs e )
		{
			EventHandler handler = (System.EventHandler)this.Events[EVENT_COLORWIN32CHANGED];
			if (handler != null)
				handler(this,e);
		}
        #endregion

        #region OnAfterEnterEditMode
		/// <summary>
		/// Called after the editor enters edit mode
		/// </summary>
		/// <param name="args">Event args</param>
		/// <!-- Infragistics Version 1 Method Override:  OnAfterEnterEditMode(); -->
		protected override void OnAfterEnterEditMode(EventArgs args)
		{
			// The base call runs first, then the local settings are copied into the editor,
			// because reads in edit mode come from the editor.
			base.OnAfterEnterEditMode(args);
            
			this.ColorPickerEditor.AllowEmpty			= this.allowEmpty;
			this.ColorPickerEditor.DefaultColor			= this.defaultColorValue;
			this.ColorPickerEditor.Style				= this.style;

			System.Drawing.Color color;

			// This mirrors the Color getter's fallbacks so the editor starts with the same color
			// the control displayed.
			if ( this.colorValue == System.Drawing.Color.Empty && !this.AllowEmpty )
			{
				color = this.DefaultColorResolved;
			}
			// System colors are valid in the VS style, so only the palette style
			// falls back to the default color.
			else if ( this.colorValue.IsSystemColor && this.StyleResolved == ColorPickerEditorStyle.ColorPalette)
			{
				color = this.DefaultColorResolved;
			}
			else 
			{
				color = this.colorValue;
			}

			this.ColorPickerEditor.Value				= color;
			
			// The baseline is reset so the first edit compares against the entry color, not
			// against a color from an earlier session.
			this.lastValidColor							= color;
		}

        #endregion // OnAfterEnterEditMode

		#region MergeAppearance

		// Created this method to handle the various appearance resolutions.
		// In order to not impact other behaviors like selection, we could not
		// set the active methods in the SelectText method.
		//
		internal bool ResolveSelectedTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.MergeAppearance(ref appearance, ref requestedProps);

			// If we are about to draw the text selected, it means we
			// are in keyboard navigation mode and not drawing the
			// editor UIElement.
			//
			if ( !this.Focused || this.DropDownStyle == DropDownStyle.None || this.InternalEditor.IsDroppedDown || this.DisplayStyleResolved == EmbeddableElementDisplayStyle.WindowsVista )
				return false;

			// if the host is HasFocus, then use a colored background like Combo
			appearance.BackColor = System.Drawing.SystemColors.Highlight;
			// The flags are cleared so later appearance merging does not overwrite the highlight
			// colors set here.
			requestedProps &= ~AppearancePropFlags.BackColor;

			appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
			requestedProps &= ~AppearancePropFlags.ForeColor;

			return true;
		}
		#endregion //MergeAppearance

		#region CC

		#region ColorChanged
		//-------------------------------------------------------------------
		/// <summary>
		/// Returns true if the property should be serialized at design time.
		/// </summary>
		/// <returns>True if a property should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeColor()
		{
			if (this.ColorPickerEditor.IsInEditMode)
				return this.ColorPickerEditor.ShouldSerializeColor();
			else	
				return this.colorValue != this.defaultColorValue;
		}

		/// <summary>
		/// Returns true if the property should be serialized at design time.
		/// </summary>
		/// <returns>True if a property should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeDefaultColor() 
		{
			if (this.ColorPickerEditor.IsInEditMode)
				return this.ColorPickerEditor.ShouldSerializeDefaultColor();
			else	
				return this.defaultColorValue != System.Drawing.SystemColors.Control;
		}


		/// <summary>
		/// Resets the property back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColor()
		{
			if (this.ColorPickerEditor.IsInEditMode)
				this.ColorPickerEditor.ResetColor();
			else
				this.colorValue = this.defaultColorValue;

			// Should dirty the element here so its repositioned per its horz align settings.
			//
			this.ControlUIElement.DirtyChildElements();
		}

		/// <summary>
		/// Resets the property back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultColor() 
		{
			if (this.ColorPickerEditor.IsInEditMode)
				this.ColorPickerEditor.ResetDefaultColor();
			else
				this.defaultColorValue = System.Drawing.SystemColors.Control;

            // Should dirty the element here so its repositioned per its horz align settings.
            //
            this.ControlUIElement.DirtyChildElements();
		}

		//-------------------------------------------------------------------
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowEmpty() 
		{ 
			// This reads the field, unlike AllowEmpty, so it ignores the editor's value while in
			// edit mode.
			return this.allowEmpty == false; 
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowEmpty() 
		{
			this.allowEmpty = true;

			// Should dirty the element here so its repositioned per its horz align settings.
			//
			this.ControlUIElement.DirtyChildElements();
		}



		#endregion

		#endregion



		private string GetDisplayStrFromColor(System.Drawing.Color ownerColor)
		{
			// Two-step conversion: the owner's Color goes through the data filter to the editor
			// value, then to the display value. The final cast assumes the display value is a
			// string.
			object editorValue = this.ControlEditor.GetDataFilteredDestinationValue(ownerColor, ConversionDirection.OwnerToEditor, this.Owner, this);
			object displayValue = this.ControlEditor.GetDataFilteredDestinationValue(editorValue, ConversionDirection.EditorToDisplay, this.Owner, this);

			return (string)displayValue;
		}

		#region Style

		//-------------------------------------------------------------------
		[LocalizedDescription("LD_UltraColorPicker_P_Style")]
		[LocalizedCategory("LC_Behavior")]
		public ColorPickerEditorStyle Style
		{
			get { return this.style; }
			set
			{
				this.style = value;

				// The style is pushed to both the control editor and any external editor so their
				// palettes stay consistent.
				this.ColorPickerEditor.Style = value;

				if ( this.HasExternalEditor )
					((ColorPickerEditor)this.ProvidedEditor).Style = value;

				// Should dirty the element here so its repositioned per its horz align settings.
				//
				this.ControlUIElement.DirtyChildElements();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStyle() 
		{ 
			return this.style != ColorPickerEditorStyle.Default; 
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetStyle() 
		{ 
			this.Style = ColorPickerEditorStyle.Default; 
		}

		#endregion


        #region PaletteInfo

		[LocalizedDescription("LD_UltraColorPicker_P_PaletteInfo")]
        [TypeConverter(typeof(Infragistics.Win.UltraColorPalette.UltraColorPalette.PaletteInfoConverter))]
        [LocalizedCategory("LC_Appearance")]
		public Infragistics.Win.UltraColorPalette.UltraPaletteInfo PaletteInfo
        {
            get
            {
                // The lazily created default is added to the nested container, and
                // ShouldSerializePaletteInfo treats that instance as not to be saved.
                if (this.paletteInfo == null)
                {
                    // create one by default
                    this.paletteInfo = new Infragistics.Win.UltraColorPalette.UltraPaletteInfo();

                    // set the preset table to the default palette
                    this.paletteInfo.ResetToDefaultPalette();

                    ComponentContainer.Add(this.paletteInfo);
                    this.OnPaletteInfoAttach(this.paletteInfo, null);
                }

                return this.paletteInfo;
            }
            set
            {
                if (this.paletteInfo != value)
                {
                    // remove the old palette info from the nested components container
                    UltraPaletteInfo oldTags = this.paletteInfo;
                    // The field is used rather than ComponentContainer, so a container is not
                    // created just to remove from it.
                    IContainer container = this.componentContainer;
                    if (oldTags != null && container != null)
                    {
                        foreach (System.ComponentModel.IComponent component in container.Components)
                        {
                            // Only the first palette info found is removed and disposed, and the
                            // loop breaks at once because the collection changes during
                            // enumeration.
                            if (component is Infragistics.Win.UltraColorPalette.UltraPaletteInfo)
                            {
                                container.Remove(component);
                                component.Dispose();
                                break;
                            }
                        }
                    }

                    this.paletteInfo = value;
                    // Rewires the Disposed and PropertyChanged handlers from the old instance to
                    // the new one and pushes the new instance to the editors.
                    this.OnPaletteInfoAttach(this.paletteInfo, oldTags);
                }
            }
        }

		/// <summary>
        /// Returns true if the PaletteInfo object should be serialized
		/// </summary>
		/// <returns>True if the PaletteInfo object should be serialized.</returns>
        protected bool ShouldSerializePaletteInfo()
		{
            // Only a user-supplied instance is saved. The auto-created one lives in the nested
            // container and is skipped.
            if (this.paletteInfo == null)
				return false;

            if (this.componentContainer != null)
			{
                foreach (System.ComponentModel.IComponent component in this.componentContainer.Components)
				{
                    if (component == this.paletteInfo)
						return false;
				}
			}
			return true;				
		}

        /// <summary>
        /// Set the PaletteInfo property value back to its default
        /// </summary>
        public void ResetPaletteInfo()
        {
            // Setting null disposes the default instance. The next read of PaletteInfo creates a
            // fresh default.
            this.PaletteInfo = null;
        }


        private void OnPaletteInfoAttach(UltraColorPalette.UltraPaletteInfo newPaletteInfo, UltraColorPalette.UltraPaletteInfo oldPaletteInfo)
        {
            if (oldPaletteInfo != null)
            {
                // Handlers are detached before new ones are attached, so a replaced instance never
                // raises events into this control.
                oldPaletteInfo.Disposed -= new System.EventHandler(this.PaletteInfo_Disposed);
                oldPaletteInfo.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.PaletteInfo_PropertyChanged);
            }
           
            if (newPaletteInfo != null)
            {
                newPaletteInfo.Disposed += new System.EventHandler(this.PaletteInfo_Disposed);
                newPaletteInfo.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.PaletteInfo_PropertyChanged);

                this.NotifyPropChange(UltraColorPalette.ColorPalettePropertyIds.PaletteInfo);
            }

            // A null value is pushed too, so the editors drop a disposed or removed palette.
            this.ColorPickerEditor.ColorPalette.PaletteInfo = newPaletteInfo;
            ((ColorPickerEditor)this.ExternalEditor).ColorPalette.PaletteInfo = newPaletteInfo;
        }

        private void PaletteInfo_Disposed(object sender, System.EventArgs e)
        {
            if (sender == this.paletteInfo)
            {
                // The handlers are detached before the field is cleared, so the next read of
                // PaletteInfo builds a new default.
                this.OnPaletteInfoAttach(null, this.paletteInfo);
                this.paletteInfo = null;
            }
        }

        private void PaletteInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Palette changes are wrapped as a PaletteInfo sub-object change so listeners see them
            // as changes to this property.
            Infragistics.Shared.PropChangeInfo info = new Infragistics.Shared.PropChangeInfo(sender, UltraColorPalette.ColorPalettePropertyIds.PaletteInfo, e.ChangeInfo);
            this.OnSubObjectPropChanged(info);
        }

        #endregion //PaletteInfo


        #endregion //Methods
    }
}
