/*
 * Implements the three reference operators the factory registers by name: intersection, range and
 * union of cell references. Each Evaluate pops the right operand and then the left, and passes
 * through the first error it finds, checking the left side first. It then requires both operands
 * to be references that convert to RegionGroupCalcReference on the same non-null worksheet;
 * anything else gives #VALUE!. The combined region is returned as a reference value, not as cell
 * contents. Both parameters are reference-class and never dereferenced, and the result class is
 * Reference.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{	
	#region UltraCalcFunctionXLIntersect Class

	internal class UltraCalcFunctionXLIntersect : BuiltInFunctionBase
	{
		#region Member Variables

		/// <summary>
		/// Already lowercase, so it equals the key the factory derives from Name.
		/// </summary>
		public const string FunctionName = "xlintersect";

		#endregion // Member Variables



        #region Base Class Overrides

        #region Evaluate




        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The right operand is popped first because it was pushed last. When both are
            // errors, the left operand's error is returned, unchanged rather than rewrapped.
            ExcelCalcValue argument1 = numberStack.Pop();
            ExcelCalcValue argument2 = numberStack.Pop();
            if (argument2.IsError)
                return argument2;

            if (argument1.IsError)
                return argument1;

            // The arguments should be references.
            //
            if (!argument1.IsReference || !argument2.IsReference)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // A null from either conversion ends in #VALUE! below.
            RegionGroupCalcReference ref1 = RegionGroupCalcReference.FromReference(argument1.ToReference());
            RegionGroupCalcReference ref2 = RegionGroupCalcReference.FromReference(argument2.ToReference());
            // The null test on ref1.Worksheet matters: two references without a worksheet would
            // otherwise compare equal and pass.
            if (ref1 == null || ref2 == null || ref1.Worksheet == null || ref1.Worksheet != ref2.Worksheet)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // A null from Intersect yields #NULL!, which keeps it distinct from the #VALUE!
            // operand errors above.
            IExcelCalcReference interReference = RegionGroupCalcReference.Intersect(ref1, ref2);
            if (interReference == null)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Null));

            // The value wraps the reference itself, so callers get a region rather than cell
            // contents.
            return new ExcelCalcValue(interReference);
        } // Evaluate()        

        #endregion // Evaluate

        #region Name

        public override string Name => FunctionName;

		#endregion // Name

		#region MinArgs

		public override int MinArgs => 2;

		#endregion // MinArgs

		#region MaxArgs

		public override int MaxArgs => 2;

		#endregion // MaxArgs

		#region GetExpectedParameterClass

		/// <summary>
		/// Any other index defers to the base class.
		/// </summary>
		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Both parameters are references.
			//
			if (index == 0 || index == 1)
				return TokenClass.Reference;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		#region ReturnTokenClass

		internal override TokenClass ReturnTokenClass => TokenClass.Reference;

		#endregion // ReturnTokenClass

		#region WillParameterBeDereferenced

		/// <summary>
		/// Returning false for every index keeps the operands in reference form, which the
		/// IsReference check in Evaluate requires.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		} // WillParameterBeDereferenced()
    
        #endregion // WillParameterBeDereferenced


        #endregion // Base Class Overrides
    } // UltraCalcFunctionXLIntersect

	#endregion // UltraCalcFunctionXLIntersect Class



	#region UltraCalcFunctionXLRange Class

	internal class UltraCalcFunctionXLRange : BuiltInFunctionBase
	{
		#region Member Variables
		/// <summary>
		/// Lowercase, matching the factory's lowercased key.
		/// </summary>
		public const string FunctionName = "xlrange";
		#endregion // Member Variables



		#region Infrastructure

		#region Evaluate

		/// <summary>
		/// Same checks as the intersection; only the final combination differs.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();
			// Returned as popped, not rewrapped, so the same error value object reaches the
			// caller.
			if (argument2.IsError)
				return argument2;

			if (argument1.IsError)
				return argument1;

			// The arguments should be references.
			//
			if (!argument1.IsReference || !argument2.IsReference)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			RegionGroupCalcReference ref1 = RegionGroupCalcReference.FromReference(argument1.ToReference());
			RegionGroupCalcReference ref2 = RegionGroupCalcReference.FromReference(argument2.ToReference());
			if (ref1 == null || ref2 == null || ref1.Worksheet == null || ref1.Worksheet != ref2.Worksheet)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The result of Range is wrapped without a null check, so this operator has no #NULL!
			// case.
			return new ExcelCalcValue(RegionGroupCalcReference.Range(ref1, ref2));
		} // Evaluate()

		#endregion // Evaluate



		public override string Name => FunctionName;

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		#region GetExpectedParameterClass

		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Both parameters are references.
			//
			if (index == 0 || index == 1)
				return TokenClass.Reference;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		#region ReturnTokenClass

		internal override TokenClass ReturnTokenClass => TokenClass.Reference;

		#endregion // ReturnTokenClass

		#region WillParameterBeDereferenced

		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		} // WillParameterBeDereferenced()
    
        #endregion // WillParameterBeDereferenced

		#endregion // Infrastructure

	} // UltraCalcFunctionXLRange

	#endregion // UltraCalcFunctionXLRange Class



	#region UltraCalcFunctionXLUnion Class
	
	internal class UltraCalcFunctionXLUnion : BuiltInFunctionBase
	{
		#region Member Variables

		/// <summary>
		/// Lowercase so it equals the key the factory stores.
		/// </summary>
		public const string FunctionName = "xlunion";

		#endregion // Member Variables



		#region Infrastructure

		#region Evaluate

		/// <summary>
		/// argument1 is the right operand, popped first, as in the intersection.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The left operand's error is returned unchanged when both are errors.
			ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();
			if (argument2.IsError)
				return argument2;

			if (argument1.IsError)

				return argument1;

			// The arguments should be references.
			//
			if (!argument1.IsReference || !argument2.IsReference)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			RegionGroupCalcReference ref1 = RegionGroupCalcReference.FromReference(argument1.ToReference());
			RegionGroupCalcReference ref2 = RegionGroupCalcReference.FromReference(argument2.ToReference());
			// Both regions must share one non-null worksheet, else the union gives #VALUE!.
			if (ref1 == null || ref2 == null || ref1.Worksheet == null || ref1.Worksheet != ref2.Worksheet)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Like Range, the union is wrapped directly, with no null check.
			return new ExcelCalcValue(RegionGroupCalcReference.Union(ref1, ref2));
		} // Evaluate()

		#endregion // Evaluate



		public override string Name => FunctionName;

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		#region GetExpectedParameterClass

		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Both parameters are references
			//
			if (index == 0 || index == 1)
				return TokenClass.Reference;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		#region ReturnTokenClass

		internal override TokenClass ReturnTokenClass => TokenClass.Reference;

		#endregion // ReturnTokenClass

		#region WillParameterBeDereferenced

		/// <summary>
		/// No parameter is dereferenced, matching the Reference class declared for both.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		} // WillParameterBeDereferenced()

		#endregion // WillParameterBeDereferenced

		#endregion // Infrastructure

	} // UltraCalcFunctionXLUnion

	#endregion // UltraCalcFunctionXLUnion Class
}
