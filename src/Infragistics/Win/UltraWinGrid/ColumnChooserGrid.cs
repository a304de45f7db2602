/*
 * Supplies the grid hosted inside a column chooser, whose rows carry a "Value" cell wrapping a
 * column or band and a "Visible" check cell. When the parent chooser allows multi-select, the user
 * can drag several selected rows out as column headers, flip the Visible checkbox of every
 * selected row at once with Space or a checkbox click, and select all data rows with Ctrl+A. A
 * drag begins through the ISelectionManager hook, which finds the header element under the
 * pointer, prepares this grid's drag effect, captures the mouse and then hands the headers to the
 * owning grid's drag machinery. Cells holding a checkbox report a non-selectable item, so clicking
 * them doesn't change the selection.
 */
#region Includes
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared; 
#endregion


namespace Infragistics.Win.UltraWinGrid
{
  #region ColumnChooserGrid

  /// <summary>
  /// Grid control that's configured to use in conjunction with
  /// <see cref="UltraGridColumnChooser"/>
  /// </summary>
  [System.ComponentModel.ToolboxItem(false)]
  public class ColumnChooserGrid : UltraGrid, ISelectionManager
  {
    /// <summary>
    /// Created on first use by NonSelectableItem and then shared by every checkbox cell.
    /// </summary>
    private NonSelectableItem nonSelectableItem;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ColumnChooserGrid() : base()
    {
    }

    /// <summary>
    /// The column chooser that contains this grid.
    /// </summary>
    private UltraGridColumnChooser ParentControl 
    { 
      // Null when this grid isn't placed under an UltraGridColumnChooser, which turns every
      // multi-select path below into a no-op.
      get { return Utilities.GetParent(this) as UltraGridColumnChooser; }
    }

    /// <summary>
    /// Indicates whether this column chooser grid is multi-select capable.
    /// </summary>
    internal bool MultiSelect
    {
      get
      {
        UltraGridColumnChooser parent = this.ParentControl;
        if (parent == null)
          return false;
        
        return parent.MultiSelectEnabled;
      }
    }

    /// <summary>
    /// Follows the first row's band to its layout's grid, cast to UltraGrid; null when there are no
    /// rows or no layout.
    /// </summary>
    private UltraGrid SourceGrid
    {
      get
      {
        // If the rows count is 0, then we'll just return null.
        //
        if ( 0 == this.Rows.Count )
          return null;

        UltraGridBand band = this.Rows.Count > 0 ? this.Rows[0].Band : null;
        UltraGridLayout layout = band != null ? band.Layout : null;
        
        if (layout == null)
          return null;
        return layout.Grid as UltraGrid;
      }
    }

    #region ISelectionManager methods

    /// <summary>
    /// Returns false on every path, even after a drag starts; it stops early without dragging when
    /// multi-select is off, SourceGrid is null, the item isn't a row, or no chooser
    /// GridHeaderElement lies under the pointer.
    /// </summary>
    bool ISelectionManager.OnDragStart(ISelectableItem item, Point location)
    {
      UltraGridColumnChooser ultraGridColumnChooser = this.ParentControl;
      if (ultraGridColumnChooser == null || !ultraGridColumnChooser.MultiSelectEnabled)
        return false;
      UltraGrid sourceGrid = this.SourceGrid;
      if (sourceGrid == null)
        return false;
      UltraGridRow columnChooserRow = item as UltraGridRow;
      if (columnChooserRow == null)
        return false;
      ColumnChooserGridCreationFilter.GridHeaderElement gridHeaderElem = null;
      // Walks up from the hit element so a press on the header's text or image child still finds
      // the enclosing header.
      for (UIElement parent = ControlUIElement.ElementFromPoint(location); parent != null; parent = parent.Parent)
      {
        gridHeaderElem = parent as ColumnChooserGridCreationFilter.GridHeaderElement;
        if (gridHeaderElem != null)
          break;
      }
      if (gridHeaderElem == null)
        return false;
      // This grid's own drag effect must be set up successfully before the mouse is captured and
      // StartDrag runs.
      if (!this.InitializeColumnDrag(columnChooserRow))
        return false;
      ColumnHeader header = gridHeaderElem.Header as ColumnHeader;
      UIElement captureMouseForThis = gridHeaderElem;
      // Capture goes to the header element so it keeps receiving mouse messages, and StartDragging
      // below flags it as dragging.
      ControlUIElement.CaptureMouseForElement(captureMouseForThis);
      // One header per selected row, not just the pressed one, so a multi-row selection is dragged
      // together.
      ColumnHeader[] selectedColumns = this.GetDragColumns(this.Selected.Rows);
      this.StartDrag(selectedColumns);
      gridHeaderElem.StartDragging();
      return false;
    }

