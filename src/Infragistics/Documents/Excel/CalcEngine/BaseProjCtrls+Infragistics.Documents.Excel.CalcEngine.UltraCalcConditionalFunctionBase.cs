/*
 * Implements criteria-driven aggregation over worksheet ranges. Evaluate pops a range, a criteria
 * value and, when SupportsFuncRangeArg allows it, a value range. It builds a CriteriaEvaluator
 * from the criteria and walks either the range itself or a value region lined up with it through
 * EvaluateHelper, which counts matching cells and totals their numeric values. Subclasses turn the
 * total and count into a result through GetReturnValue, and can switch off totalling or the third
 * argument. CalculateIfs is a separate static routine that applies several equally sized criteria
 * ranges at once and folds an optional item range.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal abstract class UltraCalcConditionalFunctionBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Returns true only for parameter 1, the criteria, and only when that argument was not
		/// created from a region reference; every other parameter gets false.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(
			int parameterIndex, bool isCreatedFromRegionReference)
		{
			if (parameterIndex == 1)
				return !isCreatedFromRegionReference;

			return false;
		}

		
		/// <summary>
		/// Receives the sum of numeric values in matching cells (zero when ShouldTotalValues is
		/// false) and the number of matching cells, and builds the function's result from them.
		/// </summary>
		protected abstract ExcelCalcValue GetReturnValue( double totalValue, int valueCount );


		protected sealed override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// Arguments come off the stack last to first: the value range (only when three were
			// passed), then the criteria, then the range the criteria is tested against.
			ExcelCalcValue valueRange = null;
			if (this.SupportsFuncRangeArg && argumentCount == 3)
				valueRange = numberStack.Pop();

			ExcelCalcValue criteria = numberStack.Pop();
			ExcelCalcValue range = numberStack.Pop();

			
			// Errors are returned in argument order, range first, before any type checks.
			if (range.IsError)
				return range;
			if (criteria.IsError)
				return criteria;
			if (null != valueRange && valueRange.IsError) 
				return valueRange;

			// The tested range must be a single reference; an array group or a literal value
			// yields #VALUE!.
			if ( range.IsArrayGroup || (!range.IsReference) )
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			CriteriaEvaluator evaluator = new CriteriaEvaluator( numberStack, criteria.GetResolvedValue() );

			if (valueRange != null)
			{
				if ( valueRange.IsArrayGroup || (!valueRange.IsReference) )
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ArrayProxy rangeArray = range.ToArrayProxy();

			CellCalcReference rangeRefToUse = null;
			if (valueRange != null)
			{
				// Only the top-left cell of the value range is used, and it must be a cell
				// reference, else the result is #VALUE!.
				rangeRefToUse = valueRange.ToArrayProxy(false)[0, 0].Value as CellCalcReference;
				if (rangeRefToUse == null)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// The helper keeps the criteria range, so even after rangeArray is replaced below,
			// each callback looks up the criteria cell at the same position as the value being
			// totalled.
			EvaluateHelper helper = new EvaluateHelper( this, evaluator, rangeArray );

			// Without a value range, the criteria range is both tested and totalled.
			if (rangeRefToUse == null)
				rangeArray.IterateValues(false, helper.ValueCallback);
			else
			{
				int firstColumn = rangeRefToUse.ColumnIndex;
				int firstRow = rangeRefToUse.Row.Index;
				Worksheet worksheet = rangeRefToUse.Worksheet;

				int worksheetMaxColumn = worksheet.Columns.MaxCount - 1;
				// The value region starts at the value range's top-left cell and takes the
				// criteria range's size, whatever the value range's own size, clipped to the
				// worksheet's last column and row. GetLength(0) serves as the width and
				// GetLength(1) as the height; a start at column index 2, row index 4 with a
				// criteria range 1 wide and 3 tall gives columns 2 to 2 and rows 4 to 6.
				int maxColumn = Math.Min( worksheetMaxColumn, firstColumn + rangeArray.GetLength(0) - 1 );

				int worksheetMaxRow = worksheet.Rows.MaxCount - 1;
				int maxRow = Math.Min( worksheetMaxRow, firstRow + rangeArray.GetLength(1) - 1 );

				WorksheetRegion region = worksheet.GetCachedRegion( firstRow, firstColumn, maxRow, maxColumn );

				ExcelCalcValue regionValue = new ExcelCalcValue(region.CalcReference);
				regionValue.CalculationContext = valueRange.CalculationContext;
				regionValue.IsDynamicReference = true;
				rangeArray = regionValue.ToArrayProxy( false );

				rangeArray.IterateValues(false, helper.ValueCallback);
			}

			return GetReturnValue( helper.TotalValue, helper.ValueCount );
		}


		public override int MinArgs
		{
			get { return 2; }
		}


		public override int MaxArgs
		{
			get 
			{ 
				// The third argument is only accepted when the subclass supports a value range.
				if (this.SupportsFuncRangeArg)
					return 3;

				return 2; 
			}
		}


		internal override bool WillParameterBeDereferenced( int parameterIndex )
		{
			// Parameter 2, the value range, stays a reference because Evaluate reads only its
			// top-left cell reference, not its values.
			if (parameterIndex == 2)
				return false;

			return true;
		}



		/// <summary>
		/// Accumulates matches across IterateValues callbacks for a single Evaluate call; total and
		/// count start at zero.
		/// </summary>
		class EvaluateHelper
		{
			CriteriaEvaluator evaluator;
			UltraCalcConditionalFunctionBase owner;
			ArrayProxy rangeArray;
			double totalValue;
			int valueCount;

			public EvaluateHelper(UltraCalcConditionalFunctionBase owner, CriteriaEvaluator evaluator, ArrayProxy rangeArray)
			{
				this.owner = owner;
				this.evaluator = evaluator;
				this.rangeArray = rangeArray;
			}

			public void ValueCallback( ExcelCalcValue currentValue, ArrayValueContext valueContext )
			{
				// currentValue comes from the range being iterated, while otherValue is the
				// criteria cell at the same position; without a value range, both come from the
				// same range.
				ExcelCalcValue otherValue = this.rangeArray.GetValue( valueContext );

				if (this.evaluator.MeetsCriteria( otherValue ))
				{
					this.valueCount++;

					if (this.owner.ShouldTotalValues)
					{
						double number;
						if (currentValue.ToDouble(out number))
							this.totalValue += number;
					}
				}

				// otherValue is handed back with OnReusableValueReleased once it has been tested,
				// and only when the criteria proxy reports reusable values.
				if (this.rangeArray.AreValuesReusable)
					ExcelCalcNumberStack.OnReusableValueReleased( otherValue );
			}

			public double TotalValue
			{
				get { return this.totalValue; }
			}

			public int ValueCount
			{
				get { return this.valueCount; }
			}
		}




		/// <summary>
		/// Subclasses return false to skip totalling; TotalValue then stays zero.
		/// </summary>
		protected virtual bool ShouldTotalValues
		{
			get { return true; }
		}



		/// <summary>
		/// When false, MaxArgs drops to 2 and Evaluate never pops a value range.
		/// </summary>
		protected virtual bool SupportsFuncRangeArg
		{
			get { return true; }
		}
		/// <summary>
		/// Parses one criteria value once and then tests cells against it. Text may start with =,
		/// &lt;, &lt;=, &lt;&gt;, &gt; or &gt;=; the rest is read as a number when it parses, and
		/// is otherwise kept as text. Empty or non-text criteria are used unchanged with Equals.
		/// </summary>
		internal class CriteriaEvaluator
		{
			ExcelCalcValue _operand;
			/// <summary>
			/// String form used when the tested cell holds text; null makes every text cell fail,
			/// as happens for a numeric operand of &lt;, &lt;=, &gt; or &gt;=.
			/// </summary>
			string _operandResolvedStrValue;
			Object _operandResolvedValue;
			CriteriaEvaluator.Operator _operator = CriteriaEvaluator.Operator.Equals;
			System.Text.RegularExpressions.Regex _regex;
			/// <summary>
			/// Non-null only when the criteria value itself is an error; error cells then match on
			/// an equal error code.
			/// </summary>
			ExcelCalcErrorValue _errorValue;
			enum Operator
			{
				Equals,
				NotEquals,
				GreaterThan,
				GreaterThanOrEqual,
				LessThan,
				LessThanOrEqual
			}

			public CriteriaEvaluator( ExcelCalcNumberStack numberStack, object criteria )
			{
				CultureInfo culture = numberStack.Culture;

				// Starts as the criteria's ToString form; text criteria overwrite it below with
				// the operand that follows the operator prefix.
				_operandResolvedStrValue = criteria != null ? criteria.ToString() : null;

				string str = criteria as string;
				object criterion;
				if (!string.IsNullOrEmpty(str)) {
					bool needsExactCriteria = true;
					string operandStr = null;
					switch (str[0])
					{
						case '<':
							{
								needsExactCriteria = false;
								// A < followed by anything other than = or > falls through to
								// LessThan with the rest as the operand, so "<3" gives LessThan 3
								// and a bare "<" gives LessThan with an empty operand.
								if (str.Length > 1)
								{
									switch(str[1])
									{
										case '=':
											_operator = Operator.LessThanOrEqual;
											operandStr = str.Substring(2);
											break;
										case '>':
											_operator = Operator.NotEquals;
											operandStr = str.Substring(2);
											break;
									}
								}

								if (operandStr == null)
								{
									_operator = Operator.LessThan;
									operandStr = str.Substring(1);
								}
							}
							break;

						case '>':
							{
								needsExactCriteria = false;
								if (str.Length > 1 && str[1] == '=')
								{
									_operator = Operator.GreaterThanOrEqual;
									operandStr = str.Substring(2);
								}
								else
								{
									_operator = Operator.GreaterThan;
									operandStr = str.Substring(1);
								}
							}
							break;

						// An explicit = keeps needsExactCriteria true, so "=5" still lets a text
						// cell "5" match through the string form.
						case '=':
							{
								_operator = Operator.Equals;
								operandStr = str.Substring(1);
							}
							break;

						default:
							operandStr = str;
							break;
					}

					_operandResolvedStrValue = operandStr;

					double dblValue;
					// The operand is trimmed only for parsing; the stored string form keeps its
					// spaces. For ">5" the operand parses to 5 and, since the operator is not
					// exact, the string form is cleared so text cells never pass; for plain "5"
					// the string form "5" is kept.
					if (MathUtilities.DoubleTryParse( operandStr.Trim(), culture, out dblValue ))
					{
						criterion = dblValue;
						if (!needsExactCriteria)
							_operandResolvedStrValue = null;
					}
					else
					{
						// Only non-numeric operands of = or <> become wildcard patterns, so "1*" is
						// matched against text rather than as a number, and ">a*" compares as text.
						if ( ( _operator == Operator.Equals || _operator == Operator.NotEquals ) &&
							( operandStr.Contains( "*" ) || operandStr.Contains( "?" ) ) )
						{
							bool temp;
							_regex = Utilities.CreateWildcardRegex( operandStr, out temp);
						}

						criterion = operandStr;
					}
				} else {
					// Empty strings and non-text criteria such as numbers, booleans or errors
					// become the operand unchanged.
					criterion = criteria;
				}

				_operand = new ExcelCalcValue( criterion );
				// The operand is wrapped as a value-class token in the stack's context, and its
				// resolved value is cached for every MeetsCriteria call.
				_operand.CalculationContext = new CalculationContext( numberStack, TokenClass.Value );
				this._operandResolvedValue = this._operand.GetResolvedValue(false);
				_errorValue = criterion as ExcelCalcErrorValue;
			}

			public bool MeetsCriteria( ExcelCalcValue testValue )
			{
				// Checks run in a fixed order and the first one that fails decides: error kind,
				// blank kind, text against a missing string form, boolean kind, wildcard, then the
				// ordered comparison.
				object resolvedValue = testValue.GetResolvedValue( false );
				// An error cell matches only an error criterion with the same code.
				if (ExcelCalcValue.IsErrorHelper( resolvedValue ))
				{
					if (_errorValue != null)
					{
						return
							_errorValue.Code == ((ExcelCalcErrorValue)resolvedValue).Code;
					}

					return false;
				}

				// A blank cell never matches a non-blank criterion, and a non-blank cell never
				// matches a blank criterion.
				if (ExcelCalcValue.IsNullHelper( resolvedValue ) != ExcelCalcValue.IsNullHelper( _operandResolvedValue ))
					return false;

				bool valueAsString = false;
				if (ExcelCalcValue.IsStringHelper( resolvedValue ))
				{
					if (this._operandResolvedStrValue == null)
						return false;

					valueAsString = true;
				}

				// Booleans match only boolean criteria, which also keeps boolean cells away from
				// the wildcard test below.
				if (ExcelCalcValue.IsBooleanHelper( resolvedValue ) != ExcelCalcValue.IsBooleanHelper( _operandResolvedValue ))
					return false;

				// The wildcard match is inverted for the not-equal operator, so "<>a*" tests for no match.
				if (_regex != null)
					return _regex.Match(testValue.ToStringHelper( resolvedValue, testValue.Culture )).Success != (_operator == Operator.NotEquals);

				// Text cells are compared with the operand's string form and other cells with its
				// resolved value; the sign of the result then drives the operator.
				int comparison = ExcelCalcValue.CompareToHelper(testValue, resolvedValue, _operand, valueAsString ? this._operandResolvedStrValue : this._operandResolvedValue);

				switch (_operator)
				{
					case Operator.Equals:
						return comparison == 0;

					case Operator.NotEquals:
						return comparison != 0;

					case Operator.GreaterThan:
						return comparison > 0;

					case Operator.GreaterThanOrEqual:
						return comparison >= 0;

					case Operator.LessThan:
						return comparison < 0;

					case Operator.LessThanOrEqual:
						return comparison <= 0;
				}

				return false;
			}
		}


		/// <summary>
		/// Without itemCalculator, the arguments must be an even count of range and criteria pairs,
		/// and the result is resultCalculator(startValue, number of positions meeting every
		/// criterion). With it, the count must be odd, the first argument is an item range, and its
		/// matching numeric values are folded with itemCalculator. Wrong parity gives the
		/// not-available error.
		/// </summary>
		internal static ExcelCalcValue CalculateIfs(ExcelCalcNumberStack numberStack, int argumentCount, double startValue, Func<double, int, ExcelCalcValue> resultCalculator, Func<double, double, double> itemCalculator = null)
		{
			if (itemCalculator == null && argumentCount % 2 == 1)
				return new ExcelCalcValue(ErrorValue.ArgumentOrFunctionNotAvailable);
			if (itemCalculator != null && argumentCount % 2 == 0)
				return new ExcelCalcValue(ErrorValue.ArgumentOrFunctionNotAvailable);

			int rows = 0, columns = 0;

			ArrayProxy criterionRange;
			CriteriaEvaluator evaluator;

			List<Tuple<CriteriaEvaluator, ArrayProxy>> criterion = new List<Tuple<CriteriaEvaluator, ArrayProxy>>();
			// Pairs come off the stack last first, criteria before range; every criteria range
			// must have the dimensions of the first one popped, else #VALUE!.
			while (1 < argumentCount)
			{
				ExcelCalcValue criteria = numberStack.Pop();
				ExcelCalcValue inputRange = numberStack.Pop();
				if (inputRange.IsArrayGroup || (!inputRange.IsReference))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				criterionRange = inputRange.ToArrayProxy();

				evaluator = new CriteriaEvaluator(numberStack, criteria.GetResolvedValue());

				if (criterion.Count == 0)
				{
					rows = criterionRange.GetLength(0);
					columns = criterionRange.GetLength(1);
				}
				else if (rows != criterionRange.GetLength(0) ||
						columns != criterionRange.GetLength(1))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				criterion.Add(Tuple.Create(evaluator, criterionRange));

				argumentCount -= 2;
			}
			// Reversing restores argument order, so criterion[0] is the first pair and drives the
			// iteration.
			criterion.Reverse();

			ArrayProxy itemRange = null;
			// The item range is the bottom argument, popped after all pairs, and must have the
			// criteria ranges' size.
			if (itemCalculator != null) {
				ExcelCalcValue inputRange = numberStack.Pop();
				if (inputRange.IsArrayGroup || (!inputRange.IsReference))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				itemRange = inputRange.ToArrayProxy();
				if ((rows != itemRange.GetLength(0)) ||
						(columns != itemRange.GetLength(1)))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			CultureInfo culture = numberStack.Culture;
			int numberCount = 0;
			double tempValue = startValue;

			ExcelCalcErrorValue error = null;
			// Once an item error is stored, every later callback returns immediately and that
			// error becomes the result.
			criterion[0].Item2.IterateValues(false, (arg, ctx) =>
			{
				if (error != null)
					return;

				bool same = true;
				for (int i = 0; i < criterion.Count; ++i)
				{
					var prov = criterion[i].Item2;
					// The first range supplies arg from the iteration, and the others are read at
					// the same position; only those looked-up values are released.
					var elem = (i == 0) ? arg : prov.GetValue(ctx);

					if (!criterion[i].Item1.MeetsCriteria(elem))
					{
						same = false;
						break;
					}

					if ((i > 0) && prov.AreValuesReusable)
						ExcelCalcNumberStack.OnReusableValueReleased(elem);
				}

				if (!same)
					return;

				if (itemCalculator == null)
				{
					numberCount++;
					return;
				}

				// An error item ends the fold; booleans, text and blanks are skipped, and other
				// values are folded only if they convert to a double. With startValue 0, a summing
				// itemCalculator and matching items 2, "x" and 5, tempValue ends at 7 and
				// numberCount at 2.
				ExcelCalcValue item = itemRange.GetValue(ctx);

				if (item.IsError)
					error = item.ToErrorValue();
				else if (!item.IsBoolean && !item.IsString && !item.IsNull)
				{
					object itemValue = item.GetResolvedValue(false);
					double dblValue;
					Exception ex;
					if (item.ToDoubleHelper(itemValue, out dblValue, culture, out ex))
					{
						numberCount++;
						tempValue = itemCalculator(tempValue, dblValue);
					}
				}

				if (itemRange.AreValuesReusable)
					ExcelCalcNumberStack.OnReusableValueReleased(item);
			});

			if (error != null)
				return new ExcelCalcValue(error);

			return resultCalculator(tempValue, numberCount);
		}
	}
}
