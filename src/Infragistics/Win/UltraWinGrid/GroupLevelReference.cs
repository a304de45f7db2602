using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of one group-by level of a band: the rows grouped by a group-by column, under the
	/// band's reference or the level above.
	/// </summary>
	internal class GroupLevelReference : UltraGridRefBase
	{
		private UltraGridRefBase parentReference;
		private UltraGridColumn groupByColumn;

		internal GroupLevelReference( UltraGridRefBase parentReference, UltraGridColumn groupByColumn )
			: base( parentReference.Layout, groupByColumn )
		{
			this.parentReference = parentReference;
			this.groupByColumn = groupByColumn;
		}

		internal UltraGridColumn GroupByColumn
		{
			get { return this.groupByColumn; }
		}

		internal override UltraGridBand BandContext
		{
			get { return this.groupByColumn.Band; }
		}

		public override string ElementName
		{
			get { return this.groupByColumn.FormulaHolder.ReferenceName + "(*)"; }
		}

		public override RefBase BaseParent
		{
			get { return this.parentReference; }
		}
	}
}
