using System;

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

		#endregion // Update
	}
}
