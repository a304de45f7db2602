#region Using

using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;


#endregion // Using


namespace Infragistics.Win.UltraWinGrid
{
  #region ColumnChooserGridCreationFilter

  /// <summary>
  /// Replaces the Value cell of each chooser row with a header element that mirrors the source
  /// grid's column or band header. It also puts a background header inside the Visible cell.
  /// </summary>
  internal class ColumnChooserGridCreationFilter : IUIElementCreationFilter
  {
    #region Private members

    private UltraGridColumnChooser ultraGridColumnChooser;

    private ColumnChooserGridCreationFilter.GridHeaderElement extractedGridHeaderElem;

    private ColumnChooserGridCreationFilter.VisibleColumnGridHeaderElement visibleColumnGridHeaderElement; 

    #endregion // Private members

    #region Constructor
    
    internal ColumnChooserGridCreationFilter(UltraGridColumnChooser ultraGridColumnChooser)
    {
      this.ultraGridColumnChooser = ultraGridColumnChooser;
    } 
    
    #endregion // Constructor

    #region BeforeCreateChildElements
		/// <summary>
		/// Called by the UI Element framework prior to the child elements of the specified parent being created. 
		/// </summary>
		/// <param name="parent">Parent element whose children are about to be created</param>
		/// <returns>True if GroupHeaderElement is to be added, otherwise false.</returns>
		public virtual bool BeforeCreateChildElements( UIElement parent )
		{
			#region Validate elements -make thumb elements in correct state

      if (parent is UltraGridUIElement && this.ultraGridColumnChooser != null)
		  {
		    // Makes sure the chooser is initialized before the grid builds any elements.
		    this.ultraGridColumnChooser.VerifyInitialized();
		  }

			#endregion // Validate elements -make thumb elements in correct state
			
			#region Virtualize Header

			// this component only cares about RowCellArea(s) which is where the headers are hosted
      RowCellAreaUIElement rowCellArea = parent as RowCellAreaUIElement;
			// The old header element is taken out of the row area here so it can be reused after
			// the children are rebuilt, instead of creating a new one each time.
			if ( null != rowCellArea )
			{
				// take the existing element - it will be positioned
        this.extractedGridHeaderElem = GridUtils.ExtractExistingElement(rowCellArea.ChildElements, typeof(GridHeaderElement), true) as ColumnChooserGridCreationFilter.GridHeaderElement;
			}
			else
			{
				// see if we're processing the Visible cell in the relevant row. If so, cache
				// the GridHeaderElement that hosts the icon so it can be added later
				CellUIElement cell = parent as CellUIElement;
				if (cell != null && cell.Column != null && cell.Column.Key == "Visible")
				{
          this.visibleColumnGridHeaderElement = GridUtils.ExtractExistingElement(cell.ChildElements, typeof(VisibleColumnGridHeaderElement), true) as VisibleColumnGridHeaderElement;
          // When no element can be reused, a new one is built from the row's wrapped column. If
          // the row wraps no column, the Value cell's own column is used instead.
          if (this.visibleColumnGridHeaderElement == null)
          {
            rowCellArea = cell.GetAncestor(typeof(RowCellAreaUIElement)) as RowCellAreaUIElement;
            UltraGridRow row = rowCellArea?.Row;

            // row can be null, create a temp GridHeaderElement 
            UltraGridColumnChooser.ColumnBandHolder columnHolder = row != null && row.Cells.Exists("Value") 
              ? row.Cells["Value"].Value as UltraGridColumnChooser.ColumnBandHolder 
              : null;

            UltraGridColumn column = columnHolder?.Value as UltraGridColumn;
            if (column == null)
              column = row != null && row.Cells.Exists("Value") 
                ? row.Cells["Value"].Column 
                : null;

            // With no column found, no Visible-cell header is added for this pass.
            if (column != null )
              this.visibleColumnGridHeaderElement  = new VisibleColumnGridHeaderElement(cell, column.Header);
          }
				}
			}
			#endregion // Virtualize Header
			
			#region Virtualize Band Header

			// this component does not care about Band HeaderUIElement(s)
			//
			return false;

			#endregion // Virtualize Band Header
		}

    #endregion BeforeCreateChildElements

    #region UpstreamHeader

