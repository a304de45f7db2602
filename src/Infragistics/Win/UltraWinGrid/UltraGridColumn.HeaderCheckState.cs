using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The check box of the column's header: whether it is shown, setting its state and checking or unchecking
	/// the cells it stands for.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region IsHeaderCheckBoxVisible

		/// <summary>
		/// Whether the column's header shows a check box.
		/// </summary>
		internal bool IsHeaderCheckBoxVisible
		{
			get { return this.Header.IsHeaderCheckBoxVisible; }
		}

		#endregion // IsHeaderCheckBoxVisible

		#region SetHeaderCheckedState

		/// <summary>
		/// Sets the state of the header's check box for the rows collection, or for the whole band
		/// when rows is null, and checks or unchecks the cells it stands for.
		/// </summary>
		public void SetHeaderCheckedState( RowsCollection rows, CheckState state )
		{
			if ( null == this.band )
				return;

			if ( null == rows )
				this.band.SetCheckStateCache( this, state, true, true );
			else
				rows.SetCheckStateCache( this, state, true, true );
		}

		#endregion // SetHeaderCheckedState

		#region SetCellValuesBasedOnCheckState

		/// <summary>
		/// Gives the column's cells of the data rows of the rows collection (of the whole band when
		/// null) the value of the header's check state, in the column's data type; cells that can't
		/// be modified keep theirs.
		/// </summary>
		internal void SetCellValuesBasedOnCheckState( RowsCollection rows, CheckState state )
		{
			if ( null == this.band || CheckState.Indeterminate == state )
				return;

			if ( null == rows )
				rows = null != this.Layout ? this.Layout.Rows : null;

			if ( null == rows )
				return;

			object value = this.GetCheckStateValue( CheckState.Checked == state );
			rows.InternalTraverseRowsHelper( this.band, new SetCellValueCallback( this, value ), true );
		}

		/// <summary>
		/// The value of a checked or unchecked cell in the column's data type.
		/// </summary>
		private object GetCheckStateValue( bool isChecked )
		{
			Type dataType = this.DataType;

			if ( typeof( CheckState ) == dataType )
				return isChecked ? CheckState.Checked : CheckState.Unchecked;

			if ( typeof( DefaultableBoolean ) == dataType )
				return isChecked ? DefaultableBoolean.True : DefaultableBoolean.False;

			return isChecked;
		}

		/// <summary>
		/// Sets the value of the column's cell of each data row it is given.
		/// </summary>
		private sealed class SetCellValueCallback : IRowCallback
		{
			private UltraGridColumn column;
			private object value;

			internal SetCellValueCallback( UltraGridColumn column, object value )
			{
				this.column = column;
				this.value = value;
			}

			bool IRowCallback.ProcessRow( UltraGridRow row )
			{
				if ( row.IsDataRow && this.column.CanBeModified( row ) )
					row.SetCellValue( this.column, this.value, true );

				return true;
			}
		}

		#endregion // SetCellValuesBasedOnCheckState
	}
}
