using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{

    /// <summary>
    /// The owner implementation for <see cref="UltraWinEditors.UltraComboEditor"/>.
    /// </summary>
    public class EditorWithComboOwner : TextEditorControlOwnerBase
    {
        #region Private Members

        // The control.
        private UltraComboEditor control;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Cached from the control's EditorWithCombo at construction, so later drop-down state
        /// queries read this instance rather than looking it up again.
        /// </summary>
        private EditorWithCombo embeddableEditor;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="control"><see cref="UltraWinEditors.UltraComboEditor"/> owning the editor.</param>
        public EditorWithComboOwner(UltraComboEditor control)
            : base(control)
        {
            // A null control is rejected here, but only after the base constructor has already
            // received it.
            if (control == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_3"));

            // Every override below reads its settings from this control, so the owner has no state
            // of its own beyond this reference and the cached editor.
            this.control = control;

            this.embeddableEditor = control.EditorWithCombo;
        }
        #endregion Constructor

        #region Base Class Overrides

        #region GetDataType

        /// <summary>
        /// Returns the type of the value.
        /// </summary>
        /// <param name="ownerContext"><see cref="UltraWinEditors.UltraComboEditor"/> object context.</param>
        /// <returns>Type of value object.</returns>
        public override System.Type GetDataType(object ownerContext)
        {
            // For an unbound UltraComboEditor, we do not wish to apply any type constraints
            // to the data so always return Object.
            return typeof(object);
        }
        #endregion //GetDataType

        #region GetValue

        /// <summary>
        /// Should return the value being displayed in the cell.
        /// </summary>
        /// <param name="ownerContext">Owner new context.</param>
        /// <returns>Control value.</returns>
        public override object GetValue(object ownerContext)
        {
            return this.control.Value;
        }

        #endregion //GetValue

        #region ResolveAppearance

        /// <summary>
        /// Used to supply the target with an <see cref="UltraWinEditors.UltraComboEditor"/>'s appearance.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <param name="appearance">Reference to the appearance data struct which should be populated with the object's appearance.</param>
        /// <param name="requestedProps">Flags reflecting the requested properties should be modified to reflect the appearance properties initialized.</param>
        /// <param name="area">Flag indicating the type of context for which the appearance is being resolved.</param>
        /// <param name="hotTracking">True if an element of the editor is being hottracked</param>
        /// <param name="customArea">Only defined when the Area is set to 'Custom'. Used to further specify the context of
        /// for which the appearance is being resolved.</param>
        /// <returns>True if the appearance was resolved by the owner.</returns>
        public override bool ResolveAppearance(object ownerContext,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            EmbeddableEditorArea area,
            bool hotTracking,
            string customArea)
        {
            // Areas not matched below, including a Custom area with any other name, leave the
            // appearance untouched and report false so the caller falls back to its own
            // resolution.
            bool handled = false;

            if (area == EmbeddableEditorArea.NullText)
            {
                // The extra true argument asks the control for its null-text appearance rather
                // than the normal text appearance.
                this.control.ResolveAppearance(ref appearance, ref requestedProps, true);
                handled = true;
            }
            else if (area == EmbeddableEditorArea.Button)
            {
                this.control.ResolveButtonAppearance(ref appearance, ref requestedProps);
                handled = true;
            }
            else if (area == EmbeddableEditorArea.DropDown)
            {
                this.control.ResolveItemAppearance(ref appearance, ref requestedProps);
                handled = true;
            }
            else if (area == EmbeddableEditorArea.Text || area == EmbeddableEditorArea.None)
            {
                this.control.ResolveAppearance(ref appearance, ref requestedProps);
                handled = true;
            }
            else if (area == EmbeddableEditorArea.Custom && customArea.Equals("SelectedText"))
            {
                // Unlike the other branches, the result comes from the control, so the
                // selected-text area may still report unhandled.
                handled = this.control.ResolveSelectedTextAppearance(ref appearance, ref requestedProps);
            }

            return handled;
        }

        #endregion //ResolveAppearance

        #region ShouldDrawFocus

        /// <summary>
        /// Returns a boolean indicating whether the control should draw the focus indicators.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>Boolean indicating whether the control should draw the focus indicators.</returns>
        public override bool ShouldDrawFocus(object ownerContext)
        {
            // A focus rectangle is drawn only for a DropDownList style that has focus and whose
            // list is closed; editable styles show a caret instead, and an open list takes the
            // focus cue.
            return this.control.DropDownStyle == DropDownStyle.DropDownList &&
                !this.embeddableEditor.IsDroppedDown &&
                this.control.Focused;
        }
        #endregion //ShouldDrawFocus

        #region MustSelectFromList

        /// <summary>
        /// For editors which are used as the embeddable editor for a <see cref="Editors.CellUIElementBase"/>, this method indicates whether the items can only be chosen from a list of possible values.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>If true, the behavior of the cell will reflect that the text can only be chosen from a list of possible values. Otherwise the cell element will appear or behave in the same 
        /// manner as a cell which does not host an editor.</returns>
        public override bool MustSelectFromList(object ownerContext)
        {
            bool b = false;

            if (this.control.DropDownStyle == DropDownStyle.DropDownList)
                b = true;

            return b;
        }
        #endregion //MustSelectFromList

        #region GetButtonStyle

        /// <summary>
        /// Called when the owner has its style resolved. Allows the owner to return the style of the embeddable editor.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <param name="buttonStyle">The button style</param>
        /// <returns>True if the style was applied.</returns>
        public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
        {
            buttonStyle = this.control.ButtonStyleResolved;
            return true;
        }
        #endregion //GetButtonStyle

        #region DrawAsActive

        /// <summary>
        /// Called when the editor owner is being asked for the element's <see cref="UltraWinEditors.EmbeddableEditorBase.DrawAsActive"/> state.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>True if embeddable element should be drawn as active.</returns>
        public override DefaultableBoolean DrawAsActive(object ownerContext)
        {
            // Always draw the control as active in design mode.
            //
            if (this.DesignMode)
                return DefaultableBoolean.True;

            // A disabled control never draws as active, whatever its focus or mouse state.
            if (!this.control.Enabled)
                return DefaultableBoolean.False;

            // If AlwaysInEditMode is true, this editor always looks like it is in edit mode,
            // so the focus and mouse over state determine its DrawAsActive state.
            //
            if (this.control.AlwaysInEditMode &&
                this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard)
            {
                // With AlwaysInEditMode and a non-standard display style, focus wins first, then
                // hot-tracking decides; only when no UI element exists yet does it fall through to
                // the active-form check.
                if (this.control.ContainsFocus == true)
                    return DefaultableBoolean.True;

                UltraComboEditorUIElement ultraComboEditorElement = this.control.UIElement;
                if (ultraComboEditorElement != null)
                {
                    if (ultraComboEditorElement.IsMouseOverElement)
                        return DefaultableBoolean.True;
                    else
                        return DefaultableBoolean.False;
                }
            }

            // If the control is not on the active form, don't draw it as active.
            //
            if (this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard &&
                Utilities.IsControlOnActiveForm(this.control) == false)
            {
                // Non-standard display styles on an inactive form are forced inactive so they do
                // not appear hot while another window has focus.
                return DefaultableBoolean.False;
            }

            // Default leaves the decision to the editor's own logic.
            return DefaultableBoolean.Default;
        }
        #endregion //DrawAsActive

        #region GetEditorContext

        /// <summary>
        /// Called when the editor owner is being asked for the editors editor context.
        /// </summary>
        /// <param name="ownerContext">Owner context</param>
        /// <returns>Editor context. Editor context is a generic tool provided by the editor for use by the owner.</returns>
        public override object GetEditorContext(object ownerContext)
        {
            // The editor receives the control's cached selected index as its context object, so it
            // is boxed and any consumer must unbox it as the same type.
            return this.control.cachedSelectedIndex;
        }
        #endregion //GetEditorContext

        #region GetCheckedListSettings

        /// <summary>
        /// Used to provide situations where the value list is dynamically created and changes it's setting.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>Checked list settings.</returns>
        public override EditorCheckedListSettings GetCheckedListSettings(object ownerContext)
        {
            CheckedListSettings checkedListSettings = this.control.CheckedListSettings;

            // A checked-items value source with no check boxes cannot produce a value, so the
            // editor is told there are no checked-list settings in that case.
            if (checkedListSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems
                && checkedListSettings.CheckBoxStyle == CheckStyle.None)
                return null;

            return checkedListSettings;
        }
        #endregion //GetCheckedListSettings

        #region GetValueList

        /// <summary>
        /// Returns an <see cref="Infragistics.Win.IValueList"/> that can be used in a conjunction with the editor.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>Value list used by the editor.</returns>
        public override IValueList GetValueList(object ownerContext)
        {
            return this.control.ValueList;
        }
        #endregion //GetValueList

        #region GetAutoEdit

        /// <summary>
        /// Called when the editor needs to know if auto-edit is to be enabled for the editor that is providing the context content.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>Boolean indicating whether the editor should provide auto complete support.</returns>
        public override bool GetAutoEdit(object ownerContext)
        {
            // Auto-edit is on only for Append; Suggest, SuggestAppend and None all return false.
            if (this.control.AutoCompleteModeResolved != AutoCompleteMode.Append)
                return false;

            return true;
        }
        #endregion //GetAutoEdit

        #region GetAutoCompleteMode

        /// <summary>
        /// Called when the editor needs to know the auto-complete mode of the editor that is providing the context content.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>AutoCompleteMode indicating whether auto complete is enabled</returns>
        public override AutoCompleteMode GetAutoCompleteMode(object ownerContext)
        {
            return this.control.AutoCompleteModeResolved;
        }
        #endregion //GetAutoCompleteMode

        #region GetAutoSuggestFilterMode

        /// <summary>
        /// Called when the embeddable editor needs the filter mode to use for filtering items in the list.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>Returns the filter mode to use for filtering items in the list</returns>
        public override AutoSuggestFilterMode GetAutoSuggestFilterMode(object ownerContext)
        {
            return this.control.AutoSuggestFilterModeResolved;
        }
        #endregion //GetAutoSuggestFilterMode

        #region IsKeyMapped

        /// <summary>
        /// Used to determine if particular key values should be processed by the editor. 
        /// </summary>
        /// <param name="keyData">A bitwise combination of <see cref="System.Windows.Forms.Keys"/> values.</param>
        /// <param name="element">The element of the editor</param>
        /// <returns>True if the specified key should be used.</returns>
        public override bool IsKeyMapped(System.Windows.Forms.Keys keyData, Infragistics.Win.EmbeddableUIElementBase element)
        {
            // Tab and Shift+Tab are compared by exact key data, so Ctrl+Tab or other combinations
            // go to InternalIsInputKey.
            const Keys shiftTab = Keys.Shift | Keys.Tab;

            // Tab and Shift+Tab are always mapped
            if (keyData == Keys.Tab || keyData == shiftTab)
                return true;

            // Let the InternalIsInputKey decide
            return this.control.InternalIsInputKey(keyData);
        }
        #endregion //IsKeyMapped

        #endregion
    }
}
