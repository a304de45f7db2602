/*
 * Two jobs live here: saving the tree's layout into its settings, and carrying out keyboard-style
 * actions relative to the active node. SaveComponentSettings writes the layout to a memory stream
 * and stores the bytes in either the XML or the binary slot of Settings. PerformAction maps each
 * action to a node operation and sends every node move through MoveToNode, which activates first
 * and selects afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree
	{
		#region SaveComponentSettings

		/// <summary>
		/// Saves the tree's layout in the application settings, in the format of <see cref="SaveSettingsFormat"/>.
		/// </summary>
		public void SaveComponentSettings( )
		{
			// The stream is disposed at the end of this block, so its bytes are copied out with
			// ToArray while it is still open.
			using ( MemoryStream stream = new MemoryStream( ) )
			{
				if ( SaveSettingsFormat.Xml == this.saveSettingsFormat )
				{
					this.SaveAsXml( stream );
					// The XML text is decoded from the stream's bytes as UTF-8; this branch sets
					// only XmlData and leaves BinaryData as it was.
					this.Settings.XmlData = Encoding.UTF8.GetString( stream.ToArray( ) );
				}
				else
				{
					this.SaveAsBinary( stream );
					this.Settings.BinaryData = stream.ToArray( );
				}
			}

			this.Settings.Save( );
		}

		#endregion SaveComponentSettings

		#region PerformAction

		/// <summary>
		/// Performs the action on the active node, or from it to another node: moving the active node (and the
		/// selection with it, unless the action says NoSelect; with Shift the selection is extended, with Ctrl
		/// it is left), expanding and collapsing, checking, selecting, editing and moving between cells.
		/// Returns false when the action was not performed.
		/// </summary>
		public bool PerformAction( UltraTreeAction action, bool shiftKeyDown, bool ctlKeyDown )
		{
			UltraTreeNode activeNode = this.ActiveNode;

			switch ( action )
			{
				case UltraTreeAction.NextNode:
					// With no active node, both NextNode and PrevNode start from the first visible
					// node instead of failing.
					return this.MoveToNode( null == activeNode ? this.FirstVisibleNode : activeNode.NextVisibleNode, true, shiftKeyDown, ctlKeyDown );
				case UltraTreeAction.NextNodeNoSelect:
					// The NoSelect forms pass false for select and drop the Shift and Ctrl flags,
					// so only the active node moves.
					return this.MoveToNode( null == activeNode ? this.FirstVisibleNode : activeNode.NextVisibleNode, false, false, false );
				case UltraTreeAction.PrevNode:
					return this.MoveToNode( null == activeNode ? this.FirstVisibleNode : activeNode.PrevVisibleNode, true, shiftKeyDown, ctlKeyDown );
				case UltraTreeAction.PrevNodeNoSelect:
					return this.MoveToNode( null == activeNode ? this.FirstVisibleNode : activeNode.PrevVisibleNode, false, false, false );
				case UltraTreeAction.FirstNode:
					return this.MoveToNode( this.FirstVisibleNode, true, shiftKeyDown, ctlKeyDown );
				case UltraTreeAction.FirstNodeNoSelect:
					return this.MoveToNode( this.FirstVisibleNode, false, false, false );
				case UltraTreeAction.LastNode:
					return this.MoveToNode( this.LastVisibleNode, true, shiftKeyDown, ctlKeyDown );
				case UltraTreeAction.LastNodeNoSelect:
					return this.MoveToNode( this.LastVisibleNode, false, false, false );
				case UltraTreeAction.ParentNode:
					// Fails when there is no active node; a null Parent also yields false through
					// MoveToNode.
					return null != activeNode && this.MoveToNode( activeNode.Parent, true, shiftKeyDown, ctlKeyDown );
				case UltraTreeAction.ExpandNode:
					if ( null == activeNode || activeNode.Expanded )
						return false;
					activeNode.Expanded = true;
					// Returns the value read back after setting it, so the result is false when
					// the node did not stay expanded.
					return activeNode.Expanded;
				case UltraTreeAction.CollapseNode:
					if ( null == activeNode || !activeNode.Expanded )
						return false;
					activeNode.Expanded = false;
					return !activeNode.Expanded;
				case UltraTreeAction.ExpandAllNode:
					if ( null == activeNode )
						return false;
					activeNode.ExpandAll( );
					return true;
				case UltraTreeAction.ToggleCheckbox:
					if ( null == activeNode )
						return false;
					// Checked becomes Unchecked, while Unchecked and Indeterminate both become
					// Checked.
					activeNode.CheckedState = CheckState.Checked == activeNode.CheckedState ? CheckState.Unchecked : CheckState.Checked;
					return true;
				case UltraTreeAction.CheckOptionButton:
					// A node that is already checked counts as not performed, so repeating the
					// action returns false.
					if ( null == activeNode || CheckState.Checked == activeNode.CheckedState )
						return false;
					activeNode.CheckedState = CheckState.Checked;
					return true;
				case UltraTreeAction.ToggleSelection:
					return null != activeNode && this.SelectNode( activeNode, false, true );
				case UltraTreeAction.SelectActiveNode:
					return null != activeNode && this.SelectNode( activeNode, shiftKeyDown, false );
				case UltraTreeAction.ClearAllSelectedNodes:
					this.SelectedNodes.Clear( );
					return true;
				case UltraTreeAction.EnterEditMode:
					if ( null == activeNode || activeNode.IsEditing )
						return false;
					activeNode.BeginEdit( );
					return activeNode.IsEditing;
				case UltraTreeAction.ExitEditMode:
				case UltraTreeAction.ExitEditModeAndSave:
					if ( null == activeNode || !activeNode.IsEditing )
						return false;
					// EndEdit receives true for ExitEditMode and false for ExitEditModeAndSave.
					activeNode.EndEdit( UltraTreeAction.ExitEditMode == action );
					return true;
				case UltraTreeAction.NextCell:
					return this.PerformActionNextCell( );
				case UltraTreeAction.PreviousCell:
					return this.PerformActionPreviousCell( );
			}

			// Any action not handled by the switch is reported as not performed.
			return false;
		}

		private bool MoveToNode( UltraTreeNode node, bool select, bool shiftKeyDown, bool ctlKeyDown )
		{
			// Selection happens only after SetActiveNode succeeds; a null node or a refused
			// activation leaves the selection untouched and returns false.
			if ( null == node || !this.SetActiveNode( node, true ) )
				return false;

			if ( select )
				this.SelectNode( node, shiftKeyDown, ctlKeyDown );

			return true;
		}

		#endregion PerformAction

		#region DirtyVisibleNodesManager

		/// <summary>
		/// Marks the visible nodes to be gathered again before they are next used.
		/// </summary>
		internal void DirtyVisibleNodesManager( )
		{
			this.VisibleNodesManager.IsDirty = true;
		}

		#endregion DirtyVisibleNodesManager
	}
}
