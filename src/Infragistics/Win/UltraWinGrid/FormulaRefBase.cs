using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base of the references that carry a formula (a column's or a summary's). It holds the formula
	/// compiled against itself and registered with the layout's calc manager, and the counters that
	/// tell the formula's targets (cells, summary values) when their value or visibility is stale.
	/// </summary>
	internal abstract class FormulaRefBase : UltraGridRefBase
	{
		private IUltraCalcFormula formula;
		private int parserInstanceVersion;
		internal int valueDirtyCounter;
		internal int visibleCounter;

		// True while the registered formula only holds the reference's place in the calc network and computes no
		// value, so the values of its targets are still set outside the calc engine.
		internal bool dummyFormula;

		internal FormulaRefBase( UltraGridLayout layout, object context ) : base( layout, context )
		{
		}

		public override IUltraCalcFormula Formula
		{
			get { return this.formula; }
		}

		internal bool HasFormula
		{
			get { return null != this.formula; }
		}

		internal override int ParserInstanceVersion
		{
			get { return this.parserInstanceVersion; }
		}

		internal void BumpParserInstanceVersion( )
		{
			this.parserInstanceVersion++;
		}

		/// <summary>
		/// Whether the formula's recalculation is deferred (to the visible targets), unless the
		/// override is disabled to calculate all its targets.
		/// </summary>
		public override bool RecalcDeferred
		{
			get { return ! this.disableRecalcDeferredOverride && this.RecalcDeferredBase; }
			set { base.RecalcDeferred = value; }
		}

		internal bool RecalcDeferredBase
		{
			get { return base.RecalcDeferred; }
		}

		/// <summary>
		/// Compiles the formula text against this reference and registers it with the calc manager
		/// in place of the previous formula; a null or empty text leaves no formula.
		/// </summary>
		internal void RegisterFormula( string formulaText )
		{
			IUltraCalcManager calcManager = this.CalcManager;
			if ( null != this.formula && null != calcManager )
				RefUtils.RemoveFormulaHelper( calcManager, this.formula );

			this.formula = null;
			if ( null == calcManager || string.IsNullOrEmpty( formulaText ) )
				return;

			this.formula = calcManager.CompileFormula( this, formulaText );
			RefUtils.AddFormulaHelper( calcManager, this.formula );
		}

		/// <summary>
		/// Registers the formula text unless the same text is registered already.
		/// </summary>
		internal void EnsureFormulaRegistered( string formulaText )
		{
			string registered = null != this.formula ? this.formula.FormulaString : null;
			if ( null == this.formula || ! string.Equals( registered, formulaText ) )
				this.RegisterFormula( formulaText );
		}
	}
}
