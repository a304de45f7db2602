/*
 * Represents a cell-value conditional format that compares each cell against one or two operand
 * formulas using an operator such as equal, greater, between or not between. MeetsCriteria maps
 * the operator onto calc-engine operator functions on first use. It evaluates the operand formulas
 * and keeps both functions and results until DirtyCachedValues clears them, then runs the cell
 * value through a calc number stack. Operator and operand changes go through the static ChangeInfo
 * array, whose entries are created undoable and require FormatCells permission. The public
 * SetOperand overloads turn numbers, strings and dates into formula text and parse it into the
 * operand slots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public sealed class OperatorConditionalFormat : ConditionalFormatBase
	{
		internal override bool CanMatchOnBlanks
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Used by CreateInstance to make an empty instance with no operator settings or operands.
		/// </summary>
		private OperatorConditionalFormat()
		{
		}

		/// <summary>
		/// Equal is the default operator; both operands start null, so MeetsCriteria reports
		/// NoMatch until operand 1 is set.
		/// </summary>
		internal OperatorConditionalFormat(IList<WorksheetRegion> regions, FormatConditionOperator conditionOperator = FormatConditionOperator.Equal) : base(regions, FormatConditionType.CellValue)
		{
			this._operator = conditionOperator;
		}

		internal override ConditionBase CreateInstance()
		{
			return new OperatorConditionalFormat();
		}

		/// <summary>
		/// source must be an OperatorConditionalFormat. Each operand is cloned and its clone is
		/// bound to this instance's target reference instead of sharing the source's formula
		/// object; cached calc functions and operand values are not copied.
		/// </summary>
		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
			OperatorConditionalFormat operatorConditionalFormat = source as OperatorConditionalFormat;
			this._operator = operatorConditionalFormat._operator;
			if (operatorConditionalFormat._operandFormula1 != null)
			{
				this._operandFormula1 = this.InitializeTargetReference(operatorConditionalFormat._operandFormula1.Clone() as SingleTargetFormula);
			}
			if (operatorConditionalFormat._operandFormula2 != null)
			{
				this._operandFormula2 = this.InitializeTargetReference(operatorConditionalFormat._operandFormula2.Clone() as SingleTargetFormula);
			}
		}

		/// <summary>
		/// Passes each non-null operand formula, operand 1 first, to the callback together with
		/// this rule's worksheet.
		/// </summary>
		internal override void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			if (this._operandFormula1 != null)
			{
				callback.Invoke(this.Worksheet, this._operandFormula1);
			}
			if (this._operandFormula2 != null)
			{
				callback.Invoke(this.Worksheet, this._operandFormula2);
			}
		}

		/// <summary>
		/// Clearing these forces the next MeetsCriteria call to resolve the operator functions
		/// again and re-evaluate both operands.
		/// </summary>
		internal override void DirtyCachedValues()
		{
			base.DirtyCachedValues();
			this._operatorFunction1 = null;
			this._operatorFunction2 = null;
			this._operandValue1 = null;
			this._operandValue2 = null;
		}

		/// <summary>
		/// Returns Match only for a boolean true comparison outcome. For example, Between 10 and 20
		/// maps to &gt;= 10 then &lt;= 20: 15 passes both and matches, while 25 fails the second
		/// test. NotBetween maps to &lt; 10 or &gt; 20: 5 matches on the first test alone, and 25
		/// fails the first but matches on the second. Single operators decide on the first test. A
		/// missing or error operand 1 value and any non-boolean comparison result give NoMatch.
		/// </summary>
		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
		{
			if (this._operandFormula1 == null)
			{
				return ConditionMatchResult.NoMatch;
			}
			// An operator outside the listed cases returns NoMatch before anything is cached, so
			// it is checked again on every call.
			if (this._operatorFunction1 == null)
			{
				UltraCalcOperatorFunction? operatorFunction2 = null;
				UltraCalcOperatorFunction operatorFunction1;
				switch (this._operator)
				{
				case FormatConditionOperator.Between:
					operatorFunction1 = UltraCalcOperatorFunction.GreaterThanOrEqual;
					operatorFunction2 = new UltraCalcOperatorFunction?(UltraCalcOperatorFunction.LessThanOrEqual);
					break;
				case FormatConditionOperator.NotBetween:
					operatorFunction1 = UltraCalcOperatorFunction.LessThan;
					operatorFunction2 = new UltraCalcOperatorFunction?(UltraCalcOperatorFunction.GreaterThan);
					break;
				case FormatConditionOperator.Equal:
					operatorFunction1 = UltraCalcOperatorFunction.Equal;
					break;
				case FormatConditionOperator.NotEqual:
					operatorFunction1 = UltraCalcOperatorFunction.NotEqual;
					break;
				case FormatConditionOperator.Greater:
					operatorFunction1 = UltraCalcOperatorFunction.GreaterThan;
					break;
				case FormatConditionOperator.Less:
					operatorFunction1 = UltraCalcOperatorFunction.LessThan;
					break;
				case FormatConditionOperator.GreaterEqual:
					operatorFunction1 = UltraCalcOperatorFunction.GreaterThanOrEqual;
					break;
				case FormatConditionOperator.LessEqual:
					operatorFunction1 = UltraCalcOperatorFunction.LessThanOrEqual;
					break;
				default:
					return ConditionMatchResult.NoMatch;
				}
				this._operatorFunction1 = this.Workbook.CalcEngine.FunctionFactory.GetOperator(operatorFunction1);
				this._operatorFunction2 = ((operatorFunction2 == null) ? null : this.Workbook.CalcEngine.FunctionFactory.GetOperator(operatorFunction2.Value));
				// Newly resolved functions invalidate any operand values evaluated earlier.
				this._operandValue1 = null;
				this._operandValue2 = null;
			}
			// Operands are evaluated with the cellRef of the call that first gets here, and the
			// results are reused for later cells until the cache is cleared.
			if (this._operandValue1 == null)
			{
				// A two-operand operator without a second formula cannot match. Operand1 stays
				// null, so later calls reach this check again.
				if (this._operatorFunction2 != null && this._operandFormula2 == null)
				{
					return ConditionMatchResult.NoMatch;
				}
				if (this._operatorFunction1 != null)
				{
					this._operandValue1 = this._operandFormula1.EvaluateHelper(this.Workbook, cellRef, false);
				}
				if (this._operatorFunction2 != null)
				{
					this._operandValue2 = this._operandFormula2.EvaluateHelper(this.Workbook, cellRef, false);
				}
			}
			if (this._operandValue1 == null || this._operandValue1.IsError)
			{
				return ConditionMatchResult.NoMatch;
			}
			// The cell value is pushed first and the operand second, so the two-argument operator
			// computes cell op operand; the result is popped back off.
			ExcelCalcNumberStack excelCalcNumberStack = new ExcelCalcNumberStack(cellRef, this._operandFormula1);
			ExcelCalcValue excelCalcValue = new ExcelCalcValue(cellValue);
			excelCalcNumberStack.Push(excelCalcValue);
			excelCalcNumberStack.Push(this._operandValue1);
			this._operatorFunction1.PerformEvaluationInternal(excelCalcNumberStack, 2);
			ExcelCalcValue excelCalcValue2 = excelCalcNumberStack.Pop();
			if (excelCalcValue2.IsBoolean)
			{
				bool flag = excelCalcValue2.ToBoolean();
				// This is true only when a second comparison is possible: operand 2 exists and was
				// evaluated, which happens only when a second operator function was resolved
				// (Between or NotBetween).
				bool flag2;
				if (this._operandFormula2 != null)
				{
					flag2 = (this._operandValue2 != null);
				}
				else
				{
					flag2 = false;
				}
				bool flag3 = flag2;
				// A true first test decides a single operator or NotBetween (value below the low
				// bound); Between falls through to the upper-bound test.
				if (flag)
				{
					if (!flag3)
					{
						return ConditionMatchResult.Match;
					}
					if (this._operator == FormatConditionOperator.NotBetween)
					{
						return ConditionMatchResult.Match;
					}
				}
				else
				{
					// A false first test ends a single operator or Between; NotBetween falls
					// through to check whether the value is above the high bound.
					if (!flag3)
					{
						return ConditionMatchResult.NoMatch;
					}
					if (this._operator == FormatConditionOperator.Between)
					{
						return ConditionMatchResult.NoMatch;
					}
				}
				if (flag3)
				{
					// Second comparison: the same cell value against operand 2, using the <= or >
					// function.
					excelCalcNumberStack.Push(excelCalcValue);
					excelCalcNumberStack.Push(this._operandValue2);
					this._operatorFunction2.PerformEvaluationInternal(excelCalcNumberStack, 2);
					ExcelCalcValue excelCalcValue3 = excelCalcNumberStack.Pop();
					if (excelCalcValue3.IsBoolean && excelCalcValue3.ToBoolean())
					{
						return ConditionMatchResult.Match;
					}
				}
				else
				{
					if (!flag)
					{
						return ConditionMatchResult.NoMatch;
					}
					return ConditionMatchResult.Match;
				}
			}
			return ConditionMatchResult.NoMatch;
		}

		public FormatConditionOperator Operator
		{
			get
			{
				return this._operator;
			}
			set
			{
				// Equal values are ignored, so nothing is passed to change slot 0.
				if (value != this._operator)
				{
					OperatorConditionalFormat._ChangeInfos[0].UpdateField<OperatorConditionalFormat, FormatConditionOperator>(this, ref this._operator, value, false);
				}
			}
		}

		public Formula Operand1
		{
			get
			{
				return this._operandFormula1;
			}
		}

		internal SingleTargetFormula Operand1Internal
		{
			get
			{
				return this._operandFormula1;
			}
			// A formula without a target reference is bound to this rule before the field is
			// replaced through change slot 1; null clears the operand.
			set
			{
				if (value != this._operandFormula1)
				{
					if (value != null && value.TargetReference == null)
					{
						this.InitializeTargetReference(value);
					}
					OperatorConditionalFormat._ChangeInfos[1].UpdateField<OperatorConditionalFormat, SingleTargetFormula>(this, ref this._operandFormula1, value, false);
				}
			}
		}

		public Formula Operand2
		{
			get
			{
				return this._operandFormula2;
			}
		}

		internal SingleTargetFormula Operand2Internal
		{
			get
			{
				return this._operandFormula2;
			}
			// Same as Operand1Internal, but for the second operand and change slot 2; only Between
			// and NotBetween read it.
			set
			{
				if (value != this._operandFormula2)
				{
					if (value != null && value.TargetReference == null)
					{
						this.InitializeTargetReference(value);
					}
					OperatorConditionalFormat._ChangeInfos[2].UpdateField<OperatorConditionalFormat, SingleTargetFormula>(this, ref this._operandFormula2, value, false);
				}
			}
		}

		/// <summary>
		/// Re-binds both operands after the rule's target reference changes; the current values may
		/// be null.
		/// </summary>
		internal override void OnFormulaTargetReferenceChanged()
		{
			this.InitializeTargetReference(this.Operand1Internal);
			this.InitializeTargetReference(this.Operand2Internal);
		}

		internal override bool RequiresCellReference
		{
			get
			{
				// True whenever operand 1 exists, since MeetsCriteria evaluates it relative to
				// cellRef.
				return this._operandFormula1 != null;
			}
		}

		/// <summary>
		/// Each present operand is tagged with context 1 or 2, so UndoFormulaShiftImpl can tell
		/// which field to restore; the base then shifts its own formulas.
		/// </summary>
		internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (this._operandFormula1 != null)
			{
				base.ShiftFormulaHelper(callback, 1, ref this._operandFormula1, shiftOperation, operationOverride);
			}
			if (this._operandFormula2 != null)
			{
				base.ShiftFormulaHelper(callback, 2, ref this._operandFormula2, shiftOperation, operationOverride);
			}
			base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}

		/// <summary>
		/// Restores the operand named by the integer context from ShiftFormulasImpl; any other
		/// context returns null.
		/// </summary>
		internal override string UndoFormulaShiftImpl(object context, string originalFormula)
		{
			if (context is int)
			{
				int num = (int)context;
				if (1 == num)
				{
					return base.UndoFormulaShiftHelper(originalFormula, ref this._operandFormula1);
				}
				if (2 == num)
				{
					return base.UndoFormulaShiftHelper(originalFormula, ref this._operandFormula2);
				}
			}
			return null;
		}

		/// <summary>
		/// Every entry uses the ConditionalFormat change action and defaults to undoable with
		/// FormatCells permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<OperatorConditionalFormat, TValue> getter, Action<OperatorConditionalFormat, TValue> setter, Action<OperatorConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<OperatorConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		/// <summary>
		/// The array order must match the literal indexes used by the setters: 0 is the operator, 1
		/// is operand 1 and 2 is operand 2.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] array = new ChangeInfo[3];
			ChangeInfo.PopulateArray(array, 0, OperatorConditionalFormat.CreateChangeInfo<FormatConditionOperator>("Operator", (OperatorConditionalFormat d) => d.Operator, delegate(OperatorConditionalFormat d, FormatConditionOperator v)
			{
				d.Operator = v;
			}, null, true, WorksheetPermissions.FormatCells));
			ChangeInfo.PopulateArray(array, 1, OperatorConditionalFormat.CreateChangeInfo<SingleTargetFormula>("Operand1Internal", (OperatorConditionalFormat d) => d.Operand1Internal, delegate(OperatorConditionalFormat d, SingleTargetFormula v)
			{
				d.Operand1Internal = v;
			}, null, true, WorksheetPermissions.FormatCells));
			ChangeInfo.PopulateArray(array, 2, OperatorConditionalFormat.CreateChangeInfo<SingleTargetFormula>("Operand2Internal", (OperatorConditionalFormat d) => d.Operand2Internal, delegate(OperatorConditionalFormat d, SingleTargetFormula v)
			{
				d.Operand2Internal = v;
			}, null, true, WorksheetPermissions.FormatCells));
			return array;
		}

		/// <summary>
		/// Converts the date to an Excel date number for the workbook, formats it with the workbook
		/// culture and passes it through PrependEqualsSign; a date the conversion cannot represent
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private static string DateTimeToExcelDateString(DateTime value, Workbook wb)
		{
			double? num = ExcelCalcValue.DateTimeToExcelDate(wb, value);
			if (num == null)
			{
				throw new ArgumentOutOfRangeException("value");
			}
			string text = num.Value.ToString(OperatorConditionalFormat.GetCulture(wb));
			return FormulaConditionalFormat.PrependEqualsSign(text);
		}

		/// <summary>
		/// Falls back to the current culture when the rule is not attached to a workbook.
		/// </summary>
		private static CultureInfo GetCulture(Workbook wb)
		{
			if (wb == null)
			{
				return Utilities.CurrentCulture;
			}
			return wb.CultureResolved;
		}

		/// <summary>
		/// Parses the text, optionally in the given reference mode, and stores it through the
		/// change-tracked Operand1Internal setter.
		/// </summary>
		public void SetOperand1Formula(string formula, CellReferenceMode? cellReferenceMode = null)
		{
			this.Operand1Internal = this.ParseSingleTargetFormula(formula, cellReferenceMode);
		}

		public void SetOperand2Formula(string formula, CellReferenceMode? cellReferenceMode = null)
		{
			this.Operand2Internal = this.ParseSingleTargetFormula(formula, cellReferenceMode);
		}

		public void SetOperand1(double value)
		{
			// Formatting uses the workbook culture, or the current culture when detached, before
			// PrependEqualsSign turns the number into formula text.
			string formula = value.ToString(OperatorConditionalFormat.GetCulture(base.Workbook));
			formula = FormulaConditionalFormat.PrependEqualsSign(formula);
			this.SetOperand1Formula(formula, null);
		}

		public void SetOperand1(string value)
		{
			// The string goes through PrependEqualsSign and is then parsed as formula text; no
			// quoting is added here.
			string formula = FormulaConditionalFormat.PrependEqualsSign(value);
			this.SetOperand1Formula(formula, null);
		}

		public void SetOperand1(DateTime value)
		{
			string formula = OperatorConditionalFormat.DateTimeToExcelDateString(value, base.Workbook);
			this.SetOperand1Formula(formula, null);
		}

		public void SetOperand2(double value)
		{
			// Same conversions as the SetOperand1 overloads, but they fill operand 2.
			string formula = value.ToString(OperatorConditionalFormat.GetCulture(base.Workbook));
			formula = FormulaConditionalFormat.PrependEqualsSign(formula);
			this.SetOperand2Formula(formula, null);
		}

		public void SetOperand2(string value)
		{
			string formula = FormulaConditionalFormat.PrependEqualsSign(value);
			this.SetOperand2Formula(formula, null);
		}

		public void SetOperand2(DateTime value)
		{
			string formula = OperatorConditionalFormat.DateTimeToExcelDateString(value, base.Workbook);
			this.SetOperand2Formula(formula, null);
		}

		internal override bool HasCrossSheetReference
		{
			get
			{
				// True when either operand refers to a sheet other than this rule's worksheet.
				return ConditionBase.HasCrossSheetReferenceHelper(this.Operand1, this.Worksheet) || ConditionBase.HasCrossSheetReferenceHelper(this.Operand2, this.Worksheet);
			}
		}

		/// <summary>
		/// Slot indexes into _ChangeInfos; NextID equals the number of slots.
		/// </summary>
		private const int OperatorID = 0;

		private const int Operand1ID = 1;

		private const int Operand2ID = 2;

		private const int NextID = 3;

		private FormatConditionOperator _operator;

		private SingleTargetFormula _operandFormula1;

		private SingleTargetFormula _operandFormula2;

		/// <summary>
		/// Calc operator functions resolved from _operator; the second is set only for Between and
		/// NotBetween.
		/// </summary>
		private ExcelCalcFunction _operatorFunction1;

		private ExcelCalcFunction _operatorFunction2;

		/// <summary>
		/// Operand results cached by MeetsCriteria until DirtyCachedValues or a rebuild of the
		/// operator functions.
		/// </summary>
		private ExcelCalcValue _operandValue1;

		private ExcelCalcValue _operandValue2;

		private static readonly ChangeInfo[] _ChangeInfos = OperatorConditionalFormat.CreateChangeInfos();
	}
}
