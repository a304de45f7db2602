using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where the column stands among the columns around it: its origin and the first and last flags in its group
	/// and level, the sizes it offers the row layout, and the columns of other bands its width is synchronized
	/// with.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region Fields

		private int relativeOrigin;
		private bool lastItem;
		private bool lastItemInLevel;

		#endregion // Fields

		#region RelativeOrigin

		/// <summary>
		/// The column's offset from the left of its group (or of its band when it is in no group),
		/// set when its header is placed.
		/// </summary>
		internal int RelativeOrigin
		{
			get { return this.relativeOrigin; }
			set { this.relativeOrigin = value; }
		}

		#endregion // RelativeOrigin

		#region LastItem, LastItemInLevel

		/// <summary>
		/// Whether the column is the rightmost one of its band: set by its group when the band shows
		/// groups, else its header's flag.
		/// </summary>
		internal bool LastItem
		{
			get
			{
				if ( null != this.band && this.band.GroupsDisplayed )
					return this.lastItem;

				return this.IsHeaderAllocated && this.Header.LastItem;
			}
			set { this.lastItem = value; }
		}

		/// <summary>
		/// Whether the column is the rightmost one with a width on its level of its group; without
		/// groups the columns are on one level, so the last item of the band.
		/// </summary>
		internal bool LastItemInLevel
		{
			get
			{
				if ( null != this.band && this.band.GroupsDisplayed )
					return this.lastItemInLevel;

				return this.LastItem;
			}
			set { this.lastItemInLevel = value; }
		}

		#endregion // LastItem, LastItemInLevel

		#region OverallWidth

		/// <summary>
		/// The width the column takes in its group's level: its width, with the row selector for the
		/// first item.
		/// </summary>
		internal int OverallWidth
		{
			get
			{
				int width = this.GetActualWidth( false );

				if ( this.FirstItem && null != this.band )
					width += this.band.RowSelectorExtent;

				return width;
			}
		}

		#endregion // OverallWidth

		#region SetWidthDuringDrag

		/// <summary>
		/// The width the column is drawn at while its group is resized by dragging; 0 ends the drag.
		/// </summary>
		internal void SetWidthDuringDrag( int newWidth )
		{
			this.widthDuringDrag = newWidth;
		}

		#endregion // SetWidthDuringDrag

		#region IsVisibleInLayout

		/// <summary>
		/// Whether the column takes a place in its band's row layout.
		/// </summary>
		internal bool IsVisibleInLayout
		{
			get { return !this.HiddenResolved; }
		}

		#endregion // IsVisibleInLayout

		#region MinWidthActual

		/// <summary>
		/// The smallest width the column can be given; 0 sets no minimum.
		/// </summary>
		internal int MinWidthActual
		{
			get { return this.minWidth; }
		}

		#endregion // MinWidthActual

		#region MinimumSize, PreferredSize

		/// <summary>
		/// The smallest size of the column's cell in the row layout: the row layout info's minimum
		/// cell size, its unset width taken from the column's minimum width.
		/// </summary>
		internal Size MinimumSize
		{
			get
			{
				Size size = this.RowLayoutColumnInfo.MinimumCellSize;

				if ( size.Width <= 0 )
					size.Width = this.MinWidthActual;

				return size;
			}
		}

		/// <summary>
		/// The size the column's cell asks for in the row layout: the row layout info's preferred
		/// cell size, its unset width being the column's width and its unset height the cell's
		/// default height; never less than the minimum size.
		/// </summary>
		internal Size PreferredSize
		{
			get
			{
				Size size = this.RowLayoutColumnInfo.PreferredCellSize;

				if ( size.Width <= 0 )
					size.Width = this.Width;

				if ( size.Height <= 0 )
					size.Height = this.CellSizeDefault.Height;

				Size minimumSize = this.MinimumSize;
				size.Width = Math.Max( size.Width, minimumSize.Width );
				size.Height = Math.Max( size.Height, minimumSize.Height );

				return size;
			}
		}

		#endregion // MinimumSize, PreferredSize

		#region Synchronized widths

		/// <summary>
		/// The column after this one in the list of columns whose widths are synchronized.
		/// </summary>
		internal UltraGridColumn NextLinkedListItem
		{
			get { return this.nextLinkedListItem; }
			set { this.nextLinkedListItem = value; }
		}

		/// <summary>
		/// The column before this one in the list of columns whose widths are synchronized.
		/// </summary>
		internal UltraGridColumn PrevLinkedListItem
		{
			get { return this.prevLinkedListItem; }
			set { this.prevLinkedListItem = value; }
		}

		/// <summary>
		/// Gives the other columns of the synchronized list the change of this column's width, so they
		/// keep lined up with it.
		/// </summary>
		internal void SynchColsOnWidthChange( int widthDelta, bool fireEvents )
		{
			if ( 0 == widthDelta )
				return;

			for ( UltraGridColumn column = this.prevLinkedListItem; null != column; column = column.prevLinkedListItem )
				column.SynchWidthWith( widthDelta, fireEvents );

			for ( UltraGridColumn column = this.nextLinkedListItem; null != column; column = column.nextLinkedListItem )
				column.SynchWidthWith( widthDelta, fireEvents );
		}

		/// <summary>
		/// Changes the column's width by the delta without passing the change on along the list.
		/// </summary>
		private void SynchWidthWith( int widthDelta, bool fireEvents )
		{
			if ( this.IsChaptered )
				return;

			this.SetWidth( Math.Max( 0, this.GetActualWidth( ) + widthDelta ), false, fireEvents, true, true, false, true, false );
		}

		/// <summary>
		/// Lines the column up with the synchronized list it is in: it takes the width of the first
		/// column of the list, the one of the topmost band, which keeps its own. Done once a pass.
		/// </summary>
		internal void Synchronize( )
		{
			if ( this.isSynchronized )
				return;

			this.isSynchronized = true;

			UltraGridColumn first = this;
			while ( null != first.prevLinkedListItem )
				first = first.prevLinkedListItem;

			if ( this != first )
				this.synchronizedWidth = first.Width;
		}

		#endregion // Synchronized widths
	}
}
