using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;

using UIElementBorderStyle = Infragistics.Win.UIElementBorderStyle ;


namespace Infragistics.Win.UltraWinGrid
{
	//  ===========================================================================

	/// <summary>
	/// UI element that represents merged UltraGridCells spread across mulitiple RowUIElements
	/// </summary>
	public class MergedCellUIElement : AdjustableUIElement
	{
		//***********************************************************************
		// Private Fields

		private System.Collections.Generic.List<RowUIElement> rowElements	= null;	
		private System.Collections.Generic.List<CellUIElement> cellElements	= null;

		private CellUIElement	activeCellElem = null;
		private RowCellAreaUIElement activeRowElem = null;
		private bool			isActiveCellElemInEditMode = false;

		private int				selectedCellsCount = 0;
		
		// A merged cell element starts at the same top pixel as its start row element.
		// To make the layout work smoothly, these fields are saved as passed in initialize.
		private int elemTop;

		// This is used as the height that complements the Top of the element.
		// See comments above elemTop.
		private int elemHeight;
		private Border3DSide			borderSides = Border3DSide.All;
		private UIElementBorderStyle	borderStyle;

		// This appearance is a flattened version of a given row's MergedCellApps, since unlike the 
		// row elements, the MergedCellUIElement cannot be the primary context of different appearances.
		//
		private AppearanceData cachedAppData;  

		private System.Drawing.Rectangle	clipSelfRect = System.Drawing.Rectangle.Empty;

		private int verifiedCellChildElementsCacheVersion = -1;

		//***********************************************************************
		// Protected Constructors

		internal MergedCellUIElement( UIElement parent ) : base( parent, false, false )
		{
		}

		public MergedCellUIElement( UIElement parent, UltraGridRow row, UltraGridColumn column )
			: base( parent, true, true )
		{
			MergedCell mergedCell = column.GetMergedCell(row);
			if ( mergedCell == null )
				throw new InvalidOperationException("Cell designated by the specified row and column is not merged with any other cell.");

			this.Initialize(mergedCell, 0, 0);
		}
		
		//***********************************************************************
		// Public Properties
		public UltraGridRow Row { get { return MergedCell.StartRow; } }
		public UltraGridColumn Column { get{ return this.MergedCell.Column; } }
		public UltraGridCell Cell 
		{ 
			get
			{ 
				if ( null != this.Row && null != this.Column )
					return this.Row.Cells[this.Column];

				return null;
			}
		}

		//***********************************************************************
		// Internal Properties
		internal MergedCell MergedCell { get { return (MergedCell) this.PrimaryContext; } }
		internal System.Collections.Generic.List<RowUIElement> RowElements
		{
			get
			{
				if ( this.rowElements == null )
					this.rowElements = new System.Collections.Generic.List<RowUIElement>();

				return this.rowElements;
			}
		}
		internal System.Collections.Generic.List<CellUIElement> CellElements
		{
			get
			{
				if ( this.cellElements == null )
					this.cellElements = new System.Collections.Generic.List<CellUIElement>();

				return this.cellElements;
			}
		}

		//***********************************************************************
		// Internal Functions
		internal void Initialize( MergedCell mergedCell, int top, int height)
		{	
			if (mergedCell == null)
				throw new ArgumentNullException("mergedCell");

			this.elemTop = top ;
			this.elemHeight = height ;

			// Changing the context, or reinitializing while children are still dirty, lowers the
			// verified cache version so it can no longer match the column's version, forcing the
			// next PositionSelf to assign Rect instead of just offsetting.
			if ( this.childElementsCollectionDirty || this.PrimaryContext != mergedCell )
				this.verifiedCellChildElementsCacheVersion = 
					this.verifiedCellChildElementsCacheVersion - 1 ;

			// Always marked dirty so VerifyChildElements runs PositionSelf again before the next
			// layout pass.
			this.childElementsCollectionDirty = true ;

			this.PrimaryContext = mergedCell ;

			// Clears the row and cell element lists; the caller is expected to refill RowElements
			// before the element is verified.
			this.ResetCachedInfo() ;
		}		

		private void ResetCellElemsList() 
		{
			this.activeCellElem = null;
			this.activeRowElem = null;
			this.selectedCellsCount = 0;
			this.isActiveCellElemInEditMode = false;
			
			if (this.cellElements != null)
			{
                for (int i = 0, count = this.cellElements.Count; i < count; i++)
                {
                    CellUIElement elem = this.cellElements[i];

                    // Only elements still pointing at this merged element are unlinked. Another
                    // merged element may have claimed the cell since.
                    if (this == elem.MergedCellElement)
                        elem.SetMergedCellElement(null);
                }

				this.cellElements.Clear();
			}
		}

