using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		private FixedRowsCollection fixedRows;

		/// <summary>
		/// The rows of the collection that are fixed on top or at the bottom, as the band's
		/// FixedRowStyle says.
		/// </summary>
		[LocalizedDescription("LD_RowsCollection_P_FixedRows")]
		public FixedRowsCollection FixedRows
		{
			get
			{
				if ( null == this.fixedRows )
					this.fixedRows = new FixedRowsCollection( this );

				return this.fixedRows;
			}
		}

		/// <summary>
		/// Whether the fixed rows were asked for, so rows may have been fixed.
		/// </summary>
		internal bool HasFixedRowsBeenAllocated
		{
			get { return null != this.fixedRows; }
		}

		/// <summary>
		/// Whether a fixed data row that is not hidden shows on top.
		/// </summary>
		internal bool HasFixedDataRowsVisibleOnTop
		{
			get { return this.HasFixedDataRowsVisible( true ); }
		}

		/// <summary>
		/// Whether a fixed data row that is not hidden shows at the bottom.
		/// </summary>
		internal bool HasFixedDataRowsVisibleOnBottom
		{
			get { return this.HasFixedDataRowsVisible( false ); }
		}

		private bool HasFixedDataRowsVisible( bool top )
		{
			if ( ! this.HasFixedRowsBeenAllocated || top != this.fixedRows.TopFixed )
				return false;

			foreach ( UltraGridRow row in this.fixedRows )
			{
				if ( row.FixedResolved && ! row.HiddenResolved )
					return true;
			}

			return false;
		}
	}
}
