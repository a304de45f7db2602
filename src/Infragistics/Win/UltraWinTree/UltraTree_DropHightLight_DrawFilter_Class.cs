using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Where a drop on a node puts the nodes dropped.
	/// </summary>
	[Flags]
	public enum DropLinePositionEnum
	{
		/// <summary>No drop.</summary>
		None = 0,
		/// <summary>Onto the node, as its children.</summary>
		OnNode = 1,
		/// <summary>Before the node.</summary>
		AboveNode = 2,
		/// <summary>After the node.</summary>
		BelowNode = 4,
		/// <summary>After the last child of the node.</summary>
		BelowLastChild = 8,
		/// <summary>Every position.</summary>
		All = OnNode | AboveNode | BelowNode | BelowLastChild,
	}

	/// <summary>
	/// A draw filter that shows where a drag over a tree would drop: a frame round the node the drop goes onto, or a
	/// line above or below the node it goes before or after. The node's top and bottom edges, each
	/// <see cref="EdgeSensitivity"/> high, drop before and after it, its middle onto it.
	/// </summary>
	public class UltraTree_DropHightLight_DrawFilter_Class : IUIElementDrawFilter
	{
		#region QueryStateAllowedForNode

		/// <summary>
		/// The arguments of <see cref="QueryStateAllowedForNode"/>: the node under the drag and the drop positions it
		/// allows.
		/// </summary>
		public class QueryStateAllowedForNodeEventArgs : EventArgs
		{
			private readonly UltraTreeNode node;
			private DropLinePositionEnum statesAllowed = DropLinePositionEnum.All;

			/// <summary>Initializes the arguments for the node.</summary>
			public QueryStateAllowedForNodeEventArgs(UltraTreeNode node)
			{
				this.node = node;
			}

			/// <summary>The node under the drag.</summary>
			public UltraTreeNode Node
			{
				get { return this.node; }
			}

			/// <summary>The drop positions the node allows; all by default.</summary>
			public DropLinePositionEnum StatesAllowed
			{
				get { return this.statesAllowed; }
				set { this.statesAllowed = value; }
			}
		}

		/// <summary>The handler of <see cref="QueryStateAllowedForNode"/>.</summary>
		public delegate void QueryStateAllowedForNodeEventHandler(object sender, QueryStateAllowedForNodeEventArgs e);

		/// <summary>Occurs when the drag comes over a node, to ask which drop positions it allows.</summary>
		public event QueryStateAllowedForNodeEventHandler QueryStateAllowedForNode;

		/// <summary>Occurs when the drop highlight changes and the tree must draw again.</summary>
		public event EventHandler Invalidate;

		#endregion QueryStateAllowedForNode

		#region Members

		private UltraTreeNode dropHightLightNode;
		private DropLinePositionEnum dropLinePosition = DropLinePositionEnum.None;
		private int edgeSensitivity;

		#endregion Members

		#region Properties

		/// <summary>The node the drop goes onto, before or after.</summary>
		public UltraTreeNode DropHightLightNode
		{
			get { return this.dropHightLightNode; }
		}

		/// <summary>Where the drop goes.</summary>
		public DropLinePositionEnum DropLinePosition
		{
			get { return this.dropLinePosition; }
		}

		/// <summary>The height of a node's top and bottom edges; 0 takes a third of the node's height.</summary>
		public int EdgeSensitivity
		{
			get { return this.edgeSensitivity; }
			set { this.edgeSensitivity = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Shows no drop.
		/// </summary>
		public void ClearDropHighlight()
		{
			this.SetDropHighlight(null, DropLinePositionEnum.None);
		}

		/// <summary>
		/// Shows the drop on the node at the point (in the tree's coordinates), as far as the node allows it.
		/// </summary>
		public void SetDropHighlightNode(UltraTreeNode node, Point point)
		{
			QueryStateAllowedForNodeEventArgs e = new QueryStateAllowedForNodeEventArgs(node);

			if (null != this.QueryStateAllowedForNode)
				this.QueryStateAllowedForNode(this, e);

			Rectangle bounds = node.Bounds;
			int edge = this.edgeSensitivity > 0 ? this.edgeSensitivity : bounds.Height / 3;
			int y = point.Y - bounds.Top;
			bool upperHalf = y < bounds.Height / 2;

			DropLinePositionEnum position;
			if (y < edge)
				position = DropLinePositionEnum.AboveNode;
			else if (y >= bounds.Height - edge)
				position = DropLinePositionEnum.BelowNode;
			else
				position = DropLinePositionEnum.OnNode;

			// A position the node does not allow gives way to the nearest one it does.
			if ((e.StatesAllowed & position) == 0)
			{
				if (position == DropLinePositionEnum.OnNode)
					position = upperHalf ? DropLinePositionEnum.AboveNode : DropLinePositionEnum.BelowNode;
				else
					position = DropLinePositionEnum.OnNode;

				if ((e.StatesAllowed & position) == 0)
					position = DropLinePositionEnum.None;
			}

			this.SetDropHighlight(position == DropLinePositionEnum.None ? null : node, position);
		}

		private void SetDropHighlight(UltraTreeNode node, DropLinePositionEnum position)
		{
			if (node == this.dropHightLightNode && position == this.dropLinePosition)
				return;

			this.dropHightLightNode = node;
			this.dropLinePosition = position;

			if (null != this.Invalidate)
				this.Invalidate(this, EventArgs.Empty);
		}

		#endregion Methods

		#region IUIElementDrawFilter

		/// <summary>
		/// The element of the highlighted node is drawn over once it is drawn.
		/// </summary>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			TreeNodeUIElement element = drawParams.Element as TreeNodeUIElement;

			if (null == element || null == this.dropHightLightNode || element.Node != this.dropHightLightNode)
				return DrawPhase.None;

			return DrawPhase.AfterDrawElement;
		}

		/// <summary>
		/// Draws the frame round the node, or the line above or below it.
		/// </summary>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			Rectangle rect = drawParams.Element.Rect;

			using (Pen pen = new Pen(SystemColors.Highlight, 2))
			{
				switch (this.dropLinePosition)
				{
					case DropLinePositionEnum.OnNode:
						drawParams.Graphics.DrawRectangle(pen, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
						break;
					case DropLinePositionEnum.AboveNode:
						drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top + 1, rect.Right, rect.Top + 1);
						break;
					case DropLinePositionEnum.BelowNode:
					case DropLinePositionEnum.BelowLastChild:
						drawParams.Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
						break;
				}
			}

			return false;
		}

		#endregion IUIElementDrawFilter
	}
}
