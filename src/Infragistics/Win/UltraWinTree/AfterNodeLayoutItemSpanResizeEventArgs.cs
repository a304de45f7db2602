using System;

namespace Infragistics.Win.UltraWinTree
{   
    /// <summary>
    /// Arguments for the AfterNodeLayoutItemSpanResizeEventHandler.
    /// </summary>
	public class AfterNodeLayoutItemSpanResizeEventArgs : EventArgs
	{
		#region Private Variable

		private UltraTreeNode node;
		private UltraTreeNodeColumn column;

		#endregion // Private Variables

		#region Constructor...

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="node">The node being resized</param>
		/// <param name="column">The nodes column being resized; can not be null</param>
		public AfterNodeLayoutItemSpanResizeEventArgs(UltraTreeNode node, UltraTreeNodeColumn column)
		{
			// Only the column is required; a null node is allowed and marks a resize that happened
			// on a column label rather than on a node's cell.
			if (column == null) 
				throw new ArgumentNullException("column");

			this.node = node;
			this.column = column;
		}

		#endregion // Constructor...

		#region Public Properties

		/// <summary>
		/// Gets the column being resized
		/// </summary>
		public UltraTreeNodeColumn Column { get { return this.column; } }
		/// <summary>
		/// Gets the cell being resized, can be null.
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get 
			{ 
				// A label resize has no node, so there is no cell to return; IsLabel and IsCell
				// are derived from the same null check.
				return this.node != null ? this.node.Cells[this.column] : null;
			}
		}
		
		/// <summary>
		/// Indicates if the span occurred with a label.
		/// </summary>
		public bool IsLabel { get { return this.node == null; } }

		/// <summary>
		/// Indicates if the span occurred with a cell.
		/// </summary>
		public bool IsCell { get { return !this.IsLabel; } }

		#endregion // Public Properties
	}
}
