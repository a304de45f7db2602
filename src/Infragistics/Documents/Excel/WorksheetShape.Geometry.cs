using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The geometry of a shape, shared by the cell comments. A shape is placed by its anchors
	// (WorksheetShape.Anchors.cs): its bounds in twips run from the point in its top left cell to the point in its
	// bottom right cell, measured through the worksheet's row heights and column widths, so the shape moves and sizes
	// with its cells. A shift of cells moves the anchors with the cells: a shape inside the moved block moves, grows
	// when cells are inserted inside it and shrinks when some of its cells are deleted (a corner whose cell was deleted
	// goes to the edge of the cells that stay); a shape all in the deleted cells is deleted.
	public abstract partial class WorksheetShape
	{
		#region Member Variables

		// The bounds before a resize of rows or columns started (OnBeforeWorksheetElementResize).
		private Rectangle? boundsBeforeWorksheetElementResize;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The shapes a shape holds (a group); null for a shape that holds none.
		/// </summary>
		internal virtual WorksheetShapeCollection ShapesInternal
		{
			get { return null; }
		}

		/// <summary>
		/// The worksheet the shape's corners are anchored on (null when it is not placed).
		/// </summary>
		internal Worksheet AnchorWorksheet
		{
			get { return this.anchorWorksheet; }
		}

		#endregion // Properties

		#region Methods

		#region GetBoundsInTwips

		/// <summary>
		/// The bounds of the shape in twips on its worksheet (empty when it is not placed).
		/// </summary>
		internal Rectangle GetBoundsInTwips()
		{
			return WorksheetShape.GetBoundsInTwips( this.anchorWorksheet, this.TopLeftCornerCellInternal, this.TopLeftCornerPosition,
				this.BottomRightCornerCellInternal, this.BottomRightCornerPosition );
		}

		/// <summary>
		/// The bounds in twips from the point in the top left cell to the point in the bottom right cell (the positions
		/// in percent of the cells' width and height); empty when the sheet is no worksheet or a cell is invalid.
		/// </summary>
		internal static Rectangle GetBoundsInTwips( Sheet sheet, WorksheetCellAddress topLeftCell, PointF topLeftPosition,
			WorksheetCellAddress bottomRightCell, PointF bottomRightPosition )
		{
			Worksheet worksheet = sheet as Worksheet;
			if ( worksheet == null || topLeftCell.IsValid == false || bottomRightCell.IsValid == false )
				return Rectangle.Empty;

			long topRowTop, bottomRowTop;
			worksheet.Rows.GetDistanceToTopOfRows( topLeftCell.RowIndex, bottomRightCell.RowIndex, out topRowTop, out bottomRowTop );

			int left = WorksheetShape.GetDistanceToLeftOfColumnInTwips( worksheet, topLeftCell.ColumnIndex ) +
				(int)Math.Round( worksheet.GetColumnWidthInTwips( topLeftCell.ColumnIndex ) * topLeftPosition.X / 100 );
			int right = WorksheetShape.GetDistanceToLeftOfColumnInTwips( worksheet, bottomRightCell.ColumnIndex ) +
				(int)Math.Round( worksheet.GetColumnWidthInTwips( bottomRightCell.ColumnIndex ) * bottomRightPosition.X / 100 );
			int top = (int)topRowTop +
				(int)Math.Round( worksheet.GetRowHeightInTwips( topLeftCell.RowIndex ) * topLeftPosition.Y / 100 );
			int bottom = (int)bottomRowTop +
				(int)Math.Round( worksheet.GetRowHeightInTwips( bottomRightCell.RowIndex ) * bottomRightPosition.Y / 100 );

			return Rectangle.FromLTRB( left, top, Math.Max( left, right ), Math.Max( top, bottom ) );
		}

		// The distance in twips from the left of the worksheet to the left of the column (hidden columns take none).
		private static int GetDistanceToLeftOfColumnInTwips( Worksheet worksheet, short columnIndex )
		{
			int distance = 0;
			foreach ( WorksheetColumnBlock block in worksheet.ColumnBlocks )
			{
				if ( columnIndex <= block.FirstColumnIndex )
					break;

				int columnsBefore = Math.Min( block.LastColumnIndex, columnIndex - 1 ) - block.FirstColumnIndex + 1;
				distance += columnsBefore * worksheet.GetColumnWidthInTwips( block, false );
			}

			return distance;
		}

		#endregion // GetBoundsInTwips

		#region SetBoundsInTwips

		/// <summary>
		/// Places the shape on the worksheet at the bounds in twips: its anchors become the cells its corners fall in and
		/// the points in them.
		/// </summary>
		public void SetBoundsInTwips( Sheet sheet, Rectangle bounds )
		{
			this.SetBoundsInTwips( sheet, bounds, PositioningOptions.None );
		}

		/// <summary>
		/// Places the shape on the worksheet at the bounds in twips, with the options (on a chartsheet the chart fills the sheet).
		/// </summary>
		public void SetBoundsInTwips( Sheet sheet, Rectangle bounds, PositioningOptions options )
		{
			// A chartsheet's chart fills the sheet: there are no cells to anchor it to.
			if ( sheet is Chartsheet )
				return;

			Worksheet worksheet = sheet as Worksheet;
			if ( worksheet == null )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_ShapeSheetMustBeWorksheet" ), "sheet" );

			long top = Math.Max( 0, bounds.Top );
			long bottom = Math.Max( top, bounds.Bottom );
			int topRowIndex, bottomRowIndex;
			worksheet.Rows.GetIndexesOfRows( ref top, ref bottom, out topRowIndex, out bottomRowIndex );

			int leftOffset, rightOffset;
			short leftColumnIndex = WorksheetShape.GetColumnAtDistance( worksheet, Math.Max( 0, bounds.Left ), out leftOffset );
			short rightColumnIndex = WorksheetShape.GetColumnAtDistance( worksheet, Math.Max( 0, bounds.Right ), out rightOffset );

			this.anchorWorksheet = worksheet;
			this.TopLeftCornerCellInternal = new WorksheetCellAddress( topRowIndex, leftColumnIndex );
			this.BottomRightCornerCellInternal = new WorksheetCellAddress( bottomRowIndex, rightColumnIndex );
			this.TopLeftCornerPosition = new PointF(
				WorksheetShape.ToPercent( leftOffset, worksheet.GetColumnWidthInTwips( leftColumnIndex ) ),
				WorksheetShape.ToPercent( top, worksheet.GetRowHeightInTwips( topRowIndex ) ) );
			this.BottomRightCornerPosition = new PointF(
				WorksheetShape.ToPercent( rightOffset, worksheet.GetColumnWidthInTwips( rightColumnIndex ) ),
				WorksheetShape.ToPercent( bottom, worksheet.GetRowHeightInTwips( bottomRowIndex ) ) );
		}

		// The column the distance in twips from the left of the worksheet falls in, and the rest of the distance in it.
		private static short GetColumnAtDistance( Worksheet worksheet, int distance, out int offset )
		{
			foreach ( WorksheetColumnBlock block in worksheet.ColumnBlocks )
			{
				int width = worksheet.GetColumnWidthInTwips( block, false );
				int blockWidth = width * ( block.LastColumnIndex - block.FirstColumnIndex + 1 );

				if ( distance < blockWidth && 0 < width )
				{
					offset = distance % width;
					return (short)( block.FirstColumnIndex + distance / width );
				}

				distance -= blockWidth;
			}

			// Past the last column: its right edge.
			short lastColumnIndex = (short)( worksheet.Columns.MaxCount - 1 );
			offset = worksheet.GetColumnWidthInTwips( lastColumnIndex );
			return lastColumnIndex;
		}

		private static float ToPercent( long offset, int extent )
		{
			if ( extent <= 0 )
				return 0;

			return Math.Min( 100f, Math.Max( 0f, offset * 100f / extent ) );
		}

		#endregion // SetBoundsInTwips

		#region Shifts of cells

		/// <summary>
		/// Before a shift of cells that deletes the cells of deletedAddress: a shape all in them is deleted (it leaves
		/// its worksheet's shapes); true then.
		/// </summary>
		internal bool OnBeforeShift( CellShiftOperation shiftOperation, WorksheetRegionAddress deletedAddress )
		{
			if ( this.TopLeftCornerCellInternal.IsValid == false || this.BottomRightCornerCellInternal.IsValid == false )
				return false;

			if ( deletedAddress.Contains( new WorksheetRegionAddress( this.TopLeftCornerCellInternal, this.BottomRightCornerCellInternal ) ) == false )
				return false;

			this.RemoveFromWorksheet();
			return true;
		}

		/// <summary>
		/// Moves the anchors of the shape with the shift of cells (its bounds before the shift are in boundsInTwipsByShape
		/// when they were recorded); a shape whose cells are all deleted leaves its worksheet's shapes.
		/// </summary>
		internal ShiftAddressResult ShiftShape( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride,
			Dictionary<WorksheetShape, Rectangle> boundsInTwipsByShape )
		{
			Rectangle originalBounds;
			if ( boundsInTwipsByShape == null || boundsInTwipsByShape.TryGetValue( this, out originalBounds ) == false )
				originalBounds = this.GetBoundsInTwips();

			WorksheetCellAddress topLeftCell, bottomRightCell;
			PointF topLeftPosition, bottomRightPosition;
			ShiftAddressResult result = this.ShiftShapeHelper( shiftOperation, originalBounds, false,
				out topLeftCell, out topLeftPosition, out bottomRightCell, out bottomRightPosition );

			if ( result.DidShift == false )
				return result;

			if ( result.IsDeleted )
			{
				this.RemoveFromWorksheet();
				return result;
			}

			this.TopLeftCornerCellInternal = topLeftCell;
			this.TopLeftCornerPosition = topLeftPosition;
			this.BottomRightCornerCellInternal = bottomRightCell;
			this.BottomRightCornerPosition = bottomRightPosition;
			return result;
		}

		/// <summary>
		/// The anchors the shape would have after the shift of cells (verifyOnly: the shift is only checked), and whether
		/// it moves or is deleted. The anchors move with the cells as a region does (see the part's comment).
		/// </summary>
		internal ShiftAddressResult ShiftShapeHelper( CellShiftOperation shiftOperation, Rectangle originalBounds, bool verifyOnly,
			out WorksheetCellAddress topLeftCell, out PointF topLeftPosition, out WorksheetCellAddress bottomRightCell, out PointF bottomRightPosition )
		{
			topLeftCell = this.TopLeftCornerCellInternal;
			topLeftPosition = this.TopLeftCornerPosition;
			bottomRightCell = this.BottomRightCornerCellInternal;
			bottomRightPosition = this.BottomRightCornerPosition;

			if ( topLeftCell.IsValid == false || bottomRightCell.IsValid == false )
				return ShiftAddressResult.NoShiftResult;

			WorksheetRegionAddress region = new WorksheetRegionAddress( topLeftCell, bottomRightCell );
			ShiftAddressResult result = shiftOperation.ShiftRegionAddress( ref region, verifyOnly );
			if ( result.DidShift == false || result.IsDeleted )
				return result;

			// A corner whose own cell was deleted goes to the edge of the cells that stay.
			WorksheetCellAddress shiftedTopLeft = topLeftCell;
			if ( shiftOperation.ShiftCellAddress( ref shiftedTopLeft ).IsDeleted )
				topLeftPosition = shiftOperation.IsVertical ? new PointF( topLeftPosition.X, 0 ) : new PointF( 0, topLeftPosition.Y );

			WorksheetCellAddress shiftedBottomRight = bottomRightCell;
			if ( shiftOperation.ShiftCellAddress( ref shiftedBottomRight ).IsDeleted )
				bottomRightPosition = shiftOperation.IsVertical ? new PointF( bottomRightPosition.X, 100 ) : new PointF( 100, bottomRightPosition.Y );

			topLeftCell = new WorksheetCellAddress( region.FirstRowIndex, region.FirstColumnIndex );
			bottomRightCell = new WorksheetCellAddress( region.LastRowIndex, region.LastColumnIndex );
			return result;
		}

		// The shape leaves the shapes of its worksheet.
		private void RemoveFromWorksheet()
		{
			if ( this.anchorWorksheet != null )
				this.anchorWorksheet.Shapes.Remove( this );
		}

		#endregion // Shifts of cells

		#region Resizes of rows and columns

		/// <summary>
		/// Before rows or columns the shape is over are resized or hidden: its bounds are kept.
		/// </summary>
		internal void OnBeforeWorksheetElementResize()
		{
			this.boundsBeforeWorksheetElementResize = this.GetBoundsInTwips();
		}

		/// <summary>
		/// After rows or columns the shape is over were resized or hidden: the shape kept its anchors (it moved and sized
		/// with its cells); when its bounds changed, the worksheet's resize info records it for an undo.
		/// </summary>
		internal void OnAfterWorksheetElementResize( WorksheetElementResizeContext context )
		{
			Rectangle? oldBounds = this.boundsBeforeWorksheetElementResize;
			this.boundsBeforeWorksheetElementResize = null;

			if ( oldBounds == null || this.anchorWorksheet == null )
				return;

			WorksheetResizeInfo resizeInfo = this.anchorWorksheet.ResizeInfo;
			if ( resizeInfo != null && oldBounds.Value != this.GetBoundsInTwips() )
				resizeInfo.OnShapeBoundsChanged( this, oldBounds.Value );
		}

		/// <summary>
		/// Puts the shape back at a position it had (the undo of a resize).
		/// </summary>
		internal void UndoPositionChange( WorksheetShapePosition position )
		{
			this.TopLeftCornerCellInternal = position.TopLeftCell;
			this.TopLeftCornerPosition = position.TopLeftPosition;
			this.BottomRightCornerCellInternal = position.BottomRightCell;
			this.BottomRightCornerPosition = position.BottomRightPosition;
		}

		#endregion // Resizes of rows and columns

		#endregion // Methods
	}
}
