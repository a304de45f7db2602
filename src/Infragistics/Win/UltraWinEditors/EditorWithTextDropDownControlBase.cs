using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	public abstract class EditorWithTextDropDownControlBase : TextEditorControlBase, IProvidesEmbeddableEditor
	{
		#region Constants

		// Default values
		private const UIElementBorderStyle defaultBorderStyle = UIElementBorderStyle.Default;
		/// <summary>
		/// 32767 is the largest length a standard Win32 edit control accepts by default.
		/// </summary>
		private const int defaultMaxLength = 32767;
		private const ButtonAlignment defaultDropDownButtonAlignment = ButtonAlignment.Right;
		private const DropDownListAlignment defaultDropDownListAlignment = DropDownListAlignment.Left;
		private const ButtonDisplayStyle defaultDropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
		private const DropDownStyle defaultDropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
		private const UIElementButtonStyle defaultButtonStyle = UIElementButtonStyle.Default;
		private const EmbeddableElementDisplayStyle defaultDisplayStyle = EmbeddableElementDisplayStyle.Default;
		private const bool defaultAlwaysInEditMode = false;
		private const bool defaultNullable = false;

		// Events
		private static readonly object EVENT_SELECTIONCHANGECOMMITTED = new object();
		private static readonly object EVENT_SELECTIONCHANGED = new object();
		private static readonly object EVENT_BEFOREDROPDOWN = new object();
		private static readonly object EVENT_AFTERDROPDOWN = new object();
		private static readonly object EVENT_AFTERCLOSEUP = new object();

		// Sizes
		internal static readonly int defaultDropDownBasedControlWidth = 144;
		internal static readonly int defaultDropDownBasedControlHeight = 21;		
		#endregion

		#region Private variables

		// This is cached locally for convienience so we don't have to access
		// the editor for this info.
		//
		private AppearanceHolder buttonAppearance;
		private ButtonAlignment dropdownButtonAlignment;
		private ButtonDisplayStyle dropdownButtonDisplayStyle;
		private DropDownStyle dropdownStyle;
		private UIElementButtonStyle buttonStyle;

		// Event handlers
		private System.EventHandler selectionChangeCommittedEventHandler;
		private System.EventHandler selectionChangedEventHandler;
		private System.ComponentModel.CancelEventHandler beforeDropDownEventHandler;
		private System.EventHandler afterDropDownEventHandler;
		private System.EventHandler afterCloseUpEventHandler;
        #endregion Private variables

        #region Events

		/// <summary>
		/// Indicates that the selection has changed and is committed.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_SelectionChangeCommitted")]
		public virtual event EventHandler SelectionChangeCommitted
		{
			add
			{
				this.Events.AddHandler(EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGECOMMITTED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGECOMMITTED, value);
			}
		}


		/// <summary>
		/// Indicates that the selection has changed in the UI.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_SelectionChanged")]
		public virtual event EventHandler SelectionChanged
		{
			add
			{
				this.Events.AddHandler(EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGED, value);
			}
		}
		
		/// <summary>
		/// Event that is fired before the list or related item is dropped down.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_BeforeDropDown")]
		public event System.ComponentModel.CancelEventHandler BeforeDropDown
		{
			add
			{
				this.Events.AddHandler(EditorWithTextDropDownControlBase.EVENT_BEFOREDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(EditorWithTextDropDownControlBase.EVENT_BEFOREDROPDOWN, value);
			}
		}


		/// <summary>
		/// Event that is fired after the list or related item is dropped down.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_AfterDropDown")]
		public event System.EventHandler AfterDropDown
		{
			add
			{
				this.Events.AddHandler(EditorWithTextDropDownControlBase.EVENT_AFTERDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(EditorWithTextDropDownControlBase.EVENT_AFTERDROPDOWN, value);
			}
		}

		/// <summary>
		/// Event that is fired after the list or related item is closed up.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_AfterCloseUp")]
		public event System.EventHandler AfterCloseUp
		{
			add
			{
				this.Events.AddHandler(EditorWithTextDropDownControlBase.EVENT_AFTERCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(EditorWithTextDropDownControlBase.EVENT_AFTERCLOSEUP, value);
			}
		}
		#endregion //Events

		#region Constructor

		protected EditorWithTextDropDownControlBase()
		{
			this.dropdownButtonDisplayStyle = ButtonDisplayStyle.Always;

			// Lets the control take focus through tabbing and clicks; focus is what drives
			// entering edit mode below.
			this.SetStyle(ControlStyles.Selectable, true);

			// hook into the editor's notifications
			//
			this.ControlEditor.SelectionChanged += this.SelectionChangedEventHandler;
			// The editor's events are relayed through the cached handler properties, so the same
			// delegate instance is always the one attached.
			this.ControlEditor.BeforeDropDown += this.BeforeDropDownEventHandler;
			this.ControlEditor.AfterCloseUp += this.AfterCloseUpEventHandler;
			this.ControlEditor.AfterDropDown += this.AfterDropDownEventHandler;
		}
		#endregion //Constructor

		#region IAppStyleSupport Members

		#region ButtonAppearance

		/// <summary>
		/// Returns or sets the appearance of the buttons on the editor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				if (this.buttonAppearance == null)
				{
					this.buttonAppearance = new AppearanceHolder();

					// hook into the property change notifications of the appearance
					//
					this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Re-pointed at Appearances on every get so a named appearance resolves against
				// the current collection.
				this.buttonAppearance.Collection = this.Appearances;

				return this.buttonAppearance.Appearance;
			}

			set
			{
				// Assigns when no holder exists, the holder is empty, or the value differs;
				// assigning the same appearance again is skipped.
				if (this.buttonAppearance == null ||
					!this.buttonAppearance.HasAppearance ||
					value != this.buttonAppearance.Appearance)
				{
					if (this.buttonAppearance == null)
					{
						this.buttonAppearance = new AppearanceHolder();

						// hook into the property change notifications of the appearance
						//
						this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearance.Collection = this.Appearances;

					this.buttonAppearance.Appearance = value;

					this.ControlUIElement.Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns true if a ButtonAppearance object has been created.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasButtonAppearance
		{
			get
			{
				return this.buttonAppearance != null;
			}
		}

		/// <summary>
		/// Returns true if the ButtonAppearance property should be persisted.
		/// </summary>
		protected bool ShouldSerializeButtonAppearance()
		{
			if (this.HasButtonAppearance)
				return this.buttonAppearance.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the ButtonAppearance to its default value by releasing its handle.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonAppearance()
		{
			if (this.HasButtonAppearance)
			{
				this.buttonAppearance.Reset();
				// Child elements are rebuilt so the reset appearance shows on the next paint.
				this.ControlUIElement.DirtyChildElements();
			}
		}
		#endregion //ButtonAppearance

		#endregion //IAppStyleSupport Members

		#region ButtonStyle

		/// <summary>
		/// Returns or sets the UIElementButtonStyle of the button UI element.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				if (this.buttonStyle != value)
				{
					this.buttonStyle = value;

					this.ControlUIElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.ButtonStyle);
				}
			}
		}
		#endregion //ButtonStyle

		#region ButtonAlignment

		/// <summary>
		/// Gets/sets the dropdown button alignment.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonAlignment DropDownButtonAlignment
		{
			get
			{
				return this.dropdownButtonAlignment;
			}
			set
			{
				if (this.dropdownButtonAlignment != value)
				{
					this.dropdownButtonAlignment = value;

					((EditorWithTextAndDropDownBase)this.ControlEditor).ButtonAlignment = value;
					((EditorWithTextAndDropDownBase)this.ProvidedEditor).ButtonAlignment = value;

					this.ControlUIElement.DirtyChildElements(true);
					this.NotifyPropChange(PropertyID.DropDownButtonAlignment);
				}
			}
		}
		#endregion //ButtonAlignment

		#region DropDownButtonDisplayStyle

		/// <summary>
		/// Gets/sets the editor's button display style.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonDisplayStyle DropDownButtonDisplayStyle
		{
			get
			{
				return this.dropdownButtonDisplayStyle;
			}
			set
			{
				if (this.dropdownButtonDisplayStyle != value)
				{
					this.dropdownButtonDisplayStyle = value;

					// Each editor is only touched when it already exists, so setting this property
					// never creates an editor.
					if (this.HasInternalEditor)
						((EditorWithTextAndDropDownBase)this.InternalEditor).IncludeDropDownButton = (value != ButtonDisplayStyle.Never);

					if (this.HasExternalEditor)
						((EditorWithTextAndDropDownBase)this.ExternalEditor).IncludeDropDownButton = (value != ButtonDisplayStyle.Never);

					// Invalidate the island to rebuild the UI
					//
					this.ControlUIElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.DropDownButtonDisplayStyle);
				}
			}
		}
		#endregion //DropDownButtonDisplayStyle

		#region DropDownStyle

		/// <summary>
		/// Returns or sets the drop down style.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_DropDownStyle")]
		[LocalizedCategory("LC_Behavior")]
		public virtual DropDownStyle DropDownStyle
		{
			get
			{
				return this.dropdownStyle;
			}
			set
			{
				if (this.dropdownStyle != value)
				{
					this.dropdownStyle = value;

					// If the Editor is in edit mode need to exit it so it can reset itself
					// appropriately.
					//
					if (this.Editor.IsInEditMode)
					{							
						// Edit-mode state is tied to the drop-down style, so it is dropped and
						// re-entered to pick up the new style.
						this.Editor.ExitEditMode(true, true);
					}

					// Invalidate the island to rebuild the UI
					//
					this.ControlUIElement.DirtyChildElements(true);

					this.NotifyPropChange(PropertyID.DropDownStyle);
				}
			}
		}
		#endregion //DropDownStyle

		#region ControlUIElement
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created lazily; Dispose and every property setter rely on this getter never
				// returning null.
				if (this.mainElement == null)
					this.mainElement = new EditorWithTextDropDownControlUIElementBase(this);

				return this.mainElement as ControlUIElementBase;
			}
		}
		#endregion //ControlUIElement

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose of the main element. This is tracked in the list of disposable
				// objects
				//
				if (!this.ControlUIElement.Disposed)
					this.ControlUIElement.Dispose();

				// Runs only when disposing is true; a finalizer-path call does not reach the base.
				base.Dispose(disposing);
			}
		}
		#endregion //Dispose

		#region IsInputKey

		/// <summary>
		/// Indicates if the primary editor implements the key.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// Since this is derived from EditBase need to let the
			// inner editor handle the widest range of keys                                       
			//
			if (keyData == Keys.F4 ||
				keyData == Keys.Escape && this.InternalEditor.IsDroppedDown ||
				keyData == Keys.Tab ||
				keyData == (Keys.Tab | Keys.Shift))
				return true;

			return this.ControlEditor.IsInputKey(keyData);
		}
		#endregion //IsInputKey

		#region GetInputChars

		/// <summary>
		/// Informs the textbox of the keys it handles.
		/// </summary>
		protected override bool IsInputChar(char charCode)
		{
			// Characters typed with Alt held are left for menu mnemonics instead of the text box.
			if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
				return false;

			return true;
		}
		#endregion

		#region OnGotFocus
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			// Since we are using the EnterEditMode code to do the actual
			// work it is making this check before calling this method to
			// prevent it executing
			//
			if (this.dontEnterEditModeOnFocus)
				return;

			// Enter edit mode if not already activated
			//
			if (!this.ControlEditor.IsInEditMode)
			{
				// Edit mode needs the text element in the UI tree; if it has not been built yet
				// edit mode is not entered.
				EditorWithTextAndDropDownUIElementBase textElement =
					this.GetControlUIElement().GetDescendant(typeof(EditorWithTextAndDropDownUIElementBase))
					as EditorWithTextAndDropDownUIElementBase;

				if (textElement != null)
					this.ControlEditor.EnterEditMode(textElement);
			}

			// Give focus to the editor; if the focus can't be set, exit edit mode
			// so the proper paint colors are used.
			//
			if (this.ControlEditor.IsInEditMode
				&& this.ControlEditor.CanFocus
				&& !this.ControlEditor.Focus())
				this.ControlEditor.ExitEditMode(false, true);
		}
		#endregion //OnGotFocus

		#region OnEnter
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);

			if (this.dontEnterEditModeOnFocus)
				return;

			// Update the UI.
			//
			this.ControlUIElement.DirtyChildElements(true);
			this.ControlUIElement.VerifyChildElements(true);

			// With no child elements after verification, an immediate repaint is forced.
			if (this.ControlUIElement.ChildElements.Count == 0)
				this.Update();

			// Makes sure that the Editor is entered, so that it can paint either Editor Active colors or 
			// not (based on its HasFocus state)
			// Checking !this.IsInEditMode because sometimes EnterEditMode() goes into a loop when the primary editor
			// makes another control its parent and SetEditorParentToOwner() doesn't work to change the owner.
			//
			EditorWithTextAndDropDownUIElementBase textElement = 
				this.ControlUIElement.GetDescendant(typeof(EditorWithTextAndDropDownUIElementBase)) as EditorWithTextAndDropDownUIElementBase;

			if (textElement != null && !this.ControlEditor.IsInEditMode)
				this.ControlEditor.EnterEditMode(textElement);
		}
		#endregion //OnEnter

		#region OnLeave
		/// <summary>
		/// Checks to see if the current value has been commited to the backend and forces
		/// a commit if it hasn't.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			// Exit edit mode when you loose focus                           
			//
			if (this.ControlEditor.IsInEditMode && !this.AlwaysInEditMode)
				this.ControlEditor.ExitEditMode(false, true);


			// Indicate that the the UI element is dirty and needs to be
			// recalculated. This is necessary to reflect the fact the
			// control not be displayed as active.
			//
			this.ControlUIElement.DirtyChildElements(true);

			base.OnLeave(e);
		}
		#endregion //OnLeave

		#region OnKeyDown
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
	        base.OnKeyDown(e);
		}
		#endregion //OnKeyDown

		#region OnKeyPress
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress( e );
        }
		#endregion //OnKeyPress

		#region DefaultSize
		[Browsable(false)]
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(EditorWithTextDropDownControlBase.defaultDropDownBasedControlWidth, EditorWithTextDropDownControlBase.defaultDropDownBasedControlHeight);
			}
		}
		#endregion //DefaultSize

		#region DropDown / CloseUp

		/// <summary>
		/// Drops down the list. Returns false if the control could not enter edit mode.
		/// </summary>
		public bool DropDown()
		{
			// Focus triggers OnGotFocus, which enters edit mode; if that did not happen the
			// drop-down cannot open and false is returned.
			this.Focus();

			if (!this.ControlEditor.IsInEditMode)
				return false;

			return this.ControlEditor.DropDown();
		}

		/// <summary>
		/// Closes up the list.
		/// </summary>
		public void CloseUp()
		{
			if (!this.ControlEditor.IsInEditMode)
				return;

			this.ControlEditor.CloseUp();
		}
		#endregion //DropDown / CloseUp

		#region OnEditorKeyDown
		/// <summary>
		/// Invoked when a key is pressed down within the editor.
		/// </summary>
		protected override void OnEditorKeyDown(System.Windows.Forms.KeyEventArgs args)
		{
			// let the key hit the base first
			//
			this.OnKeyDown(args);

			// A handler that marks the key handled stops F4, Escape and Tab processing below.
			if (args.Handled)
				return;

			if (args.KeyData == Keys.F4)
			{
				if (this.ControlEditor.IsDroppedDown)
					this.ControlEditor.CloseUp();
				else
					this.ControlEditor.DropDown();

				args.Handled = true;
				return;
			}
			else if (args.KeyData == Keys.Escape && this.ControlEditor.IsDroppedDown)
			{
				this.ControlEditor.CloseUp();
				args.Handled = true;
				return;
			}

			// If a Tab is pressed don't let this into the textbox                       
			//
			bool retVal = false;

			if (args.KeyData == Keys.Tab ||
				args.KeyData == (Keys.Tab | Keys.Shift) )
			{
				retVal = true;

				bool shiftPressed = false;

				// Shift is read from the live keyboard state, not from KeyData, to decide the tab
				// direction.
				if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
					shiftPressed = true;
				
				if (this.ControlEditor.IsInEditMode && !this.AlwaysInEditMode)
				{
					// when tabbing, don't close up the drop down list if the key is
					// passed on to the list
					//
					if( this.ControlEditor is ColorPickerEditor )
					{
						ColorPickerEditor picker = (ColorPickerEditor) this.ControlEditor;
						if ( picker.IsDroppedDown )
							return;
					}

					this.ControlEditor.ExitEditMode(false, true);
				}

				try
				{
					// Inside a user control, focus moves with ProcessDialogKey; the flag stops
					// that Focus call from re-entering edit mode.
					if ( TextEditorControlBase.IsOnUserControl( this ) )
					{
						// Set DontEnterEditModeOnFocus flag to true which will prevent the
						// GotFocus from kicking in.
						//
						this.dontEnterEditModeOnFocus = true;

						if ( ! this.Focus( ) )
							return;

						args.Handled = this.ProcessDialogKey(args.KeyData);
						return;
					}
				}
				finally
				{
					// Always cleared, even when Focus fails and the method returns early.
					this.dontEnterEditModeOnFocus = false;
				}

				// Outside a user control focus moves directly; shiftPressed reverses direction.
				this.SetFocusToNextControl(!shiftPressed);
			}

			if (retVal)
				return;

			// Keys not consumed above are forwarded to the editor's text box listener.
			IEmbeddableTextBoxListener listener = this.ControlEditor;

			listener.OnKeyDown(args);
		}
		#endregion //OnEditorKeyDown

		#region Editor MouseDown/Up

		private void OnEditorMouseDown(object sender, EmbeddableMouseDownEventArgs e)
		{
			try
			{
				this.bypassMouseHandlingValue = true;
			}
			finally
			{
				this.bypassMouseHandlingValue = false;
			}
		}

		private void OnEditorMouseUp(object sender, EmbeddableMouseEventArgs e)
		{
			try
			{
				this.bypassMouseHandlingValue = true;
			}
			finally
			{
				this.bypassMouseHandlingValue = false;
			}
		}
		#endregion //Editor MouseDown/Up

		#region CreateOwner
		protected override EmbeddableEditorOwnerBase CreateOwner()
		{
			return new EditorWithTextDropDownControlOwnerBase(this);
		}
		#endregion //CreateOwner

		#region OnAfterSelectionChanged
		//
		// SelectionChangeCommitted

		private void OnSelectionChangeCommitted(object sender, EventArgs args)
		{
			this.OnSelectionChangeCommitted(args);
		}
		//
		// This method is a simple wrapper to firing the event. This is done in an effort
		// to make all GoF style editor classes generically resemble each other.
		//
		protected virtual void OnSelectionChangeCommitted(EventArgs args)
		{
			this.FireSelectionChangeCommitted(args);
		}

		// This method dispatches for those editors that will support this event.
		//
		protected internal virtual void FireSelectionChangeCommitted(EventArgs e)
		{
			EventHandler eh = (EventHandler)this.Events[EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGECOMMITTED];

			if (eh != null)
				eh(this, e);
		}

		//
		// SelectionChanged

		private void OnSelectionChanged(object sender, EventArgs args)
		{
			this.OnSelectionChanged(args);
		}
		//
		// This method is a simple wrapper to firing the event. This is done in an effort
		// to make all GoF style editor classes generically resemble each other.
		//
		protected virtual void OnSelectionChanged(EventArgs args)
		{
			this.FireSelectionChanged(args);
		}
		// This method dispatches for those editors that will support this event.
		//
		protected internal virtual void FireSelectionChanged(EventArgs e)
		{
			EventHandler eh = (EventHandler)this.Events[EditorWithTextDropDownControlBase.EVENT_SELECTIONCHANGED];

			if (eh != null)
				eh(this, e);
		}
		#endregion //OnAfterSelectionChanged

		#region OnValueChanged

		/// <summary>
		/// Overrides the base method because UltraComboEditor needs the text to fit the value type,
		/// (ie color formatted as "Color [Black]" and not just "Black") and assigning the value to
		/// text (ie when setting the value in react mode) doesn't reformat it to fit the value type
		/// (ie "Black" doesn't reformat and stays "Black"). We need to go to the embedded editor,
		/// and have it reformat the value (ie "Color [Black]"). Only issues for react mode or when
		/// selecting a value from the list, which use this method.
		/// </summary>
		/// <param name="args"></param>
		protected override void OnValueChanged(System.EventArgs args)
		{
			// Text is rebuilt from the editor's formatted value so it matches the value type; for
			// example a Color reads "Color [Black]" rather than "Black".
			if (this.ControlEditor.IsValid && this.ControlEditor.Value != null)
			{
				this.SetText( this.ControlEditor.DataValueToText(
					this.ControlEditor.Value, 
						this.Owner, null ) );

				// Check to see if this is really an empty value by accessing the editor's
				// CurrentEditText property.  The Value could be null, but the CurrentEditText 
				// should be empty string
				//
				if (this.ControlEditor.CurrentEditText == System.String.Empty && this.Nullable)
					this.SetText(null);

				// notify of text changing
				base.OnTextChanged(new EventArgs());
			}
			else
			{
                // When a data filter handles editor-to-owner conversion, only the backing field is
                // cleared, so no Text setter runs.
                if (this.DataFilter != null &&
					this.ControlEditor.CanHandleConversionInternal(ConversionDirection.EditorToOwner) == DefaultableBoolean.True )
                    textValue = string.Empty;
                else
                    this.Text = string.Empty;
            }

			// Set Modified = true when the value changes, before firing the
			// value changed notification.
			//
			this.Modified = true;

			this.FireValueChanged(args);

        }
        #endregion //OnValueChanged

        #region OnBeforeDropDown

        private void OnBeforeDropDown(object sender, System.ComponentModel.CancelEventArgs args)
        {
            this.OnBeforeDropDown(args);
        }

        #region OnDropDown
        //
        // This method is a simple wrapper to firing the event. This is done in an effort
        // to make all GoF style editor classes generically resemble each other.
        //
        protected virtual void OnBeforeDropDown(System.ComponentModel.CancelEventArgs args)
        {
            this.FireBeforeDropDown(args);
        }
        #endregion //OnDropDown

        #endregion //OnBeforeDropDown

		#region OnAfterDropDown
		private void OnAfterDropDown(object sender, EventArgs args)
		{
			this.OnAfterDropDown(args);
		}

		protected virtual void OnAfterDropDown(EventArgs args)
		{
			this.FireAfterDropDown(args);
		}
		#endregion //OnAfterDropDown

		#region OnAfterCloseUp
		private void OnAfterCloseUp(object sender, EventArgs args)
		{
			this.OnAfterCloseUp(args);
		}

		protected virtual void OnAfterCloseUp(EventArgs args)
		{
			this.FireAfterCloseUp(args);
		}
		#endregion //OnAfterCloseUp

		#region Event Fire methods

		// This method dispatches the BeforeDropDown event.
		//
		protected internal virtual void FireBeforeDropDown(System.ComponentModel.CancelEventArgs e)
		{
			System.ComponentModel.CancelEventHandler eh = (System.ComponentModel.CancelEventHandler)this.Events[EditorWithTextDropDownControlBase.EVENT_BEFOREDROPDOWN];

			if (eh != null)
				eh(this, e);
		}

        protected internal virtual void FireAfterDropDown(EventArgs e)
		{
			EventHandler eh = (EventHandler)this.Events[EditorWithTextDropDownControlBase.EVENT_AFTERDROPDOWN];

			if (eh != null)
				eh(this, e);
		}

		protected internal virtual void FireAfterCloseUp(EventArgs e)
		{
			EventHandler eh = (EventHandler)this.Events[EditorWithTextDropDownControlBase.EVENT_AFTERCLOSEUP];

			if (eh != null)
				eh(this, e);
		}
		#endregion //Event Fire methods

		#region Event Handlers

		protected System.EventHandler SelectionChangeCommittedEventHandler
		{
			get
			{
				if (this.selectionChangeCommittedEventHandler == null)
					this.selectionChangeCommittedEventHandler = new EventHandler(this.OnSelectionChangeCommitted);

				return this.selectionChangeCommittedEventHandler;
			}
		}

		protected System.EventHandler SelectionChangedEventHandler
		{
			get
			{
				if (this.selectionChangedEventHandler == null)
					this.selectionChangedEventHandler = new EventHandler(this.OnSelectionChanged);

				return this.selectionChangedEventHandler;
			}
		}

		protected System.ComponentModel.CancelEventHandler BeforeDropDownEventHandler
		{
			get
			{
				if (this.beforeDropDownEventHandler == null)
                    this.beforeDropDownEventHandler = new System.ComponentModel.CancelEventHandler(this.OnBeforeDropDown);

				return this.beforeDropDownEventHandler;
			}
		}

		protected System.EventHandler AfterDropDownEventHandler
		{
			get
			{
				if (this.afterDropDownEventHandler == null)
					this.afterDropDownEventHandler = new EventHandler(this.OnAfterDropDown);

				return this.afterDropDownEventHandler;
			}
		}

		protected System.EventHandler AfterCloseUpEventHandler
		{
			get
			{
				if (this.afterCloseUpEventHandler == null)
					this.afterCloseUpEventHandler = new EventHandler(this.OnAfterCloseUp);

				return this.afterCloseUpEventHandler;
			}
		}
		#endregion //Event Handlers

		#region Methods

		#region ResetButtonStyle

		/// <summary>
		/// Resets the ButtonStyle to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonStyle()
		{
			this.buttonStyle = UIElementButtonStyle.Default;
			this.ControlUIElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns true if the ButtonStyle property should be persisted.
		/// </summary>
		protected bool ShouldSerializeButtonStyle()
		{
			return this.buttonStyle != UIElementButtonStyle.Default;
		}
		#endregion //ResetButtonStyle

		#region ResetDropDownButtonAlignment
		
		/// <summary>
		/// Resets the DropDownButtonAlignment to its default value ( Right ).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownButtonAlignment()
		{
			this.DropDownButtonAlignment = ButtonAlignment.Right;
		}

		/// <summary>
		/// Returns true if the DropDownButtonAlignment property should be persisted.
		/// </summary>
		protected bool ShouldSerializeDropDownButtonAlignment()
		{
			return
				this.dropdownButtonAlignment != ButtonAlignment.Right;
		}
		#endregion //ResetDropDownButtonAlignment
	
		#region ResetDropDownButtonDisplayStyle
		/// <summary>
		/// Resets the DropDownButtonDisplayStyle to its default value ( Always ).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownButtonDisplayStyle()
		{
			this.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
			this.ControlUIElement.DirtyChildElements(true);
		}
		
		/// <summary>
		/// Returns true if the DropDownButtonDisplayStyle property should be persisted.
		/// </summary>
		protected bool ShouldSerializeDropDownButtonDisplayStyle()
		{
			return
				this.dropdownButtonDisplayStyle != ButtonDisplayStyle.Always;
		}
		#endregion //ResetDropDownButtonDisplayStyle

		#region ResetDropDownStyle
		/// <summary>
		/// Resets the DropDownStyle to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownStyle()
		{
			this.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			// Uses mainElement directly; this relies on ControlUIElement having been read before
			// so the field is set.
			this.mainElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns true if the DropDownStyle property should be persisted.
		/// </summary>
		protected bool ShouldSerializeDropDownStyle()
		{
			// Compared to DropDownStyle.Default, whereas the reset sets DropDown.
			return this.dropdownStyle != DropDownStyle.Default;
		}
		#endregion //ResetDropDownStyle

		#region InternalOnLeave
		// This method is used to invoke the protected OnLeave method. This is
		// necessary because we need to expose this fucntionality through a
		// public method and the default protected scope hides it from anything
		// except another instance which we don't have.
		//
		internal void InternalOnLeave()
		{
			this.OnLeave( EventArgs.Empty );
		}
		#endregion //InternalOnLeave

		#region ResolveButtonAppearance
		/// <summary>
		/// Used to resolve the appearance for the button portion of the UI element. 
		/// </summary>
		/// <param name="appearance">The AppearanceData to set properties on.</param>
		/// <param name="requestedProps">A AppearancePropFlags indicating which properties should be resolved.</param>
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// See if we have a ButtonAppearance set
			if ( this.HasButtonAppearance )
				this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );

			// Each default below applies only when the property was requested and left unset by
			// ButtonAppearance, then its flag is cleared so later resolution does not override it.
			if ( 0 != ( ( requestedProps ) & AppearancePropFlags.BorderColor3DBase ) )
			{ 
				if( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ))
				{
					//always use the SystemColors.Control color for the border color of buttons
					appearance.BorderColor3DBase = SystemColors.Control;
                    requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}
			}

            // set some defaults for the text alignment
			if ( 0 != ( ( requestedProps ) & AppearancePropFlags.TextHAlign ) )
			{
				if(!appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ))
				{
					appearance.TextHAlign = HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
				}
			}

			if ( 0 != ( ( requestedProps ) & AppearancePropFlags.TextVAlign ) )
			{
				if(!appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ))
				{
					appearance.TextVAlign = VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.TextVAlign;
				}
			}

			if ( 0 != ( ( requestedProps ) & AppearancePropFlags.ImageHAlign ) )
			{
				if(!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ))
				{
					appearance.ImageHAlign = HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.ImageHAlign;
				}
			}

			if ( 0 != ( ( requestedProps ) & AppearancePropFlags.ImageVAlign ) )
			{
				if(!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ))
				{
					appearance.ImageVAlign = VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.ImageVAlign;
				}
			}

			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps);			
		}
		#endregion //ResolveButton Appearance

		#region UI Access

		// Abstracts an access to the value, necessary so that we can 
		// alter the behavior of how setting and getting is accomplished.
		//
		internal virtual bool InternalSetValue(object newVal)
		{
			// Returning false makes Value fall back to the Text-based behavior; derived controls
			// override to store the value themselves.
			return false;
		}

		// Abstracts an access to the value, necessary so that we can 
		// alter the behavior of how setting and getting is accomplished.
		//
		internal virtual bool InternalGetValue(out object val)
		{
			val = null;
			return false;
		}
		#endregion //UI Access

		#endregion //Methods

        #region Value

        /// <summary>
		/// Returns or sets the value of the UltraDropDown.
		/// </summary>
		[LocalizedDescription("LD_EditorWithTextDropDownControlBase_P_Value")]
		[LocalizedCategory("LC_Data")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable( BindableSupport.Yes)]
		public override object Value
		{
			get
			{
                object val = null;

                if ( this.InternalGetValue( out val ) )
                    return val;

                // ok, value wasn't set, is it OK to return a null value?
                if ( this.Nullable && this.Text.Length == 0 )
					return null;
				
                return this.Text;
            }

			set
            {
                if (!this.InternalSetValue(value))
                {
                    // Both null and DBNull clear the text; other values go through the editor's
                    // formatting.
                    if ( null != value && value != DBNull.Value )
					    this.Text = this.ControlEditor.DataValueToText( value, this.Owner, null );
				    else
					    this.Text = string.Empty;
				}
				
				// update
				if ( this.ControlUIElement != null )
					this.ControlUIElement.DirtyChildElements();				

				// do notification
				this.NotifyPropChange( PropertyID.Value );
			}
		}

        /// <summary>
        /// Event raised when the Text property value has changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler TextChanged
        {
            add
            {
                this.Events.AddHandler(TextEditorControlBase.EVENT_TEXTCHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(TextEditorControlBase.EVENT_TEXTCHANGED, value);
            }
        }
        #endregion Value

        #region ButtonStyleResolved
        internal UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
                // Button3D is the fallback when neither the app style nor the control sets a
                // button style.
                return StyleUtils.GetResolvedButtonStyle(this, StyleUtils.GetMainRole(this), this.buttonStyle, UIElementButtonStyle.Button3D);
            }
        }
        #endregion //ButtonStyleResolved
    }
}
