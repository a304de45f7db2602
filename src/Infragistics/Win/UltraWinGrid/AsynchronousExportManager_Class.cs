using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

namespace Infragistics.Win.UltraWinGrid
{
	static public class AsynchronousExportManager
	{
		#region Private Members

		/// <summary>
		/// Every field except the defaults is per thread, so each UI thread has its own queue,
		/// timer, settings and status list.
		/// </summary>
		static private readonly int DEFAULT_AsynchronousExportInterval = 50;
		static private readonly int DEFAULT_AsynchronousExportDuration = 30;

		[ThreadStatic]
		static private bool settingsInitialized;

		[ThreadStatic]
		static private int asynchronousExportDuration = DEFAULT_AsynchronousExportDuration;
		[ThreadStatic]
		static private int asynchronousExportInterval = DEFAULT_AsynchronousExportInterval;

		[ThreadStatic]
		static private Queue<AsyncExportOperation> exportOperations;
		[ThreadStatic]
		static private Timer exportIntervalTimer;

		[ThreadStatic]
		static private DateTime lastAsyncOperationStarted;

		[ThreadStatic]
		static private WeakList<AsyncExportStatusDisplay> exportStatusControlList = null;

		#endregion // Private Members

		#region Internal/Friend Members

		private static void EnsureDefaultSettings()
		{
			if (!settingsInitialized)
			{
				settingsInitialized = true;
				asynchronousExportDuration = DEFAULT_AsynchronousExportDuration;
				asynchronousExportInterval = DEFAULT_AsynchronousExportInterval;
			}
		}

		/// <summary>
		/// Milliseconds of work allowed per slice before control returns to the message loop.
		/// </summary>
		public static int AsynchronousExportDuration
		{
			get { EnsureDefaultSettings(); return asynchronousExportDuration; }
			set { EnsureDefaultSettings(); asynchronousExportDuration = value; }
		}

		public static int AsynchronousExportInterval
		{
			get
			{
				EnsureDefaultSettings();
				return asynchronousExportInterval;
			}
			set
			{
				EnsureDefaultSettings();
				asynchronousExportInterval = value;

				// An interval change also applies to a timer that already exists. Otherwise the
				// timer is created later with the current value.
				if (exportIntervalTimer != null)
					exportIntervalTimer.Interval = asynchronousExportInterval;
			}
		}

		static private Timer ExportIntervalTimer
		{
			get 
			{
				if (exportIntervalTimer == null)
				{
					exportIntervalTimer = Utilities.CreateTimer();

					exportIntervalTimer.Interval = AsynchronousExportInterval;
					exportIntervalTimer.Tick += new EventHandler(exportIntervalTimer_Tick);
				}

				return exportIntervalTimer;
			}
		}

		private static Queue<AsyncExportOperation> ExportOperations
		{
			get
			{
				if (exportOperations == null)
				{
					exportOperations = new Queue<AsyncExportOperation>();
				}

				return exportOperations;
			}
		}

		internal static void AddExportStatusControl(AsyncExportStatusDisplay asyncExportStatus)
		{
			if (exportStatusControlList == null)
			{
				exportStatusControlList = new WeakList<AsyncExportStatusDisplay>();
			}
			exportStatusControlList.Add(asyncExportStatus);
		}

		internal static void AddExportOperation(UltraGrid grid, IUltraGridExporterAsynch exporter)
		{
			AsyncExportOperation op = new AsyncExportOperation(grid, exporter);

			ExportOperations.Enqueue(op);
			// A count of 1 means the queue was empty before this add, so no slice or timer is
			// pending. Processing must be started directly here or nothing would ever run.
			if (ExportOperations.Count == 1)
			{   // It the first item in the queue (i.e. it's the current export),
                // kick off the process.
				ProcessExport();
			}
            else
            {   // It's being added to end of the queue, so update its export status controls
                // so they can show its place in the queue.
                op.UpdateExportStatusControls();
            }
		}

		/// <summary>
		/// Returns null rather than an empty list when no display matches. Callers must check for
		/// null.
		/// </summary>
		internal static List<AsyncExportStatusDisplay> FindStatusControls(UltraGrid grid)
		{
			List<AsyncExportStatusDisplay> statusList = null;

			if (exportStatusControlList == null)
			{
				return null;
			}

			foreach (AsyncExportStatusDisplay status in exportStatusControlList)
			{
				if (grid == status.Grid)
				{
					if (statusList == null)
					{
						statusList = new List<AsyncExportStatusDisplay>();
						
					}
					statusList.Add(status);
				}
			}

			return statusList;
		}

