namespace Infragistics.Win
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Event arguments for the <see cref="EmbeddableEditorBase.EmbeddableElementClicked"/> and <see cref="EmbeddableEditorBase.EmbeddableElementDoubleClicked"/> events.
    /// </summary>
    public class EmbeddableClickEventArgs : EventArgs
    {
        private EmbeddableUIElementBase embeddableElement;
        private bool isButton;
        private EmbeddableClickEventArgs.EmbeddableElementType elementType;

        /// <summary>
        /// Both values are stored as given; a null element is not rejected here.
        /// </summary>
        /// <summary>
        /// A click on the element's button (<paramref name="isButton"/>) or on its text.
        /// </summary>
        public EmbeddableClickEventArgs(EmbeddableUIElementBase embeddableElement, bool isButton)
            : this(embeddableElement, isButton ? EmbeddableClickEventArgs.EmbeddableElementType.Button : EmbeddableClickEventArgs.EmbeddableElementType.Text)
        {
        }

        public EmbeddableClickEventArgs(EmbeddableUIElementBase embeddableElement,
            EmbeddableClickEventArgs.EmbeddableElementType elementType)
        {
            this.embeddableElement = embeddableElement;
            this.elementType = elementType;
            // IsButton is derived once from the element type, so it is true only for Button; Text
            // and Link both give false.
            this.isButton = EmbeddableClickEventArgs.EmbeddableElementType.Button.Equals(elementType);
        }

        #region EmbeddableElement

        /// <summary>
        /// Returns a reference to the embeddable UI element that was clicked.  This instance is a Button element if the IsButton property is true.
        /// </summary>
        public EmbeddableUIElementBase EmbeddableElement
        {
            get
            {
                return this.embeddableElement;
            }
        }

        #endregion //EmbeddableElement

        #region IsButton

        /// <summary>
        /// Returns true if the element that was clicked is a button.
        /// </summary>
        public bool IsButton
        {
            get
            {
                return this.isButton;
            }
        }

        #endregion //IsButton

        #region ElementType

        /// <summary>
        /// Returns <see cref="EmbeddableElementType"/> enumeration indicating <b>Text</b>, <b>Button</b> or <b>Link</b>.
        /// </summary>
        public EmbeddableClickEventArgs.EmbeddableElementType ElementType
        {
            get
            {
                return this.elementType;
            }
        }

        #endregion //ElementType

        /// <summary>
        /// Indicates the type of embeddable element that was clicked.
        /// </summary>
        /// <remarks>
        /// <p class="body">Indicates the type of element (Text, Button, Link) that was clicked. It will determine how the embeddable editor will process the mouse event.</p>
        /// </remarks>
        public enum EmbeddableElementType
        {
            /// <summary>
            /// Specifies that the element being clicked is a text element.
            /// </summary>
            Text,

            /// <summary>
            /// Specifies that the element being clicked is a button element.
            /// </summary>
            Button,

            /// <summary>
            /// Specifies that the element being clicked is a link element.
            /// </summary>
            Link
        }
    }

    /// <summary>
    /// Event arguments for the <see cref="EmbeddableEditorBase.EmbeddableElementClicked"/> and <see cref="EmbeddableEditorBase.EmbeddableElementDoubleClicked"/> events and its subclasses.
    /// </summary>
    public class EmbeddableMouseEventArgs : EmbeddableClickEventArgs
    {
        #region MouseArgs

        private MouseEventArgs mouseArgs;

        #endregion // MouseArgs

        /// <summary>
        /// Calls a base constructor that takes a bool, while the only one shown here takes an
        /// element type.
        /// </summary>
        public EmbeddableMouseEventArgs(EmbeddableUIElementBase embeddableElement,
            bool isButton, MouseEventArgs mouseArgs)
            : base(embeddableElement, isButton)
        {
            // Kept as given, so the state seen by handlers is that of the original MouseDown or
            // MouseDoubleClick.
            this.mouseArgs = mouseArgs;
        }

        /// <summary>
        /// Preferred overload when the element may be a Link, since the bool form can only say
        /// button or not.
        /// </summary>
        public EmbeddableMouseEventArgs(EmbeddableUIElementBase embeddableElement,
            EmbeddableClickEventArgs.EmbeddableElementType elementType, MouseEventArgs mouseArgs)
            : base(embeddableElement, elementType)
        {
            this.mouseArgs = mouseArgs;
        }

        /// <summary>
        /// Returns the MouseEventArgs object containing the mouse button and other state information for the corresponding MouseDown or MouseDoubleClick event.
        /// </summary>
        public MouseEventArgs MouseArgs
        {
            get
            {
                return this.mouseArgs;
            }
        }
    }

    /// <summary>
    /// Event arguments for the <see cref="EmbeddableEditorBase.EmbeddableElementMouseDown"/> event.
    /// </summary>
    /// <remarks>
    /// <p class="body">Mouse down on element events occur before the editor is put into edit mode.  This allows editors that have multiple embeddable elements, such as the <see cref="ColorPickerEditor"/> to take special action if the user clicks on the part of the editor that drops down the ColorPickerEditorForm without making the editor text box active.</p>
    /// </remarks>
    public class EmbeddableMouseDownEventArgs : EmbeddableMouseEventArgs
    {
        /// <summary>
        /// Set by handlers; when true the caller stops further mouse down processing after the
        /// event.
        /// </summary>
        private bool eatMessage;
        private bool notifyParentElement;

        /// <summary>
        /// The parent element is not notified by default with this overload.
        /// </summary>
        public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase embeddableElement,
            bool isButton,
            MouseEventArgs mouseArgs,
            bool eatMessage)
            : base(embeddableElement, isButton, mouseArgs)
        {
            this.eatMessage = eatMessage;
            this.notifyParentElement = false;
        }

        public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase embeddableElement,
            bool isButton,
            MouseEventArgs mouseArgs,
            bool eatMessage,
            bool notifyParentElement)
            : base(embeddableElement, isButton, mouseArgs)
        {
            this.eatMessage = eatMessage;
            this.notifyParentElement = notifyParentElement;
        }

        /// <summary>
        /// With only an element type, nothing is eaten and the parent is not notified unless a
        /// handler changes it.
        /// </summary>
        public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase embeddableElement,
            EmbeddableClickEventArgs.EmbeddableElementType elementType, MouseEventArgs mouseArgs)
            : base(embeddableElement, elementType, mouseArgs)
        {
            this.eatMessage = false;
            this.notifyParentElement = false;
        }

        /// <summary>
        /// Indicates whether to consume the mouse down message such that no further processing is performed following the event.
        /// </summary>
        public bool EatMessage
        {
            get
            {
                return this.eatMessage;
            }
            set
            {
                this.eatMessage = value;
            }
        }

        /// <summary>
        /// Indicates whether to notify the parent of the element being edited.
        /// </summary>
        public bool NotifyParentElement
        {
            get
            {
                return this.notifyParentElement;
            }
            set
            {
                this.notifyParentElement = value;
            }
        }
    }
}