    /// <summary>
    /// Creates a new instance of a Grid Header Element. Optionally reuses an extracted GridHeadeElement instance if it
    /// matches the specified parent and Header. No exception is thrown if the extracted element doesn't match.
    /// </summary>
    /// <param name="header">Header being shown by the new element</param>
    /// <param name="parent">Parent for the Grid Header element</param>
    /// <returns>New GridHeaderElement</returns>
    private ColumnChooserGridCreationFilter.GridHeaderElement CreateNewGridHeaderElement(UIElement parent, HeaderBase header)
    {
      // The extracted element is reused only if it is not disposed and still has the same parent
      // and header. Otherwise a new one is made.
      GridHeaderElement newGridHeaderElement = null;

      // reuse element only if the non-null Header matches.
      if (this.extractedGridHeaderElem != null
        && !this.extractedGridHeaderElem.Disposed
        && parent == this.extractedGridHeaderElem.Parent
        && this.extractedGridHeaderElem.Header == header)
      {
        newGridHeaderElement = this.extractedGridHeaderElem;
        // Cleared after it is taken, so the same element is never handed out twice.
        this.extractedGridHeaderElem = null;
      }

      if (newGridHeaderElement == null)
        newGridHeaderElement = new GridHeaderElement(parent, header);

      return newGridHeaderElement;
    }

    #endregion //UpstreamHeader
   
    #region AfterCreateChildElements
    /// <summary>
    /// Called by the UI Element framework after the child elements of the UIElement have been created. 
    /// </summary>
    /// <param name="parent">Parent element whose children have just been created</param>        
    public virtual void AfterCreateChildElements( UIElement parent )
    {
      // A row cell area swaps its Value cell for a header. A Visible cell gets the cached
      // background header.
      RowCellAreaUIElement rowCellArea = parent as RowCellAreaUIElement;
      CellUIElement cellUIElement = rowCellArea == null ? parent as CellUIElement : null;
      if (rowCellArea != null)
      {
        int count = rowCellArea.ChildElements.Count;
        // Walks backwards so that RemoveAt does not shift the indexes still to be visited. Only
        // the first Value cell found is handled.
        for (int index = count - 1; index >= 0; --index)
        {
          CellUIElement cell = rowCellArea.ChildElements[index] as CellUIElement;
          if (cell != null && cell.Column != null && "Value" == cell.Column.Key)
          {
            Rectangle rect = cell.Rect;
            rowCellArea.ChildElements.RemoveAt(index);
            UIElement childElement = null;
            UltraGridRow row = rowCellArea.Row;
            UltraGridCell valueCell = row.Cells["Value"];
            UltraGridCell visibleCell = row.Cells.Exists( "Visible" ) ? row.Cells["Visible"] : null;
            object wrappedValue = UltraGridColumnChooser.ColumnBandHolder.GetWrappedValue(valueCell);
            UltraGridColumn wrappedColumn = wrappedValue as UltraGridColumn;
            if (wrappedColumn != null)
            {
              childElement = this.CreateNewGridHeaderElement(rowCellArea, wrappedColumn.Header);
              // A column header is disabled when its Value cell is disabled.
              childElement.Enabled = Activation.Disabled != valueCell.ActivationResolvedInternal;
            }
            else
            {
              UltraGridBand wrappedBand = wrappedValue as UltraGridBand;
              if (wrappedBand != null)
              {
                childElement = this.CreateNewGridHeaderElement(rowCellArea, wrappedBand.Header);
                // Band headers are never enabled as elements. Double-click decides separately
                // whether a band can be toggled.
                childElement.Enabled = false;
                  
                // For a band row whose Visible cell is hidden, all other cells are removed and the
                // header fills the whole row.
                if (visibleCell.InternalHidden)
                {
                  rowCellArea.ChildElements.Clear();
                  rect = rowCellArea.Rect;
                }
              }
            }
            if (childElement == null)
              break;

            childElement.Rect = rect;
            rowCellArea.ChildElements.Add(childElement);
            break;
          }
        }
      }
      else if (cellUIElement != null && this.visibleColumnGridHeaderElement != null)
      {
        this.visibleColumnGridHeaderElement.Rect = cellUIElement.Rect;
        // Inserted at index 0 so that it sits behind the checkbox and is drawn first.
        cellUIElement.ChildElements.Insert(0, this.visibleColumnGridHeaderElement);
      }
    } 
    #endregion AfterCreateChildElements

  #region GridHeaderElement

