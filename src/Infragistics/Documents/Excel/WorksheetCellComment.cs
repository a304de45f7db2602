using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A comment of a cell: a shape owned by the cell, shown (or shown when the cell is pointed at) with its author.
	/// </summary>
	public partial class WorksheetCellComment : WorksheetShape
	{
		#region Member Variables

		private string author;
		private WorksheetCell cell;
		private bool visible;

		// The places of the comment taken before a shift of cells (SnapshotPosition), to put it back on undo.
		private WorksheetCellAddress cellAddressSnapshot = WorksheetCellAddress.InvalidReference;
		private WorksheetCellAddress topLeftCornerCellSnapshot = WorksheetCellAddress.InvalidReference;
		private WorksheetCellAddress bottomRightCornerCellSnapshot = WorksheetCellAddress.InvalidReference;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes a comment of no cell yet.
		/// </summary>
		public WorksheetCellComment()
		{
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Puts the comment on the cell again with the anchors it had (the undo of a shift that lost its cell).
		/// </summary>
		internal void ReinitializeAnchors( WorksheetCell cell, WorksheetCellAddress topLeftCornerCell, WorksheetCellAddress bottomRightCornerCell )
		{
			this.cell = cell;
			this.TopLeftCornerCellInternal = topLeftCornerCell;
			this.BottomRightCornerCellInternal = bottomRightCornerCell;
		}

		/// <summary>
		/// Takes the cell and the anchors of the comment before a shift of cells.
		/// </summary>
		internal void SnapshotPosition()
		{
			this.cellAddressSnapshot = this.cell != null ? this.cell.Address : WorksheetCellAddress.InvalidReference;
			this.topLeftCornerCellSnapshot = this.TopLeftCornerCellInternal;
			this.bottomRightCornerCellSnapshot = this.BottomRightCornerCellInternal;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets or sets the author of the comment.
		/// </summary>
		public string Author
		{
			get { return this.author; }
			set { this.author = value; }
		}

		/// <summary>
		/// Gets the cell the comment belongs to (null while it belongs to none).
		/// </summary>
		public WorksheetCell Cell
		{
			get { return this.cell; }
			internal set { this.cell = value; }
		}

		internal WorksheetCellAddress CellAddressSnapshot
		{
			get { return this.cellAddressSnapshot; }
		}

		internal WorksheetCellAddress TopLeftCornerCellSnapshot
		{
			get { return this.topLeftCornerCellSnapshot; }
		}

		internal WorksheetCellAddress BottomRightCornerCellSnapshot
		{
			get { return this.bottomRightCornerCellSnapshot; }
		}

		/// <summary>
		/// Gets or sets whether the comment is shown all the time (otherwise only when its cell is pointed at).
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		#endregion // Properties
	}
}