		/// <summary>
		/// Returns the first match in queue order. The head of the queue is the operation currently
		/// being processed.
		/// </summary>
		internal static AsyncExportOperation FindExportOperation(UltraGrid grid)
		{
			if (exportOperations == null)
				return null;

			foreach (AsyncExportOperation op in ExportOperations)
			{
				if (op.Grid == grid)
				{
					return op;				
				}
			}

			return null;
		}

		internal static AsyncExportOperation FindExportOperation(IUltraGridExporter exporter)
		{
			if (exportOperations == null)
				return null;

			foreach (AsyncExportOperation op in ExportOperations)
			{
				if (op.Exporter == exporter)
				{
					return op;				
				}
			}

			return null;
		}

		private static AsyncExportOperation GetTopItem()
		{
			if (exportOperations == null)
				return null;
            
			if (ExportOperations.Count > 0)
			{
				return ExportOperations.Peek();
			}

			return null;
		}

		private static bool HasAsynchronousDurationExpired()
		{
			DateTime now = DateTime.Now;
			TimeSpan elapsedTime = now - lastAsyncOperationStarted;

			return elapsedTime.TotalMilliseconds > AsynchronousExportDuration;
		}

		/// <summary>
		/// Runs one time slice on the current thread. It repeatedly steps the operation at the head
		/// of the queue until AsynchronousExportDuration has elapsed, then restarts the interval
		/// timer. When the queue is empty it returns without restarting the timer, so processing
		/// stays idle until AddExportOperation starts it again.
		/// </summary>
		private static void ProcessExport()
		{
			lastAsyncOperationStarted = DateTime.Now;

			List<AsyncExportOperation> checkStatusList = new List<AsyncExportOperation>();
			do
			{
				AsyncExportOperation asyncExportOperation = GetTopItem();
				if (asyncExportOperation != null)
				{
					if (!checkStatusList.Contains(asyncExportOperation))
					{
						checkStatusList.Add(asyncExportOperation);
					}

					// A finished operation is dequeued here, but it remains in checkStatusList so
					// its displays get a final update. ProcessCurrentPhase has no case for
					// Completed or Cancelled, so calling it below on this operation does nothing.
					if (asyncExportOperation.CurrentAsyncExportPhase == AsyncExportOperation.AsyncExportPhase.Completed ||
						asyncExportOperation.CurrentAsyncExportPhase == AsyncExportOperation.AsyncExportPhase.Cancelled)
					{
                        // This operation is no longer the grid's current operation, so remove it from the queue.
						AsyncExportOperation op = ExportOperations.Dequeue();

						// Update the associated status controls so that the current operation
						// will be represented.
						op.UpdateExportStatusControls();
					}

					asyncExportOperation.ProcessCurrentPhase();
				}
				else
				{
					return;
				}

				// The check comes after a step, so a slice always does at least one step and can
				// overrun by one step's cost. For example, with a duration of 30 and a step that
				// takes 40 ms, the slice lasts 40 ms.
				if (HasAsynchronousDurationExpired())
					break;
			} while (true);

			// Status displays are refreshed once per slice for each operation touched, not after
			// every step.
			foreach (AsyncExportOperation op in checkStatusList)
			{
				op.UpdateExportStatusControls();
			}

			// The timer is stopped in the tick handler and started only here. Ticks therefore
			// never overlap a running slice, and the gap between slices is
			// AsynchronousExportInterval.
			ExportIntervalTimer.Start();
		}

		#endregion // Internal/Friend

		#region Event Handlers
		private static void exportIntervalTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first keeps the timer from firing again while this slice runs.
			// ProcessExport restarts it when it has more work.
			exportIntervalTimer.Stop();
			ProcessExport();
		}
		#endregion // Event Handlers

		#region Internal/Friend Methods

		internal static void RemoveExportStatusControl(AsyncExportStatusDisplay asyncExportStatus)
		{
			if (exportStatusControlList != null)
			{
				exportStatusControlList.Remove(asyncExportStatus);
			}
		}