  /// <summary>
  /// A header element that lives inside a chooser row. It cannot be resized or edited, and it shows
  /// the column chooser caption.
  /// </summary>
  internal class GridHeaderElement : HeaderUIElement
  {
    #region Private members

    protected HeaderBase sourceGridHeader; 

    #endregion // Private members

    #region Constructor

	  internal GridHeaderElement(UIElement parent, HeaderBase sourceGridHeader) : base(parent, sourceGridHeader)
	  {
      this.sourceGridHeader = sourceGridHeader;
	  }

    #endregion // Constructor

    #region InitAppearance

    protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
    {
      HeaderBase header = this.Header;
      if (header != null)
      {
        UltraGridRow row = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
        UltraGridCell cell = row == null ? null : row.Cells["Value"];
        // The active row's cell colors are merged in, except while the mouse is pressed on the
        // header or with XP-themed headers.
        if (header.Column != null && row != null && row.IsActiveRow && !this.IsMouseDownOverElem && Infragistics.Win.HeaderStyle.XPThemed != this.HeaderStyle)
        {
          AppearanceData backAppData = new AppearanceData();
          AppearancePropFlags backFlags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
          row.ResolveCellAppearance( cell.Column, ref backAppData, ref backFlags, false, true, ForceActive.None, false, false, false, false);
          AppearanceData.Merge(ref appData, ref backAppData, ref flags);
        }

        appData.TextHAlign = Infragistics.Win.HAlign.Left;
        // Clearing the flag marks the alignment as resolved, so base.InitAppearance does not
        // override the left alignment.
        flags &= ~AppearancePropFlags.TextHAlign;

        // make band headers bold
        //
        if (header is BandHeader)
        {
          appData.FontData.Bold = DefaultableBoolean.True;
          flags &= ~AppearancePropFlags.FontData;
        }
      }

      base.InitAppearance(ref appData, ref flags);
    }

    #endregion // InitAppearance

    #region PositionChildElements

    protected override void PositionChildElements()
    {
      HeaderBase header = this.Header;
      if (header == null)
        return;

      // Elements without a foreground, such as the Visible-cell background, keep no children.
      if (!this.HasForeground)
        return;

      base.PositionChildElements();
      
      TextUIElementBase textElem = null;
      ImageUIElementBase imageElem = null;
      // Only the text and image children are kept; all other children, such as sort or filter
      // indicators, are removed. The walk runs backwards so the removals are safe.
      for (int index = this.ChildElements.Count - 1; index >= 0; --index)
      {
        UIElement childElement = this.ChildElements[index];
        TextUIElementBase textUIElementBase = childElement as TextUIElementBase;
        if (textUIElementBase != null)
        {
          textElem = textUIElementBase;
        }
        else
        {
          ImageUIElementBase imageUiElementBase = childElement as ImageUIElementBase;
          if(imageUiElementBase != null)
            imageElem = imageUiElementBase;
          else
            this.ChildElements.RemoveAt(index);
        }
      }
      Rectangle rect = this.RectInsideBorders;
      if (textElem == null)
        return;
      // Resets the text orientation so the caption is not drawn rotated inside a row.
      textElem.TextOrientation = null;

      ColumnHeader columnHeader = this.Header as ColumnHeader;
      if(columnHeader != null)
      {
        UltraGridColumn column = columnHeader.Column;

        if (column != null)
           textElem.Text = column.ColumnChooserCaptionResolved;

      }

      if (imageElem != null)
      {
        Rectangle bounds = imageElem.Rect;
        // When the image does not overlap the text, the text fills the space to the right of the
        // image, or the space before it.
        if (!bounds.IntersectsWith(textElem.Rect))
        {
          Rectangle imageRect = imageElem.Rect;
          Rectangle textRect = textElem.Rect;
          if (textRect.X > imageRect.X)
          {
            textRect.X = imageRect.Right;
            textRect.Width = rect.Right - textRect.X;
          }
          else
            textRect.Width = imageRect.X - textRect.X;
          textElem.Rect = textRect;
          return;
        }
      }
      textElem.Rect = rect;
    } 
    #endregion PositionChildElements

    #region IsMouseDownOverElem
    /// <summary>
    /// The mouse counts as pressed over this header only while it holds the mouse capture.
    /// </summary>
    private bool IsMouseDownOverElem { get { return this.HasCapture; } }
    #endregion IsMouseDownOverElem
    
