using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A summary's formula on one group-by level of its band: its values go to the summary values of
	/// the group-by rows grouped by the level's column.
	/// </summary>
	internal class GroupLevelSummarySettingsReference : SummarySettingsReference
	{
		private GroupLevelReference parentReference;
		private bool isDisposed;

		internal GroupLevelSummarySettingsReference( GroupLevelReference parentReference, SummarySettings summary )
			: base( summary )
		{
			this.parentReference = parentReference;
		}

		internal GroupLevelReference ParentReference
		{
			get { return this.parentReference; }
		}

		internal UltraGridColumn GroupByColumn
		{
			get { return this.parentReference.GroupByColumn; }
		}

		public override RefBase BaseParent
		{
			get { return this.parentReference; }
		}

		internal void InternalSetIsDisposed( bool isDisposed )
		{
			this.isDisposed = isDisposed;
		}

		public override bool IsDisposedReference
		{
			get { return this.isDisposed || base.IsDisposedReference; }
		}
	}
}
