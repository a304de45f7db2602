namespace Infragistics.Win.UltraWinToolbars
{
using System;
using System.Windows.Forms;

	#region ToolClickEventArgs
	/// <summary>
	/// The event args for the ToolClick event.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.ToolClick"/> event is generated when one of the buttons on a push button tool (ButtonTool, PopupMenuTool) or state button tool (StateButtonTool) is clicked by the user.</p>
	/// </remarks>
    /// <seealso cref="UltraToolbarsManager.ToolClick"/>
	public class ToolClickEventArgs : ToolEventArgs
	{
		/// <summary>
		/// Null when the clicked tool is not a list tool or no list item was clicked.
		/// </summary>
		private ListToolItem listToolItem;

		/// <summary>
		/// Initializes a new instance of the ToolClickEventArgs class.
		/// </summary>
		/// <param name="tool">The click tool.</param>
		/// <param name="listToolItem">The clicked ListToolItem.</param>
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool)
		{
			this.listToolItem = listToolItem;
		}

		/// <summary>
		/// If the ToolClickEventArgs.Tool is a ListTool, this property indicates the clicked ListToolItem.
		/// </summary>
		/// <value>Returns the clicked ListToolItem. Returns null if there was no clicked ListToolItem.</value>
		public ListToolItem ListToolItem
		{
			get { return this.listToolItem; }
		}

	}
	#endregion // ToolClickEventArgs

	#region  ToolDropdownEventArgs
	/// <summary>
	/// The ToolDropdown event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.ToolDropdown"/> event is generated when a dropdown tool is about to display its dropdown.</p>
	/// </remarks>
    /// <seealso cref="UltraToolbarsManager.ToolDropdown"/>
	public class ToolDropdownEventArgs : ToolEventArgs
	{
		/// <summary>
		/// Stored as given; handlers may get null if the caller passed none.
		/// </summary>
		private Control sourceControl;

		/// <summary>
		/// Initializes a new instance of the ToolDropdownEventArgs class.
		/// </summary>
		/// <param name="tool">The dropdown tool.</param>
		/// <param name="sourceControl">The control on which the dropdown will appear.</param>
		public ToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool)
		{
			this.sourceControl = sourceControl;
		}

		/// <summary>
		/// Gets the source control on which the dropdown is going to appear.
		/// </summary>
		/// <value>The source control on which the dropdown is going to appear. </value>
		public Control SourceControl
		{
			get { return this.sourceControl; }
		}
	}
	#endregion // ToolDropdownEventArgs

	#region ToolEditErrorEventArgs
	/// <summary>
	/// The ToolEditError event args.
	/// </summary>
    /// <seealso cref="UltraToolbarsManager.ToolEditError"/>
    public class ToolEditErrorEventArgs : ToolEventArgs
    {
        #region Private Members

        /// <summary>
        /// forceExit, exception, errorMessage and cancelingEditMode come from the constructor; the
        /// other fields start at their defaults.
        /// </summary>
        private bool forceExit;
		/// <summary>
		/// Starts false, so edit mode is left unless a handler sets StayInEditMode.
		/// </summary>
		private bool stayInEditMode;
		/// <summary>
		/// Starts false, so the entered value is kept unless a handler sets RestoreOriginalValue.
		/// </summary>
		private bool restoreOriginalValue;
		private string errorMessage;
		private Exception exception;
		private bool cancelingEditMode;

		/// <summary>
		/// The only field initialised to true, so the error message is shown unless a handler turns
		/// it off.
		/// </summary>
		private bool showErrorMessage = true;

		#endregion // PrivateMembers

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ToolEditErrorEventArgs class.
        /// </summary>
        /// <param name="tool">The tool exhibiting the edit error.</param>
        /// <param name="forceExit">Specifies whether the edit component is being asked to leave edit mode forcibly.</param>
        /// <param name="exception">The Exception that the edit control sensed was invalid, if any.</param>
        /// <param name="errorMessage">The message resulting from the exception, if any.</param>
        /// <param name="cancelingEditMode">When <b>forceExit</b> is true, specifies whether the edit error resulted from the user pressing the Escape key.</param>
        public ToolEditErrorEventArgs(ToolBase tool, bool forceExit, Exception exception, string errorMessage, bool cancelingEditMode)
            : base(tool)
        {
            this.forceExit = forceExit;
            this.exception = exception;
            this.errorMessage = errorMessage;
            // cancelingEditMode is stored even when forceExit is false, although it is only
            // meaningful when forceExit is true.
            this.cancelingEditMode = cancelingEditMode;
        }
        #endregion // Constructor

        #region Public Properties

		/// <summary>
        /// Gets a value indicating whether the edit error resulted from the user pressing the Escape key.
		/// </summary>
		public bool CancelingEditMode
		{
			get { return this.cancelingEditMode; }
		}

		/// <summary>
		/// Gets the Exception that the edit control sensed was invalid, if any. 
		/// </summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// Gets or sets the message resulting from the exception, if any.
		/// </summary>
		public string ErrorText
		{
			// Handlers may replace the text that gets shown; setting it does not touch Exception.
			get { return this.errorMessage; }
			set { this.errorMessage = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the edit component is being asked to leave edit mode forcibly.
		/// </summary>
		public bool ForceExit
		{
			get { return this.forceExit; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the data entered in the edit control subsequent to its entering edit mode should be cancelled.
		/// </summary>
		public bool RestoreOriginalValue
		{
            get { return this.restoreOriginalValue; }
			set { this.restoreOriginalValue = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether an error message should be displayed.
		/// </summary>
		public bool ShowErrorMessage
		{
			get { return this.showErrorMessage; }
			set { this.showErrorMessage = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to allow the edit control to remain in edit mode forcibly.
		/// </summary>
		public bool StayInEditMode
		{
            get { return this.stayInEditMode; }
			set { this.stayInEditMode = value; }
		}
		#endregion //PublicProperties

	}
	#endregion // ToolEditErrorEventArgs

	#region  ToolEventArgs

	/// <summary>
	/// Base class for events generated by the ToolbarsManager with respect to ToolbarTool objects.
	/// </summary>
	/// <remarks>
    /// <p class="body">This class merely encapsulates a reference to the ToolbarTool object to which this event pertains.</p>
	/// </remarks>
	/// <seealso cref="ToolClickEventArgs"/>
	/// <seealso cref="ToolDropdownEventArgs"/>
	public class ToolEventArgs : System.EventArgs
	{
		#region Private Members

		private ToolBase tool;

		#endregion // Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ToolEventArgs class.
		/// </summary>
		/// <param name="tool">The tool in question.</param>
		public ToolEventArgs(ToolBase tool)
		{
			this.tool = tool;
		}
		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Gets the tool in question.
		/// </summary>
        /// <remarks>Starting with version 13.2 of ToolbarsManager, you must use the <see cref="ToolBase.UnderlyingTool"/> reference if you need to change the properties in the event handler.</remarks>
		public ToolBase Tool
		{
			// No null check, so constructing with a null tool throws NullReferenceException on the
			// first read of Tool.
			get { return this.tool.UnderlyingTool; }
		}
		#endregion // Public Properties
	}
	#endregion //  ToolEventArgs

	#region ToolKeyEventArgs

	/// <summary>
	/// KeyUp/KeyDown event args for the Toolbar events.
	/// </summary>
	public class ToolKeyEventArgs : KeyEventArgs
	{
		#region Private Vars

		private ToolBase tool;

		#endregion Private Vars

		#region Constr

		/// <summary>
		/// Initializes a new instance of the ToolKeyEventArgs class.
		/// </summary>
		/// <param name="tool">The tool in question.</param>
		/// <param name="keyData">The KeyData for the KeyUp/KeyDown event.</param>
		public ToolKeyEventArgs( ToolBase tool, Keys keyData ) : base( keyData )
		{
            // No null check here; the Tool getter throws on a null tool.
            this.tool = tool;
		}

		#endregion Constr

		#region Properties

		/// <summary>
		/// Gets the tool in question.
		/// </summary>
        /// <remarks>Starting with version 13.2 of ToolbarsManager, you must use the <see cref="ToolBase.UnderlyingTool"/> reference if you need to change the properties in the event handler.</remarks>
		public ToolBase Tool
		{
            // Resolved to the underlying tool on each read; throws NullReferenceException if
            // constructed with null.
            get { return this.tool.UnderlyingTool; }
		}

		#endregion Properties
	}
	#endregion // ToolKeyEventArgs

	#region ToolKeyPressEventArgs
	/// <summary>
	/// KeyPress event args for the Toolbar events.
	/// </summary>
	public class ToolKeyPressEventArgs : KeyPressEventArgs
	{
		private ToolBase tool;

		/// <summary>
		/// Initializes a new instance of the ToolKeyPressEventArgs class.
		/// </summary>
		/// <param name="tool">The tool in question.</param>
		/// <param name="keyChar">The KeyChar value for the KeyPress event.</param>
		public ToolKeyPressEventArgs( ToolBase tool, char keyChar ) : base( keyChar )
		{
			// No null check here; the Tool getter throws on a null tool.
			this.tool = tool;
		}

		/// <summary>
		/// Gets the tool in question.
		/// </summary>
        /// <remarks>Starting with version 13.2 of ToolbarsManager, you must use the <see cref="ToolBase.UnderlyingTool"/> reference if you need to change the properties in the event handler.</remarks>
		public ToolBase Tool
		{
            // Resolved to the underlying tool like the other Tool properties; throws
            // NullReferenceException on null.
            get { return this.tool.UnderlyingTool; }
		}
	}
	#endregion // ToolKeyPressEventArgs

	#region QuickAccessToolbarModifiedEventArgs
	/// <summary>
	/// The event args for the QuickAccessToolbarModified event.	
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.QuickAccessToolbarModified"/> event is generated when changes occur that impact the quick access toolbar located above or below the ribbon.</p>
	/// </remarks>
    /// <seealso cref="UltraToolbarsManager.QuickAccessToolbarModified"/>
	public class QuickAccessToolbarModifiedEventArgs : EventArgs
	{
		private QuickAccessToolbarChangeType quickAccessToolbarChangeType;
		/// <summary>
		/// Null when built with the one-argument constructor, i.e. for changes not tied to a single
		/// tool.
		/// </summary>
		private ToolBase tool;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="quickAccessToolbarChangeType">The type of change that occurred for this event.</param>
		public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType quickAccessToolbarChangeType) : this(quickAccessToolbarChangeType, null)
		{
		}
		/// <summary>
		/// Initializes a new instance of the QuickAccessToolbarModifiedEventArgs class.
		/// </summary>
		/// <param name="quickAccessToolbarChangeType">The type of change that occurred for this event.</param>
		/// <param name="tool">The tool that was either added or removed from the quick access toolbar.</param>
		public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType quickAccessToolbarChangeType, ToolBase tool)
		{
			this.quickAccessToolbarChangeType = quickAccessToolbarChangeType;
			this.tool = tool;
		}
		/// <summary>
		/// Gets the change type that occurred in the associated <see cref="UltraToolbarsManager.QuickAccessToolbar"/>.
		/// </summary>
		public QuickAccessToolbarChangeType QuickAccessToolbarChangeType
		{
			get { return this.quickAccessToolbarChangeType; }
		}
		/// <summary>
		/// Returns a reference to the tools that was involved in a change to the Quick Access Toolbar.
		/// </summary>
		public ToolBase Tool
		{
			// Returned as stored, not resolved to the underlying tool.
			get { return this.tool; }
		}
	}
	#endregion //QuickAccessToolbarModifiedEventArgs
}
