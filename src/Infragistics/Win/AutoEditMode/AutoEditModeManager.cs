using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Infragistics.Win.AutoEditMode
{
	using SecurityPermissionFlag = System.Security.Permissions.SecurityPermissionFlag;

	/// <summary>
	/// Summary description for AutoEditManager.
	/// </summary>
	internal class AutoEditModeManager
	{
		/// <summary>
		/// The AutoEditMode NativeWindow class.
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode )]
		private sealed class AutoEditModeNativeWindow : NativeWindow
		{
			#region Member Variables

			/// <summary>
			/// WM_CHAR carries the typed character in WParam.
			/// </summary>
			private const int WM_CHAR = 0x0102;
			private const int WM_IME_STARTCOMPOSITION = 0x010D;

            private IAutoEditMode control;
			/// <summary>
			/// Nothing in this class reads this queue.
			/// </summary>
			private Queue<Message> queue = new Queue<Message>();

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the AutoEditModeNativeWindow class.
			/// </summary>
			/// <param name="control">Control using the NativeWindow.</param>
			public AutoEditModeNativeWindow( IAutoEditMode control ) : base()
			{
				this.control = control;
			}

			#endregion // Constructor

			#region Overrides

			/// <summary>
			/// Processes Windows messages.
			/// </summary>
			/// <param name="m">The Windows message to process.</param>
			protected override void WndProc( ref Message m )
			{
				// Only these two messages can start editing; every other message goes straight to
				// the original window procedure.
				switch ( m.Msg )
				{
					// AutoEdit is only interested in WM_CHAR and WM_IME_STARTCOMPOSITION
					case WM_CHAR:
						// Control characters such as backspace, tab and enter are excluded so they
						// keep their normal handling and do not start editing.
						char key = (char)(int)m.WParam;

						if ( !char.IsControl( key ) )
						{
							// The message is returned early only when an editor both opened and
							// consumed it; otherwise the control still sees the keystroke.
							if ( control.EnterEditMode( out EmbeddableEditorBase editor ) )
							{
								if ( editor.ProcessForwardedKeyMessage( ref m ) )
									return;
							}
						}
						break;

					case WM_IME_STARTCOMPOSITION:
						// An IME composition starts editing without a character check, so composed
						// input reaches the editor from its first message.
						if ( control.EnterEditMode( out EmbeddableEditorBase compEditor ) )
						{
							if ( compEditor.ProcessForwardedKeyMessage( ref m ) )
								return;
						}
						break;
				}

				base.WndProc( ref m );
			}

			#endregion // Overrides
		}

		#region Member Variables

		private static AutoEditModeManager instance;
		private Dictionary<Control, AutoEditModeNativeWindow> subclassList;
		private ListDictionary pendingHandleCreationList;

		#endregion // Member Variables

		#region Methods

		/// <summary>
		/// Public entry point for verifying if the NativeWindow should be 
		/// hooked.
		/// </summary>
		/// <param name="control">Control using autoedit mode.</param>
		internal static void VerifyNativeWindowWasCreated( Control control )
		{
			// No handle means there is nothing to subclass yet; the control is skipped and nothing
			// waits for its handle here.
			if ( !control.IsHandleCreated )
				return;

			try
			{
				// Subclassing a native window needs unmanaged-code permission; assert it when
				// allowed so partially trusted callers on the stack do not fail the demand.
				SecurityPermission permission = new
					SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if ( Utilities.CanAssert )
					permission.Assert();

				AutoEditModeManager.Instance.CreateSubclasser( control );
				// The Disposed handler is added on every call, so calling this repeatedly for one
				// control attaches it more than once.
				control.Disposed += new EventHandler( AutoEditModeManager.Instance.OnControlDisposed );
			}
			catch ( System.Security.SecurityException )
			{
			}
		}

		/// <summary>
		/// Throws ArgumentException when the control does not implement IAutoEditMode.
		/// </summary>
		private IAutoEditMode VerifyControlIsIAutoEditMode( Control control )
		{
			IAutoEditMode ctrl = control as IAutoEditMode;
			if ( ctrl == null )
				throw new ArgumentException("Control must implement IAutoEditMode");

			return ctrl;
		}

		private void AddWaitForHandleCreated( Control control )
		{
			control.HandleCreated += new EventHandler( this.OnControlHandleCreated );
			// Control is both key and value; the list only records membership.
			this.PendingHandleCreationList[control] = control;
		}

		private void RemoveWaitForHandleCreated( Control control )
		{
			control.HandleCreated -= new EventHandler( this.OnControlHandleCreated );

			if ( this.PendingHandleCreationList.Contains( control ) )
				this.PendingHandleCreationList.Remove( control );
		}

		/// <summary>
		/// A control that is already in SubclassList is not hooked a second time.
		/// </summary>
		private void CreateSubclasser( Control control )
		{
			IAutoEditMode ctrl = this.VerifyControlIsIAutoEditMode( control );

			AutoEditModeNativeWindow subClass;
			bool found = this.SubclassList.TryGetValue( control, out subClass );

			if ( !found )
			{
				try
				{
					SecurityPermission permission = new
						SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					if ( Utilities.CanAssert )
						permission.Assert();

					subClass = this.CreateSubclasserUnsafe( control );
					control.HandleDestroyed += new EventHandler( this.OnControlHandleDestroyed );
				}
				catch ( System.Security.SecurityException )
				{
				}
			}
		}

		private AutoEditModeNativeWindow CreateSubclasserUnsafe( Control control )
		{
			IAutoEditMode ctrl = this.VerifyControlIsIAutoEditMode( control );

			// Create the new AutoEditModeNativeWindow instance.
			AutoEditModeNativeWindow createdSubClass = new AutoEditModeNativeWindow( ctrl );
			// Registered before AssignHandle, so if AssignHandle throws the entry stays in the
			// list.
			this.SubclassList[control] = createdSubClass;
			createdSubClass.AssignHandle( control.Handle );

			return createdSubClass;
		}

		#region Notification Callbacks

		private void OnControlDisposed( object sender, EventArgs e )
		{
			Control control = sender as Control;

			if ( control == null )
				return;

			// The control was disposed but we are still waiting for the
			// control handle to be created. If the control is recreated
			// we don't want to do anything and if the control is never
			// recreated we don't want to continue waiting for it to be
			// recreated.
			this.RemoveWaitForHandleCreated( control );

			// Remove the control form the list.
			this.SubclassList.Remove( control );

			// Don't listen to the control disposed anymore.
			control.Disposed -= new EventHandler( this.OnControlDisposed );
			control.HandleDestroyed -= new EventHandler( this.OnControlHandleDestroyed );
		}

		private void OnControlHandleCreated( object sender, EventArgs e )
		{
			// The wait is cleared before hooking so a later handle recreation does not register
			// twice.
			this.RemoveWaitForHandleCreated( sender as Control );
			this.CreateSubclasser( sender as Control );
		}

		private void OnControlHandleDestroyed( object sender, EventArgs e )
		{
			// Only the handle went away; the control may get a new handle, so it is queued to be
			// hooked again.
			Control control = sender as Control;

			if ( control == null )
				return;


			// Remove the control form the list.
			this.SubclassList.Remove( control );
			
			// The control handle was destroyed. We want to stop tracking its
			// window list and wait for the handle to be recreated.
			control.HandleDestroyed -= new EventHandler( this.OnControlHandleDestroyed );
			// Repeats the Remove above; removing a missing key just returns false.
			this.SubclassList.Remove( control );
			this.AddWaitForHandleCreated( control );
		}

		#endregion // Notification Callbacks

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Lazily created and not locked, so it must only be used from the UI thread.
		/// </summary>
		private static AutoEditModeManager Instance
		{
			get
			{
				if ( instance == null )
					instance = new AutoEditModeManager();

				return instance;
			}
		}

		private Dictionary<Control, AutoEditModeNativeWindow> SubclassList
		{
			get
			{
				if ( subclassList == null )
					subclassList = new Dictionary<Control, AutoEditModeNativeWindow>( );

				return subclassList;
			}
		}

		private ListDictionary PendingHandleCreationList
		{
			get
			{
				if ( pendingHandleCreationList == null )
					pendingHandleCreationList = new ListDictionary();

				return pendingHandleCreationList;
			}
		}

		#endregion	// Properties
	}
}