		// Avoids going through all the rows and looking for cells involved in the merged cell
		// for every cell element of the row, which could cause a quadratic performance issue.
		// 
		private void InitCellElemsList( )
		{
			this.ResetCellElemsList( );

			MergedCell mergedCell = this.MergedCell;
			UltraGridColumn column = mergedCell.Column;
			UltraGridLayout layout = column.Band.Layout;
			UltraGridCell activeCell = layout.ActiveCellInternal;
			UltraGridRow activeRow = layout.ActiveRowInternal;

			// The MergedCell's ParentCollection's likelyCellElementIndex is used here to quickly
            // find the cell element of the specified column.
			// 
            int likelyCellElementIndex = mergedCell.ParentCollection.likelyCellElementIndex;

            for ( int i = 0, count = this.RowElements.Count; i < count; i++ )
			{
				RowCellAreaUIElement elem = (RowCellAreaUIElement)this.rowElements[i].GetDescendant( typeof(RowCellAreaUIElement) );

				if ( null == elem )
					continue;
                
				// Look at the element in the cell area that's likely to be our cell.
				// 
				CellUIElement cellElem = null;
				UIElementsCollection cellAreaChildElems = elem.ChildElements;
				if ( likelyCellElementIndex >= 0 && likelyCellElementIndex < cellAreaChildElems.Count )
				{
					CellUIElement likelyCellElement = cellAreaChildElems[likelyCellElementIndex] as CellUIElement;
					if ( null != likelyCellElement && column == likelyCellElement.Column )
						cellElem = likelyCellElement;
				}

				// Do this if we didn't find the cell element at the likely place that we expected
				// it to be at.
				// 
				if ( null == cellElem )
				{
					cellElem = (CellUIElement)elem.GetDescendant( typeof(CellUIElement), column );
                    
					// Record the index so we can use that on subsequent rows.
					// 
					if ( null != cellElem )
						likelyCellElementIndex = cellAreaChildElems.IndexOf( cellElem );
				}

				if ( null != cellElem )
				{
					cellElem.SetMergedCellElement( this );

					// normal element
					//
					this.CellElements.Add ( cellElem );


					// Update cached active cell UI element or active row ui element properties
					// NOTE: we can't just store references to the row or cell UI elements
					// because they get rebuilt and particular cell and row UI elements may not be
					// built at any given time.
					//
					UltraGridRow row = elem.Row;

					if ( null != row )
					{
						UltraGridCell cell = row.GetCellIfAllocated(column);

						if ( row == activeRow )
							this.activeRowElem = elem;

						if ( null != cell && cell == activeCell)
						{
							this.activeCellElem = cellElem;
							this.isActiveCellElemInEditMode = 
								cell.IsInEditMode && LayoutUtility.IsElementInActiveScrollRegion(this.activeCellElem);

							// When the active cell draws itself (edit mode or button style), its
							// link to this element is removed so it paints as a normal cell, and
							// CreateRegion excludes its rect.
							if ( this.IsActiveCellElemDrawn( ))
								cellElem.SetMergedCellElement( null );
						}
                        
						// update selected cells count
						//
						if ( row.Selected || (null != cell && cell.Selected) )
							this.selectedCellsCount	++;
					}
				}
			}

            // Save the likelyCellElementIndex which will be used there after as a 
			// suggestion when looking for the cell elements in the rows.
			// 
            mergedCell.ParentCollection.likelyCellElementIndex = likelyCellElementIndex;
            

            // Resolve cachedAppData
            //
            AppearancePropFlags flags = AppearancePropFlags.AllRenderAndCursor;
			this.cachedAppData = new AppearanceData();

			// The whole merged cell resolves as Selected only when every contained cell element
			// counted as selected. This is also true when there are no cell elements, since 0 ==
			// 0.
			mergedCell.ResolveAppearance(ref this.cachedAppData, ref flags, 
				this.selectedCellsCount == CellElements.Count ? CellState.Selected : CellState.None );
		}

		private void ResetCachedInfo() 
		{			
			if ( this.rowElements != null )
				this.rowElements.Clear();
		
			// Clean up cell UI elements list
			//
			this.ResetCellElemsList();
		}

		internal void OnEmbeddableElementMouseDown( object sender, EmbeddableMouseDownEventArgs e ) 
		{
			Point point = new Point( e.MouseArgs.X, e.MouseArgs.Y );

			if ( this.ShouldMannuallyEnterEditMode( point ) )
			{
				CellUIElement cellElem = this.GetCellElemFromPoint( point );
                EmbeddableUIElementBase embeddableElem = cellElem != null ? cellElem.FindEmbeddableUIElement(false) : null;
				
				if ( null != embeddableElem && null != embeddableElem.Editor ) 
					embeddableElem.Editor.EnterEditMode( embeddableElem );
			}
		}


		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{			
			AppearanceData.Merge( ref	appData, ref this.cachedAppData, ref requestedProps);
		} 


		//***********************************************************************
		// Private Functions

		// Excludes the top and bottom borders of the merged area from the clipping area so
		// row borders show through if they are overlapping the merged cells.
		// 
		private static void ExcludeHorizBorders( ref Rectangle mergedCellClipRect, RowUIElementBase firstRowElem, RowUIElementBase lastRowElem )
		{
			// Each edge is shrunk by one pixel only when it coincides with the row edge. For
			// example, Y 100, height 60 becomes Y 101, height 59, and then height 58 if the bottom
			// also matches.
			if ( null != firstRowElem && mergedCellClipRect.Y == firstRowElem.Rect.Y )
			{
				mergedCellClipRect.Y++;
				mergedCellClipRect.Height--;
			}

			if ( null != lastRowElem && mergedCellClipRect.Bottom == lastRowElem.Rect.Bottom )
			{
				mergedCellClipRect.Height--;
			}
		}

		private static Rectangle GetRowClipRect( RowUIElementBase rowElem )
		{
			// An empty ClipSelfRect means the row is not clipped, so its full Rect is used.
			Rectangle clipRect = rowElem.ClipSelfRect;

			if ( clipRect.IsEmpty )
				clipRect = rowElem.Rect;

			return clipRect;
		}

