using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The operand stack a formula is evaluated on: operands are pushed, a function pops its arguments (the
	/// last argument first) and pushes its result.
	/// </summary>
	public class ExcelCalcNumberStack
	{
		#region Member Variables

		private readonly List<ExcelCalcValue> values = new List<ExcelCalcValue>();
		private readonly IExcelCalcReference formulaOwner;
		private readonly Formula formula;
		private readonly Stack<ExcelCalcFunction> functionsBeingEvaluated = new Stack<ExcelCalcFunction>();
		private bool isInOptimizableSelector;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the stack for evaluating the formula of the reference.
		/// </summary>
		internal ExcelCalcNumberStack( IExcelCalcReference formulaOwner, Formula formula )
		{
			this.formulaOwner = formulaOwner;
			this.formula = formula;
		}

		#endregion // Constructor

		#region Properties

		// The reference whose formula is evaluated.
		internal IExcelCalcReference FormulaOwner
		{
			get { return this.formulaOwner; }
		}

		// The workbook of the formula: the owner's, else the formula's.
		internal Workbook Workbook
		{
			get
			{
				RefBase owner = this.formulaOwner as RefBase;
				if ( owner != null && owner.Workbook != null )
					return owner.Workbook;

				return this.formula != null ? this.formula.Workbook : null;
			}
		}

		// The culture values are parsed and written in: the workbook's.
		internal CultureInfo Culture
		{
			get
			{
				Workbook workbook = this.Workbook;
				if ( workbook != null )
					return workbook.CultureResolved;

				return CultureInfo.CurrentCulture;
			}
		}

		// Whether the formula is evaluated inside the selector function (IF, CHOOSE) of an optimized
		// evaluation, which evaluates only the arguments the selector picks.
		internal bool IsInOptimizableSelector
		{
			get { return this.isInOptimizableSelector; }
			set { this.isInOptimizableSelector = value; }
		}

		// The function being evaluated now; null outside a function.
		internal ExcelCalcFunction CurrentFunction
		{
			get { return this.functionsBeingEvaluated.Count > 0 ? this.functionsBeingEvaluated.Peek() : null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the number of values on the stack.
		/// </summary>
		public int Count()
		{
			return this.values.Count;
		}

		/// <summary>
		/// Pushes a value. A value not yet read for a calculation takes this stack as its context.
		/// </summary>
		public void Push( ExcelCalcValue value )
		{
			if ( value != null && value.CalculationContext.NumberStack == null )
				value.CalculationContext.NumberStack = this;

			this.values.Add( value );
		}

		/// <summary>
		/// Removes and returns the value on top of the stack.
		/// </summary>
		public ExcelCalcValue Pop()
		{
			int last = this.values.Count - 1;
			ExcelCalcValue value = this.values[ last ];
			this.values.RemoveAt( last );
			return value;
		}

		/// <summary>
		/// Returns the value on top of the stack without removing it.
		/// </summary>
		public ExcelCalcValue Peek()
		{
			return this.values[ this.values.Count - 1 ];
		}

		/// <summary>
		/// Cuts the stack back to the number of values given; a larger number leaves it as it is.
		/// </summary>
		public void Reset( int count )
		{
			if ( count < 0 )
				count = 0;

			if ( count < this.values.Count )
				this.values.RemoveRange( count, this.values.Count - count );
		}

		/// <summary>
		/// Releases a value given out by an array whose values are taken back and given out again
		/// (ArrayProxy.AreValuesReusable). No array here reuses its values, so there is nothing to take back.
		/// </summary>
		internal static void OnReusableValueReleased( ExcelCalcValue value )
		{
		}

		internal void OnBeforeFunctionEvaluation( ExcelCalcFunction function, int argumentCount )
		{
			this.functionsBeingEvaluated.Push( function );
		}

		internal void OnAfterFunctionEvaluation()
		{
			if ( this.functionsBeingEvaluated.Count > 0 )
				this.functionsBeingEvaluated.Pop();
		}

		#endregion // Methods
	}
}
