namespace Infragistics.Win.FormattedLinkLabel
{
	#region Using directives

	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Windows.Forms;


	#endregion // Using directives
	
	#region IMENativeWindowManager
	/// <summary>
	/// Singleton that links each host control to its subclassing native window and to the editor
	/// currently editing in it, so IME messages for that control reach the right editor.
	/// </summary>
	internal class IMENativeWindowManager
	{
		#region Member Variables

		/// <summary>
		/// Created lazily on first use through Instance; never reset, so the maps live for the
		/// process.
		/// </summary>
		private static IMENativeWindowManager instance;

		/// <summary>
		/// Maps editor to control; paired with EditorList, which maps control to editor, and both
		/// are filled and emptied together.
		/// </summary>
		private ListDictionary controlList;
		private ListDictionary editorList;
		/// <summary>
		/// Control to IIMENativeWindow; holds at most one subclasser per control, and entries go on
		/// handle destruction or disposal.
		/// </summary>
		private ListDictionary subclassList;

		/// <summary>For some reason, ImeModeHost is not created when control's HandleCreated notification is received.
		/// So we're keeping track of pending control handles in this list.
		/// 
		/// For more info regarding the crazy Microsoft design, see:
		/// support.microsoft.com/kb/313632
		/// support.microsoft.com/default.aspx?scid=kb;en-us;313632
		/// </summary>
		private ListDictionary pendingHandleCreationList;

		#endregion // Member Variables

		#region Methods

		#region AddWaitForHandleCreated

		/// <summary>
		/// Subscribes before recording, and the pending list is what EnterEditMode checks so a
		/// second edit session does not subscribe HandleCreated twice.
		/// </summary>
		private void AddWaitForHandleCreated(Control control)
		{
			control.HandleCreated += new EventHandler(OnControlHandleCreated);
			this.PendingHandleCreationList[control] = control;
		}

		#endregion // AddWaitForHandleCreated

		#region CreateSubclasser

		private void CreateSubclasser(Control control)
		{
			// Reuses an existing subclasser so a control's handle is never assigned to two native
			// windows.
			IIMENativeWindow subclass = (IIMENativeWindow)SubclassList[control];

			if (null == subclass)
			{
				try
				{
					// Create a security permission.
					SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

					// Use the existing permissions (from the original link list) to try and 
					// assert UnmanagedCode permission
					if (Utilities.CanAssert)
						perm.Assert();

					// Create the subclasser and do the subclassing.
					// This method could throw a security exception so do it in a private method.
					subclass = this.CreateSubclasserUnsafe(control);

					// Hook the destroyed event for quick cleanup whenever the handle gets destroyed.
					control.HandleDestroyed += new EventHandler(OnControlHandleDestroyed);
				}
				catch (System.Security.SecurityException)
				{
					// Don't do anything. If we can't do this, then the IME notifications are not as good.
				}
			}

			// Pass the native window on to the editor that is editing in this control.
			// 
			FormattedLinkEditor editor = (FormattedLinkEditor)this.EditorList[control];

			// Runs even when subclassing failed, so the editor gets null and works without IME
			// window messages.
			if (null != editor)
				editor.IMENativeWindow = subclass;
		}

		#endregion // CreateSubclasser

		#region CreateSubclasserUnsafe

		private IIMENativeWindow CreateSubclasserUnsafe(Control control)
		{
			IMENativeWindow subclass = new IMENativeWindow(control);

			// Recorded before AssignHandle, so if AssignHandle throws the map still holds an entry
			// whose handle was never assigned.
			this.SubclassList[control] = subclass;

			// Requires a created handle; callers only reach here after IsHandleCreated or from
			// HandleCreated.
			subclass.AssignHandle(control.Handle);

			return subclass;
		}

		#endregion CreateSubclasserUnsafe

		#region EnterEditMode