    #region OnMouseDown
    /// <summary>
    /// Called when the mouse has been pressed down over the element.
    /// </summary>
    /// <param name="e">Mouse event arguments.</param>
    /// <param name="adjustableArea">True if the mouse is over an adjustable area.</param>
    /// <param name="captureMouseForElement">Reference parameter.  Element which should exclusively receive all further mouse messages.  When this parameter is set the element's </param>
    /// <returns>Returns false to allow the message to be passed along to the underlying object.</returns>
    /// <remarks>
    /// <para class="body"><see cref="UIElement.OnMouseMove"/> is for internal use and should not be overridden.</para>
    /// </remarks>
    protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
    {
      // Clicking a header activates its row and clears the source grid's selected columns.
      UltraGridRow row = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
      row?.Activate();
      UltraGrid grid = this.Header == null ? null : this.Header.Band.Layout.Grid as UltraGrid;
      grid?.ClearSelectedColumns();
      ColumnChooserGrid ccg = this.Control as ColumnChooserGrid;
      bool multiSelect = ccg != null && ccg.MultiSelect;
      // In multi-select mode, returns false so the selection manager handles the press and the
      // drag.
      if (multiSelect)
        return false;
      // A disabled header takes the press without acting on it.
      return this.Enabled ? base.OnMouseDown(e, adjustableArea, ref captureMouseForElement) : true;
    } 
    #endregion OnMouseDown

    #region OnMouseUp
    /// <summary>
    /// Called when the mouse has been released over the element.
    /// </summary>
    /// <param name="e">Mouse event arguments.</param>
    /// <returns>True to cause the mouse message to be passed along to the underlying object.</returns>
    /// <remarks>
    /// <para class="body"><see cref="UIElement.OnMouseMove"/> is for internal use and should not be overridden.</para>
    /// </remarks> 
    protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
  		// Clears any pending sort, so clicking a chooser header never sorts the source grid.
  		this.sortClickPending = false;

      bool returnValue = base.OnMouseUp (e);

			UltraGridRow row = this.GetContext (typeof (UltraGridRow), true) as UltraGridRow;

			// Repaints the grid so the active row's header colors are updated.
			if ( null != row && row.IsActiveRow && !row.Layout.Disposed )
				row.Layout.DirtyGridElement();

      return returnValue;
    } 
    #endregion // OnMouseUp

    #region OnDoubleClick
    /// <summary>
    /// Called when control or element has been double clicked.
    /// </summary>
    /// <param name="adjustableArea">True if the double click occurred in an adjustable area.</param>
    /// <remarks>
    /// <para class="body">
    /// When this method is called the control does an upstream traversal along the element tree. Every element is given a 
    /// chance to cancel further processing which if cancelled will result in no further upstream processing.
    /// </para>
    /// </remarks>
    protected internal override void OnDoubleClick(bool adjustableArea)
    {
      // Double-clicking switches the column or band between hidden and shown in the source grid.
      ColumnHeader columnHeader = this.sourceGridHeader as ColumnHeader;
      if (columnHeader != null )
      {
        UltraGridColumn column = columnHeader.Column;
        if (column != null&& this.Enabled)
          column.Layout.Grid.ColumnChooser_SetHidden( column, !column.Hidden);
      }
      else
      {
        BandHeader bandHeader = this.sourceGridHeader as BandHeader;
        if (bandHeader != null)
        {
          // to enable/disable band headers, check if an enabled cell exists.
          // the cell/DEA will determine if the editor can be shown. By definition, if the editor can't be
          // shown then the cell is considered disabled and so should the band header - which should hide its columns
          //
          bool enableBand = false;
          RowCellAreaUIElement rowCellAreaElem = (RowCellAreaUIElement) this.GetAncestor(typeof (RowCellAreaUIElement));
          CellUIElementBase cellUIElement = null;

          // A band can be switched only when its Visible cell is enabled and has an editor.
          if (rowCellAreaElem != null && rowCellAreaElem.Row != null && rowCellAreaElem.Row.Cells.Exists("Visible"))
          {
            cellUIElement = (CellUIElementBase) rowCellAreaElem.GetDescendant(typeof (CellUIElementBase), rowCellAreaElem.Row.Cells["Visible"]);
            enableBand = cellUIElement != null && cellUIElement.Enabled && cellUIElement.FindEmbeddableUIElement() != null;
          }

          UltraGridBand band = bandHeader.Band;
          if (enableBand && band != null)
            band.Layout.Grid.ColumnChooser_SetHidden( band, !band.Hidden);
        }
      }
    } 
    #endregion // OnDoubleClick

