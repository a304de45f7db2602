namespace Infragistics.Win.Misc
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win.Misc.UltraWinValidator;
    using Infragistics.Win;
    using Infragistics.Win.UltraMessageBox;

    internal class ValidationManager
    {
        private UltraValidator ultraValidator;

        // A dictionary of validation settings keyed by the control.
        private Dictionary<Control, ValidationSettings> controls;

        // A dictionary of controls keyed by the associated editor.
        private Dictionary<EmbeddableEditorBase, Control> editors;

        #region ValidationSettingsTable

        // A private utility object we pass to the editors, with a high-performance method for getting validation settings
        // for a control or editor.
        private _ValidationSettingsTable validationSettingsTable;

        #endregion //ValidationSettingsTable

        #region Read-only Results

        // This is a ValidationResult object that is reused when checking whether a value is valid, so that
        // a new ValidationResult object is not created every time.
        private ValidationResult unusedValidationResult;

        #endregion //Read-only Results

        // A timer which periodically calls Tick so the error image can be toggled.
        private System.Windows.Forms.Timer errorImageBlinkTimer;

        #region Constructor

        internal ValidationManager(UltraValidator ultraValidator)
        {
            if (ultraValidator == null)
                throw new ArgumentNullException("ultraValidator");

            this.ultraValidator = ultraValidator;
        }
        #endregion //Constructor

        #region ValidationSettingsTable

        public _ValidationSettingsTable ValidationSettingsTable
        {
            get
            {
                if (this.validationSettingsTable == null)
                    this.validationSettingsTable = new _ValidationSettingsTable(this.Controls, this.Editors);

                return this.validationSettingsTable;
            }
        }

        #endregion //ValidationSettingsTable

        #region Controls

        public Dictionary<Control, ValidationSettings> Controls
        {
            get
            {
                if (this.controls == null)
                    this.controls = new Dictionary<Control, ValidationSettings>();

                return this.controls;
            }
        }
        #endregion //Controls

        #region Editors

        public Dictionary<EmbeddableEditorBase, Control> Editors
        {
            get
            {
                if (this.editors == null)
                    this.editors = new Dictionary<EmbeddableEditorBase, Control>();

                return this.editors;
            }
        }
        #endregion //Editors

        #region IExtenderProvider

        // This property returns the object which extends other objects in the context of the form designer.
        public IExtenderProvider IExtenderProvider
        {
            get { return this.ultraValidator; }
        }
        #endregion //IExtenderProvider

        #region ErrorImageBlinkTimer

        // Returns the timer which controls the blinking of the error image.
        public System.Windows.Forms.Timer ErrorImageBlinkTimer
        {
            get
            {
                if (this.errorImageBlinkTimer == null)
                    this.errorImageBlinkTimer = Infragistics.Win.Utilities.CreateTimer();

                return this.errorImageBlinkTimer;
            }
        }
        #endregion //ErrorImageBlinkTimer

        #region ValidationSettings

        #region GetValidationSettings

        // Returns the ValidationSettings associated with the given control and adds an entry for the specified
        // control if it doesn't already exist (i.e. a default ValidationSettings object is returned if the 
        // control doesn't exist).
        public ValidationSettings GetValidationSettings(Control control)
        {
            // Verify the control first.
            this.VerifyValidationSettings(control);

            // Get the validation settings from the table of controls.
            Dictionary<Control, ValidationSettings> controls = this.Controls;

            // A lookup has the side effect of registering the control and hooking its events.
            if (!controls.ContainsKey(control))
                this.AddControl(control, null);

            return controls[control];
        }
        #endregion //GetValidationSettings

        #region SetValidationSettings

        // Sets the ValidationSettings associated with the given control for complete override. If no ValidationSettings
        // object is provided, the control and settings are removed.
        public void SetValidationSettings(Control control, ValidationSettings validationSettings)
        {
            // Passing the settings object that is already attached returns early. The
            // remove-then-add below would otherwise dispose that same object in RemoveControl and
            // then attach it again.
            if (validationSettings != null)
            {
                ValidationSettings oldSettings = this.GetValidationSettings(control);
                if (object.ReferenceEquals(oldSettings, validationSettings))
                    return;
            }

            // A null settings argument removes the control's settings and then attaches a fresh
            // default object through AddControl.
            this.VerifyValidationSettings(control);

            // First remove the existing settings then add the new settings.
            this.RemoveControl(control);
            this.AddControl(control, validationSettings);
        }
        #endregion //SetValidationSettings

        #region VerifyValidationSettings

        private void VerifyValidationSettings(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            if (this.IExtenderProvider.CanExtend(control) == false)
                throw new ArgumentException(SR.GetString("UltraValidator_Extender_CannotExtendValidationSettings"), "control");

            if (control.Disposing || control.IsDisposed)
                throw new ArgumentException(SR.GetString("UltraValidator_Extender_CannotExtendValidationSettingsForDisposedControl"), "control");
        }
        #endregion //VerifyValidationSettings

        #region SerializationHelper Methods

        #region ShouldSerializeValidationSettings

        /// <summary>
        /// Reads the field directly so the dictionary is not created and no control gets
        /// registered.
        /// </summary>
        public bool ShouldSerializeValidationSettings(Control control)
        {
            // Return false if the control isn't in the dictionary
            ValidationSettings validationSettings = this.controls == null || !this.controls.ContainsKey(control) ? null : this.controls[control];
            if (validationSettings == null)
                return false;

            // Return true if the settings should be serialized
            return validationSettings.ShouldSerialize();
        }
        #endregion //ShouldSerializeValidationSettings

        #region ResetValidationSettings

        public void ResetValidationSettings(Control control)
        {
            // Reads the field directly for the same reason; unknown controls are ignored.
            ValidationSettings validationSettings = this.controls == null || !this.controls.ContainsKey(control) ? null : this.controls[control];
            if (validationSettings != null)
                validationSettings.Reset();
        }
        #endregion //ResetValidationSettings

        #endregion //SerializationHelper Methods

        #endregion //ValidationSettings

        #region Dispose

        /// <summary>
        /// Disposes off resources used by the validator manager.
        /// </summary>
        public void Dispose()
        {
            // Removing the controls first detaches all control and editor handlers before the
            // timer is released.
            this.RemoveControls();

            // Clean up the error image blink timer.
            //
            if (null != errorImageBlinkTimer)
            {
                errorImageBlinkTimer.Stop();
                errorImageBlinkTimer.Tick -= this.OnErrorImageBlinkTimerTick;
                errorImageBlinkTimer = null;
            }
        }
        #endregion //Dispose

        #region Hook Events

        #region HookEvents

        /// <summary>
        /// With unhookFirst true, existing handlers are removed before re-adding, so a control
        /// already hooked does not receive each event twice.
        /// </summary>
        internal void HookEvents( bool unhookFirst )
        {     
            var controls = this.Controls;

            foreach ( KeyValuePair<Control, ValidationSettings> kvp in controls )
            {
                Control control = kvp.Key;

                if ( unhookFirst )
                    this.HookEvents( control, false );

                this.HookEvents( control, true );
            }
        }

        internal void HookEvents(Control control, bool register)
        {
            // While the validator is initializing, hooking is deferred; HookEvents(bool) hooks
            // every registered control afterward.
            if ( this.ultraValidator.IsInitializing )
                return;

            EmbeddableEditorBase editor = null;
            EmbeddableEditorBase virtualEditor = null;
            // A disposing control may no longer hand out its editors, so they are found again by
            // reverse lookup in the editors table. The first editor whose owner resolves to this
            // control is the embedded one; any others count as virtual.
            if ( ( control.Disposing || control.IsDisposed ) && this.editors != null )
            {
                foreach ( EmbeddableEditorBase _editor in this.editors.Keys )
                {
                    if (control.Equals(this.editors[_editor]))
                    {
                        Control parentControl = _editor.DefaultOwner == null ? null : _editor.DefaultOwner.GetControl(null);
                        if (control.Equals(parentControl) && editor == null)
                            editor = _editor;
                        else
                            virtualEditor = _editor;
                    }
                }
            }
            else
            {
                // Hook into embeddable editors provided by the controls and keep track of them.
                //
                IProvidesEmbeddableEditor iPEE = control as IProvidesEmbeddableEditor;
                editor = iPEE == null ? null : iPEE.Editor;
                virtualEditor = iPEE == null ? null : UltraWinValidator.ValidatorUtilities.GetControlEditor(control);
            }

            Dictionary<Control, ValidationSettings> controls = this.Controls;
            ValidationSettings validationSettings = controls.ContainsKey(control) ? controls[control] : null;
            // validationSettings is used without a null check, so this method needs the control to
            // already be in Controls. AddControl adds the entry before hooking, and RemoveControl
            // removes it only after unhooking.
            ValidationTrigger trigger = validationSettings.ValidationTriggerResolved;

            // The name of the property to monitor for the OnPropertyValueChanged trigger
            string propName = validationSettings.ValidationPropertyNameResolved;

            // The name of property, if specified, to be associated with the control.
            string assocPropName = validationSettings.ValidationPropertyName;

            // Cache whether an association property was specified.
            bool hasPropertyName = !String.IsNullOrEmpty(assocPropName);

            // Create a delegate used to monitor the control's property value.
            //
            EventHandler propValueChanged = new EventHandler(this.OnValidationPropertyChanged);

            bool hookPropValueChanged = (trigger == ValidationTrigger.OnPropertyValueChanged);

            if (register)
            {
                control.Disposed += new EventHandler(this.OnControlDisposed);

                if (trigger == ValidationTrigger.OnValidating ||
                    trigger == ValidationTrigger.OnPropertyValueChanged)
                {
                    control.Validating += new CancelEventHandler(this.OnControlValidating);

                    if (hookPropValueChanged)
                    {
                        // With no explicit property name and a virtual editor present, changes are
                        // tracked through the editor's ValueChanged instead of a control property.
                        // OnEditorValueChanged then maps that editor back to this control.
                        if (!hasPropertyName && virtualEditor != null)
                        {
                            virtualEditor.ValueChanged += new EventHandler(this.OnEditorValueChanged);
                        }
                        else
                        {
                            UltraWinValidator.ValidatorUtilities.HookPropertyChanged(control, propName, register, propValueChanged);
                        }
                    }

                    // The editor validation is triggered on exiting an editor.
                    //
                    if (editor != null)
                    {
                        editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(this.OnEditorBeforeExitEditMode);

                        if (hookPropValueChanged)
                            editor.ValueChanged += new EventHandler(this.OnEditorValueChanged);
                    }
                }
            }
            else
            {
                control.Disposed -= new EventHandler(this.OnControlDisposed);
                control.Validating -= new CancelEventHandler(this.OnControlValidating);

                UltraWinValidator.ValidatorUtilities.HookPropertyChanged(control, propName, register, propValueChanged);

                if (editor != null)
                {
                    editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(this.OnEditorBeforeExitEditMode);
                    editor.ValueChanged -= new EventHandler(this.OnEditorValueChanged);
                }

                if (null != virtualEditor)
                {
                    virtualEditor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(this.OnEditorBeforeExitEditMode);
                    virtualEditor.ValueChanged -= new EventHandler(this.OnEditorValueChanged);
                } 
            }
        }
        #endregion //HookEvents

        #endregion //Hook Events

        #region Event Handlers

        #region OnControlDisposed

        private void OnControlDisposed( object sender, EventArgs e )
        {
            Control control = sender as Control;

            // If the disposed control was part of the unused validation result, we need to make the result valid again.
            // Otherwise, it will be fetching out values from a disposed control.
            if ( this.unusedValidationResult != null && this.unusedValidationResult.ValidationSettings != null && this.unusedValidationResult.ValidationSettings.Control == control )
                this.unusedValidationResult.Initialize( ValidationStatus.Valid, null, null );

            this.RemoveControl( control );
        }
        #endregion OnControlDisposed

        #region OnControlValidating

        private void OnControlValidating( object sender, CancelEventArgs e )
        {
            Control control = sender as Control;

            ValidationSettings validationSettings = this.ValidationSettingsTable[control];

            if ( ! VerifyValidationSettings( validationSettings, "OnControlValidating" ) )
                return;

            bool retainFocus = validationSettings.RetainFocusOnError;

            ValidationTrigger trigger = validationSettings.ValidationTriggerResolved;

            switch ( trigger )
            {
                case ValidationTrigger.OnValidating:
                {
                    object currentValue = validationSettings.GetControlPropertyValue();

                    ValidationResult result = ValidationManager.ValidationHelper(
                        this.ultraValidator, currentValue, control, validationSettings, ValidationTrigger.OnValidating, true, true, true, true);

                    bool valid = result.IsValid;

                    // Focus is kept only when RetainFocusOnError is set and the value failed. A
                    // null result, returned when a validation is already in progress, would throw
                    // here.
                    retainFocus &= !valid;
                    
                    if (valid)
                        validationSettings.HideErrorImage();
                }
                break;

                case ValidationTrigger.OnPropertyValueChanged:
                {
                    // The OnValidationPropertyChanged handles showing the error image and updating 
                    // he error status. So no need to do any image/error status handling here.
                    //
                    // If no error was returned last time then we should not return cancel in case
                    // focus should be retained.
                    //
                    retainFocus &= ValidationStatus.Valid != validationSettings.LastValidationStatusControl;
                }
                break;
            }

            // Cancelling Validating keeps focus in the control. The balloon tip is hidden only
            // when focus is allowed to leave.
            e.Cancel = retainFocus;

            if (!retainFocus)
                this.ultraValidator.HideBalloonTip();
        }
        #endregion //OnControlValidating

        #region OnValidationPropertyChanged

        private void OnValidationPropertyChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;

            ValidationSettings validationSettings = this.ValidationSettingsTable[control];

            if (!VerifyValidationSettings(validationSettings, "OnValidationPropertyChanged"))
                return;

            object propValue = validationSettings.GetControlPropertyValue();

            // PropertyChange should only occur on focused controls.
            if (!control.ContainsFocus)
                return;

            this.ultraValidator.HideBalloonTip();

            ValidationResult result = ValidationManager.ValidationHelper(
                this.ultraValidator, propValue, control, validationSettings, ValidationTrigger.OnPropertyValueChanged, true, true, true, true);

            bool valid = result.IsValid;

            if (valid)
                validationSettings.HideErrorImage();
        }
        #endregion //OnValidationPropertyChanged

        #region OnEditorBeforeExitEditMode

        private void OnEditorBeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
            ValidationSettings validationSettings = this.ValidationSettingsTable[editor];

            if (!VerifyValidationSettings(validationSettings, "OnEditorBeforeExitEditMode"))
                return;

            bool retainFocus = validationSettings.RetainFocusOnError;

            ValidationTrigger trigger = validationSettings.ValidationTriggerResolved;

            switch (trigger)
            {
                case ValidationTrigger.OnValidating:
                {
                    // A discarded edit never validates and never blocks leaving edit mode.
                    if (e.ApplyChanges)
                    {
                        // Use the IsValid property on the editor. We should not validate the value if we know it
                        // couldn't possibly pass validation because the editor value is invalid.
                        bool valid = editor.IsValid;

                        // An unparseable editor value is passed as null with editorValueIsValid
                        // false, so the result is EditorValueInvalid and the value conversion is
                        // never tried.
                        object currentValue = valid ? editor.Value : null;

                        ValidationResult result = ValidationManager.ValidationHelper(
                            this.ultraValidator, currentValue, editor, validationSettings, ValidationTrigger.OnValidating, true, true, true, valid);

                        retainFocus &= !result.IsValid;
                    }
                    else
                        retainFocus = false;
                }
                break;

                case ValidationTrigger.OnPropertyValueChanged:
                {
                    // The OnEditorValueChanged handles showing the error image and updating 
                    // he error status. So no need to do any image/error status handling here.
                    //
                    // If no error was returned last time then we should not return cancel in case
                    // focus should be retained.
                    //
                    retainFocus &= ValidationStatus.Valid != validationSettings.LastValidationStatusEditor;
                }
                break;
            }

            e.Cancel = retainFocus;

            if (!retainFocus)
                this.ultraValidator.HideBalloonTip();
        }
        #endregion //OnEditorBeforeExitEditMode

        #region OnEditorValueChanged

        private void OnEditorValueChanged(object sender, EventArgs e)
        {
            this.ultraValidator.HideBalloonTip();

            EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
            ValidationSettings validationSettings = this.ValidationSettingsTable[editor];

            // A null result from a validation already in progress would throw at result.IsValid
            // below.
            if (!VerifyValidationSettings(validationSettings, "OnEditorBeforeExitEditMode"))
                return;

            bool isValid = editor.IsValid;
            object currValue = isValid ? editor.Value : null;

            object entity = editor;
            Control control = this.Editors[editor];

            IProvidesEmbeddableEditor providesEditorControl = control as IProvidesEmbeddableEditor;

            // When this editor is not the control's own embedded editor, the result is reported
            // against the owning control, so error images belong to the control.
            if (providesEditorControl != null && providesEditorControl.Editor != editor)
                entity = control;

            // Use the IsValid property on the editor. We should not validate the value if we know it couldn't
            // possibly pass validation because the editor value is invalid.
            ValidationResult result = ValidationManager.ValidationHelper(
                this.ultraValidator, currValue, entity, validationSettings, ValidationTrigger.OnPropertyValueChanged, true, true, true, isValid);

            bool valid = result.IsValid;

            // Read before the status is overwritten below, so the comparison uses the previous
            // change's outcome.
            ValidationStatus previousValidationStatus = validationSettings.LastValidationStatusEditor;

            // Only update the UI if the result status has changed.
            bool shouldUpdateUI = valid != (previousValidationStatus == ValidationStatus.Valid);

            if (shouldUpdateUI)
            {
                EmbeddableUIElementBase editorElement = editor.ElementBeingEdited;
                validationSettings.RefreshErrorAppearance(editorElement, true);
            }

            // Save the validation status so we can refer to it later when exiting the edit mode.
            validationSettings.LastValidationStatusEditor = result.Status;
            
            // The error image belongs to the control, so it is hidden only when the result was
            // reported against the control.
            if (valid && entity == control)
                validationSettings.HideErrorImage();
        }
        #endregion //OnEditorValueChanged

        #endregion //Event Handlers

        #region Helper Methods

        #region AddControl

        /// <summary>
        /// Does nothing if the control is already registered, so an existing settings object is
        /// never replaced here; SetValidationSettings removes first for that reason.
        /// </summary>
        private void AddControl(Control control, ValidationSettings validationSettings)
        {
            Dictionary<Control, ValidationSettings> controls = this.Controls;
            Dictionary<EmbeddableEditorBase, Control> editors = this.Editors;

            // Add only if does not already exist in the list.
            //
            if (!controls.ContainsKey(control))
            {
                if (validationSettings == null)
                {
                    validationSettings = new ValidationSettings( ultraValidator, control );
                }
                else
                {
                    UltraValidator owner = validationSettings.UltraValidator;
                    // A settings object may belong to only one validator and one control. Reusing
                    // it elsewhere throws before any state changes.
                    if (null != owner && owner != this.ultraValidator)
                        throw new Exception(SR.GetString("UltraValidator_Exception_ValidationSettingsAlreadyAssociatedWithValidator"));

                    Control assocControl = validationSettings.Control;
                    if (null != assocControl && assocControl != control)
                    {
                        string assocControlName = assocControl.Name;
                        string errorMessage = string.IsNullOrEmpty(assocControlName)
                            ? "UltraValidator_Exception_ValidationSettingsAlreadyAssociatedWithControl1"
                            : "UltraValidator_Exception_ValidationSettingsAlreadyAssociatedWithControl2";

                        throw new Exception(SR.GetString(errorMessage, assocControlName));
                    }

                    validationSettings.Initialize(this.ultraValidator, control);
                }

                controls.Add(control, validationSettings);

                IProvidesEmbeddableEditor providesEditorControl = control as IProvidesEmbeddableEditor;
                EmbeddableEditorBase providedEditor = providesEditorControl == null ? null : providesEditorControl.Editor;

                if (providedEditor != null)
                {
                    // An editor maps to only one control. Re-adding replaces the old mapping
                    // instead of throwing on the duplicate key.
                    if (editors.ContainsKey(providedEditor))
                        editors.Remove(providedEditor);

                    editors.Add(providedEditor, control);
                }

                {
                    EmbeddableEditorBase editor = UltraWinValidator.ValidatorUtilities.GetControlEditor(control);
                    if ( editor != null )
                    {
                        if (editors.ContainsKey(editor))
                            editors.Remove(editor);

                        editors.Add(editor, control);
                    }
                }

                // Register the validator for error icon provider. This needs to be done before the
                // following block of code in which we hook into events.
                //
                ValidatorManager.RegisterValidator(this.ultraValidator, control);

                if ( !this.ultraValidator.IsInitializing )
                    this.HookEvents( control, true );
            }
        }
        #endregion //AddControl

        #region RemoveControl

        /// <summary>
        /// Does nothing for unknown controls. The steps run in this order: notify, unhook,
        /// unregister, drop editor mappings, remove the entry, dispose the settings.
        /// </summary>
        private void RemoveControl(Control control)
        {
            Dictionary<Control, ValidationSettings> controls = this.Controls;
            Dictionary<EmbeddableEditorBase, Control> editors = this.Editors;
            ValidationManager._ValidationSettingsTable table = this.ValidationSettingsTable;

            if (!controls.ContainsKey(control))
                return;

            // Let the validator know that validation settings are being deleted.
            //
            ValidationSettings settings = controls[control];
            this.ultraValidator.OnValidationSettingsAttached(settings, false);

            // HookEvents reads the settings from Controls, so unhooking must happen before the
            // entry is removed below.
            this.HookEvents(control, false);

            // Unregister the validator
            ValidatorManager.UnRegisterValidator(control);

            // Remove any associated editors associated with this control.
            //
            UltraWinValidator.ValidatorUtilities.RemoveAssociatedEditors(control, editors);

            controls.Remove(control);

            if (settings != null)
                settings.Dispose();
        }
        #endregion //RemoveControl

        #region RemoveControls

        private void RemoveControls()
        {
            if (this.controls == null)
                return;

            if (this.editors != null)
            {
                foreach (KeyValuePair<EmbeddableEditorBase, Control> item in this.editors)
                {
                    EmbeddableEditorBase editor = item.Key;

                    editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(this.OnEditorBeforeExitEditMode);
                    editor.ValueChanged -= new EventHandler(this.OnEditorValueChanged);
                }
            }

            // Get the list of controls before we begin removing them from the controls collection.
            List<System.Windows.Forms.Control> controlList = this.GetControlList();

            int count = controlList.Count;
            for (int i = 0; i < count; i++)
            {
                Control control = controlList[i];
                this.RemoveControl(control);
            }
        }
        #endregion //RemoveControls

        #region VerifyValidationSettings

        private static bool VerifyValidationSettings(ValidationSettings validationSettings, string methodName)
        {
            // It's not an error condition since sometimes there is no ValidationSettings (such as for new
            // controls being added on the design time).
            //
            return validationSettings != null;
        }
        #endregion //VerifyValidationSettings

        #region GetEditor

        /// <summary>
        /// Dictionary enumeration order decides which editor is returned when a control has more
        /// than one.
        /// </summary>
        public EmbeddableEditorBase GetEditor(Control control)
        {
            if (editors == null)
                return null;

            // We are only interested in the first match.
            foreach (KeyValuePair<EmbeddableEditorBase, Control> kvp in this.editors)
            {
                Control currentControl = kvp.Value;

                if (control == currentControl)
                {
                    EmbeddableEditorBase editor = kvp.Key;

                    return editor;
                }
            }

            return null;
        }
        #endregion //GetEditor

        #region GetControlList

        public List<Control> GetControlList()
        {
            Dictionary<Control, ValidationSettings> controls = this.Controls;

            List<Control> controlList = new List<System.Windows.Forms.Control>(controls.Count);
            foreach (KeyValuePair<Control, ValidationSettings> kvp in controls)
            {
                Control control = kvp.Key;
                controlList.Add(control);
            }

            return controlList;
        }
        #endregion //GetControlList

        #region Contains

        /// <summary>
        /// GetValidationSettings adds missing controls, so this returns true for any extendable
        /// control and throws for null, non-extendable or disposed ones.
        /// </summary>
        public bool Contains(Control control)
        {
            return this.GetValidationSettings(control) != null;
        }
        #endregion //Contains

        #region ValidationHelper

        #region ValidationHelper ( 1 )

        internal static ValidationResult ValidationHelper(UltraValidator ultraValidator, object value, object entity,
            ValidationSettings validationSettings, ValidationTrigger trigger, bool fireValidating, bool fireValidationError,
            bool isSingleEntity)
        {
            return ValidationManager.ValidationHelper(ultraValidator, value, entity, validationSettings, trigger, fireValidating, fireValidationError, isSingleEntity, true);
        }

        #endregion //ValidationHelper ( 1 )

        #region ValidationHelper ( 2 )

        internal static ValidationResult ValidationHelper(UltraValidator ultraValidator, object value, object entity,
            ValidationSettings validationSettings, ValidationTrigger trigger, bool fireValidating, bool fireValidationError,
            bool isSingleEntity, bool editorValueIsValid)
        {
            Validation validation;
            return ValidationManager.ValidationHelper(ultraValidator, value, entity, validationSettings, trigger, fireValidating, fireValidationError, isSingleEntity, editorValueIsValid, out validation);
        }

        // Overload which lets the caller get the created validation object out.
        internal static ValidationResult ValidationHelper(UltraValidator ultraValidator, object value, object entity,
            ValidationSettings validationSettings, ValidationTrigger trigger, bool fireValidating, bool fireValidationError,
            bool isSingleEntity, bool editorValueIsValid, out Validation validation)
        {
            return ValidationManager.ValidationHelper(ultraValidator, value, entity, validationSettings, trigger, fireValidating, fireValidationError, isSingleEntity, editorValueIsValid, out validation, null);
        }

        // Overload which takes a ValidationResult that should be reused.
        internal static ValidationResult ValidationHelper(UltraValidator ultraValidator, object value, object entity,
            ValidationSettings validationSettings, ValidationTrigger trigger, bool fireValidating, bool fireValidationError,
            bool isSingleEntity, bool editorValueIsValid, out Validation validation, ValidationResult validationResult)
        {
            // Null on every early exit keeps the out parameter defined, so a caller never sees a
            // stale Validation from an earlier call.
            validation = null;

            if (validationSettings == null)
                return null;

            // Do not perform the validation if one is already in progress which we can easily know through
            // the 'validationInProgress' flag of the validator. This can happen if we have two controls to 
            // do validation for. For instance say that a control is full of validation error and when the
            // focus leaves the control, we normally show a message-box. If we go ahead with the messagebox
            // and the control being validated in the background is the only one with some input, then once
            // we show the messagebox, the other control will again get validated causeing the message-box to
            // be shown because of validation error in the second control.
            // 
            if (ultraValidator.validationInProgress)
                return null;

            ValidationStatus resultStatus;
            bool conditionFailed;
            bool isRequired;
            bool pastTypeCriteria;
            bool conversionFailed;

            try
            {
                ultraValidator.validationInProgress = true;

                resultStatus = ValidationStatus.Valid;
                conditionFailed = false;

                // For every trigger value other than Programmatic, check if validation is disabled.
                if ((trigger == ValidationTrigger.Programmatic || validationSettings.EnabledResolved) == true)
                {
                    // Cache whether the validation is required.
                    isRequired = validationSettings.IsRequired;

                    // An invalid editor value counts as empty, so the required rule also applies
                    // to text the editor cannot parse.
                    bool isNullOrEmpty = !editorValueIsValid || UltraWinValidator.ValidatorUtilities.IsNullOrEmpty(value, validationSettings.EmptyValueCriteriaResolved);

                    pastTypeCriteria = true;

                    conversionFailed = false;

                    // If the editor value can't possibly be valid, return an invalid result with a status of
                    // EditorValueInvalid so the user will know why the validation failed.
                    if (!editorValueIsValid)
                    {
                        pastTypeCriteria = false;
                        resultStatus = ValidationStatus.EditorValueInvalid;
                    }
                    else
                    {
                        #region Check for conversions and conditions

                        if (isNullOrEmpty == false)
                        {
                            // Perform the DataType check.
                            Type dataType = validationSettings.DataType;

                            if (null != dataType)
                            {
                                // A null conversion result counts as failure, and the condition
                                // below is then skipped because value keeps its unconverted form
                                // only on success.
                                object convertedVal = ValueConstraint.ValueToDataValue(value, dataType, null, null);
                                if (null == convertedVal)
                                {
                                    conversionFailed = true;
                                    pastTypeCriteria = false;
                                }
                                else
                                    value = convertedVal;
                            }

                            if (null != value)
                            {
                                ICondition validationCondition = validationSettings.Condition;

                                if (null != validationCondition)
                                {
                                    // The condition sees the converted value when DataType is set,
                                    // so it is compared in that type and not as raw text.
                                    conditionFailed = ! validationCondition.Matches(value, /* category */ null);
                                    pastTypeCriteria = ! conditionFailed;
                                }
                            }
                        }

                        // Determine the type of failure.
                        //
                        if (isNullOrEmpty)
                            pastTypeCriteria = !isRequired;

                        // The order sets the priority when several checks fail. A conversion
                        // failure wins over a condition failure, and that wins over a
                        // required-but-empty value.
                        if (conversionFailed)
                            resultStatus = ValidationStatus.ConversionFailure;
                        else if (conditionFailed)
                            resultStatus = ValidationStatus.ConditionFailure;
                        else if (isRequired && isNullOrEmpty)
                            resultStatus = ValidationStatus.ValueNullOrEmpty;

                        #endregion //Check for conversions and conditions
                    }

                    // Fire the validating event.
                    //
                    if (fireValidating)
                    {
                        ValidatingEventArgs e = new ValidatingEventArgs(entity, validationSettings, value, pastTypeCriteria, trigger, resultStatus);
                        ultraValidator.EventManager.FireEvent(ValidatorEventIds.Validating, e);

                        // Handler rejection is reported as ProgrammaticFailure only when the value
                        // passed the built-in checks. An earlier conversion, condition or required
                        // failure keeps its more specific status.
                        if (pastTypeCriteria && !e.IsValid)
                            resultStatus = ValidationStatus.ProgrammaticFailure;
                    }
                }

                // Initialize the LastValidationStatusControl property only for single control validations.
                //
                if ( entity is Control & isSingleEntity )
                    validationSettings.LastValidationStatusControl = resultStatus;

                ValidationResult result = null;

                // Initialize the ValidationResult if one was passed in, otherwise create a new one.
                if (validationResult != null)
                {
                    validationResult.Initialize(resultStatus, validationSettings, value);
                    result = validationResult;
                }
                else
                {
                    result = new ValidationResult(resultStatus, validationSettings, value);
                }

                if (fireValidationError && !result.IsValid)
                {
                    // Create the Validation object.
                    validation = Validation.FromValidationResult(result, trigger);

                    // Get the notification settings.
                    NotificationSettings notificationSettings = validationSettings.GetResolvedNotificationSettings(value, resultStatus);

                    // Fire the ValidationError event.
                    //
                    ValidationErrorEventArgs e = new ValidationErrorEventArgs(validation, entity, notificationSettings);
                    ultraValidator.EventManager.FireEvent(ValidatorEventIds.ValidationError, e);

                    // The ValidationError handlers may replace e.NotificationSettings, so Notify
                    // uses the settings from the event args and not the local copy resolved above.
                    if (!result.IsValid)
                    {
                        // Notify the application.
                        //
                        NotificationSettings.Notify(ultraValidator, entity, value, result.ValidationSettings, e.NotificationSettings);
                    }

                    // If the entity is an editor in edit mode then dirty the child elements of the element
                    // being edited.
                    // 
                    EmbeddableEditorBase validatedEditor = entity as EmbeddableEditorBase;
                    // Dirtying the child elements makes the edited element rebuild so it can show
                    // the error appearance while still in edit mode.
                    if ( null != validatedEditor && validatedEditor.IsInEditMode )
                    {
                        EmbeddableUIElementBase editorElement = validatedEditor.IsInEditMode
                            ? validatedEditor.ElementBeingEdited : null;

                        if ( null != editorElement )
                            editorElement.DirtyChildElements( false );
                    }
                }

                return result;
            }
            finally
            {
                ultraValidator.validationInProgress = false;
            }
        }

        #endregion //ValidationHelper ( 2 )

        #endregion //ValidationHelper

        #region IsValid

        internal static bool IsValid(UltraValidator ultraValidator, object value,
            ValidationSettings validationSettings)
        {
            ValidationManager validationManager = null == ultraValidator ? null : ultraValidator.ValidationManager;
            if ( null == validationManager )
                return false;

            // Reusing one result object avoids an allocation on every call. A later call
            // overwrites what an earlier caller received.
            if (validationManager.unusedValidationResult == null)
                validationManager.unusedValidationResult = new ValidationResult(ValidationStatus.Valid, validationSettings, value);
            else
                validationManager.unusedValidationResult.Initialize(ValidationStatus.Valid, validationSettings, value);

            Validation validation = null;

            // No events fire, so this is a silent check. A null result, returned during a
            // validation already in progress, would throw at IsValid.
            ValidationResult result = ValidationManager.ValidationHelper(
                ultraValidator, value, validationSettings.Control, validationSettings, ValidationTrigger.Default, false, false, true, true, out validation, validationManager.unusedValidationResult);

            return result.IsValid;
        }
        #endregion //IsValid

        #region ValidateControls (core method)

        public static Validation ValidateControls(UltraValidator ultraValidator, List<Control> controls,
            bool fireValidatingEvent, bool fireValidationErrorEvent)
        {
            if (ultraValidator == null)
                throw new ArgumentNullException("ultraValidator");

            ValidationManager validationManager = ultraValidator.ValidationManager;

            ValidationResultsCollection resultsCollection = new ValidationResultsCollection();
            int count = controls.Count;

            for (int i = 0; i < count; i++)
            {
                Control control = controls[i];
                // The indexer throws KeyNotFoundException for a control that is not registered.
                // The null test does not cover that case.
                ValidationSettings validationSettings = validationManager.Controls[control];

                if (validationSettings != null)
                {
                    object val = validationSettings.GetControlPropertyValue();

                    // Per-control error events are suppressed here. One combined ValidationError
                    // fires below for the whole set.
                    ValidationResult result = ValidationManager.ValidationHelper(
                        ultraValidator, val, control, validationSettings, ValidationTrigger.Programmatic,
                        fireValidatingEvent, /* fireValidationError */ false, /* isSingleEntity */ false);

                    // The result of the second-to-last step could be null if a validation is
                    // already in progress, making IsValid throw.
                    if (result.IsValid)
                        validationSettings.HideErrorImage();

                    resultsCollection.Add(result);
                }
            }

            Validation validation = new Validation(resultsCollection, ValidationTrigger.Programmatic);

            if (fireValidationErrorEvent && !validation.IsValid)
            {
                ValidationErrorEventArgs eventArgs = new ValidationErrorEventArgs(validation);
                ultraValidator.EventManager.FireEvent(ValidatorEventIds.ValidationError, eventArgs);
            }

            return validation;
        }
        #endregion //ValidateControls (core method)

        #region NotifyForMultipleEntityValidation

        public static void NotifyForMultipleEntityValidation(UltraValidator ultraValidator, Validation validation,
            bool showErrorImage, bool showMessageBox)
        {
            if (ultraValidator == null)
                throw new ArgumentNullException("ultraValidator");

            if (validation == null)
                throw new ArgumentNullException("validation");

            // Return if the validation is valid or in case the caller doesn't want to show the error image or 
            // message box.
            //
            if (validation.IsValid || (!showErrorImage && !showMessageBox))
                return;

            // Get the array of validation results. For multiple entity validation, there will be one
            // ValidationResult object per entity.
            //
            ValidationResultsCollection results = validation.Errors;

            // Show the message box if required. Save the form we are associating the message box with.
            //
            StringBuilder messageBuilder = showMessageBox ? new StringBuilder() : null;
            if (messageBuilder != null)
            {
                messageBuilder.Append(SR.GetString("Validate_ErrorNotificationMessageHeader"));
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(Environment.NewLine);
            }

            System.Windows.Forms.Form firstForm = null;
            bool anErrorMessageWasAdded = false;

            int count = results.Count;

            for (int i = 0; i < count; i++)
            {
                ValidationResult result = results[i];

                // Get the notification message, caption and the error icon to show.
                //
                ValidationSettings validationSettings = result.ValidationSettings;
                object val = result.Value;

                string notificationMessage = string.Empty,
                    notificationCaption = string.Empty;

                System.Drawing.Image notificationIcon = null;

                validationSettings.ResolveNotificationProperties(
                    val, ref notificationCaption, ref notificationMessage, ref notificationIcon);

                if (showMessageBox)
                {
                    // The message box is parented to the form of the first result's control, even
                    // when that control is later skipped as hidden.
                    if (i == 0)
                        firstForm = UltraWinValidator.ValidatorUtilities.GetForm(validationSettings.Control);

                    System.Windows.Forms.Control control = validationSettings.Control;

                    // Only add the error notification message to the message box if the control is visible
                    // or hidden controls are validated as well.
                    // 
                    if (control != null)
                    {
                        // Hidden controls are left out of the message, but they still get an error
                        // image below when images are requested.
                        if (control.Visible || ultraValidator.ValidateHiddenControls)                        
                        {
                            messageBuilder.AppendLine(notificationMessage);

                            anErrorMessageWasAdded = true;
                        }
                    }
                }

                // Show the error image if required.
                //
                if (showErrorImage)
                    validationSettings.ShowErrorImage(notificationCaption, notificationMessage, notificationIcon);
            }

            // Show the message box if required and in case the user did not tell us not to.
            //
            if (showMessageBox && anErrorMessageWasAdded)
            {
                string message = messageBuilder.ToString();
                string caption = ultraValidator.MessageBoxCaption;

                UltraMessageBoxManager.Show(firstForm, message, caption, MessageBoxButtons.OK, ultraValidator.MessageBoxIcon);
            }
        }
        #endregion //NotifyForMultipleEntityValidation

        #region Element Dirtying

        #region DirtyControlElement

        public void DirtyControlElement(Control control, bool refresh)
        {
            if (control != null)
                this.DirtyControlElementsHelper(control, refresh);
        }
        #endregion //DirtyControlElement

        #region DirtyControlElements

        public void DirtyControlElements(bool refresh)
        {
            this.DirtyControlElementsHelper(null, refresh);
        }
        #endregion //DirtyControlElements

        #region DirtyControlElementsHelper

        /// <summary>
        /// A null control means every registered control. Only IUltraControlElement controls with a
        /// main element are dirtied and refreshed.
        /// </summary>
        private void DirtyControlElementsHelper(Control control, bool refresh)
        {
            IList<Control> controls;

            if (control == null)
                controls = this.GetControlList();
            else
                controls = new Control[] { control };

            List<Control> controlsToRefresh;

            if (refresh == false)
                controlsToRefresh = null;
            else
                controlsToRefresh = new List<Control>(controls.Count);

            int count = controls.Count;

            for (int i = 0; i < count; i++)
            {
                Control currentControl = controls[i];

                IUltraControlElement ice = currentControl as IUltraControlElement;
                if (ice != null)
                {
                    ControlUIElementBase mainElem = ice.MainUIElement;
                    if (mainElem != null)
                    {
                        mainElem.DirtyChildElements(true);

                        if (controlsToRefresh != null)
                            controlsToRefresh.Add(currentControl);
                    }
                }
            }

            // We should always refresh the control if we dirty it's elements. Otherwise the elements will not be regenerated.
            if (controlsToRefresh != null)
            {
                count = controlsToRefresh.Count;

                for (int i = 0; i < count; i++)
                    controlsToRefresh[i].Refresh();
            }
        }
        #endregion //DirtyControlElementsHelper
        #endregion //Element Dirtying
        #endregion //Helper Methods

        #region ErrorImage and ErrorAppearance

        #region OnErrorImageChanged

        public void OnErrorImageChanged()
        {
            // Return if this is at design mode.
            if (this.ultraValidator.IsDesignMode)
                return;

            // Reset the error image for all the controls.
            foreach (KeyValuePair<Control, ValidationSettings> item in this.Controls)
            {
                ValidationSettings validationSettings = item.Value;

                if (validationSettings.IsErrorImageVisible)
                    validationSettings.RefreshErrorImage();
            }
        }
        #endregion //OnErrorImageChanged

        #region OnErrorAppearanceChanged

        public void OnErrorAppearanceChanged()
        {
            // Return if this is at design mode.
            if (this.ultraValidator.IsDesignMode)
                return;

            // Refresh the error appearance for all the controls.
            foreach (KeyValuePair<Control, ValidationSettings> kvp in this.Controls)
            {
                ValidationSettings validationSettings = kvp.Value;

                // Refreshes every registered control, not only the ones currently in error.
                validationSettings.RefreshErrorAppearance( true, false );
            }
        }
        #endregion //OnErrorAppearanceChanged

        #region ErrorImageBlinking

        #region OnErrorImageBlinkPropertyChanged

        public void OnErrorImageBlinkPropertyChanged(ErrorImageBlinkStyle blinkStyle, int blinkRate)
        {
            // Switch on the new style and based on the new blink property value, start/stop
            // the error image blinkin.
            //
            switch (blinkStyle)
            {
                // Turn on blinking.
                //
                case ErrorImageBlinkStyle.Always:
                {
                    System.Windows.Forms.Timer timer = this.ErrorImageBlinkTimer;

                    // Make sure we don't get multiple tick events wired up.
                    timer.Tick -= this.OnErrorImageBlinkTimerTick;

                    // The interval is in milliseconds, as for any Windows Forms Timer, and must be
                    // positive or the setter throws.
                    timer.Interval = blinkRate;
                    timer.Enabled = true;

                    timer.Tick += this.OnErrorImageBlinkTimerTick;
                }
                break;

                // Turn off blinking.
                //
                case ErrorImageBlinkStyle.Never:
                {
                    if (this.errorImageBlinkTimer != null)
                    {
                        this.errorImageBlinkTimer.Enabled = false;
                        this.errorImageBlinkTimer.Tick -= this.OnErrorImageBlinkTimerTick;
                        // The timer is disposed and released here. The ErrorImageBlinkTimer getter
                        // creates a new one if blinking is turned on again.
                        this.errorImageBlinkTimer.Dispose();
                        this.errorImageBlinkTimer = null;
                    }

                    // If error image blinking is not enabled, make sure the error image is
                    // visible so the error image can be shown.
                    //
                    foreach (KeyValuePair<Control, ValidationSettings> item in this.Controls)
                    {
                        ValidationSettings validationSettings = item.Value;

                        // Blinking may have stopped while an image was toggled off. Forcing it
                        // visible keeps errors shown.
                        validationSettings.SetErrorImageVisibility(true);
                    }
                }
                break;
            }
        }
        #endregion //OnErrorImageBlinkPropertyChanged

        #region OnErrorImageBlinkTimerTick

        private void OnErrorImageBlinkTimerTick(object sender, EventArgs e)
        {
            // Toggle the visibility of the error image.
            foreach (KeyValuePair<Control, ValidationSettings> kvp in this.Controls)
            {
                ValidationSettings validationSettings = kvp.Value;
                validationSettings.ToggleErrorImageVisibility();
            }
        }
        #endregion //OnErrorImageBlinkTimerTick

        #endregion //ErrorImageBlinking

        #endregion //ErrorImage and ErrorAppearance

        #region _ValidationSettingsTable

        /// <summary>
        /// Holds references to the manager's own dictionaries, not copies, so lookups always see
        /// current registrations. Both indexers return null instead of throwing for unknown keys.
        /// </summary>
        internal class _ValidationSettingsTable
        {
            private Dictionary<Control, ValidationSettings> controls;
            private Dictionary<EmbeddableEditorBase, Control> editors;

            internal _ValidationSettingsTable(Dictionary<Control, ValidationSettings> controls, Dictionary<EmbeddableEditorBase, Control> editors)
            {
                this.controls = controls;
                this.editors = editors;
            }

            public ValidationSettings this[Control control]
            {
                get
                {
                    if (this.controls.ContainsKey(control) == false)
                        return null;

                    return this.controls[control];
                }
            }

            public ValidationSettings this[EmbeddableEditorBase editor]
            {
                get
                {
                    Control control = null;

                    if (this.editors.ContainsKey(editor))
                        control = this.editors[editor];

                    if (control == null || this.controls.ContainsKey(control) == false)
                        return null;

                    return this.controls[control];
                }
            }
        }

        #endregion //_ValidationSettingsTable
    }
}
