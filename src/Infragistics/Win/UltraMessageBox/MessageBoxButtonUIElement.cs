using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraMessageBox
{
    #region MessageBoxButtonUIElement
    /// <summary>
    /// Implements the button used in a MessageBox.
    /// </summary>
    public class MessageBoxButtonUIElement : ButtonUIElement
    {
        #region Private Members

        /// <summary>
        /// Created on first read of AccessibilityInstance and kept, so the button and this element
        /// always hand out the same accessible object.
        /// </summary>
        private AccessibleObject accessibleObject;

        /// <summary>
        /// MessageBoxButton that is displayed by this element.
        /// </summary>
        private MessageBoxButton button;
        /// <summary>
        /// Left empty until UIRole is first read; IsEmpty then triggers creating the role for
        /// "MessageBoxButton".
        /// </summary>
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxButtonUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="button">The MessageBoxButton that will be drawn for the element.</param>
        internal MessageBoxButtonUIElement(UIElement parent, MessageBoxButton button) : base(parent)
        {
            this.button = button;
            this.Text = this.button.Text;
            // Shares this element's accessible object with the button so the control's GetFocused
            // can return it straight from the button list.
            this.button.AccessibleObjectInstance = this.AccessibilityInstance;
        }

        #endregion // Constructor

        #region Base Overrides

            #region DrawFocus

        /// <summary>
        /// Draws the focus rect on the image.
        /// </summary>
        /// <param name="drawParams">The structure containing the graphics information necessary to draw a UIElement.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            Rectangle r = this.RectInsideButtonBorders;
            // Shrinks the focus rectangle by one pixel on each side so it is drawn inside the
            // button border rather than over it.
            r.Inflate( -1,  -1 );

            drawParams.DrawFocusRectangle(r);
        }

            #endregion // DrawFocus
        
            #region DrawsFocusRect

        /// <summary>
        /// Returns a boolean indicating if the focus rect should be drawn.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            // The focus cue follows the element's default-button flag, not whether the control has
            // keyboard focus.
            get { return this.IsDefaultButton;}
        }

            #endregion // DrawsFocusRect

            #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">AppearanceData structure to be resolved.</param>
        /// <param name="requestedProps">Indicates which properties are being requested to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The message box info is resolved before the base so its button appearance takes
            // precedence over the base defaults for the current button state.
            this.MessageBoxInfo.ResolveButtonAppearance(ref appearance, ref requestedProps, true, this.ButtonState);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

            #endregion // InitAppearance

            #region IsButtonStyleMouseActive

        /// <summary>
        /// Returns a boolean indicating if the button is simulating a "hot" appearance because the control has focus.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            // Always true, so the buttons draw their hot look at all times, not only under the
            // mouse.
            get { return true; }
        }

            #endregion // IsButtonStyleMouseActive

            #region Navigate

        /// <summary>
        /// Navigates to another accessible object.
        /// </summary>
        /// <param name="navdir">One of the AccessibleNavigation values.</param>
        /// <param name="includedTypes">The element types to include in the navigation.</param>
        /// <returns>The corresponding AccessibleObject, or null if there is no object in the specified direction.</returns>
        public override AccessibleObject Navigate( AccessibleNavigation navdir, Type[] includedTypes )
        {
            // Sideways and next/previous moves stay among sibling buttons; up, down, first and
            // last are passed to the parent element so they leave the button row.
            switch ( navdir )
            {
                case AccessibleNavigation.Left:
                case AccessibleNavigation.Right:
                case AccessibleNavigation.Next:
                case AccessibleNavigation.Previous:
                    return base.Navigate( navdir, includedTypes );
            }

            return this.Parent.Navigate( navdir, includedTypes );
        }

            #endregion // Navigate

            #region OnClick

        /// <summary>
        /// Called when the left mouse button has been clicked down and up over the element.
        /// </summary>
        protected internal override void OnClick()
        {
            // Only a click that began with the left button down over this element raises the
            // button's action.
            if ( this.leftButtonDown )
            {
                MessageBoxControl parent = this.Control as MessageBoxControl;
                // The cast is not checked, so this element assumes it is hosted in a
                // MessageBoxControl.
                parent.PerformButtonClick( this.MessageBoxButtonType );
            }

            base.OnClick();
        }

            #endregion // OnClick

            #region PositionChildElements

        /// <summary>
        /// Calculate the bounds of child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The base creates the text element first; its hotkey prefix can only be set
            // afterwards.
            base.PositionChildElements();

            MessageBoxControl control = this.Control as MessageBoxControl;

            HotkeyPrefix hotkeyPrefix;
            // Inside a MessageBoxControl the mnemonic underline follows the keyboard-cue state; in
            // any other host the ampersand is not treated as a hotkey.
            if (control != null)
                hotkeyPrefix = control.ShowKeyboardCuesInternal ? HotkeyPrefix.Show : HotkeyPrefix.Hide;
            else
                hotkeyPrefix = HotkeyPrefix.None;

            this.textElement.HotkeyPrefix = hotkeyPrefix;
        }

            #endregion // PositionChildElements
        
            #region UIRole

        public override UIRole UIRole
        {
            get
            {
                if ( this.roleCache.IsEmpty )
                    roleCache = new UIRoleCache( this, "MessageBoxButton" );

                return roleCache.Role;
            }
        }

            #endregion UIRole

        #endregion // Base Overrides

        #region Public Properties


        #region MessageBoxButtonType

        /// <summary>
        /// Gets a value that indicates which button the element is.
        /// </summary>
        public MessageBoxButtonType MessageBoxButtonType
        {
            get 
            {
                // With no button attached this reports OK rather than throwing.
                if ( this.button == null )
                    return MessageBoxButtonType.OK;

                return this.button.Type;
            }
        }

        #endregion // MessageBoxButtonType

        #endregion // Public Properties

        #region MessageBoxInfo

        /// <summary>
        /// Returns the message box info of the control that owns this element.
        /// </summary>
        protected UltraMessageBoxInfo MessageBoxInfo
        {
            get
            {
                MessageBoxControl parent = this.Control as MessageBoxControl;

                if ( parent != null )
                    return parent.MessageBoxInfo;

                // Null when hosted outside a MessageBoxControl, so callers such as InitAppearance
                // would fail there.
                return null;
            }
        }

        #endregion MessageBoxInfo

        #region AccessibilityInstance

        /// <summary>
        /// Creates the accessible object for the button element.
        /// </summary>
        /// <returns>AccessibleObject for the MessageBoxButtonUIElement.</returns>
        protected virtual AccessibleObject CreateAccessibilityInstance()
        {
            // Uses the button text captured here as the accessible name; a later change to the
            // text does not update it.
            return new ButtonElementAccessibleObject( this, button.Text ).AccessibleObject;
        }

        /// <summary>
        /// Gets the accessibility object that should be used for accessibility support.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get 
            {
                if (this.accessibleObject == null)
                    this.accessibleObject = this.CreateAccessibilityInstance();

                return this.accessibleObject; 
            }
        }

        /// <summary>
        /// Indicates if this element should be considered an accessible element
        /// </summary>
        /// <remarks>
        /// <para><seealso cref="AccessibilityInstance"/></para>
        /// </remarks>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        #endregion AccessibilityInstance
    }
    #endregion // MessageBoxButtonUIElement
}
