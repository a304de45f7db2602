using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

namespace Infragistics.Win.UltraWinListView
{
  /// <summary>
  /// UIElement that represents ColumnHeaderUIElements
  /// </summary>
  public class UltraListViewColumnHeaderAreaUIElement : UIElement
  {
    private UltraListView listView = null;

    public UltraListViewColumnHeaderAreaUIElement(UltraListViewUIElement parent)
      : base(parent)
    {
    }

    public UltraListView ListView
    {
      get
      {
        // The control is looked up once and cached on first use.
        if (listView == null)
        {
          listView = this.Control as UltraListView;
        }
        return listView;
      }
    }

    /// <summary>
    /// Clipping keeps headers scrolled partly out of view and the drag preview inside the header
    /// area.
    /// </summary>
    protected override bool ClipChildren
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Control-level settings come first, then inherited appearance, then ultimate defaults, so
    /// each level only fills what the earlier ones left unset.
    /// </summary>
    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      // first resolve the resolved control level appearance
      this.ListView.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, false);

      // then resolve and used the inherited control appearance
      base.InitAppearance(ref appearance, ref requestedProps);

      // finally, resolve the ultimate defaults
      this.ListView.ResolveColumnHeaderAppearanceUltimateDefaults(ref appearance, ref requestedProps);
    }

    protected override void PositionChildElements()
    {
      UIElementsCollection elements = this.ChildElements;
      // The old children are kept in elements so they can be reused; clearing the collection makes
      // the adds below rebuild it in visible order.
      this.childElementsCollection = null;
      UltraListView listView = this.ListView;
      VisibleColumnsCollection visibleColumns = listView.VisibleColumns;
      int columnCount = visibleColumns.Count;
      System.Drawing.Rectangle rect = this.RectInsideBorders;
      System.Drawing.Rectangle columnHeaderAreaRectAlt = rect;
      System.Drawing.Point controlElementScrollPos = listView.ScrollManager.ScrollPosition;
      System.Drawing.Rectangle controlElementRectInsideBorders = this.ControlElement.RectInsideBorders;
      int offscreenWidth = 0;
      UltraListViewColumnHeaderUIElement columnHeaderElement = null;

      // get the column width for each of the visible cells; step thru the
      // column collection in its visible order
      System.Collections.Generic.List<int> columnWidths = visibleColumns.ColumnWidths;

      for (int i = 0; i < columnCount; i++)
      {
        UltraListViewColumnBase column = visibleColumns[i];
        int columnWidth = columnWidths[i];

        // Columns wholly left of the horizontal scroll position get no element, only an advance of
        // the running X.
        offscreenWidth += columnWidth;

        // if the column is still outside of the visible scroll area, then
        // don't bother computing its rectangle; simply offset by its width
        if (offscreenWidth < controlElementScrollPos.X)
        {
          columnHeaderAreaRectAlt.X += columnWidth;
        }
        else
        {
          // extract an existing element if it is present
          columnHeaderElement = UIElement.ExtractExistingElement(elements, typeof(UltraListViewColumnHeaderUIElement), true) as UltraListViewColumnHeaderUIElement;

          // if we didn't find an existing elem that could be reused, create a new one
          if (columnHeaderElement == null)
          {
            columnHeaderElement = new UltraListViewColumnHeaderUIElement(this, column);
          }
          else
          {
            columnHeaderElement.Initialize(column);
          }

          columnHeaderAreaRectAlt.Width = columnWidth;
          columnHeaderElement.Rect = columnHeaderAreaRectAlt;

          // add the element to the child elements
          this.ChildElements.Add(columnHeaderElement);

          // update the rect
          columnHeaderAreaRectAlt.X += columnWidth;

          // once we are beyond the visible width, bail
          if (columnHeaderAreaRectAlt.X > controlElementRectInsideBorders.Right)
            break;
        }
      }

      // add a dummy column header, if needed
      bool autoFitColumns = UltraListViewStyle.Details == listView.View ? listView.ViewSettingsDetails.AutoFitColumnsResolved : false;

      if (!autoFitColumns)
      {
        // only add the dummy column when the right edge of the column header
        // area is still visible in the view
        if (columnHeaderAreaRectAlt.X < controlElementRectInsideBorders.Right)
        {
          // A filler header covers the gap to the right edge, but only when columns are not
          // auto-fitted.
          int dummyColumnWidth = listView.Metrics.DummyColumnHeaderWidth;

          // if the dummycolumnwidth is less than 1 (i.e. 0), there is no
          // padding between the last column and the right edge of the control
          if (dummyColumnWidth > 0)
          {
            columnHeaderElement = UIElement.ExtractExistingElement(elements, typeof(UltraListViewColumnHeaderUIElement), true) as UltraListViewColumnHeaderUIElement;

            // if we didn't find an existing elem that could be reused, create a new one
            if (columnHeaderElement == null)
            {
              columnHeaderElement = new UltraListViewColumnHeaderUIElement(this, null);
            }
            else
            {
              columnHeaderElement.Initialize(null);
            }
            columnHeaderAreaRectAlt.Width = dummyColumnWidth;
            columnHeaderElement.Rect = columnHeaderAreaRectAlt;
            this.ChildElements.Add(columnHeaderElement);
          }
        }
      }

      // add the drag column header when a dragdrop operation is in progress
      UltraListViewColumnDragManager columnDragManager = listView.ColumnDragManager;

      if (columnDragManager.IsDragInProgress)
      {
        UltraListViewColumnBase dragColumn = columnDragManager.DragSourceColumn;
        UltraListViewDragColumnHeaderUIElement columnDragElement = null;
        columnDragElement = UIElement.ExtractExistingElement(elements, typeof(UltraListViewDragColumnHeaderUIElement), true) as UltraListViewDragColumnHeaderUIElement;

        // if we didn't find an existing elem that could be reused, create a new one
        if (columnDragElement == null)
        {
          columnDragElement = new UltraListViewDragColumnHeaderUIElement(this, dragColumn);
        }
        else
        {
          columnDragElement.Initialize(dragColumn);
        }

        // The preview is placed from the live mouse position less the grab offset and takes the
        // dragged column's resolved width.
        System.Drawing.Point cursorPos = listView.PointToClient(System.Windows.Forms.Control.MousePosition);
        int pixelDelta = columnDragManager.DragSourceColumnPixelDelta;

        int x = cursorPos.X - pixelDelta;
        System.Drawing.Rectangle dragColumnRect = rect;
        dragColumnRect.X = x;
        dragColumnRect.Width = dragColumn.SettingsResolved.Width;
        columnDragElement.Rect = dragColumnRect;

        // The preview is added last so it is drawn over the real headers.
        this.ChildElements.Add(columnDragElement);
      }
    }

    protected override void DrawBackColor(ref Infragistics.Win.UIElementDrawParams drawParams)
    {
      // don't draw the background since each column header paints its own; just leave it transparent
    }
  }
}
