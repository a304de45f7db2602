namespace Infragistics.Win.UltraWinEditors
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling.Definitions;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Layout;
    using Infragistics.Win.UltraMessageBox;

    /// <summary>
    /// An editor control that displays TimeSpans.
    /// </summary>
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [ToolboxBitmap(typeof(UltraTimeSpanEditor), "ToolboxBitmaps.CLR2.UltraTimeSpanEditor.png")]
    [Designer("Infragistics.Win.UltraWinEditors.UltraTimeSpanEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [ProductLicense("UltraTimeSpanEditor")]
    [LocalizedDescription("LD_UltraTimeSpanEditor")]
    [DefaultProperty("Value")]
    [DefaultBindingProperty("Value")]
    public class UltraTimeSpanEditor : UltraTextEditor, IProvidesEmbeddableEditor, Infragistics.Shared.IUltraLicensedComponent
    {
        #region Private variables

        private UltraLicense _license = null;

        private FormattedTimeSpan? _value = null;

        private TimeSpanEditor _editor = null;
        TimeSpanEditor providedEditor = null;        

        private TimeSpanFormatInfo _formatInfo = null;

        private TimeSpan _minValue = TimeSpanEditor.MinValue;
        private TimeSpan _maxValue = TimeSpanEditor.MaxValue;

        TimeSpanEditorOwner editorOwner;

        private static readonly FormattedTimeSpan DefaultValue = FormattedTimeSpan.Empty;

        #endregion //Private variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraTimeSpanEditor"/> class.
        /// </summary>
        public UltraTimeSpanEditor()
        {
            try
            {
                _license = LicenseManager.Validate(typeof(UltraTimeSpanEditor), this) as UltraLicense;
            }
            catch (FileNotFoundException)
            {
                // ignore: design time usage issue
            }
            this.editorOwner = new TimeSpanEditorOwner(this);
        }

        #endregion //Constructor

        #region Events

        #region EVENT_ValidationError

        private static readonly object EVENT_ValidationError = new object();

        /// <summary>
        /// Occurs when validation fails.
        /// </summary>
        [LocalizedDescription("LD_UltraTimeSpanEditor_E_ValidationError")]
        public event TimeSpanEditorValidationErrorHandler ValidationError
        {
            add { this.Events.AddHandler(EVENT_ValidationError, value); }
            remove { this.Events.RemoveHandler(EVENT_ValidationError, value); }
        }

        /// <summary>
        /// Raises the <see cref="ValidationError"/> event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnValidationError(TimeSpanEditorValidationErrorEventArgs e)
        {
            TimeSpanEditorValidationErrorHandler onValidationError = (TimeSpanEditorValidationErrorHandler)this.Events[EVENT_ValidationError];
            if (onValidationError != null)
                onValidationError(this, e);
        }

        #endregion //EVENT_ValidationError

        #endregion // Events

        #region Base Class Overrides

        #region NotSupported

        /// <summary>
        /// Unsupported. Gets or sets a value indicating whether the Tab key inserts a tab character into the Text property instead of moving the focus to the next control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AcceptsTab
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets a value indicating whether pressing the ENTER key in a multiline edit control creates a new line of text in the control or activates the default button for the form.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AcceptsReturn
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets a value indicating whether this is a multiline text box control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Multiline
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets the character to be displayed in place of the actual characters that are typed into a single-line edit control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override char PasswordChar
        {
            get { return '\0'; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets which scroll bars appear on a multiline text box control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Windows.Forms.ScrollBars Scrollbars
        {
            get { return ScrollBars.None; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets a reference to an object capable of implementing spell checking functionality in this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellChecker
        {
            get { return null; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unsupported. Gets or sets a value indicating how the control wraps words at the end of a line of text in a multiline editor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool WordWrap
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        #endregion // NotSupported


        #region Editor

        /// <summary>
        /// Returns the current editor (read-only).
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>Editor</b> property can be used to obtain the <see cref="TimeSpanEditor"/> that provides the editing functionality of the control.</p>
        /// </remarks>
        public override EmbeddableEditorBase Editor
        {
            get
            {
                // Returns the single lazily created editor owned by this control, which is
                // separate from the editor handed to hosts.
                return this.CreateEditorWithText() as TimeSpanEditor;
            }
        }

        EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
        {
            get
            {
                // Hosts get their own editor instance, so embedding it elsewhere does not share
                // edit state with the control's editor.
                return this.ProvidedTimeSpanEditor;
            }
        }

        internal TimeSpanEditor ProvidedTimeSpanEditor
        {
            get
            {
                if (this.providedEditor == null)
                    this.providedEditor = new TimeSpanEditor(editorOwner);

                // Spin-button visibility is copied on every access, so the provided editor follows
                // the control even if the setting changed before it existed.
                this.SyncEditorProperties();
                return this.providedEditor;
            }
        }

        private void SyncEditorProperties()
        {
            if (this._editor != null && providedEditor != null)
            {
                providedEditor.SpinButtonVisible = _editor.SpinButtonVisible;
            }
        }
        #endregion // Editor

        #region Value

        /// <summary>
        /// Returns or sets the value of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(true)]
        public override object Value
        {
            get
            {
                TimeSpan returnValue = TimeSpan.MinValue;

                TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                // Reads the editor's value only during an active, valid edit that has finished
                // entering edit mode; in every other case the stored _value is reported, so
                // invalid typed text never leaks out.
                if (editor.IsInEditMode && !editor.IsEnteringEditMode && editor.IsValid)
                {
                    if (editor.Value == null)
                    {
                        if (!this.Nullable)
                        {
                            // A non-nullable control never reports null; an emptied editor reads
                            // as zero in the current Format.
                            return new FormattedTimeSpan(TimeSpan.Zero, this.Format);
                        }
                        return null;
                    }

                    if (editor.Value is FormattedTimeSpan)
                    {
                        return (FormattedTimeSpan)editor.Value;
                    }

                    if (editor.Value is TimeSpan)
                    {
                        returnValue = (TimeSpan)editor.Value;
                    }
                }
                else
                {
                    returnValue = (_value == null ? TimeSpan.MinValue : _value.Value.TimeSpan);
                }

                // Internally TimeSpan.MinValue marks "no value"; it maps to TimeSpan.Zero when the
                // control is not Nullable and to null when it is, so a real TimeSpan.MinValue can
                // never be returned.
                return (returnValue == TimeSpan.MinValue
                    ? (!this.Nullable ? TimeSpan.Zero : null)
                    : returnValue);
            }

            set
            {
                object newValue;
                // Only FormattedTimeSpan and TimeSpan survive this cast chain; any other type
                // (including DBNull) becomes null here and is treated as null for the range check.
                if (value is Nullable<FormattedTimeSpan>)
                    newValue = (Nullable<FormattedTimeSpan>)value;
                else if (value is Nullable<TimeSpan>)
                    newValue = (Nullable<TimeSpan>)value;
                else
                    newValue = null;

                bool isNull = this.ValueIsNull(newValue);
                // Validates before any state changes, so an out-of-range or negative value throws
                // ArgumentOutOfRangeException and leaves the control untouched.
                VerifyValue(value, this.MinValue, this.MaxValue, isNull, "Value");

                TimeSpan oldTimeSpan = (this._value == null ? DefaultValue.TimeSpan : this._value.Value.TimeSpan);
                TimeSpanFormat oldFormat = (this._value == null ? DefaultValue.Format : this._value.Value.Format);

                // The previous public Value, not _value, is the comparison base, so the dirty test
                // matches what callers saw, including the zero substitution for a non-nullable
                // control; a plain TimeSpan carries the stored Format.
                object oldValue = this.Value;
                if ( oldValue is TimeSpan )
                    oldValue = new FormattedTimeSpan((TimeSpan)oldValue, oldFormat);

                TimeSpan newTimeSpan = DefaultValue.TimeSpan;
                TimeSpanFormat newFormat = DefaultValue.Format;
                // Returns false when null-ness, time and format all match the old value; in that
                // case no event fires and nothing is redrawn.
                bool dirty = GetValue(value, oldValue, out newTimeSpan, out newFormat);

                if ( dirty )
                {
                    TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                    // Null is only stored when the control is Nullable; for a non-nullable control
                    // a null or DBNull input is stored as zero.
                    bool valueIsNull =
                        this.Nullable
                        && (value == null || value == DBNull.Value);

                    // While editing, the value goes to the editor, whose change later flows back
                    // through OnValueChanged into _value; outside edit mode _value is written
                    // directly and ValueChanged is raised here.
                    if ( editor.IsInEditMode )
                    {
                        editor.Value = !valueIsNull ? new FormattedTimeSpan(newTimeSpan, newFormat) : null;
                    }
                    else
                    {
                        this._value = !valueIsNull ? new FormattedTimeSpan(newTimeSpan, newFormat) : null;
                        this.FireValueChanged(EventArgs.Empty);
                    }

                    this.DirtyElement();

                    this.NotifyPropChange(PropertyID.Value);
                }
            }
        }

        private static bool GetValue(object newValue, object oldValue, out TimeSpan timeSpan, out TimeSpanFormat format)
        {
            TimeSpan oldTime;
            TimeSpanFormat oldFormat;
            bool oldIsNull = false;
            GetValue(oldValue, out oldTime, out oldFormat, out oldIsNull);

            TimeSpan newTime;
            TimeSpanFormat newFormat;
            bool newIsNull = false;
            // The old time and format act as defaults, so a plain TimeSpan keeps the old Format;
            // for example, setting 1:30 on a custom-formatted control stays custom-formatted.
            GetValue(newValue, oldTime, oldFormat, out newTime, out newFormat, out newIsNull);

            // A null new value yields TimeSpan.Zero, not the old time, so clearing a non-nullable
            // control sets it to zero.
            timeSpan = (newIsNull ? TimeSpan.Zero : newTime);
            format = newFormat;

            return newIsNull != oldIsNull
                || newTime != oldTime
                || newFormat != oldFormat;
        }

        private static void GetValue(object value, out TimeSpan timeSpan, out TimeSpanFormat format)
        {
            bool isNull = false;
            GetValue(value, out timeSpan, out format, out isNull);
        }

        private static void GetValue(object value, out TimeSpan timeSpan, out TimeSpanFormat format, out bool isNull)
        {
            TimeSpan defaultTimeSpan = DefaultValue.TimeSpan;
            TimeSpanFormat defaultFormat = DefaultValue.Format;

            GetValue(value, defaultTimeSpan, defaultFormat, out timeSpan, out format, out isNull);
        }

        /// <summary>
        /// Fills the out values from a FormattedTimeSpan, TimeSpan or TimeSpan?; any other type
        /// leaves the defaults and isNull false. Only null or DBNull set isNull.
        /// </summary>
        private static void GetValue(object value, TimeSpan defaultTimeSpan, TimeSpanFormat defaultFormat, out TimeSpan timeSpan, out TimeSpanFormat format, out bool isNull)
        {
            timeSpan = defaultTimeSpan;
            format = defaultFormat;
            isNull = false;

            if ( value == null || value == DBNull.Value )
            {
                isNull = true;
                return;
            }

            if ( value is FormattedTimeSpan )
            {
                FormattedTimeSpan formattedTimeSpan = (FormattedTimeSpan)value;
                timeSpan = formattedTimeSpan.TimeSpan;
                format = formattedTimeSpan.Format;
                return;
            }

            if ( value is TimeSpan )
            {
                timeSpan = (TimeSpan)value;
                return;
            }

            if ( value is Nullable<TimeSpan> )
            {
                Nullable<TimeSpan> nullableTimeSpan = (Nullable<TimeSpan>)value;
                // A boxed TimeSpan? arrives as a TimeSpan or null, so this branch is reached only
                // defensively; a missing value maps to zero.
                timeSpan = nullableTimeSpan != null ? nullableTimeSpan.Value : TimeSpan.Zero;
                return;
            }
        }

        internal Nullable<FormattedTimeSpan> InternalValue
        {
            get
            {
                // Hosts get null only for a Nullable control without a value; otherwise a missing
                // value is reported as zero in the current Format.
                if ( this.Nullable && this._value == null )
                    return null;

                FormattedTimeSpan formattedTimeSpan = this._value == null ? new FormattedTimeSpan(TimeSpan.Zero, this.Format) : this._value.Value;
                return new Nullable<FormattedTimeSpan>(formattedTimeSpan);
            }
        }
        
        private static void VerifyValue(object value, TimeSpan min, TimeSpan max, bool valueIsNull, string propertyName)
        {
            TimeSpan timeSpan = TimeSpan.Zero;
            TimeSpanFormat format = TimeSpanFormat.Standard;
            GetValue(value, out timeSpan, out format);

            string exceptionText = null;
            // A negative duration is rejected even when null is allowed; the min and max limits
            // apply only to non-null values.
            if ( timeSpan < TimeSpan.Zero )
            {
                exceptionText = Shared.SR.GetString("LD_UltraTimeSpanEditor_Exception_NegativeValue", propertyName);
            }
            else
            if ( !valueIsNull )
            {
                if ( timeSpan < min )
                {
                    exceptionText = Shared.SR.GetString("LD_UltraTimeSpanEditor_Exception_ValueLessThanMin", propertyName);
                }
                else
                if ( timeSpan > max )
                {
                    exceptionText = Shared.SR.GetString("LD_UltraTimeSpanEditor_Exception_ValueGreaterThanMax", propertyName );
                }
            }

            if ( !string.IsNullOrEmpty( exceptionText ) )
                throw new ArgumentOutOfRangeException("value", exceptionText );            
        }

        /// <summary>
        /// Null counts as a value only when the control is Nullable; otherwise this is always
        /// false, so limits are always checked.
        /// </summary>
        private bool ValueIsNull(object value)
        {
            return this.Nullable ? value == null : false;
        }

        #endregion //Value

        /// <summary>
        /// Returns the text (read-only)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(false)]
        public override string Text
        {
            get
            {
                TimeSpan timeSpan = this.TimeSpan;

                // Always formats the stored TimeSpan, so a Nullable control with no value shows
                // zero here; OnEndInit shows empty text instead.
                return TimeSpanEditor.Format(this.TimeSpan, this.Format, this.FormatInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        protected override Infragistics.Win.EmbeddableEditorOwnerBase EditorOwner { get { return this.editorOwner; } }

        #region CreateComponentRole

        /// <summary>
        /// Returns a <see cref="Infragistics.Win.AppStyling.ComponentRole"/> that corresponds to the control whose look/style information is being requested.
        /// </summary>
        /// <returns>A <see cref="Infragistics.Win.AppStyling.ComponentRole"/> instance for the control.</returns>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraTimeSpanEditor);
        }

        #endregion //CreateComponentRole

        #region CreateEditorWithText
        /// <summary>
        /// All editor requests end here; the editor is created once with the first owner passed in,
        /// and later owners are ignored.
        /// </summary>
        EditorWithText CreateEditorWithText_AvoidStackOverflow(EmbeddableEditorOwnerBase owner)
        {
            if ( this._editor == null ) {
                this._editor = new TimeSpanEditor(owner);
                // Keeps the control's Text in step with typed text; the handler is removed in
                // Dispose.
                this._editor.TextChanged += new EventHandler(OnEditorTextChanged);
            }
            
            return this._editor;
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            TimeSpanEditor editor = sender as TimeSpanEditor;

            // synchronize editor and control
            string oldTextValue = this.textValue;
            this.SetText(editor.CurrentEditText);
            // OnTextChanged is raised only when the cached text really changes, so edits that
            // leave the text unchanged raise no event.
            bool textChanged = !string.Equals(oldTextValue, this.textValue);

            // raise event if it is supposed to be raised
            if (textChanged)
                this.OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
		/// called when base class needs an editor
		/// </summary>
        protected override EditorWithText CreateEditorWithText()
        {
            return CreateEditorWithText_AvoidStackOverflow( this.EditorOwner );
        }

        /// <summary>
        /// Called when an editor to use this control instance is needed and need not contain a reference to this control.
        /// </summary>
        /// <param name="owner">The owner of the editor with text.</param>
        /// <returns>An editor with text.</returns>
        protected override EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
        {
            return CreateEditorWithText_AvoidStackOverflow(owner);
        }

        #endregion // CreateEditorWithText

        #region CreateOwner

        /// <summary>
        /// Called when an editor to use this control instance is needed.
        /// </summary>
        /// <returns>The editor owner of this control.</returns>
        protected override Infragistics.Win.EmbeddableEditorOwnerBase CreateOwner()
        {
            return this.editorOwner;
        }

        #endregion //CreateOwner

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && this._editor != null )
            {
                this._editor.TextChanged -= new EventHandler(OnEditorTextChanged);
                this._editor.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion //Dispose

        #region OnValueChanged

        /// <summary>
        /// Performs additional processing when the value of the embeddable editor has changed.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        protected override void OnValueChanged(EventArgs args)
        {
            TimeSpanEditor editor = this.Editor as TimeSpanEditor;
            
            // Only edits made in the editor are mirrored here; setting values outside edit mode
            // raises ValueChanged in the Value setter instead.
            if (editor.IsInEditMode)
            {
                Nullable<FormattedTimeSpan> oldValue = this._value;
                
                // Invalid text leaves _value unchanged, so no event fires until the text parses.
                if (editor.IsValid)
                {
                    object newValue = editor.Value;

                    if (newValue == null && this.Nullable)
                    {
                        this._value = null;
                    }
                    else
                    {
                        TimeSpan timeSpan = DefaultValue.TimeSpan;
                        TimeSpanFormat format = DefaultValue.Format;
                        GetValue(newValue, out timeSpan, out format);
                        this._value = new FormattedTimeSpan(timeSpan, format);
                    }
                }

                // ValueChanged fires only on a real change; FormattedTimeSpan? compares by value
                // here.
                if (!object.Equals(oldValue, this._value))
                    this.FireValueChanged(args);
            }
        }

        #endregion //OnValueChanged

        #region OnBeforeExitEditMode

        /// <summary>
        /// Called before an active edit operation is complete. Allows a derived class to take action (or cancel the edit operation) before allowing the edit state to end. 
        /// </summary>
        /// <param name="args">Event arguments.</param>
        protected override void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
        {
            base.OnBeforeExitEditMode(args);

            if (!args.Cancel)
            {
                string text = this._editor.CurrentEditText;
                bool retainFocus = true;
                bool valid = this.Validate(text, true, out retainFocus);
                // A failed validation cancels the exit only if the handler kept RetainFocus;
                // otherwise the invalid text is accepted for leaving.
                args.Cancel = !valid && retainFocus;
            }

            if (args.Cancel)
            {
                // The whole text is selected so the user can retype over the invalid entry.
                this._editor.TextBox.Select();
                this._editor.TextBox.SelectAll();
            }
        }

        #endregion //OnBeforeExitEditMode

        #region OnEndInit

        /// <summary>
        /// Called after the EndInit method has been called. All properties should have been set.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();

            string editText = string.Empty;

            TimeSpanEditor editor = this.Editor as TimeSpanEditor;
            if (editor.IsInEditMode)
            {
                editText = editor.CurrentEditText;
            }
            else
            {
                TimeSpan timeSpan = this.TimeSpan;
                // A Nullable control holding zero starts with empty text, so zero and "no value"
                // look the same after loading.
                editText = this.Nullable && timeSpan == TimeSpan.Zero ? string.Empty : TimeSpanEditor.Format(timeSpan, this.Format, this.FormatInfo);
            }

            this.SetText(editText);
        }

        #endregion //OnEndInit

        #region CanSetText

        /// <summary>
        /// Text is always derived from the value; the Text setter throws.
        /// </summary>
        internal override bool CanSetText { get { return false; } }

        #endregion // CanSetText

        #endregion // Base Class Overrides

        #region Properties

            #region Public Properties

                #region Nullable

        /// <summary>
        /// Returns or sets a value indicating whether the control contains a null value.
        /// </summary>
        /// <remarks>
        /// <p class="body">When false the current TimeSpan value of the control is returned. When true if the underlying value is invalid a null will be returned.</p>
        /// <p class="body">The CLR does not allow a primitive type (Int32) to directly contain a null value. Nullable, however, does allow this. <see cref="Nullable{T}"/></p>
        /// <p class="body">See also <seealso cref="UltraTimeSpanEditor.Value"/> for more information.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_Nullable")]
        [LocalizedCategory("LC_Behavior")]
        public override bool Nullable
        {
            get
            {
                return base.Nullable;
            }

            set
            {
                if (value != this.Nullable)
                {
                    base.Nullable = value;

					// Since setting Nullable = false does not change the underlying value 
					// of the control, we need to check the value to see if it is less 
					// than the min value. If it is, then we should change the value 
					// to be the min value.
					//
					if (value == false)
					{
						// Turning Nullable off forces a value below MinValue up to MinValue,
						// because a stored zero becomes a real value once null is no longer
						// allowed.
						TimeSpan ts = this.TimeSpan;
						if (ts < this.MinValue)
							this.TimeSpan = this.MinValue;
					}
                }
            }
        }

                #endregion // Nullable

                #region TimeSpan

        /// <summary>
        /// Returns or sets the TimeSpan value of the control.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the control has no value, <see cref="TimeSpan"/> returns <see cref="System.TimeSpan.Zero"/>.</p>
        /// </remarks>
        [Editor("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [TypeConverter("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_TimeSpan")]
        [LocalizedCategory("LC_Data")]
        public TimeSpan TimeSpan
        {
            get
            {
                return (this._value == null ? TimeSpan.Zero : this._value.Value.TimeSpan);
            }

            set
            {
                TimeSpan currentTimeSpan = this.TimeSpan;
                TimeSpanFormat currentFormat = this.Format;
                // Range checks and notification happen only when the time changes; the current
                // Format is kept.
                if (value != currentTimeSpan)
                {
                    bool valueIsNull = this.ValueIsNull(this._value);
                    VerifyValue(value, this.MinValue, this.MaxValue, valueIsNull, "TimeSpan");
                    // Goes through Value so edit mode, dirty checks and ValueChanged are all
                    // handled the same way.
                    this.Value = new FormattedTimeSpan(value, currentFormat);
                    this.NotifyPropChange(PropertyID.TimeSpan);
                }
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeTimeSpan()
        {
            return this.TimeSpan != TimeSpan.Zero;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetTimeSpan()
        {
            bool dirty = false;

            if( this._value != null )
            {
                dirty = this._value.Value.TimeSpan != TimeSpan.Zero;
                // A non-nullable control resets to MinValue rather than zero, so the reset stays
                // inside the limits. When _value is null nothing changes and nothing is raised.
                TimeSpan timeSpan = ( this.Nullable ? TimeSpan.Zero : this.MinValue );
                this._value = new FormattedTimeSpan( timeSpan, this.Format );
            }

            if ( dirty )
            {
                this.DirtyElement();
                this.NotifyPropChange(PropertyID.TimeSpan );
            }
        }

                #endregion // TimeSpan

                #region Format

        /// <summary>
        /// Returns or sets the custom format to be applied to the TimeSpan property.
        /// </summary>
        /// <remarks>
        /// <p class="body">The Format property allows you specify if the TimeSpan property is formatted using the standard format or a custom format using the TimeSpanFormatInfo object.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_Format")]
        [LocalizedCategory("LC_Data")]
        public TimeSpanFormat Format
        {
            get
            {
                return (this._value == null ? DefaultValue.Format : this._value.Value.Format);
            }

            set
            {
                TimeSpan timeSpan = (this._value == null ? DefaultValue.TimeSpan : this._value.Value.TimeSpan);
                TimeSpanFormat currentFormat = (this._value == null ? DefaultValue.Format : this._value.Value.Format);

                if (value != currentFormat)
                {
                    // Only the format changes; the time is kept, and an empty control becomes zero
                    // with the new format.
                    this.Value = new FormattedTimeSpan(timeSpan, value);
                    this.NotifyPropChange(PropertyID.Format);
                }
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeFormat()
        {
            return this.Format != DefaultValue.Format;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetFormat()
        {
            this.Format = DefaultValue.Format;
        }

                #endregion // Format

                #region FormatInfo

        /// <summary>
        /// Returns the <see cref="TimeSpanFormatInfo"/> object which contains the strings used to display the TimeSpan when a custom format is used.
        /// </summary>
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_FormatInfo")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TimeSpanFormatInfo FormatInfo
        {
            get
            {
                if (this._formatInfo == null)
                {
                    this._formatInfo = new TimeSpanFormatInfo();
                    // Changes inside FormatInfo redraw the control through OnSubObjectPropChange.
                    this._formatInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this._formatInfo;
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeFormatInfo()
        {
            // Creating FormatInfo lazily is avoided here so that checking whether to serialize
            // does not allocate it.
            return this._formatInfo != null && this._formatInfo.ShouldSerialize();
        }

        internal bool HasFormatInfo
        {
            get { return this.ShouldSerializeFormatInfo(); }
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetFormatInfo()
        {
            if (this._formatInfo != null)
                this.FormatInfo.Reset();
        }

                #endregion // FormatInfo

                #region SpinButtonVisible

        /// <summary>
        /// Returns or sets whether the spin buttons are visible.
        /// </summary>
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_SpinButtonVisible")]
        [LocalizedCategory("LC_Behavior")]
        public bool SpinButtonVisible
        {
            get
            {
                TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                return editor.SpinButtonVisible;
            }

            set
            {
                bool oldValue = this.SpinButtonVisible;
                TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                // Both editors get the same setting so the control and any host show the same
                // buttons.
                editor.SpinButtonVisible = value;
                if (this.providedEditor != null)
                    this.providedEditor.SpinButtonVisible = value;

                if (value != oldValue)
                    this.NotifyPropChange(PropertyID.SpinButtonVisible);
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeSpinButtonVisible()
        {
            return this.SpinButtonVisible != true;
        }

                #endregion // SpinButtonVisible

                #region SpinButtonAlignment

        /// <summary>
        /// Returns or sets the location of spin buttons in the control.
        /// </summary>
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_SpinButtonAlignment")]
        [LocalizedCategory("LC_Behavior")]
        public ButtonAlignment SpinButtonAlignment
        {
            get
            {
                TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                return editor.SpinButtonAlignment;
            }

            set
            {
                ButtonAlignment oldValue = this.SpinButtonAlignment;
                TimeSpanEditor editor = this.Editor as TimeSpanEditor;
                editor.SpinButtonAlignment = value;
                if (this.providedEditor != null)
					this.providedEditor.SpinButtonAlignment = value;
                if (value != oldValue)
                        this.NotifyPropChange(PropertyID.SpinButtonAlignment);
                
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeSpinButtonAlignment()
        {
            return this.SpinButtonAlignment != ButtonAlignment.Default;
        }

                #endregion // SpinButtonAlignment

                #region MinValue

        /// <summary>
        /// Returns or sets the minimum value the control can have.
        /// </summary>
        /// <remarks>
        /// <p class="body">The value cannot be lower than <see cref="TimeSpanEditor.MinValue"/>. If the control has a value lower than the new minimum, the value is set to the minimum.</p>
        /// </remarks>
        [Editor("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [TypeConverter("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_MinValue")]
        [LocalizedCategory("LC_Data")]
        public TimeSpan MinValue
        {
            get { return _minValue; }
            set
            {
                if (value != _minValue)
                {
                    // MinValue cannot go below TimeSpanEditor.MinValue; the exception's parameter
                    // name is a resource key.
                    if (value < TimeSpanEditor.MinValue)
                        throw new ArgumentOutOfRangeException("LD_UltraTimeSpanEditor_Exception_InvalidMinValue");

                    _minValue = value;

                    // Only adjust the value if it's not null.
                    bool valueIsNull = this.ValueIsNull(this._value);
                    // A stored value below the new minimum is raised to it; a null value of a
                    // Nullable control stays null.
                    if (!valueIsNull && this.TimeSpan < _minValue)
                        this.Value = _minValue;

                    this.NotifyPropChange(PropertyID.MinValue);
                }
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeMinValue()
        {
            return this.MinValue != TimeSpanEditor.MinValue;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetMinValue()
        {
            this.MinValue = TimeSpanEditor.MinValue;
        }

                #endregion // MinValue

                #region MaxValue

        /// <summary>
        /// Returns or sets the maximum value the control can have.
        /// </summary>
        /// <remarks>
        /// <p class="body">The value cannot be higher than <see cref="TimeSpanEditor.MaxValue"/>. If the control has a value higher than the new maximum, the value is set to the maximum.</p>
        /// </remarks>
        [Editor("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [TypeConverter("Infragistics.Win.UltraWinSchedule.TimelineView.Design.TimeSpanTypeConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        [LocalizedDescription("LD_UltraTimeSpanEditor_P_MaxValue")]
        [LocalizedCategory("LC_Data")]
        public TimeSpan MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (value != _maxValue)
                {
                    // MaxValue cannot exceed TimeSpanEditor.MaxValue.
                    if (value > TimeSpanEditor.MaxValue)
                        throw new ArgumentOutOfRangeException("LD_UltraTimeSpanEditor_Exception_InvalidMaxValue");

                    _maxValue = value;

                    // Only adjust the value if it's not null.
                    bool valueIsNull = this.ValueIsNull(this._value);
                    // A stored value above the new maximum is lowered to it, which raises
                    // ValueChanged through Value.
                    if ( !valueIsNull && this.TimeSpan  > _maxValue)
                        this.Value = _maxValue;

                    this.NotifyPropChange(PropertyID.MaxValue);
                }
            }
        }

        /// <summary>
        /// Returns true if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeMaxValue()
        {
            return this.MaxValue != TimeSpanEditor.MaxValue;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetMaxValue()
        {
            this.MaxValue = TimeSpanEditor.MaxValue;
        }

                #endregion // MaxValue

        #region About

        /// <summary>
        /// Shows the About dialog.
        /// </summary>
		[LocalizedDescription("LD_UltraTextEditor_P_About")]
		[LocalizedCategory("LC_Design")]
		[Editor(typeof(Shared.AboutDialogEditor), typeof(UITypeEditor))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[DesignOnly(true)]
        #pragma warning disable 1591
        public object About
        #pragma warning restore 1591
		{
			get
			{
				return null;
			}
		}

		#endregion //About

                #region License

        UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get { return _license; }
        }

                #endregion //License

            #endregion // Public Properties

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Called after a property on a sub-object has been changed. 
        /// </summary>
        /// <param name="propChangeInfo">Object containing information about the change. It will contain a list of objects (each with its own source, trigger and PropId). </param>
        /// <remarks>
        /// This method will be called when a property of sub-object: <see cref="FormatInfo"/> object is set.  Supplies a PropChangeInfo object that can be used to determine the specifics of the sub-object property change. 
        /// </remarks>
        protected override void OnSubObjectPropChange(Shared.PropChangeInfo propChangeInfo)
        {
            // Only FormatInfo changes redraw the control here; other sub-objects go straight to
            // the base class.
            if (propChangeInfo.Source == this._formatInfo)
            {
                this.DirtyElement();
                this.NotifyPropChange(PropertyID.FormatInfo);
            }

            base.OnSubObjectPropChange(propChangeInfo);
        }

        private void DirtyElement()
        {
            UIElement mainElement = this.UIElement;

            if ( mainElement != null )
                mainElement.DirtyChildElements( true );
        }

        internal bool Validate(string text, bool fireEvent, out bool retainFocus)
        {
            retainFocus = true;

            string message = null;

            // Parses the text with the same FormatInfo, limits and null rule the control uses, and
            // returns None when the text is acceptable.
            TimeSpanEditorInvalidValueReason reason = TimeSpanEditor.Validate(text, this.FormatInfo, this.MinValue, this.MaxValue, this.Nullable, out message);

            if ( reason != TimeSpanEditorInvalidValueReason.None )
            {
                TimeSpanEditorValidationErrorEventArgs e = new TimeSpanEditorValidationErrorEventArgs(text, reason, message);
                // Handlers may change the message, suppress the prompt or release focus before the
                // box is shown.
                this.OnValidationError(e);

                if (e.PromptUser)
                {
                    UltraMessageBoxManager.Show(e.Message, e.MessageBoxTitle, MessageBoxButtons.OK, e.MessageBoxIcon);
                }

                // On failure this reports whether focus should stay; on success it stays true but
                // the caller does not use it.
                retainFocus = e.RetainFocus;

                return false;
            }

            return true;
        }
        #endregion //Methods
    }

    /// <summary>
    /// Hosts read the value, type, limits and format from the control through this owner, so
    /// embedded editors follow the control's settings.
    /// </summary>
    public class TimeSpanEditorOwner : TextEditorControlOwnerBase
    {
        #region Member Variables

        private UltraTimeSpanEditor control;

        #endregion // Member Variables

        internal TimeSpanEditorOwner(UltraTimeSpanEditor control)
            : base(control)
        {
            this.control = control;
        }


        #region IEditorOwner Members

        public override object GetValue(object ownerContext)
        {
            Nullable<FormattedTimeSpan> date = this.control.InternalValue;
            // Hosts get a FormattedTimeSpan or null, never a plain TimeSpan.
            return date == null ? null : date.Value;
        }

        public override Type GetDataType(object ownerContext)
        {
            return typeof(FormattedTimeSpan);
        }

        public override bool GetExtendedInfo(object ownerContext, ref object info)
        {
            // A host's TimeSpanFormatInfo is filled only when the control has non-default format
            // strings; otherwise the request goes to the base class.
            if (info is TimeSpanFormatInfo && this.control.HasFormatInfo)
            {
                Infragistics.Win.TimeSpanFormatInfo info1 = info as Infragistics.Win.TimeSpanFormatInfo;
                info1.InitializeFrom( this.control.FormatInfo );

                return true;
            }

            if (info is TimeSpanFormat && info is Nullable<TimeSpanFormat>)
            {
                // The control's Format goes to a host asking with a TimeSpanFormat.
                info = this.control.Format;
                return true;
            }

            return base.GetExtendedInfo(ownerContext, ref info);
        }
        public override object GetMinValue(object ownerContext)
        {
            return this.control.MinValue;
        }

        public override object GetMaxValue(object ownerContext)
        {
            return this.control.MaxValue;
        }

        public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
        {  
            // Key handling for hosted editors follows the control's own input-key rules.
            return this.control.InternalIsInputKey(keyData);
        }

        #endregion // IEditorOwner Members
    }
}
