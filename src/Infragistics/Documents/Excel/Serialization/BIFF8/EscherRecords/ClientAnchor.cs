using System;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The anchor of a shape on the sheet ([MS-XLS] OfficeArtClientAnchorSheet): whether it moves and sizes with its
	/// cells (fMove, fSize: set, the shape is kept as it is), then the column, the offset in it (in 1/1024 of its width),
	/// the row and the offset in it (in 1/256 of its height) of its top left corner and of its bottom right corner.
	/// </summary>
	internal class ClientAnchor : EscherRecordBase
	{
		#region Member Variables

		private ushort flags;
		private ushort[] cells = new ushort[ 8 ];

		#endregion // Member Variables

		#region Constructors

		public ClientAnchor( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes the anchor of the shape by its corner cells; a comment that was never placed gets the place beside its
		/// cell that a new comment takes (from the column after its cell, a row above, over two columns and four rows).
		/// </summary>
		public ClientAnchor( WorksheetShape shape )
			: base( 0, 0, 18 )
		{
			switch ( shape.PositioningMode )
			{
				case ShapePositioningMode.MoveWithCells: this.flags = 0x0002; break;
				case ShapePositioningMode.DontMoveOrSizeWithCells: this.flags = 0x0003; break;
			}

			WorksheetCellAddress topLeft = shape.TopLeftCornerCellInternal;
			WorksheetCellAddress bottomRight = shape.BottomRightCornerCellInternal;
			PointF topLeftPosition = shape.TopLeftCornerPosition;
			PointF bottomRightPosition = shape.BottomRightCornerPosition;

			WorksheetCellComment comment = shape as WorksheetCellComment;
			if ( ( topLeft.IsValid == false || bottomRight.IsValid == false ) && comment != null && comment.Cell != null )
			{
				WorksheetCell cell = comment.Cell;
				topLeft = new WorksheetCellAddress( Math.Max( 0, cell.RowIndex - 1 ), (short)( cell.ColumnIndex + 1 ) );
				bottomRight = new WorksheetCellAddress( topLeft.RowIndex + 4, (short)( topLeft.ColumnIndex + 2 ) );
				topLeftPosition = bottomRightPosition = PointF.Empty;
			}

			this.SetCorner( 0, topLeft, topLeftPosition );
			this.SetCorner( 4, bottomRight, bottomRightPosition );
		}

		#endregion // Constructors

		#region Properties

		public override EscherRecordType Type
		{
			get { return EscherRecordType.ClientAnchor; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Places the shape on the worksheet by the anchor.
		/// </summary>
		public void PlaceShape( Worksheet worksheet, WorksheetShape shape )
		{
			if ( ( this.flags & 0x0001 ) != 0 )
				shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;
			else if ( ( this.flags & 0x0002 ) != 0 )
				shape.PositioningMode = ShapePositioningMode.MoveWithCells;
			else
				shape.PositioningMode = ShapePositioningMode.MoveAndSizeWithCells;

			shape.SetAnchors( worksheet,
				new WorksheetCellAddress( this.cells[ 2 ], (short)this.cells[ 0 ] ), this.GetPosition( 0 ),
				new WorksheetCellAddress( this.cells[ 6 ], (short)this.cells[ 4 ] ), this.GetPosition( 4 ),
				false );
		}

		// The point in a corner's cell, in percent of the cell's width and height.
		private PointF GetPosition( int index )
		{
			return new PointF( Math.Min( 100f, this.cells[ index + 1 ] * 100f / 1024 ), Math.Min( 100f, this.cells[ index + 3 ] * 100f / 256 ) );
		}

		private void SetCorner( int index, WorksheetCellAddress cell, PointF position )
		{
			this.cells[ index ] = (ushort)cell.ColumnIndex;
			this.cells[ index + 1 ] = (ushort)Math.Min( 1023, (int)Math.Round( position.X * 1024 / 100 ) );
			this.cells[ index + 2 ] = (ushort)cell.RowIndex;
			this.cells[ index + 3 ] = (ushort)Math.Min( 255, (int)Math.Round( position.Y * 256 / 100 ) );
		}

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			this.flags = loadManager.CurrentRecordStream.ReadUInt16();

			for ( int i = 0; i < this.cells.Length; i++ )
				this.cells[ i ] = loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.CurrentRecordStream.Write( this.flags );

			foreach ( ushort value in this.cells )
				saveManager.CurrentRecordStream.Write( value );
		}

		#endregion // Methods
	}
}
