using System;
using System.Collections.Generic;


namespace Infragistics.Win.UltraWinGrid
{
	#region ActionHistory
	/// <summary>
	/// ActionHistory is used to keep track of operations that are performed on cells in a grid.
	/// ActionHistory sits behind Undo/Redo/Cut/Copy/Paste function of the grid. Each
	/// grid has one ActionHistory.
	/// ActionHistory holds a history of 100 actions performed in the grid.
	/// For an action to be performed, it has to be wrapped in an object
	/// that implements ActionHistory.ActionBase. Copy operation
	/// may not be wrapped because it doesn't cause a change to the grid. Cut, Paste,
	/// and editing operations are wrapped.
	/// </summary>
	/// <remarks>
	/// <para class="body"> 
	/// Undo on any operation does a reverse operation. For example, for edit operations, undo
	/// just go back to the old value. For paste, undo removes what is pasted and restores
	/// what was on the cell before the paste.
	/// </para>
	/// </remarks>
	internal class ActionHistory
	{
		#region MultiCellOperationInfo

		/// <summary>
		/// Shared with the actions, which reach the layout and grid through it.
		/// </summary>
		private MultiCellOperationInfo multiCellOperationInfo;
		#endregion MultiCellOperationInfo

		#region ActionsCollection

		private class ActionsCollection
		{
			/// <summary>
			/// Oldest entries are dropped once the count goes past this, so at most 100 undo and
			/// 100 redo entries are ever kept.
			/// </summary>
			private const int MAX_ITEMS = 100;
			private List<ActionBase> stack;

			/// <summary>
			/// Create a instance of ActionHistory.ActionsCollection
			/// </summary>
			internal ActionsCollection()
			{
				stack = new List<ActionBase>();
			}

			#region methods

			internal void Push(ActionBase action)
			{
				// The list's end is the top of the stack. On the 101st push, index 0, the oldest
				// action, is removed and the count goes back to 100.
				stack.Add(action);

				if (Count > MAX_ITEMS)
				{
					stack.RemoveAt(0);
				}
			}

			internal ActionBase Peek()
			{
				// Throws when the stack is empty; callers check Count or
				// HasUndoActions/HasRedoActions first.
				return stack[Count - 1];
			}

			internal ActionBase Pop()
			{
				ActionBase retVal = Peek();
				stack.RemoveAt(Count - 1);

				return retVal;
			}

			#endregion methods

			#region properties

			internal int Count
			{
				get
				{
					return stack.Count;
				}
			}

			internal void Clear()
			{
				stack.Clear();
			}

			#endregion properties
		}

		#endregion ActionsCollection

		#region Member Variables

		private ActionsCollection undoActions;
		private ActionsCollection redoActions;
		private bool isPerformingAction;

		#endregion Member Variables

		#region Constructor
		internal ActionHistory(MultiCellOperationInfo multiCellOperationInfo)
		{
			this.multiCellOperationInfo = multiCellOperationInfo;
		}
		#endregion Constructor

		#region Properties

		internal MultiCellOperationInfo MultiCellOperationInfo
		{
			get { return this.multiCellOperationInfo; }
		}

		/// <summary>
		/// Retrieves the Layout from the MultiCellOperationInfo.
		/// </summary>
		internal UltraGridLayout Layout
		{
			get { return this.MultiCellOperationInfo.Layout; }
		}

		#region Undo Property Region

		/// <summary>
		/// Created lazily. Clear sets both stacks back to null, so HasUndoActions and
		/// HasRedoActions test the field and not the property, which would create a stack.
		/// </summary>
		private ActionsCollection UndoActions
		{
			get
			{
				if (undoActions == null)
				{
					undoActions = new ActionsCollection();
				}
				return undoActions;
			}
		}

		private bool HasUndoActions
		{
			get
			{
				if (undoActions != null)
				{
					return undoActions.Count > 0;
				}
				return false;
			}
		}

		#endregion Undo Property Region

		#region Redo Property Region

		private ActionsCollection RedoActions
		{
			get
			{
				if (redoActions == null)
				{
					redoActions = new ActionsCollection();
				}
				return redoActions;
			}
		}

		private bool HasRedoActions
		{
			get
			{
				if (redoActions != null)
				{
					return redoActions.Count > 0;
				}
				return false;
			}
		}
		#endregion Redo Property Region

		#region Undo/Redo ActionBase
		private ActionBase UndoActionOnQueue
		{
			get
			{
				if (!HasUndoActions)
					return null;

				return UndoActions.Peek();
			}
		}

