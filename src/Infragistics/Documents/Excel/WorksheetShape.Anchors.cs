using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The anchors of a shape: the cells its top left and bottom right corners are in, and where in those cells, in
	// percent of the cell's width and height.
	public abstract partial class WorksheetShape
	{
		#region Member Variables

		private Worksheet anchorWorksheet;
		private WorksheetCellAddress topLeftCornerCell = WorksheetCellAddress.InvalidReference;
		private WorksheetCellAddress bottomRightCornerCell = WorksheetCellAddress.InvalidReference;
		private PointF topLeftCornerPosition;
		private PointF bottomRightCornerPosition;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets or sets the cell the bottom right corner of the shape is in.
		/// </summary>
		public WorksheetCell BottomRightCornerCell
		{
			get { return this.GetCell( this.bottomRightCornerCell ); }
			set { this.bottomRightCornerCell = this.GetAddress( value ); }
		}

		internal WorksheetCellAddress BottomRightCornerCellInternal
		{
			get { return this.bottomRightCornerCell; }
			set { this.bottomRightCornerCell = value; }
		}

		/// <summary>
		/// Gets or sets where in its cell the bottom right corner of the shape is, in percent of the cell's width (X)
		/// and height (Y), 0 to 100.
		/// </summary>
		public PointF BottomRightCornerPosition
		{
			get { return this.bottomRightCornerPosition; }
			set { this.bottomRightCornerPosition = WorksheetShape.VerifyPosition( value ); }
		}

		/// <summary>
		/// Gets or sets the cell the top left corner of the shape is in.
		/// </summary>
		public WorksheetCell TopLeftCornerCell
		{
			get { return this.GetCell( this.topLeftCornerCell ); }
			set { this.topLeftCornerCell = this.GetAddress( value ); }
		}

		internal WorksheetCellAddress TopLeftCornerCellInternal
		{
			get { return this.topLeftCornerCell; }
			set { this.topLeftCornerCell = value; }
		}

		/// <summary>
		/// Gets or sets where in its cell the top left corner of the shape is, in percent of the cell's width (X) and
		/// height (Y), 0 to 100.
		/// </summary>
		public PointF TopLeftCornerPosition
		{
			get { return this.topLeftCornerPosition; }
			set { this.topLeftCornerPosition = WorksheetShape.VerifyPosition( value ); }
		}

		/// <summary>
		/// Gets the worksheet the shape is placed on (null while it is placed nowhere).
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.anchorWorksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Places the shape by its anchors: the cells of its corners on the worksheet and the points in them (in percent
		/// of the cells' width and height). With notifyOwner, the worksheet or group holding the shape is told of its
		/// new cells (a shape being read is placed before it is added).
		/// </summary>
		internal void SetAnchors( Worksheet worksheet, WorksheetCellAddress topLeftCornerCell, PointF topLeftCornerPosition,
			WorksheetCellAddress bottomRightCornerCell, PointF bottomRightCornerPosition, bool notifyOwner )
		{
			WorksheetCellAddress oldTopLeftCornerCell = this.topLeftCornerCell;
			WorksheetCellAddress oldBottomRightCornerCell = this.bottomRightCornerCell;

			this.anchorWorksheet = worksheet;
			this.topLeftCornerCell = topLeftCornerCell;
			this.TopLeftCornerPosition = topLeftCornerPosition;
			this.bottomRightCornerCell = bottomRightCornerCell;
			this.BottomRightCornerPosition = bottomRightCornerPosition;

			if ( notifyOwner && this.Owner != null )
				this.Owner.OnChildShapeBoundsChanged( this, oldTopLeftCornerCell, oldBottomRightCornerCell, false );
		}

		// The anchors of a shape taken over (the WorksheetShape(WorksheetShape) constructor).
		partial void CopyAnchorsFrom( WorksheetShape shape )
		{
			this.anchorWorksheet = shape.anchorWorksheet;
			this.topLeftCornerCell = shape.topLeftCornerCell;
			this.topLeftCornerPosition = shape.topLeftCornerPosition;
			this.bottomRightCornerCell = shape.bottomRightCornerCell;
			this.bottomRightCornerPosition = shape.bottomRightCornerPosition;
		}

		private WorksheetCellAddress GetAddress( WorksheetCell cell )
		{
			if ( cell == null )
				return WorksheetCellAddress.InvalidReference;

			if ( this.anchorWorksheet != null && cell.Worksheet != this.anchorWorksheet )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_CellMustBeOnSameWorksheet" ), "value" );

			this.anchorWorksheet = cell.Worksheet;
			return cell.Address;
		}

		private WorksheetCell GetCell( WorksheetCellAddress address )
		{
			if ( this.anchorWorksheet == null || address.IsValid == false )
				return null;

			return this.anchorWorksheet.Rows[ address.RowIndex ].Cells[ address.ColumnIndex ];
		}

		private static PointF VerifyPosition( PointF value )
		{
			if ( value.X < 0 || 100 < value.X || value.Y < 0 || 100 < value.Y )
				throw new ArgumentOutOfRangeException( "value" );

			return value;
		}

		#endregion // Methods
	}
}
