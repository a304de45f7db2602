namespace Infragistics.Win.UltraWinListView
{
  /// <summary>
  /// Class that is used to manage the dragging of column via mouse by the end-user.
  /// </summary>
  internal class UltraListViewColumnDragManager
  {
    private UltraListView listView;
    private bool columnDragInProgress;
    private UltraListViewColumnBase dropTargetColumn;
    private int dragSourceColumnPixelDelta;

    internal UltraListViewColumnDragManager(UltraListView listView)
    {
      this.listView = listView;
    }

    /// <summary>
    /// Gets the horizontal offset of the cursor from the left edge of the dragged column header.
    /// </summary>
    public int DragSourceColumnPixelDelta
    {
      get { return this.dragSourceColumnPixelDelta; }
    }

    /// <summary>
    /// Gets a value that indicates whether a column is being dragged currently by a user.
    /// </summary>
    public bool IsDragInProgress
    {
      // A drag is in progress only while the flag is set and a column is still selected, so
      // clearing the selection ends the drag too.
      get { return null != this.DragSourceColumn; }
    }

    /// <summary>
    /// Gets the direction in which the column is being dragged.
    /// </summary>
    public ColumnDragDirection DragDirection
    {
      get
      {
        UltraListViewColumnBase dragSourceColumn = this.DragSourceColumn;
        UltraListViewColumnBase dropTargetColumn = this.DropTargetColumn;

        if (null != dragSourceColumn &&
               null != dropTargetColumn &&
               dragSourceColumn != dropTargetColumn)
        {
          VisibleColumnsCollection visibleColumns = this.listView.VisibleColumns;
          int sourceColumnPosition = visibleColumns.IndexOf(dragSourceColumn);
          int targetColumnPosition = visibleColumns.IndexOf(dropTargetColumn);

          // Positions come from the visible column order; a target at or to the right of the
          // source counts as After.
          if (targetColumnPosition >= sourceColumnPosition)
            return ColumnDragDirection.After;
          else
            return ColumnDragDirection.Before;
        }

        return ColumnDragDirection.None;
      }
    }

    /// <summary>
    /// Gets the column that is curretly selected.
    /// </summary>
    public UltraListViewColumnBase SelectedColumn
    {
      get { return this.listView.SelectionManager.SelectedColumn; }
    }

    /// <summary>
    /// Gets the column being dragged.
    /// </summary>
    public UltraListViewColumnBase DragSourceColumn
    {
      get
      {
        UltraListViewColumnBase selectedColumn = this.SelectedColumn;
        return this.columnDragInProgress && selectedColumn != null ? selectedColumn : null;
      }
    }

    /// <summary>
    /// Gets the column that is intended to (potentially, if the drag/drop operation
    /// weren't to be cancelled) become position location of the column be dragged.
    /// </summary>
    public UltraListViewColumnBase DropTargetColumn
    {
      get { return this.dropTargetColumn; }

      set
      {
        if (value != this.dropTargetColumn)
          this.dropTargetColumn = value;

        // Child elements are re-laid out on every set, even when the value is unchanged, so the
        // drag preview follows the cursor.
        this.listView.UIElement.DirtyChildElements(true);
      }
    }

    /// <summary>
    /// Used to start the column dragging operation.
    /// </summary>
    public bool StartColumnDrag(System.Drawing.Point cursorPosition)
    {
      // The flag is cleared first so any early return leaves no drag in progress.
      this.columnDragInProgress = false;

      if (null == this.SelectedColumn)
        return false;

      ColumnMovingEventArgs columnMovingArgs = new ColumnMovingEventArgs(this.SelectedColumn);
      this.listView.EventManager.FireEvent(UltraListViewEventIds.ColumnMoving, columnMovingArgs);

      // A handler of ColumnMoving can cancel the drag before it starts.
      if (columnMovingArgs.Cancel)
        return false;

      UltraListViewColumnHeaderUIElement columnHeaderElement = ColumnHeaderElementFromPoint(cursorPosition);

      if (null == columnHeaderElement)
        return false;

      // The cursor's offset inside the header is kept so the preview keeps the same grab point; a
      // click 30 pixels into a header at x 100 stores 30.
      this.dragSourceColumnPixelDelta = cursorPosition.X - columnHeaderElement.Rect.X;
      this.columnDragInProgress = true;

      return this.columnDragInProgress;
    }

    /// <summary>
    /// Used to update the drop target while a column is being dragged.
    /// </summary>
    public void OnColumnDragMove(System.Drawing.Point cursorPos)
    {
      UltraListViewColumnBase dragSourceColumn = this.DragSourceColumn;

      if (dragSourceColumn != null)
      {
        UIElement mouseCaptureElem = this.listView.UIElement.ElementFromPoint(cursorPos);
        UltraListViewColumnHeaderUIElement columnHeaderElement = ColumnHeaderElementFromPoint(cursorPos);

        if (null != columnHeaderElement)
        {
          UltraListViewColumnBase newDropTargetColumn = columnHeaderElement.Column;

          // Hovering over the source header clears the target, so dropping there moves nothing.
          if (newDropTargetColumn != dragSourceColumn)
            this.DropTargetColumn = newDropTargetColumn;
          else
            this.DropTargetColumn = null;
        }
      }
    }

    /// <summary>
    /// Used to complete/cancel the current column dragging operation.
    /// </summary>
    public void EndColumnDrag(bool canceled)
    {
      UltraListViewColumnBase selectedColumn = this.SelectedColumn;
      if (null == selectedColumn)
      {
        this.columnDragInProgress = false;
        return;
      }

      try
      {
        if (!canceled)
        {
          UltraListViewColumnBase dragSourceColumn = this.DragSourceColumn;
          UltraListViewColumnBase dropTargetColumn = this.DropTargetColumn;

          if (null != dropTargetColumn)
          {
            VisibleColumnsCollection visibleColumns = this.listView.VisibleColumns;
            // The source is moved into the target's current visible index and ColumnMoved is
            // raised after the move.
            int targetPosition = visibleColumns.IndexOf(dropTargetColumn);
            this.listView.RepositionColumnInDetailsView(dragSourceColumn, targetPosition);

            // handle the ColumnMoved event
            ColumnMovedEventArgs args = new ColumnMovedEventArgs(dragSourceColumn);
            this.listView.EventManager.FireEvent(UltraListViewEventIds.ColumnMoved, args);
          }
        }
      }
      finally
      {
        // Cleanup runs even if repositioning or an event handler throws, so the drag state,
        // selection and preview are always reset.
        this.columnDragInProgress = false;
        this.listView.SelectionManager.SelectedColumn = null;
        this.DropTargetColumn = null;
        this.dragSourceColumnPixelDelta = 0;
      }
    }

    /// <summary>
    /// Returns the ColumnHeaderUIElement from the point.
    /// </summary>
    /// <param name="point">The point to get the column header element at.</param>
    public UltraListViewColumnHeaderUIElement ColumnHeaderElementFromPoint(System.Drawing.Point point)
    {
      // locate the columnheaderareau element
      UltraListViewColumnHeaderAreaUIElement columnHeaderAreaElem = this.listView.UIElement.GetDescendant(typeof(UltraListViewColumnHeaderAreaUIElement)) as UltraListViewColumnHeaderAreaUIElement;

      if (null == columnHeaderAreaElem)
        return null;

      // Only the X coordinate matters; Y is pinned to the header area's top so the cursor may
      // leave the header row vertically during a drag.
      point.Y = columnHeaderAreaElem.RectInsideBorders.Y;

      // we could just use the point and use an ElementFromPoint to find
      // the column header element, but we want to potentially return the column
      // header element if it extends past the bounds of the header area (so we don't
      // affect the normal UIElement.ElementFromPoint logic)
      for (int i = 0; i < columnHeaderAreaElem.ChildElements.Count; i++)
      {
        UltraListViewColumnHeaderUIElement columnHeaderElem = columnHeaderAreaElem.ChildElements[i] as UltraListViewColumnHeaderUIElement;

        // The floating drag preview is skipped so it is never taken for a drop target.
        if (null != columnHeaderElem && !(columnHeaderElem is UltraListViewDragColumnHeaderUIElement))
        {
          System.Drawing.Rectangle columnHeaderRect = columnHeaderElem.Rect;

          if (columnHeaderRect.Contains(point))
            return columnHeaderElem;
        }
      }

      return null;
    }
  }
}
