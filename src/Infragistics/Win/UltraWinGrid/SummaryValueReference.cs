/*
 * Holds a formula summary's result for one rows collection. It is named with the summary's
 * reference name plus "()" under that collection's reference. The formula itself belongs to the
 * band's reference for the summary, which ContainingFormulaRef looks up.
 */
using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of a summary value: a formula summary's result over one rows collection, held
	/// here as the calc manager sets it.
	/// </summary>
	internal class SummaryValueReference : FormulaTargetRefBase
	{
		private SummaryValue summaryValue;
		/// <summary>
		/// Stays null until a result is assigned; until then the getter returns a new null
		/// UltraCalcValue on every read.
		/// </summary>
		private UltraCalcValue value;

		internal SummaryValueReference( SummaryValue summaryValue )
			: base( summaryValue.Layout, summaryValue )
		{
			this.summaryValue = summaryValue;
		}

		internal SummaryValue SummaryValue
		{
			get { return this.summaryValue; }
		}

		internal override FormulaRefBase ContainingFormulaRef
		{
			get { return this.summaryValue.ParentRows.Band.CalcReference.GetSummarySettingsReference( this.summaryValue ); }
		}

		public override string ElementName
		{
			get { return this.summaryValue.SummarySettings.FormulaHolder.ReferenceName + "()"; }
		}

		public override RefBase BaseParent
		{
			get { return this.summaryValue.ParentRows.CalcReference; }
		}

		public override UltraCalcValue Value
		{
			get { return null != this.value ? this.value : new UltraCalcValue( null ); }
			set
			{
				this.value = value;
				// Redraws the shown summary so it shows the new result.
				this.InvalidateUIElement( );
			}
		}

		public override bool IsDisposedReference
		{
			// The reference goes dead if either its summary settings stop being valid or its rows
			// collection is disposed.
			get { return ! this.summaryValue.SummarySettings.IsStillValid || this.summaryValue.ParentRows.Disposed; }
		}
	}
}
