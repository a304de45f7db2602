namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Security;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Windows.Automation.Provider;

	using Infragistics.Win.UIAutomation;
	using Infragistics.Win.UIAutomation.Stubs;
	using System.ComponentModel;

	[ToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
	public class EmbeddableTextBoxWithUIPermissions : EmbeddableTextBox, IProvideUIAutomation
	{

        #region UIAutomation Code

        #region UIAutomationProvider

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // When coded UI testing is disabled, null is returned and no stub is created.
                // WM_GETOBJECT then falls through to the base handler.
                if (!UltraControlBase.UIAutomationForCodedUITestingEnabled)
                    return null;

                // The stub is created lazily on first request and then reused for the life of this
                // control.
                if (this.uiAutomationProviderStub == null)
                    this.uiAutomationProviderStub = this.CreateUIAutomationProvider(this);

                return this.uiAutomationProviderStub.Provider;
            }
        }

        private EmbeddableTextBoxUIAProviderStub uiAutomationProviderStub = null;



        /// <summary>
        /// A UI automation provider stub for an <see cref="EmbeddableTextBox"/> that exposes its text as a value.
        /// </summary>
        public class EmbeddableTextBoxUIAProviderStub : FragmentRootUIAProviderStub, IValueProvider
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public EmbeddableTextBoxUIAProviderStub(EmbeddableTextBox textBox)
                : base(textBox)
            {
                if (textBox == null)
                    throw new ArgumentNullException("textBox");

                // The stub subscribes to the text box's events, and the Disposed handler
                // unsubscribes them again so the text box does not keep the stub alive after
                // disposal.
                this.HookTextBoxEvents(true);
            }

            /// <summary>
            /// Returns the <see cref="EmbeddableTextBox"/> instance associated with this stub.
            /// </summary>
            public EmbeddableTextBox TextBox
            {
                get { return this.Context as EmbeddableTextBox; }
            }

            private void HookTextBoxEvents(bool hook)
            {
                if (hook)
                {
                    this.TextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
                    this.TextBox.Disposed += new EventHandler(this.TextBox_Disposed);
                }
                else
                {
                    this.TextBox.TextChanged -= new EventHandler(this.TextBox_TextChanged);
                    this.TextBox.Disposed -= new EventHandler(this.TextBox_Disposed);
                }
            }

            #region Base Class Overrides
            public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
            {
                return null;
            }

            public override Rectangle GetBoundingRectangle()
            {
                Control owner = this.TextBox;
                // Parent is dereferenced without a check, so this assumes that a text box which is
                // not disposed is always parented.
                if (null != owner && !owner.Disposing && !owner.IsDisposed)
                    return owner.Parent.RectangleToScreen(owner.Bounds);

                return Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Edit;
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                return this.Provider as IRawElementProviderFragmentRoot;
            }

            protected override bool GetIsContentElement()
            {
                return true;
            }

            protected override bool GetIsControlElement()
            {
                return true;
            }

            protected override bool GetIsEnabled()
            {
                return this.TextBox.Enabled;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return this.TextBox.CanFocus;
            }

            public override bool GetIsPassword()
            {
                return this.TextBox.PasswordChar != '\0';
            }

            protected override Control GetMarshallingControl()
            {
                return this.TextBox;
            }

            #endregion //Base Class Overrides

            #region IRawElementProviderFragment Members

            public override IRawElementProviderFragment GetParent()
            {
                return null;
            }

            #endregion //IRawElementProviderFragment Members

            #region IValueProvider Members

            bool IValueProvider.IsReadOnly
            {
                get { return this.TextBox.ReadOnly; }
            }

            void IValueProvider.SetValue(string value)
            {
                this.TextBox.Text = value;
            }

            string IValueProvider.Value
            {
                get { return this.TextBox.Text; }
            }

            #endregion //IValueProvider Members

            #region Event Handers

            private void TextBox_Disposed(object sender, EventArgs e)
            {
                this.HookTextBoxEvents(false);
            }

            private void TextBox_TextChanged(object sender, EventArgs e)
            {
                // Value-change notifications pass null as the old value. Only the new text is
                // reported.
                Utilities.RaiseAutomationPropertyChangedEvent(
                    this.Provider,
                    AutomationPropertyIds.ValuePatternValuePropertyId,
                    null,
                    this.TextBox.Text);
            }

            #endregion // Event Handlers
        }

        #region CreateUIAutomationProvider

        /// <summary>
        /// Creates the UI automation provider.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual EmbeddableTextBoxUIAProviderStub CreateUIAutomationProvider(object context)
        {
            return new EmbeddableTextBoxUIAProviderStub(this);
        }

        #endregion // CreateUIAutomationProvider

        #endregion // UIAutomationProvider

        #endregion // UIAutomation Code

        #region OnParentChanged
        protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged( e );

			// Naming the box after its parent lets tests locate it, for example a parent "grid1"
			// gives "grid1_EmbeddableTextBox". The name is not changed when the box is unparented.
			if ( null != this.Parent )
				this.Name = string.Format("{0}_EmbeddableTextBox", this.Parent.Name );
        }
        #endregion // OnParentChanged

        internal static long ConvertPointToLParam(Point pt)
		{
			// Packs the point as a mouse-message lParam: low 16 bits hold X, the bits above hold
			// Y. For example (10, 20) becomes 10 | (20 << 16) = 1310730. A negative X sets the
			// high bits and corrupts Y, so callers should pass client coordinates.
			return pt.X | ( pt.Y << 16 );
		}

		private bool inSimulateMouseDown = false;
		private char lastProcessedDialogKeyChar = '\0';
		private bool ignoreTextChanged = false;
		private bool isInIMEComposition = false;
		private int cutMessageCount = 0;

		internal void SimulateLButtonDown()
		{
			const int UWM_SIMULATE_LBUTTONDOWN = 0x0500;
			const int UWM_SIMULATE_RBUTTONDOWN = 0x0600;

			// The previous value is saved and restored in finally, so nested calls keep the flag
			// correct and it never stays set after an exception.
			bool oldInSimulateMouseDown = inSimulateMouseDown;
			inSimulateMouseDown = true;
			try
			{
				// A press is only replayed while the left or right button is physically down. Left
				// takes priority, so an exact Left match sends a left press. Any other button
				// combination sends nothing.
				if ( MouseButtons.Left == Control.MouseButtons
					|| MouseButtons.Right == Control.MouseButtons )
				{
					Point pt = Control.MousePosition;
					// Client coordinates are used only while an element is being edited. Otherwise
					// the screen position is sent unchanged.
					if ( null != this.OwningElement.Editor.ElementBeingEdited )
						pt = this.PointToClient( pt );

					long lParam = ConvertPointToLParam( pt );

					if ( Control.MouseButtons == MouseButtons.Left )
					{
						NativeWindowMethods.SendMessage( 
							this.Handle, UWM_SIMULATE_LBUTTONDOWN, 
							IntPtr.Zero, new IntPtr( lParam ) );
					}
					else if ( Control.MouseButtons == MouseButtons.Right )
					{
						NativeWindowMethods.SendMessage( 
							this.Handle, UWM_SIMULATE_RBUTTONDOWN, 
							IntPtr.Zero, new IntPtr( lParam ) );
				
					}
				}
			}
			catch ( Exception ) { }
			finally
			{
				inSimulateMouseDown = oldInSimulateMouseDown;
			}
		}

		internal void CancelMode()
		{
			const int WM_CANCELMODE = 0x001F;

			try
			{
				NativeWindowMethods.SendMessage( this.Handle, WM_CANCELMODE, System.IntPtr.Zero, System.IntPtr.Zero );
			}
			catch ( Exception ) { }
		}

		#region Constructors

		/// <summary>
		/// Creates an instance of the EmbeddableTextBoxWithUIPermissions
		/// </summary>
		public EmbeddableTextBoxWithUIPermissions() : base()
		{
		}

		/// <summary>
		/// Creates an instance of the EmbeddableTextBoxWithUIPermissions
		/// </summary>
		/// <param name="owningEditor">The editing field that owns this control</param>
		public EmbeddableTextBoxWithUIPermissions( Infragistics.Win.EditorWithText owningEditor ) : base( owningEditor )
		{
		}

		#endregion

		/// <summary>
		/// These fields are static, so the double-click timing is shared by every instance of this
		/// text box, not kept per instance.
		/// </summary>
		private static DateTime last_UWM_SIMULATE_LBUTTONDOWN_message = System.DateTime.MinValue;
		private static DateTime last_UWM_SIMULATE_RBUTTONDOWN_message = System.DateTime.MinValue;

		// Override this method to process key down events for intellimode.
		// Win messages are processed by the base class however only .NET key events are
		// intercepted.
		//
		protected override bool ProcessKeyMessage( ref System.Windows.Forms.Message msg ) 
		{
			bool handled = false;
            int msgMSG = msg.Msg;
			switch ( msgMSG )
			{
				
				case WindowsMessages.WM_KEYDOWN:
				{
					if ( WindowsMessages.WM_KEYDOWN == msg.Msg )
						this.lastProcessedDialogKeyChar = '\0';

					if ( WindowsMessages.WM_KEYDOWN == msg.Msg
						&& new IntPtr( (int)Keys.Enter ) == msg.WParam 
						&& this.ProcessEnterKeyAsChar )
						// If the wParam is key enter and we need to process it as a char, then
						// process it as a char in which case we will receive a WM_CHAR message
						// later.
						//
						return base.ProcessKeyMessage( ref msg );
						
					else if ( WindowsMessages.WM_KEYDOWN == msg.Msg
						&& new IntPtr( (int)Keys.Tab ) == msg.WParam && this.ProcessTabKeyAsChar )
						// If the wParam is key tab and we need to process it as a char, then
						// process it as a char in which case we will receive a WM_CHAR message
						// later.
						//
						return base.ProcessKeyMessage( ref msg );

					Keys keyData = Keys.None;
					if ( ! this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
						return base.ProcessKeyMessage( ref msg );
					
					if ( this.ShouldProcessDialogKey( keyData ) && this.ProcessDialogKey( keyData ) )
					{
						// If it is handled by process key message, store in last processed dialog char.
						//
						this.lastProcessedDialogKeyChar = (char)(int)msg.WParam;
						return true;
					}
					else
					{
						handled = this.ProcessKeyPreview( ref msg );
						if ( ! handled )
							this.OnKeyDown( CreateKeyEventArgs( keyData ) );
					}
				
					// Every WM_KEYDOWN that reaches this point is reported as handled, whether or
					// not preview or OnKeyDown acted on it.
					return true;
				}
				case WindowsMessages.WM_CHAR:
                {
					if ( null == this.OwningElement )
						return true;

					if ( new IntPtr( (int)Keys.Enter ) == msg.WParam && this.ProcessEnterKeyAsChar )
						// If WM_KEYDOWN was processed as a char message above (in case of 'return'/'enter'),
						// then WM_CHAR will cause the system to process the 'return' again which
						// results in a beep, so ignore it.
						//
						return base.ProcessKeyMessage( ref msg );

					else if ( new IntPtr( (int)Keys.Tab ) == msg.WParam && this.ProcessTabKeyAsChar )
						// If WM_KEYDOWN was processed as a char message above (in case of 'tab'),
						// then WM_CHAR will cause the system to process the 'tab' again which
						// results in a beep, so ignore it.
						//
						return base.ProcessKeyMessage( ref msg );

					if ( new IntPtr( (int)Keys.Space ) == msg.WParam 
						&& null != this.OwningElement )
					{
						// The current modifiers are combined with Space, so Ctrl+Space and plain
						// Space can map to different owner actions.
						Keys tmpKeyData = Keys.Space | ModifierKeys;
						if ( this.OwningElement.Owner.IsKeyMapped( tmpKeyData, this.OwningElement ) )
						{
							// IMPORTANT: We are fully intercepting the space key and not processing it below
							// because there could be an accelerator for the space key.
							// 
							return true;
						}
					}

					char keyChar = '\0';
					if ( ! GetCharFromIntPtr( msg.WParam, out keyChar ) )
						return base.ProcessKeyMessage( ref msg );

					// Only Tab, Escape and Return can reach this point, because GetCharFromIntPtr
					// rejects every other char.
					if ( this.lastProcessedDialogKeyChar == keyChar )
					{
						// If the msg was already processed during WM_KEYDOWN for dialog key, then
						// we don't want to proccess it again during WM_CHAR. So ignore it.
						//
						this.lastProcessedDialogKeyChar = '\0';
						return true;
					}

					this.lastProcessedDialogKeyChar = '\0';
				
					handled = this.ProcessKeyPreview( ref msg );
					if ( ! handled )
						this.OnKeyPress( new KeyPressEventArgs( keyChar ) );

					return true;
				}
				case WindowsMessages.WM_KEYUP:
                {
					this.lastProcessedDialogKeyChar = '\0';

					if ( null == this.OwningElement )
						// Errornously the base class (Control) checks CanSelect on the textbox which is 
						// false because the textbox is parented by the CE (editor with id) thus fails to 
						// process the key.
						//
						return true;
					
					if ( 
						new IntPtr( (int)Keys.Enter ) == msg.WParam 
						&& this.ProcessEnterKeyAsChar )
						// If WM_KEYDOWN was processed as a char message above (in case of 'return'/'enter'),
						// then WM_KEYUP will cause the system to process the 'return' again which
						// results in a beep, so ignore it.
						//
						return base.ProcessKeyMessage( ref msg );
						
					else if ( new IntPtr( (int)Keys.Tab ) == msg.WParam 
						&& this.ProcessTabKeyAsChar )
						// If WM_KEYDOWN was processed as a char message above (in case of 'tab'),
						// then WM_KEYUP will cause the system to process the 'tab' again which
						// results in a beep, so ignore it.
						//
						return base.ProcessKeyMessage( ref msg );

					Keys keyEventArgs = Keys.None;
					if ( ! this.GetKeyDataFromIntPtr( msg.WParam, out keyEventArgs ) )
						return base.ProcessKeyMessage( ref msg );

					handled = this.ProcessKeyPreview( ref msg );
					if ( ! handled )
						this.OnKeyUp( CreateKeyEventArgs( keyEventArgs ) );

					return true;
				}
			}

			return base.ProcessKeyMessage( ref msg );
		}

		/// <summary>
		/// Returns true only for Tab, Escape and Enter (with the current modifiers) when the owner
		/// maps that key for this element. For any other key, or when there is no owning element,
		/// it returns false and keyData is None.
		/// </summary>
		private bool GetKeyDataFromIntPtr( System.IntPtr val, out Keys keyData )
		{
			if ( null == this.OwningElement )
			{
				keyData = Keys.None;
				return false;
			}

			if ( new IntPtr( (int)Keys.Tab ) == val )
			{
				keyData = Keys.Tab | System.Windows.Forms.Control.ModifierKeys;
				return this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
			}
			else if ( new IntPtr( (int)Keys.Escape ) == val )
			{
				keyData = Keys.Escape | System.Windows.Forms.Control.ModifierKeys;
				return this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
			}
			else if ( new IntPtr( (int)Keys.Return ) == val )
			{
				keyData = Keys.Enter | System.Windows.Forms.Control.ModifierKeys;
				return this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
			}
			else
			{
				keyData = Keys.None;
				return false;
			}
		}

		private static bool GetCharFromIntPtr( System.IntPtr val, out char keyChar )
		{
			if ( new IntPtr( (int)Keys.Tab ) == val
				|| new IntPtr( (int)Keys.Escape ) == val
				|| new IntPtr( (int)Keys.Return ) == val )
			{
				keyChar = (char)(int)val;
				return true;
			}
			else
			{
				keyChar = '\0';
				return false;
			}
		}

		/// <summary>
		/// With no owning element, every key is offered as a dialog key. Otherwise only keys the
		/// owner does not map are offered.
		/// </summary>
		private bool ShouldProcessDialogKey( Keys keyData )
		{
			if ( null == this.OwningElement )
				return true;

			return ! this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
		}

		internal static KeyEventArgs CreateKeyEventArgs( Keys keyData )
		{
			// Only Control, Shift and Alt are added from the live modifier state; any modifiers
			// already in keyData are kept.
			keyData |= System.Windows.Forms.Control.ModifierKeys & Keys.Control;
			keyData |= System.Windows.Forms.Control.ModifierKeys & Keys.Shift;
			keyData |= System.Windows.Forms.Control.ModifierKeys & Keys.Alt;

			return new KeyEventArgs( keyData );
		}

		internal bool OwningFormHasAcceptButton
		{
			get
			{
				try
				{
					// The UIPermission is asserted so FindForm works under partial trust. Any
					// failure, including a denied assert, is treated as no accept button.
					UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
					permission.Assert();

					Form owningForm = this.FindForm();
					if ( null != owningForm && null != owningForm.AcceptButton )
						return true;
				}
				catch { }
				
				return false;
			}
		}

		#region ProcessEnterKeyAsChar

		internal bool ProcessEnterKeyAsChar
		{
			get
			{
				if ( ! this.Multiline )
					return false;

				// In a multiline box without AcceptsReturn, the form's accept button takes Enter,
				// so Enter is not handled here as a char.
				if ( ! this.AcceptsReturn && this.OwningFormHasAcceptButton )
					return false;

				if ( null == this.OwningElement )
					return false;

				Keys tmpKeyData = Keys.Return | System.Windows.Forms.Control.ModifierKeys;
				
				if ( this.OwningElement.Owner.IsKeyMapped( tmpKeyData, this.OwningElement ) )
					// If a command is mapped to the 'enter' key, then don't handle it. Return false.
					//
					return false;

				return true;
			}
		}

		#endregion // ProcessEnterKeyAsChar

		#region ProcessTabKeyAsChar

		internal bool ProcessTabKeyAsChar
		{
			get
			{
				if ( ! this.Multiline )
					return false;

				if ( ! this.AcceptsTab )
					return false;

				if ( null == this.OwningElement )
					return false;

				Keys tmpKeyData = Keys.Tab | System.Windows.Forms.Control.ModifierKeys;
				if ( this.OwningElement.Owner.IsKeyMapped( tmpKeyData, this.OwningElement ) )
					// If a command is mapped to the 'tab' key, then don't handle it. Return false.
					//
					return false;

				return true;
			}
		}

		#endregion // ProcessTabKeyAsChar



		internal override bool IsFullTrust
		{
			get { return true; }
		}

		#region IsHandlingCutMessage

		internal override bool IsHandlingCutMessage
		{
			get { return this.cutMessageCount > 0; }
		}

		protected override void WndProc( ref Message m )
		{
			try
			{
				// The counter is raised before the message is handled and lowered in finally, so
				// IsHandlingCutMessage stays true for the whole cut, including nested cuts, and is
				// restored even if handling throws.
				if ( m.Msg == WindowsMessages.WM_CUT )
					this.cutMessageCount++;

				this.WndProcInternal( ref m );
			}
			finally
			{
				if ( m.Msg == WindowsMessages.WM_CUT )
					this.cutMessageCount--;
			}
		}

		#endregion // IsHandlingCutMessage

		private void WndProcInternal( ref Message m )
		{
			const int UWM_SIMULATE_LBUTTONDOWN = 0x0500;
			const int UWM_SIMULATE_RBUTTONDOWN = 0x0600;
			const int WM_GETOBJECT = 0x003D;
			const long WM_OBJECT_UIA_ROOT = -25;

            switch (m.Msg)
            {
			// Intercept the custom messages we created and convert them back into the
			// corresponding mouse down messages.
			case UWM_SIMULATE_LBUTTONDOWN:
				// The custom message is rewritten to a normal button down and then falls through
				// to the base WndProc. The time is stored so the next real press can be recognised
				// as the second click of a double click.
				last_UWM_SIMULATE_LBUTTONDOWN_message = System.DateTime.Now;
				m.Msg = WindowsMessages.WM_LBUTTONDOWN;
                break;

			case UWM_SIMULATE_RBUTTONDOWN:
				last_UWM_SIMULATE_RBUTTONDOWN_message = System.DateTime.Now;
				m.Msg = WindowsMessages.WM_RBUTTONDOWN;
                break;

			case WindowsMessages.WM_LBUTTONDOWN:
				DateTime now = System.DateTime.Now;
				// A real left button down arriving within the system double-click time of the last
				// simulated one is turned into a double click. For example, with a 500 ms
				// double-click time, a real press 300 ms after a simulated press becomes
				// WM_LBUTTONDBLCLK.
				TimeSpan elapsed = now - last_UWM_SIMULATE_LBUTTONDOWN_message;
				if (elapsed.TotalMilliseconds <= SystemInformation.DoubleClickTime)
					m.Msg = WindowsMessages.WM_LBUTTONDBLCLK;
				// The timestamp is reset after every real press, so one simulated press can
				// upgrade at most one following real press.
				last_UWM_SIMULATE_LBUTTONDOWN_message = System.DateTime.MinValue;
				break;
			case WindowsMessages.WM_RBUTTONDOWN:
				now = System.DateTime.Now;
				elapsed = now - last_UWM_SIMULATE_RBUTTONDOWN_message;
				if (elapsed.TotalMilliseconds <= SystemInformation.DoubleClickTime)
					m.Msg = WindowsMessages.WM_RBUTTONDBLCLK;
				last_UWM_SIMULATE_RBUTTONDOWN_message = System.DateTime.MinValue;
				break;

			// Support for autocomplete in IME mode.
			//
			case WindowsMessages.WM_IME_STARTCOMPOSITION:
				this.isInIMEComposition = true;
				break;
			case WindowsMessages.WM_IME_ENDCOMPOSITION:
				this.isInIMEComposition = false;
				break;
			case WindowsMessages.WM_IME_COMPOSITION:
				// Text changes made by the base IME composition handling are ignored. Autocomplete
				// then runs once, on the committed result string.
				this.CallBaseWndProcWithIgnoreTextChanged( ref m );
				this.OnImeCompositionProcessed( ref m );
				return;
			case WindowsMessages.WM_PASTE:
				// A paste with no text on the clipboard still goes to the base WndProc, but
				// text-change handling is suppressed while it runs.
				if ( ! System.Windows.Forms.Clipboard.ContainsData( System.Windows.Forms.DataFormats.Text ) )
				{
					this.CallBaseWndProcWithIgnoreTextChanged( ref m );
                    return;
				}
				break;

            case WM_GETOBJECT:
				{
                    IntPtr ptr = m.LParam;
                    // Only the UI Automation root object id is answered here. Any other
                    // WM_GETOBJECT request, or this one when automation is off, goes to the base
                    // WndProc.
                    if (ptr.ToInt64() == WM_OBJECT_UIA_ROOT
                        && null != this.UIAutomationProvider )
                    {
                        Infragistics.Win.UIAutomation.Utilities.VerifyAutomationCache();
                        m.Result = System.Windows.Automation.Provider.AutomationInteropProvider.ReturnRawElementProvider(
                            m.HWnd,
                            m.WParam,
                            m.LParam,
                            this.UIAutomationProvider);
                        return;
                    }
                }
                break;
			}

            base.WndProc(ref m);
        }
        #region CallBaseWndProcWithIgnoreTextChanged
		protected override bool IsSimulatingMouseDown
		{
			get
			{
				return this.inSimulateMouseDown;
			}
		}

		internal override bool IgnoreTextChanged
		{
			get
			{
				return this.ignoreTextChanged;
			}
		}

		internal override bool IsInIMEComposition
		{
			get
			{
				return this.isInIMEComposition;
			}
		}

		private void CallBaseWndProcWithIgnoreTextChanged( ref Message m )
		{
			bool oldIgnoreTextChanged = this.ignoreTextChanged;
			this.ignoreTextChanged = true;
			try
			{
				base.WndProc( ref m );
			}
			finally
			{
				this.ignoreTextChanged = oldIgnoreTextChanged;
			}
        }
        #endregion // CallBaseWndProcWithIgnoreTextChanged
        #region OnImeCompositionProcessed
		private void OnImeCompositionProcessed( ref Message m )
		{
			// IME autocomplete is only supported when the owning editor is an EditorWithCombo.
			EditorWithCombo editor = this.OwningEditor as EditorWithCombo;

			if ( null == editor )
				return;

			// The context is disposed in finally, so every return path, including the
			// invalid-context return, releases it.
			InputMethodContext context = new InputMethodContext( this );
			try
			{
				if ( ! context.IsValid )
					return;

				IntPtr lParam = m.LParam;
				int flags = (int)lParam.ToInt64( );
                string readingString, compositionString, resultString;
                ClauseInfo[] clauseInfo;
				context.GetCompositionStrings( flags, out readingString, out compositionString, out resultString, out clauseInfo );

                // Autocomplete runs only when the IME committed a result string and reported at
                // least one clause.
                if ( null != resultString && 0 < clauseInfo.Length )
				{
                    string currText = this.Text;
                    // The committed text replaces the current selection. For example, with text
                    // "abcd", selection start 1 and length 2, and result "X", the candidate passed
                    // to autocomplete is "aXd".
                    string prefix = currText.Substring( 0, this.SelectionStart );
                    string suffix = currText.Substring( this.SelectionStart + this.SelectionLength );

                    editor.ProcessAutoComplete( string.Format( "{0}{1}{2}", prefix, resultString, suffix ) );
				}
			}
			finally
			{
				if ( null != context )
					( (IDisposable)context ).Dispose( );
			}
        }
        #endregion // OnImeCompositionProcessed
	}
}
