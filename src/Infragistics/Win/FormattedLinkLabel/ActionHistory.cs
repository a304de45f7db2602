/*
 * Keeps two bounded stacks of actions, undo and redo, for one FormattedTextEditInfo. PerformAction
 * runs an action, pushes the inverse it reports onto the undo stack and clears redo. Undo and Redo
 * pop from one stack, pass over entries that cannot run, perform one entry and push its inverse
 * onto the other stack. Both stacks are created on first use and set back to null when Clear
 * empties them. An action that succeeds but reports no inverse wipes the whole history.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSpellChecker;
using Infragistics.Win.Layout;
using Infragistics.Win.Design;

#endregion //Using Directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region ActionHistory Class

	internal class ActionHistory
	{
		#region Private Member Variables

		private FormattedTextEditInfo	editInfo;
		private ActionsCollection		undoActions;
		private ActionsCollection		redoActions;
		/// <summary>
		/// True only while PerformActionHelper is running an action. It is saved and restored
		/// around the call, so a nested call keeps the outer value.
		/// </summary>
		private bool					isPerformingAction;

		#endregion //Private Member Variables

		#region Constructor

		internal ActionHistory( FormattedTextEditInfo editInfo )
		{
			this.editInfo = editInfo;
		}

		#endregion //Constructor

		#region Properties

		#region EditInfo

		internal FormattedTextEditInfo EditInfo
		{
			get { return this.editInfo; }
		}

		#endregion //EditInfo

		#region UndoActions

		/// <summary>
		/// The stack is allocated lazily. HasUndoActions reads the field directly so that a query
		/// never creates an empty stack.
		/// </summary>
		private ActionsCollection UndoActions
		{
			get
			{
				if ( null == this.undoActions )
					this.undoActions = new ActionsCollection( );

				return this.undoActions;
			}
		}

		internal bool HasUndoActions
		{
			get { return null != this.undoActions && this.undoActions.Count > 0; }
		}

		/// <summary>
		/// Records an action without performing it, unlike PerformAction.
		/// </summary>
		internal void AddUndoAction( ActionBase action )
		{
			this.UndoActions.Push( action );

			// A new edit starts a new branch, so the redo snapshots of the old one are dropped.
			if ( null != this.redoActions )
				this.redoActions.Clear( );
		}

		#endregion //UndoActions

		#region RedoActions

		private ActionsCollection RedoActions
		{
			get
			{
				if ( null == this.redoActions )
					this.redoActions = new ActionsCollection( );

				return this.redoActions;
			}
		}

		internal bool HasRedoActions
		{
			get { return null != this.redoActions && this.redoActions.Count > 0; }
		}

		#endregion //RedoActions

		#region UndoActionOnQueue

		private ActionBase UndoActionOnQueue
		{
			get { return this.HasUndoActions ? this.UndoActions.Peek( ) : null; }
		}

		#endregion //UndoActionOnQueue

		#region RedoActionOnQueue

		private ActionBase RedoActionOnQueue
		{
			get { return this.HasRedoActions ? this.RedoActions.Peek( ) : null; }
		}

		#endregion //RedoActionOnQueue

		#endregion //Properties

		#region Methods

		#region Public

		#region CanUndo

		/// <summary>
		/// Only the top entry is checked. Undo can still succeed by skipping a top entry that
		/// cannot run, so a false result here does not mean Undo will fail.
		/// </summary>
		internal bool CanUndo( )
		{
			ActionBase action = this.UndoActionOnQueue;
			return null != action && action.CanPerform( null );
		}

		#endregion //CanUndo

		#region CanRedo

		internal bool CanRedo( )
		{
			ActionBase action = this.RedoActionOnQueue;
			return null != action && action.CanPerform( null );
		}

		#endregion //CanRedo

		#region Clear

		/// <summary>
		/// Each stack is cleared and nulled only when it holds entries; an empty stack stays
		/// allocated.
		/// </summary>
		internal void Clear( )
		{
			if ( null != this.undoActions && this.undoActions.Count > 0 )
			{
				this.undoActions.Clear( );
				this.undoActions = null;
			}

			if ( null != this.redoActions && this.redoActions.Count > 0 )
			{
				this.redoActions.Clear( );
				this.redoActions = null;
			}
		}

		#endregion //Clear

		#region IsPerformingAction

		internal bool IsPerformingAction
		{
			get { return this.isPerformingAction; }
		}

		#endregion //IsPerformingAction

		#region Undo

		/// <summary>
		/// The emptiness check guards against Pop on an empty stack, which would index at -1.
		/// </summary>
		internal bool Undo( )
		{
			if ( !this.HasUndoActions )
				return false;

			return this.UndoRedoHelper( null, this.UndoActions, this.RedoActions );
		}

		#endregion //Undo

		#region Redo

		internal bool Redo( )
		{
			if ( !this.HasRedoActions )
				return false;

			return this.UndoRedoHelper( null, this.RedoActions, this.UndoActions );
		}

		#endregion //Redo

		#region UndoRedoHelper

		/// <summary>
		/// xxStack is the source and yyStack receives the inverse. Every popped entry is discarded,
		/// even if Perform later fails. If no entry can run, the last one popped is still
		/// performed. For example, with stack [A, B, C] where C and B cannot run, both are dropped
		/// and A is performed because the loop stops once the stack is empty.
		/// </summary>
		private bool UndoRedoHelper( object actionContext,
			ActionsCollection xxStack, ActionsCollection yyStack )
		{
			ActionBase action = xxStack.Pop( );

			// Some actions can be conditional (e.g., if the bounds have changed,
			// we don't want to set the bounds to the snapshot. We would still like
			// to restore hte rest of the snapshot). If an action cannot be 
			// performed, get the next one and try again.
			while ( false == action.CanPerform( actionContext ) && xxStack.Count > 0 )
				action = xxStack.Pop( );

			return this.PerformActionHelper( actionContext, action, yyStack );
		}

		#endregion //UndoRedoHelper

		#region PerformActionHelper

		/// <summary>
		/// On success, a non-null inverse goes onto undoList. A null inverse clears both stacks
		/// instead, because nothing can reverse that step.
		/// </summary>
		private bool PerformActionHelper( object actionContext,
			ActionBase action,
			ActionsCollection undoList )
		{
			bool oldIsPerformingAction = this.isPerformingAction;
			this.isPerformingAction = true;
			try
			{
				ActionBase undoAction;

				bool result = action.Perform( actionContext, out undoAction );

				if ( result )
				{
					if ( null != undoAction )
						undoList.Push( undoAction );
					else
						this.Clear( );
				}

				return result;
			}
			finally
			{
				this.isPerformingAction = oldIsPerformingAction;
			}
		}

		#endregion //PerformActionHelper

		#region PerformAction

		/// <summary>
		/// A new action pushes its inverse onto the undo stack. A successful new action empties the redo stack.
		/// </summary>
		internal bool PerformAction( object actionContext, ActionBase action )
		{
			bool result = this.PerformActionHelper( actionContext, action, this.UndoActions );

			if ( result && null != this.redoActions )
				this.redoActions.Clear( );

			return result;
		}

		#endregion //PerformAction

		#endregion //Public

		#endregion //Methods

		#region ActionBase Abstract Class

		/// <summary>
		/// Each action belongs to a single history and reaches the edit info through it. Perform
		/// reports success and returns its inverse through the out parameter.
		/// </summary>
		internal abstract class ActionBase
		{
			private ActionHistory actionHistory;

			internal ActionBase( ActionHistory actionHistory )
			{
				if ( null == actionHistory )
					throw new ArgumentNullException( ); 

				this.actionHistory = actionHistory;
			}

			internal ActionHistory ActionHistory
			{
				get { return this.actionHistory; }
			}

			internal FormattedTextEditInfo EditInfo
			{
				get { return this.ActionHistory.EditInfo; }
			}

			abstract internal bool CanPerform( object context );
		
			abstract internal bool Perform( object context, out ActionBase undoAction );
		}

		#endregion //ActionBase Abstract Class	

		#region ActionsCollection Class

		/// <summary>
		/// A List used as a stack, with the top at the end. Peek and Pop on an empty collection
		/// index at -1 and throw.
		/// </summary>
		private class ActionsCollection
		{
			private List<ActionBase>	stack;
			private const int			MAX_ITEMS = 100;

			internal ActionsCollection( )
			{
				this.stack = new List<ActionBase>( );
			}

			internal void Push( ActionBase action )
			{
				this.stack.Add( action );

				// The stack is capped at MAX_ITEMS by dropping the oldest entry. Pushing a 101st
				// action removes index 0, leaving the newest 100.
				if ( this.Count > MAX_ITEMS )
					this.stack.RemoveAt( 0 );
			}

			internal ActionBase Peek( )
			{
				return this.stack[ this.Count - 1 ];
			}

			internal ActionBase Pop( )
			{
				ActionBase actionBase = this.Peek( );
				this.stack.RemoveAt( this.Count - 1 );
				return actionBase;
			}

			internal int Count
			{
				get { return this.stack.Count; }
			}

			internal void Clear( )
			{
				this.stack.Clear( );
			}
		}

		#endregion //ActionsCollection Class
	}

	#endregion //ActionHistory Class
}