    #endregion // ISelectionManager methods

    /// <summary>
    /// The first header's band and grid drive the whole drag; returns false when the array is
    /// empty, its first entry or column is null, the grid isn't an UltraGrid, or that grid has no
    /// DragEffect.
    /// </summary>
    internal bool StartDrag(ColumnHeader[] headers)
    {
      UltraGridBand band = headers == null || headers.Length == 0 ? null : headers[0]?.Column?.Band;
      UltraGridLayout layout = band?.Layout;
      UltraGrid sourceGrid = layout == null ? null : layout.Grid as UltraGrid;
      if (sourceGrid == null)
        return false;
      DragStrategyColumn dragStrategy = new DragStrategyColumn(band, sourceGrid);
      // Cleared first so only the passed headers are dragged.
      dragStrategy.DragItems.Clear();
      dragStrategy.DragItems.AddRange(headers);
      DragEffect dragEffect = sourceGrid.DragEffect;
      if (dragEffect == null)
        return false;
      dragEffect.Setup(dragStrategy);
      dragEffect.Display();
      // Called only after the drag effect is set up and displayed.
      sourceGrid.ColumnChooser_OnDragStart();
      return true;
    }

    /// <summary>
    /// Returns false unless rows are selected, the pressed row's Value cell wraps a column whose
    /// band leads to an UltraGrid, and this grid has a DragEffect.
    /// </summary>
    private bool InitializeColumnDrag(UltraGridRow columnChooserRow)
    {
      SelectedRowsCollection selectedRows = this.HasSelectedBeenAllocated && this.Selected.HasRows ? this.Selected.Rows : null;
      if (selectedRows == null || selectedRows.Count == 0 || columnChooserRow == null || this.DragEffect == null)
        return false;
      // A row wrapping a band rather than a column yields null here, so band rows cannot start a
      // drag.
      UltraGridColumn column = (columnChooserRow.Cells["Value"].Value as UltraGridColumnChooser.ColumnBandHolder)?.Value as UltraGridColumn;
      UltraGridBand band = column?.Band;
      if (band == null)
        return false;
      UltraGridLayout layout = band?.Layout;
      UltraGrid sourceGrid = layout == null ? null : layout.Grid as UltraGrid;
      if (sourceGrid == null)
        return false;
      ColumnHeader[] dragColumns = this.GetDragColumns(selectedRows);
      DragStrategyColumn dragStrategy = new DragStrategyColumn(band, sourceGrid);
      dragStrategy.DragItems.AddRange(dragColumns);
      this.DragEffect.Setup(dragStrategy);
      return true;
    }

    /// <summary>
    /// The array length matches the selected row count; a row not wrapping a column leaves a null
    /// slot, e.g. three selected rows with a band row in the middle give {header, null, header}.
    /// </summary>
    private ColumnHeader[] GetDragColumns(SelectedRowsCollection selectedRows)
    {
      ColumnHeader[] dragColumns = new ColumnHeader[selectedRows.Count];
      for (int index = 0; index < selectedRows.Count; ++index)
      {
        UltraGridRow row = selectedRows[index];
        UltraGridColumn column = (row.Cells["Value"].Value as UltraGridColumnChooser.ColumnBandHolder)?.Value as UltraGridColumn;
        if (column != null)
          dragColumns[index] = column.Header;
      }
      return dragColumns;
    }

    /// <summary>
    /// Raises the <see cref="KeyDown"/> event.
    /// </summary>
    /// <param name="e"><see cref="KeyEventArgs"/> that contains the event data.</param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      // Leaves keys that a base handler already consumed.
      if ( e.Handled )
        return;

      UltraGridColumnChooser parent = this.ParentControl;

