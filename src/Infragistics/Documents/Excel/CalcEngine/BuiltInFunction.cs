/*
 * Defines the formula operators the calc engine evaluates: unary plus and minus, percent, the four
 * binary arithmetic operators, text concatenation, and the equal, not-equal and less-than
 * comparisons. Each operator is a function object whose Evaluate pops its operands off the shared
 * number stack, where the right-hand operand sits on top, and returns a single ExcelCalcValue. The
 * binary arithmetic operators share UltraCalcBinaryOperatorBase, which pops both operands and
 * returns the left operand's error first. It then hands the pair to a per-operator Evaluate that
 * delegates to ExcelCalcFunction.Add, Subtract, Multiply or Divide. The other operators each
 * repeat the argument-count, parameter-class and operator metadata themselves.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region BuiltInFunctionBase

	/// <summary>
	/// Common base for the built-in operator functions here. It adds no members, and its internal
	/// constructor limits derivation to code with internal access.
	/// </summary>
	internal abstract class BuiltInFunctionBase : ExcelCalcFunction
	{
		internal BuiltInFunctionBase()
		{
		}
	}

	#endregion //BuiltInFunctionBase

	/// <summary>
	/// Shared base for the two-operand arithmetic operators. It fixes the argument count at two,
	/// asks for both operands as values and declares a value-class result, so subclasses only
	/// supply the arithmetic and a Name.
	/// </summary>
	internal abstract class UltraCalcBinaryOperatorBase : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// The right operand was pushed last, so it is popped first. When both operands are errors,
		/// the left one's error is returned, so #DIV/0! - #N/A yields #DIV/0!. Exactly two values
		/// are popped regardless of argumentCount, matching MinArgs and MaxArgs of two, and only
		/// non-error pairs reach the abstract overload.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value2 = numberStack.Pop();
			ExcelCalcValue value1 = numberStack.Pop();

			if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());
			else if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());

			return Evaluate(value1, value2);
		}

		/// <summary>
		/// Receives the operands already checked for errors and in formula order, left then right.
		/// </summary>
		protected abstract ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right);

		#endregion //Evaluate

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Returns true for every parameter index, whether or not the argument came from a region
		/// reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		/// <summary>
		/// Indexes 0 and 1, the left and right operands, expect the Value token class; any other
		/// index falls back to the base rule.
		/// </summary>
		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0 || index == 1)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		/// <summary>
		/// Reports true so this function is treated as an operator rather than a named function.
		/// </summary>
		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#region UltraCalcFunctionUnaryPlus

	/// <summary>
	/// Unary plus returns its single operand unchanged, except that a reference is replaced by its
	/// resolved value. No numeric conversion or error check is done, so text, booleans and error
	/// values come back as popped.
	/// </summary>
	internal class UltraCalcFunctionUnaryPlus : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsReference)
				value = new ExcelCalcValue(value.GetResolvedValue());

			return value;
		}

		#endregion //Evaluate

		#region Name

		/// <summary>
		/// The names "+()" and "-()" are distinct from the binary operator names "+" and "-".
		/// </summary>
		public override string Name { get { return "+()"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionUnaryPlus

	#region UltraCalcFunctionUnaryMinus

	/// <summary>
	/// Unary minus negates a single numeric operand.
	/// </summary>
	internal class UltraCalcFunctionUnaryMinus : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			double number1;
			if (!value.ToDouble(out number1))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(number1 * (-1));
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "-()"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionUnaryMinus

	#region UltraCalcFunctionPlus

	/// <summary>
	/// Binary plus; errors are already filtered by the base class, and the addition itself is
	/// delegated to ExcelCalcFunction.Add.
	/// </summary>
	internal class UltraCalcFunctionPlus : UltraCalcBinaryOperatorBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
		{
			return ExcelCalcFunction.Add(left, right);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "+"; } }

		#endregion //Name
	}

	#endregion //UltraCalcFunctionPlus

	#region UltraCalcFunctionMinus

	/// <summary>
	/// Binary minus, computing left minus right through ExcelCalcFunction.Subtract.
	/// </summary>
	internal class UltraCalcFunctionMinus : UltraCalcBinaryOperatorBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
		{
			return ExcelCalcFunction.Subtract(left, right);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "-"; } }

		#endregion //Name
	}

	#endregion //UltraCalcFunctionMinus

	#region UltraCalcFunctionPercent

	/// <summary>
	/// Percent operator: divides one numeric operand by 100, so 50 gives 0.5 and 7 gives 0.07.
	/// </summary>
	internal class UltraCalcFunctionPercent : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			double number;
			if (!value.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(number / 100);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "%"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionPercent

	#region UltraCalcFunctionMultiply

	/// <summary>
	/// Binary multiply, delegated to ExcelCalcFunction.Multiply with the operands in formula order.
	/// </summary>
	internal class UltraCalcFunctionMultiply : UltraCalcBinaryOperatorBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
		{
			return ExcelCalcFunction.Multiply(left, right);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "*"; } }

		#endregion //Name
	}

	#endregion //UltraCalcFunctionMultiply

	#region UltraCalcFunctionDivide

	/// <summary>
	/// Binary divide with the left operand as dividend; how a zero divisor is handled is left to
	/// ExcelCalcFunction.Divide.
	/// </summary>
	internal class UltraCalcFunctionDivide : UltraCalcBinaryOperatorBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
		{
			return ExcelCalcFunction.Divide(left, right);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "/"; } }

		#endregion //Name
	}

	#endregion //UltraCalcFunctionDivide

	#region UltraCalcFunctionConcat

	/// <summary>
	/// Concatenation operator joining the string forms of two operands.
	/// </summary>
	internal class UltraCalcFunctionConcat : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// Here value1 is the right operand (top of stack) and value2 the left, so string2 +
		/// string1 keeps formula order: for "ab" &amp; "cd", value1 is "cd" and the result is
		/// "abcd". The left operand's error is checked first, as in the binary base class. Non-text
		/// values are joined through ExcelCalcValue.ToString.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value1 = numberStack.Pop();
			ExcelCalcValue value2 = numberStack.Pop();

			if ( value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());
			else if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());

			string string1 = value1.ToString();
			string string2 = value2.ToString();

			return new ExcelCalcValue(string2 + string1);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "&"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0 || index == 1)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionConcat

	#region UltraCalcFunctionEqual

	/// <summary>
	/// Equality operator returning a boolean ExcelCalcValue.
	/// </summary>
	internal class UltraCalcFunctionEqual : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// As in concatenation, value2 is the left operand. It is passed first to AreValuesEqual,
		/// and its error wins over the right operand's.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value1 = numberStack.Pop();
			ExcelCalcValue value2 = numberStack.Pop();

			if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());
			else if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());

			bool areEqual = ExcelCalcValue.AreValuesEqual(value2, value1);

			return new ExcelCalcValue(areEqual);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "="; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0 || index == 1)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionEqual

	#region UltraCalcFunctionNE

	/// <summary>
	/// Not-equal operator: it negates the same AreValuesEqual test that the equality operator uses,
	/// so for the same non-error operands it returns the opposite result.
	/// </summary>
	internal class UltraCalcFunctionNE : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// Pops right then left like the other comparisons, and checks the left operand for an
		/// error first.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value1 = numberStack.Pop();
			ExcelCalcValue value2 = numberStack.Pop();

			if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());
			else if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());

			bool isEqual = ExcelCalcValue.AreValuesEqual(value2, value1);
			return new ExcelCalcValue(!isEqual);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "<>"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0 || index == 1)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionNE

	#region UltraCalcFunctionLT

	/// <summary>
	/// Less-than operator returning a boolean ExcelCalcValue.
	/// </summary>
	internal class UltraCalcFunctionLT : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value1 = numberStack.Pop();
			ExcelCalcValue value2 = numberStack.Pop();

			if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());
			else if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());

			// CompareTo receives (left, right); the result is TRUE exactly when that comparison is
			// negative, and zero or positive gives FALSE.
			return new ExcelCalcValue(ExcelCalcValue.CompareTo(value2, value1) < 0);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "<"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region GetExpectedParameterClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
		{
			if (index == 0 || index == 1)
				return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		}

		#endregion //GetExpectedParameterClass

		#region IsOperator

		internal override bool IsOperator { get { return true; } }

		#endregion //IsOperator

		#region ReturnTokenClass

		internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; } }

		#endregion //ReturnTokenClass
	}

	#endregion //UltraCalcFunctionLT
}
