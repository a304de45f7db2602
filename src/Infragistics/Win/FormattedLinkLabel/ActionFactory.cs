/*
 * Provides a snapshot action for the editor's undo history: it records the caret, pivot, scroll
 * delta and a clone of the value, and restoring it puts all four back. Before restoring, Perform
 * takes a fresh snapshot of the state it is about to overwrite and hands that back as the inverse.
 * ActionHistory can therefore move snapshots back and forth between its undo and redo stacks.
 */
#region Using Directives

using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSpellChecker;
using Infragistics.Win.Layout;
using Infragistics.Win.Design;

#endregion //Using Directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region ActionFactory Class

	internal class ActionFactory
	{
		/// <summary>
		/// The private constructor means the factory is never instantiated; it only holds nested
		/// action types.
		/// </summary>
		private ActionFactory( ) {}

		#region SnapshotAction Class

		/// <summary>
		/// CanPerform is unconditionally true, so the skip loop in ActionHistory never passes over
		/// a snapshot.
		/// </summary>
		internal class SnapshotAction : ActionHistory.ActionBase
		{
			private	int caretPos;
			private	int pivotPos;
			private	Point scrollDelta;
			private	ParsedFormattedTextValue value;

			#region Constructor

			private SnapshotAction( ActionHistory actionHistory, FormattedTextEditInfo editInfo )
				: base( actionHistory )
			{
				this.caretPos = editInfo.CaretPosition;
				this.pivotPos = editInfo.PivotPosition;
				this.scrollDelta = editInfo.ScrollDelta;
				this.value = editInfo.Value.Clone( );
			}

			#endregion //Constructor

			#region TakeSnapshot

			/// <summary>
			/// This is the only way to build a snapshot, because the constructor is private.
			/// </summary>
			internal static SnapshotAction TakeSnapshot( ActionHistory actionHistory, FormattedTextEditInfo editInfo )
			{
				return new SnapshotAction( actionHistory, editInfo );
			}

			#endregion //TakeSnapshot

			#region UI.Win.Formatted.Snapshot.CanPerform

			internal override bool CanPerform( object context )
			{
				return true;
			}

			#endregion //UI.Win.Formatted.Snapshot.CanPerform

			#region UI.Win.Formatted.Snapshot.Perform

			internal override bool Perform( object context,
				out ActionHistory.ActionBase undoAction )
			{
				undoAction = null;

				bool result = false;

				if ( this.CanPerform( context ) )
				{
					FormattedTextEditInfo editInfo = this.EditInfo;

					// The inverse is captured before anything is assigned, so it holds the state
					// being replaced. Taken afterwards, it would equal the restored state, and
					// undoing it would change nothing.
					undoAction = SnapshotAction.TakeSnapshot( this.ActionHistory, editInfo );

					// The four assignments run inside one atomic operation. The finally block ends
					// that operation even if a setter throws.
					editInfo.BeginAtomicOperation( );
					try
					{
						editInfo.Value = this.value;
						editInfo.CaretPosition = this.caretPos;
						editInfo.PivotPosition = this.pivotPos;
						editInfo.ScrollDelta = this.scrollDelta;

						result = true;
					}
					finally
					{
						editInfo.EndAtomicOperation( );
					}
				}
				return result;
			}

			#endregion //UI.Win.Formatted.Snapshot.Perform
		}

		#endregion //SnapshotAction Class	
	}

	#endregion //ActionFactory Class
}
