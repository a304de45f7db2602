/*
 * Holds one summary result for a rows collection under one SummarySettings, computing it lazily
 * and caching it against two version counters so repeated reads reuse the stored object until
 * either counter moves. Built-in and custom summary types create a calculator, traverse the rows
 * of the source column's band through a nested callback that skips hidden rows, and keep the
 * calculator's end result. External summaries raise an event and receive their value through
 * SetExternalSummaryValue, while formula summaries read their result from a calc reference. A
 * changed value bumps layout caches, notifies the calc manager and raises SummaryValueChanged.
 * Appearance resolution layers instance, settings, band override and collection-level appearances
 * in a fixed order, and invalidation either dirties the whole data area or walks the UI element
 * tree.
 */
namespace Infragistics.Win.UltraWinGrid {
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using Infragistics.Shared;
    using System.ComponentModel;
    using Infragistics.Win;
    using Appearance = Infragistics.Win.Appearance;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.UIAutomation;
    
    
    /// <summary>
    /// Class that holds information about a single summary calculation within a parent collection.  Summary calculations can be grouped into different display groups based on their properties. 
    /// </summary>
    public class SummaryValue : Infragistics.Shared.SubObjectBase {
        
        /// <summary>
        /// Sentinel object distinct from every result, including null, so the first calculated
        /// value never compares equal to what is stored and OnSummaryValueChanged raises the change
        /// event for it.
        /// </summary>
        private static readonly object initialCalculatedSummaryValue = new object();
        
        private SummaryValuesCollection parentCollection;
        
        private Appearance appearance;
        
        private SummarySettings summarySettings;
        
        /// <summary>
        /// Reentrancy guard set while CalculateSummaryValue runs, so a nested read of Value, for
        /// example from an event handler raised during calculation, returns the stored value
        /// instead of recursing.
        /// </summary>
        private bool inCalculateSummary;
        
        /// <summary>
        /// Last computed or externally supplied result; starts as the sentinel and is replaced by
        /// either CalculateSummaryValue or SetExternalSummaryValue.
        /// </summary>
        private object calculatedSummaryValue = SummaryValue.initialCalculatedSummaryValue;
        
        /// <summary>
        /// SummarySettings.SummaryCalculationsVersion seen at the last calculation; a mismatch with
        /// the settings' current version forces a recalculation, and DirtySummaryValue shifts this
        /// stamp to create such a mismatch.
        /// </summary>
        private int verifiedSummaryCalculationsVersion = -1;
        
        /// <summary>
        /// RowsCollection.DataChangedVersion seen at the last calculation; any data change in the
        /// parent rows moves the live counter away from this stamp and forces a recalculation on
        /// the next read.
        /// </summary>
        private int verifiedDataChangedVersion = -1;
        
        /// <summary>
        /// Created on first use by CalcReference, and only once a layout is reachable through the
        /// band.
        /// </summary>
        private SummaryValueReference calcReference;
        
        private AppearanceBase groupBySummaryValueAppearance;
        
        /// <summary>
        /// Instance-level tooltip; ToolTipTextResolved falls back to the settings tooltip and then
        /// to formula error text when this is null or empty.
        /// </summary>
        private string toolTipText;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        internal SummaryValue(SummaryValuesCollection parentCollection, SummarySettings summarySettings) {
            // Both arguments are required; the references are kept for the object's lifetime and
            // have no setters.
            if ((parentCollection == null)) {
                throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_43"), Infragistics.Shared.SR.GetString("LE_ArgumentNullException_358"));
            }
            if ((summarySettings == null)) {
                throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_359"), Infragistics.Shared.SR.GetString("LE_ArgumentNullException_360"));
            }
            this.parentCollection = parentCollection;
            this.summarySettings = summarySettings;
        }
        
