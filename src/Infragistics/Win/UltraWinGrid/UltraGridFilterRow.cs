/*
 * Keeps the filter row's per-column operator and operand values, plus "modified since last apply"
 * flags, on the ColumnFilter objects of the parent rows collection, so the row itself holds no
 * filter state. The setters store pending values and raise the flags. ApplyFilters builds a cloned
 * ColumnFilter from those values and passes it to ApplyNewFiltersHelper, which fires the
 * row-filter events, copies the clone into the original, re-filters and regenerates the visible
 * rows. The getters return pending values or derive them from existing conditions. The remaining
 * members handle the clear buttons, tooltips, validation, activation and the height of operator
 * and operand cells.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win.Layout;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Base class for all filter control rows
	/// </summary>
	public class UltraGridFilterRow : UltraGridSpecialRowBase
	{
	    #region Constructor

        /// <summary>
        /// Internal, so only code in this assembly creates filter rows; each one is bound to the
        /// rows collection whose column filters it edits.
        /// </summary>
        internal UltraGridFilterRow(RowsCollection parentCollection)
            : base( parentCollection )
        {
        }

        #endregion // Constructor

        #region Private Properties

        /// <summary>
        /// Every pending operand, operator and modified flag used below is read from and written to
        /// this collection of the parent rows collection.
        /// </summary>
        internal Infragistics.Win.UltraWinGrid.ColumnFiltersCollection ColumnFilters
	    {
	        get { return this.ParentCollection.ActiveColumnFiltersForceAllocation; }
	    }

	    #endregion //Private Properties

	    #region Public Methods

    	/// <summary>
        /// Applies the current filter settings to the rows in the UltraGrid. The filters are applied 
        /// based on the FilterEvaluationTrigger setting at the column level. If for a particular column 
        /// the FilterEvaluationTrigger is set to OnCellValueChange, the applying of the filters will
        /// be deferred until the cell loses input focus.
        /// </summary>
        public void ApplyFilters()
        {
            // Passes true so that a value still being typed in this row's active cell is committed
            // before filtering.
            this.ApplyFilters(true);
        }

	    #endregion //Public Methods

	    #region Internal Methods

        /// <summary>
        /// Handles each column of the band on its own; a column without an allocated filter, or
        /// without pending changes, is skipped inside the per-column overload.
        /// </summary>
        internal void ApplyFilters(bool commitEditValues)
        {
            ColumnEnumerator columns = this.Band.Columns.GetEnumerator();

            while (columns.MoveNext())
            {
                UltraGridColumn column = columns.Current;
                this.ApplyFilters(column, commitEditValues);
            }
        }

        /// <summary>
        /// Turns the pending operator and operand of one column into filter conditions and applies
        /// them. Nothing happens unless the column already has a filter and its operand or operator
        /// flag is set. A null or DBNull operand yields a filter with no conditions, which clears
        /// that column's filtering once applied.
        /// </summary>
        internal void ApplyFilters(UltraGridColumn column, bool commitEditValues)
        {
            // if we are called while the cell is still in edit mode, we want to commit the current value
            if (commitEditValues)
            {
                // Only the active cell of this row and this column is committed; cells of other
                // rows or columns are left in edit mode untouched.
                UltraGridCell activeCell = column.Layout.ActiveCell;

                if (activeCell != null && activeCell.IsInEditMode && activeCell.Row == this && activeCell.Column == column)
                {
                    // take the current value from the cell and initialize a temp value for cell comparison so
                    // that we do not need to exit the cell edit mode
                    bool exitEditMode = true;
                    activeCell.CommitEditValue(ref exitEditMode, true);
                }
            }
            
            ColumnFiltersCollection colFilters = this.ColumnFilters;
            // Uses the non-allocating lookup, so a column never given a value or operator in the
            // filter row is not processed.
            ColumnFilter origColumnFilter = colFilters.HasColumnFilter(column) ? colFilters[column] : null;

            if (null != origColumnFilter)
            {
                // see if either of the cell or operator have been modified since the last applying of the filters
                if (origColumnFilter.filterOperandModifiedSinceLastApply || origColumnFilter.filterOperatorModifiedSinceLastApply)
                {
                    // get the operator value
                    object operatorValue = this.GetOperatorValue(column);

                    // get the current cell value
                    object operandValue = this.GetCellValue(column);

                    // With the column-editor operand style, the comparison value comes from the
                    // band helper and replaces the raw cell value read above.
                    if ( FilterOperandStyle.UseColumnEditor == column.FilterOperandStyleResolved )
                    {
                        operandValue = UltraGridBand.GetValueForFilterComparision( this, column );
                    }

                    // The clone keeps the column and its other settings, but its conditions and
                    // display text are emptied so the result reflects only the current operand and
                    // operator.
                    ColumnFilter newColumnFilter = origColumnFilter.Clone();
                    newColumnFilter.FilterConditions.Clear();
                    newColumnFilter.displayTextOverride = null;

                    // convert the operator value to a comparison operator
                    FilterComparisionOperator filterComparisonOperator;

                    // a filter condition is only added if the operand is neither null nor DBNull
                    if (operandValue != null && System.DBNull.Value != operandValue)
                    {
                        // A Custom operator is mapped to the column's default operator here, so
                        // the condition below always gets a concrete comparison.
                        filterComparisonOperator = UltraGridFilterRow.GetComparisionOperatorFromOperatorValue(column, operatorValue);
                        string operandString = operandValue.ToString();
                        // The blank and non-blank entries are recognised by string comparison of
                        // the operand's text and swapped for the shared blank and non-blank
                        // condition objects.
                        if (GridUtils.IsSameString(UltraGridBand.FilterBlanks, operandString) ||
                            GridUtils.IsSameString(UltraGridBand.FilterNonBlanks, operandString))
                        {
                            // blank and non-blank values each get their own filter condition
                            operandValue = GridUtils.IsSameString(UltraGridBand.FilterBlanks, operandString) ? FilterCondition.BlankCellValue : FilterCondition.NonBlankCellValue;

                            // these operands can only be used with the "equals" or "not equals" operators
                            if (FilterComparisionOperator.Equals != filterComparisonOperator && FilterComparisionOperator.NotEquals != filterComparisonOperator)
                            {
                                // set the comparison operator 
                                filterComparisonOperator = FilterComparisionOperator.Equals;
                                // Writing the operator back raises the operator flag and updates
                                // the operator cell, so the UI shows Equals after the operator was
                                // forced to it.
                                this.SetOperatorValue(column, filterComparisonOperator); 
                            }
                        }
                        else if (UltraGridBand.FilterErrors.Equals(operandString) ||
                                 UltraGridBand.FilterNonErrors.Equals(operandString))
                        {
                            // The constructor argument is true for the errors entry and false for
                            // the non-errors entry. This match uses Equals rather than
                            // IsSameString as above.
                            operandValue = new DataErrorFilterCondition(UltraGridBand.FilterErrors.Equals(operandString));

                            // these operands can only be used with the "equals" or "not equals" operators
                            if (FilterComparisionOperator.Equals != filterComparisonOperator && FilterComparisionOperator.NotEquals != filterComparisonOperator)
                            {
                                // set the comparison operator 
                                filterComparisonOperator = FilterComparisionOperator.Equals;
                                this.SetOperatorValue(column, filterComparisonOperator); 
                            }
                        }

                        // If adding the condition throws, the method returns early: the original
                        // filter is untouched and both modified flags stay set.
                        try
                        {
                            // Three operand kinds: a FilterCondition is added as is; a
                            // ColumnFilter replaces the clone's conditions with its own; any other
                            // value becomes one condition from the operator and operand, e.g.
                            // Equals with 5 gives a single "equals 5" condition.
                            if (operandValue is FilterCondition)
                                newColumnFilter.FilterConditions.Add((FilterCondition)operandValue);
                            else if (operandValue is ColumnFilter)
                            {
                                // replace any existing conditions with those of the operand filter
                                ColumnFilter cf = operandValue as ColumnFilter;
                                newColumnFilter.InitializeFrom(cf);
                            }
                            else
                                newColumnFilter.FilterConditions.Add(filterComparisonOperator, operandValue);
                        }
                        catch ( Exception )
                        {
                            // an operand that cannot be used leaves the filters unchanged
                            return;
                        }
                    }

                    // now add the current filter to the columns filters
                    RowsCollection rows = this.GetRowsCollection();
                    // The helper returns true only when it has copied the new filter into the
                    // original. So the block below runs after a successful apply. When the filters
                    // were equal or an event cancelled, the flags stay set.
                    bool filtersChanged = false == UltraGridFilterRow.ApplyNewFiltersHelper(origColumnFilter, newColumnFilter, this, rows);

                    if (!filtersChanged)
                    {
                        // a filter condition or column filter operand keeps the cell text as its display text
                        if (operandValue is FilterCondition || operandValue is ColumnFilter)
                        {
                            // Keeping the cell text as display text makes GetCellValue return the
                            // filter itself and GetOperatorValue return Custom, so the cell keeps
                            // showing what the user picked.
                            origColumnFilter.displayTextOverride = this.GetCellText(column);
                        }
                        else
                        {
                            // A plain value needs no override; the value and operator are derived
                            // again from the single condition.
                            origColumnFilter.displayTextOverride = null;
                        }

                        // reset the filter value modified flags
                        origColumnFilter.ClearEditModeInfo();

                        // indicate that we need to reset the isDataChanged flags
                        this.UpdateRowDataChangedHelper();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the data-changed flag of every allocated cell whose column has no pending
        /// changes. The row's own flag is cleared only when no column at all still has a pending
        /// operand or operator.
        /// </summary>
        private void UpdateRowDataChangedHelper()
        {
            bool operatorFilterModified = false;

            ColumnEnumerator columns = this.Band.Columns.GetEnumerator();

            while (columns.MoveNext())
            {
                UltraGridColumn column = columns.Current;
                ColumnFilter colFilter = this.GetColumnFilterIfAllocated(column);

                if (null != colFilter)
                {
                    if (colFilter.filterOperandModifiedSinceLastApply || colFilter.filterOperatorModifiedSinceLastApply)
                    {
                        operatorFilterModified = true;
                        // A column with pending changes keeps its cell's data-changed flag, and
                        // the row keeps its flag too.
                        continue;
                    }
                }

                UltraGridCell cell = this.GetCellIfAllocated(column);

                if ( null != cell )
                {
                    cell.SetDataChanged( false );
                }
            }

            // if none of the cell filters have been modified then clear the IsDataChanged flag
            // for this row.
            if (!operatorFilterModified)
                this.SetDataChanged(false);
        }

        /// <summary>
        /// Converts a stored operator value to the enum. Custom is replaced by the layout's
        /// operator for the column's default, e.g. a Custom value with a default that maps to
        /// Equals yields Equals.
        /// </summary>
        internal static FilterComparisionOperator GetComparisionOperatorFromOperatorValue( UltraGridColumn column, object operatorValue )
        {
            FilterComparisionOperator filterComparisonOperator = FilterCondition.GetFilterComparisonOperator(operatorValue);

            if ( FilterComparisionOperator.Custom == filterComparisonOperator )
            {
                filterComparisonOperator = column.Layout.GetAssociatedFilterComparisionOperator(column.FilterOperatorDefaultValueResolved);
            }

            return filterComparisonOperator;
        }

		/// <summary>
		/// Same conversion applied to the current operator value, so Custom never comes back from
		/// here.
		/// </summary>
		internal FilterComparisionOperator GetOperatorValueAsEnum(UltraGridColumn column)
		{
            return UltraGridFilterRow.GetComparisionOperatorFromOperatorValue( column, this.GetOperatorValue( column ) );
		}

        /// <summary>
        /// Unlike GetColumnFilterIfAllocated, this goes straight to the collection indexer without
        /// a HasColumnFilter check; both setters use it.
        /// </summary>
        internal Infragistics.Win.UltraWinGrid.ColumnFilter GetColumnFilter( UltraGridColumn column )
        {
            return this.ColumnFilters[column];
        }

        internal Infragistics.Win.UltraWinGrid.ColumnFilter GetColumnFilterIfAllocated(UltraGridColumn column)
        {
            ColumnFiltersCollection colFilters = this.ColumnFilters;
            return colFilters.HasColumnFilter(column) ? colFilters[column] : null;
        }

        /// <summary>
        /// Any operand style other than Disabled or None allows the operand cell to be edited.
        /// </summary>
        internal static bool IsOperandEditable(UltraGridColumn column)
		{
            FilterOperandStyle style = column.FilterOperandStyleResolved;
			if (FilterOperandStyle.Disabled != style && FilterOperandStyle.None != style)
                return true;
			else
				return false;
		}

        /// <summary>
        /// Used to retrieve the ValueListItem associated with an operator value
        /// </summary>
        internal ValueListItem GetOperatorValueListItem(FilterComparisionOperator filterComparisonOperator)
        {
            // GetText fills in the index of the matching item through the ref argument; if it
            // stays -1 or is out of range, null is returned.
            int index = -1;
            ValueList vl = this.Layout.FilterOperatorValueListAll;
            ((IValueList)vl).GetText(filterComparisonOperator, ref index);
            ValueListItem item = (index < 0 || index >= vl.ValueListItems.Count) ? null : vl.ValueListItems[index];
            return item;
        }

        /// <summary>
        /// Used to retrieve the image of the current comparison operator
        /// </summary>
        internal object GetCurrentOperatorImage(UltraGridColumn column)
        {
            // Only an enum operator can be looked up; a null value or an operator with no matching
            // item yields a null image.
            object image = null;
            object currentOperator = this.GetOperatorValue(column);

            if (currentOperator is FilterComparisionOperator)
            {
                FilterComparisionOperator filterComparisonOperator = (FilterComparisionOperator)currentOperator;

                // We need to retrieve a valuelistitem based on the value of the opeator in the filter operator cell
                ValueListItem item = this.GetOperatorValueListItem(filterComparisonOperator);

                // If there's a valuelistitem, get the image from its appearance
                if (item != null)
                    image = item.Appearance.Image;
            }
            return image;
        }

        /// <summary>
        /// Reads the operator shown in the operator cell. While the operator flag is set, the
        /// stored pending value is returned as is, even null. Otherwise, with no conditions, the
        /// stored enum is kept unless it is missing or Custom, in which case the column default is
        /// used. With conditions, a display-text override or two or more conditions give Custom,
        /// and exactly one condition gives its own operator.
        /// </summary>
        internal object GetOperatorValue( UltraGridColumn column )
        {
            ColumnFilter colFilter = this.GetColumnFilterIfAllocated( column );

            object retVal = colFilter != null ? colFilter.filterRowOperatorValue : null;
            if ( null == colFilter || ! colFilter.filterOperatorModifiedSinceLastApply )
            {
                FilterConditionsCollection conditions = null != colFilter ? colFilter.FilterConditions : null;

                if ( null == conditions || conditions.Count == 0 )
                {
                    retVal = ! ( retVal is FilterComparisionOperator ) || FilterComparisionOperator.Custom == (FilterComparisionOperator)retVal
                        ? column.Layout.GetAssociatedFilterComparisionOperator( column.FilterOperatorDefaultValueResolved )
                        : retVal;
                }
                else
                {
                    if ( !string.IsNullOrEmpty( colFilter.displayTextOverride ) )
                        retVal = FilterComparisionOperator.Custom;
                    else if ( 1 == conditions.Count )
                        retVal = conditions[0].ComparisionOperator;
                    else
                        retVal = FilterComparisionOperator.Custom;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Stores the pending operator and raises the operator flag without applying anything;
        /// ApplyFilters later uses and clears it. A column filter must be obtainable for the
        /// column.
        /// </summary>
        internal void SetOperatorValue(UltraGridColumn column, object val)
		{
            ColumnFilter colFilter = this.GetColumnFilter(column);
		    
            colFilter.filterRowOperatorValue = val;
			colFilter.filterOperatorModifiedSinceLastApply = true;
			// Marking the cell as changed lets UpdateRowDataChangedHelper clear the flag again
			// once the change is applied.
			this.Cells[column].SetDataChanged(true);

			this.InvalidateCellAllRegions(column, true, true);

            UltraGridCell cell = this.GetCellIfAllocated( column );
            // An operator editor that is open on this cell is updated as well, so it doesn't keep
            // showing the old operator.
            if ( null != cell && cell.IsInEditMode && column.FilterOperatorEditor.IsInEditMode )
                column.FilterOperatorEditor.Value = val;
		}

        /// <summary>
        /// Height is the larger of the operator button height (18 with no layout) and the operator
        /// font plus padding on both sides, e.g. font 13 with padding 2 gives 17, so an 18 button
        /// wins.
        /// </summary>
        internal int GetIdealOpearatorCellHeight(UltraGridColumn column)
		{
            int operatorFont = this.BandInternal.GetBLOverrideAppearanceFontHeight( 
                UltraGridOverride.OverrideAppearanceIndex.FilterOperatorAppearance,
                StyleUtils.Role.FilterOperator, RoleState.Normal );

			int operatorButtonSize = 
                null != this.Layout ? this.Layout.GetIdealOperatorButtonSize().Height : 18;

            return Math.Max( operatorButtonSize, operatorFont + 2 * this.BandInternal.CellPaddingResolved );
		}

        internal int GetIdealOperandCellHeight( UltraGridColumn column )
        {
            // Takes the larger of the normal and active-filter font heights, so the row keeps its
            // height when filters become active, e.g. 15 and 13 with padding 1 give 17.
            int operandFont = Math.Max(
                this.BandInternal.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearance,
                   StyleUtils.Role.Row, RoleState.FilterRow ),
                this.BandInternal.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceActive,
                    StyleUtils.Role.Row, RoleState.HasActiveFilters ) );
            return operandFont + 2 * this.BandInternal.CellPaddingResolved;
        }

        /// <summary>
        /// Starts with the operand height and raises it to the clear button's height when that
        /// button shows. An operator placed above the operand adds its own height; one placed with
        /// the operand only raises the minimum. Cell spacing and borders are then added on both
        /// sides. Example: operand 17 plus operator above 18 gives 35; spacing 1 gives 37; a border
        /// of 1, counted because spacing is above zero, gives 39.
        /// </summary>
        internal int GetIdealFilterCellHeight( UltraGridColumn column )
        {
			UltraGridBand band = this.BandInternal;

			int height = 
				this.GetIdealOperandCellHeight( column );

			// if the band uses the paired operator/operand layout, compare the larger of the two
			//
            UltraGridLayout layout = band.Layout;
            // With no layout, the vertical scroll bar width of the grid stands in for the button
            // sizes below.
            UltraGridBase grid = layout != null ? layout.Grid : null;

			if ( column.FilterClearButtonVisibleResolved )
				height = Math.Max( height, 
				( layout != null ) ? layout.GetIdealClearButtonSize().Height : ScaledSystemInformation.GetVerticalScrollBarWidth( grid ) );

			FilterOperatorLocation location = column.FilterOperatorLocationResolved;
			if ( location == FilterOperatorLocation.AboveOperand )
			{
				height += this.GetIdealOpearatorCellHeight( column );
			}
			else if ( location == FilterOperatorLocation.WithOperand )
			{
                height = Math.Max( height, 
                    ( layout != null ) ? layout.GetIdealOperatorButtonSize().Height : ScaledSystemInformation.GetVerticalScrollBarWidth( grid ) );
			}

			// include border spacing in our ideal size
			// as well
			//
			int borderSpacing = band.CellSpacingResolved;
			// Spacing is counted once above and once below the cell.
			height += 2 * borderSpacing;

            // Take into account the borders in the row.
            //
            UIElementBorderStyle cellBorderStyle = this.BorderStyleCellResolved;
            // Cell borders are added unless there is no spacing and adjacent borders of this style
            // can merge.
            if ( borderSpacing > 0 || ! band.Layout.CanMergeAdjacentBorders( cellBorderStyle ) )
                height += 2 * band.Layout.GetBorderThickness( cellBorderStyle );

			return height;
        }

        /// <summary>
        /// Raises FilterCellValueChanged with the proposed apply decision and returns whatever the
        /// handler left in ApplyNewFilter. Without a grid the input decision is returned unchanged.
        /// </summary>
        internal bool FireFilterCellValueChangedHelper(UltraGridColumn column, bool applyNewFilters)
        {
            UltraGridBase grid = this.Layout.Grid;

            if (null != grid)
            {
                UltraGridFilterCell filterCell = (UltraGridFilterCell)this.Cells[column];
                FilterCellValueChangedEventArgs e = new FilterCellValueChangedEventArgs(filterCell, applyNewFilters);

                grid.FireCommonEvent(CommonEventIds.FilterCellValueChanged, e, true);

                applyNewFilters = e.ApplyNewFilter;
            }

            return applyNewFilters;
        }

        internal void ClearFilterButtonClickedHelper(UltraGridColumn column, bool applyNewFilters)
        {
            object currentParseValue = this.GetCellValue( column );
            // Edit mode is checked before the value is cleared below.
            UltraGridCell cell = this.GetCellIfAllocated( column );
            bool inEditMode = cell != null ? cell.IsInEditMode : false;
			// Only the pending operand is reset to null and its flag raised; the column's
			// conditions stay as they are until filters are applied.
			this.SetCellValue(column, null);

            // Only fire filter cell value changing events and apply the filters
            // if we are not in edit mode, and tere is a column filter with FilterConditions.
            // Edit mode check is so that we don't raise optimistic events while the
            // user edits the cell - activating the filter row cell should not result in
            // the event firing.
            // 
            bool hasFilterConditions = this.ParentCollection.ColumnFilters.HasColumnFilter(column) &&
                this.ParentCollection.ColumnFilters[column].FilterConditions.Count > 0;

            // While the cell is in edit mode, or when the column had no conditions, the cleared
            // operand is left pending and no event fires.
            if ( !inEditMode && hasFilterConditions )
            {
                applyNewFilters = this.FireFilterCellValueChangedHelper(column, applyNewFilters);

                if ( applyNewFilters )
                {
                    this.ApplyFilters(column, false);
                }
            }
        }

        /// <summary>
        /// A non-null column means a single cell's clear button; null means clearing every column.
        /// Any other edit must end first; if ExitEditModeHelper returns false, nothing is cleared.
        /// </summary>
        internal void OnFilterClearButtonClicked( UltraGridColumn column )
        {
            if ( column != null )
            {
                UltraGridCell activeCell = this.Cells[ column ];
                bool inEditMode = activeCell != null ? activeCell.IsInEditMode : false;

                // When this cell is already editing, its edit mode is kept instead of exiting it,
                // so the clear acts on the open cell.
                if ( inEditMode || this.Layout.ExitEditModeHelper( true, true ) )
                {
                    FilterEvaluationTrigger filterEvaluationTrigger = column.FilterEvaluationTriggerResolved;
                    // Only these two triggers apply right away; under the other triggers the
                    // cleared operand waits for its row or Enter-key trigger.
                    bool applyNewFilters = FilterEvaluationTrigger.OnCellValueChange == filterEvaluationTrigger ||
                        FilterEvaluationTrigger.OnEnterKeyOrLeaveCell == filterEvaluationTrigger;

                    this.ClearFilterButtonClickedHelper( column, applyNewFilters );

                    // After clearing a cell that wasn't being edited, the cell is activated and
                    // put into edit mode so the user can type a new value. Edit mode is entered
                    // only if the activation took effect.
                    if ( !inEditMode && null != activeCell && activeCell.CanEnterEditMode && activeCell.CanBeModified )
                    {
                        activeCell.Activate();

                        if ( activeCell.IsActiveCell )
                        {
                            activeCell.EnterEditMode();
                        }
                    }
                }
            }
            else
            {
                // Exit the active cell edit mode if any.
                if ( this.Layout.ExitEditModeHelper( true, true ) )
                {
                    ColumnFiltersCollection columnFilters = this.ColumnFilters;

                    // Clear each column's filter cell and determine if there were any active filters at all.
                    // 
                    bool hasActiveFilters = false;
                    // Walks the filters by index and skips positions with no allocated filter.
                    for ( int i = 0; i < columnFilters.Count; i++ )
                    {
                        ColumnFilter cf = columnFilters.HasColumnFilter( i ) ? columnFilters[i] : null;
                        if ( null != cf )
                        {
                            // Passing false clears the operand without applying, so the whole row
                            // is applied once below rather than once per column.
                            this.ClearFilterButtonClickedHelper( cf.Column, false );
                            // Clearing only reset the operand, so HasFilterConditions still shows
                            // whether this column was filtering before the clear.
                            if ( cf.HasFilterConditions )
                                hasActiveFilters = true;
                        }
                    }

                    UltraGrid grid = this.Layout.Grid as UltraGrid;
                    RowsCollection rows = this.GetRowsCollection();

                    // The Before and After events fire only on an UltraGrid and only if at least
                    // one column was filtering, with the same rows collection in both.
                    if ( null != grid && hasActiveFilters )
                    {
                        ClearAllFilterButtonClickedEventArgs eArgs = new ClearAllFilterButtonClickedEventArgs( rows );
                        grid.FireEvent( GridEventIds.BeforeClearAllFilterButtonClicked, eArgs );
                    }

                    // One pass over every column turns each cleared operand into an empty filter.
                    this.ApplyFilters();

                    if ( null != grid && hasActiveFilters )
                    {
                        ClearAllFilterButtonClickedEventArgs eArgs = new ClearAllFilterButtonClickedEventArgs( rows );
                        grid.FireEvent( GridEventIds.AfterClearAllFilterButtonClicked, eArgs );
                    }
                }
            }
        }

        /// <summary>
        /// Tooltip for an operand cell, tried in this order: a ColumnFilter operand's display text,
        /// nothing for null or DBNull, the whole filter's text when the operand is the custom-text
        /// marker, otherwise the operator and operand formatted as one condition.
        /// </summary>
        internal string GetCellTooltip( UltraGridColumn column )
        {
            object operand = this.GetCellValue( column );

            // a column filter with its own display text shows that text
            ColumnFilter operandFilter = operand as ColumnFilter;
            if ( null != operandFilter && !string.IsNullOrEmpty( operandFilter.displayTextOverride ) )
                return operandFilter.displayTextOverride;

            if ( null == operand || System.DBNull.Value == operand )
                return null;

            if ( GridUtils.IsSameString( UltraGridBand.FilterCustomText, operand.ToString() ) )
                return this.GetColumnFilter( column ).ToString();

            FilterComparisionOperator filterComparisonOperator = UltraGridFilterRow.GetComparisionOperatorFromOperatorValue( column, this.GetOperatorValue( column ) );
            StringBuilder tooltip = new StringBuilder();
            FilterCondition.ToString( column, tooltip, false, filterComparisonOperator, operand );
            return tooltip.ToString();
        }

        /// <summary>
        /// True only when the column's filter exists and has conditions; pending unapplied values
        /// don't count.
        /// </summary>
        internal bool HasActiveFilters( UltraGridColumn column )
        {
            ColumnFilter colFilter = this.GetColumnFilterIfAllocated( column );
            return null != colFilter && colFilter.HasFilterConditions;
        }

        /// <summary>
        /// Checks the operand against the current operator's pattern rules. A non-enum operator
        /// skips the check. A failure returns false with the thrown exception's message.
        /// </summary>
        internal bool IsFilterCellInputValid( UltraGridColumn column, object operandVal, out string errorMessage )
        {
            errorMessage = null;
            object operatorValue = this.GetOperatorValue( column );

            if ( operatorValue is FilterComparisionOperator )
            {
                try
                {
                    FilterCondition.ValidateSearchPattern( (FilterComparisionOperator)operatorValue, operandVal );
                }
                catch ( Exception e )
                {
                    errorMessage = e.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Overload that doesn't raise FilterCellValueChanged and passes no rows collection.
        /// </summary>
        public static bool ApplyNewFiltersHelper(ColumnFilter origColumnFilter, ColumnFilter newColumnFilter, UltraGridFilterRow filterRow)
        {
            return ApplyNewFiltersHelper(origColumnFilter, newColumnFilter, filterRow, false);
        }

        public static bool ApplyNewFiltersHelper(ColumnFilter origColumnFilter, ColumnFilter newColumnFilter, UltraGridFilterRow filterRow, 
            bool fireFilterCellValueChangedEvent)
        {
            // Overload with no rows collection, so the event args get null rows.
            return ApplyNewFiltersHelper(origColumnFilter, newColumnFilter, filterRow, fireFilterCellValueChangedEvent, null);
        }

        public static bool ApplyNewFiltersHelper(ColumnFilter origColumnFilter, ColumnFilter newColumnFilter, UltraGridFilterRow filterRow, RowsCollection rows)
        {
            // Overload that doesn't raise FilterCellValueChanged, for callers that already decided
            // to apply.
            return ApplyNewFiltersHelper(origColumnFilter, newColumnFilter, filterRow, false, rows);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool ApplyNewFiltersHelper(ColumnFilter origColumnFilter, ColumnFilter newColumnFilter, UltraGridFilterRow filterRow, 
            bool fireFilterCellValueChangedEvent, RowsCollection rows)
        {
            // Returns false without changes when the FilterCellValueChanged handler declines, when
            // the new filter equals the original, or when BeforeRowFilterChanged is cancelled.
            // Otherwise copies the new filter into the original, re-sorts and filters the grid's
            // rows, raises AfterRowFilterChanged and regenerates the active region's rows. With no
            // grid the filter is still copied and true is returned.
            UltraGridColumn column = origColumnFilter.Column;

            if ( null != filterRow && fireFilterCellValueChangedEvent )
            {
                if ( false == filterRow.FireFilterCellValueChangedHelper( column, true ) )
                    return false;
            }

            UltraGridLayout layout = column.Band?.Layout;
            UltraGridBase grid = layout?.Grid;

            // Equal filters end here, before BeforeRowFilterChanged fires, so no event fires for a
            // no-op.
            if ( origColumnFilter.InternalEquals( newColumnFilter ) )
                return false;

            BeforeRowFilterChangedEventArgs e = new BeforeRowFilterChangedEventArgs( newColumnFilter, rows );

            if ( null != grid )
                grid.FireCommonEvent( CommonEventIds.BeforeRowFilterChanged, e );

            if ( e.Cancel )
                return false;

            // The original instance is updated in place, so other code keeps its existing
            // reference to it.
            origColumnFilter.InitializeFrom( newColumnFilter );

            if ( null != grid )
            {
                // Uses the process mode the Before handler left in the args.
                grid.Rows.EnsureSortedAndFilteredHelper( e.ProcessMode, column.Band );

                grid.FireCommonEvent( CommonEventIds.AfterRowFilterChanged, new AfterRowFilterChangedEventArgs( column, origColumnFilter, rows ) );

                // Regenerate the visible rows. If the last row became visible, scroll back so that
                // the region stays filled.
                //
                RowScrollRegion rsr = layout.ActiveRowScrollRegion;
                // Regeneration is done only when there is an active region, at least one visible
                // row and nonzero scroll bounds.
                if ( null != rsr && layout.Rows.VisibleRowCount > 0 && 0 != layout.ScrollBounds )
                {
                    UltraGridRow firstRowBeforeRowsVisibilityChanged = rsr.FirstRow;

                    // Visible rows are rebuilt because filtering can change which rows remain.
                    rsr.SetDestroyVisibleRows( );
                    rsr.RegenerateVisibleRows( );

                    // After filtering the last row can be visible while earlier rows are scrolled
                    // off, leaving space below it. The region is scrolled to the first visible row
                    // to fill it. If even that doesn't bring the last row into view, the previous
                    // first row is put back.
                    if ( rsr.IsLastScrollableRowVisible() && !rsr.IsFirstScrollableRowVisible() )
                    {
                        rsr.FirstRow = layout.Rows.GetFirstVisibleRow();
                        rsr.SetDestroyVisibleRows( );
                        rsr.RegenerateVisibleRows( false );

                        // If the last row is still not visible, then 
                        // restore the previous first row.
                        //
                        if ( !rsr.IsLastScrollableRowVisible() )
                        {
                            rsr.FirstRow = firstRowBeforeRowsVisibilityChanged;
                            rsr.SetDestroyVisibleRows();
                        }
                    }
                }

                // Keep an active filter row in view.
                //
                if ( null != filterRow && null != rsr && filterRow.IsActiveRow )
                    rsr.ScrollRowIntoView( filterRow, false, true );
            }

            return true;
        }

        #endregion //Internal Methods
        
        #region Private/Internal Methods

        /// <summary>
        /// Rows collection handed to the filter-change events. It is the parent collection only
        /// when this row belongs to the root collection or the band filters sibling rows only;
        /// otherwise null.
        /// </summary>
        private RowsCollection GetRowsCollection()
        {
            // if this row is in the root rows collection or the band filters sibling rows only,
            // use the row's parent collection. Otherwise use null.
            return this.ParentCollection.IsRootRowsCollection ||
                this.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly
                ? this.ParentCollection : null;
        }

        internal override Activation GetResolvedCellActivation( UltraGridColumn column )
        {
            // An operand cell can be edited unless its operand style is Disabled or None; it is
            // never just activatable.
            return IsOperandEditable( column ) ? Activation.AllowEdit : Activation.Disabled; 
        }

        #region Base Overrides

        /// <summary>
        /// Returns the cell value for the specified column.
        /// </summary>
        /// <param name="column">The column for which to retrieve the cell's value.</param>
        public override object GetCellValue(UltraGridColumn column)
        {
            // Reads the operand shown in the cell. A non-null pending operand is returned as is. A
            // null operand with its flag set stays null, since the user cleared it. Otherwise: no
            // conditions give DBNull, a display-text override gives the ColumnFilter itself, one
            // condition gives its compare value, and several give the custom text, e.g. "greater
            // than 5" and "less than 10" together show the custom text.
            ColumnFilter colFilter = this.GetColumnFilterIfAllocated(column);
            object retVal = colFilter != null ? colFilter.filterRowOperandValue : null;

            if ( null == retVal )
            {
                if ( null != colFilter && colFilter.filterOperandModifiedSinceLastApply )
                    return retVal;

                FilterConditionsCollection conditions = colFilter != null ? colFilter.FilterConditions : null;
                if ( null == conditions || conditions.Count == 0 )
                {
                    retVal = System.DBNull.Value;
                }
                else
                {
                    // with more than one condition, just return the custom text
                    //
                    if ( null != colFilter && !string.IsNullOrEmpty( colFilter.displayTextOverride ) )
                        retVal = colFilter;
                    else if ( 1 == conditions.Count )
                        retVal = conditions[0].CompareValue;
                    else
                        retVal = UltraGridBand.FilterCustomText;
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Stores the pending operand and raises its flag without filtering; ApplyFilters later
        /// uses it. Always returns true.
        /// </summary>
        internal override bool SetCellValue(UltraGridColumn column, object val, bool suppressErrorMessagePrompt, bool throwExceptionOnError)
        {
            ColumnFilter colFilter = this.GetColumnFilter(column);

            colFilter.filterRowOperandValue = val;
            colFilter.filterOperandModifiedSinceLastApply = true;
			this.Cells[column].SetDataChanged(true);

            this.InvalidateCellAllRegions(column, true, true);

            UltraGridCell cell = this.GetCellIfAllocated( column );
            // The editor is not updated while the cell is committing its own edit value, so a
            // value coming from that editor isn't written back into it.
            if ( null != cell && !cell.InCommitEditValue && cell.IsInEditMode && 
                column.FilterOperandEditor.IsInEditMode )
                column.FilterOperandEditor.Value = val;

            return true;
        }

        internal override UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                // Row borders come from the band's filter-row border setting rather than the
                // regular row setting.
                return this.BandInternal.BorderStyleFilterRowResolved; 
            }
        }

        /// <summary>
        /// The border style for the row
        /// </summary>
        public override UIElementBorderStyle BorderStyleCellResolved
        {
            get
            {
                // Cell borders come from the band's filter-cell setting; GetIdealFilterCellHeight
                // uses this style for its border allowance.
                return this.BandInternal.BorderStyleFilterCellResolved;
            }
        }

		/// <summary>
        /// The height (in pixels) of the row's auto-preview window, or 0 if the row does not support auto-previews.
        /// </summary>
        public override int AutoPreviewHeight { get { return 0; } }

		#endregion // Base Overrides

        #endregion // Private/Internal Methods

        #region Non-Public Base Overrides

        /// <summary>
        /// Indicates whether the row represents a filter row.
        /// </summary>
        public override bool IsFilterRow
        {
            // Always true for this row type.
            get { return true; }
        }

        internal override UltraGridCell CreateCell( UltraGridColumn column )
        {
            // Each cell of this row is a filter cell; FireFilterCellValueChangedHelper relies on
            // that cast.
            return new UltraGridFilterCell( this.Cells, column );
        }

        internal override bool IsUIElementCompatible( UIElement parent, UIElement elem )
        {
            // Only a FilterRowUIElement can display this row.
            return elem as FilterRowUIElement != null;
        }

        internal override bool HasSameContext( UIElement parent, UIElement elem )
        {
            // An element matches only when it is a filter row element whose context row is this
            // exact row.
            FilterRowUIElement e = elem as FilterRowUIElement;

            if ( e != null )
                return this == e.contextRow;
            else
                return false;
        }

        internal override int RowSelectorExtentResolved
        {
            get 
            {
                // AdjustUIElementRect on an empty rectangle makes its width minus the group-by
                // indent, so the extent shrinks by that indent: extent 20 with indent 8 gives 12.
                // Without the indent the extent is unchanged.
                int width = this.BandInternal.RowSelectorExtent;
				Rectangle tempRect = Rectangle.Empty;
                this.AdjustUIElementRect( ref tempRect );
                width += tempRect.Width; 

                return width;
            }
        }

		internal override void AdjustUIElementRect( ref Rectangle elemRect )
		{
            // Only for a group-by rows collection outside a multi-band view, where the filter row
            // is moved right by the group-by indent and narrowed by the same amount.
            if ( this.ParentCollection.IsGroupByRows && !this.Layout.ViewStyleImpl.IsMultiBandDisplay )
            {
                int indent = this.BandInternal.CalcGroupByRowIndent( this.ParentCollection );

                elemRect.X += indent;
                elemRect.Width -= indent;
            }
		}

        internal override UIElement CreateRowUIElement( UIElement parent )
        {
            // Paired with IsUIElementCompatible, which accepts only this element type.
            return new FilterRowUIElement( parent );
        }

        internal override void InitializeUIElement( UIElement elem )
        {
            FilterRowUIElement fre = ( FilterRowUIElement )elem;
            // Binds the element to this row, which is what HasSameContext checks later.
            fre.InitializeRow(this);
        }

        internal override GridEmbeddableEditorOwnerInfoBase GetEditorOwnerInfo( UltraGridColumn column )
        {
            // Filter cells use the column's operand editor owner info, not the data cell's.
            return column.FilterOperandEditorOwnerInfo;
        }

        /// <summary>
		/// Returns the editor to be used for the specified column.
		/// </summary>
		/// <param name="column">The column for which to resolve the editor</param>
		/// <returns>The resolved editor.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override EmbeddableEditorBase GetEditorResolved(UltraGridColumn column)
        {
			UltraGridCell cell = this.GetCellIfAllocated( column );
			// An allocated cell's resolved editor wins; otherwise the column's operand editor is
			// used.
			return null != cell ? cell.EditorResolved : column.FilterOperandEditor;
        }

        /// <summary>
        /// Returns the value list used to populate the drop-down list in the filter cell.
        /// </summary>
        /// <param name="column">Column associated with the operand</param>
        public override IValueList GetValueListResolved( UltraGridColumn column )
        {
            // The value list can be specified on A) a cell basis, B) the column level,
            // C) on the UltraGrid or D) none at all.

            UltraGridCell cell = this.GetCellIfAllocated( column );

            // First check for a valuelist at the cell level
            if (null != cell && null != cell.ValueList)
				return cell.ValueList;

            // With the column-editor style the column's own value list is used, after a cell-level
            // list.
            if ( FilterOperandStyle.UseColumnEditor == column.FilterOperandStyleResolved )
            {
                return column.ValueList;
            }

			// Otherwise the grid's filter drop-down supplies the list; with no grid there is none.
			if ( this.Layout.Grid != null )
                return this.Layout.Grid.FilterDropDown;

            return null;
        }

        /// <summary>
        /// When this row loses activation, pending values are applied for columns whose trigger is
        /// on leaving the row.
        /// </summary>
        internal override void OnActiveStateChanged( bool activated )
        {
            base.OnActiveStateChanged( activated );

            // if we are being deactivated, then check if any of the FilterCellValueChanged columns' filter
            // evaluation trigger is OnLeaveRow, and apply the filters if so
            if ( !activated && !this.Disposed )
            {
                // ApplyFilters() handles every column, including those with other triggers, and
                // runs once for each matching column. Columns applied successfully on an earlier
                // pass have their flags cleared and are skipped on later passes.
                ColumnEnumerator enumerator = this.Band.Columns.GetEnumerator( );
                while ( enumerator.MoveNext( ) )
                {
                    UltraGridColumn column = enumerator.Current;

                    FilterEvaluationTrigger trigger = column.FilterEvaluationTriggerResolved;

                    if ( trigger == FilterEvaluationTrigger.OnLeaveRow ||
                        trigger == FilterEvaluationTrigger.OnEnterKeyOrLeaveRow )
                    {
                        this.ApplyFilters( );
                    }
                }
            }
        }

        internal override FixedRowStyle FixedResolvedLocation
        {
            get 
            { 
                // The filter row is fixed at the top wherever the collection supports fixed rows.
                return this.ParentCollection.SupportsFixedRows ? FixedRowStyle.Top : FixedRowStyle.Default; 
            }
        }
        
        internal override bool HasSpecialRowSeparatorBefore
        {
            get
            {
                // Never draws a separator above the filter row.
                return false;
            }
        }

        internal override bool HasSpecialRowSeparatorAfter
        {
            get
            {
                // A separator is drawn below only when the band's resolved separator flags include
                // the FilterRow bit.
                return 0 != ( (int)SpecialRowSeparator.FilterRow & (int)this.BandInternal.GetSpecialRowSeparatorResolved( this ) ); 
            }
        }

        internal override int RowSpacingBeforeResolvedBase
        {
        	get 
			{
				// A negative row spacing means unset, so the band's filter-row default is used.
				int val = this.RowSpacingBefore;
				if ( val < 0 )
					val = this.BandInternal.FilterRowSpacingBeforeDefault;

				return val;
			}
        }

        internal override int RowSpacingAfterResolvedBase
        {
            get 
			{
				// Same rule after the row: negative falls back to the band's filter-row default.
				int val = this.RowSpacingAfter;
				if ( val < 0 )
					val = this.BandInternal.FilterRowSpacingAfterDefault;

				return val;
			}
        }
    
        /// <summary>
        /// it returns true when FilterUIType is not FilterRow for BandInternal or
        /// if all columns disallow filtering. 
        /// And it overrides base class Hidden property.
        /// </summary>
        public override bool Hidden
        {
            // Hidden when the base says so, when the band's filter UI is not the filter row, or
            // when no column can be filtered.
            get
            {
                if ( base.Hidden )
                    return true;

                if ( FilterUIType.FilterRow != this.BandInternal.FilterUITypeResolved )
                    return true;

                return this.BandInternal.AllColumnsDisallowFilteringResolved;
            }
        }

        internal static bool GetHiddenHelper( UltraGridFilterRow filterRow, UltraGridBand band )
        {
            // With no filter row instance, only the band's all-columns check decides.
            return null == filterRow ? band.AllColumnsDisallowFilteringResolved : filterRow.Hidden;
        }

        /// <summary>
        /// True only when the band has at least one column and every column has operand style None
        /// or disallows row filtering. An empty band gives false. The loop stops at the first
        /// column that can be filtered.
        /// </summary>
        internal static bool AllColumnsDisallowFilteringHelper( UltraGridBand band )
        {
            ColumnsCollection cols = band.Columns;
            int count = cols.Count;
            bool result = count > 0;

            for ( int i = 0; result && i < count; i++ )
            {
                UltraGridColumn column = cols[ i ];
				result = FilterOperandStyle.None == column.FilterOperandStyleResolved 
					|| DefaultableBoolean.False == column.AllowRowFilteringResolved;
            }

            return result;
        }

        internal override string RowPromptResolved
        {
            get
            {
                string val = this.BandInternal.FilterRowPromptResolved;
                // The prompt is shown only when the band defines non-empty text and the row has no
                // filters.
                return null == val || 0 == val.Length || this.HasFilters ? null : val;
            }
        }

        internal override bool IsCellHidden(UltraGridColumn column)
        {
            UltraGridCell cell = this.GetCellIfAllocated(column);
            // An allocated cell decides for itself; otherwise the cell is hidden only when its
            // column's operand style is None.
            return cell == null ? 
                FilterOperandStyle.None == column.FilterOperandStyleResolved : 
                cell.Hidden;
        }

        /// <summary>
        /// Row layout mode uses the layout's preferred height; otherwise the tallest ideal filter
        /// cell across all band columns is taken. Row borders on both sides are then added, and the
        /// result is never below the base height.
        /// </summary>
        internal override int BaseHeight
        {
            get
            {
                int height = 0;

                // Row layout functionality
                //
                if ( BandInternal.UseRowLayoutResolved )
                {
                    height = this.RowAutoSizeLayoutManagerHolder.RowLayoutPreferredSize.Height;
                }
                else
                {
                    for ( int i = 0; i < this.BandInternal.Columns.Count; i++ )
                    {
                        height = Math.Max(height, this.GetIdealFilterCellHeight(this.BandInternal.Columns[i]));
                    }
                }

                height += 2 * this.Layout.GetBorderThickness(this.BorderStyleResolved);

				height = Math.Max(height, base.BaseHeight);

                return height;
            }
        }

        // Row layout functionality
        //
        internal override LayoutManagerBase LayoutManager
        {
            get 
            {
                // Row layout arrangement comes from the same holder that supplies the preferred
                // height used by BaseHeight.
                return this.RowAutoSizeLayoutManagerHolder.RowLayoutManager; 
            }
        }

        /// <summary>
        /// Indicates whether the row represents a card item.
        /// </summary>
        public override bool IsCard
        {
            get
            {
                // Always false for this row type.
                return false;
            }
        }

        #endregion // Non-Public Base Overrides

        internal bool RowSelectorHasClearButton
        {
            get
            {
                FilterClearButtonLocation location = this.BandInternal.FilterClearButtonLocationResolved;
                // The row selector shows a clear button when the band places clear buttons on the
                // row, alone or together with the cells.
                return FilterClearButtonLocation.Row == location || FilterClearButtonLocation.RowAndCell == location;
            }
        }
    }
}
