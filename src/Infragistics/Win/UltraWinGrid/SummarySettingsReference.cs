using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of a band's summary, named by the summary's key under its band; it carries the
	/// summary's formula, whose values go to the summary values of the band's rows collections.
	/// </summary>
	internal class SummarySettingsReference : FormulaRefBase
	{
		private SummarySettings summary;

		internal SummarySettingsReference( SummarySettings summary ) : base( summary.Layout, summary )
		{
			this.summary = summary;
		}

		internal SummarySettings Summary
		{
			get { return this.summary; }
		}

		public override string ElementName
		{
			get { return this.summary.FormulaHolder.ReferenceName; }
		}

		public override RefBase BaseParent
		{
			get { return this.summary.Band.CalcReference; }
		}

		public override bool IsDisposedReference
		{
			get { return this.summary.Disposed || ! this.summary.IsStillValid; }
		}
	}
}
