using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Drawing;
using System.Collections.Generic;
using System.Data;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A control that may be assigned to an UltraGrid to let the user choose which of its columns and bands are visible
    /// </summary>
    [DefaultProperty("SourceGrid")]
    [System.ComponentModel.LicenseProvider(typeof(UltraLicenseProvider))]
    [ToolboxBitmap(typeof(UltraGridBase), "ToolboxBitmaps.CLR2.UltraGridColumnChooser.png")]
    [LocalizedDescription("LD_UltraGridColumnChooser")]
    [Designer("Infragistics.Win.UltraControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [Infragistics.Shared.ToolboxItemName("UltraGridColumnChooser")]
    public class UltraGridColumnChooser : System.Windows.Forms.Control, IUltraLicensedComponent, ISupportInitialize
    {
        // The license
        /// <summary>
        /// The underlying UltraLicense for the control, can be null
        /// </summary>
        private UltraLicense license = null;

        private bool needsReinitialization = true;

        /// <summary>
        /// Name of the column that contains the checkbox for an item
        /// </summary>
        internal const string VISIBLE_COLUMN = "Visible";
        /// <summary>
        /// Name of the column that contains the value for an item (column or band)
        /// </summary>
        internal const string VALUE_COLUMN = "Value";

        private bool syncLookWithSourceGrid = true;
        private bool needsToApplySourceGridAppearances = true;

        private UltraGridBase sourceGrid;
        private UltraGridBase lastHookedIntoGrid;
        private UltraGridBand currentBand;
        private string serializedCurrentBandKey;

        private ColumnChooserStyle style = ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes;
        private MultipleBandSupport multipleBandSupport;

        private UltraGrid displayGrid;
        private ComboBoxWithTouchMetrics comboBoxBandSelector;

        private const ColumnDisplayOrder DEFAULT_COLUMN_DISPLAY_ORDER = ColumnDisplayOrder.Alphabetical;
        private ColumnDisplayOrder columnDisplayOrder = DEFAULT_COLUMN_DISPLAY_ORDER;
        private bool multiSelectEnabled = false;

        private bool isInitializing = false;
        internal bool drawAsActive = false;

        private void InitializeComponent()
        {
            this.displayGrid = new ColumnChooserGrid();
            this.comboBoxBandSelector = new ComboBoxWithTouchMetrics();
            ((ISupportInitialize)(this.displayGrid)).BeginInit();
            // 
            // displayGrid
            // 
            this.displayGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayGrid.Location = new System.Drawing.Point(17, 17);
            this.displayGrid.Name = "displayGrid";
            this.displayGrid.SyncWithCurrencyManager = false;
            this.displayGrid.TabIndex = 0;
            this.displayGrid.Text = "ultraGrid1";
            this.displayGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.displayGrid_CellChange);
            this.displayGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.displayGrid_InitializeLayout);
            this.displayGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.displayGrid_InitializeRow);
            this.displayGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.displayGrid_KeyDown);
            this.displayGrid.Click += new System.EventHandler(this.displayGrid_Click);
            // 
            // comboBoxBandSelector
            //
            this.comboBoxBandSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxBandSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBandSelector.Location = new System.Drawing.Point(123, 17);
            this.comboBoxBandSelector.Name = "comboBoxBandSelector";
            this.comboBoxBandSelector.TabIndex = 0;
            this.comboBoxBandSelector.Visible = false;
            this.comboBoxBandSelector.SelectedIndexChanged += new System.EventHandler(this.comboBoxBandSelector_SelectedIndexChanged);
            //
            ((System.ComponentModel.ISupportInitialize)(this.displayGrid)).EndInit();
        }

        /// <summary>
        /// Creates a new UltraGridColumnChooser object
        /// </summary>
        public UltraGridColumnChooser()
            : base()
        {
            // Initialize the license
            //
            try
            {
                this.license = LicenseManager.Validate(typeof(UltraGridColumnChooser), this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }

            this.InitializeComponent();

            if (false == this.Controls.Contains(this.DisplayGrid))
                this.Controls.Add(this.DisplayGrid);

            if (false == this.Controls.Contains(this.comboBoxBandSelector))
                this.Controls.Add(this.comboBoxBandSelector);

            this.InitializeDisplayGrid();

            this.BindingContext = new BindingContext();

            this.displayGrid.CreationFilter = new ColumnChooserGridCreationFilter(this);
            this.displayGrid.DrawFilter = new ColumnChooserGridDrawFilter(this);
        }

        private void sourceGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If either grid or this control is gone, the chooser detaches itself. Clearing
            // SourceGrid unhooks this handler, so later notifications stop arriving.
            if (this.SourceGrid == null || this.SourceGrid.IsDisposed
                || this.IsDisposed
                || this.DisplayGrid == null || this.DisplayGrid.IsDisposed)
            {
                this.SourceGrid = null;
                return;
            }

            if (this.SyncLookWithSourceGrid)
            {
                // An appearance or override change only needs the look copied again; the list of
                // rows stays valid, so the method returns early.
                if (e.ChangeInfo.FindSource(typeof(AppearanceBase))     != null ||
                    e.ChangeInfo.FindSource(typeof(Appearance))         != null ||
                    e.ChangeInfo.FindSource(typeof(LinkedAppearance))   != null ||
                    e.ChangeInfo.FindSource(typeof(UltraGridOverride))  != null )
                {
                    SetNeedsToApplySourceGridAppearances();
                    return;
                }
            }

            Type[] changedObjects = new Type[] { typeof(UltraGridColumn), typeof(ColumnsCollection), typeof(UltraGridBand) };
            PropertyIds[] layoutChanges = new PropertyIds[]
            {
                PropertyIds.Hidden,
                PropertyIds.IsGroupByColumn,
                PropertyIds.SortIndicator,
                PropertyIds.HiddenWhenGroupBy,
                PropertyIds.GroupByColumnsHidden,
                PropertyIds.Add,
                PropertyIds.Remove,
                PropertyIds.Clear,
                PropertyIds.ExcludeFromColumnChooser,
                PropertyIds.Caption,
            };
            List<PropertyIds> columnsCollectionChanges = new List<PropertyIds>(4);
            columnsCollectionChanges.Add(PropertyIds.Add);
            columnsCollectionChanges.Add(PropertyIds.Remove);
            columnsCollectionChanges.Add(PropertyIds.Clear);
            columnsCollectionChanges.Add(PropertyIds.ExcludeFromColumnChooser);

            // Visible position matters only when rows follow the grid's column order. In
            // alphabetical order, moving a column changes nothing in the list.
            if (ColumnDisplayOrder == ColumnDisplayOrder.SameAsGrid)
            {
                // Only require reinitialization if index is changed and we are displaying in the same order
                // as we display in the grid.
                columnsCollectionChanges.Add(PropertyIds.VisiblePosition);
            }

            PropertyIds[] columnsCollectionProperties = columnsCollectionChanges.ToArray();

            PropertyIds[] reinitializationNeededProperties = new PropertyIds[]
            {
                PropertyIds.DataSource,
                PropertyIds.DataMember
            };

            bool changedHiddenShowColumns = false;
            bool changedLayoutValues = false;
            bool foundChange = false;

            foreach (Type changed in changedObjects)
            {
                if (e.ChangeInfo.FindSource(changed) != null)
                {
                    foundChange = true;
                    break;
                }
            }

            if (foundChange)
            {
                foreach (PropertyIds columnCollectionProperty in columnsCollectionProperties)
                {
                    if (e.ChangeInfo.FindPropId(columnCollectionProperty) != null)
                    {
                        // Adding, removing, clearing or excluding columns changes which rows
                        // exist, so the data structure must be rebuilt and not just repainted.
                        changedLayoutValues = changedHiddenShowColumns = true;
                        break;
                    }
                }
                if (!changedLayoutValues)
                {
                    foreach (PropertyIds layoutChange in layoutChanges)
                    {
                        if (e.ChangeInfo.FindPropId(layoutChange) != null)
                        {
                            changedLayoutValues = true;
                            break;
                        }
                    }
                }
            }

            foreach (PropertyIds reinitializationProp in reinitializationNeededProperties)
            {
                if (e.ChangeInfo.FindPropId(reinitializationProp) != null)
                {
                    this.needsReinitialization = true;
                    break;
                }
            }

            // The && binds tighter than ||, so a DataSource or DataMember change forces the
            // rebuild branch even when no column or band object reported a change.
            if (changedLayoutValues && foundChange || this.needsReinitialization)
            {
                // In HiddenColumnsOnly style, hiding or showing a column adds or removes its row,
                // so a plain refresh is not enough.
                if (Style == ColumnChooserStyle.HiddenColumnsOnly || changedHiddenShowColumns)
                {
                    // The number of visible/hidden columns changed, we need to re-initialize the display ui grid.
                    // Alternatively, the column collection of the source grid changed, e.g. because a column was added.
                    // Then, we need to refresh the data structure of the display ui grid.
                    SetNeedsReinitialization();
                }
                else
                {
                    // Simply refresh visual appearance
                    // 
                    this.DisplayGrid.Rows.Refresh(RefreshRow.FireInitializeRow, true);
                    // Checkbox values come from InitializeRow. Bumping the cache version makes the
                    // cells redraw with the refreshed values.
                    DisplayGrid.DisplayLayout.BumpCellChildElementsCacheVersion();
                    DisplayGrid.DisplayLayout.UIElementInternal.DirtyChildElements();
                }
            }
            else
            {
                DisplayGrid.DisplayLayout.UIElementInternal.DirtyChildElements();
            }
        }

        private void sourceGrid_Disposed(object sender, System.EventArgs e)
        {
            this.SourceGrid = null;
        }

        private void displayGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (!e.Row.Cells.Exists(VISIBLE_COLUMN))
                return;

            UltraGridCell visibleCell = e.Row.Cells[VISIBLE_COLUMN];
            object itemValue = ColumnBandHolder.GetWrappedValue(e.Row.Cells[VALUE_COLUMN]);

            if (itemValue is UltraGridColumn)
            {
                UltraGridColumn column = (UltraGridColumn)itemValue;

                // Display whether the column represented by the row's visible cell is visible
                // in the grid.
                //
                visibleCell.Value = !column.Hidden;

                // Columns of a hidden band cannot be toggled, because changing them would have no
                // visible effect in the source grid.
                visibleCell.Row.Activation = column.Band.HiddenResolved ? Activation.NoEdit : Activation.AllowEdit;
            }
            else if (itemValue is UltraGridBand)
            {
                UltraGridBand band = (UltraGridBand)itemValue;

                // Display whether the band represented by the row's visible cell is visible
                // in the grid.
                //
                visibleCell.Value = !band.HiddenResolved;
                // The root band's checkbox is always hidden. Child band checkboxes are shown only
                // in the AllColumnsAndChildBandsWithCheckBoxes style.
                visibleCell.Hidden = band.IsRootBand ? true : ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes != this.Style;

                visibleCell.Row.Activation = band.ParentBand != null && band.ParentBand.HiddenResolved ? Activation.NoEdit : Activation.AllowEdit;

                // A band row without a checkbox is hidden entirely when a single band is shown
                // through the selector, since it would only be a caption.
                e.Row.Hidden = visibleCell.Hidden && null != this.CurrentBand && null != this.comboBoxBandSelector && this.comboBoxBandSelector.Visible;
            }
        }

        private void displayGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.InitializeDisplayGridLayout();
        }

        internal static void ToggleVisibleCellCheckState(UltraGridCell cell)
        {
            if (VISIBLE_COLUMN == cell.Column.Key)
            {
                EmbeddableEditorBase cellEditorResolved = cell.EditorResolved;
                // While the checkbox is being edited, the editor holds the newer value. Reading
                // cell.Value would toggle from a stale state.
                object currentValue = cellEditorResolved != null && cellEditorResolved.IsInEditMode
                    ? cellEditorResolved.Value
                    : cell.Value;

                // Any non-bool value, such as DBNull, counts as unchecked, so the first toggle
                // checks it.
                bool isVisible = currentValue is bool && (bool)currentValue;

                // Toggle the visibility
                bool newChecked = !isVisible;

                object itemValue = ColumnBandHolder.GetWrappedValue(cell.Row.Cells[VALUE_COLUMN]);

                if (itemValue is UltraGridColumn)
                {
                    UltraGridColumn ultraGridColumn = (UltraGridColumn)itemValue;
                    // Hiding is routed through the source grid so that its own column chooser
                    // logic runs. The resulting property change then refreshes this display grid.
                    ultraGridColumn.Layout.Grid.ColumnChooser_SetHidden(ultraGridColumn, !newChecked);
                }
                else if (itemValue is UltraGridBand)
                {
                    UltraGridBand band = (UltraGridBand)itemValue;
                    band.Layout.Grid.ColumnChooser_SetHidden(band, !newChecked);
                }

                // Exit edit mode if necessary
                if ( cell.IsInEditMode )
                {
                    cell.ExitEditMode();
                }
                // All rows are refreshed, not just this one, because hiding a band changes the
                // Activation of its columns' and child bands' rows.
                cell.Layout.Rows.Refresh(RefreshRow.FireInitializeRow, true);
            }
        }

        private void displayGrid_CellChange(object sender, CellEventArgs e)
        {
            // CellChange also fires for non-data rows, which have no item to toggle.
            if (!e.Cell.Row.IsDataRow)
                return;

            ToggleVisibleCellCheckState(e.Cell);
        }

        private void displayGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // In multi-select mode, Space is mapped to ToggleRowSel by
            // SetupKeyActionMappingsMultiSelect, so it must not also toggle visibility.
            if (this.multiSelectEnabled)
                return;

            if (System.Windows.Forms.Keys.Space == e.KeyCode
                && false == e.Control
                && false == e.Alt
                && this.displayGrid != null)
            {
                UltraGridRow activeRow = this.displayGrid.ActiveRow;
                UltraGridCell activeCell = this.displayGrid.ActiveCell;

                if (null != activeRow
                    && (null == activeCell || false == activeCell.IsInEditMode))
                {
                    UltraGridCell visibleCell = activeRow.Cells.Exists(VISIBLE_COLUMN) ? activeRow.Cells[VISIBLE_COLUMN] : null;

                    // This matches the click path: the cell must be editable, which rules out rows
                    // of hidden bands, and its checkbox must be shown, which rules out the root
                    // band.
                    if (null != visibleCell
                        && visibleCell.CanBeModified
                        && false == visibleCell.InternalHidden)
                    {
                        ToggleVisibleCellCheckState(visibleCell);
                        e.Handled = true;
                    }
                }
            }
        }

        private void displayGrid_Click(object sender, System.EventArgs e)
        {
            if (this.multiSelectEnabled)
                return;

            // If a user clicks on the checkbox for an item, we toggle the checkbox.
            // 
            if (this.DisplayGrid == null || this.DisplayGrid.DisplayLayout == null)
                return;

            // Click carries no coordinates, so the current cursor position is mapped into the grid
            // to find the clicked cell.
            Point ptPos = this.DisplayGrid.EditorContainerControl.PointToClient(MousePosition);

            UIElement mainElement = this.DisplayGrid.DisplayLayout.UIElementInternal;
            UIElement element = mainElement != null ? mainElement.ElementFromPoint(ptPos) : null;
            element = element != null ? element.GetAncestor(typeof(CellUIElementBase)) : null;
            UltraGridCell cell = element != null ? (UltraGridCell)element.GetContext(typeof(UltraGridCell)) : null;

            if (cell != null && VISIBLE_COLUMN == cell.Column.Key && false == cell.IsInEditMode && cell.CanBeModified)
            {
                if (null == element || element.Enabled)
                    ToggleVisibleCellCheckState(cell);
            }
        }

        private void comboBoxBandSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ColumnBandHolder cbh = this.comboBoxBandSelector.SelectedItem as ColumnBandHolder;
            this.CurrentBand = null != cbh ? cbh.Value as UltraGridBand : null;
        }

        /// <summary>
        /// Initializes the appearances as in the source grid
        /// </summary>
        internal void InitializeAppearancesFromSourceGrid()
        {
            UltraGridLayout displayGridLayout = this.DisplayGrid.DisplayLayout;
            UltraGridLayout sourceGridLayout = this.SourceGrid != null ? this.SourceGrid.DisplayLayout : null;

            if (displayGridLayout == null || sourceGridLayout == null ||
                displayGridLayout.Disposed || sourceGridLayout.Disposed)
                return;

            if (this.SyncLookWithSourceGrid)
            {
                displayGridLayout.Grid.UseOsThemes = this.SourceGrid.UseOsThemes;
                // The appearance is cloned so that later changes in the display grid do not alter
                // the source grid's shared appearance object.
                displayGridLayout.Appearance = (AppearanceBase)sourceGridLayout.Appearance.Clone();
                displayGridLayout.Override.HeaderStyle = sourceGridLayout.Override.HeaderStyle;
                displayGridLayout.Grid.TextRenderingMode = this.SourceGrid.TextRenderingMode;

                needsToApplySourceGridAppearances = false;
            }

            // SourceGrid is dereferenced here even when sync is off. Callers reach this only after
            // checking that the source layout exists.
            DisplayGrid.Text = this.SourceGrid.Text;
        }

        /// <summary>
        /// Initializes the settings of the display grid
        /// </summary>
        private void InitializeDisplayGrid()
        {
            UltraGridLayout displayGridLayout = this.DisplayGrid.DisplayLayout;

            if (displayGridLayout == null || displayGridLayout.Disposed)
                return;

            displayGridLayout.CaptionVisible = DefaultableBoolean.False;
            displayGridLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            displayGridLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
            displayGridLayout.Override.HeaderClickAction = HeaderClickAction.Select;
            displayGridLayout.Override.RowSelectors = DefaultableBoolean.False;

            displayGridLayout.RowConnectorStyle = RowConnectorStyle.None;
            displayGridLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            displayGridLayout.ScrollStyle = ScrollStyle.Immediate;

            displayGridLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            displayGridLayout.Override.AllowColSizing = AllowColSizing.None;
            displayGridLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            displayGridLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
            displayGridLayout.Override.RowSizing = RowSizing.AutoFixed;
            displayGridLayout.Override.CellPadding = 2;

            displayGridLayout.MaxColScrollRegions = 1;
            displayGridLayout.MaxRowScrollRegions = 1;
            displayGridLayout.Override.SelectTypeCol = SelectType.None;
            // Row selection with drag is enabled only in multi-select mode. Otherwise clicks must
            // toggle checkboxes rather than change the selection.
            displayGridLayout.Override.SelectTypeRow = multiSelectEnabled ? SelectType.ExtendedAutoDrag : SelectType.None;
            if (this.multiSelectEnabled)
                this.displayGrid.DisplayLayout.SelectionOverlayColor = System.Drawing.Color.FromArgb(64, System.Drawing.SystemColors.Highlight);
            else
                this.displayGrid.DisplayLayout.ResetSelectionOverlayColor();
            displayGridLayout.Override.SelectTypeCell = SelectType.None;
            displayGridLayout.Override.CellClickAction = CellClickAction.RowSelect;

            this.SetupKeyActionMappings();

        }

        /// <summary>
        /// Returns the first key action mapping with matching information. Otherwise returns null.
        /// </summary>
        private static GridKeyActionMapping FindKeyActionMapping(GridKeyActionMappings mappings, UltraGridAction action, Keys key)
        {
            foreach (GridKeyActionMapping mapping in mappings)
            {
                if (action == mapping.ActionCode
                    && key == mapping.KeyCode)
                    return mapping;
            }
            return null;
        }

        private void SetupKeyActionMappings()
        {
            if (this.DisplayGrid == null || this.DisplayGrid.IsDisposed)
                return;

            GridKeyActionMappings mappings = this.DisplayGrid.KeyActionMappings;

            // Mappings are reset before being trimmed, so calling this again after
            // MultiSelectEnabled changes starts from the grid defaults rather than a previously
            // trimmed set.
            mappings.Reset();


            if (this.multiSelectEnabled)
            {
                this.SetupKeyActionMappingsMultiSelect(mappings);
                return;
            }

            // Setup the key action mappings. Basically remove all keys that are
            // not used in our usage of the grid.
            // 
            // Specifically, do not include any key strokes that influence the
            // currently selected item, because otherwise it might accidentally
            // be unselected.
            // 

            // First remove all key mappings unneeded
            // 

            UltraGridAction[] allowedActions = new UltraGridAction[]
            {
                UltraGridAction.NextRowByTab,
                UltraGridAction.PrevRowByTab,
                UltraGridAction.FirstRowInGrid,
                UltraGridAction.LastRowInGrid
            };

            Keys[] allowedKeys = new Keys[]
            {
                Keys.Tab,
            };

            // The loop walks backwards so that removing by index does not skip the entry that
            // moves into the freed slot.
            for (int i = mappings.Count - 1; 0 <= i; --i)
            {
                GridKeyActionMapping mapping = mappings[i];

                // A mapping is kept if its action or its key is on the allow list. Every other key
                // is dropped so it cannot change the active item by accident.
                if (Array.IndexOf(allowedActions, mapping.ActionCode) < 0 &&
                    Array.IndexOf(allowedKeys, mapping.KeyCode) < 0)
                {
                    mappings.Remove(i);
                }
            }

            // Then add mappings for next and previous row
            // 
            GridKeyActionMapping tempMapping = FindKeyActionMapping(mappings, UltraGridAction.PrevRowByTab, Keys.Tab);

            if (tempMapping != null)
            {
                // Up and Down reuse the state rules of the Tab mappings, so arrow keys move
                // between rows exactly as Tab and Shift+Tab do. They also hold with any modifier.
                mappings.Add(new GridKeyActionMapping(
                    Keys.Up,
                    tempMapping.ActionCode,
                    tempMapping.StateDisallowed,
                    tempMapping.StateRequired,
                    SpecialKeys.All,
                    0));
            }

            tempMapping = FindKeyActionMapping(mappings, UltraGridAction.NextRowByTab, Keys.Tab);

            if (tempMapping != null)
            {
                mappings.Add(new GridKeyActionMapping(
                    Keys.Down,
                    tempMapping.ActionCode,
                    tempMapping.StateDisallowed,
                    tempMapping.StateRequired,
                    SpecialKeys.All,
                    0));
            }
        }

        private void SetupKeyActionMappingsMultiSelect(GridKeyActionMappings mappings)
        {
            for (int i= mappings.Count-1; i >= 0; i--)
            {
                GridKeyActionMapping mapping = mappings[i];
                if (mapping.KeyCode == Keys.Space)
                    mappings.Remove(mapping);
            }

            // Space toggles the selection of the current row only while a row is active and Alt
            // and Shift are not held. Ctrl is required.
            GridKeyActionMapping configuredSelectionActionMap = new GridKeyActionMapping(
                Keys.Space,
                UltraGridAction.ToggleRowSel,
                0,
                UltraGridState.Row,
                SpecialKeys.AltShift,
                SpecialKeys.Ctrl);

            mappings.Add(configuredSelectionActionMap);
        }
        
        /// <summary>
        /// Initializes the display grid settings
        /// </summary>
        private void InitializeDisplayGridLayout()
        {
            UltraGridLayout displayGridLayout = this.DisplayGrid.DisplayLayout;
            UltraGridLayout sourceGridLayout = this.SourceGrid != null ? this.SourceGrid.DisplayLayout : null;

            if (displayGridLayout == null || sourceGridLayout == null ||
                displayGridLayout.Disposed || sourceGridLayout.Disposed)
                return;

            this.InitializeAppearancesFromSourceGrid();

            foreach (UltraGridBand band in displayGridLayout.SortedBands)
            {
                band.HeaderVisible = false;
                band.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
                band.RowLayoutLabelStyle = RowLayoutLabelStyle.WithCellData;

                // The root band must not be indented
                if (band.IsRootBand)
                    band.Indentation = 0;

                UltraGridBand sourceBand = sourceGridLayout.SortedBands.Exists(band.Key) ? sourceGridLayout.SortedBands[band.Key] : null;
                if (sourceBand != null)
                {
                    // Use same header style
                    //
                    band.Override.HeaderStyle = sourceBand.Override.HeaderStyle;
                }

                foreach (UltraGridColumn column in band.Columns)
                {
                    // Only the Value column stays visible, plus the Visible column when the style
                    // shows checkboxes. The key columns are always hidden.
                    if (VALUE_COLUMN != column.Key
                        && (ColumnChooserStyle.AllColumnsWithCheckBoxes != this.Style
                            && ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes != this.Style
                            || VISIBLE_COLUMN != column.Key))
                    {
                        // Don't show all the columns, only show the value columns and, where
                        // check boxes are wanted, the visibility columns
                        //
                        column.Hidden = true;
                    }

                    if (VISIBLE_COLUMN == column.Key)
                    {
                        // Define appearance of visibility columns for aligned display
                        //
                        column.Header.VisiblePosition = 0;
                        column.RowLayoutColumnInfo.LabelPosition = LabelPosition.None;
                        column.RowLayoutColumnInfo.OriginX = 0;
                        // The checkbox spans two layout units at origin 0 and the value starts at
                        // origin 2, so the text lines up across bands after indentation.
                        column.RowLayoutColumnInfo.SpanX = 2;
                    }
                    else if (VALUE_COLUMN == column.Key)
                    {
                        if ( null != sourceBand )
                        {
                            // Captions wrap in the chooser when the source band wraps or stacks
                            // its headers, which keeps long captions readable.
                            column.CellMultiLine = ( sourceBand.WrapHeaderTextResolved || 1 < sourceBand.ColHeaderLines ) ? DefaultableBoolean.True : DefaultableBoolean.False;
                        }

                        // Define appearance of value columns for aligned display
                        //

                        band.RowLayoutLabelPosition = LabelPosition.None;
                        column.RowLayoutColumnInfo.OriginX = 2;
                        column.RowLayoutColumnInfo.SpanX = 0;
                        // A span of 0 with weight 1 lets the value column take all remaining
                        // width.
                        column.RowLayoutColumnInfo.WeightX = 1;
                        column.TabStop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether a non-excluded descendant band exists
        /// </summary>
        private static bool HasNonExcludedDescendantBand(UltraGridBand[] bands, UltraGridBand parentBand)
        {
            foreach (UltraGridBand band in bands)
            {
                if (band.IsDescendantOfBand(parentBand))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a unique table name that is generated from the baseName that is given
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="baseName"></param>
        /// <returns></returns>
        private static string GetUniqueTableName(DataSet ds, string baseName)
        {
            // Replace dots in the band key before using it as a table name
            baseName = baseName.Replace('.', '_');
            // Table names must be unique within the DataSet. Band keys can repeat in the tree, so
            // a number is appended: "Orders", then "Orders1", "Orders2".
            if (!ds.Tables.Contains(baseName))
                return baseName;

            for (int i = 1; ; ++i)
            {
                string possibleName = baseName + i;
                if (!ds.Tables.Contains(possibleName))
                    return possibleName;
            }
        }

        /// <summary>
        /// Returns a unique relation name
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="baseName"></param>
        /// <returns></returns>
        private static string GetUniqueRelationName(DataSet ds, string baseName)
        {
            if (!ds.Relations.Contains(baseName))
                return baseName;

            for (int i = 1; ; ++i)
            {
                string possibleName = baseName + i;
                if (!ds.Relations.Contains(possibleName))
                    return possibleName;
            }
        }


        /// <summary>
        /// Helper function for CreateColumnChooserGridDataStructure
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="parentTable"></param>
        /// <param name="band"></param>
        /// <param name="recursive"></param>
        /// <param name="uniqueKeyValueCounter"></param>
        private void CreateColumnChooserGridDataStructureHelper(DataSet dataSet, DataTable parentTable, UltraGridBand band, bool recursive, int uniqueKeyValueCounter, UltraGridBand[] nonExcludedBands)
        {
            // Do not display the table if it is excluded
            // 
            if (-1 == Array.IndexOf(nonExcludedBands, band) && false == HasNonExcludedDescendantBand(nonExcludedBands, band))
                return;

            // A band row is added only when the source grid has more than one band and either
            // every band is being shown (recursive) or the style asks for child band checkboxes.
            // With a single band there is nothing to toggle at band level.
            bool addBandRow = 1 < band.Layout.SortedBands.Count && (recursive || ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes == this.Style);

            string tableName = GetUniqueTableName(dataSet, band.Key);

            DataTable table = CreateTableFromBand(tableName, band, ref uniqueKeyValueCounter, addBandRow, nonExcludedBands);
            dataSet.Tables.Add(table);

            if (parentTable != null)
            {
                // Create a relationship between the parent table and this child table
                // so the UltraGrid will represent them as parent/child bands
                //

                string uniqueName = GetUniqueRelationName(dataSet, band.Key);
                // The relation runs from the parent's key2 to the child's key1.
                // CreateTableFromBand puts the band row's counter value in key2 and the table's
                // own starting key in key1, so child rows hang under the parent's band row.
                // Constraints are off because keys are not unique across tables.
                dataSet.Relations.Add(uniqueName, parentTable.Columns["key2"], table.Columns["key1"], false);
            }

            if (recursive)
            {
                // Go through all the child bands and do the same thing
                //
                foreach (UltraGridBand childBand in this.SourceGrid.DisplayLayout.SortedBands)
                {
                    // The counter is passed by value into each recursive call. Sibling tables can
                    // therefore reuse the same key numbers, and the relations only link parent
                    // key2 to child key1 within each pair.
                    if (childBand.ParentBand == band)
                        CreateColumnChooserGridDataStructureHelper(dataSet, table, childBand, recursive, uniqueKeyValueCounter, nonExcludedBands);
                }
            }
        }

        /// <summary>
        /// Creates a table from the band that is given
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="band"></param>
        /// <param name="uniqueKeyValueCounter"></param>
        /// <returns></returns>
        private DataTable CreateTableFromBand(string tableName, UltraGridBand band, ref int uniqueKeyValueCounter, bool addBandRow, UltraGridBand[] nonExcludedBands)
        {
            DataTable table = new DataTable(tableName);

            table.Columns.Add("key1", typeof(string));
            table.Columns.Add("key2", typeof(string));
            table.Columns.Add(VALUE_COLUMN, typeof(object));
            table.Columns.Add(VISIBLE_COLUMN, typeof(bool));

            // Every row in this table shares thisUniqueKey as key1, and each row takes a fresh
            // key2 from the counter. For example, with a counter of 1, the band row gets (1, 2)
            // and the first two columns get (1, 3) and (1, 4).
            int thisUniqueKey = uniqueKeyValueCounter;

            if (addBandRow)
            {
                // Add a row at the beginning of each table
                // This row represents information about the band
                //

                table.Rows.Add(new object[]
                    {
                        thisUniqueKey,
                        ++uniqueKeyValueCounter,
                        new ColumnBandHolder(band)
                    });
            }

            // An excluded band that is kept only for its descendants gets at most its band row and
            // no column rows.
            if (-1 != Array.IndexOf(nonExcludedBands, band))
            {
                // Add non-chapter columns for the band
                //
                UltraGridColumn[] allColumns = GetNonExcludedColumns(band);

                SortColumnsByDisplayOrder(allColumns);

                foreach (UltraGridColumn col in allColumns)
                {
                    // Chaptered columns never get a row. Visible columns are listed only when the
                    // style shows checkboxes; otherwise only hidden ones appear.
                    if (false == col.IsChaptered
                        && (col.Hidden || ColumnChooserStyle.AllColumnsWithCheckBoxes == this.Style || ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes == this.Style))
                    {
                        table.Rows.Add(new object[]
                        {
                            thisUniqueKey,
                            ++uniqueKeyValueCounter,
                            new ColumnBandHolder(col)
                        });
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Creates a table structure that can be displayed by the display ui grid. Makes the allColumns
        /// dataset non-null.
        /// </summary>
        internal void CreateColumnChooserGridDataStructure()
        {

            DataSet allColumns = new DataSet();
            UltraGridBand[] nonExcludedBands = this.GetNonExcludedBands();

            // Without a current band, building starts at the first sorted band and recurses into
            // all its children. With a current band, only that band's table is built.
            // SortedBands[0] assumes SourceGrid is non-null and has at least one band.
            this.CreateColumnChooserGridDataStructureHelper(
                allColumns, 
                null, 
                null != this.CurrentBand 
                    ? this.CurrentBand 
                    : this.SourceGrid.DisplayLayout.SortedBands[0], 
                null == this.CurrentBand,       // columns from all bands are only displayed when no current band is set
                1,
                nonExcludedBands);

            this.DisplayGrid.SetDataBinding(allColumns, null);
        }


        private void SortColumnsByDisplayOrder(UltraGridColumn[] columns)
        {
            IComparer comparer = null;
            switch (this.ColumnDisplayOrder)
            {
                case ColumnDisplayOrder.Alphabetical:
                    comparer = new GridUtils.AlphabeticalComparer(true);
                    break;

                case ColumnDisplayOrder.SameAsGrid:
                    comparer = new UltraGridBand.ColumnVisiblePositionComparer();
                    break;
            }

            if (null != comparer)
                Array.Sort(columns, comparer);
        }

        /// <summary>
        /// Unhooks from the old source grid and hooks into the new source grid.
        /// This must be done before we make a call to SetNeedsReinitialization
        /// so that the reinitialization won't go to the old grid.
        /// </summary>
        private void ReHookIntoSourceGrid()
        {
            if (this.lastHookedIntoGrid != this.SourceGrid)
            {
                this.UnhookFromSourceGrid();

                // The grid is recorded before hooking, so UnhookFromSourceGrid always detaches
                // from the grid that was actually hooked, even if SourceGrid changes later.
                this.lastHookedIntoGrid = this.SourceGrid;

                if (this.lastHookedIntoGrid != null)
                {
                    this.lastHookedIntoGrid.PropertyChanged += this.sourceGrid_PropertyChanged;
                    this.lastHookedIntoGrid.Disposed += this.sourceGrid_Disposed;
                    this.lastHookedIntoGrid.RegisterColumnChooser(this);
                }
            }
        }

        private void UnhookFromSourceGrid()
        {
            if (this.lastHookedIntoGrid != null)
            {
                this.lastHookedIntoGrid.PropertyChanged -= this.sourceGrid_PropertyChanged;
                this.lastHookedIntoGrid.Disposed -= this.sourceGrid_Disposed;

                this.lastHookedIntoGrid.UnRegisterColumnChooser(this);
                this.lastHookedIntoGrid = null;
            }
        }
        
        /// <summary>
        /// Initializes the control if needed.
        /// </summary>
        internal void VerifyInitialized()
        {
            if (this.needsReinitialization)
            {
                // The flag is cleared before Initialize runs. A property set during Initialize may
                // raise it again, and that request is then handled on the next call instead of
                // looping now.
                needsReinitialization = false;
                // A disposed source grid is dropped before initializing. Initialize would
                // otherwise read layouts from a disposed grid.
                if (this.SourceGrid != null && this.SourceGrid.IsDisposed)
                {
                    // Clear the SourceGrid if it is no longer valid.
                    // 
                    this.SourceGrid = null;
                }
                this.Initialize();
            }

            if (needsToApplySourceGridAppearances)
                InitializeAppearancesFromSourceGrid();
        }

        private void ClearBandsCombobox()
        {
            if (this.comboBoxBandSelector != null)
                this.comboBoxBandSelector.Items.Clear();
        }

        private void LoadBandsCombobox(bool addAllEntry)
        {
            this.ClearBandsCombobox();

            if ((this.SourceGrid != null) && (this.comboBoxBandSelector != null))
            {
                object allEntry = null;

                if (addAllEntry)
                {
                    allEntry = new ColumnBandHolder(this.SourceGrid.DisplayLayout.SortedBands, SR.GetString("ColumnChooserAllBandsItem"));
                    this.comboBoxBandSelector.Items.Add(allEntry);
                }

                List<ColumnBandHolder> list = new List<ColumnBandHolder>();
                UltraGridBand[] nonExcludedBands = this.GetNonExcludedBands();

                foreach (UltraGridBand band in nonExcludedBands)
                {
                    list.Add(new ColumnBandHolder(band));
                }

                // Bands are sorted by caption, case-insensitively, after the "all bands" entry,
                // which stays first.
                list.Sort();

                this.comboBoxBandSelector.Items.AddRange(list.ToArray());

                object currentBandEntry = allEntry;
                // Holders compare equal by wrapped object, so a fresh holder finds the existing
                // entry. If the current band is not listed, the "all" entry is selected.
                ColumnBandHolder holder = this.CurrentBand != null ? new ColumnBandHolder(this.CurrentBand) : null;
                if (holder != null && this.comboBoxBandSelector.Items.Contains(holder))
                    currentBandEntry = holder;
                this.comboBoxBandSelector.SelectedItem = currentBandEntry;

            }
        }

        /// <summary>
        /// Returns the non-excluded columns in the band.
        /// Does not modify the Hidden state of any of the columns.
        /// </summary>
        /// <param name="band"> The band with the columns. </param>
        /// <returns> The columns that would be displayed in the column chooser.</returns>
        private static UltraGridColumn[] GetNonExcludedColumns(UltraGridBand band)
        {
            List<UltraGridColumn> cols = new List<UltraGridColumn>();

            foreach (UltraGridColumn col in band.Columns)
            {
                if (!(col.IsChaptered) && ExcludeFromColumnChooser.True != col.ExcludeFromColumnChooserResolved)
                    cols.Add(col);
            }

            return cols.ToArray();
        }


        /// <summary>
        /// Retrieves all non-excluded bands from the source grid.
        /// </summary>
        /// <returns> An array of bands (could be empty). </returns>
        private UltraGridBand[] GetNonExcludedBands()
        {
            List<UltraGridBand> bands = new List<UltraGridBand>();

            if (this.SourceGrid != null && this.SourceGrid.DisplayLayout != null)
            {
                foreach (UltraGridBand band in this.SourceGrid.DisplayLayout.SortedBands)
                {
                    UltraGridColumn[] cols = GetNonExcludedColumns(band);

                    if (cols != null && cols.Length > 0)
                    {
                        bands.Add(band);
                    }
                }
            }
            
            return bands.ToArray();
        }

        /// <summary>
        /// Initializes the column chooser grid
        /// </summary>
        private void Initialize()
        {
            // This guards against re-entry. Setting CurrentBand or SourceGrid during Initialize
            // calls SetNeedsReinitialization, and painting the display grid can call
            // VerifyInitialized again.
            if (this.isInitializing)
            {
                return;
            }

            this.isInitializing = true;
            try
            {
                // Rehooking must happen before the rebuild so that change notifications and
                // RegisterColumnChooser go to the current SourceGrid rather than the previous one.
                this.ReHookIntoSourceGrid();

                // The old data set is unbound first so the display grid never shows rows for bands
                // or columns of a replaced or changed source grid.
                this.DisplayGrid.SetDataBinding(null, null);

                if ((this.SourceGrid != null))
                {
                    this.LoadBandsCombobox(true);
                    UltraGridBand[] nonExcludedBands = this.GetNonExcludedBands();

                    MultipleBandSupport mbs = this.MultipleBandSupport;

                    // A source grid that does not show multiple bands, or that has at most one
                    // chooser-visible band, is forced to single-band mode. CurrentBand then
                    // becomes the only remaining band, or null if there is none.
                    if (false == this.SourceGrid.DisplayLayout.ViewStyleImpl.IsMultiBandDisplay
                        || (nonExcludedBands.Length <= 1))
                    {
                        mbs = MultipleBandSupport.SingleBandOnly;
                        this.CurrentBand = nonExcludedBands.Length == 0 ? null : nonExcludedBands[0];
                    }

                    if (this.comboBoxBandSelector != null)
                        this.comboBoxBandSelector.Visible = mbs == MultipleBandSupport.ShowBandSelectionUI;

                    // Setting touch enabled for Column chooser's source grid
                    bool isSourceGridTouchEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this.SourceGrid);
                    if (isSourceGridTouchEnabled)
                        this.comboBoxBandSelector.AreTouchMetricsEnabled = isSourceGridTouchEnabled;

                    // We set the current band to null since we want to displays columns
                    // from all bands.
                    //
                    if (MultipleBandSupport.DisplayColumnsFromAllBands == mbs && nonExcludedBands.Length > 1)
                        this.CurrentBand = null;

                    if (MultipleBandSupport.SingleBandOnly == mbs && this.CurrentBand == null && nonExcludedBands.Length >= 1)
                        this.CurrentBand = nonExcludedBands[0];

                    this.CreateColumnChooserGridDataStructure();
                    this.DisplayGrid.Rows.ExpandAll(true);

                    // Focus is moved into the display grid only when this control itself holds
                    // focus, so that rebuilding does not steal focus from elsewhere.
                    if (this.Focused && false == this.DisplayGrid.ContainsFocus && DisplayGrid.Rows.Count > 0)
                    {
                        DisplayGrid.Focus();
                        DisplayGrid.Rows[0].Activate();
                    }
                }
            }
            finally
            {
                this.isInitializing = false;
            }
        }

        /// <summary>
        /// Sets the needsReinitialization flag to true and calls SetNeedsToApplySourceGridAppearances as both are
        /// equivalent in their effect.
        /// </summary>
        internal void SetNeedsReinitialization()
        {
            this.needsReinitialization = true;
            this.SetNeedsToApplySourceGridAppearances();
        }

        /// <summary>
        /// Sets the flag needsToApplySourceGridAppearances to true and makes the grid
        /// dirty. This will make the grid to apply the appearance check in VerifyInitialized
        /// function when we are repainting the grid.
        /// </summary>
        private void SetNeedsToApplySourceGridAppearances()
        {
            this.needsToApplySourceGridAppearances = true;
            if (DisplayGrid != null && DisplayGrid.DisplayLayout != null && DisplayGrid.DisplayLayout.HasUIElement)
                DisplayGrid.DisplayLayout.UIElementInternal.DirtyChildElements();
        }

        internal void OnDragMove(Point mouseLocInScreen)
        {
            // The chooser highlights as a drop target only while a drag from the source grid is
            // over its client area.
            if (this.IsDraggingFromSourceGrid)
            {
                Point mouseLocInClient = this.PointToClient(mouseLocInScreen);
                Rectangle clientRect = this.ClientRectangle;
                this.DrawAsActiveHelper(clientRect.Contains(mouseLocInClient));
            }
        }

        /// <summary>
        /// Indicates if an item is being dragged from the <see cref="UltraGridColumnChooser"/>.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDraggingFromThisColumnChooser
        {
            get
            {
                return this.displayGrid.Capture;
            }
        }

        /// <summary>
        /// Indicates if something is being dragged from the SourceGrid.
        /// </summary>
        internal bool IsDraggingFromSourceGrid
        {
            get
            {
                return null != this.SourceGrid && this.SourceGrid.Capture;
            }
        }

        /// <summary>
        /// Helper to draw loose ends as active or not active.
        /// </summary>
        internal void DrawAsActiveHelper(bool active)
        {
            // Update if different
            //
            if (this.drawAsActive != active)
            {
                this.drawAsActive = active;

                // Make all UI elements as dirty so that visibility is recalculated
                // 
                if (null != this.DisplayGrid)
                    this.DisplayGrid.DisplayLayout.UIElementInternal.DirtyChildElements();
            }
        }

        internal void OnDragEnd()
        {
            this.DrawAsActiveHelper(false);
        }

        /// <summary>
        /// Specifies whether multi-selection is enabled or not.
        /// Default = false
        /// </summary>
        [LocalizedDescription("LD_UltraGridColumnChooser_P_MultiSelectEnabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(false)]
        public bool MultiSelectEnabled
        {
            get
            {
                return this.multiSelectEnabled;
            }
            set
            {
                if (value != this.multiSelectEnabled)
                {
                    this.multiSelectEnabled = value;

                    this.InitializeDisplayGrid();
                    this.SetupKeyActionMappings();
                }
            }
        }

        /// <summary>
        /// Returns/sets the grid whose columns and child bands are to be displayed
        /// in the column chooser.
        /// </summary>
        [TypeConverter(typeof(ColumnChooserSourceGridFilter))]
        [DefaultValue(null)]
        public UltraGridBase SourceGrid
        {
            get
            {
                return sourceGrid;
            }
            set
            {
                if (this.sourceGrid != value)
                {
                    // Unhooking happens here, and rehooking is deferred to the next Initialize
                    // through SetNeedsReinitialization.
                    this.UnhookFromSourceGrid();
                    
                    sourceGrid = value;

                    this.SetNeedsReinitialization();
                }
            }
        }

        /// <summary>
        /// Returns the DisplayLayout of the underlying UltraGrid
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_UltraGridColumnChooser_P_DisplayLayout")]
        [LocalizedCategory("LC_Layout")]
        public UltraGridLayout DisplayLayout
        {
            get { return this.DisplayGrid.DisplayLayout; }
        }

        internal UltraGrid DisplayGrid
        {
            get
            {
                return this.displayGrid;
            }
        }

        /// <summary>
        /// Returns/sets the band whose columns are to be display in the column chooser.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridBand CurrentBand
        {
            get
            {
                return this.currentBand;
            }
            set
            {
                if (value != this.currentBand)
                {
                    // Bands from any other grid are rejected, because rows and relations are built
                    // from SourceGrid's own bands.
                    if (value != null && value.Layout.Grid != this.SourceGrid)
                        throw new ArgumentException("CurrentBand must be a valid band from the SourceGrid.", "CurrentBand");

                    this.currentBand = value;
                    // The key is kept in step so the designer serializes the chosen band, or
                    // nothing when it is null.
                    this.serializedCurrentBandKey = this.currentBand != null ? this.currentBand.Key : null;

                    this.SetNeedsReinitialization();
                }
            }
        }

        /// <summary>
        /// This is a helper property to serialize the current band.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SerializedCurrentBandKey
        {
            get
            {
                return serializedCurrentBandKey;
            }
            set
            {
                this.serializedCurrentBandKey = value;
            }
        }

        /// <summary>
        /// Returns/sets whether the column chooser should have a dropdown for band selection
        /// </summary>
        [LocalizedDescription("LD_UltraGridColumnChooser_P_MultipleBandSupport")]
        [LocalizedCategory("LC_Behavior")]
        public MultipleBandSupport MultipleBandSupport
        {
            get
            {
                return this.multipleBandSupport;
            }
            set
            {
                
                if (value != this.multipleBandSupport)
                {
                    GridUtils.ValidateEnum(typeof(MultipleBandSupport), value);
                    this.multipleBandSupport = value;

                    this.SetNeedsReinitialization();
                }
            }
        }

        /// <summary>
        /// Specifies whether to show only hidden columns, only visible columns, 
        /// or all columns.
        /// </summary>
        [LocalizedDescription("LD_UltraGridColumnChooser_P_Style")]
        [LocalizedCategory("LC_Behavior")]
        public ColumnChooserStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (value != this.style)
                {
                    
                    GridUtils.ValidateEnum(typeof(ColumnChooserStyle), value);
                    this.style = value;

                    this.SetNeedsReinitialization();
                }
            }
        }

        /// <summary>
        /// Returns/sets whether the display should have the same look and feel as the source grid. 
        /// </summary>
        [LocalizedDescription("LD_UltraGridColumnChooser_P_SyncLookWithSourceGrid")]
        [LocalizedCategory("LC_Appearance")]
        public bool SyncLookWithSourceGrid
        {
            get
            {
                return this.syncLookWithSourceGrid;
            }
            set
            {
                if (value != this.syncLookWithSourceGrid)
                {
                    this.syncLookWithSourceGrid = value;

                    SetNeedsReinitialization();
                }
            }
        }

        /// <summary>
        /// Returns the currently selected item, either a column or a band.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CurrentSelectedItem
        {
            get
            {
                object selected = null;
                if (this.displayGrid != null && this.DisplayGrid != null)
                {
                    UltraGridRow activeRow = this.DisplayGrid.ActiveRow;

                    if (activeRow != null && activeRow.Cells.Exists(VALUE_COLUMN))
                        selected = ColumnBandHolder.GetWrappedValue(activeRow.Cells[VALUE_COLUMN]);
                }
                return selected;
                
            }
        }

        /// <summary>
        /// Gets or sets the name of the StyleLibrary from which to get styles
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraGridColumnChooser_P_StyleLibraryName")]
        public string StyleLibraryName
        {
            get
            {
                // We must have a current UltraGrid before we do this.
                // 
                return this.DisplayGrid != null
                    ? this.DisplayGrid.StyleLibraryName
                    : null;
            }
            set 
            {
                if (this.DisplayGrid != null)
                    this.DisplayGrid.StyleLibraryName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the style set of the underlying grid. 
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraGridColumnChooser_P_StyleSetName")]
        public string StyleSetName
        {
            get 
            {
                // We must have a current UltraGrid before we do this.
                // 
                return this.DisplayGrid != null
                    ? this.DisplayGrid.StyleSetName
                    : null;
            }
            set 
            {
                if (this.DisplayGrid != null)
                    this.DisplayGrid.StyleSetName = value;
            }
        }

        /// <summary>
        /// Returns/Sets the display order
        /// </summary>
        [LocalizedDescription("LD_UltraGridColumnChooser_P_ColumnDisplayOrder")]
        [LocalizedCategory("LC_Display")]
        public ColumnDisplayOrder ColumnDisplayOrder
        {
            get
            {
                return columnDisplayOrder;
            }
            set
            {
                if (this.columnDisplayOrder != value)
                {
                    this.columnDisplayOrder = value;
                    this.SetNeedsReinitialization();
                }
            }
        }

        // --------------------------------------------------------------------
        #region GetIdealSize

        /// <summary>
        /// Returns the ideal size of the column chooser based on the required size and other factors. This method only returns
        /// the ideal size. It is the responsibility of the parent container to set the ClientSize of the column chooser to
        /// this ideal size. It is usually necessary to set the size of the column chooser when showing the column chooser for
        /// it to be effective. (A column chooser control will have a valid ideal size only when it is pinned to some parent control. 
        /// The call to GetIdealSize can return an invalid size if the column chooser hasn't been pinned to some parent control yet.)
        /// </summary>
        /// <returns>The ideal size for the column chooser.</returns>
        /// <seealso cref="GetIdealSize(bool, float)"/>
        public System.Drawing.Size GetIdealSize()
        {
            return this.GetIdealSize( false );
        }

        /// <summary>
        /// Returns the ideal size of the column chooser based on the required size and other factors. This method only returns
        /// the ideal size. It is the responsibility of the parent container to set the control's <see cref="Control.Size"/> to 
        /// this ideal size. It is usually necessary to set the size for
        /// it to be effective. (A column chooser control will have a valid ideal size only when it is pinned to some parent control. 
        /// The call to GetIdealSize can return an invalid size if the column chooser hasn't been pinned to some parent control yet.)
        /// </summary>
        /// <param name="actualRequiredSize">
        /// If true, return the required size based on headers and column widths (and adjusting for the width of the scroll bar) only. 
        /// Otherwise the method uses the working screen height to make the size visually nicer. 
        /// </param>
        /// <param name="zoomFactor">
        /// Optional. An optionally specified zoom factor to adjust the suggested size by. 
        /// </param>
        /// <returns>The ideal size for the column chooser.</returns>
        /// <seealso cref="GetIdealSize()"/>
        public System.Drawing.Size GetIdealSize( bool actualRequiredSize, float zoomFactor = 1f )
        {
            this.VerifyInitialized();

            int hMargin = 8, vMargin = 8;
            int curHeight = 0;
            Size minSze = new Size(160, 240);
            Size suggSze = new Size(160, 240);

            if ((this.SourceGrid != null))
            {
                // The zoom factor argument is replaced by the source grid's own zoom whenever a
                // source grid is set.
                zoomFactor = SourceGrid.ZoomFactor;

                UltraGridLayout displayGridLayout = this.DisplayGrid.DisplayLayout;
                // The layout is cloned before auto-fit is turned off and columns are resized, and
                // CopyFrom restores it at the end. Measuring leaves the visible layout unchanged.
                UltraGridLayout clone = displayGridLayout.Clone();

                displayGridLayout.AutoFitStyle = AutoFitStyle.None;

                int colIndex = 0;

                foreach (UltraGridBand band in displayGridLayout.SortedBands)
                {
                    // Resize each column so that the header size is taken into account.
                    foreach (UltraGridColumn column in band.Columns)
                    {
                        if (!column.IsChaptered)
                            column.PerformAutoResizeHelper(null, 0, true, false, true);
                    }
                }

                // we need the column metrics as returned by GetOrigin and GetExtent methods
                // to be up to date so we initialize them
                //
                // Initialize metrics.
                displayGridLayout.ColScrollRegions.InitializeMetrics();

                foreach (UltraGridBand band in displayGridLayout.SortedBands)
                {
                    // Get the width including the band origin which could have been
                    // affected by row indentions
                    //
                    int width = band.GetOrigin(BandOrigin.PreRowArea) + band.GetExtent(BandOrigin.PreRowArea);

                    // colIndex ends up holding the widest band extent in pixels, origin included,
                    // not an index.
                    colIndex = Math.Max(colIndex, width);
                }

                // then do the same thing with the rows
                int rowHeightSum = 0;
                UltraGridRow prevRow = null;
                RowsEnumerator rowsEnumerator = new RowsEnumerator(displayGridLayout.Rows, null);
                while (rowsEnumerator.MoveNext())
                {
                    UltraGridRow row = rowsEnumerator.Current;

                    rowHeightSum += row.TotalHeight;

                    // Spacing between bands is added whenever consecutive rows belong to different
                    // bands.
                    if (prevRow != null && prevRow.Band != row.Band)
                        rowHeightSum += row.Band.Layout.InterBandSpacing;

                    prevRow = row;
                }

                if (MultipleBandSupport.ShowBandSelectionUI == this.MultipleBandSupport)
                    rowHeightSum += this.comboBoxBandSelector.Height;

                // add in margins
                //
                curHeight = vMargin;

                // Set the height/width of the sugg size
                //
                suggSze.Height = curHeight + rowHeightSum;

                int scrollBarWidth = displayGridLayout != null
                    ? displayGridLayout.VerticalScrollBarWidthResolved
                    : ScaledSystemInformation.GetVerticalScrollBarWidth(this);

                // Example: a margin of 8 plus a band width of 200 plus a scroll bar of 17 gives a
                // width of 225.
                suggSze.Width = hMargin + colIndex + scrollBarWidth;

                if (false == actualRequiredSize)
                {
                    Rectangle workingArea = new Rectangle(0, 0, 1, 1);
                    workingArea = UIElement.GetDeskTopWorkArea(this.SourceGrid.EditorContainerControl.RectangleToScreen(workingArea));

                    // The suggested size is at least 160 by 240 and at most the desktop work area
                    // of the screen holding the source grid.
                    suggSze.Width = Math.Min(Math.Max(minSze.Width, suggSze.Width),
                        workingArea.Width);
                    suggSze.Height = Math.Min(Math.Max(minSze.Height, suggSze.Height),
                        workingArea.Height);
                    // Don't make the column chooser's height larger than three times the
                    // length of the width. It keeps things looking aesthetically pleasing.
                    suggSze.Height = Math.Min(suggSze.Height, 3 * suggSze.Width);
                }

                displayGridLayout.CopyFrom(clone);
            }

            System.Drawing.Size zoomedSuggSze = suggSze;
            zoomedSuggSze.Width = Utilities.GetZoomedValue(zoomedSuggSze.Width,
                zoomFactor, false);
            zoomedSuggSze.Height = Utilities.GetZoomedValue(zoomedSuggSze.Height,
                zoomFactor, false);
            Rectangle screenWorkingArea = SystemInformation.WorkingArea;
            Size suggSizeCopy = screenWorkingArea.Size;
            // After zooming, the size is clipped again to the primary screen's working area.
            zoomedSuggSze.Width = Math.Min(suggSizeCopy.Width, zoomedSuggSze.Width);
            zoomedSuggSze.Height = Math.Min(suggSizeCopy.Height, zoomedSuggSze.Height);

            return zoomedSuggSze;
        } 

        #endregion // GetIdealSize 
        // --------------------------------------------------------------------

        /// <summary>
        /// Resets the MultipleBandSupport to the default value.
        /// </summary>
        public void ResetMultipleBandSupport() { this.MultipleBandSupport = MultipleBandSupport.ShowBandSelectionUI; }

        /// <summary>
        /// Resets the ColumnDisplayOrder to the default value
        /// </summary>
        public void ResetColumnDisplayOrder() { this.ColumnDisplayOrder = ColumnDisplayOrder.Alphabetical; }

        /// <summary>
        /// Resets the Style to the default value.
        /// </summary>
        public void ResetStyle() { this.Style = ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes; }

        /// <summary>
        /// Resets the SyncLookWithSourceGrid to the default value.
        /// </summary>
        public void ResetSyncLookWithSourceGrid() { this.SyncLookWithSourceGrid = true; }

        /// <summary>
        /// Gets the UIElement representing the header for the specified column. 
        /// This may return null if the header is not visible. 
        /// </summary>
        /// <returns></returns>
        public UIElement GetHeaderUIElement(UltraGridColumn column)
        {
            UIElement rtnVal = null;

            UltraGridCell cell = this.FindCellForColumn(this.DisplayGrid.Rows, column);
            if (cell != null)
            {
                rtnVal = this.DisplayGrid.DisplayLayout.UIElementInternal;
                if (rtnVal != null)
                    rtnVal = rtnVal.GetDescendant(typeof(RowUIElementBase), cell.Row);

                if (rtnVal != null)
                    rtnVal = rtnVal.GetDescendant(typeof(HeaderUIElement), column);
            }

            return rtnVal;
        }

        private UltraGridCell FindCellForColumn(RowsCollection rows, UltraGridColumn column)
        {
            UltraGridRow[] rowArray = rows.GetAllNonGroupByRows();

            for (int i = 0; i < rowArray.Length; i++)
            {
                UltraGridRow row = rowArray[i];

                UltraGridCell cell = row.Cells[VALUE_COLUMN];
                // Rows are matched by the wrapped column object, so band rows never match a
                // column.
                if (column == ColumnBandHolder.GetWrappedValue(cell))
                    return cell;

                if (row.ChildBands != null)
                {
                    foreach (UltraGridChildBand band in row.ChildBands)
                    {
                        cell = this.FindCellForColumn(band.Rows, column);
                        if (cell != null)
                            return cell;
                    }
                }
            }

            return null;
        }

        #region ShouldSerialize Methods for Properties

        /// <summary>
        /// Returns whether or not the SerializedCurrentBandKey property should be serialized. This is 
        /// required so that the property grid in VS.NET can analyze and provide the correct user interface. 
        /// </summary>
        /// <returns>True, if the property needs to be serialized. Otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSerializedCurrentBandKey()
        {
            return this.serializedCurrentBandKey != null && this.serializedCurrentBandKey.Length > 0;
        }

        /// <summary>
        /// Returns whether or not the MultipleBandSupport property should be serialized. This is 
        /// required so that the property grid in VS.NET can analyze and provide the correct user interface. 
        /// </summary>
        /// <returns>True, if the property needs to be serialized. Otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeMultipleBandSupport() { return this.multipleBandSupport != MultipleBandSupport.ShowBandSelectionUI; }

        /// <summary>
        /// Returns whether or not the ColumnDisplayOrder property should be serialized. This is 
        /// required so that the property grid in VS.NET can analyze and provide the correct user interface. 
        /// </summary>
        /// <returns>True, if the property needs to be serialized. Otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnDisplayOrder() { return this.columnDisplayOrder != DEFAULT_COLUMN_DISPLAY_ORDER; }

        /// <summary>
        /// Returns whether or not the Style property should be serialized. This is 
        /// required so that the property grid in VS.NET can analyze and provide the correct user interface. 
        /// </summary>
        /// <returns>True, if the property needs to be serialized. Otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeStyle() { return this.style != ColumnChooserStyle.AllColumnsAndChildBandsWithCheckBoxes; }

        /// <summary>
        /// Returns whether or not the SyncLookWithSourceGrid property should be serialized. This is 
        /// required so that the property grid in VS.NET can analyze and provide the correct user interface. 
        /// </summary>
        /// <returns>True, if the property needs to be serialized. Otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSyncLookWithSourceGrid() { return this.syncLookWithSourceGrid != true; }

        #endregion ShouldSerialize Methods for Properties

        /// <summary>
        /// Overridden. See <see cref="Component.Dispose(bool)"/>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Setting SourceGrid to null unhooks the old grid. The second unhook only acts if a
            // hook was recorded without a matching SourceGrid.
            this.SourceGrid = null;

            this.UnhookFromSourceGrid();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Default size of the control
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                return new Size(140, 160);
            }
        }

        /// <summary>
        /// Returns/sets the padding for the UltraGridColumnChooser UI element. Hidden since ui element doesn't support it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Returns/sets the image layout to be used for the background image. Hidden because we don't use it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Overridden. See <see cref="Control.OnCreateControl()"/>
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            this.PerformLayout();
        }

        #region IUltraLicensedComponent Members

        /// <summary>
        /// Infrastructure.
        /// </summary>
        [DesignOnly(true), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ParenthesizePropertyName(true), LocalizedDescription("LD_UltraGrid_P_About"), LocalizedCategory("LC_Design")]
        [Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object About
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the <see cref="UltraLicense"/> that is associated with the control.
        /// </summary>
        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion IUltraLicensedComponent Members

        #region ISupportInitialize Members

        void ISupportInitialize.BeginInit()
        {
            // Rely on the underlying grid that will be in initialization mode.  
            // This will also take care of its child controls.
            //
            if (this.displayGrid != null)
                this.displayGrid.InternalSetInitializing(true);
        }

        void ISupportInitialize.EndInit()
        {
            // Rely on the underlying grid that will be in initialization mode.  
            // This will also take care of its child controls.
            //
            if (this.displayGrid != null)
                this.displayGrid.InternalSetInitializing(false);
        }

        #endregion ISupportInitialize Members

        /// <summary>
        /// Holder for column or band
        /// </summary>
        internal class ColumnBandHolder : IComparable
        {
            private object val;
            private string text;

            internal ColumnBandHolder(object val)
                : this(val, null)
            {
            }

            internal ColumnBandHolder(object val, string text)
            {
                this.val = val;
                this.text = text;
            }

            internal static object GetWrappedValue(UltraGridCell cell)
            {
                object obj = cell.Value;
                if (obj is ColumnBandHolder)
                    obj = ((ColumnBandHolder)obj).Value;

                return obj;
            }

            public object Value
            {
                get
                {
                    return this.val;
                }
            }

            public int CompareTo(object o)
            {
                // Holders sort by their display text, case-insensitively, in the current culture.
                // Null sorts as an empty string.
                return string.Compare(ToString(), (o == null) ? string.Empty : o.ToString(), true, System.Globalization.CultureInfo.CurrentCulture);
            }

            public override string ToString()
            {
                if (null != this.text)
                    return this.text;

                if (this.val is UltraGridColumn)
                {
                    UltraGridColumn column = this.val as UltraGridColumn;

                    return column.ColumnChooserCaptionResolved;
                }
                else if (this.val is UltraGridBand)
                {
                    string caption = ((UltraGridBand)this.val).Header.Caption;

                    // This can return null, so we need to return our empty strings
                    //
                    if (null == caption)
                        caption = string.Empty;

                    return caption;
                }

                return null != this.val ? this.val.ToString() : string.Empty;
            }

            public override bool Equals(object o)
            {
                // A holder equals either its wrapped object or another holder of the same object,
                // compared by reference. Combo lookups with new holders rely on this.
                return this.val == o || (o is ColumnBandHolder && ((ColumnBandHolder)o).val == this.val);
            }

            public override int GetHashCode()
            {
                // A null value hashes to 0, which stays consistent with Equals for holders that
                // both wrap null.
                if (this.val == null)
                    return 0;

                return this.val.GetHashCode();
            }
        }
    }
}
