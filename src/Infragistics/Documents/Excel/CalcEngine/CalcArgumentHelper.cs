/*
 * Turns function arguments into a stream of doubles passed to a caller-supplied callback, with
 * CalcArgumentFlags deciding how each kind of value is treated. The AddValues overloads feed each
 * argument to AddValue as a Direct source. AddValue unwraps references cell by cell, and arrays
 * item by item, tagging each nested value as Reference or Array. AddSimpleValue then decides, per
 * value, whether it produces a number, is skipped, or stops the walk. Any non-null return is an
 * error value that aborts the whole walk and is handed back up unchanged; null means every value
 * was handled.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Collects numeric values from function arguments according to a set of flags.
    /// </summary>
    internal class CalcArgumentHelper
    {
        /// <summary>
        /// Walks dimension 0 in the outer loop, so the callback sees every item of index 0 before
        /// moving to index 1. The first error returned by an item stops the walk.
        /// </summary>
        private static ExcelCalcValue AddArrayValues(ArrayProxy rangeValue, CalcArgumentSource arrayType, CalcArgumentFlags flags, Action<double> action)
        {
            int columnCount = rangeValue.GetLength(0);
            int rowCount = rangeValue.GetLength(1);
            for (int column = 0; column < columnCount; column++)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    ExcelCalcValue item = rangeValue[column, row];
                    ExcelCalcValue error = AddValue(item, arrayType, flags, action);
                    if (error != null)
                        return error;
                }
            }
            return null;
        }

        /// <summary>
        /// A reference is dereferenced here only when SkipEmptyReferences is set or the value is
        /// not also an array or array group. Otherwise an array-valued reference falls through to
        /// the array branches below, where its items are tagged Reference.
        /// </summary>
        internal static ExcelCalcValue AddValue(ExcelCalcValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action)
        {
            if (arg.IsReference)
            {
                if ((flags & CalcArgumentFlags.SkipEmptyReferences) != 0 || (!arg.IsArray && !arg.IsArrayGroup))
                {
                    IExcelCalcReference reference = arg.ToReference();
                    bool checkColumns = (flags & CalcArgumentFlags.SkipHiddenColumns) != 0;
                    bool checkRows = (flags & CalcArgumentFlags.SkipHiddenRows) != 0;

                    // Each cell of an enumerable reference is recursed with source Reference.
                    // Strings and booleans in cells therefore follow the IgnoreRef and indirect
                    // rules, not the Direct ones. A skipped hidden or subtotal cell adds nothing
                    // and is not an error.
                    if (reference.IsEnumerable)
                    {
                        foreach (IExcelCalcReference cell in reference.References)
                        {
                            if ((flags & CalcArgumentFlags.SkipHiddenCells) != 0 && ExcelCalcFunction.IsHidden(cell, checkColumns, checkRows))
                                continue;
                            if ((flags & CalcArgumentFlags.SkipSubtotals) != 0 && ExcelCalcFunction.UsesSubtotals(cell))
                                continue;

                            ExcelCalcValue error = AddValue(cell.Value, CalcArgumentSource.Reference, flags, action);
                            if (error != null)
                                return error;
                        }
                        return null;
                    }

                    // For a single reference, the hidden and subtotal tests apply to the reference
                    // itself. Skipping it returns null, meaning no value and no error.
                    if ((flags & CalcArgumentFlags.SkipHiddenCells) != 0 && ExcelCalcFunction.IsHidden(reference, checkColumns, checkRows))
                        return null;

                    if ((flags & CalcArgumentFlags.SkipSubtotals) != 0 && ExcelCalcFunction.UsesSubtotals(reference))
                        return null;

                    return AddValue(reference.Value, CalcArgumentSource.Reference, flags, action);
                }
            }

            if (arg.IsArrayGroup)
            {
                ArrayProxy[] arrays = arg.ToArrayProxyGroup();
                // IsReference can be true here only for an array-valued reference that bypassed
                // the dereference branch above.
                CalcArgumentSource arraySource = arg.IsReference ? CalcArgumentSource.Reference : CalcArgumentSource.Array;
                for (int i = 0; i < arrays.Length; i++)
                {
                    ExcelCalcValue error = AddArrayValues(arrays[i], arraySource, flags, action);
                    if (error != null)
                        return error;
                }
                return null;
            }

            if (arg.IsArray)
            {
                ArrayProxy array = arg.ToArrayProxy();
                CalcArgumentSource arraySource = arg.IsReference ? CalcArgumentSource.Reference : CalcArgumentSource.Array;
                return AddArrayValues(array, arraySource, flags, action);
            }

            return AddSimpleValue(arg, source, flags, action);
        }

        /// <summary>
        /// Strings are checked in this order: the Ignore flags for their source, then
        /// TreatIndirectStringsAsZero for non-direct sources, then parsing. A string that fails to
        /// parse is skipped, becomes zero, or yields #VALUE!. For example, with no flags, "5"
        /// produces action(5) and "abc" returns #VALUE!.
        /// </summary>
        private static ExcelCalcValue AddSimpleValue(ExcelCalcValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action)
        {
            if (arg.IsString)
            {
                if (source == CalcArgumentSource.Array && (flags & CalcArgumentFlags.IgnoreArrayString) != 0)
                    return null;

                if (source == CalcArgumentSource.Reference && (flags & CalcArgumentFlags.IgnoreRefString) != 0)
                    return null;

                if (source != CalcArgumentSource.Direct && (flags & CalcArgumentFlags.TreatIndirectStringsAsZero) != 0)
                {
                    action(0d);
                    return null;
                }

                double number;
                if (arg.ToDouble(out number))
                {
                    action(number);
                    return null;
                }

                if ((flags & CalcArgumentFlags.IgnoreErrors) != 0)
                    return null;

                if ((flags & CalcArgumentFlags.TreatErrorsAsZero) != 0)
                {
                    action(0d);
                    return null;
                }

                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            if (arg.IsNull)
            {
                // A null adds 0 only when TreatNullAsZero is set, and not when it came from a
                // reference while SkipEmptyReferences is set. Otherwise nothing is passed and no
                // error is raised.
                if (((flags & CalcArgumentFlags.SkipEmptyReferences) == 0 || source != CalcArgumentSource.Reference)
                    && (flags & CalcArgumentFlags.TreatNullAsZero) != 0)
                    action(0d);
            }
            else if (arg.IsBoolean)
            {
                // IgnoreRefBoolean covers every non-direct source, array items included, while
                // IgnoreArrayBoolean covers only arrays. A direct TRUE always gives 1 and FALSE
                // gives 0.
                if ((flags & CalcArgumentFlags.IgnoreRefBoolean) != 0 && source != CalcArgumentSource.Direct)
                    return null;

                if ((flags & CalcArgumentFlags.IgnoreArrayBoolean) != 0 && source == CalcArgumentSource.Array)
                    return null;

                action(arg.ToBoolean() ? 1d : 0d);
            }
            else if (arg.IsError)
            {
                if ((flags & CalcArgumentFlags.IgnoreErrors) != 0)
                    return null;

                if ((flags & CalcArgumentFlags.TreatErrorsAsZero) != 0)
                {
                    action(0d);
                    return null;
                }

                // Wraps the argument's own error value, so the original error code reaches the
                // caller.
                return new ExcelCalcValue(arg.ToErrorValue());
            }
            else
            {
                action(arg.ToDouble());
            }

            return null;
        }

        /// <summary>
        /// Every entry is treated as a Direct argument, and the first error stops the loop.
        /// </summary>
        internal static ExcelCalcValue AddValues(IList<ExcelCalcValue> values, CalcArgumentFlags flags, Action<double> action)
        {
            int count = values.Count;
            for (int i = 0; i < count; i++)
            {
                ExcelCalcValue error = AddValue(values[i], CalcArgumentSource.Direct, flags, action);
                if (error != null)
                    return error;
            }
            return null;
        }

        /// <summary>
        /// Arguments are popped last-first and then read from the end of the list backwards, so the
        /// callback sees them in formula order. For example, A, B, C are popped as C, B, A at
        /// indices 0 to 2, and visiting indices 2, 1, 0 gives A, B, C. The borrowed list goes back
        /// to the cache in finally, even on an early error return.
        /// </summary>
        internal static ExcelCalcValue AddValues(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Action<double> action)
        {
            List<ExcelCalcValue> values = CalcFunctionUtilities.GetValueList(argumentCount);
            try
            {
                for (int i = 0; i < argumentCount; i++)
                    values.Add(numberStack.Pop());

                for (int i = 1; i <= argumentCount; i++)
                {
                    ExcelCalcValue value = values[argumentCount - i];
                    ExcelCalcValue error = AddValue(value, CalcArgumentSource.Direct, flags, action);
                    if (error != null)
                        return error;
                }

                return null;
            }
            finally
            {
                CalcFunctionUtilities.CacheValueList(values);
            }
        }
    }
}