		// Returns whether the MergedCellUIElement was positioned.
		// 
		private bool PositionSelf()
		{
			UltraGridColumn column = this.Column;
			UltraGridBand band = column.Band;
			RowUIElementBase firstRowElem = null;
			RowUIElementBase lastRowElem = null;
			CellUIElement firstCellElem = null;

			// Setup cell elements list
			//
			this.InitCellElemsList();

			if ( RowElements.Count > 0 )
			{
				firstRowElem = this.rowElements[0];
				lastRowElem	 = this.rowElements[rowElements.Count - 1];
			}

			if ( CellElements.Count > 0 )
				firstCellElem = this.cellElements[0];

			// Position self
			//
            if ( null != firstCellElem && null != firstRowElem && null != lastRowElem )
            {
                this.borderStyle = firstCellElem.BorderStyle;
                
                Rectangle newRect = firstCellElem.Rect;
				newRect.Y = this.elemTop;
				newRect.Height = this.elemHeight;

                Rectangle curRect = this.Rect;
                Rectangle clipRect = firstCellElem.ClipSelfRect;

				// Fast path: same size, same child cache version and no visible-rect content
				// clipping means the children can be shifted by the position delta rather than
				// rebuilt. With VisibleRect the editor rect depends on clipping, so a full
				// reposition is required.
				if ( newRect.Size == curRect.Size
					 && this.verifiedCellChildElementsCacheVersion == column.CellChildElementsCacheVersion
					 && MergedCellContentArea.VisibleRect != column.MergedCellContentAreaResolved ) 
				{					
					// For example, moving from (10, 40) to (10, 58) offsets the whole subtree by
					// (0, 18).
					this.Offset( newRect.X - curRect.X, newRect.Y - curRect.Y, true );

					this.childElementsCollectionDirty = false ;
				}
				else
				{
					this.verifiedCellChildElementsCacheVersion =
						column.CellChildElementsCacheVersion ;

					this.Rect = newRect;
				}

                // Clip the merged cell element to the clip rects of the first and last rows.
				//
				Rectangle tmpRect = newRect;
				Rectangle firstRowClipRect = MergedCellUIElement.GetRowClipRect( firstRowElem );
				// Clip the top to the first row's visible area. With an element top of 20 and a
				// clip top of 35, the height shrinks by 15 and the top becomes 35.
				int newTop = Math.Max( tmpRect.Y, firstRowClipRect.Y );
				tmpRect.Height += tmpRect.Y - newTop;
				tmpRect.Y = newTop;

                Rectangle lastRowClipRect	= MergedCellUIElement.GetRowClipRect( lastRowElem );
			    // Clip the bottom so the element never extends past the last row's visible bottom.
			    tmpRect.Height = Math.Min( tmpRect.Height, 
					lastRowClipRect.Bottom - tmpRect.Y );
                
                // If the cell element had a non empty clip rect, use that for x and width.
                //
                if ( !clipRect.Equals(Rectangle.Empty) )
                {
                    tmpRect.X		= clipRect.X;
                    tmpRect.Width	= clipRect.Width;
                }

				RowCellAreaUIElementBase leftMostRowCellAreaElem = firstCellElem.RowCellAreaElement;
				// With fixed headers, scrolled cells can slide under the fixed area, so the left
				// edge is pushed right to the cell area's inner left edge. For example, X 5 with
				// an inner left of 12 gives X 12 and a width reduced by 7.
				if ( leftMostRowCellAreaElem.usingFixedHeaders )
				{
					Rectangle leftMostRectInsideBorders = leftMostRowCellAreaElem.RectInsideBorders;
					int leftDelta = leftMostRectInsideBorders.X - tmpRect.X;

					if ( leftDelta > 0 )
					{
						tmpRect.X += leftDelta;
						tmpRect.Width -= leftDelta;
					}
				}
			
				this.borderSides = Border3DSide.All;

				// Exclude the borders that are already drawn by the row cell area. Basically if
				// the row cell area element is drawn immediately above or to the left of the cell
				// element, or is the left most or right most row cell area element, then exclude
				// that border since it has already been drawn by the row cell area.
				//
				if ( null != leftMostRowCellAreaElem )
				{
					bool useRowLayout = band.UseRowLayoutResolved;

					if ( band.Layout.CanMergeAdjacentBorders( leftMostRowCellAreaElem.BorderStyle, this.borderStyle ) )
					{
						if ( false == useRowLayout )
						{
							Rectangle leftMostRowCellAreaRect = leftMostRowCellAreaElem.Rect;

							// Left most border.
							//
							if ( firstCellElem.Rect.X == leftMostRowCellAreaRect.X + 1 )
								this.borderSides &= ~Border3DSide.Left;

							// Right most border.
							//
							if ( tmpRect.Right + 1 == leftMostRowCellAreaRect.Right )
								this.borderSides &= ~Border3DSide.Right;

							ExcludeHorizBorders( ref tmpRect, firstRowElem, lastRowElem );
						}
                        else
                        {
                            if ( firstRowElem.topBorderOverlappedWithHeaders )
							    ExcludeHorizBorders( ref tmpRect, firstRowElem, null );
                        }
					}
					else if ( !useRowLayout 
						&& leftMostRowCellAreaElem.mergeableCellBordersBetweenRows )
					{
						// Rows share a mergeable horizontal border, so the top side would be drawn
						// twice.
						this.borderSides &= ~Border3DSide.Top;
					}
					else if ( UIElementBorderStyle.None == this.borderStyle 
						&& UIElementBorderStyle.None != leftMostRowCellAreaElem.BorderStyle )
					{
						ExcludeHorizBorders( ref tmpRect, firstRowElem, lastRowElem );
					}
				}
                
                // Only clip when the clipped rect differs from the element's rect.
                //
				this.clipSelfRect = newRect != tmpRect ? tmpRect : Rectangle.Empty;
			}
            else
            {
                // Dispose the element as it is not valid at this time
                //
                if ( !this.Disposed )
                    this.Dispose( );

				return false;
            }

			return true;
		}