    #region Overrides
    public override bool Adjustable
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Tells the grid this header belongs to a column chooser.
    /// </summary>
    internal override bool IsColumnChooserHeader { get { return true; } }

    internal override bool IsMultiSelectColumnChooserHeader
    {
      get
      {
        ColumnChooserGrid grid = this.Control as ColumnChooserGrid;
        return grid != null && grid.MultiSelect;
      }
    }

    #region HeaderState
    protected override UIElementButtonState HeaderState
    {
      get
      {
        if (!this.Enabled)
          return UIElementButtonState.Inactive;
        
        return base.HeaderState;
      }
    }
    #endregion HeaderState

    #region HasForeground
    protected virtual bool HasForeground { get { return true; } }
    #endregion HasForeground

    #region BorderSides
    public override Border3DSide BorderSides
    {
      get
      {
        // turn off left border because the merger will mark edges as non-mergeable if
        // they don't have borders
        Border3DSide bordersToDraw = base.BorderSides;
        // The left border is dropped so that neighbouring edges can still be merged.
        bordersToDraw &= ~Border3DSide.Left;
        return bordersToDraw;
      }
    }
		#endregion //BorderSides

    #region InternalHeaderState
    internal UIElementButtonState InternalHeaderState { get { return this.HeaderState; } }
    #endregion InternalHeaderState

	#region Behavioral Properties

	#region IsUiaElement

	/// <summary>
	/// Gets a value that indicates whether the element is an AutomationElement. A element is not an automation element 
	/// if it is only use to display an image.
	/// </summary>
	public override bool IsUiaElement
	{
		get { return false; }
	}

	#endregion IsUiaElement

    #endregion Behavioral Properties

	#region SelectableItem Property
    /// <summary>
    /// Returns the object that represents the item managed by this element.
    /// </summary>
    public override ISelectableItem SelectableItem
    {
      get
      {
        ColumnChooserGrid ccg = this.Control as ColumnChooserGrid;
        if (ccg != null && ccg.MultiSelect)
        {
          // In multi-select mode the row, not the header, is what gets selected and dragged.
          UltraGridRow row = this.GetContext(typeof(UltraGridRow)) as UltraGridRow;
          if (row != null)
            return row;
        }

        return base.SelectableItem;
      }
    }
    #endregion SelectableItem Property
    
    #region InitiateDragMove
    /// <summary>
    /// Sends a left-button move at the given point to drive a drag that is already running.
    /// </summary>
    internal void DoDragMove(Point clientPos)
    {
      MouseEventArgs e2 = new MouseEventArgs(MouseButtons.Left, 0, clientPos.X, clientPos.Y, 0);
      this.OnMouseMove(e2);
    }
    #endregion BeginDragging

    #region StartDragging
    internal void StartDragging() { this.startDragging = true; }
    #endregion StartDragging

    #region EndDragHelper
    /// <summary>
    /// After a drag ends in multi-select mode, or when this element is not in a ColumnChooserGrid,
    /// the source grid's selected columns are cleared.
    /// </summary>
    internal override bool EndDragHelper(bool canceled)
    {
      bool returnVal = base.EndDragHelper(canceled);
      ColumnChooserGrid ccg = this.Control as ColumnChooserGrid;
      if (ccg == null || ccg.MultiSelect)
      {
        UltraGrid srcGrid = this.sourceGridHeader.Band.Layout.Grid as UltraGrid;
        SelectedColsCollection cols = srcGrid == null ? null : srcGrid.Selected.Columns;
        cols?.Clear();
      }
      return returnVal;
    }
    #endregion // EndDragHelper

    #region IsEnterKeyEditableElement

    // Overrode the following properties.
    // 
    protected override bool CanEnterEditMode 
    {
        get { return false; }
    }

    protected override bool ShouldUseEditor
    {
        get { return false; }
    }

    #endregion // IsEnterKeyEditableElement

    #endregion Overrides
  }
  #endregion // GridHeaderElement

  #region VisibleColumnGridHeaderElement
  /// <summary>
  /// A background header drawn inside the Visible cell. It has no foreground and takes its look
  /// from the Value header in the same row.
  /// </summary>
  internal class VisibleColumnGridHeaderElement : ColumnChooserGridCreationFilter.GridHeaderElement
  {
    #region Constructor

