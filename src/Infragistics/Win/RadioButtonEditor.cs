using System;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
    /// <summary>
    /// Simulates a  radio button.
    /// </summary>
    public partial class RadioButtonEditor : ToggleEditorBase
    {

        #region UIAutomationProvider
        /// <summary>
        /// Creates a <see cref="FragmentUIAProviderStub"/> that represents the embedded editor.
        /// </summary>
        /// <param name="parent">The parent <see cref="FragmentUIAProviderStub"/> that will contain the provider.</param>
        /// <param name="fragmentRoot">The root provider within the hierarchy that provides access to the infrastructure and all siblings at all levels.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> for the context in which the element will be used</param>
        /// <param name="ownerContext">An object supplied by the owner and passed through the editor to help identify the context and any other data that may be needed to support the functionality</param>
        /// <returns>A provider that will expose information about the editor.</returns>
        public override Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The radio-specific provider is what makes UI Automation report
            // ControlType.RadioButton instead of the base toggle type.
            return new RadioButtonEditorUIAutomationProviderStub(parent, fragmentRoot, this, owner, ownerContext);
        }

        /// <summary>
        /// Provides accessibility data about the <see cref="RadioButtonEditor"/>
        /// </summary>
        protected class RadioButtonEditorUIAutomationProviderStub : ToggleEditorBase.ToggleEditorBaseUIAutomationProviderStub
        {
            internal RadioButtonEditorUIAutomationProviderStub(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, RadioButtonEditor editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
                : base(parent, fragmentRoot, editor, editorOwner, editorOwnerContext)
            {
            }

            /// <summary>
            /// Gets the radio button editor associated with this provider.
            /// </summary>
            public RadioButtonEditor RadioButtonEditor { get { return (RadioButtonEditor)this.ToggleEditorBase; } }

            /// <summary>
            /// Used to return the ControlType for the associated element. If overridden the derived class should return a value from  <see cref="ControlType"/>
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.RadioButton;
            }

            /// <summary>
            /// Sets the editors value to the specified value.
            /// </summary>
            /// <param name="value">The new value of the element</param>
            protected override void SetValue(string value)
            {
                // bool.TryParse accepts only "true" or "false", ignoring case and surrounding
                // whitespace. Any other text leaves the value unchanged, so the indeterminate
                // state cannot be set through this path.
                bool val = false;
                if (bool.TryParse(value, out val))
                    this.Editor.Value = val;
            }
        }
        #endregion //UIAutomationProvider

        #region CreateAccessibilityInstance

        /// <summary>
        /// CreateAccessibilityInstance method.
        /// </summary>
        /// <param name="parent">The parent AccessibleObject</param>
        /// <param name="owner">The EmbeddableEditorOwnerBase instance that will contain the embedded editor.</param>
        /// <param name="ownerContext">AN context object that is passed to the owners who can help identify the context or a specific set of capabilities.</param>
        /// <returns>An AccessibleObject.</returns>
        public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance(System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The wrapper's AccessibleObject property is returned, not the wrapper itself, so Role
            // below reaches callers through it.
            return (new RadioButtonEditorAccessibleObject(parent, this, owner, ownerContext)).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance

        #region RadioButtonEditorAccessibleObject 
        /// <summary>
        /// Used to provide specific accesibility information about a <see cref="RadioButtonEditor"/>
        /// </summary>
        protected class RadioButtonEditorAccessibleObject : ToggleEditorBase.ToggleEditorAccessibleObjectBase
        {
            /// <summary>
            /// Creates a new instance of the <see cref="RadioButtonEditorAccessibleObject"/>
            /// </summary>
            /// <param name="parent">The parent accessible object</param>
            /// <param name="editor">The associated editor</param>
            /// <param name="owner">The associated owner</param>
            /// <param name="ownerContext">The owner context</param>
            public RadioButtonEditorAccessibleObject(System.Windows.Forms.AccessibleObject parent, RadioButtonEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }

            /// <summary>
            /// Returns an instance of <see cref="System.Windows.Forms.AccessibleRole"/> enumerator that indicates that the role is a radio button
            /// </summary>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get { return System.Windows.Forms.AccessibleRole.RadioButton; }
            }
        }
        #endregion //RadioButtonEditorAccessibleObject

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public RadioButtonEditor() : this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="defaultOwner">The <see cref="EmbeddableEditorOwnerBase"/> for the editor.</param>
        public RadioButtonEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(GlyphType.RadioButton, defaultOwner)
        {
            // This is the same string that SharedObjectName returns.
            this.EditorSharedObjectName = "RadioButtonEditor";
        }
        #endregion //Constructor

        #region Clone

        /// <summary>
        /// Returns a copy of the editor. (Covariant return).
        /// </summary>
        /// <param name="defaultOwner">The default owner for the clone.</param>
        /// <returns>Editor clone.</returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            // Building through the constructor sets the radio-button glyph and shared name, and
            // InitializeFrom then copies this editor's settings.
            RadioButtonEditor newCheckEditor = new RadioButtonEditor(defaultOwner);
            newCheckEditor.InitializeFrom(this);
            return newCheckEditor;
        }
        #endregion //Clone

        #region GetEditorElement Methods

        /// <summary>
        /// Gets the EmbeddableUIElement type that renders the radio button.
        /// </summary>
        public override System.Type  GetEmbeddableElementType()
        {
            return typeof(EmbeddableRadioButtonUIElement);
        }

        /// <summary>
        /// Helper method called by <see cref="EmbeddableEditorBase.GetEmbeddableElement"/>.
        /// </summary>
        /// <param name="previousElement">The sibling that was present at this position in the element tree during the previous operation.</param>
        public override EmbeddableUIElementBase GetEmbeddableElement(
            UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool includeEditElements,
            bool reserveSpaceForEditElements,
            bool drawOuterBorders,
            bool isToolTip,
            EmbeddableUIElementBase previousElement)
        {
            // Check to see if we can return previousElement
            EmbeddableRadioButtonUIElement src = null;
            // This is an exact type match, so a subclass of EmbeddableRadioButtonUIElement is
            // never picked up as src.
            if (previousElement != null && previousElement.GetType() == typeof(EmbeddableRadioButtonUIElement))
                src = (EmbeddableRadioButtonUIElement)previousElement;
            
            // The element currently being edited is reused even if it now sits under a different
            // parent. If it is not an EmbeddableRadioButtonUIElement, the as cast below returns
            // null.
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(
                    owner,
                    this,
                    ownerContext,
                    includeEditElements,
                    reserveSpaceForEditElements,
                    drawOuterBorders,
                    isToolTip);

                return previousElement as EmbeddableRadioButtonUIElement;
		
            }
            else if ( previousElement != null
                && src != null
                && ((previousElement is EmbeddableRadioButtonUIElement)
                && (src.Parent == parentElement)))
            {
                // This is reached only for an element of exactly EmbeddableRadioButtonUIElement
                // that is still a child of parentElement. It is reinitialised in place instead of
                // being recreated.
                previousElement.Initialize(
                    owner,
                    this,
                    ownerContext,
                    includeEditElements,
                    reserveSpaceForEditElements,
                    drawOuterBorders,
                    isToolTip);

                return previousElement as EmbeddableRadioButtonUIElement;
            }

            // In every other case, including a null previousElement, a new element is built under
            // parentElement.
            return new EmbeddableRadioButtonUIElement(
                parentElement,
                owner,
                this,
                ownerContext,
                includeEditElements,
                reserveSpaceForEditElements,
                drawOuterBorders,
                isToolTip);
        }
        #endregion //GetEditorElement Methods

        #region ThreeState

        /// <summary>
        /// Gets/sets whether the <see cref="RadioButtonEditor"/> supports three states
        /// </summary>
        public bool ThreeState
        {
            get { return this.threeState; }
            // The setter only stores the flag. The base class reads it through IsThreeState.
            set {this.threeState = value; }
        }

        #endregion //ThreeState

        #region IsThreeState
        internal override bool IsThreeState
        {
            get
            {
                // The base class reads three-state support through this override.
                return this.ThreeState;
            }
        }
        #endregion //IsThreeState

        #region SharedObjectName
        internal override string SharedObjectName
        {
            get
            {
                // This must stay equal to the EditorSharedObjectName set in the constructor.
                return "RadioButtonEditor";
            }
        }
        #endregion //SharedObjectName
    }
}