		/// <summary>
		/// No-op unless the editor is in edit mode and its element resolves to a control.
		/// </summary>
		private void EnterEditMode(FormattedLinkEditor editor)
		{
			if (false == editor.IsInEditMode)
				return;

			Control control = editor.ElementBeingEdited.Owner.GetControl(editor.ElementBeingEdited.OwnerContext);

			if (null == control)
				return;

			this.EditorList[control] = editor;
			this.ControlList[editor] = control;

			IIMENativeWindow subclass = (IIMENativeWindow)this.SubclassList[control];

			// An existing subclasser is reused and returns early, so Disposed is not hooked a
			// second time for this control.
			if (null != subclass)
			{
				editor.IMENativeWindow = subclass;
				return;
			}
			else if (false == control.IsHandleCreated)
			{
				// For some reason, ImeModeHost is not created when control's HandleCreated notification is received.
				// So we're keeping track of pending control handles in this list. 
				// 
				// For more info regarding the crazy Microsoft design, see:
				// support.microsoft.com/kb/313632
				// support.microsoft.com/default.aspx?scid=kb;en-us;313632
				//
				if (null != this.PendingHandleCreationList[control])
					return;

				// Subclassing is deferred to OnControlHandleCreated because the handle does not
				// exist yet.
				this.AddWaitForHandleCreated(control);
			}
			else
				this.CreateSubclasser(control);

			// We are wanting to know when the control is released.
			// We need to release the hook at that point.
			control.Disposed += new System.EventHandler(OnControlDisposed);
		}

		#endregion // EnterEditMode

		#region ExitEditMode

		/// <summary>
		/// Undoes the two-way mapping made in EnterEditMode; the subclasser itself stays attached
		/// so a later session can reuse it.
		/// </summary>
		private void ExitEditMode(FormattedLinkEditor editor)
		{
			Control control = this.ControlList[editor] as Control;

			if (null == control)
				return;

			if (null != control && this.EditorList.Contains(control))
				this.EditorList.Remove(control);

			if (null != editor && this.ControlList.Contains(editor))
				this.ControlList.Remove(editor);

			editor.IMENativeWindow = null;

			// Drops a pending HandleCreated wait, since no editor is left to hand a subclasser to.
			if (null != this.PendingHandleCreationList[control])
				this.RemoveWaitForHandleCreated(control);
		}

		#endregion // ExitEditMode

		#region OnControlDisposed

		/// <summary>
		/// Removal uses the sender as key, so a non-Control sender only skips the unhooking below.
		/// </summary>
		private void OnControlDisposed(object sender, EventArgs e)
		{
			this.RemoveWaitForHandleCreated(sender as Control);

			this.SubclassList.Remove(sender);

			Control control = sender as Control;
			if (null == control)
				return;

			control.Disposed -= new System.EventHandler(OnControlDisposed);
			control.HandleDestroyed -= new System.EventHandler(OnControlHandleDestroyed);
		}

		#endregion // OnControlDisposed

		#region OnControlHandleCreated

		/// <summary>
		/// Unhooks first so the handler fires once per wait, then subclasses the newly created
		/// handle.
		/// </summary>
		private void OnControlHandleCreated(object sender, EventArgs e)
		{
			this.RemoveWaitForHandleCreated(sender as Control);

			// do the subclassing
			this.CreateSubclasser(sender as Control);
		}

		#endregion OnControlHandleCreated

		#region OnControlHandleDestroyed

		/// <summary>
		/// A recreated handle needs a fresh subclasser, so the control goes back to waiting for
		/// HandleCreated.
		/// </summary>
		private void OnControlHandleDestroyed(object sender, EventArgs e)
		{
			// explicitly remove from the subclass list
			this.SubclassList.Remove(sender);

			Control control = sender as Control;
			if (null == control)
				return;

			// go back to using the enter edit mode code
			control.HandleDestroyed -= new System.EventHandler(OnControlHandleDestroyed);
			this.SubclassList.Remove(control);
			this.AddWaitForHandleCreated(control);
		}

		#endregion OnControlHandleDestroyed

		#region OnEnterEditMode (static)

		internal static void OnEnterEditMode(FormattedLinkEditor editor)
		{
			Instance.EnterEditMode(editor);
		}

		#endregion // OnEnterEditMode (static)

		#region OnExitEditMode (static)

		internal static void OnExitEditMode(FormattedLinkEditor editor)
		{
			Instance.ExitEditMode(editor);
		}

		#endregion // OnExitEditMode (static)

		#region RemoveWaitForHandleCreated

		/// <summary>
		/// Removing a handler that was never added is harmless, so this can be called
		/// unconditionally.
		/// </summary>
		private void RemoveWaitForHandleCreated(Control control)
		{
			control.HandleCreated -= new System.EventHandler(this.OnControlHandleCreated);
			if (this.PendingHandleCreationList.Contains(control))
				this.PendingHandleCreationList.Remove(control);
		}

		#endregion // RemoveWaitForHandleCreated

		#region VerifyNativeWindowWasCreated (static)

