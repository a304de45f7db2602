using System;
using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Update

		/// <summary>
		/// Commits the row's changed values to the data source. Returns false when the data
		/// source refuses them.
		/// </summary>
		public bool Update( )
		{
			DataErrorInfo dataErrorInfo;
			return this.Update( out dataErrorInfo );
		}

		/// <summary>
		/// Commits the row's changed values to the data source; when the data source refuses
		/// them, the grid handles the error and dataErrorInfo describes it.
		/// </summary>
		internal bool Update( out DataErrorInfo dataErrorInfo )
		{
			dataErrorInfo = null;

			if ( ! this.DataChanged )
				return true;

			UltraGrid grid = this.GetGrid( ) as UltraGrid;

			try
			{
				this.EndEdit( );
			}
			catch ( Exception exception )
			{
				dataErrorInfo = new DataErrorInfo( exception, null, this, null, DataErrorSource.Unspecified, exception.Message );

				if ( null != grid )
					grid.InternalHandleDataError( dataErrorInfo );

				return false;
			}

			if ( null != grid )
				grid.FireEvent( GridEventIds.AfterRowUpdate, new RowEventArgs( this ) );

			return true;
		}

		/// <summary>
		/// Cancels the row's uncommitted changes (an add row is removed).
		/// </summary>
		public void CancelUpdate( )
		{
			this.CancelEdit( );
		}

		/// <summary>
		/// Removes the row's item from the data list (an add row not yet committed is cancelled
		/// instead); lists that raise no list changes have the row taken out here.
		/// </summary>
		internal void DeleteHelper( )
		{
			if ( this.IsDeleted || ! this.IsDataRow )
				return;

			if ( this.IsAddRow )
			{
				this.CancelEdit( );
				return;
			}

			RowsCollection rows = this.ParentCollection;
			IList list = rows.Data_List;
			int listIndex = this.ListIndex;
			if ( null == list || listIndex < 0 )
				return;

			list.RemoveAt( listIndex );

			if ( null == rows.BindingList && ! this.IsDeleted )
			{
				rows.UnSortedActualRows.Remove( this );
				rows.SyncRows_Remove( this, true );
				this.OnDeleted( );
				RowsCollection.RowDeleted( this );
			}
		}

		/// <summary>
		/// Makes the row the current item of its band's binding manager, after its ancestors, so
		/// that a child band's binding manager shows the row's siblings.
		/// </summary>
		internal void InternalPositionToRow( )
		{
			UltraGridRow parentRow = this.ParentRow;
			if ( null != parentRow )
				parentRow.InternalPositionToRow( );

			if ( this.IsGroupByRow )
				return;

			System.Windows.Forms.BindingManagerBase bindingManager = this.BandInternal.BindingManager;
			int listIndex = this.ListIndex;
			if ( null != bindingManager && listIndex >= 0 && listIndex < bindingManager.Count && bindingManager.Position != listIndex )
				bindingManager.Position = listIndex;
		}

		#endregion // Update
	}
}
