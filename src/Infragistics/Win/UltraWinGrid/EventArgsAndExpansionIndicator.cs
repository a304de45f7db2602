namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event arguments for cancelable logical page print events.
	/// </summary>
	public class CancelableLogicalPrintPageEventArgs : System.ComponentModel.CancelEventArgs
	{
		private int logicalPageNumber;
		private System.Drawing.Printing.PrintDocument printDocument;
		private LogicalPageLayoutInfo logicalPageLayoutInfo;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="printDocument">The print document</param>
		/// <param name="logicalPageLayoutInfo">The logical page layout info</param>
		/// <param name="logicalPageNumber">The logical page number</param>
		public CancelableLogicalPrintPageEventArgs (System.Drawing.Printing.PrintDocument printDocument, 
													LogicalPageLayoutInfo logicalPageLayoutInfo, 
													int logicalPageNumber)
		{
			this.logicalPageLayoutInfo	= logicalPageLayoutInfo;
			this.logicalPageNumber		= logicalPageNumber;
			this.printDocument			= printDocument;

			// Constructing these args marks the layout info as being inside the
			// InitializePrintPage event. This is a side effect on the shared layout object, not
			// just a copy of the values.
			logicalPageLayoutInfo.InInitializePrintPageEvent = true;
		}

		/// <summary>
		/// Returns the layout information of the logical page.
		/// </summary>
		public LogicalPageLayoutInfo LogicalPageLayoutInfo
		{
			get { return this.logicalPageLayoutInfo; }
		}

		/// <summary>
		/// Returns the logical page number
		/// </summary>
		public int LogicalPageNumber
		{
			get { return this.logicalPageNumber; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.Collate value.
		/// </summary>
		public bool Collate
		{
			get { return this.printDocument.PrinterSettings.Collate; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.Copies value.
		/// </summary>
		public short	Copies
		{
			get { return this.printDocument.PrinterSettings.Copies; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.DocumentName value.
		/// </summary>
		public string	DocumentName
		{
			get { return this.printDocument.DocumentName; }
		}


		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.Margins.Top value.
		/// </summary>
		public int MarginTop
		{
			get { return this.printDocument.DefaultPageSettings.Margins.Top; }
		}

		
		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.Margins.Bottom value.
		/// </summary>
		public int MarginBottom
		{
			get { return this.printDocument.DefaultPageSettings.Margins.Bottom; }
		}


		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.Margins.Left value.
		/// </summary>
		public int MarginLeft
		{
			get { return this.printDocument.DefaultPageSettings.Margins.Left; }
		}


		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.Margins.Right value.
		/// </summary>
		public int MarginRight
		{
			get { return this.printDocument.DefaultPageSettings.Margins.Right; }
		}


		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.Landscape value.
		/// </summary>
		public bool Landscape
		{
			get { return this.printDocument.DefaultPageSettings.Landscape; }
		}
		
		/// <summary>
		/// Returns the document's PrintDocument.PrinterSettings.PrintRange value
		/// </summary>
		public System.Drawing.Printing.PrintRange	PrintRange
		{
			get { return this.printDocument.PrinterSettings.PrintRange; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.PaperSize.Width value.
		/// </summary>
		public int	PaperWidth
		{
			get { return printDocument.DefaultPageSettings.PaperSize.Width; }
		}


		/// <summary>
		/// Returns the document's PrintDocument.DefaultPageSettings.PaperSize.Height value.
		/// </summary>
		public int	PaperHeight
		{
			get { return printDocument.DefaultPageSettings.PaperSize.Height; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.PrintColors value.
		/// </summary>
		public bool	PrintColors
		{
			// This reports whether the document prints in colour, read from
			// DefaultPageSettings.Color.
			get { return printDocument.DefaultPageSettings.Color; }
		}

		/// <summary>
		/// Returns the document's PrintDocument.PrinterName value.
		/// </summary>
		public string PrinterName
		{
			get { return printDocument.PrinterSettings.PrinterName; }
		}
	}

	/// <summary>
	/// Event arguments for cancelable cell events.
	/// </summary>
	public class CancelableCellEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridCell cell;

		/// <summary>
		/// Constructor
		/// </summary>
		public CancelableCellEventArgs( UltraGridCell cell )
		{
			// save the link
			//
			this.cell = cell;
		}	
		
		/// <summary>
		/// The UltraGridCell this event relates to.
		/// </summary>
		public UltraGridCell Cell 
		{
			get { return this.cell; }
		}

	}

	/// <summary>
	/// Event arguments for the InitializeLayout event.
	/// </summary>
	public class InitializeLayoutEventArgs : System.EventArgs
	{
		#region Private Variables

		private UltraGridLayout layout;

		#endregion Private Variables
		
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layout">UltraGridLayout that is being Initialized.</param>
		public InitializeLayoutEventArgs( UltraGridLayout layout )
		{
			// A null layout is rejected here, so handlers can rely on Layout being non-null.
			if (layout == null)
			{
				throw new System.ArgumentNullException(Shared.SR.GetString("LE_System.ArgumentNullException_125"));
			}

			this.layout = layout;
		}	

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// The UltraGridLayout that is being initialized.
		/// </summary>
		public UltraGridLayout Layout 
		{
			get { return this.layout; }
		}

		#endregion Public Properties
	}
	
	/// <summary>
	/// Event Args for the InitializeRow event.
	/// </summary>
	public class InitializeRowEventArgs : System.EventArgs
	{
		#region Private Variables

		private UltraGridRow row;
		private bool reInitialize;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="row">UltraGridRow that is being Initialized.</param>
		/// <param name="reInitialize">Indicates whether this is the first time the row is initialized.</param>
		public InitializeRowEventArgs( UltraGridRow row, bool reInitialize )
		{
			// A null row is rejected here, so handlers can rely on Row being non-null.
			if (row == null)
			{
				throw new System.ArgumentNullException(Shared.SR.GetString("LE_System.ArgumentNullException_126"));
			}

			this.row = row;
			this.reInitialize = reInitialize;
		}	

		#endregion Constructor
	
		#region Public Properties

		/// <summary>
		/// The UltraGridRow being initialized.
		/// </summary>
		public UltraGridRow Row 
		{
			get { return this.row; }
		}

		/// <summary>
		/// Returns true if row is being Reinitialized.
		/// </summary>
		public bool ReInitialize 
		{
			get { return this.reInitialize; }
		}

		#endregion Public Properties
	}
	
	/// <summary>
	/// Event Args for the InitializeGroupByRow event.
	/// </summary>
	public class InitializeGroupByRowEventArgs : System.EventArgs
	{
		#region Private Variables

		private UltraGridGroupByRow row;
		private bool reInitialize;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="row">UltraGridGroupByRow that is being Initialized.</param>
		/// <param name="reInitialize">Indicates whether this is the first time the row is initialized.</param>
		public InitializeGroupByRowEventArgs( UltraGridGroupByRow row, bool reInitialize )
		{
			// A null group-by row is rejected here, so Row is never null.
			if (row == null)
			{
				throw new System.ArgumentNullException(Shared.SR.GetString("LE_System.ArgumentNullException_126"));
			}

			this.row = row;
			this.reInitialize = reInitialize;
		}	

		#endregion Constructor
	
		#region Public Properties

		/// <summary>
		/// The UltraGridGroupByRow being initialized.
		/// </summary>
		public UltraGridGroupByRow Row 
		{
			get { return this.row; }
		}

		/// <summary>
		/// Returns true if row is being Reinitialized.
		/// </summary>
		public bool ReInitialize 
		{
			get { return this.reInitialize; }
		}

		#endregion Public Properties
	}
	
	/// <summary>
	/// Event Args for the InitializeTemplateAddRow event.
	/// </summary>
	public class InitializeTemplateAddRowEventArgs : System.EventArgs
	{
		#region Private Variables

		private UltraGridRow templateAddRow;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="templateAddRow">Row object that is being Initialized.</param>
		public InitializeTemplateAddRowEventArgs( UltraGridRow templateAddRow )
		{
			this.templateAddRow = templateAddRow;
		}	

		#endregion Constructor


		#region Public Properties

		/// <summary>
		/// The Row being initialized.
		/// </summary>
		public UltraGridRow TemplateAddRow 
		{
			get { return this.templateAddRow; }
		}

		#endregion Public Properties
	}
	
	#region AfterCardsScrollEventArgs class
	
	/// <summary>
	/// Arguments for the <see cref="UltraGrid.AfterCardsScroll"/> event.
	/// </summary>
	public class AfterCardsScrollEventArgs : System.EventArgs
	{
		private RowsCollection rows;

		/// <summary>
		/// Initializes a new <see cref="AfterCardsScrollEventArgs"/>
		/// </summary>
		public AfterCardsScrollEventArgs(RowsCollection rows )
		{
			this.rows = rows;
		}

		/// <summary>
		/// Returns the collection of visible rows.
		/// </summary>
		public RowsCollection Rows
		{
			get { return rows; }
		}
	}
	#endregion // AfterCardsScrollEventArgs class

	#region BeforeCardCompressedStateChangedEventArgs class
	
	/// <summary>
	/// Arguments for the <see cref="UltraGrid.BeforeCardCompressedStateChanged"/> event;
	/// </summary>
	public class BeforeCardCompressedStateChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;
		private CardCompressedState newCompressedState;

		/// <summary>
		/// Initializes a new <see cref="BeforeCardCompressedStateChangedEventArgs"/>
		/// </summary>
		public BeforeCardCompressedStateChangedEventArgs( UltraGridRow row, CardCompressedState newCompressedState )
		{
			this.row = row;
			this.newCompressedState = newCompressedState;
		}

		/// <summary>
		/// Returns the row associated with the event.
		/// </summary>
		public UltraGridRow Row { get { return this.row; } }

		/// <summary>
		/// Returns the proposed new compressed state.
		/// </summary>
		public CardCompressedState NewCompressedState { get { return this.newCompressedState; } }
	}
	#endregion // BeforeCardCompressedStateChangedEventArgs class

	#region AfterCardCompressedStateChangedEventArgs class
	
	/// <summary>
	/// Arguments for the <see cref="UltraGrid.AfterCardCompressedStateChanged"/> event;
	/// </summary>
	public class AfterCardCompressedStateChangedEventArgs : System.EventArgs
	{
		private UltraGridRow row;
		private CardCompressedState newCompressedState;

		/// <summary>
		/// Initializes a new <see cref="AfterCardCompressedStateChangedEventArgs"/>
		/// </summary>
		public AfterCardCompressedStateChangedEventArgs( UltraGridRow row, CardCompressedState newCompressedState )
		{
			this.row = row;
			this.newCompressedState = newCompressedState;
		}

		/// <summary>
		/// Returns the row associated with the event.
		/// </summary>
		public UltraGridRow Row { get { return this.row; } }

		/// <summary>
		/// Returns the proposed new compressed state.
		/// </summary>
		public CardCompressedState NewCompressedState { get { return this.newCompressedState; } }
	}
	#endregion // AfterCardCompressedStateChangedEventArgs class

	#region BeforeDisplayDataErrorTooltipEventArgs

	/// <summary>
	/// Event arguments for the BeforeDisplayDataErrorTooltip event.
	/// </summary>
	/// <seealso cref="UltraGrid.BeforeDisplayDataErrorTooltip"/>
	public class BeforeDisplayDataErrorTooltipEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;
		private UltraGridColumn column;
		private System.ComponentModel.IDataErrorInfo dataErrorInfo;

		private string tooltipText;

		/// <summary>
		/// Initializes a new instance of <see cref="BeforeDisplayDataErrorTooltipEventArgs"/>
		/// </summary>
		/// <param name="row">The row to whom the error applies</param>
		/// <param name="column">The column to whom the error applies</param>
		/// <param name="dataErrorInfo">The basic error info instance. If the columns data source implements <see cref="System.ComponentModel.IDataErrorInfo"/>, this instance will reference the corresponding row object in the data source.</param>
		/// <param name="tooltipText">The text that will be displayed in the tooltip. This text is based on the specific error info instance.</param>
		public BeforeDisplayDataErrorTooltipEventArgs(UltraGridRow row, UltraGridColumn column, System.ComponentModel.IDataErrorInfo dataErrorInfo, string tooltipText)
		{
			this.row			= row;
			this.column			= column;
			this.dataErrorInfo	= dataErrorInfo;
			this.tooltipText	= tooltipText;
		}

		/// <summary>
		/// Returns the row that the error applied to when the event occurred.
		/// </summary>
		public UltraGridRow Row { get { return this.row; } }

		/// <summary>
		/// Returns the column that the error applied to when the event occurred.
		/// </summary>
		public UltraGridColumn Column { get { return this.column; } }

		/// <summary>
		/// Returns the <see cref="System.ComponentModel.IDataErrorInfo"/> object for the current data error. If the columns data source implemented <see cref="System.ComponentModel.IDataErrorInfo"/>, this object will reference the data row in the datasource.
		/// </summary>
		public System.ComponentModel.IDataErrorInfo DataErrorInfo { get { return this.dataErrorInfo; } }

		/// <summary>
		/// Return/set the text that will be displayed in the dialog.
		/// </summary>
		public string TooltipText { get { return tooltipText; } set { tooltipText = value; } }
	}
	
	#endregion // BeforeDisplayDataErrorTooltipEventArgs

	#region AfterRowFixedStateChangedEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.AfterRowFixedStateChanged"/> event.
	/// </summary>
	public class AfterRowFixedStateChangedEventArgs : System.EventArgs
	{
		private UltraGridRow row;

		/// <summary>
		/// Initializes a new <b>AfterRowFixedStateChangedEventArgs</b>
		/// </summary>
		/// <param name="row">The row whose fixed state has changed.</param>
		public AfterRowFixedStateChangedEventArgs(
			UltraGridRow row )
		{
			GridUtils.ValidateNull( "row", row );

			this.row = row;
		}

		/// <summary>
		/// Returns the row whose 'Fixed' state has changed.
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				return row;
			}
		}
	}

	#endregion AfterRowFixedStateChangedEventArgs class

	#region BeforeRowFixedStateChangedEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.BeforeRowFixedStateChanged"/> event.
	/// </summary>
	public class BeforeRowFixedStateChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;
		private bool newFixedState;

		/// <summary>
		/// Initializes a new <b>BeforeRowFixedStateChangedEventArgs</b>
		/// </summary>
		/// <param name="row">The row whose fixed state has changed.</param>
		/// <param name="newFixedState">True if the row is being fixed.</param>
		public BeforeRowFixedStateChangedEventArgs(
			UltraGridRow row,
			bool newFixedState )
		{
			GridUtils.ValidateNull( "row", row );

			this.row = row;
			this.newFixedState = newFixedState;
		}

		/// <summary>
		/// Returns the row whose 'Fixed' state has changed.
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				return row;
			}
		}

		/// <summary>
		/// Returns true if the row is being fixed.
		/// </summary>
		public bool NewFixedState
		{
			get
			{
				return newFixedState;
			}
		}
	}

	#endregion BeforeRowFixedStateChangedEventArgs class

	#region InitializeRowsCollectionEventArgs class

	/// <summary>
	/// Used as parameters to the <see cref="UltraGrid.InitializeVisibleRows"/> event.
	/// </summary>
	public class InitializeRowsCollectionEventArgs : System.EventArgs
	{
		private RowsCollection rows;

		/// <summary>
		/// Initializes a new <b>InitializeRowsCollectionEventArgs</b>
		/// </summary>
		/// <param name="rows">The collection of visible rows being initialized</param>
		public InitializeRowsCollectionEventArgs(
			RowsCollection rows )
		{
			GridUtils.ValidateNull( "rows", rows );
			
			this.rows = rows;
		}

		/// <summary>
		/// Returns the collection of visible rows being initialized.
		/// </summary>
		public RowsCollection Rows
		{
			get
			{
				return rows;
			}
		}
	}

	#endregion InitializeRowsCollectionEventArgs class

	#region BeforeColumnChooserDisplayedEventArgs Class

	/// <summary>
	/// Used with <see cref="UltraGrid.BeforeColumnChooserDisplayed"/> events.
	/// </summary>
	public class BeforeColumnChooserDisplayedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ColumnChooserDialog dialog;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dialog">The dialog being displayed</param>
		public BeforeColumnChooserDisplayedEventArgs( ColumnChooserDialog dialog )
		{
			this.dialog = dialog;			
		}
	
		/// <summary>
		/// Returns the <see cref="ColumnChooserDialog"/> being displayed
		/// </summary>
		public ColumnChooserDialog Dialog
		{
			get { return this.dialog; }
		}
	}

	#endregion // BeforeColumnChooserDisplayedEventArgs Class

	#region DoubleClickCellEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.DoubleClickCell"/> event.
	/// </summary>
	public class DoubleClickCellEventArgs : System.EventArgs
	{
		private UltraGridCell cell;

		/// <summary>
		/// Initializes a new <b>DoubleClickCellEventArgs</b>
		/// </summary>
		/// <param name="cell">The double-clicked cell</param>
		public DoubleClickCellEventArgs(
			UltraGridCell cell )
		{
			GridUtils.ValidateNull( "cell", cell );

			this.cell = cell;
		}

		/// <summary>
		/// Gets the double-clicked cell
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{
				return cell;
			}
		}
	}

	#endregion DoubleClickCellEventArgs class

	#region DoubleClickHeaderEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.DoubleClickHeader"/> event.
	/// </summary>
	public class DoubleClickHeaderEventArgs : HeaderEventArgs
	{
		/// <summary>
		/// Initializes a new <b>DoubleClickHeaderEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public DoubleClickHeaderEventArgs(
			HeaderBase header ) : base( header )
			{
			}
	}

	#endregion DoubleClickHeaderEventArgs class

	#region DoubleClickRowEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.DoubleClickRow"/> event.
	/// </summary>
	public class DoubleClickRowEventArgs : System.EventArgs
	{
		private UltraGridRow row;
		private RowArea rowArea;

		/// <summary>
		/// Initializes a new <b>DoubleClickRowEventArgs</b>
		/// </summary>
		/// <param name="row">The double-clicked row</param>
		/// <param name="rowArea">The area of the row that was double-clicked</param>
		public DoubleClickRowEventArgs(
			UltraGridRow row,
			RowArea rowArea )
		{
			GridUtils.ValidateNull( "row", row );
			// The row area must be a defined RowArea value. An out-of-range cast enum is rejected.
			GridUtils.ValidateEnum( "rowArea", typeof(RowArea), rowArea );

			this.row = row;
			this.rowArea = rowArea;
		}
	
		/// <summary>
		/// Gets the row that was double clicked
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				return row;
			}
		}

		/// <summary>
		/// Gets the area of the row that was double clicked
		/// </summary>
		public RowArea RowArea
		{
			get
			{
				return rowArea;
			}
		}
	}

	#endregion DoubleClickRowEventArgs class

	#region AfterRowEditTemplateClosedEventArgs class

	/// <summary>
	/// Class for the <see cref="UltraGrid.AfterRowEditTemplateClosed"/> event args.
	/// </summary>
	public class AfterRowEditTemplateClosedEventArgs : System.EventArgs
	{
		private UltraGridRowEditTemplate template;

		/// <summary>
		/// Initializes a new <b>AfterRowEditTemplateClosedEventArgs</b>
		/// </summary>
		/// <param name="template"></param>
		public AfterRowEditTemplateClosedEventArgs( UltraGridRowEditTemplate template )
		{
			this.template = template;
			
		}

		/// <summary>
		/// The row edit template that was closed.
		/// </summary>
		public UltraGridRowEditTemplate Template 
		{
			get { return this.template; }
		}
	}

	#endregion AfterRowEditTemplateClosedEventArgs class

	#region BeforeRowEditTemplateDisplayedEventArgs class

	/// <summary>
	/// Class for the <see cref="UltraGrid.BeforeRowEditTemplateDisplayed"/> event args.
	/// </summary>
	public class BeforeRowEditTemplateDisplayedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRowEditTemplate template;
		private System.Drawing.Point location;
		private TemplateDisplaySource source;

		/// <summary>
		/// Initializes a new <b>BeforeRowEditTemplateDisplayedEventArgs</b>
		/// </summary>
		/// <param name="template"></param>
		/// <param name="location"></param>
		/// <param name="source"></param>
		public BeforeRowEditTemplateDisplayedEventArgs( 
			UltraGridRowEditTemplate		template,
			System.Drawing.Point			location,
			TemplateDisplaySource			source )
		{
			this.template = template;
			this.location = location;
			this.source = source;
		}

		/// <summary>
		/// The location at which the row edit template will be displayed
		/// </summary>
		public System.Drawing.Point Location 
		{
			get { return this.location; }
			set { this.location = value; }
		}

		/// <summary>
		/// Indicates the source of the request to display the row edit template.
		/// </summary>
		public TemplateDisplaySource Source 
		{
			get { return this.source; }
		}

		/// <summary>
		/// The row edit template that will be displayed.
		/// </summary>
		public UltraGridRowEditTemplate Template 
		{
			get { return this.template; }
		}
	}

	#endregion BeforeRowEditTemplateDisplayedEventArgs class

	#region RowEditTemplateRequestedEventArgs class

	/// <summary>
	/// Class for the <see cref="UltraGrid.RowEditTemplateRequested"/> event args.
	/// </summary>
	public class RowEditTemplateRequestedEventArgs : System.ComponentModel.HandledEventArgs
	{
		private UltraGridRowEditTemplate template;

		/// <summary>
		/// Initializes a new <b>RowEditTemplateRequestedEventArgs</b>
		/// </summary>
		/// <param name="template">The template that was requested.</param>
		public RowEditTemplateRequestedEventArgs( UltraGridRowEditTemplate template )
		{
			this.template = template;
		}

		/// <summary>
		/// The template that was requested.
		/// </summary>
		public UltraGridRowEditTemplate Template 
		{
			get { return this.template; }
		}

	}

	#endregion RowEditTemplateRequestedEventArgs class

	#region ClickCellEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.ClickCell"/> and <see cref="UltraGrid.Click"/> event.
	/// </summary>
	public class ClickCellEventArgs : System.EventArgs
	{
		private UltraGridCell cell;

		/// <summary>
		/// Initializes a new <b>ClickCellEventArgs</b>
		/// </summary>
		/// <param name="cell">The clicked cell</param>
		public ClickCellEventArgs(
			UltraGridCell cell )
		{
			this.cell = cell;
		}

		/// <summary>
		/// Returns the clicked cell
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{
				return this.cell;
			}
		}
	}

	#endregion ClickCellEventArgs class

	#region BeforeHeaderCheckStateChangedEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.BeforeHeaderCheckStateChanged"/> events.
	/// </summary>
	public class BeforeHeaderCheckStateChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridColumn column;
		private RowsCollection rows;
		private System.Windows.Forms.CheckState newState;
		private System.Windows.Forms.CheckState currentState;
		private bool isCancelable;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="column">The <see cref="UltraGridColumn"/> that this event occurred on</param>
		/// <param name="rows">The <see cref="RowsCollection"/> that this state could apply to</param>
		/// <param name="newCheckState">The requested new <see cref="System.Windows.Forms.CheckState"/></param>
		/// <param name="currentCheckState">The current <see cref="System.Windows.Forms.CheckState"/></param>
		/// <param name="isCancelable">True if this event can be  <see cref="System.ComponentModel.CancelEventArgs.Cancel"/>ed</param>
		public BeforeHeaderCheckStateChangedEventArgs( UltraGridColumn column, 
													   RowsCollection rows,
													   System.Windows.Forms.CheckState newCheckState,
													   System.Windows.Forms.CheckState currentCheckState,
													   bool isCancelable)
		{
			this.column = column;
			this.rows = rows;
			this.newState = newCheckState;
			this.currentState = currentCheckState;
			// IsCancelable only reports whether cancelling is allowed. Setting Cancel is not
			// blocked by these args.
			this.isCancelable = isCancelable;
		}
	
		/// <summary>
		/// The <see cref="UltraGridColumn"/> that this event occurred on
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The <see cref="RowsCollection"/> that this state could apply to
		/// </summary>
		public RowsCollection Rows
		{
			get { return this.rows; }
		}

		/// <summary>
		/// The current <see cref="System.Windows.Forms.CheckState"/> of the header checkbox
		/// </summary>
		public System.Windows.Forms.CheckState CurrentCheckState
		{
			get { return this.currentState; }
		}

		/// <summary>
		/// The new <see cref="System.Windows.Forms.CheckState"/> of the header checkbox.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The new <see cref="System.Windows.Forms.CheckState"/> can be modified by using the 
		/// <b>NewCheckState</b> property when handling the BeforeHeaderCheckStateChanged.
		/// </para>
		/// </remarks>
		public System.Windows.Forms.CheckState NewCheckState
		{
			get { return this.newState; }
			// Handlers may replace the requested check state; the replacement is what gets stored.
			set { 
				this.newState = value; 
			}
		}

		/// <summary>
		/// True if the event can be <see cref="System.ComponentModel.CancelEventArgs.Cancel"/>ed.
		/// </summary>
		public bool IsCancelable
		{
			get { return this.isCancelable; }
		}

	}

	#endregion BeforeHeaderCheckStateChangedEventArgs class

	#region CancelableChildBandEventArgs class

	/// <summary>
	/// Used as parameters by cancelable child band events.
	/// </summary>
	public class CancelableChildBandEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridChildBand childBand;
	
		/// <summary>
		/// Initializes a new <b>CancelableChildBandEventArgs</b>.
		/// </summary>
		/// <param name="childBand"></param>
		public CancelableChildBandEventArgs(UltraGridChildBand childBand)
		{
			this.childBand = childBand;
		}

		/// <summary>
		/// Returns the child band that this event is about.
		/// </summary>
		public UltraGridChildBand ChildBand
		{
			get
			{
				return this.childBand;
			}
		}
	}
	#endregion CancelableChildBandEventArgs class
    
	#region ChildBandEventArgs class

	/// <summary>
	/// Used as parameters by non-cancelable child band events.
	/// </summary>
	public class ChildBandEventArgs : System.EventArgs
	{
		private UltraGridChildBand childBand;
	
		/// <summary>
		/// Initializes a new <b>ChildBandEventArgs</b>.
		/// </summary>
		/// <param name="childBand"></param>
		public ChildBandEventArgs(UltraGridChildBand childBand)
		{
			this.childBand = childBand;
		}

		/// <summary>
		/// Returns the child band that this event is about.
		/// </summary>
		public UltraGridChildBand ChildBand
		{
			get
			{
				return this.childBand;
			}
		}
	}
	#endregion ChildBandEventArgs class

	#region CancelableGroupEventArgs class

	/// <summary>
	/// Used as parameters by cancelable group events.
	/// </summary>
	public class CancelableGroupEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridGroup group;
	
		/// <summary>
		/// Initializes a new <b>CancelableGroupEventArgs</b>.
		/// </summary>
		/// <param name="group"></param>
		public CancelableGroupEventArgs(UltraGridGroup group)
		{
			this.group = group;
		}

		/// <summary>
		/// Returns the group that this event is about.
		/// </summary>
		public UltraGridGroup Group
		{
			get
			{
				return this.group;
			}
		}
	}
	#endregion CancelableGroupEventArgs class

	#region GroupEventArgs class

	/// <summary>
	/// Used as parameters by non-cancelable group events.
	/// </summary>
	public class GroupEventArgs : System.EventArgs
	{
		private UltraGridGroup group;
	
		/// <summary>
		/// Initializes a new <b>GroupEventArgs</b>.
		/// </summary>
		/// <param name="group"></param>
		public GroupEventArgs(UltraGridGroup group)
		{
			this.group = group;
		}

		/// <summary>
		/// Returns the group that this event is about.
		/// </summary>
		public UltraGridGroup Group
		{
			get
			{
				return this.group;
			}
		}
	}
	#endregion GroupEventArgs class

    #region ClearAllFilterButtonClickedEventArgs class
    /// <summary>
    /// Event Args for <see cref="UltraGrid.ClearAllFilterButtonClicked"/>
    /// </summary>
    public class ClearAllFilterButtonClickedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new <see cref="ClearAllFilterButtonClickedEventArgs"/>
        /// </summary>
        /// <param name="rows">Rows that are being filtered</param>
        public ClearAllFilterButtonClickedEventArgs(RowsCollection rows)
        {
            // The setter is private, so Rows is fixed once the args are constructed.
            this.Rows = rows;
        }

        /// <summary>
        /// Rows that are being filtered
        /// </summary>
        public RowsCollection Rows { get; private set; }
    }
    #endregion // ClearAllFilterButtonClickedEventArgs class

	#region HeaderEventArgs class

	/// <summary>
	/// Used as parameters by non-cancelable header events.
	/// </summary>
	public class HeaderEventArgs : System.EventArgs
	{
		private HeaderBase header;

		/// <summary>
		/// Initializes a new <b>HeaderEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public HeaderEventArgs(
			HeaderBase header )
		{
			GridUtils.ValidateNull( "header", header );

			this.header = header;
		}

			
		/// <summary>
		/// Returns the header that the event is associated with.
		/// </summary>
		public HeaderBase Header
		{
			get
			{
				return header;
			}
		}
	}

	#endregion HeaderEventArgs class

	#region CancelHeaderEventArgs class

	/// <summary>
	/// Used as parameters by cancelable header events.
	/// </summary>
	public class CancelHeaderEventArgs : System.ComponentModel.CancelEventArgs
	{
		private HeaderBase header;

		/// <summary>
		/// Initializes a new <b>CancelHeaderEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public CancelHeaderEventArgs( 
			HeaderBase header )
		{
			GridUtils.ValidateNull( "header", header );

			this.header = header;
		}

		/// <summary>
		/// Returns the header that the event is associated with.
		/// </summary>
		public HeaderBase Header
		{
			get
			{
				return header;
			}
		}
	}

	#endregion CancelHeaderEventArgs class

	#region BeforeHeaderEnterEditModeEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGridBase.BeforeEnterEditMode"/> event.
	/// </summary>
	public class BeforeHeaderEnterEditModeEventArgs : CancelHeaderEventArgs
	{
		/// <summary>
		/// Initializes a new <b>BeforeHeaderEnterEditModeEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public BeforeHeaderEnterEditModeEventArgs( 
			HeaderBase header ) : base( header )
		{
		}
	}

	#endregion BeforeHeaderEnterEditModeEventArgs class

	#region AfterHeaderEnterEditModeEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGrid.AfterEnterEditMode"/> event.
	/// </summary>
	public class AfterHeaderEnterEditModeEventArgs : HeaderEventArgs
	{
		/// <summary>
		/// Initializes a new <b>AfterHeaderEnterEditModeEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public AfterHeaderEnterEditModeEventArgs( HeaderBase header ) : base( header )
		{
		}
	}

	#endregion AfterHeaderEnterEditModeEventArgs class

	#region BeforeHeaderExitEditModeEventArgs class

	/// <summary>
	/// Used as parameters by the <see cref="UltraGridBase.BeforeExitEditMode"/> event.
	/// </summary>
	public class BeforeHeaderExitEditModeEventArgs : CancelHeaderEventArgs
	{
		private bool forceExit;
		private bool cancelingEditOperation;
		private string newCaption;

		/// <summary>
		/// Initializes a new <b>BeforeHeaderExitEditModeEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		/// <param name="forceExit"></param>
		/// <param name="cancelingEditOperation"></param>
		/// <param name="newCaption"></param>
		public BeforeHeaderExitEditModeEventArgs( 
			HeaderBase header, 
			bool forceExit,
			bool cancelingEditOperation,
			string newCaption ) : base( header )
		{
			this.forceExit = forceExit;
			this.cancelingEditOperation = cancelingEditOperation;
			// NewCaption can be changed by handlers to alter the caption that is applied.
			this.newCaption = newCaption;
		}

		/// <summary>
		/// Returns true if the edit operation is being forced to be exited.
		/// </summary>
		public bool ForceExit
		{
			get
			{
				return forceExit;
			}
		}

		/// <summary>
		/// Returns true if the operation is being canceled.
		/// </summary>
		public bool CancellingEditOperation
		{
			get
			{
				return cancelingEditOperation;
			}
		}

		/// <summary>
		/// Gets or sets the new caption of the card label to be set
		/// </summary>
		public string NewCaption
		{
			get
			{
				return this.newCaption;
			}
			set
			{
				this.newCaption = value;
			}
		}
	}

	#endregion BeforeHeaderExitEditModeEventArgs class

	#region AfterHeaderExitEditModeEventArgs class
	
	/// <summary>
	/// Used as parameters by the <see cref="UltraGridBase.AfterExitEditMode"/> event.
	/// </summary>
	public class AfterHeaderExitEditModeEventArgs : CancelHeaderEventArgs
	{
		/// <summary>
		/// Initializes a new <b>AfterHeaderExitEditModeEventArgs</b>
		/// </summary>
		/// <param name="header"></param>
		public AfterHeaderExitEditModeEventArgs( HeaderBase header ) : base( header )
		{
		}
	}

	#endregion AfterHeaderExitEditModeEventArgs class

	#region BeforeAutoSizeColumnEventArgs class

	/// <summary>
	/// Used as parameters for the <see cref="UltraGrid.BeforeAutoSizeColumn"/> event.
	/// </summary>
	/// <seealso cref="UltraGrid.BeforeAutoSizeColumn"/>
	/// <seealso cref="AfterAutoSizeColumnEventArgs"/>
	/// <seealso cref="UltraGrid.AfterAutoSizeColumn"/>
	/// <seealso cref="UltraGridColumn.PerformAutoResize(PerformAutoSizeType, bool, Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions, int)"/>
	public class BeforeAutoSizeColumnEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridColumn column;
		private RowsCollection rows;
		private int numberOfRows;
		private AutoResizeColumnWidthOptions autoResizeColumnWidthOptions;

		/// <summary>
		/// Constructor. Initializes a new instance of <see cref="BeforeAutoSizeColumnEventArgs"/>.
		/// </summary>
		/// <param name="column">UltraGridColumn for which auto resize would be performed.</param>
		/// <param name="rows">Collection of UltraGridRows used to perform the auto size operation.</param>
		/// <param name="numberOfRows">The number of rows to consider for performing the auto resizing.
		/// The auto size operation will be based on the specified number of rows. -1 causes all rows
		/// to be considered. The <paramref name="rows"/> parameter is used to determin the rows collection.</param>
		/// <param name="autoResizeColumnWidthOptions">Options for <see cref="UltraGridColumn.PerformAutoResize()"/> method.</param>
		public BeforeAutoSizeColumnEventArgs( UltraGridColumn column, RowsCollection rows, int numberOfRows,
			AutoResizeColumnWidthOptions autoResizeColumnWidthOptions )
		{
			this.column = column;
			this.rows = rows;
			this.numberOfRows = numberOfRows;
			this.autoResizeColumnWidthOptions = autoResizeColumnWidthOptions;
		}
        
		/// <summary>
		/// UltraGridColumn for which auto resize would be performed. This property cannot be null.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// Collection of UltraGridRows used to perform the auto size operation.
		/// </summary>
		public RowsCollection Rows
		{
			get { return this.rows; }
		}
        
		/// <summary>
		/// The number of rows to consider for performing the auto resizing. The resulting width 
		/// will be based on the specified number of rows. -1 causes all rows to be considered. 
		/// Use the <see cref="Rows"/> property to determin the rows collection.
		/// </summary>
		public int NumberOfRows
		{
			get { return this.numberOfRows; }
			// -1 means all rows in Rows are considered. Handlers may change this before the resize
			// runs.
			set { this.numberOfRows = value; }
		}

        /// <summary>
        /// Options for <see cref="UltraGridColumn.PerformAutoResize()"/> method.
        /// </summary>
		public AutoResizeColumnWidthOptions AutoResizeColumnWidthOptions
		{
			get { return this.autoResizeColumnWidthOptions; }
			set { this.autoResizeColumnWidthOptions = value; }
		}
	}

	#endregion // BeforeAutoSizeColumnEventArgs class
	
	#region AfterAutoSizeColumnEventArgs class

	/// <summary>
	/// Used as parameters for the <see cref="UltraGrid.AfterAutoSizeColumn"/> event.
	/// </summary>
	/// <seealso cref="UltraGrid.AfterAutoSizeColumn"/>
	/// <seealso cref="BeforeAutoSizeColumnEventArgs"/>
	/// <seealso cref="UltraGrid.BeforeAutoSizeColumn"/>
	/// <seealso cref="UltraGridColumn.PerformAutoResize(PerformAutoSizeType,bool,bool)"/>
	public class AfterAutoSizeColumnEventArgs : System.EventArgs
	{
		private UltraGridColumn column;
		private RowsCollection rows;
		private int numberOfRows;
		private AutoResizeColumnWidthOptions autoResizeColumnWidthOptions;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="column">The UltraGridColumn that was resized.</param>
		/// <param name="rows">Collection of UltraGridRows used to perform the auto size operation.</param>
		/// <param name="numberOfRows">The number of rows to consider for performing the auto resizing.
		/// The auto size operation will be based on the specified number of rows. -1 causes all rows
		/// to be considered. The <paramref name="rows"/> parameter is used to determin the indivisual rows.</param>
		/// <param name="autoResizeColumnWidthOptions">Options for <see cref="UltraGridColumn.PerformAutoResize()"/> method.</param>
		public AfterAutoSizeColumnEventArgs( UltraGridColumn column, RowsCollection rows, int numberOfRows,
			AutoResizeColumnWidthOptions autoResizeColumnWidthOptions )
		{
			this.column = column;
			this.rows = rows;
			this.numberOfRows = numberOfRows;
			this.autoResizeColumnWidthOptions = autoResizeColumnWidthOptions;
		}

		/// <summary>
		/// UltraGridColumn that was resized.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// Collection of UltraGridRows used to perform the auto size operation.
		/// </summary>
		public RowsCollection Rows
		{
			get { return this.rows; }
		}
        
		/// <summary>
		/// The number of rows to consider for performing the auto resizing. The resulting width 
		/// will be based on the specified number of rows. -1 causes all rows to be considered. 
		/// Use the Rows property to determin the rows collection.
		/// </summary>
		public int NumberOfRows
		{
			get { return this.numberOfRows; }
			set { this.numberOfRows = value; }
		}

		/// <summary>
        /// Options for <see cref="UltraGridColumn.PerformAutoResize()"/> method.
		/// </summary>
		public AutoResizeColumnWidthOptions AutoResizeColumnWidthOptions
		{
			get { return this.autoResizeColumnWidthOptions; }
			set { this.autoResizeColumnWidthOptions = value; }
		}
    }

	#endregion AfterAutoSizeColumnEventArgs class

	#region ExpansionIndicatorUIElement class

	/// <summary>
	/// Expansion indicator ui element used internally by the UltraGrid.
	/// </summary>
	public class ExpansionIndicatorUIElement : Infragistics.Win.ExpansionIndicatorUIElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public ExpansionIndicatorUIElement( UIElement parent ) : base( parent )
		{
		}

		#region IsOpen

		/// <summary>
		/// Returns true if the element is in the open state.
		/// </summary>
		public override bool IsOpen
		{
			get
			{
				return this.Row.Expanded;
			}
		}

		#endregion IsOpen

		#region Toggle

		/// <summary>
		/// Toggles the element between its two possible states.
		/// </summary>
		protected override void Toggle()
		{
			UltraGridRow row = this.Row;

			// Nothing happens when the element is disabled or the band cannot expand. This matches
			// CanExpand.
			if ( this.Enabled && row.Band.Expandable )
			{
				// Any active edit is ended first. If it cannot be ended, the toggle is abandoned
				// and the expanded state stays as it is.
				if ( false == row.Layout.ExitEditModeHelper( true, true ) )
					return;

				// Remember the fixed location of the row. If it's fixed on top or bottom,
				// we will need to scroll it into view if we expand it.
				//
				FixedRowStyle fixedResolved = row.FixedResolvedLocation;
                
				// The new state is the inverse of ShowAsExpanded, the state the user sees, rather
				// than of Expanded itself.
				row.Expanded = !row.ShowAsExpanded;

				// Scroll the row into view if it's fixed.
				//
				if ( FixedRowStyle.Default != fixedResolved && 
					row.Expanded && row.IsStillValid )
				{
					RowScrollRegion rowScrollRegion = row.Layout.ActiveRowScrollRegion;

					if ( null != rowScrollRegion )
					{
						bool oldUpdateInOnScroll = rowScrollRegion.dontUpdateInOnScroll;

						// Scrolling is suppressed from updating during OnScroll while the two
						// scroll calls run. The previous flag value is restored in finally so an
						// exception cannot leave it set.
						rowScrollRegion.dontUpdateInOnScroll = true;

						try
						{
							// Attempt to scroll the first child (which is visible) into view first.
							// Otherwise we will end up scrolling the fixed row itself into view which
							// is not the desired behavior.
							//
							UltraGridRow firstChild = row.GetChild( 
								FixedRowStyle.Top == fixedResolved ? ChildRow.First : ChildRow.Last, 
								// Pass in SpecialRows because it will cause the datarow to be 
								// returned given GroupByRow.
								//
								IncludeRowTypes.SpecialRows );

							// If the expanded row doesn't have any children then just scroll the row
							// into view as attempting to scroll the first child would have done
							// nothing (because the row doesn't have any children).
							//
							if ( null != firstChild )
								rowScrollRegion.ScrollRowIntoView( firstChild );
							// The row itself is scrolled only when the row has no children.
							else
								rowScrollRegion.ScrollRowIntoView( row );
						}
						finally
						{
							rowScrollRegion.dontUpdateInOnScroll = oldUpdateInOnScroll;
						}
					}
				}
			}
		}

		#endregion Toggle

		#region CanExpand
		
		/// <summary>
		/// Overridden. Determines if the expansion container can be opened.
		/// </summary>
		protected override bool CanExpand
		{
			get
			{
				return this.Row.Band.Expandable;
			}
		}

		#endregion CanExpand

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of the element.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridRow dataRow = this.Row;
			UltraGridBand band = dataRow.BandInternal;
			UltraGridLayout layout = band.Layout;

			AppStyling.ResolutionOrderInfo roInfo = StyleUtils.GetResolutionOrder(layout);
			AppStyling.UIRole role = this.UIRole;

			// Style roles are applied only when the resolution order uses the style. The Expanded
			// state is resolved before Normal so its values take precedence, because flags already
			// resolved are removed from requestedProps.
			if (roInfo.UseStyleBefore || roInfo.UseStyleAfter)
			{
				if (role != null)
				{
					if (this.IsOpen)
						role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Expanded);

					role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				}
			}


			bool expandable = band.Expandable;

			// Each default is applied only if that property is still requested. Once set, its flag
			// is cleared so later resolution does not overwrite it. XOR clears the flag safely
			// here because the if already proved the bit is set.
			if ( AppearancePropFlags.BackColor == 
				( requestedProps & AppearancePropFlags.BackColor ) )
			{
				// A non-expandable band gets Control and ControlDark colours, which give it a
				// disabled look.
				appearance.BackColor = expandable ? 
					System.Drawing.SystemColors.Window : 
					System.Drawing.SystemColors.Control;

				// remove this from the requestedProps
				//
				requestedProps ^= AppearancePropFlags.BackColor;
			}
			if ( AppearancePropFlags.ForeColor == 
				( requestedProps & AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = expandable ?
					System.Drawing.SystemColors.WindowText :
					System.Drawing.SystemColors.ControlDark;

				// remove this from the requestedProps
				//
				requestedProps ^= AppearancePropFlags.ForeColor;
			}

			// use the row connector if the style allows for its overriding the border color
			//
			RowConnectorStyle connectorStyle = 
				layout.RowConnectorStyleResolved;

			// Inset and Raised connector styles use a fixed ControlDark border. All other styles
			// take the layout's resolved connector colour.
			if ( connectorStyle == RowConnectorStyle.Inset ||
				 connectorStyle == RowConnectorStyle.Raised )
			{
				if ( AppearancePropFlags.BorderColor == 
					( requestedProps & AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor = System.Drawing.SystemColors.ControlDark;

					// remove this from the requestedProps
					//
					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
			else
			{
				if ( AppearancePropFlags.BorderColor == 
					( requestedProps & AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor = layout.RowConnectorColorResolved;

					// remove this from the requestedProps
					//
					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
		}

		#endregion InitAppearance

		#region Row

		/// <summary>
		/// Returns the row associated with the element.
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				// The row comes from the parent element's context. Every member that uses Row
				// assumes the element is hosted under a row element.
				return (UltraGridRow)this.Parent.GetContext( typeof(UltraGridRow) );
			}
		}

		#endregion Row

		#region UIRole

		/// <summary>
		/// Returns the UIRole for this element.
		/// </summary>
		public override AppStyling.UIRole UIRole 
		{
			get
			{
				return StyleUtils.GetRole(this.Row.BandInternal, StyleUtils.Role.ExpansionIndicator);
			}
		}

		#endregion //UIRole

		#region BorderStyle

		/// <summary>
		/// Returns the border style of this UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get 
			{
				UltraGridBand band = this.Row.BandInternal;
				object val;

				// The border style is cached per band. It is computed and stored only on the first
				// miss, with base.BorderStyle as the fallback value.
				if ( ! StyleUtils.GetCachedPropertyVal( band, StyleUtils.CachedProperty.BorderStyleExpansionIndicator, out val ) )
					val = StyleUtils.CacheBorderStylePropertyValue( band, 
						StyleUtils.CachedProperty.BorderStyleExpansionIndicator, 
						StyleUtils.Role.ExpansionIndicator, 
						UIElementBorderStyle.Default, 
						base.BorderStyle );

				return (UIElementBorderStyle)val;
			}
		}

		#endregion // BorderStyle

		#region Contains

		/// <summary>
		/// Determines if the point is inside the element.
		/// </summary>
		/// <param name="point">Mouse location.</param>
		/// <param name="ignoreClipping">Determines if element should provide extended hit testing for the point outside it's bounds, but near the edge.</param>
		/// <returns></returns>
		public override bool Contains( System.Drawing.Point point, bool ignoreClipping )
		{
			// The enlarged touch target is used only when touch metrics are on and the caller asks
			// for extended hit testing. Every other case falls through to the base bounds check.
			if ( this.AreTouchMetricsEnabled && ignoreClipping )
			{
				System.Drawing.Size touchTargetSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize( 
					this.Control, Infragistics.Win.Touch.TouchElementSizes.Optimal );
				
				System.Drawing.Rectangle rect = this.Rect;
				// The hit area is a touch-sized square centred on the element's centre.
				System.Drawing.Rectangle touchTargetRect = new System.Drawing.Rectangle( 
					rect.X + rect.Width / 2 - touchTargetSize.Width / 2, rect.Y + rect.Height / 2 - touchTargetSize.Height / 2, touchTargetSize.Width, touchTargetSize.Height );
				return touchTargetRect.Contains( point );
			}
			else
				return base.Contains( point, ignoreClipping );
		}

		#endregion // Contains

	}

	#endregion ExpansionIndicatorUIElement class
}
