using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Data errors

		/// <summary>
		/// The row's own error information: a row error and errors of its columns. These take
		/// precedence over the errors the list object reports through IDataErrorInfo.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRowDataErrorInfo DataErrorInfo
		{
			get
			{
				if ( null == this.dataErrorInfo )
				{
					this.dataErrorInfo = new UltraGridRowDataErrorInfo( this );
					this.dataErrorInfo.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.dataErrorInfo;
			}
		}

		/// <summary>
		/// Whether the row's own error information has been allocated.
		/// </summary>
		internal bool HasDataErrorInfo
		{
			get { return null != this.dataErrorInfo; }
		}

		/// <summary>
		/// The errors of the row, the row's own before those of the list object; null when the band
		/// shows no data errors or neither the row nor its list object holds error information.
		/// </summary>
		internal IDataErrorInfo GetDataErrorInfo( )
		{
			UltraGridBand band = this.BandInternal;
			if ( null == band || ! this.IsDataRow
				|| ! ( band.SupportsDataErrorInfoOnRowsResolved || band.SupportsDataErrorInfoOnCellsResolved ) )
				return null;

			if ( ! this.HasDataErrorInfo && ! ( this.ListObject is IDataErrorInfo ) )
				return null;

			if ( null == this.resolvedUltraGridRowDataErrorInfo )
				this.resolvedUltraGridRowDataErrorInfo = new ResolvedUltraGridRowDataErrorInfo( this );

			return this.resolvedUltraGridRowDataErrorInfo;
		}

		/// <summary>
		/// The error of the row's cell of the column, or the row's error when the column is null;
		/// null when the band shows no such errors.
		/// </summary>
		internal string GetDataError( UltraGridColumn column )
		{
			IDataErrorInfo info = this.GetDataErrorInfo( );
			if ( null == info )
				return null;

			UltraGridBand band = this.BandInternal;

			if ( null == column )
				return band.SupportsDataErrorInfoOnRowsResolved ? info.Error : null;

			if ( ! band.SupportsDataErrorInfoOnCellsResolved || column.IsChaptered )
				return null;

			return info[ column.Key ];
		}

		/// <summary>
		/// Whether the row has a row error.
		/// </summary>
		internal bool HasDataError( )
		{
			return this.HasDataError( null );
		}

		/// <summary>
		/// Whether the row's cell of the column has an error (the row, when the column is null).
		/// </summary>
		internal bool HasDataError( UltraGridColumn column )
		{
			return ! string.IsNullOrEmpty( this.GetDataError( column ) );
		}

		#endregion // Data errors
	}
}
