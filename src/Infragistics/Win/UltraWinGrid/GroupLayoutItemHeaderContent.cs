using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group as an item of the header area of the row layout: its headers, laid out by the group's header layout
	/// manager. As a constraint it stands where the group's row layout info places the group.
	/// </summary>
	internal class GroupLayoutItemHeaderContent : GroupLayoutItemBase, IGridBagConstraint
	{
		internal GroupLayoutItemHeaderContent( UltraGridGroup group )
			: base( group )
		{
		}

		internal override LayoutManagerBase LayoutManager
		{
			get { return this.Group.HeaderLayoutManager; }
		}

		private IGridBagConstraint Constraint
		{
			get { return this.Group.RowLayoutGroupInfo; }
		}

		AnchorType IGridBagConstraint.Anchor { get { return this.Constraint.Anchor; } }
		FillType IGridBagConstraint.Fill { get { return this.Constraint.Fill; } }
		Insets IGridBagConstraint.Insets { get { return this.Constraint.Insets; } }
		int IGridBagConstraint.OriginX { get { return this.Constraint.OriginX; } }
		int IGridBagConstraint.OriginY { get { return this.Constraint.OriginY; } }
		int IGridBagConstraint.SpanX { get { return this.Constraint.SpanX; } }
		int IGridBagConstraint.SpanY { get { return this.Constraint.SpanY; } }
		float IGridBagConstraint.WeightX { get { return this.Constraint.WeightX; } }
		float IGridBagConstraint.WeightY { get { return this.Constraint.WeightY; } }
	}
}
