using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    #region UltraTextEditor Class

    /// <summary>
    /// An enhanced TextBox with more functionality and appearance options.
    /// </summary>
    /// <remarks>
    /// <p class="body">The spellchecking capability of the <b>UltraTextEditor</b> is provided by the 
    /// <see cref="Infragistics.Win.UltraWinSpellChecker.UltraSpellChecker">UltraSpellChecker</see>.</p>
    /// </remarks>
    /// <seealso cref="TextEditorControlBase"/>
    /// <seealso cref="UIElementBorderStyle"/>
    /// <seealso cref="EmbeddableElementDisplayStyle"/>
    /// <seealso cref="EditorWithText"/>
    /// <seealso cref="EditorWithTextAppearance"/>
    /// <seealso cref="Infragistics.Win.UltraWinSpellChecker.UltraSpellChecker"/>
    [ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraTextEditor.png")]
    [Infragistics.Shared.ProductLicense("UltraTextEditor")]
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Designer("Infragistics.Win.UltraWinEditors.UltraTextEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    [DefaultProperty("Text")]
    [DefaultEvent("ValueChanged")]
    [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor")]
    [DefaultBindingProperty("Value")]
    public partial class UltraTextEditor : TextEditorControlBase, IProvidesEmbeddableEditor, Infragistics.Shared.IUltraLicensedComponent
    {
        #region Fields

        /// <summary>
        /// These defaults mirror the Reset and ShouldSerialize methods below; a change here needs a
        /// matching change there to keep designer output consistent.
        /// </summary>
        private const UIElementBorderStyle defaultBorderStyle = UIElementBorderStyle.Default;
        private const EmbeddableElementDisplayStyle defaultDisplayStyle = EmbeddableElementDisplayStyle.Default;
        private const bool defaultAcceptsTab = false;
        private const bool defaultAcceptsReturn = false;
        private const bool defaultAutoSize = true;
        private const CharacterCasing defaultCharacterCasing = CharacterCasing.Normal;
        private const bool defaultHideSelection = true;
        /// <summary>
        /// 0x7fff is 32767 characters.
        /// </summary>
        private const int defaultMaxLength = 0x7fff;
        private const bool defaultMultiline = false;
        /// <summary>
        /// The null character means no masking; ShouldSerializePasswordChar and ResetPasswordChar
        /// compare against this same value.
        /// </summary>
        internal const char defaultPasswordChar = '\0';
        private const bool defaultReadOnly = false;
        private const ScrollBars defaultScrollbars = ScrollBars.None;
        private const bool defaultWordWrap = true;
        private const bool defaultAlwaysInEditMode = false;
        private const bool defaultNullable = false;

        private Infragistics.Shared.UltraLicense license;

        private EditorWithTextOwner embeddableOwner;
        private ScrollBars scrollBars;
        private bool multiline;
        private char passwordChar;
        private Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellChecker;

        private EditorWithText editor = null;

        /// <summary>
        /// Kept in step with editor by SynchronizeEditorProperties, which does nothing while either
        /// field is null.
        /// </summary>
        private EditorWithText editorCopy = null;

        private bool autoSize = true;
        private bool wordWrap = true;
        private Color transparentColor = Color.Transparent;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraTextEditor"/> class
        /// </summary>
        public UltraTextEditor()
        {
            // A missing license file is swallowed so the control can still be constructed; license
            // then stays null and the License property returns null.
            try
            {
                this.license = LicenseManager.Validate(typeof(UltraTextEditor), this) as Infragistics.Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            // The main element is created before the owner because the owner reads
            // control.ControlEditor in its constructor.
            this.mainElement = new UltraTextEditorUIElement(this);
            this.embeddableOwner = new EditorWithTextOwner(this);
        }

        #endregion Constructor

        /// <summary>
        /// The UIElement associated with this control
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_UIElement")]
        [Infragistics.Shared.LocalizedCategory("LC_Misc")]
        public new UltraTextEditorUIElement UIElement
        {
            get
            {
                return this.ControlUIElement as UltraTextEditorUIElement;
            }
        }

        #region ControlUIElement

        /// <summary>
        /// Gets the main UIElement of the control
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                return (UltraTextEditorUIElement)this.mainElement;
            }
        }

        #endregion // ControlUIElement

        #region PasswordChar


        /// <summary>
        /// Gets or sets the character used to mask characters of a password in a single-line TextBox control.
        /// </summary>
        /// <remarks>
        /// <p class="body">Set PasswordChar property to mask your password in user entry. User entrys are represented as PasswordChar in the text box. 
        /// To disable password masking set .PasswordChar property to Nothing. You can set the PasswordChar property to any character.</p>
        /// <p class="note"><b>Note:</b> If the Multiline property is set to true, setting the PasswordChar property has no effect.</p>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_PasswordChar")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public virtual char PasswordChar
        {
            get { return this.passwordChar; }
            set
            {
                // Equal values return early, so no property-change notification or repaint is
                // raised for a no-op assignment.
                if (value != this.passwordChar)
                {
                    this.passwordChar = value;

                    this.NotifyPropChange(PropertyID.PasswordChar);

                    // While editing, the live TextBox is updated directly; otherwise the child
                    // elements are dirtied so the next paint picks up the new character through
                    // the owner's GetPasswordChar.
                    if (this.ControlEditor.IsInEditMode)
                        this.ControlEditor.TextBox.PasswordChar = value;
                    else
                        this.UIElement.DirtyChildElements();
                }
            }
        }

        

        #endregion // PasswordChar

        #region Multiline

        /// <summary>
        /// Determines whether multiple lines of text can be entered into the control. 
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_Multiline")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Localizable(true)]
        public virtual bool Multiline
        {
            get { return this.multiline; }
            set
            {
                if (value != this.multiline)
                {
                    this.multiline = value;

                    // A single-line control returns to its auto-sized height as soon as Multiline
                    // is turned off.
                    if (!value && this.autoSize)
                        this.AutoSizeControl();

                    this.NotifyPropChange(PropertyID.Multiline);

                    // The same split as PasswordChar: push to the live TextBox while editing,
                    // otherwise rebuild the display elements.
                    if (this.ControlEditor.IsInEditMode)
                        this.ControlEditor.TextBox.Multiline = value;
                    else
                        this.UIElement.DirtyChildElements();
                }
            }
        }

        #endregion // Multiline

        #region WordWrap

        /// <summary>
        /// Specifies whether multi line text box should wrap the words (true) or automatically scroll
        /// to the right (false).
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_WordWrap")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public virtual bool WordWrap
        {
            get { return this.wordWrap; }
            set
            {
                if (value != this.wordWrap)
                {
                    this.wordWrap = value;

                    this.NotifyPropChange(PropertyID.WordWrap);

                    // Outside edit mode nothing is dirtied; the owner's WrapText reads WordWrap at
                    // the next paint.
                    if (this.ControlEditor.IsInEditMode)
                        this.ControlEditor.TextBox.WordWrap = value;
                }
            }
        }

        #endregion // WordWrap

        #region IProvidesEmbeddableEditor.Editor

        EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
        {
            get
            {
                IProvidesEmbeddableEditor iface = this;
                // The cast of this to an interface it implements never yields null, so this always
                // returns ProvidedEditor.
                return null != iface ? this.ProvidedEditor : null;
            }
        }

        #endregion // IProvidesEmbeddableEditor.Editor

        #region IsInputKey

        /// <summary>
        /// Overridden. Returns whether the specified input key is to be handled by the control.
        /// </summary>
        /// <param name="keyData">Specifies a set of bitflags that determine any combination 
        /// of the SHIFT, CTRL, and ALT</param>
        /// <returns>True if the key is handled by the control.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // The Tab / Shift+Tab keys are always passed through.
            //
            if (Keys.Tab == keyData || (Keys.Tab | Keys.Shift) == keyData)
                return true;

            return this.ControlEditor.IsInputKey(keyData);
        }

        #endregion //IsInputKey

        #region IsInputChar

        /// <summary>
        /// Returns true for every character unless the ALT key is pressed.
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            // Characters typed with Alt held are refused so the form can handle them as mnemonics.
            if (0 != (Control.ModifierKeys & Keys.Alt))
                return false;

            return true;
        }

        #endregion // IsInputChar

        #region ScrollToCaret

        /// <summary>
        /// Scrolls the contents of the control to the current caret position. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the ScrollToCaret method to move the caret or scroll the contents of the control to the caret position.</p>
        /// </remarks>
        public void ScrollToCaret()
        {
            // Uses the editor's TextBox, so this assumes that TextBox exists, which is the case in
            // edit mode.
            this.ControlEditor.TextBox.ScrollToCaret();
        }

        #endregion //ScrollToCaret

        #region GetAcceptsTab
        internal override bool GetAcceptsTab()
        {
            return this.AcceptsTab;
        }
        #endregion

        #region SpellChecker

        /// <summary>
        /// Reference to the UltraSpellChecker component that will provide SpellChecking functionality
        /// for the control.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Set this property to an UltraSpellChecker object to enable spell checking.
        /// </p>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.UltraWinSpellChecker.UltraSpellChecker"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_SpellChecker")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [DefaultValue(null)]
        public virtual Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellChecker
        {
            get { return this.spellChecker; }
            set
            {
                if (value != this.spellChecker)
                {
                    this.spellChecker = value;

                    // The height is nudged by hand only when AutoSize is on and AutoSizeControl
                    // returned false. The 3 pixels match SpellCheckerErrorMarkerHeight: for
                    // example, a 20-pixel-high box becomes 23 when a checker is set and goes back
                    // to 20 when it is removed.
                    if (this.autoSize && !this.AutoSizeControl() && this.AutoSize)
                    {
                        int height = this.Height;

                        if (null != this.spellChecker)
                            height += 3;
                        else
                            height -= 3;

                        this.SetBounds(this.Left, this.Top, this.Width, height, BoundsSpecified.Height);
                    }

                    // A checker assigned while already editing is told about the edit session now,
                    // because the usual enter-edit hook has already run.
                    if (null != this.spellChecker && null != this.ControlEditor && this.ControlEditor.IsInEditMode)
                    {
                        this.spellChecker.OnEnterEditMode(this.ControlEditor);
                    }

                    this.NotifyPropChange(PropertyID.SpellChecker);
                }
            }
        }

        #endregion // SpellChecker

        #region AcceptsReturn

        /// <summary>
        /// The AcceptsReturn property indicates whether the user should be allowed to enter certain special
        /// characters in the control or that the default button should be the default button.
        /// </summary>
        /// <remarks>
        /// <para class="body"> 
        /// When <b>AcceptsReturn</b> is true, pressing the Enter (Return) key results in that key being entered
        /// in the control. When <b>AcceptsReturn</b> property is false, pressing the Enter (Return)
        /// key anywhere in the parent form where the edit resides results in the default button on the form to
        /// be clicked.
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_AcceptsReturn")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public virtual bool AcceptsReturn
        {
            get
            {
                // This value lives on ControlEditor and not in a field, so it is always the
                // editor's setting.
                return this.ControlEditor.AcceptsReturn;
            }

            set
            {
                if (value != this.ControlEditor.AcceptsReturn)
                {
                    this.ControlEditor.AcceptsReturn = value;

                    // An external editor, when present, is kept in step so both editors treat
                    // Enter the same way.
                    if (this.HasExternalEditor)
                        this.ProvidedEditor.AcceptsReturn = value;

                    this.NotifyPropChange(PropertyID.AcceptsReturn);
                }
            }
        }

        #endregion // AcceptsReturn

        #region AcceptsTab

        /// <summary>
        /// Specifies whether a multi line edit should accept Tab key as normal character 
        /// input or let it change focus to the next control.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Set the <b>AcceptsTab</b> property to true to allow the tab character in the control to act
        /// as input. Set it to false to move the focus to the next control in the tab order.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> If the <see cref="UltraTextEditor.Multiline"/>
        /// property is set to false, pressing the TAB key will still move the focus away from the
        /// control, regardless of the value of AcceptsTab.
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_AcceptsTab")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public virtual bool AcceptsTab
        {
            get
            {
                return this.ControlEditor.AcceptsTab;
            }

            set
            {
                if (value != this.ControlEditor.AcceptsTab)
                {
                    this.ControlEditor.AcceptsTab = value;

                    // The external editor is kept in step, as it is for AcceptsReturn.
                    if (this.HasExternalEditor)
                        this.ProvidedEditor.AcceptsTab = value;

                    this.NotifyPropChange(PropertyID.AcceptsTab);
                }
            }
        }

        #endregion // AcceptsTab

        #region Scrollbars

        /// <summary>
        /// Gets or sets which scroll bars should appear on the TextBox control when needed.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_Scrollbars")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public virtual ScrollBars Scrollbars
        {
            get { return this.scrollBars; }
            set
            {
                if (value != this.scrollBars)
                {
                    this.scrollBars = value;

                    // The cast assumes InternalEditor is an EditorWithText whenever it is set.
                    if (this.InternalEditor != null)
                    {
                        ((EditorWithText)this.InternalEditor).ScrollBars = this.scrollBars;
                    }

                    this.NotifyPropChange(PropertyID.Scrollbars);
                }
            }
        }

        #endregion // Scrollbars

        #region EditorWithTextElement

        internal EditorWithTextUIElement EditorWithTextElement
        {
            get
            {
                // Searches the element tree, so this is null until PositionChildElements has added
                // the editor element.
                EmbeddableUIElementBase embeddableUIElement = this.mainElement.GetDescendant(typeof(EditorWithTextUIElement)) as EmbeddableUIElementBase;
                return embeddableUIElement as EditorWithTextUIElement;
            }
        }

        #endregion EditorWithTextElement

        #region Reset Methods

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAcceptsTab()
        {
            this.AcceptsTab = false;
        }

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAcceptsReturn()
        {
            this.AcceptsReturn = false;
        }

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMultiline()
        {
            this.Multiline = false;
            // Multiline already dirties the elements when it actually changes; this extra call
            // also forces a rebuild when the value was already false.
            this.mainElement.DirtyChildElements();
        }

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPasswordChar()
        {
            this.PasswordChar = '\0';
            this.mainElement.DirtyChildElements();
        }

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollbars()
        {
            this.Scrollbars = ScrollBars.None;
            this.mainElement.DirtyChildElements();
        }

        /// <summary>
        /// Resets the prop to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWordWrap()
        {
            this.WordWrap = true;
            this.mainElement.DirtyChildElements();
        }

        #endregion //Reset Methods

        #region ShouldSerialize Methods

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializeAcceptsReturn()
        {
            // The default is false, so the current value itself says whether the property differs
            // from it.
            return this.AcceptsReturn;
        }

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializeAcceptsTab()
        {
            return this.AcceptsTab;
        }

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializeMultiline()
        {
            return this.Multiline;
        }

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializePasswordChar()
        {
            return this.PasswordChar != '\0';
        }

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializeScrollbars()
        {
            return this.scrollBars != ScrollBars.None;
        }

        /// <summary>
        /// Returns true if the prop differs from its default.
        /// </summary>		
        protected bool ShouldSerializeWordWrap()
        {
            // WordWrap defaults to true, so it is serialized only when it has been turned off.
            return !this.WordWrap;
        }

        #endregion //ShouldSerialize Methods

        #region SynchronizeEditorProperties

        internal void SynchronizeEditorProperties()
        {
            // Both editors have to exist; otherwise this does nothing.
            if (this.editor == null || this.editorCopy == null) return;

            this.editorCopy.AcceptsReturn = this.editor.AcceptsReturn;
            this.editorCopy.AcceptsTab = this.editor.AcceptsTab;
            this.editorCopy.ScrollBars = this.editor.ScrollBars;
        }

        #endregion //SynchronizeEditorProperties

        #region Private/Internal methods and properties

        #region IsMultiline
        protected internal override bool IsMultiline
        {
            get
            {
                return this.Multiline;
            }
        }

        #endregion //IsMultiline

        #region ResolveControlAppearance
        /// <summary>
        /// Resolves an appearance instance while checking a control's HasAppearance property as well as the base appearance and the override.
        /// </summary>
        /// <param name="appData">The AppearanceData instance to be populated with the values of the merged appearances.</param>
        /// <param name="requestedProps">Flags containing the property values to resolve in the AppearanceData instance.</param>
        protected internal override void ResolveControlAppearance(
         ref AppearanceData appData,
         ref AppearancePropFlags requestedProps)
        {
            // Explicitly set appearance values are merged first; each block below fills a
            // requested property only if that merge left it unset.
            this.MergeAppearance(ref appData, ref requestedProps);

            // The BackColor, ForeColor, BorderColor, and Image appearance properties are used
            // only if they are directly set on the control's appearance.
            // Otherwise the control's corresponding properties are used.
            //
            if ((AppearancePropFlags.BackColor & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appData.BackColor = this.BackColor;
                // Each filled property is cleared from requestedProps so later resolution steps do
                // not overwrite it.
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((AppearancePropFlags.ForeColor & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appData.ForeColor = this.ForeColor;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((AppearancePropFlags.BackColorDisabled & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
            {
                // The disabled colours fall back to fixed system colours and not to any control
                // property.
                appData.BackColorDisabled = SystemColors.Control;

                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }


            if ((AppearancePropFlags.ForeColorDisabled & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
            {
                appData.ForeColorDisabled = SystemColors.ControlDark;

                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }

            if ((AppearancePropFlags.BorderColor & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                // The ForeColor is used as the border color.
                //
                appData.BorderColor = this.ForeColor;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ((AppearancePropFlags.ImageBackground & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
            {
                // Only a null image is replaced; a non-null value that was not flagged as set is
                // left as it is.
                if (appData.ImageBackground == null)
                {
                    appData.ImageBackground = this.BackgroundImage;
                }
                requestedProps &= ~AppearancePropFlags.ImageBackground;
            }

            if ((AppearancePropFlags.Cursor & requestedProps) != 0 &&
                false == appData.HasPropertyBeenSet(AppearancePropFlags.Cursor))
            {
                if (appData.Cursor == null)
                {
                    appData.Cursor = this.Cursor;
                }
                requestedProps &= ~AppearancePropFlags.Cursor;
            }
        }
        #endregion //ResolveControlAppearance

        private void OnEditorMouseDown(object sender, EmbeddableMouseDownEventArgs e)
        {
            try
            {
                // The flag is reset in finally before the method returns, so it is set only during
                // the try block and is never seen set from outside.
                this.bypassMouseHandlingValue = true;
            }
            finally
            {
                this.bypassMouseHandlingValue = false;
            }
        }

        private void OnEditorMouseUp(object sender, EmbeddableMouseEventArgs e)
        {
            try
            {
                this.bypassMouseHandlingValue = true;
            }
            finally
            {
                this.bypassMouseHandlingValue = false;
            }
        }

        #endregion // Private/Internal methods and properties

        /// <summary>
        /// Gets the license
        /// </summary>
        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        #region About

        /// <summary>
        /// Returns information on the current version of the Infragistics WinForms product.
        /// </summary>
        [DesignOnly(true)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ParenthesizePropertyName(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object About { get { return null; } } // Will use the AboutDialogEditor to show about information in the prop grid

        #endregion //About

        #region CreateEditorWithText

        protected override EditorWithText CreateEditorWithText()
        {
            return new EditorWithText();
        }

        protected override EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
        {
            return new EditorWithText(owner);
        }
        #endregion

        #region CreateOwner

        /// <summary>
        /// This method will create the owner instance for which the control is acting like an element for
        /// </summary>
        /// <returns>An EmbeddableEditorOwnerBase</returns>
        protected override EmbeddableEditorOwnerBase CreateOwner()
        {
            return new EditorWithTextOwner(this);
        }
        #endregion //CreateOwner

        #region CreateComponentRole

        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraTextEditor);
        }
        #endregion  // CreateComponentRole

        #region SpellCheckerErrorMarkerHeight
        /// <summary>
        /// Reserves 3 pixels for the spell-check error underline when a checker is set, and none
        /// otherwise; the SpellChecker setter changes the height by the same amount.
        /// </summary>
        protected internal override int SpellCheckerErrorMarkerHeight
        {
            get
            {
                if (null == this.SpellChecker)
                    return 0;

                return 3;
            }
        }
        #endregion //SpellCheckerErrorMarkerHeight

        #region OnSubObjectPropChange

        /// <summary>
        /// Called when a subobject's property has changed
        /// </summary>
        /// <param name="propChangeInfo">The change information being provided</param>
        protected virtual void OnSubObjectPropChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Forwards to the base OnSubObjectPropChanged so that subclasses overriding this
            // virtual method still reach the base handling.
            base.OnSubObjectPropChanged(propChangeInfo);
        }
        #endregion
    }

    #endregion // UltraTextEditor Class
} // end namespace Infragistics.Win.UltraWinEditors