		#endregion // Internal/Friend Methods
	}

	internal class AsyncExportOperation
	{
		#region Member Variables

		private UltraGrid grid;
		private IUltraGridExporterAsynch exporter;
		AsyncExportPhase currentAsyncExportPhase;

		// Temporary variables used for export
		private UltraGridLayout exportLayout;
		private Timer exportTimer;
		private Stack<RowContext> asynchronousExportContextStack;
		bool cancelled;
		int rowCount;
		AutoSizeAllColumnsContext autoSizeAllColumnsContext;
		#endregion // Member Variables

		#region Constructor
		internal AsyncExportOperation(UltraGrid grid, IUltraGridExporterAsynch exporter)
		{
			this.grid = grid;
			this.exporter = exporter;
		}
		#endregion // Constructor

		#region Properties

		public bool Cancelled
		{
			get { return this.cancelled; }
		}

		internal AsyncExportPhase CurrentAsyncExportPhase
		{
			get
			{
				return currentAsyncExportPhase;
			}
			set
			{
				// Assigning the current phase again is a no-op.
				if (currentAsyncExportPhase == value)
					return;

				// Store the new phase
				currentAsyncExportPhase = value;
			}
		}

		internal int RowCount
		{
			get { return rowCount; }
		}

		#region Grid

		public UltraGrid Grid
		{
			get { return grid; }
			set { grid = value; }
		}

		#endregion Grid

		#region Exporter

		public IUltraGridExporterAsynch Exporter
		{
			get { return exporter; }
			set { exporter = value; }
		}

		#endregion Exporter

		#endregion // Properties

		#region Methods

		private void AdvanceToNextPhase()
		{
			switch (CurrentAsyncExportPhase)
			{
				case AsyncExportPhase.Pending:
					{   // The next phase in the sequence is the prepare phase.
						CurrentAsyncExportPhase = AsyncExportPhase.PrepareForExport;
						break;
					}

				case AsyncExportPhase.PrepareForExport:
					{   // The next phase in the sequence is auto-sizing the columns.
						CurrentAsyncExportPhase = AsyncExportPhase.AutoSizeColumns;
						break;
					}

				case AsyncExportPhase.AutoSizeColumns:
					{   // The next phase in the sequence is exporting.
						CurrentAsyncExportPhase = AsyncExportPhase.BeginExport;
						break;
					}


				case AsyncExportPhase.BeginExport:
					{   // The next phase in the sequence is exporting.
						CurrentAsyncExportPhase = AsyncExportPhase.ProcessRows;
						break;
					}

				case AsyncExportPhase.ProcessRows:
					{   // The next phase in the sequence is end phase.
						CurrentAsyncExportPhase = AsyncExportPhase.EndExport;
						break;
					}

				case AsyncExportPhase.EndExport:
					{   // The next phase in the sequence ends the export operation.
						// The final phase depends on the cancelled flag as it stands when
						// EndExport runs.
						if (cancelled)
						{
							CurrentAsyncExportPhase = AsyncExportPhase.Cancelled;
						}
						else
						{
							CurrentAsyncExportPhase = AsyncExportPhase.Completed;
						}
					}
					break;

				case AsyncExportPhase.Completed:
				case AsyncExportPhase.Cancelled:
					{   // No further transition.
					}
					break;
			}
		}

		internal void ProcessCurrentPhase()
		{
			switch (CurrentAsyncExportPhase)
			{
				case AsyncExportPhase.Pending:
					{   // Nothing to process here so advance to the next phase.
						AdvanceToNextPhase();
					}
					break;

				case AsyncExportPhase.PrepareForExport:
					{   // Process the prepare for export phase.
						ProcessPhasePrepareForExport();
					}
					break;

				case AsyncExportPhase.AutoSizeColumns:
					{   // Process the auto-size columns phase.
						ProcessPhaseAutoSizeColumns();
					}
					break;

				case AsyncExportPhase.BeginExport:
					{   // Process the begin export phase.
						ProcessPhaseBeginExport();
					}
					break;

				case AsyncExportPhase.ProcessRows:
					{   // Process the row export phase.
						ProcessPhaseExportRows();
					}
					break;

				case AsyncExportPhase.EndExport:
					{   // Process the end export phase.
						ProcessPhaseEndExport();
					}
					break;
			}
		}

		private void ProcessPhasePrepareForExport()
		{
			this.rowCount = 0;
			this.exportLayout = new UltraGridLayout();

			grid.PrepareForExport(exportLayout, true);

			exporter.InitializeExportLayout(this.exportLayout);

			// With no auto-size context, the AutoSizeColumns phase passes straight through to
			// BeginExport.
			if (this.exporter.ShouldAutoSizeColumns == true)
				this.autoSizeAllColumnsContext = new AutoSizeAllColumnsContext(this.exportLayout, AutoResizeColumnWidthOptions.All);
			else
				this.autoSizeAllColumnsContext = null;

			// We're done with this phase...
			AdvanceToNextPhase();
		}

		private void ProcessPhaseAutoSizeColumns()
		{
			if (this.autoSizeAllColumnsContext == null)
			{
				this.cancelled = false;
				AdvanceToNextPhase();
				return;
			}

			// Each call does one step of one column's sizing. A false result means every column is
			// done or the sizing was cancelled.
			bool moreWork = this.autoSizeAllColumnsContext.Continue(this.cancelled);

			if (moreWork == false)
			{
				// We're done with this phase...
				if (this.autoSizeAllColumnsContext != null)
					this.autoSizeAllColumnsContext = null;

				AdvanceToNextPhase();
			}
		}

		private void ProcessPhaseBeginExport()
		{
			exporter.BeginExport(exportLayout, exportLayout.Rows);

			RowContext firstRowContext = new RowContext(exportLayout.Rows, 0);

			asynchronousExportContextStack = new System.Collections.Generic.Stack<RowContext>();
			asynchronousExportContextStack.Push(firstRowContext);

			// We're done with this phase...
			AdvanceToNextPhase();
		}

		private void ProcessPhaseExportRows()
		{
			// An empty stack means every reachable row has been visited.
			if (asynchronousExportContextStack.Count == 0)
			{
				cancelled = false;

				// We're done with this phase...
				AdvanceToNextPhase();
				return;
			}

			// Rows are exported depth first using an explicit stack. The popped context is
			// advanced and pushed back before its children are pushed, so the children pop first.
			// For example, after row 0 with one child band, the stack holds (rows, 1) under
			// (childRows, 0), so the child rows are exported before row 1.
			RowContext asynchronousExportContext = asynchronousExportContextStack.Pop();

			ProcessRowAsync(asynchronousExportContext);
		}

		private void ProcessPhaseEndExport()
		{
			if (exportTimer != null)
			{
				exportTimer.Stop();
				exportTimer.Dispose();
				exportTimer = null;
			}

			if (exporter != null)
			{
				exporter.EndExport(cancelled);

				// Clearing the exporter means EndExport is called on it at most once.
				exporter = null;
			}

			if (exportLayout != null)
			{
				exportLayout.Dispose();
				exportLayout = null;
			}

			// We're done with this phase...
			AdvanceToNextPhase();

		}

		internal void ProcessRowAsync(RowContext asynchronousExportContext)
		{
			IUltraGridExporter exporter = this.exporter;            
			UltraGridLayout exportLayout	= this.exportLayout;
			RowsCollection rowsColl			= asynchronousExportContext.Rows;
			UltraGridBand band				= rowsColl.Band;
			int rowIndex					= asynchronousExportContext.Index;
 
			// if we've processed all the rows or if the band is hidden don't
			// go any further
			if (band.HiddenResolved)
				return;

			// make sure it's not past the end
			if (rowIndex >= rowsColl.CountIncludingSpecialRows)
				return;

			UltraGridRow row = rowsColl.GetRowAtIndex(rowIndex, true);

			if ( row != null )
			{
				ProcessRowParams processRowParams = new ProcessRowParams();

				// A pending cancel is passed to the exporter as TerminateExport. Unless the
				// exporter clears it, the check below jumps to EndExport.
				if ( this.cancelled )
					processRowParams.TerminateExport = true;
                    
				// Call the row event given the exporter and the row
				exporter.ProcessRow( row, processRowParams );

				// Every row not marked SkipRow is counted, including the row on which the export
				// terminates.
				if (!processRowParams.SkipRow)
					rowCount++;

				// Check the parameter settings returned from the event handler
				if ( processRowParams.TerminateExport	)
				{
					this.cancelled = true;
					// This skips the normal advance. The next step runs EndExport, which reports
					// cancelled to the exporter and ends in the Cancelled phase.
					this.CurrentAsyncExportPhase    = AsyncExportPhase.EndExport;
					return;
				}

				// Process the next sibling row next and push it on the stack
				// if skip siblings wasn't specified.
				if ( !processRowParams.SkipSiblings )
				{
					// Just increment the row index of the current rowCollection
					asynchronousExportContext.Index = rowIndex + 1;

					// Push this row context
					this.asynchronousExportContextStack.Push(asynchronousExportContext);
				}
                    
				// Get the child rows, if any, of this row
				if ( !processRowParams.SkipDescendants && row.ChildBands != null)
				{
					// Process the child rows now and push them on the stack.
					// Push the rows on in reverse order so the order of the
					// rows on the stack is correct.
					for ( int i = row.ChildBands.Count - 1; i >= 0; i-- )
					{
						UltraGridChildBand childBand = row.ChildBands[i];

						// Check for hidden child bands
						if (childBand.Band.HiddenResolved)
							continue;

						this.asynchronousExportContextStack.Push(new RowContext(childBand.Rows, 0) );
					}

				}

			}

		}

		internal void UpdateExportStatusControls()
		{
			List<AsyncExportStatusDisplay> statusControlList = AsynchronousExportManager.FindStatusControls(this.Grid);

			if (statusControlList == null)
				return;

			foreach (AsyncExportStatusDisplay statusControl in statusControlList)
			{
				statusControl.UpdateStatus(this);
			}
		}

		/// <summary>
		/// Before rows are exported, Cancel ends the operation immediately: it runs EndExport
		/// synchronously and reports the status. During BeginExport and ProcessRows only the flag
		/// is set, and the next row step honours it.
		/// </summary>
		public void Cancel()
		{
			switch (CurrentAsyncExportPhase)
			{
				case AsyncExportPhase.Pending:
				case AsyncExportPhase.PrepareForExport:
				case AsyncExportPhase.AutoSizeColumns:
					{
					this.cancelled = true;
					if (this.autoSizeAllColumnsContext != null)
						this.autoSizeAllColumnsContext.Cancel();

					CurrentAsyncExportPhase = AsyncExportPhase.EndExport;

					ProcessCurrentPhase();

					UpdateExportStatusControls();
					}
					break;

				case AsyncExportPhase.BeginExport:
				case AsyncExportPhase.ProcessRows:
					//
					// Setting the cancelled flag will cause any more
					// rows from being processed.
					//
					this.cancelled = true;
					break;

				// The flag is read when EndExport runs, so it still decides between the Cancelled
				// and Completed final phases.
				case AsyncExportPhase.EndExport:
					this.cancelled = true;
					break;

				case AsyncExportPhase.Completed:
				case AsyncExportPhase.Cancelled:
					//
					// No further processing is required.
					//
					break;
			}
		}

		#endregion // Methods
		internal enum AsyncExportPhase
		{
			Pending,		// Not yet current operation
			PrepareForExport,
			AutoSizeColumns,
			BeginExport,
			ProcessRows,
			EndExport,
			Completed,	// Not current operation
			Cancelled	// No longer current operation
		}

	}

	#region RowContext Class
	internal class RowContext
	{
		#region Member Variables

		RowsCollection rows;
		int index;

		#endregion Member Variables

		internal RowContext(RowsCollection rows, int index)
		{
			this.rows = rows;

			// Rows index so we can properly track the asynchronous 
			// export process
			this.index = index;
		}

		#region Rows

		public RowsCollection Rows
		{
			get { return this.rows; }
		}
                
		#endregion Rows

		#region Index

		public int Index
		{
			get { return this.index; }
			set { this.index = value; }
		}

		#endregion Index

	}
	#endregion RowContext Class

	#region AutoSizeAllColumnsContext Class

	internal class AutoSizeAllColumnsContext
	{
		#region Member Variables

		private UltraGridLayout					exportLayout			= null;
		private BandEnumerator					currentBandEnumerator	= null;
		private ColumnEnumerator				currentColumnEnumerator = null;
		private AutoResizeColumnWidthOptions	autoResizeColumnWidthOptions;
		private bool							skipMultilineColumns;
		private AutoSizeColumnContext			autoSizeColumnContext	= null;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// By default, multiline columns are skipped during auto-sizing.
		/// </summary>
		internal AutoSizeAllColumnsContext(UltraGridLayout exportLayout, AutoResizeColumnWidthOptions autoResizeColumnWidthOptions)
			:this(exportLayout, autoResizeColumnWidthOptions, true)
		{
		}
        
		internal AutoSizeAllColumnsContext(UltraGridLayout exportLayout, AutoResizeColumnWidthOptions autoResizeColumnWidthOptions, bool skipMultilineColumns)
		{
			this.exportLayout = exportLayout;
			this.autoResizeColumnWidthOptions	= autoResizeColumnWidthOptions;
			this.skipMultilineColumns			= skipMultilineColumns;
            
			// Initialize the band enumerator
			this.currentBandEnumerator	= this.exportLayout.SortedBands.GetEnumerator();

			// Initialize the column enumerator but move to the first band
			bool					moved		= this.currentBandEnumerator.MoveNext();
			
			// With no bands, the column enumerator stays null. MoveNext then returns false, and
			// Continue reports no work on its first call.
			if (moved)
			{
				// Since we at least 1 band is defined in the collection we
				// should be ready to work
				UltraGridBand	firstBand = this.currentBandEnumerator.Current;

				// Initialize the column enumerator
				this.currentColumnEnumerator = firstBand.columns.GetEnumerator();
			}
		}
		#endregion Constructor

		#region CurrentColumn

		private UltraGridColumn CurrentColumn
		{
			get
			{
				return this.currentColumnEnumerator.Current;
			}
		}

		#endregion CurrentColumn

		#region Cancel

		internal void Cancel()
		{
			if (this.autoSizeColumnContext != null)
			{
				this.autoSizeColumnContext.Cancel();
			}
		}

		#endregion Cancel

		#region Continue

		/// <summary>
		/// Returns true while more sizing work remains, so the caller keeps calling it once per
		/// step. A cancelled call returns false without doing any work.
		/// </summary>
		internal bool Continue(bool cancelled)
		{
			
			// Check for cancellation
			if (cancelled)
				return false;


			if (this.autoSizeColumnContext == null)
			{
				bool canContinue = this.MoveNext();

				// If we are unsuccessful that means we have reached the
				// end of the colleciton
				if (!canContinue)
					return false;
			}

			// Each call advances the current column by one of its own phases. When the column is
			// complete, the call moves on to the next column that can be sized.
			switch(this.autoSizeColumnContext.CurrentAutoSizePhase)
			{
				case AutoSizeColumnContext.AutoSizePhase.Initial:
				case AutoSizeColumnContext.AutoSizePhase.Header:
				case AutoSizeColumnContext.AutoSizePhase.CellsAndSummaries_Initial:
				case AutoSizeColumnContext.AutoSizePhase.CellsAndSummaries_ProcessRows:
				case AutoSizeColumnContext.AutoSizePhase.CellsAndSummaries_CleanUp:
				case AutoSizeColumnContext.AutoSizePhase.Miscellaneous:
					this.autoSizeColumnContext.ProcessCurrentPhase();
					return true;

				case AutoSizeColumnContext.AutoSizePhase.Complete:
					bool moved = this.MoveNext();
					return moved;
			}

			return false;
		}

		#endregion // Continue

		#region CreateAutoSizeColumnContext

		/// <summary>
		/// Null, chaptered and, when skipping, multiline columns get no context. MoveNext then
		/// tries the next column.
		/// </summary>
		private bool CreateAutoSizeColumnContext()
		{
			UltraGridColumn currentColumn = this.CurrentColumn;
            
			// Check for null or when we should skip a multiline column
			if (currentColumn == null	||
				currentColumn.IsChaptered ||
				(this.skipMultilineColumns &&
				DefaultableBoolean.True == currentColumn.CellMultiLineResolved))
			{
				return false;
			}

			this.autoSizeColumnContext = new AutoSizeColumnContext(currentColumn, null, 
				0, true, this.autoResizeColumnWidthOptions, 0);

			return true;
		}

		#endregion CreateAutoSizeColumnContext

		#region  MoveNext

		/// <summary>
		/// Recursively skips columns that cannot be sized. It returns true only when a new column
		/// context is ready.
		/// </summary>
		private bool MoveNext()
		{
			// Check for a null column enumerator
			if (this.currentColumnEnumerator == null)
				return false;

			// Attempt to move to the next column in the band	
			bool	moved	= this.currentColumnEnumerator.MoveNext();

			if (moved)
			{
				// Attempt to create a context
				moved = this.CreateAutoSizeColumnContext();

				// If created we can continue at this point
				if (moved)
					return true;

				// Process the next column since we couldn't create a context
				return this.MoveNext();
			}

			// Attempt to move to the next band
			moved = this.currentBandEnumerator.MoveNext();

			// If successfull continue down the chain
			if(!moved)
				return false;

			this.currentColumnEnumerator = this.currentBandEnumerator.Current.columns.GetEnumerator();

			return this.MoveNext();
		}
		#endregion MoveNext

	}

	#endregion // AutoSizeAllColumnsContext Class
}
