using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Evaluates the postfix tokens of a formula on a number stack: an operand pushes its value (a constant, an
	/// error, an array, or a calc reference); an operator or a function pops its arguments and pushes its
	/// result; the control tokens (parentheses, white space, the jumps of IF and CHOOSE) change nothing, since
	/// the selector functions pick among arguments that are all evaluated. One instance is kept per thread and
	/// a new one is made when it is busy (a formula evaluated while another is).
	/// </summary>
	internal sealed class FormulaEvaluator : FormulaTokenVisitor
	{
		#region Member Variables

		[ThreadStatic]
		private static FormulaEvaluator _instance;

		private IExcelCalcReference _formulaOwner;
		private ExcelCalcNumberStack _numberStack;
		private UltraCalcFunctionFactory _functionFactory;

		#endregion // Member Variables

		#region Constructor

		private FormulaEvaluator()
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Gets an evaluator of the formula of the context for the reference that owns it, onto the stack.
		/// </summary>
		public static FormulaEvaluator Initialize( FormulaContext context, IExcelCalcReference formulaOwner, ExcelCalcNumberStack numberStack )
		{
			if ( _instance == null )
				_instance = new FormulaEvaluator();

			FormulaEvaluator evaluator = _instance;
			if ( evaluator.Context != null )
				evaluator = new FormulaEvaluator();

			evaluator.Context = context;
			evaluator._formulaOwner = formulaOwner;
			evaluator._numberStack = numberStack;

			Workbook workbook = context.Workbook;
			evaluator._functionFactory = workbook != null && workbook.CalcEngine != null
				? workbook.CalcEngine.FunctionFactory
				: UltraCalcFunctionFactory.Default;

			return evaluator;
		}

		#endregion // Initialize

		#region Base Overrides

		protected override void OnVisitAllCompleted()
		{
			base.OnVisitAllCompleted();
			this.Reset();
		}

		public override void Reset()
		{
			this._formulaOwner = null;
			this._numberStack = null;
			this._functionFactory = null;
			base.Reset();
		}

		// Every kind of operand (constants, errors, arrays, names, cell and area references) comes here.
		public override void VisitOperandToken( OperandToken token )
		{
			object value = token.GetCalcValue( this.Context );

			ExcelCalcValue calcValue = value as ExcelCalcValue;
			if ( calcValue == null )
				calcValue = new ExcelCalcValue( value );

			this._numberStack.Push( calcValue );
		}

		public override void VisitBinaryOperatorToken( BinaryOperatorToken token )
		{
			this.ProcessFunction( token.Accept( GetCalcFunctionVisitor.Instance, this._functionFactory ), 2, false );
		}

		public override void VisitUnaryOperatorToken( UnaryOperatorToken token )
		{
			this.ProcessFunction( token.Accept( GetCalcFunctionVisitor.Instance, this._functionFactory ), 1, false );
		}

		// The function operators (fixed and variable argument counts) and the short SUM come here.
		public override void VisitFunctionToken( IFunctionToken token )
		{
			ExcelCalcFunction function = token.FormulaToken.Accept( GetCalcFunctionVisitor.Instance, this._functionFactory );

			// An add-in call has its function name as an operand below its arguments.
			bool hasNameOperand = token.Function != null && token.Function.IsAddIn;
			this.ProcessFunction( function, token.ArgumentCount, hasNameOperand );
		}

		#endregion // Base Overrides

		#region Methods

		private void ProcessFunction( ExcelCalcFunction function, int argumentCount, bool hasNameOperand )
		{
			if ( hasNameOperand )
			{
				// The name operand is taken out from under the arguments.
				ExcelCalcValue[] arguments = new ExcelCalcValue[ argumentCount ];
				for ( int i = argumentCount - 1; i >= 0; i-- )
					arguments[ i ] = this._numberStack.Pop();

				this._numberStack.Pop();

				for ( int i = 0; i < argumentCount; i++ )
					this._numberStack.Push( arguments[ i ] );
			}

			if ( function == null )
			{
				// A function the engine does not know gives #NAME?, in place of its arguments.
				this._numberStack.Reset( this._numberStack.Count() - argumentCount );
				this._numberStack.Push( new ExcelCalcValue( ExcelCalcErrorValue.NameError ) );
				return;
			}

			if ( argumentCount < function.MinArgs || argumentCount > function.MaxArgs )
			{
				this._numberStack.Reset( this._numberStack.Count() - argumentCount );
				this._numberStack.Push( new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) ) );
				return;
			}

			this.IntersectValueArguments( function, argumentCount );
			function.PerformEvaluation( this._numberStack, argumentCount );
		}

		// Implicit intersection: a region given where a single value is expected, outside an array formula,
		// stands for its cell in the row or column of the cell that owns the formula (A1:A5 read from C3 is A3);
		// a region the owning cell does not line up with gives #VALUE!.
		private void IntersectValueArguments( ExcelCalcFunction function, int argumentCount )
		{
			if ( this.Context.Formula != null && this.Context.Formula.Type == FormulaType.ArrayFormula )
				return;

			WorksheetCellAddress owningCell = this.Context.OwningCellAddress;
			if ( owningCell.IsValid == false )
				return;

			List<ExcelCalcValue> arguments = null;
			for ( int i = argumentCount - 1; i >= 0; i-- )
			{
				ExcelCalcValue argument = this._numberStack.Pop();
				if ( arguments == null )
					arguments = new List<ExcelCalcValue>( argumentCount );

				arguments.Add( argument );
			}

			// The arguments came off last first.
			arguments.Reverse();
			for ( int i = 0; i < argumentCount; i++ )
			{
				ExcelCalcValue argument = arguments[ i ];
				if ( argument.IsReference && function.GetExpectedParameterClass( i ) == TokenClass.Value )
				{
					ExcelCalcValue intersection = this.GetIntersection( argument.ToReference(), owningCell );
					if ( intersection != null )
						argument = intersection;
				}

				this._numberStack.Push( argument );
			}
		}

		private ExcelCalcValue GetIntersection( IExcelCalcReference reference, WorksheetCellAddress owningCell )
		{
			RegionCalcReferenceBase regionReference = ExcelCalcEngine.GetResolvedReference( reference ) as RegionCalcReferenceBase;
			if ( regionReference == null )
				return null;

			WorksheetRegion region = regionReference.Region;
			if ( region.Worksheet != this.Context.Worksheet )
				return null;

			int rowIndex = owningCell.RowIndex;
			short columnIndex = owningCell.ColumnIndex;

			// A region of one cell is that cell.
			if ( region.FirstRow == region.LastRow && region.FirstColumn == region.LastColumn )
				return new ExcelCalcValue( region.Worksheet.Rows[ region.FirstRow ].GetCellCalcReference( (short)region.FirstColumn ) );

			if ( region.FirstColumn == region.LastColumn && region.FirstRow <= rowIndex && rowIndex <= region.LastRow )
				return new ExcelCalcValue( region.Worksheet.Rows[ rowIndex ].GetCellCalcReference( (short)region.FirstColumn ) );

			if ( region.FirstRow == region.LastRow && region.FirstColumn <= columnIndex && columnIndex <= region.LastColumn )
				return new ExcelCalcValue( region.Worksheet.Rows[ region.FirstRow ].GetCellCalcReference( columnIndex ) );

			// A region of several rows and columns, or one the owning cell does not line up with, gives #VALUE!.
			return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
		}

		#endregion // Methods
	}
}