        /// <summary>
        /// Returns or sets the appearance to be used by the summary value. (read/write)
        /// </summary>
        /// <remarks>
        /// <p class="body">When rendering the summary value, the summary value's appearance is merged in over the layout's appearance for the <b>Appearance</b> property of the UltraGridSummaryValue object to determine the final appearance attributes for this UltraGridSummaryValue object.</p>
        /// </remarks>
        public Appearance Appearance {
            // Reading this getter creates and subscribes an Appearance on demand, so HasAppearance
            // becomes true afterwards; code that only wants to test for one should use
            // HasAppearance to avoid allocating.
            get {
                if ((null == this.appearance)) {
                    this.appearance = new Infragistics.Win.Appearance();
                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.appearance;
            }
            set {
                // Same instance is ignored without notification; otherwise the handler moves from
                // the old appearance to the new one so only the current object forwards its
                // changes through OnSubObjectPropChanged.
                if ((this.appearance != value)) {
                    if ((null != this.appearance)) {
                        this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    }
                    this.appearance = value;
                    if ((null != this.appearance)) {
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                    this.NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }
        
        /// <summary>
        /// Indicates whether the object has an Appearance object (read-only).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance {
            get {
                return (null != this.appearance);
            }
        }
        
        /// <summary>
        /// Returns or sets the appearance to be used by the summary value in the group-by summary area. (read/write)
        /// </summary>
        public AppearanceBase GroupBySummaryValueAppearance {
            // Lazily creates the group-by appearance exactly like Appearance, so reading it makes
            // HasGroupBySummaryValueAppearance true.
            get {
                if ((null == this.groupBySummaryValueAppearance)) {
                    this.groupBySummaryValueAppearance = new Infragistics.Win.Appearance();
                    this.groupBySummaryValueAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.groupBySummaryValueAppearance;
            }
            set {
                // Swaps the change subscription to the new object and notifies only when the
                // reference actually changes.
                if ((this.groupBySummaryValueAppearance != value)) {
                    if ((null != this.groupBySummaryValueAppearance)) {
                        this.groupBySummaryValueAppearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    }
                    this.groupBySummaryValueAppearance = value;
                    if ((null != this.groupBySummaryValueAppearance)) {
                        this.groupBySummaryValueAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                    this.NotifyPropChange(PropertyIds.GroupBySummaryValueAppearance);
                }
            }
        }
        
        /// <summary>
        /// Returns true if the GroupBySummaryValueAppearance property contains a reference to an object.  (Read Only)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGroupBySummaryValueAppearance {
            get {
                return (null != this.groupBySummaryValueAppearance);
            }
        }
        
        /// <summary>
        /// The rows that this summary has been set up under. Note the reverse case, where the rows have a SummaryValue, is not supported.
        /// </summary>
        public RowsCollection ParentRows {
            get {
                // Can be null when the parent collection has no rows; CalculateSummaryValue
                // returns early in that case and leaves the stored value untouched.
                return this.ParentCollection.Rows;
            }
        }
        
        /// <summary>
        /// Contains all calculation and display settings specific to this summary value.
        /// </summary>
        public SummarySettings SummarySettings {
            get {
                return this.summarySettings;
            }
        }
        
        /// <summary>
        /// The summarized value of the underlying data in the grid for the current column / summary settings combination. This value is not preformatted for culture and applied summary display format.  (Read Only)
        /// </summary>
        /// <remarks>
        /// <p class="body">Cell level summaries do not support this property and will always return null.</p>
        /// </remarks>
        [Browsable(false)]
        public object Value {
            get {
                // Formula summaries that are not external read the calc engine's result,
                // discarding the error flag; every other kind goes through the cached calculation,
                // which may recompute before the stored value is returned.
                if (this.SummarySettings.HasActiveFormula && !this.SummarySettings.IsExternal) {
                    bool hasError;
                    return RefUtils.GetFormulaCalcValue(this.CalcReference, out hasError, this.FormatProviderResolved);
                }
                else {
                    this.CalculateSummaryValue();
                    return this.calculatedSummaryValue;
                }
            }
        }
        
        /// <summary>
        /// Returns the Value member as a string, appropriately formatted with the Culture Information and Display Format settings. Read-only
        /// </summary>
        [Browsable(false)]
        public string SummaryText {
            get {
                bool hasFormulaResult;
                object formulaValue;
                // When the flag from GetFormulaCalcValue is true, the formula value's plain
                // ToString is returned, bypassing NullText and display format handling below.
                if (this.SummarySettings.HasActiveFormula) {
                    formulaValue = RefUtils.GetFormulaCalcValue(this.CalcReference, out hasFormulaResult, this.FormatProviderResolved);
                    if (hasFormulaResult) {
                        return formulaValue.ToString();
                    }
                }
                // Reading Value here may trigger a recalculation, or a second calc engine read for
                // formula summaries.
                object tempValue = this.Value;
                // If the summary is null, then we will use the column's NullText
                //
                if ((tempValue == null || tempValue is DBNull)) {
                    if (this.SummarySettings.SourceColumn != null) {
                        tempValue = this.SummarySettings.SourceColumn.NullTextResolved;
                    }
                }
                System.IFormatProvider formatInfo = this.FormatProviderResolved;
                string format = this.FormatResolved;
                // Without a display format, IFormattable values still honour the culture: 1234.5
                // as a double under a culture using a comma decimal separator gives "1234,5".
                // Non-formattable values use plain ToString, and null gives an empty string.
                if ((format == null || format.Length == 0)) {
                    System.IFormattable formattableValue = tempValue as System.IFormattable;
                    if ((formattableValue != null)) {
                        return formattableValue.ToString(null, formatInfo);
                    }
                    else {
                        return (tempValue != null) ? tempValue.ToString() : string.Empty;
                    }
                }
                string tempString;
                // The display format is a composite format string, so "{0:N2}" with 1234.5 under
                // the invariant culture gives "1,234.50".
                try {
                    tempString = string.Format(formatInfo, format, tempValue);
                }
                catch (System.Exception ex) {
                    // We need to take into consideration that the display format may be 
                    // invalid. In this case, we need to fail gracefully
                    //
                    tempString = Infragistics.Shared.SR.GetString("SummaryValueInvalidDisplayFormat", new object[] {
                                format, 
                                ex.Message});
                }
                return tempString;
            }
        }
        
        /// <summary>
        /// Unique identifier for this Summary Settings.  Can be used with GetSummaryValue method.
        /// </summary>
        [Browsable(false)]
        public string Key {
            get {
                // Delegates to the settings key, which GetSummaryValue lookups use.
                if ((this.summarySettings == null)) {
                    return "";
                }
                return this.summarySettings.Key;
            }
        }
        
        /// <summary>
        /// Returns or sets an instance specific tool tip text (overrides any setting for the cell level summary if set). (read/write)
        /// </summary>
        /// <remarks>
        /// <p class="body">If ToolTipText is set on this instances it will override base <see cref="SummarySettings.ToolTipText"/> value.</p>
        /// </remarks>
        public string ToolTipText {
            get {
                return this.toolTipText;
            }
            set {
                // Notifies only when the text actually changes, compared as strings by value.
                if ((this.toolTipText != value)) {
                    this.toolTipText = value;
                    this.NotifyPropChange(PropertyIds.ToolTipText);
                }
            }
        }
        
        /// <summary>
        /// Method for Resetting the Appearance and HasAppearance properties to their default settings
        /// </summary>
        public void ResetAppearance() {
            // Resets the existing appearance's properties but keeps the object, so HasAppearance
            // stays true; when no appearance exists nothing happens and no notification is sent.
            if (this.HasAppearance) {
                this.appearance.Reset();
                this.NotifyPropChange(PropertyIds.Appearance);
            }
        }
        
        /// <summary>
        /// Method for Resetting the GroupBySummaryValueAppearance and HasGroupBySummaryValueAppearance properties to their default settings
        /// </summary>
        public void ResetGroupBySummaryValueAppearance() {
            // Same behaviour as ResetAppearance for the group-by appearance object.
            if (this.HasGroupBySummaryValueAppearance) {
                this.groupBySummaryValueAppearance.Reset();
                this.NotifyPropChange(PropertyIds.GroupBySummaryValueAppearance);
            }
        }
        
        /// <summary>
        /// Method for resetting the ToolTipText property to its default setting.
        /// </summary>
        public void ResetToolTipText() {
            // Goes through the property setter so a change notification is sent when the previous
            // text was not null.
            this.ToolTipText = default(string);
        }
        
        /// <summary>
        /// Sets the value for an external summary value.  This is used when SummaryTypes are Custom.
        /// </summary>
        /// <param name="externalSummaryValue"></param>
        public void SetExternalSummaryValue(object externalSummaryValue) {
            // Throws unless the settings are external. The value is stored without updating the
            // version stamps, so the next version mismatch raises ExternalSummaryValueRequested
            // again, where a handler can supply a fresh value through this method.
            if (((summarySettings != null) 
                        && !(summarySettings.IsExternal))) {
                throw new System.NotSupportedException(Infragistics.Shared.SR.GetString("LE_SummaryTypeExternalNotSet"));
            }
            object oldSummaryValue = this.calculatedSummaryValue;
            this.calculatedSummaryValue = externalSummaryValue;
            // The change event is raised only when the new value differs from the old one, and the
            // summary's UI elements are invalidated afterwards so they repaint with the new value.
            this.OnSummaryValueChanged(oldSummaryValue, this.calculatedSummaryValue);
            this.InvalidateItemAllRegions();
        }
        
        /// <summary>
        /// Changes from either owned appearance are re-raised as a SummaryValue property change
        /// that wraps the original; the Has checks keep the lazy getters from creating objects just
        /// for the comparison.
        /// </summary>
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange) {
            if (((this.HasAppearance 
                        && (propChange.Source == this.Appearance)) 
                        || (this.HasGroupBySummaryValueAppearance && (propChange.Source == this.GroupBySummaryValueAppearance)))) {
                this.NotifyPropChange(PropertyIds.SummaryValue, propChange);
            }
        }
        
        internal void DirtySummaryValue() {
            // Moving the stamp down by one makes it differ from the settings' current version,
            // forcing the next read to recompute; e.g. stamps 5 and 5 become 4 and 5, and
            // recalculation stores 5 again.
            this.verifiedSummaryCalculationsVersion = (this.verifiedSummaryCalculationsVersion - 1);
        }
        
        internal SummaryValuesCollection ParentCollection {
            get {
                return this.parentCollection;
            }
        }
        
        /// <summary>
        /// The event is raised only when the layout's grid is an UltraGrid; otherwise no request is
        /// made and the stored value stays as it is.
        /// </summary>
        internal void OnExternalSummaryValueRequested() {
            UltraGrid listener = null;
            if ((this.Layout != null)) {
                listener = (this.Layout.Grid as UltraGrid);
            }
            if ((listener != null)) {
                listener.FireEvent(GridEventIds.ExternalSummaryValueRequested, new ExternalSummaryValueEventArgs(this));
            }
        }
        
        /// <summary>
        /// Row child element caches are bumped whenever a layout exists, even if the value is
        /// unchanged.
        /// </summary>
        internal void OnSummaryValueChanged(object oldSummaryValue, object newSummaryValue) {
            UltraGrid listener = null;
            if ((this.Layout != null)) {
                this.Layout.BumpRowChildElementsCacheVersion();
                listener = (this.Layout.Grid as UltraGrid);
            }
            if ((listener != null)) {
                bool fireEvent = true;
                // The event is suppressed for the same reference, or for values of the same
                // runtime type that are Equal. Boxed 10m against a fresh boxed 10m fires nothing,
                // while int 10 against double 10.0 differs in type and fires. The calc manager is
                // notified before the grid event.
                if ((oldSummaryValue == newSummaryValue)) {
                    fireEvent = false;
                }
                else {
                    if (((((oldSummaryValue != null) 
                                && (newSummaryValue != null)) 
                                && (oldSummaryValue.GetType() == newSummaryValue.GetType())) 
                                && oldSummaryValue.Equals(newSummaryValue))) {
                        fireEvent = false;
                    }
                }
                if (fireEvent) {
                    this.NotifyCalcManager_ValueChanged();
                    listener.FireEvent(GridEventIds.SummaryValueChanged, new SummaryValueChangedEventArgs(this));
                }
            }
        }
        
        /// <summary>
        /// Recomputes only when rows exist, either version stamp is stale, and no calculation is
        /// already running.
        /// </summary>
        internal void CalculateSummaryValue() {
            RowsCollection rows = this.ParentRows;
            if ((rows == null)) {
                return;
            }
            if (((this.SummarySettings.SummaryCalculationsVersion == this.verifiedSummaryCalculationsVersion) 
                        && (rows.DataChangedVersion == this.verifiedDataChangedVersion))) {
                return;
            }
            if (this.inCalculateSummary) {
                return;
            }
            this.inCalculateSummary = true;
            try {
                // Stamps are recorded before calculating, so a calculator that throws leaves them
                // matching, and later reads return the previous stored value until a version moves
                // again.
                this.verifiedSummaryCalculationsVersion = this.SummarySettings.SummaryCalculationsVersion;
                this.verifiedDataChangedVersion = rows.DataChangedVersion;
                object lastCalculatedSummaryValue = this.calculatedSummaryValue;
                // For external summaries fire the ExternalSummaryValueRequested event and return.
                //
                if (((this.summarySettings != null) 
                            && this.summarySettings.IsExternal)) {
                    this.OnExternalSummaryValueRequested();
                    return;
                }
                // The static overload builds a fresh result. It is compared with the previous one
                // so the change event fires only on a real difference.
                this.calculatedSummaryValue = SummaryValue.CalculateSummaryValue(rows, this.SummarySettings);
                this.OnSummaryValueChanged(lastCalculatedSummaryValue, this.calculatedSummaryValue);
            }
            finally {
                // Cleared in finally so an exception inside the calculation cannot leave the guard
                // set and block every later recalculation.
                this.inCalculateSummary = false;
            }
        }
        
        /// <summary>
        /// Row callback that aggregates each visible row into the summary calculator.
        /// </summary>
        private class RowCallback : IRowCallback {
            
            private SummarySettings summarySettings;
            
            private ICustomSummaryCalculator summaryCalculator;
            
            /// <summary>
            /// Construcotr
            /// </summary>
            internal RowCallback(ICustomSummaryCalculator summaryCalculator, SummarySettings summarySettings) {
                this.summarySettings = summarySettings;
                this.summaryCalculator = summaryCalculator;
            }
            
            bool IRowCallback.ProcessRow(UltraGridRow row) {
                // Only rows whose runtime type is exactly UltraGridRow are aggregated; instances
                // of derived row classes are skipped, but traversal continues.
                if ((typeof(UltraGridRow) == row.GetType())) {
                    bool rowHidden = row.HiddenInternal;
                    UltraGridRow parentRow = row.ParentRow;
                    // Walks up ancestors while they belong to the summary's band or one of its
                    // descendants, stopping at the first ancestor outside that hierarchy. Any
                    // hidden ancestor inside it excludes the row, so with the summary on band 0, a
                    // band 2 row under a hidden band 1 parent is not aggregated.
                    while ((parentRow != null)) {
                        if (((parentRow.Band != this.summarySettings.Band) 
                                    && !(parentRow.Band.IsDescendantOfBand(this.summarySettings.Band)))) {
                            break;
                        }
                        if (parentRow.HiddenInternal) {
                            rowHidden = true;
                            break;
                        }
                        parentRow = parentRow.ParentRow;
                    }
                    if (!(rowHidden)) {
                        this.summaryCalculator.AggregateCustomSummary(this.summarySettings, row);
                    }
                }
                // Returns true for every row, including skipped ones.
                return true;
            }
        }
        
        /// <summary>
        /// Returns the computed value of the summary as an object.
        /// </summary>
        /// <returns>The computed value of the summary as an object.</returns>
        private static object CalculateSummaryValue(RowsCollection rows, SummarySettings summarySettings) {
            // This is for the case that the CalulatorAssemblyLocation, CalculatorTypeName or 
            // MethodName in the SummarySettings are null.
            //
            if (((Infragistics.Win.UltraWinGrid.SummaryType.Custom == summarySettings.SummaryType) 
                        && (summarySettings.CustomSummaryCalculator == null))) {
                return null;
            }
            ICustomSummaryCalculator summaryCalculator = null;
            // Built-in types get a new calculator per calculation, so no aggregate state carries
            // over between runs. Formula and External return null because their values come from
            // the calc engine or SetExternalSummaryValue, and unknown types assert in debug builds
            // and return null.
            switch (summarySettings.SummaryType) {
                case SummaryType.Average:
                    summaryCalculator = new AverageSummaryCalculator();
                    break;
                case SummaryType.Sum:
                    summaryCalculator = new SumSummaryCalculator();
                    break;
                case SummaryType.Minimum:
                    summaryCalculator = new MinimumSummaryCalculator();
                    break;
                case SummaryType.Maximum:
                    summaryCalculator = new MaximumSummaryCalculator();
                    break;
                case SummaryType.Count:
                    summaryCalculator = new CountSummaryCalculator();
                    break;
                case SummaryType.Custom:
                    summaryCalculator = summarySettings.CustomSummaryCalculator;
                    break;
                case SummaryType.Formula:
                    return null;
                case SummaryType.External:
                    return null;
                default:
                    Debug.Assert(false, "Unknown summaryType argument passed in");
                    return null;
            }
            // A missing source column yields null.
            if (summarySettings.SourceColumn == null) {
                return null;
            }
            // The source column must live in the band of the settings' parent collection or in one
            // of its descendants; any other band yields null without traversal.
            if (((summarySettings.SourceColumn.Band != summarySettings.ParentCollection.Band) 
                        && !(summarySettings.SourceColumn.Band.IsDescendantOfBand(summarySettings.ParentCollection.Band)))) {
                return null;
            }
            // The calculator protocol is Begin, one Aggregate call per row accepted by
            // RowCallback, then End, whose return value becomes the summary result.
            summaryCalculator.BeginCustomSummary(summarySettings, rows);
            rows.InternalTraverseRowsHelper(summarySettings.SourceColumn.Band, new SummaryValue.RowCallback(summaryCalculator, summarySettings), true);
            return summaryCalculator.EndCustomSummary(summarySettings, rows);
        }

        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags, SummaryDisplayAreas summaryDisplayArea)
        {
            // Wraps the display area in a context so every overload resolves through the same
            // internal method.
            this.ResolveAppearance(ref appData, ref propFlags, new SummaryDisplayAreaContext(summaryDisplayArea));
        }

        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags)
        {
            // Without an area or row, resolution uses the bottom scrolling summaries context.
            this.ResolveAppearance(ref appData, ref propFlags, SummaryDisplayAreaContext.BottomScrollingSummariesContext);
        }

        public void ResolveAppearance(UltraGridSummaryRow summaryRow, ref AppearanceData appData, ref AppearancePropFlags propFlags)
        {
            // Uses the summary row's own display area context, so group-by row summaries resolve
            // with their group-by row.
            this.ResolveAppearance(ref appData, ref propFlags, summaryRow.SummaryDisplayAreaContext);
        }

        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags, SummaryDisplayAreaContext summaryDisplayAreaContext)
        {
            // Each merge below only fills properties still flagged in propFlags, so earlier layers
            // win. The order runs from selected group-by row styling and instance appearances,
            // through settings appearances and band overrides, to the parent collection.
            UltraGridBand band = this.Band;
            ResolutionOrderInfo ignored;
            UIRole summaryValuesRole = StyleUtils.GetRole(band, StyleUtils.Role.SummaryValue, out ignored);
            // Summaries are treated as rows inside the grid object model.
            //
            if (summaryDisplayAreaContext != null && summaryDisplayAreaContext.IsGroupByRowSummaries)
            {
                if (summaryDisplayAreaContext.GroupByRowContext != null && summaryDisplayAreaContext.GroupByRowContext.Selected)
                {
                    // For a selected group-by row, the band resolves the selected group-by row
                    // appearance first so selection colours take priority over every
                    // summary-specific appearance.
                    ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(UltraGridGroupByRow), propFlags);
                    context.Role = StyleUtils.GetRole(band, StyleUtils.Role.GroupByRow, out context.ResolutionOrder);
                    context.IsSelected = true;

                    band.ResolveAppearance(ref appData, ref context);

                    propFlags = context.UnresolvedProps;

                    // If border colour is still unresolved, its bit is cleared with XOR (it is
                    // known to be set) and the border takes the resolved fore colour.
                    if ((propFlags & AppearancePropFlags.BorderColor) != 0)
                    {
                        propFlags = propFlags ^ AppearancePropFlags.BorderColor;
                        appData.BorderColor = appData.ForeColor;
                    }
                }

                // The flag from the role lookup decides whether control-level appearances take
                // part at all; when it is false only the style role and override layers apply.
                if (this.HasGroupBySummaryValueAppearance && ignored.UseControlInfo)
                    this.GroupBySummaryValueAppearance.MergeData(ref appData, ref propFlags);
            }

