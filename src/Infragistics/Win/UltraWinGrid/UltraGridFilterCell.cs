namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.ComponentModel;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win;

    /// <summary>
    /// UltraGrid FilterCell Class.
    /// </summary>
    public class UltraGridFilterCell : UltraGridCell
    {
        private EmbeddableEditorBase lastHookedOperatorEditor;
        private ColumnFilter initialCellValue;

        internal UltraGridFilterCell(CellsCollection cells, UltraGridColumn column)
          : base(cells, column)
        {
        }

        internal UltraGridFilterRow FilterRow
        {
            get
            {
                return (UltraGridFilterRow)this.Row;
            }
        }

        internal ColumnFilter ColumnFilter
        {
            get
            {
                return this.FilterRow.GetColumnFilter(this.Column);
            }
        }

        /// <summary>
        /// Applies the filters of the cell's column.
        /// </summary>
        public void ApplyFilters()
        {
            // Applies filters for this column only, with true passed through to the filter row.
            this.FilterRow.ApplyFilters(this.Column, true);
        }

        /// <summary>
        /// Determines the value of the Value property of the cell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object Value
        {
            get
            {
                return this.Row.GetCellValue(this.Column);
            }

            set
            {
                this.Row.SetCellValue(this.Column, value);
            }
        }

        /// <summary>
        /// Determines whether the cell is displayed or not.
        /// </summary>
        public override bool Hidden
        {
            get
            {
                // if the FilterOperandStyle is None, the filter cell is hidden
                if (FilterOperandStyle.None == this.Column.FilterOperandStyleResolved)
                    return true;

                return base.Hidden;
            }
            set
            {
                base.Hidden = value;
            }
        }

        internal override Infragistics.Win.UltraWinGrid.Activation ActivationResolvedInternal
        {
            get
            {
                // This reads the resolved FilterOperandStyle, the same value that Hidden uses.
                if (FilterOperandStyle.Disabled == this.Column.FilterOperandStyleResolved)
                    return Infragistics.Win.UltraWinGrid.Activation.Disabled;

                return base.ActivationResolvedInternal;
            }
        }

        internal override bool CanBeModified
        {
            get
            {
                // Anything other than AllowEdit, including ActivateOnly, makes the cell read-only.
                if (ActivationResolvedInternal != Infragistics.Win.UltraWinGrid.Activation.AllowEdit)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Filter cells always resolve to Nullable.Nothing, whatever the column setting.
        /// </summary>
        internal override Nullable NullableResolved
        {
            get
            {
                return Nullable.Nothing;
            }
        }

        /// <summary>
        /// Handles value changes of both the operand cell and the hooked operator editor; both feed
        /// the same apply logic.
        /// </summary>
        internal override void CellChangeHelper(object sender, EventArgs ev)
        {
            // Changes outside edit mode are ignored.
            if (!this.IsInEditMode)
                return;

            EmbeddableEditorBase editor = this.Column.FilterOperatorEditor;
            // The operator is written to the filter row only from a valid value of an operator
            // editor that is in edit mode, so partial input is ignored.
            if (editor != null && editor.IsInEditMode && editor.IsValid == true)
                this.FilterRow.SetOperatorValue(this.Column, editor.Value);

            base.CellChangeHelper(sender, ev);
            // Marked as changed after the base handler so the filter row sees the new value as
            // pending.
            this.SetDataChanged(true);

            // check if we are supposed to apply the filter here
            //
            FilterEvaluationTrigger trigger = this.Column.FilterEvaluationTriggerResolved;
            bool shouldApplyFilter = FilterEvaluationTrigger.OnCellValueChange == trigger;

            // if the editor is dropped down and the custom item was selected,
            // return because the custom filter dialog handles the filters
            //
            EmbeddableEditorBase editorDD = this.EditorResolved;
            if (editorDD != null && editorDD.IsInEditMode && editorDD.SupportsDropDown && editorDD.IsDroppedDown)
            {
                bool customItemSelected;
                this.OnOperandSelected(out customItemSelected);
                if (customItemSelected)
                    return;
            }

            // The filter row's value-changed event may override the trigger-based decision on
            // whether to apply now.
            shouldApplyFilter = this.FilterRow.FireFilterCellValueChangedHelper(this.Column, shouldApplyFilter);

            if (shouldApplyFilter)
            {
                // Passed by ref to CommitEditValue; filters are applied only when the commit
                // succeeds.
                bool hasChangesAddedOrDeleted = true;

                // commit the editor's value before applying the filters
                if (editorDD != null && editorDD.IsInEditMode && this.CommitEditValue(ref hasChangesAddedOrDeleted, false, true))
                {
                    // Applies the filter row's filters once the commit succeeds.
                    this.FilterRow.ApplyFilters(false);
                }
            }
        }

        internal override void OnAfterCellEnterEditMode()
        {
            base.OnAfterCellEnterEditMode();

            // Store the filter as it was before the user starts editing it.
            // 
            this.initialCellValue = this.FilterRow.GetColumnFilter(this.Column);
            if (null != this.initialCellValue)
                this.initialCellValue = this.initialCellValue.Clone();

            UIElement filterOperatorUIElement;
            // After we enter the cell's edit mode, we'll also enter the operator editor's edit
            // mode.
            //
            filterOperatorUIElement = this.GetUIElement(false)?.GetDescendant(typeof(FilterOperatorUIElement));

            EmbeddableUIElementBase operatorUIElement = filterOperatorUIElement == null
                ? null
                : CellUIElementBase.FindEmbeddableUIElement(filterOperatorUIElement.ChildElements, false);

            EmbeddableEditorBase operatorEditor = this.Column.FilterOperatorEditor;

            if (operatorUIElement is EmbeddableUIElementBase operatorEmbeddableUIElement &&
                operatorEditor != null &&
                operatorEditor == operatorEmbeddableUIElement.Editor &&
                !operatorEmbeddableUIElement.Disposed)
            {
                GridEmbeddableEditorOwnerInfoBase ownerInfo = this.Column.FilterOperatorEditorOwnerInfo;

                // Set before entering edit mode so the owner info skips its usual
                // before-enter-edit-mode handling for this nested entry; the finally block always
                // resets it, even if EnterEditMode throws.
                ownerInfo.dontHandleOnBeforeEnterEditMode = true;
                try
                {
                    operatorEditor.EnterEditMode(operatorEmbeddableUIElement);
                }
                finally
                {
                    // Events are hooked only when the editor actually reached edit mode, so a
                    // refused entry leaves nothing subscribed.
                    if (operatorEditor.IsInEditMode)
                    {
                        this.HookOperatorEditor(operatorEditor);
                    }

                    ownerInfo.dontHandleOnBeforeEnterEditMode = false;
                }
            }
        }

        internal override void OnAfterCellExitEditMode()
        {
            base.OnAfterCellExitEditMode();

            // After we exit the cell's edit mode, we'll just exit the operator editor's edit
            // mode, if it's in edit mode.
            //
            EmbeddableEditorBase operatorEditor = this.Column.FilterOperatorEditor;
            if (operatorEditor != null)
            {
                if (operatorEditor.IsInEditMode)
                    operatorEditor.ExitEditMode(true, true);
            }

            ColumnFilter filter = this.FilterRow.GetColumnFilter(this.Column);

            // If the edit operation is being cancelled, restore the filter to the state
            // it had before the user started editing it.
            // 
            if (null != this.initialCellValue)
            {
                // The snapshot is restored only when the edit is being cancelled; it is cleared
                // either way so a later exit cannot restore stale state.
                if (this.Layout.CancellingEditOperationFlag == true && null != filter)
                    filter.InitializeFrom(this.initialCellValue);

                this.initialCellValue = null;
            }

            // if we need to apply the filter OnCellValueChange, clear the edit mode info here
            //
            if (null != filter)
            {
                FilterEvaluationTrigger trigger = this.Column.FilterEvaluationTriggerResolved;
                // With OnCellValueChange the filter has already been applied during editing, so
                // the edit-mode info is dropped on exit.
                if (FilterEvaluationTrigger.OnCellValueChange == trigger)
                    filter.ClearEditModeInfo();
            }

            UltraGridBase grid = this.Layout.Grid;
            // if a filter drop down is up, clear the value list
            if (grid.HasFilterDropDown)
                grid.FilterDropDown.ValueListItems.Clear();
        }

        /// <summary>
        /// Only one operator editor is remembered; UnhookOperatorEditor removes the handlers from
        /// exactly that instance.
        /// </summary>
        internal void HookOperatorEditor(EmbeddableEditorBase editor)
        {
            this.lastHookedOperatorEditor = editor;

            // Leaving edit mode unhooks the editor, so handlers are not left attached to a shared
            // column editor across cells.
            editor.AfterExitEditMode += new EventHandler(this.OnOperatorEditorAfterExitEditMode);
            editor.ValueChanged += new EventHandler(this.CellChangeHelper);
            editor.AfterCloseUp += new EventHandler(this.OnOperatorDropDownCloseUp);

            // hook into the drop down button if it has one
            //
            Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase editorButton = editor as Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase;
            if (null != editorButton)
                editorButton.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnOperatorEditorButtonClicked);
        }

        /// <summary>
        /// Safe to call repeatedly: the stored editor is cleared, so a second call does nothing.
        /// </summary>
        internal void UnhookOperatorEditor()
        {
            if (this.lastHookedOperatorEditor != null)
            {
                this.lastHookedOperatorEditor.AfterExitEditMode -= new EventHandler(this.OnOperatorEditorAfterExitEditMode);
                this.lastHookedOperatorEditor.ValueChanged -= new EventHandler(this.CellChangeHelper);
                this.lastHookedOperatorEditor.AfterCloseUp -= new EventHandler(this.OnOperatorDropDownCloseUp);

                // unhook from the drop down button if it has one
                //
                Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase editorButton = this.lastHookedOperatorEditor as Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase;
                if (null != editorButton)
                    editorButton.EditorButtonClick -= new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnOperatorEditorButtonClicked);

                this.lastHookedOperatorEditor = null;
            }
        }

        /// <summary>
        /// Operator Editor button click event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOperatorEditorButtonClicked(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // make sure this is one of our editors
            //
            if (null != this.lastHookedOperatorEditor && this.IsInEditMode && this.lastHookedOperatorEditor.IsInEditMode)
            {
                if (this.lastHookedOperatorEditor.SupportsDropDown)
                {
                    this.lastHookedOperatorEditor.DropDown();
                }
            }
        }

        /// <summary>
        /// Detaches from the shared operator editor as soon as it leaves edit mode.
        /// </summary>
        void OnOperatorEditorAfterExitEditMode(object sender, EventArgs e)
        {
            this.UnhookOperatorEditor();
        }

        /// <summary>
        /// Event raised by the combo editor after it is closed up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOperatorDropDownCloseUp(object sender, EventArgs e)
        {
            EmbeddableEditorBase editorDD = this.EditorResolved;

            // if we're still in edit mode and the grid has focus, reset focus
            //
            if (null != editorDD && this.IsInEditMode && editorDD.IsInEditMode && this.Layout.Grid.ContainsFocus)
            {
                editorDD.Focus();
            }
        }

        internal void OnOperandSelectionChanged(object sender, EventArgs e)
        {
            bool customItemSelected;
            this.OnOperandSelected(out customItemSelected);
        }

        /// <summary>
        /// customItemSelected is true only when the Custom text is chosen from an open drop-down
        /// and the dialog path is taken.
        /// </summary>
        private void OnOperandSelected(out bool customItemSelected)
        {
            customItemSelected = false;

            EmbeddableEditorBase editorDD = this.EditorResolved;

            if (null == editorDD || editorDD.IsInEditMode == false)
                return;

            if (GridUtils.IsSameString(editorDD.CurrentEditText, UltraGridBand.FilterCustomText)
                && editorDD.SupportsDropDown)
            {
                if (editorDD.IsDroppedDown)
                {
                    // Reports to the caller that the custom filter dialog now owns this change, so
                    // CellChangeHelper returns without applying filters itself.
                    customItemSelected = true;

                    // clear the initial value so we don't reset it when exiting edit mode
                    //
                    this.initialCellValue = null;

                    // exit edit mode before showing the custom filter dialog
                    //
                    this.ExitEditMode(true, false);

                    // Exit was refused, so the dialog is not shown.
                    if (this.IsInEditMode)
                        return;

                    ColumnFilter columnFilter = this.FilterRow.GetColumnFilter(this.Column);

                    if (null == columnFilter)
                        return;

                    // clone existing column filter here to pass to the dlg
                    ColumnFilter columnFilterForDlg = columnFilter.Clone();

                    bool result = ColumnHeader.RowFilterDropDownOwner.ShowCustomFilterDialogHelper(columnFilterForDlg, this.Row.ParentCollection);

                    // if the dialog was not confirmed, leave the filters as they are
                    //
                    if (!result)
                        return;

                    // The parent collection is passed as owner for root rows and for non-root rows
                    // in SiblingRowsOnly mode; any other case passes null.
                    RowsCollection owner = ((false == this.FilterRow.ParentCollection.IsRootRowsCollection &&
                        this.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly) ||
                        this.FilterRow.ParentCollection.IsRootRowsCollection)
                        ? this.FilterRow.ParentCollection
                        : null;

                    bool changed = UltraGridFilterRow.ApplyNewFiltersHelper(columnFilter, columnFilterForDlg, this.FilterRow, owner);

                    if (!changed)
                        return;

                    // call ClearEditModeInfo to expire the info from before the dlg was shown
                    //
                    columnFilter.ClearEditModeInfo();
                }
                else
                {
                    // check if the currently selected item was Custom...
                    ValueList vl = this.ValueListResolved as Infragistics.Win.ValueList;
                    if (null != vl)
                    {
                        ValueListItem item = vl.SelectedItem;
                        // The Custom item is selected while the list is closed, for example by
                        // keyboard. The selection moves to the next item, or is cleared when
                        // Custom is last, so the dialog is never opened from a closed list.
                        // Example: with 5 items and Custom at index 4, next is 5, which is not
                        // below 5, so SelectedIndex becomes -1.
                        if (null != item && GridUtils.IsSameString(UltraGridBand.FilterCustomText, item.DisplayText))
                        {
                            // remember the selected index
                            int index = vl.SelectedIndex;

                            // set the selected index to the next item
                            int next = index + 1;
                            if (next < vl.ValueListItems.Count)
                            {
                                vl.SelectedIndex = next;
                            }
                            else
                            {
                                // if there are no items following... clear the selection
                                vl.SelectedIndex = -1;
                            }
                        }
                    }
                }
            }
        }

        internal override void OnActiveStateChanged(bool activated)
        {
            base.OnActiveStateChanged(activated);

            // if the filter evaluation trigger is on leaving the cell,
            // apply the filters
            //
            if (!activated && !this.Disposed)
            {
                FilterEvaluationTrigger trigger = this.Column.FilterEvaluationTriggerResolved;
                if (FilterEvaluationTrigger.OnLeaveCell == trigger || FilterEvaluationTrigger.OnEnterKeyOrLeaveCell == trigger)
                {
                    this.ApplyFilters();
                }
            }
        }
        /// <summary>
        /// Gets or sets the filter operator of the cell.
        /// </summary>
        public FilterComparisionOperator FilterOperator
        {
            get
            {
                object operatorValue = this.FilterRow.GetOperatorValue(this.Column);
                // Any non-enum operator value, including null, is reported as Custom.
                if (operatorValue is FilterComparisionOperator)
                    return (FilterComparisionOperator)operatorValue;
                else
                    return FilterComparisionOperator.Custom;

            }
            set
            {
                this.FilterRow.SetOperatorValue(this.Column, value);
            }
        }

        /// <summary>
        /// Resets the FilterOperator property to the column's default filter operator.
        /// </summary>
        public void ResetFilterOperatorToDefaultValue()
        {
            // Maps the column's resolved default operator value to a comparison operator and
            // stores it through the setter.
            this.FilterOperator = this.Layout.GetAssociatedFilterComparisionOperator(this.Column.FilterOperatorDefaultValueResolved);
        }
    }
}
