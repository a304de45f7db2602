using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Keeps the actions performed so they can be undone and redone. A derived class names the contexts its
	/// undo and redo run in and how many undo actions are kept.
	/// </summary>
	internal abstract class ActionHistory
	{
		private List<ActionBase> undoActions = new List<ActionBase>();
		private List<ActionBase> redoActions = new List<ActionBase>();
		private bool isPerformingAction;

		protected ActionHistory()
		{
		}

		/// <summary>
		/// The number of undo actions kept; 0 keeps them all.
		/// </summary>
		protected abstract int MaxUndoDepth { get; }

		/// <summary>
		/// The context handed to an action when it is undone.
		/// </summary>
		protected abstract object UndoContext { get; }

		/// <summary>
		/// The context handed to an action when it is redone.
		/// </summary>
		protected abstract object RedoContext { get; }

		internal bool CanUndo()
		{
			return this.undoActions.Count > 0 && this.undoActions[this.undoActions.Count - 1].CanPerform(this.UndoContext);
		}

		internal bool CanRedo()
		{
			return this.redoActions.Count > 0 && this.redoActions[this.redoActions.Count - 1].CanPerform(this.RedoContext);
		}

		internal bool IsPerformingAction
		{
			get { return this.isPerformingAction; }
		}

		internal void Clear()
		{
			this.undoActions.Clear();
			this.redoActions.Clear();
		}

		internal void ClearRedo()
		{
			this.redoActions.Clear();
		}

		internal bool Undo()
		{
			return this.UndoRedo(this.UndoContext, this.undoActions, this.redoActions);
		}

		internal bool Redo()
		{
			return this.UndoRedo(this.RedoContext, this.redoActions, this.undoActions);
		}

		/// <summary>
		/// Performs a new action: its undo action is kept and the redo actions are dropped.
		/// </summary>
		internal bool PerformAction(object context, ActionBase action)
		{
			bool result = this.Perform(context, action, this.undoActions);

			if (result)
				this.redoActions.Clear();

			return result;
		}

		private bool UndoRedo(object context, List<ActionBase> from, List<ActionBase> to)
		{
			while (from.Count > 0)
			{
				ActionBase action = from[from.Count - 1];
				from.RemoveAt(from.Count - 1);

				if (action.CanPerform(context))
					return this.Perform(context, action, to);
			}

			return false;
		}

		private bool Perform(object context, ActionBase action, List<ActionBase> undoList)
		{
			bool wasPerforming = this.isPerformingAction;
			this.isPerformingAction = true;

			try
			{
				ActionBase undoAction;

				if (!action.Perform(context, out undoAction))
					return false;

				if (undoAction != null)
				{
					undoList.Add(undoAction);

					int maxDepth = this.MaxUndoDepth;
					if (maxDepth > 0 && undoList.Count > maxDepth)
						undoList.RemoveAt(0);
				}
				else
					this.Clear();

				return true;
			}
			finally
			{
				this.isPerformingAction = wasPerforming;
			}
		}

		/// <summary>
		/// An action that an <see cref="ActionHistory"/> performs, undoes and redoes.
		/// </summary>
		internal abstract class ActionBase
		{
			private ActionHistory actionHistory;

			protected ActionBase(ActionHistory actionHistory)
			{
				if (actionHistory == null)
					throw new ArgumentNullException("actionHistory");

				this.actionHistory = actionHistory;
			}

			internal ActionHistory ActionHistory
			{
				get { return this.actionHistory; }
			}

			internal abstract bool CanPerform(object context);

			internal abstract bool Perform(object context, out ActionBase undoAction);
		}
	}
}
