using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Fields

		private IList dataList;
		private IBindingList oldBoundList;
		private ListChangedEventHandler listChangedHandler;
		private UltraGridChildBand parentChildBand;
		private int dataChangedVersion;

		#endregion // Fields

		#region Initialize

		/// <summary>
		/// Creates a rows collection that belongs to no band yet; Initialize gives it its band.
		/// </summary>
		internal static RowsCollection CreateEmptyRowsCollection( )
		{
			return new RowsCollection( null, null );
		}

		/// <summary>
		/// Gives the rows their band, the row they stand under and the child band of that row
		/// they are the rows of.
		/// </summary>
		internal void Initialize( UltraGridBand band, UltraGridRow parentRow, UltraGridChildBand parentChildBand )
		{
			this.band = band;
			this.parentRow = parentRow;
			this.parentChildBand = parentChildBand;
		}

		/// <summary>
		/// The child band of the parent data row whose rows these are; null for the rows of band zero.
		/// </summary>
		internal UltraGridChildBand ParentChildBand
		{
			get
			{
				if ( null == this.parentChildBand )
				{
					UltraGridRow parentDataRow = this.TopLevelRowsCollection.ParentRow;
					ChildBandsCollection childBands = null != parentDataRow ? parentDataRow.ChildBands : null;
					if ( null != childBands )
						this.parentChildBand = childBands[ this.band ];
				}

				return this.parentChildBand;
			}
		}

		#endregion // Initialize

		#region Data list

		/// <summary>
		/// The list the rows are made from: the band's list for the rows of band zero, the list
		/// the parent row's list object holds for the band's relation otherwise. Group-by rows
		/// share the list of the rows they are grouped from.
		/// </summary>
		internal IList ResolvedDataList
		{
			get
			{
				if ( null == this.dataList && null != this.band )
				{
					if ( ! this.IsTopLevel )
						return this.TopLevelRowsCollection.ResolvedDataList;

					if ( null == this.parentRow )
					{
						this.dataList = this.band.List;
					}
					else
					{
						object parentListObject = this.parentRow.ListObject;
						UltraGridColumn parentColumn = this.band.ParentColumn;
						PropertyDescriptor descriptor = null != parentColumn ? parentColumn.PropertyDescriptor : null;

						if ( null != parentListObject && null != descriptor )
						{
							object list = descriptor.GetValue( parentListObject );
							this.dataList = list is IListSource ? ( (IListSource)list ).GetList( ) : list as IList;
						}
					}
				}

				return this.dataList;
			}
		}

		/// <summary>
		/// The list the rows are made from.
		/// </summary>
		internal IList Data_List
		{
			get { return this.ResolvedDataList; }
		}

		/// <summary>
		/// The list the rows are made from when it raises list changes; null otherwise.
		/// </summary>
		internal IBindingList BindingList
		{
			get { return this.ResolvedDataList as IBindingList; }
		}

		/// <summary>
		/// Forgets the list, so that it is resolved again on its next use.
		/// </summary>
		internal void DirtyDataList( )
		{
			if ( this.IsTopLevel )
				this.dataList = null;
		}

		internal void BindToList( )
		{
			this.BindToList( this.BindingList );
		}

		private ListChangedEventHandler ListChangedHandler
		{
			get
			{
				if ( null == this.listChangedHandler )
					this.listChangedHandler = new ListChangedEventHandler( this.OnListChanged );

				return this.listChangedHandler;
			}
		}

		/// <summary>
		/// Stops listening to the list's changes and forgets the list.
		/// </summary>
		internal void UnBind( )
		{
			if ( null != this.oldBoundList )
				this.oldBoundList.ListChanged -= this.ListChangedHandler;

			this.oldBoundList = null;
			this.dataList = null;
		}

		#endregion // Data list

		#region Sync state

		/// <summary>
		/// Whether the rows must be made again from the list before they are read.
		/// </summary>
		internal bool IsRowsDirty
		{
			get { return this.rowsDirty; }
		}

		/// <summary>
		/// Whether the rows are being made from the list.
		/// </summary>
		internal bool InSyncRows
		{
			get { return this.inSyncRows || ( ! this.IsTopLevel && this.TopLevelRowsCollection.inSyncRows ); }
		}

		/// <summary>
		/// Makes the rows from the list when they are dirty, and groups them again when the
		/// band's grouping changed.
		/// </summary>
		internal void EnsureNotDirty( )
		{
			if ( this.rowsDirty )
				this.SyncRows( );

			this.VerifyGroupByVersion( );
		}

		/// <summary>
		/// The version the rows were last changed at; a row's cached list object is valid only
		/// for the version it was read at.
		/// </summary>
		internal int VerifyVersion
		{
			get { return this.verifyVersion; }
		}

		/// <summary>
		/// Whether the rows still belong to the grid: the layout's rows, or the rows of a row that
		/// is still valid.
		/// </summary>
		internal bool IsStillValid
		{
			get
			{
				if ( null == this.band || null == this.Layout )
					return false;

				return null == this.parentRow ? this == this.Layout.Rows : this.parentRow.IsStillValid;
			}
		}

		/// <summary>
		/// The number of rows made from the list (group-by rows not counted).
		/// </summary>
		internal int ActualRowsCount
		{
			get
			{
				this.EnsureNotDirty( );
				return this.ActualRowsCount_NoSync;
			}
		}

		/// <summary>
		/// The number of rows made from the list, without making them again first.
		/// </summary>
		internal int ActualRowsCount_NoSync
		{
			get { return this.TopLevelRowsCollection.UnSortedActualRows.Count; }
		}

		/// <summary>
		/// The row made from the list item at the list index.
		/// </summary>
		internal UltraGridRow GetRowWithListIndex( int listIndex )
		{
			return this.GetRowWithListIndexHelper( listIndex, false );
		}

		/// <summary>
		/// The version of the rows' data; the summaries computed at an older version are
		/// computed again.
		/// </summary>
		internal int DataChangedVersion
		{
			get { return this.dataChangedVersion; }
		}

		/// <summary>
		/// Marks the summaries of the rows, and of the group-by rows they stand under, for
		/// computing again.
		/// </summary>
		internal void DataChanged_DirtySummaries( )
		{
			this.dataChangedVersion++;

			if ( this.parentRow is UltraGridGroupByRow && null != this.parentRow.ParentCollection )
				this.parentRow.ParentCollection.DataChanged_DirtySummaries( );
		}

		#endregion // Sync state
	}
}