		private ActionBase RedoActionOnQueue
		{
			get
			{
				if (!HasRedoActions)
					return null;

				return RedoActions.Peek();
			}
		}

		#region CanUndo
		internal bool CanUndo()
		{
			ActionBase undoAction = UndoActionOnQueue;

			if (undoAction != null)
				return undoAction.CanPerform(new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Undo));

			return false;
		}
		#endregion CanUndo
	
		#region CanRedo
		internal bool CanRedo()
		{
			ActionBase redoAction = RedoActionOnQueue;

			if (redoAction != null)
				return redoAction.CanPerform(new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Redo));

			return false;
		}
		#endregion CanRedo

		#region Clear
		internal void Clear()
		{
			if (HasUndoActions)
			{
				UndoActions.Clear();
				// Nulled after clearing so the next use creates a fresh stack.
				undoActions = null;
			}

			if ( this.HasRedoActions )
			{
				RedoActions.Clear();
				redoActions = null;
			}
		}
		#endregion Clear

		#region IsPerformingAction
		internal bool IsPerformingAction
		{
			get { return this.isPerformingAction; }
		}
		#endregion IsPerformingAction

		#region Undo
		internal bool Undo()
		{
			if (HasUndoActions)
			{
				return this.UndoRedoHelper
					(new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Undo),
					this.UndoActions,
					this.RedoActions);
			}
			return false;
		}
		#endregion Undo

		#region Redo
		internal bool Redo()
		{
			if (HasRedoActions)
			{
				return this.UndoRedoHelper
					(new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Redo),
					this.RedoActions,
					this.UndoActions);
			}
			return false;
		}
		#endregion Redo

		#region UndoRedoHelper
		private bool UndoRedoHelper(object actionContext, ActionsCollection xxStack, ActionsCollection yyStack)
		{
			// Pops until an action can run or the stack is empty. Skipped actions are thrown away
			// for good. When every action fails, the last one popped is still passed on, and its
			// Perform decides the result.
			ActionBase action = xxStack.Pop();
			while (!action.CanPerform(actionContext) && xxStack.Count > 0)
			{
				action = xxStack.Pop();
			}

			// The inverse goes on the other stack: an undo feeds redo, and a redo feeds undo.
			return this.PerformActionHelper(actionContext, action, yyStack);
		}
		#endregion UndoRedoHelper
		#endregion Undo/Redo ActionBase

		#region ActionBase methods

		#region PerformActionHelper

		private bool PerformActionHelper(object actionContext, ActionBase action, ActionsCollection undoList)
		{
			// The old flag is saved and put back in finally, so a nested perform does not clear
			// the flag of the outer one, and an exception cannot leave the flag set.
			bool originalIsPerformingAction = this.isPerformingAction;

			this.isPerformingAction = true;

			try
			{
				ActionBase undoAction;
				bool retVal = action.Perform(actionContext, out undoAction);
				if (retVal)
				{
					if (undoAction != null)
					{
						undoList.Push(undoAction);
					}
					else
					{  //This is a special case where the opeartion was performed, but does not support Undo
						//After performing such an operation you can't Undo/Redo
						this.Clear();
					}
				}

				return retVal;
			}
			finally
			{
				this.isPerformingAction = originalIsPerformingAction;
			}
		}
		#endregion PerformHelper

		#region PerformAction

		internal bool PerformAction(object actionContext, ActionBase action)
		{
			// A fresh user action goes to the undo stack. Once it runs, the redo stack is cleared.
			bool retVal = this.PerformActionHelper(actionContext, action, this.UndoActions);
			if (retVal && this.HasRedoActions)
				this.RedoActions.Clear();
			return retVal;
		}

		#endregion  PerformAction

		#endregion ActionBase methods

		#endregion Properties

		#region Nested Classes

		#region ActionBase

		/// <summary>
		/// The base class for objects that are used within the ActionHistory.
		/// </summary>
		internal abstract class ActionBase
		{
			#region Fields

			private ActionHistory actionHistory;
			private bool checkForReadOnlyCells = true;

			#endregion Fields

			#region Constructor
			internal ActionBase(ActionHistory actionHistory)
			{
				// Every action needs a history, since Layout and the grid are reached through it.
				GridUtils.ValidateNull(actionHistory);

				this.actionHistory = actionHistory;
			}

			#endregion Constructor

			#region Properties

			#region ActionHistory

			internal ActionHistory ActionHistory
			{
				get { return this.actionHistory; }
			}
			#endregion ActionHistory

			#region Layout

			internal UltraGridLayout Layout
			{
				get
				{
					return this.ActionHistory.Layout;
				}
			}
			#endregion Layout

			#region CheckForReadOnlyCells

			/// <summary>
			/// [PRIVATE] Boolean property that determines whether checks should be made on each cell
			/// within a MultiCellValuesAction to ensure it is not readonly before trying to change it.
			/// </summary>
			/// <remarks>
			/// NOTE: this property only applies if the ActionBase is a MultiCellValuesAction. It is ignored for
			/// all other actions such as the SingleCellValueAction.
			/// </remarks>
			internal bool CheckForReadOnlyCells
			{
				get
				{
					return this.checkForReadOnlyCells;
				}
				set
				{
					this.checkForReadOnlyCells = value;
				}
			}
			#endregion CheckForReadOnlyCells

			#endregion Properties

			#region Methods

			#region Abstract Methods

			internal abstract bool CanPerform(object context);
			internal abstract bool Perform(object context, out ActionBase undoAction);

			#endregion Abstract Methods

			#endregion Methods
		}

		#endregion ActionBase

		#endregion Nested Classes
	}

	#endregion ActionHistory

	#region ActionFactory
	/// <summary>
	/// Create an action factory to hold various kind of actions that occur on a cell.  When all you are
	/// ever interested in is one cell, you want to use SingleCellValueAction. But if you deal with
	/// multiple cells, MultiCellValuesAction is what you want to use.
	/// </summary>
	internal class ActionFactory
	{
		#region Constructor

		private ActionFactory()
		{
		}

		#endregion Constructor

		#region Nested Classes

		#region SingleCellValueAction

		/// <summary>
		/// Create a instance of single cell value action 
		/// </summary>
		internal class SingleCellValueAction : ActionHistory.ActionBase
		{
			#region Fields
			private UltraGridCell cell;
			private object value;
			private bool dontExitEditMode;

			#endregion Fields

			#region Constructor
			internal SingleCellValueAction(ActionHistory actionHistory, UltraGridCell cell, object newVal)
				: base(actionHistory)
			{
				GridUtils.ValidateNull(cell);
				this.cell = cell;
				this.value = newVal;
			}
			#endregion Constructor

			#region Properties

			internal bool DontExitEditMode
			{
				get { return this.dontExitEditMode; }
				set { this.dontExitEditMode = value; }
			}

			#endregion Properties

			#region Methods

			private MultiCellValuesAction CreateMultiCellValueAction()
			{
				UltraGridCell activeCell = this.cell;
				object dataValue = this.value;

				// Wraps the single cell as a 1 by 1 block, so undo and redo of one cell run the
				// same events, update mode and error handling as a multi cell paste.
				MultiCellOperationInfo.CellsCollection cellsCollection = new MultiCellOperationInfo.CellsCollection(this.Layout, new UltraGridCell[] { activeCell }, 1, 1);
				MultiCellOperationInfo.CellValuesCollection cellValues =
					new MultiCellOperationInfo.CellValuesCollection(cellsCollection);


				MultiCellOperationInfo.CellValueHolder valueHolder = cellValues[activeCell];
				valueHolder.Value = dataValue;
				// The stored value is already a data value, so it must not be parsed as display
				// text again.
				valueHolder.IsValueDisplayText = false;

				return new MultiCellValuesAction(this.ActionHistory, cellValues);
			}

			#region CanPerform
			internal override bool CanPerform(object context)
			{
				return ActionFactory.MultiCellValuesAction.CanPerform(context, this.cell);
			}
			#endregion CanPerform

			#region Perform
			internal override bool Perform(object context, out ActionHistory.ActionBase undoAction)
			{
				undoAction = null;

				bool retVal = false;

				if (this.CanPerform(context))
				{
					// The inverse records the cell's current value before it is changed. It is
					// built before the change is tried, so it is returned even when the set fails;
					// the caller pushes it only when retVal is true.
					undoAction = new SingleCellValueAction(this.ActionHistory, this.cell, this.cell.Value);
					undoAction.CheckForReadOnlyCells = this.CheckForReadOnlyCells;

					if (context is MultiCellOperationInfo.MultiCellOperationContext)
					{
						MultiCellValuesAction action = this.CreateMultiCellValueAction();
						action.CheckForReadOnlyCells = this.CheckForReadOnlyCells;

						ActionHistory.ActionBase temp;
						// The inverse from the multi cell action is thrown away; the single cell
						// inverse above is the one kept.
						retVal = action.Perform(context, out temp);
					}
					else
						retVal = this.cell.SetValueInternal(this.value, false, false);

					// A filter row cell is applied here only when not in edit mode, so filters are
					// not applied again on each keystroke while the user is typing.
					if (this.cell != null && this.cell.IsFilterRowCell)
					{
						UltraGridFilterCell filterCell = (UltraGridFilterCell)this.cell;
						if (!filterCell.IsInEditMode)
						{
							filterCell.ApplyFilters();
						}
					}
				}

				return retVal;
			}
			#endregion Perform
			#endregion Methods
		}

		#endregion SingleCellValueAction

		#region MultiCellValuesAction

		/// <summary>
		/// This method needs a multicell values for the undo actions
		/// </summary>
		internal class MultiCellValuesAction : ActionHistory.ActionBase
		{
			#region Fields

			private MultiCellOperationInfo.CellValuesCollection cellValues;

			#region LastRow_RowInitializeSuspended

			UltraGridRow lastRow_InitializeRowSuspended;

			#endregion LastRow_RowInitializeSuspended

			#endregion Fields

			#region Constructor
			/// <summary>
			/// Creates an instance of the MultiCellValues Action.
			/// </summary>
			/// <param name="actionHistory"></param>
			/// <param name="cellValues"></param>
			internal MultiCellValuesAction(ActionHistory actionHistory, MultiCellOperationInfo.CellValuesCollection cellValues)
				: base(actionHistory)
			{
				this.cellValues = cellValues;
			}

			#endregion Constructor

			#region Methods

			#region IsCellDeleted
			internal static bool IsCellDeleted(UltraGridCell cell)
			{
				// A cell counts as deleted when it or its row is disposed, for example after the
				// row was removed following the recorded action.
				return cell.Disposed || cell.Row.Disposed;
			}
			#endregion IsCellDeleted

			#region CanPerform
			internal static bool CanPerform(object context, UltraGridCell cell)
			{
				if (IsCellDeleted(cell))
					return false;

				if (context is MultiCellOperationInfo.MultiCellOperationContext)
				{
					MultiCellOperation operation = ((MultiCellOperationInfo.MultiCellOperationContext)context).operationBeingPerformed;

					// Only Undo and Redo are tested against the band's allowed operations; any
					// other operation passes, as long as the cell is not deleted.
					if ((operation == MultiCellOperation.Undo ||
					    operation == MultiCellOperation.Redo) &&
					    !cell.Band.IsMultiCellOperationAllowed(operation)) 
						return false;
				}

				return true;
			}
			#endregion CanPerform

			#region CanPerform (IUndo/Redo Methods)
			internal override bool CanPerform(object context)
			{
				// Runnable when at least one cell is still usable; deleted cells are skipped later
				// in Perform.
				foreach (UltraGridCell cell in this.cellValues.Cells)
				{
					if (CanPerform(context, cell))
						return true;
				}

				return false;
			}
			#endregion CanPerform

			#region FireError


			private void FireError(MultiCellOperationErrorInfo errorInfo)
			{
				UltraGrid grid = this.Layout.Grid as UltraGrid;

				if (grid != null)
					grid.InternalHandleMultiCellOperationError(errorInfo, false);
			}

			#endregion FireError

			#region SetCellValueHelper
			private bool SetCellValueHelper(
				MultiCellOperationInfo.MultiCellOperationContext context,
				UltraGridCell cell,
				object value,
				out MultiCellOperationErrorInfo errorInfo)
			{
				errorInfo = null;

				try
				{
					bool retVal = cell.SetValueInternal(value, true, false, true);

					// Only a set that succeeded tells the rows collection that the user changed
					// the value.
					if (retVal && null != cell.Row && null != cell.Row.ParentCollection)
						cell.Row.ParentCollection.OnUserModifiedCellValue(cell);

					return retVal;
				}
				catch (Exception e)
				{
					errorInfo = new MultiCellOperationErrorInfo(
						context.operationBeingPerformed, cell, e, null, 
						!this.IsLastCell(cell));
					this.FireError(errorInfo);
				}

				return false;
			}
			#endregion SetCellValueHelper

			#region IsLastCell
			private bool IsLastCell(UltraGridCell cell)
			{
				return null != cell && cell == this.cellValues.Cells.LastCell;
			}
			#endregion IsLastCell

			#region UpdateRowHelper
			private bool UpdateRowHelper
				(
				MultiCellOperationInfo.MultiCellOperationContext context,
				UltraGridCell lastCell,
				UltraGridCell currCell,
				UpdateMode updateMode,
				out MultiCellOperationErrorInfo errorInfo
				)
			{
				bool retVal = true;
				errorInfo = null;

				UltraGridRow lastRow = lastCell == null ? null : lastCell.Row;
				UltraGridRow currRow = currCell == null ? null : currCell.Row;

				DataErrorInfo updateErrorInfo = null;
				UltraGridCell errorCell = null;

				// If update mode is set to onchage or onchangeorlostfocus then try to update the
				// row on cell mode.
				if (updateMode == UpdateMode.OnCellChangeOrLostFocus ||
					updateMode == UpdateMode.OnCellChange)
				{
					if (currRow != null)
					{
						retVal = currRow.Update(out updateErrorInfo);

						if (updateErrorInfo != null)
							errorCell = currCell;
					}
				}
				else
				{
					// Leaving a row commits it under OnRowChange modes. On the final call currCell
					// is null, and lastRow is committed only if the operation spanned at least two
					// rows or lastRow is not the active row, so a single cell edit in the active
					// row keeps it open for editing.
					if (lastRow != currRow && lastRow != null && (currRow != null || cellValues.Cells.RowCount >= 2 || !lastRow.IsActiveRow))
					{
						if (UpdateMode.OnRowChange == updateMode || UpdateMode.OnRowChangeOrLostFocus == updateMode)
						{
							retVal = lastRow.Update(out updateErrorInfo);

							if (updateErrorInfo != null)
								errorCell = lastCell;
						}
					}

					// InitializeRow is held back for the row being written and fired once when the
					// loop moves to another row, not once per cell. The tmp copy clears the field
					// before the event fires, so a handler that reenters sees no suspended row.
					if (this.lastRow_InitializeRowSuspended != currRow)
					{
						if (null != lastRow_InitializeRowSuspended)
						{
							UltraGridRow tmp = lastRow_InitializeRowSuspended;
							lastRow_InitializeRowSuspended = null;
							tmp.Layout.ResumeInitializeRowFor(tmp);
							tmp.FireInitializeRow();
						}

						if (null != currRow)
						{
							bool resume = currRow.Layout.SuspendInitializeRowFor(currRow);

							// The row is remembered only if this call did the suspending; when
							// true, the row was already suspended and this code does not resume
							// it.
							if (!resume) lastRow_InitializeRowSuspended = currRow;
						}
					}
				}

				if (updateErrorInfo != null)
				{
					errorInfo = new MultiCellOperationErrorInfo( 
						context.operationBeingPerformed, errorCell, null, updateErrorInfo, 
						null != currCell && !this.IsLastCell(currCell) );
					
					this.FireError(errorInfo);
				}

				return retVal;
			}
			#endregion UpdateRowHelper

			#region Perform

			internal override bool Perform(object contextParam, out ActionHistory.ActionBase undoActionParam)
			{
				undoActionParam = null;

				MultiCellOperationInfo.MultiCellOperationContext context =
					(MultiCellOperationInfo.MultiCellOperationContext)contextParam;

				UltraGrid grid = this.Layout.Grid as UltraGrid;
				if (grid == null || !this.CanPerform(context))
					return false;

				#region Fire BeforeMultiCellOperation

				BeforeMultiCellOperationEventArgs e = new BeforeMultiCellOperationEventArgs(context.operationBeingPerformed, this.cellValues);
				grid.FireEvent(GridEventIds.BeforeMultiCellOperation, e);

				if (e.Cancel)
					return false;

				#endregion Fire BeforeMultiCellOperation

				// The current values are captured before any cell changes; they become the inverse
				// action.
				MultiCellOperationInfo.CellValuesCollection undoCells = MultiCellOperationInfo.GetCellValues(this.cellValues.Cells);
				MultiCellValuesAction undoAction = new MultiCellValuesAction(this.ActionHistory, undoCells);
				undoActionParam = undoAction;

				UltraGridCell activeCell;

				// Cells from activeCell on are never set: the loop stops there. A failed
				// conversion ends the whole operation before anything changes.
				if (!this.cellValues.ConvertToDataValue(context, out activeCell, this.CheckForReadOnlyCells))
					return false;
				List<UltraGridCell> cellsTemp = new List<UltraGridCell>();

				MultiCellOperationErrorInfo errorInfo = null;

				UpdateMode updateMode = grid.UpdateMode;
				UltraGridCell lastUpdCell = null;
				bool moveActiveCellToLastCellBefore = false;

				if (MultiCellOperation.Paste == context.operationBeingPerformed ||
					MultiCellOperation.Redo == context.operationBeingPerformed ||
					MultiCellOperation.Undo == context.operationBeingPerformed)
				{
					UltraGridCell gridActiveCell = grid.ActiveCell;

					// When the grid's active cell is outside the affected range, the first changed
					// cell is activated so the user sees where the change landed.
					if (null == gridActiveCell || !this.cellValues.Exists(gridActiveCell))
						moveActiveCellToLastCellBefore = true;
				}

				// Iterate over the cells and set the values.
				//
				foreach (UltraGridCell cell in this.cellValues.Cells)
				{
					if (cell == activeCell)
						break;

					if (!IsCellDeleted(cell))
					{
						MultiCellOperationInfo.CellValueHolder valueHolder = this.cellValues[cell];

						if (!valueHolder.Ignore && !valueHolder.HasConversionError)
						{
							if (!cell.Column.IgnoreMultiCellOperationResolved)
							{
								// There's no need to set the value if the value is the same as the cell value.
								//
								bool success = valueHolder.HasSameValue || this.SetCellValueHelper( context, cell, valueHolder.Value, out errorInfo );

								if (success)
								{
									cellsTemp.Add(cell);

									if (null == lastUpdCell && moveActiveCellToLastCellBefore)
										cell.Activate();

									UpdateRowHelper(context, lastUpdCell, cell, updateMode, out errorInfo);
									lastUpdCell = cell;
								}

								if (null != errorInfo)
								{
									#region Fire Error

									if (MultiCellOperationErrorInfo.ErrorAction.ClearCellAndContinue == errorInfo.Action)
									{
										object defaultValue = MultiCellOperationInfo.CellValuesCollection.GetColumnDefaultValue(cell);
										// This compares references, so a boxed default equal in
										// value to the failed one is still written once.
										if (defaultValue != valueHolder.Value)
										{
											MultiCellOperationErrorInfo newErrorInfo;
											this.SetCellValueHelper(context, cell, defaultValue, out newErrorInfo);

											if (null != newErrorInfo)
												errorInfo = newErrorInfo;
										}
									}

									if (MultiCellOperationErrorInfo.ErrorAction.Revert == errorInfo.Action)

										// Break cause processed the errors what errors have occurred to this point.
										break;
									else if (MultiCellOperationErrorInfo.ErrorAction.Stop == errorInfo.Action)

										// Just break to abort the rest of the operation.
										break;

									#endregion Fire Error
								}
							}
						}
					}
				}

				// Nothing was changed, so no inverse is pushed.
				if (cellsTemp.Count <= 0)
					return false;

				if (null != lastUpdCell)
				{
					// Update the lastRow
					if ( null == errorInfo || MultiCellOperationErrorInfo.ErrorAction.Revert != errorInfo.Action )
						UpdateRowHelper(context, lastUpdCell, null, updateMode, out errorInfo);
				}

				if (null != errorInfo && MultiCellOperationErrorInfo.ErrorAction.Revert == errorInfo.Action)
				{
					foreach (UltraGridCell undoCell in cellsTemp)
					{
						// Revert all the changes made.
						//
						MultiCellOperationInfo.CellValueHolder valueHolder = undoAction.cellValues[undoCell];
						// Revert writes back the captured original values for the cells changed so
						// far, and the action then reports failure.
						undoCell.SetValueInternal(valueHolder.Value, true, true);
					}

					return false;
				}


				// Check which cells we actually changed, and changed to what.  Remove all 
				// non-existent cells and non-changed cells from undoCells
				//
				foreach (UltraGridCell cell in undoAction.cellValues.Cells)
					undoAction.cellValues[cell].Ignore = true;

				foreach (UltraGridCell cell in cellsTemp)
					undoAction.cellValues[cell].Ignore = false;

				if ( MultiCellOperation.Paste == context.operationBeingPerformed ||
					MultiCellOperation.Redo == context.operationBeingPerformed ||
					MultiCellOperation.Undo == context.operationBeingPerformed )
					this.ActionHistory.MultiCellOperationInfo.ScrollAndSelect( cellsTemp, true, 1 == cellsTemp.Count );

				return true;
			}
			#endregion Perform

			#endregion Methods
		}

		#endregion MultiCellValuesAction

		#endregion Nested Classes
	}
	#endregion ActionFactory
}