      if (parent != null && parent.MultiSelectEnabled)
      {
        UltraGridRow activeRow = this.ActiveRow;

        // Only unmodified Space, and only when the active row is part of the selection.
        if (e.KeyCode == Keys.Space && !e.Control && !e.Shift && !e.Alt)
        {
          if (activeRow != null && activeRow.Selected)
          {
            this.ToggleCheckState();
            e.Handled = true;
          }
        }

        // Only Control is checked among the modifiers; the selection is replaced by every data row
        // of the active row's band.
        if ( e.KeyCode == Keys.A && e.Control && activeRow != null )
        {
          List<UltraGridRow> rows = new List<UltraGridRow>();

          foreach( object row in activeRow.Band.GetRowEnumerator(GridRowType.DataRow))
          {
            UltraGridRow gridRow = row as UltraGridRow;

            rows.Add( gridRow );
          }

          Selected.Rows.InternalClear();
          Selected.Rows.AddRange( rows.ToArray() );

          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="System.Windows.Forms.Control.MouseClick"/> event.
    /// </summary>
    /// <param name="e"><see cref="MouseEventArgs"/> that contains the event data.</param>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);

      UltraGridColumnChooser parent = this.ParentControl;

      if (parent == null || !parent.MultiSelectEnabled)
        return;

      // Hit-tests from the layout's main element and walks up so a click on the check glyph
      // resolves to its CheckBoxUIElement.
      UIElement mainElement = this.DisplayLayout.UIElement;

      CheckBoxUIElement clickedCheckBoxElement = null;
      for (UIElement checkBoxElement = mainElement.ElementFromPoint(e.Location); checkBoxElement != null; checkBoxElement = checkBoxElement.Parent)
      {
        clickedCheckBoxElement = checkBoxElement as CheckBoxUIElement;

        if (clickedCheckBoxElement != null)
          break;
      }

      if (clickedCheckBoxElement != null)
      {
        RowUIElementBase rowElementAncestor = clickedCheckBoxElement.GetAncestor(typeof (RowUIElementBase)) as RowUIElementBase;
        UltraGridRow row1 = rowElementAncestor?.Row;

        if (row1 != null)
        {
          // A click on a selected row applies to the whole selection; on an unselected row only
          // that row's Visible cell flips.
          if (row1.Selected)
            this.ToggleCheckState();
          else
            UltraGridColumnChooser.ToggleVisibleCellCheckState(row1.Cells["Visible"]);
        }
      }
    }

    /// <summary>
    /// Drives all selected rows to the opposite of the first selected row's Visible value, toggling
    /// only rows that differ; e.g. values true, false, true give a target of false, so the first
    /// and third rows are toggled. Each Visible value is cast to bool.
    /// </summary>
    internal void ToggleCheckState()
    {
      if (!this.Selected.HasRows)
        return;
      UltraGridCell cell = this.Selected.Rows[0].Cells["Visible"];

      bool on = !(bool)cell.Value;
      // Bracketed by BeginUpdate and EndUpdate, with the finally ending the update even if a
      // toggle throws.
      try
      {
        this.BeginUpdate();
        foreach (UltraGridRow selectedRow in this.Selected.Rows)
        {
          cell = selectedRow.Cells["Visible"];
          bool currentState = (bool)cell.Value;
          if (currentState != on)
            UltraGridColumnChooser.ToggleVisibleCellCheckState(cell);
        }
      }
      finally
      {
        this.EndUpdate(true);
      }
    }

    /// <summary>
    /// Cells hosting a checkbox map to the shared NonSelectableItem; any other element gets null.
    /// </summary>
    internal override ISelectableItem OverrideSelectableItem(UIElement element)
    {
      CellUIElement cellUIElement = element as CellUIElement;
      return cellUIElement != null && cellUIElement.GetDescendant(typeof (CheckBoxUIElement)) != null ? this.NonSelectableItem : null;
    }

    private ISelectableItem NonSelectableItem
    {
      get
      {
        if (this.nonSelectableItem == null)
          this.nonSelectableItem = new NonSelectableItem();
        return this.nonSelectableItem;
      }
    }
  }
  #endregion // ColumnChooserGrid
}
