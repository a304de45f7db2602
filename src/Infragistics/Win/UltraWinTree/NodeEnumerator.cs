namespace Infragistics.Win.UltraWinTree
{
	using System.Collections;

	using Infragistics.Shared;

	/// <summary>
	/// Enumerated used to enumerate a UltraTree's hierarchical data source.
	/// </summary>
	public class NodeEnumerator : DisposableObjectEnumeratorBase
	{

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="nodes">The nodes collection enumerated over.</param>
		internal NodeEnumerator(TreeNodesCollection nodes)
			: base(nodes)
		{
			// Bound nodes are checked before enumeration begins; a null collection skips that
			// step.
			if (nodes != null)
				nodes.VerifyBoundNodes();
		}
		/// <summary>
		/// A selection is a plain list of nodes, so there is no bound-node check here.
		/// </summary>
		internal NodeEnumerator( SelectedNodesCollection nodes) : base  (nodes)
		{
		}

		#endregion Constructor

		#region Current

		/// <summary>
		/// Returns the current node.
		/// </summary>
		public new UltraTreeNode Current
		{
			// Each item is cast to UltraTreeNode, so the collection must hold only nodes.
			get { return (UltraTreeNode)((IEnumerator)this).Current; }
		}

		#endregion Current

	}
}
