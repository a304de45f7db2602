namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Base class for delegate parameter that contain information about the
    /// UltraTreeCell and UltraTreeColumn that have been selected, active, or are about to become selected or active
    /// </summary>
	public abstract class CancelableCellEventArgs : System.ComponentModel.CancelEventArgs 
	{
		#region Constructor...

		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="node">The node containing the cell</param>
		/// <param name="column">The column containing the cell</param>
		public CancelableCellEventArgs( UltraTreeNode node, UltraTreeNodeColumn column )
		{
			// Neither argument is checked here; both may be null, and Cell returns null in that
			// case instead of throwing.
			this.node = node;
			this.column = column;
		}

		#endregion // Constructor...

		#region Properties...

		/// <summary>
		/// Returns the <b>UltraTreeNode</b> that contains the cell that has been activated, selected, or is about to become active or selected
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
		/// </summary>	
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// Returns the <b>UltraTreeCell</b> that has been activated, selected, or is about to become active or selected
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get
			{
				// Both parts are needed to look up the cell; if either is missing there is no
				// cell, so this returns null instead of indexing into Cells.
				if ( null == this.node || null == this.column )
					return null;

				return this.node.Cells[ this.column ];
			}
		} 

		#endregion Properties

		private	UltraTreeNode	   node;
		private UltraTreeNodeColumn   column;
	}
}