		private static Rectangle GetCellRectHelper( CellUIElement cellElem, bool includeEntireRowHeight )
		{
			Rectangle cellElemRect		= cellElem.Rect;
			Rectangle rowCellAreaRect	= cellElem.RowCellAreaElement.Rect;

			Border3DSide borderSides = cellElem.BorderSides;

			if ( includeEntireRowHeight )
			{
				// Used for selected and hot-tracked rows so the highlight covers the row's full
				// height, including the border pixels between cells.
				cellElemRect.Y = rowCellAreaRect.Y;
				cellElemRect.Height = rowCellAreaRect.Height;
			}
			else
			{
				// top
				//
				if ( ( borderSides & Border3DSide.Top ) == 0
					 && cellElemRect.Y - 1 == rowCellAreaRect.Y )
				{
					cellElemRect.Y--;
					cellElemRect.Height++;
				}
				
				// bottom
				//
				if ( ( borderSides & Border3DSide.Bottom ) == 0
					 && cellElemRect.Bottom + 1 == rowCellAreaRect.Bottom )	
					cellElemRect.Height++;
			}

			return cellElemRect;
		}

		private System.Drawing.Region CreateRegion(bool forceCreation)
		{
			// Apply the clipSelfRect to the region, otherwise it would get ignored when drawing.
			// 
			System.Drawing.Region region = ! this.clipSelfRect.IsEmpty
				? new System.Drawing.Region( this.clipSelfRect )
				: base.Region;

			// Exclude the active cell element but only if it will draw itself so we can get the
			// merged elements that appear below it.
			//
			if (this.IsActiveCellElemDrawn())
			{
				if (null == region)
					region = new System.Drawing.Region(this.ClipRect);

				Rectangle cellRect = GetCellRectHelper(this.activeCellElem, false);
				region.Exclude(cellRect);
			}
			// return the merged cell element clipping rect if no other clipping was done
			//
			else if ( null == region && forceCreation )
				region = new System.Drawing.Region( this.ClipRect );

            
            return region;
		}

		private bool IsActiveCellElemDrawn()
		{
			if (null != this.activeCellElem)
			{
				if (this.isActiveCellElemInEditMode)
					return true;

				return IsCellStyleButton(this.activeCellElem);
			}

			return false;
		}

		private static bool IsCellStyleButton( CellUIElementBase cellElem )
		{
			if (null != cellElem)
			{
				CellButtonUIElement buttonElem = (CellButtonUIElement)GridUtils.GetChild(cellElem, typeof(CellButtonUIElement));

                if (null != buttonElem)
                    return true;
			}

			return false;
		}

		private Rectangle GetFocusRectHelper()
		{
			UIElement focusElem = null ;

			if ( null != this.activeCellElem )
			{
				if ( ! this.isActiveCellElemInEditMode )
					focusElem = this.activeCellElem ;
			}
			else if ( null != this.activeRowElem )
			{
				UltraGridBand band = null == this.MergedCell ? null : this.MergedCell.Band;

				if ( null != band && null != band.Layout &&
					 null == band.Layout.ActiveCell )
					focusElem = this.activeRowElem ;
			}

			if ( null != focusElem && LayoutUtility.IsElementInActiveScrollRegion( this ) )
				return focusElem.RectInsideBorders ;

			return Rectangle.Empty ;
		}

		private CellUIElement GetCellElemFromPoint( Point point )
		{ 
            if ( this.cellElements != null )
            {
                for ( int i = 0; i < this.cellElements.Count; i++ )
			    {
				    CellUIElement cellElem = this.cellElements[i] ;

				    if ( cellElem != null )
				    {
					    Rectangle rect = cellElem.Rect ;

					    if ( rect.Contains( point ) )
						    return cellElem ;
				    }
			    }
            }

			return null ;
		}

		private bool ShouldMannuallyEnterEditMode( Point point )
		{ 
			CellUIElement cellElem = this.GetCellElemFromPoint( point );
            EmbeddableUIElementBase embeddableElem = cellElem != null ? cellElem.FindEmbeddableUIElement(false) : null;
				
			return null != embeddableElem && ( embeddableElem.Editor is CheckEditor) &&
				null != embeddableElem.Owner && !embeddableElem.IsInEditMode &&
				!embeddableElem.Owner.IsReadOnly( embeddableElem.OwnerContext ) &&
				 embeddableElem.Owner.IsEnabled( embeddableElem.OwnerContext );
		}

		// Finds the special merged cell parts, namely the active unmerged cell element, the
		// hot tracked cell element and the region of the selected cells.
		//
		private void CalculateSpecialRegions( out Region selectedRegion, out CellUIElement activeCellElem, out CellUIElement hotTrackedCellElem )
		{
			selectedRegion			= null;
			activeCellElem			= null;
			hotTrackedCellElem		= null;

			UltraGridColumn column = this.Column;

			// The passes must run in this order: hot tracking first, then the active row, then
			// selection. Later passes skip cells claimed by earlier ones, so a hot-tracked active
			// cell paints as hot-tracked.
			for ( int pass = 0; pass < 3; pass++ )
			{
				for ( int i = 0, count = this.cellElements.Count; i < count; i++ )
				{
					CellUIElement cellElem = this.cellElements[i];
						
					UltraGridRow cellElemRow = cellElem.Row;

					// We need to be looking for hot tracking cell in the first pass so that
					// if a hot tracked cell is the active cell as well, then the code draws the
					// hot tracking cell in front of the active cell.
					//
					if ( 0 == pass )
					{
						if ( GridUtils.IsRowHotTracking( cellElem ) && ( cellElemRow.HasRowHotTrackingAppearances ||
							cellElemRow.HasCellHotTrackingAppearances( column ) ) )
						{
							hotTrackedCellElem = cellElem;
							break;
						}
                        
						continue;
					}
					else if ( 1 == pass )
					{
						if ( null != this.activeRowElem && cellElemRow == this.activeRowElem.Row )
						{
							// The active row's cell is already hot-tracked, so it is not also
							// reported as active.
							if ( cellElem == hotTrackedCellElem )
								break;
							
							activeCellElem = cellElem;
							break;
						}

						continue;
					}

					// We want to update the selected region only if none of the cells within the
					// merged cell element are hot tracked or active.
					//
					if ( cellElem == activeCellElem || cellElem == hotTrackedCellElem )
						continue;

					// Created empty on the third pass even when nothing is selected, so
					// DrawChildElements still takes the special-region path whenever cell elements
					// exist.
					if ( null == selectedRegion )
						selectedRegion		= new System.Drawing.Region( Rectangle.Empty );

					// see if the cell is selected and then if the row is
					//
					if ( null != cellElemRow && null != cellElemRow.GetCellIfAllocated(column) 
						&& cellElemRow.GetCellIfAllocated( column ).Selected )
						selectedRegion.Union( GetCellRectHelper( cellElem, false ) );
					else if ( null != cellElemRow && cellElemRow.Selected )
						selectedRegion.Union( GetCellRectHelper( cellElem, true ) );
				}
			}
		}

