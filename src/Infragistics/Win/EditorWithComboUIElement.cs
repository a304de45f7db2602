#region Using directives

using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

using Infragistics.Win.AppStyling.Runtime; 
#endregion // Using directives

namespace Infragistics.Win
{
    #region EditorWithComboUIElement

    /// <summary>
    /// The UIElement class for the <see cref="EditorWithCombo"/> embeddable editor.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use this element class to alter the look of the <b>EditorWithCombo</b>. If editing the look of a single instance of the control, set the UIElement property of the embeddable editor before the control is first painted. You can also alter the look of all instances of the EditorWithCombo. For this, you will need to create a derived class of the embeddable and then use a UserControlUIElement derived class to host one instance of the embeddable editor. You can then edit the look of the contained embeddable and the UserControlUIElement class will dynamically create that embeddable inside the appropriate Infragistics controls.</para>
	///	<para class="body">There are some UIElement methods like GetUIElement and CreateChildElement that you can override to control the types of UIElement child elements that are created each time. These methods will get called for all controls on which the embeddable editor hosted within a UserControlUIElement is used.</para>
    /// <para class="body">Note - This UIElement class is not responsible for the text box part of the embeddable editor. That is done by the <see cref="EditorWithTextUIElement"/> which will be the parent element of this UIElement. 
    /// <p class="body">See the <see cref="UIElement"/> class for more information about using element classes.</p></para>
    /// </remarks>
    public class EditorWithComboUIElement : EditorWithTextAndDropDownUIElementBase                                 
	{

        #region Private Vars
        /// <summary>
        /// Typed reference to the same editor the base class holds, so the combo-only settings
        /// (button alignment, display style) can be read without a cast on every access.
        /// </summary>
        private EditorWithCombo editorWithCombo;
        #endregion //Private Vars

        #region EditorWithComboUIElement

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorWithComboUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="owner">The owner of the embeddable element.</param>
        /// <param name="editor">The EditorWithText that owns the element.</param>
        /// <param name="ownerContext">The owner context of the element.</param>
        /// <param name="includeEditElements">True to add children for use while the editor is in edit mode.</param>
        /// <param name="reserveSpaceForEditElements">True to reserve space for edit mode UI elements and briefcase, requires that includeEditElements is true.</param>
        /// <param name="drawOuterBorders">True to draw outer borders for the element.</param>
        /// <param name="isToolTip">True if this element is being used in a tooltip (not embedded).</param>
        public EditorWithComboUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EditorWithCombo editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
            // Set here as well as in Initialize, because a reused element is re-pointed through
            // Initialize rather than rebuilt.
            editorWithCombo = editor;
        }
        #endregion //Constructor

        #region Initialize
        /// <summary>
        /// Initializes the element with associated data.
        /// </summary>
        /// <param name="owner">The owner of the embeddable element.</param>
        /// <param name="editor">The owner of the element.</param>
        /// <param name="ownerContext">The owner context of the element.</param>
        /// <param name="includeEditElements">True to add children for use while the editor is in edit mode.</param>
        /// <param name="reserveSpaceForEditElements">True to reserve space for edit mode UI elements and briefcase, requires that includeEditElements is true.</param>
        /// <param name="drawOuterBorders">True to draw outer borders for the element.</param>
        /// <param name="isToolTip">True if this element is being used in a tooltip (not embedded).</param>
        public override void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
        {
            // The base call must run first so Owner, OwnerContext and the base editor are current
            // before this element relies on them.
            base.Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);          

            // The cast throws if a reused element is handed an editor that is not an
            // EditorWithCombo, so this element only ever serves combo editors.
            editorWithCombo = (EditorWithCombo)editor;
        }
        #endregion //Initialize

        #region CreateDropDownButton
        /// <summary>
        /// Creates and returns an element to be used for the drop down button.
        /// </summary>
        /// <param name="oldElements">A collection of elements created on the associated editor element last time Create_OnControlElementCreate() was called, from which elements can be extracted for reuse.</param>
        /// <returns>Returns the element representing the drop down button.</returns>
        protected override EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton(UIElementsCollection oldElements)
        {
            // Reuses a button from the previous child list when one of this exact type exists, so
            // the element is not rebuilt on every layout pass.
            EditorWithComboDropDownButtonUIElement elementDropDownButton = 
                (EditorWithComboDropDownButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithComboDropDownButtonUIElement), true);

            // The first layout has no old button, and neither does a layout after the button was
            // dropped by IncludeDropDownButton.
            if (elementDropDownButton == null)
            {
                elementDropDownButton = new EditorWithComboDropDownButtonUIElement(this);
            }
            return elementDropDownButton;
        }
        #endregion //CreateDropDownButton

        #region ButtonAlignment
        /// <summary>
        /// Gets the alignment of the button.
        /// </summary>
        internal protected override ButtonAlignment ButtonAlignment
        {
            get
            {
                // Taken from the editor on each read, so changing the editor setting moves the
                // button on the next layout.
                return editorWithCombo.ButtonAlignment;
            }
        }
        #endregion //ButtonAlignment

        #region ApplyDefaultButtonAppearance
        /// <summary>
        /// Initializes the <see cref="AppearanceData"/> with the default drop down button image for the control.
        /// </summary>
        /// <param name="appData">The <see cref="AppearanceData"/> to be updated.</param>
        /// <param name="requestedProps">The properties that are needed from the <see cref="AppearanceData"/>.</param>
        protected override void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Delegates to the editor's static default, so every combo element shares the same
            // default button image.
            EditorWithCombo.ApplyDefaultButtonAppearance(ref appData, ref requestedProps);
        }
        #endregion //ApplyDefaultButtonAppearance

        #region IncludeDropDownButton
        /// <summary>
        /// Indicates whether the drop down button should be displayed.
        /// </summary>
        protected override bool IncludeDropDownButton
        {
            get
            {
                // The explicit editor settings are checked first and override all owner and mouse
                // state.
                if (ButtonDisplayStyle.Never == editorWithCombo.ButtonDisplayStyle)
                    return false;

                if (ButtonDisplayStyle.Always == editorWithCombo.ButtonDisplayStyle)
                    return true;

                // Below this point the style is one of the conditional values, so the owner
                // decides: True or False from DrawAsActive settles the answer, and Default falls
                // through to hot tracking.
                DefaultableBoolean drawAsActive = Owner.DrawAsActive(OwnerContext);

                if (DefaultableBoolean.True == drawAsActive)
                    return true;

                if (DefaultableBoolean.False == drawAsActive)
                    return false;

                // With hot tracking off and no forced active state, the button shows only in
                // edit mode, not under the mouse.
                bool isHotTracking = Owner.IsHotTrackingEnabled(OwnerContext);

                if (!isHotTracking)
                    return this.IsInEditMode;

                // With hot tracking on, the button shows while the mouse is over the element or
                // while it is editing, and hides otherwise.
                if (!this.IsMouseOver && !this.IsInEditMode)
                    return false;

                return true;
            }
        }
        #endregion //IncludeDropDownButton
    }

    #endregion //EditorWithComboUIElement
}
