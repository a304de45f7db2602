using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{	
	/// <summary>
	/// Container for the params passed to the AfterCheckSynchronizationComplete event.
	/// </summary>
	public class AfterCheckSynchronizationCompleteEventArgs : EventArgs
	{
		#region Member Variables

		private List<UltraTreeNode> affectedNodes;

		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AfterCheckSynchronizationCompleteEventArgs"/> class.
		/// </summary>
		/// <param name="affectedNodes">List of nodes affected by checkbox synchronization.</param>
		public AfterCheckSynchronizationCompleteEventArgs( List<UltraTreeNode> affectedNodes )
		{
			// The caller's list is stored as is, not copied, so later changes to it show through
			// AffectedNodes.
			this.affectedNodes = affectedNodes;
		}

        internal AfterCheckSynchronizationCompleteEventArgs(IEnumerable<UltraTreeNode> affectedNodesSet) 
        {
            // Copies the set into a new list so the public property can expose a List.
            List<UltraTreeNode> nodeList = new List<UltraTreeNode>(affectedNodesSet);
            this.affectedNodes = nodeList;
        }

		#endregion Constructors

		#region Public Instance Properties

		/// <summary>
		/// List of nodes affected by checkbox synchronization.
		/// </summary>
		public List<UltraTreeNode> AffectedNodes { get { return this.affectedNodes; } }

		#endregion Public Instance Properties
	}
}
