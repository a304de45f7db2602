using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What the column's cells show: an edit button, an image value, a place on a variable height card.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region IsColumnStyleEditButton

		/// <summary>
		/// Whether the column's cell of the row shows an edit button.
		/// </summary>
		internal bool IsColumnStyleEditButton( UltraGridRow row )
		{
			return ColumnStyle.EditButton == this.GetStyleResolved( row );
		}

		#endregion // IsColumnStyleEditButton

		#region ShouldCheckForImageCellValue

		/// <summary>
		/// Whether the column's cells can hold an image, so their value is checked for one before an
		/// editor is picked to draw it.
		/// </summary>
		internal bool ShouldCheckForImageCellValue
		{
			get
			{
				Type dataType = this.DataType;

				return null == dataType || dataType.IsAssignableFrom( typeof( Image ) ) || typeof( Image ).IsAssignableFrom( dataType );
			}
		}

		#endregion // ShouldCheckForImageCellValue

		#region ShouldCellValueBeDisplayedInCard

		/// <summary>
		/// Whether the row's card shows the column's cell: a variable height card leaves out the cells
		/// that have no value (null, DBNull or an empty text); other cards show them all.
		/// </summary>
		internal bool ShouldCellValueBeDisplayedInCard( UltraGridRow row )
		{
			if ( null == row || null == this.band || CardStyle.VariableHeight != this.band.CardSettings.StyleResolved )
				return true;

			object value = row.GetCellValue( this );

			if ( null == value || value is DBNull )
				return false;

			string text = value as string;
			return null == text || text.Length > 0;
		}

		#endregion // ShouldCellValueBeDisplayedInCard
	}
}