    internal VisibleColumnGridHeaderElement(CellUIElement parent, HeaderBase sourceGridHeader) : base(parent, sourceGridHeader) { }

    #endregion // Constructor

    #region Overrides
    #region HasForeground
    protected override bool HasForeground { get { return false; } }
    #endregion HasForeground

    #region InitAppearance
    protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
    {
      GridHeaderElement elem = this.ValueColumnElement;
      if (elem != null)
        elem.InternalInitAppearance(ref appData, ref flags);
    }
    #endregion InitAppearance
    #region ValueColumnElement
    /// <summary>
    /// Finds the last GridHeaderElement in the row area, which is the Value header added after the
    /// children were built.
    /// </summary>
    private GridHeaderElement ValueColumnElement
    {
      get
      {
        GridHeaderElement gridHeaderElement = null;
        RowCellAreaUIElement parentElement = (RowCellAreaUIElement) this.GetAncestor(typeof (RowCellAreaUIElement));
        if (parentElement != null)
        {
          for (int index = parentElement.ChildElements.Count - 1; index >= 0; --index)
          {
            gridHeaderElement = parentElement.ChildElements[index] as GridHeaderElement;
            if (gridHeaderElement != null)
              break;
          }
        }
        return gridHeaderElement;
      }
    }
    #endregion ValueColumnElement
    #region HeaderState
    protected override UIElementButtonState HeaderState { get { return UIElementButtonState.Normal; } }
    #endregion HeaderState
    #region GetContext
    public override object GetContext(Type type, bool checkParentElementContexts)
    {
      // Reports no column context, so code that looks for one does not treat this element as a
      // column.
      return type == typeof (UltraGridColumn) ? null : base.GetContext(type, checkParentElementContexts);
    }
    #endregion GetContext 
    #endregion Overrides
  }
  #endregion VisibleColumnGridHeaderElement  
  }
  #endregion // ColumnChooserGridCreationFilter

  #region ColumnChooserGridDrawFilter

  /// <summary>
  /// Draws a double red border round the chooser grid while drawAsActive is set, and skips the
  /// checkbox back color.
  /// </summary>
  internal class ColumnChooserGridDrawFilter : IUIElementDrawFilter
  {
    #region Private members

    private UltraGridColumnChooser ultraGridColumnChooser;

    #endregion // Private members

    #region Constructor
    internal ColumnChooserGridDrawFilter(UltraGridColumnChooser ultraGridColumnChooser)
    {
      GridUtils.ValidateNull(ultraGridColumnChooser);
      this.ultraGridColumnChooser = ultraGridColumnChooser;
    } 
    #endregion // Constructor
    #region GetPhasesToFilter
    public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
    {
      if (drawParams.Element is UltraGridUIElement)
        return DrawPhase.AfterDrawChildElements;

      if (drawParams.Element is Infragistics.Win.EmbeddableCheckUIElement)
        return DrawPhase.BeforeDrawBackColor;
      
      return DrawPhase.None;
    } 
    #endregion GetPhaseToFilter

    #region DrawElement
    public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
    {
      UIElement element = drawParams.Element;
			#region DrawPhase.AfterDrawChildElements
			if (DrawPhase.AfterDrawChildElements == drawPhase && element is UltraGridUIElement && this.ultraGridColumnChooser.drawAsActive)
			{
				drawParams.AppearanceData.BorderColor = Color.Red;
				Rectangle rect = element.Rect;
				drawParams.AdjustForDrawing(ref rect);
				drawParams.DrawBorders(Infragistics.Win.UIElementBorderStyle.Solid, System.Windows.Forms.Border3DSide.All, rect);
				rect.Inflate(-1, -1);
				drawParams.DrawBorders(Infragistics.Win.UIElementBorderStyle.Solid, System.Windows.Forms.Border3DSide.All, rect);
				return false;
			}
			#endregion DrawPhase.AfterDrawChildElements
			#region DrawPhase.BeforeDrawBackColor
			if (drawPhase == DrawPhase.BeforeDrawBackColor && drawParams.Element is EmbeddableCheckUIElement)
			  return true;
			#endregion DrawPhase.BeforeDrawBackColor
			
			return false;
    } 
    #endregion DrawElement
  }
  
  #endregion // ColumnChooserGridDrawFilter
}
