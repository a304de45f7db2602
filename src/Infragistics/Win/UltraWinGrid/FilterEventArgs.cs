using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
    #region BeforeSummaryDialogEventArgs

    /// <summary>
    /// The event arguments are passed when the BeforeSummaryDialog event
    /// is fired
    /// </summary>
	public class BeforeSummaryDialogEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
        /// Initializes a new instance of the BeforeSummaryDialogEventArgs class
        /// </summary>
        /// <param name="column">The column whose SummaryValue instances will be included in the dialog</param>
        /// <param name="summaryDialog">A SummaryDialog instance that can be further customized</param>
		public BeforeSummaryDialogEventArgs( UltraGridColumn column, SummaryDialog summaryDialog)
		{
            // Both references are stored as passed, and either may be null.
            this.column = column;
			this.summaryDialog = summaryDialog;
		}

        /// <summary>
        /// The column whose SummaryValue instances will be included in the dialog
        /// </summary>
		public UltraGridColumn Column	
		{
			// Read-only. Handlers can customize the dialog through SummaryDialog but cannot
			// replace the column.
			get { return this.column; }
		}

        /// <summary>
        /// The SummaryDialog instance. This can be modified to include custom 
        /// settings on the dialog that is shown.
        /// </summary>
		public SummaryDialog SummaryDialog	
		{
			// The same instance is shown after the event unless Cancel is set.
			get { return this.summaryDialog; }
		}
        
		private UltraGridColumn column;
		private SummaryDialog	summaryDialog;

	}
	#endregion //BeforeSummaryDialogEventArgs

	#region SummaryValueChangedEventArgs

    /// <summary>
    /// Event arguments used by the AfterSummaryValueAdded and AfterSummaryValueRemoved events
    /// </summary>
	public class SummaryValueChangedEventArgs : System.EventArgs
	{
        /// <summary>
        /// Initializes a new instance of the SummaryValueChangedEventArgs class
        /// </summary>
        /// <param name="summaryValue"></param>
		public SummaryValueChangedEventArgs( SummaryValue summaryValue)
		{
            // Stored as passed. No null check is made.
            this.summaryValue = summaryValue;
        }

		/// <summary>
        /// Gets the SummaryValue object.
		/// </summary>
        public SummaryValue SummaryValue
		{
            get { return this.summaryValue;	}
		}

		private SummaryValue summaryValue;
	}
	#endregion // SummaryValueChangedEventArgs

	#region ExternalSummaryValueEventArgs

    /// <summary>
    /// Event arguments used by the GetSummaryValue event
    /// </summary>
    public class ExternalSummaryValueEventArgs : System.EventArgs
	{
        /// <summary>
        /// Initializes a new instance of the ExternalSummaryValueEventArgs class
        /// </summary>
        /// <param name="summaryValue"></param>
        public ExternalSummaryValueEventArgs( SummaryValue summaryValue)
		{
            // Stored as passed. No null check is made.
            this.summaryValue = summaryValue;
        }

		/// <summary>
        /// Indicates the SummaryValue to be added/removed.
		/// </summary>
        public SummaryValue SummaryValue
		{
            get { return this.summaryValue;	}
		}

		private SummaryValue summaryValue;
	}
	#endregion //ExternalSummaryValueEventArgs

	#region BeforeRowFilterDropDownEventArgs

    /// <summary>
    /// Event Arguments for the BeforeRowFilterDropDown event
    /// </summary>
	public class BeforeRowFilterDropDownEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// All three fields are set only by the constructor.
        /// </summary>
        private UltraGridColumn column;
        private RowsCollection rows;
        private ValueList    valueList;

		/// <summary>
        /// Initializes a new instance of the BeforeRowFilterDropDownEventArgs class
        /// </summary>
        /// <param name="column">The column to which the filter drop down is attached</param>
        /// <param name="rows">The RowsCollection to be filtered</param>
        /// <param name="filterDropDownContents">Specifies the ValueInstance collection that will be shown in the filter drop down.</param>
		public BeforeRowFilterDropDownEventArgs(UltraGridColumn column, RowsCollection rows, ValueList filterDropDownContents)
		{
            this.column			= column;
            this.rows			= rows;
			// This list is exposed to handlers so they can edit the entries before the drop-down
			// opens.
			this.valueList = filterDropDownContents;
		}

        /// <summary>
        /// Specifies the column to which the drop down is attached. This instance can not be changed.
        /// </summary>
        public UltraGridColumn Column	
		{
			get { return this.column; }
		}

		/// <summary>
        /// Specifies the ValueInstance collection that will be shown in the filter drop down. This instance can be modified.
		/// </summary>
		public ValueList ValueList	
		{
			// Returns the instance handed in, so changes made by a handler reach the caller.
			get{ return this.valueList;}
		}


		/// <summary>
        /// Gets the RowsCollection on which the filter will act.
		/// </summary>
        public RowsCollection Rows
        {
            get {  return this.rows; }
        }
    }
	#endregion //BeforeRowFilterDropDownEventArgs

	#region BeforeCustomRowFilterDialogEventArgs

    /// <summary>
    /// Event arguments for the BeforeCustomRowFilterDialog event.
    /// </summary>
	public class BeforeCustomRowFilterDialogEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Initializes a new instance of the BeforeCustomRowFilterDialogEventArgs class.
        /// </summary>
        /// <param name="column">The column to which the filter drop down is attached.</param>
        /// <param name="rows">The RowsCollection being filtered.</param>
        /// <param name="customRowFiltersDialog">A CustomRowFiltersDialog instance that can be further customized.</param>
		public BeforeCustomRowFilterDialogEventArgs(UltraGridColumn column, RowsCollection rows, CustomRowFiltersDialog customRowFiltersDialog)
		{
            // Stored as passed. Rows may be null.
            this.column				= column;
            this.rows				= rows;
			this.customRowFiltersDialog	= customRowFiltersDialog;
		}

		/// <summary>
        /// Specifies the column to which the drop down is attached.
		/// </summary>
		public UltraGridColumn Column	
		{
			get { return this.column; }
		}

		/// <summary>
        /// Gets the RowsCollection on which the filter will act.
		/// </summary>
        public Infragistics.Win.UltraWinGrid.RowsCollection Rows
        {
            get {  return this.rows; }
        }


		/// <summary>
        /// Specifies the CustomRowFiltersDialog instance. This instance can be modified.
		/// </summary>
		public CustomRowFiltersDialog CustomRowFiltersDialog
		{
			// Returns the dialog instance passed to the constructor, so handler changes apply to
			// the dialog that is shown.
			get{ return this.customRowFiltersDialog;}
		}


		private UltraGridColumn column;
        private RowsCollection rows;
		private CustomRowFiltersDialog customRowFiltersDialog;
	}

	#endregion //BeforeCustomRowFilterDialogEventArgs

	#region FilterRowEventArgs

    /// <summary>
    /// Event arguments for the UltraGrid's ApplyRowFilter event
    /// </summary>
	public class FilterRowEventArgs : System.EventArgs
	{
        /// <summary>
        /// Initializes a new instance of the FilterRowEventArgs class
        /// </summary>
        /// <param name="row">The row that is being filtered</param>
        /// <param name="isRowFilteredOut">True if the row is filtered out, otherwise false</param>
		public FilterRowEventArgs(Infragistics.Win.UltraWinGrid.UltraGridRow row, bool isRowFilteredOut)
		{
            this.row = row;
            // Initial state supplied by the filter. A handler may override it.
            this.rowFilteredOut = isRowFilteredOut;
		}

		/// <summary>
        /// The row being filtered. This value cannot be changed.
		/// </summary>
        public Infragistics.Win.UltraWinGrid.UltraGridRow Row
		{
            get
            {
                return this.row;
			}
		}

		/// <summary>
        /// True if the row is filtered out
		/// </summary>
        public bool RowFilteredOut
        {
            get
            {
                return this.rowFilteredOut;
			}
            // A handler may set this to force a row to be shown or hidden. The caller reads the
            // value back after the event.
            set
            {
                this.rowFilteredOut = value;
            }
		}

        private UltraGridRow row;
        private bool rowFilteredOut;
	}

	#endregion //FilterRowEventArgs
	
	#region BeforeRowFilterChangedEventArgs
	
    /// <summary>
    /// Event data for the BeforeRowFilterChanged event.
    /// </summary>
	public class BeforeRowFilterChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// newColumnFilter and rows are fixed after construction. Only processMode can change.
        /// </summary>
        private ColumnFilter newColumnFilter;
        private ProcessMode processMode;
        private RowsCollection rows;

        /// <summary>
        /// Creates a new instance of BeforeRowFilterChangedEventArgs
        /// </summary>
        /// <param name="newColumnFilter">Specifies the ColumnFilter object that will be set if this event is not canceled.</param>
        public BeforeRowFilterChangedEventArgs( ColumnFilter newColumnFilter ) 
			: this( newColumnFilter, null )
		{

		}

        /// <summary>
        /// Creates a new instance of BeforeRowFilterChangedEventArgs
        /// </summary>
        /// <param name="newColumnFilter">Specifies the ColumnFilter object that will be set if this event is not canceled.</param>
        /// <param name="rows">Row collection</param>
        public BeforeRowFilterChangedEventArgs( ColumnFilter newColumnFilter, RowsCollection rows )
		{
            // Rows is null when the one-argument constructor is used.
            this.newColumnFilter = newColumnFilter;
            // Defaults to Lazy. A handler must set ProcessMode explicitly to get other behaviour.
            this.processMode = ProcessMode.Lazy;
            this.rows = rows;
		}

        /// <summary>
        /// Specifies the ColumnFilter object that will be set if this event is not canceled. This cannot be changed.
        /// </summary>
        public ColumnFilter NewColumnFilter 
		{ 
			get { return this.newColumnFilter; } 
		}

        /// <summary>
        /// Specifies how to resolve the filter. Can be used in the BeforeRowFilterChanged event for a given column to first programmatically change the column filter settings and then filter rows later.
        /// </summary>
		public ProcessMode ProcessMode 
		{ 
			get { return this.processMode; } 
			// Writable, so a handler can choose how the new filter is applied.
			set { this.processMode = value; } 
		}

        /// <summary>
        /// Gets the RowsCollection on which the filter will act.
        /// </summary>
        public RowsCollection Rows
        {
            get {  return this.rows; }
        }

	}

	#endregion //BeforeRowFilterChangedEventArgs
	
	#region AfterRowFilterChanged

    /// <summary>
    /// Event data for the UltraGrid's AfterRowFilterChangedEventArgs event.
    /// </summary>
	public class AfterRowFilterChangedEventArgs : System.EventArgs
	{
        private UltraGridColumn column;
        private ColumnFilter newColumnFilter;
        private RowsCollection rows;

		/// <summary>
        /// Creates a new instance of AfterRowFilterChangedEventArgs
		/// </summary>
        /// <param name="column">The column that was changed</param>
        /// <param name="newColumnFilter">The ColumnFilter object</param>
        public AfterRowFilterChangedEventArgs(UltraGridColumn column, ColumnFilter newColumnFilter) 
			: this( column, newColumnFilter, null )
		{
		}

        /// <summary>
        /// Creates a new instance of AfterRowFilterChangedEventArgs
        /// </summary>
        /// <param name="column">The column that was changed</param>
        /// <param name="newColumnFilter">The ColumnFilter object</param>
        /// <param name="rows">Row collection affected by the changed filter</param>
        public AfterRowFilterChangedEventArgs(UltraGridColumn column, ColumnFilter newColumnFilter, RowsCollection rows)
        {
            // Rows is null when the two-argument constructor is used.
            this.column = column;
            this.newColumnFilter = newColumnFilter;
            this.rows = rows;
        }

        /// <summary>
        /// The column that was changed.
        /// </summary>
		public UltraGridColumn Column
		{
            get { return this.column; }
		}

        /// <summary>
        /// The ColumnFilter object
		/// </summary>
        public ColumnFilter NewColumnFilter
		{
            get { return this.newColumnFilter; }
		}

        /// <summary>
        /// Gets the RowsCollection that was filtered.
        /// </summary>
        public RowsCollection Rows
        {
            get {  return this.rows; }
        }

	}
	#endregion //AfterRowFilterChanged

	#region BeforeRowFilterDropDownPopulateEventArgs

    /// <summary>
    /// Event data for the BeforeRowFilterDropDownPopulate event.
    /// </summary>
	public class BeforeRowFilterDropDownPopulateEventArgs : System.EventArgs
	{
        /// <summary>
        /// Creates a new instance of BeforeRowFilterDropDownPopulateEventArgs
        /// </summary>
        /// <param name="column">The column to which the filter drop down is attached. This instance can not be changed.</param>
        /// <param name="rows">The RowsCollection on which the filter will act.</param>
        /// <param name="filterDropDown">Specifies the ValueInstance collection</param>
        public BeforeRowFilterDropDownPopulateEventArgs(UltraGridColumn column, RowsCollection rows, ValueList filterDropDown)
		{
            this.column = column;
            this.rows = rows;
			// This is the same list the populate step fills. Handlers may add entries to it.
			this.valueList = filterDropDown;
		}

		/// <summary>
        /// The column to which the filter drop down is attached.
		/// </summary>
		public UltraGridColumn Column	
		{
			get { return this.column; }
		}

        /// <summary>
        /// Specifies the ValueInstance collection that will be shown in the filter drop down for the ColumnHeader. Can be modified.
        /// </summary>
		public ValueList ValueList	
		{
			get{ return this.valueList;}
		}

		/// <summary>
        /// Gets the RowsCollection on which the filter will act.
		/// </summary>
        public RowsCollection Rows
        {
            get {  return this.rows; }
        }

        /// <summary>
        /// True if the drop down contents were populated by the event handler, otherwise filter drop down entries will be created using the associated NotNullValue
        /// </summary>
        public bool Handled
        {
            get{ return this.handled;}
            // Defaults to false. Set it to true when the handler has filled ValueList itself.
            set{ this.handled = value;}
        }

        /// <summary>
        /// Starts false, as the default for bool.
        /// </summary>
        bool handled;
        private UltraGridColumn column;
        private RowsCollection rows;
        private ValueList valueList;
    }

	#endregion //BeforeRowFilterDropDownPopulateEventArgs

	#region AfterRowFilterDropDownPopulateEventArgs

    /// <summary>
    /// Event data for the AfterRowFilterDropDownPopulate event.
    /// </summary>
	public class AfterRowFilterDropDownPopulateEventArgs : System.EventArgs
	{
        /// <summary>
        /// Creates a new instance of AfterRowFilterDropDownPopulateEventArgs
        /// </summary>
        /// <param name="column">The column to which the drop down is attached. This instance can not be changed.</param>
        /// <param name="rows">The RowsCollection on which the filter will act.</param>
        /// <param name="filterDropDown">Provides the ValueInstance collection</param>
        public AfterRowFilterDropDownPopulateEventArgs(UltraGridColumn column, RowsCollection rows, ValueList filterDropDown)
		{
            this.column = column;
            this.rows = rows;
			this.valueList = filterDropDown;
		}

		/// <summary>
        /// Specifies the column to which the drop down is attached. This instance can not be changed.
		/// </summary>
		public UltraGridColumn Column	
		{
			get { return this.column; }
		}

		/// <summary>
        /// Provides the ValueInstance collection for the drop down. This instance can not be changed.
		/// </summary>
		public ValueList ValueList	
		{
			get{ return this.valueList;}
		}

        /// <summary>
        /// Gets the RowsCollection on which the filter will act.
        /// </summary>
        public RowsCollection Rows
        {
            get {  return this.rows; }
        }

        private UltraGridColumn column;
        private RowsCollection rows;
        private ValueList valueList;
	}

	#endregion //AfterRowFilterDropDownPopulateEventArgs

	#region RowScrollRegionEventArgs
	
    /// <summary>
    /// Event data for the AfterRowScrollRegionScroll event
    /// </summary>
	public class RowScrollRegionEventArgs : System.EventArgs
	{
        private Infragistics.Win.UltraWinGrid.RowScrollRegion rowScrollRegion;

        /// <summary>
        /// Creates a new instance of RowScrollRegionEventArgs
        /// </summary>
        /// <param name="rowScrollRegion">The RowScrollRegion that was scrolled.</param>
        public RowScrollRegionEventArgs(Infragistics.Win.UltraWinGrid.RowScrollRegion rowScrollRegion)
		{
			// Stored as passed. Read-only afterwards.
			this.rowScrollRegion  = rowScrollRegion;
		}

		/// <summary>
        /// The RowScrollRegion that was scrolled. This value cannot be changed.
		/// </summary>
        public Infragistics.Win.UltraWinGrid.RowScrollRegion RowScrollRegion
		{
			get
			{
				return this.rowScrollRegion;
			}
		}
	}
	#endregion //RowScrollRegionEventArgs

	#region ColScrollRegionEventArgs
	
    /// <summary>
    /// Event data for the AfterColScrollRegionScroll event
    /// </summary>
    public class ColScrollRegionEventArgs : System.EventArgs
	{
        private Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion;

        /// <summary>
        /// Creates a new instance of ColScrollRegionEventArgs
        /// </summary>
        /// <param name="colScrollRegion">The ColScrollRegion that was scrolled.</param>
		public ColScrollRegionEventArgs(Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion)
		{
			// Stored as passed. Read-only afterwards.
			this.colScrollRegion  = colScrollRegion;
		}

		/// <summary>
        /// The ColScrollRegion that was scrolled. This value cannot be changed.
		/// </summary>
        public Infragistics.Win.UltraWinGrid.ColScrollRegion ColScrollRegion
		{
			get
			{
				return this.colScrollRegion;
			}
		}
	}
	#endregion //ColScrollRegionEventArgs

	#region CancelableDropDownEventArgs

	/// <summary>
	/// Event Arguments for the AboutToShowFilterDropDown event
	/// </summary>
    public class CancelableDropDownEventArgs : System.ComponentModel.CancelEventArgs
	{
        private Control owner;

		/// <summary>
        /// Initializes a new instance of the CancelableDropDownEventArgs class
		/// </summary>
        /// <param name="owner">The owning control. This is specific to the context in which it is used.</param>
        public CancelableDropDownEventArgs(System.Windows.Forms.Control owner)
		{
            // What the owner means depends on the event that raises this. Setting Cancel stops the
            // drop-down.
            this.owner	  = owner;
		}

		/// <summary>
        /// The owning control that is providing the context for which this event is fired.
		/// </summary>
		public System.Windows.Forms.Control Owner	
		{
			get { return this.owner; }
		}
	}
	#endregion // CancelableDropDownEventArgs

	#region DropDownEventArgs

    /// <summary>
    /// Event Arguments for the ValueListOptionsDropDown event
    /// </summary>
    public class DropDownEventArgs : System.EventArgs
	{
        private Control owner;

		/// <summary>
        /// Initializes a new instance of the DropDownEventArgs class
		/// </summary>
        /// <param name="owner">The owning control. This is specific to the context in which it is used.</param>
        public DropDownEventArgs(System.Windows.Forms.Control owner)
		{
            // What the owner means depends on the event that raises this. These args have no
            // cancel option.
            this.owner	  = owner;
		}

		/// <summary>
        /// The owning control that is providing the context for which this event is fired.
		/// </summary>
		public System.Windows.Forms.Control Owner	
		{
			get { return this.owner; }
		}
	}
	#endregion // DropDownEventArgs

	#region RowSelectedEventArgs

	/// <summary>
    /// Event data for a row selection event
	/// </summary>
	public class RowSelectedEventArgs : System.EventArgs 
	{
        private Control owner;
		private	UltraGridRow    row;	
		
		/// <summary>
		/// Initializes a new instance of RowSelectedEventArgs.
		/// </summary>
        /// <param name="owner">The owning control. This is specific to the context in which it is used.</param>
        /// <param name="row">The row involved in this event</param>
        public RowSelectedEventArgs
        (
            System.Windows.Forms.Control    owner,
            UltraGridRow row	
        )
		{
			// Both values are stored as passed and exposed read-only.
			this.owner		= owner;
			this.row		= row;	
		}

		/// <summary>
        /// The owning control that is providing the context for which this event is fired.
		/// </summary>
		public System.Windows.Forms.Control Owner	
		{
			get { return this.owner; }
		}


		/// <summary>
		/// The row involved in this event.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}
	}
	#endregion	//RowSelectedEventArgs

	#region AfterGroupPosChangedEventArgs

    /// <summary>
	/// Event data for the AfterGroupPosChanged event
	/// </summary>
    public class AfterGroupPosChangedEventArgs : System.EventArgs
	{

        private PosChanged          posChanged;
        private GroupHeader[]       groupHeaders;
        private PosChangedType      groupPosChangedType;

		/// <summary>
		/// Constructor
        /// </summary>
        /// <param name="posChangedType">Indicates how the group position has changed</param>
        /// <param name="groupHeaders">Affected group headers</param>
        public AfterGroupPosChangedEventArgs( PosChangedType posChangedType, GroupHeader[] groupHeaders ) 
		{
            // posChanged keeps its default value with this constructor, so PosChanged returns that
            // default.
            this.groupPosChangedType = posChangedType;
			this.groupHeaders		= groupHeaders;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="posChanged">Indicates how the group position has changed</param>
        /// <param name="groupHeaders">Affected group headers</param>
        [Obsolete("This constructor is obsolete. Use AfterGroupPosChangedEventArgs(PosChangedType, ColumnHeader[]) overload instead")]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public AfterGroupPosChangedEventArgs( PosChanged posChanged, GroupHeader[] groupHeaders ) 
        {
            // groupPosChangedType keeps its default value with this constructor.
            this.posChanged = posChanged;
            this.groupHeaders = groupHeaders;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="posChanged">Indicates how the group position has changed</param>
        /// <param name="groupHeaders">Affected group headers</param>
        /// <param name="posChangedType">Indicates how the position has changed</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        [Obsolete("This constructor is obsolete. Use AfterGroupPosChangedEventArgs(PosChangedType, ColumnHeader[]) overload instead")]
        public AfterGroupPosChangedEventArgs( PosChanged posChanged, GroupHeader[] groupHeaders, PosChangedType posChangedType ) 
        {
            // Sets both the old and new position fields, so both properties return meaningful
            // values.
            this.posChanged = posChanged;
            this.groupHeaders = groupHeaders;
            this.groupPosChangedType = posChangedType;
        }

        /// <summary>
        /// Indicates how the group position has changed
        /// </summary>
        [Obsolete("This property is obsolete. Use GroupPosChangedType, instead")]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public PosChanged PosChanged
        {
            // Only meaningful when one of the obsolete constructors was used.
            get { return this.posChanged; }
        }

        /// <summary>
        /// Return type of the change that occurred as the result of a group swap or group drag-drop
        /// </summary>
        public PosChangedType GroupPosChangedType
        {
            get { return this.groupPosChangedType; }
        }

		/// <summary>
        /// Indexer for the source and dest groups
		/// </summary>
		public GroupHeader[] GroupHeaders
		{
			get
			{
                // Returns the caller's array itself, so changes to it are visible to every
                // handler.
                return this.groupHeaders;

			}
		}
	}

	#endregion	//AfterGroupPosChangedEventArgs
}
