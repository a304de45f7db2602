/*
 * Implements a group of built-in spreadsheet formula functions: number parsing, conditional
 * selection, text joining, blank counting, currency formatting, exact comparison, substitution,
 * title casing, mode and rank. Each class derives from BuiltInFunctionBase, declares a name and
 * argument bounds, and overrides Evaluate. Evaluate pops its arguments from the
 * ExcelCalcNumberStack last-argument-first and returns a single ExcelCalcValue. Argument errors
 * are returned as the result rather than thrown. Variants share one implementation: dollar
 * inherits usdollar, mode.mult and mode.sngl go through mode's static Evaluate with an isMulti
 * flag, and the three rank functions call RankBase.Rank with an average flag.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Converts text to a number using decimal and group separators that are either given as
    /// arguments or taken from the stack's culture, and divides by 100 for each trailing percent
    /// sign.
    /// </summary>
    internal class UltraCalcFunctionNumberValue : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "numbervalue";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Optional arguments are popped before the text because the stack holds the last
            // argument on top. Errors are then checked in call order: text first, then decimal
            // separator, then group separator.
            ExcelCalcValue excelCalcValue = null;
            ExcelCalcValue excelCalcValue2 = null;
            if (argumentCount == 3)
            {
                excelCalcValue2 = numberStack.Pop();
            }
            if (argumentCount >= 2)
            {
                excelCalcValue = numberStack.Pop();
            }
            ExcelCalcValue excelCalcValue3 = numberStack.Pop();
            if (excelCalcValue3.IsError)
            {
                return new ExcelCalcValue(excelCalcValue3.ToErrorValue());
            }
            if (excelCalcValue != null && excelCalcValue.IsError)
            {
                return new ExcelCalcValue(excelCalcValue.ToErrorValue());
            }
            if (excelCalcValue2 != null && excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            string text = excelCalcValue3.ToString();
            string text2 = (excelCalcValue != null) ? excelCalcValue.ToString() : numberStack.Culture.NumberFormat.NumberDecimalSeparator;
            string text3 = (excelCalcValue2 != null) ? excelCalcValue2.ToString() : numberStack.Culture.NumberFormat.NumberGroupSeparator;
            if (string.IsNullOrEmpty(text3) || string.IsNullOrEmpty(text2))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            // Only the first character of each separator string is used, so a group separator of
            // ",." acts as ','.
            char c = text3[0];
            char c2 = text2[0];
            // When both separators are the same character, a group mark and a decimal mark cannot
            // be told apart, so the result is #VALUE.
            if (c2 == c)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            if (string.IsNullOrWhiteSpace(text))
            {
                return new ExcelCalcValue(0.0);
            }
            // flag marks that the decimal separator has been seen, text4 and text5 collect integer
            // and fraction digits, num counts percent signs, flag2 marks a parse failure, and num2
            // counts significant digits. Whitespace is skipped anywhere in the text.
            bool flag = false;
            string text4 = "";
            string text5 = "";
            int num = 0;
            bool flag2 = false;
            int num2 = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c3 = text[i];
                if (!char.IsWhiteSpace(c3))
                {
                    if (c3 == c2)
                    {
                        // A second decimal separator, or one after a percent sign, makes the text
                        // invalid.
                        if (flag || num > 0)
                        {
                            flag2 = true;
                            break;
                        }
                        flag = true;
                    }
                    else if (c3 == c)
                    {
                        // Group separators are dropped without checking their spacing, but one
                        // after the decimal separator makes the text invalid.
                        if (flag)
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    else if (c3 == '%')
                    {
                        num++;
                    }
                    else if (c3 >= '0' && c3 <= '9')
                    {
                        // A digit after a percent sign is invalid, so percent signs may only trail
                        // the number.
                        if (num > 0)
                        {
                            flag2 = true;
                            break;
                        }
                        char c4 = c3;
                        // Leading zeros do not count as significant. After 15 significant digits,
                        // every further digit is stored as '0', which keeps the magnitude and
                        // drops the precision. For example, "1234567890123456789" becomes
                        // 1234567890123450000.
                        if (num2 == 15)
                        {
                            c4 = '0';
                        }
                        else if (num2 > 0 || c4 != '0')
                        {
                            num2++;
                        }
                        if (flag)
                        {
                            text5 += c4.ToString();
                        }
                        else
                        {
                            text4 += c4.ToString();
                        }
                    }
                    else
                    {
                        if (!excelCalcValue3.IsBoolean)
                        {
                            double num3;
                            if (excelCalcValue3.ToDouble(out num3))
                            {
                                return new ExcelCalcValue(num3);
                            }
                        }
                        flag2 = true;
                        break;
                    }
                }
            }
            if (flag2)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            // Integer digits are parsed directly, and the fraction digits are scaled by 10 to the
            // power of their count. For example, "1.25%" gives text4 "1" and text5 "25", so 1 +
            // 25/100 = 1.25, and one percent sign divides by 10^2, giving 0.0125. Two percent
            // signs divide by 10^4.
            double num4 = (text4.Length > 0) ? double.Parse(text4) : 0.0;
            if (text5.Length > 0)
            {
                num4 += double.Parse(text5) / Math.Pow(10.0, text5.Length);
            }
            if (num > 0)
            {
                num4 /= Math.Pow(10.0, num * 2);
            }
            // The result is rounded to the precision the spreadsheet displays before it is
            // returned.
            num4 = MathUtilities.RoundToExcelDisplayValue(num4);
            return new ExcelCalcValue(num4);
        }
    }
    internal class UltraCalcFunctionIfs : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "ifs";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// After popping, list is in reverse call order, so pairs are read from the end. For
        /// ifs(c1,v1,c2,v2), list is [v2,c2,v1,c1]: i=3 tests c1 and returns v1, and i=1 tests c2
        /// and returns v2. Conditions after the first true one are never inspected. An error in a
        /// condition is returned, but the selected value is returned unchanged even if it is an
        /// error. If no condition is true, the result is #N/A. With an odd argument count, list[0]
        /// is never read.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> list = new List<ExcelCalcValue>();
            while (argumentCount > 0)
            {
                list.Add(numberStack.Pop());
                argumentCount--;
            }
            for (int i = list.Count - 1; i > 0; i -= 2)
            {
                ExcelCalcValue excelCalcValue = list[i];
                ExcelCalcValue excelCalcValue2 = list[i - 1];
                if (excelCalcValue.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue.ToErrorValue());
                }
                if (excelCalcValue.ToBoolean())
                {
                    return excelCalcValue2;
                }
            }
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
        }

        /// <summary>
        /// Intermediate result arrays are allowed for every parameter unless the array comes from a
        /// region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        internal override bool IsSelectorFunction
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only even-indexed parameters, which are the conditions, report that they will be
        /// dereferenced. The odd-indexed result parameters report false.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return parameterIndex % 2 != 1;
        }
    }
    internal class UltraCalcFunctionSwitch : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "switch";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// An even argument count means a default value follows the case pairs, so it is popped
        /// first. For switch(e,v1,r1,v2,r2,d), which has 6 arguments, d is popped, then list
        /// receives [r2,v2,r1,v1], and e is popped last. The loop then compares v1 before v2 and
        /// returns the first matching result.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> list = new List<ExcelCalcValue>();
            ExcelCalcValue excelCalcValue = null;
            if (argumentCount % 2 == 0)
            {
                excelCalcValue = numberStack.Pop();
                argumentCount--;
            }
            while (argumentCount > 1)
            {
                list.Add(numberStack.Pop());
                argumentCount--;
            }
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            if (excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            // flag means a nonzero number, flag2 a string, and flag3 a boolean. flag4 covers both
            // a blank value and zero, so those two match the same case values.
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            object obj;
            if (excelCalcValue2.IsNull)
            {
                flag4 = true;
                obj = null;
            }
            else if (excelCalcValue2.IsString)
            {
                obj = excelCalcValue2.ToString();
                flag2 = true;
            }
            else if (excelCalcValue2.IsBoolean)
            {
                obj = excelCalcValue2.ToBoolean();
                flag3 = true;
            }
            else
            {
                double result = excelCalcValue2.ToDouble();
                obj = result;
                if (result == 0.0)
                {
                    flag4 = true;
                }
                else
                {
                    flag = true;
                }
            }
            for (int i = list.Count - 1; i > 0; i -= 2)
            {
                ExcelCalcValue excelCalcValue3 = list[i];
                ExcelCalcValue excelCalcValue4 = list[i - 1];
                if (excelCalcValue3.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue3.ToErrorValue());
                }
                bool flag5 = false;
                if (flag4 || flag)
                {
                    if (!excelCalcValue3.IsString && !excelCalcValue3.IsBoolean)
                    {
                        if (excelCalcValue3.IsNull)
                        {
                            flag5 = flag4;
                        }
                        else
                        {
                            double num;
                            if (excelCalcValue3.ToDouble(out num))
                            {
                                if (flag4)
                                {
                                    flag5 = (num == 0.0);
                                }
                                else
                                {
                                    flag5 = (num == (double)obj);
                                }
                            }
                        }
                    }
                }
                else if (flag2)
                {
                    bool flag6;
                    // String matching uses the stack's culture and ignores case, so "ABC" matches
                    // "abc". A non-string case value never matches a string expression.
                    if (excelCalcValue3.IsString)
                    {
                        flag6 = (StringUtilities.StringCompare((string)obj, excelCalcValue3.ToString(), numberStack.Culture, CompareOptions.IgnoreCase) == 0);
                    }
                    else
                    {
                        flag6 = false;
                    }
                    flag5 = flag6;
                }
                else
                {
                    bool flag6;
                    // A boolean expression matches only boolean case values, with no conversion
                    // from numbers or text.
                    if (excelCalcValue3.IsBoolean)
                    {
                        flag6 = (excelCalcValue3.ToBoolean() == (bool)obj);
                    }
                    else
                    {
                        flag6 = false;
                    }
                    flag5 = flag6;
                }
                if (flag5)
                {
                    return excelCalcValue4;
                }
            }
            // With no match, the default is returned, and a default that holds an error is turned
            // into an error value. Without a default, the result is #N/A.
            if (excelCalcValue != null)
            {
                if (excelCalcValue.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue.ToErrorValue());
                }
                return excelCalcValue;
            }
            else
            {
                ExcelCalcErrorValue value;
                value = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
                return new ExcelCalcValue(value);
            }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        internal override bool IsSelectorFunction
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Index 0 is the expression and case values sit at odd indexes, so only case values report
        /// that they will be dereferenced. The expression and the result parameters report false.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return parameterIndex % 2 == 1;
        }
    }
    internal class UltraCalcFunctionConcatEx : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "concat";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Arguments are gathered in call order, and each value's string form is appended. The
        /// first error found is returned. The 32767-character limit is checked only after the whole
        /// string is built, and a longer result gives #VALUE.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> valueList = new List<ExcelCalcValue>();
            GetArgumentsInOrder(valueList, numberStack, argumentCount, true);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < valueList.Count; i++)
            {
                ExcelCalcValue excelCalcValue = valueList[i];
                if (excelCalcValue.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue.ToErrorValue());
                }
                stringBuilder.Append(excelCalcValue.ToString());
            }
            if (stringBuilder.Length > 32767)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            return new ExcelCalcValue(stringBuilder.ToString());
        }
    }
    internal class UltraCalcFunctionTextJoin : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "textjoin";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Arguments are the delimiter, the ignore flag, and then at least one text item. The text
        /// items are popped first and reversed into call order, then the ignore flag, then the
        /// delimiter. An error in the delimiter takes precedence over an error in the flag.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> valueList = CalcFunctionUtilities.GetValueList(argumentCount - 2);
            int num = argumentCount - 2;
            List<ExcelCalcValue> list = new List<ExcelCalcValue>(num);
            for (int i = 0; i < num; i++)
            {
                list.Add(numberStack.Pop());
            }
            list.Reverse();
            ExcelCalcValue excelCalcValue = numberStack.Pop();
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            if (excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            if (excelCalcValue.IsError)
            {
                return new ExcelCalcValue(excelCalcValue.ToErrorValue());
            }
            bool flag;
            // A string flag is accepted only if Boolean.TryParse accepts it, such as "true" or
            // "FALSE". Any other text gives #VALUE, and non-strings are converted with ToBoolean.
            if (excelCalcValue.IsString)
            {
                if (!Boolean.TryParse(excelCalcValue.ToString(), out flag))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }
            else
            {
                flag = excelCalcValue.ToBoolean();
            }
            // Each text argument, including ranges and arrays, is flattened into valueList, and
            // the ignore flag is passed through to GetArguments.
            for (int j = 0; j < list.Count; j++)
            {
                ExcelCalcFunction.GetArguments(valueList, list[j], flag, false, false);
            }
            string[] array;
            // A range or array delimiter is expanded into a list of strings that are used in turn.
            // Any other delimiter is a single string.
            if ((excelCalcValue2.IsReference && excelCalcValue2.ToReference().IsEnumerable) || excelCalcValue2.IsArray || excelCalcValue2.IsArrayGroup)
            {
                List<ExcelCalcValue> valueList2 = CalcFunctionUtilities.GetValueList(10);
                ExcelCalcFunction.GetArguments(valueList2, excelCalcValue2, false, false, false);
                array = new string[valueList2.Count];
                for (int k = 0; k < array.Length; k++)
                {
                    array[k] = valueList2[k].ToString();
                }
            }
            else
            {
                array = new string[]
                {
                    excelCalcValue2.ToString()
                };
            }
            StringBuilder stringBuilder = new StringBuilder();
            // The item at position l is preceded by delimiter (l-1) modulo the delimiter count.
            // With delimiters {"-","+"} and items a,b,c,d, the result is "a-b+c-d". An error item
            // is returned at once, even if part of the text has already been built. A result
            // longer than 32767 characters gives #VALUE.
            for (int l = 0; l < valueList.Count; l++)
            {
                if (l > 0)
                {
                    stringBuilder.Append(array[(l - 1) % array.Length]);
                }
                ExcelCalcValue excelCalcValue3 = valueList[l];
                if (excelCalcValue3.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue3.ToErrorValue());
                }
                stringBuilder.Append(excelCalcValue3.ToString());
            }
            if (stringBuilder.Length > 32767)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            return new ExcelCalcValue(stringBuilder.ToString());
        }
    }
    internal class UltraCalcFunctionCountBlank : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "countblank";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Only a reference argument is accepted, and array groups give #VALUE. Only null values
        /// count as blank, so text and zeros are never counted.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue excelCalcValue = numberStack.Pop();
            if (!excelCalcValue.IsReference)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            if (excelCalcValue.IsArrayGroup)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            // For an array, the non-null entries are counted and subtracted from rows times
            // columns. For example, a 2x3 array with 4 filled entries gives 6 - 4 = 2.
            if (excelCalcValue.IsArray)
            {
                int num = 0;
                ArrayProxy arrayProxy = excelCalcValue.ToArrayProxy();
                arrayProxy.IterateValues(false, delegate(ExcelCalcValue v, ArrayValueContext ctx)
                {
                    if (!v.IsNull)
                    {
                        num++;
                    }
                });
                int num2 = arrayProxy.GetLength(0) * arrayProxy.GetLength(1);
                return new ExcelCalcValue(num2 - num);
            }
            IExcelCalcReference excelCalcReference = excelCalcValue.ToReference();
            int num3 = 0;
            // For a range, each referenced cell whose value is null adds one.
            if (excelCalcReference.IsEnumerable)
            {
                foreach (IExcelCalcReference reference in excelCalcReference.References)
                {
                    if (reference.Value.IsNull)
                    {
                        num3++;
                    }
                }
            }
            else
            {
                // A single reference to an unconnected name gives #NAME. Otherwise the result is 1
                // if the value is null and 0 if it is not.
                if (excelCalcReference is NamedCalcReferenceUnconnected)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Name));
                }
                num3 = excelCalcValue.IsNull ? 1 : 0;
            }
            return new ExcelCalcValue(num3);
        }
    }
    internal class UltraCalcFunctionUSDollar : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "usdollar";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The decimals argument is optional and defaults to 2. Negative values are shown in
        /// parentheses. With 3 decimals the format is "$#,##0.000;($#,##0.000)". When decimals is
        /// zero or negative, the format has no fraction part.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue excelCalcValue = null;
            if (argumentCount == 2)
            {
                excelCalcValue = numberStack.Pop();
            }
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            if (excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            if (excelCalcValue != null && excelCalcValue.IsError)
            {
                return new ExcelCalcValue(excelCalcValue.ToErrorValue());
            }
            double num = excelCalcValue2.ToDouble();
            int num2 = (excelCalcValue != null) ? excelCalcValue.ToInt() : 2;
            // A negative decimals value first rounds the number with that negative digit count
            // through MidpointRoundingAwayFromZero, so the rounding falls to the left of the
            // decimal point.
            if (num2 < 0)
            {
                num = MathUtilities.MidpointRoundingAwayFromZero(num, num2);
            }
            string format = (num2 <= 0) ? "$#,##0;($#,##0)" : string.Format("$#,##0.{0};($#,##0.{0})", new string('0', num2));
            ValueFormatter valueFormatter = new ValueFormatter(excelCalcValue2.Workbook, format, numberStack.Culture);
            string empty;
            // If the formatter cannot produce text for the value, the result is #VALUE instead of
            // an exception.
            if (!valueFormatter.TryFormatValue(num, null, out empty))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            return new ExcelCalcValue(empty);
        }
    }
    /// <summary>
    /// Has the same arguments and formatting as usdollar, under another function name.
    /// </summary>
    internal class UltraCalcFunctionDollar : UltraCalcFunctionUSDollar
    {
        public override string Name
        {
            get
            {
                return "dollar";
            }
        }
    }
    internal class UltraCalcFunctionExact : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "exact";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The second argument is popped first. Two strings are compared with
        /// StringComparison.CurrentCulture, which is case-sensitive and uses the thread's current
        /// culture, not the stack's culture. Any other pair of values is compared with IsSameValue.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue excelCalcValue = numberStack.Pop();
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            if (excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            if (excelCalcValue.IsError)
            {
                return new ExcelCalcValue(excelCalcValue.ToErrorValue());
            }
            bool value;
            if (excelCalcValue2.IsString && excelCalcValue.IsString)
            {
                value = string.Equals(excelCalcValue2.ToString(), excelCalcValue.ToString(), StringComparison.CurrentCulture);
            }
            else
            {
                value = excelCalcValue2.IsSameValue(excelCalcValue);
            }
            return new ExcelCalcValue(value);
        }
    }
    internal class UltraCalcFunctionSubstitute : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "substitute";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Arguments are text, old value, new value, and an optional instance, which are popped in
        /// reverse. num stays 0 when the instance is omitted, which means replace every occurrence.
        /// A given instance below 1 gives #VALUE.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            int num = 0;
            ExcelCalcValue excelCalcValue = null;
            if (argumentCount == 4)
            {
                excelCalcValue = numberStack.Pop();
            }
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            ExcelCalcValue excelCalcValue3 = numberStack.Pop();
            ExcelCalcValue excelCalcValue4 = numberStack.Pop();
            if (excelCalcValue4.IsError)
            {
                return new ExcelCalcValue(excelCalcValue4.ToErrorValue());
            }
            if (excelCalcValue3.IsError)
            {
                return new ExcelCalcValue(excelCalcValue3.ToErrorValue());
            }
            if (excelCalcValue2.IsError)
            {
                return new ExcelCalcValue(excelCalcValue2.ToErrorValue());
            }
            if (excelCalcValue != null)
            {
                if (excelCalcValue.IsError)
                {
                    return new ExcelCalcValue(excelCalcValue.ToErrorValue());
                }
                num = excelCalcValue.ToInt();
                if (num < 1)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }
            string text = excelCalcValue4.ToString();
            string oldValue = excelCalcValue3.ToString();
            // When the text or the old value is empty, the text is returned unchanged. This also
            // keeps string.Replace from being called with an empty old value, which would throw.
            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(oldValue))
            {
                string newValue = excelCalcValue2.ToString();
                if (num == 0)
                {
                    text = text.Replace(oldValue, newValue);
                }
                else
                {
                    int num2 = 0;
                    // Each search starts one character after the previous match's start, so
                    // overlapping matches are counted. For text "aaaa", old "aa" and instance 2,
                    // the first match is at 0 and the next search from 1 finds 1, giving "a" + new
                    // + "a". If the occurrence is not found, num2 is -1 and the text is left
                    // unchanged.
                    while (num > 0 && num2 >= 0)
                    {
                        num2 = text.IndexOf(oldValue, num2);
                        num--;
                        if (num > 0 && num2 >= 0)
                        {
                            num2++;
                        }
                    }
                    if (num2 >= 0)
                    {
                        string text2 = (num2 > 0) ? text.Substring(0, num2) : "";
                        string text3 = (num2 + oldValue.Length < text.Length) ? text.Substring(num2 + oldValue.Length) : "";
                        text = text2 + newValue + text3;
                    }
                }
            }
            return new ExcelCalcValue(text);
        }
    }
    internal class UltraCalcFunctionProper : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "proper";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Uppercases the first letter of each run of letters and lowercases the rest, using the
        /// stack's culture. Any non-letter, such as a digit, apostrophe or space, starts a new run.
        /// For example, "o'neil 2nd" becomes "O'Neil 2Nd". A blank input stays null instead of
        /// becoming empty text.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue excelCalcValue = numberStack.Pop();
            if (excelCalcValue.IsError)
            {
                return new ExcelCalcValue(excelCalcValue.ToErrorValue());
            }
            object value;
            if (excelCalcValue.IsNull)
            {
                value = null;
            }
            else
            {
                string text = excelCalcValue.ToString();
                StringBuilder stringBuilder = new StringBuilder();
                bool flag = false;
                CultureInfo culture = numberStack.Culture;
                for (int i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    if (char.IsLetter(c))
                    {
                        if (flag)
                        {
                            c = StringUtilities.ToLower(c, culture);
                            stringBuilder.Append(c);
                        }
                        else
                        {
                            flag = true;
                            c = StringUtilities.ToUpper(c, culture);
                            stringBuilder.Append(c);
                        }
                    }
                    else
                    {
                        flag = false;
                        stringBuilder.Append(c);
                    }
                }
                value = stringBuilder.ToString();
            }
            return new ExcelCalcValue(value);
        }
    }
    internal class UltraCalcFunctionMode : BuiltInFunctionBase
    {
        public override string Name
        {
            get
            {
                return "mode";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return Evaluate(numberStack, argumentCount, false);
        }

        /// <summary>
        /// Shared by mode, mode.sngl and mode.mult. Arguments are popped and reversed into call
        /// order. Ranges and arrays are added through AddValue, which skips non-primitive and null
        /// entries, and a non-null result from AddValue is an error that is returned. A boolean,
        /// string or blank passed directly gives #VALUE.
        /// </summary>
        internal static ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount, bool isMulti)
        {
            List<ExcelCalcValue> list = CalcFunctionUtilities.GetValueList(argumentCount);
            List<double> numbers = CalcFunctionUtilities.GetDoubleList(argumentCount);
            try
            {
                for (int i = 0; i < argumentCount; i++)
                {
                    list.Add(numberStack.Pop());
                }
                list.Reverse();
                for (int j = 0; j < list.Count; j++)
                {
                    ExcelCalcValue excelCalcValue = list[j];
                    if (excelCalcValue.IsError)
                    {
                        return new ExcelCalcValue(excelCalcValue.ToErrorValue());
                    }
                    bool flag = excelCalcValue.IsArray || excelCalcValue.IsArrayGroup || (excelCalcValue.IsReference && excelCalcValue.ToReference().IsEnumerable);
                    if (flag)
                    {
                        CalcArgumentSource sourceFlags = CalcArgumentSource.Value | CalcArgumentSource.Indirect;
                        CalcArgumentFlags flags = CalcArgumentFlags.IgnoreNonPrimitives | CalcArgumentFlags.IgnoreNulls;
                        ExcelCalcValue result = CalcArgumentHelper.AddValue(excelCalcValue, sourceFlags, flags, new Action<double>(numbers.Add));
                        if (result != null)
                        {
                            return result;
                        }
                    }
                    else if (excelCalcValue.IsBoolean || excelCalcValue.IsString || excelCalcValue.IsNull)
                    {
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                    }
                    else
                    {
                        numbers.Add(excelCalcValue.ToDouble());
                    }
                }
                // num holds the highest count, but it rises only when a value repeats. If no value
                // occurs twice, num stays 0 and the result is #N/A. For {1,2,2,3,3}, the counts
                // are 1:1, 2:2 and 3:2, so num is 2.
                Dictionary<double, int> dictionary = new Dictionary<double, int>();
                int num = 0;
                for (int j = 0; j < numbers.Count; j++)
                {
                    double key = numbers[j];
                    int num2;
                    if (!dictionary.TryGetValue(key, out num2))
                    {
                        dictionary[key] = 1;
                    }
                    else
                    {
                        dictionary[key] = num2 + 1;
                        if (num2 + 1 > num)
                        {
                            num = num2 + 1;
                        }
                    }
                }
                if (num == 0)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
                }
                // Values that tie for the highest count are ordered by their first position in
                // numbers, because Dictionary enumeration order is not defined. In the example,
                // the result is 2 and then 3. mode.mult returns a one-row array only when there is
                // a tie. Otherwise it returns the earliest mode as a single number.
                List<double> list2 = new List<double>();
                foreach (KeyValuePair<double, int> keyValuePair in dictionary)
                {
                    if (keyValuePair.Value == num)
                    {
                        list2.Add(keyValuePair.Key);
                    }
                }
                if (list2.Count > 1)
                {
                    list2.Sort((double x, double y) => numbers.IndexOf(x).CompareTo(numbers.IndexOf(y)));
                }
                if (list2.Count > 1 && isMulti)
                {
                    ExcelCalcValue[,] array = new ExcelCalcValue[1, list2.Count];
                    for (int k = 0; k < list2.Count; k++)
                    {
                        array[0, k] = new ExcelCalcValue(list2[k]);
                    }
                    return new ExcelCalcValue(array);
                }
                return new ExcelCalcValue(list2[0]);
            }
            finally
            {
                // The pooled lists are returned to the cache on every exit path, including early
                // error returns. After this point they must not be touched, and the sort lambda
                // that reads numbers has already finished.
                CalcFunctionUtilities.CacheDoubleList(numbers);
                CalcFunctionUtilities.CacheValueList(list);
            }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return base.DoesParameterAllowIntermediateResultArray(parameterIndex, isCreatedFromRegionReference);
        }
    }
    /// <summary>
    /// Returns all tied modes as a one-row array through the shared Evaluate with isMulti set.
    /// </summary>
    internal class UltraCalcFunctionModeMult : UltraCalcFunctionMode
    {
        public override string Name
        {
            get
            {
                return "mode.mult";
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return UltraCalcFunctionMode.Evaluate(numberStack, argumentCount, true);
        }
    }
    /// <summary>
    /// Has the same behavior as mode, under another function name.
    /// </summary>
    internal class UltraCalcFunctionModeSngl : UltraCalcFunctionMode
    {
        public override string Name
        {
            get
            {
                return "mode.sngl";
            }
        }
    }
    internal abstract class UltraCalcFunctionRankBase : BuiltInFunctionBase
    {
        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        internal static ExcelCalcValue Rank(ExcelCalcNumberStack numberStack, int argumentCount, bool average)
        {
            bool flag = true;
            if (argumentCount == 3)
            {
                ExcelCalcValue excelCalcValue = numberStack.Pop();
                flag = !excelCalcValue.ToBoolean();
            }
            ExcelCalcValue excelCalcValue2 = numberStack.Pop();
            ExcelCalcValue excelCalcValue3 = numberStack.Pop();
            if (excelCalcValue3.IsError)
            {
                return new ExcelCalcValue(excelCalcValue3.ToErrorValue());
            }
            double num = excelCalcValue3.ToDouble();
            ArrayProxy arrayProxy = excelCalcValue2.ToArrayProxy();
            int length = arrayProxy.GetLength(0);
            int length2 = arrayProxy.GetLength(1);
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < length2; j++)
                {
                    ExcelCalcValue excelCalcValue4 = arrayProxy[i, j];
                    if (excelCalcValue4.IsError)
                    {
                        return new ExcelCalcValue(excelCalcValue4.ToErrorValue());
                    }
                    // Blank, string and boolean cells are counted in num5 and excluded from
                    // ranking. For the numeric cells, num3 counts values greater than the number
                    // and num2 counts equal values. The first error cell is returned.
                    if (excelCalcValue4.IsNull || excelCalcValue4.IsString || excelCalcValue4.IsBoolean)
                    {
                        num5++;
                    }
                    else
                    {
                        int num6 = num.CompareTo(excelCalcValue4.ToDouble());
                        if (num6 < 0)
                        {
                            num3++;
                        }
                        else if (num6 == 0)
                        {
                            num2++;
                        }
                    }
                }
            }
            // If the number does not occur in the list, the result is #N/A.
            if (num2 == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
            }
            // The descending rank is the count of greater values plus 1. The ascending rank is the
            // count of smaller values plus 1, where smaller values are all cells minus
            // non-numeric, greater and equal ones. For the list {5,3,3,1} and the number 3, the
            // descending rank is 1 + 1 = 2 and the ascending rank is (4-0-1-2) + 1 = 2. With
            // average set, ties add (2-1)/2, which gives 2.5.
            int num7 = flag ? num3 : (length * length2 - (num5 + num3 + num2));
            double num8 = num7 + 1;
            if (average)
            {
                num8 += (num2 - 1) / 2.0;
            }
            return new ExcelCalcValue(num8);
        }

        protected UltraCalcFunctionRankBase()
        {
        }
    }
    /// <summary>
    /// Returns the lowest rank among tied values, without averaging.
    /// </summary>
    internal class UltraCalcFunctionRank : UltraCalcFunctionRankBase
    {
        public override string Name
        {
            get
            {
                return "rank";
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, false);
        }
    }
    /// <summary>
    /// Returns the same ranks as rank, under another function name.
    /// </summary>
    internal class UltraCalcFunctionRankEqual : UltraCalcFunctionRankBase
    {
        public override string Name
        {
            get
            {
                return "rank.eq";
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, false);
        }
    }
    /// <summary>
    /// Ranks with ties averaged, so a value shared by several cells gets the mean of the positions
    /// they span.
    /// </summary>
    internal class UltraCalcFunctionRankAverage : UltraCalcFunctionRankBase
    {
        public override string Name
        {
            get
            {
                return "rank.avg";
            }
        }

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, true);
        }
    }
}
