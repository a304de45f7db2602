/*
 * Shared helpers for calc functions. They pop and validate one to three numeric arguments, flatten
 * argument lists or stack entries into doubles through CalcArgumentHelper.AddValues, build the
 * flags that steer that flattening, and compute basic statistics over the resulting lists.
 * Temporary lists come from small per-thread pools: Calculate takes a list, fills it, runs the
 * caller's function, then clears the list and returns it to the pool. A non-null value from
 * AddValues ends the work early and is returned in place of the function's result.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal static class CalcFunctionUtilities
	{
		#region Member Variables

		internal const double TwoPI = 2 * Math.PI;

		/// <summary>
		/// Per-thread pools of at most 10 reusable lists each. ThreadStatic fields start null on
		/// every thread, so each accessor creates its pool lazily rather than relying on a field
		/// initializer.
		/// </summary>
		[ThreadStatic]
		private static List<List<ExcelCalcValue>> _cachedValueList;

		[ThreadStatic]
		private static List<List<double>> _cachedDoubleList;

		#endregion //Member Variables

		#region Methods

		#region Static Methods

		#region CalculateOneNumber

		internal static ExcelCalcValue CalculateOneNumber(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double, ExcelCalcValue> callback)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());
			else if (!allowBoolean && value.IsBoolean)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			double number;
			if (!value.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return callback(number);
		}

		#endregion CalculateOneNumber

		#region CalculateTwoNumbers

		/// <summary>
		/// The last argument is on top of the stack, so it is popped first, and the first
		/// argument's error wins when several are errors. Conversion short-circuits, so the second
		/// value is not converted once the first fails.
		/// </summary>
		internal static ExcelCalcValue CalculateTwoNumbers(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double, double, ExcelCalcValue> callback)
		{
			ExcelCalcValue value2 = numberStack.Pop();
			ExcelCalcValue value1 = numberStack.Pop();

			if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());
			else if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());

			if (!allowBoolean)
			{
				if (value1.IsBoolean || value2.IsBoolean)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			double number1, number2;
			if (!value1.ToDouble(out number1) || !value2.ToDouble(out number2))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return callback(number1, number2);
		}

		#endregion //CalculateTwoNumbers

		#region CalculateThreeNumbers

		/// <summary>
		/// Same checks as CalculateTwoNumbers over three arguments, popped in reverse and tested
		/// first to last.
		/// </summary>
		internal static ExcelCalcValue CalculateThreeNumbers(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double, double, double, ExcelCalcValue> callback)
		{
			ExcelCalcValue value3 = numberStack.Pop();
			ExcelCalcValue value2 = numberStack.Pop();
			ExcelCalcValue value1 = numberStack.Pop();

			if (value1.IsError)
				return new ExcelCalcValue(value1.ToErrorValue());
			else if (value2.IsError)
				return new ExcelCalcValue(value2.ToErrorValue());
			else if (value3.IsError)
				return new ExcelCalcValue(value3.ToErrorValue());

			if (!allowBoolean)
			{
				if (value1.IsBoolean || value2.IsBoolean || value3.IsBoolean)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			double number1, number2, number3;
			if (!value1.ToDouble(out number1) || !value2.ToDouble(out number2) || !value3.ToDouble(out number3))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return callback(number1, number2, number3);
		}

		#endregion //CalculateThreeNumbers

		#region GetValueList

		/// <summary>
		/// Hands out the most recently cached list, which CacheValueList left empty.
		/// preferredCapacity only affects a newly created list, and the caller returns the list
		/// through CacheValueList when done.
		/// </summary>
		internal static List<ExcelCalcValue> GetValueList(int preferredCapacity)
		{
			if (_cachedValueList == null)
				_cachedValueList = new List<List<ExcelCalcValue>>(10);

			if (_cachedValueList.Count > 0)
			{
				int index = _cachedValueList.Count - 1;
				List<ExcelCalcValue> list = _cachedValueList[index];

				_cachedValueList.RemoveAt(index);

				return list;
			}

			return new List<ExcelCalcValue>(preferredCapacity);
		}

		#endregion //GetValueList

		#region CacheValueList

		/// <summary>
		/// Clears the list and keeps it only while fewer than 10 are pooled; any extra list is
		/// simply dropped. The caller must not use the list afterwards, since a later GetValueList
		/// may hand it out again.
		/// </summary>
		internal static void CacheValueList(List<ExcelCalcValue> list)
		{
			if (_cachedValueList == null)
				_cachedValueList = new List<List<ExcelCalcValue>>(10);

			if (_cachedValueList.Count < 10)
			{
				list.Clear();
				_cachedValueList.Add(list);
			}
		}

		#endregion //CacheValueList

		#region GetDoubleList

		/// <summary>
		/// Double-list counterpart of GetValueList, with the same last-in-first-out reuse and
		/// capacity rule.
		/// </summary>
		internal static List<double> GetDoubleList(int preferredCapacity)
		{
			if (_cachedDoubleList == null)
				_cachedDoubleList = new List<List<double>>(10);

			if (_cachedDoubleList.Count > 0)
			{
				int index = _cachedDoubleList.Count - 1;
				List<double> list = _cachedDoubleList[index];

				_cachedDoubleList.RemoveAt(index);
				return list;
			}

			return new List<double>(preferredCapacity);
		}

		#endregion //GetDoubleList

		#region CacheDoubleList

		/// <summary>
		/// Double-list counterpart of CacheValueList; this pool likewise stops growing at 10.
		/// </summary>
		internal static void CacheDoubleList(List<double> list)
		{
			if (_cachedDoubleList == null)
				_cachedDoubleList = new List<List<double>>(10);

			if (_cachedDoubleList.Count < 10)
			{
				list.Clear();
				_cachedDoubleList.Add(list);
			}
		}

		#endregion //CacheDoubleList

		#region Calculate

		/// <summary>
		/// The list passed to function is cleared and pooled right after, so function must not keep
		/// a reference to it.
		/// </summary>
		internal static ExcelCalcValue Calculate(IList<ExcelCalcValue> values, CalcArgumentFlags flags, Func<List<double>, ExcelCalcValue> function)
		{
			List<double> list = CalcFunctionUtilities.GetDoubleList(values.Count);

			ExcelCalcValue returnValue = CalcArgumentHelper.AddValues(values, flags, value => list.Add(value));
			if (returnValue == null)
				returnValue = function(list);

			CacheDoubleList(list);
			return returnValue;
		}

		/// <summary>
		/// Unlike the IList overload, this one pools the list in a finally block, so the list goes
		/// back even if AddValues or function throws. The 1904 flag is added inside CalculateItems.
		/// </summary>
		internal static ExcelCalcValue Calculate(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Func<List<double>, ExcelCalcValue> function)
		{
			List<double> list = CalcFunctionUtilities.GetDoubleList(argumentCount);

			try
			{
				ExcelCalcValue returnValue = CalculateItems(numberStack, argumentCount, flags, value => list.Add(value));
				if (returnValue == null)
					returnValue = function(list);

				return returnValue;
			}
			finally
			{
				CacheDoubleList(list);
			}
		}

		#endregion //Calculate

		#region CalculateItems

		/// <summary>
		/// When the stack's workbook uses the 1904 date system, AdjustFor1904System is added before
		/// AddValues runs; a null stack or workbook leaves the flags as passed. The IList overload
		/// below passes the flags unchanged.
		/// </summary>
		internal static ExcelCalcValue CalculateItems(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Action<double> itemCallback)
		{
			if (numberStack != null && numberStack.Workbook != null)
			{
				if (numberStack.Workbook.DateSystem == DateSystem.From1904)
					flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			return CalcArgumentHelper.AddValues(numberStack, argumentCount, flags, itemCallback);
		}

		internal static ExcelCalcValue CalculateItems(IList<ExcelCalcValue> values, CalcArgumentFlags flags, Action<double> itemCallback)
		{
			return CalcArgumentHelper.AddValues(values, flags, itemCallback);
		}

		#endregion //CalculateItems

		#region Count

		/// <summary>
		/// Counts every item AddValues passes to the callback, so which values count depends on
		/// flags; three accepted items give 3. A non-null early result replaces the count.
		/// </summary>
		internal static ExcelCalcValue Count(IList<ExcelCalcValue> values, CalcArgumentFlags flags)
		{
			int count = 0;

			ExcelCalcValue value = CalcArgumentHelper.AddValues(values, flags, (itemValue) =>
				{
					++count;
				});

			if (value == null)
				value = new ExcelCalcValue(count);

			return value;
		}

		internal static ExcelCalcValue Count(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags)
		{
			if (numberStack != null && numberStack.Workbook != null)
			{
				if (numberStack.Workbook.DateSystem == DateSystem.From1904)
					flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			int count = 0;

			ExcelCalcValue value = CalcArgumentHelper.AddValues(numberStack, argumentCount, flags, (itemValue) =>
			{
				++count;
			});

			if (value == null)
				value = new ExcelCalcValue(count);

			return value;
		}

		#endregion //Count

		#region GetCountArgumentFlags

		/// <summary>
		/// Without includeTextAndBooleans, the flags name references, booleans, doubles, strings
		/// and error values; with it, they name references plus IncludeAllNonErrorValues.
		/// Hidden-row, hidden-column and 1904 flags are then added by GetArgumentFlags.
		/// </summary>
		internal static CalcArgumentFlags GetCountArgumentFlags(ExcelCalcNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows)
		{
			CalcArgumentFlags flags;

			if (!includeTextAndBooleans)
				flags = CalcArgumentFlags.IncludeReferences | CalcArgumentFlags.IncludeBoolean | CalcArgumentFlags.IncludeDouble | CalcArgumentFlags.IncludeString | CalcArgumentFlags.IncludeErrorValues;
			else
				flags = CalcArgumentFlags.IncludeReferences | CalcArgumentFlags.IncludeAllNonErrorValues;

			return GetArgumentFlags(flags, numberStack, skipHiddenColumns, skipHiddenRows);
		}

		#endregion //GetCountArgumentFlags

		#region GetCalculateArgumentFlags

		/// <summary>
		/// Both branches skip empty cells and include references, booleans, doubles and error
		/// values; includeTextAndBooleans adds strings.
		/// </summary>
		internal static CalcArgumentFlags GetCalculateArgumentFlags(ExcelCalcNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows)
		{
			CalcArgumentFlags flags;

			if (!includeTextAndBooleans)
				flags = CalcArgumentFlags.IncludeReferences | CalcArgumentFlags.SkipEmptyCells | CalcArgumentFlags.IncludeBoolean | CalcArgumentFlags.IncludeDouble | CalcArgumentFlags.IncludeErrorValues;
			else
				flags = CalcArgumentFlags.IncludeReferences | CalcArgumentFlags.SkipEmptyCells | CalcArgumentFlags.IncludeBoolean | CalcArgumentFlags.IncludeDouble | CalcArgumentFlags.IncludeErrorValues | CalcArgumentFlags.IncludeString;

			return GetArgumentFlags(flags, numberStack, skipHiddenColumns, skipHiddenRows);
		}

		#endregion //GetCalculateArgumentFlags

		#region GetArgumentFlags

		private static CalcArgumentFlags GetArgumentFlags(CalcArgumentFlags flags, ExcelCalcNumberStack numberStack, bool skipHiddenColumns, bool skipHiddenRows)
		{
			if (skipHiddenColumns)
				flags |= CalcArgumentFlags.SkipHiddenColumns;

			if (skipHiddenRows)
				flags |= CalcArgumentFlags.SkipHiddenRows;

			if (numberStack != null && numberStack.Workbook != null)
			{
				if (numberStack.Workbook.DateSystem == DateSystem.From1904)
					flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			return flags;
		}

		#endregion //GetArgumentFlags


		#region Average

		/// <summary>
		/// An empty list gives 0/0, which is NaN for doubles rather than an exception.
		/// </summary>
		internal static double Average(List<double> values)
		{
			double sum = 0;
			for (int i = 0; i < values.Count; ++i)
				sum += values[i];

			return sum / values.Count;
		}

		#endregion //Average

		#region DevSq

		/// <summary>
		/// Sum of squared deviations from the mean: {1, 2, 3} has mean 2 and gives 1 + 0 + 1 = 2.
		/// </summary>
		internal static double DevSq(List<double> values)
		{
			double sum = Sum(values);
			double mean = Mean(values.Count, sum);
			return DevSq(values, mean);
		}

		internal static double DevSq(List<double> values, double mean)
		{
			double sum = 0;
			for (int i = 0; i < values.Count; ++i)
			{
				double val = values[i] - mean;
				sum += val * val;
			}
			return sum;
		}

		#endregion //DevSq

		#region Mean

		/// <summary>
		/// Uses double division, so a zero count gives NaN or infinity instead of throwing.
		/// </summary>
		internal static double Mean(int count, double sum)
		{
			return sum / count;
		}

		#endregion //Mean

		#region SqrtTwoPi

		/// <summary>
		/// About 2.5066; shared by both density functions below.
		/// </summary>
		internal readonly static double SqrtTwoPI = Math.Sqrt(2 * Math.PI);

		#endregion //SqrtTwoPi

		#region NormalPdf

		/// <summary>
		/// Normal density exp(-(x-mean)^2 / (2 stDev^2)) / (sqrt(2π) stDev), with stDev used as
		/// given.
		/// </summary>
		internal static double NormalPdf(double x, double mean, double stDev)
		{
			return Math.Exp((-0.5) * (x - mean) * (x - mean) / (stDev * stDev)) / (SqrtTwoPI * stDev);
		}

		#endregion //NormalPdf

		#region Product

		/// <summary>
		/// An empty list yields 0 rather than 1; {2, 3, 4} gives 24.
		/// </summary>
		internal static double Product(List<double> values)
		{
			if (values.Count == 0)
				return 0;

			double product = 1;
			for (int i = 0; i < values.Count; ++i)
				product *= values[i];

			return product;
		}

		#endregion //Product

		#region StandardNormalPdf

		/// <summary>
		/// Normal density with mean 0 and deviation 1; x = 0 gives 1/sqrt(2π) ≈ 0.3989.
		/// </summary>
		internal static double StandardNormalPdf(double x)
		{
			return Math.Exp((-0.5) * x * x) / SqrtTwoPI;
		}

		#endregion //StandardNormalPdf

		#region StDev

		/// <summary>
		/// Sample mode divides by n - 1. A devSq of 2 over three values gives sqrt(2/2) = 1 as a
		/// sample and sqrt(2/3) ≈ 0.816 as a population. A zero divisor gives NaN or infinity
		/// rather than an exception.
		/// </summary>
		internal static double StDev(double devSq, int valueCount, bool isSamplePopulation)
		{
			int n = valueCount;
			if (isSamplePopulation)
				n--;

			return Math.Sqrt(devSq / n);
		}

		#endregion //StDev

		#region Sum

		internal static double Sum(List<double> values)
		{
			double sum = 0;
			for (int i = 0; i < values.Count; ++i)
				sum += values[i];

			return sum;
		}

		#endregion //Sum

		#region Var

		/// <summary>
		/// Same divisor rule as StDev without the square root: {1, 2, 3} gives 2/2 = 1 as a sample
		/// and 2/3 as a population.
		/// </summary>
		internal static double Var(List<double> values, bool isSamplePopulation)
		{
			double devSq = DevSq(values);
			int n = values.Count;
			if (isSamplePopulation)
				n--;

			return devSq / n;
		}

		#endregion //Var

		#endregion //Static Methods

		#endregion //Methods
	}
}