		/// <summary>
		/// Lets a caller force subclassing for a control whose handle already exists, outside
		/// EnterEditMode.
		/// </summary>
		internal static void VerifyNativeWindowWasCreated(Control control)
		{
			// if the handle isn't created then we don't need to verify the subclass.
			if (false == control.IsHandleCreated)
				return;

			try
			{
				// Create a security permission.
				SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

				// Use the existing permissions (from the original link list) to try and 
				// assert UnmanagedCode permission
				if (Utilities.CanAssert)
					perm.Assert();

				// Create the subclasser and do the subclassing.
				Instance.CreateSubclasser(control);

				// listen to the disposed so when the control is disposed so we can remove 
				// the editor reference (since it could be used for another control)
				control.Disposed += new EventHandler(Instance.OnControlDisposed);
			}
			catch (System.Security.SecurityException)
			{
				// Don't do anything. If we can't do this, then the IME notifications are not as good.
			}
		}

		#endregion // VerifyNativeWindowWasCreated


		#endregion // Methods

		#region Properties

		private ListDictionary ControlList
		{
			get
			{
				if (null == this.controlList)
					this.controlList = new ListDictionary();

				return this.controlList;
			}
		}
		private ListDictionary EditorList
		{
			get
			{
				if (null == this.editorList)
					this.editorList = new ListDictionary();

				return this.editorList;
			}
		}

		private static IMENativeWindowManager Instance
		{
			get
			{
				if (null == instance)
					instance = new IMENativeWindowManager();

				return instance;
			}
		}

		private ListDictionary SubclassList
		{
			get
			{
				if (null == this.subclassList)
					this.subclassList = new ListDictionary();

				return this.subclassList;
			}
		}
		private ListDictionary PendingHandleCreationList
		{
			get
			{
				if (null == this.pendingHandleCreationList)
					this.pendingHandleCreationList = new ListDictionary();

				return this.pendingHandleCreationList;
			}
		}

		#endregion // Properties

		#region IMENativeWindow Nested Class

		/// <summary>
		/// NativeWindow subclass that intercepts IME and mouse messages for one control and
		/// forwards composition text into the attached editor.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private sealed class IMENativeWindow : NativeWindow, IIMENativeWindow
		{
			#region Constants
			private const int IMEMouseLButton = 0x01;
			private const int IMEMouseRButton = 0x02;
			private const int IMEMouseMButton = 0x04;
			private const int IMECompInsertChar = 0x2000;
			private const int IMRDocumentFeed = 0x0007;
			#endregion Constants

			#region Member Variables

			/// <summary>
			/// -1 means no composition is active; CompositionStartIndex then falls back to the
			/// current caret.
			/// </summary>
			private int compositionStartIndex = -1;
			private int compositionLength;
			private Control control;
			private FormattedLinkEditor editor;
			private bool isPreExistingCompositionActive;

			#endregion //Member Variables
            
			#region Construct/Destruct

			public IMENativeWindow(Control control)
			{
				this.control = control;
			}

			#endregion //Construct/Destruct

			#region Base overrides

			protected override void WndProc(ref Message m)
			{
				// for some reason, ImeModeHost is not created when control's HandleCreated notification is received.

				// We need to let the control know that composition is starting in case
				// it wants it's edit islands to respond to the event.
				//
				// ------------------------------------------------------------------
				if (null == this.editor
					&& NativeWindowMethods.WM_IME_STARTCOMPOSITION == m.Msg)
				{
					IIMEHostControl imeHost = this.control as IIMEHostControl;

					if (null != imeHost)
						imeHost.OnRequestImeStartComposition();
				}
				// ------------------------------------------------------------------

				if (null == this.editor)
				{
					base.WndProc(ref m);
					return;
				}

				// we'll ignore this logic until multi-paragraph editing is supported where
				// we can't reliably handle the handful of messages used by the IME
				if (false == FormattedLinkEditor.EnableInPlaceIMEEditing && false == this.editor.CurrentIMEInfo.IsInComposition)
				{
					base.WndProc(ref m);
					return;
				}

				// Processes whether we are handling the message
				bool processed = false;

				switch (m.Msg)
				{
					case NativeWindowMethods.WM_IME_STARTCOMPOSITION:

						processed = this.ProcessWM_IME_STARTCOMPOSITION(ref m);
						break;

					case NativeWindowMethods.WM_IME_ENDCOMPOSITION:

						processed = this.ProcessWM_IME_ENDCOMPOSITION(ref m);
						break;

					case NativeWindowMethods.WM_IME_COMPOSITION:

						processed = this.ProcessWM_IME_COMPOSITION(ref m);
						break;

					case NativeWindowMethods.WM_IME_REQUEST:

						processed = this.ProcessWM_IME_REQUEST(ref m);
						break;

					case NativeWindowMethods.WM_IME_SETCONTEXT:

						processed = this.ProcessWM_IME_SETCONTEXT(ref m);
						break;

					case NativeWindowMethods.WM_MOUSEMOVE:

						processed = this.ProcessWM_MOUSEMOVE(ref m);
						break;

					case NativeWindowMethods.WM_LBUTTONUP:
					case NativeWindowMethods.WM_MBUTTONUP:
					case NativeWindowMethods.WM_RBUTTONUP:

						processed = this.ProcessMouseUpMessage(ref m);
						break;

					case NativeWindowMethods.WM_LBUTTONDOWN:

						processed = this.ProcessWM_LBUTTONDOWN(ref m);
						break;

					case NativeWindowMethods.WM_MBUTTONDOWN:
					case NativeWindowMethods.WM_RBUTTONDOWN:

						processed = this.ProcessMouseDownMessage(ref m);
						break;

					case NativeWindowMethods.WM_KILLFOCUS:

						processed = this.ProcessWM_KILLFOCUS(ref m);
						break;

				}

				// If it is not processed, call the WndProc function to process it.
				if (false == processed)
					base.WndProc(ref m);
			}

			#endregion //Base overrides

			#region Methods
			/// <summary>
			/// Instructs the IME to cancel the composition in progress. I.e. the replacement string becomes the original string again.
			/// </summary>
			public bool CancelComposition()
			{
				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					return context.CompleteComposition(true);
				}
			}

