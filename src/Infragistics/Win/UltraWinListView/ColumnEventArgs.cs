namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.ComponentModel;
    using Infragistics.Shared;

    #region ColumnEventArgs

	/// <summary>
	/// Provides data for a event that is related to columns.
	/// </summary>
	/// Objects of type ColumnEventArgs are passed to the event handlers for those events
	/// that relate directly to a column. 
	public abstract class ColumnEventArgs : System.EventArgs 
	{
        
        /// <summary>
        /// Stored as given, with no null check, so Column may be null.
        /// </summary>
        private UltraListViewColumnBase column;

        /// <summary>
		/// Initializes a new instance of the ColumnEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public ColumnEventArgs(UltraListViewColumnBase column) 
		{
            this.column = column;
        }

		/// <summary>
		/// Gets the associated column.
		/// </summary>
        public UltraListViewColumnBase Column 
		{
            get { return this.column; }
        }
	}

	#endregion ColumnEventArgs
    
	#region CancelableColumnEventArgs

	/// <summary>
	/// Provides data for a cancelable event that is related to columns.
	/// </summary>
	/// Objects of type CancelableColumnEventArgs are passed to the event handlers for those events
	/// that relate directly to a column. 
	public abstract class CancelableColumnEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraListViewColumnBase column;

		/// <summary>
		/// Initializes a new instance of the CancelableColumnEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public CancelableColumnEventArgs(UltraListViewColumnBase column) 
		{
            this.column = column;
        }

		/// <summary>
		/// Gets the associated column.
		/// </summary>
		public UltraListViewColumnBase Column 
		{
			get { return this.column; }
		}
	}
	#endregion CancelableColumnEventArgs
    
    #region ColumnMovingEventArgs
    /// <summary>
    /// </summary>
    public class ColumnMovingEventArgs : CancelableColumnEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the ColumnMovingEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public ColumnMovingEventArgs(UltraListViewColumnBase column) : base(column)
        {
        }
    }
    #endregion ColumnMovingEventArgs

    #region ColumnMovedEventArgs
    /// <summary>
    /// </summary>
    public class ColumnMovedEventArgs : CancelableColumnEventArgs
    {
        /// <summary>
		/// Initializes a new instance of the ColumnMovedEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public ColumnMovedEventArgs(UltraListViewColumnBase column) : base(column)
        {
        }
    }
    #endregion ColumnMovedEventArgs
    
    #region ColumnResizingEventArgs

    /// <summary>
    /// </summary>
    public class ColumnResizingEventArgs : CancelableColumnEventArgs
    {
		private ColumnResizingUIAction uiAction = ColumnResizingUIAction.None;

        /// <summary>
		/// Initializes a new instance of the ColumnResizingEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public ColumnResizingEventArgs(UltraListViewColumnBase column) : this(column, ColumnResizingUIAction.None)
        {
        }
        
        /// <summary>
		/// Initializes a new instance of the ColumnResizingEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
		/// <param name="uiAction">The action being used to resize the column.</param>
        public ColumnResizingEventArgs(UltraListViewColumnBase column, ColumnResizingUIAction uiAction) : base(column)
        {
			this.uiAction = uiAction;
        }

        /// <summary>
        /// 	Indicates whether the current column is being resized with the mouse
        ///		or with another mechanism that was specified in code.
        /// </summary>
        /// <value>A <see cref="Infragistics.Win.UltraWinListView.ColumnResizingUIAction"/> enumeration indicating the method action being used to resize the row.</value>
        /// The ColumnResizing event is triggered when the event is fired because
		/// the user is moving the mouse cursor over the splitter between the columns
		/// or when the ColumnResizing method is called.
		/// <p />
		/// <b>See Also</b>: ColumnResizingUIAction
		public ColumnResizingUIAction UIAction
        {
			get
			{
				return this.uiAction;
			}
        }
    }
    #endregion ColumnResizingEventArgs

    #region ColumnResizedEventArgs

    /// <summary>
    /// </summary>
    public class ColumnResizedEventArgs : CancelableColumnEventArgs
    {
		private ColumnResizingUIAction uiAction = ColumnResizingUIAction.None;

        /// <summary>
		/// Initializes a new instance of the ColumnResizedEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
        public ColumnResizedEventArgs(UltraListViewColumnBase column) : base(column)
        {
        }
        
        /// <summary>
		/// Initializes a new instance of the ColumnResizedEventArgs class.
		/// </summary>
		/// <param name="column">A column associated with the event.</param>
		/// <param name="uiAction">The action used to resize the column.</param>
        public ColumnResizedEventArgs(UltraListViewColumnBase column, ColumnResizingUIAction uiAction) : base(column)
        {
			this.uiAction = uiAction;
        }

        /// <summary>
        /// 	Indicates whether the current column is being resized with the mouse
        ///		or with another mechanism that was specified in code.
        /// </summary>
        /// <value>A <see cref="UltraWinListView.ColumnResizingUIAction"/> enumeration indicating the method action being used to resize the row.</value>
        /// The ColumnResizing event is triggered when the event is fired because
		/// the user is moving the mouse cursor over the splitter between the columns
		/// or when the ColumnResizing method is called.
		/// <p />
		/// <b>See Also</b>: ColumnResizingUIAction
        [EditorBrowsable(EditorBrowsableState.Never),
					Browsable (false)]
        public ColumnResizingUIAction UIAction
        {
			get
			{
				return this.uiAction;
			}
        }
    }
    #endregion ColumnResizedEventArgs
    
	#region EditErrorEventArgs

	/// <summary>
	/// Provides Parameters for the EditError event.
	/// </summary>
	/// This event is fired when a valid value for the edited item is not
	/// supplied by the editor.
	public class EditErrorEventArgs : CancelableItemEventArgs
	{
		/// <summary>
		/// Defaults: keep the typed value, show the message, stay in edit mode. Unless a handler
		/// changes them, bad input keeps the editor open with its text selected.
		/// </summary>
		private bool restoreOriginalValue = false;
		private bool displayMessageBox = true;
		
		private string errorText;
		private Infragistics.Win.EmbeddableEditorBase editor;

		private bool stayInEditMode = true;

		/// <summary>
		/// Initializes a new instance of the EditErrorEventArgs class.
		/// </summary>
		/// <param name="item">current item being edited.</param>
		/// <param name="errorText">text that is returned by the editor when it</param>
		/// <param name="editor">editor object raising the event</param>
		/// tries to obtain the new value for the item.
		public EditErrorEventArgs(Infragistics.Win.UltraWinListView.UltraListViewItem item, 
            string errorText, Infragistics.Win.EmbeddableEditorBase editor) : base(item)
		{
			this.errorText = errorText;
			this.editor = editor;
		}

		/// <summary>
		/// Returns or sets a value indicating whether the current item in edit mode
		/// should be exited without updating the item's associated data unit or
		/// checkstate.
		/// </summary>
		public bool RestoreOriginalValue
		{
			get{ return this.restoreOriginalValue; }
			set{ this.restoreOriginalValue = value; }
		}

		/// <summary>
		/// Returns or sets a value indicating whether the control remain in edit
		/// mode or exit the edit mode in the event of text not being parsable.
		/// </summary>
		public bool StayInEditMode
		{
			get{ return this.stayInEditMode; }
			set{ this.stayInEditMode = value; }
		}

		/// <summary>
		/// Returns or sets the error text that is to be displayed to the user.
		/// </summary>
		public string ErrorText
		{
			get
			{ 
				if ( null == this.errorText )
                    return string.Empty;

				return this.errorText; 
			}
			set{ this.errorText = value; }
		}

		/// <summary>
		/// Returns or sets a value indicating whether an error message should be displayed
		/// to the user. By default, the message is shown to the user.
		/// </summary>
		public bool DisplayMessageBox
		{
			get{ return this.displayMessageBox; }
			set{ this.displayMessageBox = value; }
		}

		internal bool DisplayMessageBoxResolved
		{
			get
			{
				// Shows the box only if it is enabled and the text is non-empty. Setting ErrorText
				// to "" therefore suppresses the box just as DisplayMessageBox = false does.
				return this.displayMessageBox ? this.ErrorText.Length > 0 : false;
			}
		}

		/// <summary>
		/// Returns the editor that caused the error
		/// </summary>
		public Infragistics.Win.EmbeddableEditorBase Editor
		{
			get{ return this.editor; }
		}
	}

	#endregion EditErrorEventArgs    
    
	#region ColumnSortingEventArgs

	/// <summary>
	/// Provides CancelableColumnEventArgs for the ColumnSorting event.
	/// </summary>
	/// This class provides data for the ColumnSorting event. It also
	/// provides a Cancel parameter for canceling the sorting and a
	/// NewValue property for changing the default value.
	public class ColumnSortingEventArgs : CancelableColumnEventArgs
	{
		/// <summary>
		/// Begins as the proposed sort. The handler may replace it, and the caller reads it back
		/// after the event.
		/// </summary>
		private Sorting newValue = Sorting.None;

		/// <summary>
		/// Initializes a new instance of the ColumnSortingEventArgs class.
		/// </summary>
		/// <param name="column">UltraListViewColumnBase object in the event.</param>
		/// <param name="newValue">New <see cref="Sorting"/> vale.</param>
		/// <seealso cref="Sorting"/>
		/// Objects of this type are passed to the ColumnSortingEventArgs event.
		public ColumnSortingEventArgs(UltraListViewColumnBase column, Sorting newValue) : base(column)
		{
			this.newValue = newValue;
		}
        
		/// <summary>
		/// Gets or sets the value for the new Sorting.
		/// </summary>
		/// The NewValue property is set to the current column's Sorting. This event indicates what value the current column is attempting
		/// to set the column's Sorting to. You can leave the value untouched to continue with the
		/// proposed change or change it with your own value.
		/// <p />
		/// <b>See Also</b>: Sorting, UltraListViewColumn, UltraListViewReportColumn, UltraListViewIconColumn
		public Sorting NewValue
		{
			get
			{
				return this.newValue;
			}
			set
			{
				this.newValue = value;
			}
		}
	}

	#endregion ColumnSortingEventArgs    
    
	#region ColumnSortedEventArgs

	/// <summary>
	/// Provides ColumnEventArgs for the ColumnSorted event.
	/// </summary>
	/// This class provides data for the Column Sorted event. 
	public class ColumnSortedEventArgs : ColumnEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ColumnSortedEventArgs class.
		/// </summary>
		/// <param name="column">UltraListViewColumnBase object in the event.</param>
		public ColumnSortedEventArgs(UltraListViewColumnBase column) : base(column) {}
	}

	#endregion ColumnSortedEventArgs    
}
