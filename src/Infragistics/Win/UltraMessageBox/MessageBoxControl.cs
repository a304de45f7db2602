#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

#endregion Using directives

namespace Infragistics.Win.UltraMessageBox
{
    #region MessageBoxControl Class

    /// <summary>
    /// A class that wraps a control which can be used to display a message box.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class MessageBoxControl : UltraControlBase
    {
        #region Constants

        /// <summary>
        /// Marker meaning "not yet resolved"; ActiveButtonIndex swaps it for the default button's
        /// index on first read.
        /// </summary>
        private const int DEFAULT_ACTIVEBUTTONINDEX = -2;
        
        internal const string DEFAULT_CAPTION = "";
        internal const MessageBoxButtons DEFAULT_MESSAGEBOXBUTTONS = MessageBoxButtons.OK;
        internal const MessageBoxDefaultButton DEFAULT_MESSAGEBOXDEFAULTBUTTON = MessageBoxDefaultButton.Button1;
        internal const MessageBoxIcon DEFAULT_MESSAGEBOXICON = MessageBoxIcon.None;
        internal const MessageBoxOptions DEFAULT_MESSAGEBOXOPTIONS = 0;

        #endregion Constants

        #region Private Members

        private MessageBoxUIElement controlUIElement;
        /// <summary>
        /// Holds DEFAULT_ACTIVEBUTTONINDEX until first read; afterwards it is always a real button
        /// position.
        /// </summary>
        private int activeButtonIndex = MessageBoxControl.DEFAULT_ACTIVEBUTTONINDEX;
        private bool allowClose = true;
        private UltraMessageBoxInfo messageBoxInfo = null;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

        // Keeps track of the last key pressed so key releases without a preceding key press are ignored.
        private Nullable<Keys> lastKeyDownKeyData;


        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="MessageBoxControl"/>.
        /// </summary>
        public MessageBoxControl()
        {
        }

        #endregion Constructors

        #region Overrides

            #region ControlUIElement

        /// <summary>
        /// There is always an UIElement by which all UI logic is laid out and implemented.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // Builds the element again after disposal so the control never returns a dead
                // element.
                if (this.controlUIElement == null || this.controlUIElement.Disposed)
                    this.controlUIElement = new MessageBoxUIElement(this, this);

                return this.controlUIElement;
            }
        }

            #endregion ControlUIElement

            #region CreateComponentRole

        /// <summary>
        /// Creates the ComponentRole that will be used to resolve the AppStyling roles of the control.
        /// </summary>
        /// <returns>The ComponentRole that can be used to resolve the AppStyling roles of the control.</returns>
        protected override ComponentRole CreateComponentRole()
        {
            // Use the manager's role when there is one; otherwise look up the
            // 'UltraMessageBoxManager' role in the resolved stylesheet.
            if (this.MessageBoxInfo != null && this.MessageBoxInfo.Manager != null)
                return this.MessageBoxInfo.Manager.ComponentRole;

            // Without a manager the control's own role is resolved under the
            // "UltraMessageBoxManager" name.
            return new UltraControlRole(this, "UltraMessageBoxManager");
        }

            #endregion CreateComponentRole

            #region Dispose
        
        /// <summary>
        /// Releases the resources used by the control
        /// </summary>
        /// <param name="disposing">True if disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Filters and the info object are released so a disposed control holds no
                // references to them.
                this.DrawFilter = null;
                this.CreationFilter = null;
                this.CursorFilter = null;
                this.messageBoxInfo = null;
            }

            base.Dispose(disposing);
        }

            #endregion Dispose

            #region OnChangeUICues

        
        /// <summary>
        /// Called when the Alt key is pressed or released.
        /// </summary>
        /// <param name="e">Event containing information about the cues that changed.</param>
        protected override void OnChangeUICues( UICuesEventArgs e )
        {
            base.OnChangeUICues( e );

            // ChangeUICues should only be processed when the Keyboard changes.
            if (e.ChangeKeyboard && this.ControlUIElement != null)
                this.ControlUIElement.DirtyChildElements(true);
        }

            #endregion OnChangeUICues

            #region OnKeyDown

        /// <summary>
        /// Called when when a key is pressed down while the control has focus.
        /// </summary>
        /// <param name="e">KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Recording the key down arms OnKeyUp, so an Enter released from a key pressed before
            // this control got focus does not click a button.
            this.lastKeyDownKeyData = e.KeyData;
        }

            #endregion OnKeyDown

            #region OnKeyUp

        /// <summary>
        /// Called when when no are no keys pressed.
        /// </summary>
        /// <param name="e">KeyEventArgs that contains the event data.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Ignore key releases that were not preceded by a key press on this control.
            if (this.lastKeyDownKeyData == null)
                return;

            // Buttons fire on key release, not on press.
            switch (e.KeyData)
            {
                case Keys.Enter:
                case Keys.Space:
                    if (this.ClickActiveButton())
                        e.Handled = true;

                    break;
            }

            base.OnKeyUp(e);
        }

            #endregion OnKeyUp

            #region ProcessDialogKey

        /// <summary>
        /// Processes and triggers mnemonic keys without Alt.
        /// </summary>
        /// <param name="keyData">A <see cref="Keys"/> value that should be processed.</param>
        /// <returns>True if the key was processed; otherwise false.</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch ( keyData )
            {
                case Keys.Escape:
                    if (this.AllowClose)
                        this.PerformButtonClick(MessageBoxButtonType.CANCEL);

                    // Escape is always consumed, even when closing is blocked, so the form does
                    // not also process it.
                    return true;

                case Keys.Tab:
                case Keys.Right:
                case Keys.Down:
                    // Moves to the next button with wrap-around; returning true keeps normal tab
                    // focus handling from moving out of the control.
                    this.FocusNextButton();
                    return true;

                case Keys.Left:
                case Keys.Up:
                case Keys.Control | Keys.Tab:
                    this.FocusPreviousButton();
                    // Returns false, unlike the forward keys, so base dialog-key processing still
                    // sees these keys after the active button changes.
                    return false;
            }

            return false;
        }

            #endregion ProcessDialogKey

            #region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic character.
        /// </summary>
        /// <param name="charCode">The character to process.</param>
        /// <returns>true if the character was processed as a mnemonic by the control; otherwise, false.</returns>
        protected override bool ProcessMnemonic(char charCode)
        {
            if ( this.HasButtons )
            {
                IList<MessageBoxButton> buttons = this.MessageBoxInfo.Metrics.Buttons;
                MessageBoxButton button = null;

                // cycle through all buttons to find a matching mnemonic
                for (int i = 0; i < buttons.Count; i++ )
                {
                    button = buttons[ i ];

                    // Returns on the first button whose text holds a matching mnemonic; later
                    // buttons with the same mnemonic are never reached.
                    if (Control.IsMnemonic( charCode, button.Text ))
                    {
                        this.PerformButtonClick(button.Type);                        
                        return true;
                    }
                }
            }

            // Any key that matches no mnemonic beeps when sounds are enabled.
            if ( this.MessageBoxInfo.EnableSoundsResolved == DefaultableBoolean.True )
                SystemSounds.Beep.Play();

            return false;
        }

            #endregion ProcessMnemonic

        #endregion Overrides

        #region Public Properties

            #region MessageBoxInfo

        /// <summary>
        /// Returns or sets the UltraMessageBoxInfo object used to initialize the message box.
        /// </summary>
        public UltraMessageBoxInfo MessageBoxInfo
        {
            get
            {
                if (null == this.messageBoxInfo)
                {
                    // At design time a filled sample message is used so the control shows
                    // something in the designer.
                    if (this.DesignMode)
                    {
                        this.MessageBoxInfo =
                            new UltraMessageBoxInfo(
                                MessageBoxStyle.Default,
                                null,
                                String.Empty,
                                "<span style=\"font-weight:bold;\">Name: Infragistics Ultimate UI for Windows Forms</span> <br/>Publisher: Infragistics",
                                "Do you want to run this software?", 
                                null,
                                String.Empty,
                                "While files from the Internet can be useful, this file type can potentially harm your computer. Only run software from publishers you trust. <a href=\"http://www.infragistics.com\">Infragistics Website</a>",
                                String.Empty,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1,
                                DefaultableBoolean.False,
                                null );
                    }
                    else
                    {
                        this.MessageBoxInfo = new UltraMessageBoxInfo();
                    }
                }

                return this.messageBoxInfo;
            }
            set
            {
                // Setting the same instance again does nothing, so the handler is never hooked
                // twice.
                if ( this.messageBoxInfo != value)
                {
                    // Unhook events from the old MessageBoxInfo
                    if ( null != this.messageBoxInfo )
                        this.messageBoxInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.messageBoxInfo = value;

                    if (this.messageBoxInfo != null)
                    {
                        this.messageBoxInfo.MessageBoxControl = this;
                        // Metrics are built before the change handler is hooked, so building them
                        // cannot cause an extra rebuild.
                        this.messageBoxInfo.Metrics.GenerateMetricsData();

                        // Hook the SubObjectPropChanged event which will fire if properties
                        // like the Buttons property get changed
                        this.messageBoxInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                }
            }
        }

            #endregion MessageBoxInfo

            #region PreferredControlSize

        /// <summary>
        /// Gets a value indicating the preferred size of the MessageBoxControl based on
        /// the style the text for different areas and the icon.
        /// </summary>
        public Size PreferredControlSize
        {
            get { return MessageBoxInfo.Metrics.MessageBoxControl_Size; }
        }

            #endregion PreferredControlSize

        #endregion Public Properties

        #region Private Properties

        private bool HasButtons
        {
            get
            {
                if (null != this.messageBoxInfo && null != this.messageBoxInfo.Metrics)
                    return this.messageBoxInfo.Metrics.HasButtons;

                return false;
            }
        }

        private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (null == this.subObjectPropChangeHandler)
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);

                return this.subObjectPropChangeHandler;
            }
        }

        #endregion Private Properties

        #region Internal Properties

        #region ActiveButtonIndex

        internal int ActiveButtonIndex
        {
            get
            {
                if (this.activeButtonIndex == DEFAULT_ACTIVEBUTTONINDEX)
                {
                    // DefaultButton values step by 256 (Button1 = 0, Button2 = 256, Button3 =
                    // 512), so dividing gives a zero-based index; Button3 gives 2.
                    this.activeButtonIndex = (int)this.messageBoxInfo.DefaultButton / 256;

                    // A default button past the end, such as Button3 with only two buttons, falls
                    // back to the first button.
                    if (this.activeButtonIndex >= this.messageBoxInfo.Metrics.Buttons.Count)
                        this.activeButtonIndex = 0;
                }

                return this.activeButtonIndex;
            }
            set { this.activeButtonIndex = value; }
        }
        #endregion // ActiveButtonIndex

        #region AllowClose

        internal bool AllowClose
        {
            get { return this.allowClose; }
            set
            {
                if (this.allowClose != value)
                {
                    this.allowClose = value;

                    // The form's close box is kept in step with AllowClose, so a message box that
                    // cannot be cancelled also cannot be closed from its title bar.
                    Form parentForm = this.FindForm();
                    if (parentForm != null)
                        Utilities.EnableFormCloseButton(parentForm, this.allowClose);
                }
            }
        }

        #endregion AllowClose

        #region ShowKeyboardCuesInternal

        internal bool ShowKeyboardCuesInternal
        {
            get { return this.ShowKeyboardCues; }
        }

        #endregion // ShowKeyboardCuesInternal

        #endregion Internal Properties

        #region Private Methods

        private bool ClickActiveButton()
        {
            if ( !this.HasButtons )
                return false;

            // ActiveButtonIndex is read first so the default is resolved before the backing field
            // is used to index the list.
            if ( this.ActiveButtonIndex < 0 || this.ActiveButtonIndex >= this.messageBoxInfo.Metrics.Buttons.Count )
                return false;

            this.PerformButtonClick( this.messageBoxInfo.Metrics.Buttons[ this.activeButtonIndex ].Type );
            return true;
        }

        private void FocusNextButton()
        {
            if ( !this.HasButtons )
                return;

            this.ActiveButtonIndex++;
            // Wraps from the last button to the first; with three buttons, index 2 becomes 0.
            if ( this.ActiveButtonIndex >= this.messageBoxInfo.Metrics.Buttons.Count )
                this.ActiveButtonIndex = 0;

            // Child elements are rebuilt so the focus cue moves to the new active button.
            this.ControlUIElement.DirtyChildElements(true);
        }

        private void FocusPreviousButton()
        {
            if ( !this.HasButtons )
                return;

            this.ActiveButtonIndex--;
            if ( this.ActiveButtonIndex < 0 )
                this.ActiveButtonIndex = this.messageBoxInfo.Metrics.Buttons.Count - 1;

            this.ControlUIElement.DirtyChildElements(true);
        }

        #endregion Private Methods

        #region Internal Methods

            #region PerformButtonClick

        internal void PerformButtonClick(MessageBoxButtonType buttonType)
        {
            // Inside a MessageBoxDialog a click closes the dialog with a result; anywhere else it
            // only moves the active button.
            Form parentForm = Utilities.FindForm(this);

            // For non-dialogs, we simply need to change the active button.
            if (null != parentForm && parentForm is MessageBoxDialog)
            {
                // If the user clicked the help button and has a help handler,
                // don't close the dialog but invoke that handler/help file.
                if (buttonType == MessageBoxButtonType.HELP)
                {
                    UltraMessageBoxInfo mboxInfo = this.MessageBoxInfo;

                    // The manager's event is raised before the help file is shown, and the dialog
                    // stays open either way.
                    if (mboxInfo != null && mboxInfo.Manager != null)
                        mboxInfo.Manager.OnHelpButtonClicked();

                    if (null != mboxInfo && null != mboxInfo.HelpInfo)
                        mboxInfo.HelpInfo.ShowHelp();
                }
                else
                {
                    // The result is set before Close so OnFormClosing sees the button's
                    // DialogResult.
                    parentForm.DialogResult = MessageBoxButton.DialogResultFromButtonType(buttonType);
                    parentForm.Close();
                }
            }
            else
            {
                List<MessageBoxButton> buttons = this.MessageBoxInfo.Metrics.Buttons;

                for (int i = 0; i < buttons.Count; i++)
                {
                    if (buttons[i].Type == buttonType)
                    {
                        // Only the first button of the given type becomes active; if no button has
                        // that type nothing changes.
                        this.activeButtonIndex = i;
                        this.ControlUIElement.DirtyChildElements();
                        break;
                    }
                }
            }
        }

            #endregion PerformButtonClick

        #endregion Internal Methods

        #region Base Class Overrides

            #region OnSubObjectPropChange

        /// <summary>
        /// Called when any subordinate object bound to the object raises its ObjectChanged event.
        /// </summary>
        /// <param name="propChangeInfo">A PropChangeInfo object that contains information about the changes that have been made.</param>
        protected virtual void OnSubObjectPropChange(Shared.PropChangeInfo propChangeInfo)
        {
            if (propChangeInfo.PropId is MessageBoxPropertyIds)
            {
                // Properties that don't affect the layout do not require the metrics to be regenerated.
                MessageBoxPropertyIds propId = (MessageBoxPropertyIds)propChangeInfo.PropId;
                switch (propId)
                {
                    // These properties do not change the layout, so the metrics are not rebuilt.
                    case MessageBoxPropertyIds.Owner:
                    case MessageBoxPropertyIds.Caption:
                    case MessageBoxPropertyIds.EnableSounds:
                        break;

                    default:
                        this.MessageBoxInfo.Metrics.GenerateMetricsData();
                        this.ControlUIElement.DirtyChildElements();
                        break;
                }
            }
        }
            #endregion OnSubObjectPropChange
            
            #region CreateAccessibilityInstance

        /// <summary>
        /// Creates an instance of the <see cref="MessageBoxControlAccessibleObject"/> class. 
        /// </summary>
        /// <returns>Instance of the MessageBoxControlAccessibleObject class</returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new MessageBoxControlAccessibleObject(this);
        }

            #endregion // CreateAccessibilityInstance
        #endregion Base Class Overrides

        #region MessageBoxControlAccessibleObject Class

        /// <summary>
        /// Auxiliary class, which provides information about a MessageBoxControl which can be used by an accessibility application.
        /// </summary>
        protected class MessageBoxControlAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            #region Private Vars

            private MessageBoxControl messageBoxControl;

            #endregion
            #region Constructor
            /// <summary>
            /// Constructor for the <see cref="MessageBoxControlAccessibleObject"/>.
            /// </summary>
            /// <param name="messageBoxControl">The underlying MessageBoxControl for the accessibility object.</param>
            public MessageBoxControlAccessibleObject(MessageBoxControl messageBoxControl) : base(messageBoxControl)
            {
                this.messageBoxControl = messageBoxControl;
            }

            #endregion
            #region Methods

                #region DefaultAction
            /// <summary>
            /// Gets the default action for an object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    int index = this.messageBoxControl.ActiveButtonIndex;
                    // Assumes at least one button; with an empty list the index is out of range.
                    return this.messageBoxControl.MessageBoxInfo.Metrics.Buttons[index].Text;
                }
            }
                #endregion

                #region DoDefaultAction
            /// <summary>
            /// Performs the action of the focused child. 
            /// </summary>
            public override void DoDefaultAction()
            {
                // Acts the same as a keyboard click on the active button.
                MessageBoxButtonType button = this.messageBoxControl.MessageBoxInfo.Metrics.Buttons[this.messageBoxControl.ActiveButtonIndex].Type;
                this.messageBoxControl.PerformButtonClick(button);
            }
                #endregion

                #region GetChild
            /// <summary>
            /// Gets an accessible control object corresponding to the specified index. 
            /// </summary>
            /// <param name="index">The zero-based child index of the accessible child control to retrieve.</param>
            /// <returns>An accessible object that represents the accessible child corresponding to the specified index.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // Any bad index gives null rather than an exception.
                List<UIElement> childElements = (this.messageBoxControl.ControlUIElement as MessageBoxUIElement)?.AccessibleElements;
                if (childElements == null || index < 0 || index >= childElements.Count)
                    return null;

                return childElements[index].AccessibilityInstance;
            }
            #endregion
                #region GetChildCount
            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>The number of children belonging to an accessible object.</returns>
            public override int GetChildCount()
            {
                List<UIElement> childElements = (this.messageBoxControl.ControlUIElement as MessageBoxUIElement)?.AccessibleElements;
                if (childElements == null)
                    return 0;

                return childElements.Count;
            }
                #endregion
                #region GetFocused
            /// <summary>
            /// Gets the object that has the keyboard focus
            /// </summary>
            /// <returns>An object that specifies the currently focused child</returns>
            public override AccessibleObject GetFocused()
            {
                // Returns the object shared with the button element, so it matches what that
                // element exposes.
                return this.messageBoxControl.MessageBoxInfo.Metrics.Buttons[this.messageBoxControl.ActiveButtonIndex].AccessibleObjectInstance;
            }
                #endregion
                #region GetSelected
            /// <summary>
            /// Gets the currently selected child.
            /// </summary>
            /// <returns>An AccessibleObject object that represents the currently selected child.</returns>
            public override AccessibleObject GetSelected()
            {
                return this.GetFocused();
            }
                #endregion
                #region HitTest

            /// <summary>
            /// Gets a child object located at a specific screen position.
            /// </summary>
            /// <param name="x">Horizontal screen coordinate</param>
            /// <param name="y">Vertical screen coordinate</param>
            /// <returns>An accessible object that represents the child object located at the specified position, if any.</returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                Rectangle rect = this.messageBoxControl.Bounds;
                Rectangle rectScreen = this.messageBoxControl.RectangleToScreen(rect);
                // A point inside the control's bounds returns the control itself, so the child
                // element hit test below runs only for points outside it.
                if (rectScreen.Contains(x, y))
                    return this.messageBoxControl.AccessibilityObject;

                UIElement uiElement = this.messageBoxControl.ControlUIElement;

                if ( uiElement == null )
                    return null;

                return uiElement.HitTest( x, y );
            }
                #endregion
            #endregion
            #region Properties

                #region Name
            /// <summary>
            /// Gets the name of an accessible object with respect to the parent.
            /// </summary>
            public override string Name
            {
                get
                {
                    // An explicit AccessibleName wins over the message text.
                    if (this.messageBoxControl.AccessibleName != null)
                        return this.messageBoxControl.AccessibleName;

                    return this.messageBoxControl.MessageBoxInfo.Text;
                }
            }
                #endregion
            
                #region Role
            /// <summary>
            /// Gets the role for the accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // An explicitly set role is kept; otherwise the control reports itself as a
                    // client area.
                    if (this.messageBoxControl.AccessibleRole != AccessibleRole.Default)
                        return base.Role;

                    return AccessibleRole.Client;
                }
            }
                #endregion
            #endregion
        }
        #endregion //MessageBoxControlAccessibleObject
    }
    #endregion // MessageBoxControl Class

    #region MessageBoxDialog class

    /// <summary>
    /// A class that emulates a dialog that can be used by the UltraMessageBoxManager
    /// </summary>
    internal class MessageBoxDialog : Form
    {
        #region Constants

        /// <summary>
        /// Native system menu command IDs; removing them leaves only Move and Close on the dialog's
        /// window menu.
        /// </summary>
        private const uint SC_SIZE = 0xF000;
        private const uint SC_MINIMIZE = 0xF020;
        private const uint SC_MAXIMIZE = 0xF030;
        private const uint SC_RESTORE = 0xF120;
        private const uint MF_SEPARATOR = 0x800;

        #endregion //Constants

        #region Fields

        private MessageBoxControl messageBoxControl = null;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Initializes an instance of an <see cref="MessageBoxDialog"/>
        /// </summary>
        public MessageBoxDialog()
        {
            this.InitializeComponent();

            this.messageBoxControl = new MessageBoxControl();
            this.Controls.Add(this.messageBoxControl);
            this.messageBoxControl.Dock = DockStyle.Fill;

            this.ShowIcon = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            Font = SystemFonts.MessageBoxFont;
        }

        #endregion //Constructor

        #region Overrides

        /// <summary>
        /// Overriden.  Called when the form is being closed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // if this is the case the user pressed the system menu disabled button so disallow the closing.
            if (!this.MessageBoxControl.AllowClose && this.DialogResult == DialogResult.Cancel)
            {
                // Only closes started by the user are blocked; a close from code still goes
                // through.
                e.Cancel = (e.CloseReason == CloseReason.UserClosing);
            }
            else if (this.MessageBoxControl.MessageBoxInfo.Buttons == MessageBoxButtons.OK)
            {
                // yes, this seems to be the default behavior for message boxes when only the OK button is displayed.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Overriden.  Call when the form has a window handle associated with it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            try
            {
                IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi(this.Handle, false);
                NativeWindowMethods.RemoveMenuApi(systemMenu, SC_SIZE, 0);
                NativeWindowMethods.RemoveMenuApi(systemMenu, SC_MINIMIZE, 0);
                NativeWindowMethods.RemoveMenuApi(systemMenu, SC_MAXIMIZE, 0);
                NativeWindowMethods.RemoveMenuApi(systemMenu, SC_RESTORE, 0);
                // Removes the separator left at the top of the menu after the sizing commands are
                // gone.
                NativeWindowMethods.RemoveMenuApi(systemMenu, 0, MF_SEPARATOR);
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// Overriden.  Performs common operations that occur for a form when it has been shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            UltraMessageBoxInfo mboxInfo = this.MessageBoxControl.MessageBoxInfo;

            // Closing is not allowed for the AbortRetryIgnore and YesNo buttons.
            bool allowClose = 
                (mboxInfo.Buttons != MessageBoxButtons.AbortRetryIgnore) && 
                (mboxInfo.Buttons != MessageBoxButtons.YesNo);

            // Set once the form is shown, so FindForm finds the dialog and the close button can be
            // disabled.
            this.MessageBoxControl.AllowClose = allowClose;

            if (this.MessageBoxControl.MessageBoxInfo.EnableSoundsResolved == DefaultableBoolean.True)
                this.PlaySound();
        }

        #endregion //Overrides

        #region Properties

        internal MessageBoxControl MessageBoxControl
        {
            get { return this.messageBoxControl; }
        }

        #endregion //Properties

        #region Methods

        private void CenterToGivenScreen(Screen screen)
        {
            Rectangle workingArea = screen.WorkingArea;
            Size size = ClientSize;

            // Centres in the working area; a 300 pixel wide client in a 1920 pixel wide area
            // starting at 0 gives x = 810.
            int posX = workingArea.X + (workingArea.Width - size.Width) / 2;
            int posY = workingArea.Y + (workingArea.Height - size.Height) / 2;

            // Moves the dialog down by the frame border height, because client size rather than
            // window size was used to centre it.
            posY += XPThemes.FrameBorderSize.Height;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(posX, posY);
        }

        private void CenterOnParentForm(Screen screen, IWin32Window owner)
        {
            Form mainForm = null;

            if (null != owner)
            {
                mainForm = Control.FromHandle(owner.Handle) as Form;
            }

            // A missing or minimised owner cannot be centred on, so the dialog falls back to the
            // screen.
            if (owner == null || mainForm == null || FormWindowState.Minimized == mainForm.WindowState)
            {
                this.CenterToGivenScreen(screen);
            }
            else
            {
                // CenterParent only takes effect when Owner is set.
                this.Owner = mainForm;
                this.StartPosition = FormStartPosition.CenterParent;
            }
        }

        private void ManualPosition(UltraMessageBoxInfo messageBoxInfo)
        {
            this.StartPosition = FormStartPosition.Manual;
            this.Location = messageBoxInfo.StartLocation;
        }

        private void PositionDialog(UltraMessageBoxInfo messageBoxInfo)
        {
            DialogStartPosition startPosition = messageBoxInfo.StartPositionResolved;

            switch (startPosition)
            {
                case DialogStartPosition.CenterOwner:
                    this.CenterOnParentForm(messageBoxInfo.Metrics.DisplayScreen, messageBoxInfo.Owner);
                    break;
                case DialogStartPosition.PrimaryScreenCenter:
                case DialogStartPosition.WindowsDefaultBounds:
                case DialogStartPosition.WindowsDefaultCenter:
                    this.CenterToGivenScreen(messageBoxInfo.Metrics.DisplayScreen);
                    break;
                case DialogStartPosition.Manual:
                    this.ManualPosition(messageBoxInfo);
                    break;
                case DialogStartPosition.WindowsDefaultLocation:
                    this.StartPosition = FormStartPosition.WindowsDefaultLocation;
                    break;
                default:
                    this.CenterToGivenScreen(messageBoxInfo.Metrics.DisplayScreen);
                    break;
            }
        }

        private void PlaySound()
        {
            // The XP and older MessageBox does a beep sound; newer versions
            // play a sound based on the type of message box.
            if (!Utilities.IsVista)
            {
                SystemSounds.Beep.Play();
            }
            else
            {

                // Icons not listed here play no sound.
                switch (this.MessageBoxControl.MessageBoxInfo.Icon)
                {
                    case MessageBoxIcon.Hand:
                        SystemSounds.Hand.Play();
                        break;
                    case MessageBoxIcon.Question:
                        SystemSounds.Question.Play();
                        break;
                    case MessageBoxIcon.Exclamation:
                        SystemSounds.Exclamation.Play();
                        break;
                    case MessageBoxIcon.Asterisk:
                        SystemSounds.Asterisk.Play();
                        break;
                }
            }
        }

        #endregion // Methods

        // this is used when the manager is in use - it passes the info object to construct the message dialog
        internal void InitializeDialog(UltraMessageBoxInfo messageBoxInfo)
        {
            // Set first, because setting it builds the metrics that the dialog size and position
            // below depend on.
            this.MessageBoxControl.MessageBoxInfo = messageBoxInfo;

            this.Text = messageBoxInfo.Caption;

            this.ClientSize = messageBoxInfo.Metrics.Dialog_Size;

            if (messageBoxInfo.HasManager)
            {
                UltraMessageBoxManager mgr = messageBoxInfo.Manager;
                this.MessageBoxControl.DrawFilter = mgr.DrawFilter;
                this.MessageBoxControl.CreationFilter = mgr.CreationFilter;
                this.MessageBoxControl.CursorFilter = mgr.CursorFilter;
                this.MessageBoxControl.StyleLibraryName = mgr.StyleLibraryName;
                this.MessageBoxControl.StyleSetName = mgr.StyleSetName;
                this.MessageBoxControl.TextRenderingMode = mgr.TextRenderingMode;
                this.MessageBoxControl.UseAppStyling = mgr.UseAppStyling;
                this.MessageBoxControl.UseFlatMode = mgr.UseFlatMode;
                this.MessageBoxControl.UseOsThemes = mgr.UseOsThemes;
            }

            // Positioned last, once the client size is known, because centring uses it.
            this.PositionDialog(messageBoxInfo);
        }

        #region InitializeComponent

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Name = "MessageBoxDialog";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion //InitializeComponent
    }
        #endregion // MessageBoxDialog class
}