            if (this.HasAppearance && ignored.UseControlInfo)
                this.Appearance.MergeData(ref appData, ref propFlags);

            SummarySettings summarySettings = this.SummarySettings;

            // Group-by summaries merge the settings' group-by appearance, the override's group-by
            // summary appearance, then the formula error appearance, and finally resolve back
            // colours to transparent.
            if (summaryDisplayAreaContext != null && summaryDisplayAreaContext.IsGroupByRowSummaries)
            {
                if ( summarySettings.HasGroupBySummaryValueAppearance && ignored.UseControlInfo )
                    summarySettings.GroupBySummaryValueAppearance.MergeData ( ref appData, ref propFlags );
									
                band.MergeBLOverrideAppearances(ref appData, ref propFlags, 							
					UltraGridOverride.OverrideAppearanceIndex.GroupBySummaryValueAppearance,
					summaryValuesRole, ignored, RoleState.GroupByRow);

                if (this.HasFormulaCalcError)
                    band.MergeBLOverrideAppearances(ref appData, ref propFlags, UltraGridOverride.OverrideAppearanceIndex.FormulaErrorAppearance,
                        summaryValuesRole, ignored, RoleState.FormulaError);
                GridUtils.ResolveBackColorsToTransparent(ref appData, ref propFlags);
            }
            else
            {
                // Other areas merge the settings appearance and return early once propFlags is
                // zero; the formula error appearance applies only while a calc error is reported.
                if (summarySettings.HasAppearance && ignored.UseControlInfo)
                    summarySettings.Appearance.MergeData ( ref appData, ref propFlags );

                if (propFlags == 0)
                    return;

                if (this.HasFormulaCalcError)
                {
                    band.MergeBLOverrideAppearances(ref appData, ref propFlags, UltraGridOverride.OverrideAppearanceIndex.FormulaErrorAppearance,
                        summaryValuesRole, ignored, RoleState.FormulaError);
                    if (propFlags == 0)
                        return;
                }
            }

