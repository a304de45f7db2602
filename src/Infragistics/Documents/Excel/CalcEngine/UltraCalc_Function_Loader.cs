/*
 * Builds the calculation engine's table of built-in functions and defines four of those functions.
 * RegisterLoader adds nothing itself: it stores a delegate in UltraCalcFunctionFactory.Loader. The
 * instances are created and passed to Add only when that delegate is invoked with a factory, first
 * the inline list and then the second list in RegisterFunctions. Concatenate, Average, Sum and If
 * each receive an ExcelCalcNumberStack and an argument count. Arguments sit on the stack with the
 * last one on top, so Concatenate and If pop them in reverse and take exactly argumentCount
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionLoader
    {
        internal static void RegisterLoader()
        {
            // Each invocation of this delegate constructs a new instance of every function, so two
            // factories passed to it never receive the same objects.
            UltraCalcFunctionFactory.Loader = f =>
            {
                // The order of the Add calls is the order in which the factory receives instances;
                // the Concatenate, Average, Sum and If classes defined below are among them.
                f.Add(new UltraCalcFunctionSum());
                f.Add(new UltraCalcFunctionAverage());
                f.Add(new UltraCalcFunctionIf());

                f.Add(new UltraCalcFunctionAbs());
                f.Add(new UltraCalcFunctionMod());
                f.Add(new UltraCalcFunctionQuotient());
                f.Add(new UltraCalcFunctionProduct());
                f.Add(new UltraCalcFunctionPower());
                f.Add(new UltraCalcFunctionInt());
                f.Add(new UltraCalcFunctionCount());

                f.Add(new UltraCalcFunctionTrue());
                f.Add(new UltraCalcFunctionFalse());
                f.Add(new UltraCalcFunctionAnd());
                f.Add(new UltraCalcFunctionOr());
                f.Add(new UltraCalcFunctionNot());

                f.Add(new UltraCalcFunctionMax());
                f.Add(new UltraCalcFunctionMin());
                f.Add(new UltraCalcFunctionMedian());
                f.Add(new UltraCalcFunctionVar());
                f.Add(new UltraCalcFunctionStdev());
                f.Add(new UltraCalcFunctionRound());
                f.Add(new UltraCalcFunctionExp());
                f.Add(new UltraCalcFunctionPi());
                f.Add(new UltraCalcFunctionSqrt());

                f.Add(new UltraCalcFunctionCos());
                f.Add(new UltraCalcFunctionCosh());
                f.Add(new UltraCalcFunctionACos());
                f.Add(new UltraCalcFunctionSin());
                f.Add(new UltraCalcFunctionSinh());
                f.Add(new UltraCalcFunctionASin());
                f.Add(new UltraCalcFunctionTan());
                f.Add(new UltraCalcFunctionTanh());
                f.Add(new UltraCalcFunctionATan());
                f.Add(new UltraCalcFunctionATan2());
                f.Add(new UltraCalcFunctionFloor());
                f.Add(new UltraCalcFunctionCeiling());

                f.Add(new UltraCalcFunctionRand());
                f.Add(new UltraCalcFunctionLn());
                f.Add(new UltraCalcFunctionLog());
                f.Add(new UltraCalcFunctionLog10());

                f.Add(new UltraCalcFunctionNPV());
                f.Add(new UltraCalcFunctionFV());
                f.Add(new UltraCalcFunctionPV());
                f.Add(new UltraCalcFunctionPmt());
                f.Add(new UltraCalcFunctionNPer());

                f.Add(new UltraCalcFunctionTrunc());
                f.Add(new UltraCalcFunctionEven());
                f.Add(new UltraCalcFunctionOdd());
                f.Add(new UltraCalcFunctionPPmt());
                f.Add(new UltraCalcFunctionIPmt());

                f.Add(new UltraCalcFunctionConcatenate());
                f.Add(new UltraCalcFunctionLower());
                f.Add(new UltraCalcFunctionUpper());
                f.Add(new UltraCalcFunctionLeft());
                f.Add(new UltraCalcFunctionRight());
                f.Add(new UltraCalcFunctionMid());
                f.Add(new UltraCalcFunctionLen());
                f.Add(new UltraCalcFunctionTrim());
                f.Add(new UltraCalcFunctionValue());
                f.Add(new UltraCalcFunctionFind());
                f.Add(new UltraCalcFunctionReplace());

                f.Add(new UltraCalcFunctionSYD());
                f.Add(new UltraCalcFunctionSLN());
                f.Add(new UltraCalcFunctionDB());
                f.Add(new UltraCalcFunctionDDB());

                f.Add(new UltraCalcFunctionIntRate());

                f.Add(new UltraCalcFunctionDate());
                f.Add(new UltraCalcFunctionDateValue());
                f.Add(new UltraCalcFunctionDays360());
                f.Add(new UltraCalcFunctionDay());
                f.Add(new UltraCalcFunctionMonth());
                f.Add(new UltraCalcFunctionYear());
                f.Add(new UltraCalcFunctionHour());
                f.Add(new UltraCalcFunctionMinute());
                f.Add(new UltraCalcFunctionSecond());
                f.Add(new UltraCalcFunctionTime());
                f.Add(new UltraCalcFunctionNow());
                f.Add(new UltraCalcFunctionTimeValue());

                f.Add(new UltraCalcFunctionNa());
                f.Add(new UltraCalcFunctionType());
                f.Add(new UltraCalcFunctionErrorType());
                f.Add(new UltraCalcFunctionIsBlank());
                f.Add(new UltraCalcFunctionIsErr());
                f.Add(new UltraCalcFunctionIsError());
                f.Add(new UltraCalcFunctionIsLogical());
                f.Add(new UltraCalcFunctionIsNa());
                f.Add(new UltraCalcFunctionIsNonText());
                f.Add(new UltraCalcFunctionIsNumber());
                f.Add(new UltraCalcFunctionIsRef());
                f.Add(new UltraCalcFunctionIsText());
                f.Add(new UltraCalcFunctionIsOdd());
                f.Add(new UltraCalcFunctionIsEven());

                f.Add(new UltraCalcFunctionIRR());
                f.Add(new UltraCalcFunctionRate());

                f.Add(new UltraCalcFunctionNull());
                f.Add(new UltraCalcFunctionIsNull());
                f.Add(new UltraCalcFunctionDBNull());
                f.Add(new UltraCalcFunctionIsDBNull());

                f.Add(new UltraCalcFunctionDateAdd());
                f.Add(new UltraCalcFunctionDateDiff());

                f.Add(new UltraCalcFunctionChar());
                f.Add(new UltraCalcFunctionCode());
                f.Add(new UltraCalcFunctionFixed());
                f.Add(new UltraCalcFunctionToday());

                f.Add(new UltraCalcFunctionASinh());
                f.Add(new UltraCalcFunctionATanh());
                f.Add(new UltraCalcFunctionACosh());
                f.Add(new UltraCalcFunctionEDate());
                f.Add(new UltraCalcFunctionEOMonth());
                f.Add(new UltraCalcFunctionWeekDay());
                f.Add(new UltraCalcFunctionNetWorkDays());
                f.Add(new UltraCalcFunctionWeekNum());
                f.Add(new UltraCalcFunctionWorkDay());

                f.Add(new UltraCalcFunctionDec2Bin());
                f.Add(new UltraCalcFunctionDec2Hex());
                f.Add(new UltraCalcFunctionDec2Oct());
                f.Add(new UltraCalcFunctionBin2Dec());
                f.Add(new UltraCalcFunctionHex2Dec());
                f.Add(new UltraCalcFunctionOct2Dec());
                f.Add(new UltraCalcFunctionBin2Oct());
                f.Add(new UltraCalcFunctionBin2Hex());
                f.Add(new UltraCalcFunctionOct2Bin());
                f.Add(new UltraCalcFunctionOct2Hex());
                f.Add(new UltraCalcFunctionHex2Bin());
                f.Add(new UltraCalcFunctionHex2Oct());

                f.Add(new UltraCalcFunctionConvert());
                f.Add(new UltraCalcFunctionDelta());
                f.Add(new UltraCalcFunctionGeStep());

                f.Add(new UltraCalcFunctionComplex());
                f.Add(new UltraCalcFunctionImAbs());
                f.Add(new UltraCalcFunctionImaginary());
                f.Add(new UltraCalcFunctionImReal());
                f.Add(new UltraCalcFunctionImArgument());
                f.Add(new UltraCalcFunctionImConjugate());
                f.Add(new UltraCalcFunctionImCos());
                f.Add(new UltraCalcFunctionImDiv());
                f.Add(new UltraCalcFunctionImProduct());
                f.Add(new UltraCalcFunctionImSum());
                f.Add(new UltraCalcFunctionImSub());
                f.Add(new UltraCalcFunctionImExp());
                f.Add(new UltraCalcFunctionImLn());
                f.Add(new UltraCalcFunctionImLog10());
                f.Add(new UltraCalcFunctionImLog2());
                f.Add(new UltraCalcFunctionImSin());
                f.Add(new UltraCalcFunctionImSqrt());
                f.Add(new UltraCalcFunctionImPower());

                f.Add(new UltraCalcFunctionDollarFr());
                f.Add(new UltraCalcFunctionDollarDe());

                f.Add(new UltraCalcFunctionInfo());
                f.Add(new UltraCalcFunctionN());
                f.Add(new UltraCalcFunctionFact());
                f.Add(new UltraCalcFunctionFactDouble());
                f.Add(new UltraCalcFunctionCombin());
                f.Add(new UltraCalcFunctionDegrees());
                f.Add(new UltraCalcFunctionRadians());
                f.Add(new UltraCalcFunctionGcd());
                f.Add(new UltraCalcFunctionLcm());
                f.Add(new UltraCalcFunctionMultinomial());
                f.Add(new UltraCalcFunctionMRound());
                f.Add(new UltraCalcFunctionRandBetween());
                f.Add(new UltraCalcFunctionRoman());
                f.Add(new UltraCalcFunctionRoundDown());
                f.Add(new UltraCalcFunctionRoundUp());
                f.Add(new UltraCalcFunctionSeriesSum());
                f.Add(new UltraCalcFunctionSign());
                f.Add(new UltraCalcFunctionSqrtPi());

                f.Add(new UltraCalcFunctionChoose());
                f.Add(new UltraCalcFunctionRept());
                f.Add(new UltraCalcFunctionSubtotal());
                f.Add(new UltraCalcFunctionText());
                f.Add(new UltraCalcFunctionIfError());
                f.Add(new UltraCalcFunctionCountA());
                f.Add(new UltraCalcFunctionSearch());
                f.Add(new UltraCalcFunctionSearchB());

                f.Add(new UltraCalcFunctionAveDev());
                f.Add(new UltraCalcFunctionCombina());
                f.Add(new UltraCalcFunctionBinomDist());
                f.Add(new UltraCalcFunctionCritBinom());
                f.Add(new UltraCalcFunctionBinom_Dist());
                f.Add(new UltraCalcFunctionBinom_Dist_Range());
                f.Add(new UltraCalcFunctionBinom_Inv());
                f.Add(new UltraCalcFunctionAddress());
                f.Add(new UltraCalcFunctionAreas());
                f.Add(new UltraCalcFunctionAverageIf());
                f.Add(new UltraCalcFunctionColumn());
                f.Add(new UltraCalcFunctionColumns());
                f.Add(new UltraCalcFunctionCorrel());
                f.Add(new UltraCalcFunctionCountIf());
                f.Add(new UltraCalcFunctionCovar());
                f.Add(new UltraCalcFunctionForecast());
                f.Add(new UltraCalcFunctionHLookup());
                f.Add(new UltraCalcFunctionHyperlink());
                f.Add(new UltraCalcFunctionIndex());
                f.Add(new UltraCalcFunctionIndirect());
                f.Add(new UltraCalcFunctionIntercept());
                f.Add(new UltraCalcFunctionLookup());
                f.Add(new UltraCalcFunctionMatch());
                f.Add(new UltraCalcFunctionMdeterm());
                f.Add(new UltraCalcFunctionMinverse());
                f.Add(new UltraCalcFunctionMmult());
                f.Add(new UltraCalcFunctionOffset());
                f.Add(new UltraCalcFunctionPearson());
                f.Add(new UltraCalcFunctionRow());
                f.Add(new UltraCalcFunctionRows());
                f.Add(new UltraCalcFunctionRsq());
                f.Add(new UltraCalcFunctionSlope());
                f.Add(new UltraCalcFunctionSteyx());
                f.Add(new UltraCalcFunctionSumIf());
                f.Add(new UltraCalcFunctionSumproduct());
                f.Add(new UltraCalcFunctionSumx2my2());
                f.Add(new UltraCalcFunctionSumx2py2());
                f.Add(new UltraCalcFunctionSumxmy2());
                f.Add(new UltraCalcFunctionTranspose());
                f.Add(new UltraCalcFunctionVLookup());

                // The second batch goes to the same factory within the same invocation, after
                // every instance above.
                RegisterFunctions(f);
            };
        }

        /// <summary>
        /// Private and called only from the delegate above, so adding a function here has the same
        /// effect as adding it to the inline list, just at a later position.
        /// </summary>
        private static void RegisterFunctions(UltraCalcFunctionFactory f)
        {
            f.Add(new UltraCalcFunctionCeilingPrecise());
            f.Add(new UltraCalcFunctionAverageA());
            f.Add(new UltraCalcFunctionIsoCeiling());
            f.Add(new UltraCalcFunctionEcmaCeiling());
            f.Add(new UltraCalcFunctionCeilingMath());
            f.Add(new UltraCalcFunctionFloorPrecise());
            f.Add(new UltraCalcFunctionFloorMath());
            f.Add(new UltraCalcFunctionNumberValue());
            f.Add(new UltraCalcFunctionIfs());
            f.Add(new UltraCalcFunctionSwitch());
            f.Add(new UltraCalcFunctionConcatEx());
            f.Add(new UltraCalcFunctionTextJoin());
            f.Add(new UltraCalcFunctionCountBlank());
            f.Add(new UltraCalcFunctionDecimal());
            f.Add(new UltraCalcFunctionUSDollar());
            f.Add(new UltraCalcFunctionDollar());
            f.Add(new UltraCalcFunctionExact());
            f.Add(new UltraCalcFunctionProper());
            f.Add(new UltraCalcFunctionSubstitute());
            f.Add(new UltraCalcFunctionMode());
            f.Add(new UltraCalcFunctionModeMult());
            f.Add(new UltraCalcFunctionModeSngl());
            f.Add(new UltraCalcFunctionRank());
            f.Add(new UltraCalcFunctionRankEqual());
            f.Add(new UltraCalcFunctionRankAverage());
            f.Add(new UltraCalcFunctionPercentRank());
            f.Add(new UltraCalcFunctionPercentRankInclusive());
            f.Add(new UltraCalcFunctionPercentRankExclusive());
            f.Add(new UltraCalcFunctionDevSq());
            f.Add(new UltraCalcFunctionSumSq());
            f.Add(new UltraCalcFunctionVar_S());
            f.Add(new UltraCalcFunctionVarA());
            f.Add(new UltraCalcFunctionVarP());
            f.Add(new UltraCalcFunctionVar_P());
            f.Add(new UltraCalcFunctionVarPA());
            f.Add(new UltraCalcFunctionStDev_S());
            f.Add(new UltraCalcFunctionStDevA());
            f.Add(new UltraCalcFunctionStDevP());
            f.Add(new UltraCalcFunctionStDev_P());
            f.Add(new UltraCalcFunctionStDevPA());
            f.Add(new UltraCalcFunctionPercentile());
            f.Add(new UltraCalcFunctionPercentileInclusive());
            f.Add(new UltraCalcFunctionPercentileExclusive());
            f.Add(new UltraCalcFunctionQuartile());
            f.Add(new UltraCalcFunctionQuartileInclusive());
            f.Add(new UltraCalcFunctionQuartileExclusive());
            f.Add(new UltraCalcFunctionSmall());
            f.Add(new UltraCalcFunctionLarge());
            f.Add(new UltraCalcFunctionSec());
            f.Add(new UltraCalcFunctionSecH());
            f.Add(new UltraCalcFunctionCsc());
            f.Add(new UltraCalcFunctionCscH());
            f.Add(new UltraCalcFunctionCot());
            f.Add(new UltraCalcFunctionCotH());
            f.Add(new UltraCalcFunctionAcot());
            f.Add(new UltraCalcFunctionAcotH());
            f.Add(new UltraCalcFunctionBitAnd());
            f.Add(new UltraCalcFunctionBitOr());
            f.Add(new UltraCalcFunctionBitXor());
            f.Add(new UltraCalcFunctionBitLShift());
            f.Add(new UltraCalcFunctionBitRShift());
            f.Add(new UltraCalcFunctionFisher());
            f.Add(new UltraCalcFunctionFisherInv());
            f.Add(new UltraCalcFunctionIfNa());
            f.Add(new UltraCalcFunctionArabic());
            f.Add(new UltraCalcFunctionXor());
            f.Add(new UltraCalcFunctionSkew());
            f.Add(new UltraCalcFunctionSkew_P());
            f.Add(new UltraCalcFunctionClean());
            f.Add(new UltraCalcFunctionBase());
            f.Add(new UltraCalcFunctionStandardize());
            f.Add(new UltraCalcFunctionEffect());
            f.Add(new UltraCalcFunctionNominal());
            f.Add(new UltraCalcFunctionRRI());
            f.Add(new UltraCalcFunctionPDuration());
            f.Add(new UltraCalcFunctionDays());
            f.Add(new UltraCalcFunctionYearFrac());
            
            f.Add(new UltraCalcFunctionProbFunction());
            f.Add(new UltraCalcFunctionPermutationA());
            f.Add(new UltraCalcFunctionPermut());
            f.Add(new UltraCalcFunctionPoisson());
            f.Add(new UltraCalcFunctionPoissonDist());
            f.Add(new UltraCalcFunctionErf());
            f.Add(new UltraCalcFunctionErfPrecise());
            f.Add(new UltraCalcFunctionErfc());
            f.Add(new UltraCalcFunctionErfcPrecise());
            f.Add(new UltraCalcFunctionExponDist());
            f.Add(new UltraCalcFunctionExpon_Dist());
            f.Add(new UltraCalcFunctionWeibull());
            f.Add(new UltraCalcFunctionWeibullDist());
            f.Add(new UltraCalcFunctionTrimMean());
            f.Add(new UltraCalcFunctionIsFormula());
            f.Add(new UltraCalcFunctionFormulaText());
            f.Add(new UltraCalcFunctionAverageIfs());
            f.Add(new UltraCalcFunctionCountIfs());
            f.Add(new UltraCalcFunctionMaxIfs());
            f.Add(new UltraCalcFunctionMinIfs());
            f.Add(new UltraCalcFunctionSumIfs());
            f.Add(new UltraCalcFunctionCovarianceP());
			f.Add(new UltraCalcFunctionCovarianceS());
            f.Add(new UltraCalcFunctionSheet());
            f.Add(new UltraCalcFunctionSheets());
            f.Add(new UltraCalcFunctionCell());
        }
    }

    /// <summary>
    /// Joins the text of every argument in argument order and stops at the first error value met in
    /// that order.
    /// </summary>
    internal class UltraCalcFunctionConcatenate : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            StringBuilder sb = new StringBuilder();
            // Receives the popped values top of stack first, which is the reverse of argument
            // order.
            List<ExcelCalcValue> stack = new List<ExcelCalcValue>();
            // All argumentCount values are popped before any is checked, so an early error return
            // still removes every argument of this call from the stack.
            for (int i = 0; i < argumentCount; i++)
            {
                stack.Add(numberStack.Pop());
            }

            // Walks the list from its end to restore argument order. For example,
            // CONCATENATE("a","b","c") pops c, b and a into [c, b, a]; the loop reads indices 2, 1
            // and 0 and builds "abc".
            for (int i = stack.Count; i > 0; i--)
            {
                object o = stack[i - 1];
                ExcelCalcValue v = o as ExcelCalcValue;
                // The first error in argument order wins: for ("a", error1, error2), error1 is
                // returned and the text appended so far is discarded.
                if (v.IsError)
                {
                    return new ExcelCalcValue(v.ToErrorValue());
                }
                // Non-error values are appended through ExcelCalcValue.ToString, so numbers and
                // Booleans appear in whatever text form that method produces.
                sb.Append(v.ToString());
            }
            return new ExcelCalcValue(sb.ToString());
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            // Function names here are lowercase: "concatenate", "average", "sum" and "if".
            get { return "concatenate"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            // At least one argument is required, with no upper limit short of Int32.MaxValue.
            get { return Int32.MaxValue; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            // Unlike Sum, Average and If, this returns true even when the argument was created
            // from a region reference.
            return true;
        }
    }

    /// <summary>
    /// Averages the numbers that CalcFunctionUtilities.Calculate collects from the arguments.
    /// </summary>
    internal class UltraCalcFunctionAverage : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Passes the static Evaluate(List<double>) overload below as the callback; it is
            // chosen over the instance Evaluate by its signature. The flags are the fixed
            // CalcArgumentFlags.Normal, whereas Sum derives its flags from the stack.
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal, Evaluate);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        /// <summary>
        /// Receives the list of numbers collected by Calculate and turns it into the function's
        /// result.
        /// </summary>
        internal static ExcelCalcValue Evaluate(List<double> values)
        {
            // An empty list means no number was collected, and the result is an error value with
            // ExcelCalcErrorCode.Div instead of a division by a count of zero.
            if (values.Count == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }
            return new ExcelCalcValue(CalcFunctionUtilities.Average(values));
        }

        public override string Name
        {
            get { return "average"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return Int32.MaxValue; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            // Returns false when the parameter was created from a region reference and true
            // otherwise; Sum and If follow the same rule.
            return !isCreatedFromRegionReference;
        }
    }

    /// <summary>
    /// Totals the numbers that CalculateItems passes to its callback.
    /// </summary>
    internal class UltraCalcFunctionSum : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // sum is captured by the lambda below, so each value CalculateItems hands in is added
            // to this local; if it hands in 1, 2 and 3, sum goes 1, 3, 6.
            double sum = 0;
            // The flags come from GetCalculateArgumentFlags, applied to this stack with three
            // false arguments.
            ExcelCalcValue result = CalcFunctionUtilities.CalculateItems(numberStack, argumentCount, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, false), d => sum += d);
            // A null result means CalculateItems produced no value of its own, so the running
            // total becomes the result; a non-null value is returned as is in place of the total.
            if (result == null)
            {
                result = new ExcelCalcValue(sum);
            }
            return result;
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "sum"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return Int32.MaxValue; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }

    /// <summary>
    /// Returns one of its two branch values according to the condition, or false when the condition
    /// fails and no third argument exists.
    /// </summary>
    internal class UltraCalcFunctionIf : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // With the declared range of 2 to 3 arguments, the false branch exists only when there
            // are 3; it sits on top of the stack, so it is popped first, then the true branch,
            // then the condition.
            ExcelCalcValue falseOperand = null;
            if (argumentCount == 3)
            {
                falseOperand = numberStack.Pop();
            }
            ExcelCalcValue trueOperand = numberStack.Pop();
            ExcelCalcValue condition = numberStack.Pop();

            // Only the condition is checked for an error; an error held in a branch is returned
            // only if that branch is selected.
            if (condition.IsError)
            {
                return new ExcelCalcValue(condition.ToErrorValue());
            }

            // The selected branch is returned as the same object that was popped, without
            // conversion or wrapping.
            if (condition.ToBoolean())
            {
                return trueOperand;
            }

            // Two-argument form: IF(cond, 5) with a false cond returns the Boolean false, not 0 or
            // an empty value.
            if (falseOperand == null)
            {
                return new ExcelCalcValue(false);
            }

            return falseOperand;
        }

        public override string Name
        {
            get { return "if"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        internal override bool IsSelectorFunction
        {
            get { return true; }
        }

        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            // Returns false for the two branch positions 1 and 2, and true for the condition at 0
            // and for any other index.
            if (parameterIndex == 1 || parameterIndex == 2)
            {
                return false;
            }
            return true;
        }
    }
}
