using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// The calc reference of a defined name: it owns the name's formula (a <see cref="NamedReferenceFormula"/>), and its
	/// value is what the formula evaluates to - often a reference, which the formulas that use the name then read.
	/// The name belongs to its scope: the workbook, or one worksheet for a local name.
	/// </summary>
	internal class NamedCalcReference : NamedCalcReferenceBase
	{
		#region Member Variables

		private readonly NamedReferenceBase _namedReference;
		private SingleTargetFormula _formula;
		private bool _isEvaluating;

		#endregion // Member Variables

		#region Constructor

		public NamedCalcReference( NamedReferenceBase namedReference )
		{
			this._namedReference = namedReference;
		}

		#endregion // Constructor

		#region Base class overrides

		public override bool CanOwnFormula
		{
			get { return true; }
		}

		/// <summary>
		/// A name contains what the reference it stands for contains; a name that stands for a value only itself.
		/// </summary>
		public sealed override bool ContainsReference( IExcelCalcReference inReference )
		{
			RefBase target = this.GetTargetReference();
			if ( target != null )
				return target.ContainsReference( inReference );

			return this.Equals( inReference );
		}

		public override object Context
		{
			get { return this._namedReference; }
		}

		public sealed override string ElementName
		{
			get { return this._namedReference.ToString(); }
		}

		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			NamedCalcReference other = resolvedReference as NamedCalcReference;
			return other != null && other._namedReference == this._namedReference;
		}

		public override SingleTargetFormula Formula
		{
			get { return this._formula; }
		}

		/// <summary>
		/// The references of the name's formula precede it.
		/// </summary>
		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			get { return (IExcelCalcReferenceCollectionEx)this._formula ?? base.Predecessors; }
		}

		public override int GetHashCode()
		{
			return this._namedReference.GetHashCode();
		}

		public sealed override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			RefBase target = this.GetTargetReference();
			if ( target != null )
				return target.IsSubsetReference( inReference );

			return this.Equals( inReference );
		}

		protected override void SetFormula( SingleTargetFormula formula )
		{
			this._formula = formula;
		}

		/// <summary>
		/// The value is kept on the formula as it is (a reference stays a reference).
		/// </summary>
		protected override void SetValue( ExcelCalcValue value )
		{
			if ( this._formula != null )
				this._formula.CalculatedValue = value;
		}

		public override Sheet Sheet
		{
			get { return this._namedReference.Scope as Sheet; }
		}

		/// <summary>
		/// The formula evaluated for the formula that reads the name (its relative references count from that
		/// formula's cell), or for the name itself when no formula reads it; it is kept as the formula's value. A name
		/// with no formula stands for nothing, and a name read again while its formula is evaluated is a circle of
		/// names: #NAME?.
		/// </summary>
		protected sealed override ExcelCalcValue ValueInternal
		{
			get
			{
				if ( this._formula == null || this._isEvaluating )
					return new ExcelCalcValue( ExcelCalcErrorValue.NameError );

				Workbook workbook = this.Workbook;
				if ( workbook != null )
				{
					IExcelCalcReference owner = CalculationContext.GetFormulaOwner( ref this.CalculationContext );
					ExcelCalcValue value;
					this._isEvaluating = true;
					try
					{
						value = this._formula.EvaluateHelper( workbook, owner ?? this, false );
					}
					finally
					{
						this._isEvaluating = false;
					}

					this._formula.CalculatedValue = value;

					// The cells and names the formula reads precede the name, so that their change recalculates the
					// formulas that read the name.
					FormulaContext context = new FormulaContext( workbook, this._formula );
					foreach ( FormulaToken token in this._formula.PostfixTokenList )
					{
						ReferenceToken referenceToken = token as ReferenceToken;
						IExcelCalcReference reference = referenceToken != null ? referenceToken.GetCalcValue( context ) as IExcelCalcReference : null;
						if ( reference != null )
							this._formula.AddDynamicReference( reference, workbook.CalcEngine );
					}
				}

				return this._formula.CalculatedValue;
			}
		}

		public override Workbook Workbook
		{
			get
			{
				object scope = this._namedReference.Scope;

				Workbook workbook = scope as Workbook;
				if ( workbook != null )
					return workbook;

				Sheet sheet = scope as Sheet;
				return sheet != null ? sheet.Workbook : null;
			}
		}

		public override Worksheet Worksheet
		{
			get { return this._namedReference.Scope as Worksheet; }
		}

		#endregion // Base class overrides

		#region Methods

		/// <summary>
		/// Gets the reference the name's value is (null when the value is no reference).
		/// </summary>
		private RefBase GetTargetReference()
		{
			ExcelCalcValue value = this._formula != null ? this._formula.CalculatedValue : null;
			if ( value == null || value.IsReference == false )
				return null;

			RefBase target = ExcelCalcEngine.GetResolvedReference( value.ToReference() ) as RefBase;
			return target == this ? null : target;
		}

		#endregion // Methods
	}
}
