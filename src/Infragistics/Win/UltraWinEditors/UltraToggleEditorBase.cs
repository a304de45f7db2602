/*
 * Abstract base for a WinForms control that shows and edits a CheckState through a
 * ToggleEditorBase, which a subclass supplies along with an owner object. The control creates that
 * editor on first use and forwards the editor's check-state, edit-mode and property-change events
 * to its own events. Outside edit mode the state lives in the checkState field; in edit mode it is
 * read from the editor. AfterCheckChangedHelper keeps checkState, lastCheckedValue and
 * checkedValue in step and raises the change events in a fixed order. A second, cloned editor is
 * exposed through Editor and kept in sync. Auto-sizing goes through GetPreferredSize and is put
 * off between BeginInit and EndInit.
 */
namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Subclasses must supply the editor, its owner and the resolved glyph info. Everything else
    /// here works on the ToggleEditor that CreateEditor returns.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCheckEditor.png")]
    [Infragistics.Shared.ComponentName("UltraCheckEditor")]
    [System.ComponentModel.LicenseProviderAttribute(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [System.ComponentModel.DefaultProperty("Checked")]
    [System.ComponentModel.DefaultEvent("CheckedChanged")]
    [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor")]
    [System.ComponentModel.DefaultBindingProperty("CheckedValue")]
    [System.ComponentModel.Designer("Infragistics.Win.UltraWinEditors.UltraCheckEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    public abstract class UltraToggleEditorBase : UltraControlBase, IProvidesEmbeddableEditor, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Built on the first UI Automation request for this control and reused afterwards. Text
        /// and CheckState notifications are raised only once it exists.
        /// </summary>
        private UltraToggleEditorBase.UltraToggleEditorUIAutomationStub ultraCheckEditorUIAutomationStub;
        private Infragistics.Shared.UltraLicense license;
        /// <summary>
        /// Used by ShouldSerializeCheckState and ResetCheckState.
        /// </summary>
        private const System.Windows.Forms.CheckState defaultCheckState = System.Windows.Forms.CheckState.Unchecked;
        internal const bool defaultChecked = false;
        /// <summary>
        /// Used by ShouldSerializeCheckAlign and ResetCheckAlign.
        /// </summary>
        private const System.Drawing.ContentAlignment defaultCheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
        /// <summary>
        /// Used by ShouldSerializeStyle and ResetStyle.
        /// </summary>
        private const EditCheckStyle defaultStyle = EditCheckStyle.Check;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Editor that drives this control's own drawing and input, created by the ToggleEditor
        /// getter with seven event handlers attached; Dispose detaches the same seven.
        /// </summary>
        private ToggleEditorBase toggleEditor;
        /// <summary>
        /// Clone of toggleEditor that Editor hands out. It is separate from toggleEditor, so
        /// SynchronizeEditorProperties and the DataFilter setter must copy settings onto it.
        /// </summary>
        private ToggleEditorBase providedEditor;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private AppearanceHolder appearanceHolder;
        internal UltraToggleControlUIElementBase mainElement;
        private UltraToggleEditorOwnerInfoBase ownerInfo;
        private EmbeddableMouseDownEventHandler editorMouseDownEventHandler;
        /// <summary>
        /// Checked as of the last AfterCheckChangedHelper run. CheckedChanged is raised only when
        /// the new Checked value differs from this.
        /// </summary>
        private bool lastCheckedValue;
        private UIElementButtonStyle buttonStyle;
        /// <summary>
        /// Check state used while the editor is not in edit mode, or while it is entering edit
        /// mode. It is written by the CheckState setter and by AfterCheckChangedHelper.
        /// </summary>
        private System.Windows.Forms.CheckState checkState;
        /// <summary>
        /// True from a BeforeEnterEditMode that was not cancelled until the matching
        /// AfterEnterEditMode. While it is true, the CheckState getter reads checkState and not the
        /// editor.
        /// </summary>
        private bool isEnteringEditMode;
        private GlyphStyle glyphStyle;
        private GlyphInfoBase glyphInfo;
        /// <summary>
        /// Set between ISupportInitialize.BeginInit and EndInit so that UpdateSize does nothing
        /// until all properties have been loaded.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Pixels added between the glyph and the text when GetPreferredSize lays them out.
        /// </summary>
        private const int DefaultElementPadding = 2;

        /// <summary>
        /// Glyph info the subclass decides to use for drawing.
        /// </summary>
        internal abstract GlyphInfoBase GlyphInfoResolved
        {
            get;
        }

        /// <summary>
        /// Called once, by the OwnerInfo getter, which caches the result.
        /// </summary>
        internal abstract UltraToggleEditorOwnerInfoBase CreateEditorOwner();

        /// <summary>
        /// Called once, by the ToggleEditor getter, which then attaches its event handlers.
        /// </summary>
        internal abstract ToggleEditorBase CreateEditor();

        /// <summary>
        /// Only a request whose context is this control gets the cached stub's provider. Any other
        /// context goes to the base class.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            if (context == this)
            {
                if (ultraCheckEditorUIAutomationStub == null)
                {
                    // The stub is given toggleEditor and ownerInfo as they are at this moment. If
                    // either has not been created yet, it gets null.
                    ultraCheckEditorUIAutomationStub = new UltraToggleEditorBase.UltraToggleEditorUIAutomationStub(this, toggleEditor, ownerInfo);
                }
                return ultraCheckEditorUIAutomationStub.Provider;
            }
            return base.CreateUIAutomationProvider(context);
        }

        /// <summary>
        /// Infers the state before a toggle as the opposite of the current one. Checked gives
        /// Unchecked and Unchecked gives Checked; Indeterminate matches no case and keeps the
        /// Unchecked initial value.
        /// </summary>
        internal virtual System.Windows.Forms.CheckState UIAGetPreviousCheckState()
        {
            System.Windows.Forms.CheckState previousState = System.Windows.Forms.CheckState.Unchecked;
            switch (CheckState)
            {
                case System.Windows.Forms.CheckState.Unchecked:
                    previousState = System.Windows.Forms.CheckState.Checked;
                    break;
                case System.Windows.Forms.CheckState.Checked:
                    previousState = System.Windows.Forms.CheckState.Unchecked;
                    break;
            }
            return previousState;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.Drawing.Color transparentColor = System.Drawing.Color.Transparent;
        private bool useMnemonics = defaultUseMnemonics;
        /// <summary>
        /// Value last given to or derived for CheckedValue. AfterCheckChangedHelper sets it to a
        /// bool or DBNull, and the CheckedValue setter may store a CheckState.
        /// </summary>
        private object checkedValue = false;
        /// <summary>
        /// Colour the user asked for. The colour actually shown is the one SyncBackColor resolves
        /// and writes to base.BackColor.
        /// </summary>
        private System.Drawing.Color backColorInternal = System.Drawing.Color.Empty;
        /// <summary>
        /// Size recorded just before AutoSize is turned on, and restored when it is turned off.
        /// </summary>
        private System.Drawing.Size nonAutoSize = System.Drawing.Size.Empty;
        private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

        /// <summary>
        /// If license validation throws FileNotFoundException, the exception is caught and license
        /// stays null. Any other exception leaves the constructor.
        /// </summary>
        public UltraToggleEditorBase()
        {
            try
            {
                license = System.ComponentModel.LicenseManager.Validate(this.GetType(), this) as Infragistics.Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            // Without this style, WinForms rejects a transparent BackColor, and SyncBackColor may
            // assign one.
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
        }

        /// <summary>
        /// Elements hooked here have every mouse-down marked as eaten by Editor_MouseDown. The
        /// handler comes from the cached EditorMouseDownEventHandler, so every element shares one
        /// delegate instance.
        /// </summary>
        internal void HookIntoEditorMouseEvents(EmbeddableUIElementBase element)
        {
            element.MouseDown += EditorMouseDownEventHandler;
        }

        private EmbeddableMouseDownEventHandler EditorMouseDownEventHandler
        {
            get
            {
                if (editorMouseDownEventHandler == null)
                {
                    editorMouseDownEventHandler = new EmbeddableMouseDownEventHandler(Editor_MouseDown);
                }
                return editorMouseDownEventHandler;
            }
        }

        private void Editor_MouseDown(object sender, EmbeddableMouseDownEventArgs e)
        {
            // Marks the embeddable element's mouse-down message as eaten.
            e.EatMessage = true;
        }

        /// <summary>
        /// The editor event handlers are removed whether or not disposing is true, so the editor
        /// cannot call back into a disposed control. The cloned editor and main element are
        /// released as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (toggleEditor != null)
            {
                toggleEditor.BeforeCheckStateChanged -= new ToggleEditorBase.BeforeCheckStateChangedHandler(CheckEditor_BeforeCheckChanged);
                toggleEditor.AfterCheckStateChanged -= new ToggleEditorBase.AfterCheckStateChangedHandler(CheckEditor_AfterCheckChanged);
                toggleEditor.ValidateCheckState -= new ToggleEditorBase.ValidateCheckStateHandler(CheckEditor_ValidateCheckState);
                toggleEditor.BeforeEnterEditMode -= new System.ComponentModel.CancelEventHandler(CheckEditor_BeforeEnterEditMode);
                toggleEditor.AfterEnterEditMode -= new System.EventHandler(CheckEditor_AfterEnterEditMode);
                toggleEditor.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(CheckEditor_OnSubObjectPropChange);
                toggleEditor.ValueChanged -= new System.EventHandler(ToggleEditor_ValueChanged);
                toggleEditor.Dispose();
                toggleEditor = null;
            }
            if (providedEditor != null)
            {
                providedEditor.Dispose();
                providedEditor = null;
            }
            if (mainElement != null)
            {
                mainElement.Dispose();
                mainElement = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            // Focus is passed to the toggle editor before the base raises GotFocus.
            ToggleEditor.Focus();
            base.OnGotFocus(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char ch)
        {
            // A mnemonic is handled only when UseMnemonics is on and the character matches the
            // mnemonic in Text. In that case the control takes focus and toggles as if clicked. If
            // focusing fails, it returns false and the key is not treated as handled.
            if (UseMnemonics && System.Windows.Forms.Control.IsMnemonic(ch, Text))
            {
                if (Focus())
                {
                    DoCheck();
                    return true;
                }
                return false;
            }
            return base.ProcessMnemonic(ch);
        }

        protected override bool IsInputChar(char charCode)
        {
            // With Alt held, a character is not treated as input, so it can reach ProcessMnemonic.
            // Every other character is kept by this control.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt)
            {
                return false;
            }
            return true;
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The element is redrawn so that the enabled or disabled look takes effect.
            if (this.UIElement != null)
            {
                this.UIElement.DirtyChildElements();
            }
        }

        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The value is also recorded in BackColorInternal, whose setter calls
                // SyncBackColor, which assigns the resolved colour to the base BackColor.
                base.BackColor = value;
                BackColorInternal = value;
            }
        }

        /// <summary>
        /// The colour is resolved again once the control exists, so that styling information is
        /// applied to the base BackColor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SyncBackColor();
        }

        protected override void OnChangeUICues(System.Windows.Forms.UICuesEventArgs e)
        {
            base.OnChangeUICues(e);
            // Only a change in keyboard cues redraws the elements, because whether the mnemonic
            // underline shows (ShouldShowKeyboardCues) depends on it.
            if (e.ChangeKeyboard && ControlUIElement != null)
            {
                ControlUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Owner object created once by the subclass and shared by both editors, the accessibility
        /// child, GetPreferredSize's text measuring and OnKeyUp.
        /// </summary>
        internal EmbeddableEditorOwnerBase OwnerInfo
        {
            get
            {
                if (ownerInfo == null)
                {
                    ownerInfo = CreateEditorOwner();
                }
                return ownerInfo;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public EmbeddableEditorBase Editor
        {
            // Created on first access by cloning ToggleEditor with OwnerInfo. Later changes made
            // to ToggleEditor reach this clone only through SynchronizeEditorProperties or the
            // DataFilter setter.
            get
            {
                if (providedEditor == null)
                {
                    providedEditor = ToggleEditor.Clone(OwnerInfo) as ToggleEditorBase;
                }
                return providedEditor;
            }
        }

        internal bool IsDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }

        internal ToggleEditorBase ToggleEditor
        {
            get
            {
                // Created lazily so a subclass can decide the concrete editor. The handlers
                // attached here route the editor's notifications to this control's events and
                // state.
                if (toggleEditor == null)
                {
                    toggleEditor = CreateEditor();
                    toggleEditor.BeforeCheckStateChanged += new ToggleEditorBase.BeforeCheckStateChangedHandler(CheckEditor_BeforeCheckChanged);
                    toggleEditor.AfterCheckStateChanged += new ToggleEditorBase.AfterCheckStateChangedHandler(CheckEditor_AfterCheckChanged);
                    toggleEditor.ValidateCheckState += new ToggleEditorBase.ValidateCheckStateHandler(CheckEditor_ValidateCheckState);
                    toggleEditor.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(CheckEditor_BeforeEnterEditMode);
                    toggleEditor.AfterEnterEditMode += new System.EventHandler(CheckEditor_AfterEnterEditMode);
                    toggleEditor.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(CheckEditor_OnSubObjectPropChange);
                    toggleEditor.ValueChanged += new System.EventHandler(ToggleEditor_ValueChanged);
                }
                return toggleEditor;
            }
        }

        private void ToggleEditor_ValueChanged(object sender, System.EventArgs e)
        {
            // Every value change from the editor calls the SynchronizeRadioButtons hook with
            // tabbedInto false. That method is empty here.
            SynchronizeRadioButtons(false);
        }

        internal System.Drawing.Color ImageTransparentColorResolved
        {
            get
            {
                object cachedValue;
                // Served from the StyleUtils cache when a value is stored there. Otherwise
                // ImageTransparentColor is resolved and cached, with Transparent as the fallback.
                // The ImageTransparentColor setter clears the cache.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ImageTransparentColor, out cachedValue))
                {
                    cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.ImageTransparentColor, ImageTransparentColor, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent);
                }
                return (System.Drawing.Color)cachedValue;
            }
        }

        internal bool ShouldShowKeyboardCues
        {
            get
            {
                return ShowKeyboardCues;
            }
        }

        public override string Text
        {
            // Text is held by ToggleEditor, not by the base Control.
            get
            {
                return ToggleEditor.Text;
            }
            set
            {
                // Setting the same text does nothing. A different text is copied to the cloned
                // editor, the control is resized when AutoSize is on, and the elements are
                // redrawn. TextChanged and, when a UI Automation stub exists, a Name property
                // change are then raised.
                if (ToggleEditor.Text == value)
                {
                    return;
                }
                string oldText = ToggleEditor.Text;
                ToggleEditor.Text = value;
                SynchronizeEditorProperties();
                UpdateSize();
                ControlUIElement.DirtyChildElements(true);
                OnTextChanged(System.EventArgs.Empty);
                if (ultraCheckEditorUIAutomationStub != null)
                {
                    RaiseUIAutomationPropertyChangedEvent(Infragistics.Win.UIAutomation.AutomationPropertyIds.NamePropertyId, oldText, value, ultraCheckEditorUIAutomationStub.Provider);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_CheckState")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        public System.Windows.Forms.CheckState CheckState
        {
            get
            {
                // Outside edit mode, or while entering it, the state comes from the stored field.
                // Once the editor is fully in edit mode, its own state is used.
                if (!ToggleEditor.IsInEditMode || IsEnteringEditMode)
                {
                    return checkState;
                }
                return ToggleEditor.CheckState;
            }
            set
            {
                // Setting the current state returns here, before the enum check. Only a real
                // change can throw for an undefined value.
                if (CheckState == value)
                {
                    return;
                }
                if (!System.Enum.IsDefined(typeof(System.Windows.Forms.CheckState), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("CheckState", (int)value, typeof(System.Windows.Forms.CheckState));
                }
                // Outside edit mode the control runs the change itself. Inside edit mode it hands
                // the value to the editor, whose Before/After events come back through
                // CheckEditor_BeforeCheckChanged and CheckEditor_AfterCheckChanged.
                if (!ToggleEditor.IsInEditMode)
                {
                    System.ComponentModel.CancelEventArgs cancelArgs = new System.ComponentModel.CancelEventArgs(false);
                    // BeforeCheckStateChanged fires only when value differs from the stored field.
                    // That can be false when the getter returned the editor's state.
                    if (value != checkState)
                    {
                        ToggleEditorBase.BeforeCheckStateChangedHandler handler = (ToggleEditorBase.BeforeCheckStateChangedHandler)this.Events[EVENT_BEFORECHECKSTATECHANGED];
                        if (handler != null)
                        {
                            handler(this, cancelArgs);
                        }
                    }
                    // A cancelled change leaves checkState as it was and raises no After events.
                    // The redraw and CheckState property notification below still run.
                    if (!cancelArgs.Cancel)
                    {
                        checkState = value;
                    }
                    if (!cancelArgs.Cancel)
                    {
                        // Runs the shared event sequence: AfterCheckStateChanged,
                        // CheckStateChanged, possibly CheckedChanged, then CheckedValueChanged.
                        AfterCheckChangedHelper(value, new System.EventArgs());
                    }
                }
                else
                {
                    ToggleEditor.CheckState = value;
                }
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.CheckState);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_Checked")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        public bool Checked
        {
            get
            {
                System.Windows.Forms.CheckState currentState;
                // Picks the source the same way the CheckState getter does, except that
                // IsEnteringEditMode is not checked here. Any state other than Unchecked counts as
                // checked, so Indeterminate gives true.
                if (!ToggleEditor.IsInEditMode)
                {
                    currentState = checkState;
                }
                else
                {
                    currentState = ToggleEditor.CheckState;
                }
                return currentState != System.Windows.Forms.CheckState.Unchecked;
            }
            set
            {
                // Assigning Checked while Indeterminate: false calls CheckState = Unchecked, and
                // true matches the current value and returns at once, so Indeterminate stays.
                if (Checked == value)
                {
                    return;
                }
                if (value)
                {
                    CheckState = System.Windows.Forms.CheckState.Checked;
                }
                else
                {
                    CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
                ControlUIElement.DirtyChildElements(true);
                // The change also raises CheckState's own notification from its setter, so this
                // adds a second, Checked-specific one.
                NotifyPropChange(PropertyID.Checked);
            }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public object CheckedValue
        {
            get
            {
                // The stored value goes through the DataFilter in the EditorToOwner direction, so
                // a bound source sees the filtered form.
                return ToggleEditor.GetDataFilteredDestinationValue(checkedValue, ConversionDirection.EditorToOwner, OwnerInfo, this);
            }
            set
            {
                // The incoming value is first passed through the DataFilter in the OwnerToEditor
                // direction. The type rules below apply to the filtered result.
                value = ToggleEditor.GetDataFilteredDestinationValue(value, ConversionDirection.OwnerToEditor, OwnerInfo, this);
                if (value == checkedValue)
                {
                    return;
                }
                // Only bool, CheckState, DBNull and null are accepted. Any other type throws a
                // localized exception.
                if (!(value is bool) && value != System.DBNull.Value && value != null && !(value is System.Windows.Forms.CheckState))
                {
                    throw new System.Exception(Infragistics.Shared.SR.GetString("LER_Exception_UltraCheckEditor_Invalid_CheckedValue"));
                }
                // null is stored as DBNull. For example, true becomes Checked, DBNull or null
                // becomes Indeterminate, and a CheckState is used as given.
                object newCheckedValue = value ?? System.DBNull.Value;
                System.Windows.Forms.CheckState newCheckState;
                if (value is System.Windows.Forms.CheckState)
                {
                    newCheckState = (System.Windows.Forms.CheckState)value;
                }
                else if (newCheckedValue is bool)
                {
                    newCheckState = (bool)newCheckedValue ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                }
                else
                {
                    newCheckState = System.Windows.Forms.CheckState.Indeterminate;
                }
                CheckState = newCheckState;
                // If a BeforeCheckStateChanged handler cancelled the change, CheckState still
                // differs and the stored value is left alone. Otherwise the value overwrites what
                // AfterCheckChangedHelper wrote, so a CheckState stays a CheckState.
                if (CheckState == newCheckState)
                {
                    checkedValue = newCheckedValue;
                    NotifyPropChange(PropertyID.CheckedValue);
                    if (this.UIElement != null)
                    {
                        this.UIElement.DirtyChildElements();
                    }
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_CheckAlign")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public System.Drawing.ContentAlignment CheckAlign
        {
            get
            {
                return ToggleEditor.CheckAlign;
            }
            set
            {
                // A value equal to the current one returns before validation. A new valid
                // alignment goes to ToggleEditor, is copied to the cloned editor, and may change
                // the auto-size because GetPreferredSize lays out the glyph by CheckAlign.
                if (CheckAlign == value)
                {
                    return;
                }
                if (!System.Enum.IsDefined(typeof(System.Drawing.ContentAlignment), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("CheckAlign", (int)value, typeof(System.Drawing.ContentAlignment));
                }
                ToggleEditor.CheckAlign = value;
                SynchronizeEditorProperties();
                UpdateSize();
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.CheckAlign);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_Style")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public EditCheckStyle Style
        {
            get
            {
                return ToggleEditor.Style;
            }
            set
            {
                // Style changes the GetPreferredSize path: Check adds the glyph, and Button adds
                // button border widths. That is why the size is updated after the cloned editor is
                // synced.
                if (Style == value)
                {
                    return;
                }
                if (!System.Enum.IsDefined(typeof(EditCheckStyle), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("Style", (int)value, typeof(EditCheckStyle));
                }
                ToggleEditor.Style = value;
                SynchronizeEditorProperties();
                UpdateSize();
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.Style);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_Appearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public AppearanceBase Appearance
        {
            get
            {
                // The holder is made on first read and hooked to SubObjectPropChangeHandler, so
                // later edits of the returned appearance reach OnSubObjectPropChanged.
                if (appearanceHolder == null)
                {
                    appearanceHolder = new AppearanceHolder();
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return appearanceHolder.Appearance;
            }
            set
            {
                // Work is skipped only when a holder exists, already has an appearance and holds
                // this same value. Otherwise the value is stored and the background colour is
                // resolved again.
                if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance)
                {
                    if (appearanceHolder == null)
                    {
                        appearanceHolder = new AppearanceHolder();
                        appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    appearanceHolder.Appearance = value;
                    SyncBackColor();
                    NotifyPropChange(CheckEditorPropertyIds.Appearance);
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            // False when no holder was ever created, so reading this does not create one, unlike
            // reading Appearance.
            get
            {
                if (appearanceHolder != null)
                {
                    return appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool HasHotTrackingAppearance
        {
            get
            {
                return ToggleEditor.HasHotTrackingAppearance;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool HasCheckedAppearance
        {
            get
            {
                return ToggleEditor.HasCheckedAppearance;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_HotTrackingAppearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public AppearanceBase HotTrackingAppearance
        {
            get
            {
                return ToggleEditor.HotTrackingAppearance;
            }
            set
            {
                // The set is skipped when the value matches an appearance that exists, or when it
                // is null and none exists. CheckedAppearance uses the same rule.
                if (HasHotTrackingAppearance && HotTrackingAppearance == value || !HasHotTrackingAppearance && value == null)
                {
                    return;
                }
                ToggleEditor.HotTrackingAppearance = value;
                NotifyPropChange(PropertyID.HotTrackingAppearance);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_ImageTransparentColor")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public System.Drawing.Color ImageTransparentColor
        {
            get
            {
                return transparentColor;
            }
            set
            {
                // A change clears the StyleUtils cache so ImageTransparentColorResolved picks up
                // the new colour.
                if (value != transparentColor)
                {
                    transparentColor = value;
                    ControlUIElement.DirtyChildElements(true);
                    StyleUtils.DirtyCachedPropertyVals(this);
                    NotifyPropChange(PropertyID.ImageTransparentColor);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_CheckedAppearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public AppearanceBase CheckedAppearance
        {
            get
            {
                return ToggleEditor.CheckedAppearance;
            }
            set
            {
                if (HasCheckedAppearance && CheckedAppearance == value || !HasCheckedAppearance && value == null)
                {
                    return;
                }
                ToggleEditor.CheckedAppearance = value;
                NotifyPropChange(PropertyID.CheckedAppearance);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_UseMnemonics")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool UseMnemonics
        {
            get
            {
                return useMnemonics;
            }
            set
            {
                if (value != useMnemonics)
                {
                    useMnemonics = value;
                    NotifyPropChange(PropertyID.UseMnemonics);
                    if (this.UIElement != null)
                    {
                        this.UIElement.DirtyChildElements(true);
                    }
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeUseMnemonics()
        {
            // defaultUseMnemonics is a static readonly false, so this serializes only when
            // mnemonics are turned on.
            return UseMnemonics != defaultUseMnemonics;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetUseMnemonics()
        {
            UseMnemonics = defaultUseMnemonics;
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_ButtonStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.DefaultValue(UIElementButtonStyle.Default)]
        public UIElementButtonStyle ButtonStyle
        {
            get
            {
                return buttonStyle;
            }
            set
            {
                // The enum is checked only for a new value. The redraw is skipped while no handle
                // exists.
                if (buttonStyle != value)
                {
                    if (!System.Enum.IsDefined(typeof(UIElementButtonStyle), value))
                    {
                        throw new System.ComponentModel.InvalidEnumArgumentException("ButtonStyle", (int)value, typeof(UIElementButtonStyle));
                    }
                    buttonStyle = value;
                    if (IsHandleCreated)
                    {
                        this.UIElement.DirtyChildElements();
                    }
                    NotifyPropChange(PropertyID.ButtonStyle);
                }
            }
        }

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
                // StyleUtils merges the explicit ButtonStyle with the main style role. Button is
                // the fallback when neither gives a style.
                return StyleUtils.GetResolvedButtonStyle(this, StyleUtils.GetMainRole(this), buttonStyle, UIElementButtonStyle.Button);
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "")]
        public System.Drawing.Color BackColorInternal
        {
            get
            {
                return backColorInternal;
            }
            set
            {
                // Only a changed value triggers SyncBackColor.
                if (value != backColorInternal)
                {
                    backColorInternal = value;
                    SyncBackColor();
                }
            }
        }

        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolves for the current CheckState, so the checked or indeterminate appearance
            // applies when it exists.
            ResolveAppearance(ref appearance, ref requestedProps, CheckState);
        }

        public virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, System.Windows.Forms.CheckState checkState)
        {
            // A state-specific appearance is merged first, so its properties take precedence over
            // the control Appearance and the style role. At most one of the checked and
            // indeterminate appearances applies.
            if (requestedProps != 0 && checkState == System.Windows.Forms.CheckState.Checked && ToggleEditor.HasCheckedAppearance)
            {
                ToggleEditor.CheckedAppearance.MergeData(ref appearance, ref requestedProps);
            }
            else if (requestedProps != 0 && checkState == System.Windows.Forms.CheckState.Indeterminate && ToggleEditor.HasIndeterminateAppearance)
            {
                ToggleEditor.IndeterminateAppearance.MergeData(ref appearance, ref requestedProps);
            }
            // The style role can be consulted before the control Appearance, after it, or both, as
            // the resolution order decides. A null role is skipped in both places.
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
            Infragistics.Win.AppStyling.UIRole mainRole = StyleUtils.GetMainRole(this);
            if (resolutionOrder.UseStyleBefore && mainRole != null)
            {
                mainRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            if (requestedProps != 0 && HasAppearance && resolutionOrder.UseControlInfo)
            {
                this.Appearance.MergeData(ref appearance, ref requestedProps);
            }
            if (resolutionOrder.UseStyleAfter && mainRole != null)
            {
                mainRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            // When nothing set the vertical text alignment, it defaults to Middle and the flag is
            // cleared so callers see it as resolved.
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
        }

        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // A single delegate instance is created and reused for every AppearanceHolder
                // hook.
                if (subObjectPropChangeHandler == null)
                {
                    subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
                }
                return subObjectPropChangeHandler;
            }
        }

        protected void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Changes made before the control is created are ignored. Only changes from the
            // control's root Appearance resize and redraw it.
            if (!Created)
            {
                return;
            }
            if (HasAppearance && propChangeInfo.Source == appearanceHolder.RootAppearance)
            {
                UpdateSize();
                ControlUIElement.DirtyChildElements();
                NotifyPropChange(CheckEditorPropertyIds.Appearance, propChangeInfo);
            }
        }

        internal virtual void SynchronizeEditorProperties()
        {
            // Copies only CheckAlign, Style and Text from ToggleEditor to the cloned editor.
            // Reading Editor here creates the clone if it does not exist yet.
            ToggleEditorBase editor = Editor as ToggleEditorBase;
            if (editor == null)
            {
                return;
            }
            editor.CheckAlign = ToggleEditor.CheckAlign;
            editor.Style = ToggleEditor.Style;
            editor.Text = ToggleEditor.Text;
        }

        /// <summary>
        /// Toggles the way a click does: Unchecked and Indeterminate both go to Checked, and
        /// Checked goes to Unchecked. Indeterminate is never produced here. Each assignment goes
        /// through the CheckState setter, so Before/After events and cancellation apply.
        /// </summary>
        internal virtual void DoCheck()
        {
            if (CheckState == System.Windows.Forms.CheckState.Unchecked)
            {
                CheckState = System.Windows.Forms.CheckState.Checked;
                return;
            }
            if (CheckState == System.Windows.Forms.CheckState.Indeterminate)
            {
                CheckState = System.Windows.Forms.CheckState.Checked;
                return;
            }
            CheckState = System.Windows.Forms.CheckState.Unchecked;
        }

        internal void OnAppStyleChanged()
        {
            SyncBackColor();
        }

        private void CheckEditor_OnSubObjectPropChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Repaints only when a window handle exists. The change notification is forwarded
            // either way.
            if (IsHandleCreated)
            {
                Invalidate();
            }
            NotifyPropChange(propChangeInfo.PropId, propChangeInfo.Trigger);
        }

        private void CheckEditor_BeforeCheckChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The editor's cancel args are passed straight to this control's
            // BeforeCheckStateChanged handlers, so a handler that cancels stops the editor's
            // change.
            ToggleEditorBase.BeforeCheckStateChangedHandler handler = (ToggleEditorBase.BeforeCheckStateChangedHandler)this.Events[EVENT_BEFORECHECKSTATECHANGED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Shared by direct CheckState sets and editor-driven changes. The field is stored first,
        /// so every handler below reads the new state. For example, Checked to Indeterminate raises
        /// AfterCheckStateChanged and CheckStateChanged, but not CheckedChanged, since Checked
        /// stays true. checkedValue then becomes DBNull and CheckedValueChanged fires.
        /// </summary>
        private void AfterCheckChangedHelper(System.Windows.Forms.CheckState newVal, System.EventArgs e)
        {
            checkState = newVal;
            ToggleEditorBase.AfterCheckStateChangedHandler handler = (ToggleEditorBase.AfterCheckStateChangedHandler)this.Events[EVENT_AFTERCHECKSTATECHANGED];
            if (handler != null)
            {
                handler(this, e);
            }
            OnCheckStateChanged();
            // lastCheckedValue stops CheckedChanged from being raised for a move between Checked
            // and Indeterminate, which does not change the bool.
            if (lastCheckedValue != Checked)
            {
                OnCheckedChanged();
            }
            lastCheckedValue = Checked;
            // CheckedValueChanged is raised on every run, even when the derived checkedValue
            // equals the previous one.
            System.Windows.Forms.CheckState currentState = CheckState;
            if (currentState == System.Windows.Forms.CheckState.Indeterminate)
            {
                checkedValue = System.DBNull.Value;
            }
            else
            {
                checkedValue = currentState == System.Windows.Forms.CheckState.Checked;
            }
            OnCheckedValueChanged();
        }

        private void CheckEditor_AfterCheckChanged(object sender, System.EventArgs e)
        {
            // Reads the editor's state because this is raised while the editor is in edit mode and
            // holds the new state.
            AfterCheckChangedHelper(ToggleEditor.CheckState, e);
        }

        internal void CheckEditor_ValidateCheckState(object sender, ValidateCheckStateEventArgs e)
        {
            // Forwards validation to the control's ValidateCheckState handlers with the same args,
            // so changes they make reach the editor.
            ToggleEditorBase.ValidateCheckStateHandler handler = (ToggleEditorBase.ValidateCheckStateHandler)this.Events[EVENT_VALIDATECHECKSTATE];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_BeforeCheckStateChanged")]
        public event ToggleEditorBase.BeforeCheckStateChangedHandler BeforeCheckStateChanged
        {
            // All events below are stored in the Events list under static keys. The On* methods
            // and the forwarding handlers look them up by the same keys.
            add
            {
                this.Events.AddHandler(EVENT_BEFORECHECKSTATECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORECHECKSTATECHANGED, value);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_AfterCheckStateChanged")]
        public event ToggleEditorBase.AfterCheckStateChangedHandler AfterCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERCHECKSTATECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERCHECKSTATECHANGED, value);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_ValidateCheckState")]
        public event ToggleEditorBase.ValidateCheckStateHandler ValidateCheckState
        {
            add
            {
                this.Events.AddHandler(EVENT_VALIDATECHECKSTATE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_VALIDATECHECKSTATE, value);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_CheckedChanged")]
        public event System.EventHandler CheckedChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_CHECKEDCHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_CHECKEDCHANGED, value);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_CheckedValueChanged")]
        public event System.EventHandler CheckedValueChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_CHECKEDVALUECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_CHECKEDVALUECHANGED, value);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_E_AfterCheckStateChanged")]
        public event System.EventHandler CheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_CHECKSTATECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_CHECKSTATECHANGED, value);
            }
        }

        protected virtual void OnCheckStateChanged()
        {
            System.EventHandler handler = (System.EventHandler)this.Events[EVENT_CHECKSTATECHANGED];
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged()
        {
            System.EventHandler handler = (System.EventHandler)this.Events[EVENT_CHECKEDCHANGED];
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedValueChanged()
        {
            System.EventHandler handler = (System.EventHandler)this.Events[EVENT_CHECKEDVALUECHANGED];
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeCheckState()
        {
            return CheckState != defaultCheckState;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeCheckAlign()
        {
            return CheckAlign != defaultCheckAlign;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeChecked()
        {
            // Since the default Checked is false, Checked is serialized only when true.
            return Checked;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeStyle()
        {
            return Style != defaultStyle;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeAppearance()
        {
            if (HasAppearance)
            {
                // A holder that exists may still decline serialization if it holds only default
                // values.
                return appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeHotTrackingAppearance()
        {
            return ToggleEditor.ShouldSerializeHotTrackingAppearance();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool ShouldSerializeCheckedAppearance()
        {
            return ToggleEditor.ShouldSerializeCheckedAppearance();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetCheckState()
        {
            CheckState = defaultCheckState;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetCheckAlign()
        {
            CheckAlign = defaultCheckAlign;
        }

        protected bool ShouldSerializeImageTransparentColor()
        {
            return transparentColor != System.Drawing.Color.Transparent;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetImageTransparentColor()
        {
            ImageTransparentColor = System.Drawing.Color.Transparent;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetChecked()
        {
            Checked = defaultChecked;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            Style = defaultStyle;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Does nothing when no appearance exists. Otherwise the holder is reset, a property
            // change is raised and the control is repainted.
            if (HasAppearance)
            {
                appearanceHolder.Reset();
                NotifyPropChange(CheckEditorPropertyIds.Appearance);
                Invalidate();
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetCheckedAppearance()
        {
            if (HasCheckedAppearance)
            {
                ToggleEditor.ResetCheckedAppearance();
                NotifyPropChange(PropertyID.CheckedAppearance);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetHotTrackingAppearance()
        {
            if (HasHotTrackingAppearance)
            {
                ToggleEditor.ResetHotTrackingAppearance();
                NotifyPropChange(PropertyID.HotTrackingAppearance);
            }
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            // Keys count as input when ToggleEditor says so. OnKeyUp uses the same test.
            return ToggleEditor.IsInputKey(keyData);
        }

        [System.ComponentModel.DesignOnly(true)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.ParenthesizePropertyName(true)]
        [System.ComponentModel.Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object About
        {
            get
            {
                // Always null. The property exists so the designer can attach the about-dialog
                // editor.
                return null;
            }
        }

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get
            {
                return license;
            }
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // A key-up is passed to the owner only for keys the editor accepts as input.
            if (ToggleEditor.IsInputKey(e.KeyData))
            {
                OwnerInfo.RaiseKeyUp(e);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // Initial size of 120 by 20 from the static fields below.
                return new System.Drawing.Size(defaultControlWidth, defaultControlHeight);
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public UIElement UIElement
        {
            get
            {
                return ControlUIElement;
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraEditorControl_P_DataFilter")]
        public IEditorDataFilter DataFilter
        {
            get
            {
                IEditorDataFilter dataFilter = ToggleEditor.DataFilter;
                return dataFilter;
            }
            set
            {
                // A value already on ToggleEditor is ignored. A new one goes to the cloned Editor
                // first, creating it if needed, and then to ToggleEditor, so the two filter alike.
                if (value == ToggleEditor.DataFilter)
                {
                    return;
                }
                Editor.DataFilter = value;
                ToggleEditor.DataFilter = value;
                NotifyPropChange(PropertyID.DataFilter);
            }
        }

        protected internal virtual void OnEditorAccessibleEventOccurred(System.Windows.Forms.AccessibleEvents eventId)
        {
            // No notifications are sent before the window handle exists. Only Reorder and
            // ValueChange are passed on.
            if (!IsHandleCreated)
            {
                return;
            }
            if (eventId == System.Windows.Forms.AccessibleEvents.Reorder || eventId == System.Windows.Forms.AccessibleEvents.ValueChange)
            {
                AccessibilityNotifyClients(eventId, -1);
                if (eventId == System.Windows.Forms.AccessibleEvents.ValueChange)
                {
                    // A value change is also announced as a state change, plus a UI Automation
                    // toggle-state change from UIAGetPreviousCheckState to the current state.
                    AccessibilityNotifyClients(System.Windows.Forms.AccessibleEvents.StateChange, -1);
                    RaiseUIAutomationPropertyChangedEvent(Infragistics.Win.UIAutomation.AutomationPropertyIds.TogglePatternToggleStatePropertyId, Infragistics.Win.UIAutomation.Utilities.ConvertCheckStateToToggleState(UIAGetPreviousCheckState()), Infragistics.Win.UIAutomation.Utilities.ConvertCheckStateToToggleState(CheckState), null);
                }
            }
        }

        internal bool IsEnteringEditMode
        {
            get
            {
                return isEnteringEditMode;
            }
        }

        private void CheckEditor_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A BeforeEnterEditMode that has already been cancelled leaves the flag false, so
            // CheckState keeps reading the editor after edit mode is entered.
            isEnteringEditMode = !e.Cancel;
        }

        private void CheckEditor_AfterEnterEditMode(object sender, System.EventArgs e)
        {
            isEnteringEditMode = false;
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_GlyphStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.Obsolete("The GlyphStyle property has been replaced by the GlyphInfo property.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public GlyphStyle GlyphStyle
        {
            get
            {
                return glyphStyle;
            }
            set
            {
                if (glyphStyle == value)
                {
                    return;
                }
                glyphStyle = value;
                StyleUtils.DirtyCachedPropertyVals(this);
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.GlyphStyle);
                // The old GlyphStyle sets GlyphInfo: Default clears it, Standard and Office2007
                // pick predefined check box glyphs, and any other value leaves GlyphInfo
                // unchanged.
                switch (glyphStyle)
                {
                    case Infragistics.Win.UltraWinEditors.GlyphStyle.Default:
                        ResetGlyphInfo();
                        return;
                    case Infragistics.Win.UltraWinEditors.GlyphStyle.Standard:
                        GlyphInfo = UIElementDrawParams.StandardCheckBoxGlyphInfo;
                        return;
                    case Infragistics.Win.UltraWinEditors.GlyphStyle.Office2007:
                        GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
                        return;
                    default:
                        return;
                }
            }
        }

        protected bool ShouldSerializeGlyphStyle()
        {
            return glyphStyle != Infragistics.Win.UltraWinEditors.GlyphStyle.Default;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetGlyphStyle()
        {
            this.GlyphStyle = Infragistics.Win.UltraWinEditors.GlyphStyle.Default;
        }

        internal GlyphStyle GlyphStyleResolved
        {
            get
            {
                object cachedValue;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GlyphStyle, out cachedValue))
                {
                    // Resolved through StyleUtils from GlyphStyle, with Default as the fallback,
                    // and cached until a setter calls DirtyCachedPropertyVals.
                    cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GlyphStyle, this.GlyphStyle, Infragistics.Win.UltraWinEditors.GlyphStyle.Default, Infragistics.Win.UltraWinEditors.GlyphStyle.Default);
                }
                return (GlyphStyle)cachedValue;
            }
        }

        private void SyncBackColor()
        {
            // Takes the check-editor role and resolution order from StyleUtils. The control
            // Appearance is passed only when it exists, so reading it here does not create a
            // holder.
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.UltraCheckEditor);
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
            AppearanceBase appearance;
            if (!HasAppearance)
            {
                appearance = null;
            }
            else
            {
                appearance = this.Appearance;
            }
            // The colour is resolved from the style role, the resolution order, the Appearance if
            // one exists, and BackColorInternal. It is assigned to the base BackColor, so
            // BackColorInternal keeps the user's own colour.
            base.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor(role, resolutionOrder, appearance, BackColorInternal);
        }

        [System.ComponentModel.Editor("Infragistics.Win.SupportDialogs.Glyphs.Design.CheckBoxGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_GlyphInfo")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public virtual GlyphInfoBase GlyphInfo
        {
            get
            {
                return glyphInfo;
            }
            set
            {
                // A new glyph clears the style cache, re-measures under AutoSize, and redraws.
                if (glyphInfo == value)
                {
                    return;
                }
                glyphInfo = value;
                StyleUtils.DirtyCachedPropertyVals(this);
                UpdateSize();
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.GlyphInfo);
            }
        }

        protected bool ShouldSerializeGlyphInfo()
        {
            // A null GlyphInfo is the default, so any set glyph is serialized.
            return glyphInfo != null;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetGlyphInfo()
        {
            GlyphInfo = null;
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                if (value == AutoSize)
                {
                    return;
                }
                // The current size is saved before base AutoSize is switched on. Switching off
                // restores it when both sides are non-negative.
                if (value)
                {
                    nonAutoSize = Size;
                }
                base.AutoSize = value;
                if (value)
                {
                    UpdateSize();
                }
                else if (nonAutoSize.Width >= 0 && nonAutoSize.Height >= 0)
                {
                    Size = nonAutoSize;
                }
                NotifyPropChange(PropertyID.AutoSize);
            }
        }

        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            // Without AutoSize the base result is used. With it, the size is built from the image,
            // the text, the glyph or button borders and the touch minimum, then clamped to
            // MinimumSize and MaximumSize.
            if (!AutoSize)
            {
                return base.GetPreferredSize(proposedSize);
            }
            int height = -1;
            int width = -1;
            AppearanceData appearance = default(AppearanceData);
            // Only the font and image properties are resolved, because only they affect the
            // measured size.
            AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
            ResolveAppearance(ref appearance, ref requestedProps);
            System.Drawing.Font font = Font;
            System.Drawing.Font createdFont = appearance.CreateFont(font);
            if (createdFont != null)
            {
                font = createdFont;
            }
            System.Drawing.Image image = appearance.GetImage(null);
            if (image != null)
            {
                // The image adds 4 pixels of padding in each direction.
                height = image.Height + 4;
                width += image.Width + 4;
            }
            if (!string.IsNullOrEmpty(Text))
            {
                System.Drawing.Graphics graphics = OwnerInfo.GetCachedGraphics(this);
                try
                {
                    // For example, text measuring 50 by 15 with no image gives width -1 + 54 = 53
                    // and height 19. A 13 by 13 glyph at MiddleLeft then makes the width 53 + 13 +
                    // 2 = 68, and the height stays 19.
                    System.Drawing.Size textSize = DrawUtility.MeasureString(graphics, Text, font, OwnerInfo, this).ToSize();
                    width += textSize.Width + 4;
                    height = System.Math.Max(height, textSize.Height + 4);
                }
                finally
                {
                    if (createdFont != null)
                    {
                        createdFont.Dispose();
                    }
                    OwnerInfo.ReleaseCachedGraphics(graphics);
                }
            }
            if (Style == EditCheckStyle.Check)
            {
                // The glyph size is asked for with no element, then again with the embeddable
                // element when the control element has one, so the element's settings can change
                // it.
                System.Drawing.Size glyphSize = UIElementDrawParams.GetGlyphSize(GlyphType.CheckBox, null);
                if (ControlUIElement != null)
                {
                    EmbeddableUIElementBase embeddableElement = ControlUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                    if (embeddableElement != null)
                    {
                        glyphSize = UIElementDrawParams.GetGlyphSize(GlyphType.CheckBox, embeddableElement);
                    }
                }
                // Left and right alignments put the glyph beside the text, adding width. TopCenter
                // and BottomCenter stack it, adding height. MiddleCenter doubles the height before
                // adding the glyph.
                switch (CheckAlign)
                {
                    case System.Drawing.ContentAlignment.TopLeft:
                    case System.Drawing.ContentAlignment.TopRight:
                    case System.Drawing.ContentAlignment.MiddleLeft:
                    case System.Drawing.ContentAlignment.MiddleRight:
                    case System.Drawing.ContentAlignment.BottomLeft:
                    case System.Drawing.ContentAlignment.BottomRight:
                        width += glyphSize.Width + DefaultElementPadding;
                        height = System.Math.Max(height, glyphSize.Height);
                        break;
                    case System.Drawing.ContentAlignment.TopCenter:
                    case System.Drawing.ContentAlignment.BottomCenter:
                        height += glyphSize.Height + DefaultElementPadding;
                        width = System.Math.Max(width, glyphSize.Width);
                        break;
                    case System.Drawing.ContentAlignment.MiddleCenter:
                        height *= 2;
                        height += glyphSize.Height + DefaultElementPadding;
                        width = System.Math.Max(width, glyphSize.Width);
                        break;
                }
            }
            else if (Style == EditCheckStyle.Button)
            {
                // Button style has no glyph. It adds the resolved button style's border widths
                // around the content instead.
                UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(ButtonStyleResolved, UIElementButtonState.Indeterminate);
                width += borderWidths.Left + borderWidths.Right;
                height += borderWidths.Bottom + borderWidths.Top;
            }
            bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);
            // When touch metrics are on, each dimension is at least the optimal touch element
            // size.
            if (touchMetricsEnabled)
            {
                System.Drawing.Size touchSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(this, Infragistics.Win.Touch.TouchElementSizes.Optimal);
                height = System.Math.Max(height, touchSize.Height);
                width = System.Math.Max(width, touchSize.Width);
            }
            System.Drawing.Size preferredSize = new System.Drawing.Size(width, height);
            ApplyBoundsConstraints(ref preferredSize);
            return preferredSize;
        }

        private void ApplyBoundsConstraints(ref System.Drawing.Size proposedSize)
        {
            System.Drawing.Size minimumSize = MinimumSize;
            System.Drawing.Size maximumSize = MaximumSize;
            // A MaximumSize dimension of 0 means no limit. The minimum is applied after the
            // maximum, so it wins when they conflict. For example, width 300 with a maximum of 200
            // and minimum of 0 gives 200.
            if (maximumSize.Width == 0)
            {
                maximumSize.Width = int.MaxValue;
            }
            if (maximumSize.Height == 0)
            {
                maximumSize.Height = int.MaxValue;
            }
            proposedSize.Width = System.Math.Max(minimumSize.Width, System.Math.Min(proposedSize.Width, maximumSize.Width));
            proposedSize.Height = System.Math.Max(minimumSize.Height, System.Math.Min(proposedSize.Height, maximumSize.Height));
        }

        internal void UpdateSize()
        {
            // Does nothing unless AutoSize is on and no ISupportInitialize batch is open. EndInit
            // runs it once the batch closes.
            if (AutoSize && !isInitializing)
            {
                // Assigning Size here makes WinForms relayout the control to the preferred size.
                Size = GetPreferredSize(Size);
            }
        }

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
            isInitializing = true;
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            isInitializing = false;
            // Clears the flag before resizing, since UpdateSize skips work while it is set.
            UpdateSize();
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCheckEditor_P_BorderStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [System.ComponentModel.Bindable(false)]
        public UIElementBorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                // Unlike the other enum properties, validation comes before the equality check, so
                // even an unchanged undefined value throws.
                if (!System.Enum.IsDefined(typeof(UIElementBorderStyle), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("BorderStyle", (int)value, typeof(UIElementBorderStyle));
                }
                if (value != borderStyle)
                {
                    borderStyle = value;
                    ControlUIElementBase controlElement = ControlUIElement;
                    if (controlElement != null)
                    {
                        controlElement.DirtyChildElements();
                    }
                    NotifyPropChange(PropertyID.BorderStyle);
                }
            }
        }

        protected bool ShouldSerializeBorderStyle()
        {
            return borderStyle != UIElementBorderStyle.None;
        }

        public void ResetBorderStyle()
        {
            BorderStyle = UIElementBorderStyle.None;
        }

        protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
        {
            // Touch metrics change the preferred size. Both the control's editor and the cloned
            // Editor are told about the new setting, and reading Editor creates the clone if
            // needed.
            UpdateSize();
            bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);
            ToggleEditor.OnTouchMetricsChanged(touchMetricsEnabled);
            Editor.OnTouchMetricsChanged(touchMetricsEnabled);
            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }

        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            UpdateSize();
            bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);
            ToggleEditor.OnTouchMetricsChanged(touchMetricsEnabled);
            Editor.OnTouchMetricsChanged(touchMetricsEnabled);
            base.OnTouchProviderStateChange(invalidate);
        }

        /// <summary>
        /// Empty hook called from ToggleEditor_ValueChanged. A subclass can override it.
        /// </summary>
        internal virtual void SynchronizeRadioButtons(bool tabbedInto)
        {
        }

        /// <summary>
        /// Default for UseMnemonics, also read by ShouldSerializeUseMnemonics and
        /// ResetUseMnemonics.
        /// </summary>
        private static readonly bool defaultUseMnemonics = false;
        /// <summary>
        /// Unique keys for this control's entries in the Events list.
        /// </summary>
        private static readonly object EVENT_BEFORECHECKSTATECHANGED = new object();
        private static readonly object EVENT_AFTERCHECKSTATECHANGED = new object();
        private static readonly object EVENT_VALIDATECHECKSTATE = new object();
        private static readonly object EVENT_CHECKEDCHANGED = new object();
        private static readonly object EVENT_CHECKEDVALUECHANGED = new object();
        private static readonly object EVENT_CHECKSTATECHANGED = new object();
        private static readonly int defaultControlWidth = 120;
        private static readonly int defaultControlHeight = 20;

        /// <summary>
        /// Stub passed to the base UI Automation provider support with the control, its toggle
        /// editor and the editor owner.
        /// </summary>
        internal class UltraToggleEditorUIAutomationStub : Infragistics.Win.UIAutomation.Stubs.EditorControlUIAProviderStub
        {
            internal UltraToggleEditorUIAutomationStub(UltraToggleEditorBase ultraCheckEditor, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner)
                : base(ultraCheckEditor, editor, editorOwner)
            {
            }

            internal UltraToggleEditorBase UltraToggleEditorBase
            {
                get
                {
                    // Null when UltraControl is not an UltraToggleEditorBase.
                    return UltraControl as UltraToggleEditorBase;
                }
            }
        }

        /// <summary>
        /// Accessibility object that exposes one child, the toggle editor's accessible object, and
        /// adds the check state to the control's state.
        /// </summary>
        protected class UltraToggleEditorAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
        {
            private System.Windows.Forms.AccessibleObject editor;

            public UltraToggleEditorAccessibleObject(UltraToggleEditorBase ownerControl)
                : base(ownerControl)
            {
            }

            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                if (index == 0)
                {
                    // The child is created on first request from the owner's ToggleEditor and
                    // OwnerInfo, then reused. Any index other than 0 goes to the base.
                    if (editor == null)
                    {
                        UltraToggleEditorBase ownerControl = (UltraToggleEditorBase)Owner;
                        editor = ownerControl.ToggleEditor.CreateAccessibilityInstance(this, ownerControl.OwnerInfo, Owner);
                    }
                    return editor;
                }
                return base.GetChild(index);
            }

            public override int GetChildCount()
            {
                // Always reports one child, the editor object that GetChild(0) returns.
                return 1;
            }

            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    System.Windows.Forms.AccessibleStates states = base.State;
                    System.Windows.Forms.CheckState ownerCheckState = ((UltraToggleEditorBase)Owner).CheckState;
                    // Checked adds the Checked flag and Indeterminate adds Mixed. Unchecked adds
                    // neither.
                    if (ownerCheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        states |= System.Windows.Forms.AccessibleStates.Checked;
                    }
                    else if (ownerCheckState == System.Windows.Forms.CheckState.Indeterminate)
                    {
                        states |= System.Windows.Forms.AccessibleStates.Mixed;
                    }
                    return states;
                }
            }

            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                // Focus questions are handed to the editor child.
                return GetChild(0).GetFocused();
            }

            public override string Name
            {
                get
                {
                    string name = base.Name;
                    // When no name comes from the base, the editor child's name is used.
                    if (name == null)
                    {
                        name = GetChild(0).Name;
                    }
                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }
        }
    }
}