            // Whatever is still unresolved is passed to the parent collection's resolution for the
            // same display area context.
            if (this.ParentCollection != null)
                this.ParentCollection.ResolveSummaryValueAppearance(summaryDisplayAreaContext, ref appData, ref propFlags);
        }
		
        internal UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                // Uses the band of ParentRows, which may differ from the settings' band used
                // elsewhere in this class.
                return this.ParentRows.Band.BorderStyleSummaryValueResolved;
            }
        }
		
        internal UltraGridBand Band {
            get {
                if ((this.SummarySettings == null)) {
                    return null;
                }
                return this.SummarySettings.Band;
            }
        }
        
        internal UltraGridLayout Layout {
            get {
                if ((this.Band == null)) {
                    return null;
                }
                return this.Band.Layout;
            }
        }
        
        /// <summary>
        /// Calculation Manager Support
        /// </summary>
        internal SummaryValueReference CalcReference {
            get {
                // Returns null while no layout is reachable; once created, the same reference is
                // reused.
                if (((null == calcReference) 
                            && (null != this.Layout))) {
                    calcReference = new Infragistics.Win.UltraWinGrid.SummaryValueReference(this);
                }
                return calcReference;
            }
        }
        
        internal bool HasCalcReference {
            get {
                return (null != this.calcReference);
            }
        }
        
        /// <summary>
        /// Queries the calc engine on every access; false unless the settings have an active
        /// formula.
        /// </summary>
        internal bool HasFormulaCalcError {
            get {
                string errorInfoText;
                return this.GetFormulaCalcError(out errorInfoText);
            }
        }
        
        internal bool GetFormulaCalcError(out string errorInfoText) {
            errorInfoText = null;
            if (this.SummarySettings.HasActiveFormula) {
                bool hasError;
                // Also supplies the engine's error text, which ToolTipTextResolved shows when no
                // tooltip is set.
                RefUtils.GetFormulaCalcValue(this.CalcReference, out hasError, out errorInfoText, this.FormatProviderResolved);
                return hasError;
            }
            else {
                return false;
            }
        }
        
        internal string FormatResolved {
            get {
                return this.SummarySettings.DisplayFormatResolved;
            }
        }
        
        internal System.IFormatProvider FormatProviderResolved {
            get {
                return this.SummarySettings.DisplayFormatProviderResolved;
            }
        }
        
        internal string ToolTipTextResolved {
            get {
                // Precedence is instance text, then settings text, then formula error text, then
                // null; empty strings count as unset, so an instance "" with settings "Total"
                // gives "Total".
                string tip = this.ToolTipText;
                if ((tip == null || tip.Length == 0))
                    tip = this.SummarySettings.ToolTipText;
                if ((tip != null) 
                            && (tip.Length > 0))
                    return tip;
                // Otherwise return the error, if any.
                string errorInfoText;
                if (GetFormulaCalcError(out errorInfoText))
                    return errorInfoText;
                return null;
            }
        }
        
        internal void InvalidateItemAllRegions() {
            SummaryValue.InvalidateItemAllRegions(new SummaryValue[] {
                        this}, this.Band, this.ParentRows);
        }
        
        /// <summary>
        /// Does nothing unless a band, a layout and potentially visible top-level rows exist.
        /// </summary>
        internal static void InvalidateItemAllRegions(SummaryValue[] summaryValues, UltraGridBand band, RowsCollection parentRows) {
            if ((band == null)) {
                return;
            }
            UltraGridLayout layout = band.Layout;
            if ((layout == null)) {
                return;
            }
            bool parentVisible = (parentRows != null 
                        && parentRows.TopLevelRowsCollection.IsPotentiallyVisibleOnScreen);
            if (!parentVisible) {
                return;
            }
            // Use a hashtable instead of doing a linear search on the collection
            //
            System.Collections.Generic.Dictionary<SummaryValue, object> valuesHash = new System.Collections.Generic.Dictionary<SummaryValue, object>();
            bool hasGroupbySortColumns = band.HasGroupBySortColumns;
            for (int i = 0; i < summaryValues.Length; i++) {
                SummaryValue summaryValue = summaryValues[i];
                valuesHash[summaryValue] = null;
                // Only dirty the UI elements if the summary will be visible.
                if ((hasGroupbySortColumns 
                            && (parentVisible 
                            && ((summaryValue.SummarySettings != null) 
                            && SummaryDisplayAreaContext.InGroupByRowsSummariesContext.DoesSummaryMatch(summaryValue.SummarySettings))))) {
                    layout.DirtyDataAreaElement();
                    layout.BumpRowChildElementsCacheVersion();
                    return;
                }
            }
            SummaryValue.InvalidateAllSummaryElements(layout.UIElementInternal, valuesHash);
        }
        
        /// <summary>
        /// Go through all elements recursively invalidating all SummaryValuUIElements
        /// whose SummaryValue context is in the summaryValues array.
        /// </summary>
        /// <param name="element">The UI element to search recursively</param>
        /// <param name="summaryValues">Hash table of SummaryValues to check for</param>
        private static void InvalidateAllSummaryElements(UIElement element, System.Collections.Generic.Dictionary<SummaryValue, object> summaryValues) {
            // Depth-first walk that dirties matching summary value elements and does not descend
            // into any summary value element, while every other element is searched recursively.
            for (int i = 0; (i < element.ChildElements.Count); i = (i + 1)) {
                UIElement childElement = element.ChildElements[i];
                if ((childElement is SummaryValueUIElement)) {
                    // The element's SummaryValue context is matched against the set by key.
                    SummaryValue sv = ((SummaryValue)(childElement.GetContext(typeof(SummaryValue))));
                    if ((sv != null) 
                                && summaryValues.ContainsKey(sv)) {
                        // This needs to be DirtyChildElements, otherwise the metrics
                        // may be incorrect when it is used while the data cache is prepopulated.
                        childElement.DirtyChildElements();
                    }
                }
                else {
                    SummaryValue.InvalidateAllSummaryElements(childElement, summaryValues);
                }
            }
        }
        
        internal bool IsStillValid {
            get {
                // Valid only when not disposed, the settings are valid, this object is still in
                // its parent collection, and parent rows exist and are themselves valid.
                if ((this.Disposed 
                            || (((this.SummarySettings.IsStillValid == false) 
                            || (this.ParentCollection == null)) 
                            || ((this.ParentCollection.IndexOf(this) < 0) 
                            || (this.ParentRows == null))))) {
                    return false;
                }
                return this.ParentRows.IsStillValid;
            }
        }
        
        internal void NotifyCalcManager_ValueChanged() {
            // Only an existing reference is notified, so none is created here, and only while calc
            // manager notifications are not suspended. Values whose reference has a real formula
            // are not pushed, since the engine computes those itself; a dummy formula still gets
            // the notification.
            if (this.HasCalcReference && !this.Layout.CalcManagerNotificationsSuspended)
            {
                if ((this.CalcReference.HasFormula == false) || this.CalcReference.ContainingFormulaRef.dummyFormula)
                    this.CalcReference.NotifyCalcEngineValueChanged();
            }
        }
        
        internal UltraGridBase Grid {
            get {
                // Follows band, then layout, then grid, returning null as soon as any link is
                // missing.
                UltraGridBand band = this.Band;
                if ((band == null)) {
                    return null;
                }
                UltraGridLayout layout = band.Layout;
                if ((layout == null)) {
                    return null;
                }
                return layout.Grid;
            }
        }
    }
}
