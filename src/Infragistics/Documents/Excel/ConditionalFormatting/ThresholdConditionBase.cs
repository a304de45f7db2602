/*
 * Turns each ConditionValue of a color scale or data bar into a numeric threshold and holds an
 * optional formula that decides which cells are processed. GetResolvedConditionValue returns a
 * cached ComputedValue when there is one. Otherwise it works the value out from a fixed number, a
 * percentage of the span between the lowest and highest values, a percentile type via
 * GetPercentile and Utilities.CalculatePercentile over Regions, or a formula, and then caches it.
 * Formula changes made through FormulaInternal or SetFormula go through the ChangeInfo table,
 * while SetFormulaInternal assigns the field directly. Once a formula is set, the condition asks
 * to be notified of any cell change and needs a cell reference for evaluation.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    // Description: Base class for conditional formats that perform comparisons against thresholds (2-color scale, 3-color scale and data bar)
    public abstract class ThresholdConditionBase : ConditionBase
    {
        internal const string FormulaPropertyName = "Formula";

        /// <summary>
        /// Optional gating formula. While it is null, every cell in the regions is processed and
        /// only changes inside the regions trigger notification.
        /// </summary>
        private SingleTargetFormula _formula;

        #region ChangeInfos

        /// <summary>
        /// Index of the formula entry in _ChangeInfos. It is also the context passed to
        /// ShiftFormulaHelper, which UndoFormulaShiftImpl matches when undoing a shift.
        /// </summary>
        private const int FormulaID = 0;
        private const int NextID = 1;
        private static readonly ChangeInfo[] _ChangeInfos = ThresholdConditionBase.CreateChangeInfos();

        /// <summary>
        /// Builds an entry tagged as a conditional-format change. By default it is undoable and
        /// requires the FormatCells worksheet permission.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<ThresholdConditionBase, TValue> getter, Action<ThresholdConditionBase, TValue> setter, Action<ThresholdConditionBase, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<ThresholdConditionBase, TValue>(name,
                ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized for the single formula entry. Its getter and setter go through
            // FormulaInternal, so a formula that lacks a target reference is bound before it is
            // stored.
            ChangeInfo[] changeInfos = new ChangeInfo[1];
            ChangeInfo.PopulateArray(changeInfos, ThresholdConditionBase.FormulaID,
                ThresholdConditionBase.CreateChangeInfo("FormulaInternal", (d) => d.FormulaInternal, (d, v) => d.FormulaInternal = v));

            return changeInfos;
        }
        #endregion ChangeInfos

        #region A_Ctor
        protected ThresholdConditionBase() { }

        internal ThresholdConditionBase(IList<WorksheetRegion> regions, FormatConditionType conditionType)  : base(regions, conditionType) { }
        #endregion //A_Ctor
        #region Base class overrides

        #region HasCrossSheetReference
        internal override bool HasCrossSheetReference
        {
            get { return ConditionBase.HasCrossSheetReferenceHelper(this._formula, this.Worksheet); }
        } 
        #endregion //HasCrossSheetReference

        #region InitializeFrom
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            // The source must be a ThresholdConditionBase. Its formula is cloned so the two
            // conditions do not share one instance, and the clone is rebound to this condition. If
            // the source has no formula, this condition's current formula is left unchanged.
            ThresholdConditionBase src = source as ThresholdConditionBase;

            if (src._formula != null)
            {
                this._formula = this.InitializeTargetReference(src._formula.Clone() as SingleTargetFormula);
            }
        } 
        #endregion //InitializeFrom

        #region IterateFormulas
        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            if (this._formula != null)
            {
                // Binds the formula to a temporary reference at the top-left cell of the first
                // region before handing it to the callback, so at least one region is expected.
                WorksheetRegion region = this.Regions[0];
                Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference tempCalcRef = new Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference(true, this.Worksheet, new WorksheetCellAddress(region.FirstRow, (short)region.FirstColumn));
                this._formula.SetTargetReference(tempCalcRef, this.Workbook, false);
                callback.Invoke(this.Worksheet, this._formula);

            }
        }

        #endregion //IterateFormulas

        #region NotificationType
        internal override FormatConditionNotificationType NotificationType
        {
            get
            {

                // Without a formula, thresholds depend only on cells inside the regions. A formula
                // can refer to any cell, so every change must notify.
                if (this._formula == null)
                {
                    return FormatConditionNotificationType.WhenCellInRegionChanges;
                }
                else
                {
                    return FormatConditionNotificationType.WhenAnyCellChanges;
                }
            }
        } 
        #endregion //NotificationType

        #region OnCellInRegionChanged
        internal override void OnCellInRegionChanged()
        {
            // Any edit inside the regions can move the lowest, highest or percentile values, so
            // cached results are dropped and recalculated on the next evaluation.
            this.DirtyCachedValues();
        } 
        #endregion //OnCellInRegionChanged

        #region OnFormulaTargetReferenceChanged
        internal override void OnFormulaTargetReferenceChanged()
        {
            this.InitializeTargetReference(this.FormulaInternal);
        }

        #endregion //OnFormulaTargetReferenceChanged

        #region OnRemoved
        internal override void OnRemoved()
        {
            base.OnRemoved();

            this.DirtyCachedValues();
        } 
        #endregion //OnRemoved

        #region RequiresCellReference
        internal override bool RequiresCellReference
        {
            get { return this._formula != null; }
        }

        #endregion //RequiresCellReference

        #region ShiftFormulasImpl
        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            // The shift is tagged with FormulaID so that UndoFormulaShiftImpl can find the same
            // field later. The base class then shifts its own formulas.
            if (this._formula != null)
                this.ShiftFormulaHelper(callback, ThresholdConditionBase.FormulaID, ref this._formula, shiftOperation, operationOverride);

            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        } 
        #endregion //ShiftFormulasImpl

        #region UndoFormulaShiftImpl
        internal override string UndoFormulaShiftImpl(object context, string originalFormula)
        {
            // Only the FormulaID context set in ShiftFormulasImpl is recognized; any other context
            // returns null.
            if (context is int)
            {
                int index = (int)context;
                switch (index)
                {
                    case ThresholdConditionBase.FormulaID:
                        return this.UndoFormulaShiftHelper(originalFormula, ref this._formula);
                }
            }

            return null;
        } 
        #endregion //UndoFormulaShiftImpl

        #endregion //Base class overrides

        #region Properties

        #region Formula
        /// <summary>
        /// Read-only view of the formula; use SetFormula to change it.
        /// </summary>
        public Formula Formula
        {
            get { return this._formula; }
        }

        #endregion //Formula 
        #region FormulaInternal
        internal SingleTargetFormula FormulaInternal
        {
            get { return this._formula; }
            set
            {
                // Assigning the same instance again is ignored, so no change is recorded. A new
                // formula without a target reference is bound to this condition before UpdateField
                // stores it and records the change.
                if (value != this._formula)
                {
                    if (value != null)
                    {
                        if (value.TargetReference == null)
                        {
                            this.InitializeTargetReference(value);
                        }

                    }
                    ThresholdConditionBase._ChangeInfos[ThresholdConditionBase.FormulaID].UpdateField(this, ref this._formula, value);

                }
            }
        }

        #endregion //FormulaInternal 

        /// <summary>
        /// Gets a value indicating if this type of condition should be evaluated against numbers.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating if this type of condition should be evaluated against strings.
        /// </summary>
        internal override bool TestsStrings
        {
            get { return false; }
        }

        #endregion //Properties

        #region Methods

        #region GetResolvedConditionValue

        /// <summary>
        /// Resolves one threshold, using ComputedValue as a cache in which NaN means not yet
        /// resolved. A cached value is returned before rowIndex, columnIndex or cellRef are
        /// consulted. Each path stores a finite result in ComputedValue. A path that cannot produce
        /// a finite value falls through and leaves NaN, so the next call tries again.
        /// </summary>
        internal double GetResolvedConditionValue(int rowIndex, int columnIndex, ConditionValue conditionValue, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
        {

            if (!double.IsNaN(conditionValue.ComputedValue))
            {
                return conditionValue.ComputedValue;
            }
            else
            {
                SingleTargetFormula singleTargetFormula = conditionValue.Formula as SingleTargetFormula;
                IConvertible objectValue = null;
                if (singleTargetFormula == null)
                {
                    switch (conditionValue.ValueType)
                    {
                        case FormatConditionValueType.Number:
                            return conditionValue.Value;
                        case FormatConditionValueType.Percentage:
                            // Both ends of the range are found the same way: GetPercentile ignores
                            // its first argument for LowestValue and HighestValue.
                            double min = GetPercentile(conditionValue.Value, FormatConditionValueType.LowestValue);
                            double max = GetPercentile(conditionValue.Value, FormatConditionValueType.HighestValue);

                            // Example: lowest 10, highest 50 and Value 25 give 10 + 40 × 0.25 =
                            // 20. If either end is infinite or NaN, control breaks out and the
                            // result stays NaN.
                            if (!double.IsInfinity(min) && !double.IsNaN(min) &&
                                !double.IsInfinity(max) && !double.IsNaN(max))
                            {
                                double diff = max - min;
                                double percent = conditionValue.Value / 100;
                                double computed = min + diff * percent;
                                conditionValue.ComputedValue = computed;
                                return computed;
                            }

                            break;
                        case FormatConditionValueType.LowestValue:
                        case FormatConditionValueType.AutomaticMinimum:
                        case FormatConditionValueType.AutomaticMaximum:
                        case FormatConditionValueType.HighestValue:
                        case FormatConditionValueType.Percentile:
                            // Percentile uses Value as a percent. The lowest, highest and
                            // automatic types ignore Value and take the 0th or 100th percentile.
                            double val = GetPercentile(conditionValue.Value, conditionValue.ValueType);
                            // An automatic minimum that is greater than 0 is clamped to 0.
                            if (val > 0 && conditionValue.ValueType == FormatConditionValueType.AutomaticMinimum)
                                val = 0;

                            // GetPercentile returns negative infinity for types it does not
                            // handle, and this check keeps such a result out of the cache.
                            if (!double.IsInfinity(val) && !double.IsNaN(val))
                            {
                                conditionValue.ComputedValue = val;
                                return val;
                            }
                            break;
                        default:
                            break;
                    }
                }

                if (singleTargetFormula != null)
                {
                    #region calculate formula

                    // The formula is evaluated for the given cell. A NaN result is not cached and
                    // ends up stored as NaN below.
                    double computedValue = this.GetScalarFromFormula(singleTargetFormula, rowIndex, columnIndex, ref cellRef);


                    if (!double.IsNaN(computedValue))
                    {
                        conditionValue.ComputedValue = computedValue;
                        return computedValue;
                    }

                    #endregion calculate formula
                }

                // Reaching this point without a value stores NaN, so the threshold stays
                // unresolved and is retried on the next call.
                if (objectValue == null)
                {
                    conditionValue.ComputedValue = double.NaN;
                }
                else
                {
                    double val;
                    Utilities.TryGetNumericValue(this.Workbook, objectValue, out val);
                    conditionValue.ComputedValue = val;
                }
            }

            return conditionValue.ComputedValue;
        }

        #endregion //GetResolvedConditionValue

        #region GetPercentile
        /// <summary>
        /// Maps the value type to a fraction between 0 and 1 and asks Utilities.CalculatePercentile
        /// for that point across all regions. Percentile values are clamped: 40 gives 0.4, 150
        /// gives 1 and -20 gives 0. Any other type returns negative infinity without computing
        /// anything.
        /// </summary>
        internal double GetPercentile(double cellValue, FormatConditionValueType valueType)
        {
            double percentile = 0;

            switch (valueType)
            {
                case FormatConditionValueType.Percentile:
                    percentile = Math.Min(1d, Math.Max(0d, cellValue / 100d));//percentile cant exceed 100% and cant be below 0
                    break;
                case FormatConditionValueType.LowestValue:
                case FormatConditionValueType.AutomaticMinimum:
                    percentile = 0d;
                    break;
                case FormatConditionValueType.HighestValue:
                case FormatConditionValueType.AutomaticMaximum:
                    percentile = 1d;
                    break;
                default:
                    return double.NegativeInfinity;
            }

            return Utilities.CalculatePercentile(this.Workbook, percentile, this.Regions);
        }

        #endregion //GetPercentile 

        /// <summary>
        /// Parses the text in the given reference mode, or a default mode when none is given.
        /// Assigning through FormulaInternal means the target reference is bound and the change is
        /// recorded like any other edit.
        /// </summary>
        public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            this.FormulaInternal = this.ParseSingleTargetFormula(formula, cellReferenceMode);
        }

        #region ShouldProcessCell
        internal bool ShouldProcessCell(Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            // The formula is evaluated against the given cell, and its result is tested for truth
            // under the workbook's resolved culture. If there is no formula or no cell reference,
            // the cell is always processed.
            if (this._formula != null && cellRef != null)
            {
                Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue boolResult = this._formula.EvaluateHelper(this.Workbook, cellRef, false);
                bool ret = boolResult.IsTrue(this.Workbook.CultureResolved);

                return ret;

            }
            else
            {//determine whether to process based solely on the range
                return true;
            }

        }
        #endregion //ShouldProcessCell

        /// <summary>
        /// Stores the formula directly. Unlike FormulaInternal, it records no change and does not
        /// bind a target reference.
        /// </summary>
        internal void SetFormulaInternal(SingleTargetFormula value)
        {
            this._formula = value;
        }

        #endregion
    }
}