		//***********************************************************************
		// Public Properties

		public override UIElementBorderStyle BorderStyle	{ get{ return this.Column.Band.BorderStyleCellResolved; } }
		public override Border3DSide BorderSides			{ get{ return this.borderSides; } }

		protected override bool ClipSelf
		{ 
			get
			{
				// Clipping is needed either for the partial clip rect or to leave the self-drawn
				// active cell uncovered.
				return this.clipSelfRect.IsEmpty ? this.IsActiveCellElemDrawn() : true;
			}
		}

		public override System.Drawing.Region Region
		{
			get
			{
				return this.CreateRegion( true );
			}
		}

		public override System.Drawing.Region ThemedElementRegion
		{
			get
			{
				return this.CreateRegion( false );
			}
		}

		protected override bool DrawsFocusRect
		{
			get
			{
				Rectangle rect = this.GetFocusRectHelper();

				return ! rect.IsEmpty;
			}
		}

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole( this.MergedCell.Band, StyleUtils.Role.Cell ); }
        }  

		//***********************************************************************
		// Protected Functions

		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppearance( ref appData, ref requestedProps);
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if ( typeof( UltraGridCell ) == type )
				return this.Cell;

			if ( typeof( UltraGridRow ) == type )
				return this.Row;

			return base.GetContext (type, checkParentElementContexts);
		}

		public override UIElement GetDescendant(Type type, object[] contexts)
		{
			if (null != contexts && UIElement.IsContextOfType(this, type))
			{
				// see if all passed in contexts are descendants
				bool bMatchAll = true;
				int count = contexts.Length;

				for ( int i = 0; bMatchAll && i < count; i++ )
				{
					// Each context must be a row or cell that is merged with the start row. A
					// context of any other type fails the match and falls through to the base
					// search.
					UltraGridRow row = contexts[i] is UltraGridRow 
						? (UltraGridRow)contexts[i] 
						: (contexts[i] is UltraGridCell 
						? ((UltraGridCell)contexts[i]).Row : null );
								
					bMatchAll = null != row && this.Column.AreCellsMerged( this.Row, row );
				}

				if ( bMatchAll )
					return this;
			}

			return base.GetDescendant (type, contexts);
		}

		// Added code for checkbox editor support
		//
		protected override bool WantsInputNotification( UIElementInputType inputType, Point point )
		{ 
			CellUIElement cellElem = this.GetCellElemFromPoint( point );

			// If the cell's in edit mode, then return immediately to indicate that
			// this element doesn't need to handle the mouse input.
			// 
			if ( null != cellElem && cellElem.IsInEditMode )
				return false;
 
			if ( this.ShouldMannuallyEnterEditMode( point ) )
				return true;

			EmbeddableUIElementBase embeddableElem = CellUIElementBase.FindEmbeddableUIElement( this.childElementsCollection, false );

			if ( embeddableElem is FormattedLinkLabel.FormattedLinkEmbeddableUIElement )
            {
                FormattedLinkLabel.FormattedTextUIElement textElem = (FormattedLinkLabel.FormattedTextUIElement)embeddableElem.GetDescendant(typeof(FormattedLinkLabel.FormattedTextUIElement));

                if (null != textElem && textElem.HasMouseActionAt(point))
                    return true;
            }

			// Clicks are declined so they reach the underlying cells. Other input such as moves
			// and hovering is kept for hot tracking.
			return UIElementInputType.MouseClick != inputType 
					&& UIElementInputType.MouseDoubleClick != inputType 
					&& UIElementInputType.MouseDownUp != inputType;
		}

		public override bool Contains(Point point, bool ignoreClipping)
		{
			if ( !this.clipSelfRect.IsEmpty )
			{
				// The stored clip rect is in left-to-right coordinates, so it is mirrored before
				// hit testing.
				Rectangle rect = this.AdjustRectForRightToLeft( this.clipSelfRect );
				if ( !rect.Contains( point ) )
					return false;
			}

			return base.Contains (point, ignoreClipping);
		}

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// don't draw anything here as we are only represent
			// a series of cells
			//
		}

		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			MergedCell mergedCell = this.MergedCell;

			// The special regions are calculated once here so they aren't re-calculated over
			// and over while drawing the active cell element, hot tracked cell element and
			// selected cells.
			//
			Region cellAreaSelectedRegion	= null;

			CellUIElement activeMergedCellElement = null;
			CellUIElement hotTrackedCellElement = null;				
			if ( null != mergedCell )
				this.CalculateSpecialRegions( out cellAreaSelectedRegion, out activeMergedCellElement, out hotTrackedCellElement );

			if ( null == cellAreaSelectedRegion && null == activeMergedCellElement && null == hotTrackedCellElement )			
			{
				// proceed as usual
				//
				base.DrawChildElements( ref drawParams );
				return;
			}

			// The original clip is restored and disposed in the finally block, even if drawing
			// throws.
			Region origRegion = drawParams.Graphics.Clip;
			// cachedAppData is temporarily swapped for each special pass, because child elements
			// resolve appearance through this element. It is copied back in the finally block.
			AppearanceData saveOrigAppDataCopy = this.cachedAppData;
			Region bkUpOrigRegion = null ;
			Region bkUpHotTrackedRegion = null ;

			try
			{
				if ( null != activeMergedCellElement )
				{
					// The full row height is used when the active row's cell is not the active
					// cell itself, for example when only the row is active.
					bkUpOrigRegion = new Region( GetCellRectHelper( activeMergedCellElement,
						activeMergedCellElement != this.activeCellElem ) );
				}


				if ( null != hotTrackedCellElement )
				{
					// include entire row's height unless the mouse is over the cell
					bkUpHotTrackedRegion = new Region( GetCellRectHelper( hotTrackedCellElement,
						hotTrackedCellElement.isMouseOverCell == false ) );
				}

				// We need to do ExcludeClip and not set the graphics object's clip to the exclude 
				// region just so the elements contained within the merged cell element have a chance
				// to set their own clips. The ultimate graphics clip is still going to be the 
				// exclude region of the specific merged cell element.
				//
				if ( null != bkUpOrigRegion )
					drawParams.Graphics.ExcludeClip( bkUpOrigRegion );

				if ( null != bkUpHotTrackedRegion )
					drawParams.Graphics.ExcludeClip( bkUpHotTrackedRegion );
				
				if ( null != cellAreaSelectedRegion )
					drawParams.Graphics.ExcludeClip( cellAreaSelectedRegion );


				base.DrawChildElements( ref drawParams );

				// Drawing order: hot-tracked first, then selected, then active, so the active cell
				// is drawn last and ends up on top.
				for (int passIdx = 0; passIdx <= 2; passIdx++ )
				{
					bool isHotTrackedcellPass = 0 == passIdx;
					bool isSelectedPass = 1 == passIdx;
					bool isActiveCellPass = 2 == passIdx;

					Region clipRegionToSet = null;

					if ( isActiveCellPass )
						clipRegionToSet = bkUpOrigRegion;
					else if ( isSelectedPass )
						clipRegionToSet = cellAreaSelectedRegion;
					else if ( isHotTrackedcellPass )
						clipRegionToSet = bkUpHotTrackedRegion;


					if ( null != clipRegionToSet )
					{
						AppearanceData appData = new AppearanceData();

						AppearancePropFlags flags = 
							AppearancePropFlags.BackColor
							| AppearancePropFlags.ForeColor
							| AppearancePropFlags.BackColorAlpha
							| AppearancePropFlags.ForegroundAlpha
							| AppearancePropFlags.ForeColorDisabled
							| AppearancePropFlags.BackColorDisabled
							| AppearancePropFlags.BackColor2
							| AppearancePropFlags.BackColorDisabled2
							| AppearancePropFlags.BackGradientStyle
							| AppearancePropFlags.ThemedElementAlpha
							| AppearancePropFlags.BackGradientAlignment;

						CellState state = CellState.None;
						UltraGridRow row = null;

						if ( isSelectedPass )
						{
							state |= CellState.Selected;
						}
						else if ( isActiveCellPass )
						{
							state |= CellState.ActiveRow;

							// Take selected into account, otherwise selected merged cell
							// appearances will not get resolved correctly.
							//
							row = null != activeMergedCellElement ? activeMergedCellElement.Row : null;

							if ( null != this.activeCellElem )
								state |= CellState.ActiveCell;
						}
						else if ( isHotTrackedcellPass )
						{
							state |= CellState.HotTrackedRow;

							row = null != hotTrackedCellElement ? hotTrackedCellElement.Row : null;

							if ( hotTrackedCellElement.isMouseOverCell )
								state |= CellState.HotTrackedCell;
						}

						if ( null == row )
						{
							mergedCell.ResolveAppearance( ref appData, ref flags, state );
						}
						else
						{
							UltraGridCell cell = row.GetCellIfAllocated(mergedCell.Column);

							if ( row.Selected || ( null != cell && cell.Selected ) )
								state |= CellState.Selected;

							row.ResolveMergedCellAppearance(mergedCell.Column, ref appData, ref flags, state);
						}

						// Masking to the requested bits leaves set only the color properties the
						// state appearance did not resolve. Those are then filled from the normal
						// draw appearance.
						flags &= AppearancePropFlags.ForeColor
							| AppearancePropFlags.BackColor
							| AppearancePropFlags.BackColorAlpha
							| AppearancePropFlags.ForegroundAlpha
							| AppearancePropFlags.ForeColorDisabled
							| AppearancePropFlags.BackColorDisabled
							| AppearancePropFlags.BackColor2
							| AppearancePropFlags.BackColorDisabled2
							| AppearancePropFlags.BackGradientStyle
							| AppearancePropFlags.ThemedElementAlpha
							| AppearancePropFlags.BackGradientAlignment;
				

						AppearanceData.Merge( ref appData, ref drawParams.AppearanceData, ref flags );

						// assign it to the AppearanceData of draw params
						drawParams.AppearanceData = appData;

						// The cached appearance is restored to its original state in the
						// finally block below.
						//
						cachedAppData = appData;

						// Prepare the region.
						//
						if ( null != origRegion )
							clipRegionToSet.Intersect( origRegion );
						else
						{
							Region cliPRegion = CreateRegion( true );
							clipRegionToSet.Intersect( cliPRegion );
							cliPRegion.Dispose( );
						}

						drawParams.Graphics.Clip = clipRegionToSet;
				
						base.DrawChildElements( ref drawParams );
					}
				}
			}
			finally
			{
				this.cachedAppData = saveOrigAppDataCopy;

				drawParams.Graphics.Clip = origRegion;
				// Graphics.Clip returns a copy, so the saved region is disposed after being
				// reassigned.
				origRegion.Dispose();

				if ( null != bkUpOrigRegion )		bkUpOrigRegion.Dispose();
				if ( null != bkUpHotTrackedRegion )	bkUpHotTrackedRegion.Dispose();
				if ( null != cellAreaSelectedRegion ) cellAreaSelectedRegion.Dispose();

			}
		}

		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// don't draw anything here as we are only represent
			// a series of cells
		}

		protected override Rectangle IntersectInvalidRect( Rectangle invalidRect, int rightToLeftOffset, float zoomFactor )
		{
			if (this.clipSelfRect.IsEmpty)
			{
				return base.IntersectInvalidRect (invalidRect, rightToLeftOffset, zoomFactor);
			}
			else
			{
				Rectangle tmpRect = this.clipSelfRect;

				// Mirrored within the element rect for right-to-left layouts, then shifted by the
				// caller's offset before zooming.
				if ( this.RightToLeftResolved )
					UIElementDrawParams.MirrorRect( this.rectValue, ref tmpRect, false );

				tmpRect.Offset( rightToLeftOffset, 0 );

				return Rectangle.Intersect(Utilities.GetRectangleForZoomFactor(tmpRect, zoomFactor, false), invalidRect);
			}
		}		

		protected override void VerifyChildElements( ControlUIElementBase controlElement, bool recursive )
		{
			// If we have failed to position self, then return.
			// 
			if ( this.childElementsCollectionDirty && ! this.PositionSelf() )
				return;

			base.VerifyChildElements (controlElement, recursive);
		}

		protected override void PositionChildElements()
		{
			EmbeddableUIElementBase elem = CellUIElementBase.FindEmbeddableUIElement( this.childElementsCollection, true );

			UltraGridColumn column = this.Column;
			UltraGridRow row = this.Row;
			EmbeddableEditorBase editor = column.GetEditor(row);

			object cellValue = column.ShouldCheckForImageCellValue ? row.GetCellValue( column ) : null;
			// Image values use the layout's image renderer unless the column editor already
			// renders images.
			if ( cellValue is Image && ! (editor is EmbeddableImageRenderer) )
				editor = row.Layout.ImageRenderer;
			
			elem = editor.GetEmbeddableElement( this, column.EditorOwnerInfo, this, false, false, false, false, elem );

			Rectangle rectInsideBorder = this.RectInsideBorders;

			// if the column has 'visible rect' and we are only partiall visible then only give it
			// the portion that is in the data area.
			//
			if( MergedCellContentArea.VisibleRect == column.MergedCellContentAreaResolved )
			{
				Rectangle clipSelfRectInternal	= this.clipSelfRect;
			
				// Clip the merged cell editing area to the union of the clip rects of the rows that
				// the merged cell element extends over. This will clip the editing area so the editing
				// area doesn't overlap merged cells in fixed areas above or below.
				//
				if ( ! clipSelfRectInternal.IsEmpty )
				{
					Rectangle cellRect = clipSelfRectInternal;

					if ( CellElements != null && CellElements.Count > 0 )
					{
						CellUIElementBase cellUIElement = this.CellElements[0];
						if ( cellUIElement != null )
							cellRect.Height = Math.Max(cellRect.Height, cellUIElement.Rect.Height);
					}

					int newTop      = Math.Max(rectInsideBorder.Y, cellRect.Y);
					int newBottom   = Math.Min(rectInsideBorder.Bottom, cellRect.Bottom);

					rectInsideBorder.Y = newTop;
					rectInsideBorder.Height = newBottom - newTop;
				}
				
				// Prevent the RowCellAreaUIElement's postDraw from clipping the 
				// rect that we have already adjusted.
				//
				DataAreaUIElement dataElem = (DataAreaUIElement) this.GetAncestor (typeof(DataAreaUIElement));

				// The editor rect was already clipped here, so scroll-window blitting is turned
				// off to keep it from misplacing that clipped content.
				if (dataElem != null)
					dataElem.dontUseUseScrollWindow = true;
			}

			elem.Rect = rectInsideBorder;

			this.ChildElements.Clear();
			this.ChildElements.Add( elem );

			// Tooltips
			this.ToolTipItem = MergedCellElementToolTipItem.VALUE;
		}

		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.GetFocusRectHelper();

			if ( ! rect.IsEmpty )
				drawParams.DrawFocusRectangle( rect );
		}

		public override void Offset(int deltaX, int deltaY, bool recursive)
		{
			if ( !this.clipSelfRect.IsEmpty )
				this.clipSelfRect.Offset( deltaX, deltaY );

			base.Offset (deltaX, deltaY, recursive);
		}

		protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseMove( e );

			System.Drawing.Point point = new System.Drawing.Point( e.X, e.Y );
			this.VerifyHotTrackedCell( point, 0 );
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter ();

			// The argument is 0 for a move, 1 for an enter and 2 for a leave. Only 2 forces a
			// leave on every cell.
			this.VerifyHotTrackedCell(1);
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave ();

			this.VerifyHotTrackedCell(2);
		}

		private void VerifyHotTrackedCell( int moveEnterLeave )
		{
			Point point = this.Control.PointToClient( System.Windows.Forms.Control.MousePosition );
			this.VerifyHotTrackedCell( point, moveEnterLeave );
		}

		#region VerifyHotTrackedCell

		private void VerifyHotTrackedCell( Point mousePos, int moveEnterLeave )
		{
			// Finds out which unmerged cell element is hot tracked and lets that unmerged cell
			// element know that it is hot tracked. The mouse enter and leave messages do not
			// necessarily get sent to the unmerged cell elements because the merged cell element
			// absorbs them, so we go through all unmerged cell elements and their row elements
			// and notify them.
			//

			if ( null != cellElements )
			{
				// Keeps track of which row the mouse is currently over so when the mouse moves to
				// a different element we can notify the old element that the mouse has left.
				//
				RowUIElementBase movingOverRow = null;

				for ( int i = 0, count = this.cellElements.Count; i < count; i++ )
				{
					CellUIElementBase cellElem = this.cellElements[i];
						
					if ( null != cellElem )
					{
						// After the mouse is found over one row, cells in other rows are told the
						// mouse has left, since only one row can be under the pointer.
						if ( 2 == moveEnterLeave || ( null != movingOverRow && ! cellElem.IsDescendantOf( movingOverRow ) ) )
						{
							cellElem.OnMouseEnterLeave( false );

							// Always notify the row cell area of mouse leave because ui role appearance may
							// rely on it.
							// 
							if ( null != cellElem.RowCellAreaElement )
								cellElem.RowCellAreaElement.OnMouseEnterLeave( false );
						}
						else
						{
							RowUIElementBase rowElem = (RowUIElementBase)cellElem.GetAncestor( typeof(RowUIElementBase) );

							if ( null != rowElem )
							{
								Rectangle rect = cellElem.ClipRect;

								bool isHovering = rect.Contains( mousePos );

								// Enter and leave notifications are sent only on a change of
								// state.
								if ( isHovering != cellElem.isMouseOverCell )
									cellElem.OnMouseEnterLeave( isHovering );

								rect = rowElem.ClipRect;

								// Like above, clipped if the mouse coordinates fall in a clipped area.
								//
								isHovering = rect.Contains( mousePos );

								// Compare the flag before setting it to avoid generating too many 
								// mouse events.
								//
								if ( isHovering != rowElem.isMouseOverSelectorOrCellArea )
									RowCellAreaUIElementBase.OnMouseEnterLeaveHelper( rowElem, isHovering );

								// If the mouse is over this row ui element, then remember it so we can
								// send the mouse leave notification on it later.
								// 
								if ( rowElem.isMouseOverSelectorOrCellArea )
									movingOverRow = rowElem;
							}
						}
					}
				}
			}
		}

		#endregion // VerifyHotTrackedCell

		/// <summary>
		/// Tooltips Interface
		/// </summary>
		private class MergedCellElementToolTipItem : IToolTipItem 
		{
			/// <summary>
			/// One stateless instance is shared by all merged cell elements, because all state
			/// comes from the element argument.
			/// </summary>
			private static MergedCellElementToolTipItem val;

			internal static MergedCellElementToolTipItem VALUE
			{
				get
				{
					if ( val == null )
						val = new MergedCellElementToolTipItem();

					return val;
				}
			}

			ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
			{
				MergedCellUIElement mergedCellElem = element as MergedCellUIElement;
				MergedCell mergedCell = mergedCellElem != null ? mergedCellElem.MergedCell : null;

				if ( mergedCell != null
					&& mergedCellElem.Disposed == false
					&& mergedCellElem.Control != null )
				{
					// No tooltip is shown while the active cell is being edited.
					if ( mergedCellElem.activeCellElem == null || false == mergedCellElem.activeCellElem.IsInEditMode )
					{
						// Set bUseCellVoltip to false so we don't show both the cell's tooltip and the 
						// tooltip of the embeddable editor
						//
						bool bUseCellVoltip = false;

						// use the cell tooltip
						if ( null != mergedCellElem.cellElements 
							&& mergedCellElem.cellElements.Count > 0 )
						{
							// just look at the first cell of the merged column
							//
							CellUIElementBase cellUIElement = mergedCellElem.cellElements[0];

							UltraGridCell cell = cellUIElement != null && cellUIElement.HasCell ? cellUIElement.Cell : null;

							string toolTipText = null != cell ? cell.ToolTipTextResolved  : null;

							if ( null != toolTipText 
								&& toolTipText.Length > 0 
								&& cell.Column.TipStyleCellResolved( cell ) == TipStyle.Show )
							{
								toolTipInfoDefault.ToolTipText = toolTipText;

								bUseCellVoltip = true;
							}
						}

						if ( false == bUseCellVoltip )
						{
							EmbeddableUIElementBase embeddableElem = 
								CellUIElementBase.FindEmbeddableUIElement( mergedCellElem.childElementsCollection, false );

							// Only set the embeddable editor if it isn't fully visible
							//
							if ( embeddableElem != null 
								&& false == embeddableElem.IsDataFullyVisible &&
								mergedCell.Column != null &&
								mergedCell.Column.TipStyleCellResolved( (UltraGridCell)null ) == TipStyle.Show ) 
							{
								toolTipInfoDefault.Editor				= embeddableElem.Editor;
								toolTipInfoDefault.EditorOwner			= embeddableElem.Owner;												
								toolTipInfoDefault.EditorOwnerContext	= new ToolTipOwnerContext( embeddableElem.OwnerContext );

								if ( toolTipInfoDefault.HasToolTip == true )
								{
									Rectangle clientBounds = mergedCellElem.Control.RectangleToScreen( mergedCellElem.DrawingRect );

									toolTipInfoDefault.Location				= clientBounds.Location;
									toolTipInfoDefault.Size					= clientBounds.Size;
								}
							}
						}
					}
				}
				
				// A value of -1 keeps the tooltip shown until the mouse moves away instead of
				// timing out.
				toolTipInfoDefault.AutoPopDelay = -1;

				return toolTipInfoDefault;
			}
		}
	}
}
