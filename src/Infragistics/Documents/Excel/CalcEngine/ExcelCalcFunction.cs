/*
 * Base class for calculation-engine functions. A subclass supplies Name, argument bounds and
 * Evaluate, and the base class runs the evaluation against the shared ExcelCalcNumberStack.
 * PerformEvaluation brackets the work with stack notifications. PerformEvaluationInternal calls
 * Evaluate, turns exceptions into values, trims the stack back to its depth minus the consumed
 * arguments, replaces a null result with #N/A, and pushes the outcome. Volatility and token
 * classes come from the Function matched by name at construction, with fallbacks when there is no
 * match. Static helpers flatten references, arrays and array groups into value or number lists,
 * detect hidden cells and SUBTOTAL formulas, and do checked arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Base class for all functions that can be evaluated by the calculation engine.
    /// </summary>
    public abstract class ExcelCalcFunction
    {
        /// <summary>
        /// Per-thread scratch list reused by the protected GetArguments, and cleared after every
        /// use so each call starts empty.
        /// </summary>
        [ThreadStatic]
        private static List<ExcelCalcValue> argumentsListTemp;

        private Function equivalentExcelFunction;

        public abstract string Name { get; }

        public abstract int MinArgs { get; }

        public abstract int MaxArgs { get; }

        protected abstract ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount);

        /// <summary>
        /// Initialize reads the virtual IsOperator and Name here, so subclass overrides run before
        /// the subclass constructor body. They must not depend on fields that constructor sets.
        /// </summary>
        protected ExcelCalcFunction()
        {
            Initialize();
        }

        /// <summary>
        /// Operators get no equivalent function, so the metadata getters below use their fallbacks.
        /// The name is uppercased with the invariant culture only to map ERRORTYPE to
        /// Function.ERROR_TYPE. Every other name is looked up as given, and a null result is
        /// treated as "no match".
        /// </summary>
        internal void Initialize()
        {
            if (!IsOperator)
            {
                string name = Name;
                string upperName = name.ToUpper(CultureInfo.InvariantCulture);
                if (upperName == "ERRORTYPE")
                {
                    equivalentExcelFunction = Function.ERROR_TYPE;
                    return;
                }
                equivalentExcelFunction = Function.GetFunction(name);
            }
        }

        /// <summary>
        /// With no matching Function the value is false; otherwise it is the Function's volatility
        /// flag.
        /// </summary>
        internal bool IsAlwaysDirty
        {
            get
            {
                Function function = GetEquivalentExcelFunction();
                if (function == null)
                    return false;
                return function.IsVolatile;
            }
        }

        /// <summary>
        /// finally ensures the stack's after-notification runs even when the internal evaluation
        /// throws.
        /// </summary>
        public void PerformEvaluation(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            OnBeforeFunctionEvaluation(numberStack, argumentCount);
            try
            {
                PerformEvaluationInternal(numberStack, argumentCount);
            }
            finally
            {
                OnAfterFunctionEvaluation(numberStack);
            }
        }

        private void OnAfterFunctionEvaluation(ExcelCalcNumberStack numberStack)
        {
            numberStack.OnAfterFunctionEvaluation();
        }

        private void OnBeforeFunctionEvaluation(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            numberStack.OnBeforeFunctionEvaluation(this, argumentCount);
        }

        internal void PerformEvaluationInternal(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Records the depth before evaluation; the arguments sit in the top argumentCount
            // slots. Reset then drops any arguments Evaluate left unpopped and anything extra it
            // pushed. For example, depth 7 with 3 arguments resets to 4, and pushing the result
            // makes it 5.
            int stackCount = numberStack.Count();
            ExcelCalcValue result;
            try
            {
                try
                {
                    result = Evaluate(numberStack, argumentCount);
                }
                catch (Exception ex)
                {
                    // Any exception from Evaluate becomes a value carrying that exception instead
                    // of propagating to the caller.
                    result = new ExcelCalcValue(ex);
                }
            }
            finally
            {
                numberStack.Reset(stackCount - argumentCount);
            }

            // A null result becomes #N/A, with a message built from the concrete function type's
            // name.
            if (result == null)
            {
                result = new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA,
                    Utilities.GetString("Error_NullFunctionResult", new object[] { GetType().Name })));
            }

            OnAfterEvaluationPerformed(ref result);
            numberStack.Push(result);
        }

        /// <summary>
        /// For functions whose return class is Value, a result that holds an error is replaced by a
        /// value built directly from that error. Any reference result is then marked as a dynamic
        /// reference.
        /// </summary>
        private void OnAfterEvaluationPerformed(ref ExcelCalcValue result)
        {
            if (ReturnTokenClass == TokenClass.Value)
            {
                ExcelCalcErrorValue errorValue = result.ToErrorValue();
                if (errorValue != null)
                    result = new ExcelCalcValue(errorValue);
            }

            if (result.IsReference)
                result.IsDynamicReference = true;
        }

        /// <summary>
        /// Pops argumentCount arguments last-first and appends numbers to valueArray, so the list
        /// holds the last argument's values first. Enumerable references expand per cell, single
        /// references are dereferenced, and arrays or groups expand item by item. A non-numeric
        /// value gives #NUM!, and with checkForExceptions an error value is taken over. On failure
        /// it returns false and leaves that error pushed on the trimmed stack.
        /// </summary>
        internal static bool PopArrayList(ExcelCalcNumberStack numberStack, int argumentCount, List<double> valueArray, bool ignoreEmptyValues, bool checkForExceptions)
        {
            int stackCount = numberStack.Count();
            ExcelCalcErrorValue errorValue = null;
            try
            {
                for (int i = 0; i < argumentCount; i++)
                {
                    ExcelCalcValue arg = numberStack.Pop();
                    double number;

                    if (arg.IsReference && arg.ToReference().IsEnumerable)
                    {
                        IExcelCalcReferenceCollection references = arg.ToReference().References;
                        foreach (IExcelCalcReference reference in references)
                        {
                            ExcelCalcValue cellValue = reference.Value;
                            if (ignoreEmptyValues && cellValue.IsNull)
                                continue;

                            if (checkForExceptions && cellValue.IsError)
                            {
                                errorValue = cellValue.ToErrorValue();
                                return false;
                            }

                            if (!cellValue.ToDouble(out number))
                            {
                                errorValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
                                return false;
                            }

                            valueArray.Add(number);
                        }
                        continue;
                    }

                    if (arg.IsReference)
                        arg = arg.ToReference().Value;

                    if (ignoreEmptyValues && arg.IsNull)
                        continue;

                    if (checkForExceptions && arg.IsError)
                    {
                        errorValue = arg.ToErrorValue();
                        return false;
                    }

                    if (arg.IsArray || arg.IsArrayGroup)
                    {
                        ArrayProxy[] arrays = arg.ToArrayProxyGroup();
                        for (int j = 0; j < arrays.Length; j++)
                        {
                            foreach (ExcelCalcValue item in (IEnumerable<ExcelCalcValue>)arrays[j])
                            {
                                if (ignoreEmptyValues && item.IsNull)
                                    continue;

                                if (checkForExceptions && item.IsError)
                                {
                                    errorValue = arg.ToErrorValue();
                                    return false;
                                }

                                if (!item.ToDouble(out number))
                                {
                                    errorValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
                                    return false;
                                }

                                valueArray.Add(number);
                            }
                        }
                    }
                    else
                    {
                        if (!arg.ToDouble(out number))
                        {
                            errorValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
                            return false;
                        }

                        valueArray.Add(number);
                    }
                }

                return true;
            }
            finally
            {
                // Runs on success and on every early return. The stack is always reset to its
                // pre-call depth minus the arguments, plus one pushed error when the method
                // failed.
                numberStack.Reset(stackCount - argumentCount);
                if (errorValue != null)
                    numberStack.Push(new ExcelCalcValue(errorValue));
            }
        }

        /// <summary>
        /// Same as the four-argument overload with hidden cells kept.
        /// </summary>
        protected ExcelCalcValue[] GetArguments(ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            return this.GetArguments(numberStack, argumentCount, skipEmptyValues, false);
        }

        /// <summary>
        /// Arguments are popped last-first, so the returned array lists the flattened values of the
        /// last argument first. The array is copied out before the shared scratch list is cleared.
        /// </summary>
        protected ExcelCalcValue[] GetArguments(ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues, bool skipHiddenCells)
        {
            if (argumentsListTemp == null)
                argumentsListTemp = new List<ExcelCalcValue>(argumentCount);

            try
            {
                for (int i = 0; i < argumentCount; i++)
                    GetArguments(argumentsListTemp, numberStack.Pop(), skipEmptyValues, skipHiddenCells, false);

                return argumentsListTemp.ToArray();
            }
            finally
            {
                argumentsListTemp.Clear();
            }
        }

        /// <summary>
        /// Reverses the popped values so the flattened results are appended to list in formula
        /// order. The list passed in is appended to, not cleared.
        /// </summary>
        internal void GetArgumentsInOrder(List<ExcelCalcValue> list, ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            List<ExcelCalcValue> values = CalcFunctionUtilities.GetValueList(argumentCount);
            try
            {
                for (int i = 0; i < argumentCount; i++)
                    values.Add(numberStack.Pop());

                values.Reverse();

                for (int i = 0; i < argumentCount; i++)
                    GetArguments(list, values[i], skipEmptyValues, false, false);
            }
            finally
            {
                CalcFunctionUtilities.CacheValueList(values);
            }
        }

        /// <summary>
        /// Recursively flattens a value into list. With getCellReference, a single non-enumerable
        /// reference is added as the reference itself rather than its content, unless
        /// skipEmptyValues is set and the cell is empty. Cells inside an enumerable reference are
        /// still added by value, because their Value is what recurses.
        /// </summary>
        internal static void GetArguments(List<ExcelCalcValue> list, ExcelCalcValue val, bool skipEmptyValues, bool skipHiddenCells, bool getCellReference = false)
        {
            if (val.IsReference)
            {
                // The reference is dereferenced when empty values are skipped, when it is not
                // array-valued, or when getCellReference applies to a single cell. An array-valued
                // reference otherwise falls through to the array branches.
                if (skipEmptyValues || (!val.IsArray && !val.IsArrayGroup) || (getCellReference && !val.ToReference().IsEnumerable))
                {
                    IExcelCalcReference reference = val.ToReference();
                    if (reference.IsEnumerable)
                    {
                        foreach (IExcelCalcReference cell in reference.References)
                        {
                            if (!skipHiddenCells || !IsHidden(cell))
                                GetArguments(list, cell.Value, skipEmptyValues, skipHiddenCells, getCellReference);
                        }
                        return;
                    }

                    if (skipHiddenCells && IsHidden(reference))
                        return;

                    if (getCellReference)
                    {
                        if (!skipEmptyValues || !reference.Value.IsNull)
                            list.Add(val);
                        return;
                    }

                    GetArguments(list, reference.Value, skipEmptyValues, skipHiddenCells, false);
                    return;
                }
            }

            if (val.IsArray)
            {
                GetArguments(list, val.ToArrayProxy(), skipEmptyValues, skipHiddenCells, getCellReference);
                return;
            }

            if (val.IsArrayGroup)
            {
                ArrayProxy[] arrays = val.ToArrayProxyGroup();
                foreach (ArrayProxy array in arrays)
                    GetArguments(list, array, skipEmptyValues, skipHiddenCells, getCellReference);
                return;
            }

            // Leaf values are added as they are; nulls are dropped only when skipEmptyValues is
            // set.
            if (!skipEmptyValues || !val.IsNull)
                list.Add(val);
        }

        /// <summary>
        /// Iterates rows in the outer loop, unlike AddArrayValues. A 2×2 array yields [0,0], [1,0],
        /// [0,1], [1,1].
        /// </summary>
        private static void GetArguments(List<ExcelCalcValue> list, ArrayProxy array, bool skipEmptyValues, bool skipHiddenCells, bool getCellReference = false)
        {
            int columnCount = array.GetLength(0);
            int rowCount = array.GetLength(1);
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < columnCount; column++)
                    GetArguments(list, array[column, row], skipEmptyValues, skipHiddenCells, getCellReference);
            }
        }

        /// <summary>
        /// Only a reference that resolves to a CellCalcReference can report hidden; every other
        /// reference counts as visible.
        /// </summary>
        internal static bool IsHidden(IExcelCalcReference reference)
        {
            CellCalcReference cellReference = ExcelCalcEngine.GetResolvedReference(reference) as CellCalcReference;
            if (cellReference != null)
                return cellReference.IsHidden;
            return false;
        }

        /// <summary>
        /// Column and row visibility are tested only when their own flag is set. For example, a
        /// hidden row with checkRow false is not treated as hidden.
        /// </summary>
        internal static bool IsHidden(IExcelCalcReference reference, bool checkColumn, bool checkRow)
        {
            CellCalcReference cellReference = ExcelCalcEngine.GetResolvedReference(reference) as CellCalcReference;
            if (cellReference != null)
            {
                if (checkColumn && cellReference.IsColumnHidden)
                    return true;
                if (checkRow && cellReference.IsRowHidden)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the resolved reference's formula has a function token named subtotal,
        /// compared case-insensitively, anywhere in its postfix tokens. A reference with no
        /// Formula, or no tokens, gives false.
        /// </summary>
        internal static bool UsesSubtotals(IExcelCalcReference reference)
        {
            IExcelCalcReference resolved = ExcelCalcEngine.GetResolvedReference(reference);
            if (resolved != null)
            {
                Formula formula = resolved.Formula as Formula;
                if (formula != null)
                {
                    FormulaToken[] tokens = formula.PostfixTokenList;
                    if (tokens != null)
                    {
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            FunctionOperator functionOperator = tokens[i] as FunctionOperator;
                            if (functionOperator != null
                                && functionOperator.Function != null
                                && string.Equals(functionOperator.Function.Name, "subtotal", StringComparison.InvariantCultureIgnoreCase))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Null values and enumerable references are never treated as dates. Otherwise the resolved
        /// value must be a DateTime.
        /// </summary>
        internal static bool IsDateTime(ExcelCalcValue value)
        {
            if (value == null)
                return false;
            if (value.IsReference && value.ToReference().IsEnumerable)
                return false;
            return value.GetResolvedValue(false) is DateTime;
        }

        public virtual bool CanParameterBeEnumerable(int parameterIndex)
        {
            return false;
        }

        /// <summary>
        /// Add, Subtract and Multiply return #VALUE! when either side does not convert to a number.
        /// </summary>
        internal static ExcelCalcValue Add(ExcelCalcValue left, ExcelCalcValue right)
        {
            double leftValue, rightValue;
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            return new ExcelCalcValue(leftValue + rightValue);
        }

        internal static ExcelCalcValue Divide(ExcelCalcValue left, ExcelCalcValue right)
        {
            double leftValue, rightValue;
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            // Division by exactly zero yields #DIV/0! instead of an infinity or NaN.
            if (rightValue == 0d)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            return new ExcelCalcValue(leftValue / rightValue);
        }

        internal static ExcelCalcValue Multiply(ExcelCalcValue left, ExcelCalcValue right)
        {
            double leftValue, rightValue;
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            return new ExcelCalcValue(leftValue * rightValue);
        }

        internal static ExcelCalcValue Subtract(ExcelCalcValue left, ExcelCalcValue right)
        {
            double leftValue, rightValue;
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            return new ExcelCalcValue(leftValue - rightValue);
        }

        /// <summary>
        /// With no matching Function the return class is Reference. OnAfterEvaluationPerformed
        /// reads this value to decide whether to unwrap error results.
        /// </summary>
        internal virtual TokenClass ReturnTokenClass
        {
            get
            {
                Function function = GetEquivalentExcelFunction();
                if (function == null)
                    return TokenClass.Reference;
                return function.ReturnClass;
            }
        }

        protected internal virtual bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return false;
        }

        internal Function GetEquivalentExcelFunction()
        {
            return equivalentExcelFunction;
        }

        /// <summary>
        /// With no matching Function every parameter is expected as Reference.
        /// </summary>
        internal virtual TokenClass GetExpectedParameterClass(int index)
        {
            Function function = GetEquivalentExcelFunction();
            if (function == null)
                return TokenClass.Reference;
            return function.GetExpectedParameterClass(index);
        }

        /// <summary>
        /// Returns null when the stack's formula owner is not a RefBase.
        /// </summary>
        internal static Workbook GetWorkbook(ExcelCalcNumberStack numberStack)
        {
            RefBase owner = numberStack.FormulaOwner as RefBase;
            if (owner != null)
                return owner.Workbook;
            return null;
        }

        internal virtual bool IsOperator
        {
            get { return false; }
        }

        internal virtual bool IsSelectorFunction
        {
            get { return false; }
        }

        /// <summary>
        /// By default every parameter is dereferenced.
        /// </summary>
        internal virtual bool WillParameterBeDereferenced(int parameterIndex)
        {
            return true;
        }
    }
}
