using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A summary's values in one rows collection and the rows below it: the summary's reference
	/// scoped to the rows.
	/// </summary>
	internal class NestedSummarySettingsReference : NestedReference
	{
		private SummarySettingsReference summaryReference;

		internal NestedSummarySettingsReference( RowsCollection rows, SummarySettingsReference summaryReference )
			: base( rows, summaryReference, summaryReference.Summary )
		{
			this.summaryReference = summaryReference;
		}

		internal SummarySettingsReference SummaryReference
		{
			get { return this.summaryReference; }
		}

		internal SummarySettings Summary
		{
			get { return this.summaryReference.Summary; }
		}

		public override string ElementName
		{
			get { return this.summaryReference.ElementName; }
		}

		public override RefBase BaseParent
		{
			get { return this.Rows.CalcReference; }
		}

		public override bool IsDisposedReference
		{
			get { return this.summaryReference.IsDisposedReference || this.Rows.CalcReference.IsDisposedReference; }
		}
	}
}
