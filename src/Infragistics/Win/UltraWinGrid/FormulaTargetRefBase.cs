using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base of the references that receive a formula's value (a cell of a formula column, a summary
	/// value of a formula summary). The counters record the containing formula's counters as last
	/// seen, so a target knows when its value and visibility must be read again.
	/// </summary>
	internal abstract class FormulaTargetRefBase : UltraGridRefBase
	{
		internal int verifiedValueDirtyCounter = -1;
		internal int verifiedRecalcVisibleVersion = -1;

		internal FormulaTargetRefBase( UltraGridLayout layout, object context ) : base( layout, context )
		{
		}

		/// <summary>
		/// The reference of the formula whose value this target receives.
		/// </summary>
		internal abstract FormulaRefBase ContainingFormulaRef { get; }

		internal bool HasFormula
		{
			get
			{
				FormulaRefBase formulaRef = this.ContainingFormulaRef;
				return null != formulaRef && formulaRef.HasFormula;
			}
		}

		public override IUltraCalcFormula Formula
		{
			get
			{
				FormulaRefBase formulaRef = this.ContainingFormulaRef;
				return null != formulaRef ? formulaRef.Formula : null;
			}
		}

		public override bool RecalcDeferred
		{
			get
			{
				FormulaRefBase formulaRef = this.ContainingFormulaRef;
				return null != formulaRef ? formulaRef.RecalcDeferred : base.RecalcDeferred;
			}
			set { base.RecalcDeferred = value; }
		}
	}
}
