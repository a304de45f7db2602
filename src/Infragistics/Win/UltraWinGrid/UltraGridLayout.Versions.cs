using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Versions

		/// <summary>
		/// The version of the rows' layout; the row metrics cached at an older version are
		/// computed again.
		/// </summary>
		internal int RowLayoutVersion
		{
			get { return this.rowLayoutVersion; }
		}

		internal void BumpRowLayoutVersion( )
		{
			this.rowLayoutVersion++;
			this.BumpCellChildElementsCacheVersion( );
		}

		/// <summary>
		/// The version of the rows' child elements; a row element made at an older version
		/// positions its child elements again.
		/// </summary>
		internal int RowChildElementsCacheVersion
		{
			get { return this.rowChildElementsCacheVersion; }
		}

		internal void BumpRowChildElementsCacheVersion( )
		{
			this.rowChildElementsCacheVersion++;
		}

		/// <summary>
		/// The version of the column headers' height.
		/// </summary>
		internal int ColumnHeaderHeightVersionNumber
		{
			get { return this.columnHeaderHeightVersionNumber; }
		}

		internal void BumpColumnHeaderHeightVersionNumber( )
		{
			this.columnHeaderHeightVersionNumber++;
		}

		/// <summary>
		/// The version of the group headers' height.
		/// </summary>
		internal int GroupHeaderHeightVersionNumber
		{
			get { return this.groupHeaderHeightVersionNumber; }
		}

		/// <summary>
		/// The version the row scroll regions' greatest scroll position is cached at.
		/// </summary>
		internal int ScrollToFillVersion
		{
			get { return this.scrollToFillVersion; }
		}

		#endregion // Versions

		#region Metrics

		/// <summary>
		/// The overall extent of the bands, as the column scroll regions computed it.
		/// </summary>
		internal int BandsOverallExtent
		{
			get { return this.bandsOverallExtent; }
			set { this.bandsOverallExtent = value; }
		}

		#endregion // Metrics

		#region Edit state

		/// <summary>
		/// Whether a layout is being applied to this one.
		/// </summary>
		internal bool IsApplyingLayout
		{
			get { return this.isApplyingLayout; }
		}

		/// <summary>
		/// The cell that is going into edit mode.
		/// </summary>
		internal UltraGridCell CellGoingIntoEditMode
		{
			get { return this.cellGoingIntoEditMode; }
			set { this.cellGoingIntoEditMode = value; }
		}

		/// <summary>
		/// Whether the edit mode being left is left even when the exit is cancelled.
		/// </summary>
		internal bool ForceExitEditOperationFlag
		{
			get { return this.forceExitEditOperationFlag; }
			set { this.forceExitEditOperationFlag = value; }
		}

		/// <summary>
		/// Whether the edit mode being left cancels the edit.
		/// </summary>
		internal bool CancellingEditOperationFlag
		{
			get { return this.cancellingEditOperationFlag; }
			set { this.cancellingEditOperationFlag = value; }
		}

		/// <summary>
		/// The arguments of the last AutoSizeEdit event.
		/// </summary>
		internal CancelableAutoSizeEditEventArgs LastAutoSizeEditEventArgs
		{
			get { return this.lastAutoSizeEditEventArgs; }
			set { this.lastAutoSizeEditEventArgs = value; }
		}

		/// <summary>
		/// The row whose cell values are stored while they are changed together.
		/// </summary>
		internal UltraGridRow StoredCellValuesRow
		{
			get { return this.storedCellValuesRow; }
		}

		#endregion // Edit state

		#region Scrolling

		/// <summary>
		/// Whether the columns are scrolled with their headers fixed.
		/// </summary>
		public bool UseFixedHeaders
		{
			get { return this.useFixedHeaders; }
			set { this.useFixedHeaders = value; }
		}

		protected bool ShouldSerializeUseFixedHeaders( )
		{
			return this.useFixedHeaders;
		}

		/// <summary>
		/// Whether the scroll bars scroll with priority.
		/// </summary>
		internal bool PriorityScrolling
		{
			get { return this.priorityScrolling; }
		}

		protected bool ShouldSerializePriorityScrolling( )
		{
			return this.priorityScrolling;
		}

		#endregion // Scrolling
	}
}
