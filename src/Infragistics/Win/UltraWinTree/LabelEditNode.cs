using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Text box used for in-place editing of a node label; it routes key messages itself and
	/// exposes a UI Automation provider.
	/// </summary>
	internal class LabelEditNode : LabelEditNodeBase, Infragistics.Win.UIAutomation.IProvideUIAutomation
	{
		#region Privates
		private LabelEditNodeUIAProviderStub uiAutomationProviderStub = null;

		private const int VK_ESCAPE = 0x1B;
		private const int VK_ENTER = 0x0D;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_CHAR = 0x0102;
		private const int WM_GETOBJECT = 0x003D;
		/// <summary>
		/// Object id that UI Automation sends in lParam of WM_GETOBJECT when it asks for the root
		/// provider.
		/// </summary>
		private const long UiaRootObjectId = -25;

		/// <summary>
		/// Character of a key already handled as a dialog key on WM_KEYDOWN, so the WM_CHAR that
		/// follows can be skipped; zero means none pending.
		/// </summary>
		private char lastProcessedDialogKeyChar;
		#endregion //Privates

		#region UIA Property

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// No provider is created or returned unless UI Automation for coded UI testing is
				// enabled globally.
				if ( UltraControlBase.UIAutomationForCodedUITestingEnabled == false )
					return null;

				if ( this.uiAutomationProviderStub == null )
				{
					this.uiAutomationProviderStub = this.CreateUIAutomationProvider( this );
				}

				return this.uiAutomationProviderStub.Provider;
			}
		}

		#endregion UIA Property

		#region OnParentChanged

		protected override void OnParentChanged( EventArgs e )
		{
			base.OnParentChanged( e );

			// Naming after the parent gives the editor a name that automation tools can find.
			if ( Parent != null )
				Name = string.Format( "{0}_LabelEditNode", Parent.Name );
		}
		#endregion OnParentChanged

		#region CreateUIAutomationProvider

		/// <summary>
		/// Creates an instance of the UI Automation provider.
		/// </summary>
		/// <param name="context">The object that the provider is exposing through UI Automatin.</param>
		/// <returns>Returns an instance of a UIA provider.</returns>
		public virtual LabelEditNodeUIAProviderStub CreateUIAutomationProvider( object context )
		{
			return new LabelEditNodeUIAProviderStub( this );
		}
		#endregion CreateUIAutomationProvider

		internal LabelEditNode( UltraTree control )
			: base( control )
		{
		}

		#region ProcessDialogKey

		// We have overriden this method to replicate the same functionalities when creating LabelEditorNode
		// Not passing the Tab and Shift+Tab keys and Pressing the tab key in a cell of a multi line column with label-style = separate and IsEditing = true,
		// the label editor didn't go into edit mode and the LabelEditAction was EndEdit with AbortEdit = false.
		protected override bool ProcessDialogKey( Keys keyData )
		{
			if ( this.Active )
			{
				switch ( keyData )
				{
					// Tab ends the edit without cancelling; if the node is still editing
					// afterwards the key is consumed so the tab does not also move focus.
					case Keys.Tab:
					case Keys.Shift | Keys.Tab:
						UltraTreeNode node = this.Node;
						if ( node != null )
						{
							node.EndEdit( false );

							if ( node.IsEditing == true )
								return true;
						}
						break;
				}
			}

			return base.ProcessDialogKey( keyData );
		}
		#endregion //ProcessDialogKey

		#region ProcessKeyMessage
		/// <summary>
		/// Processes Windows messages that have to do with keyboard input
		/// </summary>
		/// <param name="msg">[in/out] Windows message</param>
		/// <returns>True to stop the processing of the message, false otherwise</returns>
		protected override bool ProcessKeyMessage( ref Message msg )
		{
			// We'll overwrite the process dialog key methods because we don't want the dialog key
			// methods to be processed twice. Once with the actual Key KeyDown/KeyPress events
			// and then once time with our event methods
			bool previewResult = false;

			switch ( msg.Msg )
			{
				case WM_CHAR:
				case WM_KEYDOWN:
				case WM_KEYUP:
				{
					switch ( msg.Msg )
					{
						case WM_KEYDOWN:
						{


							// Any new key down clears a pending skip so a stale character cannot
							// swallow a later WM_CHAR.
							this.lastProcessedDialogKeyChar = '\x0';

							System.Windows.Forms.Keys keyData;
							// Only Escape and Enter, when used as input keys, are handled here;
							// every other key goes through the normal base handling.
							if ( !this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
								return base.ProcessKeyMessage( ref msg );

							bool shouldProcessDialogKey = this.ShouldProcessDialogKey( keyData );

							if ( shouldProcessDialogKey )
							{
								if ( this.ProcessDialogKey( keyData ) )
								{
									// we set last processed dialog key char to indicate that this
									// char (when received as part of WM_CHAR) is already processed
									// and need to be ignored so that it doesn't get filtered through
									// ProcessKeyPreview->PreviewKeyDown-KeyDown->OnKeyDown twice.
									this.lastProcessedDialogKeyChar = (char)(int)msg.WParam;

									return true;
								}
							}

							// Key down is always reported as handled, so the base dialog-key path
							// never sees it and the key is not processed twice.
							previewResult = this.ProcessKeyPreview( ref msg );

							if ( !previewResult )
								this.OnKeyDown( this.CreateKeyEventArgs( keyData ) );

							return true;
						}
						case WM_CHAR:
						{
							char keyChar;
							if ( !this.GetCharFromIntPtr( msg.WParam, out keyChar ) )
								return base.ProcessKeyMessage( ref msg );

							// if this char was matched by a dialog key pattern it was already processed
							// so we simply need to skip it here
							if ( keyChar == this.lastProcessedDialogKeyChar )
							{
								this.lastProcessedDialogKeyChar = '\x0';
								return true;
							}

							this.lastProcessedDialogKeyChar = '\x0';

							previewResult = this.ProcessKeyPreview( ref msg );

							if ( !previewResult )
								this.OnKeyPress( new System.Windows.Forms.KeyPressEventArgs( keyChar ) );

							return true;
						}
						case WM_KEYUP:
						{
							// Key up also clears a pending skip, so it only lasts from key down to
							// the matching character.
							this.lastProcessedDialogKeyChar = '\x0';

							System.Windows.Forms.Keys keyData;
							if ( !this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
								return base.ProcessKeyMessage( ref msg );

							previewResult = this.ProcessKeyPreview( ref msg );

							if ( !previewResult )
								this.OnKeyUp( this.CreateKeyEventArgs( keyData ) );

							return true;
						}
					}
					break;
				}
			}

			return base.ProcessKeyMessage( ref msg );
		}
		#endregion //ProcessKeyMessage

		#region GetKeyDataFromIntPtr
		/// <summary>
		/// Converts an IntPtr value of wParam or lParam to a Keys enum using the VK codes of these
		/// parameters.
		/// </summary>
		/// <param name="val">[in] Value of wParam or lParam of a Windows message</param>
		/// <param name="keyData">[out] The key that was pressed</param>
		/// <returns>True if the key was pressed, false otherwise</returns>
		private bool GetKeyDataFromIntPtr( IntPtr val, out System.Windows.Forms.Keys keyData )
		{
			// In this case, the wParam and lParam are virtual key codes,
			// at least in all the cases we are interested in
			if ( val == new IntPtr( VK_ESCAPE ) )
			{
				keyData = System.Windows.Forms.Keys.Escape;
				return this.UsesInputKey( keyData );
			}

			if ( val == new IntPtr( VK_ENTER ) )
			{
				keyData = System.Windows.Forms.Keys.Enter;
				return this.UsesInputKey( keyData );
			}

			keyData = System.Windows.Forms.Keys.None;

			return false;
		}

		#endregion GetKeyDataFromIntPtr

		#region GetCharFromIntPtr

		/// <summary>
		/// Converts an IntPtr value of wParam or lParam to a char using the VK codes of these
		/// parameters.
		/// </summary>
		/// <param name="val">[in] Value of wParam or lParam of a Windows message</param>
		/// <param name="keyChar">[out] The key char that was pressed</param>
		/// <returns>True if the key was pressed, false otherwise</returns>
		private bool GetCharFromIntPtr( IntPtr val, out char keyChar )
		{
			// In these cases, the wParam and lParam are virtual key codes,
			// at least in all the cases we are interested in
			if ( val == new IntPtr( VK_ESCAPE ) ||
				val == new IntPtr( VK_ENTER ) )
			{
				// Convert the key code to a Keys enum value
				Keys keyData;
				if ( !this.GetKeyDataFromIntPtr( val, out keyData ) )
				{
					keyChar = '\x0';
					return false;
				}

				// In all the cases we are interested in, the keychar and key code are the same
				Debug.Assert( (int)keyData == (int)val );

				// Convert the key code to a char
				keyChar = (char)(int)val;
				return true;
			}

			keyChar = '\x0';
			return false;
		}
		#endregion GetCharFromIntPtr

		#region IsNavigationalKey (helper method)

		/// <summary>
		/// Determines whether the specified keycode would be handled as a navigational key.
		/// </summary>
		/// <param name="keyData">The key.</param>
		/// <returns></returns>
		private bool IsNavigationalKey( Keys keyData )
		{
			// Keys.None is included, so with no owner an unmapped key is never sent to
			// ProcessDialogKey.
			switch ( keyData )
			{
				case Keys.Tab:
				case Keys.None:
				case Keys.Right:
				case Keys.Left:
					return true;
			}
			return false;
		}

		#endregion //IsNavigationalKey (helper method)

		#region ShouldProcessDialogKey

		/// <summary>
		/// Called to determine if ProcessDialogKey should be called for the specified key.
		/// </summary>
		/// <param name="keyData">Specifies the key to check.</param>
		/// <returns>True if the key should be processed.</returns>
		private bool ShouldProcessDialogKey( Keys keyData )
		{
			// if we don't have an owner, don't process navigational keys
			if ( null == this.owner )
				return !this.IsNavigationalKey( keyData );

			return this.owner.ShouldProcessDialogKey( keyData );
		}

		#endregion //ShouldProcessDialogKey

		#region CreateKeyEventArgs

		/// <summary>
		/// Creates a KeyEventArgs instance based on the specified keys.
		/// </summary>
		/// <param name="keyData">The key data to pass to the constructor.</param>
		/// <returns></returns>
		private KeyEventArgs CreateKeyEventArgs( Keys keyData )
		{
			// Additional keys may be pressed, so check for those key states
			keyData |= Control.ModifierKeys & Keys.Control;
			keyData |= Control.ModifierKeys & Keys.Shift;
			keyData |= Control.ModifierKeys & Keys.Alt;

			return new KeyEventArgs( keyData );
		}

		#endregion //CreateKeyEventArgs

		#region WndProc

		protected override void WndProc( ref Message m )
		{
			switch ( m.Msg )
			{
				case WM_GETOBJECT:
					// Only the UIA root request is answered here, and only when a provider exists;
					// other WM_GETOBJECT requests go to the base window procedure.
					if ( m.LParam.ToInt64() == UiaRootObjectId && UIAutomationProvider != null )
					{
						Infragistics.Win.UIAutomation.Utilities.VerifyAutomationCache();
						m.Result = AutomationInteropProvider.ReturnRawElementProvider(
							m.HWnd,
							m.WParam,
							m.LParam,
							UIAutomationProvider );

						return;
					}
					break;
			}

			base.WndProc( ref m );
		} 
		#endregion //WndProc



		#region LabelEditNodeUIAProviderStub Class

		/// <summary>
		/// UI Automation provider exposing the label editor as an Edit control with the Value
		/// pattern; it has no parent and no children of its own.
		/// </summary>
		public class LabelEditNodeUIAProviderStub : FragmentRootUIAProviderStub, IValueProvider
		{
			public LabelEditNodeUIAProviderStub( LabelEditNode textBox )
				: base( textBox )
			{
				if ( textBox == null )
					throw new ArgumentNullException( "textBox" );

				// Subscribes to text changes to raise value-changed events, and to disposal so the
				// handlers are removed again.
				this.HookTextBoxEvents( true );
			}

			public LabelEditNode TextBox
			{
				get { return this.Context as LabelEditNode; }
			}


			private void HookTextBoxEvents( bool hook )
			{
				if ( hook )
				{
					this.TextBox.TextChanged += new EventHandler( this.TextBox_TextChanged );
					this.TextBox.Disposed += new EventHandler( this.TextBox_Disposed );
				}
				else
				{
					this.TextBox.TextChanged -= new EventHandler( this.TextBox_TextChanged );
					this.TextBox.Disposed -= new EventHandler( this.TextBox_Disposed );
				}
			}

			public override IRawElementProviderFragment ElementProviderFromPoint( Point clientPoint )
			{
				return null;
			}

			public override Rectangle GetBoundingRectangle()
			{
				Control textBox = this.TextBox;
				// A disposing or disposed editor reports an empty rectangle rather than reading
				// its bounds.
				if ( textBox != null && textBox.Disposing == false && textBox.IsDisposed == false )
				{
					Rectangle box = textBox.Bounds;
					// Bounds are in parent coordinates, so the parent converts them to screen
					// coordinates as UIA requires.
					Rectangle screenRect = textBox.Parent.RectangleToScreen( box );
					return screenRect;
				}

				return Rectangle.Empty;
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Edit;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				return (IRawElementProviderFragmentRoot)( (object)this.Provider );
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
				// A zero PasswordChar means the text is shown, so any other character marks the
				// field as a password.
				return this.TextBox.PasswordChar != '\x00';
			}

			protected override Control GetMarshallingControl()
			{
				return this.TextBox;
			}

			public override IRawElementProviderFragment GetParent()
			{
				return null;
			}

			private void TextBox_Disposed( object sender, EventArgs e )
			{
				this.HookTextBoxEvents( false );
			}

			private void TextBox_TextChanged( object sender, EventArgs e )
			{
				Infragistics.Win.UIAutomation.Utilities.RaiseAutomationPropertyChangedEvent(
					this.Provider,
					Infragistics.Win.UIAutomation.AutomationPropertyIds.ValuePatternValuePropertyId,
					null,
					this.TextBox.Text );
			}


			#region IValueProvider Members

			bool IValueProvider.IsReadOnly
			{
				get { return this.TextBox.ReadOnly; }
			}

			void IValueProvider.SetValue( string value )
			{
				this.TextBox.Text = value;
			}

			string IValueProvider.Value
			{
				get { return this.TextBox.Text; }
			}
			#endregion IValueProvider Members
		}
		#endregion LabelEditNodeUIAProviderStub Class
	}
}