			private void ClearCompositionInEditor()
			{
				// Deletes the composition text previously inserted, from its start index; nothing
				// happens when it is empty.
				if (this.compositionLength > 0)
					editor.EditInfo.Delete(new FormattedTextEditInfo.Range(this.CompositionStartIndex, this.compositionLength));
			}

			public bool CompleteComposition()
			{
				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					return context.CompleteComposition(false);
				}
			}

			/// <summary>
			/// Byte count the IME needs: the struct header plus the text and a terminator, two
			/// bytes per char. For "abc": header + (3+1)*2 = header + 8.
			/// </summary>
			private static int GetRECONVERTSTRINGSize(string controlText)
			{
				if (String.IsNullOrEmpty(controlText))
					return 0;

				int needed = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeWindowMethods.RECONVERTSTRING));
				// Assume 2-byte chars
				needed += (controlText.Length + 1) * 2;

				return needed;
			}

			private bool IsLocationWithinEditor(Point clientLocation)
			{
				if (null != this.editor.ElementBeingEdited)
				{
					Rectangle itemBounds = this.editor.ElementBeingEdited.Rect;
					return itemBounds.Contains(clientLocation);
				}
				return false;
			}

			/// <summary>
			/// Low word is x, high word is y, each taken as unsigned 16 bits; negative coordinates
			/// from multi-monitor setups come out as large positive values.
			/// </summary>
			private static Point PointFromLParam(IntPtr lParam)
			{
				long lParamLong = lParam.ToInt64();

				int y = (int)((lParamLong >> 16) & 0x0000FFFF);
				int x = (int)((lParamLong) & 0x0000FFFF);

				return new Point(x, y);
			}

			private bool ProcessMouseDownMessage(ref Message m)
			{
				if (false == this.editor.CurrentIMEInfo.IsInComposition)
					return false;

				Point pt = PointFromLParam(m.LParam);
				if (!IsLocationWithinEditor(pt))
					return false;

				// If the IME took the click inside the composition, the message still goes on to
				// the default handler.
				if (SendMSMSIMEMouseOperation(m.WParam, m.LParam))
					return false;

                FormattedTextEditInfo editInfo = this.editor.EditInfo;

				int characterIndex = editInfo.GetCaretPositionFromPoint(pt, false);

				// A click outside [start, start+length] commits the composition; the end index
				// itself counts as inside.
				if (characterIndex < this.CompositionStartIndex
					|| (this.CompositionStartIndex + this.compositionLength) < characterIndex)
				{
					CompleteComposition();
				}

				return false;
			}
            
			private bool ProcessMouseUpMessage(ref Message m)
			{
				if (false == this.editor.CurrentIMEInfo.IsInComposition)
					return false;

				this.SendMSMSIMEMouseOperation(m.WParam, m.LParam);
				return false;
			}

			private bool ProcessWM_IME_COMPOSITION(ref Message m)
			{
				// A composition that existed before the context was shown is left to the default
				// handling.
				if(this.isPreExistingCompositionActive)
					// Do not handle this message and continue to close the IME Composition window.
					return false;
				
				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					FormattedTextEditInfo editInfo = this.editor.EditInfo;

					// WM_IME_COMPOSITION indicates that the composition string has changed. [It is implied that that 
					// there is no character language conversion currently in progress since other state changes are handled by 
					// the WM_IME_ENDCOMPOSITION and WM_IME_CHANGECANDIDATE.]
					// This change may be caused by : 
					// (1) New key input or new candidate selection
					// (2) Cancel of the character language candidate in a phrase
					//     NOTE: We don't get a WM_IME_COMPOSITION message on Cancel.
					//
					System.IntPtr lParam = m.LParam ;
					int lParamInt = (Int32)lParam.ToInt64() ;

					// Once we've received an update then we know this isn't a pre-existing
					// composition string.
					this.editor.CurrentIMEInfo.IsConversionPending = false;

					string resultString;
					string compString;
					string ideographicMatch;
					ClauseInfo[] clauses;

					context.GetCompositionStrings(
						lParamInt,
						out resultString,
						out compString,
						out ideographicMatch,
						out clauses);

					// [We have received the string, so now update the buffer.]
					// Remove the original composition string and append the final result string.
					UpdateCompositionInEditor(ideographicMatch, clauses);

					// Calculate the caret position
					int caretIndex = this.CompositionStartIndex;

					if (resultString != null)
                        caretIndex += resultString.Length;

					// Only while a composition is active does the start move past the committed
					// result; e.g. start 5 with result "ab" gives new start 7.
					if (compositionStartIndex != -1)
					{
						// Update the composition info
                        // The caret index is already based on the result string.
						this.compositionStartIndex = caretIndex;
						this.compositionLength = compString == null ? 0 : compString.Length;
					}

					bool fNeedCaret = false;
					int selectionStart;

					// Update ComplexTextEditor's caret position based on the IMECompCaretPosition Flag
					if ((lParamInt & NativeWindowMethods.GCS_CURSORPOS) != 0)
					{
						selectionStart = context.GetCursorPosition();

						//detect < 0 index
						if (selectionStart < 0)
							selectionStart = 0;
						else
							selectionStart += this.CompositionStartIndex;

						editInfo.SelectionStart = selectionStart;
						fNeedCaret = true;
					}

					if ((lParamInt & IMECompInsertChar) != 0)
					{
						selectionStart = (compString == null) ? 0 : compString.Length;

						// With CS_NOMOVECARET the caret stays before the last inserted char rather
						// than after it.
						if (selectionStart > 0 
							&& (lParamInt & NativeWindowMethods.CS_NOMOVECARET) != 0)
							selectionStart--;

						editInfo.SelectionStart = selectionStart + this.CompositionStartIndex;
						fNeedCaret = true;
					}
                    
					// With no caret flag, the caret goes right after the committed result.
					if (!fNeedCaret)
						editInfo.SelectionStart = caretIndex;
				}

				return true;
			}
			
			private bool ProcessWM_IME_ENDCOMPOSITION(ref Message m)
			{
				this.isPreExistingCompositionActive = false;

				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					// This message is sent to the application to 
					// indicate that the composition window has been destroyed
					// or that all key input operation are done.
					//
					// WM_IME_COMPOSITION with no changes, or a changed start point indicates the end of the composition.
					// In some cases ime.exe does not send this message.
					// Remove the composition string in such cases
					this.ClearCompositionInEditor();

					this.editor.CurrentIMEInfo.IsInComposition = false;
					this.compositionStartIndex = -1;
					this.compositionLength = 0;

					// Position the candidate window at a good location and different from the system position of candidate
					// window since it will position it next to ComposeWindow and if its bottom part is offscreen it wil 
					// bump it up which looks ugly. Also, ComposeWindow will be hidden after this message so the candidate 
					// window will be seen at a bad location if we don't position it.
					context.SetCandidateWindowPosition();
				}
				return true;
			}

			private bool ProcessWM_IME_REQUEST(ref Message m)
			{
				FormattedTextEditInfo editInfo = this.editor.EditInfo;

				switch ((int)m.WParam.ToInt64() )
				{
					// This is for no-candidate window UI to position
					// candidate window relative to a composition string.
					case NativeWindowMethods.IMR_QUERYCHARPOSITION :
						NativeWindowMethods.IMECHARPOSITION imeCharPosition =
							(NativeWindowMethods.IMECHARPOSITION)m.GetLParam(typeof(NativeWindowMethods.IMECHARPOSITION));

						// dwCharPos is relative to the composition, so it is offset by the
						// composition start before being turned into a caret rectangle.
						Rectangle charCaretPart = editInfo.GetCaretLocation(this.CompositionStartIndex + (int)imeCharPosition.dwCharPos);

						imeCharPosition.cLineHeight = (uint)charCaretPart.Height;
						imeCharPosition.pt = new NativeWindowMethods.POINT(control.PointToScreen(charCaretPart.Location));
						imeCharPosition.rcDocument = new NativeWindowMethods.RECT(control.RectangleToScreen(editInfo.FormattedTextElem.Rect));

						System.Runtime.InteropServices.Marshal.StructureToPtr(
							imeCharPosition, m.LParam, false);

						// return true to indicate that we support this message.
						m.Result = new System.IntPtr(1);

						return true;
					

					case IMRDocumentFeed :

						// Note that the DOCUMENTFEED has never been processed by WM_IME_REQUEST 
						// since Win95, Win98, WinNT4.0. (if Stand Alone Composition window 
						// does not appear).

						string controlString = control.Text;
						// The first call comes with LParam zero and asks only for the size; the
						// buffer is filled on the second call.
						m.Result = new System.IntPtr(GetRECONVERTSTRINGSize(controlString));

						if (m.LParam == System.IntPtr.Zero)
							return true;

						NativeWindowMethods.RECONVERTSTRING reconvertString = 
							(NativeWindowMethods.RECONVERTSTRING)m.GetLParam(typeof(NativeWindowMethods.RECONVERTSTRING));

						reconvertString.dwStrOffset = System.Runtime.InteropServices.Marshal.SizeOf(
							typeof(NativeWindowMethods.RECONVERTSTRING));
						
						byte[] bytesCtrlString = System.Text.Encoding.Unicode.GetBytes( controlString );

						for (int i = 0; i < bytesCtrlString.Length; i++)
						{
							byte byteCtrlString = bytesCtrlString[i];
							System.Runtime.InteropServices.Marshal.WriteByte(m.LParam, 
								reconvertString.dwStrOffset + i, byteCtrlString);
						}

						reconvertString.dwStrLen = controlString.Length;
											
						int selectionStart = editInfo.SelectionStart;
						int selectionLength = editInfo.SelectionLength;

						// Offsets are in bytes, hence *2 for UTF-16, while the lengths stay in
						// characters.
						reconvertString.dwCompStrOffset = selectionStart * 2;
						reconvertString.dwCompStrLen = selectionLength;
						reconvertString.dwTargetStrOffset = selectionStart * 2;
						reconvertString.dwTargetStrLen = selectionLength;

						System.Runtime.InteropServices.Marshal.StructureToPtr(
							reconvertString, m.LParam, false);

						return true;
				}
				return false;
			}

			private bool ProcessWM_IME_SETCONTEXT(ref Message m)
			{
                using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
                {
                    if (!context.IsValid)
                        return false;

					// A non-zero m.WParam indicates that the IME window 
					// is being made visible.
					//
					System.IntPtr wParam = m.WParam ;
					bool fShowImeWindow = (wParam.ToInt64() != 0);

					// We need to track whether there was pre-existing input when the context
					// is first constructed.
					//
					if (fShowImeWindow)
					{
						// Check if there's any pre-existing input.
						string compositionString = context.GetCompositionString(CompositionType.CompositionString);

						if (!String.IsNullOrEmpty(compositionString))
						{
							// Composition is being initialized, there's already input.
							this.isPreExistingCompositionActive = true;
						}
					}
				}

				// Returning true would make the IME pass our control the WM_IME_SETCONTEXT message, but not call
				// DefWndProc afterwards, so the IME would not create its window, and typing any unicode characters would put a '?' in
				// the character buffer. So we allow the call to DefWndProc for this message.
				return false;
			}

			private bool ProcessWM_IME_STARTCOMPOSITION(ref Message m)
			{
				// Input is being started.
				m.Result = IntPtr.Zero;	// This is required by IME
                
				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					FormattedTextEditInfo editInfo = this.editor.EditInfo;

					// we are about to start the composition
					this.editor.CurrentIMEInfo.IsInComposition = true;

					// A selection is replaced by the composition, so it is deleted before the
					// start index is taken.
					if (editInfo.SelectionLength > 0)
						editInfo.PerformAction(FormattedLinkEditorAction.Delete);

					this.compositionStartIndex = editInfo.SelectionStart;

					// determine the style to use for this composition string
					StyleInfo si = editInfo.GetCurrentStyle();

					AppearanceData ad = new AppearanceData();

					// determine the appearance for the style
					ResolveAppearanceContext resolveContext = new ResolveAppearanceContext(editInfo.FormattedTextElem);
					si.ResolveAppearance(ref ad, ref resolveContext);

					// A font from the appearance is owned here and disposed; the control's own
					// font is borrowed and never disposed.
					bool shouldDispose = true;
					System.Drawing.Font componentFont = ad.CreateFont(control.Font);
					
					if (null == componentFont)
					{
						shouldDispose = false;
						componentFont = control.Font;
					}

					try
					{
						context.SetCompositionFont(componentFont);
					}
					finally
					{
						if (shouldDispose)
							componentFont.Dispose();
					}
				}
				return true;
			}

			private bool ProcessWM_KILLFOCUS(ref Message m)
			{
				// WM_KILLFOCUS is sent:
				// (1) When task switched
				// In TSF, the composition has been already terminated. Don't call CompleteComposition.
				//
				if (!this.editor.CurrentIMEInfo.IsInComposition)
					return false;

				// (2) When focus is moved inside Trident
				// Current Composition is terminated and a new composition is started 
				// on the newly focused component.
				// Complete the composition( if it's not already terminated by step (1) ) and start a new one.
				CompleteComposition();

				return false;
			}

			private bool ProcessWM_LBUTTONDOWN(ref Message m)
			{
				if (this.ProcessMouseDownMessage(ref m))
					return true;

				// Swallows left clicks inside the editor while unconverted text is pending, so the
				// caret does not move away from the composition.
				return this.IsLocationWithinEditor(PointFromLParam(m.LParam)) &&
					this.editor.CurrentIMEInfo.IsConversionPending;
			}

			private bool ProcessWM_MOUSEMOVE(ref Message m)
			{ 
				if (false == this.editor.CurrentIMEInfo.IsInComposition)
					return false;

				this.SendMSMSIMEMouseOperation(m.WParam, m.LParam);
				return false;
			}

			private bool SendMSMSIMEMouseOperation(IntPtr mouseMessageWParam, IntPtr mouseMessageLParam)
			{
				using (FormattedTextInputMethodContext context = new FormattedTextInputMethodContext(this))
				{
					if (false == context.IsValid)
						return false;

					FormattedTextEditInfo editInfo = this.editor.EditInfo;

					Point pt = PointFromLParam(mouseMessageLParam);
					int characterIndex = editInfo.GetCaretPositionFromPoint(pt, false);

					// Only positions inside the composition range are forwarded; otherwise the
					// caller handles the click itself.
					if (characterIndex < this.CompositionStartIndex
						|| (this.CompositionStartIndex + this.compositionLength) < characterIndex)
						return false;

					int compositionOffset = characterIndex - this.CompositionStartIndex;
					// Packs the char offset into the high word and button flags into the low word;
					// offset 3 with left button gives 0x00030001.
					int lParam = compositionOffset << 16;
					int mouseWParam = mouseMessageWParam.ToInt32();

					if ((mouseWParam & NativeWindowMethods.MK_LBUTTON) != 0)
						lParam |= IMEMouseLButton;

					if ((mouseWParam & NativeWindowMethods.MK_RBUTTON) != 0)
						lParam |= IMEMouseRButton;

					if ((mouseWParam & NativeWindowMethods.MK_MBUTTON) != 0)
						lParam |= IMEMouseMButton;

					context.SendMouseMessageToIMEWindow(new IntPtr(lParam));
				}
				return true;
			}

			/// <summary>
			/// Sets the editor whose content is being composed.
			/// </summary>
			/// <param name="editor"></param>
			public void SetEditor(FormattedLinkEditor editor)
			{
				this.editor = editor;
			}

			/// <summary>
			/// Replaces the composition string with new string.
			/// </summary>
			private void UpdateCompositionInEditor(string finalCompString, ClauseInfo[] finalCompClauses)
			{
				FormattedTextEditInfo editInfo = this.editor.EditInfo;
				int preCompositionCaretIndex = editInfo.SelectionStart;

				Infragistics.Win.FormattedLinkLabel.StyleInfo compStyleInfo = new Infragistics.Win.FormattedLinkLabel.StyleInfo();
				
				// remove the composition string originally held in the buffer.
				this.ClearCompositionInEditor();

				// Consecutive clauses with the same text style are merged into one insert; i skips
				// to j afterwards, so each clause is inserted once.
				if (finalCompClauses.Length > 0)
				{
					int compositionStart = this.CompositionStartIndex;

					for (int i = 0; i < finalCompClauses.Length; i++)
					{
						ClauseInfo clause = finalCompClauses[i];

						// Any unconverted clause marks a pending conversion, which
						// ProcessWM_LBUTTONDOWN uses to swallow clicks.
						if (clause.TextStyle == IMETextStyle.IMENotConverted)
							this.editor.CurrentIMEInfo.IsConversionPending = true;
					
						// Append clause string. These clauses have identical attribute. 
						string compositionSubstring = clause.ClauseText;

						compStyleInfo.IMETextStyle = clause.TextStyle;

						int j;

						for (j = i; j < finalCompClauses.Length - 1; j++)
						{
							ClauseInfo clauseNext = finalCompClauses[j + 1];

							if (clauseNext.TextStyle != clause.TextStyle)
							{
								break;
							}

							compositionSubstring += clauseNext.ClauseText;
						}

						// No need to notify right away. We can do that at the end of this method.
						// Pass false for the dontNotify.
						//
						editInfo.InsertText(compositionStart, compositionSubstring, compStyleInfo, false);

						compositionStart += compositionSubstring.Length;

						i = j;
					}
				}
				else if (finalCompString.Length > 0)
				{
					compStyleInfo.IMETextStyle = IMETextStyle.IMEConverted;

					// No need to notify right away. We can do that at the end of this method.
					// Pass false for the dontNotify.
					//
					editInfo.InsertText(this.CompositionStartIndex, finalCompString, compStyleInfo, false);
				}
                
				// The caret is restored here and then set by the caller from the IME cursor flags.
				editInfo.SelectionStart = preCompositionCaretIndex;

				editInfo.ScrollCaretIntoView();
			}

			public void VerifySelectionIsInComposition()
			{
                // If we aren't in composition, don't do anything.
				if (false == this.editor.CurrentIMEInfo.IsInComposition)
					return;

				// If we are in composition, compute the composition range and using editor.SelectionStart 
				// as the position with which to verify that it's in the composition range. If not then
				// just complete the composition and leave the cursor where it is.
				//
				FormattedTextEditInfo editInfo = this.editor.EditInfo;

                // The whole selection must lie inside the composition; anything reaching outside
                // commits it.
                if (this.CompositionStartIndex <= editInfo.SelectionStart && editInfo.SelectionStart + editInfo.SelectionLength <= this.CompositionStartIndex + compositionLength)
                {
                    // Return if caret is within the composition range.
                    return;
                }

				this.CompleteComposition();
			}

			/// <summary>
			/// Gets the index within the editor where composition starts.
			/// </summary>
			private int CompositionStartIndex
			{
				get
				{
					if (this.compositionStartIndex == -1)
						return this.editor.EditInfo.SelectionStart;
					else
						return this.compositionStartIndex;
				}
			}
			#endregion Methods

			#region FormattedTextInputMethodContext

			private class FormattedTextInputMethodContext : InputMethodContext
			{
				#region Member Variables

				private IMENativeWindow window;

				#endregion //Member Variables

				#region Constructor

				public FormattedTextInputMethodContext(IMENativeWindow window)
					: base(window)
				{
					this.window = window;
				}

				#endregion //Constructor

				#region Methods

				public void SetCandidateWindowPosition()
				{
					// Candidate position is the caret's location in client coordinates.
					FormattedTextEditInfo EditInfo = window.editor.EditInfo;
					Point pt = EditInfo.GetCaretLocation(EditInfo.SelectionStart).Location;

					NativeWindowMethods.CANDIDATEFORM candidateForm;
					candidateForm = new NativeWindowMethods.CANDIDATEFORM();
						
					candidateForm.dwIndex = 0;
					candidateForm.dwStyle = NativeWindowMethods.CFS_CANDIDATEPOS;
					candidateForm.ptCurrentPos = new NativeWindowMethods.POINT(pt); 

					NativeWindowMethods.ImmSetCandidateWindow(this.HIMC, ref candidateForm);
				}

				#endregion //Methods
			}

			#endregion //FormattedTextInputMethodContext

		}

		#endregion // IMENativeWindow Nested Class
	}
	#endregion // IMENativeWindowManager
}
