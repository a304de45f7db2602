using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Base class for delegate parameters that contain information about the
	/// UltraTreeCell and UltraTreeColumn that have been selected, active, or are about to become selected or active
	/// </summary>
	public abstract class CellEventArgs : EventArgs
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
		/// <param name="column">The column containing the cell</param>
		public CellEventArgs ( UltraTreeNode node, UltraTreeNodeColumn column )
		{
			// Node and column are stored without checks, so derived event args may be raised with
			// either one missing.
			this.node = node;
			this.column = column;
		}

		#endregion // Constructor...

		#region Properties...

		/// <summary>
		/// Returns the <b>UltraTreeNode</b> that contains the cell that has been activated, selected, or is about to become active or selected.
		/// Values can be null
		/// </summary>
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// Returns the <b>UltraTreeColumn</b> that contains the cell that has been activated, selected, or is about to become active or selected
		/// Values can be null
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// Returns the <b>UltraTreeCell</b> for the associated node and column.
		/// Value can be null
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get
			{
				// Returns null when the node or the column is missing, so handlers must check Cell
				// for null before using it.
				if ( null == this.node || null == this.Column )
					return null;

				return this.node.Cells[ this.column ];
			}
		}
		
		#endregion Properties

		private	UltraTreeNode	   node;
		private UltraTreeNodeColumn   column;
	}
}
