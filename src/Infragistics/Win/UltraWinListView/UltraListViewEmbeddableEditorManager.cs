/*
 * Picks an embeddable editor for a list view column by the column's data type and turns that
 * editor's edit-mode events into the list view's item editing events. Each editor kind is created
 * on first request and then reused for every column of that kind. Once HookEditorEvents attaches
 * the handlers, OnBeforeEnterEditMode records the active item as the edit item.
 * OnBeforeExitEditMode converts the edited value and either writes it back to that item or raises
 * EditError, and OnAfterExitEditMode detaches the handlers. A mouse-started edit waits one system
 * double-click interval on a timer, and a double click on the list view cancels it.
 */
namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraMessageBox;

	internal class UltraListViewEmbeddableEditorManager
	{
        #region Private Members

        /// <summary>
        /// Owning list view; the constructor subscribes to its DoubleClick event and OnDispose
        /// removes that subscription.
        /// </summary>
        private UltraListView                       listView = null;

		/// <summary>
		/// Item currently being edited; IsInEditMode is true exactly when this is non-null. Set
		/// only when entering edit mode succeeds, and cleared when the edit exits or entry is
		/// cancelled.
		/// </summary>
		private Infragistics.Win.UltraWinListView.UltraListViewItem editModeItem = null;
		
		/// <summary>
		/// Moves from NotInEditMode to EnteringEditMode while ItemEnteringEditMode fires, then to
		/// InEditMode on success, and back to NotInEditMode on a cancelled entry or a completed
		/// exit.
		/// </summary>
		private EditModePhase	editModePhase;

		/// <summary>
		/// True while a mouse-started edit is waiting for the timer below; the timer exists only
		/// while this flag is set.
		/// </summary>
		private bool			enterEditModeByMousePending = false;
		private System.Windows.Forms.Timer	editModeTimer = null;
		
		/// <summary>
		/// One shared instance per editor kind. Each is created lazily by the matching private
		/// property and disposed and nulled in OnDispose.
		/// </summary>
		private EditorWithText			editorWithText		= null;

		private EditorWithCombo			editorWithCombo		= null;

		private DateTimeEditor			dateTimeEditor		= null;

		private CheckEditor				checkEditor			= null;

		private ColorPickerEditor		colorPickerEditor	= null;

		private EmbeddableImageRenderer	imageRenderer		= null;
		/// <summary>
		/// Cleared on every list view mouse-down and on every double click; it is set only through
		/// the property.
		/// </summary>
		private bool canEnterEditModeOnNextMouseUp;

        #endregion Private Members

        #region Constructor

        internal UltraListViewEmbeddableEditorManager(UltraListView listView)
		{
			this.listView = listView;

			this.listView.DoubleClick += new EventHandler( this.OnListViewDoubleClick );
		}

        #endregion Constructor

        #region Events

        #endregion Events

        #region Properties

        
        #region Public Properties

        #region Control
        internal UltraListView Control 
		{
			get{ return this.listView; }
		}
        #endregion Control

        #region EditModeItem

		internal Infragistics.Win.UltraWinListView.UltraListViewItem EditModeItem
		{
			get
			{
				return this.editModeItem;
			}
		}

        #endregion EditModeItem

        #region IsInEditMode

        internal bool IsInEditMode
		{
			get
			{
				return null != this.editModeItem;
			}
		}

        #endregion IsInEditMode

        #region EditModePhase

		internal EditModePhase EditModePhase
		{
			get
			{
				return this.editModePhase;
			}
		}
		#endregion EditModePhase

        #region CanEnterEditModeOnNextMouseUp

        internal bool CanEnterEditModeOnNextMouseUp
		{
			get{ return this.canEnterEditModeOnNextMouseUp;}
			set{ this.canEnterEditModeOnNextMouseUp = value; }
		}

        #endregion CanEnterEditModeOnNextMouseUp

        #region EnterEditModeByMousePending

        /// <summary>
        /// Setting true first destroys any running timer, so at most one timer exists, and starts a
        /// new one lasting SystemInformation.DoubleClickTime. A second click inside that window
        /// raises DoubleClick, and OnListViewDoubleClick then clears this before the edit starts.
        /// Setting false just destroys the timer.
        /// </summary>
        internal bool EnterEditModeByMousePending
		{
			get{ return this.enterEditModeByMousePending; }
			set
			{
				this.enterEditModeByMousePending = value;

				if ( this.enterEditModeByMousePending )
				{
					this.DestroyEditModeTimer( );

					this.editModeTimer = Utilities.CreateTimer( );
					this.editModeTimer.Interval = SystemInformation.DoubleClickTime;
					this.editModeTimer.Tick += new EventHandler( this.OnEditModeTimerTick );
					this.editModeTimer.Enabled = true;
				}
				else
					this.DestroyEditModeTimer( );
			}
		}

        #endregion EnterEditModeByMousePending

        #endregion Public Properties

        #region Private Properties

        #region EditorWithText
        /// <summary>
        /// Created on first access; the same instance is returned from then on.
        /// </summary>
        private EditorWithText EditorWithText
		{
			get
			{
				if ( null == this.editorWithText )
				{
					this.editorWithText = new EditorWithText();
				}

				return this.editorWithText;
			}
		}

        #endregion EditorWithText

        #region EditorWithCombo
        private EditorWithCombo EditorWithCombo
		{
			get
			{
				if ( null == this.editorWithCombo )
				{
					this.editorWithCombo = new EditorWithCombo();
				}

				return this.editorWithCombo;
			}
		}

        #endregion EditorWithCombo

        #region DateTimeEditor
        private DateTimeEditor DateTimeEditor
		{
			get
			{
				if ( null == this.dateTimeEditor )
					this.dateTimeEditor = new DateTimeEditor();

				return this.dateTimeEditor;
			}
		}

        #endregion DateTimeEditor

        #region CheckEditor

        private CheckEditor CheckEditor
		{
			get
			{
				if ( null == this.checkEditor )
					this.checkEditor = new CheckEditor();

				return this.checkEditor;
			}
		}

        #endregion CheckEditor

        #region ColorPickerEditor
        private ColorPickerEditor ColorPickerEditor
		{
			get
			{
				if ( null == this.colorPickerEditor )
					this.colorPickerEditor = new ColorPickerEditor();

				return this.colorPickerEditor;
			}
		}

        #endregion ColorPickerEditor

        #region ImageRenderer
        private EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				if ( null == this.imageRenderer )
					this.imageRenderer = new EmbeddableImageRenderer();

				return this.imageRenderer;
			}
		}

        #endregion ImageRenderer
        
        #endregion Private Properties	
	    
        #endregion Properties

        #region Delegates
        
        #endregion Delegates

        #region Methods

        #region Public Methods

        #region GetEditor
        /// <summary>
        /// Type checks run in a fixed order and only fall back to the value-list test when none
        /// match. For example, a DateTime column gets DateTimeEditor even if it has a ValueList, a
        /// string column with a ValueList gets EditorWithCombo, and a Bitmap column gets
        /// ImageRenderer through IsAssignableFrom. Columns of the same kind share one editor
        /// instance. A null column throws ArgumentNullException.
        /// </summary>
        public EmbeddableEditorBase GetEditor( UltraListViewColumnBase column )
		{
			if ( null == column )
				throw new ArgumentNullException( "column" );

			EmbeddableEditorBase result = null;

			Type dataType = column.DataType;

			if ( dataType == typeof( System.DateTime ) )
				result = this.DateTimeEditor;
			else if ( dataType == typeof( Color ) )
				result = this.ColorPickerEditor;
			else if ( dataType == typeof( Boolean ) || dataType == typeof( CheckState ) )
				result = this.CheckEditor;
			else if ( typeof( Image ).IsAssignableFrom( dataType ) )
				result = this.ImageRenderer;

			if ( null == result )
			{
				if ( null != column.ValueList )
					result = this.EditorWithCombo;
				else
					result = this.EditorWithText;
			}

			return result;
		}

        #endregion GetEditor

        #endregion Public Methods

        #region Internal Methods

        #region HookEditorEvents
        /// <summary>
        /// A null editor is ignored. Removal works with freshly built delegates because delegates
        /// compare equal by target and method. Calling with hook true twice subscribes every
        /// handler twice.
        /// </summary>
        internal void HookEditorEvents( EmbeddableEditorBase editor, bool hook )
		{
			if ( null == editor )
				return;

			if ( hook )
			{
			    editor.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler( this.OnBeforeEnterEditMode );
			    editor.AfterEnterEditMode += new EventHandler( this.OnAfterEnterEditMode );
			    editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler( this.OnBeforeExitEditMode );
			    editor.AfterExitEditMode += new EventHandler( this.OnAfterExitEditMode );
			    editor.KeyDown += new KeyEventHandler( this.OnKeyDown );
			    editor.KeyPress += new KeyPressEventHandler( this.OnKeyPress );
			    editor.KeyUp += new KeyEventHandler( this.OnKeyUp );
			    editor.ValueChanged += new EventHandler( this.OnValueChanged );
			}
			else
			{
			    editor.BeforeEnterEditMode -= new System.ComponentModel.CancelEventHandler( this.OnBeforeEnterEditMode );
			    editor.AfterEnterEditMode -= new EventHandler( this.OnAfterEnterEditMode );
			    editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler( this.OnBeforeExitEditMode );
			    editor.AfterExitEditMode -= new EventHandler( this.OnAfterExitEditMode );
			    editor.KeyDown -= new KeyEventHandler( this.OnKeyDown );
			    editor.KeyPress -= new KeyPressEventHandler( this.OnKeyPress );
			    editor.KeyUp -= new KeyEventHandler( this.OnKeyUp );
			    editor.ValueChanged -= new EventHandler( this.OnValueChanged );
			}
		}

        #endregion HookEditorEvents
        
        #region OnListViewMouseDown
        /// <summary>
        /// Any mouse-down resets the next-mouse-up permission. If the press lands on empty space or
        /// on an item other than the one being edited, that item's edit is ended with
        /// EndEdit(false).
        /// </summary>
        internal void OnListViewMouseDown( MouseEventArgs e )
		{
			this.canEnterEditModeOnNextMouseUp = false;

			Infragistics.Win.UltraWinListView.UltraListViewItem itemUnderCursor = 
				this.listView.ItemFromPoint( new Point(e.X, e.Y) );

			if (null == itemUnderCursor || itemUnderCursor != this.EditModeItem)
			{
				if ( null != this.EditModeItem )
					this.EditModeItem.EndEdit(false);
			}
		}
        #endregion OnListViewMouseDown	
	    
		#endregion Internal Methods

        #region Private Methods

        #region OnListViewDoubleClick

        /// <summary>
        /// Clearing EnterEditModeByMousePending through the property also destroys the timer, so a
        /// double click stops the delayed edit from starting.
        /// </summary>
        private void OnListViewDoubleClick(object sender, System.EventArgs e)
        {
            this.EnterEditModeByMousePending = false;
            this.CanEnterEditModeOnNextMouseUp = false;
        }

        #endregion OnListViewDoubleClick

        #region OnKeyDown

        /// <summary>
        /// Forwards keys typed in the editor to the list view's own key handling, as do OnKeyPress
        /// and OnKeyUp.
        /// </summary>
        internal void OnKeyDown(object sender, KeyEventArgs e)
        {
            UltraListView listView = this.Control;
            listView.InternalOnKeyDown(e);
        }

        #endregion OnKeyDown

        #region OnKeyPress

        internal void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            UltraListView listView = this.Control;
            listView.InternalOnKeyPress(e);
        }

        #endregion OnKeyPress
        
        #region OnKeyUp

        internal void OnKeyUp(object sender, KeyEventArgs e)
        {
            UltraListView listView = this.Control;
            listView.InternalOnKeyUp(e);
        }

        #endregion OnKeyUp
	    
        #region OnValueChanged
        private void OnValueChanged(object sender, System.EventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraListView listView = this.Control;

			if ( null != editor )
			{
			}
		}

        #endregion OnValueChanged
	    
        #region OnBeforeEnterEditMode
        /// <summary>
        /// The item comes from ActiveItem, not from a parameter. The phase is set before
        /// ItemEnteringEditMode fires, so handlers see EnteringEditMode.
        /// </summary>
        internal void OnBeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraListView listView = this.Control;

			if ( ( null == editor ) || null == listView )
				return;

			bool operationSucceeded = false;
			Infragistics.Win.UltraWinListView.UltraListViewItem item = null;
			
			// If a handler cancels, or throws so that operationSucceeded stays false, the finally
			// block unhooks this editor and resets the state. After that, the manager receives no
			// more events from this editor.
			try
			{
				this.editModePhase = Infragistics.Win.UltraWinListView.EditModePhase.EnteringEditMode;

				item = listView.ActiveItem;
			
				ItemEnteringEditModeEventArgs args = new ItemEnteringEditModeEventArgs(item) ;
				listView.EventManager.FireEvent(UltraListViewEventIds.ItemEnteringEditMode, args);

				e.Cancel = args.Cancel;
				operationSucceeded = !e.Cancel;
			}
			finally
			{
				if ( operationSucceeded )
				{
					this.editModeItem = item;

					this.editModePhase = Infragistics.Win.UltraWinListView.EditModePhase.InEditMode;
				}
				else
				{
				    this.HookEditorEvents( editor, false );

					this.editModeItem = null;

					this.editModePhase = Infragistics.Win.UltraWinListView.EditModePhase.NotInEditMode;
				}
			}
		}

        #endregion OnBeforeEnterEditMode
	    
        #region OnAfterEnterEditMode
        /// <summary>
        /// Fires ItemEnteredEditMode for the active item and then reports its InEditMode state
        /// change to the list view.
        /// </summary>
        internal void OnAfterEnterEditMode(object sender, EventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraListView listView = this.Control;

			if ( ( null == editor ) || ( null == listView ) )
				return;

			UltraListViewItem activeItem  = listView.ActiveItem;
			
			ItemEnteredEditModeEventArgs args = new ItemEnteredEditModeEventArgs(activeItem );
			listView.EventManager.FireEvent(UltraListViewEventIds.ItemEnteredEditMode, args);
			listView.OnItemStateChange(activeItem, ItemStates.InEditMode);
		}

        #endregion OnAfterEnterEditMode
	    
        #region OnBeforeExitEditMode
        /// <summary>
        /// The exiting event's ApplyChanges starts from the editor's own value, and a handler may
        /// override it. The finally block commits, reports an error or resets state even if a
        /// handler throws.
        /// </summary>
        internal void OnBeforeExitEditMode(object sender, Infragistics.Win.BeforeExitEditModeEventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraListView listView = this.Control;

			if ( ( null == editor ) || ( null == listView ) )
				return;

			bool exitEditModeCanceled = false;
		
			UltraListViewItem activeItem  = listView.ActiveItem;

			ItemExitingEditModeEventArgs args = new ItemExitingEditModeEventArgs(activeItem);
			try
			{
				#region ItemExitingEditMode

				
				args.ApplyChanges = e.ApplyChanges;
				listView.EventManager.FireEvent(UltraListViewEventIds.ItemExitingEditMode, args);

				e.Cancel = args.Cancel;

				// On cancel the editor keeps focus with all of its text selected, and editModeItem
				// stays set.
				if ( e.Cancel )
				{
					exitEditModeCanceled = true;
					
					if ( editor.CanFocus )
						editor.Focus();

					if ( editor.SupportsSelectableText )
					{
						editor.SelectionStart = 0;
						editor.SelectionLength = editor.CurrentEditText.Length;
					}
				}

				#endregion ItemExitingEditMode
			}
			finally
			{
				if ( exitEditModeCanceled )
				{
					// don't fire ItemExitedEditMode event
					listView.UIElement.DirtyChildElements( true );
				}
				else
				{
					bool exitEditMode = true;

					if ( args.ApplyChanges )
					{
						UltraListViewMainColumn mainColumn = this.listView.MainColumn;
						
						// An invalid editor value is passed to ValueToDataValue as null.
						object value = editor.IsValid ? editor.Value : null;
						object dataValue = editor.ValueToDataValue( value, 
							this.listView.ItemSettings.EditorOwner, this.editModeItem );

						// Any null conversion result goes down the error path, including one
						// produced from a null input.
						if ( null == dataValue )
						{
							EditErrorEventArgs errorArgs = new EditErrorEventArgs( this.editModeItem,
                                Shared.SR.GetString( "EditErrorEventMessageBoxText", editor.CurrentEditText ), editor );

							listView.EventManager.FireEvent( UltraListViewEventIds.EditError, errorArgs );

							// DisplayMessageBoxResolved is true only when DisplayMessageBox is set
							// and ErrorText is non-empty. A handler that clears ErrorText
							// therefore suppresses the box.
							if ( errorArgs.DisplayMessageBoxResolved )
							{
								UltraMessageBoxManager.Show(
									errorArgs.ErrorText,
									Shared.SR.GetString("EditErrorEventMessageBoxTitle"),
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Asterisk);

							}

							// Runs before the stay-or-exit decision, so the editor can show the
							// item's prior value whether or not editing continues.
							if ( errorArgs.RestoreOriginalValue )
							{
							    editor.Value = this.editModeItem.Value;
							}

							if ( errorArgs.StayInEditMode )
							{
								if ( editor.SupportsSelectableText )
								{
									editor.SelectionStart = 0;
									editor.SelectionLength = editor.CurrentEditText.Length;
								}
							}


							// Staying cancels the exit and keeps editModeItem. The editor is
							// refocused and the list view's elements are re-verified and redrawn.
							if ( errorArgs.StayInEditMode )
							{
								exitEditMode = false;
								
								e.Cancel = true;

                                if ( editor.CanFocus )
                                    editor.Focus();

								listView.UIElement.DirtyChildElements( false );
								listView.UIElement.VerifyChildElements();
								listView.Refresh();
							}
						}
						else
						{
							// Successful conversion writes the converted value straight to the
							// edited item.
							this.editModeItem.Value = dataValue;
						}
					}

					// Reached whenever the exit is not held back, including when ApplyChanges is
					// false, which leaves the item's value untouched.
					if ( exitEditMode )
					{
						this.editModeItem = null;

						this.editModePhase = Infragistics.Win.UltraWinListView.EditModePhase.NotInEditMode;
					}
				}
			}
		}

        #endregion OnBeforeExitEditMode
	    
        #region OnAfterExitEditMode
        /// <summary>
        /// Unhooks the editor first, so later events from the shared editor do not reach this
        /// manager. The active item's text-size version numbers are dirtied because its text may
        /// have changed size. Then ItemExitedEditMode fires and the state change is reported.
        /// </summary>
        internal void OnAfterExitEditMode(object sender, System.EventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraListView listView = this.Control;
			if (( null != editor) && (null != listView))
			{
				//remove the events
				
				this.HookEditorEvents( editor, false );

				UltraListViewItem activeItem = listView.ActiveItem;
				activeItem.versionNumbers.DirtyVersionNumber(ref activeItem.versionNumbers.TextSizeVersion);
				activeItem.versionNumbers.DirtyVersionNumber(ref activeItem.versionNumbers.TextSizeIconicVersion);
				// fire event to notify the user that the editor window is no longer visible
				ItemExitedEditModeEventArgs args = new ItemExitedEditModeEventArgs(activeItem);
				listView.EventManager.FireEvent(UltraListViewEventIds.ItemExitedEditMode, args);
				listView.OnItemStateChange(activeItem, ItemStates.InEditMode);
				listView.UIElement.DirtyChildElements( true );
			}
		}

        #endregion OnAfterExitEditMode
      
        #region BeginEdit
        /// <summary>
        /// Does nothing when there is no active item.
        /// </summary>
        public void BeginEdit()
		{
			UltraListViewItem activeItem = this.listView.ActiveItem;
            if ( null != activeItem )
				activeItem.BeginEditHelper( true );
		}

        #endregion BeginEdit
       
        #region OnDispose

        /// <summary>
        /// Detaches from the list view, stops any pending mouse-edit timer and disposes only the
        /// editors that were actually created.
        /// </summary>
        internal void OnDispose()
		{
			this.listView.DoubleClick -= new System.EventHandler( this.OnListViewDoubleClick );
			
			this.DestroyEditModeTimer( );

			if ( null != this.editorWithText )
			{
				this.editorWithText.Dispose( );
				this.editorWithText = null;
			}

			if ( null != this.editorWithCombo )
			{
				this.editorWithCombo.Dispose( );
				this.editorWithCombo = null;
			}

			if ( null != this.dateTimeEditor )
			{
				this.dateTimeEditor.Dispose( );
				this.dateTimeEditor = null;
			}

			if ( null != this.checkEditor )
			{
				this.checkEditor.Dispose( );
				this.checkEditor = null;
			}

			if ( null != this.colorPickerEditor )
			{
				this.colorPickerEditor.Dispose( );
				this.colorPickerEditor = null;
			}

			if ( null != this.imageRenderer )
			{
				this.imageRenderer.Dispose( );
				this.imageRenderer = null;
			}
		}

        #endregion OnDispose

        #region OnEditModeTimerTick

        /// <summary>
        /// Writes the field instead of the property, so clearing the flag does not go through the
        /// setter's timer handling before BeginEdit. The timer is destroyed either way, so it fires
        /// at most once.
        /// </summary>
        private void OnEditModeTimerTick(object sender, System.EventArgs e)
		{
			if ( this.EnterEditModeByMousePending )
			{
				this.enterEditModeByMousePending = false;
				this.BeginEdit( );
			}

			this.DestroyEditModeTimer( );
		}

        #endregion OnEditModeTimerTick

        #region DestroyEditModeTimer

        /// <summary>
        /// Detaches Tick before disposing and nulls the field; repeated calls do nothing.
        /// </summary>
        private void DestroyEditModeTimer()
		{
			if ( null != this.editModeTimer )
			{
				this.editModeTimer.Tick -= new EventHandler( this.OnEditModeTimerTick );
				this.editModeTimer.Dispose( );
				this.editModeTimer = null;
			}
		}

        #endregion DestroyEditModeTimer
       
        #endregion Private Methods	
	    
		#endregion Methods
	}
}
