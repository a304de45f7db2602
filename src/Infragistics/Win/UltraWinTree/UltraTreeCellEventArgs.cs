using System;
using System.Text;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Event params for BeforeSelect event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from CancelEventArgs
	/// Contains: Node, Column, Cell.
	/// </summary>
	public class BeforeCellActivateEventArgs : CancelableCellEventArgs 
	{
		#region Constructor...
		
		/// <summary>
		/// Class Constructor.
		/// </summary>
        /// <param name="node">The node containing the cell.</param>
        /// <param name="column">The column containing the cell.</param>
        public BeforeCellActivateEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
			// NOP...
		}
		#endregion Constructor...
	}

	/// <summary>
	/// Event params for BeforeCellDeactivate event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from CancelEventArgs
	/// Contains: Node, Column, Cell
	/// </summary>
	public class BeforeCellDeactivateEventArgs : CancelableCellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell.</param>
        /// <param name="column">The column containing the cell.</param>
        public BeforeCellDeactivateEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
			// NOP...
		}
		#endregion Constructor...
	}

	/// <summary>
	/// Event params for BeforeCellEnterEditMode event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from CancelEventArgs
	/// Contains: Node, Column, Cell
	/// </summary>
	public class BeforeCellEnterEditModeEventArgs : CancelableCellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell.</param>
        /// <param name="column">The column containing the cell.</param>
        public BeforeCellEnterEditModeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
			// NOP...
		}
		#endregion Constructor...
	}

	/// <summary>
	/// Event params for CellEnterEditMode event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from EventArgs
	/// Contains: Node, Column, Cell
	/// </summary>
	public class AfterCellEnterEditModeEventArgs : CellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
		/// <param name="column">The column containing the cell.</param>
        public AfterCellEnterEditModeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
			// NOP...
		}
		#endregion Constructor...
	}

	/// <summary>
	/// Event params for BeforeCellExitEditMode event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from CancelEventArgs
	/// Contains: Node, Column, Cell
	/// </summary>
	public class BeforeCellExitEditModeEventArgs : CancelableCellEventArgs
	{
		#region Instance Variables

		/// <summary>
		/// Defaults to applying the edit; the constructor overwrites this, and a handler may flip
		/// it to discard the editor's changes.
		/// </summary>
		private bool applyChanges = true;

		#endregion Instance Variables

		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
		/// <param name="column">The column containing the cell.</param>
		/// <param name="applyChanges">Indicates if the changes should be applied upon exiting edit mode.</param>
		public BeforeCellExitEditModeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, bool applyChanges ) : base( node, column )
		{
			this.applyChanges = applyChanges;
		}

		#endregion Constructor...

		#region Public Methods

		/// <summary>
		/// Indicates if any changes the editor made to a cell's value should be applied or discarded when exiting cell edit mode.
		/// </summary>
		public bool ApplyChanges 
		{
			get
			{
				return this.applyChanges;
			}
			set
			{
				this.applyChanges = value;
			}
		}
 
		#endregion Public Methods
	}

	/// <summary>
	/// Event params for AfterCellExitEditMode event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from EventArgs
	/// Contains: Node, Column, Cell
	/// </summary>
	public class AfterCellExitEditModeEventArgs : CellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
        /// <param name="column">The column containing the cell.</param>
        public AfterCellExitEditModeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
			// NOP...
		}
		#endregion Constructor...
	}

	/// <summary>
	/// Event params for CellValueChanged event.
	/// (The instance of this object is the Delegate Event Handler Parameter.)
	/// Derived from EventArgs
	/// Contains: Node, Column, Cell, BeginEditCellValue, IsValid. 
	/// </summary>
	public class CellValueChangedEventArgs : CellEventArgs
	{
		#region Private Members
	
		/// <summary>
		/// May be null; IsValid and CurrentValue read from it when an editor was supplied, and fall
		/// back to the cell otherwise.
		/// </summary>
		private EmbeddableEditorBase activeEditor;						// active cell editor

		#endregion Private Members

		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
        /// <param name="column">The column containing the cell.</param>
        /// <param name="editor">The editor in use if any.</param>
        public CellValueChangedEventArgs( UltraTreeNode node, UltraTreeNodeColumn column,
			EmbeddableEditorBase editor )
			: base( node, column )
		{
			this.activeEditor = editor;
		}
		#endregion Constructor...
	
		#region Properties...

		/// <summary>
		/// Returns the editor that changed the cell value.
		/// May Be Null
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.activeEditor;
			}
		}

		/// <summary>
		/// Returns true if the cell's new value is valid; editors validate the value as it is typed
		/// </summary>
		public bool IsValid
		{
			get
			{
                return null == this.activeEditor || this.activeEditor.IsValid;
			}
		} 

		/// <summary>
		/// Returns the value entered in cell's editor.
		/// </summary>
		public object CurrentValue
		{
			get
			{
				return null != this.activeEditor
					? this.activeEditor.Value
					: this.Node.GetCellValueHelper( this.Column, false );
			}
		} 

		/// <summary>
		/// Returns the cell's original value.
		/// </summary>
		public object OriginalValue
		{
			get
			{
				// Reads the value stored on the node, not the editor's pending value; CurrentValue
				// gives the typed value, so handlers can compare the two.
				return this.Node.GetCellValueHelper( this.Column, false );
			}
		} 
		#endregion Properties
	}

	/// <summary>
	/// Event params for the DataError event.
	/// Derived from CellEventArgs
	/// Contains:  Node, Column, Exception, ErrorText and DisplayMessageBox
	/// </summary>
	public class DataErrorEventArgs : CellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell.</param>
        /// <param name="column">The column containing the cell.</param>
        /// <param name="exception">The exception associated with the error.</param>
        /// <param name="invalidValue">The invalid value.</param>
        /// <param name="editorErrorMessage">The error message provided by the editor, if any.</param>
        public DataErrorEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, 
			Exception exception, object invalidValue, string editorErrorMessage)
			: base( node, column )
		{
			this.Initialize( exception, invalidValue, editorErrorMessage, true );
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="node">The node containing the cell.</param>
		/// <param name="column">The column containing the cell.</param>
		/// <param name="exception">The exception associated with the error.</param>
		/// <param name="invalidValue">The invalid value.</param>
		public DataErrorEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, 
			Exception exception, object invalidValue)
			: base( node, column )
		{
			this.Initialize( exception, invalidValue, string.Empty, true );
		}

		/// <summary>
		/// Internal overload that lets the control leave out the localized prefix; the public
		/// constructors always include it.
		/// </summary>
		internal DataErrorEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, 
			Exception exception, object invalidValue, string editorErrorMessage, bool includePrefixInMessage)
			: base( node, column )
		{
			this.Initialize( exception, invalidValue, editorErrorMessage, includePrefixInMessage );
		}


		private void Initialize(Exception exception, object invalidValue, 
			string editorErrorMessage, bool includePrefixInMessage)
		{
			this.exception = exception;
			this.invalidValue = invalidValue;
			this.editorErrorMessage = editorErrorMessage;
			this.includePrefixInMessage = includePrefixInMessage;
		}


		#endregion Constructor...

		#region Properties...

		/// <summary>
		/// The value that the user tried to enter in the cell.
		/// </summary>
		public object InvalidValue
		{
			get
			{
				return this.invalidValue;
			}
		}

		/// <summary>
		/// Returns the exception that occurred. Could be null.
		/// </summary>
		public Exception Exception 
		{ 
			get
			{
				return this.exception;
			}
		}

		/// <summary>
		/// Gets or sets the text message that will be displayed if DisplayMessageBox is true.
		/// </summary>
		/// <p class="body">This property must be set BEFORE causing data error event to have the application display this error message.</p> 
		public	string	ErrorText
		{
			get
			{
				// Returns an empty string rather than null; ErrorTextResolved reads the raw field,
				// so an explicit empty string is kept as the message.
				return null == this.errorText ? string.Empty : this.errorText;
			}
			set
			{
				this.errorText = value;
			}
		}

		internal string ErrorTextResolved
		{
			get
			{
				// Any text set by a handler, even an empty string, replaces the generated message
				// entirely.
				if ( this.errorText != null )
					return this.errorText;

				// The generated message is the optional prefix followed by exactly one detail: the
				// exception message, else the editor message, else a generic localized message.
				StringBuilder message = new StringBuilder( 256 );

				if ( this.includePrefixInMessage )
					message.Append( Infragistics.Shared.SR.GetString( "InvalidEditorValue_Error_Message_Prefix" ) );

				string exceptionMessage = null != this.exception && null != this.exception.Message
					? this.exception.Message
					: string.Empty;

				string editorMessage = null != this.editorErrorMessage
					? this.editorErrorMessage
					: string.Empty;

				// Exception text wins over the editor message; the generic text is used only when
				// both are empty.
				if ( exceptionMessage.Length > 0 )
					message.Append( exceptionMessage );
				else if ( editorMessage.Length > 0 )
					message.Append( editorMessage );
				else
					message.Append( Infragistics.Shared.SR.GetString( "InvalidEditorValue_Error_Message" ) );

				return message.ToString( );
			}
		}

		/// <summary>
		/// Gets or sets flag.
		/// </summary>
		/// <p class="body">Set to true to have message box be displayed.  Set to 
		/// false to prohibit message box display. The default value is 'true'.</p>
		public bool DisplayMessageBox
		{
			get
			{
				return displayMessageBox;
			}
			set
			{
				displayMessageBox = value;
			}
		}
		#endregion Properties...

		#region Member Variables...
		private Exception exception = null;
		private string		errorText = null;
		private string		editorErrorMessage = null;
		private object invalidValue = null;
		/// <summary>
		/// Defaults to showing the message box; a handler sets this to false to suppress it.
		/// </summary>
		private bool 		displayMessageBox = true;
		private bool		includePrefixInMessage = true;

		#endregion
	}

	/// <summary>
	/// Event params for the ValidationError event. 
	/// Derived from CellEventArgs
	/// Contains: Node, Column, RestoreOriginalValue, StayInEditMode and RaiseDataErrorEvent 
	/// </summary>
	public class CellValidationErrorEventArgs : CellEventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell.</param>
        /// <param name="column">The column containing the cell.</param>
        public CellValidationErrorEventArgs( UltraTreeNode node, UltraTreeNodeColumn column ) : base( node, column )
		{
		}
		#endregion Constructor...

		#region Properties...
		
		/// <summary>
		/// Gets or sets the flag for only revert to original value.
		/// </summary>
		/// <p class="body">When set to true will revert the cell's value to the previous value. The default is false.</p>
		public bool RestoreOriginalValue
		{
			get
			{
				return this.revertToLastValidValue;
			}
			set
			{
				this.revertToLastValidValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the flag indicating whether the cell stays in edit mode.  
		/// </summary>
		/// <p class="body">Set to true if the cell editor remains
		/// in edit state when the <b>RestoreOriginalValue</b> property is set to true.
		/// The default value is true.</p>
		public bool StayInEditMode
		{
			get
			{
				return this.stayInEditMode;
			}
			set
			{
				this.stayInEditMode = value;
			}
		}

		/// <summary>
		/// Gets or sets the flag indicating whether to raise the DataError event.  
		/// </summary>
		/// <p class="body">Set to true to have grid raise the DataError event.  Set
		/// to false to prevent the grid from raising the DataError event.
		/// The default value is true.</p>
		public bool RaiseDataErrorEvent
		{
			get
			{
				return this.raiseDataErrorEvent;
			}
			set
			{
				this.raiseDataErrorEvent = value;
			}
		}
		#endregion Properties...

		#region Member Variables...

		/// <summary>
		/// Defaults: keep the invalid value, stay in edit mode, and go on to raise DataError.
		/// </summary>
		private bool		revertToLastValidValue	= false;
		private bool		stayInEditMode			= true;
		private bool		raiseDataErrorEvent		= true;

		#endregion
	}
}
